using UnityEngine;

/// <summary>
/// A rule that guards a routine of a behaviour tree. The routine sets controller before each check,
/// and resets the condition whenever it starts again.
/// </summary>
public class Condition
{
	public AIController controller;

	public virtual bool Check ()
	{
		return true;
	}

	public virtual void Reset ()
	{
	}
}
