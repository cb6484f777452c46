using UnityEngine;

public class BlockTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//If player is walking in that direction, push
	void OnTriggerStay(Collider other) {
		if (other.tag=="Player") {
			// Push only when walking within about 37 degrees of the push direction (dot product
			// above 0.8).
			if(Vector3.Dot(other.GetComponent<Character>().WalkMovement.normalized,-transform.forward)>0.8f) {
				// Moves the parent block at the player's walking speed, so the block keeps pace
				// with the push.
				transform.parent.transform.position-=transform.forward*other.GetComponent<Character>().WalkMovement.magnitude*Time.deltaTime;
			}
		}
	}
}
