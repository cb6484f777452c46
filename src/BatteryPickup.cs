/*
 * Removes itself at Start if the level record already marks this ID as collected. On player
 * contact it adds one beam shot and marks the ID, saves when checkpoints are on, then destroys
 * itself.
 */
using UnityEngine;

public class BatteryPickup : MonoBehaviour {
    public Transform PickupEffect;
	public int ID;
	public AudioClip PickupSound;
	// Use this for initialization
	void Start () {
		if (LevelManager.instance.Batteries[ID]) {
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag=="Player") {
			Player.BeamAmmo++;
			if (PickupEffect!=null) {
				Instantiate (PickupEffect, transform.position, Quaternion.identity);
			}
			MessageEffect.instance.DisplayMessage("Charge the Lasers!");
			// Marking the ID here is what makes Start remove this pickup on later loads of the
			// level.
			LevelManager.instance.Batteries[ID]=true;
			if (PickupSound != null) {
				other.gameObject.GetComponent<AudioSource>().PlayOneShot(PickupSound);
			}
			//Save game when you pick up battery
			if(LevelManager.instance.LevelCheckpoints) {
				GameManager.Save(true);
			}
			Destroy(gameObject);
		}
	}	
}
