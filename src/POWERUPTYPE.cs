/*
 * Lists four power-up kinds: health, ammo, key and max health.
 */
using UnityEngine;

public enum POWERUPTYPE { HEALTH, AMMO, KEY, MAX_HEALTH };
