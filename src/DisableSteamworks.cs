using UnityEngine;

public class DisableSteamworks : MonoBehaviour {

    // Use this for initialization
    void Start () {
	#if !UNITY_STANDALONE
        UnityEngine.Debug.Log("NOTSTANDALONE");
        if(GetComponent<SteamLoader>()) {
            GetComponent<SteamLoader>().enabled = false;
        }
	#endif
}
	
	// Update is called once per frame
	void Update () {
	
	}
}
