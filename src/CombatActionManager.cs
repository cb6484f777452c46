/*
 * Steering helpers that turn the angle to a target into a direction and send it to setMovement,
 * plus raycast line-of-sight tests against the stored combat target. angleToTarget negates the y
 * difference and each move vector negates the sine, so the two flips cancel and (cos, -sin) points
 * along the real direction to the target.
 */
using UnityEngine;

public class CombatActionManager : MonoBehaviour
{
	private Character target;

	private Vector2 ShuffleDir = new Vector2 (0, 0);
	private float ShuffleTimer;

	void Start ()
	{
	}

	void Update ()
	{
	}

	private void moveTowards (GameObject target)
	{
		// Skews the heading by π/6 scaled by Utilities.RandomSign(), so the approach runs at an
		// angle to the direct line rather than straight at the target.
		float angle = angleToTarget (target) + (Mathf.PI / 6.0f) * Utilities.RandomSign ();
		Vector2 MoveDir = new Vector2 (Mathf.Cos (angle), -Mathf.Sin (angle));
		gameObject.SendMessage ("setMovement", MoveDir.normalized * 1000);
	}

	private void moveAway (GameObject target)
	{
		// Adding π reverses the heading so the move points away from the target, with the same π/6
		// skew.
		float angle = angleToTarget (target) + (Mathf.PI) + (Mathf.PI / 6.0f) * Utilities.RandomSign ();
		Vector2 MoveDir = new Vector2 (Mathf.Cos (angle), -Mathf.Sin (angle));
		gameObject.SendMessage ("setMovement", MoveDir.normalized * 1000);
	}

	private void shuffle (GameObject target)
	{
		// A new heading, π/2 off the target line plus a π/6 skew, is chosen only when the timer
		// has run out; it is then reused for one second while the timer drops by the frame time.
		if (ShuffleTimer <= 0) {
			float angle = angleToTarget (target) + (Mathf.PI / 2.0f) * Utilities.RandomSign () + (Mathf.PI / 6.0f) * Utilities.RandomSign ();
			ShuffleDir = new Vector2 (Mathf.Cos (angle), -Mathf.Sin (angle));
			ShuffleTimer = 1.0f;
		} else {
			ShuffleTimer -= Time.deltaTime;
		}

		gameObject.SendMessage ("setMovement", ShuffleDir.normalized * 100);
	}

	private void findLineOfSight (Vector2 location)
	{

	}

	private void spreadOut ()
	{

	}

	private void stop ()
	{
		gameObject.SendMessage ("setMovement", new Vector2 (0, 0));
	}

	private void flee ()
	{

	}

	private void shoot ()
	{

	}

	private void punch ()
	{

	}

	public bool checkLineOfSight ()
	{
		gameObject.SendMessage ("ignoreRaycast");
		int mask = Physics.IgnoreRaycastLayer;
		mask = ~mask;

		bool hit = false;
		RaycastHit2D hit2D = Physics2D.Raycast (transform.position, target.transform.position - transform.position);
		// The result is true when the first collider hit has any Character component, not only
		// when it is the target.
		if (hit2D.collider != null && hit2D.collider.gameObject.GetComponent<Character> () != null) {
			hit = true;
		}
		gameObject.layer = 0;
		gameObject.SendMessage ("stopIgnoreRaycast");
		return hit;
	}

	private bool checkLineOfSight (Vector2 Location)
	{
		bool hit = false;
		gameObject.SendMessage ("ignoreRaycast");
		// Same test, but the ray starts at Location instead of this object's position.
		RaycastHit2D hit2D = Physics2D.Raycast (Location, (Vector2)target.transform.position - Location);
		if (hit2D.collider != null && hit2D.collider.gameObject.GetComponent<Character> () != null) {
			hit = true;
		}
		gameObject.layer = 0;
		gameObject.SendMessage ("stopIgnoreRaycast");
		return hit;
	}

	private float angleToTarget (GameObject target)
	{
		Vector2 TargetDir = (Vector2)target.transform.position - (Vector2)transform.position;
		return Mathf.Atan2 (-TargetDir.y, TargetDir.x);
	}

	private void setCombatTarget (Character t)
	{
		target = t;
	}

	//Pathfinding Functions
	private Vector2 pathfindingGoal;

	public void setPathfinderGoal (Vector2 goal)
	{

	}

	public int moveOnPath ()
	{
		return (1);
	}
}
