using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelManagerTests : GameTest
{
    public LevelManagerTests()
    {
        LevelManager.Reset();
        GameManager.Reset();
        RoomMove.RoomMoveDirection = CARDINALDIRECTIONS.CENTER;
        Host.RegisterScene("LoadingScreen", () => new GameObject("Loading").AddComponent<LoadingScreen>());
    }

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
        g.SetActive(false);
        T c = g.AddComponent<T>();
        set?.Invoke(c);
        g.SetActive(true);
        return c;
    }

    static LevelManager Level(int w, int h, System.Action<LevelManager> set, params RoomLayout[] rooms) =>
        Make<LevelManager>("Level", lm => { lm.FloorSizes = new[] { new Vector2(w, h) }; lm.Rooms = rooms; set?.Invoke(lm); });

    static Player MakePlayer() => Make<Player>("Player", p =>
    {
        p.gameObject.tag = "Player";
        p.gameObject.AddComponent<CharacterController>();
        p.gameObject.AddComponent<RoomMove>();
        p.HP = new Meter(10);
    });

    [Fact]
    public void J14_LeavingByAnEdgeLoadsTheNeighbourRoomAndEntersFromTheOppositeSide()
    {
        System.Action room = () => { Level(2, 1, null, R("RoomA", 0, 0), R("RoomB", 1, 0)); MakePlayer(); };
        Host.RegisterScene("RoomA", room);
        Host.RegisterScene("RoomB", room);
        Host.LoadScene("RoomA");
        LevelManager kept = LevelManager.instance;
        Host.Step();
        Assert.True(LevelManager.Floors[0].Map[0, 0].Explored);

        Player.instance.position = new Vector3(-10.5f, 0, 3);   // past the left edge
        Host.Run(6);

        Assert.Equal("RoomB", SceneManager.GetActiveScene().name);
        Assert.Equal(new Vector2(1, 0), LevelManager.CurrentMapLocation);
        Assert.Same(kept, LevelManager.instance);
        Assert.Equal(8, Player.instance.position.x);   // two units inside the right edge
        Assert.Equal(3, Player.instance.position.z);
        Assert.Equal(CARDINALDIRECTIONS.CENTER, RoomMove.RoomMoveDirection);
        Assert.True(LevelManager.Floors[0].Map[1, 0].Explored);
    }
}
