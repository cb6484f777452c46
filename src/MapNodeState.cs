/*
 * Lists map node states, which MapManager.UpdateMap turns into visibility and colour.
 */
using UnityEngine;

public enum MapNodeState { UNDISCOVERED, UNEXPLORED, EXPLORED, CURRENT };
