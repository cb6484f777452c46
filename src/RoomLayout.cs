using UnityEngine;

/// <summary>
/// One room of a level's layout: its scene, its floor cell and its four doors.
/// </summary>
[System.Serializable]
public class RoomLayout {
	public string SceneName;
	public int Floor;
	public int X;
	public int Y;
	public KeyType[] Doors = new KeyType[] { KeyType.NODOOR, KeyType.NODOOR, KeyType.NODOOR, KeyType.NODOOR };
}
