using UnityEngine;

/// <summary>
/// An action that does its step every tick for a set time, then succeeds.
/// </summary>
public class TimedAction : Routine
{
	protected float time;
	protected float elapsed;

	protected override void Begin ()
	{
		elapsed = 0;
	}

	protected override AIResult Run ()
	{
		Act ();
		elapsed += Time.deltaTime;
		return elapsed >= time ? AIResult.SUCCESS : AIResult.INPROGRESS;
	}

	protected virtual void Act ()
	{
	}
}

/// <summary>
/// Waits for the given seconds.
/// </summary>
public class Timer : TimedAction
{
	public Timer (float time)
	{
		this.time = time;
	}
}

public class SetTriggeredState : Routine
{
	TriggerState state;

	public SetTriggeredState (TriggerState state)
	{
		this.state = state;
	}

	protected override AIResult Run ()
	{
		controller.State = state;
		return AIResult.SUCCESS;
	}
}

/// <summary>
/// Turns towards the target around the vertical axis at turnRate degrees per second for the time.
/// </summary>
public class TurnTowards : TimedAction
{
	Transform target;
	float turnRate;

	public TurnTowards (Transform target, float time, float turnRate)
	{
		this.target = target;
		this.time = time;
		this.turnRate = turnRate;
	}

	protected override void Act ()
	{
		Vector3 toTarget = target.position - character.transform.position;
		toTarget.y = 0;
		if (toTarget.sqrMagnitude > 0) {
			Quaternion facing = Quaternion.RotateTowards (character.transform.rotation, Quaternion.LookRotation (toTarget), turnRate * Time.deltaTime);
			character.LookInDirection (facing * Vector3.forward);
		}
	}
}

/// <summary>
/// Pushes the character towards the target on the ground plane for the time; speed scales the
/// character's top speed.
/// </summary>
public class Chase : TimedAction
{
	Transform target;
	float speed;

	public Chase (Transform target, float time, float speed = 1)
	{
		this.target = target;
		this.time = time;
		this.speed = speed;
	}

	protected override void Act ()
	{
		Vector3 toTarget = target.position - character.transform.position;
		toTarget.y = 0;
		character.AddForce (Heading (toTarget.normalized) * speed);
	}

	protected virtual Vector3 Heading (Vector3 toTarget)
	{
		return toTarget;
	}
}

/// <summary>
/// Moves straight away from the target.
/// </summary>
public class BackUp : Chase
{
	public BackUp (Transform target, float time, float speed = 1) : base (target, time, speed)
	{
	}

	protected override Vector3 Heading (Vector3 toTarget)
	{
		return -toTarget;
	}
}

/// <summary>
/// Moves sideways around the target, to a side picked at random each time it starts.
/// </summary>
public class Strafe : Chase
{
	float side;

	public Strafe (Transform target, float time, float speed = 1) : base (target, time, speed)
	{
	}

	protected override void Begin ()
	{
		base.Begin ();
		side = Random.value < 0.5f ? -1 : 1;
	}

	protected override Vector3 Heading (Vector3 toTarget)
	{
		return new Vector3 (toTarget.z, 0, -toTarget.x) * side;
	}
}

/// <summary>
/// Keeps the height between min and max above the target (within floor and ceiling when given),
/// closing the gap over the time through the vertical speed, where positive is down.
/// </summary>
public class MoveToRelativeHeight : TimedAction
{
	float min, max;
	float floor = float.MinValue;
	float ceiling = float.MaxValue;

	public MoveToRelativeHeight (float min, float max, float time)
	{
		this.min = min;
		this.max = max;
		this.time = time;
	}

	public MoveToRelativeHeight (float min, float max, float floor, float ceiling, float time) : this (min, max, time)
	{
		this.floor = floor;
		this.ceiling = ceiling;
	}

	protected override void Act ()
	{
		float ground = controller.target.position.y;
		float y = character.transform.position.y;
		float goal = Mathf.Clamp (Mathf.Clamp (y, ground + min, ground + max), floor, ceiling);
		character.SetVerticalSpeed ((y - goal) / time);
	}
}

/// <summary>
/// Pushes the character along a direction in its own frame (x right, y forward) for the time; the
/// length scales its top speed.
/// </summary>
public class MoveDirectionAction : TimedAction
{
	Vector2 direction;

