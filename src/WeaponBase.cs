using UnityEngine;

/// <summary>
/// Runs one attack at a time: the telegraph, then the volleys of each shot pattern, then the
/// cooldown, then EndAttack. CurrentAttack stays set after the attack ends.
/// </summary>
public class WeaponBase : MonoBehaviour
{
	[HideInInspector]
	public AttackInfo CurrentAttack;
	[HideInInspector]
	public bool InAttack;
	[HideInInspector]
	public bool InTelegraph;
	[HideInInspector]
	public float TelegraphTimer;
	[HideInInspector]
	public Vector3 attackDirection;
	[HideInInspector]
	public Transform target;
	[HideInInspector]
	public bool attackTowardsTarget;

	private Transform telegraphObject;

	public virtual void Start()
	{
	}

	// Update is called once per frame
	public virtual void Update()
	{
		if (GameManager.Paused() || CurrentAttack == null)
		{
			return;
		}
		if (InTelegraph)
		{
			TelegraphTimer -= Time.deltaTime;
			if (TelegraphTimer <= 0.0f)
			{
				// A charged attack holds here, charged, until Release.
				if (!CurrentAttack.NeedsCharge)
				{
					BeginVolleys();
				}
				else if (TelegraphTimer + Time.deltaTime > 0.0f)
				{
					PlaySound(CurrentAttack.ChargeFinishSound);
				}
			}
		}
		else if (InAttack)
		{
			bool firing = false;
			foreach (ShotPattern sp in CurrentAttack.ShotPatterns)
			{
				if (sp.VolleyCounter <= 0)
				{
					continue;
				}
				firing = true;
				sp.VolleyTimer -= Time.deltaTime;
				if (sp.VolleyTimer > 0.0f)
				{
					continue;
				}
				if (CurrentAttack.AnimOnEachShot)
				{
					PlayAnimation(CurrentAttack.AttackAnimation);
				}
				PlaySound(CurrentAttack.soundEffect);
				foreach (Transform T in sp.Source)
				{
					if (sp.RestrictDirectionSource)
					{
						Fire(T, T.forward, sp);
					}
					else if (sp.RestrictDirectionCharacter)
					{
						Fire(T, transform.forward, sp);
					}
					else if (attackTowardsTarget && target != null)
					{
						Fire(T, target.position - T.position, sp);
					}
					else
					{
						Fire(T, attackDirection, sp);
					}
				}
				sp.VolleyCounter--;
				sp.VolleyTimer = sp.VolleyRate;
			}
			// Once every pattern has fired all its volleys the cooldown runs, still inside the attack.
			if (!firing)
			{
				CurrentAttack.AttackTimer -= Time.deltaTime;
				if (CurrentAttack.AttackTimer <= 0.0f)
				{
					EndAttack();
				}
			}
		}
		else if (CurrentAttack.AttackTimer > 0.0f)
		{
			// Between attacks: the rate that EndAttack of a subclass may set.
			CurrentAttack.AttackTimer -= Time.deltaTime;
		}
	}

	/// <summary>
	/// Starts the attack with its telegraph; the volleys follow on a later frame, so the caller can
	/// still set the target or direction.
	/// </summary>
	public void SetCurrentAttack(AttackInfo attack)
	{
		CurrentAttack = attack;
		InTelegraph = true;
		InAttack = false;
		TelegraphTimer = attack.TelegraphTimer;
		attack.ComboTimer = 0.0f;
		PlayAnimation(attack.TelegraphAnimation);
		PlaySound(attack.telegraphSound);
		if (attack.TelegraphObject != null)
		{
			telegraphObject = Instantiate(attack.TelegraphObject, transform.position, transform.rotation);
			telegraphObject.parent = transform;
		}
		AddEnvelope(attack.TelegraphMovement);
	}

	private void BeginVolleys()
	{
		InTelegraph = false;
		InAttack = true;
		ClearTelegraph();
		// Each pattern fires VolleyAmt volleys (at least one), the first after its Delay, then one
		// every VolleyRate. The cooldown starts from CoolDown once they are all out.
		foreach (ShotPattern sp in CurrentAttack.ShotPatterns)
		{
			sp.VolleyCounter = Mathf.Max(1, sp.VolleyAmt);
			sp.VolleyTimer = sp.Delay;
		}
		CurrentAttack.AttackTimer = CurrentAttack.CoolDown;
		if (!CurrentAttack.AnimOnEachShot)
		{
			PlayAnimation(CurrentAttack.AttackAnimation);
		}
		AddEnvelope(CurrentAttack.AttackMovement);
	}

	public bool AttackInProgress()
	{
		return InTelegraph || InAttack;
	}

	/// <summary>
	/// Starts CurrentAttack again once its timer is out and no attack runs.
	/// </summary>
	public virtual bool BeginAttack()
	{
		if (CurrentAttack != null && CurrentAttack.AttackTimer <= 0.0f && !AttackInProgress())
		{
			SetCurrentAttack(CurrentAttack);
			return true;
		}
		return false;
	}

