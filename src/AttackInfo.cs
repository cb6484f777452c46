/*
 * Serializable description of one attack: its timing (attack rate, telegraph, cooldown, volley),
 * optional charging with sounds, the telegraph and attack animations and movement envelopes, the
 * projectile patterns it fires, and the combo branches that may follow. Fields marked
 * HideInInspector are per-use runtime counters and timers, not designer settings.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AttackInfo {

	public string name;
	public float AttackRate;
	public bool HasDamageHitbox;
	public Transform DamageHitbox;
	[HideInInspector]
	public float AttackTimer;
	[HideInInspector]
	public float ComboTimer;
	public float VolleyRate;
	public int VolleyAmt;
	[HideInInspector]
	public int VolleyCounter;
	[HideInInspector]
	public float VolleyTimer;
	public bool FollowTarget;
	public int[] NextAttack;
	public List<ComboWindow> ComboBranches = new List<ComboWindow> ();
	public float TelegraphTimer;
	public float CoolDown;
	public bool NeedsCharge;
	public string ChargeRevertAnimation;
	[HideInInspector]
	public float Charge;
	public AudioClip ChargeSound;
	public AudioClip ChargeFinishSound;
	public Meter ChargeSoundRate;
	public string TelegraphAnimation;
	public string AttackAnimation;
	/// <summary>
	/// Defaults to a one-element array, so a new attack starts with a single pattern slot.
	/// </summary>
	public ShotPattern[] ShotPatterns = new ShotPattern[1];
	public MovementEnvelope AttackMovement;
	public bool AnimOnEachShot;
	public bool FreezeMovement;
	public Transform TelegraphObject;
	public AudioClip soundEffect;
	public AudioClip telegraphSound;
	public MovementEnvelope TelegraphMovement;

}
