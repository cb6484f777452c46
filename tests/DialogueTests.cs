/*
 * Builds a player whose child trigger sensor reaches a nearby NPC, a HUD prompt and a
 * DialogueHandler on the main camera, then presses Select step by step and reads the handler's
 * current text. Scene builds that setup and checks the hover prompt before returning; Press holds
 * Select for one step, releases it, waits ten steps and returns the shown text. The cases check
 * that a finished conversation restarts from its first line and that a SHOP node opens the shop
 * screen on the NPC's inventory.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Talking to an NPC through the player's interact sensor, the dialogue box and the shop it opens.
/// </summary>
public class DialogueTests : GameTest
{
    // The player (with a sensor and the HUD's hover prompt), the dialogue box on the main camera
    // and an NPC in reach.
    static NPC Scene(params DialogueNode[] nodes)
    {
        Player p = PlayerTests.Room();
        p.gameObject.AddComponent<Inventory>();
        // A 3-unit trigger box on the player; the NPC at z 1.5 lies inside it.
        BoxCollider sensor = PlayerTests.Box("Sensor", "Untagged", p.transform.position, 3, true);
        sensor.gameObject.AddComponent<InteractiveSensor>();
        sensor.transform.SetParent(p.transform);

        GameObject hud = new GameObject("HUD");
        hud.SetActive(false);
        GameUIController ui = hud.AddComponent<GameUIController>();
        ui.DialogueOnly = true;
        ui.PromptBox = hud.AddComponent<Text>();
        hud.SetActive(true);

        DialogueHandler box = Camera.main.gameObject.AddComponent<DialogueHandler>();
        box.UI = new GameObject("DialogueBox");
        box.NameBox = new GameObject("Name").AddComponent<Text>();
        box.DialogueBox = new GameObject("Text").AddComponent<Text>();

        GameObject n = PlayerTests.Box("Bob", "Interactive", new Vector3(0, 1, 1.5f), 1, true).gameObject;
        // Inactive while hoverText and the dialogue nodes are set, so the NPC starts with them.
        n.SetActive(false);
        NPC npc = n.AddComponent<NPC>();
        npc.hoverText = "Talk";
        npc.list = nodes;
        n.AddComponent<Inventory>();
        n.SetActive(true);
        // Five steps let the sensor find the NPC and the HUD show its hoverText.
        Host.Run(5);
        Assert.Equal("Talk", ui.PromptBox.text);
        return npc;
    }

    static string Press()
    {
        Input.SetButton("Select", true);
        Host.Step();
        Input.SetButton("Select", false);
        Host.Run(10);
        return DialogueHandler.Instance.CurrentText;
    }

    [Fact]
    public void TalkingTwiceStartsAgainFromTheFirstLine()
    {
        NPC npc = Scene(new DialogueNode(DialogueType.TEXT, "Bob", new[] { "Hi", "Bye" }));
        Assert.Equal("Hi", Press());
        Assert.True(GameManager.InDialogue);
        Assert.Equal("Bye", Press());
        Press();
        Assert.False(GameManager.InDialogue);
        Assert.False(npc.CurrentlyActive);
        // Ending the conversation gives time back its normal scale.
        Assert.Equal(1f, Time.timeScale);

        Assert.Equal("Hi", Press());
        Assert.Equal(0, npc.Index);
        Assert.True(npc.CurrentlyActive);
    }

    [Fact]
    public void ShopNodeOpensTheShopWithTheNpcsGoods()
    {
        GameObject shop = Host.CreatePrefab("Shop");
        foreach (string part in new[] { "Buy", "Sell", "Money", "Count" })
            new GameObject(part).transform.SetParent(shop.transform);
        ShopScreen screen = shop.AddComponent<ShopScreen>();
        screen.BuyPanel = shop.transform.GetChild(0);
        screen.SellPanel = shop.transform.GetChild(1);
        screen.MoneyText = shop.transform.GetChild(2).gameObject.AddComponent<Text>();
        screen.CountText = shop.transform.GetChild(3).gameObject.AddComponent<Text>();

        // The first node's last argument sends it on to the node with ID 1, the shop node, which
        // ends with −1.
        NPC npc = Scene(new DialogueNode(DialogueType.TEXT, "Bob", "Welcome", 1),
            new DialogueNode(DialogueType.SHOP, "Bob", "Take a look", -1) { ID = 1 });
        Camera.main.GetComponent<CameraBase>().Shop = shop.transform;
        Assert.Equal("Welcome", Press());
        Press();

        ShopScreen open = Object.FindObjectOfType<ShopScreen>();
        Assert.NotNull(open);
        Assert.Same(npc.GetComponent<Inventory>(), open.TargetInventory);
        Assert.True(GameManager.InShop);
        Assert.False(npc.CurrentlyActive);
    }
}
