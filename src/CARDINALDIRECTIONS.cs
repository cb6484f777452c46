/*
 * Lists four compass directions plus CENTER, which SpawnManager uses to pick spawn points.
 */
using UnityEngine;

public enum CARDINALDIRECTIONS { NORTH, WEST, SOUTH, EAST, CENTER };
