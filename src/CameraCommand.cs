/*
 * Serializable camera instruction with separate look and move command types, target cue indices,
 * start and end positions and rotations, and FOV and fog distance values that default to -1.
 */
using UnityEngine;

[System.Serializable]
public class CameraCommand {
	public CameraCommandType LookType;
	public CameraCommandType MoveType;

	public bool followTarget;
	public int targetCueMove;
	public int targetCueLook;
	public float FOV = -1;
	public float FogDistance = -1;
	public bool CosMovementCurve;

	public Vector3 StartPosition;
	public Vector3 EndPosition;

	public Quaternion StartDirection;
	public Quaternion EndDirection;

	public float distancce;



}
