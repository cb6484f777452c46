using UnityEngine;

/// <summary>
/// Side to side movement that does the double shot done
/// MECH: Drive Left and Right, slight pause when they get the the end. Used for 
/// shot spacing mechanic, drive into the flying bullet or wait?
/// </summary>
public class StrafeAndShoot : AIController
{
	/// <summary>
	/// Seconds each side move lasts; defaults to 0 unless set in the inspector.
	/// </summary>
	public float StrafeTime;

	public StrafeAndShoot ()
	{

	}

	public override void BuildBehaviorTree (Routine root)
	{
		base.BuildBehaviorTree (root);

		//Behaviors
		Routine attackSequence = new Routine (RoutineType.SEQUENCE);
		root.Add (attackSequence);

		//Step one shoot left
		attackSequence.Add (new MoveDir (DIRECTIONS.LEFT, StrafeTime));
		// Waits to stop so each shot is fired from the end of a move.
		attackSequence.Add (new WaitUntilStopped ());
		attackSequence.Add (new ShootForwardAction ());

		//Step Two shoot right
		attackSequence.Add (new MoveDir (DIRECTIONS.RIGHT, StrafeTime));
		attackSequence.Add (new WaitUntilStopped ());
		attackSequence.Add (new ShootForwardAction ());

	}
}
