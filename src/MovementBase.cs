/*
 * Shared base for the character control schemes: it reads a Rewired player and drives the
 * Character's jump, held-jump boost, buffered jump, wall jump, double jump, downward air shot and
 * interaction. Update runs HandleMovement each frame unless the game is paused. Subclasses
 * override HandleMovement for their own steering, and some of them call back into it. The
 * checkForward, checkLateral and checkTurn helpers turn the configured axis or button names into
 * signed values.
 */
using UnityEngine;
using Rewired;

public class MovementBase : MonoBehaviour
{
    public CameraMode cameraMode;
    public Character controller;
    protected Rewired.Player player;

    public bool IsRewired;

    public Transform cam;

    public string verticalAxis = "Vertical";
    public string horizontalAxis = "Horizontal";
    public string turnAxis = "Mouse X";

    public string LeftButton;
    public string RightButton;
    public string ForwardButton;
    public string BackButton;
    public string TurnLeftButton;
    public string TurnRightButton;
    public bool inDialogue = false;
    public string AimButton = "Aim";
    public string JumpButton = "Jump";
    public string DashButton = "Dash";
    public string InteractButton = "Interact";

    public Vector3 FacingDirection = new Vector3();
    public Vector3 MovementDirection = new Vector3();
    public Vector3 AimingDirection = new Vector3();

    /// <summary>
    /// Set when jump is released and cleared by a grounded jump; the downward air shot requires it,
    /// so a jump that is still held from the ground cannot fire one.
    /// </summary>
    public bool JumpReleased = false;
    public bool aiming = false;

    public Vector3 currentMovement = new Vector3();

    public AudioClip JumpSfx;

    /// <summary>
    /// Set by a jump press in the air with ground close below; the next grounded frame then jumps
    /// as if the button had been pressed.
    /// </summary>
    public bool JumpBuffer = false;

    private float AirShootForce = 7;
    private float JumpBufferCheckDistance = 10;

    public LayerMask GroundLayers;

    /// <summary>
    /// Rewired is used only if ReInput is ready by Awake, and input then comes from player 0.
    /// </summary>
    void Awake()
    {
        if (ReInput.isReady)
        {
            IsRewired = true;
        }

        if (IsRewired)
        {
            player = ReInput.players.GetPlayer(0);
        }
    }

    void Start()
    {
        controller = gameObject.GetComponent<Character>();

    }

    public virtual void OnEnable()
    {
        // Each scheme switches the main camera into its own cameraMode whenever it is enabled, so
        // toggling schemes also changes the camera; a camera without modes ignores it.
        Camera.main.gameObject.SendMessage("SetMode", cameraMode, SendMessageOptions.DontRequireReceiver);
        currentMovement = new Vector3();
    }

    public virtual void Update()
    {
        if(!GameManager.Paused())
            HandleMovement();
		// Taken after HandleMovement, so the Select press that ends a dialogue does not start it again.
		inDialogue = GameManager.InDialogue;
        
    }

