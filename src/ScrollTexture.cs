using UnityEngine;

public class ScrollTexture : MonoBehaviour {
	public Vector2 Scroll;
	Renderer r;
	// Use this for initialization
	void Start () {
		r = GetComponent<Renderer> ();
	}
	
	// Update is called once per frame
	void Update () {

		// Scroll is the texture offset added per second on each axis.
		r.material.mainTextureOffset = r.material.mainTextureOffset + Scroll * Time.deltaTime;
	}
}
