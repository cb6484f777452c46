using UnityEngine;

/// Final Boss, spits a bunch of bullets backwards in the direction he moves,
/// Directional 4 way shots, two that fire forwards all the time, and two that fire backward
/// Very challenging due to range after getting in close, limited tells for bullets,
/// Difficulty depends on options
/// MECH: Spits an assload of bullets in the direction he moved RELATIVE to his previous position,
/// 90 degree pivot, 1 sec before going back, fire 3 TOTAL shots
/// Follow slowly from behind.. use SIDE SPIT OF 3? from artillery traveler
public class CEOBehavior : AIController
{
	public float ComeCloserDistance = 25;
	public float BackUpDistance = 5;
	public float MovementTime = 0.7f;
	public CEOBehavior ()
	{

	}

	public override void BuildBehaviorTree (Routine root)
	{
		base.BuildBehaviorTree (root);
		// Starts untriggered so the battle branch stays off until line of sight is found.
		State = TriggerState.UNTRIGGERED;

		//Behaviors
		Routine mainselector = new Routine (RoutineType.SELECTOR);

		//Set as the root behavior
		root.Add (mainselector);

		//The battle routine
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

		//He favors shooting only SIDEWAYS, left or right
		Routine faceTargetRoutine = new Routine (RoutineType.PARALELL);
		attackSequence.Add (new WaitUntilStopped ());
		attackSequence.Add (new TurnTowards (Player.instance, 0.25f, 720));
		// Telegraph lasts 15 frames at 60 frames per second, 0.25 seconds, then 3 frames of charge
		// pose.
		attackSequence.Add (new SetAnimation (15 / 60.0f, "ChargeTelegraph"));
		attackSequence.Add (new SetAnimation (3 / 60.0f, "Charge"));
		attackSequence.Add (new Chase (Player.instance, 0.3f, 2));
		attackSequence.Add (new WaitUntilStopped ());
		attackSequence.Add (new TurnTowards (Player.instance, 0.4f, 300));
		attackSequence.Add (new ShootAtTarget ());
		// The same faceTargetRoutine instance is added twice, so both uses share its children and
		// condition.
		attackSequence.Add (faceTargetRoutine);

		//Move towards or away from him to get B shot
		attackSequence.Add (checkDistance);

		//Wait for the spit to finish
		attackSequence.Add (new TurnTowards (Player.instance, 0.4f, 300));
		// Second shot of the cycle after repositioning through checkDistance.
		attackSequence.Add (new ShootAtTarget ());
		attackSequence.Add (faceTargetRoutine);

		//If we are far away, try to go forwards a bit to get them in the radius to shoot
		//Try to stay about the same distance from the player but strafe them
		faceTargetRoutine.Add (new TurnTowards (Player.instance, 0.4f, 90));
		faceTargetRoutine.Add (new WaitUntilDoneAttacking ());
		// Keeps facing the target only while an attack is still in progress.
		faceTargetRoutine.AddCondition (new InAttack ());
		// checkDistance has a single chase entry with no condition, so it always chases.
		checkDistance.Add (new Chase (Player.instance, MovementTime, 0.5f));
	}
}
