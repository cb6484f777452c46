/*
 * Runs the game's screens through scenes registered with Host, each name mapped to a builder that
 * creates that scene's objects when it loads. The constructor resets GameManager, LevelManager and
 * the room move direction, sets save slot 0 and registers six scenes before each case. Cases click
 * buttons whose listeners are the screens' own methods, call Travel to pass through the loading
 * screen, and check the active scene, static GameManager flags, save files and the player's
 * restored position and health.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The title menu, the pause menu, the loading screen, the save slots and
/// the checkpoints, through the game's screens and GameManager's scene changes.
/// </summary>
public class GameManagerTests : GameTest
{
	/// <summary>
	/// Set by the Level and Slots builders whenever those scenes load, so they always refer to the
	/// most recent load.
	/// </summary>
	Player player;
	PauseMenu pause;
	SaveSlot slot;
	Button newB, loadB, eraseB;

	public GameManagerTests ()
	{
		// Slot 0 is chosen before the reset; the checkpoint case expects slot 0's save file.
		GameManager.SaveSlot = 0;
		GameManager.Reset ();
		LevelManager.Reset ();
		RoomMove.RoomMoveDirection = CARDINALDIRECTIONS.CENTER;
		Host.RegisterScene ("StartScreen", () => new GameObject ("Menu").AddComponent<NavigationMenu> ());
		Host.RegisterScene ("Level1", Level);
		Host.RegisterScene ("LoadingScreen", () => new GameObject ("Loading").AddComponent<LoadingScreen> ());
		// These two scenes only need to be reached, so their builders create nothing.
		Host.RegisterScene ("Level Select", () => { });
		Host.RegisterScene ("StoryScreen", () => { });
		Host.RegisterScene ("Slots", Slots);
	}

	static string Scene => SceneManager.GetActiveScene ().name;

	/// <summary>
	/// A fresh button wired to the action; invoking onClick runs the action as a click would.
	/// </summary>
	static Button Click (UnityAction a)
	{
		Button b = new GameObject ("Button").AddComponent<Button> ();
		b.onClick.AddListener (a);
		return b;
	}

	// A room: the kept manager, the main camera with its music, the player (standing still), a
	// checkpoint at x 5, the level's one-room manager and the pause menu (closed).
	void Level ()
	{
		new GameObject ("GameManager").AddComponent<GameManager> ();
		GameObject cam = new GameObject ("Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera> ();
		cam.AddComponent<AudioSource> ();
		cam.AddComponent<CameraBase> (); // restarts time on the level's first frame
		GameObject p = new GameObject ("Player");
		// Inactive while HP and the trigger flag are set, so Player starts with them.
		p.SetActive (false);
		p.tag = "Player";
		p.AddComponent<CharacterController> ();
		player = p.AddComponent<Player> ();
		player.HP = new Meter (10);
		player.triggered = false;
		p.SetActive (true);
		GameObject cp = new GameObject ("Checkpoint");
		// The checkpoint sits at x 5; moving the player there activates it.
		cp.transform.position = new Vector3 (5, 0, 0);
		cp.AddComponent<BoxCollider> ().isTrigger = true;
		cp.AddComponent<TriggerCheckpoint> ().System = cp.AddComponent<ParticleSystem> ();
		GameObject lm = new GameObject ("LevelManager");
		lm.SetActive (false);
		LevelManager level = lm.AddComponent<LevelManager> ();
		level.Rooms = new[] { new RoomLayout { SceneName = "Level1" } };
		level.Monster.StartTimer = 1000; // the floor monster stays out of these tests
		lm.SetActive (true);
		GameObject m = new GameObject ("Pause");
		// The pause menu starts inactive; activating it and stepping pauses the game.
		m.SetActive (false);
		pause = m.AddComponent<PauseMenu> ();
	}

	// The slot screen: slot 1 with its eleven medals, panels and buttons.
	void Slots ()
	{
		new GameObject ("EventSystem").AddComponent<EventSystem> ();
		GameObject g = new GameObject ("Slot");
		g.SetActive (false);
		slot = g.AddComponent<SaveSlot> ();
		slot.Slot = 1;
		slot.FirstSlot = true;
		// Eleven medals: the slot case expects boss 2 on medal 2 and bonus boss 1 on medal 8.
		slot.Medals = new Image[11];
		for (int i = 0; i < 11; i++) slot.Medals [i] = new GameObject ("Medal").AddComponent<Image> ();
		slot.NoDeathIcon = new Sprite ();
		slot.EmptyPanel = (RectTransform)new GameObject ("Empty", typeof (RectTransform)).transform;
		slot.InfoPanel = (RectTransform)new GameObject ("Info", typeof (RectTransform)).transform;
		slot.NewButton = newB = Click (slot.StartNew);
		slot.LoadButton = loadB = Click (slot.Load);
		// Only the new and load buttons are handed to the slot; the erase button is only clicked.
		eraseB = Click (slot.Erase);
		g.SetActive (true);
	}

	// Through the loading screen to the next scene.
	static void Travel () => Host.Run (8);

	[Fact]
	public void TitleMenuStartsContinuesSelectsAndQuits ()
	{
		Host.LoadScene ("StartScreen");
		NavigationMenu menu = Object.FindObjectOfType<NavigationMenu> ();
		Host.Step ();
		// Continue with no save leaves the title screen in place.
		Click (menu.Continue).onClick.Invoke ();
		Travel ();
		Assert.Equal ("StartScreen", Scene); // no saved game yet

		Click (menu.StartNew).onClick.Invoke ();
		Travel ();
		Assert.Equal ("Level1", Scene); // StartScene 1, by build index
		GameManager.UnlockedLevels [3] = true;
		GameManager.Save (false);

		GameManager.GoToLevel ("StartScreen");
		Travel ();
		menu = Object.FindObjectOfType<NavigationMenu> ();
		Assert.True (GameManager.UnlockedLevels [3]); // the title's reset keeps what was saved
		Click (menu.Continue).onClick.Invoke ();
		Travel ();
		Assert.Equal ("Level1", Scene);

		GameManager.GoToLevel ("StartScreen");
		Travel ();
		menu = Object.FindObjectOfType<NavigationMenu> ();
		// The lambda passes the scene name through to LevelSelect.
		Click (() => menu.LevelSelect ("Level Select")).onClick.Invoke ();
		Travel ();
		Assert.Equal ("Level Select", Scene);
		Assert.True (GameManager.UnlockedLevels [4]);
		Click (menu.Quit).onClick.Invoke ();
		Assert.True (Host.QuitRequested);
	}

	[Fact]
	public void LoadingScreenLoadsTheLevelAsked ()
	{
		Host.LoadScene ("StartScreen");
		GameManager.InCutscene = true;
		GameManager.GoToLevel ("Level Select");
		Host.Step ();
		Assert.Equal ("LoadingScreen", Scene);
		Host.Step ();
		// Entering the loading screen unpauses the game, though a cutscene flag was set before the
		// call.
		Assert.False (GameManager.Paused ());
		Host.Run (4);
		Assert.Equal ("Level Select", Scene);
		// A numeric level goes by build index: 1 is Level1.
		GameManager.GoToLevel (1);
		Travel ();
		Assert.Equal ("Level1", Scene);
	}

	[Fact]
	public void PauseMenuResumesAndLeaves ()
	{
		Host.LoadScene ("Level1");
		Host.Step ();
		pause.gameObject.SetActive (true);
		Host.Step ();
		Assert.True (GameManager.Paused ());
		Assert.Equal (0, Time.timeScale);
		// Resume closes the menu, restores time and the camera's music.
		Click (pause.Resume).onClick.Invoke ();
		Assert.False (GameManager.Paused ());
		Assert.Equal (1, Time.timeScale);
		Assert.False (pause.gameObject.activeSelf);
		Assert.True (Camera.main.GetComponent<AudioSource> ().isPlaying);

		pause.gameObject.SetActive (true);
		Host.Step ();
		Click (pause.LevelSelect).onClick.Invoke ();
		Travel ();
		Assert.Equal ("Level Select", Scene);
	}

	[Fact]
	public void SaveSlotStartsSavesLoadsAndErases ()
	{
		Host.LoadScene ("Slots");
		Host.Step ();
		Assert.True (slot.EmptyPanel.gameObject.activeSelf);
		// An empty slot selects its New button; a filled one selects Load.
		Assert.Equal (newB.gameObject, EventSystem.current.currentSelectedGameObject);
		newB.onClick.Invoke ();
		Travel ();
		Assert.Equal ("StoryScreen", Scene);
		Assert.False (GameManager.Load ()); // the new slot's file is empty until the game saves

		GameManager.GoToLevel ("Slots");
		Travel ();
		Assert.True (slot.SlotEmpty);
		newB.onClick.Invoke ();
		Travel ();
		// Boss 2 beaten without dying and bonus boss 1 beaten: the medals expected after reload.
		GameManager.BossesBeaten [2] = true;
		GameManager.NoDeath [2] = true;
		GameManager.BonusBossesBeaten [1] = true;
		GameManager.Save (false);

		GameManager.GoToLevel ("Slots");
		Travel ();
		Assert.True (slot.InfoPanel.gameObject.activeSelf);
		Assert.True (slot.Medals [2].enabled);
		Assert.False (slot.Medals [1].enabled);
		Assert.Equal (slot.NoDeathIcon, slot.Medals [2].sprite);
		Assert.True (slot.Medals [8].enabled);
		Assert.Equal (loadB.gameObject, EventSystem.current.currentSelectedGameObject);
		// Cleared in memory, so the load below must restore boss 2 from the file.
		GameManager.BossesBeaten = new bool[7];
		loadB.onClick.Invoke ();
		Travel ();
		Assert.Equal ("StoryScreen", Scene); // back where it was saved
		Assert.True (GameManager.BossesBeaten [2]);

		GameManager.GoToLevel ("Slots");
		Travel ();
		// Erasing shows the empty panel at once, and the slot's file no longer loads.
		eraseB.onClick.Invoke ();
		Assert.True (slot.EmptyPanel.gameObject.activeSelf);
		Assert.False (GameManager.Load ());
	}

	[Fact]
	public void CheckpointThenBackToItThenGameOver ()
	{
		Host.LoadScene ("Level1");
		Host.Step ();
		player.HP.baseValue = 12; // a max HP upgrade before the checkpoint
		// Onto the checkpoint at x 5; two steps activate it, refill HP to the new base 12 and
		// write slot 0's file.
		player.transform.position = new Vector3 (5, 0, 0);
		Host.Run (2);
		Assert.True (GameManager.CheckpointActive);
		Assert.Equal (12, player.HP.currentValue);
		Assert.True (File.Exists (GameManager.GetSaveFileName (0)));

		// Hurt and moved away, so the reset must restore both position and health.
		player.HP.currentValue = 3;
		player.transform.position = new Vector3 (-3, 0, 0);
		pause.gameObject.SetActive (true);
		Host.Step ();
		Click (pause.ResetToCheckpoint).onClick.Invoke ();
		Travel ();
		Assert.Equal ("Level1", Scene);
		Assert.Equal (new Vector3 (5, 0, 0), player.transform.position);
		Assert.Equal (12, player.HP.baseValue);
		Assert.Equal (12, player.HP.currentValue);
		Assert.False (GameManager.Paused ());

		new GameObject ("GameOver").AddComponent<GameOverReset> ();
		// Sixty-one steps let the game-over screen hand over; the reload drops the checkpoint and
		// returns the player to the builder's origin with base HP 10.
		Host.Run (61);
		Travel ();
		Assert.False (GameManager.CheckpointActive);
		Assert.Equal (Vector3.zero, player.transform.position);
		Assert.Equal (10, player.HP.baseValue);
	}

	[Fact]
	public void CheckpointLevelSaveMarksThePlayersPlaceAndLoadsThere ()
	{
		Host.LoadScene ("Level1");
		Host.Step ();
		player.transform.position = new Vector3 (-2, 0, 1);
		GameManager.Save (true); // as a pickup in a level with checkpoints does
		// The reset clears memory, so the player's spot can only come back from the file.
		GameManager.Reset ();
		Assert.True (GameManager.Load ());
		Travel ();
		Assert.Equal (new Vector3 (-2, 0, 1), player.transform.position);
		Assert.True (GameManager.CheckpointActive);
	}

	[Fact]
	public void SaveSlotShowsAnUnreadableSaveAsEmptyAndClosesIt ()
	{
		// Slot 1 holds text that is not a valid save.
		File.WriteAllText (GameManager.GetSaveFileName (1), "not a save");
		Host.LoadScene ("Slots");
		Host.Step ();
		Assert.True (slot.SlotEmpty);
		Assert.False (slot.InfoPanel.gameObject.activeSelf);
		Assert.Equal (newB.gameObject, EventSystem.current.currentSelectedGameObject);
		File.Open (GameManager.GetSaveFileName (1), FileMode.Open).Close (); // not left open
		GameManager.SaveSlot = 1;
		// Loading slot 1 also reports failure.
		Assert.False (GameManager.Load ());
	}
}
