using UnityEngine;

/// Pops up, shoots and then goes back down after being invulnerable, playing tower defence
/// MECH: Stays invulnerable for like 1-2 seconds, pops up, turns towards player telegraph shoot, shoot rapidly 3 items, drop down after and stay hidden for 1-2 secs

public class HideAndShoot : AIController
{
	public float ComeCloserDistance = 25;
	public float BackUpDistance = 5;
	public float MovementTime = 0.7f;
	public HideAndShoot ()
	{

	}

	public override void BuildBehaviorTree (Routine root)
	{
		base.BuildBehaviorTree (root);
		// Starts untriggered until line of sight is found.
		State = TriggerState.UNTRIGGERED;

		//Behaviors
		Routine mainselector = new Routine (RoutineType.SELECTOR);

		//Set as the root behavior
		root.Add (mainselector);

		//The battle routine
		Routine battleSelector = new Routine (RoutineType.PARALELL);

		//Only set to fight after seeing the player
		mainselector.Add (battleSelector, new ConditionTrigger (TriggerState.TRIGGERED));

		//Attack state machine
		Routine attackSequence = new Routine (RoutineType.ITERATOR);

		//Head straight towards him
		mainselector.Add (new SetTriggeredState (TriggerState.TRIGGERED), new CheckLineOfSight ());

		//Turn towards him (temporary)
		battleSelector.Add (new TurnTowards (Player.instance, 0.5f, 300));

		//BattleSample is all battle oriented stuff
		battleSelector.Add (attackSequence);

		// Invulnerable while hidden for 2 seconds.
		attackSequence.Add (new SetInvulnerability (true));
		attackSequence.Add (new SetAnimation (0.3f, "Hide"));
		attackSequence.Add (new Timer (2));
		// Becomes vulnerable before popping out, so it can be hit while shooting.
		attackSequence.Add (new SetInvulnerability (false));
		attackSequence.Add (new SetAnimation (0.3f, "PopOutShoot"));
		attackSequence.Add (new ShootAtTarget ());
		attackSequence.Add (new WaitUntilDoneAttacking ());
		// Half a second exposed after shooting before hiding again.
		attackSequence.Add (new Timer (0.5f));
		attackSequence.Add (new SetAnimation (0.3f, "Hide"));
	}
}
