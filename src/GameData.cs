using System;

/// <summary>
/// What a save slot holds (written with BinaryFormatter). Empty marks an erased slot.
/// </summary>
[Serializable]
public class GameData {
	public bool Empty;
	public bool[] UnlockedLevels;
	public bool[] BossesBeaten;
	public bool[] NoDeath;
	public bool[] BonusBossesBeaten;

	// Where the save was made: the scene and the level's floor cell.
	public string Level;
	public int Floor;
	public float MapX, MapY;

	// The checkpoint; Player.LoadPlayerStats restores MaxHP from it.
	public bool CheckpointActive;
	public float CheckpointX, CheckpointY, CheckpointZ;
	public float MaxHP;

	// The level's rooms (objects destroyed, flags), kept by saves made in levels with checkpoints.
	public Map2D[] Floors;
}
