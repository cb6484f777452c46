/*
 * Player character that keeps score, combo multiplier, ammo, keys and current health in static
 * fields, which persist across scene loads, and publishes its transform as instance. Awake wires
 * the character controller and player-0 input and fills HP; Start places the player just inside
 * the edge of the room it entered, then records or restores CurrentHealth. Contact with a
 * Push-tagged object can attach the player to that push block.
 */
using UnityEngine;
using System.Xml.Serialization;


public class Player : Character {

	public static int Score = 0;
	public static float Multiplier = 1;
	public static int BeamAmmo = 0;
	public static Transform instance;
	protected Rewired.Player pInput;
	public static float ComboTime = 10;
	public static float ComboTimer;
	public static bool[] keys = new bool[4];
	public Transform PushBlock;
	public string PauseButton = "Pause";

	public static int CurrentHealth;

	public static Vector3 PitResetPosition;
	public float RecentShootTimer;

	public bool HasGun = true;

	public override void Start()
	{
		//Correct direction based on RoomMoveDirection from RoomManager
		switch (RoomMove.RoomMoveDirection) {
		case CARDINALDIRECTIONS.EAST:
			// With a room width of 40, entering EAST puts X at 18, 2 units inside the positive-X
			// edge, keeping the old Y and Z; each case resets the direction to CENTER so a later
			// Start without a room move leaves the position alone.
			transform.position = new Vector3 (LevelManager.instance.RoomBounds.width / 2 - 2, RoomMove.OldPosition.y, RoomMove.OldPosition.z);
			RoomMove.RoomMoveDirection = CARDINALDIRECTIONS.CENTER;
			break;
		case CARDINALDIRECTIONS.WEST:
			transform.position = new Vector3 (-LevelManager.instance.RoomBounds.width / 2 + 2, RoomMove.OldPosition.y, RoomMove.OldPosition.z);
			RoomMove.RoomMoveDirection = CARDINALDIRECTIONS.CENTER;
			break;
		case CARDINALDIRECTIONS.SOUTH:
			transform.position = new Vector3 (RoomMove.OldPosition.x, RoomMove.OldPosition.y, -LevelManager.instance.RoomBounds.height / 2 + 2);
			RoomMove.RoomMoveDirection = CARDINALDIRECTIONS.CENTER;
			break;
		case CARDINALDIRECTIONS.NORTH:
			transform.position = new Vector3 (RoomMove.OldPosition.x, RoomMove.OldPosition.y, LevelManager.instance.RoomBounds.height / 2 - 2);
			RoomMove.RoomMoveDirection = CARDINALDIRECTIONS.CENTER;
			break;

		}
		base.Start ();
		// Zero means no health is stored yet, so the fresh HP value is recorded; otherwise the
		// stored value replaces it, which means a stored 0 is treated like a new player.
		if (CurrentHealth == 0) {
			CurrentHealth = (int)(HP.currentValue);
		} else {
			HP.currentValue = CurrentHealth;
		}
		PitResetPosition = transform.position;
	}

	void Awake () {
		// Checkpoint stats are loaded before HP.setToMax runs.
		if (GameManager.CheckpointActive) {
			LoadPlayerStats ();
		}


		controller = gameObject.GetComponent<CharacterController> ();
		pInput = Rewired.ReInput.players.GetPlayer(0);
		HP.setToMax ();
		if (pathfinding) {
			Debug.Log("setting path");

		}
		instance = this.transform;
	}

	// Update is called once per frame
public override void Update () {
		base.Update ();
		// Copied every frame so the next Start can restore health from it.
		CurrentHealth = (int)(HP.currentValue);


	}
		
	public override void ActionUpdate()
	{
		base.ActionUpdate ();
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;

		// Turns toward movement only when RecentShootTimer has run out and movement is above 0.5,
		// and not while a scheme that steers the body along its own axes is moving it.
		// Otherwise the timer keeps counting down.
		if (RecentShootTimer <= 0 && WalkMovement.magnitude > .5f && !System.Array.Exists (GetComponents<MovementBase> (), m => m.enabled && (m is RunNGunControls || m is ShooterControls || m is SixDegreesOfFreedom || m is TankControls)))
			transform.LookAt (transform.position + WalkMovement);
		else
			RecentShootTimer -= Time.deltaTime;
		// The multiplier falls back to 1 only once ComboTimer runs out; AddScore refills the
		// timer.
		if (Multiplier > 1) {
			ComboTimer -= Time.deltaTime;
			if (ComboTimer <= 0)
				Multiplier = 1;
		}
	}

