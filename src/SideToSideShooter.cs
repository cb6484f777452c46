using UnityEngine;

/// <summary>
/// This guy will be a man who moves side to side in a figure eight, shooting forwards,
/// this guy's shots will be random and can occasionally fire three. He'll be kind of a flying trash enemy we can spam.
/// MECH: Figure eight with quick telegraphs and a shooting delay, somewhat feints
/// </summary>
public class SideToSideShooter : AIController
{
	/// <summary>
	/// Seconds each side move lasts; defaults to 0 unless set in the inspector.
	/// </summary>
	public float StrafeTime;

	public SideToSideShooter ()
	{

	}

	public override void BuildBehaviorTree (Routine root)
	{
		base.BuildBehaviorTree (root);

		//Behaviors
		Routine activite = new Routine (RoutineType.SEQUENCE);

		//Set as the root behavior
		root.Add (activite);

		//Step one shoot left
		activite.Add (new MoveDir (DIRECTIONS.LEFT, StrafeTime));
		// Waits to stop so the shot is fired from the end of the move.
		activite.Add (new WaitUntilStopped ());
		activite.Add (new ShootForwardAction ());

		//Step Two shoot right
		activite.Add (new MoveDir (DIRECTIONS.RIGHT, StrafeTime));
		activite.Add (new WaitUntilStopped ());
		activite.Add (new ShootForwardAction ());

	}
}
