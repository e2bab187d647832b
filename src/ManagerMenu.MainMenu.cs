/*
 * Runs the main menu and the key rebinding. On the Manager's instance (isManager true), Update
 * opens and closes the menu on Escape, keeps the panels placed, and handles rebind cancels.
 * loadMainMenu fills the left panel with pooled buttons. createRightMenu fills the right page for
 * the button pressed, after hideMainMenuRight has saved and cleared the old page. Pooled button
 * copies of this class take their colours from the Manager in Start and reach Manager state
 * through Manager.GetComponent<ManagerMenu>(). Static fields such as mainMenuActive, mainMenuMode
 * and nextLevelToLoad hold values that all instances read. After a scene reset,
 * loadGamePostResetCR waits for both tile maps and then starts the chosen load.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;


public partial class ManagerMenu : MonoBehaviour, IPointerDownHandler{
	/// <summary>
	/// Object that holds the Manager instance of this component; button instances reach the shared
	/// menu fields through it, and the Manager reaches itself the same way.
	/// </summary>
	GameObject Manager;
	GameObject TileMap;
	GameObject EnemyShip;
	GameObject DetectionPanel;
	GameObject mainMenuLeft;
	GameObject mainMenuRight;
	GameObject mainMenuBackgroundLeft;
	GameObject mainMenuBackgroundLogo;
	GameObject mainMenuBackgroundLinks;
	GameObject mainMenuHeaderRight;
	GameObject mainMenuToolTip;
	GameObject canvasScreenspace;
	GameObject headerOptions;
	public int skillPointsToDistribute = 3;
	RectTransform tooltipRect;
	/// <summary>
	/// Off-screen spot where the menu panels and the right header are parked while hidden;
	/// positionMenuItemsCheck moves them back into view while they are in use.
	/// </summary>
	Vector3 panelHiddenPosition = new Vector3(-1000,-1000,0);
	GameObject BackgroundParent;
	/// <summary>
	/// True only on the Manager's instance; Start, Update and positionMenuItemsCheck branch on it,
	/// so pooled button copies of this component do no menu work of their own.
	/// </summary>
	public bool isManager = false;
	/// <summary>
	/// Set on pooled buttons by loadMainMenu and createRightMenu; a Continue button with nothing to
	/// continue gets false for both this flag and isLeftMenuButton.
	/// </summary>
	public bool isMenuButton = false;
	public bool isLeftMenuButton = false;
	public bool isLoadButton = false;
	GameObject menuReserve;

	public float uiScaleIncrement = .10f;

	Vector3 mainMenuPanelPosition;	

	public Color mainMenuToolTipBackground;
	public Color mainMenuMenuBGColor;
	public Color mainMenuImageLeftBGColor;
			public Color defaultColor;
			public Color clickColor;
			public Color disabledColor;
			public Color accentColor;
			Color menuSecondaryColor;	
			
	/// <summary>
	/// Save slot, 1 to 10, that a pooled slot or delete button stands for; createRightMenu sets it.
	/// </summary>
	public int loadButtonSlot;
	string menuCache = null;

	GameObject mainInputFieldShip;
	
	/// <summary>
	/// Page that is open: Base (left menu only), New, Load, Save, OptionsGame, OptionsVideo,
	/// OptionsAudio or OptionsControls; hideMainMenuRight reads it to choose which settings to
	/// save, then sets it back to Base.
	/// </summary>
	public static string mainMenuMode;
		
	//Ship editing variables 
	public List<Sprite> hairMaleSprites;
	public List<Sprite> hairFemaleSprites;
	public List<Sprite> faceSprites;
	public List<Sprite> headSprites;
	public List<Sprite> bodySprites;
	
	public Color statsAgilityColor;
	public Color statsEnduranceColor;
	public Color statsEngineeringColor;
	public Color statsIntelligenceColor;
	public Color statsCombatColor;
	/// <summary>
	/// Set on the Manager by loadMainMenu each time the Continue button is built; it is left
	/// unchanged when a game is loaded and no Continue button exists.
	/// </summary>
	GameObject cachedContinueButton;
	
	string value0;
	string value1;
	public int crewSetupPanelNumber;
	
	List<GameObject> menuItemsToClear;
	
	public string sliderType;
	public int keyBindIndex;
	
	GameObject keyRebindParent;
	
	/// <summary>
	/// While true, the next key press becomes keyBinds[isCurrentlyRebindingIndex]; Escape, the
	/// right button or a left click end the wait without a change.
	/// </summary>
	public bool isCurrentlyRebindingKey = false;
	public int isCurrentlyRebindingIndex = 0;
	KeyCode isCurrentlyRebindingKeyCode;
	
	public GameObject buttonOptionsControl;
	public GameObject buttonOptionsAudio;
	
	public bool isCurrentlyRebindingKeyMouseButtonToggle = false;
	string rebindKeyTextCheck;
	
	bool isCurrentlyRebindingKeyOn = false;
	
	//ship naming
	public static string renameShipString;
	
	public bool sliderReadyForChange = false;
	
	public bool toggleOn = false;
		
		/// <summary>
		/// Static, so every instance sees whether the menu is open; loadMainMenu sets it and
		/// hideMainMenuLeft clears it, and Update places the panels and the tooltip only while it
		/// is true.
		/// </summary>
		public static bool mainMenuActive = false;	
		public string currentlyPressedButtonName;
		
		Vector3 mainMenuLeftPosition;
		Vector3 mainMenuLeftStripTopPosition;
		Vector3 mainMenuLeftStripBottomPosition;
		Vector3 mainMenuRightPosition;
		Vector3 mainMenuLogoPosition;
		Vector3 mainMenuLinksPosition;
		Vector3 mainMenuShipPosition;
		
		int resX;
		int resY;
		bool checkRes = false;
		/// <summary>
		/// Screen size last seen while the video page is watched; Update rebuilds that page when
		/// Screen.width or Screen.height differs from these.
		/// </summary>
		int resXcache;
		int resYcache;
		/// <summary>
		/// hideMainMenuRight turns this off whenever the video page is left.
		/// </summary>
		public bool checkForResChange;
		
		
		/// <summary>
		/// Start copies the first seven entries into notificationColors, so both arrays need at
		/// least seven.
		/// </summary>
		public Color[] menuAccentColors;
		public int menuAccentColorIndex;
		
		public Color[] notificationColors;
		public int notificationColorIndex;
		
		/// <summary>
		/// Whether the game was already paused when the menu opened; hideMainMenuLeft starts play
		/// again only when this is false.
		/// </summary>
		bool wasGamePaused;
		
		/// <summary>
		/// Distances in canvas units before scaling: the left menu from the left edge, the right
		/// page from the right edge.
		/// </summary>
		int menuLeftEdgeBorder = 125;
		int menuRightEdgeBorder = 30;
		
		GameObject backgroundMenuNebula2;
		GameObject backgroundMenuNebula3;
		GameObject backgroundMenuStars;
		GameObject backgroundMenuShip;
		
		
		
		
		Color nebula;
		Color c1;
		
				GameObject controlBindNotification;
		
		//Crew setup values
		public static int setupCrewGender1;
		/// <summary>
		/// Static, so the values stay across scene loads; each crew member, 1 to 4, has its own
		/// group of fields.
		/// </summary>
		public static string setupCrewName1;
		public static int setupCrewSkillAgility1;
		public static int setupCrewSkillEndurance1;
		public static int setupCrewSkillEngineering1;
		public static int setupCrewSkillIntelligence1;
		public static int setupCrewSkillCombat1;
		public static Color setupCrewColorHair1;
		public static Color setupCrewColorHead1;
		public static int setupCrewHairType1;
		public static int setupCrewHeadType1;
		public static int setupCrewBodyType1;
		public static int setupCrewFaceType1;
		
		public static int setupCrewGender2;
		public static string setupCrewName2;
		public static int setupCrewSkillAgility2;
		public static int setupCrewSkillEndurance2;
		public static int setupCrewSkillEngineering2;
		public static int setupCrewSkillIntelligence2;
		public static int setupCrewSkillCombat2;
		public static Color setupCrewColorHair2;
		public static Color setupCrewColorHead2;
		public static int setupCrewHairType2;
		public static int setupCrewHeadType2;
		public static int setupCrewBodyType2;
		public static int setupCrewFaceType2;
		
		public static int setupCrewGender3;
		public static string setupCrewName3;
		public static int setupCrewSkillAgility3;
		public static int setupCrewSkillEndurance3;
		public static int setupCrewSkillEngineering3;
		public static int setupCrewSkillIntelligence3;
		public static int setupCrewSkillCombat3;
		public static Color setupCrewColorHair3;
		public static Color setupCrewColorHead3;
		public static int setupCrewHairType3;
		public static int setupCrewHeadType3;
		public static int setupCrewBodyType3;
		public static int setupCrewFaceType3;
		
		public static int setupCrewGender4;
		public static string setupCrewName4;
		public static int setupCrewSkillAgility4;
		public static int setupCrewSkillEndurance4;
		public static int setupCrewSkillEngineering4;
		public static int setupCrewSkillIntelligence4;
		public static int setupCrewSkillCombat4;
		public static Color setupCrewColorHair4;
		public static Color setupCrewColorHead4;
		public static int setupCrewHairType4;
		public static int setupCrewHeadType4;
		public static int setupCrewBodyType4;
		public static int setupCrewFaceType4;
		
		GameObject loadingScreen;
		IEnumerator saveButtonsCR;
		IEnumerator loadButtonsCR;
		
		//---------
		//The game mode and spacial objects
		public bool aGameHasBeenLoaded = false;
		
		/// <summary>
		/// Static, so the choice stays across the scene reset; loadGameStatePostReset reads it once
		/// both tile maps have loaded.
		/// </summary>
		public static int nextLevelToLoad;
		/// <summary>
		/// Ship index that is passed to loadEnemyShipForEditing when nextLevelToLoad is 200.
		/// </summary>
		public static int enemyToLoadAsTileMap;
		
		//nextLevelToLoad 0 is the main menu; 100 a new game, 200 enemy ship editing, any other a save slot
		public enum levels { MAIN_MENU = 0 }
	
	
	//Start
	//------------------------------------------------
	void Start(){
		// The scene objects are looked up by name, so each one must exist under exactly this name;
		// if not, Find returns null and the GetComponent calls below throw.
		Manager = GameObject.Find("Manager");
		TileMap = GameObject.Find("TileMap");
		EnemyShip = GameObject.Find("EnemyShip");
		DetectionPanel = GameObject.Find("Detection panel");
		mainMenuLeft = GameObject.Find("Main menu left");
		mainMenuRight = GameObject.Find ("Main menu right");
		mainMenuHeaderRight = GameObject.Find("Main menu header right");
		mainMenuToolTip = GameObject.Find("MainMenuTooltip");
		menuReserve = GameObject.Find("Selected menu reserve");
		tooltipRect = mainMenuToolTip.GetComponent<RectTransform>();
		canvasScreenspace = GameObject.Find("UI canvas screenspace");
		headerOptions = GameObject.Find("Header image options");
		BackgroundParent = GameObject.Find("GameBackground");
		menuSecondaryColor = Manager.GetComponent<MouseUI>().menuSecondary;
		
		 // The Manager colours and parks both panels. Because mainMenuMode is static, a page that
		 // was open before the scene load has its settings saved by hideMainMenuRight here before
		 // it is cleared. Button copies take the other branch and only copy the Manager's colours.
		 if(isManager == true){	
				
				mainMenuLeft.GetComponent<Image>().color = mainMenuMenuBGColor;
				mainMenuRight.GetComponent<Image>().color = mainMenuMenuBGColor;
				//Shift partially off-screen
				hideMainMenuLeft();
				hideMainMenuRight(false);
				clearToolTip();
				
				
				// Copies seven entries, indices 0 to 6.
				for(int i = 0; i<=6; i++){
					notificationColors[i] = menuAccentColors[i]; //Same colors (can be different if wanted later)
				}
				
		 }else{
				//Color references from manager
				this.defaultColor = Manager.GetComponent<ManagerMenu>().defaultColor;
				this.clickColor = Manager.GetComponent<ManagerMenu>().clickColor;
				this.disabledColor = Manager.GetComponent<ManagerMenu>().disabledColor;
				this.mainMenuToolTipBackground = Manager.GetComponent<ManagerMenu>().mainMenuToolTipBackground;
		 }
	}

	
			//---------
			public void setupTestCrew(){//Copy arrays
					// Spawns a pooled crew prefab only to read the sprite lists from its AI
					// component, then returns it to the pool with DestroyAPS.
					PoolingSystem pScript = PoolingSystem.Instance;
					GameObject tempCrew = pScript.InstantiateAPS("CrewPrefab", transform.position, transform.rotation, this.gameObject);
					
					hairMaleSprites =tempCrew.GetComponent<AI>().hairMaleSprites;
					hairFemaleSprites =tempCrew.GetComponent<AI>().hairFemaleSprites;
					faceSprites =tempCrew.GetComponent<AI>().faceSprites;
					headSprites =tempCrew.GetComponent<AI>().headSprites;
					bodySprites =tempCrew.GetComponent<AI>().bodySprites;
					
					tempCrew.DestroyAPS();
					
			}
//---------


	public IEnumerator loadGamePostResetCR(){
		// Checks every 0.1 seconds until the player map and the enemy map both report
		// dataStructuresLoaded, then loads once and ends; it keeps waiting as long as either one
		// is false.
		while(true){
			if(TileMap.GetComponent<Tiles>().dataStructuresLoaded == true && EnemyShip.GetComponent<Tiles>().dataStructuresLoaded == true ){
				loadGameStatePostReset();
				yield break;
			}
			yield return new WaitForSeconds(.1f);
		}
	}
	
	/// <summary>
	/// Picks the load from nextLevelToLoad. For example, 100 loads the default player ship, 200
	/// opens enemy ship enemyToLoadAsTileMap for editing, and 3 loads save slot 3.
	/// </summary>
	public void loadGameStatePostReset(){
		// Mouse input on the detection panel is switched on again before any load starts.
		DetectionPanel.GetComponent<MouseUI>().acceptMouseInput = true;
		if(nextLevelToLoad == 100){
			
			GetComponent<ManagerOptions>().loadDefaultPlayerShip();
			// Runs after loadDefaultPlayerShip, which sets up the default ship first.
			loadDefaultShipPostReset();
		}else if(nextLevelToLoad == 200){
			print("Trying to edit the active enemy ship, index: " + enemyToLoadAsTileMap);
			GetComponent<ManagerOptions>().loadEnemyShipForEditing(enemyToLoadAsTileMap);
		}else{
			GetComponent<ManagerOptions>().loadGameFromSlot(nextLevelToLoad);
		}
		
	}
	
	
	
	
	
	
	
	//---------------------
	
	
	
	void Update(){
			
			//Main menu shortcuts (no main menu and main menu)
			if(isManager == true){
			
				// Escape counts only while keyboard camera control is allowed. During a rebind, it
				// ends the wait instead of toggling the menu.
				if(Input.GetKeyDown(KeyCode.Escape) && ManagerCamera.canKeyboardCamera == true){
					//If rebinding a key, escape at this stage disables the rebinding process
					if(isCurrentlyRebindingKey == true){
							isCurrentlyRebindingKey = false;
					}else{
								toggleMainMenu();		
								exitMainMenuTooltip();
					}
				}
				
				//Right mouse button cancels the control rebind
				if(Input.GetKeyDown(KeyCode.Mouse1)){
					// The right button cannot be bound. During a rebind it plays the error sound,
					// clears every rebind flag, and rebuilds the controls page so the old bind
					// shows again.
					if(isCurrentlyRebindingKey == true){
							Manager.GetComponent<ManagerAudio>().playSoundMouseErrorButton();
							
							Manager.GetComponent<ManagerMenu>().isCurrentlyRebindingKey = false;
							Manager.GetComponent<ManagerMenu>().isCurrentlyRebindingKeyCode = KeyCode.None;
							Manager.GetComponent<ManagerMenu>().isCurrentlyRebindingKeyMouseButtonToggle = false;
							
						Manager.GetComponent<ManagerMenu>().resetControlMenu();
					}
				}
				
			
			//Main menu button actions
			if(mainMenuActive == true){
				// Runs every frame while the menu is open, so panels follow changes to the screen
				// size and the UI scale.
				positionMenuItemsCheck();
				
				//Check for input changes
				if(mainInputFieldShip != null){
					// Pressing the key bound at index 3 or 4 commits the ship name being typed, as
					// long as a ship name field exists.
					if(Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[3]) || Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[4])){
							checkForInputFieldRenameShip();
					}
				}
				
				positionToolTip();
			}
			
			
			//Check for video changes
			if(checkForResChange == true){
				// For example, with the cache at 1920x1080 and the window resized to 1280x720, the
				// cache is updated and the video page is rebuilt. Because the page is video,
				// hideMainMenuRight(false) saves the video options and turns checkForResChange
				// off, so watching continues only if the rebuilt page turns it on again.
				if(resXcache != Screen.width || resYcache != Screen.height){
					resXcache = Screen.width;
					resYcache = Screen.height;
					print("checkForResChange on res change");
									hideMainMenuRight(false);	
									createRightMenu("mainMenuOptionsVideo");
				}
			}
			}
		
			
	}
	
	//----------
	public void resetControlMenu(){
					// A page must be open: toggleMainMenu then takes its page-closing branch and
					// resets the left buttons, and createRightMenu reopens the controls page. If
					// mainMenuMode were Base with a running game, the toggle would close the whole
					// menu instead.
					print("Reset and toggle control menu");
										toggleMainMenu();//triggers the deactivate
										createRightMenu("mainMenuOptionsControls");
										// buttonOptionsControl is stored on the Manager by
										// loadMainMenu; child 0 is the button image that gets the
										// accent colour to show the page is selected.
										buttonOptionsControl.transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().accentColor;
										Manager.GetComponent<ManagerMenu>().currentlyPressedButtonName = "mainMenuOptionsControls";
	}
	//----------
	public void resetAudioMenu(){
										print("Reset and toggle audio menu");
										toggleMainMenu();//triggers the deactivate
										createRightMenu("mainMenuOptionsAudio");
										// Same as resetControlMenu, for the audio page and the
										// buttonOptionsAudio button stored by loadMainMenu.
										buttonOptionsAudio.transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().accentColor;
										Manager.GetComponent<ManagerMenu>().currentlyPressedButtonName = "mainMenuOptionsAudio";
	}
	
	
	
	
	
	
	/// <summary>
	/// Has three outcomes. A closed menu opens. An open menu at Base, with a running game that is
	/// not over, closes back to the game. Anything else closes only the right page and stays in the
	/// menu. For example, on the title screen, with no game loaded, Escape never closes the menu.
	/// </summary>
	public void toggleMainMenu(){
			
		if(mainMenuActive == false){
			// A loading screen left from a save during game over is returned to the pool when the
			// menu opens.
			if(this.gameObject.GetComponent<ManagerOptions>().GameOver == true && loadingScreen != null){//Hide loading scren if esc prssed when saving and game over
				loadingScreen.DestroyAPS();
			}
			loadMainMenu();
			headerOptions.GetComponent<Image>().color = Color.white;
			
			// The game tooltip is moved far off screen rather than disabled.
			Manager.GetComponent<MouseUI>().toolTip.transform.position = new Vector3(5000,5000,0);
			
			if(DetectionPanel.GetComponent<MouseUI>().toolTipTextTitle != null){
					// Both texts are set to the literal string "null" when a title text exists.
					DetectionPanel.GetComponent<MouseUI>().toolTipTextTitle.text = "null";
					DetectionPanel.GetComponent<MouseUI>().toolTipTextDescription.text = "null";
			}
			
			
				//turn off all panels
				DetectionPanel.GetComponent<MouseUI>().hideSelectedMenu(true, true, "Toggle mainMenu");	
				DetectionPanel.GetComponent<MouseUI>().isMouseOverUI = false;
				DetectionPanel.GetComponent<MouseUI>().clearTargetLines("activate menu");
				MouseTile.isHittingMenu = false;
				
				
			
			
			
			
			createMainMenuBackground();
		
			// Game panels and sounds exist to hide and pause only once a game is loaded.
			if(aGameHasBeenLoaded == true){
					this.gameObject.GetComponent<MouseUI>().hideUIPanels("toggle menu");
					this.gameObject.GetComponent<ManagerAudio>().pauseSounds();
			}
			
		}else{
					
					// hideMainMenuLeft clears mainMenuActive and, if the menu paused the game,
					// starts it again before the game UI comes back.
					if(mainMenuMode == "Base" && aGameHasBeenLoaded == true && this.gameObject.GetComponent<ManagerOptions>().GameOver == false){
						hideMainMenuLeft();
						
						DetectionPanel.GetComponent<MouseUI>().createTargetLines();
						
						headerOptions.GetComponent<Image>().color = Manager.GetComponent<MouseUI>().menuTransparent;
						
						hideMainMenuBackground();
						hideToolTip();
					
						// The tile map's build check is reset before play resumes.
						TileMap.GetComponent<MouseTile>().resetBuildCheck();
	
						if(aGameHasBeenLoaded == true){
								this.gameObject.GetComponent<MouseUI>().showPanels();
								Manager.GetComponent<MouseUI>().resetHeaderPosition();
								
								// When the game was paused before the menu opened,
								// hideMainMenuLeft leaves it paused, and the sounds then stay
								// paused too.
								if(ManagerOptions.paused == false){
									this.gameObject.GetComponent<ManagerAudio>().unpauseSounds();
								}
								
								Manager.GetComponent<MouseUI>().forceToggleAllPanels();
								
						}
						
					}else{
						
						
						// Parks the right page and saves its options before the pressed-button
						// state is cleared.
						hideMainMenuRight(false);
						
						//this just reverts any bound to default values
						currentlyPressedButtonName = null;
						
						resetNonClickedButtonsLeft();
						
						mainMenuMode = "Base";
						// The right header is parked here as well, so no header stays in view with
						// only the left menu.
						mainMenuHeaderRight.transform.position = panelHiddenPosition;	
					
						
					}
					
					
					
			
		}
		
		
	}
	
	//-----------
	public void rebindKeyCode(KeyCode kc){
				// Does something only while a rebind is waiting. Escape is refused. A left or
				// right click this frame sets only the toggle flag and leaves the rebind waiting.
				// Any other key is stored, except that an extra mouse button pressed this frame (2
				// to 6) replaces kc.
				if(isCurrentlyRebindingKey == true){
						
				isCurrentlyRebindingKeyCode = kc;	
						
				// Escape cannot be bound: the rebind is cancelled with the error sound and the
				// controls page is rebuilt.
				if(isCurrentlyRebindingKeyCode ==  KeyCode.Escape){
						print("unrebindable key (w,a,s,d, arrows, mouse1, mouse 0, escape");
						isCurrentlyRebindingKeyCode = KeyCode.None;
						isCurrentlyRebindingKeyMouseButtonToggle = false;
						this.gameObject.GetComponent<ManagerAudio>().playSoundMouseErrorButton();
						resetControlMenu();
				}else if(Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown(KeyCode.Mouse1)){
						print("mouse one mouse two wtttfff i dont think this ever fires");
						if(isCurrentlyRebindingKeyMouseButtonToggle == false){
							isCurrentlyRebindingKeyMouseButtonToggle = true;
						}
						
				}else{
				if(Input.GetKeyDown(KeyCode.Mouse2)){
				isCurrentlyRebindingKeyCode = KeyCode.Mouse2;
				}else if(Input.GetKeyDown(KeyCode.Mouse3)){
				isCurrentlyRebindingKeyCode = KeyCode.Mouse3;
				}else if(Input.GetKeyDown(KeyCode.Mouse4)){
				isCurrentlyRebindingKeyCode = KeyCode.Mouse4;
				}else if(Input.GetKeyDown(KeyCode.Mouse5)){
				isCurrentlyRebindingKeyCode = KeyCode.Mouse5;
				}else if(Input.GetKeyDown(KeyCode.Mouse6)){
				isCurrentlyRebindingKeyCode = KeyCode.Mouse6;
				}
				
						// The new key goes into the slot being rebound before duplicates are
						// removed, so the check below can skip that index.
						GetComponent<ManagerOptions>().keyBinds[isCurrentlyRebindingIndex] = isCurrentlyRebindingKeyCode;
						GetComponent<ManagerAudio>().playSoundMouseSuccessButton();
						
						//Other keys containing the same bind should be removed
						for(int i = 0; i<= GetComponent<ManagerOptions>().keyBinds.Count-1; i++){
							if(i != isCurrentlyRebindingIndex && GetComponent<ManagerOptions>().keyBinds[i] == isCurrentlyRebindingKeyCode){
								GetComponent<ManagerOptions>().keyBinds[i] = KeyCode.None;
							}
						}
						// The binds are saved to the game settings right after each change.
						this.gameObject.GetComponent<ManagerOptions>().saveControlOptionsToGameSettings();//Now actually save it to gs.save
						
						
						
						// The state is cleared before resetControlMenu so the rebuilt page shows
						// no pending rebind.
						isCurrentlyRebindingKey = false;
						isCurrentlyRebindingKeyCode = KeyCode.None;
						isCurrentlyRebindingKeyMouseButtonToggle = false;
						resetControlMenu();
				}
				}
	}
	
	
	
	//------------------------------
	
	public void loadMainMenu(){
		 
		 // Set first, so Update starts placing the panels and positionMenuItemsCheck sees the menu
		 // as open.
		 mainMenuActive = true;

		 mainMenuMode = "Base";
		
		// Records whether the player had already paused, so that hideMainMenuLeft does not start a
		// game the player paused; otherwise the menu pauses the game itself.
		if(ManagerOptions.paused == true){
			wasGamePaused = true;
		}else{
			GetComponent<ManagerOptions>().pauseGame("Pause");
			wasGamePaused = false;
		}
		
		PoolingSystem pScript = PoolingSystem.Instance;
		
		//------------------------
		//This panel will stay constant in terms of items/buttons
		//------------------------
		if(aGameHasBeenLoaded == false){//new
				// Continue is built on every menu opening with no game loaded. It is enabled only
				// if the last saved slot is not 0, exists and has the right version; for example,
				// when returnLastSavedGame returns 0 it is greyed out and not marked as a menu
				// button.
				GameObject continueButton = pScript.InstantiateAPS("MainMenuLeftButton", mainMenuLeft.transform.position, mainMenuLeft.transform.rotation, mainMenuLeft);
					continueButton.transform.GetChild(0).name = "mainMenuContinue";
					continueButton.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[805];
				Manager.GetComponent<ManagerMenu>().cachedContinueButton = continueButton;
				
				//if last saved game exists and is not the current slot and the version is not out of date, make this available
				if(GetComponent<ManagerOptions>().returnLastSavedGame() != 0 && Manager.GetComponent<ManagerOptions>().doesSaveSlotExist(GetComponent<ManagerOptions>().returnLastSavedGame()) == true && Manager.GetComponent<ManagerOptions>().isSaveSlotCorrectVersion(GetComponent<ManagerOptions>().returnLastSavedGame()) == true){						
						continueButton.transform.GetChild(0).GetComponent<Image>().color = defaultColor;
						continueButton.GetComponent<Image>().color = accentColor;
						continueButton.transform.GetChild(0).GetComponent<ManagerMenu>().isLeftMenuButton = true;
						continueButton.transform.GetChild(0).GetComponent<ManagerMenu>().isMenuButton = true;
				}else{
						continueButton.transform.GetChild(0).GetComponent<Image>().color = disabledColor;
						continueButton.GetComponent<Image>().color = disabledColor;
						continueButton.transform.GetChild(0).GetComponent<ManagerMenu>().isLeftMenuButton = false;
						continueButton.transform.GetChild(0).GetComponent<ManagerMenu>().isMenuButton = false;
				}
				
				
				
				}else if(aGameHasBeenLoaded == true &&this.gameObject.GetComponent<ManagerOptions>().GameOver == false){//Resume
				GameObject resumeButton = pScript.InstantiateAPS("MainMenuLeftButton", mainMenuLeft.transform.position, mainMenuLeft.transform.rotation, mainMenuLeft);
					resumeButton.transform.GetChild(0).name = "mainMenuResume";
					resumeButton.GetComponent<Image>().color = accentColor;
					resumeButton.transform.GetChild(0).GetComponent<Image>().color = defaultColor;
					resumeButton.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[812];
			
		}
		
		//next create for all
		GameObject newGameButton = pScript.InstantiateAPS("MainMenuLeftButton", mainMenuLeft.transform.position, mainMenuLeft.transform.rotation, mainMenuLeft);
			newGameButton.transform.GetChild(0).name = "mainMenuNew";
			newGameButton.GetComponent<Image>().color = accentColor;
			newGameButton.transform.GetChild(0).GetComponent<Image>().color = defaultColor;
			newGameButton.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[800];
		
		//next create for all
		GameObject loadButton = pScript.InstantiateAPS("MainMenuLeftButton", mainMenuLeft.transform.position, mainMenuLeft.transform.rotation, mainMenuLeft);
			loadButton.transform.GetChild(0).name = "mainMenuLoad";
			loadButton.GetComponent<Image>().color = accentColor;
			loadButton.transform.GetChild(0).GetComponent<Image>().color = defaultColor;
			loadButton.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[801];
			
		if(aGameHasBeenLoaded == true){//Save
				GameObject saveButton = pScript.InstantiateAPS("MainMenuLeftButton", mainMenuLeft.transform.position, mainMenuLeft.transform.rotation, mainMenuLeft);
						saveButton.transform.GetChild(0).name = "mainMenuSave";
						saveButton.GetComponent<Image>().color = accentColor;
						saveButton.transform.GetChild(0).GetComponent<Image>().color = defaultColor;
						saveButton.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[804];
		}
		
		//next create for all
		GameObject gameOptionsButton = pScript.InstantiateAPS("MainMenuLeftButton", mainMenuLeft.transform.position, mainMenuLeft.transform.rotation, mainMenuLeft);
			gameOptionsButton.transform.GetChild(0).name = "mainMenuOptionsGame";
			gameOptionsButton.GetComponent<Image>().color = accentColor;
			gameOptionsButton.transform.GetChild(0).GetComponent<Image>().color = defaultColor;
			gameOptionsButton.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[816];
		
		//next create for all
		GameObject videoOptionsButton = pScript.InstantiateAPS("MainMenuLeftButton", mainMenuLeft.transform.position, mainMenuLeft.transform.rotation, mainMenuLeft);
			videoOptionsButton.transform.GetChild(0).name = "mainMenuOptionsVideo";
			videoOptionsButton.GetComponent<Image>().color = accentColor;
			videoOptionsButton.transform.GetChild(0).GetComponent<Image>().color = defaultColor;
			videoOptionsButton.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[813];
		
		//next create for all
		GameObject audioOptionsButton = pScript.InstantiateAPS("MainMenuLeftButton", mainMenuLeft.transform.position, mainMenuLeft.transform.rotation, mainMenuLeft);
			audioOptionsButton.transform.GetChild(0).name = "mainMenuOptionsAudio";
			audioOptionsButton.GetComponent<Image>().color = accentColor;
			audioOptionsButton.transform.GetChild(0).GetComponent<Image>().color = defaultColor;
			audioOptionsButton.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[814];
			
				// Kept on the Manager so resetAudioMenu can colour this button after the page is
				// rebuilt.
				Manager.GetComponent<ManagerMenu>().buttonOptionsAudio = audioOptionsButton;
		
		//next create for all
		GameObject controlOptionsButton = pScript.InstantiateAPS("MainMenuLeftButton", mainMenuLeft.transform.position, mainMenuLeft.transform.rotation, mainMenuLeft);
			controlOptionsButton.transform.GetChild(0).name = "mainMenuOptionsControls";
			controlOptionsButton.GetComponent<Image>().color = accentColor;
			controlOptionsButton.transform.GetChild(0).GetComponent<Image>().color = defaultColor;
			controlOptionsButton.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[815];
				
				// Kept on the Manager so resetControlMenu can colour this button after the page is
				// rebuilt.
				Manager.GetComponent<ManagerMenu>().buttonOptionsControl = controlOptionsButton;
				
		//next create for all
		GameObject quitButton = pScript.InstantiateAPS("MainMenuLeftButton", mainMenuLeft.transform.position, mainMenuLeft.transform.rotation, mainMenuLeft);
			quitButton.transform.GetChild(0).name = "mainMenuQuit";
			quitButton.GetComponent<Image>().color = accentColor;
			quitButton.transform.GetChild(0).GetComponent<Image>().color = defaultColor;
			quitButton.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[803];
		
		createMenuPlanetBackground();
	}
	
	
	//------------------------------
	//Right menu: the page of the left button pressed ("mainMenuNewRandom" is the New page with a new random crew)
	public void createRightMenu(string type){
		
		//Whatever page is open is cleared first (and its options saved), so a click goes straight from page to page
		hideMainMenuRight(true);
		
		// Set after hideMainMenuRight, which does not touch it; the New branch turns
		// mainMenuNewRandom into mainMenuNew.
		currentlyPressedButtonName = type;
		
		PoolingSystem pScript = PoolingSystem.Instance;
		
		if(type == "mainMenuNew" || type == "mainMenuNewRandom"){
				mainMenuMode = "New";
				currentlyPressedButtonName = "mainMenuNew";
				createNewGamePanel();
				
		}else if(type == "mainMenuLoad" || type == "mainMenuSave"){
				// The text after the first eight characters, "mainMenu", is the mode: mainMenuLoad
				// gives Load and mainMenuSave gives Save.
				mainMenuMode = type.Substring(8);
				if(mainMenuMode == "Load"){
					// The header reuses the text entry of the matching left button, in upper case.
					mainMenuHeaderRight.transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[801].ToUpper();
				}else{
					mainMenuHeaderRight.transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[804].ToUpper();
				}
				
				//Slots 1 to 10 (0 means no last save, 100 and 200 are the new game and enemy editing codes)
				for(int i = 1; i <= 10; i++){
					// Named for example mainMenuLoadGameSlot3 for slot 3 on the load page.
					GameObject slotButton = pScript.InstantiateAPS("MainMenuRightButtonWide", mainMenuRight.transform.position, mainMenuRight.transform.rotation, mainMenuRight);
						slotButton.name = "mainMenu" + mainMenuMode + "GameSlot" + i;
						slotButton.GetComponent<ManagerMenu>().loadButtonSlot = i;
						slotButton.GetComponent<ManagerMenu>().isMenuButton = true;
						slotButton.GetComponent<ManagerMenu>().isLeftMenuButton = false;
						slotButton.GetComponent<ManagerMenu>().isLoadButton = (mainMenuMode == "Load");
						
					//A slot shows its ship name and date; on the load page a slot that cannot be loaded (none, or another version) shows as empty
					if(GetComponent<ManagerOptions>().doesSaveSlotExist(i) == true && (mainMenuMode == "Save" || GetComponent<ManagerOptions>().isSaveSlotCorrectVersion(i) == true)){
						slotButton.GetComponent<Image>().color = defaultColor;
						slotButton.transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().returnSaveSlotNameAndDate(i);
					}else if(mainMenuMode == "Load"){
						slotButton.GetComponent<Image>().color = disabledColor;
						slotButton.transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[806];
					}else{
						slotButton.GetComponent<Image>().color = defaultColor;
						slotButton.transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[806];
					}
					
					//Each saved slot gets its delete button just below it
					if(GetComponent<ManagerOptions>().doesSaveSlotExist(i) == true){
						// Named mainMenuDeleteLoad or mainMenuDeleteSave and tied to slot i; it
						// appears for every existing slot, whatever its version.
						GameObject deleteButton = pScript.InstantiateAPS("MainMenuRightButton", mainMenuRight.transform.position, mainMenuRight.transform.rotation, mainMenuRight);
							deleteButton.name = "mainMenuDelete" + mainMenuMode;
							deleteButton.GetComponent<ManagerMenu>().loadButtonSlot = i;
							deleteButton.GetComponent<ManagerMenu>().isMenuButton = true;
							deleteButton.GetComponent<ManagerMenu>().isLeftMenuButton = false;
							deleteButton.GetComponent<ManagerMenu>().isLoadButton = false;
							deleteButton.GetComponent<Image>().color = defaultColor;
							deleteButton.transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[802];
					}
				}
				
		}else if(type == "mainMenuOptionsGame"){
				mainMenuMode = "OptionsGame";
				mainMenuHeaderRight.transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[816].ToUpper();
				createGameOptionButtons();
				
		}else if(type == "mainMenuOptionsVideo"){
				mainMenuMode = "OptionsVideo";
				mainMenuHeaderRight.transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[813].ToUpper();
				createVideoOptionButtons();
				
				//Frame cap row (the button cycles the value and rebuilds this page)
				GameObject fpsButton = pScript.InstantiateAPS("MainMenuLanguageRebind", mainMenuRight.transform.position, mainMenuRight.transform.rotation, mainMenuRight);
					fpsButton.GetComponent<Image>().color = defaultColor;
					fpsButton.transform.GetChild(0).name = "mainMenuSetFPS";
					fpsButton.transform.GetChild(1).name = "mainMenuSetFPSButton";
					fpsButton.transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[852];
					fpsButton.transform.GetChild(1).GetComponent<Image>().color = menuSecondaryColor;
					// The button shows the current videoMaxFPS value.
					fpsButton.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().videoMaxFPS.ToString();
				
		}else if(type == "mainMenuOptionsAudio"){
				mainMenuMode = "OptionsAudio";
				mainMenuHeaderRight.transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[814].ToUpper();
				// Rows are added in this order under the right page: nine sliders, four
				// multi-select rows, then the toggle.
				createVolumeSlider("Master");
				createVolumeSlider("Effects");
				createVolumeSlider("Menu");
				createVolumeSlider("Music");
				createVolumeSlider("Stereo");
				createVolumeSlider("Spatial");
				createVolumeSlider("Doppler");
				createVolumeSlider("MaxDistance");
				createVolumeSlider("Pitch");
				createMenuAudioMultiSelect("Enter");
				createMenuAudioMultiSelect("Click");
				createMenuAudioMultiSelect("Success");
				createMenuAudioMultiSelect("Error");
				createAudioToggle();
				
		}else if(type == "mainMenuOptionsControls"){
				mainMenuMode = "OptionsControls";
				mainMenuHeaderRight.transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[815].ToUpper();
				createControlOptionButtons();
				
				//One rebind row per key bind, in the list of the key rebind parent
				if(keyRebindParent == null){
					keyRebindParent = pScript.InstantiateAPS("MainMenuKeyRebindParent", mainMenuRight.transform.position, mainMenuRight.transform.rotation, mainMenuRight);
				}
				for(int i = 0; i <= GetComponent<ManagerOptions>().keyBinds.Count-1; i++){
					// Each key bind gets one row, placed under the parent's first child, which
					// hideMainMenuRight empties.
					createKeyRebind(i, keyRebindParent.transform.GetChild(0));
				}
		}
		
		// Places the page at once, without waiting for the next Update.
		positionMenuItemsCheck();
	}
	
	//Clears the right page; refill true when it is replaced at once (or the game loads), false to also move it and its header off screen
	public void hideMainMenuRight(bool refill){
		
		//Leaving a page keeps the ship name being typed and saves the options of an options page
		if(mainMenuMode == "New"){
				// Commits the ship name being typed before the New page is cleared.
				checkForInputFieldRenameShip();
		}else if(mainMenuMode == "OptionsGame"){
				GetComponent<ManagerOptions>().saveGameOptionsToGameSettings();
		}else if(mainMenuMode == "OptionsVideo"){
				// The screen size is no longer watched once the video page is gone.
				checkForResChange = false;
				GetComponent<ManagerOptions>().saveVideoOptionsToGameSettings();
		}else if(mainMenuMode == "OptionsAudio"){
				GetComponent<ManagerOptions>().saveVolumeToGameSettings();
		}else if(mainMenuMode == "OptionsControls"){
				GetComponent<ManagerOptions>().saveControlOptionsToGameSettings();
		}
		
		//Rows go back to the pool, last first, and under it, so the page's children are only its own rows (the video and
		//key rebind lists hold theirs in the parent's first child)
		Transform pool = GameObject.Find("Advanced Pooling System").transform;
		if(keyRebindParent != null){
				for(int i = keyRebindParent.transform.GetChild(0).childCount-1; i >= 0; i--){
					keyRebindParent.transform.GetChild(0).GetChild(i).gameObject.DestroyAPS();
					keyRebindParent.transform.GetChild(0).GetChild(i).SetParent(pool);
				}
				// The parent is itself a child of the right page, so the loop below returns it to
				// the pool too.
				keyRebindParent = null;
		}
		for(int i = mainMenuRight.transform.childCount-1; i >= 0; i--){
				mainMenuRight.transform.GetChild(i).gameObject.DestroyAPS();
				mainMenuRight.transform.GetChild(i).SetParent(pool);
		}
		
		// Back at Base, a later call does not save the same page again, and positionMenuItemsCheck
		// stops placing the right page.
		mainMenuMode = "Base";
		
		// With refill true, createRightMenu is about to fill the page, and positionMenuItemsCheck
		// places it at the end of that call.
		if(refill == false){
				mainMenuRight.transform.position = panelHiddenPosition;
				mainMenuHeaderRight.transform.position = panelHiddenPosition;
		}
	}
	
	//Closes the left menu: the main menu is no longer active
	public void hideMainMenuLeft(){
		
		//The menu paused the game when it opened; a game that was running then runs again. At Start the flags are the
		//ones of the scene the menu was open in, and the new scene's systems are not paused: only the flag is cleared.
		if(mainMenuActive == true && wasGamePaused == false){
				// Fast forward is restored if it was on; otherwise normal play is restored.
				if(aGameHasBeenLoaded == true){
					if(ManagerOptions.fastForward == true){
						GetComponent<ManagerOptions>().pauseGame("Fast");
					}else{
						GetComponent<ManagerOptions>().pauseGame("Play");
					}
				}else{
					ManagerOptions.paused = false;
				}
		}
		// Cleared in every case, including when the game stays paused.
		mainMenuActive = false;
		
		//loadMainMenu builds the buttons again on each opening
		for(int i = mainMenuLeft.transform.childCount-1; i >= 0; i--){
				mainMenuLeft.transform.GetChild(i).gameObject.DestroyAPS();
				mainMenuLeft.transform.GetChild(i).SetParent(GameObject.Find("Advanced Pooling System").transform);
		}
		// The panel is parked off screen; positionMenuItemsCheck brings it back once the menu is
		// open again.
		mainMenuLeft.transform.position = panelHiddenPosition;
	}
	
	//Keeps the menu panels in place while the menu is open (the screen size and the UI scale can change)
	public void positionMenuItemsCheck(){
		
		//The UI scale buttons call this on their own instance; the panels are placed by the Manager's
		if(isManager == false){
				// Forwards to the Manager, whose panel references are the ones that get placed.
				Manager.GetComponent<ManagerMenu>().positionMenuItemsCheck();
				return;
		}
		
		float uiWidth = scaleToCanvas(canvasScreenspace.GetComponent<RectTransform>().rect.width);
		float uiHeight = scaleToCanvas(canvasScreenspace.GetComponent<RectTransform>().rect.height);
		
		//Panels are placed by their top left corner, as the game panels are, and centred in height:
		//the left menu menuLeftEdgeBorder from the left edge, the right page menuRightEdgeBorder from the right edge
		mainMenuLeftPosition = new Vector3(Mathf.Round(scaleToCanvas(menuLeftEdgeBorder)), Mathf.Round((uiHeight + scaleToCanvas(mainMenuLeft.GetComponent<RectTransform>().rect.height)) * 0.5f), 0);
		// In the same case, a 1920-wide canvas and a 500-wide right page with a border of 30 would
		// give x = 1920 - 530 = 1390.
		mainMenuRightPosition = new Vector3(Mathf.Round(uiWidth - scaleToCanvas(mainMenuRight.GetComponent<RectTransform>().rect.width + menuRightEdgeBorder)), Mathf.Round((uiHeight + scaleToCanvas(mainMenuRight.GetComponent<RectTransform>().rect.height)) * 0.5f), 0);
		
		// Positions are written only when they differ.
		if(mainMenuLeft.transform.position != mainMenuLeftPosition){
				mainMenuLeft.transform.position = mainMenuLeftPosition;
		}
		
		//The right page and its header (on top of it) only while a page is open
		if(mainMenuMode != "Base"){
				if(mainMenuRight.transform.position != mainMenuRightPosition){
					mainMenuRight.transform.position = mainMenuRightPosition;
				}
				// The header sits directly above the right page, raised by its own height, and
				// takes the page's x.
				Vector3 headerPosition = new Vector3(mainMenuRightPosition.x, Mathf.Round(mainMenuRightPosition.y + scaleToCanvas(mainMenuHeaderRight.GetComponent<RectTransform>().rect.height)), 0);
				if(mainMenuHeaderRight.transform.position != headerPosition){
					mainMenuHeaderRight.transform.position = headerPosition;
				}
		}
	}
	
	//Every left click while the main menu is open (MouseUI of the Detection panel)
	public void checkDetectionPanelClickMenu(){
		
		//The left button cannot be bound: a click while a key waits for its new bind ends the rebind, as the right button does.
		//The click that started the rebind is skipped (isCurrentlyRebindingKeyOn lasts that frame).
		if(isCurrentlyRebindingKey == true && isCurrentlyRebindingKeyOn == false){
				// Same cancel as the right button in Update: error sound, flags cleared, and the
				// controls page rebuilt.
				GetComponent<ManagerAudio>().playSoundMouseErrorButton();
				
				isCurrentlyRebindingKey = false;
				isCurrentlyRebindingKeyCode = KeyCode.None;
				isCurrentlyRebindingKeyMouseButtonToggle = false;
				
				resetControlMenu();
		}
	}
}
