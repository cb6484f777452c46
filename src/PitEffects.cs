using UnityEngine;

public class PitEffects : MonoBehaviour {

	public Transform SplashEffect;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Position x,y map to world x,z at this object's height.
	/// </summary>
	void Splash(Vector2 Position)
	{
		Instantiate(SplashEffect,new Vector3(Position.x,transform.position.y,Position.y),Quaternion.identity);
	}
}
