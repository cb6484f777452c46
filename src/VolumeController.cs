/*
 * Adjusts one exposed AudioMixer parameter, named by GroupName, in 2.5 steps between -80 and
 * MaxValue (never assigned, so 0), and shows it as a bar. BackToStart stores the Music and
 * SoundEffects values, screen size and full-screen flag in OptionsSaveData. It writes them with
 * BinaryFormatter to a file under persistentDataPath, then loads StartScreen.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class VolumeController : MonoBehaviour {

	public AudioMixer group;
	public RectTransform bar;
	public string GroupName;
	float MaxValue;
	float MinValue = -80;
	float VolumeChangeAmt = 2.5f;

	//Audio
	public AudioClip ButtonSfx;

	void Update () {

		float f;

		group.GetFloat(GroupName,out f);

		// The bar fraction is 1 - f / -80: 0 gives a full bar, -20 gives 0.75, and -80 gives an
		// empty one.
		bar.anchorMax = new Vector2(1 - (f / MinValue),1);
	}

	public void VolumeDown()
	{
		float f;
		
		group.GetFloat(GroupName,out f);
		
		group.SetFloat(GroupName,Mathf.Max(MinValue,f - VolumeChangeAmt));

		if(ButtonSfx != null)
		{
			GetComponent<AudioSource>().PlayOneShot(ButtonSfx);
		}
	}
	
	public void VolumeUp()
	{
		float f;
		
		group.GetFloat(GroupName,out f);
		
		group.SetFloat(GroupName,Mathf.Min(MaxValue,f + VolumeChangeAmt));

		if(ButtonSfx != null)
		{
			GetComponent<AudioSource>().PlayOneShot(ButtonSfx);
		}
	}
	
	public void BackToStart()
	{
				OptionsSaveData data = new OptionsSaveData();
		
				Debug.Log("Saving");

				float newVol;

				group.GetFloat("Music",out  newVol);
				data.MusicVol = newVol;
		
				group.GetFloat("SoundEffects",out  newVol);
				data.SfxVol = newVol;

				data.resolutionWidth = Screen.width;
				data.resolutionHeight = Screen.height;
				data.FullScreen = Screen.fullScreen;
		
				BinaryFormatter bf = new BinaryFormatter ();
				// File.Create replaces any earlier save file, so only the latest options are kept.
				FileStream file = File.Create (Application.persistentDataPath + "/SuperweaponOptions.sav");
				bf.Serialize (file, data);
				file.Close ();

				Debug.Log ("Saving2");
			
		GameManager.GoToLevel("StartScreen");
	}
}
