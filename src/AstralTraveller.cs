/*
 * Enemy controller that, while untriggered, waits a random 0.5 to 2 seconds, plays a summon
 * telegraph, activates its Projection object, holds a summon pose and then marks itself triggered.
 */
using UnityEngine;

public class AstralTraveller : AIController
{
	public Transform Projection;

	public float ComeCloserDistance = 25;
	public float BackUpDistance = 5;

	public AstralTraveller ()
	{

	}

	public override void BuildBehaviorTree (Routine root)
	{
		base.BuildBehaviorTree (root);

		//Behaviors
		Routine activite = new Routine (RoutineType.SELECTOR);

		//Set as the root behavior
		root.Add (activite);

		//Wait until we spot the player
		Routine activateRoutine = new Routine (RoutineType.ITERATOR);
		// Once SetTriggeredState switches State to TRIGGERED this condition fails, so the summon
		// steps run only while untriggered.
		activite.Add (activateRoutine, new ConditionTrigger (TriggerState.UNTRIGGERED));
		activateRoutine.Add (new Timer (Random.Range (0.5f, 2)));
		activateRoutine.Add (new SetAnimation (0.833f, "SummonTelegraph"));
		activateRoutine.Add (new ActivateObject (Projection));
		activateRoutine.Add (new SetAnimation (0.5f, "SummonPose"));
		activateRoutine.Add (new SetTriggeredState (TriggerState.TRIGGERED));

		activite.Add (new WaitUntilDoneAttacking ());
	}
}
