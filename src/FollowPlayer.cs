using UnityEngine;

/// <summary>
/// Keeps this object at a fixed Offset from the player every frame.
/// </summary>
public class FollowPlayer : MonoBehaviour {

	public Vector3 Offset;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = Player.instance.transform.position + Offset;
	}
}
