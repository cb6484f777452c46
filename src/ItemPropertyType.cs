/*
 * Lists three item property kinds: health, damage reduction and speed.
 */
using UnityEngine;

public enum ItemPropertyType {HEALTH, DAMAGE_REDUCTION, SPEED};
