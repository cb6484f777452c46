using UnityEngine;

/// <summary>
/// Sort transparent objects by depth along the view axis, which suits an angled top-down camera.
/// </summary>
public class OrtographicSorting : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		Camera.main.transparencySortMode = TransparencySortMode.Orthographic;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
