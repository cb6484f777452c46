using UnityEngine;

/// <summary>
/// A value between 0 and its maximum (baseValue): HP, ammo, a gun's clip and reload time, timers.
/// </summary>
[System.Serializable]
public class Meter
{
	public float baseValue;
	public float currentValue;

	public Meter(float baseValue)
	{
		this.baseValue = baseValue;
	}

	public Meter(float baseValue, float currentValue)
	{
		this.baseValue = baseValue;
		this.currentValue = currentValue;
	}

	public void setToMax()
	{
		currentValue = baseValue;
	}

	// Never rises above the maximum.
	public void increase(float amount)
	{
		currentValue = Mathf.Min(currentValue + amount, baseValue);
	}

	// Never falls below 0.
	public void decrease(float amount)
	{
		currentValue = Mathf.Max(currentValue - amount, 0);
	}

	public bool empty()
	{
		return currentValue <= 0;
	}

	public bool full()
	{
		return currentValue >= baseValue;
	}

	public float getRatio()
	{
		return currentValue / baseValue;
	}
}
