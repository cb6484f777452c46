using UnityEngine;

/// <summary>
/// Moves Forwards wriggling back and forth within a wall and then goes forwards when the wall is cut
/// </summary>
public class PacMovement : AIController
{
	public PacMovement ()
	{

	}

	public override void BuildBehaviorTree (Routine root)
	{
		base.BuildBehaviorTree (root);

		//Go forward
		Routine moveAndWriggleRoutine = new Routine (RoutineType.SEQUENCE);
		root.Add (moveAndWriggleRoutine);

		//Add routine that moves this guy forwards and wriggles slightly
		moveAndWriggleRoutine.Add (new PacMove (Mathf.PI / 2));
	}
}
