/*
 * Serializable numeric stat whose value is (baseValue + modifier) * multiplier. Modifiers add up
 * and multipliers compound until resetModifier returns them to 0 and 1.
 */
using UnityEngine;

[System.Serializable]
public class Stat 
{
	public float baseValue;
	public float modifier;
	public float multiplier = 1;

	public Stat ( string name, int baseValue)
	{
		this.baseValue = baseValue;
		modifier = 0;


	}

	public Stat()
	{
	}
	public virtual float getValue()
	{
		// Example: base 10, modifier 2 and multiplier 1.5 give 18.
		return (baseValue + modifier) * multiplier;
	}

	public virtual void applyMultiplier(Stat source)
	{
	}

	public virtual float getBaseValue()
	{
		return baseValue;
	}

	public virtual float getModifier()
	{
		return modifier;
	}

	public virtual void assignValue(float val)
	{
		baseValue = val;
	}

	public virtual void addModifier(float val)
	{
		modifier += val;
	}

	public virtual void addMultiplier(float val)
	{
		// Multipliers compound: adding 2 and then 1.5 yields 3.
		multiplier = multiplier * val;
	}

	public virtual void resetModifier()
	{
		modifier = 0;
		multiplier = 1;
	}


}
