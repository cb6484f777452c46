/*
 * One camera that switches between follow, over-the-shoulder, lock-on and fixed framing through
 * mode or SetMode. Each LateUpdate restores last frame's clean pose, lets the mode method move it,
 * saves the result, and only then adds shake and kickback. CameraCenter carries the unsmoothed
 * anchor between frames, and most modes blend from the old position toward their goal by
 * MovementDampening. Mode logic is skipped in cutscenes, and effects are skipped in menus and
 * dialogue.
 */
using UnityEngine;
using Rewired;

public class MultiCamera : CameraBase
{
	Vector3 movement = new Vector3(0,0,0);
	public float movementZoom;
	public float movementAngle = 0;
	public float targetMovementAngle = 0;
	public float collisionZoom;
	public CameraMode mode;
	public bool Follow_restrictMovement = false;
	
	protected Rewired.Player player;

	[Header ("General Variables")]
	public float minFollowDistance = 4.0f;
	public float MovementSpeed = 2.0f;
	public float ACC = 1f;
	public float FRIC = 3f;
	public float MovementDampening = 5.0f;
	public float AngleDampening = 1.0f;
	public float zoomSpeed = 0.2f;
	public float angleSpeed = 0.2f;
	public float pitchMin = -80;
	public float pitchMax = 80;

	//Unmodified Location of the camera. This is the non position shaken/kickbacked location of the camera
	//Used to prevent permanent alteration of camera matrix. Position shake is cumulative otherwise.
	private Vector3 UnmodifiedPosition;
	// The same for the rotation, without the angle shake.
	private Quaternion UnmodifiedRotation;
	
	

	[Header ("Follow Variables")]
	public Vector3 FollowOffset = new Vector3(0, 0, 0);

	[Header ("Shoulder Variables")]
	public Vector3 AimOffset = new Vector3(1f, 0f, 0f);
	public bool followPlayerRotation = true;
	public bool controlPlayer = true;

	[Header ("LockOn Variables")]
	public Vector3 LockOnOffset = new Vector3(1f, 0f, 0f);
	public float Height = 8.0f;

	private Vector3 OldLocation = new Vector3 ();
	/// <summary>
	/// True only until the first Follow call, which then places the camera FollowDistance behind
	/// OldLocation before any target position has been stored in it.
	/// </summary>
	private bool StartFollow = true;
	private float ZoomSpeed = 4.0f;

	/// <summary>
	/// Runs from 0 (unzoomed) to 1 (fully zoomed) at ZoomSpeed per second, so a full zoom takes a
	/// quarter second at 4.
	/// </summary>
	private float ZoomProgress = 0;

	public bool SnapInFrontOfObjects = true;
	

	void Start ()
	{
		base.Start();
		UnmodifiedPosition = transform.position;
		UnmodifiedRotation = transform.rotation;
		CameraCenter = transform.position;
		player = ReInput.players.GetPlayer(0);
	}

  	void LateUpdate()
  	{	
		if(!GameManager.InCutscene)
		{
			transform.position = UnmodifiedPosition;
			transform.rotation = UnmodifiedRotation;

			switch(mode)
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
			case CameraMode.FIXED:
				FixedCamera();
				break;
			default:
				FixedCamera();
				forwardNormal = transform.forward;
				break;
			}

			// Saved before the effects are added, so only the clean position and rotation carry to
			// the next frame.
			UnmodifiedPosition = transform.position;
			UnmodifiedRotation = transform.rotation;
		}

