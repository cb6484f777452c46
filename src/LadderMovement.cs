/*
 * Holds a character on a ladder while this component is enabled. Each frame it snaps the
 * character's horizontal position to the ladder plus LadderOffset along the ladder's forward,
 * keeps its height, turns it toward the ladder, and turns forward input into a vertical speed with
 * gravity off. SetLadder must supply the ladder before the first HandleMovement, and OnDisable
 * turns gravity back on and zeroes movement.
 */
using UnityEngine;


public class LadderMovement : MovementBase {

	public Transform	Ladder;
	public float		LadderMovementModifier = 0.5f;// How fast to climb
	public float		LadderOffset = 0.4f;// Offset of ladder horizontally, since the player is a cylinder and rotates

	// Use this for initialization
	void Start () 
	{
		controller 	= gameObject.GetComponent<Character>();
		cam 		= Camera.main.transform;
	}
	
	public override void HandleMovement() 
	{
        //Handle cameras
			
        Vector3 cam_forward = (cam.transform.position - transform.position).normalized;
        
        //set direct movement
        Vector3 direct_movement = new Vector3();

		//Move to proper space
		controller.transform.position = new Vector3( Ladder.transform.position.x, controller.transform.position.y, Ladder.transform.position.z)
										+ (Ladder.transform.forward * LadderOffset);
		// The look target uses the character's own height, so only its yaw changes.
		controller.transform.LookAt( new Vector3( Ladder.transform.position.x, controller.transform.position.y, Ladder.transform.position.z));
		direct_movement += checkForward() * Vector3.up;
        
		Debug.Log("Ladder movement");
		controller.SetVerticalSpeed( checkForward() * -controller.MOVE_MAX_SPEED * LadderMovementModifier);
		
		controller.hasGravity = false;

        //Control Momentum Portion
		if ( controller.isGrounded)
			currentMovement = Vector3.Lerp( currentMovement, direct_movement, controller.MOV_ACC * Time.deltaTime);
		else
			currentMovement = Vector3.Lerp( currentMovement, direct_movement, controller.AIR_ACC * Time.deltaTime);

        base.HandleMovement();
	}

	public void SetLadder( Transform ladder)
	{
		Ladder = ladder;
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
