/*
 * Free-flight controls that rotate the character on all three axes and push it along its local up,
 * forward and right, with each axis switchable by a boolean flag. The base's checkForward,
 * checkLateral and checkTurn read the Rewired player, while the aim button and the elevation,
 * pitch and roll helpers here read Unity's Input. Holding the aim button freezes flight steering;
 * instead the mouse yaws the character and AimDirection.x tracks a clamped vertical aim.
 */
using UnityEngine;

public class SixDegreesOfFreedom : MovementBase {

    public float ROT_ACC_MOVING;
    public float ROT_FRIC_MOVING;
    public float ROT_MAX_SPEED_MOVING;

    public string elevateButton;
    public string descendButton;
    public string turnUpButton;
    public string turnDownButton;
    public string rollLeftButton;
    public string rollRightButton;

    public float MOV_ACC;
    public float MOV_FRIC;

    public string QuickTurnButton;

    /// <summary>
    /// Each flag gates one translation or rotation axis in HandleMovement; a rotation that is
    /// turned off keeps its last speed on the Character rather than stopping.
    /// </summary>
    public bool Forward_Movement = true;
    public bool Lateral_Movement = true;
    public bool Vertical_Movement = true;
    public bool Pitch = true;
    public bool Yaw = true;
    public bool Roll = true;

    public string elevationAxis = "Elevation";
    public string pitchAxis = "Mouse Y";
    public string rollAxis = "Roll";

    public float rev_ratio = 0.5f;
    public float softTargetSpeed = 10;

    /// <summary>
    /// x holds the vertical aim in degrees; it is clamped to -60..60 while aiming and reset to zero
    /// on any frame without aiming.
    /// </summary>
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
            float currPitch = checkPitch();
            float currRoll = checkRoll();
            
            // All three rotation speeds share ROT_ACC and ROT_MAX_SPEED, and each is capped by its
            // own input's magnitude, so an axis with no input stops immediately.
            if (Yaw)
                controller.rotationSpeed = Mathf.Clamp(controller.rotationSpeed + (controller.ROT_ACC * currTurn), -controller.ROT_MAX_SPEED * Mathf.Abs(currTurn), controller.ROT_MAX_SPEED * Mathf.Abs(currTurn));
            if (Pitch)
                controller.pitchSpeed = Mathf.Clamp(controller.pitchSpeed + (controller.ROT_ACC * currPitch), -controller.ROT_MAX_SPEED * Mathf.Abs(currPitch), controller.ROT_MAX_SPEED * Mathf.Abs(currPitch));
            if (Roll)
                controller.rollSpeed = Mathf.Clamp(controller.rollSpeed + (controller.ROT_ACC * currRoll), -controller.ROT_MAX_SPEED * Mathf.Abs(currRoll), controller.ROT_MAX_SPEED * Mathf.Abs(currRoll));


            // Speeds are applied each frame in local space with no Time.deltaTime scaling, so the
            // rotation rate follows the frame rate.
            transform.Rotate(new Vector3(controller.pitchSpeed, controller.rotationSpeed, controller.rollSpeed));

            Vector3 directional = new Vector3();

            if (Vertical_Movement)
                directional += checkElevation() * transform.up;
            if (Forward_Movement)
                directional += checkForward() * transform.forward;
            if (Lateral_Movement)
                directional += checkLateral() * transform.right;
            

            controller.AddForce(directional);

            AimDirection = new Vector2();

        }
        
        else
        {
            // Mouse Y is subtracted, so moving the mouse up lowers x: x 55 with Mouse Y -10 gives
            // 65, which clamps to 60.
            AimDirection.x = Mathf.Clamp(AimDirection.x - Input.GetAxis("Mouse Y") * 1f, -60, 60);
           
            transform.Rotate(new Vector3(0, AimDirection.y + Input.GetAxis("Mouse X"), 0));
           
        }

    }

   

    /// <summary>
    /// Splits a signed axis into one-sided magnitudes: horizontalAxis -0.6 gives checkLeft 0.6 and
    /// checkRight 0. Without an axis name, a held button counts as 1.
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

    /// <summary>
    /// Backward magnitude from the negative side of verticalAxis, or 1 while BackButton is held.
    /// </summary>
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
    protected float checkElevation()
    {
        // Reads elevationAxis, otherwise elevateButton minus descendButton, so up is positive;
        // returns 0 when neither is set.
        if (elevationAxis != string.Empty)
        {
            return Input.GetAxis(elevationAxis);
        }
        else if (elevateButton != string.Empty && descendButton != string.Empty)
        {
            return Input.GetAxis(elevateButton) - Input.GetAxis(descendButton);
        }
        else
        {
            return 0;
        }
    }
    protected float checkPitch()
    {
        // Uses turnUpButton minus turnDownButton when pitchAxis is empty; the result feeds
        // pitchSpeed, and Unity treats positive pitch as tilting the nose down.
        if (pitchAxis != string.Empty)
        {
            return Input.GetAxis(pitchAxis);
        }
        else if (turnUpButton != string.Empty && turnDownButton != string.Empty)
        {
            return Input.GetAxis(turnUpButton) - Input.GetAxis(turnDownButton);
        }
        else
        {
            return 0;
        }
    }
    protected float checkRoll()
    {
        // Uses rollLeftButton minus rollRightButton, so left is positive.
        if (rollAxis != string.Empty)
        {
            return Input.GetAxis(rollAxis);
        }
        else if (rollLeftButton != string.Empty && rollRightButton != string.Empty)
        {
            return Input.GetAxis(rollLeftButton) - Input.GetAxis(rollRightButton);
        }
        else
        {
            return 0;
        }
    }
}
