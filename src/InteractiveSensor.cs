using UnityEngine;

public class InteractiveSensor : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Forwards the nearby interactive object to the parent object and shows its hover text every
	/// frame while in range.
	/// </summary>
	void OnTriggerStay( Collider other)
	{
		if( other.tag == "Interactive")
		{
			InteractiveObject obj = other.gameObject.GetComponent<InteractiveObject>();
			if( obj != null)
			{
				transform.parent.gameObject.SendMessage("OnInteractCollide", obj);
                GameUIController.instance.SendMessage("SetHoverText", obj.hoverText);
			}
		}
	}
}
