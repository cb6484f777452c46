/*
 * Holds position and Euler angles at their last stored values when this frame's squared change is
 * under the thresholds; otherwise it stores the new values.
 */
using UnityEngine;

public class UnityFixedUpdateExecutionFix : MonoBehaviour {

	public float dampening = 0.33f;
	public float minimumMovement = 0.00f;
	public float minimumAngle = 0.01f;
	
	private Vector3 pos;
	private Vector3 rot;

	void Update ()
	{
		Vector3 v3 = transform.position - pos;
		float mag = v3.sqrMagnitude;
		// With minimumMovement at 0, no snap happens, since a squared magnitude is never negative.
		if(mag < minimumMovement)
		{
			transform.position = pos;
		}
		else
		{
			pos = transform.position;
		}
		
		v3 = transform.eulerAngles-rot;
		mag = v3.sqrMagnitude;
		if(mag < minimumAngle)
		{
			transform.eulerAngles = rot;
		}
		else
		{
			rot = transform.eulerAngles;
		}
	}
}