	public override void OnTriggerEnter(Collider other)
	{
		if (other.tag == "PowerUp") {
			
			// The power-up object is destroyed only when ApplyPowerup reports success.
			if (ApplyPowerup (other.GetComponent<PowerUp> ())) {
				Destroy (other.gameObject);
			}

		}

		base.OnTriggerEnter (other);
	}

	public static void AddScore(int s)
	{
		// Score uses the multiplier before it grows: 100 points at 1.5 add 150, then the
		// multiplier becomes 1.6, capped at 9.9.
		Score += (int)(Mathf.Floor (s * Multiplier));
		Multiplier = Mathf.Min (Multiplier += .1f, 9.9f);
		ComboTimer = ComboTime;
	}

	public override void TakeDamage(Damager source)
	{
		base.TakeDamage (source);
		CurrentHealth = (int)(HP.currentValue);
		// Any damage ends the combo.
		Multiplier = 1; 
		ComboTimer = 0;

	}

	public override void TakeDamage(int dmg)
	{
		base.TakeDamage (dmg);
		CurrentHealth = (int)(HP.currentValue);
		Multiplier = 1; 
		ComboTimer = 0;


	}

	/// <summary>
	/// Overwrote method due to vertical momentum being reeset when in the air
	/// </summary>
	public override void LateUpdate()
	{
		//NOTHING
	}

	/// <summary>
	/// Runs whenever the world says otherwise
	/// </summary>
	/// <param name="hit">Hit.</param>
	public override void OnControllerColliderHit(ControllerColliderHit hit)
	{
		base.OnControllerColliderHit (hit);
		if (hit.gameObject.tag == "Push") {
			
			Rigidbody body = hit.collider.attachedRigidbody;

			// Contacts moving clearly downward, such as landing on top of the block, are ignored.
			if (hit.moveDirection.y < -0.3F) {
				return;
			}

			//Check the direction of the hit, then snap to the block's position for a flush hit
			if (Vector3.Dot (hit.moveDirection, -hit.normal) > 0.8) {
				
				Debug.Log ("attaching to block");
				// Lines the player up with the block's centre along the contact face: a mostly
				// X-facing normal copies the block's Z, otherwise its X is copied.
				if (Mathf.Abs (hit.normal.x) > Mathf.Abs (hit.normal.z)) {
					transform.position = new Vector3 (transform.position.x, transform.position.y, hit.gameObject.transform.position.z);
				}
				else {
					transform.position = new Vector3 (hit.gameObject.transform.position.x, transform.position.y, transform.position.z);
				}
				WalkMovement = new Vector3 (0, 0, 0);
				//Make child of the block so that it moves with the block
				GetComponent<CharacterController> ().enabled = false;
				// The controller is disabled before parenting, and ControlSwitcher takes over with
				// every scheme deactivated, so normal movement stops while attached.
				transform.SetParent (hit.gameObject.transform);
				hit.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
				hit.gameObject.GetComponent<PushBlock> ().player = transform;
				gameObject.GetComponent<ControlSwitcher> ().OutsideControl = true;
				gameObject.GetComponent<ControlSwitcher> ().DeactivateAll ();
				// Faces into the block, opposite its contact normal.
				transform.LookAt (transform.position - hit.normal);
				Debug.Log ("Collision normal: " + hit.normal);

			} else {
				//Move on
				hit.collider.transform.SetParent (null);
			}

		}
	}

	public void LoadPlayerStats ()
	{
		HP.baseValue = GameManager.CheckpointData.MaxHP;
	}

	public override void Destruction()
	{
		// Deactivates the player rather than destroying it, then spawns DeathEffect where it
		// stood.
		gameObject.SetActive (false);
		Instantiate (DeathEffect, transform.position, Quaternion.identity);

	}
}
