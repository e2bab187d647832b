/*
 * Handles mouse presses on menu elements that carry a ManagerMenu component, choosing what to do
 * from the GameObject's name: opening or closing right-hand panels, saving, loading or deleting
 * slots, starting a game, rebinding keys and changing game, video, audio and UI options. Each
 * button has its own ManagerMenu instance holding per-button data such as a slot, key index,
 * resolution or color index. Shared menu state lives on the ManagerMenu, ManagerOptions,
 * ManagerAudio and MouseUI components of the Manager object, which the branches reach through
 * GetComponent. Small coroutines defer work by one frame or a tenth of a real second, and
 * checkForContinueButtonStatus greys out Continue when the last save cannot be loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class ManagerMenu : MonoBehaviour, IPointerDownHandler
{
	/// <summary>
	/// Runs on the pressed element's own instance, so unqualified fields such as loadButtonSlot,
	/// keyBindIndex, resX or menuAccentColorIndex are that button's values, while anything prefixed
	/// with Manager is the shared state. Only the first matching name branch runs; the left-menu
	/// reset and the trailing click sound are applied afterwards.
	/// </summary>
	public void OnPointerDown(PointerEventData eventData)
	{
	    // Only the left button triggers actions; a right or middle click on a flagged menu button
	    // still reaches the click sound at the end of the method.
	    if (eventData.button == PointerEventData.InputButton.Left)
	    {
	        if(isLeftMenuButton)
	        {
	            // Left-menu buttons take the press color immediately, even when the branch below
	            // returns early.
	            transform.GetComponent<Image>().color = clickColor;
	        }
	        // Load buttons keep the press color, while other left-menu buttons get it reset after
	        // 0.1 seconds.
	        if (!isLoadButton && isLeftMenuButton)
	        {
                // The coroutine is started on the manager's component rather than on this button,
                // so it keeps running if this button's object is deactivated, which would stop a
                // coroutine owned by the button itself.
                Manager.GetComponent<ManagerMenu>().StartCoroutine(resetClickColor(.1f));
	        }
	        if (gameObject.name == "mainMenuContinue")
	        {
	        	// checkForContinueButtonStatus clears isLeftMenuButton on Continue when the last
	        	// save is unusable, so a disabled Continue button does nothing here.
	        	if(!GetComponent<ManagerMenu>().isLeftMenuButton)
	        	{
		        	return;
	        	}
		        // Continue plays its own click sound, which is why the generic sound at the end of
		        // the method skips this name.
		        Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
				Manager.GetComponent<ManagerMenu>().hideMainMenuRight(true);
				// The slot to load comes from the last saved game recorded by ManagerOptions
				// rather than from a button field.
				nextLevelToLoad = Manager.GetComponent<ManagerOptions>().returnLastSavedGame();
				// The board reset waits at least 0.1 seconds of real time after the right panel is
				// hidden.
				StartCoroutine(resetBoardWithDelay());
	        }
	        else if (gameObject.name == "mainMenuResume")
	        {
				Manager.GetComponent<ManagerMenu>().hideMainMenuRight(false);
				Manager.GetComponent<ManagerMenu>().toggleMainMenu();
	        }
	        else if (gameObject.name == "mainMenuNew")
	        {
				// Panel buttons act as toggles: pressing the button whose panel is already shown,
				// as told by mainMenuMode matching its suffix, hides the panel and clears the
				// pressed name; otherwise that panel is built. For example, with mainMenuMode
				// "New", pressing mainMenuNew closes the panel, and pressing mainMenuLoad builds
				// the Load panel instead.
				if(mainMenuMode == "New")
				{
					Manager.GetComponent<ManagerMenu>().hideMainMenuRight(false);
					Manager.GetComponent<ManagerMenu>().currentlyPressedButtonName = null;
				}
				else
				{
					Manager.GetComponent<ManagerMenu>().createRightMenu(gameObject.name);
				}
	        }
	        else if (gameObject.name == "mainMenuLoad")
	        {
				if(mainMenuMode == "Load")
				{
					Manager.GetComponent<ManagerMenu>().hideMainMenuRight(false);
					Manager.GetComponent<ManagerMenu>().currentlyPressedButtonName = null;
				}
				else
				{
					Manager.GetComponent<ManagerMenu>().createRightMenu(gameObject.name);
				}
	        }
	        else if (gameObject.name == "mainMenuOptionsGame")
	        {
				if(mainMenuMode == "OptionsGame")
				{
					Manager.GetComponent<ManagerMenu>().hideMainMenuRight(false);
					Manager.GetComponent<ManagerMenu>().currentlyPressedButtonName = null;
				}
				else
				{
					Manager.GetComponent<ManagerMenu>().createRightMenu(gameObject.name);
				}
	        }
	        else if (gameObject.name == "mainMenuSave")
	        {
				// Saving is refused with an error sound once the game is over, before the toggle
				// logic runs, so the Save panel cannot be opened in that state.
				if(Manager.GetComponent<ManagerOptions>().GameOver)
				{
					Manager.GetComponent<ManagerAudio>().playSoundMouseErrorButton();
					return;
				}
				if(mainMenuMode == "Save")
				{
					Manager.GetComponent<ManagerMenu>().hideMainMenuRight(false);
					Manager.GetComponent<ManagerMenu>().currentlyPressedButtonName = null;
				}
				else
				{
					Manager.GetComponent<ManagerMenu>().createRightMenu(gameObject.name);
				}
	        }
	        else if (gameObject.name == "mainMenuOptionsVideo")
	        {
				if(mainMenuMode == "OptionsVideo")
				{
					Manager.GetComponent<ManagerMenu>().hideMainMenuRight(false);
					Manager.GetComponent<ManagerMenu>().currentlyPressedButtonName = null;
				}
				else
				{
					Manager.GetComponent<ManagerMenu>().createRightMenu(gameObject.name);
				}
	        }
	        else if (gameObject.name == "mainMenuOptionsAudio")
	        {
				if(mainMenuMode == "OptionsAudio")
				{
					Manager.GetComponent<ManagerMenu>().hideMainMenuRight(false);
					Manager.GetComponent<ManagerMenu>().currentlyPressedButtonName = null;
				}
				else
				{
					Manager.GetComponent<ManagerMenu>().createRightMenu(gameObject.name);
				}
	        }
	        else if (gameObject.name == "mainMenuOptionsControls")
	        {
				if(mainMenuMode == "OptionsControls")
				{
					Manager.GetComponent<ManagerMenu>().hideMainMenuRight(false);
					Manager.GetComponent<ManagerMenu>().currentlyPressedButtonName = null;
					// Closing the Controls panel also abandons any key rebind in progress, so a
					// later key press is not taken as a binding.
					if(Manager.GetComponent<ManagerMenu>().isCurrentlyRebindingKey)
					{
						Manager.GetComponent<ManagerMenu>().isCurrentlyRebindingKey = false;
					}
				}
				else
				{
					Manager.GetComponent<ManagerMenu>().createRightMenu(gameObject.name);
				}
	        }
	        else if (gameObject.name == "mainMenuRandomizeCrew")
	        {
				// Rebuilds the New panel in its randomized form; the right side is hidden first so
				// the old panel does not stay behind.
				Manager.GetComponent<ManagerMenu>().hideMainMenuRight(false);
				Manager.GetComponent<ManagerMenu>().createRightMenu("mainMenuNewRandom");
	        }	        
	        else if (gameObject.name == "mainMenuDeleteSave" || gameObject.name == "mainMenuDeleteLoad")
	        {
				// The current mode is captured before the panel is hidden so the same Save or Load
				// list can be rebuilt after the slot is removed; e.g. mode "Load" gives
				// "mainMenuLoad".
				menuCache = "mainMenu" + mainMenuMode;
				Manager.GetComponent<ManagerMenu>().hideMainMenuRight(true);
                Manager.GetComponent<ManagerOptions>().deleteGameSlot(loadButtonSlot);
                // Rechecked after deleting because the removed slot may be the last saved game
                // that Continue depends on.
                Manager.GetComponent<ManagerMenu>().checkForContinueButtonStatus();
				Manager.GetComponent<ManagerMenu>().createRightMenu(menuCache);
	        }
	        //Save Game on Slot
	        else if (gameObject.name.Length>20 && gameObject.name.Substring(0,20) == "mainMenuSaveGameSlot")
	        {
				menuCache = "mainMenu" + mainMenuMode;
				Manager.GetComponent<ManagerMenu>().hideMainMenuRight(true);
                // Saves into this button's slot, then rebuilds the same list so the slot shows its
                // new contents.
                Manager.GetComponent<ManagerOptions>().saveGameIntoSlot(loadButtonSlot);
				Manager.GetComponent<ManagerMenu>().createRightMenu(menuCache);
	        }
	        //Load Game from Slot
	        else if (gameObject.name.Length>20 && 
	        	gameObject.name.Substring(0,20) == "mainMenuLoadGameSlot" &&
	        	Manager.GetComponent<ManagerOptions>().doesSaveSlotExist(loadButtonSlot) &&
	        	Manager.GetComponent<ManagerOptions>().isSaveSlotCorrectVersion(loadButtonSlot)
	        	)
	        {
				// nextLevelToLoad is set before resetBoard is called.
				nextLevelToLoad = loadButtonSlot;
                Manager.GetComponent<ManagerOptions>().resetBoard();
	        }
	        else if (gameObject.name == "mainMenuCreateNewGame")
	        {
	        	// Runs before the crew names are read from the New panel.
	        	checkForInputFieldRenameShip();
	        	nextLevelToLoad = 100;
				// Reads the four crew names by position: children 1 to 4 of mainMenuRight each
				// hold an InputField at child 1, then child 0, then child 0. Reordering that
				// hierarchy makes these lookups return the wrong field or throw.
				setupCrewName1 = mainMenuRight.transform.GetChild(1).transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).GetComponent<InputField>().text;
				setupCrewName2 = mainMenuRight.transform.GetChild(2).transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).GetComponent<InputField>().text;
				setupCrewName3 = mainMenuRight.transform.GetChild(3).transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).GetComponent<InputField>().text;
				setupCrewName4 = mainMenuRight.transform.GetChild(4).transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).GetComponent<InputField>().text;
                Manager.GetComponent<ManagerOptions>().resetBoard();
	        }
	        else if (gameObject.name == "mainMenuQuit")
	        {
	        	// The right panel is hidden first; Application.Quit has no effect inside the Unity
	        	// editor.
	        	Manager.GetComponent<ManagerMenu>().hideMainMenuRight(false);
				Application.Quit();
	        }
	        else if (gameObject.name == "keyRebindRightButton")
	        {
	        	print("KeyRebindRightImage " + gameObject.GetComponent<ManagerMenu>().keyBindIndex + " " + Manager.GetComponent<ManagerMenu>().isCurrentlyRebindingKey);
	        	// Ignored while another rebind is in progress, so only one key is rebound at a
	        	// time.
	        	if(!Manager.GetComponent<ManagerMenu>().isCurrentlyRebindingKey)
	        	{
	        		Manager.GetComponent<ManagerMenu>().isCurrentlyRebindingKey = true;
	        		// The manager stores which binding is waiting for a key, taken from this
	        		// button's keyBindIndex.
	        		Manager.GetComponent<ManagerMenu>().isCurrentlyRebindingIndex = keyBindIndex;
		        	// The label shows "..." and the button takes the accent color while it waits
		        	// for the new key.
		        	transform.GetChild(0).GetComponent<Text>().text = "...";
		        	GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().accentColor;
					Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
		        	// Enabling OnKeyRebindGUI starts listening for the key;
		        	// isCurrentlyRebindingKeyOn stays true only until the next frame.
		        	Manager.GetComponent<OnKeyRebindGUI>().enabled = true;
		        	Manager.GetComponent<ManagerMenu>().isCurrentlyRebindingKeyOn = true;
		        	StartCoroutine(resetisCurrentlyRebindingKeyOn());
	        	}
	        }
	        else if (gameObject.name == "mainMenuZoomCursorToggle")
	        {
	        	// Each on/off toggle reads the current setting from ManagerOptions, flips it,
	        	// mirrors it into toggleOn and colors the button: accent when on, disabledColor
	        	// when off.
	        	if(Manager.GetComponent<ManagerOptions>().cameraZoomToMouse)
	        	{
	        		toggleOn = false;
	        		Manager.GetComponent<ManagerOptions>().cameraZoomToMouse = false;
                    GetComponent<Image>().color = disabledColor;
	        	}
	        	else
	        	{
	        		toggleOn = true;
	        		Manager.GetComponent<ManagerOptions>().cameraZoomToMouse = true;
                    GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().accentColor;
	        	}
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
	        }	        
	        else if (gameObject.name == "mainMenuZoomInvertToggle")
	        {
	        	if(Manager.GetComponent<ManagerOptions>().cameraZoomInvert)
	        	{
	        		toggleOn = false;
	        		Manager.GetComponent<ManagerOptions>().cameraZoomInvert = false;
                    GetComponent<Image>().color = disabledColor;
	        	}
	        	else
	        	{
	        		toggleOn = true;
	        		Manager.GetComponent<ManagerOptions>().cameraZoomInvert = true;
                    GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().accentColor;
	        	}
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
	        }	
	        else if (gameObject.name == "mainMenuEnableAlarmToggle")
	        {
	        	if(Manager.GetComponent<ManagerOptions>().playAlarmSounds)
	        	{
	        		toggleOn = false;
	        		Manager.GetComponent<ManagerOptions>().playAlarmSounds = false;
                    GetComponent<Image>().color = disabledColor;
	        	}
	        	else
	        	{
	        		toggleOn = true;
	        		Manager.GetComponent<ManagerOptions>().playAlarmSounds = true;
                    GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().accentColor;
	        	}
				// After the alarm setting changes the alarm loop is updated and sounds are paused
				// before the click sound plays.
				Manager.GetComponent<ManagerAudio>().updateAlarmLoop();
				Manager.GetComponent<ManagerAudio>().pauseSounds();
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
	        }	
	        else if (gameObject.name == "mainMenuEnableToolTipToggle")
	        {
	        	if(Manager.GetComponent<ManagerOptions>().tooltipEnable)
	        	{
	        		toggleOn = false;
	        		Manager.GetComponent<ManagerOptions>().tooltipEnable = false;
                    GetComponent<Image>().color = disabledColor;
	        	}
	        	else
	        	{
	        		toggleOn = true;
	        		Manager.GetComponent<ManagerOptions>().tooltipEnable = true;
                    GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().accentColor;
	        	}
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
	        }
	        else if (gameObject.name == "mainMenuScaleUIUp")
	        {
				// The scale changes by the manager's current increment, and the label, child 3 of
				// the parent, shows the resulting UIScale with four decimals, e.g. 1.0500.
				Manager.GetComponent<MouseUI>().modifyUIScale(Manager.GetComponent<ManagerMenu>().uiScaleIncrement);
				transform.parent.transform.GetChild(3).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().UIScale.ToString("F4");
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
				positionMenuItemsCheck();
	        }	
	        else if (gameObject.name == "mainMenuScaleUIDown")
	        {
				// The same step with a negated increment, so each Up/Down pair moves the scale by
				// equal amounts.
				Manager.GetComponent<MouseUI>().modifyUIScale(-Manager.GetComponent<ManagerMenu>().uiScaleIncrement);
				transform.parent.transform.GetChild(3).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().UIScale.ToString("F4");
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
	        }
	        //mainMenuCrewPanelUIUp	        	
	        else if (gameObject.name == "mainMenuCrewPanelUIUp")
	        {
	        	// Panel counts wrap within 1 to 99: Up from 99 gives 1, Down from 1 gives 99. The
	        	// value label is child 2 of the button's parent.
	        	if(Manager.GetComponent<MouseUI>().crewPanelMaxCount < 99)
	        	{
					Manager.GetComponent<MouseUI>().crewPanelMaxCount += 1;
	        	}
	        	else
	        	{
					Manager.GetComponent<MouseUI>().crewPanelMaxCount = 1;
	        	}
				transform.parent.transform.GetChild(2).GetComponent<Text>().text = Manager.GetComponent<MouseUI>().crewPanelMaxCount.ToString();
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
	        }	
	        else if (gameObject.name == "mainMenuCrewPanelUIDown")
	        {
	        	if(Manager.GetComponent<MouseUI>().crewPanelMaxCount > 1)
	        	{
					Manager.GetComponent<MouseUI>().crewPanelMaxCount -= 1;
	        	}
	        	else
	        	{
					Manager.GetComponent<MouseUI>().crewPanelMaxCount = 99;
	        	}
				transform.parent.transform.GetChild(2).GetComponent<Text>().text = Manager.GetComponent<MouseUI>().crewPanelMaxCount.ToString();
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
	        }	
	        //mainMenuTaskPanelUIUp	        	
	        else if (gameObject.name == "mainMenuTaskPanelUIUp")
	        {
	        	if(Manager.GetComponent<MouseUI>().taskPanelMaxCount < 99)
	        	{
					Manager.GetComponent<MouseUI>().taskPanelMaxCount += 1;
	        	}
	        	else
	        	{
					Manager.GetComponent<MouseUI>().taskPanelMaxCount = 1;
	        	}
				transform.parent.transform.GetChild(2).GetComponent<Text>().text = Manager.GetComponent<MouseUI>().taskPanelMaxCount.ToString();
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
	        }	
	        else if (gameObject.name == "mainMenuTaskPanelUIDown")
	        {
	        	if(Manager.GetComponent<MouseUI>().taskPanelMaxCount > 1)
	        	{
					Manager.GetComponent<MouseUI>().taskPanelMaxCount -= 1;
	        	}
	        	else
	        	{
					Manager.GetComponent<MouseUI>().taskPanelMaxCount = 99;
	        	}
				transform.parent.transform.GetChild(2).GetComponent<Text>().text = Manager.GetComponent<MouseUI>().taskPanelMaxCount.ToString();
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
	        }	
	        //mainMenuStructurePanelUIUp	        	
	        else if (gameObject.name == "mainMenuStructurePanelUIUp")
	        {
	        	if(Manager.GetComponent<MouseUI>().structurePanelMaxCount < 99)
	        	{
					Manager.GetComponent<MouseUI>().structurePanelMaxCount += 1;
	        	}
	        	else
	        	{
					Manager.GetComponent<MouseUI>().structurePanelMaxCount = 1;
	        	}
				transform.parent.transform.GetChild(2).GetComponent<Text>().text = Manager.GetComponent<MouseUI>().structurePanelMaxCount.ToString();
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
	        }	
	        else if (gameObject.name == "mainMenuStructurePanelUIDown")
	        {
	        	if(Manager.GetComponent<MouseUI>().structurePanelMaxCount > 1)
	        	{
					Manager.GetComponent<MouseUI>().structurePanelMaxCount -= 1;
	        	}
	        	else
	        	{
					Manager.GetComponent<MouseUI>().structurePanelMaxCount = 99;
	        	}
				transform.parent.transform.GetChild(2).GetComponent<Text>().text = Manager.GetComponent<MouseUI>().structurePanelMaxCount.ToString();
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
	        }	
	        //mainMenuNotificationPanelUIUp	        	
	        else if (gameObject.name == "mainMenuNotificationPanelUIUp")
	        {
	        	if(Manager.GetComponent<MouseUI>().notificationPanelMaxCount < 99)
	        	{
					Manager.GetComponent<MouseUI>().notificationPanelMaxCount += 1;
	        	}
	        	else
	        	{
					Manager.GetComponent<MouseUI>().notificationPanelMaxCount = 1;
	        	}
				transform.parent.transform.GetChild(2).GetComponent<Text>().text = Manager.GetComponent<MouseUI>().notificationPanelMaxCount.ToString();
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
	        }	
	        else if (gameObject.name == "mainMenuNotificationPanelUIDown")
	        {
	        	if(Manager.GetComponent<MouseUI>().notificationPanelMaxCount > 1)
	        	{
					Manager.GetComponent<MouseUI>().notificationPanelMaxCount -= 1;
	        	}
	        	else
	        	{
					Manager.GetComponent<MouseUI>().notificationPanelMaxCount = 99;
	        	}
				transform.parent.transform.GetChild(2).GetComponent<Text>().text = Manager.GetComponent<MouseUI>().notificationPanelMaxCount.ToString();
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
	        }
	        else if (gameObject.name == "mainMenuScaleUIincrement")
	        {
	        	// Cycles the step through 0.1, 0.01, 0.001, 0.0001 and back to 0.1. The
	        	// comparisons are exact float equality, so a value outside these four is left
	        	// unchanged.
	        	if(Manager.GetComponent<ManagerMenu>().uiScaleIncrement == .1f)
	        	{
					Manager.GetComponent<ManagerMenu>().uiScaleIncrement = .01f;
	        	}
	        	else if(Manager.GetComponent<ManagerMenu>().uiScaleIncrement == .01f)
	        	{
					Manager.GetComponent<ManagerMenu>().uiScaleIncrement = .001f;
	        	}
	        	else if(Manager.GetComponent<ManagerMenu>().uiScaleIncrement == .001f)
	        	{
					Manager.GetComponent<ManagerMenu>().uiScaleIncrement = .0001f;
	        	}
	        	else if(Manager.GetComponent<ManagerMenu>().uiScaleIncrement == .0001f)
	        	{
					Manager.GetComponent<ManagerMenu>().uiScaleIncrement = .1f;
	        	}
				// The label shows the new step, e.g. "+/- 0.01".
				transform.GetChild(0).GetComponent<Text>().text = "+/- " + Manager.GetComponent<ManagerMenu>().uiScaleIncrement;
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
	        }	
	        else if(gameObject.name == "mainMenuVideoWindowedToggle")
	        {
	        	// videoWindowed is stored as the opposite of Screen.fullScreen, so leaving
	        	// fullscreen records windowed as true.
	        	if(Screen.fullScreen) //Remember fullScreen is the opposite of window (window is istrue, fullscreen is false)
	        	{
	        		print("set window to true");
	        		Manager.GetComponent<ManagerOptions>().videoWindowed = true;
					Screen.fullScreen = false;
					// The video panel is rebuilt a frame later so its controls show the new screen
					// state.
					StartCoroutine(resetOptionsVideo());
	        	}
	        	else if(!Screen.fullScreen)
	        	{
	        		print("set window to false");
					Manager.GetComponent<ManagerOptions>().videoWindowed = false;
	        		Screen.fullScreen = true;
					StartCoroutine(resetOptionsVideo());
	        	}
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
	        }
	        else if (gameObject.name == "mainMenuVideoSetResolution")
	        {
	        	print(resX + " " + resY);
                // Each resolution button carries its own resX and resY, applied fullscreen and
                // then stored in ManagerOptions.
                Screen.SetResolution(resX, resY, true);
				Manager.GetComponent<ManagerOptions>().resX = resX;
				Manager.GetComponent<ManagerOptions>().resY = resY;
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
	        }	        
	        else if (gameObject.name == "mainMenuVSYNCToggle")
	        {
	        	// Only vSyncCount values 0 and 1 are toggled; any other count is left as it is,
	        	// and only the click sound plays.
	        	if(QualitySettings.vSyncCount == 0)
	        	{
	        		Manager.GetComponent<ManagerOptions>().videoVSYNC = true;
					QualitySettings.vSyncCount = 1;
					StartCoroutine(resetOptionsVideo());
	        	}
	        	else if(QualitySettings.vSyncCount == 1)
	        	{
	        		Manager.GetComponent<ManagerOptions>().videoVSYNC = false;
					QualitySettings.vSyncCount = 0;
					StartCoroutine(resetOptionsVideo());
	        	}
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
	        }
	        else if (gameObject.name == "mainMenuSetLanguageButton")
	        {
	        	// Steps the static language to the next name in a fixed cycle ending with Custom
	        	// and then back to English. A language not in this cycle stays unchanged but is
	        	// still saved and shown on the label.
	        	if(ManagerOptions.Language == "English")
	        	{
	        		ManagerOptions.Language = "Chinese Simp";
	        	}
	        	else if(ManagerOptions.Language == "Chinese Simp")
	        	{
	        		ManagerOptions.Language = "Chinese Trad";
	        	}
	        	else if(ManagerOptions.Language == "Chinese Trad")
	        	{
	        		ManagerOptions.Language = "French";
	        	}
	        	else if(ManagerOptions.Language == "French")
	        	{
	        		ManagerOptions.Language = "German";
	        	}
	        	else if(ManagerOptions.Language == "German")
	        	{
	        		ManagerOptions.Language = "Polish";
	        	}
	        	else if(ManagerOptions.Language == "Polish")
	        	{
	        		ManagerOptions.Language = "Portuguese";
	        	}
	        	else if(ManagerOptions.Language == "Portuguese")
	        	{
	        		ManagerOptions.Language = "Russian";
	        	}
	        	else if(ManagerOptions.Language == "Russian")
	        	{
	        		ManagerOptions.Language = "Spanish";
	        	}
	        	else if(ManagerOptions.Language == "Spanish")
	        	{
	        		ManagerOptions.Language = "Swedish";
	        	}
	        	else if(ManagerOptions.Language == "Swedish")
	        	{
	        		ManagerOptions.Language = "Custom";
	        	}
	        	else if(ManagerOptions.Language == "Custom")
	        	{
	        		ManagerOptions.Language = "English";
	        	}
	        	// The choice is saved to the game settings before the label is updated.
	        	Manager.GetComponent<ManagerOptions>().saveGameOptionsToGameSettings();
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
				transform.GetChild(0).GetComponent<Text>().text = ManagerOptions.Language;
	        }
	        //MaxFPS
	        else if (gameObject.name == "mainMenuSetFPSButton")
	        {
	        	// Cycles the frame cap through 0, 60, 120 and 144 and back to 0. Any other value
	        	// is kept, but the video panel is still rebuilt.
	        	if(Manager.GetComponent<ManagerOptions>().videoMaxFPS == 0)
	        	{
	        		Manager.GetComponent<ManagerOptions>().videoMaxFPS = 60;
	        	}
	        	else if(Manager.GetComponent<ManagerOptions>().videoMaxFPS == 60)
	        	{
	        		Manager.GetComponent<ManagerOptions>().videoMaxFPS = 120;
	        	}
	        	else if(Manager.GetComponent<ManagerOptions>().videoMaxFPS == 120)
	        	{
	        		Manager.GetComponent<ManagerOptions>().videoMaxFPS = 144;
	        	}
	        	else if(Manager.GetComponent<ManagerOptions>().videoMaxFPS == 144)
	        	{
	        		Manager.GetComponent<ManagerOptions>().videoMaxFPS = 0;
	        	}	        		        		        	
				StartCoroutine(resetOptionsVideo());
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
	        }
	        else if (gameObject.name == "mainMenuColorAccentButton")
	        {
	        	print("mainMenuColorAccentButton " + menuAccentColorIndex);
				// The button's own menuAccentColorIndex picks the color from the manager's
				// menuAccentColors, and the same color is copied into the menu and into
				// ManagerOptions.
				Manager.GetComponent<ManagerMenu>().accentColor = Manager.GetComponent<ManagerMenu>().menuAccentColors[menuAccentColorIndex];
				Manager.GetComponent<ManagerMenu>().menuAccentColorIndex = menuAccentColorIndex;
				Manager.GetComponent<ManagerOptions>().accentColor = Manager.GetComponent<ManagerMenu>().menuAccentColors[menuAccentColorIndex];
				// Repaints the menu with the new accent, then marks the chosen swatch among the
				// parent's children.
				Manager.GetComponent<ManagerMenu>().setMenuAccentColor();
				Manager.GetComponent<ManagerMenu>().checkForSelectedColor("accent", transform.parent.gameObject);
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
	        }
	        else if (gameObject.name == "mainMenuNotificationColorButton")
	        {
	        	print("mainMenuNotificationColorButton: " + notificationColorIndex);
				// Only the index is stored for notifications; the selection mark is refreshed
				// among the parent's swatches.
				Manager.GetComponent<ManagerMenu>().notificationColorIndex = notificationColorIndex;
				Manager.GetComponent<ManagerMenu>().checkForSelectedColor("notification", transform.parent.gameObject);
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
	        }
	        else if (gameObject.name == "mainMenuResetSettings")
	        {
				// After the reset, the accent color is reapplied so the menu matches the restored
				// settings.
				Manager.GetComponent<ManagerOptions>().resetGameSettings();
				Manager.GetComponent<ManagerMenu>().setMenuAccentColor();
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
	        }
	        else if (gameObject.name == "mainMenuResetControls")
	        {
				Manager.GetComponent<ManagerOptions>().resetControlSettings();
				Manager.GetComponent<ManagerMenu>().setMenuAccentColor();
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
	        }
	        else if (gameObject.name == "mainMenuVolumeMenuAudioSelectEnter")
	        {
	        	// These audio selectors reuse menuAccentColorIndex as the choice index and add a
	        	// fixed base per sound type: 7 for enter, 0 for click, 21 for success, 14 for
	        	// error. For example, index 2 gives enter 9, click 2, success 23 and error 16.
	        	Manager.GetComponent<ManagerAudio>().enterAudioIndex = 7 + menuAccentColorIndex;
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
				// The audio panel is rebuilt so it shows the new selection.
				Manager.GetComponent<ManagerMenu>().resetAudioMenu();
	        }
	        else if (gameObject.name == "mainMenuVolumeMenuAudioSelectClick")
	        {
	        	Manager.GetComponent<ManagerAudio>().clickAudioIndex = 0 + menuAccentColorIndex;
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
				Manager.GetComponent<ManagerMenu>().resetAudioMenu();
	        }
	        else if (gameObject.name == "mainMenuVolumeMenuAudioSelectSuccess")
	        {
	        	Manager.GetComponent<ManagerAudio>().successAudioIndex = 21 + menuAccentColorIndex;
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
				Manager.GetComponent<ManagerMenu>().resetAudioMenu();
	        }
	        else if (gameObject.name == "mainMenuVolumeMenuAudioSelectError")
	        {
	        	Manager.GetComponent<ManagerAudio>().errorAudioIndex = 14 + menuAccentColorIndex;
				Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
				Manager.GetComponent<ManagerMenu>().resetAudioMenu();
	        }
	        else if (gameObject.name == "TwitterLink")
	        {
				// The link buttons open an external page through Application.OpenURL; only the
				// shared steps below add a click sound.
				Application.OpenURL("https://social.example/studio");
	        }
	        else if (gameObject.name == "RedditLink")
	        {
				Application.OpenURL("https://forum.example/community");
	        }
	        else if (gameObject.name == "MusicLink")
	        {
				Application.OpenURL("https://music.example/licensing");
	        }	        	        	        
	        // After a left-menu press the manager resets the other left buttons' visual state.
	        if(isLeftMenuButton)
	        {
	        	Manager.GetComponent<ManagerMenu>().resetNonClickedButtonsLeft();
	        }
	    }
	    // Continue is skipped because its branch already played the click.
	    if(gameObject.name != "mainMenuContinue")
	    {
		    if(isMenuButton || isLeftMenuButton)
		    {
		    	Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
		    }
	    }
	}

	/// <summary>
	/// yield return 0 waits one frame, so isCurrentlyRebindingKeyOn is true only for the rest of
	/// the frame in which the rebind began.
	/// </summary>
	IEnumerator resetisCurrentlyRebindingKeyOn()
	{
		yield return 0;
		Manager.GetComponent<ManagerMenu>().isCurrentlyRebindingKeyOn = false;
	}
	/// <summary>
	/// Counts with Time.realtimeSinceStartup, so the 0.1 second wait still passes when
	/// Time.timeScale is 0.
	/// </summary>
	IEnumerator resetBoardWithDelay()
	{
		var start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + .1f)
		{
		    yield return null;
		}
		Manager.GetComponent<ManagerOptions>().resetBoard();
	}
	/// <summary>
	/// Waits one frame after a video setting changes, then hides and rebuilds the Video options
	/// panel so its labels and toggles reflect the new state.
	/// </summary>
	IEnumerator resetOptionsVideo()
	{
		yield return 0;
        print("recreate menu");
		Manager.GetComponent<ManagerMenu>().hideMainMenuRight(false);
		Manager.GetComponent<ManagerMenu>().createRightMenu("mainMenuOptionsVideo");
	}	

	/// <summary>
	/// Greys out Continue when the last saved slot is missing or has the wrong version; nothing
	/// here enables it again.
	/// </summary>
	public void checkForContinueButtonStatus()
	{
		// Does nothing until cachedContinueButton has been assigned.
		if(cachedContinueButton != null)
		{
		    if(!Manager.GetComponent<ManagerOptions>().doesSaveSlotExist(Manager.GetComponent<ManagerOptions>().returnLastSavedGame()) ||
		        !Manager.GetComponent<ManagerOptions>().isSaveSlotCorrectVersion(Manager.GetComponent<ManagerOptions>().returnLastSavedGame()))
		    {
		        // The ManagerMenu on child 0 is the one that handles presses, so clearing its
		        // flags makes its clicks return early and play no sound.
		        cachedContinueButton.transform.GetChild(0).GetComponent<ManagerMenu>().isLeftMenuButton = false;
		        cachedContinueButton.transform.GetChild(0).GetComponent<ManagerMenu>().isMenuButton = false;
		        cachedContinueButton.transform.GetChild(0).GetComponent<Image>().color = disabledColor;
		    }
		}
	}
}
