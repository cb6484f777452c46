using UnityEngine;

/// <summary>
/// After Timer seconds, restarts from the checkpoint room or resets the whole level.
/// </summary>
public class GameOverReset : MonoBehaviour {

	public float Timer=1f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Timer-=Time.deltaTime;
		// Nothing resets Timer here, so this branch keeps running every frame after it expires
		// until the scene changes.
		if(Timer<=0)
		{
			if(LevelManager.instance.LevelCheckpoints)
			{
				//Reset and go back to checkpoint
				LevelManager.instance.SoftReset();
				GameManager.GoToLevel(LevelManager.GetCurrentRoom());
			}else{
				//Hard Reset
				GameManager.HardResetLevel();
			}
		}
	}
}
