/*
 * Tilts this object toward a screen point, either the mouse or a chosen button's position. The
 * point is mapped to the range -1 to 1 on each axis and scaled by Magnitude.
 */
using UnityEngine;

public class RotateWithMouse : MonoBehaviour {

	public bool MouseDriven;
	public Vector2 Magnitude=new Vector2(10,5);
	public Vector2 Max=new Vector2(60,45);
	public Vector3 CurrentButtonPosition;
	public Vector3 OldMousePosition;
	public Transform Target;


	// Use this for initialization
	void Start () {
		Cursor.lockState = CursorLockMode.Locked;
	}
	
	// Update is called once per frame
	void Update () {
		Vector2 MouseDirection=new Vector2();
		if (MouseDriven) {
			OldMousePosition = Input.mousePosition;
			Cursor.lockState = CursorLockMode.None;
			MouseDirection=new Vector2(2*(Input.mousePosition.x/Camera.main.pixelWidth)-1,2*(Input.mousePosition.y/Camera.main.pixelHeight)-1);
		}else{
			MouseDirection=new Vector2(2*(Target.position.x/Camera.main.pixelWidth)-1,2*(Target.position.y/Camera.main.pixelHeight)-1);
		}
		// Screen y drives the x angle and screen x drives the y angle. For example, the mouse at
		// the right edge gives (1,0), which is a y angle of 10 with the default Magnitude. The
		// result is capped at length 45.
		transform.eulerAngles=Vector3.ClampMagnitude(new Vector3(Magnitude.y*MouseDirection.y,Magnitude.x*MouseDirection.x),45);
	}

	/// <summary>
	/// Switches to button-target mode; only mouse mode unlocks the cursor that Start locked.
	/// </summary>
	public void SetCurrentButtonPosition(Transform t)
	{
		MouseDriven=false;
		CurrentButtonPosition=t.position;
		Target=t;
	}
}
