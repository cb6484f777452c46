using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The attack cycle of WeaponBase under Gun (with ShootForward), AttackPattern and ComboSystem.
/// </summary>
public class WeaponTests : GameTest
{
    static Transform Bullet()
    {
        GameObject b = Host.CreatePrefab("Bullet");
        b.AddComponent<DamageHitbox>();
        return b.transform;
    }

    static ShotPattern Pattern(Transform source, int volleys)
    {
        return new ShotPattern { ProjectileType = Bullet(), Source = new[] { source }, VolleyAmt = volleys, VolleyRate = 0.1f, ProjectileDamage = 3, ProjectileLifetime = 5 };
    }

    static DamageHitbox[] Bullets()
    {
        return Object.FindObjectsOfType<DamageHitbox>();
    }

    // A player with ShootForward on a gun whose attack fires one bullet a time from a clip of 2.
    static Gun Player(AttackInfo attack)
    {
        GameObject p = new GameObject("Player");
        AudioSource audio = p.AddComponent<AudioSource>();
        p.AddComponent<LockOnTarget>().enabled = false;
        Gun gun = p.AddComponent<Gun>();
        gun.reloadSfx = audio;
        attack.ShotPatterns = new[] { Pattern(p.transform, 1) };
        gun.CurrentGun = new GunData { Attack = attack, clip = new Meter(2), reloadTime = new Meter(1f) };
        p.AddComponent<ShootForward>();
        p.transform.rotation = Quaternion.Euler(0, 90, 0);
        return gun;
    }

    [Fact]
    public void GunFiresFromItsClipAndReloads()
    {
        Gun gun = Player(new AttackInfo { CoolDown = 0.1f });
        Input.SetAxis("Shoot", 1);
        Host.Run(60);
        // Two shots empty the clip; the attacks after that fire nothing.
        DamageHitbox[] shots = Bullets();
        Assert.Equal(2, shots.Length);
        Assert.Equal(3f, shots[0].Damage);
        Assert.Same(gun.gameObject, shots[0].Source);
        Assert.True(Vector3.Distance(Vector3.right, shots[0].Trajectory.normalized) < 0.01f);
        Assert.Equal(0f, gun.CurrentGun.clip.currentValue);

        Input.SetAxis("Shoot", 0);
        Host.Run(70);
        Assert.Equal(2f, gun.CurrentGun.clip.currentValue);
        Input.SetAxis("Shoot", 1);
        Host.Run(5);
        Assert.Equal(3, Bullets().Length);
    }

    // SecondaryFire charges the secondary attack and ShootForward releases it when the button drops;
    // it fires only if charged by then.
    [Fact]
    public void SecondaryFireChargesAndFiresOnlyWhenReleasedCharged()
    {
        Gun gun = Player(new AttackInfo { CoolDown = 0.1f });
        AttackInfo charged = new AttackInfo { NeedsCharge = true, TelegraphTimer = 0.3f, ShotPatterns = new[] { Pattern(gun.transform, 1) } };
        gun.CurrentGun.SecondaryAttack = charged;
        foreach (int held in new[] { 5, 30 })
        {
            Input.SetAxis("SecondaryFire", 1);
            Host.Run(held);
            Assert.True(gun.InTelegraph);
            Assert.Same(charged, gun.CurrentAttack);
            Input.SetAxis("SecondaryFire", 0);
            Host.Run(3);
        }
        Assert.Single(Bullets());
        Assert.False(gun.AttackInProgress());
    }

    [Fact]
    public void AttackPatternTelegraphsFiresItsVolleysAndCoolsDown()
    {
        GameObject enemy = new GameObject("Enemy");
        AttackPattern ap = enemy.AddComponent<AttackPattern>();
        ap.Attacks[0] = new AttackInfo { TelegraphTimer = 0.5f, CoolDown = 0.5f, AttackRate = 1f, NextAttack = new int[0], ShotPatterns = new[] { Pattern(enemy.transform, 3) } };
        Transform target = new GameObject("Target").transform;
        target.position = new Vector3(0, 0, -10);

        ap.Attack(target);
        Host.Run(25);
        Assert.True(ap.InTelegraph);
        Assert.Empty(Bullets());

        Host.Run(25);
        DamageHitbox[] shots = Bullets();
        Assert.Equal(3, shots.Length);
        Assert.True(Vector3.Distance(-Vector3.forward, shots[0].Trajectory.normalized) < 0.01f);
        Assert.True(ap.AttackInProgress());

        // After the cooldown the attack ends and the attack rate holds the next one back.
        Host.Run(30);
        Assert.False(ap.AttackInProgress());
        ap.Attack(target);
        Assert.False(ap.AttackInProgress());
        Host.Run(70);
        ap.Attack(target);
        Assert.True(ap.InTelegraph);
    }

