/*
 * Runs a chain of attacks as a state machine: telegraph countdown, then attack, then a cooldown in
 * which CheckCombo may hand on to a follow-up, then idle, where a pressed starter button picks a
 * new attack. During the attack each shot pattern fires a volley from every source transform
 * whenever its own timer runs out. Attack arms the flags and per-pattern counters; Update advances
 * them each frame. CurrentAttack must be set before Attack is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class ComboSystem : WeaponBase
{
	public List<ComboStarter> Starters;

	public int ProjectileLifetime = 100;

	private delegate void OnCanAttack();

	public override void Update()
	{
		if (InTelegraph)

		{
			TelegraphTimer -= Time.deltaTime;
			if (TelegraphTimer <= 0.0f)
			{
				InTelegraph = false;
				InAttack = true;
			}
		}
		else if (InAttack) {
			// Patterns count down separately; the first to use up its volleys ends the attack for
			// all of them, though this frame's loop still finishes.
			foreach (var sp in CurrentAttack.ShotPatterns)
			{
				if (sp.VolleyTimer <= 0.0f)
				{
					if (gameObject.GetComponentInChildren<Animator>() != null)
					{
						gameObject.GetComponentInChildren<Animator>().Play(CurrentAttack.AttackAnimation);
					}
					foreach (Transform T in sp.Source)
					{
						// The shot heads along the source's own facing, the character's facing, or
						// the stored attackDirection, in that order of precedence.
						if (sp.RestrictDirectionSource)
						{
							Fire(T, T.forward, sp);
						}
						else if (sp.RestrictDirectionCharacter)
						{
							Fire(T, transform.forward, sp);
						}
						else
						{
							Fire(T, attackDirection, sp);
						}
					}
					sp.VolleyCounter--;
					if (sp.VolleyCounter <= 0)
					{
						InAttack = false;
						// Starting the cooldown moves Update into the branch that looks for
						// combos.
						CurrentAttack.AttackTimer = CurrentAttack.AttackRate;
					}
					else
					{
						sp.VolleyTimer = sp.VolleyRate;
					}
				}
				else
				{
					sp.VolleyTimer -= Time.deltaTime;
				}
			}
		}
		else if (CurrentAttack != null && CurrentAttack.AttackTimer > 0.0f)
		{
			CurrentAttack.AttackTimer -= Time.deltaTime;
			// ComboTimer measures time since ArmVolleys reset it, and CheckCombo is asked every
			// cooldown frame.
			CurrentAttack.ComboTimer += Time.deltaTime;
			AttackInfo combo = CheckCombo(CurrentAttack);
			if (combo != null)
			{
				// The attack handed on from starts afresh the next time its button is pressed.
				CurrentAttack.AttackTimer = 0.0f;
				CurrentAttack = combo;
				Attack(transform.forward);
			}
		}
		else
		{
			// Cleared first so an idle frame with no press fires nothing; if several starters are
			// pressed in one frame, the last in the list wins.
			CurrentAttack = null;
			foreach (var starter in Starters)
			{
				if (Input.GetButtonDown(starter.InputButton))
				{
					CurrentAttack=starter.Attack;
				}
			}
			if (CurrentAttack != null) {
				Attack(transform.forward);
			}
		}
	}
	public void BeginAttack(Transform target)
	{
	}

	public override void Attack(Transform target)
	{
		// The call is ignored unless both timers are spent and no telegraph or attack is running.
		if (CurrentAttack.AttackTimer <= 0.0f && CurrentAttack.VolleyTimer <= 0.0f && !InAttack && !InTelegraph)
		{
			this.target = target;
			if (CurrentAttack.TelegraphTimer > 0.0f)
			{
				TelegraphTimer = CurrentAttack.TelegraphTimer;
				InTelegraph = true;
			}
			else
			{
				InAttack = true;
			}
			ArmVolleys();
		}
	}

	public override void Attack(Vector3 direction)
	{
		if (CurrentAttack.AttackTimer <= 0.0f && CurrentAttack.VolleyTimer <= 0.0f && !InAttack && !InTelegraph)
		{
			// The direction is kept for patterns that aren't restricted to a source or character
			// facing.
			attackDirection = direction;
			if (CurrentAttack.TelegraphTimer > 0.0f)
			{
				TelegraphTimer = CurrentAttack.TelegraphTimer;
				InTelegraph = true;
			}
			else
			{
				InAttack = true;
			}
			ArmVolleys();
		}
	}

	// The combo window counts from this start, and each shot pattern fires its VolleyAmt volleys,
	// one every VolleyRate.
	private void ArmVolleys()
	{
		CurrentAttack.ComboTimer = 0.0f;
		foreach (var sp in CurrentAttack.ShotPatterns)
		{
			sp.VolleyCounter = sp.VolleyAmt;
			sp.VolleyTimer = sp.VolleyRate;
		}
	}
}
