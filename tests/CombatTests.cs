/*
 * Drives the combat components with scripted stick and button input and a set number of host
 * steps, then checks fields, static state and spawned clones: player shots and the charged beam,
 * the boss's stun, health and death, lock-on, hitscan lines, spawners and barriers, pickups, enemy
 * beams and bees, and melee hitboxes. Each case builds its scene from the static builders here and
 * from PlayerTests' room and boxes. Builders whose components read their fields at start-up keep
 * the object inactive while wiring it and activate it last. Level and Boss also reset the static
 * level and boss state that later assertions read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Twin-stick shooting, the boss beam, lock-on, damage dealers, bosses, spawners and pickups.
/// </summary>
public class CombatTests : GameTest
{
    /// <summary>
    /// Makes a bare object with the given name and returns its one added component; used for HUD
    /// parts and also for free-standing hitboxes.
    /// </summary>
    static T UI<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Returns the active objects of type T in the loaded scenes, so Assert.Single on it fails on
    /// both zero and extra clones.
    /// </summary>
    static T[] All<T>() where T : Object => Object.FindObjectsOfType<T>();

    // A boss's tree that only waits
    class Still : AIController
    {
        /// <summary>
        /// The tree gets a single one-second Timer under its root and nothing else; the boss cases
        /// only check whether the AIController is enabled around a stun.
        /// </summary>
        public override void BuildBehaviorTree(Routine root)
        {
            root.Add(new Timer(1));
        }
    }

    // The level (one room, the floor monster resting in it), the message line and the HUD.
    static LevelManager Level()
    {
        // Reset runs before the new manager exists, so whatever it clears is cleared before this
        // manager starts up.
        LevelManager.Reset();
        GameObject g = new GameObject("Level");
        // Inactive while Rooms and the monster are set, so the manager's start-up code sees them;
        // activating it below runs that code.
        g.SetActive(false);
        LevelManager lm = g.AddComponent<LevelManager>();
        // The only room is the scene already active, so the level treats the running scene as its
        // room.
        lm.Rooms = new[] { new RoomLayout { SceneName = SceneManager.GetActiveScene().name } };
        lm.Monster.Tracking = true;
        g.SetActive(true);
        // The message's Text lives on a child of the MessageEffect object, not on the same object.
        new GameObject("Line", typeof(Text)).transform.SetParent(UI<MessageEffect>("Message").transform);
        g = new GameObject("HUD", typeof(AudioSource));
        // Same pattern as the level: the controller is wired with its dialogue, portrait and
        // prompt parts before it is enabled.
        g.SetActive(false);
        GameUIController h = g.AddComponent<GameUIController>();
        h.DialogueOnly = true;
        h.DialogueName = UI<Text>("Name");
        h.DialogueText = UI<Text>("Text");
        h.DialoguePrompt = UI<Text>("More");
        h.DialogueBox = UI<Image>("Box").rectTransform;
        h.PortraitBox = UI<Image>("Portrait").rectTransform;
        h.PromptBox = UI<Text>("Prompt");
        g.SetActive(true);
        return lm;
    }

    // A character to hit, on layer 0
    static Character Dummy(Vector3 at)
    {
        // A non-trigger unit box with a Character; HP starts full at 10, the baseline the damage
        // checks compare against (10 untouched, 6 after a 4-damage line).
        Character c = PlayerTests.Box("Dummy", "Untagged", at, 1, false).gameObject.AddComponent<Character>();
        c.HP = new Meter(10);
        c.hasGravity = false;
        return c;
    }

    /// <summary>
    /// A non-trigger unit box moved to the given layer; the cases put lock-on targets on layer 9
    /// and line-stopping walls on layer 8.
    /// </summary>
    static BoxCollider Solid(Vector3 at, int layer)
    {
        BoxCollider b = PlayerTests.Box("Wall", "Untagged", at, 1, false);
        b.gameObject.layer = layer;
        return b;
    }

    // The primary boss (stun 4, health 3) with its AI, attacks and animator.
    static BossMonster Boss(Vector3 at)
    {
        GameObject g = new GameObject("Boss");
        // Kept inactive while tag, position, attack pattern, AI, animator and numbers are added,
        // so BossMonster's start-up finds them all.
        g.SetActive(false);
        g.tag = "Boss";
        g.transform.position = at;
        g.AddComponent<CharacterController>();
        // The Animator sits on a child named Model; the intro check reaches it with
        // GetComponentInChildren.
        new GameObject("Model", typeof(Animator)).transform.SetParent(g.transform);
        g.AddComponent<AttackPattern>();
        g.AddComponent<Still>();
        BossMonster b = g.AddComponent<BossMonster>();
        b.HP = new Meter(10);
        b.hasGravity = false;
        b.maxHealth = 3;
        b.maxStun = 4;
        // The death case expects LevelUnlockManager.levelCleared to read this same 11 after the
        // boss dies.
        b.bossID = 11;
        b.StunEffect = Host.CreatePrefab("Stars").transform;
        g.SetActive(true);
        // The static boss state is cleared after activation, so the checks see only what later
        // frames set; after one step the intro case reads Health 3, the maxHealth set here.
        BossMonster.Health = 0;
        BossMonster.Stunned = false;
        return b;
    }

    /// <summary>
    /// Shoots with the right stick, then charges and fires the beam at a boss straight ahead,
    /// checking time freeze, readout frames, ammo and where the beam ends.
    /// </summary>
    [Fact]
    public void StickShootsAndAChargedStickFiresTheBeamAtTheBoss()
    {
        // The player of PlayerTests with a gun, twin-stick shooting and the multi-mode camera.
        Player p = PlayerTests.Room();
        MultiCamera cam = Camera.main.gameObject.AddComponent<MultiCamera>();
        cam.Target = p.transform;
        cam.mode = CameraMode.FIXED;
        Gun gun = p.gameObject.AddComponent<Gun>();
        gun.reloadSfx = p.GetComponent<AudioSource>();
        // The bullet prefab carries a DamageHitbox, so each fired bullet is a DamageHitbox clone
        // that All can count.
        Transform bullet = Host.CreatePrefab("Bullet").AddComponent<DamageHitbox>().transform;
        gun.CurrentGun = new GunData { clip = new Meter(9), reloadTime = new Meter(1),
            Attack = new AttackInfo { ShotPatterns = new[] { new ShotPattern { ProjectileType = bullet, Source = new[] { p.transform } } } } };
        EightDirectionShooting s = p.gameObject.AddComponent<EightDirectionShooting>();
        s.SourcePoint = p.transform;
        // The beam prefab carries a LineRenderer, so the fired beam is later found as the only
        // LineRenderer in the scene.
        s.Beam = Host.CreatePrefab("Beam").AddComponent<LineRenderer>().transform;
        Level();
        Text ammo = UI<Text>("Ammo");
        ammo.gameObject.AddComponent<BeamAmmoText>();
        // Three steps with the stick held right produce exactly one bullet, which Assert.Single
        // below requires.
        Input.SetAxis("Shoot Horizontal", 1);
        Host.Run(3);
        DamageHitbox shot = Assert.Single(All<DamageHitbox>());
        // Right on the stick aims along world -x.
        Assert.True(Vector3.Distance(Vector3.left, shot.Trajectory.normalized) < 0.01f);
        Input.SetAxis("Shoot Horizontal", 0);

        BossMonster boss = Boss(new Vector3(0, 1, 10));
        // One charge of beam ammo: firing once brings it to 0, which the ammo text then shows.
        Player.BeamAmmo = 1;
        Sprite[] frames = { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        LockOnTargetEffects reticle = UI<Image>("Reticle").gameObject.AddComponent<LockOnTargetEffects>();
        reticle.frames = frames;
        reticle.AnimFrames = 2;
        TargetReadout readout = UI<Image>("Readout").gameObject.AddComponent<TargetReadout>();
        readout.frames = frames;
        TargetManager markers = new GameObject("Markers").AddComponent<TargetManager>();
        markers.TargettingObject = Host.CreatePrefab("Marker").transform;
        // Thirty steps with no stick input; charging, the reticle, the ammo text and one marker
        // clone are all checked afterwards.
        Host.Run(30);
        Assert.True(s.Charging);
        Assert.True(reticle.img.enabled);
        Assert.Equal(1, reticle.currentFrame);
        Assert.Equal("1", ammo.text);
        Assert.Single(All<Transform>(), t => t.name == "Marker(Clone)");
        Host.Run(40);

        // A single step of stick up starts the charged beam; the stick is released again before
        // any check.
        Input.SetAxis("Shoot Vertical", 1);
        Host.Step();
        Input.SetAxis("Shoot Vertical", 0);
        Assert.True(s.BeamFiring);
        Host.Run(61);
        // Time stands still while the readout counts up; then the beam goes off.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(3, readout.currentFrame);
        // The shooter has turned to face +z, toward the boss placed at z 10.
        Assert.True(s.transform.forward.z > 0.99f);
        Host.Run(70);
        Assert.False(s.BeamFiring);
        Assert.Equal(0, Player.BeamAmmo);
        // One below the boss's maxHealth of 3, so the one beam took exactly one health.
        Assert.Equal(2f, BossMonster.Health);
        LineRenderer beam = Assert.Single(All<LineRenderer>());
        // The beam ends six units above the boss: (0, 1, 10) + (0, 6, 0) = (0, 7, 10).
        Assert.Equal(boss.transform.position + Vector3.up * 6, beam.GetPosition(1));
        Assert.Equal("0", ammo.text);
    }

    /// <summary>
    /// Runs the boss intro, stuns the boss with normal hits, damages it with beam hits and kills
    /// it, checking the health bar, cleared-level record and explosion.
    /// </summary>
    [Fact]
    public void BossIntroStunBeamDamageAndDeath()
    {
        PlayerTests.Room();
        Level();
        BossHealthManager bar = UI<BossHealthManager>("BossBar");
        bar.BossHealthBar = UI<Image>("Fill").rectTransform;
        bar.BossNameBox = UI<Text>("BossName");
        BossMonster boss = Boss(new Vector3(0, 1, 10));
        boss.isBoss = true;
        boss.DisplayName = "Big";
        GameObject death = Host.CreatePrefab("Death");
        // The death effect spawns the Boom explosion after its 0.1 timer; one Boom clone is
        // checked once the boss is gone.
        TriggerBossExplosion blast = death.AddComponent<TriggerBossExplosion>();
        blast.explosion = Host.CreatePrefab("Boom").transform;
        blast.Timer = 0.1f;
        boss.DeathEffect = death.transform;
        GameObject title = new GameObject("Title"), panel = new GameObject("Panel");
        StartBoss intro = new GameObject("Intro").AddComponent<StartBoss>();
        intro.ques = new[] { new UIQue { Target = title, Delay = 0.5f } };
        intro.Panel = panel;

        // The first step starts the Intro animator state and puts the game into menu mode, with
        // the queued title still hidden.
        Host.Step();
        Assert.True(boss.GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Intro"));
        Assert.True(GameManager.InMenu);
        Assert.False(title.activeSelf);
        Host.Run(35);
        Assert.True(title.activeSelf);
        Host.Run(30);
        Assert.False(GameManager.InMenu);
        // Unity's == null is true for destroyed objects, so this checks that the intro removed
        // both its panel and itself.
        Assert.True(panel == null && intro == null);
        Assert.Equal("Big", bar.BossNameBox.text);

        // Normal hits only drain the stun.
        DamageHitbox hit = UI<DamageHitbox>("Hit");
        // maxStun is 4 and each hit deals 2, so the first hit leaves the boss unstunned and the
        // second stuns it, while health stays at 3.
        hit.Damage = 2;
        // SendMessage calls TakeDamage on the boss object's own components with the hitbox as
        // argument.
        boss.SendMessage("TakeDamage", hit);
        Assert.False(BossMonster.Stunned);
        boss.SendMessage("TakeDamage", hit);
        Assert.True(BossMonster.Stunned);
        Assert.Equal(10f, Camera.main.GetComponent<CameraBase>().FreezeTime);
        Assert.Equal(3f, BossMonster.Health);
        Host.Step();
        Assert.False(boss.GetComponent<AIController>().enabled);

        // The beam takes health; stunned, the stun refills to 2 short of full.
        boss.BroadcastMessage("TakeBossDamage", 1);
        Assert.Equal(2f, BossMonster.Health);
        Assert.Equal(2f, BossMonster.Stun);
        Host.Step();
        // The bar's right anchor is the health fraction, 2 of 3, compared to three decimals.
        Assert.Equal(2f / 3f, bar.BossHealthBar.anchorMax.x, 3);
        Host.Run(70);
        Assert.False(BossMonster.Stunned);
        Assert.True(boss.GetComponent<AIController>().enabled);

        // Cleared first so the check below shows that the boss's death set it.
        LevelUnlockManager.NewClearData = false;
        // Two more beam hits take health from 2 to 0, which records the boss's bossID 11 as the
        // cleared level.
        boss.BroadcastMessage("TakeBossDamage", 1);
        boss.BroadcastMessage("TakeBossDamage", 1);
        Assert.True(LevelUnlockManager.NewClearData);
        Assert.Equal(11, LevelUnlockManager.levelCleared);
        // The boss object outlives the call that killed it and is destroyed within ten steps.
        Assert.False(boss == null);
        Host.Run(10);
        Assert.True(boss == null);
        Assert.Single(All<Transform>(), t => t.name == "Boom(Clone)");
    }

    /// <summary>
    /// Hover and auto targeting pick the box ahead, Strafe locks onto it, and when it is destroyed
    /// the lock passes to the side box while the soft target lets go.
    /// </summary>
    [Fact]
    public void LockOnTakesTheTargetAheadTogglesAndMovesOnWhenItDies()
    {
        Player p = PlayerTests.Room();
        Level();
        LockOnTarget lockOn = p.gameObject.AddComponent<LockOnTarget>();
        AutoTarget auto = p.gameObject.AddComponent<AutoTarget>();
        GameObject marker = new GameObject("LockMarker");
        marker.SetActive(false);
        LockOnTargetEffects fx = marker.AddComponent<LockOnTargetEffects>();
        GameUIController.instance.LockTarget = marker.transform;
        // Both targets are on layer 9: one straight ahead at z 8, one off to the side at (6, 1,
        // 6).
        BoxCollider ahead = Solid(new Vector3(0, 1, 8), 9), side = Solid(new Vector3(6, 1, 6), 9);
        Host.Run(2);
        Assert.True(lockOn.hovering);
        Assert.Same(ahead.transform, lockOn.hoverTarget);
        Assert.Same(ahead.transform, auto.currentTarget);
        p.GetLockOnTarget();
        Assert.Same(ahead.transform, p.currentTarget);

        // One step of Strafe turns the hover into a lock and starts the marker's effect counter at
        // 1.
        Input.SetButton("Strafe", true);
        Host.Step();
        Input.SetButton("Strafe", false);
        Assert.True(lockOn.targetting);
        Assert.Same(ahead.transform, lockOn.currentTarget);
        Assert.Equal(1f, fx.Counter);

        // The lock passes to the one left; the soft target needs a narrow cone.
        Object.Destroy(ahead.gameObject);
        Host.Run(2);
        Assert.Same(side.transform, lockOn.currentTarget);
        Assert.False(auto.targetting);
        // While locked, the shooting direction is the raw offset from the player to the locked
        // box, not a unit vector.
        Assert.Equal(side.transform.position - p.transform.position, p.DetermineShootingDirection(p.transform.position));
        Input.SetButton("Strafe", true);
        Host.Step();
        Assert.False(lockOn.targetting);
    }

    /// <summary>
    /// Fires a damage line along +z twice: first a wall at z 3 stops it short of the target, then
    /// with the wall destroyed it reaches and hurts the target.
    /// </summary>
    [Fact]
    public void HitscanLineDamagesTheFirstTargetUnlessAWallIsNearer()
    {
        Character shooter = Dummy(Vector3.zero), target = Dummy(new Vector3(0, 0, 6));
        BoxCollider wall = Solid(new Vector3(0, 0, 3), 8);
        for (int i = 0; i < 2; i++)
        {
            DamageLine d = new GameObject("Shot", typeof(LineRenderer)).AddComponent<DamageLine>();
            d.Source = shooter.gameObject;
            d.Trajectory = Vector3.forward;
            d.Damage = 4;
            // Mask 1 is layer 0, where the Dummy characters sit; 1 << 8 is the wall's layer.
            d.damageLayers = 1;
            d.destroyLayers = 1 << 8;
            LineRenderer line = d.GetComponent<LineRenderer>();
            Host.Step();
            // Each line removes itself after a single step.
            Assert.True(d == null);
            Assert.Equal(i == 0 ? 10f : 6f, target.HP.currentValue);
            // The end point is the near face of the first unit box hit, half a unit before its
            // centre: 3 − 0.5 = 2.5 for the wall, 6 − 0.5 = 5.5 for the target.
            Assert.Equal(new Vector3(0, 0, i == 0 ? 2.5f : 5.5f), line.GetPosition(1));
            Object.Destroy(wall.gameObject);
            // A step so the wall's destruction has taken effect before the next line is cast.
            Host.Step();
        }
    }

    [Fact]
    public void TriggerWakesTheSpawnerAndTheBarrierFallsWithItsTarget()
    {
        Player p = PlayerTests.Room();
        GameObject at = new GameObject("Spawner");
        // Turned −90 degrees about y, the spawner faces −x, which the spawned grunts take on.
        at.transform.rotation = Quaternion.Euler(0, -90, 0);
        Spawner s = at.AddComponent<Spawner>();
        s.Enemy = Host.CreatePrefab("Grunt").transform;
        Character grunt = s.Enemy.gameObject.AddComponent<Character>();
        grunt.HP = new Meter(1);
        grunt.MOVE_MAX_SPEED = 4;
        // Walk speed is MOVE_MAX_SPEED times this: 4 × 0.5 = 2, so a grunt facing −x walks at −2
        // on x.
        s.SpeedPercentage = 0.5f;
        s.Rate = 0.5f;
        s.Count = 2;
        TriggerEnemies gate = PlayerTests.Box("Gate", "Untagged", new Vector3(0, 1, 6), 2, true).gameObject.AddComponent<TriggerEnemies>();
        // The gate's list starts with a null entry; the spawner in the second slot still has to
        // wake.
        gate.Enemies = new[] { null, at.transform };
        Character guard = Dummy(new Vector3(-5, 1, 0));
        MinibossBarrier barrier = new GameObject("Barrier").AddComponent<MinibossBarrier>();
        barrier.Target = guard.transform;

        // Sixty steps with the player away from the gate leave the spawner asleep.
        Host.Run(60);
        Assert.False(s.Activated);
        p.transform.position = gate.transform.position;
        // Forty steps in the gate give one grunt and sixty more give the second, with Count 2
        // capping the total.
        Host.Run(40);
        Assert.Single(All<Transform>(), t => t.name == "Grunt(Clone)");
        Host.Run(60);
        Transform[] grunts = System.Array.FindAll(All<Transform>(), t => t.name == "Grunt(Clone)");
        Assert.Equal(2, grunts.Length);
        Assert.True(grunts[1].forward.x < -0.99f);
        Assert.Equal(-2f, grunts[1].GetComponent<Character>().WalkMovement.x, 3);

        Assert.False(barrier == null);
        // The barrier is gone once its target is destroyed.
        Object.Destroy(guard.gameObject);
        Host.Run(2);
        Assert.True(barrier == null);
    }

    /// <summary>
    /// Walks the player onto a key, a battery and the beam gun, checks what each gave, then shows
    /// that fresh copies of the taken key and battery remove themselves.
    /// </summary>
    [Fact]
    public void KeyCardBatteryAndBeamGunArePickedUpOnceAndStayTaken()
    {
        Player p = PlayerTests.Room();
        LevelManager lm = Level();
        lm.Batteries = new bool[2];
        p.HasGun = false;
        // A RED key sets index 1 of this four-key array.
        Player.keys = new bool[4];
        Player.BeamAmmo = 0;
        KeyPickup key = PlayerTests.Box("Key", "Untagged", new Vector3(3, 1, 0), 1, true).gameObject.AddComponent<KeyPickup>();
        key.Type = KeyType.RED;
        BatteryPickup cell = PlayerTests.Box("Cell", "Untagged", new Vector3(6, 1, 0), 1, true).gameObject.AddComponent<BatteryPickup>();
        cell.ID = 1;
        BeamGunPickup beamGun = PlayerTests.Box("BeamGun", "Untagged", new Vector3(9, 1, 0), 1, true).gameObject.AddComponent<BeamGunPickup>();
        beamGun.Dialogue = new DialogueNode(DialogueType.TEXT, "Gun", "Got it", null, false);
        Host.Run(2);
        // The player is moved onto each pickup in turn; each one is destroyed within two steps.
        foreach (Component c in new Component[] { key, cell, beamGun })
        {
            p.transform.position = c.transform.position;
            Host.Run(2);
            Assert.True(c == null);
        }
        Assert.True(Player.keys[1]);
        Assert.Equal(1, Player.BeamAmmo);
        Assert.True(p.HasGun);
        Host.Run(2);
        Assert.Equal("Gun", GameUIController.instance.DialogueName.text);

        // Coming back to the room, what was taken is gone at once.
        key = new GameObject("Key").AddComponent<KeyPickup>();
        key.Type = KeyType.RED;
        // The new key and battery match the taken ones by type and ID and are never touched by the
        // player, yet both are gone after one step.
        new GameObject("Cell").AddComponent<BatteryPickup>().ID = 1;
        Host.Step();
        Assert.Empty(All<KeyPickup>());
        Assert.Empty(All<BatteryPickup>());
    }

    // A shot hands its source to a beam and its trajectory to a bee (past the player it drifts).
    [Fact]
    public void Fire_BeamCastsFromTheShotsSourceAfterItsTelegraph_BeeFliesOff()
    {
        GameObject player = new GameObject("Player");
        player.tag = "Player";
        // The player is set far ahead at z 40 and registered directly as Player.instance.
        player.transform.position = new Vector3(0, 0, 40);
        Player.instance = player.transform;
        Character target = Dummy(new Vector3(0, 0, 8));
        GameObject b = Host.CreatePrefab("Beam");
        b.AddComponent<LineRenderer>();
        DamageBeam beam = b.AddComponent<DamageBeam>();
        beam.startSphere = new GameObject("Start").transform;
        beam.endSphere = new GameObject("End").transform;
        // The beam waits 0.2 before it deals damage; the target's HP is still 10 after three
        // steps.
        beam.TelegraphTime = 0.2f;
        beam.damageLayers = 1;
        GameObject bee = Host.CreatePrefab("Bee");
        bee.AddComponent<BeeGuidance>();
        new GameObject("Model", typeof(Animator)).transform.SetParent(bee.transform);

        // One attack with no follow-up, two shot patterns, both fired from the turret itself.
        AttackPattern turret = new GameObject("Turret").AddComponent<AttackPattern>();
        turret.Attacks[0] = new AttackInfo { NextAttack = new int[0], ShotPatterns = new[] {
            new ShotPattern { ProjectileType = b.transform, Source = new[] { turret.transform } },
            new ShotPattern { ProjectileType = bee.transform, Source = new[] { turret.transform } } } };
        turret.Attack(Vector3.forward);
        Host.Run(3);
        beam = Assert.Single(All<DamageBeam>());
        Assert.Same(turret.transform, beam.locationSource);
        // The beam ends on the target's near face: 8 − 0.5 = 7.5.
        Assert.Equal(new Vector3(0, 0, 7.5f), beam.endSphere.position);
        Assert.Equal(10f, target.HP.currentValue);
        Host.Run(30);
        Assert.True(target.HP.currentValue < 10);
        Assert.True(Assert.Single(All<BeeGuidance>()).transform.position.z > 25);
    }

    // A secondary boss stuns and dies by its floor monster's numbers; the fourth death ends the wait.
    [Fact]
    public void SecondaryBoss_StunsAloneAndItsDeathIsCounted()
    {
        PlayerTests.Room();
        LevelManager lm = Level();
        // The mover's health and stun both start full at 4, and its index 0 matches its slot in
        // AdditionalMonsters and the boss's secondary index set below.
        MapMover mover = new MapMover { Health = 4, CurrentHealth = 4, StunHealth = 4, CurrentStun = 4, index = 0, Tracking = true };
        lm.AdditionalMonsters = new[] { mover };
        lm.WaitForTrigger = true;
        BossDeathTracker.BossDeaths = 3;
        SubBossHealthUI ui = UI<SubBossHealthUI>("SubBar");
        ui.BossHealthBar = UI<Image>("Health").rectTransform;
        ui.BossStunBar = UI<Image>("Stun").rectTransform;
        FinalLevelHealthBarManager bars = UI<FinalLevelHealthBarManager>("Bars");
        bars.BonusBars = new GameObject("Bonus").transform;
        bars.MainBar = new GameObject("Main").transform;
        // The main bar starts hidden and the bonus bars shown; the fourth death swaps them.
        bars.MainBar.gameObject.SetActive(false);
        BossMonster boss = Boss(Vector3.zero);
        boss.SecondaryDestructionEffect = Host.CreatePrefab("Pop").transform;
        boss.SetSecondaryIndex(0);

        DamageHitbox hit = UI<DamageHitbox>("Hit");
        // Damage 4 equals the mover's stun of 4, so one hit stuns the mover while the primary
        // boss's static Stunned stays false.
        hit.Damage = 4;
        boss.SendMessage("TakeDamage", hit);
        Assert.True(mover.Stunned);
        Assert.False(BossMonster.Stunned);
        // The stun's hit freeze stops time for 10 frames.
        Host.Run(12);
        Assert.False(boss.GetComponent<AIController>().enabled);
        Assert.True(ui.BossStunBar.anchorMax.x < 0.1f);

        // Two of the mover's 4 health; the stun refills to 4 − 2 = 2, and the health bar then
        // shows 2 / 4 = 0.5.
        boss.BroadcastMessage("TakeBossDamage", 2);
        Assert.Equal(2, mover.CurrentHealth);
        Assert.Equal(2f, mover.CurrentStun);
        Host.Run(2);
        Assert.Equal(0.5f, ui.BossHealthBar.anchorMax.x);
        // The last 2 health kills it, spawning the Pop effect and clearing the level's wait for a
        // trigger.
        boss.BroadcastMessage("TakeBossDamage", 2);
        Host.Run(2);
        Assert.True(boss == null);
        Assert.Single(All<Transform>(), t => t.name == "Pop(Clone)");
        Assert.False(lm.WaitForTrigger);
        Assert.False(bars.BonusBars.gameObject.activeSelf);
        Assert.True(bars.MainBar.gameObject.activeSelf);
    }

    // Its first homing phase runs the turn rate down; the next homing phase steers at the player again.
    [Fact]
    public void Bee_SteersAgainInItsNextHomingPhase()
    {
        GameObject player = new GameObject("Player");
        player.tag = "Player";
        // The player is far behind at z −500, so steering back toward it shows as a clear turn.
        player.transform.position = new Vector3(0, 0, -500);
        Player.instance = player.transform;
        BeeGuidance bee = new GameObject("Bee").AddComponent<BeeGuidance>();
        new GameObject("Model", typeof(Animator)).transform.SetParent(bee.transform);
        bee.LOOP_TIME = 0.5f;
        // Steps until loopTimer goes from non-negative to negative for the second time, which
        // marks the start of the second homing phase.
        for (int homings = 0; homings < 2; )
        {
            bool looping = bee.loopTimer >= 0;
            Host.Step();
            if (looping && bee.loopTimer < 0)
                homings++;
        }
        // The rotation at the start of the second homing phase; thirty steps later it must have
        // turned more than 10 degrees.
        Quaternion start = bee.transform.rotation;
        Host.Run(30);
        Assert.True(Quaternion.Angle(start, bee.transform.rotation) > 10);
    }

    // A melee hitbox with no source still goes when its lifetime runs out.
    [Fact]
    public void MeleeHitboxWithoutSource_GoesWhenItsLifetimeRunsOut()
    {
        DamageHitbox hit = UI<DamageHitbox>("Punch");
        hit.melee = true;
        hit.Lifetime = 0.1f;
        // Ten steps are run, after which the hitbox must have removed itself.
        Host.Run(10);
        Assert.True(hit == null);
    }
}
