/*
 * Each frame scans colliders within maxDistance on layer mask 512 and sets currentTarget, with
 * targetting, to a collider inside a cone around the facing direction.
 */
using UnityEngine;

public class AutoTarget : MonoBehaviour {
    public Transform currentTarget;
    public bool targetting = false;
    public float maxDistance = 100;
    public float angleRange = 0.2f;
    public float targetRange = 0.1f;

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        Collider[] targets = Physics.OverlapSphere(transform.position, maxDistance, 512);
        

        targetting = false;
        currentTarget = null;

        foreach (Collider c in targets)
        {
            // The dot product of unit vectors is the cosine of the angle between them, so
            // targetRange 0.1 needs more than 0.9, about 26 degrees; when several match, the last
            // one scanned wins.
            if (Vector3.Dot((c.transform.position - transform.position).normalized, transform.forward.normalized) > 1 - targetRange)
            {
                currentTarget = c.transform;
                targetting = true;
            }
        }
       

        

	}
}
