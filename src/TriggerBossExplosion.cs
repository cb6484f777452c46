using UnityEngine;

public class TriggerBossExplosion : MonoBehaviour {

	public Transform explosion;
	public float Timer = 0.01f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Timer > 0f) {
			Timer -= Time.deltaTime;
			// Runs only once, on the frame the timer crosses below zero. The explosion spawns at
			// the boss before the boss is destroyed.
			if (Timer < 0f) {
				BossMonster boss = FindObjectOfType<BossMonster>();
				Instantiate(explosion, boss.transform.position, Quaternion.identity);
				Destroy (boss.gameObject);
			Destroy (gameObject);}
		}
	}
}
