/*
 * Exercises hit feedback, the camera types, music changes and the small scene effects, each in a
 * scene built in code and driven frame by frame through Host. Cam<T> makes the main camera,
 * RoomWith<T> puts one into PlayerTests' room and makes the walking scheme switch it to the
 * requested mode, and Crate<E> builds a damageable object carrying an effects component. Because
 * the GameManager flags, GConsts.PixelSnap, Time.timeScale, Console output and Input are static,
 * tests set the values they rely on and restore the ones they change. Most checks read positions,
 * angles, time scale, volumes or clip names after a counted number of frames.
 */
using System;
using Object = UnityEngine.Object;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Hit feedback, the cameras and their services, and the scene effects.
/// </summary>
public class CameraTests : GameTest
{
    public CameraTests()
    {
        // The flags, the snap setting and the random seed are all static, so each test starts from
        // the same state; -1 leaves positions unsnapped, as the side view test's first assert
        // requires.
        GameManager.InMenu = GameManager.InDialogue = GameManager.InCutscene = GameManager.InShop = false;
        GConsts.PixelSnap = -1;
        // A fixed seed makes random shakes and particle effects come out the same on every run.
        UnityEngine.Random.InitState(1);
    }

    // The main camera (an AudioSource holding "Level") with T aimed at target, 30 degrees down.
    static T Cam<T>(Transform target, Vector3 at) where T : CameraBase
    {
        // The MainCamera tag makes Camera.main find this object. The "Level" clip on its
        // AudioSource is the music the music tests expect to return to.
        GameObject c = new GameObject("Cam", typeof(Camera), typeof(AudioSource));
        c.tag = "MainCamera";
        c.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Level");
        c.transform.position = at;
        c.transform.eulerAngles = new Vector3(30, 0, 0);
        T cam = c.AddComponent<T>();
        cam.Target = target;
        cam.horizontalAxis = "Mouse X";
        cam.verticalAxis = "Mouse Y";
        return cam;
    }

    // PlayerTests' room with its plain camera replaced by T; the walking scheme switches the camera to mode.
    static T RoomWith<T>(out Player p, CameraMode mode) where T : CameraBase
    {
        // The room's own main camera is deactivated so the new camera built next is the one in
        // use.
        p = PlayerTests.Room();
        Camera.main.gameObject.SetActive(false);
        T cam = Cam<T>(p.transform, new Vector3(0, 5, -8));
        MovementBase walk = p.GetComponent<ControlSwitcher>().controllers[0];
        // The scheme switches the camera's mode only when it is enabled, so it is turned off,
        // given the new mode and turned on again; setting cameraMode alone would not reach the
        // camera.
        walk.enabled = false;
        walk.cameraMode = mode;
        walk.enabled = true;
        return cam;
    }

    // A crate (kinematic body, E, then ObjectBase with 3 HP) with a visual child at local `look`.
    static E Crate<E>(Vector3 look, out Renderer r) where E : MonoBehaviour
    {
        BoxCollider box = PlayerTests.Box("Crate", "Untagged", Vector3.zero, 1, false);
        // The kinematic Rigidbody gives the crate a body for contact with hitboxes, and being
        // kinematic it does not move when hit.
        box.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        GameObject v = new GameObject("Visual");
        v.transform.SetParent(box.transform);
        v.transform.localPosition = look;
        r = v.AddComponent<Renderer>();
        r.material = new Material();
        E fx = box.gameObject.AddComponent<E>();
        // E is only known to be a MonoBehaviour here, so its VisualObject field is assigned by
        // name through reflection; every E passed in must have a public field with that name.
        typeof(E).GetField("VisualObject").SetValue(fx, v.transform);
        box.gameObject.AddComponent<ObjectBase>().HP = new Meter(3);
        return fx;
    }

