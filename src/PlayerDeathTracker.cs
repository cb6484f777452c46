using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Death counter, hidden until the first death.
/// </summary>
public class PlayerDeathTracker : MonoBehaviour {
	public Image img;
	public Text txt;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (LevelManager.Deaths>0) {
			img.enabled=true;
			txt.enabled=true;
			txt.text="x"+LevelManager.Deaths;
		}else{
			img.enabled=false;
			txt.enabled=false;
		}
	}
}
