using UnityEngine;

public class ScaleOverTime : MonoBehaviour {

	public float ScaleRate = -5f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		float Magnitude = transform.localScale.magnitude;
		// Changes the length of the scale vector by ScaleRate per second, keeping proportions. It
		// never goes below zero.
		Magnitude = Mathf.Max (0f, Magnitude + ScaleRate * Time.deltaTime);
		transform.localScale = transform.localScale.normalized * Magnitude;
	}
}
