/*
 * Draws the object at half alpha while it is higher than the player, and opaque otherwise.
 */
using UnityEngine;

public class TransparentAbovePlayer : MonoBehaviour {
	private Material mat;
	void Start () {
		// Cached, so the renderer's material is fetched only once.
		mat = gameObject.GetComponent<Renderer> ().material;	
	}
	
	// Update is called once per frame
	void Update () {
		Color nextColor = mat.color;
		if (transform.position.y > Player.instance.transform.position.y) {
			nextColor.a = 0.5f;
		} else {
			nextColor.a = 1f;
		}

		mat.color = nextColor;
	}
}
