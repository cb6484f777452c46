/*
 * Damages what the hitbox touches through trigger and collision events, filtered by the
 * damageLayers and destroyLayers masks and never touching Source. Update counts Lifetime down;
 * when it drops below zero it tells a melee Source to stop punching, sets ranOut, broadcasts
 * Destruction to itself and its parent, and destroys itself. Knockback either follows Source's
 * facing every frame or, on trigger entry, pushes the target straight away from the hitbox on the
 * ground plane.
 */
using UnityEngine;

public class DamageHitbox : Damager
{
	public bool MatchKnockbackDirection;

	public Transform destroyAnimation;

	public float KnockbackAmt;

	public Transform SecondaryProjectile;

	public float HitSolidRumble;

	public bool InSolid;

	public Vector3 SourceOffset;
	// Use this for initialization
	public void Start()
	{
	}

	// Update is called once per frame
	public void Update()
	{
		if (MatchKnockbackDirection && Source != null)
		{
			KnockbackDirection = Source.transform.forward * KnockbackAmt;
		}
		// The default -1 means no limit; any larger value counts down, so 0.2 expires after 0.2
		// seconds.
		if (Lifetime > -1)
		{
			Lifetime -= Time.deltaTime;
			if (Lifetime < 0)
			{
				if (melee && Source != null)
				{
					Source.SendMessage("stopPunch");
				}
				ranOut = true;

				if (transform.parent != null)
				{
					transform.parent.gameObject.BroadcastMessage("Destruction");
				}
				BroadcastMessage("Destruction");
				GameObject.Destroy(gameObject);
			}
		}
	}

	public void hitTarget()
	{
		if (melee && !hitWall)
		{
		}
		else
		{
			GameObject.Destroy(gameObject);
		}
		
	}

	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject != Source)
		{
			// Shifting 1 by the layer index makes its mask bit: layer 8 gives 256, which must be
			// set in damageLayers.
			if (((1 << other.gameObject.layer) & damageLayers) != 0)
			{
				if (!MatchKnockbackDirection)
				{
					// Heights are zeroed so the push is horizontal; a target at (3,5,4) from a
					// hitbox at the origin gets (0.6,0,0.8) times KnockbackAmt.
					other.gameObject.SendMessage("ApplyKnockback", (new Vector3(other.transform.position.x,0,other.transform.position.z) - new Vector3(transform.position.x,0,transform.position.z)).normalized * KnockbackAmt);
				}
				other.gameObject.SendMessage("TakeDamage", this);
				if (Source != null) { Source.SendMessage("Bash"); }
				if (HitEffect != null) { Instantiate(HitEffect, other.transform.position, Quaternion.identity).parent = other.transform; }
				if (destroyAnimation != null)
				{
					Instantiate(destroyAnimation, transform.position, transform.rotation);
				}
			}
			// Checked separately from damage, so a layer in both masks is damaged and also ends
			// the hitbox.
			if (((1 << other.gameObject.layer) & destroyLayers) != 0)
			{
				InSolid = true;
				if (transform.parent != null)
				{
					transform.parent.gameObject.BroadcastMessage("Destruction");
				}
				BroadcastMessage("Destruction");
				if (destroyAnimation != null)
				{
					Instantiate(destroyAnimation, transform.position, transform.rotation);
				}
			}
		}
	}

	public void OnTriggerStay(Collider other)
	{
		if (other.gameObject != Source)
		{
			if (((1 << other.gameObject.layer) & damageLayers) != 0)
			{
				// Unlike entry, staying sends damage on every physics step of overlap and no
				// knockback.
				other.gameObject.SendMessage("TakeDamage", this);
			}

			if (((1 << other.gameObject.layer) & destroyLayers) != 0 && transform.parent != null)
			{
				transform.parent.gameObject.BroadcastMessage("Destruction");
			}
			
		}
	}
	public void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject != Source)
		{
			if (((1 << collision.gameObject.layer) & damageLayers) != 0)
			{
				collision.gameObject.SendMessage("TakeDamage", this);
			}
			if (((1 << collision.gameObject.layer) & destroyLayers) != 0 && transform.parent != null)
			{
				transform.parent.gameObject.BroadcastMessage("Destruction");
			}
			
		}
	}
}
