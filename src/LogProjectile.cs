/*
 * Projectile held to a fixed horizontal velocity while the Rigidbody keeps its own vertical
 * velocity. setTrajectory flattens the launch vector but keeps its length; Update reapplies that
 * horizontal velocity every frame; the first collision starts a fuse, and during its last half
 * second the visual pulses until Destruction spawns any explosion and removes the log.
 */
using UnityEngine;

public class LogProjectile : Damager {
	public Transform explosion;

	public float explodeTime=.6f;
	public float destructionTimer=-1;

	public Transform VisualObject;
	public float BounceAmt;

	// Use this for initialization
	void Start () {
		
	}
    public override void setTrajectory(Vector3 trajectory)
    {
        base.setTrajectory(trajectory);
		// Puts the whole speed on the ground plane: (3,4,0) becomes (1,0,0) times 5, giving
		// (5,0,0).
		GetComponent<Rigidbody>().AddForce(new Vector3(trajectory.x, 0, trajectory.z).normalized * trajectory.magnitude);
		Trajectory = new Vector3(trajectory.x, 0, trajectory.z).normalized * trajectory.magnitude;
    }

    // Update is called once per frame
    void Update () {
        // Overwriting x and z each frame keeps collisions from slowing it sideways; only y is left
        // to physics.
        GetComponent<Rigidbody>().velocity = new Vector3(Trajectory.x, GetComponent<Rigidbody>().velocity.y, Trajectory.z);
		if(destructionTimer > 0)
		{
			float scaleAmt = 1;
			// With explodeTime 0.6 the scale stays at 1 for the fuse's first 0.1 seconds.
			if (destructionTimer < 0.5f)
			{
				 scaleAmt = 1 + Mathf.Sin(destructionTimer * 30 * (explodeTime - destructionTimer)) * 0.4f + (explodeTime - destructionTimer) * 0.2f;
			}
			VisualObject.localScale = new Vector3(scaleAmt, scaleAmt, scaleAmt);
			destructionTimer-=Time.deltaTime;
			if(destructionTimer <= 0)
			{
				Destruction();
			}
		}
	}

	void OnCollisionEnter(Collision collision)
	{
        // A force opposite the vertical velocity, scaled by 100, damps the bounce.
        GetComponent<Rigidbody>().AddForce(new Vector3(0, - GetComponent<Rigidbody>().velocity.y, 0) * 100);
		if(destructionTimer<0)
		{
			destructionTimer = explodeTime;
		}
	}
	public override void Destruction()
	{
		if (explosion != null)
		{
			Instantiate(explosion, transform.position, Quaternion.identity);
		}
		GameObject.Destroy(gameObject);
		base.Destruction();
	}
}
