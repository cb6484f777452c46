using UnityEngine;

/// <summary>
/// Forwards hits to Owner, which falls back to the parent object when left unset.
/// </summary>
public class DamageReciever : MonoBehaviour {

	public GameObject Owner;

	// Use this for initialization
	void Start () {
		if (Owner == null) {
			Owner = transform.parent.gameObject;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void TakeDamage(Damager source)
	{
		Owner.SendMessage ("TakeDamage", source);

	}

	public void ApplyKnockback(Vector3 direction)
	{
		Owner.SendMessage ("ApplyKnockback", direction);
	}
}
