using UnityEngine;

public class SnapImageToGrid : MonoBehaviour {
	public Transform image;
	public float gridSize;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// A gridSize of zero or less turns snapping off and avoids dividing by zero.
		if (gridSize > 0f) {
			// Each axis rounds to the nearest multiple. With gridSize 0.5, x 1.3 becomes 1.5.
			image.transform.position = new Vector3 (Mathf.Round (transform.position.x / gridSize) * gridSize, Mathf.Round (transform.position.y / gridSize) * gridSize, Mathf.Round (transform.position.z / gridSize) * gridSize);
		}
	}
}
