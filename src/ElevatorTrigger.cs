using UnityEngine;

public class ElevatorTrigger : MonoBehaviour
{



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
		if(other.tag == "Player"){
			// The parent must handle EnterElevator; the trigger disables itself so it fires once.
			transform.parent.SendMessage("EnterElevator");
			gameObject.SetActive(false);
		}
	}
}
