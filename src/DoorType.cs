/*
 * Lists door types: unlocked, three colours and a monster door.
 */
using UnityEngine;

public enum DoorType { UNLOCKED, RED, GREEN, PURPLE, MONSTER };
