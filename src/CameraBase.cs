/*
 * Shared camera state that the derived cameras read and write: follow distance, zoom limits,
 * target, input axis names, pitch, and shake and kickback values. Update holds Time.timeScale at 0
 * while a frame freeze counts down, and opens the inventory screen when its button is pressed. It
 * also cross-fades music on the attached AudioSource. ChangeMusic, ChangeLevelMusic or RevertMusic
 * start a fade-out; when the volume reaches 0 the queued clip plays and fades back up to 1.
 */
using UnityEngine;
using Rewired;

public class CameraBase : MonoBehaviour {
	public float FollowDistance = 8f;

	public float MaxZoomIn = 5f;

	public float MaxZoomOut = 10f;

	public float MovementDistanceMod = 3.0f;

	public Transform Target;

	public Transform Shop;

 	public float sweepSpeed = 40f;

 	public Vector3 offset;

	public float pitch = 0.0f;

	public string verticalAxis;
	
	public string horizontalAxis;

	private float MusicVolume = 1f;

	private float MusicVolumeDirection = 0f;

	private float VolumeFadeSpeed = 4f;

	public Vector3 CameraCenter = new Vector3();
	
	public Vector3 forwardNormal = new Vector3();
	
	public float PositionShakeDecay = 7;
	
	public float AngleShakeDecay = 7;
	
	protected float KickbackDecay = 200;
	
	protected float PositionShakeMagnitude = 0f;
	
	protected float AngleShakeMagnitude = 0f;
	
	protected float KickbackAcceleration = 0f;
	
	protected Vector3 KickbackDirection = new Vector3(0f, 0f, 0f);
	
	public float FreezeTime = 0;
	
	public string InventoryButton = "Inventory";
	
	public Transform InventoryScreen;

	private AudioClip LevelMusic;

	private AudioClip NewMusic;

    void Update()
    {
		if(!GameManager.Paused())
		{
			// FreezeTime counts Update calls, not seconds: from 3 it steps to 2, 1, then 0, where
			// the same call restores timeScale to 1. It reaches -1 on the next call, and the
			// branch stops there.
			if (FreezeTime >= 0)
			{
				Time.timeScale = 0;
				FreezeTime--;
				if(FreezeTime <= 0)
					Time.timeScale = 1;
			}

		
		
			if (Input.GetButtonDown(InventoryButton))
			{
				// -1 keeps the freeze branch from running on later frames.
				FreezeTime = -1; 
				Instantiate(InventoryScreen);
			}

			AudioSource sauce = GetComponent<AudioSource>();
			if(sauce != null)
			{
				if(MusicVolumeDirection < 0)
				{

					// With speed 2 and VolumeFadeSpeed 4, the volume falls by 8 per second. At 0
					// the queued clip starts and the sign flips, so the next branch fades it back
					// in.
					MusicVolume = Mathf.Max(MusicVolume + (Time.deltaTime * MusicVolumeDirection * VolumeFadeSpeed), 0);
					sauce.volume = MusicVolume;
					if(MusicVolume <= 0)
					{
						sauce.clip = NewMusic;
						sauce.Play();
						MusicVolumeDirection = Mathf.Abs(MusicVolumeDirection);
					}
				}
				else if(MusicVolumeDirection > 0)
				{
					MusicVolume = Mathf.Min(MusicVolume + (Time.deltaTime * MusicVolumeDirection * VolumeFadeSpeed), 1);
					sauce.volume = MusicVolume;
					if(MusicVolume >= 1)
					{
						MusicVolumeDirection = 0;
					}
				}
			}
		}


    }

	protected void Start ()
	{
		LevelMusic = GetComponent<AudioSource>().clip;
	}

	public void CenterCamera()
 	{

	}

	public void PositionShake(float magnitude)
	{
		PositionShakeMagnitude = magnitude;
	}
	
	public void AngleShake(float magnitude)
	{
		AngleShakeMagnitude = magnitude;
	}

	public void rumble(float amount)
	{
		PositionShake(amount);
	}

	public void ResetEffects()
	{
		PositionShakeMagnitude = 0;
		AngleShakeMagnitude = 0;
	}
	
	/// <summary>
	/// A freeze only starts when none is pending, so overlapping calls don't lengthen it.
	/// </summary>
	public void Freeze(float time)
	{
		if(FreezeTime <= 0)
			FreezeTime = time;
	}
	
	public void Kickback(Vector3 direction)
	{
		// The push is always 0.3 units long at first, while the vector's length sets its growth
		// rate: a length-2 vector gives an acceleration of 10.
		KickbackDirection = direction.normalized * 0.3f;
		KickbackAcceleration = direction.magnitude * 5;
	}

	public void SetTarget(Transform target)
	{
		Debug.Log ("setting target");
		Target = target;
	}
		
	public void CreateShop(GameObject character)
	{
		Transform shop = Instantiate(Shop);
		shop.gameObject.GetComponent<ShopScreen>().SetCharacter(character.GetComponent<Inventory>());
	}

	public void ChangeMusic(AudioClip music, float speed)
	{

		if(GetComponent<AudioSource>().clip != music)
		{
			NewMusic = music;
			MusicVolumeDirection = -speed;
		}
	}

	public void ChangeLevelMusic(AudioClip music, float speed)
	{
		
		if(GetComponent<AudioSource>().clip != music)
		{
			NewMusic = music;
			MusicVolumeDirection = -speed;
			LevelMusic = music;
		}
	}

	public void RevertMusic()
	{
		NewMusic = LevelMusic;
		MusicVolumeDirection = -1f;
	}
}
