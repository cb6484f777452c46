using UnityEngine;

/// Move closer to player, focus him then charge forwards and shoot. If you stay back it doesn't charge
/// Lizard tracker halves cooldown before firing half way depletes charge back instantly start firing
/// MECH: Get right up close, 0.3 sec delay then fire bullet, instantly turn back and fire before and after moving

public class LizardMan : AIController
{
	public float ComeCloserDistance = 25;
	public float BackUpDistance = 5;
	public float MovementTime = 0.7f;
	public LizardMan ()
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

		Routine checkDistance = new Routine (RoutineType.SELECTOR);
		attackSequence.Add (checkDistance);
		// Single unconditioned chase, so it always closes in at the start of each cycle.
		checkDistance.Add (new Chase (Player.instance, MovementTime, 0.4f));

		//Move straight towards or away from him and focus on him even though he is far away
		Routine faceTargetRoutine = new Routine (RoutineType.PARALELL);
		attackSequence.Add (new WaitUntilStopped ());
		attackSequence.Add (new TurnTowards (Player.instance, 0.25f, 470));

		//Telegraph the arrow shot by leaning back
		attackSequence.Add (new SetAnimation (1, "ChargeTelegraph"));
		// 6 frames at 60 frames per second, 0.1 seconds.
		attackSequence.Add (new SetAnimation (6 / 60.0f, "Charge"));

		//Charge at like 30 units per second
		attackSequence.Add (new Chase (Player.instance, 1));
		attackSequence.Add (new WaitUntilStopped ());
		attackSequence.Add (new ShootAtTarget ());

		//Wait for the action to stop happening
		attackSequence.Add (faceTargetRoutine);

		faceTargetRoutine.Add (new FaceTarget ());
		faceTargetRoutine.Add (new WaitUntilDoneAttacking ());
		// Keeps facing the target only while an attack is in progress.
		faceTargetRoutine.AddCondition (new InAttack ());
	}
}
