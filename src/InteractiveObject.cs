using UnityEngine;

/// <summary>
/// Something the player can use: InteractiveSensor reports it to the Character in range, which
/// calls OnInteract when Select is pressed.
/// </summary>
public class InteractiveObject : MonoBehaviour {

	// Shown on the HUD while the player is in range.
	public string hoverText;

	public virtual void Start () {
	}

	public virtual void Update () {
	}

	public virtual void OnInteract (Character character) {
	}
}
