using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Twin-stick shooting and the boss beam, lock-on, the damage dealers, bosses, spawners and pickups.
/// </summary>
public class CombatTests : GameTest
{
    static T UI<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    static T[] All<T>() where T : Object => Object.FindObjectsOfType<T>();

    // The level manager with one room (the scene now running) and the message line.
    static LevelManager Level()
    {
        LevelManager.Reset();
        GameObject g = new GameObject("Level");
        g.SetActive(false);
        LevelManager lm = g.AddComponent<LevelManager>();
        lm.Rooms = new[] { new RoomLayout { SceneName = SceneManager.GetActiveScene().name } };
        g.SetActive(true);
        new GameObject("Line", typeof(Text)).transform.SetParent(UI<MessageEffect>("Message").transform);
        return lm;
    }

    // The primary boss (stun 4, health 3) with its AI, attacks and animator.
    static BossMonster Boss(Vector3 at)
    {
        GameObject g = new GameObject("Boss");
        g.SetActive(false);
        g.tag = "Boss";
        g.transform.position = at;
        g.AddComponent<CharacterController>();
        new GameObject("Model", typeof(Animator)).transform.SetParent(g.transform);
        g.AddComponent<AttackPattern>();
        g.AddComponent<AIController>();
        BossMonster b = g.AddComponent<BossMonster>();
        b.HP = new Meter(10);
        b.hasGravity = false;
        b.maxHealth = 3;
        b.maxStun = 4;
        b.bossID = 11;
        b.StunEffect = Host.CreatePrefab("Stars").transform;
        g.SetActive(true);
        BossMonster.Health = 0;
        BossMonster.Stunned = false;
        return b;
    }

    // The player of PlayerTests with a gun, twin-stick shooting and the multi-mode camera.
    static EightDirectionShooting Shooter()
    {
        Player p = PlayerTests.Room();
        MultiCamera cam = Camera.main.gameObject.AddComponent<MultiCamera>();
        cam.Target = p.transform;
        cam.mode = CameraMode.FIXED;
        Gun gun = p.gameObject.AddComponent<Gun>();
        gun.reloadSfx = p.GetComponent<AudioSource>();
        Transform bullet = Host.CreatePrefab("Bullet").AddComponent<DamageHitbox>().transform;
        gun.CurrentGun = new GunData { clip = new Meter(9), reloadTime = new Meter(1),
            Attack = new AttackInfo { CoolDown = 0.1f, ShotPatterns = new[] { new ShotPattern { ProjectileType = bullet, Source = new[] { p.transform } } } } };
        EightDirectionShooting s = p.gameObject.AddComponent<EightDirectionShooting>();
        s.SourcePoint = p.transform;
        s.Beam = Host.CreatePrefab("Beam").AddComponent<LineRenderer>().transform;
        return s;
    }

    [Fact]
    public void J24_StickShootsAndAChargedStickFiresTheBeamAtTheBoss()
    {
        EightDirectionShooting s = Shooter();
        Level();
        Text ammo = UI<Text>("Ammo");
        ammo.gameObject.AddComponent<BeamAmmoText>();
        Input.SetAxis("Shoot Horizontal", 1);
        Host.Run(3);
        DamageHitbox shot = Assert.Single(All<DamageHitbox>());
        // Right on the stick aims along world -x.
        Assert.True(Vector3.Distance(Vector3.left, shot.Trajectory.normalized) < 0.01f);
        Assert.True(s.transform.forward.x < -0.99f);
        Input.SetAxis("Shoot Horizontal", 0);

        BossMonster boss = Boss(new Vector3(0, 1, 10));
        Player.BeamAmmo = 1;
        Sprite[] frames = { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        LockOnTargetEffects reticle = UI<Image>("Reticle").gameObject.AddComponent<LockOnTargetEffects>();
        reticle.frames = frames;
        reticle.AnimFrames = 2;
        TargetReadout readout = UI<Image>("Readout").gameObject.AddComponent<TargetReadout>();
        readout.frames = frames;
        TargetManager markers = new GameObject("Markers").AddComponent<TargetManager>();
        markers.TargettingObject = Host.CreatePrefab("Marker").transform;
        Host.Run(30);
        Assert.True(s.Charging);
        Assert.True(reticle.img.enabled);
        Assert.Equal(1, reticle.currentFrame);
        Assert.Equal("1", ammo.text);
        Assert.Single(All<Transform>(), t => t.name == "Marker(Clone)");
        Host.Run(40);
        Assert.True(s.BeamCharge >= s.BeamChargeTime);

        Input.SetAxis("Shoot Vertical", 1);
        Host.Step();
        Input.SetAxis("Shoot Vertical", 0);
        Assert.True(s.BeamFiring);
        Host.Run(61);
        // Time stands still while the readout counts up; then the beam goes off.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(3, readout.currentFrame);
        Assert.True(s.transform.forward.z > 0.99f);
        Host.Run(70);
        Assert.False(s.BeamFiring);
        Assert.Equal(0, Player.BeamAmmo);
        Assert.Equal(2f, BossMonster.Health);
        LineRenderer beam = Assert.Single(All<LineRenderer>());
        Assert.Equal(boss.transform.position + Vector3.up * 6, beam.GetPosition(1));
        Assert.Equal("0", ammo.text);
    }
}
