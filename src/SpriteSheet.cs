/*
 * Serializable animation data: Anim lists frame indices with looping, frame rate and attach
 * points, and AnimDirection pairs an angle range with a frame offset and flip flag.
 */
using UnityEngine;

[System.Serializable]
public class Anim
{
    public Anim(string n, int[] l) { name = n; frames = l; }
    public Anim(string n, int[] l, bool loop) { name = n; frames = l; loops = loop; }
    public Anim(string n, int[] l, bool loop, Vector2[] attach) { name = n; frames = l; loops = loop; attachPoints = attach;
    }
	public string name;
	public int [] frames;
    public bool loops = false;
    public float frameRate;
    public Vector2[] attachPoints;
}

[System.Serializable]
public class AnimDirection
{
    public string name;
    public int frameOffset;
    public bool flip;
    public float CenterAngle;
    public float AngleRange = 45;
}
