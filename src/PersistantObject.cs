using UnityEngine;


[System.Serializable]
[ExecuteInEditMode]
public class PersistantObject : MonoBehaviour
{
	public int ID = -2; //-2 is not an Id at all, -1 is temporary, 0-127 are reserved for scene specific objects
	
	// Use this for initialization
	void Start ()
	{
		// In play mode, objects recorded as destroyed are removed again on load.
		if(Application.isPlaying && LevelManager.GetDestroyed(ID)) Destroy(gameObject);
	}
	
	void Awake()
	{
		// Objects given no ID become temporary.
		if(ID == -2){
			ID = -1;
		}
	}

	public int GetID()
	{
		return ObjectIDGenerator.instance.getNextID();
	}

	public void SetFlag(int index,bool f)
	{
		LevelManager.SetFlag(ID,index,f);
	}

	public FLAGSTATE GetFlag(int index)
	{
		return LevelManager.GetFlag(ID,index);
	}

	void Destruction()
	{
		// Removals during a room switch are not recorded, so those objects come back.
		if(Application.isPlaying && !GameManager.SwitchingRooms)
			LevelManager.SetDestroyed(ID);
	}


}
