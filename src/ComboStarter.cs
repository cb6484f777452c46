/*
 * Component pairing an input button name with the attack it starts.
 */
using UnityEngine;

public class ComboStarter : MonoBehaviour {

	public string InputButton;
	public AttackInfo Attack;

}
