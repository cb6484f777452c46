using UnityEngine;

/// <summary>
/// Switches from the bonus bars to the main bar once WaitForTrigger is cleared.
/// </summary>
public class FinalLevelHealthBarManager : MonoBehaviour {

	public Transform BonusBars;
	public Transform MainBar;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// One-way switch; nothing here brings the bonus bars back.
		if(!LevelManager.instance.WaitForTrigger)
		{
			BonusBars.gameObject.SetActive(false);
			MainBar.gameObject.SetActive(true);
		}
	}
}
