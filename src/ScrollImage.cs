/*
 * Moves the object by Direction per real-time second, so timeScale has no effect, and wraps an
 * axis to the negative Reset limit once its absolute value passes that limit.
 */
using UnityEngine;

public class ScrollImage : MonoBehaviour {
	public Vector2 Direction;
	public Vector2 Reset;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
			transform.localPosition += (Vector3)(Direction * Time.unscaledDeltaTime);
		Vector3 nextPos = transform.localPosition;
		// For example, with Reset.x 100, a position of 101 jumps to -100.
		if (Mathf.Abs (transform.localPosition.x) > Reset.x) {
			nextPos.x = -Reset.x;
		}
		if (Mathf.Abs (transform.localPosition.y) > Reset.y) {
			nextPos.y = -Reset.y;
		}
		transform.localPosition = nextPos;
	}
	
	
}
