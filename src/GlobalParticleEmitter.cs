using UnityEngine;

/// <summary>
/// Shared particle emitter reachable through instance once Start has run.
/// </summary>
public class GlobalParticleEmitter : MonoBehaviour {
	ParticleSystem em;
	public static GlobalParticleEmitter instance;
	// Use this for initialization
	void Start () {
		instance=this;
		em=gameObject.GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Emits amt particles at once on the shared system.
	/// </summary>
	public void Burst(int amt)
	{
		em.Emit(amt);
	}
}
