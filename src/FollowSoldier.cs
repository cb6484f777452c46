using UnityEngine;

/// Guy follows you around and shoots at you quick
/// MECH: Get close, shoot fast whale get close more, 0.3 second telegraph shoot. Pick closest target not player

public class FollowSoldier : AIController
{
	public float ComeCloserDistance = 25;
	public float BackUpDistance = 5;
	public float MovementTime = 0.7f;
	public FollowSoldier ()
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
		battleSelector.Add (new TurnTowards (Player.instance, 0.2f, 40));

		//Move straight towards or away from him to get shot
		attackSequence.Add (new WaitUntilStopped ());
		Routine mixRoutine = new Routine (RoutineType.PARALELL);
		// Same routine added twice, giving two timed moves of MovementTime each.
		attackSequence.Add (mixRoutine, new TimerCondition (MovementTime));
		attackSequence.Add (mixRoutine, new TimerCondition (MovementTime));
		// Chases only while at least ComeCloserDistance away; closer, it just turns.
		mixRoutine.Add (new Chase (Player.instance, MovementTime), new CheckDistance (ComeCloserDistance, -1));
		mixRoutine.Add (new TurnTowards (Player.instance, 0.2f, 600));

		// Shoots after each pair of moves, then waits for the attack to end.
		attackSequence.Add (new ShootAtTarget ());
		attackSequence.Add (new WaitUntilDoneAttacking ());

	}
}
