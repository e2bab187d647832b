/*
 * Builds and tears down the main menu's pooled UI and scenery: the video options list with
 * windowed and vsync toggles and one button per screen resolution, the left background panel with
 * logo and link strip, a randomly coloured nebula, star, planet and ship backdrop, and the
 * new-game screen with four crew panels. Objects come from PoolingSystem.InstantiateAPS and go
 * back through PoolingSystemExtensions.DestroyAPS, and the cached GameObject fields are reused
 * while set and nulled after release. Many spawned buttons carry their own ManagerMenu component,
 * and per-button data (toggleOn, resX/resY, crewSetupPanelNumber) is written onto that component
 * rather than onto this one. Logo and link images are disabled on teardown and re-enabled one
 * frame after creation by coroutines.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
public partial class ManagerMenu : MonoBehaviour, IPointerDownHandler {
	void createVideoOptionButtons () {
		// Stores the screen size at the moment the list is built and raises checkForResChange on
		// the Manager's ManagerMenu, which holds the flag rather than this instance.
		resXcache = Screen.width;
		resYcache = Screen.height;
		Manager.GetComponent <ManagerMenu> ( ).checkForResChange = true;

		PoolingSystem PSref = PoolingSystem.Instance;

		// The parent is created only when keyRebindParent is null, so an existing container is
		// reused. Every button below is parented under its first child, so the prefab must have at
		// least one child.
		if (keyRebindParent == null) {keyRebindParent = PSref.InstantiateAPS ("MainMenuVideoOptionsParent", mainMenuRight.transform.position, mainMenuRight.transform.rotation, mainMenuRight);}

		GameObject videoWindowedButton;
		// Each toggle prefab needs child 0 holding a Text label and child 1 holding an Image plus
		// a ManagerMenu component; both children are renamed so the button, label and toggle part
		// can be told apart by name.
		videoWindowedButton = PSref.InstantiateAPS ("MainMenuToggle", mainMenuRight.transform.position, mainMenuRight.transform.rotation, keyRebindParent.transform.GetChild (0).gameObject);
		videoWindowedButton.name = "mainMenuVideoWindowed";
		videoWindowedButton.transform.GetChild (0).name = "mainMenuVideoWindowed";
		videoWindowedButton.transform.GetChild (1).name = "mainMenuVideoWindowedToggle";
		videoWindowedButton.GetComponent <Image> ( ).color = defaultColor;
		videoWindowedButton.transform.GetChild (0).GetComponent <Text> ( ).text = GetComponent <ManagerOptions> ( ).languageList [848];
		// The toggle mirrors the live screen state rather than a saved setting. Fullscreen means
		// windowed is off, so both ManagerOptions.videoWindowed and the toggle's own toggleOn are
		// set false and it is drawn in disabledColor; otherwise both are true and it uses
		// accentColor.
		if (Screen.fullScreen == true) {
			Manager.GetComponent <ManagerOptions> ( ).videoWindowed = false;
			videoWindowedButton.transform.GetChild (1).GetComponent <Image> ( ).color = disabledColor;
			videoWindowedButton.transform.GetChild (1).GetComponent <ManagerMenu> ( ).toggleOn = false;
		} else {
			Manager.GetComponent <ManagerOptions> ( ).videoWindowed = true;
			videoWindowedButton.transform.GetChild (1).GetComponent <Image> ( ).color = accentColor;
			videoWindowedButton.transform.GetChild (1).GetComponent <ManagerMenu> ( ).toggleOn = true;
		}

		GameObject vsyncButton;
		vsyncButton = PSref.InstantiateAPS ("MainMenuToggle", mainMenuRight.transform.position, mainMenuRight.transform.rotation, keyRebindParent.transform.GetChild (0).gameObject);
		vsyncButton.name = "mainMenuVSYNC";
		vsyncButton.transform.GetChild (0).name = "mainMenuVSYNC";
		vsyncButton.transform.GetChild (1).name = "mainMenuVSYNCToggle";
		vsyncButton.GetComponent <Image> ( ).color = defaultColor;
		vsyncButton.transform.GetChild (0).GetComponent <Text> ( ).text = GetComponent <ManagerOptions> ( ).languageList [855];
		// Any nonzero vSyncCount counts as vsync on. For example, a count of 2 still sets
		// videoVSYNC and toggleOn to true.
		if (QualitySettings.vSyncCount == 0) {
			Manager.GetComponent <ManagerOptions> ( ).videoVSYNC = false;
			vsyncButton.transform.GetChild (1).GetComponent <Image> ( ).color = disabledColor;
			vsyncButton.transform.GetChild (1).GetComponent <ManagerMenu> ( ).toggleOn = false;
		} else {
			Manager.GetComponent <ManagerOptions> ( ).videoVSYNC = true;
			vsyncButton.transform.GetChild (1).GetComponent <Image> ( ).color = accentColor;
			vsyncButton.transform.GetChild (1).GetComponent <ManagerMenu> ( ).toggleOn = true;
		}

		Resolution[] resolutions = Screen.resolutions;
		// Walks Screen.resolutions from the last entry to the first, so with three entries buttons
		// are made for indices 2, 1, then 0. The last entry's button is spawned first. An empty
		// array adds no resolution buttons.
		for (int i = resolutions.Length - 1; i >= 0; i --) {
			createResolutionButton (resolutions [i].width, resolutions [i].height);
		}
	}
		
	/// <summary>
	/// Spawns one wide button under the options container and stores the width and height on the
	/// button's own ManagerMenu component, so the chosen size travels with that button.
	/// </summary>
	void createResolutionButton (int w, int h) {
		PoolingSystem PSref = PoolingSystem.Instance;
		GameObject resolutionButton = PSref.InstantiateAPS ("MainMenuRightButtonWide", mainMenuRight.transform.position, mainMenuRight.transform.rotation, keyRebindParent.transform.GetChild (0).gameObject);
		resolutionButton.GetComponent <Image> ( ).color = defaultColor;
		resolutionButton.GetComponent <ManagerMenu> ( ).resX = w;
		resolutionButton.GetComponent <ManagerMenu> ( ).resY = h;
		resolutionButton.name = "mainMenuVideoSetResolution";
		// The label joins the localized prefix with the size and Screen.currentResolution's
		// refresh rate, for example prefix + " 1280 x 720 @ 60hz". The rate comes from the current
		// mode, not from the listed resolution, so every button shows the same rate.
		resolutionButton.transform.GetChild (0).GetComponent <Text> ( ).text = Manager.GetComponent <ManagerOptions> ( ).languageList [850] + " " + w + " x " + h + " @ " + Screen.currentResolution.refreshRate + "hz";
	}
		
	/// <summary>
	/// Each of the three pieces is spawned only if its field is null, but its sibling index,
	/// colours and text are reapplied on every call, so repeated calls restyle the existing objects
	/// without duplicating them.
	/// </summary>
	void createMainMenuBackground () {
		if (mainMenuBackgroundLeft == null) {
			PoolingSystem PSref = PoolingSystem.Instance;
			mainMenuBackgroundLeft = PSref.InstantiateAPS ("MainMenuBackground", canvasScreenspace.transform.position, canvasScreenspace.transform.rotation, canvasScreenspace);
			mainMenuBackgroundLeft.name = "mainMenuBackgroundLeft";
		}
		// Fixed sibling indices 8, 9 and 10 order the left panel, logo and links under the
		// screen-space canvas; in Unity UI a later sibling draws over an earlier one, so the links
		// sit on top.
		mainMenuBackgroundLeft.transform.SetSiblingIndex (8);
		// Child 0 of the left panel is moved to the world origin each time, undoing whatever
		// position a reused pooled instance kept.
		mainMenuBackgroundLeft.transform.GetChild (0).transform.position = Vector3.zero;
		mainMenuBackgroundLeft.transform.GetChild (0).GetComponent <Image> ( ).color = mainMenuImageLeftBGColor;
		mainMenuBackgroundLeft.transform.GetChild (1).GetComponent <Image> ( ).color = accentColor;
		mainMenuBackgroundLeft.transform.GetChild (2).GetComponent <Image> ( ).color = accentColor;

		if (mainMenuBackgroundLogo == null) {
			PoolingSystem PSref = PoolingSystem.Instance;
			mainMenuBackgroundLogo = PSref.InstantiateAPS ("MainMenuLogo", canvasScreenspace.transform.position, canvasScreenspace.transform.rotation, canvasScreenspace);
		}

		mainMenuBackgroundLogo.transform.SetSiblingIndex (9);
		mainMenuBackgroundLogo.transform.GetChild (0).transform.GetChild (0).GetComponent <Image> ( ).color = Color.white;
		mainMenuBackgroundLogo.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent <Image>().color = accentColor;
		mainMenuBackgroundLogo.transform.GetChild (1).GetComponent <Text> ( ).text = "STARSHIP  THEORY";
		// The logo's images and text stay as the pooled prefab left them until enableMenuLogo
		// turns them on a frame later.
		StartCoroutine (enableMenuLogo ());

		if (mainMenuBackgroundLinks == null) {
			PoolingSystem PSref = PoolingSystem.Instance;
			mainMenuBackgroundLinks = PSref.InstantiateAPS ("MainMenuLinks", canvasScreenspace.transform.position, canvasScreenspace.transform.rotation, canvasScreenspace);
		}

		mainMenuBackgroundLinks.transform.SetSiblingIndex (10);
		mainMenuBackgroundLinks.transform.GetChild (0).GetComponent <Text> ( ).text = "Example Studio";
		mainMenuBackgroundLinks.transform.GetChild (1).transform.GetChild (0).GetComponent <Text> ( ).text = "Twitter";
		mainMenuBackgroundLinks.transform.GetChild (2).transform.GetChild (0).GetComponent <Text> ( ).text = "Reddit";
		mainMenuBackgroundLinks.transform.GetChild (3).transform.GetChild (0).GetComponent <Text> ( ).text = "Example Dev";
		mainMenuBackgroundLinks.transform.GetChild (4).GetComponent <Text> ( ).text = "Early Access 1.0a";
		// Only the image children of link entries 1 and 2 are switched on by the coroutine;
		// entries 3 and 4 are left as the prefab has them.
		StartCoroutine (enableMenuLinks ());
	}

	/// <summary>
	/// Yielding 0 waits one frame before enabling the logo graphics. The null check covers
	/// hideMainMenuBackground releasing the logo during that frame.
	/// </summary>
	IEnumerator enableMenuLogo () {
		yield return 0;
		if (mainMenuBackgroundLogo != null) {
			mainMenuBackgroundLogo.transform.GetChild (0).transform.GetChild (0).GetComponent <Image> ( ).enabled = true;
			mainMenuBackgroundLogo.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent <Image>().enabled = true;
			mainMenuBackgroundLogo.transform.GetChild (1).GetComponent <Text> ( ).enabled = true;
		}
	}
	/// <summary>
	/// Same one-frame delay as enableMenuLogo, and the same null check. It enables the icon image
	/// under link entries 1 and 2, the pair that hideMainMenuBackground disables.
	/// </summary>
	IEnumerator enableMenuLinks () {
		yield return 0;
		if (mainMenuBackgroundLinks != null) {
			mainMenuBackgroundLinks.transform.GetChild (1).transform.GetChild (1).GetComponent <Image> ( ).enabled = true;
			mainMenuBackgroundLinks.transform.GetChild (2).transform.GetChild (1).GetComponent <Image> ( ).enabled = true;
		}
	}

	/// <summary>
	/// Releases the three background pieces to the pool and nulls their fields, so the next
	/// createMainMenuBackground spawns fresh instances. Each block is skipped if its field is
	/// already null, so calling this twice is harmless.
	/// </summary>
	void hideMainMenuBackground() {
		if (mainMenuBackgroundLeft != null) {
			PoolingSystemExtensions.DestroyAPS (mainMenuBackgroundLeft);
			mainMenuBackgroundLeft = null;
		}
		if (mainMenuBackgroundLogo != null) {
			// The logo and link graphics are disabled before release so a reused pooled instance
			// starts hidden and becomes visible again only through the enable coroutines.
			mainMenuBackgroundLogo.transform.GetChild (0).transform.GetChild (0).GetComponent <Image> ( ).enabled = false;
			mainMenuBackgroundLogo.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent <Image>().enabled = false;
			mainMenuBackgroundLogo.transform.GetChild (1).GetComponent <Text> ( ).enabled = false;
			PoolingSystemExtensions.DestroyAPS (mainMenuBackgroundLogo);
			mainMenuBackgroundLogo = null;
		}
		if (mainMenuBackgroundLinks != null) {
			mainMenuBackgroundLinks.transform.GetChild (1).transform.GetChild (1).GetComponent <Image> ( ).enabled = false;
			mainMenuBackgroundLinks.transform.GetChild (2).transform.GetChild (1).GetComponent <Image> ( ).enabled = false;
			PoolingSystemExtensions.DestroyAPS (mainMenuBackgroundLinks);
			mainMenuBackgroundLinks = null;
		}
	}
		
	/// <summary>
	/// Appends the current planet colour c1 and nebula colour to the preset file through
	/// ManagerOptions, then rerolls the backdrop through the Manager's ManagerMenu, so the saved
	/// pair is replaced on screen straight away.
	/// </summary>
	public void saveCurrentPlanetColor () {
		print ("** Save planet colors **");
		GetComponent <ManagerOptions> ( ).savePlanetColorsToFile (c1, nebula);
		Manager.GetComponent <ManagerMenu> ( ).randomMenuBackground ();
	}

	/// <summary>
	/// Builds the animated menu backdrop from a random nebula colour and planet colour. It does
	/// nothing once aGameHasBeenLoaded is true, and that also applies when randomMenuBackground
	/// calls it after tearing the old backdrop down.
	/// </summary>
	void createMenuPlanetBackground () {
		if (aGameHasBeenLoaded == true) {
			return;
		}

		int biomes = 2;

		List<int> goodColorList = new List <int>();
		goodColorList.Add (02);
		goodColorList.Add (13);
		goodColorList.Add (14);
		goodColorList.Add (24);
		goodColorList.Add (32);
		goodColorList.Add (33);
		goodColorList.Add (31);
		goodColorList.Add (42);
		goodColorList.Add (52);
		goodColorList.Add (63);
		goodColorList.Add (62);
		goodColorList.Add (72);
		goodColorList.Add (73);
		goodColorList.Add (92);
		goodColorList.Add (105);
		goodColorList.Add (112);
		goodColorList.Add (113);
		// The nebula colour is drawn only from the listed indices into
		// ManagerEncounters.randomColors; each index must be within that array. The planet base
		// colour c1 comes from returnRandomColor with no such limit.
		nebula = GetComponent <ManagerEncounters> ( ).randomColors [goodColorList [UnityEngine.Random.Range(0, goodColorList.Count)]];
		c1 = GetComponent <ManagerEncounters> ( ).returnRandomColor ();

		// With presets enabled and a preset file present, one shared random index picks both
		// colours, so each nebula stays matched with the planet colour saved alongside it. This
		// relies on both lists having an entry at that index. With presets enabled but no file,
		// only a message is printed and the random colours stay.
		if (GetComponent <ManagerOptions> ( ).presetMenuPlanets == true && GetComponent <ManagerOptions> ( ).doesPresetColorListExist () == true) {
			List <Color> nColors = GetComponent <ManagerOptions> ( ).menuNebulaColors ();
			List <Color> mpColors = GetComponent <ManagerOptions> ( ).menuPlanetColors ();
			int rand = UnityEngine.Random.Range (0, nColors.Count);
			nebula = nColors [rand];
			c1 = mpColors [rand];
		} else if (GetComponent <ManagerOptions> ( ).presetMenuPlanets == true) {
			print ("No preset menu planet color file");
		}

		// The planet palette comes from two sources. c2, c3, c4 and c8 derive from the nebula
		// colour, while c5, c6 and c7 derive from c1 at factors 0.4, 0.7 and 0.9. c8 applies 0.75
		// to c4, which already had 0.4 applied, so it carries two adjustments of the nebula
		// colour.
		Color c2 = nebula;
		Color c3 = nebula;
		Color c4 = adjustColorBrightness (c2, 0.4f);
		Color c5 = adjustColorBrightness (c1, 0.4f);
		Color c6 = adjustColorBrightness (c1, 0.7f);
		Color c7 = adjustColorBrightness (c1, 0.9f);
		Color c8 = adjustColorBrightness (c4, 0.75f);

		PoolingSystem PSref = PoolingSystem.Instance;
		backgroundMenuNebula2 = PSref.InstantiateAPS ("BackgroundNebulaMenu2", new Vector3 (69.5f, -400f, 68f), Quaternion.Euler (-90f, 0f, 0f), BackgroundParent);
		// Stop then Play restarts each particle system so its emission uses the newly set start
		// colour. The second nebula uses the same colour at 0.75 transparency instead of 1.
		backgroundMenuNebula2.GetComponent <ParticleSystem> ( ).startColor = adjustColorTransparency (nebula, 1f);
		backgroundMenuNebula2.GetComponent <ParticleSystem> ( ).Stop ();
		backgroundMenuNebula2.GetComponent <ParticleSystem> ( ).Play ();

		backgroundMenuNebula3 = PSref.InstantiateAPS ("BackgroundNebulaMenu3", new Vector3 (58f, -400f, 68f), Quaternion.Euler (-90f, 0f, 0f), BackgroundParent);
		backgroundMenuNebula3.GetComponent <ParticleSystem> ( ).startColor = adjustColorTransparency (nebula, 0.75f);
		backgroundMenuNebula3.GetComponent <ParticleSystem> ( ).Stop ();
		backgroundMenuNebula3.GetComponent <ParticleSystem> ( ).Play ();

		backgroundMenuStars = PSref.InstantiateAPS ("BackgroundMenuStars", new Vector3 (69f, -400f, 68f), Quaternion.Euler (-90f, 0f, 0f), BackgroundParent);
		backgroundMenuStars.name = "backgroundMenuStars";
		// Clear then Simulate(100) advances the star system by 100 seconds, so the star field
		// appears already populated instead of filling in over time.
		backgroundMenuStars.GetComponent <ParticleSystem> ( ).Clear ();
		backgroundMenuStars.GetComponent <ParticleSystem> ( ).Simulate (100f);

		// Picks a value between 39 and 52.5 and rounds it to two decimals. For example, 45.6789
		// becomes 4567.89, rounds to 4568, and ends as 45.68. The second random argument below is
		// rounded the same way, so 0.1234 becomes 0.12.
		float randomFlask = Mathf.Round (UnityEngine.Random.Range (39f, 52.5f) * 100) / 100;
		GetComponent <PlanetGenerator> ().createPlanetFromSave (new Vector3 (69.5f, -900f, 68.5f), biomes, 0.17f, Mathf.Round((UnityEngine.Random.Range(0.05f, 0.3f)*100))/100, 1.25f, 0f, 0.03f, randomFlask, c2, c3, c1, c5, c6, c7, c4, c8, 3f, 3f, 0.5f, true, false, UnityEngine.Random.Range(0.3f, 0.6f));

		// The ship sprite is tinted with accentColor, which ties it to the same accent colour as
		// the menu buttons and logo.
		backgroundMenuShip = PSref.InstantiateAPS ("BackgroundShip", new Vector3 (56f, 0f, 65.5f), Quaternion.Euler (90f, 180f, 180f), BackgroundParent);
		backgroundMenuShip.name = "backgroundMenuShip";
		backgroundMenuShip.GetComponent <SpriteRenderer> ( ).color = accentColor;
	}

	/// <summary>
	/// Returns the stars, ship and both nebulae to the pool, plus the first child of the scene
	/// object named "PlanetParticles", then rebuilds the backdrop. The five DestroyAPS calls come
	/// first so the old and new backdrops never overlap.
	/// </summary>
	public void randomMenuBackground () {
		PoolingSystemExtensions.DestroyAPS (backgroundMenuStars);
		PoolingSystemExtensions.DestroyAPS (backgroundMenuShip);
		PoolingSystemExtensions.DestroyAPS (backgroundMenuNebula2);
		PoolingSystemExtensions.DestroyAPS (backgroundMenuNebula3);
		PoolingSystemExtensions.DestroyAPS (GameObject.Find ("PlanetParticles").transform.GetChild (0).gameObject);
		createMenuPlanetBackground ();
	}
	void clearMenuPlanetBackground () {
	}

	/// <summary>
	/// Order matters: randomizeSetupCrewData runs first so the four crew panels read the fresh
	/// setupCrew values. The randomize and create buttons are then added under mainMenuRight after
	/// the panels.
	/// </summary>
	void createNewGamePanel() {
		PoolingSystem PSref = PoolingSystem.Instance;
		randomizeSetupCrewData ();
		createNameShipButton ();
		createCrewPanel (1);
		createCrewPanel (2);
		createCrewPanel (3);
		createCrewPanel (4);

		GameObject randomizeCrewData = PSref.InstantiateAPS ("MainMenuRightButton", mainMenuRight.transform.position, mainMenuRight.transform.rotation, mainMenuRight);
		randomizeCrewData.name = "mainMenuRandomizeCrew";
		randomizeCrewData.GetComponent <Image> ( ).color = defaultColor;
		randomizeCrewData.transform.GetChild (0).GetComponent <Text> ( ).text = GetComponent <ManagerOptions> ( ).languageList [810];

		GameObject beginCreateNewGame = PSref.InstantiateAPS ("MainMenuRightButton", mainMenuRight.transform.position, mainMenuRight.transform.rotation, mainMenuRight);
		beginCreateNewGame.name = "mainMenuCreateNewGame";
		beginCreateNewGame.GetComponent <Image> ( ).color = defaultColor;
		beginCreateNewGame.transform.GetChild (0).GetComponent <Text> ( ).text = GetComponent <ManagerOptions> ( ).languageList [808];

		// The right-hand header shows localized entry 800 in upper case.
		mainMenuHeaderRight.transform.GetChild (0).GetComponent <Text> ( ).text = GetComponent <ManagerOptions> ( ).languageList [800].ToUpper();
	}
		
	/// <summary>
	/// Copies one crew slot's appearance and skills into locals, then spawns a setup panel and
	/// fills it in. Slot 1 values are loaded first and replaced only for 2, 3 or 4, so any other
	/// number shows crew 1.
	/// </summary>
	void createCrewPanel (int number) {
		int currentGender = setupCrewGender1;
		string currentName = setupCrewName1;
		float currentAgility = setupCrewSkillAgility1;
		float currentEndurance = setupCrewSkillEndurance1;
		float currentEngineering = setupCrewSkillEngineering1;
		float currentIntelligence = setupCrewSkillIntelligence1;
		float currentCombat = setupCrewSkillCombat1;
		int currentBodyType = setupCrewBodyType1;
		int currentHeadType = setupCrewHeadType1;
		Color currentHeadColor = setupCrewColorHead1;
		int currentFaceType = setupCrewFaceType1;
		int currentHairType = setupCrewHairType1;
		Color currentHairColor = setupCrewColorHair1;
		if (number == 2) {
			currentGender = setupCrewGender2;
			currentName = setupCrewName2;
			currentAgility = setupCrewSkillAgility2;
			currentEndurance = setupCrewSkillEndurance2;
			currentEngineering = setupCrewSkillEngineering2;
			currentIntelligence = setupCrewSkillIntelligence2;
			currentCombat = setupCrewSkillCombat2;
			currentBodyType = setupCrewBodyType2;
			currentHeadType = setupCrewHeadType2;
			currentHeadColor = setupCrewColorHead2;
			currentFaceType = setupCrewFaceType2;
			currentHairType = setupCrewHairType2;
			currentHairColor = setupCrewColorHair2;
		} else if (number == 3) {
			currentGender = setupCrewGender3;
			currentName = setupCrewName3;
			currentAgility = setupCrewSkillAgility3;
			currentEndurance = setupCrewSkillEndurance3;
			currentEngineering = setupCrewSkillEngineering3;
			currentIntelligence = setupCrewSkillIntelligence3;
			currentCombat = setupCrewSkillCombat3;
			currentBodyType = setupCrewBodyType3;
			currentHeadType = setupCrewHeadType3;
			currentHeadColor = setupCrewColorHead3;
			currentFaceType = setupCrewFaceType3;
			currentHairType = setupCrewHairType3;
			currentHairColor = setupCrewColorHair3;
		} else if (number == 4) {
			currentGender = setupCrewGender4;
			currentName = setupCrewName4;
			currentAgility = setupCrewSkillAgility4;
			currentEndurance = setupCrewSkillEndurance4;
			currentEngineering = setupCrewSkillEngineering4;
			currentIntelligence = setupCrewSkillIntelligence4;
			currentCombat = setupCrewSkillCombat4;
			currentBodyType = setupCrewBodyType4;
			currentHeadType = setupCrewHeadType4;
			currentHeadColor = setupCrewColorHead4;
			currentFaceType = setupCrewFaceType4;
			currentHairType = setupCrewHairType4;
			currentHairColor = setupCrewColorHair4;
		}
		
		PoolingSystem PSref = PoolingSystem.Instance;
		GameObject crewPanel = PSref.InstantiateAPS ("MainMenuCrewSetup", mainMenuRight.transform.position, mainMenuRight.transform.rotation, mainMenuRight);
		// The panel name ends in its slot number, for example "mainMenuCrewSetup3", so each of the
		// four panels has a distinct name.
		crewPanel.name = "mainMenuCrewSetup" + number;
		crewPanel.transform.GetChild (0).GetComponent <Image> ( ).color = mainMenuImageLeftBGColor;

		// Child 1 of the panel holds the name input at child 0 and the stats block at child 1; the
		// input field itself is child 0 of the name input.
		setInputFieldChildColors (crewPanel.transform.GetChild (1).transform.GetChild (0).gameObject);

		crewPanel.transform.GetChild (1).transform.GetChild (0).transform.GetChild (0).GetComponent <InputField> ( ).text = currentName;
		crewPanel.transform.GetChild (1).transform.GetChild (1).GetComponent <Image> ( ).color = mainMenuImageLeftBGColor;
		crewPanel.transform.GetChild (1).transform.GetChild (1).transform.GetChild (0).GetComponent <Image> ( ).color = statsAgilityColor;
		// The stats block alternates an icon at even child indices (0, 2, 4, 6, 8) with a slider
		// at the next odd index. Each icon's own ManagerMenu gets the panel number, telling that
		// icon which crew slot it belongs to.
		crewPanel.transform.GetChild (1).transform.GetChild (1).transform.GetChild (0).GetComponent <ManagerMenu>().crewSetupPanelNumber = number;
		// Skills are cast to int before colouring, which truncates, so an agility of 3.7 colours
		// as 3. The same value is passed for both count arguments.
		GetComponent <MouseUI>().colorStatSliderChildren(crewPanel.transform.GetChild (1).transform.GetChild (1).transform.GetChild (1), (int)currentAgility, (int)currentAgility, statsAgilityColor);
		crewPanel.transform.GetChild (1).transform.GetChild (1).transform.GetChild (2).GetComponent <Image> ( ).color = statsEnduranceColor;	
		crewPanel.transform.GetChild (1).transform.GetChild (1).transform.GetChild (2).GetComponent <ManagerMenu>().crewSetupPanelNumber = number;
		GetComponent <MouseUI>().colorStatSliderChildren(crewPanel.transform.GetChild (1).transform.GetChild (1).transform.GetChild (3), (int)currentEndurance, (int)currentEndurance, statsEnduranceColor);
		crewPanel.transform.GetChild (1).transform.GetChild (1).transform.GetChild (4).GetComponent <Image> ( ).color = statsEngineeringColor;
		crewPanel.transform.GetChild (1).transform.GetChild (1).transform.GetChild (4).GetComponent <ManagerMenu>().crewSetupPanelNumber = number;
		GetComponent <MouseUI>().colorStatSliderChildren(crewPanel.transform.GetChild (1).transform.GetChild (1).transform.GetChild (5), (int)currentEngineering, (int)currentEngineering, statsEngineeringColor);
		crewPanel.transform.GetChild (1).transform.GetChild (1).transform.GetChild (6).GetComponent <Image> ( ).color = statsIntelligenceColor;
		crewPanel.transform.GetChild (1).transform.GetChild (1).transform.GetChild (6).GetComponent <ManagerMenu>().crewSetupPanelNumber = number;
		GetComponent <MouseUI>().colorStatSliderChildren(crewPanel.transform.GetChild (1).transform.GetChild (1).transform.GetChild (7), (int)currentIntelligence, (int)currentIntelligence, statsIntelligenceColor);
		crewPanel.transform.GetChild (1).transform.GetChild (1).transform.GetChild (8).GetComponent <Image> ( ).color = statsCombatColor;
		crewPanel.transform.GetChild (1).transform.GetChild (1).transform.GetChild (8).GetComponent <ManagerMenu>().crewSetupPanelNumber = number;
		GetComponent <MouseUI>().colorStatSliderChildren(crewPanel.transform.GetChild (1).transform.GetChild (1).transform.GetChild (9), (int)currentCombat, (int)currentCombat, statsCombatColor);

		// Sprite arrays are indexed directly by the stored type numbers, so each type must be a
		// valid index into its array. The body is tinted with the Default component's
		// generalUniform colour and the face is always black.
		crewPanel.transform.GetChild (0).transform.GetChild (0).GetComponent <Image> ( ).sprite = bodySprites [currentBodyType];
		crewPanel.transform.GetChild (0).transform.GetChild (0).GetComponent <Image> ( ).color = GetComponent <Default> ( ).generalUniform;
		crewPanel.transform.GetChild (0).transform.GetChild (1).GetComponent <Image> ( ).sprite = headSprites [currentHeadType];
		crewPanel.transform.GetChild (0).transform.GetChild (1).GetComponent <Image> ( ).color = currentHeadColor;
		crewPanel.transform.GetChild (0).transform.GetChild (2).GetComponent <Image> ( ).sprite = faceSprites [currentFaceType];
		crewPanel.transform.GetChild (0).transform.GetChild (2).GetComponent <Image> ( ).color = Color.black;

		// Gender 0 takes the hair sprite from hairFemaleSprites; any other value uses
		// hairMaleSprites. In both cases the same hair type index is used, so it must be valid for
		// whichever list is chosen.
		if (currentGender == 0) {
			crewPanel.transform.GetChild (0).transform.GetChild (3).GetComponent <Image> ( ).sprite = hairFemaleSprites [currentHairType];
		} else {
			crewPanel.transform.GetChild (0).transform.GetChild (3).GetComponent <Image> ( ).sprite = hairMaleSprites [currentHairType];
		}
		crewPanel.transform.GetChild (0).transform.GetChild (3).GetComponent <Image> ( ).color = currentHairColor;
	}
}
