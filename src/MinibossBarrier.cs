using UnityEngine;

/// <summary>
/// Removes itself once Target is destroyed.
/// </summary>
public class MinibossBarrier : MonoBehaviour {
	public Transform Target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (!Target)
		{
			Destroy(gameObject);
		}
	}
}
