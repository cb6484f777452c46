using UnityEngine;
using UnityEngine.UI;

public class ScrollUI : MonoBehaviour {
	public Vector2 Scroll;
	Image r;
	// Use this for initialization
	void Start () {
		r = GetComponent<Image> ();
	}
	
	// Update is called once per frame
	void Update () {
		Debug.Log ("Updating Static texture");
		// The step is a fixed 0.05 × Scroll per frame, so speed follows frame rate.
		r.material.mainTextureOffset = r.material.mainTextureOffset + Scroll * 0.05f;
	}
	
	
}
