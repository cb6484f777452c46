/*
 * Conditions that behavior routines evaluate when they run. Each Check returns a bool computed
 * from the controller's state, target or character, reached through the controller field. Reset
 * restores any per-use state, such as a timer.
 */
using UnityEngine;

public class TimerCondition : Condition
{
	Meter Timer;

	public TimerCondition (float Time)
	{
		this.Timer = new Meter (Time);
		this.Timer.setToMax ();
	}

	/// <summary>
	/// The meter starts full and loses deltaTime on each check, so this returns true for about Time
	/// seconds of checks; for example, 2 seconds at 60 frames per second is about 120 checks.
	/// </summary>
	public override bool Check ()
	{
		Timer.decrease (Time.deltaTime);
		if (Timer.empty ())
			return false;

		return true;
	}

	public override void Reset ()
	{
		base.Reset ();
		this.Timer.setToMax ();
	}
}

public class CheckFunction : Condition
{
	public delegate bool CallbackFunction ();

	protected CallbackFunction callback;

	public CheckFunction (CallbackFunction function)
	{
		callback = function;
	}

	public override bool Check ()
	{
		return callback ();
	}

	public override void Reset ()
	{
		base.Reset ();
	}
}

public class ConditionTemplate : Condition
{
	public ConditionTemplate ()
	{
	}

	public override bool Check ()
	{
		return base.Check ();
	}

	public override void Reset ()
	{
		base.Reset ();
	}
}

public class ConditionTrigger : Condition
{
	Meter Time;
	TriggerState state;

	public ConditionTrigger (TriggerState state)
	{
		this.state = state;
	}

	/// <summary>
	/// True only while the controller's State equals the given state, so a TRIGGERED and an
	/// UNTRIGGERED condition split a tree into two branches.
	/// </summary>
	public override bool Check ()
	{
		return (controller.State == state);
	}
}

public class CheckDistance : Condition
{
	Transform target;
	float minDistance = -1;
	float maxDistance = -1;

	public CheckDistance (float minDistance, float maxDistance)
	{
		this.minDistance = minDistance;
		this.maxDistance = maxDistance;
	}

	public override bool Check ()
	{
		//Update our target if necessary
		target = controller.target.transform;

		// A bound of -1 is switched off. For example, (25, -1) passes only at distance 25 or more,
		// and (-1, 5) passes only at 5 or less.
		if (minDistance != -1) {
			if ((controller.character.transform.position - target.position).magnitude < minDistance) {
				return false;
			}
		}

		if (maxDistance != -1) {
			if ((controller.character.transform.position - target.position).magnitude > maxDistance) {
				return false;
			}
		}

		return true;
	}

	public override void Reset ()
	{
		base.Reset ();

	}
}

public class CheckInCone : Condition
{
	public LayerMask TargetLayers;
	public bool Val;

	public CheckInCone (LayerMask targetLayers, bool val)
	{
		Val = val;
		TargetLayers = targetLayers;
	}

	public override bool Check ()
	{
		// Passes when the controller finds a character of TargetLayers in a cone along its forward
		// direction and Val is true, or finds none and Val is false.
		return ((controller.GetCharactersInCone (controller.transform.forward, 0.3f, 80, TargetLayers).Count > 0) == Val);
	}

	public override void Reset ()
	{
		base.Reset ();
	}

}

public class CheckInArea : Condition
{
	public CheckInArea ()
	{
	}

	public override bool Check ()
	{
		// Passes only when the target's z lies strictly between AOIForward and AOIBack.
		if (controller.target.transform.position.z > controller.AOIForward) {
			if (controller.target.transform.position.z < controller.AOIBack) {
				return true;
			}
		}

		return false;
	}

	public override void Reset ()
	{
		base.Reset ();
	}
}

public class CheckNotPastArea : Condition
{
	public CheckNotPastArea ()
	{
	}

	public override bool Check ()
	{
		if (controller.target.transform.position.z < controller.AOIBack)
			return true;

		return false;
	}

	public override void Reset ()
	{
		base.Reset ();
	}
}

public class CheckLineOfSight : Condition
{
	public CheckLineOfSight ()
	{
	}

	public override bool Check ()
	{
		return controller.checkLineOfSight ();
	}

	public override void Reset ()
	{
		base.Reset ();
	}
}

public class CheckGrounded : Condition
{
	bool val;

	public CheckGrounded (bool val)
	{
		this.val = val;
	}

	public override bool Check ()
	{
		// Compares against val, so CheckGrounded(false) passes only while the character is not
		// grounded.
		return controller.gameObject.GetComponent<Character>().isGrounded == val;
	}

	public override void Reset ()
	{
		base.Reset ();
	}
}

public class InAttack : Condition
{
	public InAttack ()
	{
	}

	public override bool Check ()
	{
		if (controller.character.GetComponent<AttackPattern> ().AttackInProgress ())
			return true;

		return false;
	}

	public override void Reset ()
	{
		base.Reset ();
	}
}
