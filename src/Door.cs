using UnityEngine;

/// <summary>
/// A room's doorway. SpawnManager sends BossOpen to the door the floor monster comes in by.
/// </summary>
public class Door : MonoBehaviour {

	// Opens the doorway: the colliders stop blocking it, and the object stays active, as the
	// message comes again on later frames.
	public void BossOpen()
	{
		foreach (Collider c in GetComponentsInChildren<Collider>())
		{
			c.enabled = false;
		}
	}
}
