/*
 * Plays hit feedback on a separate visual transform. Shake and Wobble set magnitudes that Update
 * lowers each second by ShakeDecay and WobbleDecay. While a magnitude is above zero, it jitters
 * the visual's local position or makes its scale oscillate; otherwise both reset. TakeDamage
 * scales both effects from the damage, plays HitSound and asks the main camera to freeze. Hits
 * during an ObjectBase's invincibility window give no feedback.
 */
using UnityEngine;

public class ObjectEffects : MonoBehaviour {

	public Transform VisualObject;


	float WobbleTime = 0;
	public float WobbleRate = 40;
	public float WobbleDecay = 7;
	float WobbleMagnitude = 0;
	public float HitWobbleRate;
	public float HitShakeRate;
	public float HitFreezeRate;
	public float HitCameraFreezeRate;

	float ShakeTime = 0;
	public float ShakeDecay = 7;
	float ShakeMagnitude = 0;

	float FlashTime = 0;

	//Audio
	public AudioClip HitSound;
	public AudioSource audioSource;

	// Use this for initialization
	void Start ()
	{
		// Whatever audioSource held is replaced by the AudioSource on this object, or null if
		// there is none.
		audioSource = gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(WobbleMagnitude > 0)
		{
			// The phase comes from the shrinking magnitude itself, not from time. x and z follow
			// sine and y follows cosine, so the shape squashes and stretches. With magnitude 0.5
			// and rate 40, sin(20) ≈ 0.91 gives x scale ≈ 1.46, and cos(20) ≈ 0.41 gives y ≈ 1.20.
			VisualObject.transform.localScale = new Vector3(1 + Mathf.Sin(WobbleMagnitude * WobbleRate) * WobbleMagnitude,1 + Mathf.Cos(WobbleMagnitude * WobbleRate) * WobbleMagnitude,1 + Mathf.Sin(WobbleMagnitude * WobbleRate) * WobbleMagnitude);
			WobbleMagnitude -= Time.deltaTime * WobbleDecay;
		}
		else{ 
			VisualObject.transform.localScale = new Vector3(1,1,1); 
		}


		if(ShakeMagnitude > 0)
		{
			// Each axis gets a random offset in [-M/2, M/2]; with magnitude 1 that is up to 0.5
			// either way.
			VisualObject.transform.localPosition = new Vector3((Random.value * ShakeMagnitude) - (ShakeMagnitude / 2),(Random.value * ShakeMagnitude) - (ShakeMagnitude / 2),(Random.value * ShakeMagnitude) - (ShakeMagnitude / 2));
			ShakeMagnitude -= Time.deltaTime * ShakeDecay;
		}
		else{ 
			VisualObject.transform.localPosition = new Vector3(0,0,0); 
		}

		// Rounds each axis of the shaken visual's position to a multiple of PixelSnap, e.g. 1.26
		// with snap 0.25 gives 1.25.
		if(GConsts.PixelSnap > 0)
		{
			VisualObject.transform.position = new Vector3(
				Mathf.Round(VisualObject.transform.position.x / GConsts.PixelSnap)*GConsts.PixelSnap,
				Mathf.Round(VisualObject.transform.position.y / GConsts.PixelSnap)*GConsts.PixelSnap,
				Mathf.Round(VisualObject.transform.position.z / GConsts.PixelSnap)*GConsts.PixelSnap);
		}

	}

	public virtual void TakeDamage(Damager source)
	{
		// Returns early while an ObjectBase on this object is invincible, so feedback plays only
		// for hits that can count.
		if(GetComponent<ObjectBase>() != null && GetComponent<ObjectBase>().isDamaged())
		{return;}

		Shake(source.Damage * HitShakeRate);
		Wobble(source.Damage * HitWobbleRate);

		if(audioSource != null && HitSound != null){
			audioSource.PlayOneShot(HitSound); 
		}

		Camera.main.SendMessage("Freeze",source.Damage * HitCameraFreezeRate);
	}

	public virtual void TakeBossDamage(int Damage)
	{
		Debug.Log("Feedback boss damage");
		if(GetComponent<ObjectBase>() != null && GetComponent<ObjectBase>().isDamaged())
		{return;}
		
		// Shake and wobble are three times as strong as in TakeDamage, but the camera freeze is
		// not tripled.
		Shake(Damage * 3 * HitShakeRate);
		Wobble(Damage * 3 * HitWobbleRate);
		
		if(audioSource != null && HitSound != null){
			audioSource.PlayOneShot(HitSound); 
		}
		
		Camera.main.SendMessage("Freeze",Damage * HitCameraFreezeRate);
	}
	
	public void Shake(float magnitude)
	{
		ShakeMagnitude = magnitude;
	}

	public void Wobble(float magnitude)
	{
		WobbleMagnitude = magnitude;
	}

	public void Flash(float time)
	{

	}

}