    [Fact]
    public void AHitFlashesWobblesBurstsParticlesAndFreezesTheCamera()
    {
        Cam<CameraBase>(null, Vector3.back);
        ParticleSystem sparks = new GameObject("Sparks", typeof(ParticleSystem), typeof(GlobalParticleEmitter)).GetComponent<ParticleSystem>();
        FeedbackEffects fx = Crate<FeedbackEffects>(Vector3.up, out Renderer look);
        fx.ParticleAmt = 5;
        fx.HitWobbleRate = 0.5f;
        fx.HitShakeRate = 1;
        fx.HitCameraFreezeRate = 3;
        Material own = look.material;
        // The spike hitbox overlaps the crate. Its damage layer mask of 1 covers layer 0, the
        // layer the crate is on.
        DamageHitbox spikes = PlayerTests.Box("Spikes", "Untagged", Vector3.zero, 2, true).gameObject.AddComponent<DamageHitbox>();
        spikes.Damage = 1;
        spikes.damageLayers = 1;

        // Two frames are enough for one hit: HP drops from 3 to 2, five particles burst, time
        // stops, the hit material is swapped in and the visual is scaled.
        Host.Run(2);
        Assert.Equal(2f, fx.GetComponent<ObjectBase>().HP.currentValue);
        Assert.Equal(5, sparks.particleCount);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("HitMaterial", look.material.name);
        Assert.NotEqual(Vector3.one, fx.VisualObject.localScale);

        // Removing the spikes ends the hits; after 40 frames time, material, scale and position
        // must all be back, with still only the first burst of 5 particles.
        Object.Destroy(spikes.gameObject);
        Host.Run(40);
        Assert.Equal(1f, Time.timeScale);
        Assert.Same(own, look.material);
        Assert.Equal(Vector3.one, fx.VisualObject.localScale);
        Assert.Equal(Vector3.up, fx.VisualObject.localPosition);
        Assert.Equal(5, sparks.particleCount);
    }

