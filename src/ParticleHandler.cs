/*
 * Sets a particle system's emission rate by the player's distance: NearAmount inside NearDistance,
 * FarAmount inside CutoffDistance, and zero beyond that.
 */
using UnityEngine;

public class ParticleHandler : MonoBehaviour {

	public float NearAmount;
	public float NearDistance;
	public float FarAmount;
	public float CutoffDistance;
	ParticleSystem system;
	ParticleSystem.EmissionModule emission;
	// Use this for initialization
	void Start () {
		system=gameObject.GetComponent<ParticleSystem>();
		emission=system.emission;
	}

	void Update () {
		float distance;
		distance=Vector3.Distance(Player.instance.transform.position,transform.position);
		if (distance<NearDistance) {
			emission.rateOverTime=NearAmount;
		}else if(distance<CutoffDistance || CutoffDistance==-1) {
			emission.rateOverTime=FarAmount;
		}else{
			emission.rateOverTime=0;
		}
	}
}
