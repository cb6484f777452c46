using UnityEngine;

/// Stops, swivels around, charges in a straight line then stun lock
/// MECH: Stops, swivels around, charges, then gets back up?

public class Spearmen : AIController
{
	public float ComeCloserDistance = 25;
	public float BackUpDistance = 5;
	public float MovementTime = 0.7f;

	public string AttackTelegraphAnim = "SpearTelegraph";
	public string AttackAnim = "SpearAttack";

	public float ChargeTime = 1;
	public float TurnRate = 20;

	public Spearmen ()
	{

	}

	public override void BuildBehaviorTree (Routine root)
	{
		base.BuildBehaviorTree (root);
		// Starts untriggered until line of sight is found.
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

		//Move straight towards or away from him to get shot
		Routine swivelPointAndMove = new Routine (RoutineType.PARALELL);
		attackSequence.Add (swivelPointAndMove);
		// Added twice, giving two movement steps before the spear attack.
		attackSequence.Add (swivelPointAndMove);
		swivelPointAndMove.Add (checkDistance);
		swivelPointAndMove.Add (new TurnTowards (Player.instance, 0.5f, 300));

		// Each movement step ends after MovementTime seconds of checks.
		swivelPointAndMove.AddCondition (new TimerCondition (MovementTime));

		//If we are far away, go towards him to get close
		checkDistance.Add (new Chase (Player.instance, MovementTime), new CheckDistance (ComeCloserDistance, -1));

		//If we are close, go away and maintain a certain distance
		checkDistance.Add (new BackUp (Player.instance, MovementTime),
			new CheckDistance (-1, BackUpDistance), new TimerCondition (2));

		//Try to stay about the same distance from the player but strafe them
		checkDistance.Add (new Strafe (Player.instance, MovementTime));

		//Target Lock then Turn Straight Charge
		Routine spearMainRoutine = new Routine (RoutineType.ITERATOR);
		attackSequence.Add (spearMainRoutine);

		//Play the animations
		spearMainRoutine.Add (new WaitUntilStopped ());
		// Plays AttackTelegraphAnim, then AttackAnim.
		spearMainRoutine.Add (new SetAnimation (0.3f, AttackTelegraphAnim));
		spearMainRoutine.Add (new SetAnimation (0.01f, AttackAnim));

		//Turn straight and charge forwards.. during attack)
		Routine turnStraightRoutine = new Routine (RoutineType.PARALELL);
		// The charge lasts ChargeTime seconds; a low TurnRate makes it mostly straight.
		spearMainRoutine.Add (turnStraightRoutine, new TimerCondition (ChargeTime));
		turnStraightRoutine.Add (new DebugMessage ("Charge and turn"));
		turnStraightRoutine.Add (new TurnTowards (Player.instance, 1.0f, TurnRate));
		// Forward speed value of 100 during the charge.
		turnStraightRoutine.Add (new MoveDirectionAction (new Vector2 (0, 100), 1));

		spearMainRoutine.Add (new SetAnimation (0.01f, "Idle"));
	}
}
