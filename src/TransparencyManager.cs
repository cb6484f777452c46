/*
 * Keeps the renderer's material fully opaque each frame by setting alpha to 1 and leaving red,
 * green and blue as they are.
 */
using UnityEngine;

public class TransparencyManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.GetComponent<Renderer>().material.color = new Color(
			gameObject.GetComponent<Renderer>().material.color.r,
			gameObject.GetComponent<Renderer>().material.color.g,
			gameObject.GetComponent<Renderer>().material.color.b,1f);
	}

	public void SetTransparency(float i)
	{
		// Alpha is set to 0.5, and the next Update sets it back to 1, so the change lasts only
		// until then.
		gameObject.GetComponent<Renderer>().material.color = new Color(
			gameObject.GetComponent<Renderer>().material.color.r,
			gameObject.GetComponent<Renderer>().material.color.g,
			gameObject.GetComponent<Renderer>().material.color.b,0.5f);
	}
}
