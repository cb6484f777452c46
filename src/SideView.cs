/*
 * Places a side-on camera each Update at FollowDistance along world -Z from the target plus
 * PreRotationOffset, aims it at the target, then shifts it by offset without aiming again. When
 * GConsts.PixelSnap is not -1 the position is rounded to its multiples: with 0.25, x 1.13 becomes
 * 1.25.
 */
using UnityEngine;

public class SideView : CameraBase {

	public float		Height = 8f;
	public float		zoomSpeed = 5f;
	public float		movementZoom;
	public float		collisionZoom;
	public Vector3		AimOffset = new Vector3(1,0,0);
	public float		AimDistance = 2f;
	public Vector3		aimLocation;
	public bool			followPlayerRotation = true;
	public bool			controlPlayer = true;
    public Vector3		PreRotationOffset;

	// Use this for initialization
	void Start () {	
	}

	// Update is called once per frame
	void Update () 
	{
        if(followPlayerRotation)
        {
		    transform.eulerAngles = new Vector3( transform.eulerAngles.x, Target.rotation.eulerAngles.y, transform.eulerAngles.z);
        }
		transform.position = Target.position + new Vector3( 0, 0, -FollowDistance) + PreRotationOffset;
		transform.LookAt( Target.position);
		transform.position += offset;

        if( GConsts.PixelSnap != -1f)
        {
		    transform.position = new Vector3( Mathf.Round( transform.position.x / GConsts.PixelSnap) * GConsts.PixelSnap,
											  Mathf.Round( transform.position.y / GConsts.PixelSnap) * GConsts.PixelSnap,
											  Mathf.Round( transform.position.z / GConsts.PixelSnap) * GConsts.PixelSnap);
        }
	}
}
