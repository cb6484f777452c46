using System.IO;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// J19, J34, J35, J39, J40, J43, J44, J45, J46: items, the HUD, the inventory, menu panels, options,
/// level select, credits, cutscenes, XML dialogue trees and dialogue triggers.
/// </summary>
public class UITests : GameTest
{
    public UITests()
    {
        GameManager.SaveSlot = 0;
        GameManager.Reset();
        LevelManager.Reset();
        Host.RegisterScene("LoadingScreen", () => new GameObject("Loading").AddComponent<LoadingScreen>());
    }

    static string Scene => SceneManager.GetActiveScene().name;

    static T UI<T>(string name) where T : Component => new GameObject(name, typeof(RectTransform)).AddComponent<T>();

    static void Press(string button, int after = 1)
    {
        Input.SetButton(button, true);
        Host.Step();
        Input.SetButton(button, false);
        Host.Run(after);
    }

    static ItemBase Potion() => new ItemBase { Name = "Potion", CanStack = true, Properties = new[] { new ItemProperty(ItemPropertyType.HEALTH, 1) } };

    // The HUD with its dialogue box, markers and pause menu.
    static GameUIController Hud(bool dialogueOnly)
    {
        GameObject g = new GameObject("HUD", typeof(AudioSource));
        g.SetActive(false);
        GameUIController ui = g.AddComponent<GameUIController>();
        ui.DialogueOnly = dialogueOnly;
        ui.PromptBox = UI<Text>("Prompt");
        ui.DialogueBox = UI<Image>("Box").rectTransform;
        ui.DialogueName = UI<Text>("Name");
        ui.DialogueText = UI<Text>("Text");
        ui.DialoguePrompt = UI<Text>("Press");
        ui.PortraitBox = UI<Image>("Portrait").rectTransform;
        ui.HoverTarget = UI<Image>("Hover").transform;
        ui.LockTarget = UI<Image>("Lock").transform;
        ui.LockTarget.gameObject.AddComponent<LockOnTargetEffects>();
        ui.PauseMenuObject = new GameObject("Pause");
        ui.PauseMenuObject.SetActive(false);
        g.SetActive(true);
        return ui;
    }

    [Fact]
    public void J19_ItemsStackAndHealAndASpeedEffectRunsOut()
    {
        Player p = PlayerTests.Room();
        Inventory inv = p.gameObject.AddComponent<Inventory>();
        ItemBase potion = Potion();
        inv.StartingInventory = new[] { new ItemInstance(potion, 1) };
        Host.Step();
        inv.AddItem(new ItemInstance(potion, 2));
        inv.AddItem(new ItemBase { Name = "Sword" });
        Assert.Equal(2, inv.ItemList.Count);
        Assert.Equal(3, ((ItemInstance)inv.ItemList[0]).Count);

        p.HP.currentValue = 1;
        p.ApplyItem(potion);
        Assert.Equal(2f, p.HP.currentValue);

        Input.SetAxis("Move Horizontal", 1);
        Host.Run(30);
        p.SpeedMult = new StatusEffect(2, 0.5f);
        float x = p.transform.position.x;
        Host.Run(30);
        float boosted = p.transform.position.x - x;
        x = p.transform.position.x;
        Host.Run(30);
        Assert.Equal(1f, p.SpeedMult.Amount);
        Assert.Equal(2 * (p.transform.position.x - x), boosted, 1);
    }

    [Fact]
    public void J34_HudPausesMarksTargetsAndShowsHealthKeysDeathsAndMessages()
    {
        Player p = PlayerTests.Room();
        p.gameObject.AddComponent<LockOnTarget>();
        p.gameObject.AddComponent<EightDirectionShooting>();
        GameUIController ui = Hud(false);
        HealthBar bar = new GameObject("Bar").AddComponent<HealthBar>();
        for (int i = 0; i < 3; i++) bar.Pips.Add(UI<Image>("Pip"));
        UIKeyManager keys = new GameObject("Keys").AddComponent<UIKeyManager>();
        keys.KeyIcons = new[] { new GameObject("K0"), new GameObject("K1") };
        PlayerDeathTracker deaths = new GameObject("Deaths").AddComponent<PlayerDeathTracker>();
        deaths.img = UI<Image>("Skull");
        deaths.txt = UI<Text>("Count");
        GameObject msg = new GameObject("Message");
        UI<Text>("Line").transform.SetParent(msg.transform);
        msg.AddComponent<MessageEffect>();
        BoxCollider target = PlayerTests.Box("Target", "Untagged", new Vector3(0, 1, 6), 1, false);
        target.gameObject.layer = 9;
        Host.Run(3);

        Assert.True(ui.HoverTarget.gameObject.activeSelf);
        Assert.Equal(Camera.main.WorldToScreenPoint(target.transform.position + new Vector3(0, 4, 0)), ui.HoverTarget.position);
        Press("Strafe");
        Assert.True(ui.LockTarget.gameObject.activeSelf);
        Assert.False(ui.HoverTarget.gameObject.activeSelf);
        Assert.Equal(Camera.main.WorldToScreenPoint(target.transform.position), ui.LockTarget.position);
        Press("Strafe", 2);
        Assert.True(ui.HoverTarget.gameObject.activeSelf); // back to hovering once unlocked

        Press("Pause");
        Assert.True(ui.PauseMenuObject.activeSelf);
        Assert.True(GameManager.InMenu);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Camera.main.GetComponent<AudioSource>().isPlaying);
        Press("Pause");
        Assert.False(ui.PauseMenuObject.activeSelf);
        Assert.Equal(1, Time.timeScale);