    // Asked every frame, as an enemy's AI does, the NextAttack chain comes back to the first attack
    // once its rate has run out.
    [Fact]
    public void NextAttackChainComesBackToTheFirstAttack()
    {
        GameObject enemy = new GameObject("Enemy");
        AttackPattern ap = enemy.AddComponent<AttackPattern>();
        AttackInfo first = new AttackInfo { AttackRate = 1f, NextAttack = new[] { 1 }, ShotPatterns = new[] { Pattern(enemy.transform, 1) } };
        AttackInfo second = new AttackInfo { AttackRate = 0.5f, NextAttack = new[] { 0 }, ShotPatterns = new[] { Pattern(enemy.transform, 1) } };
        ap.Attacks = new[] { first, second };
        Transform target = new GameObject("Target").transform;
        List<AttackInfo> started = new List<AttackInfo>();
        for (int i = 0; i < 150; i++)
        {
            bool idle = !ap.AttackInProgress();
            ap.Attack(target);
            if (idle && ap.InTelegraph)
                started.Add(ap.CurrentAttack);
            Host.Step();
        }
        Assert.Equal(new[] { first, second, first, second }, started.GetRange(0, System.Math.Min(4, started.Count)));
    }

    // A starter's press from idle fires its attack along the facing and runs out; then, twice over,
    // a press and a press in the attack's window chain into a follow-up that fires all three volleys.
    [Fact]
    public void ComboStarterChainsIntoAFollowUpThatFiresEveryVolley_Twice()
    {
        GameObject fighter = new GameObject("Fighter");
        fighter.transform.rotation = Quaternion.Euler(0, 90, 0);
        ComboStarter starter = fighter.AddComponent<ComboStarter>();
        starter.InputButton = "Attack";
        starter.Attack = new AttackInfo { AttackRate = 0.6f, ShotPatterns = new[] { Pattern(fighter.transform, 1) } };
        ComboWindow window = fighter.AddComponent<ComboWindow>();
        window.WindowStart = 0.1f;
        window.WindowEnd = 0.4f;
        window.InputButton = "Attack";
        window.NextAttack = new AttackInfo { AttackRate = 0.3f, ShotPatterns = new[] { Pattern(fighter.transform, 3) } };
        starter.Attack.ComboBranches.Add(window);
        fighter.AddComponent<ComboSystem>().Starters = new List<ComboStarter> { starter };

        int[] waits = { 60, 15, 60, 15, 60 };
        int[] bullets = { 1, 2, 5, 6, 9 };
        for (int i = 0; i < waits.Length; i++)
        {
            Input.SetButton("Attack", true);
            Host.Step();
            Input.SetButton("Attack", false);
            Host.Run(waits[i]);
            Assert.True(bullets[i] == Bullets().Length, "after press " + (i + 1) + ": " + Bullets().Length + " bullets");
        }
        Assert.True(Vector3.Distance(Vector3.right, Bullets()[0].Trajectory.normalized) < 0.01f);
    }

    [Fact]
    public void CheckCombo_OpenWindowAndFreshPress()
    {
        GameObject fighter = new GameObject("Fighter");
        WeaponBase weapon = fighter.AddComponent<AttackPattern>();
        ComboWindow window = fighter.AddComponent<ComboWindow>();
        window.WindowStart = 0.2f;
        window.WindowEnd = 0.5f;
        window.InputButton = "Attack";
        window.NextAttack = new AttackInfo();
        AttackInfo attack = new AttackInfo { ComboBranches = new List<ComboWindow> { window } };

        Input.SetButton("Attack", true);
        attack.ComboTimer = 0.1f;
        Assert.Null(weapon.CheckCombo(attack));
        attack.ComboTimer = 0.3f;
        Assert.Same(window.NextAttack, weapon.CheckCombo(attack));
        attack.ComboTimer = 0.6f;
        Assert.Null(weapon.CheckCombo(attack));
        // Held from the last frame is no press.
        Host.Step();
        attack.ComboTimer = 0.3f;
        Assert.Null(weapon.CheckCombo(attack));
    }

    // A starter's attack holds its shot through its telegraph, and the same button starts it again
    // once it has run out.
    [Fact]
    public void ComboStarter_TelegraphsThenStartsAgainOnTheNextPress()
    {
        GameObject fighter = new GameObject("Fighter");
        ComboStarter starter = fighter.AddComponent<ComboStarter>();
        starter.InputButton = "Attack";
        starter.Attack = new AttackInfo { TelegraphTimer = 0.3f, VolleyRate = 0.1f, AttackRate = 0.2f, ShotPatterns = new[] { Pattern(fighter.transform, 1) } };
        fighter.AddComponent<ComboSystem>().Starters = new List<ComboStarter> { starter };
        for (int press = 1; press <= 2; press++)
        {
            Input.SetButton("Attack", true);
            Host.Step();
            Input.SetButton("Attack", false);
            Host.Run(12);
            Assert.Equal(press - 1, Bullets().Length);
            Host.Run(48);
            Assert.Equal(press, Bullets().Length);
        }
    }
}
