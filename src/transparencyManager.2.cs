/*
 * Shows or hides the object by enabling or disabling its Renderer.
 */
using UnityEngine;

public class transparencyManager : MonoBehaviour {

	public void makeVisible() {
		gameObject.GetComponent<Renderer>().enabled = true;
	}

	public void makeInvisible() {
		gameObject.GetComponent<Renderer>().enabled = false;
	}
}
