// The main menu's jobs through the start: new game, save, load and continue, delete, and the option pages.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Looked up on every call rather than cached, so after Host.Start the properties reach
	/// whatever Manager the restarted program has.
	/// </summary>
	static GameObject Manager { get { return Game.Find("Manager"); } }
	static ManagerOptions Options { get { return Manager.GetComponent<ManagerOptions>(); } }
	static ManagerMenu Menu { get { return Manager.GetComponent<ManagerMenu>(); } }
	/// <summary>
	/// Builds an ES2 path for one tagged entry in a slot's save file. Every tag of slot n lives in
	/// the single file "SaveData" + n, so deleting that one file removes the whole slot.
	/// </summary>
	static string Slot(int slot, string tag) { return Host.SaveFolder + "SaveData" + slot + "?tag=" + tag; }
	/// <summary>
	/// Settings use the same "?tag=" scheme, in the single GameSettings file that a later
	/// Host.Start reads back.
	/// </summary>
	static string Setting(string tag) { return Host.SaveFolder + "GameSettings?tag=" + tag; }

	static List<string> CrewNames()
	{
		// Projects the player crew list to the names their AI components hold, for comparing
		// against typed or saved names.
		return Game.Find("TileMap").GetComponent<Crew>().crewList.Select(c => c.GetComponent<AI>().aiName).ToList();
	}

	// The active control of that name whose own ManagerMenu passes the test: rows of a page share one name
	// (the swatches, the sound choices, the key rows), and the player clicks the one they mean.
	static GameObject Control(string name, System.Func<ManagerMenu, bool> which)
	{
		// FindObjectsOfTypeAll also returns inactive objects, so the activeInHierarchy check
		// limits the search to the page on screen. First throws if no control matches, which fails
		// the test.
		return Object.FindObjectsOfTypeAll().First(go => go.name == name && go.activeInHierarchy && go.GetComponent<ManagerMenu>() != null && which(go.GetComponent<ManagerMenu>()));
	}

	// The pointer goes down and up on that control, as "click" does on the first object of a name.
	static void Press(GameObject go, bool right = false)
	{
		PointerEventData e = new PointerEventData(EventSystem.current) { button = right ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left };
		// The button state is held down together with the pointer-down event and released with the
		// pointer-up. Code that reads button state during those frames sees it the same way. Index
		// 1 is the right button and 0 the left.
		Input.SetMouseButton(right ? 1 : 0, true);
		// ExecuteHierarchy sends the event to the first object up from go that handles it. A frame
		// runs between down and up so handlers that act per frame see each state.
		ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerDownHandler);
		EngineLoop.Frame();
		Input.SetMouseButton(right ? 1 : 0, false);
		ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerUpHandler);
		EngineLoop.Frame();
	}

	/// <summary>
	/// Randomizing fills all four crew fields, and the test reads them before typing over them.
	/// Continuing then builds the default ship with the typed crew.
	/// </summary>
	[Fact]
	public void NewGameStartsTheDefaultShipWithTheNamedCrew()
	{
		Game.Fresh();
		Game.Run("click mainMenuNew", "wait 1", "click mainMenuRandomizeCrew", "wait 1");
		string[] rolled = Enumerable.Range(1, 4).Select(i => Game.Find("mainMenuCrewSetup" + i).GetComponentInChildren<InputField>().text).ToArray();
		string config = Application.dataPath + "/../Config/";
		List<string> names = File.ReadAllLines(config + "MaleNames.txt").Concat(File.ReadAllLines(config + "FemaleNames.txt")).ToList();
		Game.Run("type mainMenuCrewSetup1 Alice", "type mainMenuCrewSetup2 Bob", "type mainMenuCrewSetup3 Carol", "type mainMenuCrewSetup4 Dave",
			"click mainMenuCreateNewGame", "wait 5");

		// Each rolled name must come from one of the two name lists under Config.
		Assert.All(rolled, n => Assert.Contains(n, names));
		// A new game sets nextLevelToLoad to 100, while loading slot n sets it to n and a refused
		// load leaves 0, as the later tests check.
		Assert.Equal(100, ManagerMenu.nextLevelToLoad);
		Assert.Equal(new[] { "Alice", "Bob", "Carol", "Dave" }, CrewNames().OrderBy(n => n));
		Structures ship = Game.Find("TileMap").GetComponent<Structures>();
		Assert.True(ship.structure[0].allTilesList.Count > 0);
		Assert.Equal(ship.returnDefaultMetal(), ship.structure[0].reservesMetal);
		Assert.Equal(ship.returnDefaultCredits(), ship.structure[0].credits);
		Assert.True(Menu.aGameHasBeenLoaded);
		Assert.False(ManagerMenu.mainMenuActive);
		Assert.Equal(1f, Time.timeScale);
		// Each test ends by requiring that no exception was caught by the engine loop during the
		// run.
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	/// <summary>
	/// Saves to slot 3, then checks the slot's tags, the list line and recentSave. After a self
	/// destruct ends the game, the save page must no longer open.
	/// </summary>
	[Fact]
	public void SaveWritesTheSlotAndIsRefusedAfterGameOver()
	{
		Game.NewGame("Alice");
		Game.Run("key Escape", "wait 1", "click mainMenuSave", "wait 1", "click mainMenuSaveGameSlot3", "wait 1");

		string shipName = Game.Find("TileMap").GetComponent<Structures>().structure[0].shipName;
		// The ship name is stored upper case.
		Assert.Equal(shipName.ToUpper(), ES2.Load<string>(Slot(3, "saveShipName")));
		// The right-hand list shows each used slot as the stored name, " - ", and the stored date.
		Assert.Contains(ES2.Load<string>(Slot(3, "saveShipName")) + " - " + ES2.Load<string>(Slot(3, "saveDateTime")), Host.Show("Main menu right"));
		Assert.Contains("Alice", ES2.LoadArray<CrewInfo>(Slot(3, "playerCrew")).Select(c => c.aiName));
		foreach (string tag in new[] { "playerTiles", "playerStructures", "asteroidData", "planetData", "starData", "projectileData" })
			Assert.True(ES2.Exists(Slot(3, tag)), tag);
		// recentSave records the last slot written; Continue loads that slot after a restart.
		Assert.Equal(3, ES2.Load<int>(Setting("recentSave")));

		Game.Run("key Escape", "key Escape", "wait 1");
		// The self destruct, followed by the wait, is what makes Options.GameOver true.
		Game.Find("TileMap").GetComponent<Structures>().selfDestruct(true, "no crew", false);
		Game.Run("wait 3");
		Assert.True(Options.GameOver);
		Game.Run("key Escape", "wait 1", "click mainMenuSave", "wait 1");
		// After game over the Save click neither switches the mode to Save nor creates the slot
		// buttons.
		Assert.NotEqual("Save", ManagerMenu.mainMenuMode);
		Assert.Null(Game.Find("mainMenuSaveGameSlot1"));
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void LoadAndContinueBringBackTheSavedGame()
	{
		Game.NewGame("Alice");
		Game.Run("key Escape", "wait 1", "click mainMenuSave", "wait 1", "click mainMenuSaveGameSlot2", "wait 1");
		// The saved crew and tiles are read from the file now, before a second game replaces the
		// world, so they can be compared after loading.
		CrewInfo[] saved = ES2.LoadArray<CrewInfo>(Slot(2, "playerCrew"));
		TileInfo[,] savedTiles = ES2.Load2DArray<TileInfo>(Slot(2, "playerTiles"));

		// another game in between: other names, crew placed at random
		Game.Run("click mainMenuNew", "wait 1", "type mainMenuCrewSetup1 Zed", "click mainMenuCreateNewGame", "wait 5", "key Escape", "wait 1");
		Assert.Contains("Zed", CrewNames());
		// Run returns the text the host shows, here the right-hand panel of the Load page.
		string list = Game.Run("click mainMenuLoad", "wait 1", "show \"Main menu right\"");
		Assert.Contains(ES2.Load<string>(Slot(2, "saveShipName")) + " - " + ES2.Load<string>(Slot(2, "saveDateTime")), list);
		Game.Run("click mainMenuLoadGameSlot2", "wait 3");

		Assert.Equal(2, ManagerMenu.nextLevelToLoad);
		Assert.Equal(saved.Select(c => c.aiName).OrderBy(n => n), CrewNames().OrderBy(n => n));
		foreach (GameObject crew in Game.Find("TileMap").GetComponent<Crew>().crewList)
			Assert.True(Vector3.Distance(crew.transform.position, saved.First(c => c.aiName == crew.GetComponent<AI>().aiName).aiPosition) < 1.5f);
		Tiles tiles = Game.Find("TileMap").GetComponent<Tiles>();
		// Every tile in the ship's tile list must have the structure type it had in the save.
		foreach (Vector2 xy in Game.Find("TileMap").GetComponent<Structures>().structure[0].allTilesList)
			Assert.Equal(savedTiles[(int)xy.x, (int)xy.y].structureType, tiles.tiles[(int)xy.x, (int)xy.y].structureType);

		// a new program start: Continue loads the most recent save
		Host.Start();
		// The restart kept the save folder, unlike Game.Fresh, so Continue reads recentSave (2)
		// and loads that slot.
		Game.Run("wait 2", "click mainMenuContinue", "wait 5");
		Assert.Equal(2, ManagerMenu.nextLevelToLoad);
		Assert.Equal(saved.Select(c => c.aiName).OrderBy(n => n), CrewNames().OrderBy(n => n));
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	/// <summary>
	/// Slot 1 is saved and then marked with an older masterSaveVersion; slot 4 is never written.
	/// Neither may load, and Continue must stay inactive.
	/// </summary>
	[Fact]
	public void AnEmptyOrOldVersionSlotIsRefused()
	{
		Game.NewGame("Alice");
		Game.Run("key Escape", "wait 1", "click mainMenuSave", "wait 1", "click mainMenuSaveGameSlot1", "wait 1");
		ES2.Save(1, Slot(1, "masterSaveVersion"));   // a save from an earlier version of the game

		// The restart makes the menu read the slots again with the changed version in place.
		Host.Start();
		Game.Run("wait 2");
		GameObject continueButton = Game.Find("mainMenuContinue");
		Assert.False(continueButton.GetComponent<ManagerMenu>().isLeftMenuButton);
		Game.Run("click mainMenuContinue", "wait 1", "click mainMenuLoad", "wait 1");
		// The label of the stale slot is checked against a language-list entry, not against the
		// name-and-date line a current save gets.
		Assert.Equal(Options.languageList[806], Game.Find("mainMenuLoadGameSlot1").transform.GetChild(0).GetComponent<Text>().text);
		Game.Run("click mainMenuLoadGameSlot1", "wait 1", "click mainMenuLoadGameSlot4", "wait 1");
		// Zero, an active main menu and no loaded game together show that none of the clicks
		// loaded anything.
		Assert.Equal(0, ManagerMenu.nextLevelToLoad);
		Assert.True(ManagerMenu.mainMenuActive);
		Assert.False(Menu.aGameHasBeenLoaded);
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void DeletingASaveRemovesItsFileAndUpdatesTheListAndContinue()
	{
		Game.NewGame("Alice");
		Game.Run("key Escape", "wait 1", "click mainMenuSave", "wait 1", "click mainMenuSaveGameSlot1", "wait 1");
		Host.Start();
		Game.Run("wait 2");
		// With one saved slot, Continue is active after the restart.
		Assert.True(Game.Find("mainMenuContinue").GetComponent<ManagerMenu>().isLeftMenuButton);

		Game.Run("click mainMenuLoad", "wait 1", "click mainMenuDeleteLoad", "wait 1");
		// Only the slot's file is checked, since all its tags are stored in it.
		Assert.False(File.Exists(Host.SaveFolder + "SaveData1"));
		Assert.Null(Game.Find("mainMenuDeleteLoad"));
		// The emptied slot's button is drawn in disabledColor and its delete button is gone.
		Assert.Equal(Menu.disabledColor, Game.Find("mainMenuLoadGameSlot1").GetComponent<Image>().color);
		Assert.False(Game.Find("mainMenuContinue").GetComponent<ManagerMenu>().isLeftMenuButton);
		// With no save left, Continue is inactive and clicking it loads nothing.
		Game.Run("click mainMenuContinue", "wait 1");
		Assert.False(Menu.aGameHasBeenLoaded);
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void GameOptionsChangeTheRunningGameAndAreThereOnTheNextStart()
	{
		Game.NewGame("Alice");
		Game.Run("key Escape", "wait 1", "click mainMenuOptionsGame", "wait 1", "click mainMenuEnableToolTipToggle",
			"slide mainMenuToolTipDelay 2.5", "slide mainMenuPanelTransparency 0.3");
		Game.Run("click mainMenuCrewPanelUIUp", "click mainMenuTaskPanelUIDown", "click mainMenuStructurePanelUIUp", "click mainMenuNotificationPanelUIDown",
			"click mainMenuScaleUIUp", "click mainMenuScaleUIincrement", "click mainMenuScaleUIDown");
		// Swatches share one name, so the accent swatch is picked by the index its ManagerMenu
		// holds (3), and the notification swatch by index 2.
		Press(Control("mainMenuColorAccentButton", m => m.menuAccentColorIndex == 3));
		Press(Control("mainMenuNotificationColorButton", m => m.notificationColorIndex == 2));
		Game.Run("click mainMenuSetLanguageButton", "click mainMenuOptionsGame", "wait 1");

		MouseUI ui = Manager.GetComponent<MouseUI>();
		Assert.Equal(2.5f, Game.Find("Detection panel").GetComponent<MouseUI>().toolTipDelay);
		// The panel transparency becomes the alpha of the Crew panel image. Assert.Equal with
		// precision 3 compares rounded to three decimals.
		Assert.Equal(0.3f, Game.Find("Crew panel").GetComponent<Image>().color.a, 3);
		Assert.Equal(1.09f, Game.Find("UI canvas screenspace").GetComponent<CanvasScaler>().scaleFactor, 4);
		Assert.Equal(Menu.menuAccentColors[3], Menu.accentColor);
		// The running MouseUI holds the new panel counts at once. After the reset later in this
		// test the crew count is 20, which the one Up click raised to 21.
		Assert.Equal(new[] { 21, 19, 21, 3 }, new[] { ui.crewPanelMaxCount, ui.taskPanelMaxCount, ui.structurePanelMaxCount, ui.notificationPanelMaxCount });

		// The options were written to GameSettings, so after the restart ManagerOptions and the UI
		// hold them again.
		Host.Start();
		Game.Run("wait 2");
		ui = Manager.GetComponent<MouseUI>();
		// The one toggle click turned tooltips off, and that choice survives the restart.
		Assert.False(Options.tooltipEnable);
		Assert.Equal(2.5f, Options.tooltipDelay);
		Assert.Equal(0.3f, Options.panelTransparency, 3);
		Assert.Equal(new[] { 21, 19, 21, 3 }, new[] { ui.crewPanelMaxCount, ui.taskPanelMaxCount, ui.structurePanelMaxCount, ui.notificationPanelMaxCount });
		Assert.Equal(1.09f, Game.Find("UI canvas screenspace").GetComponent<CanvasScaler>().scaleFactor, 4);
		Assert.Equal(3, Menu.menuAccentColorIndex);
		Assert.Equal(2, Menu.notificationColorIndex);
		Assert.Equal("Chinese Simp", ManagerOptions.Language);

		// Reset restores the defaults both in memory and in the saved settings, as the accent
		// index read back from the file shows.
		Game.Run("click mainMenuOptionsGame", "wait 1", "click mainMenuResetSettings");
		Assert.True(Options.tooltipEnable);
		Assert.Equal("English", ManagerOptions.Language);
		Assert.Equal(20, Manager.GetComponent<MouseUI>().crewPanelMaxCount);
		Assert.Equal(0, ES2.Load<int>(Setting("accentColorIndex")));
		Assert.Equal(Menu.menuAccentColors[0], Menu.accentColor);
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	/// <summary>
	/// Panel counts run in a cycle: Down from 1 gives 99 and Up from 99 gives 1.
	/// </summary>
	[Fact]
	public void PanelCountsWrapWithinOneAndNinetyNine()
	{
		Game.Fresh();
		Game.Run("click mainMenuOptionsGame", "wait 1");
		MouseUI ui = Manager.GetComponent<MouseUI>();
		// Steps down from whatever the start count is until it reaches 1, so the test does not
		// depend on the default.
		for (int i = ui.notificationPanelMaxCount; i > 1; i--) Game.Run("click mainMenuNotificationPanelUIDown");
		Assert.Equal(1, ui.notificationPanelMaxCount);
		Game.Run("click mainMenuNotificationPanelUIDown");
		Assert.Equal(99, ui.notificationPanelMaxCount);
		// The count label is the third child of the row that holds the Up button.
		Assert.Equal("99", Game.Find("mainMenuNotificationPanelUIUp").transform.parent.GetChild(2).GetComponent<Text>().text);
		Game.Run("click mainMenuNotificationPanelUIUp");
		Assert.Equal(1, ui.notificationPanelMaxCount);
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void ControlOptionsAreUsedByTheCameraAndTheHotkeysAndSaved()
	{
		Game.NewGame("Alice");
		Game.Run("key Escape", "wait 1", "click mainMenuOptionsControls", "wait 1",
			"slide mainMenuDragSensitivity 2", "slide mainMenuZoomSensitivity 0.5", "slide mainMenuDoubleTapTimer 0.45");
		Game.Run("click mainMenuZoomCursorToggle", "click mainMenuZoomInvertToggle");
		// Remembers which binding held K before, because taking K for another binding must clear
		// that one to KeyCode.None.
		int heldK = Options.keyBinds.IndexOf(KeyCode.K);
		Press(Control("keyRebindRightButton", m => m.keyBindIndex == 25));   // pause / play
		// K is pressed while the rebind waits for a key, so it becomes binding 25; reopening the
		// page shows the result.
		Game.Run("key K", "wait 1", "click mainMenuOptionsControls", "wait 1");

		Assert.Equal(KeyCode.K, Options.keyBinds[25]);
		Assert.Equal(KeyCode.None, Options.keyBinds[heldK]);
		Assert.Equal(2f, Camera.main.GetComponent<ManagerCamera>().dragSensitivity);
		Assert.Equal(0.4f, Game.Find("Detection panel").GetComponent<MouseUI>().doubleTapTimeStep, 4);
		// With the menu closed, K now toggles pause: 0 and then 1.
		Game.Run("key Escape", "wait 1", "key K");
		Assert.Equal(0f, Time.timeScale);
		Game.Run("key K");
		Assert.Equal(1f, Time.timeScale);

		Host.Start();
		Game.Run("wait 2");
		Assert.Equal(KeyCode.K, Options.keyBinds[25]);
		Assert.Equal(2f, Options.cameraDragSensitivity);
		Assert.Equal(0.5f, Options.cameraZoomSensitivity);
		Assert.True(Options.cameraZoomToMouse);
		Assert.True(Options.cameraZoomInvert);
		// The controls reset is on the game options page. It restores Space to binding 25 and
		// writes it to the GameControls file.
		Game.Run("click mainMenuOptionsGame", "wait 1", "click mainMenuResetControls");
		Assert.Equal(KeyCode.Space, Options.keyBinds[25]);
		Assert.Equal(KeyCode.Space, ES2.LoadList<KeyCode>(Host.SaveFolder + "GameControls?tag=keyBinds")[25]);
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void AKeyRebindRefusesEscapeAndIsCancelledByTheRightButton()
	{
		Game.Fresh();
		Game.Run("click mainMenuOptionsControls", "wait 1");
		// Starts rebinding 24. Escape must not be taken as its new key; it ends the rebind and
		// leaves the page open.
		Press(Control("keyRebindRightButton", m => m.keyBindIndex == 24));
		Game.Run("key Escape", "wait 1");
		Assert.Equal(KeyCode.H, Options.keyBinds[24]);
		Assert.False(Menu.isCurrentlyRebindingKey);
		Assert.Equal("OptionsControls", ManagerMenu.mainMenuMode);

		Press(Control("keyRebindRightButton", m => m.keyBindIndex == 24));
		// A left press starts the rebind and a right press on the same row cancels it, so the X
		// pressed afterwards does not change binding 24.
		Press(Control("keyRebindRightButton", m => m.keyBindIndex == 24), true);
		Game.Run("key X", "wait 1");
		Assert.Equal(KeyCode.H, Options.keyBinds[24]);
		Assert.Equal(KeyCode.X, Options.keyBinds[18]);
		// The row's label still names the kept key.
		Assert.Equal("H", Control("keyRebindRightButton", m => m.keyBindIndex == 24).transform.GetChild(0).GetComponent<Text>().text);
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void AudioOptionsAreUsedByManagerAudioAndSavedWhenThePageCloses()
	{
		Game.Fresh();
		ManagerAudio audio = Manager.GetComponent<ManagerAudio>();
		Game.Run("click mainMenuOptionsAudio", "wait 1");
		Game.Run("slide mainMenuVolumeMaster 30", "slide mainMenuVolumeMenu 40", "slide mainMenuVolumeEffects 70", "slide mainMenuVolumeMusic 20",
			"slide mainMenuVolumePitch 60", "slide mainMenuVolumeStereo -0.5", "slide mainMenuVolumeSpatial 0.25", "slide mainMenuVolumeDoppler 2",
			"slide mainMenuVolumeMaxDistance 150");
		// The master slider at 30 sets the listener volume to 0.3 straight away.
		Assert.Equal(0.3f, AudioListener.volume, 4);
		// Sound choice rows are told apart by the menuAccentColorIndex their ManagerMenu holds.
		// Pressing one plays its clip, so the last one-shot is the chosen click sound.
		Press(Control("mainMenuVolumeMenuAudioSelectClick", m => m.menuAccentColorIndex == 2));
		Press(Control("mainMenuVolumeMenuAudioSelectError", m => m.menuAccentColorIndex == 5));
		Game.Run("click mainMenuEnableAlarmToggle");

		AudioSource click = audio.oneShotSounds.Last().GetComponent<AudioSource>();
		Assert.Same(audio.soundsMenu[2], click.clip);
		// The menu slider at 40 gives 0.4, and the played click is 0.4 times 1.3.
		Assert.Equal(0.4f * 1.3f, click.volume, 4);
		// The menu, effects, music and pitch sliders are stored divided by 100, while stereo,
		// spatial, doppler and distance keep the slider value. Rounding to four places absorbs
		// float error.
		Assert.Equal(new[] { 0.4f, 0.7f, 0.2f, 0.6f, -0.5f, 0.25f, 2f, 150f },
			new[] { audio.volumeMenu, audio.volumeEffects, audio.volumeMusic, audio.volumePitch, audio.volumeStereo, audio.volumeSpatial, audio.volumeDoppler, audio.volumeMaxDistance }
			.Select(v => (float)System.Math.Round(v, 4)));
		Assert.Equal(19, audio.errorAudioIndex);
		Assert.False(Options.playAlarmSounds);

		// Clicking the Audio button again closes the page, which is when these values are saved.
		Game.Run("click mainMenuOptionsAudio", "wait 1");
		Host.Start();
		Game.Run("wait 2");
		// The component is fetched again after the restart instead of reusing the earlier
		// reference.
		audio = Manager.GetComponent<ManagerAudio>();
		Assert.Equal(0.3f, audio.volumeMaster, 4);
		Assert.Equal(0.3f, AudioListener.volume, 4);
		Assert.Equal(new[] { 2, 19 }, new[] { audio.clickAudioIndex, audio.errorAudioIndex });
		Assert.Equal(150f, audio.volumeMaxDistance);
		Assert.False(Options.playAlarmSounds);
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void VideoOptionsGoToScreenAndQualitySettingsAndAreSaved()
	{
		Game.Fresh();
		try
		{
			Game.Run("click mainMenuOptionsVideo", "wait 1");
			// Resolution buttons share one name, so the button whose text contains "1280 x 720" is
			// chosen.
			Press(Object.FindObjectsOfTypeAll().First(go => go.name == "mainMenuVideoSetResolution" && go.activeInHierarchy && go.GetComponentInChildren<Text>().text.Contains("1280 x 720")));
			Game.Run("wait 1", "click mainMenuVideoWindowedToggle", "wait 1", "click mainMenuVSYNCToggle", "wait 1");
			Assert.Equal(1280, Screen.width);
			Assert.False(Screen.fullScreen);
			Assert.Equal(1, QualitySettings.vSyncCount);

			// Closing the video page writes windowed, VSYNC and the chosen resolution to
			// GameSettings.
			Game.Run("click mainMenuOptionsVideo", "wait 1");
			Assert.True(ES2.Load<bool>(Setting("videoWindowed")));
			Assert.True(ES2.Load<bool>(Setting("videoVSYNC")));
			Assert.Equal(1280, ES2.Load<int>(Setting("videoResX")));
			Assert.Equal(720, ES2.Load<int>(Setting("videoResY")));
		}
		finally
		{
			// Screen and vSync are set back here even when an assertion above throws.
			Screen.SetResolution(1920, 1080, true);
			QualitySettings.vSyncCount = 0;
		}
	}

	[Fact]
	public void EscapeTogglesTheMenuTheTimeControlsSetTheSpeedAndQuitEnds()
	{
		Game.NewGame("Alice");
		// Escape in a running game opens the menu and pauses time; a second Escape closes it and
		// resumes at 1.
		Game.Run("key Escape", "wait 1");
		Assert.True(ManagerMenu.mainMenuActive);
		Assert.Equal(0f, Time.timeScale);
		Game.Run("key Escape", "wait 1");
		Assert.False(ManagerMenu.mainMenuActive);
		Assert.Equal(1f, Time.timeScale);

		Game.Run("click \"Header image stop\"");
		Assert.Equal(0f, Time.timeScale);
		Game.Run("click \"Header image fastforward\"");
		Assert.Equal(2f, Time.timeScale);
		// Space pauses and then resumes at the speed set before the pause, here 2.
		Game.Run("key Space");
		Assert.Equal(0f, Time.timeScale);
		Game.Run("key Space");
		Assert.Equal(2f, Time.timeScale);
		Game.Run("key RightAlt");
		Assert.Equal(1f, Time.timeScale);
		// Play after stop resumes at 1.
		Game.Run("click \"Header image stop\"", "click \"Header image play\"");
		Assert.Equal(1f, Time.timeScale);

		// Quit only sets the loop's quitRequested flag, which the test reads.
		Game.Run("key Escape", "wait 1", "click mainMenuQuit");
		Assert.True(EngineLoop.quitRequested);
		Assert.Equal(0, EngineLoop.exceptionCount);
	}
}
