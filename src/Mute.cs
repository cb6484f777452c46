/*
 * Component holding a mute key name, default "Mute", and a volume level defaulting to 1.
 */
using UnityEngine;

public class Mute : MonoBehaviour {

	public string MuteKey = "Mute";
	public float VolumeLevel = 1; 
}
