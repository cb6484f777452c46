using UnityEngine;


/// <summary>
/// Movement locked to FrontDirection and its 90-degree yaw turn, ignoring where the camera looks.
/// </summary>
public class CardinalDirectionMovement : MovementBase {

    //For use by an aggro camera, that simply moves left and right in a level
    public Vector3      FrontDirection;

	// Use this for initialization
	void Start () {
        controller  = gameObject.GetComponent<Character>();
        cam = Camera.main.transform;
	}
	
	public override void HandleMovement() 
	{
        //Handle cameras
            
        Vector3 cam_forward = (cam.transform.position - transform.position).normalized;

        //set direct movement
        Vector3 direct_movement = new Vector3();

        direct_movement += checkForward() * FrontDirection;
        direct_movement += checkLateral() * ( Quaternion.Euler(0, 90, 0) * FrontDirection);
        
        // The force is normalized, so diagonals push no harder than a single axis; zero input
        // gives zero.
        controller.AddForce(direct_movement.normalized);

        //Control Momentum Portion
		if ( controller.isGrounded)
			currentMovement = Vector3.Lerp( currentMovement, direct_movement, controller.MOV_ACC * Time.deltaTime);
		else
			currentMovement = Vector3.Lerp( currentMovement, direct_movement, controller.AIR_ACC * Time.deltaTime);

        base.HandleMovement();

	}

	private void setCamera( Transform cam)
	{
		this.cam = cam;
	}
}
