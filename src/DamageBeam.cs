/*
 * Draws and applies a continuous beam each LateUpdate while unpaused: it casts 100 units along
 * locationSource's forward against damage and solid layers, draws the LineRenderer to the nearer
 * valid hit and moves the end spheres to match. During TelegraphTime the beam is a tenth as wide
 * and deals no damage; after it, whatever it touches is damaged every frame. It removes itself
 * when Source is gone or a positive Lifetime runs out, and hides its line while paused.
 */
using UnityEngine;

public class DamageBeam : Damager
{
	public float LineWidth=1;

	public Transform HitAnimation;

	public Transform source;
	public Transform startSphere, endSphere;


	public float TelegraphTime;
	public Transform ParticleEffect;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void LateUpdate()
	{
		if (!GameManager.Paused())
		{
			GetComponent<LineRenderer>().enabled = true;
			if (Source == null)
			{
				GameObject.Destroy(gameObject);
			}
			else
			{
				// Lifetime of 0 or below means the beam has no time limit.
				if (Lifetime > 0)
				{
					Lifetime -= Time.deltaTime;
					if (Lifetime <= 0)
					{
						// Unity destroys the object at the end of the frame, so this frame's
						// drawing below still runs.
						GameObject.Destroy(gameObject);
					}
				}

				RaycastHit hit = new RaycastHit();
				Physics.Raycast(locationSource.transform.position, locationSource.transform.forward, out hit, 100, damageLayers.value);

				RaycastHit hitDestroy = new RaycastHit();
				Physics.Raycast(locationSource.transform.position, locationSource.transform.forward, out hitDestroy, 100, destroyLayers.value);

				LineRenderer line = GetComponent<LineRenderer>();
				line.SetPosition(0, locationSource.transform.position);
				if (hit.collider != null)
				{
					// A damage hit counts only when no solid object lies nearer along the beam.
					if (hitDestroy.collider == null || hit.distance < hitDestroy.distance)
					{
						line.SetPosition(1, hit.point);
						endSphere.position = hit.point;
						// Damage repeats every frame the beam rests on the target, never on
						// Source.
						if (TelegraphTime <= 0 && hit.collider.gameObject != Source)
						{
							hit.collider.gameObject.SendMessage("TakeDamage", this);
						}
						// Checking timeScale keeps hit effects from piling up while time is
						// stopped.
						if (HitAnimation != null && Time.timeScale > 0)
						{
							Instantiate(HitAnimation, hit.point, transform.rotation);
						}
						if (Source != null)
						{
							Source.SendMessage("stopIgnoreRaycast");
						}
						// Skips the solid and no-hit branches so the end point stays on the damage
						// hit.
						goto EndSweep;
					}
				}
				if (hitDestroy.collider != null)
				{
					if (Time.timeScale > 0)
					{
						if (HitAnimation != null)
						{
							Instantiate(HitAnimation, hitDestroy.point, transform.rotation);
						}
						Instantiate(ParticleEffect, hitDestroy.point, Quaternion.identity);
					}

					line.SetPosition(1, hitDestroy.point);
					endSphere.position = hitDestroy.point;
				}
				else
				{
					// With nothing hit the beam runs Range units rather than the 100-unit cast;
					// Range 20 draws 20 units.
					line.SetPosition(1, locationSource.transform.position + locationSource.forward * Range);

					endSphere.position = locationSource.transform.position + locationSource.forward * Range;
				}
			EndSweep:

				startSphere.position = locationSource.position;

				if (TelegraphTime > 0)
				{
					line.startWidth = LineWidth * 0.1f;
					line.endWidth = LineWidth * 0.1f;
					TelegraphTime -= Time.deltaTime;
				}
				else
				{
					line.startWidth = LineWidth;
					line.endWidth = LineWidth;
				}
			}
		}
		else if (GameManager.Paused()) GetComponent<LineRenderer>().enabled = false;
	}
}
