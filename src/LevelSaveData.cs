using System.Collections.Generic;

/// <summary>
/// One room's saved state: the scene objects destroyed there and their flags, both by
/// PersistantObject ID.
/// </summary>
[System.Serializable]
public class LevelSaveData {
	public List<int> Destroyed = new List<int>();
	// Keyed "ID,index".
	public Dictionary<string, bool> Flags = new Dictionary<string, bool>();
}
