/*
 * Ties this object to one monster's StartTimer, using AdditionalMonsters[Index] or, for Index -1,
 * LevelManager's main Monster. It is removed at Start if the timer has already run out.
 */
using UnityEngine;

public class DestroyOnMonster: MonoBehaviour
{
	public Transform SpawnExplosion;
	public int Index=-1;
	public Vector3 StartPosition;
	public MapMover Monster;
	
	
	// Use this for initialization
	void Start ()
	{
		if(Index > - 1) Monster = LevelManager.instance.AdditionalMonsters[Index];
		else Monster = LevelManager.instance.Monster;
		if(Monster.StartTimer <= 0)
		{Destroy(this.gameObject);}
		StartPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Monster.StartTimer <= 0)
		{
			Instantiate(SpawnExplosion,transform.position,transform.rotation);
			Destroy(this.gameObject);
		}
		else if(Monster.StartTimer <= 0.5f)
		{
			// In the last half second the object jitters up to 0.3 units on x and z around its
			// start, then explodes at zero.
			transform.position = StartPosition + new Vector3(Random.Range(-0.3f,0.3f),0,Random.Range(-0.3f,0.3f));
		}
	}
}
