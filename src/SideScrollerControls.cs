/*
 * Side-scroller steering that counts only lateral input, pushed along world X at MOVE_MAX_SPEED;
 * the base class then handles jumping and interaction.
 */
using UnityEngine;

public class SideScrollerControls : MovementBase
{

    // Use this for initialization
    void Start()
    {
        
        controller = gameObject.GetComponent<Character>();

        cam = Camera.main.transform;

        
    }

    public override void HandleMovement ()
    {

        Vector3 PointOnForward = (cam.transform.position - transform.position).normalized;

        Vector3 directional = new Vector3();

        
        directional += checkLateral() * Vector3.right * controller.MOVE_MAX_SPEED;
        

        controller.AddForce(directional);

        if (controller.isGrounded)
        {
            // currentMovement eases toward the input, faster on the ground. Lerp clamps its
            // factor, so MOV_ACC 10 at 0.016 s moves 16% of the way.
            currentMovement = Vector3.Lerp(currentMovement, directional, (controller.MOV_ACC * Time.deltaTime));
        }
        else
        {
            currentMovement = Vector3.Lerp(currentMovement, directional, (controller.AIR_ACC * Time.deltaTime));
        }

        base.HandleMovement();
        
        
    }

    void setCamera(Transform cam) {
        this.cam = cam;
    }
}
