/*
 * Serializable projectile pattern: which projectile to spawn from which sources and directions,
 * with damage, knockback, speed, lifetime, volley and inaccuracy settings; VolleyCounter and
 * VolleyTimer are hidden runtime state.
 */
using UnityEngine;

[System.Serializable]
public class ShotPattern {

	public Transform ProjectileType;
	public Transform[] Source;
	public Vector3[] AttackDirections;
	public bool RestrictDirectionSource;
	public bool RestrictDirectionCharacter;
	public float Delay;
	public float ProjectileDamage = 1;
	public float ProjectileKnockback = 60;
	public float ProjectileSpeed = 60;
	public float ProjectileSpeedRange;
	public float ProjectileLifetime;
	public float VolleyRate;
	public int VolleyAmt;
	[HideInInspector]
	public int VolleyCounter;
	[HideInInspector]
	public float VolleyTimer;
	public Vector2 Inaccuracy;
	public Vector2 PositionInaccuracy;

}
