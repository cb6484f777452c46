/*
 * Holds a character on a climbable wall while this component is enabled. Each frame it faces the
 * character opposite the wall's forward, turns lateral input into a force along the wall's
 * negative right axis, and turns forward input into a vertical speed with gravity off. OnDisable
 * turns gravity back on and zeroes movement, so disabling this component is what ends the climb.
 */
using UnityEngine;

public class ClimbingMovement : MovementBase {

	public Transform	Wall;
	public float		LadderMovementModifier = 0.5f;// How fast to climb


	// Use this for initialization
	void Start () 
	{
		controller 	= gameObject.GetComponent<Character>();
		cam 		= Camera.main.transform;
	}
	
	public override void HandleMovement() 
	{
		//Handle cameras
		Vector3	cam_forward = ( cam.transform.position - transform.position).normalized;

		//set direct movement
		Vector3 direct_movement = new Vector3();

		//Move to proper space
		controller.transform.LookAt( transform.position - Wall.forward);
		direct_movement += checkLateral() * -Wall.right;
		
		// With MOVE_MAX_SPEED 10 and the 0.5 modifier, a forward input of 1 sets a vertical speed
		// of -5.
		controller.SetVerticalSpeed( checkForward() * -controller.MOVE_MAX_SPEED * LadderMovementModifier);
		controller.AddForce(direct_movement);
		controller.hasGravity = false;

		//Control Momentum Portion
		if ( controller.isGrounded)
			currentMovement = Vector3.Lerp( currentMovement, direct_movement, controller.MOV_ACC * Time.deltaTime);
		else
			currentMovement = Vector3.Lerp( currentMovement, direct_movement, controller.AIR_ACC * Time.deltaTime);

		base.HandleMovement();
	}

	public void SetWall( Transform wall)
	{
		Wall = wall;
	}
	public void OnDisable()
	{
		controller.hasGravity = true;
		controller.SetMovement( new Vector3( 0f, 0f, 0f));
		controller.SetVerticalSpeed( 0f);
	}
	private void setCamera( Transform cam)
	{
		this.cam = cam;
	}
}
