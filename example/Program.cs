using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The start: it does the engine's part only. It builds one room of the game in code (what a scene
// file would hold), loads it, feeds a short input script (what a player's hands would do) and prints
// what the game's own classes make of it.
static class Program
{
    // From its frame on, each line holds: Move Horizontal, Move Vertical, Jump, Shoot
    static readonly (int frame, float h, float v, bool jump, bool shoot)[] script = {
        (0, 0, 0, false, false),    // stand and land on the floor
        (30, 0, 1, false, false),   // walk forward over the pick-up
        (90, 0, 0, false, false),
        (100, 0, 0, true, false),   // jump
        (120, 0, 0, false, false),
        (160, 0, 0, false, true),   // shoot ahead, in bursts that leave the gun time to reload
        (260, 0, 0, false, false),
        (340, 0, 0, false, true),
        (440, 0, 0, false, false),
        (480, 1, 0, false, false),  // walk right
        (540, 0, 0, false, false),
    };
    const int Frames = 600;

    static readonly List<GameObject> built = new List<GameObject>();
    static Player player;
    static Character soldier;
    static HealthBar healthBar;

    static void Main()
    {
        Random.InitState(1);    // the same run every time
        Host.RegisterScene("Room", BuildRoom);
        Host.LoadScene("Room");
        for (int frame = 1; frame <= Frames; frame++)
        {
            foreach (var s in script)
            {
                if (s.frame > frame) break;
                Input.SetAxis("Move Horizontal", s.h);
                Input.SetAxis("Move Vertical", s.v);
                Input.SetButton("Jump", s.jump);
                Input.SetAxis("Shoot", s.shoot ? 1 : 0);
                Input.SetButton("Shoot", s.shoot);
            }
            Host.Step();
            if (frame % 30 == 0) Print(frame);
        }
    }

    static void Print(int frame)
    {
        string enemy = soldier == null ? "down" : soldier.GetComponent<AIController>().State
            + (soldier.GetComponent<AttackPattern>().AttackInProgress() ? " attacking" : "") + " at " + soldier.transform.position + " HP " + soldier.HP.currentValue;
        Debug.Log("frame " + frame.ToString().PadLeft(3) + "  player " + player.transform.position + " HP " + player.HP.currentValue + "/" + player.HP.baseValue
            + " (HUD pips " + healthBar.Pips.FindAll(p => p.enabled).Count + ")  score " + Player.Score + "  clip " + player.GetComponent<Gun>().CurrentGun.clip.currentValue
            + "  soldier " + enemy);
    }

