/*
 * Bomb launched by a physics force that arms a fuse on its first collision and explodes when the
 * fuse runs out. Each collision removes vertical velocity, the visual pulses in scale while the
 * fuse burns, and Destruction spawns the explosion and removes the bomb.
 */
using UnityEngine;

public class EnemyBomb : Damager
{
    public Transform explosion;

    public float explodeTime = .6f;
    public float destructionTimer = -1;

    public Transform VisualObject;
    // Use this for initialization
    void Start()
    {

    }

    public override void setTrajectory(Vector3 trajectory)
    {
        base.setTrajectory(trajectory);
        GetComponent<Rigidbody>().AddForce(Trajectory);
    }

    // Update is called once per frame
    void Update()
    {
        if (destructionTimer > 0)
        {
            // Pulses faster as the fuse burns down; with explodeTime 0.6 at 0.3 left, sin(2.7)*0.4
            // + 0.15 gives about 1.32.
            float scaleAmt = 1 + Mathf.Sin(destructionTimer * 30 * (explodeTime - destructionTimer)) * 0.4f + (explodeTime - destructionTimer) * 0.5f;
            VisualObject.localScale = new Vector3(scaleAmt, scaleAmt, scaleAmt);
            destructionTimer -= Time.deltaTime;
            if(destructionTimer <= 0)
            {
                Destruction();
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, 0, GetComponent<Rigidbody>().velocity.z);
        // Only the first collision arms the fuse, since the idle value -1 is the only negative one
        // it takes.
        if (destructionTimer<0)
        {
            destructionTimer = explodeTime;
        }
    }

    public override void Destruction()
    {
        Instantiate(explosion, transform.position, Quaternion.identity);
        GameObject.Destroy(gameObject);
        base.Destruction();
    }
}
