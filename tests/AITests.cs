/*
 * Each AI test builds its scene in code with Scene<T>, which places a player and an enemy carrying
 * a Character, an Animator, an AttackPattern and the controller T. The test then drives frames
 * through Host and checks where the enemy went, which way it faces, its TriggerState or its
 * weapon. The player, enemy and weapon fields are set by Scene<T>, so a test must call it before
 * reading them; only the timer test needs none. The condition tests use Idle so that nothing but
 * the checked Condition matters, and Check hands each condition its controller before running it.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Each behaviour-tree enemy on a scene built in code does its first step, and the
/// conditions of Conditions.cs hold or fail by their rules.
/// </summary>
public class AITests : GameTest
{
    /// <summary>
    /// Set by every call to Scene&lt;T&gt; and read by the assertions afterwards; each test builds
    /// a fresh scene, so nothing carries over between facts.
    /// </summary>
    GameObject player;
    Character enemy;
    AttackPattern weapon;

    // An enemy that only waits, for the condition tests
    class Idle : AIController
    {
        public override void BuildBehaviorTree(Routine root)
        {
            // A tree made of nothing but this Timer, with no node that moves or attacks, so the
            // condition tests can place the player by hand and read the result.
            root.Add(new Timer(1));
        }
    }

    // The player (tagged "Player", Player.instance) at playerAt, the enemy at the origin facing +z
    // with a one-attack AttackPattern, an Animator and T, ready for its first frame.
    T Scene<T>(Vector3 playerAt) where T : AIController
    {
        // These game-state flags are static and shared by every test, so they are cleared first in
        // case an earlier test left one set.
        GameManager.InMenu = GameManager.InDialogue = GameManager.InCutscene = GameManager.InShop = false;
        player = new GameObject("Player");
        player.tag = "Player";
        player.transform.position = playerAt;
        player.AddComponent<CharacterController>();
        Body(player);
        // Player.instance is assigned by hand so that any code reading the player through it finds
        // this object.
        Player.instance = player.transform;

        GameObject e = new GameObject("Enemy");
        e.AddComponent<CharacterController>();
        e.AddComponent<Animator>();
        weapon = e.AddComponent<AttackPattern>();
        // Slot 0 is overwritten with an attack that has no shot patterns and no follow-up attacks,
        // keeping the enemy's weapon down to a single attack with a telegraph of 1.
        weapon.Attacks[0] = new AttackInfo { TelegraphTimer = 1, ShotPatterns = new ShotPattern[0], NextAttack = new int[0] };
        enemy = Body(e);
        // The controller goes on last, so the enemy already has its CharacterController, Animator,
        // AttackPattern and Character when T is added.
        return e.AddComponent<T>();
    }

    static Character Body(GameObject go)
    {
        // Both figures get the same body: 10 HP, no gravity and fixed air movement values, because
        // the scenes have no floor and a body with gravity would fall.
        Character c = go.AddComponent<Character>();
        c.HP = new Meter(10);
        c.hasGravity = false;
        c.AIR_ACC = 60;
        c.AIR_MAX_SPEED = 5;
        c.AIR_FRIC = 20;
        return c;
    }

    /// <summary>
    /// The enemy starts at the origin, so each component of At is also the distance it has moved on
    /// that axis.
    /// </summary>
    Vector3 At => enemy.transform.position;

    [Fact]
    public void AstralProjection_TriggersAfterOneSecond()
    {
        AstralProjection ai = Scene<AstralProjection>(new Vector3(0, 0, 10));
        // Thirty frames in, the controller must still be untriggered; after forty more it must
        // have triggered.
        Host.Run(30);
        Assert.Equal(TriggerState.UNTRIGGERED, ai.State);
        Host.Run(40);
        Assert.Equal(TriggerState.TRIGGERED, ai.State);
    }

    [Fact]
    public void AstralTraveller_SummonsItsProjection()
    {
        GameObject projection = new GameObject("Projection");
        projection.SetActive(false);
        AstralTraveller ai = Scene<AstralTraveller>(new Vector3(0, 0, 10));
        ai.Projection = projection.transform;
        Host.Run(240);
        Assert.True(projection.activeSelf);
        Assert.Equal(TriggerState.TRIGGERED, ai.State);
    }

    [Fact]
    public void Bomberang_TurnsToTargetWhileDriving()
    {
        Scene<Bomberang>(new Vector3(10, 0, 0));
        Host.Run(30);
        // The enemy starts facing +z with the player on +x, so a forward x above 0.3 means it has
        // turned toward the player.
        Assert.True(enemy.transform.forward.x > 0.3f);
        Assert.True(At.magnitude > 0.1f);
    }

    [Fact]
    public void CEOBehavior_TriggersOnSight()
    {
        CEOBehavior ai = Scene<CEOBehavior>(new Vector3(0, 0, 10));
        Host.Run(3);
        Assert.Equal(TriggerState.TRIGGERED, ai.State);
    }

    [Fact]
    public void ChargeAtPlayer_ChasesTarget()
    {
        Scene<ChargeAtPlayer>(new Vector3(0, 0, 10));
        Host.Run(30);
        Assert.True(At.z > 0.1f);
    }

    [Fact]
    public void Colossus_StaysUntriggeredBehindWall_TriggersOnSight()
    {
        Colossus ai = Scene<Colossus>(new Vector3(0, 0, 10));
        GameObject wall = new GameObject("Wall");
        wall.transform.position = new Vector3(0, 0, 5);
        // The 4-by-1 face of the wall sits halfway between the enemy and the player, blocking the
        // line between them until it is destroyed.
        wall.AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);
        Host.Run(5);
        Assert.Equal(TriggerState.UNTRIGGERED, ai.State);
        Object.Destroy(wall);
        Host.Run(3);
        Assert.Equal(TriggerState.TRIGGERED, ai.State);
    }

    [Fact]
    public void EnemySoldier_FarAway_Closes()
    {
        Scene<EnemySoldier>(new Vector3(0, 0, 30));
        Host.Run(30);
        Assert.True(At.z > 0.1f);
    }

    [Fact]
    public void FlyingStrafer_RisesAndShoots()
    {
        Scene<FlyingStrafer>(new Vector3(0, 0, 10));
        Host.Run(40);
        // With gravity off, a height above 1 can only come from the controller itself lifting the
        // enemy.
        Assert.True(At.y > 1);
        Assert.True(weapon.AttackInProgress());
    }

    [Fact]
    public void FollowSoldier_FarAway_FollowsAndTurns()
    {
        Scene<FollowSoldier>(new Vector3(30, 0, 0));
        Host.Run(30);
        Assert.True(At.x > 0.1f);
        Assert.True(enemy.transform.forward.x > 0.9f);
    }

    [Fact]
    public void HideAndShoot_OnSight_HidesInvulnerable()
    {
        HideAndShoot ai = Scene<HideAndShoot>(new Vector3(0, 0, 10));
        Host.Run(5);
        Assert.Equal(TriggerState.TRIGGERED, ai.State);
        // Layer 2 is Unity's built-in Ignore Raycast layer; the senses test below checks that the
        // enemy starts on layer 0.
        Assert.Equal(2, enemy.gameObject.layer);
    }

    [Fact]
    public void HoppingVampire_TurnsToTarget()
    {
        Scene<HoppingVampire>(new Vector3(10, 0, 0));
        Host.Run(20);
        Assert.True(enemy.transform.forward.x > 0.2f);
    }

    [Fact]
    public void LizardMan_ClosesIn()
    {
        Scene<LizardMan>(new Vector3(0, 0, 10));
        Host.Run(30);
        Assert.True(At.z > 0.1f);
    }

    [Fact]
    public void PacMovement_MovesForwards()
    {
        // The player is behind the enemy, yet the enemy must still move toward +z.
        Scene<PacMovement>(new Vector3(0, 0, -10));
        Host.Run(30);
        Assert.True(At.z > 0.1f);
    }

    [Fact]
    public void SensesTest_WobblesOnlyWithTargetInCone()
    {
        SensesTest ai = Scene<SensesTest>(new Vector3(0, 0, -10));
        // With the player behind at z = -10, forward x must stay at 0 to three places; once the
        // player is moved in front, the enemy must turn.
        ai.TargetLayers = 1;
        Host.Run(20);
        Assert.Equal(0, enemy.transform.forward.x, 3);
        player.transform.position = new Vector3(0, 0, 10);
        Host.Run(20);
        Assert.True(Mathf.Abs(enemy.transform.forward.x) > 0.1f);
    }

    [Fact]
    public void SideToSideShooter_MovesLeftThenShoots()
    {
        SideToSideShooter ai = Scene<SideToSideShooter>(new Vector3(0, 0, 10));
        // StrafeTime is shortened to 0.3 so that the strafe, and the shot after it, both fall
        // within the frames run.
        ai.StrafeTime = 0.3f;
        Host.Run(15);
        Assert.True(At.x < -0.1f);
        Host.Run(60);
        Assert.True(weapon.AttackInProgress());
    }

    [Fact]
    public void Spearmen_TriggersOnSight()
    {
        Spearmen ai = Scene<Spearmen>(new Vector3(0, 0, 10));
        Host.Run(3);
        Assert.Equal(TriggerState.TRIGGERED, ai.State);
    }

    [Fact]
    public void StaticTurret_ShootsAtTargetInSight()
    {
        Scene<StaticTurret>(new Vector3(0, 0, 10));
        Host.Run(2);
        Assert.True(weapon.InTelegraph);
        Assert.Same(player.transform, weapon.target);
    }

    [Fact]
    public void StrafeAndShoot_MovesLeftFirst()
    {
        StrafeAndShoot ai = Scene<StrafeAndShoot>(new Vector3(0, 0, 10));
        ai.StrafeTime = 0.3f;
        Host.Run(15);
        Assert.True(At.x < -0.1f);
    }

    [Fact]
    public void Strafer_ShootsAfterHalfASecond()
    {
        Scene<Strafer>(new Vector3(0, 0, 10));
        Host.Run(20);
        Assert.False(weapon.AttackInProgress());
        Host.Run(20);
        Assert.True(weapon.AttackInProgress());
    }

    [Fact]
    public void TankBehavior_TooClose_BacksOff()
    {
        // The player starts only 3 units away, and the enemy must end up at negative z, moving
        // away from the player.
        Scene<TankBehavior>(new Vector3(0, 0, 3));
        Host.Run(30);
        Assert.True(At.z < -0.1f);
    }

    [Fact]
    public void TurnChase_TurnsAndDrives()
    {
        Scene<TurnChase>(new Vector3(10, 0, 0));
        Host.Run(30);
        Assert.True(enemy.transform.forward.x > 0.3f);
        Assert.True(At.magnitude > 0.1f);
    }

    // CheckDistance, CheckInArea, CheckNotPastArea and ConditionTrigger
    [Fact]
    public void Conditions_DistanceAreaAndTrigger()
    {
        Idle ai = Scene<Idle>(new Vector3(0, 0, 5));
        // One frame runs first so the controller has had its first frame before the conditions
        // read it.
        Host.Step();
        // The player is exactly 5 away. The asserts require that a range of 5 to 10 passes at its
        // lower end, that a minimum of 6 or a maximum of 4 fails, and that -1 for both passes.
        Assert.True(Check(ai, new CheckDistance(5, 10)));
        Assert.False(Check(ai, new CheckDistance(6, -1)));
        Assert.False(Check(ai, new CheckDistance(-1, 4)));
        Assert.True(Check(ai, new CheckDistance(-1, -1)));

        // With AOIForward 0 and AOIBack 10, the player is checked at z = 5 (in the area), z = -5
        // (out of the area but not past it) and z = 12 (past it).
        ai.AOIForward = 0;
        ai.AOIBack = 10;
        Assert.True(Check(ai, new CheckInArea()));
        Assert.True(Check(ai, new CheckNotPastArea()));
        player.transform.position = new Vector3(0, 0, -5);
        Assert.False(Check(ai, new CheckInArea()));
        Assert.True(Check(ai, new CheckNotPastArea()));
        player.transform.position = new Vector3(0, 0, 12);
        Assert.False(Check(ai, new CheckNotPastArea()));

        Assert.True(Check(ai, new ConditionTrigger(TriggerState.UNTRIGGERED)));
        ai.State = TriggerState.TRIGGERED;
        Assert.False(Check(ai, new ConditionTrigger(TriggerState.UNTRIGGERED)));
    }

    // CheckInCone both ways, CheckLineOfSight, CheckGrounded and InAttack
    [Fact]
    public void Conditions_SensesAndState()
    {
        Idle ai = Scene<Idle>(new Vector3(0, 0, 10));
        Host.Step();
        Assert.True(Check(ai, new CheckInCone(1, true)));
        Assert.False(Check(ai, new CheckInCone(1, false)));
        Assert.False(Check(ai, new CheckInCone(2, true)));
        Assert.True(Check(ai, new CheckLineOfSight()));
        Assert.True(Check(ai, new CheckGrounded(false)));
        // Layer 0 is the baseline that HideAndShoot's move to layer 2 is measured against.
        Assert.Equal(0, enemy.gameObject.layer);

        player.transform.position = new Vector3(0, 0, -10);
        Assert.False(Check(ai, new CheckInCone(1, true)));

        Assert.False(Check(ai, new InAttack()));
        // InitiateAttack starts an attack on the enemy's Character, which InAttack must then
        // report.
        enemy.InitiateAttack(player.transform);
        Assert.True(Check(ai, new InAttack()));
    }

    // TimerCondition drains only while checked, and Reset refills it
    [Fact]
    public void TimerCondition_RunsOutByChecks_ResetRefills()
    {
        // This single step of 0.25 sets the frame time the timer works with. A one-second timer
        // must pass three checks and fail the fourth, and after Reset it must pass again.
        Host.Step(0.25f);
        TimerCondition timer = new TimerCondition(1);
        Assert.True(timer.Check());
        Assert.True(timer.Check());
        Assert.True(timer.Check());
        Assert.False(timer.Check());
        timer.Reset();
        Assert.True(timer.Check());
    }

    static bool Check(AIController ai, Condition condition)
    {
        // Conditions reach the AI through controller, so it is assigned before every Check; a
        // condition built outside a tree has none of its own.
        condition.controller = ai;
        return condition.Check();
    }
}
