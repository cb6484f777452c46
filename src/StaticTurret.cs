using UnityEngine;

/// Turns to face the player and then shoots, does not move
/// MECH: Turns, Waits, Shoots Forever infinito keeps tracking
public class StaticTurret : AIController
{
	public float ComeCloserDistance = 25;
	public float BackUpDistance = 5;

	public StaticTurret ()
	{
	}

	public override void BuildBehaviorTree (Routine root)
	{
		base.BuildBehaviorTree (root);

		//Behaviors
		Routine attackSequence = new Routine (RoutineType.SEQUENCE);
		root.Add (attackSequence);

		//Shoot at the player while moving
		attackSequence.Add (new ShootAtTarget (), new CheckLineOfSight ());
		attackSequence.Add (new WaitUntilDoneAttacking ());
	}
}
