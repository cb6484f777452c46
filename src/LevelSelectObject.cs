/*
 * A level-select entry. Hovering turns on its OscelateScale and shows BossName in the scene's
 * LevelInfoDisplay, ending the hover reverses both, and Select loads TargetLevel through
 * GameManager.
 */
using UnityEngine;

public class LevelSelectObject : MonoBehaviour {

    public LevelInfoDisplay NameLabel;
    public string BossName;
    public OscelateScale ScaleController;
    public string TargetLevel;

	void Start () {
        if(ScaleController == null)
            ScaleController = gameObject.GetComponent<OscelateScale>();
        // Replaces any assigned label with the first LevelInfoDisplay found in the scene.
        NameLabel = FindObjectOfType<LevelInfoDisplay>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnHover() {
        ScaleController.SetOn(true);
        NameLabel.SetBossName(BossName);
    }

    public void EndHover() {
        ScaleController.SetOn(false);
        NameLabel.HideName();
    }
    public void Select() {
        GameManager.GoToLevel(TargetLevel);
    }
}
