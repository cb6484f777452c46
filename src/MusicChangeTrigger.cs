using UnityEngine;
using UnityEngine.Audio;

public class MusicChangeTrigger : MonoBehaviour
{
	public AudioClip Music;
	
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			// Fires on every player entry, passing 0.1 to the main camera's ChangeLevelMusic.
			Camera.main.GetComponent<CameraBase>().ChangeLevelMusic(Music,0.1f);
		}
	}
}
