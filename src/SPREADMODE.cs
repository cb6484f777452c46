/*
 * Lists spread modes: none, rectangle, and two ellipse variants.
 */
using UnityEngine;

public enum SPREADMODE {NONE, RECTANGLE, ELIPSE_EVEN, ELIPSE_BUNCH};
