using UnityEngine;

public class Temporary : MonoBehaviour {

	public float time;
	public Transform DestructionEffect;
	public bool IgnoreTimescale = false;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (IgnoreTimescale) {
			// Subtracts the real time of the frame, so the lifetime ignores timeScale.
			time -= Time.unscaledDeltaTime;
		} else {
			time -= Time.deltaTime;
		}
		if (time <= 0f) {
			// The optional effect spawns at this position before the object is removed.
			if(DestructionEffect != null) {
				Instantiate(DestructionEffect, transform.position, Quaternion.identity);
			}
			Destroy (gameObject);

		}
	}
}
