using UnityEngine;
using UnityEngine.UI;

public class UIKeyManager : MonoBehaviour {
	public GameObject[] KeyIcons;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Icon i follows Player.keys[i], so KeyIcons must not be longer than keys.
		for(int i = 0; i < KeyIcons.Length; i++) {
			if (Player.keys[i]) {
				KeyIcons[i].SetActive(true);
			} else {
				KeyIcons[i].SetActive(false);
			}
		}
	}
}
