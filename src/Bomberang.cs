using UnityEngine;

/// <summary>
/// Move forward towards navigator while shooting at him
/// MECH: Burst fire rotating shot, move forwards
/// </summary>
public class Bomberang : AIController
{
	public float TurnSpeed = 90;
	public float DriveTime = 1;
	public float PauseTime = 0.5f;
	public Bomberang ()
	{
	}

	public override void BuildBehaviorTree (Routine root)
	{
		base.BuildBehaviorTree (root);

		//Make a parallell behavior
		Routine parallell = new Routine (RoutineType.PARALELL);
		// Turning runs alongside the drive-and-shoot sequence, so aim is corrected the whole time.
		root.Add (parallell);

		//Add routine that turns us constantly
		parallell.Add (new TurnTowards (target.transform, 0.5f, TurnSpeed));

		//Add a routine that shoot while we drive forwards
		Routine forwardAndShootSequence = new Routine (RoutineType.SEQUENCE);
		parallell.Add (forwardAndShootSequence);

		//Go forward
		forwardAndShootSequence.Add (new MoveDirectionAction (new Vector2 (0, 1), DriveTime));

		//Wait until we stop
		forwardAndShootSequence.Add (new Timer (PauseTime));

		//Shoot at the end of the line
		forwardAndShootSequence.Add (new SetAnimation (0.87f, "TelegraphPart1"));
		// Shot comes after the 0.87 second telegraph and the pause, at the end of each drive.
		forwardAndShootSequence.Add (new ShootForwardAction ());

		//Wait for all attacking actions to finish
		forwardAndShootSequence.Add (new WaitUntilDoneAttacking ());
	}
}
