/*
 * Drives the game's menus, HUD, inventory, shop, options, level select, credits, cutscenes and
 * dialogue by building each scene in code, feeding fake input through Input and stepping frames
 * with Host. The constructor puts the save slot, GameManager and LevelManager back to their
 * starting state, since xUnit makes a fresh instance for every test and those statics would
 * otherwise carry over. Small builders wire the HUD, button panels, the level select and the
 * dialogue box with the fields their components read, and PlayerTests.Room supplies the camera and
 * player. Scene changes are checked by name against builders registered with Host.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Items, the HUD, inventory, shop purchase, menu panels, options, level select, credits, cutscenes,
/// XML dialogue trees and dialogue triggers.
/// </summary>
public class UITests : GameTest
{
	public UITests()
	{
		GameManager.SaveSlot = 0;
		GameManager.Reset();
		LevelManager.Reset();
		// Registers a builder for the LoadingScreen scene so a load of it finds one; other scenes
		// are registered by the tests that reach them.
		Host.RegisterScene("LoadingScreen", () => new GameObject("Loading").AddComponent<LoadingScreen>());
	}

	/// <summary>
	/// Name of the active scene, used to check where a transition ended up.
	/// </summary>
	static string Scene => SceneManager.GetActiveScene().name;

	/// <summary>
	/// Gives the object a RectTransform from the start, so UI components land on a rect-based
	/// object as they would inside a canvas.
	/// </summary>
	static T UI<T>(string name) where T : Component => new GameObject(name, typeof(RectTransform)).AddComponent<T>();

	/// <summary>
	/// Holds the button down for exactly one step, releases it, then runs the given number of
	/// further steps so the effects of the press have time to show.
	/// </summary>
	static void Press(string button, int after = 1)
	{
		Input.SetButton(button, true);
		Host.Step();
		Input.SetButton(button, false);
		Host.Run(after);
	}

	/// <summary>
	/// A stackable item whose one property restores 1 HP; each call makes a new instance.
	/// </summary>
	static ItemBase Potion() => new ItemBase { Name = "Potion", CanStack = true, Properties = new[] { new ItemProperty(ItemPropertyType.HEALTH, 1) } };

	// The HUD with its dialogue box, markers and pause menu.
	static GameUIController Hud(bool dialogueOnly)
	{
		GameObject g = new GameObject("HUD", typeof(AudioSource));
		// Kept inactive while its fields are set, so GameUIController's Awake and OnEnable run
		// only once every part is assigned.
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
		// Only the full HUD gets the lock-on effects; dialogue tests use the dialogue-only HUD.
		if (!dialogueOnly) ui.LockTarget.gameObject.AddComponent<LockOnTargetEffects>();
		ui.PauseMenuObject = new GameObject("Pause");
		// The pause menu starts hidden; the HUD test opens it with the Pause button.
		ui.PauseMenuObject.SetActive(false);
		g.SetActive(true);
		return ui;
	}

	[Fact]
	public void ItemsStackAndHealAndASpeedEffectRunsOut()
	{
		Player p = PlayerTests.Room();
		Inventory inv = p.gameObject.AddComponent<Inventory>();
		ItemBase potion = Potion();
		// The inventory fills from StartingInventory during the step that follows, so AddItem
		// below works on a one-potion list.
		inv.StartingInventory = new[] { new ItemInstance(potion, 1) };
		Host.Step();
		// Two more of the same stackable potion join its stack, 1 + 2 = 3 in entry 0, while the
		// Sword gets its own entry.
		inv.AddItem(new ItemInstance(potion, 2));
		inv.AddItem(new ItemBase { Name = "Sword" });
		Assert.Equal(2, inv.ItemList.Count);
		Assert.Equal(3, ((ItemInstance)inv.ItemList[0]).Count);
		Assert.Equal(1, ((ItemInstance)inv.ItemList[1]).Count);   // an item handed on as its base counts one

		p.HP.currentValue = 1;
		// ApplyItem applies the potion's HEALTH property directly, 1 to 2 HP, without going
		// through the inventory.
		p.ApplyItem(potion);
		Assert.Equal(2f, p.HP.currentValue);

		Input.SetAxis("Move Horizontal", 1);
		// Thirty steps of walking first bring the player up to speed, so both 30-step distances
		// compared below start at full speed.
		Host.Run(30);
		// A speed multiplier of 2 that the test expects to be back at 1 within the next 60 steps.
		p.ApplyItem(new ItemBase { Name = "Boots", Properties = new[] { new ItemProperty(ItemPropertyType.SPEED, 2, 0.5f) } });
		float x = p.transform.position.x;
		Host.Run(30);
		float boosted = p.transform.position.x - x;
		x = p.transform.position.x;
		Host.Run(30);
		Assert.Equal(1f, p.SpeedMult.Amount);
		// The boosted stretch must cover more than 1.8 times the later unboosted one.
		Assert.True(boosted > 1.8f * (p.transform.position.x - x), "boosted " + boosted);
	}

	[Fact]
	public void HudPausesMarksTargetsAndShowsHealthKeysDeathsAndMessages()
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
		// The target sits on layer 9, six units ahead along +z where the walker faces; the hover
		// and lock markers are expected over it.
		target.gameObject.layer = 9;
		ui.ControlHoverTargets = true;
		ui.HoverTargetPrefab = Host.CreatePrefab("Marker").AddComponent<Image>().transform;
		// An object tagged Boss gets one marker made from HoverTargetPrefab, placed at the screen
		// point six units above it.
		Transform boss = new GameObject("Boss").transform;
		boss.tag = "Boss";
		boss.position = new Vector3(3, 0, 10);
		Host.Run(3);
		Assert.Single(ui.HoverTargets);
		Assert.Equal(Camera.main.WorldToScreenPoint(boss.position + Vector3.up * 6), ui.HoverTargets[0].position);

		Assert.True(ui.HoverTarget.gameObject.activeSelf);
		// The hover marker sits at the screen point 4 units above the target; once locked, the
		// lock marker sits on the target itself and the hover marker hides.
		Assert.Equal(Camera.main.WorldToScreenPoint(target.transform.position + new Vector3(0, 4, 0)), ui.HoverTarget.position);
		Press("Strafe");
		Assert.True(ui.LockTarget.gameObject.activeSelf);
		Assert.False(ui.HoverTarget.gameObject.activeSelf);
		Assert.Equal(Camera.main.WorldToScreenPoint(target.transform.position), ui.LockTarget.position);
		// The second press unlocks; two steps run after it so the hover marker can come back.
		Press("Strafe", 2);
		Assert.True(ui.HoverTarget.gameObject.activeSelf); // back to hovering once unlocked

		// Pausing sets timeScale to 0 and InMenu; unpausing restores 1 and the camera's music
		// plays again.
		Press("Pause");
		Assert.True(ui.PauseMenuObject.activeSelf);
		Assert.True(GameManager.InMenu);
		Assert.Equal(0, Time.timeScale);
		Press("Pause");
		Assert.False(ui.PauseMenuObject.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Camera.main.GetComponent<AudioSource>().isPlaying);

		ui.SetHoverText("Open"); // InteractiveSensor sends it every frame in range
		// The prompt stays on for the two steps after the call and is off by the third unless
		// SetHoverText is called again.
		Host.Run(2);
		Assert.True(ui.PromptBox.enabled);
		Host.Step();
		Assert.False(ui.PromptBox.enabled);

		p.HP.currentValue = 2;
		// These values are set directly, and one step is enough for the pips, key icons, death
		// count and message to reflect them.
		Player.keys[1] = true;
		LevelManager.Deaths = 3;
		MessageEffect.instance.DisplayMessage("Found Key Card");
		Host.Step();
		// With 2 of 3 HP the first two pips are lit and the third is off.
		Assert.Equal(new[] { true, true, false }, bar.Pips.ConvertAll(i => i.enabled).ToArray());
		Assert.True(keys.KeyIcons[1].activeSelf);
		Assert.Equal("x3", deaths.txt.text);
		Text line = msg.GetComponentInChildren<Text>();
		Assert.True(line.enabled);
		Assert.Equal("Found Key Card", line.text);
		// The message line hides by itself within 125 steps.
		Host.Run(125);
		Assert.False(line.enabled);
	}

	[Fact]
	public void PausingDialogueWaitsForSelectOnEachLineThenGivesTimeBack()
	{
		PlayerTests.Room();
		GameUIController ui = Hud(true);
		Host.Step();
		// A TEXT node with two lines stops time as soon as it is shown.
		ui.DisplayDialogue(new DialogueNode(DialogueType.TEXT, "Bob", new[] { "One", "Two" }));
		Assert.Equal(0, Time.timeScale);
		// Even with time stopped, the box appears and shows the first line within 60 steps.
		Host.Run(60);
		Assert.Equal("One", ui.DialogueText.text);
		Assert.True(ui.DialogueBox.gameObject.activeSelf);
		Host.Run(200);
		// The test expects DialogueState 5 while the first line waits for Select and 0 once the
		// box has closed.
		Assert.Equal(5, ui.DialogueState);
		// The first Select moves to line two; Select on the last line ends the dialogue, clears
		// InDialogue and gives time back at once, and the box hides within 30 steps.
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
	public void InventoryOpensListsTheItemsAndUsesTheChosenOne()
	{
		Player p = PlayerTests.Room();
		// An EventSystem is needed for the selected-object check below.
		new GameObject("EventSystem").AddComponent<EventSystem>();
		Inventory inv = p.gameObject.AddComponent<Inventory>();
		inv.StartingInventory = new[] { new ItemInstance(new ItemBase { Name = "Map" }, 1), new ItemInstance(Potion(), 2) };

		// The screen prefab: one canvas with the screen, its item grid and the slot prefab.
		GameObject screen = Host.CreatePrefab("Inventory");
		screen.AddComponent<Canvas>();
		screen.AddComponent<InventoryScreen>();
		MenuNavigation nav = screen.AddComponent<MenuNavigation>();
		// Ten rows by five columns give the open screen 50 slots.
		nav.Active = true;
		nav.Rows = 10;
		nav.Collumns = 5;
		GameObject slot = Host.CreatePrefab("Slot");
		ItemButton item = slot.AddComponent<ItemButton>();
		slot.AddComponent<Button>();
		slot.AddComponent<Text>();
		new GameObject("Count").transform.SetParent(slot.transform);
		// The count text lives on a child object, separate from the name Text on the slot itself.
		item.Count = slot.transform.GetChild(0).gameObject.AddComponent<Text>();
		screen.AddComponent<InventoryPanel>().itemButton = (RectTransform)slot.transform;
		// The camera holds the screen prefab; after the Inventory press the open screen is looked
		// up, and Escape later destroys it.
		Camera.main.GetComponent<CameraBase>().InventoryScreen = screen.transform;
		Host.Step();
		p.HP.currentValue = 1;

		Press("Inventory");
		InventoryScreen open = Object.FindObjectOfType<InventoryScreen>();
		Assert.True(GameManager.InMenu);
		ItemButton[] slots = Object.FindObjectsOfType<ItemButton>();
		Assert.Equal(50, slots.Length);
		// Entry 1 is the two potions, shown by slots[1] with its count.
		Assert.Equal("Potion", slots[1].GetComponentInChildren<Text>().text);
		Assert.Equal("2", slots[1].Count.text);
		foreach (ItemButton b in slots)
		{
			// Each click first selects its own slot and then uses the current item, so UseItem
			// acts on the clicked slot.
			b.GetComponent<Button>().onClick.AddListener(b.Select);
			b.GetComponent<Button>().onClick.AddListener(open.UseItem);
		}

		// One step of right input moves the selection from slot 0 to slot 1.
		Input.SetAxis("Horizontal", 1);
		Host.Step();
		Input.SetAxis("Horizontal", 0);
		Assert.Same(slots[1].gameObject, EventSystem.current.currentSelectedGameObject);
		// Each Select uses one potion: HP 1 to 2 with the stack at 1, then HP 3 with the emptied
		// entry removed, leaving only the Map.
		Press("Select");
		Assert.Equal(2f, p.HP.currentValue);
		Assert.Equal(1, ((ItemInstance)inv.ItemList[1]).Count);
		Press("Select");
		Assert.Equal(3f, p.HP.currentValue);
		Assert.Single(inv.ItemList);

		// Escape closes the screen: it is destroyed, InMenu is cleared and time runs again.
		Input.SetKey(KeyCode.Escape, true);
		Host.Step();
		Input.SetKey(KeyCode.Escape, false);
		Host.Step();
		Assert.True(open == null);
		Assert.False(GameManager.InMenu);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ShopBuysTheCountChosenWithTheCountPanel()
	{
		Player p = PlayerTests.Room();
		Inventory mine = p.gameObject.AddComponent<Inventory>();
		mine.StartingInventory = new ItemInstance[0];
		// Money 25 against a price of 10 allows at most two potions.
		mine.Money = 25;
		Inventory stock = new GameObject("Stock").AddComponent<Inventory>();
		stock.StartingInventory = new[] { new ItemInstance(new ItemBase { Name = "Bomb", Price = 5, CanStack = true }, 5),
			new ItemInstance(new ItemBase { Name = "Potion", Price = 10, CanStack = true }, 5) };
		Host.Step();

		GameObject g = new GameObject("Shop", typeof(Canvas));
		g.SetActive(false);
		ShopScreen shop = g.AddComponent<ShopScreen>();
		shop.BuyPanel = new GameObject("Buy", typeof(MenuNavigation)).transform;
		shop.BuyPanel.SetParent(g.transform);
		ItemButton slot = new GameObject("Slot", typeof(Button), typeof(Text)).AddComponent<ItemButton>();
		slot.transform.SetParent(shop.BuyPanel);
		slot.Count = UI<Text>("SlotCount");
		// The slot points at index 1 of the stock, the potion.
		slot.SetInventory(stock);
		slot.SetIndex(1);
		shop.SellPanel = new GameObject("Sell").transform;
		shop.MoneyText = UI<Text>("Money");
		shop.CountText = UI<Text>("Count");
		shop.CostText = UI<Text>("Cost");
		Text stats = UI<Text>("Stats");
		stats.gameObject.AddComponent<StatsPanel>().transform.SetParent(g.transform);
		CountControl count = g.AddComponent<CountControl>();
		count.Owner = shop;
		count.Active = true;
		count.BuyButton = UI<Button>("BuyButton");
		// The purchase goes through TrasnactionButton when the count panel's BuyButton is clicked;
		// the test does this with Select.
		count.BuyButton.onClick.AddListener(shop.TrasnactionButton);
		g.SetActive(true);
		shop.SetCharacter(stock);
		Host.Step();
		// Selecting the slot makes the potion the shop's current item before the count is raised.
		slot.Select();

		Input.SetAxis("Vertical", 1);
		// Holding up for 40 steps raises the count until it stops at 2, since 3 × 10 would exceed
		// 25; the cost reads 2 × 10 = 20.
		Host.Run(40);
		Input.SetAxis("Vertical", 0);
		Assert.Equal(2, shop.Count); // 25 money buys two at most
		Assert.Equal("20", shop.CostText.text);
		// The stats panel reports the player's HP as 3 of 3.
		Assert.Equal("Current Status \nHP: 3/3", stats.text);
		Press("Select");
		// Buying two: money 25 - 20 = 5, the player's first entry holds two potions and the stock
		// drops from 5 to 3.
		Assert.Equal(5, mine.Money);
		Assert.Equal("Potion", ((ItemInstance)mine.ItemList[0]).Item.Name);
		Assert.Equal(2, ((ItemInstance)mine.ItemList[0]).Count);
		Assert.Equal(3, ((ItemInstance)stock.ItemList[1]).Count);
	}

	// A panel of rows x cols buttons under the manager; clicking button i reports i.
	static MenuNavigation Panel(PanelManager pm, int rows, int cols, System.Action<int> click)
	{
		GameObject g = new GameObject("Panel", typeof(RectTransform));
		// Kept inactive while Rows, Collumns and the button list are filled in, so MenuNavigation
		// starts with them set.
		g.SetActive(false);
		MenuNavigation nav = g.AddComponent<MenuNavigation>();
		nav.Manager = pm;
		nav.Rows = rows;
		nav.Collumns = cols;
		for (int i = 0; i < rows * cols; i++)
		{
			// A fresh local per pass is needed: a C# for loop shares one variable across
			// iterations, so lambdas capturing i would all report rows * cols once the loop has
			// ended.
			int n = i;
			Button b = UI<Button>("Button" + i);
			b.onClick.AddListener(() => click(n));
			nav.ButtonList.Add(b);
		}
		g.SetActive(true);
		return nav;
	}

	[Fact]
	public void PanelsWrapTheSelectionRepeatOnHoldAndHandOverOnSelectAndCancel()
	{
		new GameObject("EventSystem").AddComponent<EventSystem>();
		PanelManager pm = new GameObject("Manager").AddComponent<PanelManager>();
		int clicked = -1;
		MenuNavigation a = Panel(pm, 2, 2, i => clicked = i);
		a.Active = true;
		MenuNavigation b = Panel(pm, 1, 2, i => { });
		a.NextPanel = (RectTransform)b.transform;
		InterfaceTabs tabs = new GameObject("Tabs").AddComponent<InterfaceTabs>();
		tabs.Panels = new[] { (RectTransform)a.transform, (RectTransform)b.transform };
		b.ButtonList[1].onClick.AddListener(() => tabs.SwitchToTab(1));
		UICursor cursor = UI<UICursor>("Cursor");
		// The UICursor follows the mouse position, checked one step later.
		Input.SetMousePosition(new Vector3(40, 30, 0));
		Host.Step();
		Assert.Equal(new Vector3(40, 30, 0), cursor.transform.position);
		// Panel a, created with Active set, is the manager's current panel.
		Assert.Same(a, pm.CurrentPanel);

		Input.SetAxis("Vertical", 1);
		Host.Step();
		Assert.Equal(2, a.CurSelection); // up from the top row wraps to the bottom
		// Holding up does not repeat within 20 more steps but has repeated by 30, moving from 2
		// back to 0.
		Host.Run(20);
		Assert.Equal(2, a.CurSelection);
		Host.Run(10);
		Assert.Equal(0, a.CurSelection); // held past the first delay
		Input.SetAxis("Vertical", 0);
		Host.Step();
		// Left from button 0 lands on button 3, the last of the four.
		Input.SetAxis("Horizontal", -1);
		Host.Step();
		Input.SetAxis("Horizontal", 0);
		Assert.Same(a.ButtonList[3].gameObject, EventSystem.current.currentSelectedGameObject);

		// Select clicks button 3 and then hands control to NextPanel: a goes inactive and b
		// becomes current.
		Press("Select");
		Assert.Equal(3, clicked);
		Assert.False(a.Active);
		Assert.True(b.Active);
		Assert.Same(b, pm.CurrentPanel);
		// Right moves b to its second button, whose click switches InterfaceTabs to tab 1 and
		// hides panel a's object.
		Input.SetAxis("Horizontal", 1);
		Host.Step();
		Input.SetAxis("Horizontal", 0);
		Press("Select");
		Assert.False(a.gameObject.activeSelf);
		// Cancel hands control back from b to a.
		Press("Cancel");
		Assert.True(a.Active);
		Assert.False(b.Active);
	}

	[Fact]
	public void VolumeAndResolutionAreSavedAndTheTitleLoadsTheVolumes()
	{
		// The mixer starts with Music at -10 and SoundEffects at -20.
		AudioMixer mixer = new AudioMixer();
		mixer.SetFloat("Music", -10);
		mixer.SetFloat("SoundEffects", -20);
		VolumeController vol = null;
		ResolutionDropdown res = null;
		Host.RegisterScene("Options", () =>
		{
			vol = new GameObject("Music").AddComponent<VolumeController>();
			vol.group = mixer;
			vol.GroupName = "Music";
			vol.bar = UI<Image>("Bar").rectTransform;
			GameObject g = new GameObject("Resolution");
			g.SetActive(false);
			res = g.AddComponent<ResolutionDropdown>();
			res.dd = UI<Dropdown>("Dropdown");
			res.fullScreenToggle = UI<Toggle>("Full");
			res.fullScreenToggle.onValueChanged.AddListener(on => res.OnToggle(res.fullScreenToggle));
			g.SetActive(true);
		});
		Host.RegisterScene("StartScreen", () => new GameObject("Options").AddComponent<LoadOptions>().group = new AudioMixerGroup { audioMixer = mixer });
		Host.LoadScene("Options");
		Host.Step();

		// Two steps down and one up leave Music at -12.5, so each step is 2.5; the bar's right
		// anchor reads 1 - 12.5 / 80.
		vol.VolumeDown();
		vol.VolumeDown();
		vol.VolumeUp();
		Host.Step();
		Assert.Equal(1 - 12.5f / 80, vol.bar.anchorMax.x, 4);
		// The test expects dropdown option 3 to give a 1920-wide screen and the toggle to turn
		// full screen off.
		res.dd.value = 3;
		res.fullScreenToggle.isOn = false;
		Assert.Equal(1920, Screen.width);
		Assert.False(Screen.fullScreen);

		vol.BackToStart();
		// Music is zeroed before the title loads, so the -12.5 read back must come from the saved
		// setting that LoadOptions applies; the load completes within 8 steps.
		mixer.SetFloat("Music", 0);
		Host.Run(8);
		Assert.Equal("StartScreen", Scene);
		mixer.GetFloat("Music", out float music);
		Assert.Equal(-12.5f, music);
	}

	// The level select: six level models on a row 10 ahead of the camera, bonus levels, icons,
	// the final levels' buttons and the cursor.
	static LevelUnlockManager LevelSelect()
	{
		// The camera is at height 9, ten units in front of the row of level models, which are also
		// at height 9.
		GameObject cam = new GameObject("Camera", typeof(Camera), typeof(AudioSource));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 9, -10);
		new GameObject("Name").AddComponent<LevelInfoDisplay>().NameText = UI<Text>("Text");
		GameObject g = new GameObject("Select", typeof(AudioSource));
		g.SetActive(false);
		LevelUnlockManager m = g.AddComponent<LevelUnlockManager>();
		m.ButtonCanvas = new GameObject("Canvas").AddComponent<Canvas>();
		m.PivotControl = new GameObject("Pivot").AddComponent<RotateWithMouse>();
		m.PivotControl.MouseDriven = true;
		m.Levels = new Transform[6];
		m.BeatenIcons = new Image[6];
		m.NoDeathIcons = new Image[6];
		m.BonusLevels = new Transform[4];
		m.BonusBossBeatenIcons = new Image[4];
		for (int i = 0; i < 6; i++)
		{
			// Level i sits at x = 3i - 7.5, from -7.5 to 7.5, on layer 10 to match
			// LevelSelectLayer for the cursor's picks.
			BoxCollider b = PlayerTests.Box("Level" + i, "Untagged", new Vector3(i * 3 - 7.5f, 9, 0), 2, false);
			b.gameObject.layer = 10;
			b.gameObject.AddComponent<OscelateScale>();
			LevelSelectObject l = b.gameObject.AddComponent<LevelSelectObject>();
			l.TargetLevel = "Level" + i;
			l.BossName = "Boss" + i;
			m.Levels[i] = b.transform;
			m.BeatenIcons[i] = UI<Image>("Beaten");
			m.NoDeathIcons[i] = UI<Image>("NoDeath");
			// Only the first four levels get a bonus level, placed 5 further along z.
			if (i < 4)
			{
				m.BonusLevels[i] = new GameObject("Bonus").transform;
				m.BonusLevels[i].position = new Vector3(i * 3, 9, 5);
				m.BonusBossBeatenIcons[i] = UI<Image>("BonusBeaten");
			}
		}
		m.LevelButtons = new[] { UI<Button>("Final").transform, UI<Button>("Epilogue").transform };
		// One prefab serves as both the check and the landing effect.
		m.CheckEffect = m.LandEffect = Host.CreatePrefab("Effect").transform;
		m.CursorIcon = UI<Image>("Cursor");
		m.LevelSelectLayer = 1 << 10;
		g.SetActive(true);
		return m;
	}

	[Fact]
	public void ClearingTheFirstBossDropsInFourLevelsThenTheCursorPicksOne()
	{
		Host.RegisterScene("Level2", () => { });
		// These statics tell the level select which level was just cleared, whether it was cleared
		// without dying, and that the result is new.
		LevelUnlockManager.levelCleared = 0;
		LevelUnlockManager.levelNoDeath = true;
		LevelUnlockManager.NewClearData = true;
		LevelUnlockManager m = LevelSelect();
		// Within 20 steps level 0 shows its beaten and no-death icons.
		Host.Run(20);
		Assert.True(m.BeatenIcons[0].enabled);
		Assert.True(m.NoDeathIcons[0].enabled);
		Host.Run(300);
		// After 300 more steps levels 1 to 4 are unlocked and rest at height 9, while level 5
		// stays hidden.
		for (int i = 1; i < 5; i++)
		{
			Assert.True(GameManager.UnlockedLevels[i]);
			Assert.Equal(9, m.Levels[i].position.y);
		}
		Assert.False(m.Levels[5].gameObject.activeSelf);
		Assert.True(m.CursorIcon.gameObject.activeSelf);
		// The flags are still set after GameManager.Reset, which the test takes as proof they were
		// saved.
		GameManager.Reset();
		Assert.True(GameManager.BossesBeaten[0] && GameManager.NoDeath[0] && GameManager.UnlockedLevels[4]); // saved

		Vector3 at = Camera.main.WorldToScreenPoint(m.Levels[2].position);
		// MouseX and MouseY carry level 2's screen point for one step and are then zeroed, putting
		// the mouse-driven cursor over it.
		Input.SetAxis("MouseX", at.x);
		Input.SetAxis("MouseY", at.y);
		Host.Step();
		Input.SetAxis("MouseX", 0);
		Input.SetAxis("MouseY", 0);
		Host.Run(30);
		// Hovering level 2 shows its boss name, and Select loads its TargetLevel within 8 steps.
		Assert.Equal("Boss2", Object.FindObjectOfType<LevelInfoDisplay>().NameText.text);
		Press("Select", 8);
		Assert.Equal("Level2", Scene);
	}

	[Fact]
	public void ClearingTheLastMainBossWithoutDyingDropsItsBonusLevelAndTheFinalLevel()
	{
		// Levels 0 to 4 are open and every boss but level 2's is beaten, so clearing level 2
		// completes the set.
		for (int i = 0; i < 5; i++)
		{
			GameManager.UnlockedLevels[i] = true;
			GameManager.BossesBeaten[i] = i != 2;
		}
		LevelUnlockManager.levelCleared = 2;
		LevelUnlockManager.levelNoDeath = true;
		LevelUnlockManager.NewClearData = true;
		LevelUnlockManager m = LevelSelect();
		Host.Run(200);
		// The no-death clear unlocks level 8 and shows bonus level 1 at height 9; the final level
		// 5 drops in, and only the first of the two level buttons appears.
		Assert.True(GameManager.NoDeath[2]);
		Assert.True(GameManager.UnlockedLevels[8]);
		Assert.True(m.BonusLevels[1].gameObject.activeSelf);
		Assert.Equal(9, m.BonusLevels[1].position.y);
		Assert.True(GameManager.UnlockedLevels[5]);
		Assert.Equal(9, m.Levels[5].position.y);
		Assert.True(m.LevelButtons[0].gameObject.activeSelf);
		Assert.False(m.LevelButtons[1].gameObject.activeSelf);
	}

	[Fact]
	public void CreditsScrollFadeAndGoToTheTitleAndAClearedLevelExitsToLevelSelect()
	{
		Host.RegisterScene("Start Screen", () => { });
		Host.RegisterScene("LevelSelect", () => { });
		GameObject g = new GameObject("Credits", typeof(AudioSource));
		g.SetActive(false);
		CreditsScreen c = g.AddComponent<CreditsScreen>();
		// ScrollTime 1 and EndTimer 1 keep the roll short: the test expects anchorMin.y near -1.25
		// after 30 steps, volume near 0.5 after 60 more and the title scene after 40 more.
		c.ScrollTime = 1;
		c.EndTimer = 1;
		c.rect = UI<Image>("Roll").rectTransform;
		c.audioSrc = g.GetComponent<AudioSource>();
		g.SetActive(true);
		Host.Run(30);
		Assert.Equal(-1.25f, c.rect.anchorMin.y, 2);
		Host.Run(60);
		Assert.Equal(0.5f, c.audioSrc.volume, 1);
		Host.Run(40);
		Assert.Equal("Start Screen", Scene);

		// With a checkpoint active, SuccessTimer moves to LevelSelect within 70 steps and clears
		// the checkpoint.
		GameManager.CheckpointActive = true;
		new GameObject("Exit").AddComponent<SuccessTimer>();
		Host.Run(70);
		Assert.Equal("LevelSelect", Scene);
		Assert.False(GameManager.CheckpointActive);
	}

	// The dialogue box on the main camera.
	static DialogueHandler Box()
	{
		// DialogueHandler goes on the main camera, so a camera tagged MainCamera must exist first.
		DialogueHandler box = Camera.main.gameObject.AddComponent<DialogueHandler>();
		box.UI = new GameObject("Box");
		box.NameBox = UI<Text>("Name");
		box.DialogueBox = UI<Text>("Text");
		box.BossName = UI<Text>("Boss");
		return box;
	}

	[Fact]
	public void CutsceneMovesCameraAndActorTellsItsLinesAndGoesOn()
	{
		Host.RegisterScene("Next", () => { });
		PlayerTests.Room();
		DialogueHandler box = Box();
		Transform actor = new GameObject("Actor").transform;
		Cutscene cut = new GameObject("Cutscene").AddComponent<Cutscene>();
		Assert.False(cut.gameObject.activeSelf); // waits until something shows it
		cut.DialogueHolder = new GameObject("Holder").transform;
		cut.references.Add(new CutsceneObjectReference { target = actor });
		// The first shot moves the camera to (0, 5, -5) over 1 second, shows two lines and moves
		// the actor straight to (4, 0, 0).
		CutsceneShot talk = new CutsceneShot { time = 1, cameraCommand = new CameraCommand { EndPosition = new Vector3(0, 5, -5), EndDirection = Quaternion.identity } };
		talk.Dialogue.Add(new CutsceneDialogue { Name = "Boss", Text = "You again" });
		talk.Dialogue.Add(new CutsceneDialogue { Name = "Boss", Text = "Begone" });
		talk.CutsceneCommands.Add(new CutsceneEvent { command = CutsceneEventType.DIRECT_MOVE, target = new Vector3(4, 0, 0) });
		CutsceneShot leave = new CutsceneShot { time = 1, cameraCommand = new CameraCommand { MoveType = CameraCommandType.STATIC, LookType = CameraCommandType.STATIC } };
		// The second shot's NEXT_SCENE event names the scene through AnimationName and fires after
		// a 0.5 delay.
		leave.CutsceneCommands.Add(new CutsceneEvent { command = CutsceneEventType.NEXT_SCENE, AnimationName = "Next", Delay = 0.5f });
		cut.Shots.Add(talk);
		cut.Shots.Add(leave);
		Host.Step();
		cut.gameObject.SetActive(true);
		Host.Run(30);
		Assert.True(GameManager.InCutscene);
		Assert.Equal("You again", box.DialogueBox.text);
		// Thirty steps in, the actor is about halfway, near x 2 of 4.
		Assert.Equal(2, actor.position.x, 1);
		Host.Run(40);
		Assert.Equal(new Vector3(0, 5, -5), Camera.main.transform.position);
		Assert.Equal(new Vector3(4, 0, 0), actor.position);
		Assert.True(cut.DialogueHolder.gameObject.activeSelf); // the shot waits for its lines
		// Console output is captured while the lines are advanced so any exception logged then
		// shows up in the check below.
		TextWriter console = System.Console.Out;
		StringWriter log = new StringWriter();
		System.Console.SetOut(log);
		Press("Select", 20);
		Assert.Equal("Begone", box.DialogueBox.text);
		Press("Select", 20);
		System.Console.SetOut(console);
		Assert.DoesNotContain("Exception", log.ToString());
		Assert.False(cut.DialogueHolder.gameObject.activeSelf);
		// Once the last line closes, the second shot runs and its event loads Next, ending the
		// cutscene.
		Host.Run(20);
		Assert.Equal("Next", Scene);
		Assert.False(GameManager.InCutscene);
	}

	// TELEPORT drops the path that an earlier MOVE gave the actor, so it stays where it was put.
	[Fact]
	public void CutsceneTeleportDropsTheActorsPath()
	{
		PlayerTests.Room();
		Box();
		GameObject actor = new GameObject("Actor", typeof(CharacterController), typeof(UnityEngine.AI.NavMeshAgent));
		actor.AddComponent<Character>().HP = new Meter(1);
		Cutscene cut = new GameObject("Cutscene").AddComponent<Cutscene>();
		cut.DialogueHolder = new GameObject("Holder").transform;
		cut.references.Add(new CutsceneObjectReference { target = actor.transform });
		// The teleport fires 0.2 after the move starts, and after 60 steps the actor must still be
		// at the teleport point.
		CutsceneShot shot = new CutsceneShot { time = 2, cameraCommand = new CameraCommand { MoveType = CameraCommandType.STATIC, LookType = CameraCommandType.STATIC } };
		shot.CutsceneCommands.Add(new CutsceneEvent { command = CutsceneEventType.MOVE, target = new Vector3(0, 0, 20) });
		shot.CutsceneCommands.Add(new CutsceneEvent { command = CutsceneEventType.TELEPORT, target = new Vector3(5, 0, 0), Delay = 0.2f });
		cut.Shots.Add(shot);
		Host.Step();
		cut.gameObject.SetActive(true);
		Host.Run(60);
		Assert.Equal(new Vector3(5, 0, 0), actor.transform.position);
	}

	// A zero-length eased shot that waits on a line holds its end pose; skipping onto a next-scene
	// event leaves the victory screen up as a menu.
	[Fact]
	public void ZeroLengthEasedShotHoldsItsEndPose_SkipToTheEndKeepsTheVictoryMenu()
	{
		PlayerTests.Room();
		Box();
		Cutscene cut = new GameObject("Cutscene").AddComponent<Cutscene>();
		cut.DialogueHolder = new GameObject("Holder").transform;
		cut.VictoryScreen = new GameObject("Victory").transform;
		cut.VictoryScreen.gameObject.SetActive(false);
		// With no time set and CosMovementCurve on, the camera must already be at (0, 5, -5) after
		// 5 steps and hold there while the line waits.
		CutsceneShot shot = new CutsceneShot { cameraCommand = new CameraCommand { CosMovementCurve = true, EndPosition = new Vector3(0, 5, -5), EndDirection = Quaternion.identity } };
		shot.Dialogue.Add(new CutsceneDialogue { Name = "Boss", Text = "Wait" });
		CutsceneShot last = new CutsceneShot { time = 1, cameraCommand = new CameraCommand { MoveType = CameraCommandType.STATIC, LookType = CameraCommandType.STATIC } };
		last.CutsceneCommands.Add(new CutsceneEvent { command = CutsceneEventType.NEXT_SCENE, AnimationName = "Next", Delay = 0.5f });
		cut.Shots.Add(shot);
		cut.Shots.Add(last);
		Host.Step();
		cut.gameObject.SetActive(true);
		Host.Run(5);
		Assert.Equal(new Vector3(0, 5, -5), Camera.main.transform.position);
		// Skipping reaches the last shot's NEXT_SCENE event; the victory screen then shows with
		// InMenu set and InCutscene cleared.
		cut.SkipCutscene();
		Host.Run(2);
		Assert.True(cut.VictoryScreen.gameObject.activeSelf);
		Assert.True(GameManager.InMenu);
		Assert.False(GameManager.InCutscene);
	}

	[Fact]
	public void NpcReadsItsTreeFromXmlAndFollowsTheChoiceTaken()
	{
		Player p = PlayerTests.Room();
		DialogueHandler box = Box();
		// Node 0 leads to the choice, ID 1, whose options lead to nodes 2 and 3; the tree is
		// written to persistent data and read back by the NPC as Bob.xml once it is enabled with
		// load set.
		new DialogueTree(new[] {
			new DialogueNode(DialogueType.TEXT, "Bob", "Hello", 1),
			new DialogueNode(DialogueType.CHOICE, "Bob", new[] { "Fight", "Flee" }, new[] { 2, 3 }) { ID = 1 },
			new DialogueNode(DialogueType.TEXT, "Bob", "Ha!") { ID = 2 },
			new DialogueNode(DialogueType.TEXT, "Bob", "Run then") { ID = 3 },
		}).ExportDialogue(Path.Combine(Application.persistentDataPath, "Bob"));
		GameObject n = new GameObject("Bob");
		n.SetActive(false);
		NPC npc = n.AddComponent<NPC>();
		npc.load = true;
		npc.sourceXML = "Bob.xml";
		n.SetActive(true);
		Host.Step();

		npc.OnInteract(p);
		Host.Run(10);
		Assert.Equal("Hello", box.DialogueBox.text);
		Press("Select");
		// Choices are listed one per line, the highlighted one prefixed by --.
		Assert.Equal("--Fight\nFlee\n", box.DialogueBox.text);
		Press("DialogueDown");
		Assert.Equal("Fight\n--Flee\n", box.DialogueBox.text);
		// Picking Flee follows its link to node 3.
		Press("Select");
		Assert.Equal("Run then", box.CurrentText);
		Host.Run(10);
		Press("Select");
		// The last Select closes the dialogue and releases the NPC.
		Assert.False(GameManager.InDialogue);
		Assert.False(npc.CurrentlyActive);
	}

	[Fact]
	public void TriggerShowsItsLineAfterTheDelayAndTheBoxClosesByItself()
	{
		PlayerTests.Room();
		GameUIController ui = Hud(true);
		GameObject next = Host.CreatePrefab("Next");
		next.AddComponent<DialogueTrigger>().Delay = 100;
		GameObject g = new GameObject("Trigger");
		g.SetActive(false);
		DialogueTrigger t = g.AddComponent<DialogueTrigger>();
		// A TEXT line with DisappearTime 1; time keeps running while it shows.
		t.Dialogue = new DialogueNode(DialogueType.TEXT, "Radio", "Move out", null, false) { DisappearTime = 1 };
		t.NextDialogue = next.transform;
		g.SetActive(true);
		Host.Run(20);
		// Nothing shows after 20 steps; by 35 the trigger has destroyed itself and spawned
		// NextDialogue, whose DialogueTrigger remains in the scene.
		Assert.Equal(0, ui.DialogueState);
		Host.Run(15);
		Assert.True(t == null);
		Assert.NotNull(Object.FindObjectOfType<DialogueTrigger>());
		Assert.Equal(1, Time.timeScale);
		Host.Run(50);
		// The line appears within 50 more steps, and the box closes by itself within 80 after that
		// with no Select.
		Assert.Equal("Move out", ui.DialogueText.text);
		Assert.True(ui.DialogueBox.gameObject.activeSelf);
		Host.Run(80);
		Assert.Equal(0, ui.DialogueState);
		Assert.False(ui.DialogueBox.gameObject.activeSelf);
	}

	[Fact]
	public void PauseMenuAndInventoryOpenWhenTheCameraHasNoMusic()
	{
		// A camera with no AudioSource: opening the pause menu or the inventory must still stop
		// time.
		new GameObject("Camera", typeof(Camera)).tag = "MainCamera";
		GameUIController ui = Hud(true);
		ui.InventoryPanelObject = new GameObject("Items");
		ui.OpenPauseMenu();
		Assert.True(ui.PauseMenuObject.activeSelf);
		Assert.Equal(0, Time.timeScale);
		// timeScale is set back to 1 so the next check shows that OpenInventory stops time itself.
		Time.timeScale = 1;
		ui.OpenInventory();
		Assert.Equal(0, Time.timeScale);
		Assert.True(GameManager.InMenu);
	}

	[Fact]
	public void UsingAnEmptySlotOrOnePastTheEndUsesNothing()
	{
		Player p = PlayerTests.Room();
		Inventory inv = p.gameObject.AddComponent<Inventory>();
		// Entry 0 is null and entry 1 a single potion.
		inv.StartingInventory = new[] { null, new ItemInstance(Potion(), 1) };
		InventoryScreen screen = new GameObject("Inventory").AddComponent<InventoryScreen>();
		Host.Step();
		p.HP.currentValue = 1;
		// Using entry 1 heals 1 to 2 and removes it; the second use points past the end and the
		// use of null entry 0 changes nothing, leaving HP at 2 and one entry.
		screen.SetCurrent(1);
		screen.UseItem();
		screen.UseItem(); // the potion's entry is gone
		screen.SetCurrent(0);
		screen.UseItem();
		Assert.Equal(2f, p.HP.currentValue);
		Assert.Single(inv.ItemList);
	}

	// Choosing an item starts at one; a count chosen in buy mode sells no more than the stack.
	[Fact]
	public void ChosenItemStartsAtOneAndASaleSellsNoMoreThanTheStack()
	{
		Player p = PlayerTests.Room();
		Inventory mine = p.gameObject.AddComponent<Inventory>();
		mine.StartingInventory = new[] { new ItemInstance(new ItemBase { Name = "Bomb", Price = 10, CanStack = true }, 2) };
		mine.Money = 100;
		Inventory stock = new GameObject("Stock").AddComponent<Inventory>();
		stock.StartingInventory = new[] { new ItemInstance(new ItemBase { Name = "Potion", Price = 5, CanStack = true }, -1) };
		GameObject g = new GameObject("Shop");
		g.SetActive(false);
		ShopScreen shop = g.AddComponent<ShopScreen>();
		shop.BuyPanel = new GameObject("Buy").transform;
		shop.SellPanel = new GameObject("Sell").transform;
		shop.MoneyText = UI<Text>("Money");
		shop.CountText = UI<Text>("Count");
		shop.CostText = UI<Text>("Cost");
		shop.TransactionButton = UI<Button>("Do");
		UI<Text>("Label").transform.SetParent(shop.TransactionButton.transform);
		g.SetActive(true);
		shop.SetCharacter(stock);
		Host.Step();
		// Choosing an item resets the count to 1, costing 5.
		shop.SetCurrent(0);
		Assert.Equal(1, shop.Count);
		Assert.Equal("5", shop.CostText.text);
		// Count 5 is set in buy mode, then the shop switches to selling the player's two bombs.
		shop.SetCount(5);
		shop.SwitchToSell();
		shop.TrasnactionButton();
		// Selling both 10-priced bombs raises money from 100 to 110, and the stock gains them as
		// entry 1 with count 2.
		Assert.Equal(110, mine.Money);
		Assert.Equal(2, ((ItemInstance)stock.ItemList[1]).Count);
	}

	// A mini-map three wide and two high: room (2,0) ends the first row, room (0,1) starts the second.
	[Fact]
	public void AWideMiniMapPutsEachRoomInItsRowAndTheCubeMapRunsWithNoCurrentRoom()
	{
		GameObject g = new GameObject("Level");
		g.SetActive(false);
		LevelManager lm = g.AddComponent<LevelManager>();
		lm.FloorSizes = new[] { new Vector2(3, 2) };
		// Room A is at X 2, Y 0 and room B at X 0, Y 1 on a floor 3 wide and 2 high.
		lm.Rooms = new[] { new RoomLayout { SceneName = "A", X = 2 }, new RoomLayout { SceneName = "B", Y = 1 } };
		lm.WaitForTrigger = true;
		g.SetActive(true);
		MapUIManager map = UI<MapUIManager>("MiniMap");
		map.MapSize = new Vector2(3, 2);
		map.Fixed = true;
		map.SkullIcon = UI<Image>("Skull").rectTransform;
		map.AdditionalBossTimers = new RectTransform[0];
		map.Nodes = new MapUINode[6];
		for (int i = 0; i < 6; i++)
		{
			map.Nodes[i] = UI<MapUINode>("Node" + i);
			map.Nodes[i].NodeImage = UI<Image>("Room");
			map.Nodes[i].Doors = new Image[0];
		}
		// The only cube names a room that is never current, and the console is captured to show
		// that no exception is logged when nothing matches.
		MapManager cubes = new GameObject("Map3D").AddComponent<MapManager>();
		cubes.nodes = new[] { new MapNode3D { CorrespondingRoom = "Elsewhere", VisualObject = new GameObject("Cube", typeof(Renderer)).transform } };
		TextWriter console = System.Console.Out;
		StringWriter log = new StringWriter();
		System.Console.SetOut(log);
		Host.Run(2);
		System.Console.SetOut(console);
		// Nodes are laid out row by row, index = Y × 3 + X, so A lights node 2 and B node 3;
		// indexing by the height 2 instead would put B on node 2.
		Assert.Equal(new[] { false, false, true, true, false, false }, System.Array.ConvertAll(map.Nodes, n => n.NodeImage.enabled));
		Assert.DoesNotContain("Exception", log.ToString());
	}
}