		if(!GameManager.InMenu && !GameManager.InDialogue)
		{
			if (PositionShakeMagnitude > 0)
			{
				// Each axis gets a random offset in [-m/2, m/2]. The magnitude then drops by
				// PositionShakeDecay per second, so 1.4 with a decay of 7 lasts 0.2 seconds.
				transform.position = transform.position + new Vector3(Random.value * PositionShakeMagnitude - PositionShakeMagnitude/2, Random.value * PositionShakeMagnitude - PositionShakeMagnitude/2, Random.value * PositionShakeMagnitude - PositionShakeMagnitude/2);
				PositionShakeMagnitude -= Time.deltaTime * PositionShakeDecay;
			}
			
			if (AngleShakeMagnitude > 0)
			{
				transform.eulerAngles = transform.eulerAngles + new Vector3(Random.value * AngleShakeMagnitude - AngleShakeMagnitude/2, Random.value * AngleShakeMagnitude - AngleShakeMagnitude/2, Random.value * AngleShakeMagnitude - AngleShakeMagnitude/2);
				AngleShakeMagnitude -= Time.deltaTime * AngleShakeDecay;
			}
			
			if (KickbackDirection.magnitude > 0)
			{
				transform.position = transform.position + KickbackDirection;
				
				// The length grows by KickbackAcceleration per second and never goes below 0,
				// while acceleration falls by KickbackDecay per second. A length-2 Kickback starts
				// at 10 and turns negative after 0.05 seconds, so the push moves out, then back.
				// At length 0, normalized gives zero and the branch stops.
				KickbackDirection = KickbackDirection.normalized * Mathf.Max (KickbackDirection.magnitude + KickbackAcceleration * Time.deltaTime, 0);
				KickbackAcceleration -= KickbackDecay*Time.deltaTime;
			}
		}
	}

	public void FixedCamera()
	{
		Character targetCharacter = Target.GetComponent<Character>();
		// This mode never updates CameraCenter, so it acts as a fixed anchor.
		transform.position = CameraCenter;
		//Idea here is to scale the x and y positio of the target by some constant, and have the camera system track both the target and the focus
		transform.position += new Vector3(targetCharacter.transform.position.x*0.5f, targetCharacter.transform.position.y*1.5f, 0) + offset;
		
		if(player.GetButton("Zoom"))
		{
			ZoomProgress = Mathf.Min(ZoomProgress + Time.deltaTime * ZoomSpeed, 1);
		}
		else
		{
			ZoomProgress = Mathf.Max(ZoomProgress - Time.deltaTime * ZoomSpeed, 0);
		}

		if(ZoomProgress > 0)
		{
			// The unzoomed view faces the world origin plus FollowOffset. The zoomed view turns to
			// the character and moves 50 units toward it, and ZoomProgress blends the two.
			transform.LookAt(new Vector3(0, 0, 0) + FollowOffset);
			Vector3 unzoomedPosition = transform.position;
			Quaternion unzoomedRotation = transform.rotation;
			transform.LookAt(targetCharacter.transform.position);
			transform.position += transform.forward*50;

			transform.position = Vector3.Slerp(unzoomedPosition, transform.position, ZoomProgress);
			transform.rotation = Quaternion.Slerp(unzoomedRotation, transform.rotation, ZoomProgress);
		}
		else
		{
			transform.LookAt(new Vector3(0, 0, 0) + FollowOffset);
		}
	}

	public void BehindTheShoulder()
  	{
		Character targetCharacter = Target.GetComponent<Character>();
		Quaternion oldRot = transform.rotation;
		Vector3 oldPos = transform.position;
		transform.position = CameraCenter;
		// This local shadows the pitch field and keeps last frame's tilt through the yaw match;
		// this.pitch below is the field.
		float pitch = transform.eulerAngles.x;
		if(followPlayerRotation)
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, Target.rotation.eulerAngles.y, transform.eulerAngles.z);

		transform.position = Target.position + (transform.forward * -FollowDistance);


		//Update Pitch
		Vector3 eulerAngles = new Vector3 (pitch, transform.eulerAngles.y, transform.eulerAngles.z);
		
		float xRot = Input.GetAxis (horizontalAxis) * sweepSpeed * Time.deltaTime;
		float yRot = Input.GetAxis (verticalAxis) * sweepSpeed * Time.deltaTime;


		// Mapping 350 to -10 lets pitchMin and pitchMax be negative.
		if(eulerAngles.x > 180)
			eulerAngles.x -= 360;
	
		this.pitch = Mathf.Clamp(eulerAngles.x + yRot, pitchMin, pitchMax);
		eulerAngles.x = this.pitch;
		eulerAngles.y += xRot;
		transform.eulerAngles = eulerAngles;

		transform.position = Target.position + (transform.forward * -FollowDistance);
		// Stores the orbit point before aim offset, zoom and smoothing, so the next frame starts
		// from it.
		CameraCenter = transform.position;
		CalculateZoom(targetCharacter);


		offset = AimOffset;
		transform.position += offset.x * transform.right + offset.y * transform.up + transform.forward * movementZoom;
		// Vector3.Lerp clamps t to 1: at 5 and 60 fps the camera covers about 8% of the gap, but a
		// long frame snaps straight to the goal.
		transform.position = Vector3.Lerp (oldPos, transform.position, MovementDampening * Time.deltaTime);


		if(SnapInFrontOfObjects)
		{
			RaycastHit hit = new RaycastHit();
			Debug.DrawLine (transform.position, Target.position);
			// The mask 1 << 8 tests only layer 8. The camera lands one unit along its view
			// direction from the hit point.
			if(Physics.Linecast(Target.transform.position, transform.position, out hit, 1 << 8))
			{
				//Align in front of object. 
				transform.position = hit.point + transform.forward;
				
			}
			else
			{
				collisionZoom = 0f;
			}
		}
	}

	public void NewFollow()
	{

		if(SnapInFrontOfObjects)
		{
			RaycastHit hit = new RaycastHit();
			Debug.DrawLine (transform.position, Target.position);
			if(Physics.Linecast(Target.transform.position, transform.position, out hit, 1 << 8))
			{
				//Align in front of object. 
				transform.position = hit.point + transform.forward;	
			}
		}
	}

  	public void Follow()
  	{
		Quaternion oldRot = transform.rotation;

		Character targetCharacter = Target.gameObject.GetComponent<Character>();
		Vector3 oldPos = transform.position;
		if(StartFollow)
		{
			transform.position = OldLocation - transform.forward * FollowDistance;
		}

		StartFollow = false;

		OldLocation = Target.transform.position;

		float pitch = transform.eulerAngles.x;
		// Only the yaw from LookAt survives, because the pitch saved above is written back next.
		if(Follow_restrictMovement)
			transform.LookAt(Target, Vector3.up);

		Vector3 eulerAngles = new Vector3 (pitch, transform.eulerAngles.y, transform.eulerAngles.z);

		transform.eulerAngles = eulerAngles;

		// These measure how far the walk direction points along the camera's forward and right,
		// from -1 to 1.
		float mz = Vector3.Dot (targetCharacter.WalkMovement.normalized, transform.forward);
		float mx = Vector3.Dot (targetCharacter.WalkMovement.normalized, transform.right);
		forwardNormal = transform.forward;

		transform.position = Target.position + (transform.forward * -FollowDistance);


		movementAngle = Mathf.Lerp (movementAngle, targetMovementAngle * mx, angleSpeed);

		transform.LookAt(Target);

		Quaternion endRot = transform.rotation;
		transform.rotation = Quaternion.Slerp (oldRot, endRot, AngleDampening * Time.deltaTime);
		transform.eulerAngles = eulerAngles;
		CameraCenter = transform.position;

		// With mz -1 and MaxZoomIn 5, the zoom eases toward +5, forward; walking away eases it
		// toward up to -MaxZoomOut, pushing the camera back.
		if(mz > 0)
		{
			movementZoom = Mathf.Lerp(movementZoom, mz * -MaxZoomOut, zoomSpeed);
		}
		else
		{
			movementZoom = Mathf.Lerp(movementZoom, mz * -MaxZoomIn, zoomSpeed);
		}

		
		offset = FollowOffset;
		transform.position += (transform.right * offset.x) + (transform.up*offset.y)+ transform.forward * movementZoom;
		transform.position = Vector3.Lerp (oldPos, transform.position, MovementDampening * Time.deltaTime);

		eulerAngles = transform.eulerAngles;

		if(eulerAngles.x > 180)
			eulerAngles.x -= 360;


		// Input is applied by rotating around the target, which keeps the distance to it. The
		// clamped pitch change, not the raw input, drives the vertical swing.
		Vector3 startEulerAngles = eulerAngles;

		float xRot = Input.GetAxis (horizontalAxis) * sweepSpeed * Time.deltaTime;
		float yRot = Input.GetAxis (verticalAxis) * sweepSpeed * Time.deltaTime;

		this.pitch = Mathf.Clamp(eulerAngles.x + yRot, pitchMin, pitchMax);
		eulerAngles.x = this.pitch;
		eulerAngles.y += xRot;

		Vector3 changeInRotation = eulerAngles - startEulerAngles;
		transform.RotateAround (Target.position, transform.up, xRot);
		transform.RotateAround (Target.position, transform.right, changeInRotation.x);

		transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y, 0);

		if(SnapInFrontOfObjects)
		{
			RaycastHit hit = new RaycastHit();

			if(Physics.Linecast(Target.transform.position, transform.position, out hit, 1 << 8))
			{
				//Align in front of object. 
				transform.position = hit.point + transform.forward;
				
			}
		}
	}

	public void LockOn()
	{
		LockOnTarget lockTarget = Target.GetComponent<LockOnTarget>();
		Quaternion oldRot = transform.rotation;
		Vector3 oldPos = transform.position;
		transform.position = CameraCenter;
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, Target.rotation.eulerAngles.y, 0);

		Debug.Log ("follow distance " + FollowDistance);
		// Stands FollowDistance behind the player, away from the locked target, and Height up. A
		// target due north at 8 and 8 puts the camera 8 south and 8 up.
		transform.position = Target.position + ((lockTarget.currentTarget.transform.position - Target.position).normalized * -FollowDistance) + Vector3.up * Height;
		transform.LookAt (lockTarget.currentTarget);

		Quaternion endRot = transform.rotation;
		transform.rotation = Quaternion.Slerp (oldRot, endRot, AngleDampening * Time.deltaTime);
		transform.rotation = endRot;
		CameraCenter = transform.position;

		offset = LockOnOffset;
		transform.position = transform.position + offset.x * transform.right + offset.y * transform.up;

		RaycastHit hit = new RaycastHit();
		transform.position = Vector3.Lerp (oldPos, transform.position, MovementDampening * Time.deltaTime);
		if(Physics.Linecast(Target.transform.position, transform.position, out hit, 1 << 8))
		{
			//Align in front of object. 
			transform.position = hit.point + transform.forward;
		}
		else
		{
			collisionZoom = 0f;
		}
	}

	/// <summary>
	/// Negative speed raises movementZoom by zoomSpeed per second, up to MaxZoomIn times its size;
	/// otherwise it lowers it, down to -MaxZoomOut times the speed. A value already past the bound
	/// snaps to it, so speed 0.5 with MaxZoomOut 10 gives a floor of -5.
	/// </summary>
	public void CalculateZoom(Character character)
	{
		if(character.SpeedPercentage() < 0)
		{
			movementZoom = Mathf.Min(movementZoom + (zoomSpeed * Time.deltaTime), MaxZoomIn * -character.SpeedPercentage());
		}
		else
		{
			movementZoom = Mathf.Max(movementZoom - (zoomSpeed * Time.deltaTime), -MaxZoomOut * character.SpeedPercentage());
		}	
	}

	public void SetMode(CameraMode m)
	{
		mode = m;
	}
}
