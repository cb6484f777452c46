/*
 * Once activated by a TriggerActivate message, spawns Count copies of Enemy, one every Rate
 * seconds. Each copy faces the spawner's forward and is sent that direction scaled by
 * SpeedPercentage.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
	public Transform Enemy;
	float timer;
	public float Rate = 1;
	public int Count=4;
	public float SpeedPercentage = 1;
	public bool Activated;

	// Use this for initialization
	void Start ()
	{
		// The timer only runs while Activated, so the first enemy appears a full Rate after
		// activation.
		timer = Rate;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Activated && Count > 0)
		{
			timer -= Time.deltaTime;

			if(timer <= 0)
			{
				timer = Rate;
				Transform tran = Instantiate(Enemy,transform.position,Quaternion.identity);
				tran.SendMessage("SetMovementPercentage",(transform.forward * SpeedPercentage));
				tran.LookAt(transform.position + transform.forward);


				Count--;
			}
		}
	}

	void TriggerActivate()
	{
		ActivateSpawner();
	}

	void ActivateSpawner()
	{
		Activated = true;
	}
}
