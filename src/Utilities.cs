using UnityEngine;

public class Utilities {
	// 1 or -1 with equal chance.
	public static float RandomSign () {
		return Random.value < 0.5f ? -1f : 1f;
	}
}