        p.HP.currentValue = 2;
        Player.keys[1] = true;
        LevelManager.Deaths = 3;
        MessageEffect.instance.DisplayMessage("Found Key Card");
        Host.Step();
        Assert.Equal(new[] { true, true, false }, bar.Pips.ConvertAll(i => i.enabled).ToArray());
        Assert.False(keys.KeyIcons[0].activeSelf);
        Assert.True(keys.KeyIcons[1].activeSelf);
        Assert.Equal("x3", deaths.txt.text);
        Text line = msg.GetComponentInChildren<Text>();
        Assert.True(line.enabled);
        Assert.Equal("Found Key Card", line.text);
        Host.Run(125);
        Assert.False(line.enabled);
    }

    [Fact]
    public void J34_PausingDialogueWaitsForSelectOnEachLineThenGivesTimeBack()
    {
        PlayerTests.Room();
        GameUIController ui = Hud(true);
        Host.Step();
        ui.DisplayDialogue(new DialogueNode(DialogueType.TEXT, "Bob", new[] { "One", "Two" }));
        Assert.Equal(0, Time.timeScale);
        Host.Run(60);
        Assert.Equal("One", ui.DialogueText.text);
        Assert.True(ui.DialogueBox.gameObject.activeSelf);
        Host.Run(200);
        Assert.Equal(5, ui.DialogueState);
        Press("Select", 5);
        Assert.Equal("Two", ui.DialogueText.text);
        Press("Select");
        Assert.False(GameManager.InDialogue);
        Assert.Equal(1, Time.timeScale);
        Host.Run(30);
        Assert.False(ui.DialogueBox.gameObject.activeSelf);
        Assert.Equal(0, ui.DialogueState);
    }

    [Fact]
    public void J35_InventoryOpensListsTheItemsAndUsesTheChosenOne()
    {
        Player p = PlayerTests.Room();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        Inventory inv = p.gameObject.AddComponent<Inventory>();
        inv.StartingInventory = new[] { new ItemInstance(new ItemBase { Name = "Map" }, 1), new ItemInstance(Potion(), 2) };
        p.HP.currentValue = 1;

        // The screen prefab: one canvas with the screen, its item grid and the slot prefab.
        GameObject screen = Host.CreatePrefab("Inventory");
        screen.AddComponent<Canvas>();
        screen.AddComponent<InventoryScreen>();
        MenuNavigation nav = screen.AddComponent<MenuNavigation>();
        nav.Active = true;
        nav.Rows = 10;
        nav.Collumns = 5;
        GameObject slot = Host.CreatePrefab("Slot");
        ItemButton item = slot.AddComponent<ItemButton>();
        slot.AddComponent<Button>();
        foreach (string part in new[] { "Label", "Count" })
            new GameObject(part).transform.SetParent(slot.transform);
        slot.transform.GetChild(0).gameObject.AddComponent<Text>();
        item.Count = slot.transform.GetChild(1).gameObject.AddComponent<Text>();
        item.Icon = slot.AddComponent<Image>();
        screen.AddComponent<InventoryPanel>().itemButton = (RectTransform)slot.transform;
        Camera.main.GetComponent<CameraBase>().InventoryScreen = screen.transform;
        Host.Step();

        Press("Inventory");
        InventoryScreen open = Object.FindObjectOfType<InventoryScreen>();
        Assert.Equal(0, Time.timeScale);
        Assert.True(GameManager.InMenu);
        ItemButton[] slots = Object.FindObjectsOfType<ItemButton>();
        Assert.Equal(50, slots.Length);
        Assert.Equal("Potion", slots[1].GetComponentInChildren<Text>().text);
        Assert.Equal("2", slots[1].Count.text);
        Assert.False(slots[2].GetComponent<Button>().interactable);
        foreach (ItemButton b in slots)
        {
            b.GetComponent<Button>().onClick.AddListener(b.Select);
            b.GetComponent<Button>().onClick.AddListener(open.UseItem);
        }

        Input.SetAxis("Horizontal", 1);
        Host.Step();
        Input.SetAxis("Horizontal", 0);
        Assert.Same(slots[1].gameObject, EventSystem.current.currentSelectedGameObject);
        Press("Select");
        Assert.Equal(2f, p.HP.currentValue);
        Assert.Equal(1, ((ItemInstance)inv.ItemList[1]).Count);
        Press("Select");
        Assert.Equal(3f, p.HP.currentValue);
        Assert.Single(inv.ItemList);

        Input.SetKey(KeyCode.Escape, true);
        Host.Step();
        Input.SetKey(KeyCode.Escape, false);
        Host.Step();
        Assert.True(open == null);
        Assert.False(GameManager.InMenu);
        Assert.Equal(1, Time.timeScale);
    }
}
