using UnityEngine;

/// <summary>
/// Cursor marker for the item list; it has no behaviour of its own.
/// </summary>
public class ItemCursor : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
