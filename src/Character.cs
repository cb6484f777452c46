/*
 * Moves, aims and drives a game character: each frame ActionUpdate, once triggered, hands physics
 * to the CharacterController, runs UpdateMovement, then ticks the timed speed and damage
 * multipliers. UpdateMovement merges walking input from AddForce or SetMovement, dash or
 * knockback, movement envelopes and gravity into one controller.Move call. It also tracks ground
 * and wall contact, which the gravity, friction and speed getters read back. Cutscenes switch
 * control to the NavMeshAgent. Attacks go through the attached WeaponBase, aimed by
 * DetermineShootingDirection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Character : ObjectBase {

    [Header("Character Settings")]
    public string DisplayName;
    public bool isPlayer;
    public bool isBoss;
    public bool hasCutscene;
    public Cutscene CutsceneObject;
    public AudioClip FightMusic;
    public AudioClip LandSfx;

    [Header("Movement Variables")]
    public float MOVE_MAX_SPEED;
    public float AIR_MAX_SPEED;
    public float AIR_FRIC;
    [HideInInspector]
    //To Be used by derived classes;
    public bool climbing;

    public float ROT_ACC;
    public float ROT_FRIC;
    public float ROT_MAX_SPEED;
    
    [HideInInspector]
    public float rotationSpeed;
    [HideInInspector]
    public float pitchSpeed;
    [HideInInspector]
    public float rollSpeed;

    [HideInInspector]
    public float JumpForceTimer;

    public bool CAN_DOUBLE_JUMP;
    [HideInInspector]
    public bool doubleJumpUsed;

    [HideInInspector]
    public RaycastHit wallCollision;
    [HideInInspector]
    public Vector3 wallNormal;
    
    public float WallGrav;
    public float MaxWallFallSpeed;

    [HideInInspector]
    public Transform cam;
    [Header("Hitboxes")]
    public Transform interactHitbox;
    
    public bool onInteractive = false;
    /// <summary>
    /// Set by OnInteractCollide; onInteractive is cleared in FixedUpdate and LateUpdate, so
    /// Interact works only when a collision report has arrived since the last clear.
    /// </summary>
    [HideInInspector]
    InteractiveObject CurrentInteractive = null;

    [HideInInspector]
    public Transform currentTarget;
    public Transform AttackSource;

    [Header("Pathfinding Variables")]
    [HideInInspector]
    public int currentWaypoint;
    public bool pathfinding = false;

    [Header("Dashing Variables")]
    [HideInInspector]
    public bool InAction;
    /// <summary>
    /// Seconds left at full dash speed; after that UpdateDash slows DashVector by DashFriction.
    /// </summary>
    float DashTimer;
    /// <summary>
    /// The layer restored after a dash or a raycast exemption.
    /// </summary>
    int oldLayer;

    [HideInInspector]
    public CharacterController controller;
    public NavMeshAgent agent;

    /// <summary>
    /// ActionUpdate does nothing while false; TriggerActivate sets it.
    /// </summary>
    public bool triggered = true;

    public float MOV_ACC = 1.0f;
    public float MOV_FRIC = 1.0f;
    public float AIR_ACC = 0.2f;
    [HideInInspector]
    public Vector3 WalkMovement = new Vector3();

    [HideInInspector]
    public Vector3 PlatformMovement = new Vector3();

    /// <summary>
    /// Extra movements added into each frame's move until their UpdateEnvelope returns false; Bash
    /// drops them all.
    /// </summary>
    private List<MovementEnvelope> Envelopes = new List<MovementEnvelope>();

    public LayerMask SolidLayers;

    [Header("Jumping Variables")]
    public bool canJump = true;
    public bool variableJumpHeight = true;

    public float JumpForce = 20;
    public float JUMP_FORCE_TIME = 10;
    public float DOUBLE_JUMP_FORCE_TIME = 10;
    public float doubleJumpForce = 30f;

    //Wall Jumping
    public bool CanWallJump = true;
    public float wallJumpForwardForce = 40;
    public float wallJumpDistance = 2;
    public bool ResetFallSpeedOnTouchWall = true;

    public float interactiveHitboxDistance = 1.0f;
    [HideInInspector]
    public string hoverText = string.Empty;

    [Header("Targetting Variables")]
    public float maxDistance = 100.0f;
    public float angleRange = 0.2f;

    public bool AttackTowardsSoftTarget = true;
    public bool AttackTowardsHardTarget = true;
    public bool attackTowardsCamera = true;

    public float nextWaypointDistance = 0.5f;

    public Vector3 PathfindingTarget = new Vector3();
    //Everything which can be boosted

    public float DashForce = 40.0f;
    [HideInInspector]
    public Vector3 DashVector = new Vector3();

    public float DashTime = 0.5f;
    public float DashFriction = 200.0f;

    public Meter ammo = new Meter(10, 10);

    /// <summary>
    /// UpdateStatusEffects counts Duration down and calls Reset on every frame it is not above
    /// zero, not just once on expiry.
    /// </summary>
    public StatusEffect SpeedMult = new StatusEffect(1, 0);
    public StatusEffect DamageMult = new StatusEffect(1, 0);
    public StatusEffect Hallucinations = new StatusEffect(0,0);


    /// <summary>
    /// Caches components and the starting layer, fills HP, and loads Sfx/Land from Resources when
    /// no landing sound is set.
    /// </summary>
    public override void Start() {
        oldLayer = gameObject.layer;
        controller = gameObject.GetComponent<CharacterController>();
        agent = gameObject.GetComponent<NavMeshAgent>();
        HP.setToMax();

        if(LandSfx == null)
        {
            LandSfx = Resources.Load<AudioClip>("Sfx/Land");
        }
    }

    /// <summary>
    /// Each active frame turns the agent off and the controller on, undoing CutsceneUpdate, before
    /// movement runs. For bosses the bar gets current over base HP, e.g. 40 of 80 gives 0.5.
    /// </summary>
    public override void ActionUpdate()
    {
        if (!triggered)
        {
            return;
        }
        base.ActionUpdate();

        if(isBoss)
        {
            BossHealthManager.SetBoss(HP.currentValue / HP.baseValue, DisplayName);
        }
        if(agent!=null)
        {
            agent.enabled = false;
        }

        if(controller!=null)
        {
            controller.enabled = true;
        }

        UpdateMovement();


        UpdateStatusEffects();

    }

    public virtual void UpdateStatusEffects()
    {
        if (SpeedMult.Duration > 0)
        {
            SpeedMult.Duration-=Time.deltaTime;
        }
        else
        {
            SpeedMult.Reset();
        }

        if(DamageMult.Duration>0)
        {
            DamageMult.Duration -= Time.deltaTime;
        }
        else
        {
            DamageMult.Reset();
        }
    }

    public override void FixedUpdate() {
        onInteractive = false;
    }

    public virtual void UpdateMovement()
    {
        //Dampen Horizontal Movement
        WalkMovement = WalkMovement.normalized * Mathf.Max(WalkMovement.magnitude - GetCurrentFriction()*Time.deltaTime, 0);

        //Dampen Rotation
        if(rotationSpeed<0)
        {
            rotationSpeed = Mathf.Min(rotationSpeed + ROT_FRIC * Time.deltaTime, 0);

        }

        else if(rotationSpeed>0)
        {
            rotationSpeed = Mathf.Max(rotationSpeed - ROT_FRIC * Time.deltaTime, 0);

        }



        // While airborne, a ray toward the recorded wall, opposite wallNormal, rechecks the
        // contact each frame, so wall gravity and the wall fall cap stop once the wall is left.
        if (againstWall && !isGrounded)
        {
            againstWall = AgainstWall(-wallNormal* wallJumpDistance);
        }

        //Apply Gravity
        if (hasGravity)
        {

            //Falling movement
            verticalSpeed = Mathf.Min(verticalSpeed + GetGravity() * Time.deltaTime, GetMaxVerticalSpeed());

            // Positive verticalSpeed means down, since the move applies -verticalSpeed along
            // transform.up. On the ground a fixed 50 is used for this frame's move, and the
            // grounded check after the move sets it back to 0.
            if (controller.isGrounded && verticalSpeed > 0)
            {
                verticalSpeed = 50;
            }
        }

        //Move towards current pathfinding goal
        if (pathfinding)
        {
            if(moveOnPath()!=1)
            {
                pathfinding = false;
            }
        }

        //Horizontal Movement


        if (!InAction)
        {
            // Walk speed and knockback apply only outside an action; yaw turns by rotationSpeed.
            CurrentMovement = WalkMovement * Time.deltaTime + Knockback * Time.deltaTime;

            //Rotation
            transform.Rotate(new Vector3(0, rotationSpeed * Time.deltaTime, 0));
        }
        else
        {

            // During a dash the walk speed is ignored; only DashVector and knockback move the
            // character.
            CurrentMovement = (DashVector + Knockback) * Time.deltaTime;


            if (DashTimer > 0 || DashVector.magnitude>0)
            {
                UpdateDash();
            }
        }

        bool temp = againstWall;
        if(!temp && againstWall && !isGrounded)
        {
            SetVerticalSpeed(0);
        }

        if(Envelopes.Count>0)
        {
            // Iterates backwards so RemoveAt does not skip entries. The test advances each envelope
            // one step per frame.
            for(int i = Envelopes.Count-1;i>=0; i--)
            {
                CurrentMovement += Envelopes[i].GetDirection()*Time.deltaTime;
                if (!Envelopes[i].UpdateEnvelope())
                {
                    Envelopes.RemoveAt(i);
                }
            }    
        }
        if (controller != null)
        {
            // SpeedMult scales only horizontal movement; vertical speed is added after. Example:
            // 0.2 sideways with Amount 1.5 moves 0.3.
            controller.Move((CurrentMovement * SpeedMult.Amount) + transform.up * -verticalSpeed * Time.deltaTime);
        }
        // isGrounded still holds last frame's result here; it is refreshed below after the move.
        if(isGrounded)
        {
            verticalSpeed = 0.0f;
        }


        //Play landing audio if landing
        bool isGround = IsGrounded();

        // The landing sound plays on the frame grounded turns from false to true and needs an
        // AudioSource.
        if(!isGrounded && isGround && LandSfx!=null)
        {
            GetComponent<AudioSource>().PlayOneShot(LandSfx);
        }
        isGrounded = isGround;

        // Knockback loses KNOCKBACK_FRIC per second and stops at zero.
        Knockback = Knockback.normalized * Mathf.Max(0f, Knockback.magnitude - KNOCKBACK_FRIC * Time.deltaTime);

        if (interactHitbox != null)
        {
            interactHitbox.position = transform.position + transform.forward * interactiveHitboxDistance;
        }
    }

    public void Bash()
    {
        Envelopes.RemoveRange(0, Envelopes.Count);
    }
    /// <summary>
    /// Hands the character to the NavMeshAgent; ActionUpdate reverses this on its next active
    /// frame.
    /// </summary>
    public override void CutsceneUpdate()
    {
        if (agent != null)
        {
            agent.enabled = true;
        }
        controller.enabled = false;
    }

    /// <summary>
    /// Clears pathfinding once the agent is within 0.5 units of its goal; without an agent it only
    /// warns.
    /// </summary>
    public virtual void CheckPathfinding()
    {
        if(GetComponent<NavMeshAgent>() == null)
        {
            Debug.LogWarning("Trying to pathfind with no nav mesh agent attached to " + gameObject.name);
            return;
        }

        if(GetComponent<NavMeshAgent>().remainingDistance < 0.5f)
        {
            Debug.Log("REACHED GOAL!");
            pathfinding = false;
        }
    }

    public virtual void LateUpdate()
    {
        onInteractive = false;
    }

    /// <summary>
    /// Holds layer 0 and faces the dash while DashTimer runs. After that, each frame restores the
    /// layer and takes DashFriction times delta from DashVector until none is left, which ends the
    /// action. Example: DashForce 40, DashFriction 200 and delta 0.02 lose 4 per frame, so 10
    /// frames.
    /// </summary>
    public virtual void UpdateDash()
    {
        InAction = true;
        gameObject.layer = 0;
        DashTimer -= Time.deltaTime;
        LookInDirection(DashVector);
        if(DashTimer<=0)
        {
            gameObject.layer = oldLayer;
            float CurrentDashSpeed = DashVector.magnitude;

            CurrentDashSpeed -= DashFriction * Time.deltaTime;

            if (CurrentDashSpeed > 0)
            {
                DashVector = DashVector.normalized * CurrentDashSpeed;
            }
            else
            {
                InAction = false;
                DashVector = new Vector3();
            }
        }
    }

    /// <summary>
    /// Ignored while an action runs. A zero direction dashes forward; any other direction dashes at
    /// DashForce whatever its length. Needs an Animator on a child.
    /// </summary>
    public void StartDash(Vector3 dir)
    {
        if (!InAction)
        {
            Debug.Log("Starting dash");
            DashTimer = DashTime;
            GetComponentInChildren<Animator>().Play("Dash");

            if (dir.magnitude==0)
            {
                dir = transform.forward;
            }
            DashVector = dir.normalized * DashForce;
            InAction = true;
        }
    }

    /// <summary>
    /// A contact counts as a wall when the normal's x or z part is more than twice its y part, e.g.
    /// (0.9, 0.3, 0) since 0.9 &gt; 0.6, and only when moving into it. Falling contacts set a
    /// slide; others send HitWall with the horizontal normal scaled by walk speed. Wall hits return
    /// before the moving-platform check.
    /// </summary>
    public virtual void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if(Mathf.Abs(hit.normal.x)>Mathf.Abs(hit.normal.y)*2 || Mathf.Abs(hit.normal.z) > Mathf.Abs(hit.normal.y) * 2)
        {
            if (Vector3.Dot(hit.moveDirection.normalized, hit.normal) < 0)
            {
                wallNormal = hit.normal;
                againstWall = true;
                Vector3 movement = new Vector3(wallNormal.x, 0, wallNormal.z) * WalkMovement.magnitude;

                if(hit.moveDirection.y<0)
                {
                    Slide = new Vector3(hit.normal.x, 0.0f, hit.normal.z) * SLIDE_AMT;
                    Debug.DrawRay(hit.point,hit.normal,Color.green, 1.0f);
                }
                else
                {
                    gameObject.SendMessage("HitWall", movement);
                }

                if (hit.collider.tag == "Rigidbody")
                {
                    hit.collider.gameObject.GetComponent<Rigidbody>().AddForce(hit.normal * WalkMovement.magnitude);
                }
                return;
            }
        }

        if(hit.gameObject.tag == "MovingPlatform")
        {
            gameObject.SendMessage("SetInheritedMovement", PlatformMovement);
        }
    }

    /// <summary>
    /// Adds back the speed that points into the wall so only the part along it remains: walking
    /// (-6, 0, 8) into normal (1, 0, 0) adds 0.6 × 10 = 6 on x, leaving (0, 0, 8). A dash still at
    /// full speed is cancelled, its layer restored, and knockback of 20 pushes against the dash.
    /// </summary>
    void HitWall(Vector3 force)
    {
        WalkMovement = WalkMovement + Vector3.Dot(WalkMovement.normalized, -force.normalized) * WalkMovement.magnitude * force.normalized;
        if (DashTimer > 0)
        {
            DashTimer = 0;
            InAction = false;
            gameObject.layer = oldLayer;

            Knockback = new Vector2();

            Knockback = -DashVector.normalized * 20;
            GetComponentInChildren<Animator>().Play("Idle");
        }
    }

    /// <summary>
    /// Without gravity never grounded; during a cutscene a character with an agent always counts as
    /// grounded.
    /// </summary>
    public bool IsGrounded()
    {
        if(!hasGravity)
        {
            return false;
        }

        if (GameManager.InCutscene && agent != null)
        {

            return true;
        }

        else
        {
            return gameObject.GetComponent<CharacterController>().isGrounded;
        }
    }

    /// <summary>
    /// Both overloads store the hit in wallCollision and test only SolidLayers; this one uses
    /// wallJumpDistance as the length.
    /// </summary>
    public bool AgainstWall(Vector3 dir)
    {
        return Physics.Raycast(transform.position, dir, out wallCollision, wallJumpDistance, SolidLayers.value);
    }

    public bool AgainstWall(Vector3 dir, float distance)
    {
        return Physics.Raycast(transform.position, dir, out wallCollision, distance, SolidLayers.value);
    }

    public float GetGravity()
    {
        if(againstWall)
        {
            return WallGrav;
        }

        return GRAVITY;
    }

    /// <summary>
    /// Climbing uses ground acceleration and friction, while GetCurrentMaxSpeed checks only
    /// isGrounded.
    /// </summary>
    public float GetCurrentAcceleration()
    {
        if(isGrounded || climbing)
        {
            return MOV_ACC;
        }

        return AIR_ACC;
    }

    public float GetCurrentFriction()
    {
        if (isGrounded || climbing)
        {
            return MOV_FRIC;
        }

        return AIR_FRIC;
    }

    public float GetCurrentMaxSpeed()
    {
        if(!isGrounded)
        {
            return AIR_MAX_SPEED;
        }

        return MOVE_MAX_SPEED;
    }

    /// <summary>
    /// The wall fall cap applies only to an airborne character on a wall that can wall jump.
    /// </summary>
    public float GetMaxVerticalSpeed()
    {
        if(againstWall && CanWallJump && !isGrounded)
        {
            return MaxWallFallSpeed;
        }

        return MAX_VERTICAL_SPEED;
    }

    /// <summary>
    /// Force direction sets the push and its length scales the speed cap. The cap is the larger of
    /// that limit and the current speed, so pushing never lifts speed past the limit but never cuts
    /// speed already above it. Example: MOVE_MAX_SPEED 10 and force length 0.5 give cap 5, so speed
    /// 4.9 plus 1 clamps to 5. Skipped while the weapon's current attack freezes movement.
    /// </summary>
    public void AddForce(Vector3 force)
    {

        WeaponBase wp = GetComponent<WeaponBase>();
        if(wp!=null)
        {
            if( wp.AttackInProgress() && wp.CurrentAttack.FreezeMovement)
            {
                return;
            }
        }

        Vector3 acceleration = force.normalized * GetCurrentAcceleration();
        float maxSpeed = GetCurrentMaxSpeed() * force.magnitude;

        float prevSpeed = WalkMovement.magnitude;

        //Clamp to maxSpeed
        WalkMovement = Vector3.ClampMagnitude(WalkMovement + acceleration * Time.deltaTime, Mathf.Max(maxSpeed, WalkMovement.magnitude));
    }

    public void SetMovement(Vector3 movement)
    {
        WalkMovement = movement;
    }

    // The movement as a fraction of MOVE_MAX_SPEED, e.g. a Spawner's forward times its SpeedPercentage.
    public void SetMovementPercentage(Vector3 percentage)
    {
        SetMovement(percentage * MOVE_MAX_SPEED);
    }

    public void LookTowardsMovement()
    {

        
    }

    /// <summary>
    /// LookAt can pitch as well as turn when direction has a vertical part.
    /// </summary>
    public void LookInDirection(Vector3 direction)
    {
        Quaternion prevRot = transform.rotation;
        transform.LookAt(transform.position + direction);

    }
    public void SetVerticalSpeed(float speed)
    {
        verticalSpeed = speed;
    }

    public void OnInteractCollide(InteractiveObject interactive)
    {
        onInteractive = true;
        CurrentInteractive = interactive;
        hoverText = interactive.hoverText;
    }

    /// <summary>
    /// Does nothing while paused or when no interactive was reported.
    /// </summary>
    public void Interact()
    {
        if (onInteractive && !GameManager.Paused())
        { 
            CurrentInteractive.OnInteract(this);
        }
    }

    public virtual void ApplyItem(ItemBase item)
    {

        Debug.Log("using item");
        foreach (ItemProperty prop in item.Properties)
        {
            ApplyItemProperty(prop);
        }
    }

    /// <summary>
    /// Returns false, with no sound or effect, when HP or ammo is already full for that type. KEY
    /// changes nothing but still counts as picked up, and MAX_HEALTH raises the base and refills
    /// HP.
    /// </summary>
    public virtual bool ApplyPowerup(PowerUp powerUp)
    {
        switch(powerUp.Type)
        {
           
            case POWERUPTYPE.HEALTH:
                
                if(HP.full())
                {
                    return false;
                }
                {
                    HP.increase(powerUp.Amount);
                }
                break;
            case POWERUPTYPE.AMMO:
                {
                    if (ammo.full())
                    {
                        return false;
                    }
                    else
                    {
                        ammo.increase(powerUp.Amount);
                    }
                }
                break;
            case POWERUPTYPE.KEY:

                break;
            case POWERUPTYPE.MAX_HEALTH:
                {
                    HP.baseValue += powerUp.Amount;
                    HP.setToMax();
                    
                }
                break;
        }
        if(powerUp.PickUpSound != null)
        {
            GetComponent<AudioSource>().PlayOneShot(powerUp.PickUpSound);
        }
        if(powerUp.PickUpEffect!=null)
        {
            Instantiate(powerUp.PickUpEffect,powerUp.gameObject.transform.position, Quaternion.identity);
        }
        return true;
    }

    public virtual void ApplyItemProperty(ItemProperty prop)
    {
        switch(prop.Type)
        {
            case ItemPropertyType.DAMAGE_REDUCTION:

                break;
            case ItemPropertyType.HEALTH:
                HP.increase(prop.Value);
                break;
            case ItemPropertyType.SPEED:
                // Movement is multiplied by Value for Duration seconds; DefaultValue stays for Reset.
                SpeedMult.Amount = prop.Value;
                SpeedMult.Duration = prop.Duration;
                break;
        }
    }

    public void GetLockOnTarget()
    {
        // Keeps the last collider in the returned array within about 26 degrees of facing (dot
        // over 0.9), not the nearest; null when none is.
        Collider[] colliders = Physics.OverlapSphere(transform.position, maxDistance, 512);
        currentTarget = null;
        foreach (Collider coll in colliders)
        {
            if (Vector3.Dot((coll.transform.position - transform.position).normalized, transform.forward.normalized) > 0.9)
            {
                currentTarget = coll.transform;

            }
        }
    }
    /// <summary>
    /// Layer 2 is Unity's Ignore Raycast layer. During a dash (layer 0) oldLayer keeps the
    /// character's own layer for the dash's restore, and stopIgnoreRaycast goes back to 0.
    /// </summary>
    public void ignoreRaycast()
    {
        if (DashTimer <= 0)
        {
            oldLayer = gameObject.layer;
        }
        gameObject.layer = 2;
    }

    public void stopIgnoreRaycast()
    {
        gameObject.layer = DashTimer > 0 ? 0 : oldLayer;
    }

    public void FindPath(Vector3 destination)
    {
        // Needs a NavMeshAgent on the same object.
        GetComponent<NavMeshAgent>().SetDestination(destination);
    }

    // A character without an agent has no path to drop.
    public void CancelPath()
    {
        if (agent != null)
        {
            agent.ResetPath();
        }
    }

    public int moveOnPath()
    {
        return 1;
    }

    public string GenerateStatusText()
    {
        // Builds two lines, e.g. "Current Status" then "HP: 30/100".
        string temp = string.Empty;
        temp += "Current Status \n";
        temp += "HP: " + HP.currentValue + "/" + HP.baseValue;
        return temp;
    }

    /// <summary>
    /// Every attack call needs a WeaponBase on this object; the forms without arguments aim from
    /// AttackSource, and ContinueAttack passes that aim to HoldAttack.
    /// </summary>
    public void InitiateAttack(Vector3 Direction)
    {
        WeaponBase WB = gameObject.GetComponent<WeaponBase>();
        WB.Attack(Direction);
    }

    public void InitiateAttack(Transform Target)
    {
        WeaponBase WB = gameObject.GetComponent<WeaponBase>();
        WB.Attack(Target);
    }

    public void InitiateAttack()
    {
        WeaponBase WB = gameObject.GetComponent<WeaponBase>();
        WB.Attack(DetermineShootingDirection(AttackSource.transform.position));
    }

    public void ContinueAttack()
    {
        WeaponBase WB = gameObject.GetComponent<WeaponBase>();
        WB.HoldAttack(DetermineShootingDirection(AttackSource.transform.position));
    }

    public override void Destruction()
    {
        DestructionCleanup();
        base.Destruction();
    }

    /// <summary>
    /// Activates the linked cutscene and, when the character has fight music, has the camera revert
    /// the music.
    /// </summary>
    public void DestructionCleanup()
    {
        if(hasCutscene)
        {
           CutsceneObject.gameObject.SetActive(true);
        }
        if(FightMusic!=null)
        {
            Camera.main.GetComponent<CameraBase>().RevertMusic();
        }
    }

    /// <summary>
    /// Aims by priority: hard lock, soft auto-target, camera aim point, then facing. With a target
    /// the character turns toward it on the yaw axis only. The result is not normalized; its length
    /// is the distance from source. Each enabled target flag expects its LockOnTarget or AutoTarget
    /// component.
    /// </summary>
    public Vector3 DetermineShootingDirection(Vector3 source)
    {

        Vector3 shootingDirection = transform.forward;

        if (AttackTowardsHardTarget && GetComponent<LockOnTarget>().targetting)
        {
            Transform targetPoint = (GetComponent<LockOnTarget>().currentTarget);
            transform.LookAt(targetPoint);
            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y,0);
            shootingDirection = targetPoint.position - source;

        }
        else if (AttackTowardsSoftTarget && GetComponent<AutoTarget>().targetting)
        {
            Transform targetPoint = (GetComponent<AutoTarget>().currentTarget);
            transform.LookAt(targetPoint);
            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
            shootingDirection = targetPoint.position - source;
        }

        //Cast ray from camera
        
        else if (attackTowardsCamera)
        {
            shootingDirection = FindCameraAimPoint() - source;
        }
        else
        {
            shootingDirection = transform.forward;
        }

        return shootingDirection;
        
    }
    public Vector3 FindCameraAimPoint()
    {
        // Puts this object on the Ignore Raycast layer for the cast so the camera ray passes
        // through the character; a miss returns the point 100 units along the camera's forward.
        ignoreRaycast();
        RaycastHit hit;
        Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit, 100);
        stopIgnoreRaycast();

        Debug.DrawRay(Camera.main.transform.position, Camera.main.transform.forward);
        if (hit.collider != null)
        {
            return hit.point;
        }

        else
        {
            return Camera.main.transform.position + Camera.main.transform.forward * 100;
        }
    }

    /// <summary>
    /// In cutscenes the agent's velocity drives the move values, Grounded is forced true and
    /// VerticalMovement keeps its last value.
    /// </summary>
    public override void UpdateAnimationVariables()
    {
        Animator animator = GetComponentInChildren<Animator>();
        if (animator != null)
        {
            animator.logWarnings = false;
            if (GameManager.InCutscene)
            {
                if (agent != null)
                {
                    animator.SetFloat("MovementSpeed", agent.velocity.magnitude);
                    animator.SetFloat("ForwardMovement", Vector3.Dot(transform.forward, agent.velocity.normalized));
                    animator.SetFloat("LateralMovement", Vector3.Dot(transform.right, agent.velocity.normalized));
                }

                else
                {
                    animator.SetFloat("MovementSpeed", 0);
                    animator.SetFloat("ForwardMovement", 0);
                    animator.SetFloat("LateralMovement", 0);
                }

                animator.SetBool("Grounded", true);
            }
            else
            {
                animator.SetFloat("MovementSpeed", (WalkMovement.magnitude));
                animator.SetFloat("ForwardMovement", Vector3.Dot(transform.forward, WalkMovement.normalized));
                animator.SetFloat("LateralMovement", Vector3.Dot(transform.right, WalkMovement.normalized));
                animator.SetFloat("VerticalMovement", verticalSpeed);
                animator.SetBool("Grounded", isGrounded);
            }

        }
    }

    /// <summary>
    /// Reset and Pit triggers affect only characters with gravity. Non-players are removed directly
    /// after cleanup, skipping Destruction, while players go through Destruction. The trigger then
    /// gets Splash with the character's x and z.
    /// </summary>
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Reset" || other.tag == "Pit")
        {
            if (hasGravity)
            {//Destroy character if touching trigger

                if (!isPlayer)

                {
                    DestructionCleanup();
                    Destroy(gameObject);
                }
                else
                {
                    Destruction();
                }
                other.gameObject.SendMessage("Splash", new Vector2(transform.position.x, transform.position.z));


            }
        }
    }


    public void AddEnvelope(MovementEnvelope env)
    {
        Envelopes.Add(env);
    }

    public void TriggerActivate()
    {
        triggered = true;
        // When set, FightMusic replaces the camera's music; DestructionCleanup reverts it.
        if(FightMusic!=null)
        {
            Camera.main.GetComponent<CameraBase>().ChangeMusic(FightMusic, 1.0f);
        }
    }

    public float SpeedPercentage()
    {
        return 1;
    }

}
