/*
 * Lists the eight camera modes, from follow and shoulder to cutscene.
 */
using UnityEngine;

public enum CameraMode {FOLLOW, SHOULDER, LOCKON, FIRSTPERSON, FIXED, TOPDOWN, SIDEVIEW, CUTSCENE};
