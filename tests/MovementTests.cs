using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;

public class MovementTests : GameTest
{
    readonly ITestOutputHelper o;
    public MovementTests(ITestOutputHelper o) { this.o = o; }

    static T Scheme<T>(out Player p) where T : MovementBase
    {
        p = PlayerTests.Room();
        ControlSwitcher sw = p.GetComponent<ControlSwitcher>();
        sw.controllers[0].enabled = false;
        T m = p.gameObject.AddComponent<T>();
        sw.controllers[0] = m;
        return m;
    }
    static GameUIController Hud()
    {
        GameObject hud = new GameObject("HUD");
        hud.SetActive(false);
        GameUIController ui = hud.AddComponent<GameUIController>();
        ui.DialogueOnly = true;
        ui.PromptBox = hud.AddComponent<Text>();
        ui.LockTarget = new GameObject("Reticle").transform;
        ui.LockTarget.gameObject.AddComponent<LockOnTargetEffects>().enabled = false;
        hud.SetActive(true);
        return ui;
    }
    void L(Player p, string s) { o.WriteLine(s + " " + p.transform.position + " rot " + p.transform.eulerAngles + " wm " + p.WalkMovement + " rs " + p.rotationSpeed); }

    [Fact]
    public void S5()
    {
        Player p = PlayerTests.Room();
        Hud();
        LockOnTarget lockOn = p.gameObject.AddComponent<LockOnTarget>();
        ControlSwitcher sw = p.GetComponent<ControlSwitcher>();
        sw.controllers[2].enabled = true;
        LockOnControls m = p.gameObject.AddComponent<LockOnControls>();
        m.enabled = false;
        sw.controllers[2].enabled = false;
        sw.controllers[2] = m;
        BoxCollider enemy = PlayerTests.Box("Enemy", "Enemy", new Vector3(0, 1, 8), 1, false);
        enemy.gameObject.layer = 9;
        Host.Run(2);
        Input.SetButton("Strafe", true); Host.Step(); Input.SetButton("Strafe", false);
        Input.SetAxis("Move Horizontal", 1);
        Host.Run(60); L(p, "J5 " + lockOn.targetting + " " + m.enabled + " " + lockOn.currentTarget);
        Input.SetButton("Strafe", true); Host.Step(); Input.SetButton("Strafe", false);
        Host.Run(2); L(p, "J5 " + lockOn.targetting + " " + m.enabled + " " + sw.controllers[0].enabled);
    }

    [Fact]
    public void S13()
    {
        Player p = PlayerTests.Room();
        Hud();
        BoxCollider sensor = PlayerTests.Box("Sensor", "Untagged", p.transform.position, 3, true);
        sensor.gameObject.AddComponent<InteractiveSensor>();
        sensor.transform.SetParent(p.transform);
        GameObject e = PlayerTests.Box("Elevator", "Interactive", new Vector3(0, 1, 2), 2, true).gameObject;
        e.SetActive(false);
        ElevatorOperation lift = e.AddComponent<ElevatorOperation>();
        lift.CallTime = 0.5f;
        lift.LeftDoor = new GameObject("L").transform;
        lift.RightDoor = new GameObject("R").transform;
        lift.SolidCollider = PlayerTests.Box("Door", "Untagged", new Vector3(0, 1, 3.5f), 1, false).transform;
        lift.Target = new GameObject("Top").transform;
        lift.Target.position = new Vector3(10, 1, 10);
        PlayerTests.Box("Inside", "Untagged", new Vector3(0, 1, 6), 2, true).gameObject.AddComponent<ElevatorTrigger>().transform.SetParent(e.transform);
        e.SetActive(true);
        Input.SetAxis("Move Vertical", 1);
        Host.Run(20); L(p, "J13 " + lift.State + " " + p.onInteractive);
        Input.SetButton("Select", true); Host.Step(); Input.SetButton("Select", false);
        for (int i = 0; i < 10; i++) { Host.Run(10); L(p, "J13 " + lift.State + " " + lift.LeftDoor.position); }
    }

    [Fact]
    public void S15()
    {
        Player p = PlayerTests.Room();
        PlayerTests.Box("Hole", "Untagged", new Vector3(2, 1, 0), 1, true).gameObject.AddComponent<PitTrigger>();
        Host.Run(2);
        Input.SetAxis("Move Horizontal", 1);
        Host.Run(30); L(p, "J15 " + p.HP.currentValue);

        GameObject en = new GameObject("Enemy"); en.SetActive(false); en.tag = "Enemy";
        en.transform.position = new Vector3(-5, 5, 5);
        en.AddComponent<CharacterController>();
        Character c = en.AddComponent<Character>(); c.HP = new Meter(1);
        en.SetActive(true);
        PitEffects water = PlayerTests.Box("Water", "Pit", new Vector3(-5, 0.5f, 5), 2, true).gameObject.AddComponent<PitEffects>();
        water.SplashEffect = Host.CreatePrefab("Splash").transform;
        Host.Run(60);
        o.WriteLine("enemy " + (c == null) + " splash " + string.Join(",", System.Array.ConvertAll(Object.FindObjectsOfType<Transform>(), t => t.name + t.position)));
    }
}
