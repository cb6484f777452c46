/*
 * Aims and fires the Gun from two shoot axes of the first Rewired player, and charges and fires a
 * beam at objects tagged Boss. Charge builds only while the line to a boss is clear of
 * BeamBlockers, and drops to zero otherwise. Firing spans two frames: the frame with stick input
 * sets BeamFiring and freezes the camera, and the next Update spawns the beams, applies damage and
 * spends one of the static BeamAmmo.
 */
using UnityEngine;
using Rewired;

public class EightDirectionShooting : MonoBehaviour {

    public float        PreviousHold = 0f;
    public float        RecentlyShot = 0f;
    protected Rewired.Player    player;

    public float        BeamChargeTime = 1f;
    public float        BeamCharge;
    public bool         Charging;
    public Transform    Beam;
    public bool         BeamFiring;
    public AudioClip    BeamBeep1;
    public LayerMask    BeamBlockers;
    public LayerMask    DamageLayers;
    public Transform    SourcePoint;

	void Awake()
	{
		player = ReInput.players.GetPlayer(0);	
	}

	// Use this for initialization
	void Start ()    
    {
        BeamBeep1 = Resources.Load<AudioClip>("Sfx/BeamBlip2");

	}
	
	// Update is called once per frame
	void Update()
	{
		//Determine if we are charging a beam
		Charging = false;
        // Returning here keeps a pending beam waiting until play resumes; Charging has already
        // been cleared, so it reads false while paused.
        if( GameManager.Paused() || Time.timeScale == 0)
            return;

		if( BeamFiring)
		{
			//Fire the beam which will do massive damage to the boss if he exists
			GameObject[] boss = GameObject.FindGameObjectsWithTag("Boss");
			foreach( GameObject o in boss)
			{
				//Spawn the beam
				Transform beam = Instantiate(Beam, transform.position, Quaternion.identity);

				// For each boss, a sphere of radius 2 is swept from SourcePoint exactly as far as
				// the boss, and every hit on DamageLayers receives Destruction.
				RaycastHit[] hit = Physics.SphereCastAll( SourcePoint.position, 2f,	
                                                    ( o.transform.position) - SourcePoint.position, Vector3.Distance( o.transform.position, SourcePoint.position), DamageLayers);
                foreach( RaycastHit h in hit)
                {
                    h.transform.gameObject.SendMessage("Destruction");
				}
				//Set Beam to hit boss
				LineRenderer line = beam.GetComponent<LineRenderer>();
				line.SetPositions( new Vector3[]{SourcePoint.position, o.transform.position + Vector3.up * 6});

				//Damage Boss
                o.BroadcastMessage("TakeBossDamage", 1);
            
            }

            // Ammo and charge are spent once per firing, however many bosses were hit.
            Player.BeamAmmo--;
            BeamCharge = 0f;
            Camera.main.GetComponent<MultiCamera>().Freeze(30f);
            Camera.main.GetComponent<MultiCamera>().PositionShake(1.0f);
			BeamFiring = false;
		}

        // Either axis must pass 0.5 on its own, so a diagonal of 0.4 and 0.4 does not fire.
        if ( Mathf.Abs(player.GetAxis("Shoot Horizontal")) > 0.5f ||
             Mathf.Abs(player.GetAxis("Shoot Vertical")) > 0.5f)
		{

			if( BeamCharge > BeamChargeTime && Player.BeamAmmo > 0)
			{
				//Fire the beam
				BeamFiring = true;
				Camera.main.GetComponent<MultiCamera>().Freeze(120f);

				GameObject boss = GameObject.FindGameObjectWithTag("Boss");

				if( boss != null)
				{
					//Turn in the direction of fire at that point
					Vector3 lookat = boss.transform.position - Player.instance.transform.position;
					lookat.y = 0;
					Player.instance.SendMessage("LookInDirection", lookat);
				}
			} 
			else
			{
                // Aim uses fixed world axes, not the camera: vertical 1 points along -Z,
                // horizontal 1 along -X, and both together give the normalized diagonal (-0.71, 0,
                // -0.71).
                Vector3  cameraForward = Vector3.back;
                Vector3  cameraRight = Vector3.left;

				transform.LookAt( transform.position + (cameraForward * player.GetAxis("Shoot Vertical") +
                                                        cameraRight * player.GetAxis("Shoot Horizontal")).normalized);
				GetComponent<Player>().RecentShootTimer = 0.2f;
				gameObject.GetComponent<Gun>().Attack( (cameraForward * player.GetAxis("Shoot Vertical") +
                                                        cameraRight * player.GetAxis("Shoot Horizontal")).normalized, 0);
			}
		}

		if( Player.BeamAmmo > 0)
		{
			GameObject boss = GameObject.FindGameObjectWithTag("Boss");
			if( boss != null)
			{

				//Find if we see the boss, if we do, charge the beam
				if( !Physics.Linecast (transform.position, (boss.transform.position) + transform.up, BeamBlockers))
				{
					Charging = true;
					// The beep plays once, on the frame the charge first reaches BeamChargeTime;
					// after that the charge stops growing until it is reset.
					if( BeamCharge < BeamChargeTime)
					{
						BeamCharge += Time.deltaTime;
						//Play a beep sound
						if( BeamCharge >= BeamChargeTime)
						{
							GetComponent<AudioSource>().PlayOneShot(BeamBeep1);
						}
					}
                    
				} else {
					BeamCharge = 0f;
				}
			} else {
				BeamCharge = 0f;
			}
		}

	}

}
