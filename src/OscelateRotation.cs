using UnityEngine;

public class OscelateRotation : MonoBehaviour {

	float counter;
	public float Rate = 0.5f;
	public float Magnitude = 40f;
	public Vector3 AngleDirection = new Vector3(1f, 0f, 0f);
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		counter += Time.deltaTime * Rate;
		// Assigns the angles rather than adding to them. The object swings between -Magnitude and
		// +Magnitude degrees along AngleDirection.
		transform.localEulerAngles = AngleDirection * Mathf.Sin (counter) * Magnitude;
	}
}
