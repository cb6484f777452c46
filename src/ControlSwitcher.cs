/*
 * Keeps exactly one movement component enabled, chosen each frame by priority: outside control
 * disables all of them, then ladder (index 3), climbable wall (4), lock-on targeting (2), the
 * strafe button (1), and otherwise the default (0). The trigger callbacks set the ladder and
 * climbing flags after up has been held long enough, and clear them on exit. The controllers array
 * needs at least five entries in this order.
 */
using UnityEngine;

public class ControlSwitcher : MonoBehaviour {

	public MovementBase[]	controllers;
	public LockOnTarget		lockOn;
	public bool				OnLadder;
	public bool				Climbing;
	public float			LadderTimer = 0.0f;
	public bool				OutsideControl = false;

	public string			Vertical = "Vertical";
    public string           StrafeButton = "Shoot";

	// Use this for initialization
	void Start () 
	{
		lockOn = gameObject.GetComponent<LockOnTarget>();
	}
	
	// Update is called once per frame
	void Update () 
	{
        Animator Anim = GetComponentInChildren<Animator>();
        if( OutsideControl)
        {
            DeactivateAll();
        }
        else
        {
		//control scheme management
		if ( OnLadder)
		{
			//Assign the ladder script to activate
			ActivateController( 3);
			// The flag clears as soon as the Character reports grounded, so the lower-priority
			// branches take over on the next frame.
			if ( gameObject.GetComponent<Character>().isGrounded)
				OnLadder = false;
		}
		else if( Climbing)
		{
			ActivateController( 4);
			if ( gameObject.GetComponent<Character>().isGrounded)
				Climbing = false;
		}
		else if ( lockOn != null
		&& (lockOn.targetting))
		{	
			ActivateController( 2);
            Anim.SetBool("PointingGun", true);
		}
        else if( Input.GetButton(StrafeButton))
        {
            Anim.SetBool("PointingGun", true);
            ActivateController( 1);
        }
		else 
		{
			//assign default controller
            Anim.SetBool("PointingGun", false);
			ActivateController( 0);
		}
        }
	}

	public void DeactivateAll()
	{
		for( int i = 0; i < controllers.Length; i++)
		{
			controllers[ i].enabled = false;	
		}
	}

	/// <summary>
	/// Enabling and disabling runs the controllers' OnEnable and OnDisable; the ladder and climbing
	/// controllers use OnDisable to restore gravity when another scheme takes over.
	/// </summary>
	private void ActivateController( int index)
	{
		//Make sure we don't disable the one we're activating..... That is, don't toggle each frame.
		if ( controllers[ index].enabled == true)
			return;

		for ( int i = 0; i < controllers.Length; i++)
		{
			if ( i == index)
				controllers[ i].enabled = true;
			else
				controllers[ i].enabled = false;
		}
	}

	public void OnTriggerStay( Collider Other)
	{
		if ( Other.tag == "Ladder" )
		{
			if( Input.GetAxis( Vertical) > 0.0f)
			{
				// Up must be held for over 0.2 seconds in the trigger before the ladder grabs; the
				// timer adds up until the trigger is left.
				LadderTimer += Time.deltaTime;
				if ( LadderTimer > 0.2f)
				{
					OnLadder = true;
					// SendMessage calls SetLadder on the components of that controller's
					// GameObject, which LadderMovement provides; SetWall at index 4 works the same
					// way for ClimbingMovement.
					controllers[ 3].SendMessage( "SetLadder", Other.transform);
					gameObject.GetComponent<Character>().climbing = true;
				}
			}
		}

		if ( Other.tag == "Climbable")
		{
			if( Input.GetAxis( Vertical) > 0.0f)
			{
				// Ladders and walls share LadderTimer, so time held in one trigger counts toward
				// the other until an exit resets it.
				LadderTimer += Time.deltaTime;
				if ( LadderTimer > 0.2f)
				{
					Climbing = true;
					controllers[ 4].SendMessage( "SetWall", Other.transform);
					gameObject.GetComponent<Character>().climbing = true;
				}
			}
		}
	}

	public void OnTriggerExit( Collider Other)
	{
		if ( Other.tag == "Ladder" )
		{
			// While attached, the character is moved one unit opposite the trigger's forward axis
			// on exit.
			if ( OnLadder)
				transform.position = new Vector3( transform.position.x, transform.position.y, transform.position.z) - Other.transform.forward;
			OnLadder = false;
			LadderTimer = 0.0f;
			gameObject.GetComponent<Character>().climbing = false;
		}
		if ( Other.tag == "Climbable")
		{
			if ( Climbing)
				transform.position = new Vector3( transform.position.x, transform.position.y, transform.position.z) - Other.transform.forward;
			Climbing = false;
			LadderTimer = 0.0f;
			gameObject.GetComponent<Character>().climbing = false;
		}
	}

}