	public virtual void Attack(Transform _target)
	{
		if (BeginAttack())
		{
			target = _target;
			attackTowardsTarget = true;
		}
	}

	public virtual void Attack(Vector3 direction)
	{
		if (BeginAttack())
		{
			attackDirection = direction;
			attackTowardsTarget = false;
		}
	}

	// Holding keeps the aim on the held direction.
	public virtual void HoldAttack(Vector3 direction)
	{
		attackDirection = direction;
	}

	/// <summary>
	/// Lets go of a charged attack: fully charged it fires, otherwise it reverts and ends.
	/// </summary>
	public void Release()
	{
		if (InTelegraph && CurrentAttack.NeedsCharge)
		{
			if (TelegraphTimer <= 0.0f)
			{
				BeginVolleys();
			}
			else
			{
				PlayAnimation(CurrentAttack.ChargeRevertAnimation);
				EndAttack();
			}
		}
	}

	public virtual void EndAttack()
	{
		InTelegraph = false;
		InAttack = false;
		ClearTelegraph();
	}

	/// <summary>
	/// Spawns the pattern's projectile at source for each of its AttackDirections (local to the aim;
	/// none means straight along direction), with its inaccuracy and speed range.
	/// </summary>
	public void Fire(Transform source, Vector3 direction, ShotPattern sp)
	{
		if (!SpendShot())
		{
			return;
		}
		Vector3[] directions = sp.AttackDirections;
		if (directions == null || directions.Length == 0)
		{
			directions = new Vector3[] { Vector3.forward };
		}
		Quaternion aim = Quaternion.LookRotation(direction);
		foreach (Vector3 d in directions)
		{
			Quaternion rotation = aim * Quaternion.LookRotation(d) * Quaternion.Euler(Random.Range(-sp.Inaccuracy.y, sp.Inaccuracy.y), Random.Range(-sp.Inaccuracy.x, sp.Inaccuracy.x), 0);
			Vector3 offset = aim * new Vector3(Random.Range(-sp.PositionInaccuracy.x, sp.PositionInaccuracy.x), Random.Range(-sp.PositionInaccuracy.y, sp.PositionInaccuracy.y), 0);
			Transform projectile = Instantiate(sp.ProjectileType, source.position + offset, rotation);
			Vector3 velocity = rotation * Vector3.forward * (sp.ProjectileSpeed + Random.Range(-sp.ProjectileSpeedRange, sp.ProjectileSpeedRange));
			Rigidbody body = projectile.GetComponent<Rigidbody>();
			if (body != null)
			{
				body.velocity = velocity;
			}
			// The trajectory goes first (knockback follows it), to every part that steers by it: the
			// Damager and homing projectiles such as BeeGuidance.
			projectile.BroadcastMessage("setTrajectory", velocity, SendMessageOptions.DontRequireReceiver);
			Damager damager = projectile.GetComponentInChildren<Damager>();
			if (damager != null)
			{
				damager.setDamage(sp.ProjectileDamage);
				damager.setKnockback(sp.ProjectileKnockback);
				// A lifetime of 0 keeps the projectile's own.
				if (sp.ProjectileLifetime > 0.0f)
				{
					damager.setLifetime(sp.ProjectileLifetime);
				}
				damager.SetSource(gameObject);
				// A beam casts from the shot's source every frame.
				damager.SetLocationSource(source);
			}
		}
	}

	// What a shot costs; false stops it. Weapons with ammunition override it.
	protected virtual bool SpendShot()
	{
		return true;
	}

	/// <summary>
	/// The NextAttack of the first combo branch whose window holds the attack's ComboTimer and
	/// whose button went down this frame, else null.
	/// </summary>
	public AttackInfo CheckCombo(AttackInfo attack)
	{
		foreach (ComboWindow w in attack.ComboBranches)
		{
			if (attack.ComboTimer >= w.WindowStart && attack.ComboTimer <= w.WindowEnd && Input.GetButtonDown(w.InputButton))
			{
				return w.NextAttack;
			}
		}
		return null;
	}

	private void ClearTelegraph()
	{
		if (telegraphObject != null)
		{
			Destroy(telegraphObject.gameObject);
		}
	}

	// The character, if there is one, moves by the envelope along its facing.
	private void AddEnvelope(MovementEnvelope envelope)
	{
		if (envelope != null)
		{
			SendMessage("AddEnvelope", new MovementEnvelope(transform.forward, envelope), SendMessageOptions.DontRequireReceiver);
		}
	}

	private void PlayAnimation(string animation)
	{
		Animator animator = GetComponentInChildren<Animator>();
		if (animator != null && !string.IsNullOrEmpty(animation))
		{
			animator.Play(animation);
		}
	}

	private void PlaySound(AudioClip clip)
	{
		if (clip != null)
		{
			GetComponent<AudioSource>().PlayOneShot(clip);
		}
	}
}
