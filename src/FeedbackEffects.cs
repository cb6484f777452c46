/*
 * Plays hit feedback on a visual child object. TakeDamage starts shake, scale wobble, a freeze
 * timer, material flashing, a hit sound, camera messages and a particle burst, then ignores
 * further hits for DamagedInvinceTime seconds. Update decays each timer and magnitude every frame
 * and applies them to VisualObject's local scale and position. Start caches the visual's original
 * position and the renderer's materials so shaking and flashing can restore them.
 */
using UnityEngine;

public class FeedbackEffects : MonoBehaviour {

	public Transform VisualObject;
	public Vector3 VOOrigin;
	public float DamagedInvinceTime = .2f;

	public AudioClip HitSound;
	public AudioSource audioSource;
	public int ParticleAmt;

	protected float damaged;
	public bool ScalePauseWithDamage;

	float WobbleTime;
	public float WobbleRate = 40;
	public float WobbleDecay = 7;
	float WobbleMagnitude;

	public float FreezeTime;

	public float HitWobbleRate;
	public float HitShakeRate;
	public float HitFreezeRate;
	public float HitCameraFreezeRate;
	float HitCameraShakeRate = 1;
	float HitCameraWobbleRate;

	float ShakeTime;
	float ShakeMagnitude;
	public float ShakeDecay = 7;
	public float FlashingRate = 10;

	public float FlashTime;
	public float HitFlashingTime = .5f;
	public Material[] OldMaterials;
	public Renderer mainRenderer;
	public Material flashMaterial;



	// Use this for initialization
	void Start () 
	{
		// Shake offsets are applied around this cached position, so VisualObject must be assigned
		// before Start runs.
		VOOrigin = VisualObject.localPosition;
		audioSource = gameObject.GetComponent<AudioSource> ();
		if (mainRenderer == null)
			mainRenderer = VisualObject.GetComponentInChildren<Renderer> ();
		if (mainRenderer != null)
			OldMaterials = mainRenderer.materials;
		
		flashMaterial = Resources.Load<Material> ("HitMaterial");

		if (gameObject.GetComponent<ObjectBase> () != null) {
			// An ObjectBase on the same object overrides the inspector invincibility time.
			DamagedInvinceTime = gameObject.GetComponent<ObjectBase> ().DamagedInvinceTime;
		}

	}
	
	// Update is called once per frame
	void Update () {
		if (damaged > 0) {
			damaged -= Time.deltaTime;
		}

		if (FreezeTime > 0) {
			FreezeTime -= Time.deltaTime;
		}

		// A visual without a renderer has nothing to flash.
		if (FlashTime > 0 && mainRenderer != null) {
			FlashTime -= Time.deltaTime;

			// Alternates every 1/FlashingRate seconds: at rate 10 with FlashTime 0.45, floor(4.5)
			// is 4, even, so the flash material shows; at 0.35 floor gives 3, odd, and the
			// originals return.
			if (Mathf.FloorToInt(FlashTime * FlashingRate)%2 == 0 )
			{
				// Every material slot is replaced, so a renderer with several materials flashes as
				// a whole.
				Material[] mats = new Material[mainRenderer.materials.Length];
				for (int i = 0; i < mainRenderer.materials.Length; i++)
				{
					mats [i] = flashMaterial;
				}
					mainRenderer.materials = mats;
			}
			else
			{
				mainRenderer.materials = OldMaterials;
			}

			// Restores the originals when the timer expires, because the last frame may have left
			// the flash material on.
			if (FlashTime <= 0) {
				mainRenderer.materials = OldMaterials;
			}

		}

		if (WobbleMagnitude > 0) {
			// Scale oscillates around 1 while the magnitude decays; the sine phase comes from the
			// remaining magnitude times WobbleRate rather than from elapsed time.
			VisualObject.transform.localScale = new Vector3 (1 + (Mathf.Sin (WobbleMagnitude * WobbleRate) * WobbleMagnitude), 1 + (Mathf.Cos (WobbleMagnitude * WobbleRate) * WobbleMagnitude), 1 + (Mathf.Sin (WobbleMagnitude * WobbleRate) * WobbleMagnitude));
			WobbleMagnitude -= Time.deltaTime * WobbleDecay;
		} else {
			VisualObject.transform.localScale = new Vector3 (1,1,1);
		}

		if (ShakeMagnitude > 0) {
			// Random offset on X and Z only, within half the magnitude either way of the cached
			// origin.
			VisualObject.transform.localPosition = (VOOrigin + new Vector3 ((Random.value * ShakeMagnitude) - ShakeMagnitude/2, 0, (Random.value * ShakeMagnitude) - ShakeMagnitude/2));
			ShakeMagnitude -= Time.deltaTime * ShakeDecay;
		} else {
			VisualObject.transform.localPosition =  VOOrigin;
		}

	}

	public virtual void TakeDamage(Damager source)
	{
		// Hits landing during the invincibility window produce no feedback at all.
		if (damaged <= 0) {

			// Shake, wobble and freeze strengths scale linearly with the hit's damage.
			Shake (source.Damage * HitShakeRate);
			Wobble (source.Damage * HitWobbleRate);
			Freeze (source.Damage * HitFreezeRate);

			if (audioSource != null && HitSound != null) {
				audioSource.PlayOneShot (HitSound);
			}

			if ( ScalePauseWithDamage ){
			// Adds camera freeze that grows as the Character's HP ratio falls, so a Character
			// component must be on this object when ScalePauseWithDamage is set.
			Camera.main.SendMessage ("Freeze", source.Damage * HitCameraFreezeRate + HitCameraFreezeRate * (1-GetComponent<Character>().HP.getRatio() ) );
			}
			Camera.main.SendMessage ("Freeze", source.Damage * HitCameraFreezeRate );
			Camera.main.SendMessage ("PositionShake", source.Damage * HitCameraShakeRate );
			Camera.main.SendMessage ("AngleShake", source.Damage * HitCameraWobbleRate);

			GlobalParticleEmitter.instance.Burst (ParticleAmt);
			// Setting this timer also blocks the integer overload until it runs out.
			damaged = DamagedInvinceTime;
			FlashTime = HitFlashingTime;

		}
	}

	public virtual void TakeDamage(int dmg)
	{
		// The integer overload only bursts particles, flashes and starts invincibility; it plays
		// no shake, sound or camera messages.
		if (damaged <= 0) {
			
			GlobalParticleEmitter.instance.Burst (ParticleAmt);
			damaged = DamagedInvinceTime;
			FlashTime = HitFlashingTime;

		}
	}


	public virtual void TakeBossDamage(int Damage)
	{
		// Uses ObjectBase's damaged state instead of this component's own timer, and never starts
		// invincibility or flashing.
		if (gameObject.GetComponent<ObjectBase> () != null && gameObject.GetComponent<ObjectBase> ().isDamaged ())
			return;
		
		Shake (Damage * HitShakeRate);
		Wobble (Damage * HitWobbleRate);

		if (audioSource != null && HitSound != null) {
			audioSource.PlayOneShot (HitSound);
		}
		Camera.main.SendMessage ("Freeze", Damage * HitCameraFreezeRate );

	}

	public void Shake(float magnitude)
	{
			ShakeMagnitude = magnitude;
	}

	public void Wobble(float magnitude)
	{
			WobbleMagnitude = magnitude;
	}

	public void Freeze(float time)
	{
			FreezeTime = time;
	}

	public void Flash(float time)
	{
		
	}
}
