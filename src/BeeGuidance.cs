/*
 * Flies a homing enemy that steers and loops only while it is ahead of the player on z; once
 * behind, it keeps drifting along its last movement. loopTimer drives the cycle: negative values
 * mean homing, 0 up to LOOP_TIME means looping, and passing LOOP_TIME resets it to a random
 * negative value. Speed lives in movement, which always points along the body's forward, and the
 * Animator gets that speed every frame.
 */
using UnityEngine;

public class BeeGuidance : ObjectBase {

	public Transform target;
	public Transform explosion;
	public float currentAcc;
	public Vector3 movement;
	public float rotationSpeed = 180;
	public float rotationDecay = 180;
	public float loopTimer;
	public Quaternion loopVector;
	public float LoopSpeed;

	public float ACC   =   2;
	public float FRIC  =   1;
	public float MAX_SPEED = 70;
	public float LOOP_TIME = 5;

	public Vector3 currentUp;

	private float startRotationSpeed;

	// Use this for initialization
	public override void Start ()
	{
		target = GameObject.FindGameObjectWithTag("Player").transform;
		loopTimer = 0;
		startRotationSpeed = rotationSpeed;
	}

	// Update is called once per frame
	public override void Update () {
		if(transform.position.z > Player.instance.transform.position.z)
		{
			if(loopTimer > LOOP_TIME)
			{
				// Starts a homing spell of 1 to 4 seconds; Random.value 0.5 gives -2.5, so the
				// loop resumes 2.5 seconds later.
				loopTimer = -1 - Random.value * 3;
				// The homing branch wears the turn rate down, so each spell restarts from the rate
				// saved in Start.
				rotationSpeed = startRotationSpeed;
			}
			else if(loopTimer>=0f)
			{
				LoopSpeed+=200f*Time.deltaTime;
				// Floor(loopTimer*60) counts sixtieths of a second, so currentUp changes only on
				// every fifth; at loopTimer 0.25 the count is 15 and it updates.
				if (Mathf.Floor(loopTimer * 60f) % 5f == 0)
				{
					currentUp = transform.up + transform.forward;
				}
				// Pitching about its own right axis at 190 degrees per second bends the flight
				// into a loop.
				transform.rotation = transform.rotation*Quaternion.AngleAxis(190f*Time.deltaTime, transform.right);
				// While looping, speed only falls, by FRIC per second, and never below 10.
				movement = transform.forward * Mathf.Max(10, movement.magnitude - FRIC * Time.deltaTime);
			}
			else
			{
				Vector3 targetVector = Quaternion.LookRotation(target.position - transform.position).eulerAngles;
				transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(target.position - transform.position, transform.up), rotationSpeed * Time.deltaTime);
				
				movement = transform.forward * Mathf.Min(MAX_SPEED, movement.magnitude + ACC * Time.deltaTime);

				// The turn rate shrinks by rotationDecay per second. With both at 180, it stops
				// turning after one second of a homing phase.
				rotationSpeed = Mathf.Max(0, rotationSpeed - rotationDecay * Time.deltaTime);
			}
			loopTimer += Time.deltaTime;
			
		}
		// Runs even when behind the player, which is why the bee keeps its last velocity there.
		transform.position += movement * Time.deltaTime;
		GetComponentInChildren<Animator>().SetFloat("MovementSpeed", movement.magnitude);
	}

	public override void Destruction()
	{
		Debug.Log("Beestruction!");
		base.Destruction();
		Instantiate(explosion,transform.position,Quaternion.identity);
	}

	/// <summary>
	/// Faces the bee along trajectory and takes its length as the starting speed.
	/// </summary>
	public void setTrajectory(Vector3 trajectory)
    {
		transform.LookAt(transform.position + trajectory);
		movement = trajectory;
	}

}
