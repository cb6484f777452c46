using UnityEngine;

public class TriggerEnemies : MonoBehaviour
{
	public bool activated;
	public Transform[] Enemies;	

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
		// Fires once; null entries are skipped, the others receive TriggerActivate, as Spawner
		// handles.
		if(other.tag == "Player" && !activated)
		{
			foreach(Transform tran in Enemies)
			{
				if(tran != null)
					tran.gameObject.SendMessage("TriggerActivate");
			}
			activated=true;
		}
	}
}
