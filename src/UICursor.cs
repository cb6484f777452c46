using UnityEngine;

public class UICursor : MonoBehaviour {

	public Rect bounds;
	
	public string MouseX = "Mouse X";
	public string MouseY = "Mouse Y";
	public float Sensitivity = 1;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Follows the system mouse position in screen pixels.
		transform.position = Input.mousePosition;
	}
}
