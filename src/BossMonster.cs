/*
 * Runs a boss whose ordinary hits only drain a stun gauge, while real health falls through
 * TakeBossDamage. The primary boss keeps its health and stun in static fields shared by every
 * BossMonster. Each secondary, marked by SetSecondaryIndex, keeps them in its MapMover entry in
 * LevelManager.instance.AdditionalMonsters. ActionUpdate halts AI and attacks while stunned and
 * feeds the boss bar, UpdateAnimationVariables turns the stun gap into the StunTime animator
 * value, and Destruction grants achievements and unlocks by bossID.
 */
using UnityEngine;

public class BossMonster : Character
{
    /// <summary>
    /// Shared by every instance; only the primary's code paths read or write these four, and Start
    /// fills them only while Health is not above zero.
    /// </summary>
    public static float Stun;
    public static float MaxStun;
    public static float MaxHealth; 
    public static float Health = 0; 

    /// <summary>
    /// Per-instance values that Start copies into the statics; TakeBossDamage refills Stun from
    /// maxStun, not MaxStun.
    /// </summary>
    public float maxStun;
    public float maxHealth;

    public int bossID;
    public int AdditionalMonsterIndex;

    /// <summary>
    /// Static as well, and ActionUpdate tests it before the secondary's own flag, so a stunned
    /// primary also holds every secondary idle.
    /// </summary>
    public static bool Stunned;
    /// <summary>
    /// True until SetSecondaryIndex clears it; it picks between the statics and the MapMover at
    /// AdditionalMonsterIndex.
    /// </summary>
    public bool PrimaryMonster = true;
    public Transform StunEffect;
    public Transform SecondaryDestructionEffect;

    // The primary hands its settings to the shared statics when none is held yet, so a boss that
    // comes back into a room keeps the health it had.
    public override void Start()
    {
        base.Start();
        if (PrimaryMonster && Health <= 0)
        {
            Health = MaxHealth = maxHealth;
            Stun = MaxStun = maxStun;
        }
    }

    /// <summary>
    /// Overrides damage without calling base, so a Damager only lowers stun here. The stun sequence
    /// fires once per stun: the !Stunned test keeps later hits from replaying the animation, freeze
    /// and effect. Example: Stun 5 and a hit of 8 give -3, which is set to 0 and starts the stun.
    /// </summary>
    public override void TakeDamage(Damager source)
    {
        if(!PrimaryMonster)
        {
            MapMover mover = LevelManager.instance.AdditionalMonsters[AdditionalMonsterIndex];
            mover.CurrentStun -= source.Damage;
            if (mover.CurrentStun <= 0 && !mover.Stunned )
            {
                    mover.CurrentStun = 0;
                    mover.Stunned = true;
                    GetComponentInChildren<Animator>().Play("Stunned");
                    GetComponent<AttackPattern>().enabled = false;
                    GetComponent<AIController>().enabled = false;
                    MessageEffect.instance.DisplayMessage("Stun!");
                    // A float, as CameraBase.Freeze takes, freezes the main camera for 10 frames.
                    Camera.main.SendMessage("Freeze", 10f);
                    Instantiate(StunEffect, transform.position, Quaternion.identity);
            } 
        }

        else
        { 
            Stun -= source.Damage;
            if (Stun <= 0 && !Stunned)
            {
                    Stun = 0;
                    Stunned = true;
                    GetComponentInChildren<Animator>().Play("Stunned");
                    GetComponent<AttackPattern>().enabled = false;
                    GetComponent<AIController>().enabled = false;
                    MessageEffect.instance.DisplayMessage("Stun!");
                    Camera.main.SendMessage("Freeze", 10f);
                    Instantiate(StunEffect, transform.position, Quaternion.identity);
            }
        }
    }
    /// <summary>
    /// Only an unstunned boss runs the base Character update, so while stunned there is no movement
    /// or gravity step; walk speed is zeroed and animation values are still written.
    /// </summary>
    public override void ActionUpdate()
    {
        if(!Stunned && (PrimaryMonster || !LevelManager.instance.AdditionalMonsters[AdditionalMonsterIndex].Stunned))
        {
            GetComponent<AttackPattern>().enabled = true;
            GetComponent<AIController>().enabled = true;

            base.ActionUpdate();
        }

        else
        {
            WalkMovement = new Vector3();
            GetComponent<AttackPattern>().enabled = false;
            GetComponent<AIController>().enabled = false;
            UpdateAnimationVariables();
        }
        // The main boss's bar follows the shared Health that boss damage lowers, not HP.
        if (isBoss && PrimaryMonster)
        {
            // Runs after base.ActionUpdate has set the bar from HP, so this value replaces it in
            // the same frame. Example: Health 30 of MaxHealth 120 shows 0.25.
            BossHealthManager.SetBoss(Health / MaxHealth, DisplayName);
        }
    }

