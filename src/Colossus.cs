using UnityEngine;

/// Stops, swivels around with more firepower to charge again
/// MECH: Stops, swivels around, charges, more fire power after faster hit speed
/// Backup shots
public class Colossus : AIController
{
	public float ComeCloserDistance = 25;
	public float BackUpDistance = 5;
	public float MovementTime = 0.7f;
	public float ChargeTime = 0.5f;
	public float TurnRate = 20;
	public Colossus ()
	{

	}

	public override void BuildBehaviorTree (Routine root)
	{
		base.BuildBehaviorTree (root);
		// Starts untriggered; the line of sight branch below turns the battle on.
		State = TriggerState.UNTRIGGERED;

		//Behaviors
		Routine mainselector = new Routine (RoutineType.SELECTOR);

		//Set as the root behavior
		root.Add (mainselector);

		//Set up turn towards PLAYER and then chase him
		Routine battleSelector = new Routine (RoutineType.PARALELL);

		//Only set to fight after seeing the player
		mainselector.Add (battleSelector, new ConditionTrigger (TriggerState.TRIGGERED));

		//Attack state machine
		Routine attackSequence = new Routine (RoutineType.ITERATOR);

		//Target lock-on come closer
		Routine checkDistance = new Routine (RoutineType.SELECTOR);

		//Head straight towards him
		mainselector.Add (new SetTriggeredState (TriggerState.TRIGGERED), new CheckLineOfSight ());

		//BattleSample is all battle oriented stuff
		battleSelector.Add (attackSequence);

		//Turn towards him (temporary)
		battleSelector.Add (new TurnTowards (Player.instance, 0.5f, 300));

		//Move straight towards or away from him to get shot
		attackSequence.Add (checkDistance);
		// Added twice on purpose in sequence, giving two movement steps before the shot.
		attackSequence.Add (checkDistance);

		//If we are far away, go towards him to get close
		checkDistance.Add (new Chase (Player.instance, MovementTime), new CheckDistance (ComeCloserDistance, -1));

		//If we are close, go away and maintain a certain distance
		checkDistance.Add (new BackUp (Player.instance, MovementTime),
			new CheckDistance (-1, BackUpDistance), new TimerCondition (2));

		//Try to stay about the same distance from the player but strafe them
		checkDistance.Add (new Strafe (Player.instance, MovementTime));

		//Wait for a moment before piercing
		attackSequence.Add (new WaitUntilStopped ());
		// Half a second of stillness before firing.
		attackSequence.Add (new Timer (0.5f));
		attackSequence.Add (new ShootAtTarget ());
		attackSequence.Add (new WaitUntilDoneAttacking ());
		attackSequence.Add (checkDistance);

		//Charge at the end
		attackSequence.Add (new WaitUntilStopped ());
		attackSequence.Add (new SetAnimation (0.3f, "RushTelegraph"));
		attackSequence.Add (new SetAnimation (0.01f, "Rush"));
		Routine turnStraightRoutine = new Routine (RoutineType.PARALELL);
		// The rush lasts ChargeTime seconds; a low TurnRate makes it mostly straight.
		attackSequence.Add (turnStraightRoutine, new TimerCondition (ChargeTime));
		turnStraightRoutine.Add (new TurnTowards (Player.instance, 1.0f, TurnRate));
		// Forward speed value of 100 in the movement direction.
		turnStraightRoutine.Add (new MoveDirectionAction (new Vector2 (0, 100), 1));
		attackSequence.Add (new SetAnimation (0.01f, "Idle"));
	}
}
