using UnityEngine;

/// Hops forwards at the player towards you and then shoots disgustingly at you.
/// MECH: On target, hop, facing target forwards, turn a little the entire time, shoot after 3rd hop
public class HoppingVampire : AIController
{
	public float TurnSpeed = 90;
	public float DriveTime = 1;
	public float PauseTime = 0.5f;
	public float MoveTime = 1;
	public HoppingVampire ()
	{
	}

	public override void BuildBehaviorTree (Routine root)
	{
		base.BuildBehaviorTree (root);

		// Three hops, then a shot, then the cycle repeats.
		Routine hopAndShoot = new Routine (RoutineType.ITERATOR);
		root.Add (hopAndShoot);

		//Go forward
		Routine hopRoutine = new Routine (RoutineType.PARALELL);
		Routine localHopRoutine = new Routine (RoutineType.SEQUENCE);

		Routine hopAndShootRoutine = new Routine (RoutineType.SEQUENCE);
		// Same hop routine added three times; each hop is capped at MoveTime plus PauseTime plus
		// 0.4 seconds, 1.9 seconds with the defaults.
		hopAndShoot.Add (hopRoutine, new TimerCondition (MoveTime + PauseTime + 0.4f));
		hopAndShoot.Add (hopRoutine, new TimerCondition (MoveTime + PauseTime + 0.4f));
		hopAndShoot.Add (hopRoutine, new TimerCondition (MoveTime + PauseTime + 0.4f));
		hopAndShoot.Add (hopAndShootRoutine);

		//Add routine that turns us constantly
		hopRoutine.Add (new TurnTowards (target.transform, MoveTime, TurnSpeed));

		//Add a routine that shoot while we drive forwards
		hopRoutine.Add (localHopRoutine);

		//Go forward
		localHopRoutine.Add (new SetAnimation (0.41f, "HopPrepare"));
		localHopRoutine.Add (new SetAnimation (0.01f, "Hop"));
		localHopRoutine.Add (new MoveDirectionAction (new Vector2 (0, 1), MoveTime));

		hopAndShootRoutine.Add (new ShootForwardAction ());
		// Turns at half speed while the shot plays.
		hopAndShootRoutine.Add (new TurnTowards (target.transform, 0.5f, TurnSpeed / 2));
		hopAndShootRoutine.Add (new WaitUntilDoneAttacking ());
	}
}