    /// <summary>
    /// Lowers real health in the statics or the secondary's MapMover and stops walking. Hitting a
    /// stunned boss puts its stun 2 below the maximum, so StunTime reads 2. The primary saves
    /// before the death check when the level uses checkpoints. Example: Health 10 and Damage 3
    /// leave 7, no destruction.
    /// </summary>
    public void TakeBossDamage(int Damage)
    {
        if(!PrimaryMonster)
        {
            LevelManager.instance.AdditionalMonsters[AdditionalMonsterIndex].CurrentHealth -= Damage;
            WalkMovement = new Vector3();
            if(LevelManager.instance.AdditionalMonsters[AdditionalMonsterIndex].Stunned)
            {
                LevelManager.instance.AdditionalMonsters[AdditionalMonsterIndex].CurrentStun = LevelManager.instance.AdditionalMonsters[AdditionalMonsterIndex].StunHealth - 2;
            }

            if(LevelManager.instance.AdditionalMonsters[AdditionalMonsterIndex].CurrentHealth <= 0)
            {
                Destruction();
            }
            return;
        }
        Health -= Damage;
        if(Stunned)
        {
            Stun = maxStun - 2;
        }
        WalkMovement = new Vector3();

        if (LevelManager.instance.LevelCheckpoints)
        {
            GameManager.Save(true);
        }
        if (Health <= 0)
        {
            Destruction();
        }
        return;
    }

    /// <summary>
    /// Until this runs, the instance acts as the primary and uses the statics.
    /// </summary>
    public void SetSecondaryIndex(int i)
    {
        AdditionalMonsterIndex = i;
        PrimaryMonster = false;
    }

    /// <summary>
    /// A primary with bossID 0 or more gets the achievement in the switch (5 and ids above 10 have
    /// none). Ids below 5 record a cleared level and a no-death flag, then continue to
    /// base.Destruction. Ids 5 and up spawn DeathEffect and return, skipping base.Destruction and
    /// its cleanup. Example: bossID 3 gives LIZARDMAN and levelCleared 3, while bossID 7 gives BAZ
    /// and returns.
    /// </summary>
    public override void Destruction()
    {
        if(bossID > -1 && PrimaryMonster)
        {
            switch(bossID)
            {
                case 0:
                    GameManager.GiveAchievement("BIGMAN");break;
                case 1:
                    GameManager.GiveAchievement("MYSTIC");break;
                case 2:
                    GameManager.GiveAchievement("ROLLERDERBY");break;
                case 3:
                    GameManager.GiveAchievement("LIZARDMAN");break;
                case 4:
                    GameManager.GiveAchievement("EXTREMITY");break;
                case 6:
                    GameManager.GiveAchievement("VICTORY");break;
                case 7:
                    GameManager.GiveAchievement("BAZ");break;
                case 8:
                    GameManager.GiveAchievement("BOMBERANG");break;
                case 9:
                    GameManager.GiveAchievement("MONSTER");break;
                case 10:
                    GameManager.GiveAchievement("GRIMDARC");break;

            }
            if(bossID < 5)
            {
                LevelUnlockManager.NewClearData = true;
                LevelUnlockManager.levelCleared = bossID;
                if (LevelManager.Deaths <= 0)
                {
                    LevelUnlockManager.levelNoDeath = true;
                }
                else
                {
                    LevelUnlockManager.levelNoDeath = false;
                }
            }

            else if(bossID == 5)
            {
                // Unlocks level slot 6, saves with false, then calls GameManager.Reset.
                Camera.main.SendMessage("ResetEffects");
                GameManager.UnlockedLevels[6] = true;
                GameManager.Save(false);
                GameManager.Reset();
                if(DeathEffect != null)
                {
                    Instantiate(DeathEffect, transform.position, Quaternion.identity);
                }
                return;
            }

            else if(bossID < 12)
            {
                LevelUnlockManager.NewClearData = true;
                LevelUnlockManager.levelCleared = bossID;
                Camera.main.SendMessage("ResetEffects");
                if(DeathEffect != null)
                {
                    Instantiate(DeathEffect, transform.position, Quaternion.identity);
                }
                return;
            }

            else
            {
                Camera.main.SendMessage("ResetEffects");
                // Uses bossID itself as the slot, so UnlockedLevels must be longer than bossID.
                GameManager.UnlockedLevels[bossID] = true;
                GameManager.Save(false);
                if (DeathEffect != null)
                {
                    Instantiate(DeathEffect, transform.position, Quaternion.identity);
                }
                return;
            }

        }

        // Secondaries count toward BossDeathTracker and hand SecondaryDestructionEffect to
        // base.Destruction as DeathEffect.
        if(!PrimaryMonster)
        {
            BossDeathTracker.AddBossDeath();
            DeathEffect = SecondaryDestructionEffect;
        }
        base.Destruction();
    }

    /// <summary>
    /// StunTime is the maximum minus the current stun, 0 when not stunned. Example: MaxStun 50 and
    /// Stun 48 give 2.
    /// </summary>
    public override void UpdateAnimationVariables()
    {
        base.UpdateAnimationVariables();
        Animator animator = GetComponentInChildren<Animator>();
        if(animator != null)
        {
            if(!PrimaryMonster)
            {
                MapMover mover = LevelManager.instance.AdditionalMonsters[AdditionalMonsterIndex];
                if(mover.Stunned)
                {
                    animator.SetFloat("StunTime", mover.StunHealth - mover.CurrentStun);
                }
                else
                {
                    animator.SetFloat("StunTime", 0);
                }
                
            }
            else
            {
                if(Stunned)
                {
                    animator.SetFloat("StunTime", MaxStun - Stun);
                }
                else
                {
                    animator.SetFloat("StunTime", 0);
                }
            }
        }
    }
}
