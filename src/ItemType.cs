/*
 * Lists four item categories: consumable, ammo, key and weapon.
 */
using UnityEngine;

public enum ItemType {CONSUMABLE, AMMO, KEY, WEAPON};
