using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The level's settings and the state that outlives its room scenes. The first LevelManager of a
/// level is kept from room to room, so its monsters, batteries and keys carry on; the copies in
/// the other room scenes remove themselves.
/// </summary>
public class LevelManager : MonoBehaviour {
	public static LevelManager instance;
	public static Map2D[] Floors;
	public static int CurrentFloor;
	public static Vector2 CurrentMapLocation;
	public static int Deaths;

	// Player.Start and RoomMove place the player by it; rooms are centred on the origin.
	public Rect RoomBounds = new Rect(-10, -10, 20, 20);
	public MapMover Monster = new MapMover();
	public MapMover[] AdditionalMonsters = new MapMover[0];
	public bool WaitForTrigger;
	public bool LevelCheckpoints;
	// By BatteryPickup.ID.
	public bool[] Batteries = new bool[0];
	// By KeyType.
	public bool[] Keys = new bool[4];
	// Each floor's size (width, length) and the rooms on the floors.
	public Vector2[] FloorSizes = new Vector2[] { new Vector2(3, 3) };
	public RoomLayout[] Rooms = new RoomLayout[0];

	void Awake () {
		bool sameLevel = InCurrentRoom();
		if (instance != null && instance != this) {
			// A room of the level already running keeps the manager it has.
			if (sameLevel) {
				Destroy(gameObject);
				return;
			}
			Destroy(instance.gameObject);
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		if (!sameLevel) {
			StartLevel();
		}
	}

	// Builds the floors from the layout; the level starts in the room of the scene loaded.
	void StartLevel () {
		Floors = new Map2D[FloorSizes.Length];
		for (int i = 0; i < Floors.Length; i++) {
			Floors[i] = new Map2D((int)FloorSizes[i].x, (int)FloorSizes[i].y);
		}
		foreach (RoomLayout room in Rooms) {
			Floors[room.Floor].AddRoom(room.SceneName, room.X, room.Y);
			Floors[room.Floor].Map[room.X, room.Y].Doors = room.Doors;
			if (room.SceneName == SceneManager.GetActiveScene().name) {
				CurrentFloor = room.Floor;
				CurrentMapLocation = new Vector2(room.X, room.Y);
			}
		}
		Deaths = 0;
	}

	static bool InCurrentRoom () {
		return Floors != null && GetCurrentLevelData() != null && GetCurrentRoom() == SceneManager.GetActiveScene().name;
	}

	// The floor monsters' clock (MapMover is a plain class): it runs while the player is in a room
	// of the level (not on the loading screen) and the game is not paused.
	void Update () {
		if (instance != this || !InCurrentRoom() || GameManager.Paused()) {
			return;
		}
		Monster.Update();
		foreach (MapMover m in AdditionalMonsters) {
			m.Update();
		}
	}

	/// <summary>
	/// After a death in a level with checkpoints: counts the death and goes back to the
	/// checkpoint's room (GameOverReset then loads GetCurrentRoom), where the player starts at the
	/// checkpoint.
	/// </summary>
	public void SoftReset () {
		Deaths++;
		if (GameManager.CheckpointActive) {
			CurrentFloor = GameManager.CheckpointData.Floor;
			CurrentMapLocation = new Vector2(GameManager.CheckpointData.MapX, GameManager.CheckpointData.MapY);
			GameManager.StartAtCheckpoint();
		}
	}

	public static LevelData GetCurrentLevelData () {
		return Floors[CurrentFloor].Map[(int)CurrentMapLocation.x, (int)CurrentMapLocation.y];
	}

	public static string GetCurrentRoom () {
		return GetCurrentLevelData().SceneName;
	}

	// Negative IDs (none or temporary) are never recorded.
	public static bool GetDestroyed (int id) {
		return GetCurrentLevelData().SaveData.Destroyed.Contains(id);
	}

	public static void SetDestroyed (int id) {
		if (id >= 0 && !GetDestroyed(id)) {
			GetCurrentLevelData().SaveData.Destroyed.Add(id);
		}
	}

	public static void SetFlag (int id, int index, bool f) {
		if (id >= 0) {
			GetCurrentLevelData().SaveData.Flags[id + "," + index] = f;
		}
	}

	public static FLAGSTATE GetFlag (int id, int index) {
		bool f;
		if (!GetCurrentLevelData().SaveData.Flags.TryGetValue(id + "," + index, out f)) {
			return FLAGSTATE.DEFAULT;
		}
		return f ? FLAGSTATE.TRUE : FLAGSTATE.FALSE;
	}

	// A new run: no level, floor map or deaths.
	public static void Reset () {
		if (instance != null) {
			Destroy(instance.gameObject);
		}
		Floors = null;
		CurrentFloor = 0;
		CurrentMapLocation = Vector2.zero;
		Deaths = 0;
	}
}
