/*
 * Value-type effect holding an amount and duration; Reset restores the amount passed to the
 * constructor.
 */
using UnityEngine;

public struct StatusEffect {

	public float Amount;
	public float Duration;
	public float DefaultValue;

	public StatusEffect(float amt, float dur)
	{
		Amount = amt;
		DefaultValue = amt;
		Duration = dur;
	}

	public void Reset()
	{
		Amount = DefaultValue;
	}

}
