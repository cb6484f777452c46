/*
 * Moves the character relative to its lock-on target: unless an action is playing, it faces the
 * target and flattens its rotation to yaw only. Forward and lateral input are then pushed along
 * its own forward and right axes.
 */
using UnityEngine;


public class LockOnControls : MovementBase {
    
    public Transform    target;
	// Use this for initialization
	void Start () {
		cam = Camera.main.transform;
		controller = gameObject.GetComponent<Character>();
	
	}
	
	public override void HandleMovement() 
	{
        target = gameObject.GetComponent<LockOnTarget>().currentTarget;
        //Handle cameras
        CameraBase camScript = cam.gameObject.GetComponent<CameraBase>();
        Vector3 cam_forward = (camScript.CameraCenter - transform.position).normalized;

        if ( !controller.InAction)
            transform.LookAt( target);

        transform.eulerAngles = new Vector3( 0, transform.eulerAngles.y, 0);

        Vector3 direct_movement = new Vector3();
        direct_movement += checkForward() * transform.forward;
        direct_movement += checkLateral() * transform.right;
        controller.AddForce(direct_movement);

        base.HandleMovement();
        
	}

	private void setCamera( Transform cam)
	{
		this.cam = cam;
	}
}