    // A scene object, kept inactive until the whole room is built: as a scene file does, every field
    // is set before the first Awake.
    static GameObject Make(string name, string tag, Vector3 at, params System.Type[] components)
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        g.tag = tag;
        g.transform.position = at;
        foreach (System.Type t in components)
            g.AddComponent(t);
        built.Add(g);
        return g;
    }

    static T Part<T>(string name, GameObject parent) where T : Component
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent.transform);
        return g.AddComponent<T>();
    }

    // A projectile prefab: a small trigger on the Ignore Raycast layer flying on its Rigidbody,
    // hurting what is on the given layers.
    static ShotPattern Shot(string name, int hits, Transform source)
    {
        GameObject b = Host.CreatePrefab(name);
        b.layer = 2;
        SphereCollider c = b.AddComponent<SphereCollider>();
        c.radius = 0.2f;
        c.isTrigger = true;
        b.AddComponent<Rigidbody>().useGravity = false;
        b.AddComponent<DamageHitbox>().damageLayers = hits;
        return new ShotPattern { ProjectileType = b.transform, Source = new[] { source }, ProjectileSpeed = 20, ProjectileKnockback = 5, ProjectileLifetime = 1.5f };
    }

    static void BuildRoom()
    {
        Make("Floor", "Untagged", new Vector3(0, -1, 0), typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(40, 2, 40);
        Make("GameManager", "Untagged", Vector3.zero, typeof(GameManager));
        LevelManager level = Make("LevelManager", "Untagged", Vector3.zero, typeof(LevelManager)).GetComponent<LevelManager>();
        level.RoomBounds = new Rect(-10, -10, 20, 20);
        level.FloorSizes = new[] { new Vector2(1, 1) };
        level.Rooms = new[] { new RoomLayout { SceneName = "Room" } };
        level.Monster.StartTimer = 1000;    // the floor monster sleeps through this short run

        GameObject cam = Make("Main Camera", "MainCamera", new Vector3(0, 6, -8), typeof(Camera), typeof(AudioSource), typeof(MultiCamera), typeof(DialogueHandler));
        cam.transform.rotation = Quaternion.Euler(30, 0, 0);
        MultiCamera camera = cam.GetComponent<MultiCamera>();
        camera.horizontalAxis = "Mouse X";
        camera.verticalAxis = "Mouse Y";

        GameObject p = Make("Player", "Player", new Vector3(0, 1, 0), typeof(CharacterController), typeof(AudioSource), typeof(LockOnTarget),
            typeof(Player), typeof(ControlSwitcher), typeof(Gun), typeof(ShootForward));
        Part<Animator>("Model", p);
        camera.Target = p.transform;
        player = p.GetComponent<Player>();
        player.isPlayer = true;
        player.HP = new Meter(5);
        player.MOVE_MAX_SPEED = player.AIR_MAX_SPEED = 5;
        player.MOV_ACC = 40;
        player.AIR_ACC = 20;
        player.MOV_FRIC = 20;
        player.AIR_FRIC = 5;
        player.KNOCKBACK_FRIC = 30;
        player.JumpForce = 120;
        player.DeathEffect = Host.CreatePrefab("Death effect").transform;
        // The schemes by ControlSwitcher's index: walk, strafe (while shooting), lock-on, ladder, wall.
        ControlSwitcher switcher = p.GetComponent<ControlSwitcher>();
        switcher.controllers = new MovementBase[] { p.AddComponent<CardinalDirectionMovement>(), p.AddComponent<CardinalDirectionMovement>(),
            p.AddComponent<CardinalDirectionMovement>(), p.AddComponent<LadderMovement>(), p.AddComponent<ClimbingMovement>() };
        foreach (MovementBase m in switcher.controllers)
        {
            m.controller = player;
            m.enabled = m == switcher.controllers[0];
            if (m is CardinalDirectionMovement walk) walk.FrontDirection = Vector3.forward;
        }
        Gun gun = p.GetComponent<Gun>();
        gun.reloadSfx = p.GetComponent<AudioSource>();
        gun.CurrentGun = new GunData { clip = new Meter(6), reloadTime = new Meter(1),
            Attack = new AttackInfo { CoolDown = 0.25f, ShotPatterns = new[] { Shot("Bullet", 1 << 9, p.transform) } } };

        // The enemy, on layer 9 where lock-on and the player's bullets look for targets.
        GameObject e = Make("Soldier", "Untagged", new Vector3(0, 1, 12), typeof(CharacterController), typeof(AudioSource), typeof(Character), typeof(AttackPattern), typeof(EnemySoldier));
        e.layer = 9;
        e.transform.rotation = Quaternion.Euler(0, 180, 0);
        soldier = e.GetComponent<Character>();
        soldier.HP = new Meter(3);
        soldier.PointValue = 100;
        soldier.MOVE_MAX_SPEED = 3;
        soldier.MOV_ACC = 20;
        soldier.MOV_FRIC = 10;
        soldier.KNOCKBACK_FRIC = 30;
        e.GetComponent<AttackPattern>().Attacks[0] = new AttackInfo { TelegraphTimer = 0.5f, CoolDown = 0.2f, AttackRate = 1.5f, NextAttack = new int[0],
            ShotPatterns = new[] { Shot("Enemy bullet", 1, e.transform) } };

        GameObject pickUp = Make("Max HP up", "PowerUp", new Vector3(0, 1, 2.5f), typeof(BoxCollider), typeof(PowerUp));
        pickUp.GetComponent<BoxCollider>().isTrigger = true;
        pickUp.GetComponent<PowerUp>().Type = POWERUPTYPE.MAX_HEALTH;
        pickUp.GetComponent<PowerUp>().Amount = 1;

        GameObject hud = Make("HUD", "Untagged", Vector3.zero, typeof(AudioSource), typeof(GameUIController), typeof(HealthBar));
        GameUIController ui = hud.GetComponent<GameUIController>();
        ui.PromptBox = Part<Text>("Prompt", hud);
        ui.DialogueBox = (RectTransform)Part<Image>("Dialogue box", hud).transform;
        ui.DialogueName = Part<Text>("Name", ui.DialogueBox.gameObject);
        ui.DialogueText = Part<Text>("Text", ui.DialogueBox.gameObject);
        ui.DialoguePrompt = Part<Text>("Press", ui.DialogueBox.gameObject);
        ui.PortraitBox = (RectTransform)Part<Image>("Portrait", hud).transform;
        ui.HoverTarget = Part<Image>("Hover marker", hud).transform;
        ui.LockTarget = Part<Image>("Lock marker", hud).transform;
        cam.GetComponent<DialogueHandler>().UI = Part<Image>("Cutscene text box", hud).gameObject;
        healthBar = hud.GetComponent<HealthBar>();
        for (int i = 0; i < 8; i++)
            healthBar.Pips.Add(Part<Image>("Pip", hud));

        foreach (GameObject g in built)
            g.SetActive(true);
    }
}
