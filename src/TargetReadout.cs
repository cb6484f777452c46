/*
 * Shows a stepped readout while the player's beam fires, beeping at each step. When firing stops,
 * it resets to frame 0 and hides the image.
 */
using UnityEngine;
using UnityEngine.UI;
public class TargetReadout : MonoBehaviour {
	public Sprite[] frames;
	public int currentFrame;
	private EightDirectionShooting source;
	public Image img;
	public AudioClip beep1;
	public AudioClip beep2;
	public int counter = 0;
	// Use this for initialization
	void Start () {
		source = Player.instance.GetComponent<EightDirectionShooting> ();
		img = GetComponent<Image> ();
		beep1 = Resources.Load ("Sfx/BeamBlip1") as AudioClip;
		beep2 = Resources.Load ("Sfx/BeamBlip2") as AudioClip;
	}
	
	// Update is called once per frame
	void Update () {
		if (source.BeamFiring) {
			img.enabled = true;
			if (currentFrame < frames.Length - 1) {
				counter++;
				// One step every 20 updates. With 4 frames, the last is reached after 60 updates,
				// where beep2 plays and the image then holds.
				if (counter >= 20) {
					currentFrame++;
					if (currentFrame == frames.Length - 1) {
						Player.instance.GetComponent<AudioSource> ().PlayOneShot (beep2);
					} else {
						Player.instance.GetComponent<AudioSource>().PlayOneShot(beep1);
					}
					counter = 0;
				}
			}
			img.sprite = frames[currentFrame];
		} else {
			counter = 0;
			currentFrame = 0;
			img.enabled = false;
		}
	}
}
