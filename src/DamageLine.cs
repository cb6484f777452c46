using UnityEngine;

/// <summary>
/// One-shot hitscan: it casts once in Start, up to 10 units, draws the line, then removes only this
/// component so the line stays.
/// </summary>
public class DamageLine : Damager
{
	public Transform HitAnimation;

	// Use this for initialization
	void Start()
	{
		if (Source != null)
		{
			// ignoreRaycast is sent before the casts and stopIgnoreRaycast after them.
			Source.SendMessage("ignoreRaycast");
		}

		RaycastHit hit = new RaycastHit();
		Physics.Raycast(transform.position, Trajectory.normalized, out hit, 10, damageLayers.value);

		RaycastHit hitDestroy = new RaycastHit();
		Physics.Raycast(transform.position, Trajectory.normalized, out hitDestroy, 10, destroyLayers.value);

		LineRenderer line = GetComponent<LineRenderer>();
		line.SetPosition(0, transform.position);
		if (hit.collider != null)
		{
			if (hitDestroy.collider == null || hit.distance < hitDestroy.distance)
			{
				line.SetPosition(1, hit.point);
				if (hit.collider.gameObject != Source)
				{
					hit.collider.gameObject.SendMessage("TakeDamage", this);
				}
				if (HitAnimation != null)
				{
					Instantiate(HitAnimation, hit.point, transform.rotation);
				}
				if (Source != null)
				{
					Source.SendMessage("stopIgnoreRaycast");
				}
				goto EndSweep;
				
			}
		}
		if (hitDestroy.collider != null)
		{
			if (HitAnimation != null)
			{
				Instantiate(HitAnimation, hitDestroy.point, transform.rotation);
			}
			line.SetPosition(1, hitDestroy.point);
		}
		else
		{
			// With no hit, Lifetime serves as the length, so Lifetime 5 draws 5 units; with no time
			// limit (0 or below) the line runs the cast's 10 units.
			line.SetPosition(1, transform.position + Trajectory.normalized * (Lifetime > 0 ? Lifetime : 10));
		}
	EndSweep:

		if (Source != null)
		{
			Source.SendMessage("stopIgnoreRaycast");
		}

		// Destroys this component, not the GameObject.
		GameObject.Destroy(this);
	}

	// Update is called once per frame
	void Update()
	{
		
	}
}
