using UnityEngine;


/// <summary>
/// Empty component; it does nothing until Start or Update gain a body.
/// </summary>
public class ProcessInput : MonoBehaviour {


	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
