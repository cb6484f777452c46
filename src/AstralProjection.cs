using UnityEngine;

/// Mini boss with two forms, moves faster and through walls
/// MECH: Follow behind another character, all attacks are new forms, phase shift, FOLLOW A PLAYER CLOSELY. Artillery follower

public class AstralProjection : AIController
{
	public Transform Projection;

	public float ComeCloserDistance = 25;
	public float BackUpDistance = 5;

	public AstralProjection ()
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
		// Runs only until triggered; after that the selector falls through to the battle routine.
		activite.Add (activateRoutine, new ConditionTrigger (TriggerState.UNTRIGGERED));
		activateRoutine.Add (new Timer (1));
		activateRoutine.Add (new SetTriggeredState (TriggerState.TRIGGERED));

		Routine battleRoutine = new Routine (RoutineType.ITERATOR);
		activite.Add (battleRoutine);

		//Keep a distance from player
		Routine strafeRoutine = new Routine (RoutineType.PARALELL);
		// Strafing is capped at 2 seconds of checks before the iterator moves on to the charge.
		battleRoutine.Add (strafeRoutine, new TimerCondition (2));
		strafeRoutine.Add (new TurnTowards (target.transform, 0.5f, 360));
		strafeRoutine.Add (new MoveToRelativeHeight (1, 4, 0.5f));
		strafeRoutine.Add (new Strafe (target.transform, 0.5f));

		Routine selector = new Routine (RoutineType.SELECTOR);
		strafeRoutine.Add (selector);

		//If we are far away
		selector.Add (new Chase (Player.instance, 0.5f, 0.5f), new CheckDistance (ComeCloserDistance, -1));

		// Close side: back up when within BackUpDistance, but only for 2 seconds of checks per
		// timer.
		selector.Add (new BackUp (Player.instance, 0.5f, 0.5f),
			new CheckDistance (-1, BackUpDistance),
			new TimerCondition (2));

		// Fallback when neither distance rule applies.
		selector.Add (new Strafe (Player.instance, 0.5f, 0.5f));


		//Get Charge Routine
		Routine chargeRoutine = new Routine (RoutineType.ITERATOR);
		battleRoutine.Add (chargeRoutine);

		chargeRoutine.Add (new WaitUntilStopped ());
		Routine chargeRoutineItr = new Routine (RoutineType.PARALELL);
		// 0.7 seconds of telegraph while turning and lowering before the charge.
		chargeRoutine.Add (chargeRoutineItr, new TimerCondition (0.7f));
		chargeRoutineItr.Add (new SetAnimation (0.5f, "ChargeTelegraph"));
		chargeRoutineItr.Add (new TurnTowards (target.transform, 0.5f, 360));
		chargeRoutineItr.Add (new MoveToRelativeHeight (0, 0.3f, 1));
		chargeRoutine.Add (new SetAnimation (0.1f, "Charge"));

		//Charge at the player
		Routine chargeRoutineStall = new Routine (RoutineType.PARALELL);
		// The charge lasts 3 seconds, with turning limited to 40 so the target can sidestep it.
		chargeRoutine.Add (chargeRoutineStall, new TimerCondition (3));
		chargeRoutineStall.Add (new MoveDirectionAction (new Vector2 (0, 2), 0.5f));
		chargeRoutineStall.Add (new TurnTowards (target.transform, 0.5f, 40));
		chargeRoutine.Add (new SetAnimation (0.1f, "Float"));
	}
}
