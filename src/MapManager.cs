/*
 * Shows a 3D map of room nodes, colouring each by its state and pulsing the node for the room now
 * loaded. On Start, every node left CURRENT is demoted to EXPLORED, and the node whose
 * CorrespondingRoom equals the active scene's name becomes CURRENT. UpdateMap then hides
 * undiscovered nodes, colours the rest and remembers the current node's visual object, which
 * Update rescales every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class MapManager : MonoBehaviour {

	public MapNode3D[] nodes;


	public Color UnexploredColor;
	public Color ExploredColor;
	public Color CurrentColor;

	public List<string> GoalNodes = new List<string>();

	/// <summary>
	/// Pulse phase in radians, wrapped back by 2π once it passes that value, so it stays small.
	/// </summary>
	private float PulseIndex;
	private Transform currentVO;

	public float CurrentRoomPulseAmt = 0.1f;
	public float CurrentRoomPulseRate = 6f;
	// Use this for initialization
	void Start () {
		if (currentVO != null) {
			currentVO.localScale = new Vector3 (1f, 1f, 1f);
		}

		foreach(MapNode3D node in nodes) {
			if (node.currentState == MapNodeState.CURRENT) {
				node.currentState = MapNodeState.EXPLORED;
			}
			if (node.CorrespondingRoom == SceneManager.GetActiveScene().name) {
				node.currentState = MapNodeState.CURRENT;
			}
		}
		UpdateMap ();
	}
	
	// Update is called once per frame
	void Update () {
		// With rate 6, a full cycle takes about 1.05 s; with amount 0.1, each scale axis swings
		// between 0.9 and 1.1.
		PulseIndex += Time.deltaTime * CurrentRoomPulseRate;
		if (PulseIndex > 2f * Mathf.PI) {
			PulseIndex -= 2f * Mathf.PI;
		}
		// No node is current when the active scene matches none of the rooms.
		if (currentVO != null) {
			currentVO.localScale = new Vector3(1f + Mathf.Sin(PulseIndex)*CurrentRoomPulseAmt, 1f + Mathf.Sin(PulseIndex)*CurrentRoomPulseAmt, 1f + Mathf.Sin(PulseIndex)*CurrentRoomPulseAmt);
		}
		

		
	}

	/// <summary>
	/// If several nodes are CURRENT, the last one in the array becomes the pulsing one; if none is,
	/// the previously pulsing object is kept.
	/// </summary>
	public void UpdateMap() {
		foreach(MapNode3D node in nodes) {
			switch (node.currentState) {
			case MapNodeState.UNDISCOVERED:
				node.VisualObject.gameObject.SetActive(false);
				break;
			case MapNodeState.UNEXPLORED:
				node.VisualObject.gameObject.SetActive(true);
				node.VisualObject.GetComponent<Renderer>().material.color = UnexploredColor;
				break;
			case MapNodeState.EXPLORED:
				node.VisualObject.gameObject.SetActive(true);
				node.VisualObject.GetComponent<Renderer>().material.color = ExploredColor;
				break;
			case MapNodeState.CURRENT:
				node.VisualObject.gameObject.SetActive(true);
				node.VisualObject.GetComponent<Renderer>().material.color = CurrentColor;
				currentVO = node.VisualObject;
				break;
			
			}
		}
	}
}
