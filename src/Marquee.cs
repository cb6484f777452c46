using UnityEngine;

public class Marquee : MonoBehaviour {
	public float Speed = 10f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Adds Speed per second to the horizontal texture offset and leaves the vertical offset
		// unchanged.
		gameObject.GetComponent<Renderer> ().material.mainTextureOffset = new Vector2((gameObject.GetComponent<Renderer>().material.mainTextureOffset.x + Speed * Time.deltaTime), gameObject.GetComponent<Renderer>().material.mainTextureOffset.y); 
	}
}
