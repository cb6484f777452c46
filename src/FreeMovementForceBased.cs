/*
 * Moves the character relative to the camera: input is normalized and mapped onto the CameraBase's
 * forwardNormal, flattened to the ground, and onto that vector's right, then applied as a force
 * and used to turn the character. Base handling runs first, and currentMovement is copied from
 * WalkMovement rather than blended.
 */
using UnityEngine;


public class FreeMovementForceBased : MovementBase {

	// Use this for initialization
	void Start () 
	{
        Debug.Log("Free Movement Force Based Getting Component");
		controller 	= gameObject.GetComponent<Character>();
		cam 		= Camera.main.transform;
	}
	
	public override void HandleMovement() 
	{
        //Handle cameras
        base.HandleMovement();
        CameraBase camScript = Camera.main.gameObject.GetComponent<CameraBase>();
        Vector3 cam_forward = (transform.position - camScript.CameraCenter).normalized;
        
        //set direct movement
        Vector3 direct_movement = new Vector3();

        currentMovement = controller.WalkMovement;
        
		
		// Normalizing makes a diagonal as strong as a straight push: input (1, 1) becomes (0.71,
		// 0.71).
		Vector2 pushDir = new Vector2( checkLateral(), checkForward()).normalized;
    
        direct_movement += pushDir.y * new Vector3( camScript.forwardNormal.x, 0f, camScript.forwardNormal.z).normalized;
        direct_movement += pushDir.x * new Vector3(camScript.forwardNormal.z, 0, -camScript.forwardNormal.x).normalized;
        
        controller.AddForce(direct_movement);

        if ( direct_movement.magnitude > 0.0f)
        {
            controller.LookInDirection( direct_movement);
        }
	}

	private void setCamera( Transform cam)
	{
		this.cam = cam;
	}
}
