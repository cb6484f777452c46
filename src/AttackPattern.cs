/*
 * Runs a weapon through a list of attacks, each with its own cooldown timer. Attack only starts
 * the attack at CurrentAttackIndex when BeginAttack finds its timer run out and no attack or
 * telegraph in progress. EndAttack then restarts the finished attack's cooldown from its
 * AttackRate and picks the next index: at random from all attacks, or from the finished attack's
 * NextAttack list.
 */
using UnityEngine;

public class AttackPattern : WeaponBase
{
	public AttackInfo[] Attacks= new AttackInfo[1];
	public int CurrentAttackIndex = 0;

	private delegate void OnCanAttack();

	public override void Update()
	{
		base.Update();
		if (GameManager.Paused())
			return;
		// WeaponBase counts down the current attack's timer; the cooldowns of the others run out too.
		foreach (AttackInfo a in Attacks)
		{
			if (a != CurrentAttack && a.AttackTimer > 0)
				a.AttackTimer -= Time.deltaTime;
		}
	}

	public override bool BeginAttack()
	{
		if(Attacks[CurrentAttackIndex].AttackTimer <=0 && !InAttack && !InTelegraph && !GameManager.Paused()){
			SetCurrentAttack(Attacks[CurrentAttackIndex]);
			return true;
		}
		else
		{ return false; }
	}

	public override void Attack(Transform _target)
	{
		if(BeginAttack())
		{
			target = _target;
			attackTowardsTarget = true;
		}
	}

	public override void Attack(Vector3 direction)
	{ 
		if(BeginAttack()) 
		{
			attackDirection = direction;
			attackTowardsTarget = false;
		}
	}

	public override void EndAttack()
	{
		base.EndAttack();
				attackTowardsTarget = false;
		if(CurrentAttack.NextAttack.Length == 0){
			// Integer Random.Range leaves out the upper bound, so with 3 attacks the index is 0, 1
			// or 2. NextAttack entries are read as indices into Attacks.
			CurrentAttackIndex = Random.Range(0,Attacks.Length);
			CurrentAttack.AttackTimer = CurrentAttack.AttackRate;
		}
		else{
			CurrentAttackIndex = CurrentAttack.NextAttack[Random.Range(0,CurrentAttack.NextAttack.Length)];
			CurrentAttack.AttackTimer = CurrentAttack.AttackRate;
		}
	}

	public void SetNextAttack(int nextAttack)
	{
		CurrentAttackIndex = nextAttack;
	}
}
