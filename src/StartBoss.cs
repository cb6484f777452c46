/*
 * Runs a boss intro: it holds GameManager.InMenu true each frame, plays StartAnimation on the
 * first boss found and advances each UIQue until Timer ends, then clears InMenu and destroys Panel
 * and itself.
 */
using UnityEngine;

public class StartBoss : MonoBehaviour {
	public UIQue[] ques;
	public float Timer = 1f;
	public GameObject Panel;
	public string StartAnimation = "Intro";
	private BossMonster Boss;
	// Use this for initialization
	void Start () {
		foreach (UIQue que in ques) {
			que.Init();
		}
	}
	
	// Update is called once per frame
	void Update () {
		Timer -= Time.deltaTime;
		GameManager.InMenu = true;
		if (Boss == null) {
			Boss = FindObjectOfType<BossMonster>();
			Boss.GetComponentInChildren<Animator>().Play (StartAnimation);
		}
		foreach (UIQue que in ques) {
			que.Update ();
		}
		if (Timer <= 0f) {
			GameManager.InMenu = false;
			gameObject.SendMessage("Destruction");
			Destroy (Panel);
			Destroy (this.gameObject);
		}
	}
}
