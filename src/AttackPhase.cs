/*
 * Serializable phase setting made of a list of enabled attacks, a health threshold and a
 * move-selection type.
 */
using System.Collections.Generic;

[System.Serializable]
public class AttackPhase {

	public List<bool> IncludedAttacks;
	public float HealthThreshhold;
	public MoveSelectionType SelectionType;

}
