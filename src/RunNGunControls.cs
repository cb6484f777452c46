/*
 * Moves the character along its own forward and right axes and keeps its yaw within 90 degrees
 * either side of world +Z. Enabling recentres the camera before the base sets the camera mode. The
 * base HandleMovement is not called, so jumps and interaction are not handled here.
 */
using UnityEngine;


public class RunNGunControls : MovementBase
{
    // Use this for initialization
    void Start()
    {
        cam = Camera.main.transform;
        controller = gameObject.GetComponent<Character>();

    }

    public override void OnEnable()
    {

        CameraBase cam = Camera.main.GetComponent<CameraBase>();
        cam.CenterCamera();

        base.OnEnable();
    }

    public override void HandleMovement()
    {
        Vector3 directional = new Vector3();

       
        CameraBase camBase = cam.gameObject.GetComponent<CameraBase>();

        Vector3 PointOnForward = (camBase.CameraCenter - transform.position).normalized;

        float currTurn = checkTurn();

        // Turn speed grows by ROT_ACC per frame but is capped at ROT_MAX_SPEED times stick
        // deflection, so zero input stops turning at once.
        controller.rotationSpeed = Mathf.Clamp(controller.rotationSpeed + (controller.ROT_ACC * currTurn), -controller.ROT_MAX_SPEED * Mathf.Abs(currTurn), controller.ROT_MAX_SPEED * Mathf.Abs(currTurn));



        directional += checkForward() * transform.forward;
        directional += checkLateral() * transform.right;

        float tempEular = controller.transform.eulerAngles.y;
        // Yaw under 180 gains 360, which makes 270..450 a continuous range around +Z: yaw 30
        // becomes 390, and yaw 200 clamps to 270.
        if (tempEular < 180)
        {
            tempEular = controller.transform.eulerAngles.y + 360;
        }
        else
        {
            tempEular = controller.transform.eulerAngles.y;
        }

        if (tempEular + (controller.rotationSpeed * Time.deltaTime) < 270)
        {
            controller.rotationSpeed = 0;
        }
        if (tempEular + (controller.rotationSpeed * Time.deltaTime) > 450)
        {
            controller.rotationSpeed = 0;
        }

        tempEular = Mathf.Clamp(tempEular, 270, 450);

        if (tempEular > 360)
            tempEular -= 360;

        controller.transform.eulerAngles = new Vector3(controller.transform.eulerAngles.x, tempEular, controller.transform.eulerAngles.z);

        controller.AddForce(directional);

    }

    void setCamera(Transform cam)
    {
        this.cam = cam;
    }

}
