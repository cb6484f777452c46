/*
 * Orbiting follow camera that runs in LateUpdate. It starts from the stored CameraCenter, applies
 * input yaw and pitch (pitch clamped to -90..80), and stands FollowDistance behind the Target.
 * That point is saved as the next center before the camera faces the target, slides by offset
 * along its right and up, and snaps in front of any layer-8 blocker. Start records offset as the
 * camera-to-target vector, so Target must be set by then.
 */
using UnityEngine;
using Rewired;

public class FollowCamera : CameraBase
{
	Vector3 movement = new Vector3(0,0,0);
	public float minFollowDistance = 4.0f;
	public float movementSpeed = 2.0f;
	public bool restrictMovement = false;
	public float ACC = 1f;
	public float FRIC = 3f;

	void Start () {
		offset = (transform.position - Target.transform.position); 
	}
	
	//Update is called once per frame
	void LateUpdate ()
	{
		transform.position = CameraCenter;
		
		
		if(restrictMovement)
		{
			transform.LookAt (Target);
		}
		
		Vector3 eulerAngles = transform.eulerAngles;
		float xRot = Input.GetAxis (horizontalAxis) * sweepSpeed * Time.deltaTime;
		float yRot = Input.GetAxis (verticalAxis) * sweepSpeed * Time.deltaTime;
		
		if(eulerAngles.x > 180)
			eulerAngles.x -= 360;
		pitch = Mathf.Clamp(eulerAngles.x + yRot, -90, 80);
		eulerAngles.x = pitch;
		eulerAngles.y += xRot;
		transform.eulerAngles = eulerAngles;
		transform.position = Target.position + (transform.forward * -FollowDistance);
	
		CameraCenter = transform.position;
		transform.LookAt(Target);
		transform.position = transform.position + (transform.right * offset.x) + (transform.up*offset.y);
		
		RaycastHit hit = new RaycastHit();
		Debug.DrawLine (transform.position, Target.position);
		if(Physics.Linecast(Target.transform.position, transform.position, out hit, 1 << 8))
		{
			Debug.Log ("Colliding");
			transform.position = hit.point + transform.forward;
		}
	}


}
