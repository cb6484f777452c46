/*
 * Adds a gun's primary and secondary attacks, reload and clip meters, projectile, aiming,
 * knockback and freeze values to the shared item fields.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GunData : ItemBase{
    public AttackInfo Attack;
    public AttackInfo SecondaryAttack;
    public Meter reloadTime;
    public bool AutoFire;
    public Meter clip;
    public GameObject projectileType;
    public float aimMultiplier = 4;
    public float aimDistanceModifier = 1;
    public bool canAim = true;
    public float Knockback = 5;
    public float Freeze = 0.1f;
}
