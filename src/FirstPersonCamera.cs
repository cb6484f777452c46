/*
 * Mouse-look for a camera kept at its parent's origin. Each Update adds input yaw and pitch and
 * clamps pitch to ±80 degrees. When controlPlayer is set, it hands the yaw to the parent, so the
 * body turns while the camera keeps zero local yaw.
 */
using UnityEngine;
using Rewired;

public class FirstPersonCamera : CameraBase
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
		transform.localPosition = new Vector3(0, 0, 0f);
		Vector3 eulerAngles = transform.eulerAngles;
		float xRot = Input.GetAxis (horizontalAxis) * sweepSpeed * Time.deltaTime;
		float yRot = Input.GetAxis (verticalAxis) * sweepSpeed * Time.deltaTime;
		// Maps 270..360 to -90..0, so looking up clamps to -80 rather than jumping to 80.
		if(eulerAngles.x > 180)
			eulerAngles.x -= 360;
		pitch = Mathf.Clamp(eulerAngles.x + yRot, -80, 80);
		eulerAngles.x = pitch;
		eulerAngles.y += xRot;
		transform.eulerAngles = eulerAngles;
		if(controlPlayer)
			transform.parent.eulerAngles = new Vector3(transform.parent.eulerAngles.x, transform.eulerAngles.y, transform.parent.eulerAngles.z);
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 0, transform.localEulerAngles.z);

		CameraCenter = transform.position;
	}
}
