using UnityEngine;

public class TriggerCheckpoint : MonoBehaviour
{
	public ParticleSystem System;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			Debug.Log("Checkpoint Activated!!");
			// Heals to full and saves where the player entered, on every entry.
			other.GetComponent<Character>().HP.setToMax();
			GameManager.CheckpointLocation = other.transform.position;
			System.Emit(100);
			GameManager.CheckpointActive = true;
			GameManager.Save(false);
		}
	}
}
