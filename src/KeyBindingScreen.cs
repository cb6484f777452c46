using UnityEngine;

public class KeyBindingScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
    /// <summary>
    /// Logs the key code of any GUI event carrying a key, as a base for key binding.
    /// </summary>
    void OnGUI() {
        Event e = Event.current;
        if (e.keyCode != KeyCode.None) {
            Debug.Log(e.keyCode.ToString());
        }
    }
    // Update is called once per frame
    void Update () {
	
	}
}
