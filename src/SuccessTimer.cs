using UnityEngine;

public class SuccessTimer : MonoBehaviour {
	public float Timer = 1f;
	public string Scene = "LevelSelect";
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Timer -= Time.deltaTime;
		if (Timer <= 0f) {
			// GameManager is reset before the scene change.
			GameManager.Reset();
			GameManager.GoToLevel(Scene);
		}
	}
}
