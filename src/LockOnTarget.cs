/*
 * Keeps a lock-on target for the character. PickTarget searches colliders within maxDistance on
 * mask 512 and writes the best one to currentTarget or hoverTarget. Update toggles the lock on the
 * target button, keeps hoverTarget fresh while unlocked, and drops the lock when the target
 * vanishes and cannot be replaced, or when it gets too steep. SwitchTarget moves an existing lock
 * toward a 2D input direction, and DetermineQuadrant classifies both that input and each
 * candidate.
 */
using UnityEngine;

public class LockOnTarget : MonoBehaviour
{
    public Transform currentTarget;
    public Transform hoverTarget;

    public string TargetButton = "Strafe";

    public bool targetting = false;
    public bool hovering = false;
    public float maxDistance = 300;
    public float angleRange = 0.2f;
    public bool useClosest = true;

    public Vector3 LockOnTargetOffset = new Vector3(0, 2, 0);

    /// <summary>
    /// Steepness limit used by Update and PickTarget: a target is too steep when its height
    /// difference is more than twice its horizontal offset, measured as |x|+|z|.
    /// </summary>
    int MaxHeightRatio = 2;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (targetting)
        {
            // A null target while locked means the object is gone, and the lock survives only if a
            // replacement is found.
            if (currentTarget == null)
            {
                if (!PickTarget(false))
                {
                    targetting = false;
                }
            } else
            {
                Vector3 offset = currentTarget.position - gameObject.transform.position;

                // Example: offset (1, 5, 1) gives 5 > (1+1)*2 = 4, so the lock is released.
                if (Mathf.Abs(offset.y) > (Mathf.Abs(offset.z) + Mathf.Abs(offset.x)) * MaxHeightRatio)
                {
                    targetting = false;
                }

            }
        }

			if (Input.GetButtonDown(TargetButton))
			{
				if (targetting == false )
				{
					if (PickTarget(false)) {
						targetting = true;
						GameUIController.instance.LockTarget.GetComponent<LockOnTargetEffects>().Counter = 1;
					}
					hovering = false;
				} else 
				{
					targetting = false;
				}
			} else if (!targetting && PickTarget(true))
			{
					hovering = true;
			} else
			{
					hovering = false;
			}

       

    }

    public bool PickTarget(bool hover)
    {
        Collider[] targets = Physics.OverlapSphere(transform.position, maxDistance, 512);

        

        // Only the slot being searched for is cleared, so a hover search leaves an existing lock
        // alone.
        if (!hover) {
            currentTarget = null;
        }

        if (hover) {
            hoverTarget = null;
        }

        LayerMask l = GetComponent<Character>().SolidLayers;

        Transform newTarget = null;

        float MaxTargetDotProduct = 0;
        float currTargetDotProduct = 0;

        foreach (Collider c in targets)
        {
            currTargetDotProduct = Vector3.Dot((c.transform.position - gameObject.transform.position).normalized, transform.forward.normalized);

            Vector3 offset = c.transform.position - gameObject.transform.position;

            // A candidate must have a cosine above 0.3 to forward (within about 72 degrees) and
            // must not be too steep. It also needs a clear sight line, against the Character's
            // SolidLayers, to a point LockOnTargetOffset above its pivot.
            if (currTargetDotProduct > .3 && Mathf.Abs(offset.y) <  (Mathf.Abs(offset.z) + Mathf.Abs(offset.x)) * MaxHeightRatio && !Physics.Linecast(transform.position, c.transform.position + LockOnTargetOffset, l))
            {
                // Keeps the candidate with the highest dot product, which is the one closest to
                // the facing direction.
                if (newTarget == null)
                {
                    newTarget = c.transform;
                    MaxTargetDotProduct = currTargetDotProduct;
                }
                else if (currTargetDotProduct > MaxTargetDotProduct)
                {
                    newTarget = c.transform;
                    MaxTargetDotProduct = currTargetDotProduct;
                }

            }
        }

        if (newTarget != null)
        {
            if (hover)
            {
                hoverTarget = newTarget;
            }
            else
            {
                currentTarget = newTarget;
            }
            
            return true;
            
        }
        else
        {
            return false;
        
        }
        
    }
    
    /// <summary>
    /// Candidates other than the current target that lie ahead and in sight are classified by their
    /// yaw and pitch offset from forward. The lock moves to one in Direction's quadrant; a false
    /// return leaves the lock unchanged.
    /// </summary>
    public bool SwitchTarget(Vector2 Direction)
    {
        Collider[] targets = Physics.OverlapSphere(transform.position, maxDistance, 512);
        Quaternion RotationToFor = new Quaternion();
        Quaternion targetRotation = new Quaternion();

        Vector2 angleDifference = new Vector2();

        RotationToFor.SetLookRotation(transform.forward, transform.up);

        LayerMask l = GetComponent<Character>().SolidLayers;

        QUADRANT d = DetermineQuadrant(Direction);

        Transform newTarget = null;

        float MaxTargetDotProduct = 0;
        float currTargetDotProduct = 0;

        foreach (Collider c in targets)
        {

            if (c.transform == currentTarget)
                continue;

            currTargetDotProduct = Vector3.Dot((c.transform.position - gameObject.transform.position).normalized, transform.forward.normalized);



            if (currTargetDotProduct > .3 && !Physics.Linecast(transform.position, c.transform.position, l))
            {

                targetRotation.SetLookRotation(c.transform.position - transform.position, transform.up);

                // x is the signed yaw to the target, positive to the right. y is forward pitch
                // minus target pitch, positive when the target is higher, because Unity's positive
                // x rotation tilts down. A level target 30 degrees to the right gives (30, 0),
                // which is RIGHT.
                angleDifference = new Vector2(Mathf.DeltaAngle(RotationToFor.eulerAngles.y, targetRotation.eulerAngles.y), Mathf.DeltaAngle(targetRotation.eulerAngles.x, RotationToFor.eulerAngles.x));

                Debug.Log("testing: " + c.name+ "quadrant: " + DetermineQuadrant(angleDifference) + "test target angle " + angleDifference);

                if (d == DetermineQuadrant(angleDifference))
                {
                    if (newTarget == null)
                    {
                        newTarget = c.transform;
                        MaxTargetDotProduct = currTargetDotProduct;
                    }
                    else if (currTargetDotProduct < MaxTargetDotProduct)
                    {
                        newTarget = c.transform;
                        MaxTargetDotProduct = currTargetDotProduct;
                    }

                }
                
            }
        }

        Debug.Log(currentTarget);
        Debug.Log(newTarget);
        if (newTarget != null)
        {
            Debug.Log("assinging target");
            currentTarget = newTarget;
            return true;

        }
        else
        {
            return false;

        }

    }

    /// <summary>
    /// Ties go to the vertical branch, so (0.5, 0.5) is UP and (0, 0) is DOWN.
    /// </summary>
    public QUADRANT DetermineQuadrant(Vector2 Direction)
    {
        if (Mathf.Abs(Direction.x) > Mathf.Abs(Direction.y))
        {
            if (Direction.x > 0)
            {
                return QUADRANT.RIGHT;
            }
            else
            {
                return QUADRANT.LEFT;
            }
        }
        else
        {
            if (Direction.y > 0)
            {
                return QUADRANT.UP;
            }
            else
            {
                return QUADRANT.DOWN;
            }
        }
    }

    public void FindAngleDifference(Vector3 source, Vector3 target)
    {

    }
}
