using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One map cell: a room image and four door images.
/// </summary>
public class MapUINode : MonoBehaviour {
	public Image NodeImage;
	public Image[] Doors;

	// Use this for initialization
	void Start () {
		foreach(Image door in Doors)
		{
			door.enabled=false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void SetInvisible()
	{
		// Doors hide with the room; SetVisible does not re-enable them.
		NodeImage.enabled=false;
		foreach(Image door in Doors)
		{
			door.enabled=false;
		}
	}

	public void SetVisible()
	{
		NodeImage.enabled=true;
	}
}
