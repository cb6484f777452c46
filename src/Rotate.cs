/*
 * Spins the object every frame by RotationRate degrees per second on each axis.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

	public Vector3 RotationRate;

	void Update() {
		transform.Rotate(RotationRate * Time.deltaTime);
	}
}
