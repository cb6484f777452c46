/*
 * Each Update marks the current room explored. While no move is pending, it checks the position
 * against the level's room bounds; on leaving them it steps the map location, stores the position
 * and loads the adjacent room.
 */
using UnityEngine;

public class RoomMove : MonoBehaviour {

	public int RoomEdgeDistance=2;
    public Rect RoomBounds;
	public static Vector3 OldPosition;
	public static CARDINALDIRECTIONS RoomMoveDirection=CARDINALDIRECTIONS.CENTER;

	void Update () {
   LevelManager.GetCurrentLevelData().Explored=true;
       
		// RoomMoveDirection acts as a latch: once it is set away from CENTER, exits are not
		// checked here until it is reset elsewhere.
		if(RoomMoveDirection==CARDINALDIRECTIONS.CENTER)
		{
            if (transform.position.x < LevelManager.instance.RoomBounds.x)
            {
                //went to left
				LevelManager.CurrentMapLocation.x+=1;
				// Leaving by the lower x edge adds one to map x, and the upper x edge subtracts
				// one. The rectangle's y and height are compared against world z.
				OldPosition = transform.position;
                GameManager.GoToLevel(LevelManager.GetCurrentRoom());
				RoomMoveDirection=CARDINALDIRECTIONS.EAST;
            }
            else if (transform.position.x > LevelManager.instance.RoomBounds.x + LevelManager.instance.RoomBounds.width)
            {
                //went to right
				LevelManager.CurrentMapLocation.x-=1;
				OldPosition = transform.position;
                GameManager.GoToLevel(LevelManager.GetCurrentRoom());
				RoomMoveDirection=CARDINALDIRECTIONS.WEST;
			}
			else if (transform.position.z > LevelManager.instance.RoomBounds.y + LevelManager.instance.RoomBounds.height) {
                //went to down
				LevelManager.CurrentMapLocation.y+=1;
				OldPosition = transform.position;
                GameManager.GoToLevel(LevelManager.GetCurrentRoom());
				RoomMoveDirection=CARDINALDIRECTIONS.SOUTH;
			}
			else if (transform.position.z<LevelManager.instance.RoomBounds.y) {
                //went to up
				LevelManager.CurrentMapLocation.y-=1;
				OldPosition = transform.position;
                GameManager.GoToLevel(LevelManager.GetCurrentRoom());
				RoomMoveDirection=CARDINALDIRECTIONS.NORTH;
			}
		}
	}
}
