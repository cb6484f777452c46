/*
 * Component holding window start and end values, an input button name and a follow-up attack.
 */
using UnityEngine;

public class ComboWindow : MonoBehaviour {

	public float WindowStart;
	public float WindowEnd;
	public string InputButton;
	public AttackInfo NextAttack;
}
