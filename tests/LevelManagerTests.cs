/*
 * Scene-level tests of the floor map and the state that survives room loads. Each fact registers
 * scene builders with Host, loads a room, steps frames, then checks the statics that LevelManager,
 * GameManager, SpawnManager, MessageEffect and the map UIs expose. Most rooms share one builder
 * per test, so every load rebuilds the whole scene, including a fresh LevelManager. The tests then
 * check that map location, explored cells, deaths, object records and the first manager instance
 * carry across the loads. Make, Level, R and Spot assemble scenes in code, with fields filled
 * before Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelManagerTests : GameTest
{
    /// <summary>
    /// Resets the statics again after GameTest's own resets and clears RoomMoveDirection, a static
    /// that an earlier test may have left pointing at an exit.
    /// </summary>
    public LevelManagerTests()
    {
        LevelManager.Reset();
        GameManager.Reset();
        RoomMove.RoomMoveDirection = CARDINALDIRECTIONS.CENTER;
        // Gives the LoadingScreen scene name a builder holding only a LoadingScreen component, for
        // room changes that load a scene by that name.
        Host.RegisterScene("LoadingScreen", () => new GameObject("Loading").AddComponent<LoadingScreen>());
    }

    /// <summary>
    /// Builds the layout for grid cell (x, y). Doors is set only when exactly four door types are
    /// given; otherwise the layout keeps its own default, as in R("RoomA", 0, 0).
    /// </summary>
    static RoomLayout R(string scene, int x, int y, params KeyType[] doors)
    {
        var r = new RoomLayout { SceneName = scene, X = x, Y = y };
        if (doors.Length == 4) r.Doors = doors;
        return r;
    }

    // A scene object: its fields are set before Awake, as a scene file does.
    static T Make<T>(string name, System.Action<T> set = null) where T : Component
    {
        var g = new GameObject(name);
        // AddComponent on an inactive object does not run Awake. The object stays inactive until
        // set has filled the fields, so activation runs Awake with the test's values in place.
        g.SetActive(false);
        T c = g.AddComponent<T>();
        set?.Invoke(c);
        g.SetActive(true);
        return c;
    }

    /// <summary>
    /// One floor of w by h cells listing the given rooms. set runs after FloorSizes and Rooms are
    /// assigned, so a test can replace Monster or change its timers.
    /// </summary>
    static LevelManager Level(int w, int h, System.Action<LevelManager> set, params RoomLayout[] rooms) =>
        Make<LevelManager>("Level", lm => { lm.FloorSizes = new[] { new Vector2(w, h) }; lm.Rooms = rooms; set?.Invoke(lm); });

    /// <summary>
    /// The player needs the Player tag, a CharacterController to move, a RoomMove for edge exits
    /// and a 10-point HP meter.
    /// </summary>
    static Player MakePlayer() => Make<Player>("Player", p =>
    {
        p.gameObject.tag = "Player";
        p.gameObject.AddComponent<CharacterController>();
        p.gameObject.AddComponent<RoomMove>();
        p.HP = new Meter(10);
    });

    [Fact]
    public void LeavingByAnEdgeLoadsTheNeighbourRoomAndEntersFromTheOppositeSide()
    {
        // Both rooms use this builder, so RoomB gets its own LevelManager. StartTimer 100 keeps
        // the floor monster asleep: at 1/60 per frame that is 6000 frames.
        System.Action room = () => { Level(2, 1, lm => lm.Monster.StartTimer = 100, R("RoomA", 0, 0), R("RoomB", 1, 0)); MakePlayer(); };
        Host.RegisterScene("RoomA", room);
        Host.RegisterScene("RoomB", room);
        Host.LoadScene("RoomA");
        LevelManager kept = LevelManager.instance;
        // One frame after the load, the starting cell (0,0) is expected to be marked explored.
        Host.Step();
        Assert.True(LevelManager.Floors[0].Map[0, 0].Explored);

        Player.instance.position = new Vector3(-10.5f, 0, 3);   // past the left edge
        // Six frames for the edge exit to load and build RoomB.
        Host.Run(6);

        Assert.Equal("RoomB", SceneManager.GetActiveScene().name);
        // The copy of the manager in RoomB stands aside: the monsters' clock runs once a frame.
        float start = kept.Monster.StartTimer;
        // With one manager ticking, a single step takes 100 to about 99.9833. A second ticking
        // manager would take twice that, which the 4-decimal check would catch.
        Host.Step();
        Assert.Equal(start - 1f / 60f, kept.Monster.StartTimer, 4);
        // Leaving past x = -10.5 moves the map location from (0,0) to (1,0) on this floor.
        Assert.Equal(new Vector2(1, 0), LevelManager.CurrentMapLocation);
        Assert.Same(kept, LevelManager.instance);
        Assert.Equal(8, Player.instance.position.x);   // two units inside the right edge
        Assert.Equal(3, Player.instance.position.z);
        // Once the player is placed, the exit direction is expected to be cleared back to CENTER.
        Assert.Equal(CARDINALDIRECTIONS.CENTER, RoomMove.RoomMoveDirection);
        Assert.True(LevelManager.Floors[0].Map[1, 0].Explored);
    }

    /// <summary>
    /// Unlike Make, this adds the component to an active object, so its Awake runs at once. The
    /// optional parent lets a Text sit under a MessageEffect or a map node.
    /// </summary>
    static T UI<T>(string name, Transform parent = null) where T : Component
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent);
        return g.AddComponent<T>();
    }

    static Transform Prefab(string name) => Host.CreatePrefab(name).transform;

    static GameObject Spot(string name, float x, float z)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, 0, z);
        return g;
    }

    [Fact]
    public void FloorMonsterChasesAcrossTheGridWarnsAndEntersThePlayersRoom()
    {
        Transform beast = Prefab("Beast"), smoke = Prefab("Smoke"), blast = Prefab("Blast");
        Host.RegisterScene("RoomA", () =>
        {
            Level(3, 1, lm =>
            {
                // A 3-by-1 floor with the monster in cell (2,0), two cells from the player's
                // (0,0). StartTimer 0.1 is about six frames at 1/60, so it wakes within the first
                // twelve. The dialogue fields supply the lines the HUD shows.
                lm.Monster = new MapMover(new Vector2(2, 0))
                {
                    name = "Beast", StartTimer = 0.1f, MoveRate = 1, ChaseDistance = 2, SpawnObject = beast, SpawnEffect = smoke,
                    SpawnDialogue = "awake", TrailDialogue = new[] { "trail" }, ArriveDialogue = new[] { "here" }, LostDialogue = new[] { "lost" },
                };
                // A second mover that only sleeps, to show that every mover's timer is ticked and
                // that pausing stops them all.
                lm.AdditionalMonsters = new[] { new MapMover(new Vector2(2, 0)) { StartTimer = 100, index = 0 } };
            }, R("RoomA", 0, 0), R("RoomB", 1, 0), R("RoomC", 2, 0));
            // The player here is only a marker with RoomMove at the origin, with no Player
            // component.
            Spot("Player", 0, 0).AddComponent<RoomMove>();
            var hud = Make<GameUIController>("HUD", h =>
            {
                h.DialogueOnly = true;
                // The warning sound is checked through this AudioSource's lastOneShot.
                h.gameObject.AddComponent<AudioSource>();
                h.PromptBox = UI<Text>("Prompt"); h.DialogueName = UI<Text>("Name"); h.DialogueText = UI<Text>("Text"); h.DialoguePrompt = UI<Text>("More");
                h.DialogueBox = UI<Image>("Box").rectTransform; h.PortraitBox = UI<Image>("Portrait").rectTransform;
            });
            var msg = new GameObject("Message").AddComponent<MessageEffect>();
            // The message text is read back through textBoxes[0], so the MessageEffect gets one
            // child Text.
            UI<Text>("Line", msg.transform);
            Make<SpawnManager>("Spawns", sm =>
            {
                // The spawn points sit nine units out on each side. A monster entering from the
                // east is expected at E, (9, 0, 0).
                sm.NorthSpawner = Spot("N", 0, 9).transform; sm.SouthSpawner = Spot("S", 0, -9).transform;
                sm.WestSpawner = Spot("W", -9, 0).transform; sm.EastSpawner = Spot("E", 9, 0).transform;
                sm.CenterSpawner = Spot("C", 0, 0).transform;
                // North, south and west share one door marker. Only the east door is tested, so
                // only it gets a collider and a Door.
                sm.NorthDoor = sm.SouthDoor = sm.WestDoor = Spot("Door", 0, 0).transform;
                sm.EastDoor = Spot("East door", 10, 0).transform;
                sm.EastDoor.gameObject.AddComponent<BoxCollider>();
                sm.EastDoor.gameObject.AddComponent<Door>();
            });
            // The seal is expected to break when the monster wakes, leaving exactly one Blast
            // clone.
            Make<DestroyOnMonster>("Seal", d => d.SpawnExplosion = blast);
        });
        Host.LoadScene("RoomA");
        LevelManager lm = LevelManager.instance;
        Host.Run(12);
        Assert.Empty(Object.FindObjectsOfType<DestroyOnMonster>());             // its seal broke when it woke
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("Blast"));
        Assert.Contains("Released", MessageEffect.instance.textBoxes[0].text);
        Assert.Equal("Beast", GameUIController.instance.DialogueName.text);
        // Sixty more frames are expected to move the monster one cell, from (2,0) to (1,0).
        Host.Run(60);
        Assert.Equal(new Vector2(1, 0), lm.Monster.Location);                   // one step towards the player
        bool was = false;
        int blinks = 0, sounds = 0;
        // Each frame installs a fresh AudioClip, so a lastOneShot match proves the sound played in
        // that same frame. Blinks count the frames where the east spawner turns from hidden to
        // shown. The loop ends once the monster reaches the player's cell, or after 60 frames.
        for (int i = 0; i < 60 && lm.Monster.Location != Vector2.zero; i++)
        {
            AudioClip sound = SpawnManager.instance.WarningSound = new AudioClip();
            Host.Step();
            bool shown = SpawnManager.instance.EastSpawner.gameObject.activeSelf;
            if (shown && !was) blinks++;
            if (GameUIController.instance.GetComponent<AudioSource>().lastOneShot == sound) sounds++;
            was = shown;
        }
        Assert.True(blinks > 0);
        Assert.Equal(blinks, sounds);                                          // one warning sound a blink
        Assert.Equal(Vector2.zero, lm.Monster.Location);
        // One frame after arriving, the monster's prefab is spawned in the player's room.
        Host.Step();
        Transform entered = Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("Beast"));
        Assert.Equal(new Vector3(9, 0, 0), entered.position);                   // through the east door
        // The east door stays active with its collider disabled, letting the monster through.
        Assert.False(SpawnManager.instance.EastDoor.GetComponent<BoxCollider>().enabled);
        Assert.True(SpawnManager.instance.EastDoor.gameObject.activeSelf);
        Assert.True(lm.AdditionalMonsters[0].StartTimer < 100);                 // every mover is ticked

        // Paused, the clock stops.
        GameManager.InMenu = true;
        // With InMenu set, ten frames must leave the sleeping mover's timer exactly unchanged.
        float t0 = lm.AdditionalMonsters[0].StartTimer;
        Host.Run(10);
        Assert.Equal(t0, lm.AdditionalMonsters[0].StartTimer);
    }

    /// <summary>
    /// A crate with 1 HP, so a single point of damage destroys it. Its PersistantObject is a child,
    /// which is why lookups go through transform.parent.
    /// </summary>
    static PersistantObject Crate(int id)
    {
        var c = Make<ObjectBase>("Crate" + id, o => o.HP = new Meter(1));
        return Make<PersistantObject>("Tag", p => { p.ID = id; p.transform.SetParent(c.transform); });
    }

    /// <summary>
    /// Returns null when no PersistantObject in the scene has that ID.
    /// </summary>
    static PersistantObject ById(int id) => System.Array.Find(Object.FindObjectsOfType<PersistantObject>(), p => p.ID == id);

    [Fact]
    public void DestroyedObjectsStayGoneAndFlagsAreKeptPerRoom()
    {
        System.Action room = () =>
        {
            Level(2, 1, lm => lm.Monster.StartTimer = 100, R("RoomA", 0, 0), R("RoomB", 1, 0));
            var cam = new GameObject("Camera") { tag = "MainCamera" };
            cam.AddComponent<Camera>();
            Crate(5); Crate(6); Crate(-2);
        };
        Host.RegisterScene("RoomA", room);
        Host.RegisterScene("RoomB", room);
        Host.LoadScene("RoomA");
        Host.Step();
        ById(5).transform.parent.GetComponent<ObjectBase>().TakeDamage(1);
        // Destroying this negative-ID object is not expected to be remembered: it is found again
        // after the return to RoomA.
        ById(-1).transform.parent.GetComponent<ObjectBase>().TakeDamage(1);     // a temporary object
        ById(6).SetFlag(0, true);
        // Flags are three-state. Index 1 was never set, so it reads DEFAULT rather than FALSE.
        Assert.Equal(FLAGSTATE.DEFAULT, ById(6).GetFlag(1));

        // The location is moved by hand before GoToLevel. RoomB's records then belong to cell
        // (1,0) and stay apart from RoomA's at (0,0).
        LevelManager.CurrentMapLocation = new Vector2(1, 0);
        GameManager.GoToLevel("RoomB");
        Host.Run(5);
        Assert.NotNull(ById(5));                                                 // RoomB keeps its own
        Assert.Equal(FLAGSTATE.DEFAULT, ById(6).GetFlag(0));

        LevelManager.CurrentMapLocation = Vector2.zero;
        GameManager.GoToLevel("RoomA");
        Host.Run(5);
        Assert.Null(ById(5));
        Assert.NotNull(ById(-1));
        Assert.Equal(FLAGSTATE.TRUE, ById(6).GetFlag(0));
        // Setting false stores FALSE, which is distinct from the untouched DEFAULT.
        ById(6).SetFlag(0, false);
        Assert.Equal(FLAGSTATE.FALSE, ById(6).GetFlag(0));
        int id = ById(6).GetID();
        // GetID is expected to return values above 127 that rise by one on each call, so two calls
        // never match.
        Assert.True(id > 127 && ById(6).GetID() == id + 1);
    }

    [Fact]
    public void MiniMapShowsTheWindowAroundThePlayerWithDoorsAndTheMonster_AndThe3DMapMarksTheRoom()
    {
        var k = KeyType.NODOOR;
        Host.RegisterScene("RoomA", () =>
        {
            // The monster waits in cell (2,1), east of the player's room at the centre (1,1).
            // MoveTimer 2 of MoveRate 4 is half the wait, expected to show the middle of three
            // timer frames.
            Level(3, 3, lm => lm.Monster = new MapMover(new Vector2(2, 1)) { StartTimer = 100, MoveRate = 4, MoveTimer = 2 },
                R("RoomA", 1, 1, KeyType.NONE, k, KeyType.RED, k), R("RoomB", 2, 1));
            Spot("Player", 0, 0).AddComponent<RoomMove>();
            Make<MapUIManager>("MiniMap", m =>
            {
                // Nine nodes form a 3-by-3 window centred on the player's cell: node 4 is the
                // centre, node 5 is east (2,1), and node 0 is an empty cell. Each node sits at x =
                // i, so the skull's position must equal the east node's.
                m.Nodes = new MapUINode[9];
                for (int i = 0; i < 9; i++)
                {
                    m.Nodes[i] = UI<MapUINode>("Node" + i);
                    m.Nodes[i].NodeImage = UI<Image>("Room", m.Nodes[i].transform);
                    m.Nodes[i].Doors = new[] { UI<Image>("D"), UI<Image>("D"), UI<Image>("D"), UI<Image>("D") };
                    m.Nodes[i].transform.position = new Vector3(i, 0, 0);
                }
                m.Current = new Sprite(); m.Explored = new Sprite(); m.Unexplored = new Sprite();
                m.UnlockedDoor = Color.white; m.RedDoor = Color.red;
                m.SkullIcon = UI<Image>("Skull").rectTransform;
                m.BossTimer = UI<Image>("Timer");
                m.TimerFrames = new[] { new Sprite(), new Sprite(), new Sprite() };
                m.AdditionalBossTimers = new RectTransform[0];
            });
            Make<MapManager>("Map3D", m =>
            {
                m.CurrentColor = Color.red; m.UnexploredColor = Color.blue;
                // RoomA's node is expected to become CURRENT. RoomC, previously CURRENT, becomes
                // EXPLORED, and RoomB, UNDISCOVERED, stays hidden.
                m.nodes = new MapNode3D[3];
                foreach (var (i, room, state) in new[] { (0, "RoomA", MapNodeState.UNEXPLORED), (1, "RoomB", MapNodeState.UNDISCOVERED), (2, "RoomC", MapNodeState.CURRENT) })
                    m.nodes[i] = new MapNode3D { CorrespondingRoom = room, currentState = state, VisualObject = Make<Renderer>("Cube").transform };
            });
        });
        Host.LoadScene("RoomA");
        Host.Run(2);
        MapUIManager map = Object.FindObjectOfType<MapUIManager>();
        MapUINode here = map.Nodes[4], east = map.Nodes[5];
        Assert.Same(map.Current, here.NodeImage.sprite);
        Assert.True(here.Doors[0].enabled && here.Doors[2].enabled && !here.Doors[1].enabled);
        Assert.Equal(Color.red, here.Doors[2].color);
        Assert.Same(map.Unexplored, east.NodeImage.sprite);
        Assert.False(map.Nodes[0].NodeImage.enabled);                           // no room in that cell
        Assert.True(map.SkullIcon.gameObject.activeSelf);
        Assert.Equal(east.NodeImage.rectTransform.position, map.SkullIcon.position);
        Assert.Same(map.TimerFrames[1], map.BossTimer.sprite);                  // half of the wait gone

        MapManager map3 = Object.FindObjectOfType<MapManager>();
        Assert.Equal(MapNodeState.CURRENT, map3.nodes[0].currentState);
        Assert.Equal(MapNodeState.EXPLORED, map3.nodes[2].currentState);
        Assert.Equal(Color.red, map3.nodes[0].VisualObject.GetComponent<Renderer>().material.color);
        Assert.False(map3.nodes[1].VisualObject.gameObject.activeSelf);
        Assert.NotEqual(Vector3.one, map3.nodes[0].VisualObject.localScale);    // the current room pulses
    }

    [Fact]
    public void GameOverInACheckpointLevelCountsTheDeathAndGoesBackToTheCheckpoint_HardResetStartsAfresh()
    {
        System.Action room = () =>
        {
            // LevelCheckpoints makes a game over return to the saved checkpoint instead of
            // restarting.
            Level(2, 1, lm => { lm.LevelCheckpoints = true; lm.Monster.StartTimer = 100; }, R("RoomA", 0, 0), R("RoomB", 1, 0));
            Make<GameManager>("GameManager");
            MakePlayer();
        };
        Host.RegisterScene("RoomA", room);
        Host.RegisterScene("RoomB", room);
        Host.LoadScene("RoomA");
        LevelManager kept = LevelManager.instance;
        GameManager.CheckpointActive = true;
        GameManager.CheckpointLocation = new Vector3(3, 1, 2);
        // Saved while in RoomA at cell (0,0), so the checkpoint records both the room and the
        // position (3, 1, 2).
        GameManager.Save(false);                                                 // a checkpoint in RoomA
        LevelManager.CurrentMapLocation = new Vector2(1, 0);
        Host.LoadScene("RoomB");
        // With Timer 0 the game over acts within the five frames that follow.
        Make<GameOverReset>("GameOver", g => g.Timer = 0);
        Host.Run(5);
        Assert.Equal("RoomA", SceneManager.GetActiveScene().name);
        Assert.Equal(Vector2.zero, LevelManager.CurrentMapLocation);
        Assert.Equal(1, LevelManager.Deaths);
        Assert.Same(kept, LevelManager.instance);
        Assert.Equal(3, Player.instance.position.x);
        Assert.Equal(2, Player.instance.position.z);

        // A hard reset is expected to drop the kept manager and its death count; the next room
        // then builds a new LevelManager.
        GameManager.HardResetLevel();
        Host.Run(5);
        Assert.NotSame(kept, LevelManager.instance);
        Assert.NotNull(LevelManager.instance);
        Assert.Equal(0, LevelManager.Deaths);
    }
}
