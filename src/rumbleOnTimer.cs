using UnityEngine;

public class rumbleOnTimer : MonoBehaviour {
	public float seconds = 1.0f;
	public float amount = 3.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		seconds -= Time.deltaTime;
		if (seconds <= 0f) {
			// Sends "rumble" to the main camera with amount as the argument.
			Camera.main.SendMessage("rumble", amount);
			// Removes only this component; the GameObject stays.
			Destroy (this);
		}
	}
}
