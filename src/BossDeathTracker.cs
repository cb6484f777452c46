using UnityEngine;

/// <summary>
/// Counts boss deaths across the scene; after the fourth it clears WaitForTrigger.
/// </summary>
public class BossDeathTracker : MonoBehaviour {

	public static float BossDeaths;

	public static void AddBossDeath()
	{
		BossDeaths+=1f;
		// Four deaths releases the wait; later deaths just keep it cleared.
		if(BossDeaths>=4f)
		{
			LevelManager.instance.WaitForTrigger=false;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
