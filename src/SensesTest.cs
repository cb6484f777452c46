using UnityEngine;

public class SensesTest : AIController
{
	public LayerMask TargetLayers;

	public float ComeCloserDistance = 25;
	public float BackUpDistance = 5;
	public SensesTest ()
	{

	}

	public override void BuildBehaviorTree (Routine root)
	{
		base.BuildBehaviorTree (root);

		//Behaviors
		Routine activite = new Routine (RoutineType.SEQUENCE);

		//Set as the root behavior
		root.Add (activite);

		//Wait until we spot the player
		activite.Add (new Wobble (1), new CheckInCone (TargetLayers, true));
	}
}
