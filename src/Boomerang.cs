/*
 * Moves a thrown projectile that turns toward the player for homingTimer seconds, then turns back
 * toward Source and destroys itself within 4 units of it. Friction trims movement, forward thrust
 * adds to it, and MaxSpeed caps it. Each frame two raycasts along the previous frame's Trajectory
 * look for damage targets and for solid objects; a damage hit nearer than any solid hit deals
 * damage and mirrors the flight, otherwise a solid hit bounces it off that surface.
 */
using UnityEngine;

public class Boomerang : Damager
{

	public Transform target;
	public Transform explosion;
	public float currentAcc;
	public Vector3 movement;
	public float rotationSpeed = 180;
	public float rotationDecay = 180;
	public float ACC=2;
	public float FRIC=1;
	public float MaxSpeed=50;

	public float homingTimer = 0.5f;

	// Use this for initialization
	void Start ()
	{
		target = GameObject.FindGameObjectWithTag("Player").transform;
	}

	// Update is called once per frame
	void Update () {
		if(homingTimer > 0)
		{
			homingTimer-=Time.deltaTime;
			transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(target.position - transform.position, transform.up), rotationSpeed * Time.deltaTime);
			// With the defaults (0.5 seconds, 180 and 180) the turn rate has fallen to 90 degrees
			// per second when homing ends.
			rotationSpeed = Mathf.Max(0, rotationSpeed - rotationDecay * Time.deltaTime);
		}
		else
		{
			// The turn rate regrows during the return (see the step after the move), so the turn
			// toward Source tightens each frame.
			transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(Source.transform.position - transform.position, transform.up), rotationSpeed * Time.deltaTime);
			if(Vector3.Distance(transform.position,Source.transform.position) < 4)
			{
				GameObject.Destroy(gameObject);
				rotationSpeed+= rotationDecay * Time.deltaTime;
			}
		}

		// A zero movement normalizes to zero, so a stopped boomerang stays at zero until thrust
		// below adds speed along forward.
		movement = movement.normalized * Mathf.Max(movement.magnitude - FRIC * Time.deltaTime, 0);
		movement = Vector3.ClampMagnitude(movement + transform.forward * ACC * Time.deltaTime, MaxSpeed);
		if(currentAcc > 0)
		{
			// Adding forward at the current speed roughly doubles it, still capped by MaxSpeed.
			movement = Vector3.ClampMagnitude(movement + transform.forward * movement.magnitude, MaxSpeed);
		}
		transform.position += movement * Time.deltaTime;

		if(homingTimer <= 0)
		{
			rotationSpeed = rotationSpeed + rotationDecay * Time.deltaTime;
		}

		RaycastHit hit=new RaycastHit();
		// Both casts use last frame's Trajectory before it is replaced below, reaching as far as
		// that velocity carries it in one frame.
		Physics.Raycast(transform.position, Trajectory, out hit, Trajectory.magnitude * Time.deltaTime, damageLayers.value);

		RaycastHit hitDestroy = new RaycastHit();
		Physics.Raycast(transform.position, Trajectory, out hitDestroy, Trajectory.magnitude * Time.deltaTime, destroyLayers.value);

		Trajectory = movement;

		bool hitTarget = false;
		if (hit.collider != null)
		{
			if (hitDestroy.collider == null || hit.distance < hitDestroy.distance)
			{
				// Hitting Source deals no damage, but the bounce below still applies.
				if (hit.collider.gameObject != Source)
				{
					hit.collider.gameObject.BroadcastMessage("TakeDamage", this);
					hit.collider.gameObject.SendMessage("TakeDamageDirect", this);
					if (HitEffect != null) { Instantiate(HitEffect, hit.point, Quaternion.identity).parent = hit.collider.transform; }
				}
				// Mirrors Trajectory about the normal: heading (0,0,5) into normal (0,0,-1) gives
				// (0,0,5)+(0,0,-10) = (0,0,-5).
				Trajectory = Trajectory + hit.normal * Vector3.Dot(-hit.normal, Trajectory) * 2;
				movement = Trajectory;
				hitTarget = true;
			}
		}
		if (!hitTarget && hitDestroy.collider != null)
		{
			Trajectory = Vector3.Reflect(Trajectory, hitDestroy.normal);
			// Snapping to the contact point and facing the bounced heading makes next frame's
			// thrust push away from the surface.
			transform.position = hitDestroy.point;
			transform.LookAt(transform.position + Trajectory);
			movement = Trajectory;
		}
	}

	public override void Destruction()
	{
		base.Destruction();
	}

	public override void setTrajectory(Vector3 trajectory)
	{
		transform.LookAt(transform.position + trajectory);
		movement = trajectory;
	}
}
