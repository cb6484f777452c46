/*
 * Makes the scale swing around the scale captured at Start while on is set, and holds it at that
 * scale otherwise.
 */
using UnityEngine;

public class OscelateScale : MonoBehaviour {

	float counter;
	public Vector3 StartScale;
	public float Rate = 0.5f;
	public Vector3 Magnitude = new Vector3(0.3f, 0.3f, 0.3f);
	public bool on = false;
	// Use this for initialization
	void Start () {
		StartScale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		if (on) {
			counter += Time.deltaTime * Rate;
			// The counter is not reset when switched off, so the swing resumes mid-phase.
			transform.localScale = StartScale + Magnitude * Mathf.Sin (counter);
		} else {
			transform.localScale = StartScale;
		}
	}
	public void SetOn(bool on) {
		this.on = on;
	}
}
