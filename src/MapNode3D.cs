/*
 * Groups a transform, a MapNodeState value and a room string for Unity serialization.
 */
using UnityEngine;
[System.Serializable]
public class MapNode3D  {
    public Transform VisualObject;
    public MapNodeState currentState;
    public string CorrespondingRoom;
}
