/*
 * Lists four control types: free movement, strafe, lock-on and ladder.
 */
using UnityEngine;

public enum ControlType {FREEMOVEMENT, STRAFE, LOCKON, LADDER};
