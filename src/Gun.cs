/*
 * Weapon holding a GunData with clip and reload counters. Update, when unpaused and not attacking,
 * counts reloadTime down and refills the clip when it reaches zero; SpendShot takes one round per
 * shot. The Attack overloads take a direction or a target plus an index choosing primary or
 * secondary attack, and pass the choice to SetCurrentAttack.
 */
using UnityEngine;

public class Gun : WeaponBase
{
	public GunData CurrentGun;
	public Transform container;
	public float zValue;
	public float fallingSpeed;
	public int throwSpeed=100;
	public Character character;
	public AudioSource sfx;
	public AudioSource reloadSfx;

	public bool twoHanded;

	public override void Start()
	{
		base.Start();
		character = gameObject.GetComponent<Character>();
		sfx = gameObject.GetComponent<AudioSource>();
		// The clip starts full.
		CurrentGun.clip.setToMax();
	}

	// Update is called once per frame
	public override void Update()
	{
		base.Update();
		if (!GameManager.Paused() && !InAttack)
		{
			// Reload stalls while an attack is in progress and resumes after.
			if (CurrentGun.reloadTime.currentValue > 0.0f)
			{
				CurrentGun.reloadTime.currentValue -= Time.deltaTime;
				if (CurrentGun.reloadTime.currentValue <= 0.0f)
				{
					CurrentGun.clip.setToMax();
					reloadSfx.Play();
				}
			}
			else
			{
				// Clamps any value below zero back to zero.
				CurrentGun.reloadTime.currentValue = 0.0f;
			}
		}
	}

	public override void HoldAttack(Vector3 direction)
	{
		base.HoldAttack(direction);
		// Holding the button fires repeatedly only on AutoFire guns.
		if (CurrentGun.AutoFire)
		{
			Attack(direction);
		}
	}

	public void Attack(Vector3 direction, int AttackIndex)
	{
		Vector3 eulerDirection = Quaternion.LookRotation(direction).eulerAngles;
		// Scaling by the first pattern's ProjectileSpeed leaves the stored attackDirection
		// unchanged, since it is normalized right after.
		direction = direction.normalized * CurrentGun.Attack.ShotPatterns[0].ProjectileSpeed;
		attackDirection = direction.normalized;
		attackTowardsTarget = false;

		// As with a target: index 0 starts the primary attack, index 1 the secondary.
		if (canFire() && CurrentGun.Attack.AttackTimer <= 0.0f && !AttackInProgress())
		{
			if (AttackIndex == 0)
			{
				SetCurrentAttack(CurrentGun.Attack);
			}
			if (AttackIndex == 1)
			{
				SetCurrentAttack(CurrentGun.SecondaryAttack);
			}
		}
	}

	public void Attack(Transform target, int AttackIndex)
	{
		this.target = target;
		attackTowardsTarget = true;
		// An index other than 0 or 1 selects no attack.
		if (canFire() && CurrentGun.Attack.AttackTimer <= 0.0f && !AttackInProgress())
		{
			if (AttackIndex == 0)
			{
				SetCurrentAttack(CurrentGun.Attack);
			}
			if (AttackIndex == 1)
			{
				SetCurrentAttack(CurrentGun.SecondaryAttack);
			}
		}
	}

	public void Release(int AttackIndex)
	{
		if (AttackIndex == 0)
		{
			Release();
		}
		if(AttackIndex == 1)
		{
			Release();
		}
	}

	public bool canFire()
	{
		return true;
	}

	// Each shot spends a round of the clip; the last round starts the reload and an empty clip
	// fires nothing.
	protected override bool SpendShot()
	{
		if (CurrentGun.clip.empty())
		{
			return false;
		}
		CurrentGun.clip.decrease(1);
		// The shot that empties the clip still fires and starts the full reload.
		if (CurrentGun.clip.empty())
		{
			CurrentGun.reloadTime.setToMax();
		}
		return true;
	}

	private void setCharacter(Character c)
	{
		character=c;
	}
}
