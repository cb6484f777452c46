using UnityEngine;

public class EnemySoldier : AIController
{
	public float ComeCloserDistance = 25;
	public float BackUpDistance = 5;
	public EnemySoldier ()
	{

	}

	public override void BuildBehaviorTree (Routine root)
	{
		base.BuildBehaviorTree (root);

		//Behaviors
		Routine attackSequence = new Routine (RoutineType.SEQUENCE);
		// The whole sequence is gated on line of sight to the target.
		attackSequence.conditions.Add (new CheckLineOfSight ());
		root.Add (attackSequence);

		//Target lock-on come closer
		Routine checkDistance = new Routine (RoutineType.SELECTOR);

		//Move straight towards or away from him to get shot
		attackSequence.Add (checkDistance);

		//If we are far away, go towards him to get close
		checkDistance.Add (new Chase (target.transform, 1), new CheckDistance (ComeCloserDistance, -1));

		//If we are close, go away and maintain a certain distance
		checkDistance.Add (new BackUp (target.transform, 1), new CheckDistance (-1, BackUpDistance));

		//Try to stay about the same distance from the player but strafe them
		checkDistance.Add (new Strafe (target.transform, 1));

		//Shoot at the player while moving
		attackSequence.Add (new WaitUntilStopped (), new CheckDistance (BackUpDistance, ComeCloserDistance));
		// Shoots only between BackUpDistance and ComeCloserDistance, the band kept by the movement
		// above.
		attackSequence.Add (new ShootAtTarget (), new CheckDistance (BackUpDistance, ComeCloserDistance));
	}
}
