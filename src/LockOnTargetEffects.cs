/*
 * Shows a lock-on marker while the player's shooting component is charging or firing its beam, and
 * hides it otherwise. When an object tagged Boss exists and ControlPosition is set, it turns the
 * player toward that object and places the marker above it in screen space. While charging, the
 * sprite tracks charge progress; once fully charged, it alternates between the last two frames on
 * a countdown.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockOnTargetEffects : MonoBehaviour {
    public static float EffectSpeed=3;
    public static float ScaleAmt = .7f;
    EightDirectionShooting source;
    public Sprite[] frames;
    public int currentFrame = 0;
    public float Counter = .2f;
    public int AnimFrames = 9;
    public bool ControlPosition = true;
    public Image img;
	// Use this for initialization
	void Start () {
        source = Player.instance.GetComponent<EightDirectionShooting>();
        img = GetComponent<Image>();
	}
	
	// Update is called once per frame
	void LateUpdate () {
        if (source.Charging || source.BeamFiring)
        {
            img.enabled = true;
            if (GameObject.FindGameObjectWithTag("Boss") && ControlPosition)
            {
                GameObject boss = GameObject.FindGameObjectWithTag("Boss");
                
                if (boss != null)
                {
                    //Turn main character toward boss direction
                    Vector3 Direction = boss.transform.position - Player.instance.transform.position;
                    Direction.y = 0;
                    if (source.BeamFiring)
                    {
                        // While firing, the player is forced to face the boss and RecentShootTimer
                        // is set to 1. The charging-only branch below turns the player only while
                        // that timer is zero or less.
                        Player.instance.SendMessage("LookInDirection", Direction);
                        Player.instance.GetComponent<Player>().RecentShootTimer = 1;
                    }
                    else if (Player.instance.GetComponent<Player>().RecentShootTimer <= 0)
                    {
                        Player.instance.SendMessage("LookInDirection", Direction);
                    }
                }
                //Move Game Object above tag
                transform.position=Camera.main.WorldToScreenPoint(GameObject.FindGameObjectWithTag("Boss").transform.position+(Vector3.up*6));

                
            }
            // Example: a charge of 0.5 out of 1 with AnimFrames 9 gives frame floor(4.5) = 4.
            // While charging, frames stay in 0..8; the locked-on states use frames 9 and 10, so
            // frames needs at least AnimFrames + 2 sprites.
            if (source.BeamCharge < source.BeamChargeTime)
            {
                //if Not Locked On
                currentFrame = Mathf.FloorToInt((source.BeamCharge / source.BeamChargeTime) * AnimFrames);

            }
            else
            {
                //if FULLY Locked On
                if (source.BeamFiring)
                {
                    // While firing, the counter loses one per frame, so from 3 it flips the sprite
                    // every third frame. Otherwise it uses real time, with a 0.2 second period.
                    Counter -= 1f;
                }
                else
                {
                    Counter -= Time.deltaTime;
                }
                if (Counter <= 0)
                {
                    if (currentFrame == AnimFrames)
                    {
                        currentFrame = AnimFrames + 1;
                    }
                    else
                    {
                        currentFrame = AnimFrames;
                    }
                    if (source.BeamFiring)
                    {
                        Counter = 3f;
                    }
                    else
                    {
                        Counter = .2f;
                    }
                }
                

            }
            img.sprite = frames[currentFrame];
        }
        else
        {
            img.enabled = false;

        }
	}
}
