/*
 * Drives the startup loading sequence and fills a loading bar while it runs. Start hands this
 * object to the pooling system with a flag that says whether the main menu is loading.
 * buildOptions then runs a chain of coroutines, where each stage starts the next one: options
 * setup, a UI text workaround, game text, a test crew, the tile map and enemy-ship data
 * structures, and finally the hand-off to the menu or the game. Each stage adds a fixed amount to
 * the bar's fillAmount and, when debug is on, appends its name to on-screen text columns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ManagerLoad : MonoBehaviour {
	public GameObject loadingTextPrefab;
	GameObject loadingTextLeft;
	GameObject loadingTextMiddle;
	GameObject loadingTextRight;

	public GameObject aStar;
	public GameObject TileMap; //holds the Tiles.cs class for the tiles
	public GameObject EnemyShip; //holds the Tiles.cs class for the enemy ship
	public GameObject APS;
	public GameObject detectionPanel;
	public GameObject loadingScreen;

	/// <summary>
	/// Entries that are null or have no MouseUI component are skipped by setUpGameText, which only
	/// runs for game levels.
	/// </summary>
	public List<GameObject> objectsToSetTextOn;

	/// <summary>
	/// These are the step sizes for updateLoadBar. A game level adds 0.05 at start, 5×0.05, 2×0.1
	/// and then five more 0.05 steps, 0.75 in all. The main menu skips three of those last steps,
	/// adding 0.6 in all.
	/// </summary>
	float loadBarIncreaseSmall = 0.05f;
	float loadBarIncreaseBig = 0.1f;

	GameObject canvasScreenspace;

	bool debug;
	int debugLineCount;
	/// <summary>
	/// The options component's enableDebug is read first, and then debug is assigned false.
	/// </summary>
	void Start (){
		canvasScreenspace = GameObject.Find("UI canvas screenspace");
		if (GetComponent<ManagerOptions>().enableDebug){ debug = true;}
		debug=false;
		startLoad ();
	}
	void startLoad (){
		print ("start Load nextLevelToLoad: " + ManagerMenu.nextLevelToLoad);
		updateLoadText ("startLoad");
		updateLoadBar (0.05f);
		// The boolean passed to setupPoolingMaster is true only for the main menu.
		if (ManagerMenu.nextLevelToLoad != (int) ManagerMenu.levels.MAIN_MENU) {
			// load a game level
			APS.GetComponent<PoolingSystem>().setupPoolingMaster (gameObject as GameObject, false);
		} else {
			// setup the main menu that does not use the tilemap and asteroid tiles
			APS.GetComponent<PoolingSystem>().setupPoolingMaster (gameObject as GameObject, true);
		}
	}
	/// <summary>
	/// This is the public entry point for the staged load. Nothing in this file calls it.
	/// </summary>
	public void buildOptions()
	{
		StartCoroutine(buildOptionsCR());
	}
	public IEnumerator buildOptionsCR()
	{
		/*
		 * Each time this coroutine has a yield in it, it is giving the script a chance to update
		 * the ui it is displaying to the screen. This is done to utilize more time per frame than
		 * just the time it would take to load everything and not get a smooth loading bar progression.
		 */
		GetComponent<ManagerOptions>().setupPath();
		updateLoadText("setupPath");
		updateLoadBar(loadBarIncreaseSmall);
		yield return StartCoroutine(WaitForRealSeconds(.01f));

		GetComponent<ManagerOptions>().setupGameSettings();
		updateLoadText("setupGameSettings");
		updateLoadBar(loadBarIncreaseSmall);
		yield return StartCoroutine(WaitForRealSeconds(.01f));

		GetComponent<ManagerOptions>().setupControlSettings();
		updateLoadText("setupControlSettings");
		updateLoadBar(loadBarIncreaseSmall);
		yield return StartCoroutine(WaitForRealSeconds(.01f));

		GetComponent<ManagerOptions>().executeGameSettingsOnLoad();
		updateLoadText("executeGameSettingsOnLoad");
		updateLoadBar(loadBarIncreaseSmall);
		yield return StartCoroutine(WaitForRealSeconds(.01f));

		GetComponent<ManagerOptions>().executeControlSettingsOnLoad();
		updateLoadText("executeControlSettingsOnLoad");
		updateLoadBar(loadBarIncreaseSmall);
		yield return StartCoroutine(WaitForRealSeconds(.01f));

		GetComponent<ManagerOptions>().buildGameDictionary();
		updateLoadText("buildGameDictionary");
		// The two dictionary steps run back to back without a wait, so the bar jumps by 0.2 in one
		// frame.
		updateLoadBar(loadBarIncreaseBig);
		GetComponent<ManagerOptions>().buildGameNames();
		updateLoadText("buildGameNames");
		updateLoadBar(loadBarIncreaseBig);
		yield return StartCoroutine(WaitForRealSeconds(.01f));

		// Each stage starts the next with StartCoroutine instead of yielding on it, so every stage
		// runs as its own coroutine.
		StartCoroutine(createRenameDebug());
	}
	IEnumerator createRenameDebug()
	{
		// This debug is purely to get around a weird bug where when loading the UI will not scale all of the text correctly as it is created.
		for (int i=0; i<3; i++) {
			detectionPanel.GetComponent<MouseUI>().debugRename();
			yield return StartCoroutine(WaitForRealSeconds(.01f));
		}

		detectionPanel.GetComponent<MouseUI>().clearMenuItems();
		updateLoadText("createRenameDebug");
		updateLoadBar(loadBarIncreaseSmall);
		yield return StartCoroutine(WaitForRealSeconds(.01f));
		StartCoroutine(setUpGameText());
	}
	IEnumerator setUpGameText()
	{
		// On the main menu no text is set and the bar does not advance here, but the chain still
		// continues.
		if (ManagerMenu.nextLevelToLoad != (int)ManagerMenu.levels.MAIN_MENU) {
			foreach (GameObject go in objectsToSetTextOn){
				if (go != null) {
					var script = go.GetComponent<MouseUI> ();
					if (script != null) {
						go.GetComponent<MouseUI>().setGameText();
						// This waits after each object's text is set, so the work is spread across
						// frames.
						yield return StartCoroutine(WaitForRealSeconds(0));
					}
				}
			}
			updateLoadBar(loadBarIncreaseSmall);
			updateLoadText("setUpGameText");
		}
		StartCoroutine(setupTestCrew ());
	}
	IEnumerator setupTestCrew()
	{
		yield return StartCoroutine(WaitForRealSeconds(.01f));
		GetComponent<ManagerMenu>().setupTestCrew();
		updateLoadText("setupTestCrew");
		updateLoadBar(loadBarIncreaseSmall);
		StartCoroutine(setUpTileMapDataStructure());
	}
	IEnumerator setUpTileMapDataStructure()
	{
		// The tile map and the enemy ship each have a Tiles component, and both are set up only
		// for game levels.
		if (ManagerMenu.nextLevelToLoad != (int)ManagerMenu.levels.MAIN_MENU) {
			TileMap.GetComponent<Tiles>().setUpDataStructure();
			yield return StartCoroutine(WaitForRealSeconds(.01f));
			updateLoadText("setUpTileMapDataStructure");
			updateLoadBar(loadBarIncreaseSmall);
		}
		StartCoroutine(setUpEnemyShipDataStructure ());
	}
	IEnumerator setUpEnemyShipDataStructure()
	{
		if (ManagerMenu.nextLevelToLoad != (int)ManagerMenu.levels.MAIN_MENU) {
			EnemyShip.GetComponent<Tiles>().setUpDataStructure();
			yield return StartCoroutine(WaitForRealSeconds(.01f));
			updateLoadText("setUpEnemyShipDataStructure");
			updateLoadBar(loadBarIncreaseSmall);
		}
		StartCoroutine(loadGamePostReset ());
	}
	IEnumerator loadGamePostReset()
	{
		updateLoadText ("Initializing");
		// The bar is set directly to 0.98 instead of incremented, whatever the earlier steps added
		// up to.
		loadingScreen.transform.GetChild (3).GetChild (0).GetComponent<Image> ().fillAmount = .98f;
		if (ManagerMenu.nextLevelToLoad == (int)ManagerMenu.levels.MAIN_MENU) {
			yield return StartCoroutine(WaitForRealSeconds(.05f));
			GetComponent<ManagerMenu>().toggleMainMenu();
			GetComponent<ManagerAudio>().playSoundTheme();
			detectionPanel.GetComponent<MouseUI>().acceptMouseInput=true;
			// turn on the main menu
		} else {
			// The game is continued in ManagerMenu's own coroutine. The loading screen is
			// destroyed right after it starts, without waiting for it to finish.
			GetComponent<ManagerMenu>().aGameHasBeenLoaded=true;
			// load the game after the game has been reset
			StartCoroutine(GetComponent<ManagerMenu>().loadGamePostResetCR());
		}
		// After this point, updateLoadBar would have no loadingScreen to read.
		if (loadingScreen != null) {Destroy(loadingScreen);}
		clearLoadText ();
	}
	/// <summary>
	/// Lines are split across up to three text columns: calls 1–69 go to the left column, 70–138 to
	/// the middle and 139 onward to the right. The first line in a column replaces its text, and
	/// later lines are appended after a newline.
	/// </summary>
	public void updateLoadText(string update)
	{
		if (!debug) return;
		debugLineCount++;
		if (debugLineCount < 70) {
			if (loadingTextLeft==null){
				loadingTextLeft = Instantiate(loadingTextPrefab,Vector3.zero, canvasScreenspace.transform.rotation) as GameObject;
				loadingTextLeft.transform.SetParent(canvasScreenspace.transform);
				loadingTextLeft.transform.position = new Vector3(0,canvasScreenspace.GetComponent<RectTransform>().rect.height,0);
			}
			if (debugLineCount == 1){
				loadingTextLeft.GetComponent<Text>().text = update;
			}else {
				loadingTextLeft.GetComponent<Text>().text = loadingTextLeft.GetComponent<Text>().text +"\n"+ update;
			}
		}else if (debugLineCount < 139) {
			if (loadingTextMiddle==null){
				loadingTextMiddle = Instantiate(loadingTextPrefab,Vector3.zero, canvasScreenspace.transform.rotation) as GameObject;
				loadingTextMiddle.transform.SetParent(canvasScreenspace.transform);
				// The middle column is placed one left-column width to the right, at the canvas's
				// top edge.
				loadingTextMiddle.transform.position = new Vector3(loadingTextLeft.GetComponent<RectTransform>().rect.width,canvasScreenspace.GetComponent<RectTransform>().rect.height,0);
			}
			if (debugLineCount == 70){
				loadingTextMiddle.GetComponent<Text>().text = update;
			}else{
				loadingTextMiddle.GetComponent<Text>().text = loadingTextMiddle.GetComponent<Text>().text +"\n"+ update;
			}
		}else {
			if (loadingTextRight==null){
				loadingTextRight = Instantiate(loadingTextPrefab,Vector3.zero, canvasScreenspace.transform.rotation) as GameObject;
				loadingTextRight.transform.SetParent(canvasScreenspace.transform);
				// The right column's x position is the sum of the left and middle widths. Both
				// columns exist by now because the counter passes 70 before it reaches 139.
				loadingTextRight.transform.position = new Vector3(loadingTextLeft.GetComponent<RectTransform>().rect.width+loadingTextMiddle.GetComponent<RectTransform>().rect.width,canvasScreenspace.GetComponent<RectTransform>().rect.height,0);
			}
			if (debugLineCount == 139){
				loadingTextRight.GetComponent<Text>().text = update;
			}else{
				loadingTextRight.GetComponent<Text>().text = loadingTextRight.GetComponent<Text>().text +"\n"+ update;
			}
		}
	}
	public void clearLoadText()
	{
		if (loadingTextLeft != null) {
			Destroy(loadingTextLeft);
		}
		if (loadingTextMiddle != null) {
			Destroy(loadingTextMiddle);
		}
		if (loadingTextRight != null) {
			Destroy(loadingTextRight);
		}
	}
	public void updateLoadBar(float amount)
	{
		// fillAmount accumulates across calls, and Unity clamps it to the range 0 to 1.
		loadingScreen.transform.GetChild (3).GetChild (0).GetComponent<Image> ().fillAmount += amount;
	}
	/// <summary>
	/// realtimeSinceStartup is used instead of scaled time, so the wait still elapses when
	/// Time.timeScale is zero. The wait yields one frame at a time until the interval has passed.
	/// </summary>
	IEnumerator WaitForRealSeconds(float time) {
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + time) {
			yield return null;
		}
	}
}
