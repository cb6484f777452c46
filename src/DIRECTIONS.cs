/*
 * Lists four relative directions: forward, backward, left and right.
 */
using UnityEngine;

public enum DIRECTIONS {FORWARD, BACKWARD, LEFT, RIGHT};
