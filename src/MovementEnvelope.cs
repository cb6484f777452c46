/*
 * Movement impulse that holds its starting force for SustainTime seconds, then loses Friction
 * units of speed per second until it stops. Callers set a direction, call UpdateEnvelope every
 * frame, and read GetDirection while it returns true.
 */
using UnityEngine;

[System.Serializable]
public class MovementEnvelope 
{
	protected Vector3 Movement;
	public float StartForce;
	public float SustainTime;
	public float Friction;

	public MovementEnvelope (float force, float sus, float fric)
	{
		StartForce = force;
		SustainTime = sus;
		Friction = fric;

	}

	public MovementEnvelope(Vector3 dir, MovementEnvelope source)
	{
		StartForce = source.StartForce;
		SustainTime = source.SustainTime;
		Friction = source.Friction;
		SetDirection (dir);

	}

	public bool UpdateEnvelope()
	{
		if (SustainTime > 0 ) {
			SustainTime -= Time.deltaTime;
		}
		else {
			// Example: magnitude 10, friction 20 and a 0.1 s frame give 8; Max keeps the speed
			// from going below zero.
			Movement = Movement.normalized * Mathf.Max ( 0 , Movement.magnitude - (Friction * Time.deltaTime));

		}
		if (Movement.magnitude > 0) {
			return true;
		}
		return false;
	}

	public void SetDirection(Vector3 dir)
	{
		Movement = dir.normalized * StartForce;
	}

	public Vector3 GetDirection(){
		return Movement;
	}


}
