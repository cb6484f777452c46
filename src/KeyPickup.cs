/*
 * Key card pickup keyed by its KeyType. Start removes it when the level record already holds that
 * key. Touching it as the player sets both the player's key flag and the level record, then saves
 * if checkpoints are on.
 */
using UnityEngine;

public class KeyPickup : InteractiveObject {
	public KeyType Type;
	public Transform PickupEffect;
	public AudioClip PickupSound;
	// Use this for initialization
	public override void Start () {
		if (LevelManager.instance.Keys[(int)Type]) {
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag=="Player") {
			// The enum value cast to int indexes both key arrays, so every KeyType used must fit
			// within their lengths.
			Player.keys[(int)Type]=true;
			if (PickupEffect!=null) {
				Instantiate (PickupEffect, transform.position, Quaternion.identity);
			}
			if (PickupSound != null) {
				other.gameObject.GetComponent<AudioSource>().PlayOneShot(PickupSound);
			}
			LevelManager.instance.Keys[(int)Type]=true;
			MessageEffect.instance.DisplayMessage("Found Key Card");
			//Save game when you pick up a key card
			if(LevelManager.instance.LevelCheckpoints) {
				GameManager.Save(true);
			}
			Destroy(gameObject);
		}
	}

}
