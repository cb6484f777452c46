/*
 * Places the main camera each LateUpdate using the mode set through SetMode, then adds random
 * position and angle shake. Each mode places the camera FollowDistance behind the target, clamps
 * pitch against vertical input and applies offset and zoom. It also writes CameraCenter, which the
 * movement scripts read. While a cutscene runs only the shake is applied.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RunNGunCamera : CameraBase
{
	private CameraMode	mode;

	public float		minFollowDistance = 4f;
	public float		MovementSpeed = 2f;
    public float		ACC = 1f;
    public float		FRIC = 3f;
    public float		Height = 8f;
	public bool			Follow_restrictMovement;
	private Vector3		movement; 
	public float		zoomSpeed = 5f;
	public float		movementZoom;
	public float		collisionZoom;
	public Vector3		AimOffset = new Vector3(1,0,0);
	public float		AimDistance = 2f;
	public Vector3		aimLocation;
	public bool			followPlayerRotation = true;
	public bool			controlPlayer = true;
	public float 		pitchMin			= -80;
	public float 		pitchMax			= 80;
	public bool			SnapInFrontOfObjects = true;
	// The rotation the mode left, without the angle shake, so the shake does not carry over.
	private Quaternion	UnmodifiedRotation;

	void Start ()
	{
		UnmodifiedRotation = transform.rotation;
	}
	void LateUpdate()
	{
		if( !GameManager.InCutscene)
		{
			transform.rotation = UnmodifiedRotation;
			switch( mode)
			{
			case CameraMode.FOLLOW:
				Follow();
				break;
			case CameraMode.SHOULDER:
				BehindTheShoulder();
				break;
			case CameraMode.LOCKON:
				LockOn();
				break;
			// Any other mode value leaves the camera in place and only publishes its forward as
			// forwardNormal.
			default:
				forwardNormal = transform.forward;
				break;
			}
			UnmodifiedRotation = transform.rotation;
		}

        //Handle Camera Shakes
        if( PositionShakeMagnitude > 0)
        {
            // Each axis moves by a random amount between -m/2 and m/2, so a magnitude of 1 shifts
            // up to half a unit per axis; the magnitude then falls by PositionShakeDecay per
            // second.
            transform.position += new Vector3( Random.value * PositionShakeMagnitude - ( PositionShakeMagnitude / 2.0f),
                                                Random.value * PositionShakeMagnitude - ( PositionShakeMagnitude / 2.0f),
                                                Random.value * PositionShakeMagnitude - ( PositionShakeMagnitude / 2.0f));
            PositionShakeMagnitude -= (Time.deltaTime * PositionShakeDecay);
        }
        if(AngleShakeMagnitude > 0)
        {
            transform.eulerAngles += new Vector3( Random.value * AngleShakeMagnitude - ( AngleShakeMagnitude / 2.0f),
                                                Random.value * AngleShakeMagnitude - ( AngleShakeMagnitude / 2.0f),
                                                Random.value * AngleShakeMagnitude - ( AngleShakeMagnitude / 2.0f));
            // The angle shake decays in proportion to itself: at 60 fps each frame keeps about
            // 98.3%, so a magnitude of 4 is about 1.5 after one second.
            AngleShakeMagnitude -= (Time.deltaTime * AngleShakeMagnitude);
        }
	}

    //Place camera behind player, and set it's forward vector
	public void BehindTheShoulder()
	{
		Character character = Target.GetComponent<Character>();
        transform.position = CameraCenter;

        // --- Determine rotation ---
        if(followPlayerRotation)
        {
		    transform.eulerAngles = new Vector3( transform.eulerAngles.x, Target.rotation.eulerAngles.y, transform.eulerAngles.z);
        }
		transform.position = Target.position + transform.forward * -FollowDistance;
		transform.LookAt( Target.position);
		Vector3 cameraRot = transform.eulerAngles;
		float player_y = Input.GetAxis(verticalAxis) * (sweepSpeed) * Time.deltaTime;
		//Hold Y
		if ( cameraRot.x > 180.0f) cameraRot.x -= 360;
        pitch = Mathf.Clamp( cameraRot.x + (player_y), pitchMin, pitchMax);
		cameraRot.x = pitch;
		transform.eulerAngles = cameraRot;
        
        //Count Pos and such down
        transform.position = Target.position + transform.forward * -FollowDistance;
        CameraCenter = transform.position;



        // CameraCenter is stored before zoom and offset are added, so it holds the unshifted orbit
        // point.
        CalculateZoom(character);
		// The sideways offset is a fixed distance along the camera's right, whichever way it faces.
		transform.position += ( (offset.x) * transform.right
								+ (offset.y) * transform.up
								+ (transform.forward * movementZoom));

		if (SnapInFrontOfObjects) 
		{
			RaycastHit hit = new RaycastHit();
			//Force the camera to stay in front of targets
			Debug.DrawLine(transform.position, Target.position);
			// 256 is a layer bit mask; if the line from the target to the camera hits it, the
			// camera moves one unit past the hit point along its forward.
			if( Physics.Linecast( Target.transform.position, transform.position, out hit, 256))
			{
				transform.position = hit.point + transform.forward;
			} else {
				collisionZoom = 0.0f;
			}
		}
	}

	public void Follow()
	{
		Quaternion lastRot = transform.rotation;
		
		transform.position = CameraCenter;

		// Pitch is read before LookAt, so restricted following turns only yaw and roll and keeps
		// the previous pitch.
		float startPitch  = transform.eulerAngles.x;
		
		if( Follow_restrictMovement)
		{
			//Look At our Target
			transform.LookAt(Target);
		}
		Vector3 cameraRot = new Vector3(startPitch, transform.eulerAngles.y, transform.eulerAngles.z);

		
		float player_x = Input.GetAxis(horizontalAxis) * (sweepSpeed) * Time.deltaTime;
		float player_y = Input.GetAxis(verticalAxis) * (sweepSpeed) * Time.deltaTime;
		
		//Hold Y
		if ( cameraRot.x > 180.0f) cameraRot.x -= 360;
        // Follow clamps pitch to a fixed 0 to 80; pitchMin and pitchMax are used only by
        // BehindTheShoulder.
        pitch = Mathf.Clamp( cameraRot.x + player_y, 0.0f, 80.0f);
		cameraRot = new Vector3( pitch, cameraRot.y + player_x, cameraRot.z);
		transform.eulerAngles = cameraRot;

		    
		//Get movement
		Character	controller = Target.gameObject.GetComponent<Character>();        
        float dir = Vector3.Dot( controller.WalkMovement, transform.forward);

        forwardNormal = transform.forward;

        //Finally Set Position.
        transform.position = Target.position - transform.forward * FollowDistance;

        CameraCenter = transform.position;
		transform.LookAt( Target);

        Quaternion lastLast = transform.rotation;

        float movementModifier;
        // With MOVE_MAX_SPEED 10, walking toward the camera at dir -5 gives 1 + 0.5 = 1.5, moving
        // the camera 1.5 units toward the target; standing still gives 1.
        if( dir / controller.MOVE_MAX_SPEED > 0f)
            movementModifier = 1f + ((-dir * MovementDistanceMod) / controller.MOVE_MAX_SPEED);
        else
            movementModifier = 1f + (-dir / controller.MOVE_MAX_SPEED);
		transform.position += transform.right * offset.x
								 + transform.up * offset.y
								 + (transform.forward * movementModifier);

		if (SnapInFrontOfObjects) 
		{
			RaycastHit hit = new RaycastHit();
			//Force the camera to stay in front of targets
			Debug.DrawLine(transform.position, Target.position);
			if( Physics.Linecast( Target.transform.position, transform.position, out hit, 256))
			{
				transform.position = hit.point + transform.forward;
			}
		}
    }

    public void LockOn()
    {
		Character		character = Target.GetComponent<Character>();
		LockOnTarget	target = Target.GetComponent<LockOnTarget>();
		// Lock-on always copies the target's yaw, regardless of followPlayerRotation.
		transform.eulerAngles = new Vector3( transform.eulerAngles.x, Target.rotation.eulerAngles.y, transform.eulerAngles.z);
		transform.position = Target.position + transform.forward * -FollowDistance;
		transform.LookAt( Target.position);
		Vector3 cameraRot = transform.eulerAngles;
		float player_y = Input.GetAxis(verticalAxis) * (sweepSpeed) * Time.deltaTime;
		//Hold Y
		if ( cameraRot.x > 180.0f) cameraRot.x -= 360;
        pitch = Mathf.Clamp( cameraRot.x + (player_y), 0f, 80f);
		cameraRot.x = pitch;
		transform.eulerAngles = cameraRot;
        
        //Count Pos and such down
        transform.position = Target.position + transform.forward * -FollowDistance;
        CameraCenter = transform.position;

        CalculateZoom( character);

		transform.position += ( (offset.x) * transform.right
								+ (offset.y) * transform.up
								+ (transform.forward * movementZoom * 2));

		RaycastHit hit = new RaycastHit();
		Debug.DrawLine(transform.position, Target.position);
		// The camera turns to the locked target before the collision check, so the push uses that
		// new forward.
		transform.LookAt(target.currentTarget);
		if( Physics.Linecast( Target.transform.position, transform.position, out hit, 256))
		{
			transform.position = hit.point + transform.forward;
		} else {
			collisionZoom = 0.0f;
		}

    }

	/// <summary>
	/// Zoom moves toward a bound set by speed at zoomSpeed per second, but Min and Max snap to a
	/// bound that moves past the current value: at -2 with a new bound of -1, zoom becomes -1 in
	/// one frame.
	/// </summary>
	public void CalculateZoom( Character character)
	{
		//Add temporary Zoom
		if ( character.SpeedPercentage() < 0f)
			movementZoom = Mathf.Min( movementZoom + (zoomSpeed * Time.deltaTime), MaxZoomIn * -character.SpeedPercentage());
		else
			movementZoom = Mathf.Max( movementZoom - (zoomSpeed * Time.deltaTime), -MaxZoomOut * character.SpeedPercentage());
	}

	public void SetMode( CameraMode m)
	{
		mode = m;
	}

}
