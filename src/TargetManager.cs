/*
 * Keeps one TargettingObject clone per object tagged Boss, adding clones or destroying the newest
 * ones each frame until the counts match.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetManager : MonoBehaviour {
	public Transform TargettingObject;

	private List<Transform> Targets = new List<Transform>();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		GameObject[] bosses = GameObject.FindGameObjectsWithTag("Boss");
		if (Targets.Count > bosses.Length) {
			// Removes from the end: with three targets and one boss, it destroys index 2, then
			// index 1.
			for (int i = Targets.Count - 1; i >= bosses.Length; i--) {
				Destroy (Targets[i].gameObject);
				Targets.RemoveAt(i);
			}
		} else if (Targets.Count < bosses.Length) {
			for (int i = Targets.Count; i < bosses.Length; i++) {
				Targets.Add(Instantiate(TargettingObject));
			}
		}
	}
}
