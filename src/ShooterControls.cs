/*
 * Camera-aligned shooter steering: input moves the character along its facing axes. The character
 * then turns to the camera's horizontal forward unless Character.InAction is set. The base class
 * handles jumping and interaction last.
 */
using UnityEngine;

public class ShooterControls : MovementBase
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

        controller.rotationSpeed = Mathf.Clamp(controller.rotationSpeed + (controller.ROT_ACC * currTurn), -controller.ROT_MAX_SPEED * Mathf.Abs(currTurn), controller.ROT_MAX_SPEED * Mathf.Abs(currTurn));



        directional += checkForward() * transform.forward;
        directional += checkLateral() * transform.right;

        // The force uses the facing from before the LookAt below, so a camera turn affects
        // movement one frame later.
        controller.AddForce(directional);

        if (!controller.InAction)
        {
            transform.LookAt(transform.position + new Vector3(Camera.main.transform.forward.x, 0, Camera.main.transform.forward.z));

        }

        base.HandleMovement();
    }



    void setCamera(Transform cam)
    {
        this.cam = cam;
    }
}
