/*
 * Builds small Unity scenes in code and steps them through Host to check the player's health
 * pick-ups, score combo, damage with knockback and an invincibility window, block pushing and wall
 * climbing. Box makes tagged cube colliders and Room builds the camera, an optional floor and a
 * player whose ControlSwitcher holds five movement controllers; UITests reuses both helpers. Room
 * first clears GameManager and Player statics, because they outlive a test and a leftover flag
 * such as InMenu or a raised Multiplier would change what the next test sees.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The player on a floor: power-ups, score combo, damage and death, pushing blocks, climbing.
/// </summary>
public class PlayerTests : GameTest
{
    /// <summary>
    /// Makes a cube collider with the given edge length; trigger boxes serve as pick-ups, hitboxes
    /// and climbable zones, solid ones as floors, blocks and targets.
    /// </summary>
    internal static BoxCollider Box(string name, string tag, Vector3 at, float size, bool trigger)
    {
        BoxCollider b = new GameObject(name).AddComponent<BoxCollider>();
        b.gameObject.tag = tag;
        b.transform.position = at;
        b.size = Vector3.one * size;
        b.isTrigger = trigger;
        return b;
    }

    // A room with the main camera and a player driven by a ControlSwitcher (walking, ladder, wall).
    internal static Player Room(bool floor = true)
    {
        // These statics outlive a test, so each room starts with no dialogue, shop, menu, cutscene
        // or checkpoint active, zero tracked health and a combo of 1.
        GameManager.InDialogue = GameManager.InShop = GameManager.InMenu = GameManager.InCutscene = GameManager.CheckpointActive = false;
        Player.CurrentHealth = 0;
        Player.Multiplier = 1;
        GameObject cam = new GameObject("Camera", typeof(Camera), typeof(AudioSource), typeof(CameraBase));
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 10, -10);
        // A 40-wide block centred at y -20 has its top face at y 0, one unit under the player;
        // Room(false) leaves nothing below the player.
        if (floor)
            Box("Floor", "Untagged", new Vector3(0, -20, 0), 40, false);

        GameObject p = new GameObject("Player");
        // The player stays inactive while its components are added and set, because Unity defers
        // Awake and OnEnable on an inactive object until SetActive(true), so they run with HP,
        // speeds and controller links already in place.
        p.SetActive(false);
        p.tag = "Player";
        p.transform.position = new Vector3(0, 1, 0);
        p.AddComponent<CharacterController>();
        p.AddComponent<AudioSource>();
        new GameObject("Model", typeof(Animator)).transform.SetParent(p.transform);
        Player pl = p.AddComponent<Player>();
        pl.HP = new Meter(3);
        pl.MOVE_MAX_SPEED = 4;
        pl.MOV_ACC = 40;
        pl.MOV_FRIC = 20;
        pl.DeathEffect = Host.CreatePrefab("Boom").transform;
        ControlSwitcher sw = p.AddComponent<ControlSwitcher>();
        // Slots 0 to 2 are walking controllers, slot 3 the ladder and slot 4 the climbing
        // controller; the climbing test checks slot 4 and the push test slot 0.
        sw.controllers = new MovementBase[] { p.AddComponent<CardinalDirectionMovement>(), p.AddComponent<CardinalDirectionMovement>(),
            p.AddComponent<CardinalDirectionMovement>(), p.AddComponent<LadderMovement>(), p.AddComponent<ClimbingMovement>() };
        for (int i = 0; i < 5; i++)
        {
            sw.controllers[i].controller = pl;
            // Only slot 0 starts enabled, so the player begins walking; the three walkers face +z,
            // so forward input moves the player along z.
            sw.controllers[i].enabled = i == 0;
            if (i < 3) ((CardinalDirectionMovement)sw.controllers[i]).FrontDirection = Vector3.forward;
        }
        p.SetActive(true);
        return pl;
    }

    [Fact]
    public void HealthPowerUpHealsUpToMaxAndIsRefusedAtFullHealth()
    {
        Player p = Room();
        // One step runs the player's start-up before its HP is changed.
        Host.Step();
        p.HP.currentValue = 1;
        PowerUp heal = Box("Heart", "PowerUp", p.transform.position, 1, true).gameObject.AddComponent<PowerUp>();
        heal.Amount = 5;
        // Amount 5 on 1 of 3 HP ends at 3, not 6: healing stops at the meter's maximum, and the
        // used heart is destroyed.
        Host.Run(5);
        Assert.Equal(3f, p.HP.currentValue);
        // Unity's overloaded == makes a destroyed component compare equal to null, so this checks
        // that the heart was consumed.
        Assert.True(heal == null);

        // At full health the pick-up stays where it is.
        PowerUp spare = Box("Heart", "PowerUp", p.transform.position, 1, true).gameObject.AddComponent<PowerUp>();
        Host.Run(5);
        Assert.False(spare == null);
    }

    [Fact]
    public void ComboMultiplierRisesWithScoreAndRunsOut()
    {
        Room();
        // Two 10-point crates destroyed: the second scores at the risen multiplier.
        for (int i = 0; i < 2; i++)
        {
            ObjectBase crate = new GameObject("Crate").AddComponent<ObjectBase>();
            crate.HP = new Meter(1);
            crate.PointValue = 10;
            // A step between creating and hitting the crate lets it initialise before TakeDamage
            // drops its single HP to zero and awards its points.
            Host.Step();
            crate.TakeDamage(1);
        }
        // The asserted totals fit a rise of 0.1 per kill: 10 × 1 + 10 × 1.1 = 21, leaving the
        // multiplier at 1.2.
        Assert.Equal(21, Player.Score);
        Assert.Equal(1.2f, Player.Multiplier, 3);
        // The multiplier still holds after 540 steps and is back to 1 within 120 steps more, so
        // the combo runs out between the two checks.
        Host.Run(9 * 60);
        Assert.Equal(1.2f, Player.Multiplier, 3);
        Host.Run(2 * 60);
        Assert.Equal(1f, Player.Multiplier);
    }

    [Fact]
    public void HitsKnockBackWaitOutTheInvincibilityWindowAndKill()
    {
        Player p = Room();
        Host.Step();
        // A raised multiplier lets the test show that taking a hit resets the combo to 1.
        Player.Multiplier = 2;
        // An 8-wide trigger one unit to the +x side encloses the player; mask 1 selects layer 0,
        // the layer a new object has.
        DamageHitbox spikes = Box("Spikes", "Untagged", p.transform.position + Vector3.right, 8, true).gameObject.AddComponent<DamageHitbox>();
        spikes.Damage = 1;
        spikes.KnockbackAmt = 2;
        spikes.damageLayers = 1;
        Host.Run(2);
        Assert.Equal(2f, p.HP.currentValue);
        // The push points away from the hitbox, here toward -x, with KnockbackAmt 2.
        Assert.True(p.Knockback.x < -1.9f);
        Assert.Equal(1f, Player.Multiplier);
        // Player.CurrentHealth follows the HP meter, 2 of 3 after one hit.
        Assert.Equal(2, Player.CurrentHealth);

        // Still inside the spikes, but the 0.2 s window ignores further hits.
        Host.Run(6);
        Assert.Equal(2f, p.HP.currentValue);
        Assert.True(p.transform.position.x < -0.05f);
        // Sixteen steps after the first hit the window has closed, and the player, still
        // overlapping the spikes, loses a second point.
        Host.Run(10);
        Assert.Equal(1f, p.HP.currentValue);

        // The third hit empties the meter and the player object is deactivated.
        Host.Run(20);
        Assert.True(p.HP.empty());
        Assert.False(p.gameObject.activeSelf);
    }

    // A hurtbox with DamageReciever hands the hitbox's push and its damage on to its owner.
    [Fact]
    public void AHurtboxHandsTheHitAndItsPushToItsOwner()
    {
        Character owner = Box("Brute", "Untagged", Vector3.zero, 1, false).gameObject.AddComponent<Character>();
        owner.HP = new Meter(3);
        owner.hasGravity = false;
        BoxCollider hurtbox = Box("Hurtbox", "Untagged", Vector3.zero, 1, true);
        // Layer 10 is the one bit set in the shot's damageLayers mask, so the hurtbox is the
        // collider the shot can damage.
        hurtbox.gameObject.layer = 10;
        hurtbox.transform.SetParent(owner.transform);
        hurtbox.gameObject.AddComponent<DamageReciever>();
        // Centred at x -1 with size 1.5 the shot spans -1.75 to -0.25 and overlaps the hurtbox's
        // -0.5 to 0.5 from the -x side, so the owner is pushed toward +x.
        DamageHitbox shot = Box("Shot", "Untagged", new Vector3(-1, 0, 0), 1.5f, true).gameObject.AddComponent<DamageHitbox>();
        // Unity reports trigger contacts only when one collider of the pair has a Rigidbody; a
        // kinematic one adds that without gravity moving the shot.
        shot.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        shot.Damage = 1;
        shot.KnockbackAmt = 4;
        shot.damageLayers = 1 << 10;
        Host.Run(2);
        Assert.Equal(2f, owner.HP.currentValue);
        Assert.True(owner.Knockback.x > 3.9f, "knocked back " + owner.Knockback);
    }

    [Fact]
    public void GrabbedBlockMovesWithInputAndLettingGoGivesControlBack()
    {
        Player p = Room();
        ControlSwitcher sw = p.GetComponent<ControlSwitcher>();
        // The block spans z 2 to 4 ahead of the player; its x of 0.3 lets the test see the player
        // snapped onto the block's line while grabbing it.
        BoxCollider box = Box("Block", "Push", new Vector3(0.3f, 1, 3), 2, false);
        Rigidbody body = box.gameObject.AddComponent<Rigidbody>();
        body.isKinematic = true;
        PushBlock block = box.gameObject.AddComponent<PushBlock>();

        Input.SetAxis("Move Vertical", 1);
        Host.Run(90);
        Assert.Same(p.transform, block.player);
        Assert.Same(box.transform, p.transform.parent);
        // While grabbing, ControlSwitcher reports OutsideControl and the walking controller is
        // off, so forward input drives the block.
        Assert.True(sw.OutsideControl);
        Assert.False(sw.controllers[0].enabled);
        Assert.Equal(0.3f, p.transform.position.x, 3);
        Assert.True(box.transform.position.z > 4.5f, "pushed " + box.transform.position.z);
        Assert.True(p.transform.position.z > 3f);

        // Releasing the input lets go within two steps: the player is unparented, its
        // CharacterController is back on, the block stays kinematic and walking resumes.
        Input.SetAxis("Move Vertical", 0);
        Host.Run(2);
        Assert.Null(block.player);
        Assert.Null(p.transform.parent);
        Assert.True(p.GetComponent<CharacterController>().enabled);
        Assert.True(body.isKinematic);
        Assert.False(sw.OutsideControl);
        Assert.True(sw.controllers[0].enabled);

        // After letting go, sideways walking must move the player without dragging the block along
        // z.
        float z = box.transform.position.z;
        Input.SetAxis("Move Horizontal", 1);
        Host.Run(30);
        Assert.True(p.transform.position.x > 1.3f);
        Assert.Equal(z, box.transform.position.z);
    }

    [Fact]
    public void HoldingUpOnAClimbableWallClimbsIt()
    {
        // With no floor the player cannot be standing; the 10-wide trigger wall at z 1 already
        // surrounds the player's start point.
        Player p = Room(false);
        ControlSwitcher sw = p.GetComponent<ControlSwitcher>();
        Box("Wall", "Climbable", new Vector3(0, 0, 1), 10, true);
        // Both the Vertical and the Move Vertical axes are held up.
        Input.SetAxis("Vertical", 1);
        Input.SetAxis("Move Vertical", 1);
        Host.Run(20);
        Assert.True(sw.Climbing);
        Assert.True(sw.controllers[4].enabled);
        // Climbing switches gravity off, so holding up lifts the player more than half a unit over
        // the next 30 steps.
        Assert.False(p.hasGravity);
        float y = p.transform.position.y;
        Host.Run(30);
        Assert.True(p.transform.position.y > y + 0.5f, "climbed to " + p.transform.position.y);
    }
}
