/*
 * Places monsters and warning markers through four edge spawners, their doors and a center
 * spawner. On Start it publishes itself as instance and spawns at the center each LevelManager
 * monster whose location is the current map location and whose start timer has run out. Callers
 * run Warn each frame while a monster nears a side and Spawn when it arrives; Update hides the
 * markers once Warn stops.
 */
using UnityEngine;

public class SpawnManager : MonoBehaviour {
	public static SpawnManager instance;

	public Transform NorthSpawner;
	public Transform WestSpawner;
	public Transform SouthSpawner;
	public Transform EastSpawner;

	public Transform NorthDoor;
	public Transform WestDoor;
	public Transform SouthDoor;
	public Transform EastDoor;

	public Transform CenterSpawner;

	/// <summary>
	/// Blink phase advanced by Warn and wrapped at 10; its whole part decides whether the marker
	/// shows.
	/// </summary>
	public float WarningTimer;
	public AudioClip WarningSound;
	/// <summary>
	/// Frames left before the markers hide; Warn resets it to 2, so the markers vanish about two
	/// frames after the last Warn.
	/// </summary>
	public int WarningInvisibleTimer;
	// Set once the warning sound has played for the marker now showing; cleared while it is hidden.
	bool played;
	// Use this for initialization
	void Start () {
		instance = this;
		WarningSound = Resources.Load<AudioClip> ("Sfx/Warning");
		if (LevelManager.CurrentMapLocation == LevelManager.instance.Monster.Location && LevelManager.instance.Monster.StartTimer <= 0f) {
			// The main monster gets index -1, so no secondary index is sent to it.
			Spawn (LevelManager.instance.Monster.SpawnObject, LevelManager.instance.Monster.SpawnEffect, CARDINALDIRECTIONS.CENTER, -1);
		}
		for (int i = 0; i < LevelManager.instance.AdditionalMonsters.Length; i++) {
			MapMover m = LevelManager.instance.AdditionalMonsters[i];
			if (LevelManager.CurrentMapLocation == m.Location && m.StartTimer <= 0f && m.CurrentHealth > 0) {
				// Each living additional monster gets its position in AdditionalMonsters as its
				// index.
				Spawn (m.SpawnObject, m.SpawnEffect, CARDINALDIRECTIONS.CENTER, i);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (WarningInvisibleTimer > 0) {
			WarningInvisibleTimer--;
			if (WarningInvisibleTimer <= 0) {
				NorthSpawner.gameObject.SetActive(false);
				SouthSpawner.gameObject.SetActive(false);
				EastSpawner.gameObject.SetActive(false);
				WestSpawner.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Clones character at the spawner for direction and, for the four sides only, clones effect
	/// there too; every enum value replaces the prefab reference with the clone.
	/// </summary>
	public void Spawn(Transform character, Transform effect, CARDINALDIRECTIONS direction, int index) {
		Transform spawned = character;

		switch(direction) {
		case CARDINALDIRECTIONS.NORTH:
			spawned = Instantiate(character, NorthSpawner.transform.position, Quaternion.identity);
			Instantiate (effect, NorthSpawner.transform.position, Quaternion.identity);
			break;
		case CARDINALDIRECTIONS.WEST:
			spawned = Instantiate(character, WestSpawner.transform.position, Quaternion.identity);
			Instantiate (effect, WestSpawner.transform.position, Quaternion.identity);
			break;
		case CARDINALDIRECTIONS.SOUTH:
			// The south clone sits 3 units toward negative z from the spawner, while its effect
			// stays on the spawner.
			spawned = Instantiate(character, SouthSpawner.transform.position + new Vector3(0, 0, -3f), Quaternion.identity);
			Instantiate (effect, SouthSpawner.transform.position, Quaternion.identity);
			break;
		case CARDINALDIRECTIONS.EAST:
			spawned = Instantiate(character, EastSpawner.transform.position, Quaternion.identity);
			Instantiate (effect, EastSpawner.transform.position, Quaternion.identity);
			break;
		case CARDINALDIRECTIONS.CENTER:
			spawned = Instantiate(character, CenterSpawner.transform.position, Quaternion.identity);
			break;
		}
		if (index > -1) {
			spawned.gameObject.SendMessage ("SetSecondaryIndex", index);
		}
	}

	/// <summary>
	/// Each call adds 0.2 to the blink phase, so about five calls show the side's marker and the
	/// next five hide it. The sound plays once each time the marker turns on, and a time below 0.5
	/// sends BossOpen to that side's door.
	/// </summary>
	public void Warn(CARDINALDIRECTIONS direction, float time) {
		WarningTimer += 0.2f;
		if (WarningTimer > 10f) {
			WarningTimer -= 10f;
		}
		WarningInvisibleTimer = 2;
		switch (direction) {
		case CARDINALDIRECTIONS.NORTH:
			NorthSpawner.gameObject.SetActive(Mathf.FloorToInt(WarningTimer) % 2 == 0);
			if (NorthSpawner.gameObject.activeInHierarchy) {
				if (!played) {
					played = true;
					GameUIController.instance.gameObject.GetComponent<AudioSource>().PlayOneShot(WarningSound);
				}
			} else {
				played = false;
			}
			if (time < 0.5) {
				NorthDoor.gameObject.SendMessage("BossOpen");
			}
			break;
		case CARDINALDIRECTIONS.WEST:
			WestSpawner.gameObject.SetActive(Mathf.FloorToInt(WarningTimer) % 2 == 0);
			if (WestSpawner.gameObject.activeInHierarchy) {
				if (!played) {
					played = true;
					GameUIController.instance.gameObject.GetComponent<AudioSource>().PlayOneShot(WarningSound);
				}
			} 
			else {
				played = false;
			}
			if (time < 0.5) {
				WestDoor.gameObject.SendMessage("BossOpen");
			}
			break;
		case CARDINALDIRECTIONS.SOUTH:
			SouthSpawner.gameObject.SetActive(Mathf.FloorToInt(WarningTimer) % 2 == 0);
			if (SouthSpawner.gameObject.activeInHierarchy) {
				if (!played) {
					played = true;
					GameUIController.instance.gameObject.GetComponent<AudioSource>().PlayOneShot(WarningSound);
				}
			} else {
				played = false;
			}
			if (time < 0.5) {
				SouthDoor.gameObject.SendMessage("BossOpen");
			}
			break;
		case CARDINALDIRECTIONS.EAST:
			EastSpawner.gameObject.SetActive(Mathf.FloorToInt(WarningTimer) % 2 == 0);
			if (EastSpawner.gameObject.activeInHierarchy) {
				if (!played) {
					played = true;
					GameUIController.instance.gameObject.GetComponent<AudioSource>().PlayOneShot(WarningSound);
				}
			} else {
				played = false;
			}
			if (time < 0.5) {
				EastDoor.gameObject.SendMessage("BossOpen");
			}
			break;
		}
	}
}
