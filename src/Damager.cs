/*
 * Base component for damage sources, holding the values a hit reads: damage, layer masks,
 * lifetime, knockback, hit freeze and rumble, and the owning Source. Its setters only store
 * values; subclasses override setTrajectory and Destruction to add launch and teardown behavior.
 */
using UnityEngine;

public class Damager : MonoBehaviour
{
	public Vector3 Trajectory;

	public bool melee;

	public bool canKnockDown;

	//Attack Behavior Variables
	public bool hitWall;
	public bool ranOut;

	//Variables
	public LayerMask damageLayers;
	public LayerMask destroyLayers;
	public float Damage;
	public float Range;
	/// <summary>
	/// -1 reads as no limit: DamageHitbox counts down only above -1, DamageBeam only above 0.
	/// </summary>
	public float Lifetime = -1.0f;

	//Juice
	public float freeze = 0.05f;
	public float rumbleAmt = 0.1f;

	public Vector3 KnockbackDirection;

	public GameObject Source;
    /// <summary>
    /// Where beams cast from, kept apart from Source, the object that is excluded from damage.
    /// </summary>
    public Transform locationSource;
	public Transform HitEffect;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}

	public virtual void setTrajectory(Vector3 trajectory)
	{
		Trajectory = trajectory;
	}

	public virtual void setLifetime(float lifetime)
	{
		Lifetime = lifetime;
	}

	public virtual void setDamage(float dmg)
	{
		Damage = dmg;
	}

	public virtual void setLife(float life)
	{
		Lifetime = life;
	}

	public virtual void setKnockback(Vector3 knockback)
	{
		KnockbackDirection = knockback;
	}

	public virtual void setKnockback(float knockback)
	{
		// Uses the current Trajectory, so call it after setTrajectory; a zero trajectory gives
		// zero knockback.
		KnockbackDirection = Trajectory.normalized * knockback;
	}

	public virtual void setFreeze(float freeze)
	{
		this.freeze = freeze;
	}

	public virtual void Destruction()
	{
	}

	public void SetKnockDown()
	{
		canKnockDown = true;
	}

	public void SetSource(GameObject source)
	{
		Source = source;
	}

	public void SetLocationSource(Transform source)
	{
		locationSource = source;
	}
}
