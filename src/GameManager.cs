using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// The game's state across scenes: what pauses play, scene changes through the loading screen,
/// the checkpoint and the save slots. Every member but instance is static.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager instance;

	public static bool InMenu;
	public static bool InDialogue;
	public static bool InCutscene;
	public static bool InShop;
	public static bool SwitchingRooms;

	public static bool CheckpointActive;
	public static Vector3 CheckpointLocation;
	public static GameData CheckpointData;

	// LoadingScreen loads LevelToLoadInt, or LevelToLoadString when it is -1.
	public static string LoadingScene = "LoadingScreen";
	public static int LevelToLoadInt = -1;
	public static string LevelToLoadString;

	public static int SaveSlot;

	// By level: main levels from 0, bonus levels from 7, later unlocks by boss ID (12 and above).
	public static bool[] UnlockedLevels = new bool[16];
	public static bool[] BossesBeaten = new bool[7];
	public static bool[] NoDeath = new bool[16];
	public static bool[] BonusBossesBeaten = new bool[4];

	// Set when going back to a checkpoint: the next scene's player is put where it was taken.
	static bool ToCheckpoint;
	static Transform LeftPlayer;

	void Awake () {
		// One manager is kept from scene to scene; a later scene's copy removes itself.
		if (instance != null && instance != this) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Update () {
		if (ToCheckpoint && Player.instance != null && Player.instance != LeftPlayer) {
			Player.instance.position = CheckpointLocation;
			Player.PitResetPosition = CheckpointLocation;
			ToCheckpoint = false;
		}
	}

	// Gameplay stops in menus, dialogue, shops and cutscenes (cutscenes drive the actors themselves).
	public static bool Paused () {
		return InMenu || InDialogue || InCutscene || InShop;
	}

	public static void GoToLevel (string level) {
		LevelToLoadInt = -1;
		LevelToLoadString = level;
		SceneManager.LoadSceneAsync(LoadingScene);
	}

	public static void GoToLevel (int level) {
		LevelToLoadInt = level;
		SceneManager.LoadSceneAsync(LoadingScene);
	}

	public static string GetSaveFileName (int slot) {
		return Application.persistentDataPath + "/Slot" + slot + ".sav";
	}

	/// <summary>
	/// Writes the progress and the checkpoint to the current slot. A save made in a level that uses
	/// checkpoints (LevelState) makes the player's place the checkpoint and keeps the level's rooms.
	/// </summary>
	public static void Save (bool LevelState) {
		GameData data = new GameData();
		if (LevelState) {
			if (Player.instance != null) {
				CheckpointActive = true;
				CheckpointLocation = Player.instance.position;
			}
			data.Floors = LevelManager.Floors;
		}
		data.Empty = false;
		data.UnlockedLevels = UnlockedLevels;
		data.BossesBeaten = BossesBeaten;
		data.NoDeath = NoDeath;
		data.BonusBossesBeaten = BonusBossesBeaten;
		data.Level = SceneManager.GetActiveScene().name;
		data.Floor = LevelManager.CurrentFloor;
		data.MapX = LevelManager.CurrentMapLocation.x;
		data.MapY = LevelManager.CurrentMapLocation.y;
		data.CheckpointActive = CheckpointActive;
		data.CheckpointX = CheckpointLocation.x;
		data.CheckpointY = CheckpointLocation.y;
		data.CheckpointZ = CheckpointLocation.z;
		if (Player.instance != null) {
			data.MaxHP = Player.instance.GetComponent<Player>().HP.baseValue;
		}
		CheckpointData = data;

		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create(GetSaveFileName(SaveSlot));
		bf.Serialize(file, data);
		file.Close();
	}

	// False with no file, or with the empty file that SaveSlot.StartNew makes until the game saves.
	public static bool HasSaveFile (int slot) {
		string name = GetSaveFileName(slot);
		return File.Exists(name) && new FileInfo(name).Length > 0;
	}

	// The current slot's game, or null when the slot holds none (no save file, an erased slot, or
	// a file that cannot be read).
	static GameData ReadSave () {
		if (!HasSaveFile(SaveSlot)) {
			return null;
		}
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Open(GetSaveFileName(SaveSlot), FileMode.Open);
		GameData data;
		try {
			data = (GameData)bf.Deserialize(file);
		}
		catch (SerializationException) {
			return null;
		}
		finally {
			file.Close();
		}
		return data.Empty ? null : data;
	}

	/// <summary>
	/// Restores the slot's progress and checkpoint and goes back to where the save was made.
	/// False when the slot holds no game.
	/// </summary>
	public static bool Load () {
		GameData data = ReadSave();
		if (data == null) {
			return false;
		}
		UnlockedLevels = data.UnlockedLevels;
		BossesBeaten = data.BossesBeaten;
		NoDeath = data.NoDeath;
		BonusBossesBeaten = data.BonusBossesBeaten;
		CheckpointData = data;
		CheckpointActive = data.CheckpointActive;
		CheckpointLocation = new Vector3(data.CheckpointX, data.CheckpointY, data.CheckpointZ);
		LevelManager.Floors = data.Floors;
		BackToSave();
		return true;
	}

	static void BackToSave () {
		LevelManager.CurrentFloor = CheckpointData.Floor;
		LevelManager.CurrentMapLocation = new Vector2(CheckpointData.MapX, CheckpointData.MapY);
		StartAtCheckpoint();
		GoToLevel(CheckpointData.Level);
	}

	// With a checkpoint taken, the next scene's player starts at it.
	public static void StartAtCheckpoint () {
		ToCheckpoint = CheckpointActive;
		LeftPlayer = Player.instance;
	}

	/// <summary>
	/// A new run: nothing paused, no checkpoint, the player's carried stats cleared, and the
	/// progress as the current slot holds it (none for a new slot), so what was saved stays.
	/// </summary>
	public static void Reset () {
		InMenu = InDialogue = InCutscene = InShop = SwitchingRooms = false;
		CheckpointActive = false;
		ToCheckpoint = false;
		Player.Score = 0;
		Player.Multiplier = 1;
		Player.BeamAmmo = 0;
		Player.CurrentHealth = 0;
		Player.keys = new bool[4];
		GameData data = ReadSave();
		UnlockedLevels = data != null ? data.UnlockedLevels : new bool[16];
		BossesBeaten = data != null ? data.BossesBeaten : new bool[7];
		NoDeath = data != null ? data.NoDeath : new bool[16];
		BonusBossesBeaten = data != null ? data.BonusBossesBeaten : new bool[4];
	}

	// Back to the checkpoint, or the level from its start when none was taken.
	public static void ResetLevel () {
		if (!CheckpointActive) {
			HardResetLevel();
			return;
		}
		BackToSave();
	}

	// The level again from its start: no checkpoint and a fresh level state.
	public static void HardResetLevel () {
		string level = SceneManager.GetActiveScene().name;
		CheckpointActive = false;
		LevelManager.Reset();
		GoToLevel(level);
	}

	// No platform achievement service here: the achievement is logged.
	public static void GiveAchievement (string id) {
		Debug.Log("Achievement: " + id);
	}
}
