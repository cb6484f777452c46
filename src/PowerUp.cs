using UnityEngine;

/// <summary>
/// A "PowerUp"-tagged trigger; Character.ApplyPowerup reads it and the Player destroys it once
/// accepted.
/// </summary>
public class PowerUp : MonoBehaviour {
	public POWERUPTYPE Type;
	public float Amount;
	public AudioClip PickUpSound;
	public Transform PickUpEffect;
}
