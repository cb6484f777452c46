/*
 * Enemy behavior that chases its target, waits to stop, turns toward it and then strafes it.
 */
using UnityEngine;

public class ChargeAtPlayer : AIController
{
	public ChargeAtPlayer ()
	{

	}

	public override void BuildBehaviorTree (Routine root)
	{
		base.BuildBehaviorTree (root);

		//Go forward
		Routine locateAndChargeRoutine = new Routine (RoutineType.SEQUENCE);
		root.Add (locateAndChargeRoutine);

		// Both Random.Range values are drawn once when the tree is built, so each enemy keeps its
		// own fixed timing.
		locateAndChargeRoutine.Add (new Chase (target.transform, Random.Range (4f, 7f)));
		locateAndChargeRoutine.Add (new WaitUntilStopped ());
		locateAndChargeRoutine.Add (new TurnTowards (target.transform, 0.5f, 200));
		locateAndChargeRoutine.Add (new Strafe (target.transform, Random.Range (2f, 5f)));
	}
}
