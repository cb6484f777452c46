/*
 * Drives the Gun from two input axes while the game is not paused. The primary axis past 0.5
 * attacks the lock-on target when targeting, or straight ahead otherwise, with index 0; the
 * secondary attacks ahead with index 1 and records how far it is held.
 */
using UnityEngine;

public class ShootForward : MonoBehaviour {

	public float	PreviousHold = 0f;
	public float	RecentlyShot = 0f;
    public string   ShootButton = "Shoot";
    public string   ShootButton2 = "SecondaryFire";

	// Use this for initialization
	void Start () {	
	
	}
	
	// Update is called once per frame
	void Update () {
        if ( !GameManager.Paused())
        {
		    if ( RecentlyShot > 0)
			    RecentlyShot -= Time.deltaTime;
		    if ( Input.GetAxis( ShootButton) > 0.5f)
		    {
			    if ( !gameObject.GetComponent<Gun>().AttackInProgress())
							   RecentlyShot = 2f;
                if( gameObject.GetComponent<LockOnTarget>().targetting)
                {
                    Debug.Log("Shooting with target");
                    gameObject.GetComponent<Gun>().Attack( gameObject.GetComponent<LockOnTarget>().currentTarget, 0);
                }
                else
			        gameObject.GetComponent<Gun>().Attack( transform.forward, 0);
            }
		    if ( Input.GetAxis( ShootButton2) > 0.5f)
		    {
			    RecentlyShot = 0f;
			    gameObject.GetComponent<Gun>().Attack( transform.forward, 1);
				PreviousHold = Input.GetAxis( ShootButton2);
		    }
		    // PreviousHold updates on every frame held above 0.5, so dropping from 1.0 to 0.6
		    // attacks again; dropping from 1.0 to 0.3 calls Release once and resets PreviousHold
		    // to 0.
		    if ( Input.GetAxis( ShootButton2) < PreviousHold - 0.25f)
		    {
				RecentlyShot = 0f;
		    	gameObject.GetComponent<Gun>().Release();
				PreviousHold = 0f;
		    }
        }
	}
}
