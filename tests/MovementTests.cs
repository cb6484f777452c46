/*
 * Movement tests that drive the room's player through Host frames with faked Input axes and
 * buttons. Each then checks position, facing, WalkMovement, verticalSpeed and state flags. Jumper
 * tunes the jump, air and wall values and adds a gun; Scheme swaps a movement scheme into
 * ControlSwitcher slot 0; Hud builds the prompt and reticle that interaction and lock-on use. Axes
 * are set back to 0 by hand before each new phase. Press holds a button for exactly one Step,
 * which is the single press the buffered-jump and air-shot logic reacts to.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The movement schemes on the room's player: walking, jumps and walls, the camera-relative,
/// fixed-axis, lock-on, run-and-gun, shooter, side-scroller, flight and tank schemes, the elevator
/// and pits.
/// </summary>
public class MovementTests : GameTest
{
    // The room's player tuned for 60 fps jumps, with the gun that MovementBase's air shot uses.
    static Player Jumper(bool floor = true)
    {
        // The floor argument goes to PlayerTests.Room; Jumper(false) is used where no ground
        // should be in reach.
        Player p = PlayerTests.Room(floor);
        p.JumpForce = 120;
        p.doubleJumpForce = 10;
        p.AIR_MAX_SPEED = 4;
        p.AIR_ACC = 40;
        // A mask value of 1 selects only layer 0, the default layer of the boxes the tests create.
        p.SolidLayers = 1;
        p.WallGrav = 10;
        p.MaxWallFallSpeed = 2;
        p.GetComponent<ControlSwitcher>().controllers[0].GroundLayers = 1;
        Gun gun = p.gameObject.AddComponent<Gun>();
        // The shot spawns from the player's own transform. The air-shot test checks only that the
        // gun attacks downward.
        ShotPattern shot = new ShotPattern { ProjectileType = Host.CreatePrefab("Shot").transform, Source = new[] { p.transform } };
        // A clip of 9 with a 1-second reload, enough for the single air shot.
        gun.CurrentGun = new GunData { clip = new Meter(9), reloadTime = new Meter(1), Attack = new AttackInfo { ShotPatterns = new[] { shot } } };
        return p;
    }

    // The room's player with scheme T in the switcher's default slot.
    static T Scheme<T>(out Player p) where T : MovementBase
    {
        p = PlayerTests.Room();
        ControlSwitcher sw = p.GetComponent<ControlSwitcher>();
        // The old scheme is disabled before the new one takes its slot, so only one scheme reads
        // input. The new component's Awake runs at once because the player is already active.
        sw.controllers[0].enabled = false;
        T m = p.gameObject.AddComponent<T>();
        sw.controllers[0] = m;
        return m;
    }

    // The HUD's hover prompt and lock-on reticle.
    static void Hud()
    {
        GameObject hud = new GameObject("HUD");
        // Kept inactive while PromptBox and LockTarget are assigned, so GameUIController's Awake
        // sees them set. The reticle's effects are disabled.
        hud.SetActive(false);
        GameUIController ui = hud.AddComponent<GameUIController>();
        ui.DialogueOnly = true;
        ui.PromptBox = hud.AddComponent<Text>();
        ui.LockTarget = new GameObject("Reticle").transform;
        ui.LockTarget.gameObject.AddComponent<LockOnTargetEffects>().enabled = false;
        hud.SetActive(true);
    }

    static void Press(string button)
    {
        // Held for one Step, then released. A scheme sees the button go down in that frame and up
        // in the next.
        Input.SetButton(button, true);
        Host.Step();
        Input.SetButton(button, false);
    }

    /// <summary>
    /// Passes when the two points are within the tolerance, 0.05 by default, and reports both
    /// vectors otherwise.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.05f)
    {
        Assert.True(Vector3.Distance(expected, actual) < tolerance, "expected " + expected + ", got " + actual);
    }

    [Fact]
    public void WalksJumpsWhileJumpIsHeldAndLands()
    {
        Player p = Jumper();
        MovementBase m = p.GetComponent<ControlSwitcher>().controllers[0];
        m.JumpSfx = Resources.Load<AudioClip>("Sfx/Jump");
        AudioSource audio = p.GetComponent<AudioSource>();
        Input.SetAxis("Move Horizontal", 1);
        Host.Run(30);
        Assert.True(p.transform.position.x > 1.2f);
        // After 30 frames of full stick, walking is expected to have reached a steady speed of 4.
        Assert.Equal(4f, p.WalkMovement.magnitude, 3);

        Input.SetButton("Jump", true);
        Host.Run(20);
        Assert.Same(m.JumpSfx, audio.lastOneShot);
        Assert.False(p.isGrounded);
        // Holding Jump for 20 frames is expected to lift the player above y = 2.5, from a standing
        // height of 1.
        Assert.True(p.transform.position.y > 2.5f, "jumped to " + p.transform.position.y);

        Input.SetButton("Jump", false);
        Host.Run(60);
        Assert.True(p.isGrounded);
        // After landing, the player is back at a standing height of 1, and LandSfx is the last
        // sound played.
        Assert.Equal(1f, p.transform.position.y, 2);
        Assert.Same(p.LandSfx, audio.lastOneShot);
    }

    [Fact]
    public void DoubleJumpIsUsedOnceAndAPressNearTheGroundJumpsOnLanding()
    {
        Player p = Jumper();
        p.CAN_DOUBLE_JUMP = true;
        MovementBase m = p.GetComponent<ControlSwitcher>().controllers[0];
        Host.Run(5);
        Input.SetButton("Jump", true);
        Host.Run(5);
        Input.SetButton("Jump", false);
        Host.Run(5);
        Press("Jump");
        // verticalSpeed is positive while falling, so -10 is an upward speed equal to
        // doubleJumpForce.
        Assert.Equal(-10f, p.verticalSpeed);
        Assert.True(p.doubleJumpUsed);
        // The air press is also buffered. It jumps again on landing while the button is still
        // held.
        Assert.True(m.JumpBuffer);

        // Falling: a second air press neither jumps nor stops the fall.
        Host.Run(30);
        Assert.True(p.verticalSpeed > 0);
        Input.SetButton("Jump", true);
        Host.Step();
        Assert.True(p.verticalSpeed > 0);

        // Held through the landing, the buffered press jumps again.
        float lowest = p.transform.position.y;
        // The lowest point is tracked until grounded. A low of 1 proves the player touched the
        // floor before the buffered jump lifted it past 1.5.
        for (int i = 0; i < 60 && !p.isGrounded; i++)
        {
            Host.Step();
            lowest = Mathf.Min(lowest, p.transform.position.y);
        }
        Assert.Equal(1f, lowest, 2);
        Host.Run(10);
        Assert.False(m.JumpBuffer);
        Assert.False(p.doubleJumpUsed);
        Assert.True(p.transform.position.y > 1.5f);
    }

    [Fact]
    public void AirPressWithNoGroundInReachShootsDownAndSlowsTheFall()
    {
        Player p = Jumper(false);
        Gun gun = p.GetComponent<Gun>();
        // This first press is not expected to fire the gun.
        Press("Jump");
        Host.Run(10);
        Assert.False(gun.AttackInProgress());

        // Once released, the next press fires downward and takes 7 off the fall speed.
        float fall = p.verticalSpeed;
        Press("Jump");
        Assert.True(gun.AttackInProgress());
        Assert.Equal(Vector3.down, gun.attackDirection);
        // The expected speed adds one frame's 0.5 of gravity before 7 is taken off. A fall speed
        // of 3 would therefore become 3 + 0.5 - 7 = -3.5.
        Assert.Equal(fall + 0.5f - 7f, p.verticalSpeed, 3);
        Assert.True(p.GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).IsName("AirShoot"));
    }

    [Fact]
    public void SlidesDownAWallAndWallJumpsAwayFromIt()
    {
        Player p = Jumper();
        // A box ten units wide centred at x = 6.5 has its near face at x = 1.5, half a unit past
        // the player's resting x of 1.
        PlayerTests.Box("Wall", "Untagged", new Vector3(6.5f, 5, 0), 10, false);
        Input.SetAxis("Move Horizontal", 1);
        Input.SetButton("Jump", true);
        Host.Run(5);
        Input.SetButton("Jump", false);
        Host.Run(30);
        Assert.True(p.againstWall);
        // Sliding is capped at MaxWallFallSpeed, 2.
        Assert.Equal(2f, p.verticalSpeed);
        Assert.Equal(1f, p.transform.position.x, 2);

        Press("Jump");
        // The wall jump pushes strongly toward -x, away from a wall on the +x side.
        Assert.True(p.WalkMovement.x < -35f);
        Host.Run(10);
        Assert.True(p.transform.position.x < -2f);
        Assert.False(p.againstWall);
    }

    [Fact]
    public void ForceBasedMovementFollowsTheCameraView()
    {
        Scheme<FreeMovementForceBased>(out Player p);
        // The camera script looks along +x.
        Camera.main.GetComponent<CameraBase>().forwardNormal = new Vector3(1, -0.5f, 0);
        Input.SetAxis("Move Vertical", 1);
        Host.Run(30);
        Assert.True(p.transform.position.x > 1.2f);
        Assert.Equal(0f, p.transform.position.z, 3);
        Near(Vector3.right, p.transform.forward);

        Input.SetAxis("Move Vertical", 0);
        Input.SetAxis("Move Horizontal", 1);
        Host.Run(30);
        // With +x as forward, the camera's right is -z, so full right stick moves toward negative
        // z.
        Assert.True(p.transform.position.z < -1f);
        Near(Vector3.back, p.transform.forward);
    }

    [Fact]
    public void FreeMovementEasesTowardTheStickAlongTheCamera()
    {
        Scheme<FreeMovementControls>(out Player p);
        Camera.main.transform.rotation = Quaternion.Euler(0, 90, 0);
        Camera.main.GetComponent<CameraBase>().forwardNormal = Vector3.right;
        Host.Run(5);
        Input.SetAxis("Move Vertical", 1);
        Host.Step();
        // One frame after the stick goes forward, speed is between 1 and 3.5, short of the full 4,
        // showing the ease-in.
        Assert.InRange(p.WalkMovement.x, 1f, 3.5f);
        Host.Run(30);
        Assert.True(p.transform.position.x > 1.2f);
        Assert.Equal(0f, p.transform.position.z, 3);
    }

    [Fact]
    public void CardinalMovementIgnoresTheCamera()
    {
        CardinalDirectionMovement m = Scheme<CardinalDirectionMovement>(out Player p);
        // Forward is fixed to +x. The camera's 45° yaw must not turn the (4, 0, 0) walk.
        m.FrontDirection = Vector3.right;
        Camera.main.transform.rotation = Quaternion.Euler(0, 45, 0);
        Input.SetAxis("Move Vertical", 1);
        Host.Run(30);
        Near(new Vector3(4, 0, 0), p.WalkMovement);
        Input.SetAxis("Move Vertical", 0);
        Input.SetAxis("Move Horizontal", 1);
        Host.Run(30);
        Assert.True(p.WalkMovement.z < -3.9f);
    }

    [Fact]
    public void LockOnStrafesAroundTheTargetUntilReleased()
    {
        Player p = PlayerTests.Room();
        Hud();
        LockOnTarget lockOn = p.gameObject.AddComponent<LockOnTarget>();
        ControlSwitcher sw = p.GetComponent<ControlSwitcher>();
        LockOnControls m = p.gameObject.AddComponent<LockOnControls>();
        m.enabled = false;
        // Lock-on uses switcher slot 2. The Strafe press is expected to enable it and disable slot
        // 0, and the second press restores slot 0.
        sw.controllers[2] = m;
        BoxCollider enemy = PlayerTests.Box("Enemy", "Enemy", new Vector3(0, 1, 8), 1, false);
        // The lock-on search is expected to find the target on layer 9 with the Enemy tag, eight
        // units ahead.
        enemy.gameObject.layer = 9;
        Host.Run(2);

        Press("Strafe");
        Input.SetAxis("Move Horizontal", 1);
        Host.Run(60);
        Assert.Same(enemy.transform, lockOn.currentTarget);
        Assert.True(m.enabled);
        Vector3 toTarget = enemy.transform.position - p.transform.position;
        Assert.True(p.transform.position.x > 2.5f);
        // Strafing circles the target: after 60 frames of right stick the distance stays near 8
        // and the player still faces it.
        Assert.InRange(toTarget.magnitude, 7.5f, 8.5f);
        Near(toTarget.normalized, p.transform.forward);

        Press("Strafe");
        Host.Step();
        Assert.False(lockOn.targetting);
        Assert.True(sw.controllers[0].enabled);
        Assert.False(m.enabled);
    }

    [Fact]
    public void RunAndGunTurnsWithinItsWindowAndRunsAlongItsFacing()
    {
        Scheme<RunNGunControls>(out Player p);
        p.ROT_ACC = 30;
        p.ROT_MAX_SPEED = 90;
        p.ROT_FRIC = 60;
        Input.SetAxis("Mouse X", 1);
        Host.Run(120);
        // Yaw is expected to stop between 85° and 90° rather than keep turning. The reverse turn
        // later settles between 270° and 275°, that is -90°.
        Assert.InRange(p.transform.eulerAngles.y, 85f, 90f);

        Input.SetAxis("Mouse X", 0);
        Input.SetAxis("Move Vertical", 1);
        Host.Run(30);
        Assert.True(p.transform.position.x > 1.2f);
        // At yaw 90, forward input moves along +x and leaves z near 0.
        Assert.InRange(p.transform.position.z, -0.1f, 0.1f);

        // A strafe goes to the body's right and keeps the facing.
        Input.SetAxis("Move Vertical", 0);
        Input.SetAxis("Move Horizontal", 1);
        Host.Run(30);
        Assert.True(p.transform.position.z < -1.2f);
        Assert.InRange(p.transform.eulerAngles.y, 85f, 90f);

        Input.SetAxis("Move Horizontal", 0);
        Input.SetAxis("Mouse X", -1);
        Host.Run(240);
        Assert.InRange(p.transform.eulerAngles.y, 270f, 275f);
    }

    [Fact]
    public void ShooterFacesTheCameraAndStrafes()
    {
        Scheme<ShooterControls>(out Player p);
        Camera.main.transform.rotation = Quaternion.Euler(0, 90, 0);
        Input.SetAxis("Move Horizontal", 1);
        Host.Run(30);
        // The body turns to the camera's +x yaw. Right stick then moves toward -z, the right of
        // +x.
        Near(Vector3.right, p.transform.forward);
        Assert.True(p.transform.position.z < -1.2f);
        Assert.InRange(p.transform.position.x, -0.1f, 0.1f);
    }

    [Fact]
    public void SideScrollerMovesOnlyAlongX()
    {
        Scheme<SideScrollerControls>(out Player p);
        Input.SetAxis("Move Vertical", 1);
        Input.SetAxis("Move Horizontal", -1);
        Host.Run(30);
        Assert.True(p.transform.position.x < -1.5f);
        // Vertical input is dropped entirely, so z stays exactly 0 while x decreases.
        Assert.Equal(0f, p.transform.position.z);
    }

    [Fact]
    public void SixDegreesAimsThenFlies()
    {
        SixDegreesOfFreedom m = Scheme<SixDegreesOfFreedom>(out Player p);
        // With gravity off, only Elevation moves the player vertically.
        p.hasGravity = false;
        p.AIR_MAX_SPEED = 4;
        p.AIR_ACC = 40;
        p.AIR_FRIC = 20;
        Input.SetButton("Aim", true);
        Input.SetAxis("Mouse X", 1);
        Input.SetAxis("Mouse Y", 1);
        Host.Run(90);
        // While Aim is held, pitch from Mouse Y is expected to stop at -60. Yaw follows Mouse X to
        // about 90°.
        Assert.Equal(-60f, m.AimDirection.x);
        Assert.InRange(p.transform.eulerAngles.y, 89f, 91f);

        Input.SetButton("Aim", false);
        Input.SetAxis("Mouse X", 0);
        Input.SetAxis("Mouse Y", 0);
        Input.SetAxis("Elevation", 1);
        Input.SetAxis("Move Vertical", 1);
        Host.Run(30);
        // Releasing Aim resets AimDirection to zero.
        Assert.Equal(Vector2.zero, m.AimDirection);
        Assert.True(p.transform.position.y > 2f);
        Assert.True(p.transform.position.x > 1f);
    }

    [Fact]
    public void TankTurnsThenDrivesAlongItsFacing()
    {
        TankControls m = Scheme<TankControls>(out Player p);
        p.ROT_ACC = 1;
        p.ROT_MAX_SPEED = 2;
        Input.SetAxis("Mouse X", 1);
        Host.Run(20);
        float yaw = p.transform.eulerAngles.y;
        // With ROT_ACC 1 and ROT_MAX_SPEED 2, twenty frames of turn are expected to end between
        // 20° and 60°.
        Assert.InRange(yaw, 20f, 60f);

        Input.SetAxis("Mouse X", 0);
        Input.SetAxis("Move Vertical", 1);
        Host.Run(30);
        Assert.Equal(yaw, p.transform.eulerAngles.y, 1);
        // Driving keeps the yaw and sets the walk to the facing times the full speed of 4.
        Near(p.transform.forward * 4, p.WalkMovement);

        // Reverse drives backward and keeps the facing.
        Input.SetAxis("Move Vertical", -1);
        Host.Run(40);
        Assert.Equal(yaw, p.transform.eulerAngles.y, 1);
        // Reverse drives against the facing, giving a negative dot product, while the yaw stays
        // the same.
        Assert.True(Vector3.Dot(p.WalkMovement, p.transform.forward) < 0);
        Input.SetAxis("Move Vertical", 0);

        Input.SetButton("Aim", true);
        Input.SetAxis("Mouse Y", 1);
        Host.Run(70);
        Assert.Equal(-60f, m.AimDirection.x);
    }

    [Fact]
    public void ElevatorOpensOnCallAndCarriesThePlayerOnceInside()
    {
        Player p = PlayerTests.Room();
        Hud();
        // A 3-unit sensor box with InteractiveSensor, parented to the player so it moves with it.
        BoxCollider sensor = PlayerTests.Box("Sensor", "Untagged", p.transform.position, 3, true);
        sensor.gameObject.AddComponent<InteractiveSensor>();
        sensor.transform.SetParent(p.transform);
        GameObject e = PlayerTests.Box("Elevator", "Interactive", new Vector3(0, 1, 2), 2, true).gameObject;
        // Inactive until every field is set, so ElevatorOperation's Awake sees the doors, collider
        // and target.
        e.SetActive(false);
        ElevatorOperation lift = e.AddComponent<ElevatorOperation>();
        lift.CallTime = 0.5f;
        lift.LeftDoor = new GameObject("Left").transform;
        lift.RightDoor = new GameObject("Right").transform;
        // The closed-door collider at z = 3.5 has its near face at z = 3. The walking player stops
        // at z = 2.5 in front of it.
        lift.SolidCollider = PlayerTests.Box("Doors", "Untagged", new Vector3(0, 1, 3.5f), 1, false).transform;
        lift.Target = new GameObject("Upstairs").transform;
        lift.Target.position = new Vector3(10, 1, -10);
        // The trigger inside the lift, at z = 6, sits past the door collider.
        PlayerTests.Box("Inside", "Untagged", new Vector3(0, 1, 6), 2, true).gameObject.AddComponent<ElevatorTrigger>().transform.SetParent(e.transform);
        e.SetActive(true);

        // The closed doors stop the walk.
        Input.SetAxis("Move Vertical", 1);
        Host.Run(60);
        Assert.Equal(2.5f, p.transform.position.z, 2);
        Press("Select");
        Assert.Equal(ElevatorState.CALLING, lift.State);
        Host.Run(60);
        // A CallTime of 0.5 is about 30 frames, so 60 frames leave the lift open with both doors
        // slid six units apart.
        Assert.Equal(ElevatorState.OPEN, lift.State);
        Near(new Vector3(6, 0, 0), lift.LeftDoor.position);
        Near(new Vector3(-6, 0, 0), lift.RightDoor.position);

        Input.SetAxis("Move Vertical", 0);
        for (int i = 0; i < 120 && lift.State != ElevatorState.CLOSED; i++)
        {
            // The player walks only while the lift is OPEN. Stepping inside is expected to close
            // it and carry the player to Target, with the doors back at the origin.
            Input.SetAxis("Move Vertical", lift.State == ElevatorState.OPEN ? 1 : 0);
            Host.Step();
        }
        Assert.Equal(ElevatorState.CLOSED, lift.State);
        Near(lift.Target.position, p.transform.position);
        Near(Vector3.zero, lift.LeftDoor.position);
    }

    [Fact]
    public void PitsSendThePlayerBackHurtAndSwallowEnemiesWithASplash()
    {
        Player p = PlayerTests.Room();
        PlayerTests.Box("Hole", "Untagged", new Vector3(2, 1, 0), 1, true).gameObject.AddComponent<PitTrigger>();
        Input.SetAxis("Move Horizontal", 1);
        // Walking right into the pit trigger at x = 2 is expected to put the player back short of
        // x = 1 and leave HP at 2.
        Host.Run(25);
        Input.SetAxis("Move Horizontal", 0);
        Host.Run(5);
        Assert.True(p.transform.position.x < 1f);
        Assert.Equal(2f, p.HP.currentValue);

        PitEffects water = PlayerTests.Box("Water", "Pit", new Vector3(-5, 0.5f, 5), 2, true).gameObject.AddComponent<PitEffects>();
        water.SplashEffect = Host.CreatePrefab("Splash").transform;
        GameObject enemy = new GameObject("Enemy");
        enemy.SetActive(false);
        // The enemy falls from y = 5 into the Pit-tagged water. The splash is expected at the
        // enemy's x and z with the water's y of 0.5.
        enemy.transform.position = new Vector3(-5.5f, 5, 5.5f);
        enemy.AddComponent<CharacterController>();
        enemy.AddComponent<Character>().HP = new Meter(1);
        enemy.SetActive(true);
        Host.Run(60);
        Assert.True(enemy == null);
        Transform splash = System.Array.Find(Object.FindObjectsOfType<Transform>(), t => t.name == "Splash(Clone)");
        Near(new Vector3(-5.5f, 0.5f, 5.5f), splash.position);
    }

    [Fact]
    public void AResetTriggerKillsThePlayerButSparesWhatHasNoGravity()
    {
        Player p = PlayerTests.Room();
        p.isPlayer = true;
        GameObject drone = new GameObject("Drone");
        drone.SetActive(false);
        drone.transform.position = new Vector3(3, 1, 0);
        drone.AddComponent<CharacterController>();
        Character c = drone.AddComponent<Character>();
        c.HP = new Meter(1);
        c.hasGravity = false;
        drone.SetActive(true);
        Host.Run(2);
        // The Reset-tagged box reaches from x = -1 to 4. It covers both the player and the drone,
        // but only the player, which has gravity, is deactivated.
        PlayerTests.Box("Abyss", "Reset", new Vector3(1.5f, 1, 0), 5, true).gameObject.AddComponent<PitEffects>().SplashEffect = Host.CreatePrefab("Splash").transform;
        Host.Run(5);
        Assert.False(p.gameObject.activeSelf);
        Assert.False(c == null);
    }

    [Fact]
    public void AnEnvelopeRunsItsFullTimeAndADashGivesBackTheOwnLayer()
    {
        Player p = PlayerTests.Room();
        p.gameObject.layer = 5;
        Host.Step();
        p.AddEnvelope(new MovementEnvelope(Vector3.right, new MovementEnvelope(6, 0.5f, 1000)));
        Host.Run(60);
        // The range 2.9 to 3.3 brackets 6 × 0.5 = 3 units along +x after 60 frames.
        Assert.InRange(p.transform.position.x, 2.9f, 3.3f);

        // An aim taken mid-dash keeps layer 0 for the dash, and its end restores layer 5.
        p.StartDash(Vector3.forward);
        Host.Step();
        p.FindCameraAimPoint();
        Assert.Equal(0, p.gameObject.layer);
        Host.Run(60);
        // Sixty frames are enough for the dash to end, clearing InAction and restoring layer 5.
        Assert.False(p.InAction);
        Assert.Equal(5, p.gameObject.layer);
    }

    [Fact]
    public void SwitchingTargetToTheRightPicksTheEnemyOnTheRight()
    {
        Player p = PlayerTests.Room();
        LockOnTarget lockOn = p.gameObject.AddComponent<LockOnTarget>();
        BoxCollider right = PlayerTests.Box("Right", "Enemy", new Vector3(4, 1, 8), 1, false);
        PlayerTests.Box("Left", "Enemy", new Vector3(-4, 1, 8), 1, false).gameObject.layer = right.gameObject.layer = 9;
        Host.Step();
        // SwitchTarget is expected to report success and pick the enemy at x = 4 over the one at x
        // = -4.
        Assert.True(lockOn.SwitchTarget(Vector2.right));
        Assert.Same(right.transform, lockOn.currentTarget);
    }
}
