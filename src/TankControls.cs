/*
 * Tank-style controls: the turn input yaws the character in place, and forward input pushes it
 * along its facing, minus the backward amount from checkBack. Holding the aim button swaps this
 * for mouse yaw and a clamped vertical AimDirection.x, as in the free-flight scheme. Jumping and
 * interaction from the base class are not invoked here.
 */
using UnityEngine;

public class TankControls : MovementBase {
    
    public float ROT_ACC_MOVING;
    public float ROT_FRIC_MOVING;
    public float ROT_MAX_SPEED_MOVING;
    public float MOV_ACC;
    public float MOV_FRIC;

    public string QuickTurnButton;

    public float rev_ratio = 0.5f;
    public float softTargetSpeed = 10;

    public Vector2 AimDirection = new Vector2(0, 0);

    


    // Use this for initialization
    void Start()
    {

        controller = gameObject.GetComponent<Character>();

    }


    public override void HandleMovement()
    {

        Debug.Log("tank controls");

        aiming = Input.GetButton(AimButton);
        
        if (!aiming)
        {
            float currTurn = checkTurn();

            controller.rotationSpeed = Mathf.Clamp(controller.rotationSpeed + (controller.ROT_ACC * currTurn), -controller.ROT_MAX_SPEED * Mathf.Abs(currTurn), controller.ROT_MAX_SPEED * Mathf.Abs(currTurn));
            
            // Yaw speed is applied each frame with no Time.deltaTime scaling, and it stops as soon
            // as the turn input is zero because the clamp limit becomes 0.
            transform.Rotate(new Vector3(0, controller.rotationSpeed, 0));

            // checkForward is signed and comes from the Rewired player when one is available,
            // while checkBack reads the negative side of verticalAxis through Unity's Input.
            float dirFoward = checkForward() - checkBack();

            if (dirFoward > 0)
            {
                // Both vectors are the current rotation, so the Lerp returns the current yaw; the
                // net effect is to zero pitch and roll whenever the character moves forward.
                Vector3 currRotation = transform.rotation.eulerAngles;
                Vector3 targetRotation = transform.rotation.eulerAngles;
                transform.eulerAngles = new Vector3(0, Vector3.Lerp(currRotation, targetRotation, softTargetSpeed).y, 0);
            }

            controller.AddForce(transform.forward * dirFoward);

            AimDirection = new Vector2();
            


        }
        
        else
        {
            // Moving the mouse up lowers x: x 55 with Mouse Y -10 gives 65, which clamps to 60.
            AimDirection.x = Mathf.Clamp(AimDirection.x - Input.GetAxis("Mouse Y") * 1f, -60, 60);
           
            transform.Rotate(new Vector3(0, AimDirection.y + Input.GetAxis("Mouse X"), 0));
           
        }

    }

   

    /// <summary>
    /// Same one-sided split as in the free-flight scheme: an axis value of 0.4 gives checkRight 0.4
    /// and checkLeft 0, and a held button counts as 1.
    /// </summary>
    float checkLeft()
    {
        if (horizontalAxis != string.Empty)
        {
            if (Input.GetAxis(horizontalAxis) < 0)
            {
                return -Input.GetAxis(horizontalAxis);
            }
            else
            {
                return 0f;
            }
        }
        else if (LeftButton != string.Empty)
        {
            if (Input.GetButton(LeftButton))
            {
                return 1;
            }
            else
            {
                return 0f;
            }
        }
        else
        {
            return 0f;
        }
    }

    float checkRight()
    {
        if (horizontalAxis != string.Empty)
        {
            if (Input.GetAxis(horizontalAxis) > 0)
            {
                return Input.GetAxis(horizontalAxis);
            }
            else
            {
                return 0f;
            }
        }
        else if (RightButton != string.Empty)
        {
            if (Input.GetButton(RightButton))
            {
                return 1;
            }
            else
            {
                return 0f;
            }
        }
        else
        {
            return 0f;
        }
    }

    float checkBack()
    {
        if (verticalAxis != string.Empty)
        {
            if (Input.GetAxis(verticalAxis) < 0)
            {
                return -Input.GetAxis(verticalAxis);
            }
            else
            {
                return 0f;
            }
        }
        else if (BackButton != string.Empty)
        {
            if (Input.GetButton(BackButton))
            {
                return 1;
            }
            else
            {
                return 0f;
            }
        }
        else
        {
            return 0f;
        }
    }
}