    public virtual void HandleMovement()
    {
		if (player.GetButtonDown("Select") && !GameManager.Paused() && !inDialogue) {
			SendMessage("Interact");
		}
        // Jump window: jump is held or buffered, while the character is grounded or has
        // JumpForceTimer frames left.
        if ((player.GetButton(JumpButton) || JumpBuffer) && (controller.isGrounded || controller.JumpForceTimer > 0f))
        {
            if (controller.isGrounded)
            {
                if (player.GetButtonDown(JumpButton) || JumpBuffer)
                {
                    if (JumpSfx != null)
                    {
                        GetComponent<AudioSource>().PlayOneShot(JumpSfx);
                    }
                    controller.JumpForceTimer = controller.JUMP_FORCE_TIME;
                    // Jump speeds are negative in this code, and the air shot below only slows
                    // positive speeds.
                    controller.verticalSpeed = (-controller.JumpForce * 1 / 60);
                }
                JumpReleased = false;
                JumpBuffer = false;
            }
            else
            {
                // Each held airborne frame spends one timer tick and adds another -JumpForce/60,
                // so holding jumps higher. JUMP_FORCE_TIME 10 allows up to 10 boost frames,
                // counted per frame rather than per second.
                controller.JumpForceTimer -= 1;
                controller.verticalSpeed -= (controller.JumpForce * 1 / 60);
            }
        } else
        {
            
            if (player.GetButton(JumpButton))
            {
                // A press within JumpBufferCheckDistance (10) above GroundLayers buffers the jump
                // instead of shooting.
                if (player.GetButtonDown(JumpButton) && Physics.Raycast(transform.position, -Vector3.up, JumpBufferCheckDistance, GroundLayers))
                {
                    JumpBuffer = true;
                } else if (!controller.GetComponent<Gun>().AttackInProgress() && JumpReleased && !JumpBuffer) {
                    controller.GetComponent<Gun>().Attack(Vector3.down, 0);
                    if (controller.verticalSpeed > 0)
                    {
                        controller.verticalSpeed -= AirShootForce;
                    }
                    controller.GetComponentInChildren<Animator>().Play("AirShoot");
                }
                if (player.GetButtonDown(JumpButton) && controller.againstWall)
                {
                    // The wall jump pushes along the wall normal and turns the character to face
                    // that push.
                    Vector3 movementToAdd = controller.wallNormal.normalized * controller.wallJumpForwardForce;
                    controller.SetMovement(movementToAdd);
                    controller.LookTowardsMovement();
                    // Like the ground jump, the 1/60 scale assumes a 60 fps frame.
                    controller.SetVerticalSpeed(-controller.JumpForce * 1 / 60);
                    controller.JumpForceTimer = controller.JUMP_FORCE_TIME;
                    
                } 
            }
            
        }
        if (player.GetButtonUp(JumpButton))
        {
            // Release zeroes the timer, which cuts the held boost short.
            controller.JumpForceTimer = 0;
            JumpReleased = true;
        }

        // Checked separately from the branches above, and re-armed on any grounded frame just
        // below.
        if (player.GetButtonDown(JumpButton) && !controller.isGrounded && controller.CAN_DOUBLE_JUMP && !controller.doubleJumpUsed) {
            controller.verticalSpeed = -controller.doubleJumpForce;
            controller.doubleJumpUsed = true;
            controller.JumpForceTimer = controller.DOUBLE_JUMP_FORCE_TIME;
        }

        if (controller.isGrounded) {
            controller.doubleJumpUsed = false;
        }

        Vector3 directional = new Vector3();

        

        CameraBase cam = Camera.main.gameObject.GetComponent<CameraBase>();

        Vector3 PointOnForward = (transform.position - cam.CameraCenter).normalized;

        directional += checkForward() * new Vector3(PointOnForward.x, 0, PointOnForward.z).normalized;
        directional += checkLateral() * new Vector3(PointOnForward.z, 0, -PointOnForward.x).normalized;

        directional = directional.normalized * controller.GetCurrentAcceleration();

        

    }

    protected float checkLateral()
    {
        // Priority is Rewired's Move Horizontal action, then horizontalAxis, then RightButton
        // minus LeftButton, else 0, so right is positive.
        if (IsRewired)
        {
            return player.GetAxis("Move Horizontal");
        }
        else if (horizontalAxis != string.Empty)
        {
            return player.GetAxis(horizontalAxis);
        }
        else if (RightButton != string.Empty && LeftButton != string.Empty)
        {
            return player.GetAxis(RightButton) - player.GetAxis(LeftButton);
        }
        else
        {
            return 0;
        }
    }

    protected float checkForward()
    {
        // Same priority using Move Vertical, then verticalAxis, then ForwardButton minus
        // BackButton, so forward is positive.
        if (IsRewired)
        {
            return player.GetAxis("Move Vertical");
        }
        else if (verticalAxis != string.Empty)
        {
            return player.GetAxis(verticalAxis);
        }
        else if (BackButton != string.Empty && ForwardButton != string.Empty)
        {
            return player.GetAxis(ForwardButton) - player.GetAxis(BackButton);
        }
        else
        {
            return 0;
        }
    }

    protected float checkTurn()
    {
        // There is no Rewired-action branch here, and the button pair is TurnLeftButton minus
        // TurnRightButton, so left is positive, the reverse of checkLateral.
        if (turnAxis != string.Empty)
        {
            return player.GetAxis(turnAxis);
        }
        else if (TurnLeftButton != string.Empty && TurnRightButton != string.Empty)
        {
            return player.GetAxis(TurnLeftButton) - player.GetAxis(TurnRightButton);
        }
        else
        {
            return 0;
        }
    }

}
