using UnityEngine;

/// <summary>
/// One timed cue of a UI sequence such as the boss intro: Target is hidden at Init and shown once
/// Delay seconds have passed.
/// </summary>
[System.Serializable]
public class UIQue {
	public GameObject Target;
	public float Delay;
	float timer;

	public void Init () {
		timer = Delay;
		Target.SetActive(false);
	}

	public void Update () {
		timer -= Time.deltaTime;
		if (timer <= 0f) {
			Target.SetActive(true);
		}
	}
}
