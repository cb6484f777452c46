using UnityEngine;

/// Simple back and forth movements that shoot towards the player
/// MECH: Unpredictable strafing movement, run into fire zone under fire (random direction left right)
public class Strafer : AIController
{
	public float ComeCloserDistance = 25;
	public float BackUpDistance = 5;
	public float MovementTime = 0.7f;
	public Strafer ()
	{

	}

	public override void BuildBehaviorTree (Routine root)
	{
		base.BuildBehaviorTree (root);
		// This tree never checks the trigger state, so it fights at once.
		State = TriggerState.UNTRIGGERED;

		//Behaviors
		Routine mainselector = new Routine (RoutineType.SELECTOR);

		//Set as the root behavior
		root.Add (mainselector);

		//Set up turn towards PLAYER and then chase him
		Routine battleSelector = new Routine (RoutineType.PARALELL);

		mainselector.Add (battleSelector);

		//Attack state machine
		Routine attackSequence = new Routine (RoutineType.ITERATOR);
		battleSelector.Add (attackSequence);

		//Turn towards him (temporary)
		battleSelector.Add (new TurnTowards (Player.instance, 0.2f, 600));

		//First shoot
		attackSequence.Add (new WaitUntilStopped ());
		// Half a second pause before each shot.
		attackSequence.Add (new Timer (0.5f));
		attackSequence.Add (new ShootAtTarget ());
		attackSequence.Add (new WaitUntilDoneAttacking ());

		//Target lock-on come closer
		Routine checkDistance = new Routine (RoutineType.SELECTOR);

		//Move straight towards or away from him to get shot
		attackSequence.Add (checkDistance);
		// Two movement steps per cycle between shots.
		attackSequence.Add (checkDistance);

		//If we are far away, go towards him to get close
		checkDistance.Add (new Chase (Player.instance, MovementTime), new CheckDistance (ComeCloserDistance, -1));

		//If we are close, go away and maintain a certain distance
		checkDistance.Add (new BackUp (Player.instance, MovementTime),
			new CheckDistance (-1, BackUpDistance), new TimerCondition (2));

		//Try to stay about the same distance from the player but strafe them
		checkDistance.Add (new Strafe (Player.instance, MovementTime));
	}
}
