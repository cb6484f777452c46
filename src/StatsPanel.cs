using UnityEngine;
using UnityEngine.UI;

public class StatsPanel : MonoBehaviour
{

	public Character player;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Rebuilt every frame from the character set through the SetPlayer broadcast.
		gameObject.GetComponentInChildren<Text>().text = player.GenerateStatusText();
	}

	public void SetPlayer(Character cha)
	{
		player = cha;
	}
}
