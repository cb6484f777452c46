/*
 * Keeps a camera behind its Target each frame. It can first match the target's yaw, then orbits by
 * the horizontal and vertical input axes with pitch clamped between 0 and 80 degrees, and can turn
 * the target to the camera's new yaw. It then shifts the view by the inherited offset and twice
 * movementZoom along forward. Finally it pulls the camera in to one unit past the first layer-8
 * hit on the line from the target.
 */
using UnityEngine;
using Rewired;

public class BehindTheShoulder : CameraBase
{
	public float movementZoom;
	public float collisionZoom;
	public Vector3 aimLocation;
	public float Height = 8.0f;
	public float zoomSpeed = 5f;
	public Vector3 AimOffset = new Vector3(1f, 0f, 0f);
	public float AimDistance = 2f;
	public bool followPlayerRotation = true;
	public bool controlPlayer = true;

	void Start ()
	{

	}

  	void Update()
  	{
		if(followPlayerRotation)
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, Target.rotation.eulerAngles.y, transform.eulerAngles.z);

		transform.position = Target.position + (transform.forward * -FollowDistance);
		transform.LookAt (Target.position);
		Vector3 eulerAngles = transform.eulerAngles;
		float xRot = Input.GetAxis (horizontalAxis) * sweepSpeed * Time.deltaTime;
		float yRot = Input.GetAxis (verticalAxis) * sweepSpeed * Time.deltaTime;
		
		// Unity returns Euler x in 0..360, so 350 becomes -10 here; without this, a slight upward
		// look would clamp to 80 instead of 0.
		if(eulerAngles.x > 180)
			eulerAngles.x -= 360;
		pitch = Mathf.Clamp(eulerAngles.x + yRot, 0, 80);
		eulerAngles.x = pitch;
		eulerAngles.y += xRot;
		transform.eulerAngles = eulerAngles;
		if(controlPlayer)
			Target.eulerAngles = new Vector3(Target.eulerAngles.x, transform.eulerAngles.y, Target.eulerAngles.z);

		transform.position = Target.position + (transform.forward * -FollowDistance);

		CameraCenter = transform.position;
		transform.position += offset.x * transform.right + offset.y * transform.up + transform.forward * movementZoom*2;


		RaycastHit hit = new RaycastHit();
		Debug.DrawLine (transform.position, Target.position);
		if(Physics.Linecast(Target.transform.position, transform.position, out hit, 1 << 8))
		{
			Debug.Log ("Colliding");
			//Align in front of object. 
			transform.position = hit.point + transform.forward;
		}
		else
		{
			collisionZoom = 0f;
		}
	}
}
