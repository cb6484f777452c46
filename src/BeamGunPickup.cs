using UnityEngine;

public class BeamGunPickup : MonoBehaviour {

	public DialogueNode Dialogue;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Grants the gun, shows its dialogue, then removes the pickup.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		//Get UI from gameui controller, dialog
		if (other.tag=="Player") {
            Player.instance.GetComponent<Player>().HasGun = true;
			GameUIController.instance.DisplayDialogue(Dialogue);
            // Lets other components on this object react before it is destroyed.
            gameObject.SendMessage("Destruction");
			Destroy(gameObject);
		}
	}
}
