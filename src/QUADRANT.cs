/*
 * Lists four quadrants named up, right, down and left.
 */
using UnityEngine;

public enum QUADRANT {UP, RIGHT, DOWN, LEFT};
