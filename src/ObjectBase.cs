/*
 * Base for damageable objects. It holds HP, knockback, slide and gravity settings and a set of
 * timers. Update counts down the timers, then hands per-frame behaviour to the virtual
 * ActionUpdate and, when HasAnimation is set, to UpdateAnimationVariables. A hit is ignored while
 * the damaged timer runs. When HP empties, Destruction is broadcast; by default it kicks the
 * camera, adds PointValue to the score, spawns DeathEffect and destroys the object. Freeze stops
 * ActionUpdate for a set time.
 */
using UnityEngine;

public class ObjectBase : MonoBehaviour {
	//Reference to the visual oject which gets pixel snapped and animated and such
	public Transform VisualObject;

	//Health
	public Meter HP;

	//Physics and Knockback
	[HideInInspector]
	public bool isGrounded;
	[HideInInspector]
	public bool againstWall;

	public float MAX_KNOCKBACK;
	public float KNOCKBACK_FRIC;
	[HideInInspector]
	public Vector3 Knockback = new Vector3(0,0,0);
	public Vector3 Slide = new Vector3(0,0,0);

	public float SLIDE_AMT=30f;
	public float SLIDE_FRIC=200;

	public bool hasGravity = true;
	public float verticalSpeed;
	public float GRAVITY = 30;
	public float MAX_VERTICAL_SPEED = 60;

	//Damaged
	protected float damaged;
	public float DamagedInvinceTime=0.2f;
	public float FreezeTime=0;
	public bool HasAnimation;
	[HideInInspector]
	public Vector3 CurrentMovement = new Vector3(0,0,0);

	//Effects
	public Transform NumBurst;
	public Transform DeathEffect;

	//Score
	public int PointValue;

	public float DisableKnockbackTimer;

	float DeathKickback = 5;

	// Use this for initialization
	public virtual void Start()
	{
		HP.setToMax();
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		//If paused, no nothing
		if(!GameManager.Paused() && FreezeTime <= 0)
		{
			//If got damaged recently start a timer
			if(damaged > 0) {
				damaged-=Time.deltaTime;
			}

			if(DisableKnockbackTimer > 0)
			{
				DisableKnockbackTimer -= Time.deltaTime;
			}

			ActionUpdate();

			if(HasAnimation) UpdateAnimationVariables();
		}

		// This check sits outside the pause and freeze check. In an unpaused, unfrozen cutscene,
		// ActionUpdate and CutsceneUpdate both run in the same frame, and animation variables
		// update twice.
		if(GameManager.InCutscene)
		{
			CutsceneUpdate();
			if(HasAnimation) UpdateAnimationVariables();
		}

		// The freeze countdown also runs while the game is paused.
		if(FreezeTime > 0) FreezeTime -= Time.deltaTime;
	}

	public virtual void FixedUpdate(){}

	public virtual void ActionUpdate(){}

	public virtual void CutsceneUpdate(){}

	public virtual void TakeDamage(Damager source)
	{
		if(damaged <= 0){

			// Invincibility starts before HP is reduced. Any other hit within DamagedInvinceTime
			// (0.2 s by default) is dropped entirely, knockback included.
			damaged = DamagedInvinceTime;

			//Reduce HP
			HP.decrease(source.Damage);

			if(HP.empty())
			{
				BroadcastMessage("Destruction");
			}

			//Apply the Knockback (default to 0)
			ApplyKnockback(source.KnockbackDirection);
		}
	}
	/// <summary>
	/// Same invincibility and death handling as the Damager overload, but no knockback is applied.
	/// </summary>
	public virtual void TakeDamage(int dmg)
	{
		if(damaged <= 0)
		{
			
			damaged = DamagedInvinceTime;
			
			HP.decrease(dmg);
			
			if(HP.empty())
			{
				BroadcastMessage("Destruction");
			}
		
		}
	}

	public virtual void TakeDamageDirect(Damager source)	{}


	public void ApplyKnockback(Vector3 direction)
	{
		// Directions add up in Knockback, but only one push is taken per DamagedInvinceTime
		// window. Later pushes within it are ignored.
		if(DisableKnockbackTimer <= 0)
		{
			Knockback += direction;
			DisableKnockbackTimer = DamagedInvinceTime;
		}
	}

	public virtual void Destruction()
	{
		// The kick has length DeathKickback (5) and points from the camera toward this object.
		Camera.main.SendMessage("Kickback",(Camera.main.transform.position - transform.position).normalized * -DeathKickback);
		Player.AddScore(PointValue);

		if(DeathEffect != null){
			Instantiate(DeathEffect,transform.position,Quaternion.identity);
		}

		Destroy(gameObject);
	}

	public void Freeze(float time)
	{
		FreezeTime = time;
	}

	public bool isDamaged(){
		return damaged > 0;
	}

	public virtual void UpdateAnimationVariables(){}
}
