/*
 * Draws a mini-map grid of MapSize cells from the current floor's room map, centred on the current
 * map location, or anchored at the origin when Fixed is set. Each Update it places and shows the
 * boss skull and timer icons for bosses inside the visible window. It then sets every node's
 * sprite and door colours from the room's explored state and door types. Nodes are stored row by
 * row, with MapSize.x nodes per row.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapUIManager : MonoBehaviour {
	public MapUINode[] Nodes;
	public Vector2 MapSize=new Vector2(3,3);
	public Sprite Unexplored;
	public Sprite Explored;
	public Sprite Current;
	public Color UnlockedDoor;
	public Color GreenDoor;
	public Color RedDoor;
	public Color PurpleDoor;
	public Color BossDoor;
	public bool Fixed;
	public RectTransform SkullIcon;
	public Image BossTimer;
	public Sprite[] TimerFrames;
	public RectTransform[] AdditionalBossTimers;
	public Sprite[] SmallTimerFrames;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		//get map offset
		Vector2 Offset=LevelManager.CurrentMapLocation-new Vector2(Mathf.FloorToInt(MapSize.x/2),Mathf.FloorToInt(MapSize.y/2));
		// Offset is the map cell shown in node (0,0). For example, location (5,4) with a 3x3 map
		// gives (5-1, 4-1) = (4,3), which puts the player in the centre node.
		if(Fixed) {
			Offset=new Vector2(0,0);
		}
        //set skull position and hide/show 
        Vector2 BossOffset = LevelManager.instance.Monster.Location - Offset;
        // While the level waits for its trigger, the main skull stays hidden wherever the boss is.
        if (!LevelManager.instance.WaitForTrigger)
        {

            if (BossOffset.x >= 0 && BossOffset.x < MapSize.x && BossOffset.y >= 0 && BossOffset.y < MapSize.y)
            {
                // Nodes are stored row by row, MapSize.x to a row.
                SkullIcon.position = Nodes[(int)BossOffset.y * (int)MapSize.x + (int)BossOffset.x].NodeImage.rectTransform.position;
                SkullIcon.gameObject.SetActive(true);
                // The timer fraction is scaled to the last frame index and rounded; for example,
                // 0.5 with 11 frames picks frame 5.
                BossTimer.sprite = TimerFrames[Mathf.RoundToInt((TimerFrames.Length - 1) * LevelManager.instance.Monster.GetTimerPercentage())];
            }
            else
            {
                SkullIcon.gameObject.SetActive(false);
            }
        }
        else
        {
            SkullIcon.gameObject.SetActive(false);
        }
        if (AdditionalBossTimers.Length > 0)
        {
            for (int i = 0; i < AdditionalBossTimers.Length; i++)
            {
                // AdditionalMonsters is read with the same index as AdditionalBossTimers, so it
                // needs at least as many entries.
                Vector2 AdditionalBossOffset = LevelManager.instance.AdditionalMonsters[i].Location - Offset;
                if (AdditionalBossOffset.x >= 0 && AdditionalBossOffset.x < MapSize.x && AdditionalBossOffset.y >= 0 && AdditionalBossOffset.y < MapSize.y)
                {
                    AdditionalBossTimers[i].position = Nodes[(int)AdditionalBossOffset.y * (int)MapSize.x + (int)AdditionalBossOffset.x].NodeImage.rectTransform.position;
                    AdditionalBossTimers[i].gameObject.SetActive(true);
                    AdditionalBossTimers[i].gameObject.GetComponentInChildren<Image>().sprite = SmallTimerFrames[Mathf.RoundToInt((SmallTimerFrames.Length - 1) * LevelManager.instance.AdditionalMonsters[i].GetTimerPercentage())];
                }
                else
                {
                    AdditionalBossTimers[i].gameObject.SetActive(false);
                }
            }
        }
        //Set Nodes
        Map2D Floormap = LevelManager.Floors[LevelManager.CurrentFloor];
		for(int X=0;X<MapSize.x;X++){
			for(int Y=0;Y<MapSize.y;Y++){
				// point is the map cell for node (X,Y). Cells outside the floor array, or with no
				// room, are hidden, which also turns off their door images.
				Vector2 point=Offset+new Vector2(X,Y);
				//Hide out of bounds ones and cells without a room
				if (point.x<0 || point.x>=Floormap.Map.GetLength(0) || point.y<0 || point.y>= Floormap.Map.GetLength(1) || Floormap.Map[(int)point.x,(int)point.y]==null)
				{
					Nodes[Y*(int)MapSize.x+X].SetInvisible();
				}//Show explored levels
				else if(LevelManager.Floors[LevelManager.CurrentFloor].Map[(int)point.x,(int)point.y].Explored) {
					//Different colors depenging on current location
					//Also Show active level
					if (LevelManager.CurrentMapLocation.x==point.x && LevelManager.CurrentMapLocation.y==point.y)
					{
						Nodes[Y*(int)MapSize.x+X].SetVisible();
						Nodes[Y*(int)MapSize.x+X].NodeImage.sprite=Current;
					}else{
						Nodes[Y*(int)MapSize.x+X].SetVisible();
						Nodes[Y*(int)MapSize.x+X].NodeImage.sprite=Explored;
					}
					//Show doors depending on type
					KeyType[] Doors=LevelManager.Floors[LevelManager.CurrentFloor].Map[(int)point.x,(int)point.y].Doors;
					// Each room has four door entries, one per door image on the node. NODOOR
					// disables that image, and a type missing from the switch keeps the previous
					// colour.
					for(int i=0;i<4;i++){
						if(Doors[i]!=KeyType.NODOOR) {
							Nodes[Y*(int)MapSize.x+X].Doors[i].enabled=true;
							
							//Different colours for different types of doors
							switch(Doors[i]) {
							case KeyType.BOSS:
								Nodes[Y*(int)MapSize.x+X].Doors[i].color=BossDoor;
								break;
							case KeyType.RED:
								Nodes[Y*(int)MapSize.x+X].Doors[i].color=RedDoor;
								break;
							case KeyType.GREEN:
								Nodes[Y*(int)MapSize.x+X].Doors[i].color=GreenDoor;
								break;
							case KeyType.PURPLE:
								Nodes[Y*(int)MapSize.x+X].Doors[i].color=PurpleDoor;
								break;
							case KeyType.NONE:
								Nodes[Y*(int)MapSize.x+X].Doors[i].color=UnlockedDoor;
								break;
							}
						}else{
							Nodes[Y*(int)MapSize.x+X].Doors[i].enabled=false;
						}
					}
				}else{
					// Rooms that exist but are unexplored show the unexplored sprite, and their
					// door images keep whatever state they already had.
					Nodes[Y*(int)MapSize.x+X].SetVisible();
					Nodes[Y*(int)MapSize.x+X].NodeImage.sprite=Unexplored;
				}
			}
		}
	}
}