    [Fact]
    public void BossHitsShakeThreeTimesHarderButNotInsideTheInvincibilityWindow()
    {
        Cam<CameraBase>(null, Vector3.back);
        ObjectEffects fx = Crate<ObjectEffects>(Vector3.zero, out _);
        fx.HitShakeRate = 1;
        fx.HitCameraFreezeRate = 4;
        Host.Step();
        // An ordinary hit and a boss hit arrive in the same frame. The boss hit lands inside the
        // window the first hit opened, so the asserts below expect neither a shake nor a freeze.
        fx.SendMessage("TakeDamage", 1);
        fx.BroadcastMessage("TakeBossDamage", 1);
        Host.Step();
        Assert.Equal(Vector3.zero, fx.VisualObject.localPosition);
        Assert.Equal(1f, Time.timeScale);

        // Fifteen frames later the window is over, and a boss hit alone must move the visual by
        // more than 0.6 with HitShakeRate 1 and stop time.
        Host.Run(15);
        fx.BroadcastMessage("TakeBossDamage", 1);
        Host.Step();
        Vector3 shake = fx.VisualObject.localPosition;
        Assert.True(shake.magnitude > 0.6f && Mathf.Abs(shake.x) <= 1.5f, "shaken to " + shake);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void ParticleRateStepsDownWithThePlayersDistance()
    {
        ParticleHandler h = new GameObject("Smoke", typeof(ParticleSystem), typeof(ParticleHandler)).GetComponent<ParticleHandler>();
        h.NearDistance = 5; h.CutoffDistance = 10; h.NearAmount = 20; h.FarAmount = 4;
        Player.instance = new GameObject("Player").transform;
        float[] rates = new float[3];
        for (int i = 0; i < 3; i++)
        {
            // The player is placed at x = 3, 7.5 and 12: inside NearDistance 5 the rate is
            // NearAmount 20, between 5 and the cutoff of 10 it is FarAmount 4, and past the cutoff
            // it is 0.
            Player.instance.position = new Vector3(3 + 4.5f * i, 0, 0);
            Host.Step();
            rates[i] = h.GetComponent<ParticleSystem>().emission.rateOverTime.constant;
        }
        Assert.Equal(new float[] { 20, 4, 0 }, rates);
    }

    [Fact]
    public void MultiCameraFollowsTheWalkingPlayerAndKicksBackWhenAnEnemyDies()
    {
        MultiCamera cam = RoomWith<MultiCamera>(out Player p, CameraMode.FOLLOW);
        Input.SetAxis("Move Horizontal", 1);
        // The player walks right for 60 frames, then 120 idle frames let the camera settle.
        Host.Run(60);
        Input.SetAxis("Move Horizontal", 0);
        Host.Run(120);
        // behind is the point FollowDistance back from the player along the camera's view, where a
        // settled follow camera should sit at its 30-degree pitch.
        Vector3 at = cam.transform.position, behind = p.transform.position - cam.transform.forward * cam.FollowDistance;
        Assert.True(p.transform.position.x > 2, "player at " + p.transform.position);
        Assert.True((at - behind).magnitude < 0.5f, "camera at " + at + ", behind is " + behind);
        Assert.Equal(30f, cam.transform.eulerAngles.x, 3);

        ObjectBase enemy = new GameObject("Enemy").AddComponent<ObjectBase>();
        enemy.HP = new Meter(1);
        // The enemy stands 5 units to the player's +x; its death must push the camera more than
        // 0.29 toward +x, and after 30 frames the camera must be back within 0.01.
        enemy.transform.position = p.transform.position + new Vector3(5, 0, 0);
        Host.Step();
        enemy.SendMessage("TakeDamage", 1);
        Host.Step();
        Assert.True(cam.transform.position.x > at.x + 0.1f && (cam.transform.position - at).magnitude > 0.29f, "kicked to " + cam.transform.position + " from " + at);
        Host.Run(30);
        Assert.True((cam.transform.position - at).magnitude < 0.01f);
    }

    [Fact]
    public void FreezesCountFramesAndDoNotStack()
    {
        CameraBase cam = Cam<CameraBase>(null, Vector3.back);
        Host.Step();
        cam.SendMessage("Freeze", 3f);
        Host.Step();
        // The second request of 30 frames comes one frame into the 3-frame freeze. Time must flow
        // again two steps later, so the later, longer freeze neither extends nor replaces the
        // first.
        cam.SendMessage("Freeze", 30f);
        Host.Step();
        Assert.Equal(0f, Time.timeScale);
        Host.Step();
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void FightMusicFadesInAndTheLevelMusicComesBackAfterTheFight()
    {
        MultiCamera cam = RoomWith<MultiCamera>(out Player p, CameraMode.FOLLOW);
        AudioSource music = cam.GetComponent<AudioSource>();
        GameObject e = new GameObject("Enemy", typeof(CharacterController), typeof(AudioSource));
        e.transform.position = new Vector3(10, 1, 0);
        Character enemy = e.AddComponent<Character>();
        enemy.HP = new Meter(1);
        enemy.FightMusic = Resources.Load<AudioClip>("Fight");
        Host.Step();
        // TriggerActivate starts the fight: within 10 frames the level music must be fading, and
        // by frame 35 the "Fight" clip must be playing at full volume.
        e.SendMessage("TriggerActivate");
        Host.Run(10);
        Assert.True(music.volume < 0.5f);
        Host.Run(25);
        Assert.Equal("Fight", music.clip.name);
        Assert.Equal(1f, music.volume);

        // Killing the one-HP enemy ends the fight, and 30 frames later "Level" must be the clip
        // again.
        e.SendMessage("TakeDamage", 1);
        Host.Run(30);
        Assert.Equal("Level", music.clip.name);

        // Walking into a music trigger makes its clip the new level music, at a slow fade.
        MusicChangeTrigger zone = PlayerTests.Box("Zone", "Untagged", p.transform.position, 3, true).gameObject.AddComponent<MusicChangeTrigger>();
        zone.Music = Resources.Load<AudioClip>("Boss");
        // The change is slow: after 140 frames the old clip still plays, and by frame 160 "Boss"
        // is playing but still quiet.
        Host.Run(140);
        Assert.Equal("Level", music.clip.name);
        Host.Run(20);
        Assert.Equal("Boss", music.clip.name);
        Assert.True(music.isPlaying && music.volume < 0.3f);
    }

    [Fact]
    public void FixedModeZoomsTowardThePlayerWhileZoomIsHeld()
    {
        MultiCamera cam = RoomWith<MultiCamera>(out Player p, CameraMode.FIXED);
        // A CameraCenter of z = -20 places the fixed camera far from the player, so holding Zoom
        // must carry it more than 40 units, and releasing Zoom must bring it back within 0.01.
        cam.CameraCenter = new Vector3(0, 5, -20);
        Host.Run(2);
        Vector3 wide = cam.transform.position;
        Input.SetButton("Zoom", true);
        Host.Run(20);
        Assert.True((cam.transform.position - wide).magnitude > 40, "zoomed to " + cam.transform.position);
        Input.SetButton("Zoom", false);
        Host.Run(20);
        Assert.True((cam.transform.position - wide).magnitude < 0.01f);
    }

    [Fact]
    public void LockOnKeepsTheCameraBehindThePlayerFacingTheTarget()
    {
        MultiCamera cam = RoomWith<MultiCamera>(out Player p, CameraMode.LOCKON);
        // A dampening of 60 and a zero lock-on offset let the camera reach its place within three
        // frames: x = -8 and y = 9, looking straight at the foe at (10, 1, 0).
        cam.MovementDampening = 60;
        cam.LockOnOffset = Vector3.zero;
        Transform foe = new GameObject("Foe").transform;
        foe.position = new Vector3(10, 1, 0);
        p.gameObject.AddComponent<LockOnTarget>().currentTarget = foe;
        Host.Run(3);
        Vector3 at = cam.transform.position;
        Assert.Equal(-8f, at.x, 2);
        Assert.Equal(9f, at.y, 2);
        Assert.True(Vector3.Dot(cam.transform.forward, (foe.position - at).normalized) > 0.999f);
    }

    [Fact]
    public void RunNGunShoulderCameraSwingsBehindThePlayerAndPullsBackToItsZoomLimit()
    {
        RunNGunCamera cam = RoomWith<RunNGunCamera>(out Player p, CameraMode.SHOULDER);
        // Turning the player to a yaw of 90 makes it face +x, so behind it is -x; the camera must
        // be there after one step, and after 120 frames must pull back past 15 units at the same
        // yaw.
        p.transform.eulerAngles = new Vector3(0, 90, 0);
        Host.Step();
        Vector3 d = cam.transform.position - p.transform.position;
        Assert.True(d.x < -7 && Mathf.Abs(d.z) < 0.01f, "camera off by " + d);
        Host.Run(120);
        d = cam.transform.position - p.transform.position;
        Assert.True(d.x < -15, "camera off by " + d);
        Assert.Equal(90f, cam.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void RunNGunFollowOrbitsWithTheStickAndKeepsPitchBetweenLevelAndEighty()
    {
        RunNGunCamera cam = RoomWith<RunNGunCamera>(out Player p, CameraMode.FOLLOW);
        // Held for 60 frames, a Mouse X of 1.5 must orbit the camera to a yaw of 60. The larger
        // Mouse Y must stop at the 80-degree pitch limit, with the camera 7 units from the player.
        Input.SetAxis("Mouse X", 1.5f);
        Input.SetAxis("Mouse Y", 3);
        Host.Run(60);
        Assert.Equal(60f, cam.transform.eulerAngles.y, 1);
        Assert.Equal(80f, cam.transform.eulerAngles.x, 1);
        Assert.Equal(7f, (cam.transform.position - p.transform.position).magnitude, 2);
    }

    [Fact]
    public void SideViewSitsSideOnAndSnapsToThePixelGrid()
    {
        Transform t = new GameObject("Hero").transform;
        t.position = new Vector3(1.26f, 2, 0);
        SideView cam = Cam<SideView>(t, Vector3.zero);
        cam.offset = new Vector3(0, 1, 0);
        new GameObject("Sorter", typeof(OrtographicSorting), typeof(Perspective2DSortMode));
        Host.Step();
        // Hero (1.26, 2, 0) plus offset (0, 1, 0) gives (1.26, 3, 0); the camera sits 8 units back
        // along -z, looking down +z.
        Assert.Equal(new Vector3(1.26f, 3, -8), cam.transform.position);
        Assert.Equal(Vector3.forward, cam.transform.forward);
        Assert.Equal(TransparencySortMode.Orthographic, Camera.main.transparencySortMode);
        // With a snap of 0.25, x = 1.26 goes to the nearest grid line, 1.25. The setting is put
        // back to -1 afterwards because it is static.
        GConsts.PixelSnap = 0.25f;
        Host.Step();
        Assert.Equal(1.25f, cam.transform.position.x, 4);
        GConsts.PixelSnap = -1;
    }

    [Fact]
    public void ShoulderAndFirstPersonCamerasTurnThePlayerWithTheStick()
    {
        Transform hero = new GameObject("Hero").transform;
        BehindTheShoulder cam = Cam<BehindTheShoulder>(hero, Vector3.zero);
        FirstPersonCamera eyes = Cam<FirstPersonCamera>(null, Vector3.zero);
        Transform head = new GameObject("Head").transform;
        eyes.transform.SetParent(head);
        Input.SetAxis("Mouse X", 1);
        Input.SetAxis("Mouse Y", -3);
        Host.Run(60);
        // Sixty frames of Mouse X 1 must turn both the hero and the first-person camera's parent
        // to a yaw of 40. The shoulder camera must keep a pitch of 0 at 8 units.
        Assert.Equal(40f, hero.eulerAngles.y, 1);
        Assert.Equal(0f, cam.transform.eulerAngles.x, 1);
        Assert.Equal(8f, (cam.transform.position - hero.position).magnitude, 3);
        Assert.Equal(40f, head.eulerAngles.y, 1);
        // The first-person camera must tilt to -80, which eulerAngles reports as 280. Its local
        // yaw of 0 shows the turning goes onto its parent head and not onto the camera itself.
        Assert.Equal(280f, eyes.transform.eulerAngles.x, 1);
        Assert.Equal(0f, eyes.transform.localEulerAngles.y, 2);
    }

    // A scheme switches the camera's mode as it is enabled; a camera without modes takes no notice.
    [Fact]
    public void ASchemeSwitchLogsNothingOnACameraWithoutModes()
    {
        // Console output is captured while a side view, a camera with no modes, is given a mode,
        // so the test can check that no missing-receiver message was printed.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        RoomWith<SideView>(out Player p, CameraMode.FOLLOW);
        Host.Step();
        Console.SetOut(console);
        Assert.DoesNotContain("has no receiver", log.ToString());
    }

    [Fact]
    public void AWallOnLayerEightPullsTheFollowCameraInFrontOfIt()
    {
        Transform hero = new GameObject("Hero").transform;
        FollowCamera cam = Cam<FollowCamera>(hero, new Vector3(0, 4, -7));
        Host.Step();
        // Before the wall, the camera settles at its follow distance of √80 from the hero.
        Assert.Equal(Mathf.Sqrt(80), (cam.transform.position - hero.position).magnitude, 3);
        // The wall goes halfway between camera and hero, on layer 8; the camera must then come in
        // closer than 3.5.
        PlayerTests.Box("Wall", "Untagged", cam.transform.position / 2, 1, false).gameObject.layer = 8;
        Host.Step();
        Assert.True((cam.transform.position - hero.position).magnitude < 3.5f, "camera at " + cam.transform.position);
    }

    [Fact]
    public void TransparencyHelpersFadeAndHide()
    {
        Player.instance = new GameObject("Player").transform;
        GameObject roof = new GameObject("Roof", typeof(Renderer), typeof(TransparentAbovePlayer), typeof(TransparencyManager), typeof(transparencyManager));
        Renderer r = roof.GetComponent<Renderer>();
        roof.transform.position = Vector3.up;
        Host.Step();
        Assert.Equal(1f, r.material.color.a);
        // makeInvisible and makeVisible switch the renderer off and on; SetTransparency(1) halves
        // the alpha to 0.5.
        roof.GetComponent<transparencyManager>().makeInvisible();
        Assert.False(r.enabled);
        roof.GetComponent<transparencyManager>().makeVisible();
        Assert.True(r.enabled);
        roof.GetComponent<TransparencyManager>().SetTransparency(1);
        Assert.Equal(0.5f, r.material.color.a);
        // With TransparencyManager disabled the alpha stays at 0.5. Only when the player rises
        // from y = 0 to y = 2, above the roof at y = 1, must it return to 1.
        roof.GetComponent<TransparencyManager>().enabled = false;
        Host.Step();
        Assert.Equal(0.5f, r.material.color.a);
        Player.instance.position = Vector3.up * 2;
        Host.Step();
        Assert.Equal(1f, r.material.color.a);
    }

    [Fact]
    public void SceneEffectsMoveTurnScaleAndScroll()
    {
        new GameObject("Cam", typeof(Camera)).tag = "MainCamera";
        Player.instance = new GameObject("Player").transform;
        GameObject g = new GameObject("Fx", typeof(Renderer), typeof(Rotate), typeof(ScrollTexture), typeof(Marquee), typeof(FollowPlayer), typeof(rumbleOnTimer));
        g.GetComponent<rumbleOnTimer>().seconds = 0.5f;
        g.GetComponent<Rotate>().RotationRate = new Vector3(0, 90, 0);
        g.GetComponent<ScrollTexture>().Scroll = new Vector2(0, 1);
        g.GetComponent<FollowPlayer>().Offset = Vector3.up;
        Transform swing = new GameObject("Swing", typeof(OscelateRotation)).transform;
        OscelateScale pulse = new GameObject("Pulse").AddComponent<OscelateScale>();
        Transform shrink = new GameObject("Shrink", typeof(ScaleOverTime)).transform;
        ScrollImage band = new GameObject("Band").AddComponent<ScrollImage>();
        band.Direction = new Vector2(3, 0);
        band.Reset = new Vector2(2.2f, 5);
        SnapImageToGrid snap = new GameObject("Snap").AddComponent<SnapImageToGrid>();
        snap.image = new GameObject("Img").transform;
        // With a grid of 0.5, the object at x = 1.3 must show its image at 1.5.
        snap.gridSize = 0.5f;
        snap.transform.position = new Vector3(1.3f, 0, 0);
        MouseAim aim = new GameObject("Aim").AddComponent<MouseAim>();
        aim.bounds = new Rect(0, 0, 1, 1);
        // With Mouse X held at 2, the aim must end at x = 1, inside its 1-by-1 bounds.
        Input.SetAxis("Mouse X", 2);
        Player.instance.position = new Vector3(3, 0, 0);
        pulse.SetOn(true);
        Host.Run(60);
        // After 60 frames, a rotation rate of 90 must have turned the object to a yaw of 90, and
        // the follower must sit one unit above the player at x = 3.
        Assert.Equal(90f, g.transform.eulerAngles.y, 1);
        Assert.Equal(10f, g.GetComponent<Renderer>().material.mainTextureOffset.x, 3);
        Assert.Equal(1f, g.GetComponent<Renderer>().material.mainTextureOffset.y, 3);
        Assert.Equal(new Vector3(3, 1, 0), g.transform.position);
        Assert.Equal(40f * Mathf.Sin(0.5f), swing.localEulerAngles.x, 2);
        Assert.Equal(1f + 0.3f * Mathf.Sin(0.5f), pulse.transform.localScale.x, 3);
        Assert.Equal(Vector3.zero, shrink.localScale);
        Assert.Equal(-1.45f, band.transform.localPosition.x, 3);
        Assert.Equal(new Vector3(1.5f, 0, 0), snap.image.position);
        Assert.Equal(new Vector3(1, 0, 0), aim.transform.position);
        // The rumble's 0.5-second timer ran out within the 60 frames, and the component must be
        // gone from the object by then.
        Assert.Null(g.GetComponent<rumbleOnTimer>());
        // Switching the pulse off must bring its scale back to exactly one on the next frame.
        pulse.SetOn(false);
        Host.Step();
        Assert.Equal(Vector3.one, pulse.transform.localScale);
    }

    [Fact]
    public void RumbleOnTimerShakesTheCameraWhenItRunsOut()
    {
        MultiCamera cam = RoomWith<MultiCamera>(out Player p, CameraMode.FIXED);
        new GameObject("Quake").AddComponent<rumbleOnTimer>().seconds = 0.5f;
        // The position taken at frame 20 comes before the rumble's half second runs out, and the
        // check at frame 32 after it.
        Host.Run(20);
        Vector3 still = cam.transform.position;
        Host.Run(12);
        Assert.True((cam.transform.position - still).magnitude > 0.1f, "camera at " + cam.transform.position);
    }

    [Fact]
    public void MouseTiltIsCappedAtFortyFiveDegreesAndTinyMovesAreUndone()
    {
        new GameObject("Cam", typeof(Camera)).tag = "MainCamera";
        RotateWithMouse tilt = new GameObject("Title").AddComponent<RotateWithMouse>();
        tilt.MouseDriven = true;
        tilt.Magnitude = new Vector2(60, 45);
        UnityFixedUpdateExecutionFix fix = new GameObject("Body").AddComponent<UnityFixedUpdateExecutionFix>();
        fix.minimumMovement = 0.01f;
        Input.SetMousePosition(new Vector3(1280, 720, 0));
        Host.Step();
        // With Magnitude (60, 45), the mouse at (1280, 720) must tilt the object to (27, 36, 0)
        // while leaving the cursor unlocked.
        Assert.True((tilt.transform.eulerAngles - new Vector3(27, 36, 0)).magnitude < 0.01f, "tilted to " + tilt.transform.eulerAngles);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        // With minimumMovement 0.01, a move of 0.05 must be put back to the origin, while a move
        // of 0.5 must stay.
        fix.transform.position = new Vector3(0.05f, 0, 0);
        Host.Step();
        Assert.Equal(Vector3.zero, fix.transform.position);
        fix.transform.position = new Vector3(0.5f, 0, 0);
        Host.Step();
        Assert.Equal(0.5f, fix.transform.position.x);
    }

    [Fact]
    public void TemporaryObjectsLeaveTheirEffectAfterTheirTime()
    {
        Temporary t = new GameObject("Spark").AddComponent<Temporary>();
        t.time = 0.5f;
        t.transform.position = Vector3.right;
        t.DestructionEffect = Host.CreatePrefab("Puff").transform;
        Temporary ui = new GameObject("Toast").AddComponent<Temporary>();
        ui.time = 0.5f;
        ui.IgnoreTimescale = true;
        // While time is stopped, only the toast marked IgnoreTimescale runs down its half second
        // within 30 frames; the spark lasts until time flows again and must be gone after 31 more
        // frames.
        Time.timeScale = 0;
        Host.Run(30);
        Assert.True(t != null);
        Assert.True(ui == null);
        Time.timeScale = 1;
        Host.Run(31);
        Assert.True(t == null);
        // The destruction effect must be created as "Puff(Clone)" at the spark's last position.
        Assert.Equal(Vector3.right, Array.Find(Object.FindObjectsOfType<Transform>(), x => x.name == "Puff(Clone)").position);
    }

    [Fact]
    public void UIShakeJumpsEveryNinthFrame()
    {
        RectTransform r = new GameObject("Title", typeof(RectTransform), typeof(UIShake)).GetComponent<RectTransform>();
        r.anchoredPosition = new Vector2(50, 50);
        // For eight frames the position must stay at (50, 50). On the ninth, x must land between
        // -4 and 3, a value not measured from the 50 it started at.
        Host.Run(8);
        Assert.Equal(new Vector2(50, 50), r.anchoredPosition);
        Host.Step();
        Assert.True(r.anchoredPosition.x >= -4 && r.anchoredPosition.x <= 3);
    }

    [Fact]
    public void KeyBindingScreenLogsTheKeyPressed()
    {
        new GameObject("Keys", typeof(KeyBindingScreen));
        StringWriter log = new StringWriter();
        TextWriter stdout = Console.Out;
        Console.SetOut(log);
        // The finally block puts the console back even if a step throws, so later tests still
        // print to the real output.
        try
        {
            Host.Step();
            Input.SetKey(KeyCode.Z, true);
            Host.Run(3);
        }
        finally { Console.SetOut(stdout); }
        // The key is held for three frames but must be logged once.
        Assert.Equal("Z", log.ToString().Trim());
    }

    // A follow camera shaken by 10 degrees comes back to the view it had before, within the frames.
    static void AngleShakeDiesDownToTheSameView<T>(int frames) where T : CameraBase
    {
        T cam = RoomWith<T>(out Player p, CameraMode.FOLLOW);
        // Thirty frames let the camera settle before the view it must return to is recorded; after
        // AngleShake(10), it must be back within half a degree within the given frames.
        Host.Run(30);
        Quaternion still = cam.transform.rotation;
        cam.AngleShake(10);
        Host.Run(frames);
        Assert.True(Quaternion.Angle(still, cam.transform.rotation) < 0.5f, "turned to " + cam.transform.eulerAngles);
    }

    [Fact]
    public void AnAngleShakeInFollowModeDiesDownToTheSameView() => AngleShakeDiesDownToTheSameView<MultiCamera>(90);

    [Fact]
    public void RunNGunShoulderOffsetStaysOnTheCamerasRightFacingAlongZ()
    {
        RunNGunCamera cam = RoomWith<RunNGunCamera>(out Player p, CameraMode.SHOULDER);
        // An offset of one unit along x must place the shoulder camera exactly one unit to the
        // player's side along the camera's own right.
        cam.offset = new Vector3(1, 0, 0);
        Host.Step();
        Assert.Equal(1f, Vector3.Dot(cam.transform.position - p.transform.position, cam.transform.right), 3);
    }

    [Fact]
    public void RunNGunFollowComesBackToTheSameViewAfterAnAngleShake() => AngleShakeDiesDownToTheSameView<RunNGunCamera>(600);
}
