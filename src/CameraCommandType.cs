/*
 * Lists three camera command kinds: absolute, relative and static.
 */
using UnityEngine;

public enum CameraCommandType {ABSOLUTE, RELATIVE, STATIC};
