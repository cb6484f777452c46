using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the behaviour-tree enemies. Start finds the player and this object's Character, then the
/// subclass builds its tree under a SEQUENCE root, which is ticked every frame while enabled and not
/// paused; a root that has ended starts over on the next frame.
/// </summary>
public class AIController : MonoBehaviour
{
	[HideInInspector]
	public Transform target;
	[HideInInspector]
	public Character character;
	public TriggerState State;

	//Area of interest along z, read by CheckInArea and CheckNotPastArea
	public float AOIForward;
	public float AOIBack;

	Routine root;

	void Start ()
	{
		target = GameObject.FindGameObjectWithTag ("Player").transform;
		character = GetComponent<Character> ();
		root = new Routine (RoutineType.SEQUENCE);
		BuildBehaviorTree (root);
	}

	void Update ()
	{
		if (!GameManager.Paused ())
			root.Tick (this);
	}

	public virtual void BuildBehaviorTree (Routine root)
	{
	}

	/// <summary>
	/// Casts towards the target with this object on the Ignore Raycast layer; any Character hit
	/// first counts as sight.
	/// </summary>
	public bool checkLineOfSight ()
	{
		character.ignoreRaycast ();
		RaycastHit hit;
		bool seen = Physics.Raycast (transform.position, target.position - transform.position, out hit) && hit.collider.GetComponent<Character> () != null;
		character.stopIgnoreRaycast ();
		return seen;
	}

	/// <summary>
	/// Characters on the layers within range whose direction from here has a dot product above
	/// minDot with dir.
	/// </summary>
	public List<Character> GetCharactersInCone (Vector3 dir, float minDot, float range, LayerMask layers)
	{
		List<Character> found = new List<Character> ();
		foreach (Collider coll in Physics.OverlapSphere (transform.position, range, layers)) {
			Character other = coll.GetComponent<Character> ();
			if (other != null && Vector3.Dot ((coll.transform.position - transform.position).normalized, dir.normalized) > minDot)
				found.Add (other);
		}
		return found;
	}
}