	public MoveDirectionAction (Vector2 direction, float time)
	{
		this.direction = direction;
		this.time = time;
	}

	protected override void Act ()
	{
		character.AddForce (character.transform.right * direction.x + character.transform.forward * direction.y);
	}
}

public class MoveDir : MoveDirectionAction
{
	//Indexed by DIRECTIONS: forward, backward, left, right
	static Vector2[] Directions = { new Vector2 (0, 1), new Vector2 (0, -1), new Vector2 (-1, 0), new Vector2 (1, 0) };

	public MoveDir (DIRECTIONS direction, float time) : base (Directions [(int)direction], time)
	{
	}
}

/// <summary>
/// Moves forwards without end, swinging from side to side at wriggle radians per second; against a
/// wall only the swing is left.
/// </summary>
public class PacMove : TimedAction
{
	float wriggle;

	public PacMove (float wriggle)
	{
		this.wriggle = wriggle;
		time = Mathf.Infinity;
	}

	protected override void Act ()
	{
		character.AddForce (character.transform.forward + character.transform.right * Mathf.Sin (elapsed * wriggle));
	}
}

/// <summary>
/// Rocks left and right by up to 20 degrees, one swing each way over the time.
/// </summary>
public class Wobble : TimedAction
{
	Vector3 heading;

	public Wobble (float time)
	{
		this.time = time;
	}

	protected override void Begin ()
	{
		base.Begin ();
		heading = character.transform.forward;
	}

	protected override void Act ()
	{
		character.LookInDirection (Quaternion.Euler (0, 20 * Mathf.Sin (elapsed / time * 2 * Mathf.PI), 0) * heading);
	}
}

public class WaitUntilStopped : Routine
{
	protected override AIResult Run ()
	{
		return character.WalkMovement.magnitude < 0.1f ? AIResult.SUCCESS : AIResult.INPROGRESS;
	}
}

public class WaitUntilDoneAttacking : Routine
{
	protected override AIResult Run ()
	{
		return character.GetComponent<WeaponBase> ().AttackInProgress () ? AIResult.INPROGRESS : AIResult.SUCCESS;
	}
}

/// <summary>
/// Plays the animator state, then waits the given seconds.
/// </summary>
public class SetAnimation : TimedAction
{
	string state;

	public SetAnimation (float time, string state)
	{
		this.time = time;
		this.state = state;
	}

	protected override void Begin ()
	{
		base.Begin ();
		character.GetComponentInChildren<Animator> ().Play (state);
	}
}

public class ShootAtTarget : Routine
{
	protected override AIResult Run ()
	{
		character.InitiateAttack (controller.target);
		return AIResult.SUCCESS;
	}
}

public class ShootForwardAction : Routine
{
	protected override AIResult Run ()
	{
		character.InitiateAttack (character.transform.forward);
		return AIResult.SUCCESS;
	}
}

public class FaceTarget : Routine
{
	protected override AIResult Run ()
	{
		Vector3 toTarget = controller.target.position - character.transform.position;
		toTarget.y = 0;
		character.LookInDirection (toTarget);
		return AIResult.SUCCESS;
	}
}

/// <summary>
/// Puts the character on the Ignore Raycast layer, which no damage layer mask holds, or back on
/// its own layer.
/// </summary>
public class SetInvulnerability : Routine
{
	bool invulnerable;

	public SetInvulnerability (bool invulnerable)
	{
		this.invulnerable = invulnerable;
	}

	protected override AIResult Run ()
	{
		if (invulnerable)
			character.ignoreRaycast ();
		else
			character.stopIgnoreRaycast ();
		return AIResult.SUCCESS;
	}
}

public class ActivateObject : Routine
{
	Transform obj;

	public ActivateObject (Transform obj)
	{
		this.obj = obj;
	}

	protected override AIResult Run ()
	{
		obj.gameObject.SetActive (true);
		return AIResult.SUCCESS;
	}
}

public class DebugMessage : Routine
{
	string message;

	public DebugMessage (string message)
	{
		this.message = message;
	}

	protected override AIResult Run ()
	{
		Debug.Log (message);
		return AIResult.SUCCESS;
	}
}
