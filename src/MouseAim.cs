/*
 * Moves the object by mouse axis input times Sensitivity and frame time, keeping x and y inside
 * the bounds rectangle and pinning z to 0.
 */
using UnityEngine;

public class MouseAim : MonoBehaviour {

	public Rect bounds;

	public string MouseX = "Mouse X";
	public string MouseY = "Mouse Y";
	public float Sensitivity = 1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector2 mouseSpeed = new Vector2 (Input.GetAxis (MouseX), Input.GetAxis (MouseY)) * Sensitivity;
		transform.position = new Vector3(Mathf.Clamp(transform.position.x + mouseSpeed.x*Time.deltaTime,bounds.x,bounds.x + bounds.width),Mathf.Clamp(transform.position.y + mouseSpeed.y*Time.deltaTime,bounds.y, bounds.y + bounds.height),0);
	}
}
