/*
 * Adds to the base tree a parallel routine that turns toward the target while a sequence drives
 * forward for DriveTime, then waits PauseTime.
 */
using UnityEngine;
using Rewired;

public class TurnChase : AIController
{
	public float TurnSpeed = 90;
	public float DriveTime = 1;
	public float PauseTime = 0.5f;

	public override void BuildBehaviorTree(Routine root)
	{
		base.BuildBehaviorTree(root);
		Routine parallel = new Routine(RoutineType.PARALELL);
		root.Add(parallel);

		//Turn towards player
		parallel.Add(new TurnTowards(target.transform, 0.5f, TurnSpeed));

		//Drive forward while turning
		Routine sequence = new Routine(RoutineType.SEQUENCE);
		parallel.Add(sequence);

		sequence.Add(new MoveDirectionAction(new Vector2(0, 1), DriveTime));
		sequence.Add(new Timer(PauseTime));


	}
}
