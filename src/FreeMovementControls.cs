/*
 * Turns stick input into camera-relative walking. Each call reads the camera's CameraBase, builds
 * a target velocity from its flattened forward and right, eases the current movement toward it,
 * and passes the result to the Character. Start must run first so the Character and camera are
 * cached.
 */
using UnityEngine;


public class FreeMovementControls : MovementBase {

	// Use this for initialization
	void Start () 
	{
		controller 	= gameObject.GetComponent<Character>();
		cam 		= Camera.main.transform;
	}
	
	public override void HandleMovement() 
	{
        //Handle cameras
        base.HandleMovement();
        CameraBase camScript = cam.GetComponent<CameraBase>();
        Vector3 cam_forward = (camScript.CameraCenter - transform.position).normalized;
        
        //set direct movement
        Vector3 direct_movement = new Vector3();

            // Easing starts from the Character's actual walk speed, not this script's last value.
            currentMovement = controller.WalkMovement;
            
            // Normalizing keeps diagonals no faster than one axis: (1,1) becomes about
            // (0.707,0.707), and zero input stays zero.
            Vector2 pushDir = new Vector2( checkLateral(), checkForward()).normalized;

            // The forward axis is the camera's forwardNormal, flattened.
            direct_movement += pushDir.y * (new Vector3( camScript.forwardNormal.x, 0, camScript.forwardNormal.z).normalized) * controller.MOVE_MAX_SPEED;
            direct_movement += pushDir.x * (new Vector3(cam.transform.right.x,0, cam.transform.right.z).normalized) * controller.MOVE_MAX_SPEED;

            //Control Momentum Portion
            if ( controller.isGrounded)
                currentMovement = Vector3.Lerp( currentMovement, direct_movement, controller.MOV_ACC * Time.deltaTime);
            else
                currentMovement = Vector3.Lerp( currentMovement, direct_movement, controller.AIR_ACC * Time.deltaTime);
            // base.HandleMovement ran at the top, before this frame's movement was computed.
            controller.SetMovement(currentMovement);
	}

	private void setCamera( Transform cam)
	{
		this.cam = cam;
	}
}
