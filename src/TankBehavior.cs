using UnityEngine;
using Rewired;

public class TankBehavior : AIController
{
	public float TurnSpeed = 100;
	public float ComeCloser = 20;
	public float GoFurther = 5;
	public float MoveTime = 1;
	public float PauseTime = 0.1f;
	public string DriveAnim = string.Empty;
	public string StopAnim = string.Empty;

	public override void BuildBehaviorTree(Routine root)
	{
		base.BuildBehaviorTree(root);
		Routine parallel = new Routine(RoutineType.PARALELL);
		root.Add(parallel);

		//Face your target
		parallel.Add(new TurnTowards(target.transform, 0.5f, TurnSpeed));

		//Move forward or backwards while shooting
		Routine iterator = new Routine(RoutineType.ITERATOR);
		parallel.Add(iterator);

		//Shoot while moving
		Routine selector = new Routine(RoutineType.SELECTOR);
		// Each pass moves (or turns), then shoots, then waits for the attack to end before
		// repeating.
		iterator.Add(selector);
		iterator.Add(new ShootForwardAction());
		iterator.Add(new WaitUntilDoneAttacking());

		// The first entry whose distance check passes runs; CheckDistance(ComeCloser, -1) passes
		// at ComeCloser or farther, with -1 leaving the upper bound open.
		selector.Add(new MoveDirectionAction(new Vector2(0, 1), MoveTime), new CheckDistance(ComeCloser, -1));
		selector.Add(new MoveDirectionAction(new Vector2(0, -1), MoveTime), new CheckDistance(-1, GoFurther));
		// When neither distance check passes, the tank only keeps turning instead of driving.
		selector.Add(new TurnTowards(target.transform, 0.5f, TurnSpeed));
	}
}
