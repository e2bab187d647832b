// The game's one scene, as the host builds it (Unity would load it from the scene file, which is not here):
// the objects that carry the game's scripts, with their inspector values, and blank placeholders for art and sound.
// Objects the code only finds by name, with nothing asked of them but engine parts, appear on demand (GameObject.Find).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
	public static void Build()
	{
		// ---- the ships first, as their Start makes the structure[0] that the other scripts' Start reads: the player's
		// tile map at (0,0,1) and the enemy ship, each with its four layer meshes
		GameObject tileMap = Ship("TileMap", new Vector3(0f, 0f, 1f), true);
		GameObject enemyShip = Ship("EnemyShip", Vector3.zero, false);
		GameObject crew = Obj("Crew", null);
		tileMap.GetComponent<Crew>().aiParent = enemyShip.GetComponent<Crew>().aiParent = crew;
		MouseTile mouseTile = Script<MouseTile>(tileMap);
		mouseTile.selectionQuad = Obj("Selection quad", null, typeof(MeshFilter), typeof(MeshRenderer)).transform;
		mouseTile.canBuildColor = new Color(0.2f, 0.9f, 0.3f, 0.5f);
		mouseTile.cantBuildColor = new Color(0.9f, 0.2f, 0.2f, 0.5f);
		mouseTile.selectorScale = Vector2.one;
		GameObject enemyAudio = Obj("AudioLoopsEnemy", enemyShip.transform);
		Script<SlerpTowards>(enemyAudio).enabled = false;
		Script<SlerpAway>(enemyAudio).enabled = false;

		GameObject buildZone = Obj("BuildZoneIndicator", null, typeof(MeshFilter), typeof(MeshRenderer));
		buildZone.transform.position = tileMap.transform.position;
		buildZone.GetComponent<Renderer>().material = Atlas();
		BuildZone zone = Script<BuildZone>(buildZone);
		zone.size_x = 117;
		zone.size_y = 140;

		// ---- UI: the screen-space canvas and what the code asks of its panels
		GameObject canvas = Obj("UI canvas screenspace", null, typeof(Canvas), typeof(CanvasScaler));
		Rect(canvas, new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f), new Vector2(Screen.width, Screen.height));
		Transform ui = canvas.transform;

		GameObject detection = Obj("Detection panel", ui, typeof(Image));
		Rect(detection, canvas.transform.position, new Vector2(Screen.width, Screen.height));
		GameObject selectionBox = Obj("Selection box", ui, typeof(Image));
		GameObject selectionMenu = Obj("Selected menu", ui, typeof(Image));
		GameObject menuReserve = Obj("Selected menu reserve", ui);

		GameObject menuLeft = Obj("Main menu left", ui, typeof(Image));
		Rect(menuLeft, Vector3.zero, new Vector2(300f, 560f));
		GameObject menuRight = Obj("Main menu right", ui, typeof(Image));
		Rect(menuRight, Vector3.zero, new Vector2(900f, 700f));
		GameObject menuHeaderRight = Obj("Main menu header right", ui, typeof(Image));
		Rect(menuHeaderRight, Vector3.zero, new Vector2(900f, 40f));
		Obj("Header text", menuHeaderRight.transform, typeof(Text));
		Objs(Obj("MainMenuTooltip", ui, typeof(Image)).transform, typeof(Text), "Title", "Description");

		GameObject toolTip = Obj("Tooltip", ui, typeof(Image));
		Text toolTipTitle = Obj("TextTooltipTitle", toolTip.transform, typeof(Text)).GetComponent<Text>();
		Text toolTipOther = Obj("TextTooltipOther", toolTip.transform, typeof(Text)).GetComponent<Text>();

		// the game's panels: each a MouseUI background panel (the pointer over it is over the menus, not the map) whose
		// first child, its header, holds its quit button, titles and buttons; the header bar holds a button for each
		// panel, the options, the camera, the ten control groups and the time controls
		Dictionary<string, Transform> headers = new Dictionary<string, Transform>();
		foreach (string panel in new[] { "Header", "Crew", "Task", "Structure", "Research", "Jobs", "Resource", "Ship", "Color", "Notification",
			"Target", "Build" })
		{
			GameObject go = Obj(panel + " panel", ui, typeof(Image));
			Script<MouseUI>(go).isUIBackgroundPanel = true;
			headers[panel] = panel == "Header" ? go.transform : Obj("Header", go.transform, typeof(Image)).transform;
		}
		foreach (string button in new[] { "options", "camera", "resource", "crew", "tasks", "structures", "research", "jobs", "build", "ship", "color",
			"notification", "c1", "c2", "c3", "c4", "c5", "c6", "c7", "c8", "c9", "c0", "play", "stop", "fastforward" })
			Label("Header image " + button, headers["Header"], '*');
		foreach (string panel in new[] { "Crew crew", "Task tasks", "Structure structures", "Research research", "Jobs jobs", "Resource resource",
			"Ship ship", "Color color", "Notification notification", "Build build" })
			Label("Quit " + panel.Split(' ')[1], headers[panel.Split(' ')[0]], '*').GetComponent<MouseUI>().isMenuHighlight = false;
		Transform debugPanel = Obj("Debug panel", ui, typeof(Image)).transform;
		Script<DebugText>(debugPanel.gameObject);
		Obj("Warning panel", ui, typeof(Image));

		// the titles and buttons the load gives their text (ManagerLoad.objectsToSetTextOn), each with its MouseUI; a
		// button shows it on its child (*) or on itself (+), and "Title tasks" also fills the task panel's footer (its
		// panel's child 2)
		string[][] labels = {
			new[] { "Crew", "Title crew" }, new[] { "Structure", "Title structures" }, new[] { "Notification", "Title notification" },
			new[] { "Task", "Title tasks" }, new[] { "Jobs", "Title jobs" }, new[] { "Build", "Title build" },
			new[] { "Research", "Title research", "*Engineering research button", "*Utility research button", "*Operations research button",
				"*Weapons research button", "*Defences research button" },
			new[] { "Color", "Title color", "*ResetColors", "*ApplyColors", "*ColorImport", "*ColorExport" },
			new[] { "Ship", "Title ship", "Title cargo", "Title CPU", "Title power", "Text code", "*Battle stations", "*AllAboard", "*Evacuate",
				"*Auto target", "*WarpButton", "*Rename ship" },
			new[] { "Target", "Title target", "Title structure" } };
		List<GameObject> texts = new List<GameObject>();
		foreach (string[] group in labels)
			for (int i = 1; i < group.Length; i++) texts.Add(Label(group[i].TrimStart('*', '+'), headers[group[0]], group[i][0]));
		// each research button names the field it picks (the inspector's researchType)
		foreach (GameObject t in texts) if (t.name.EndsWith(" research button")) t.GetComponent<MouseUI>().researchType = t.name.Split(' ')[0];
		Obj("List", headers["Task"].parent);
		Obj("Text", Obj("Footer", headers["Task"].parent, typeof(Image)).transform, typeof(Text));

		// the readouts of the ship, target and resource panels: value texts, bars, icons and backgrounds
		Transform shipPanel = headers["Ship"].parent, targetPanel = headers["Target"].parent, resourcePanel = headers["Resource"].parent;
		foreach (string value in new[] { "Shield", "Armor", "Structure", "Heat", "Power", "CPU", "Cargo" })
		{
			string text = value == "CPU" ? value : value.ToLower();
			Objs(shipPanel, typeof(Text), "Text " + text);
			Objs(shipPanel, typeof(Image), value + " bar", value + " icon", value + " background");
			if (value == "Power" || value == "CPU" || value == "Cargo")
			{
				Objs(shipPanel, typeof(Text), "Text " + text + " remaining");
				continue;
			}
			Objs(shipPanel, typeof(Text), value + " recharge number");
			Objs(shipPanel, typeof(Image), value + " recharge icon");
			Objs(targetPanel, typeof(Text), "Target text " + text, "Target " + text + " recharge number");
			Objs(targetPanel, typeof(Image), "Target " + text + " bar", "Target " + text + " icon", "Target " + text + " background",
				"Target " + text + " recharge icon");
		}
		Objs(shipPanel, typeof(Text), "Text accuracy number", "Text radar number", "Text evade number");
		Objs(shipPanel, typeof(Image), "Accuracy image", "Radar image", "Evade image", "Image code");
		Objs(targetPanel, typeof(Text), "Target text accuracy number", "Target text evade number", "Target relationship text");
		Objs(targetPanel, typeof(Image), "Target accuracy image", "Target evade image", "Target Interactions");
		foreach (string resource in new[] { "metal", "gold", "silicon", "food", "water", "credit" })
		{
			Objs(resourcePanel, typeof(Text), "Text " + resource);
			Obj("Text " + resource + " image", Obj("Image " + resource, resourcePanel, typeof(Image)).transform, typeof(Text));
		}

		// the jobs panel: a row per job with its colour, name, icon (with its count text), crew count and the down and up
		// buttons that retrain one crew member (a Button whose onClick the inspector sends to MouseUI.clickUI)
		foreach (string job in new[] { "General", "Science", "Systems", "Engineer", "Military", "Captain" })
		{
			Transform row = Obj(job + "Name", headers["Jobs"].parent, typeof(Image)).transform;
			Obj(job + "Color", row, typeof(Image));
			texts.Add(Label(job + "Text", row, 'T'));
			Obj("Text", Obj(job + "Image", row, typeof(Image)).transform, typeof(Text));
			Obj(job + " number", row, typeof(Text));
			foreach (string way in new[] { " down", " up" })
			{
				GameObject button = Label(job + way, row, '*');
				button.AddComponent<Button>().onClick.AddListener(button.GetComponent<MouseUI>().clickUI);
				button.GetComponent<MouseUI>().isMenuHighlight = false;
			}
		}
		Obj("Text", Obj("Title job image", headers["Jobs"], typeof(Image)).transform, typeof(Text));
		Obj("Title job number", headers["Jobs"], typeof(Text));

		// the build panel: on the left the category tabs and the remove and prioritize modes (each label in a tab whose
		// second child is its icon) with the information panel among them, on the right a category's build buttons
		Transform buildLeft = Obj("Build left", headers["Build"].parent).transform;
		foreach (string tab in new[] { "engineer", "furniture", "utility", "operations", "weapons", "defences", "Prioritize", "Remove" })
		{
			GameObject t = Obj("Build " + tab.ToLower() + " tab", buildLeft, typeof(Image));
			texts.Add(Label(char.IsUpper(tab[0]) ? "Build" + tab : "Build " + tab + " text", t.transform, '+'));
			Obj("Icon", t.transform, typeof(Image));
		}
		Obj("Build information panel", buildLeft, typeof(Image));
		Obj("Build right", headers["Build"].parent);

		// the colour panel: the picker (its event hooked up as in the inspector), its handle and the ten presets
		Transform colorPanel = headers["Color"].parent;
		ColorPicker picker = Script<ColorPicker>(Obj("Color container", colorPanel));
		Obj("Color Picker Handle", colorPanel, typeof(Image));
		Obj("Color buttons parent", colorPanel);
		for (int i = 1; i <= 10; i++)
			Script<ColorSelector>(Obj("ColorPreset" + i, colorPanel, typeof(Image))).isPreset = true;

		// the job counters and the debug switches the code asks for a MouseUI
		foreach (string counter in new[] { "Job count", "Job reserve count", "Trash count", "Dirt count" })
		{
			GameObject go = Obj(counter, debugPanel, typeof(Text));
			Script<MouseUI>(go).thisText = go.GetComponent<Text>();
		}
		GameObject tileInfo = Obj("tile info", debugPanel, typeof(Text));
		Script<MouseUI>(tileInfo).thisText = tileInfo.GetComponent<Text>();
		Script<MouseUI>(Obj("damage tile", debugPanel, typeof(Image))).isButton = true;

		// ---- the managers
		GameObject manager = Obj("Manager", null);
		ManagerLoad load = Script<ManagerLoad>(manager);
		ManagerMenu menu = Script<ManagerMenu>(manager);
		ManagerOptions options = Script<ManagerOptions>(manager);
		ManagerAudio audio = Script<ManagerAudio>(manager);
		Script<ManagerParticles>(manager);
		ManagerJobs jobs = Script<ManagerJobs>(manager);
		ManagerResources resources = Script<ManagerResources>(manager);
		ManagerEncounters encounters = Script<ManagerEncounters>(manager);
		MouseUI managerUI = Script<MouseUI>(manager);
		PlanetGenerator planets = Script<PlanetGenerator>(manager);
		Script<StarGenerator>(manager);
		Script<Default>(manager);
		Script<OnKeyRebindGUI>(manager).enabled = false;   // switched on by a key rebind

		MouseUI detectionUI = Script<MouseUI>(detection);
		detectionUI.isDetectionPanel = true;
		detectionUI.selectionMenu = selectionMenu.GetComponent<RectTransform>();
		detectionUI.selectedMenuReserve = menuReserve;

		picker.onValueChanged.AddListener(c => GameObject.Find("Color Picker Handle").GetComponent<Image>().color = c);
		picker.onValueChanged.AddListener(managerUI.applyColorChangeToSelectorButton);

		// ---- cameras: the rig the main camera drags, with the enemy, crew and weapon cameras and the listener on the
		// main camera; the three background cameras move on their own
		GameObject rig = Obj("Ship cameras", null);
		rig.transform.position = new Vector3(56.49f, 1000f, 66.76f);
		GameObject anchor = Obj("Main Camera Anchor", rig.transform);
		GameObject main = Obj("Main Camera", anchor.transform, typeof(Camera));
		main.tag = "MainCamera";
		main.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		Obj("AudioListenerGameObject", main.transform, typeof(AudioListener));
		ManagerCamera cameras = Script<ManagerCamera>(main);
		cameras.camSize = 17f;
		cameras.dragSensitivity = 1f;
		cameras.zoomSensitivity = 1f;
		cameras.camEnemy = Cam("CameraEnemy", main.transform, Vector3.zero, true);
		cameras.camEnemyAI = Cam("CameraEnemyAI", main.transform, new Vector3(0f, 0f, 900f), true);
		cameras.camTileMapAI = Cam("CameraTileMapAI", main.transform, new Vector3(0f, 0f, 900f), false);
		cameras.camDeadAI = Cam("CameraDeadAI", main.transform, new Vector3(0f, 0f, 900f), false);
		cameras.camWeapons = Cam("CameraWeapons", main.transform, Vector3.zero, false);
		GameObject background = Obj("GameBackground", null);
		background.transform.rotation = Quaternion.Euler(90f, 0f, 0f);   // faces the cameras: its right and up lie on the map, as the drag's parallax moves along them
		cameras.background = background.transform;
		cameras.camBackground = Cam("CameraBackground", null, new Vector3(56.49f, 10f, 66.76f), false);
		cameras.camBackgroundPlanets = Cam("CameraBackgroundPlanets", null, new Vector3(56.49f, 10f, 66.76f), false);
		cameras.camBackgroundStar = Cam("CameraBackgroundStar", null, new Vector3(56.49f, 10f, 66.76f), false);

		// ---- pathfinding and the pool
		AstarPath astar = Script<AstarPath>(Obj("A*", null));
		astar.AddGridGraph(new Vector3(0, 0, 0), 117, 140, 0f, false);        // player floor (TileMap at 0,0,1)
		astar.AddGridGraph(new Vector3(-140, 0, -120), 380, 360, 15f, false); // enemy floor
		astar.AddGridGraph(new Vector3(-140, 0, -120), 380, 360, 5f, true);   // space
		astar.AddGridGraph(new Vector3(-140, 0, -120), 380, 360, 10f, false); // leak (both ships)
		astar.AddGridGraph(new Vector3(-140, 0, -120), 380, 360, 20f, false); // ship core (both ships)
		PoolingSystem pool = Script<PoolingSystem>(Obj("Advanced Pooling System", null));
		Prefabs.Fill(pool.prefabs);
		// the project's layer collision matrix: shots and asteroids collide only with shields and with each other
		for (int l = 0; l < 32; l++)
		{
			bool shield = l == Prefabs.PlayerShieldLayer || l == Prefabs.EnemyShieldLayer;
			Physics.IgnoreLayerCollision(Prefabs.ProjectileLayer, l, !shield && l != Prefabs.AsteroidLayer);
			Physics.IgnoreLayerCollision(Prefabs.AsteroidLayer, l, !shield && l != Prefabs.ProjectileLayer);
		}
		foreach (string k in new List<string>(pool.prefabs.Keys)) { Func<GameObject> f = pool.prefabs[k]; pool.prefabs[k] = () => { GameObject g = f(); Wiring.Apply(g); return g; }; }

		// the loading screen on top of the canvas: accent strip (1), text (2), bar (3) with its fill (0)
		GameObject loading = Obj("Loading screen", ui, typeof(Image));
		Rect(loading, canvas.transform.position, new Vector2(Screen.width, Screen.height));
		Obj("Background", loading.transform, typeof(Image));
		Obj("Accent", loading.transform, typeof(Image));
		Obj("Text", loading.transform, typeof(Text));
		Obj("Fill", Obj("Bar", loading.transform, typeof(Image)).transform, typeof(Image)).GetComponent<Image>().fillAmount = 0.01f;
		Script<Initiate>(loading).defaultAccent = Accents[0];

		// ---- inspector values
		load.aStar = astar.gameObject;
		load.TileMap = tileMap;
		load.EnemyShip = enemyShip;
		load.APS = pool.gameObject;
		load.detectionPanel = detection;
		load.loadingScreen = loading;
		load.loadingTextPrefab = Obj("Loading text", null, typeof(Text));
		load.objectsToSetTextOn = texts;

		menu.isManager = true;
		menu.menuAccentColors = (Color[])Accents.Clone();
		menu.notificationColors = new Color[Accents.Length];
		menu.accentColor = Accents[0];
		menu.defaultColor = new Color(0.16f, 0.18f, 0.22f, 0.9f);
		menu.clickColor = new Color(0.3f, 0.34f, 0.4f, 1f);
		menu.disabledColor = new Color(0.3f, 0.3f, 0.3f, 0.5f);
		menu.mainMenuToolTipBackground = new Color(0.08f, 0.09f, 0.11f, 0.95f);
		menu.mainMenuMenuBGColor = new Color(0.06f, 0.07f, 0.09f, 0.85f);
		menu.mainMenuImageLeftBGColor = new Color(0.06f, 0.07f, 0.09f, 0.6f);
		menu.statsAgilityColor = new Color(0.3f, 0.8f, 0.4f);
		menu.statsEnduranceColor = new Color(0.9f, 0.6f, 0.2f);
		menu.statsEngineeringColor = new Color(0.9f, 0.8f, 0.2f);
		menu.statsIntelligenceColor = new Color(0.3f, 0.6f, 1f);
		menu.statsCombatColor = new Color(0.9f, 0.3f, 0.3f);

		options.keyBinds = new List<KeyCode>();
		options.keyBindsTemp = new List<KeyCode>();
		options.importEnemyData = options.loadEnemies = options.loadEnemyCrew = options.loadEnemyAI = options.enemiesCanBeHostile = true;
		options.loadPlayerCrew = options.loadAsteroid = options.firesSpread = options.rotateNebula = options.enableStar = options.enablePlanets = true;
		options.enableCrewKill = options.enemyShipsCanLeave = options.deadCrewEndGame = true;
		options.starterSlotNumber = 99;
		options.doubleTapTimeStep = 0.1f;
		options.engineTrailLifetime = 1f;

		audio.soundsMenu = Clips("menu", 31, 0.5f);
		audio.soundsEffects = Clips("effect", 110, 2f);
		audio.soundsMusicTheme = Clips("theme", 1, 180f);
		audio.soundsMusicBackground = Clips("music", 5, 240f);

		jobs.workIconSprites = Sprites("workIcon", 78);
		jobs.workIconContruct = new Color(1f, 0.8f, 0.2f);
		jobs.workIconRemove = new Color(1f, 0.3f, 0.2f);
		jobs.workIconParent = Obj("UI canvas worldspace WorkIcons", null);          // the world-space canvases Tiles also finds by name
		jobs.workIconParentEnemy = Obj("UI canvas worldspace WorkIconsEnemy", null);

		resources.resourceMetal = new Color(0.6f, 0.65f, 0.7f);
		resources.resourceGold = new Color(1f, 0.8f, 0.2f);
		resources.resourceSilicon = new Color(0.5f, 0.4f, 0.9f);
		resources.resourceWater = new Color(0.2f, 0.6f, 1f);
		resources.resourceCredit = new Color(0.3f, 0.9f, 0.4f);
		resources.asteroidDefaultColor = new Color(0.45f, 0.4f, 0.35f);
		foreach (FieldInfo f in typeof(ManagerResources).GetFields())
			if (f.FieldType == typeof(Sprite)) f.SetValue(resources, new Sprite { name = f.Name });

		encounters.randomColors = Palette();
		foreach (FieldInfo f in typeof(ManagerEncounters).GetFields())
			if (f.FieldType == typeof(Sprite)) f.SetValue(encounters, new Sprite { name = f.Name });

		planets.PlanetMaterial = new Material { name = "Planet" };

		foreach (MouseUI m in new[] { managerUI, detectionUI })
		{
			m.selectionMenuHighlight = new Color(0.25f, 0.55f, 0.9f, 1f);
			m.menuPrimary = new Color(0.13f, 0.15f, 0.19f, 0.9f);
			m.menuSecondary = new Color(0.2f, 0.23f, 0.28f, 0.9f);
			m.menuTransparent = new Color(0.13f, 0.15f, 0.19f, 0.68f);
			m.menuTransparentHighlight = new Color(0.25f, 0.55f, 0.9f, 0.68f);
			m.menuHeaderTransparent = new Color(0.08f, 0.09f, 0.11f, 0.68f);
			m.menuTextPrimary = Color.white;
			m.menuTextSecondary = new Color(0.7f, 0.72f, 0.75f);
			m.menuWhiteTransparent = new Color(1f, 1f, 1f, 0.2f);
			m.menuCrewStatsBackground = new Color(0.1f, 0.1f, 0.12f, 0.8f);
			m.canBuildColor = new Color(0.2f, 0.9f, 0.3f, 0.5f);
			m.cantBuildColor = new Color(0.9f, 0.2f, 0.2f, 0.5f);
			m.toolTipDelay = 0.5f;
			m.doubleTapTimeStep = 0.1f;
			m.selectionBox = selectionBox.GetComponent<RectTransform>();
			m.maskAI = (1 << 11) | (1 << 18) | (1 << 22);   // the crew layers AI.setupCharacter and AI.exitAirlock set: player, enemy, in space
		}
		managerUI.isManager = true;
		managerUI.selectionMenu = selectionMenu.GetComponent<RectTransform>();
		managerUI.toolTip = toolTip;
		managerUI.toolTipTextTitle = toolTipTitle;
		managerUI.toolTipTextDescription = toolTipOther;
		managerUI.skillNormal = new Sprite { name = "skillNormal" };
		managerUI.skillUpgraded = new Sprite { name = "skillUpgraded" };
		managerUI.shipActionOff = new Sprite { name = "shipActionOff" };
		managerUI.shipActionOn = new Sprite { name = "shipActionOn" };
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfTypeAll()) if (go.transform.parent == null) Wiring.Apply(go);   // the inspector's event wiring
	}

	// A ship: Tiles, Structures, Crew on a mesh with the tile atlas, and its environment, structure, structure mode
	// and exterior layers as children 0 to 3.
	static GameObject Ship(string name, Vector3 position, bool player)
	{
		GameObject ship = Obj(name, null, typeof(MeshFilter), typeof(MeshRenderer), typeof(MeshCollider));
		ship.transform.position = position;
		ship.GetComponent<Renderer>().material = Atlas();
		Tiles tiles = Script<Tiles>(ship);
		Script<Structures>(ship);
		Script<Crew>(ship);
		tiles.isPlayerShip = player;
		tiles.size_x = 117;
		tiles.size_y = 140;
		tiles.spaceColor = Color.clear;
		tiles.removeSelection = new Color(1f, 0.3f, 0.2f, 0.6f);
		tiles.heatVentColor = new Color(1f, 0.45f, 0.1f);
		tiles.dirtTileColor = new Color(0.35f, 0.3f, 0.25f);
		tiles.hullArmorColor = new Color(0.55f, 0.6f, 0.65f);
		tiles.powerOnSprite = new Sprite { name = "powerOn" };
		tiles.powerOffSprite = new Sprite { name = "powerOff" };
		GameObject[] layers = new GameObject[4];
		string[] names = { "Environment", "Structure", "StructureMode", "Exterior" };
		for (int i = 0; i < 4; i++)
		{
			layers[i] = Obj(name + names[i], ship.transform, typeof(MeshFilter), typeof(MeshRenderer));
			layers[i].GetComponent<Renderer>().material = ship.GetComponent<Renderer>().material;
		}
		tiles.TileMapEnvironment = layers[0];
		tiles.TileMapStructure = layers[1];
		tiles.TileMapStructureMode = layers[2];
		tiles.TileMapExterior = layers[3];
		return ship;
	}

	// A title (its own Text) or a button that lights up under the pointer (an Image with its label, the warp button's
	// second, as a child, or a Text).
	static GameObject Label(string name, Transform parent, char kind)
	{
		GameObject go = Obj(name, parent, kind == '*' ? typeof(Image) : typeof(Text));
		MouseUI m = Script<MouseUI>(go);
		m.isButton = m.isMenuHighlight = kind == '*' || kind == '+';
		if (kind == '*')
		{
			if (name == "WarpButton") Obj("Warp bar", go.transform, typeof(Image));
			Obj("Text", go.transform, typeof(Text));
		}
		else m.thisText = go.GetComponent<Text>();
		return go;
	}

	static Camera Cam(string name, Transform parent, Vector3 local, bool slerps)
	{
		GameObject go = Obj(name, parent, typeof(Camera));
		go.transform.localPosition = local;
		if (parent == null) go.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		if (slerps)
		{
			Script<SlerpTowards>(go).enabled = false;
			Script<SlerpAway>(go).enabled = false;
		}
		return go.GetComponent<Camera>();
	}

	// The tile atlas: 32 x 32 cells of 32 pixels.
	static Material Atlas()
	{
		return new Material { name = "Tiles", mainTexture = new Texture2D(1024, 1024) { name = "Tiles" } };
	}

	static readonly Color[] Accents = {
		new Color(0.2f, 0.55f, 0.95f), new Color(0.95f, 0.45f, 0.15f), new Color(0.3f, 0.8f, 0.35f), new Color(0.85f, 0.25f, 0.3f),
		new Color(0.65f, 0.35f, 0.9f), new Color(0.95f, 0.8f, 0.2f), new Color(0.2f, 0.8f, 0.8f), new Color(0.9f, 0.4f, 0.7f) };

	// The colour swatches of the encounters (nebulas, planets, hulls): the code reads up to index 113.
	static List<Color> Palette()
	{
		List<Color> l = new List<Color>();
		for (int i = 0; i < 120; i++) l.Add(Color.HSVToRGB(i * 0.618034f % 1f, 0.35f + 0.15f * (i % 5), 0.45f + 0.1f * (i % 6)));
		return l;
	}

	static List<AudioClip> Clips(string name, int count, float length)
	{
		List<AudioClip> l = new List<AudioClip>();
		for (int i = 0; i < count; i++) l.Add(new AudioClip { name = name + i, length = length });
		return l;
	}

	static List<Sprite> Sprites(string name, int count)
	{
		List<Sprite> l = new List<Sprite>();
		for (int i = 0; i < count; i++) l.Add(new Sprite { name = name + i });
		return l;
	}

	static GameObject Obj(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		if (parent != null)
		{
			go.layer = parent.gameObject.layer;
			go.transform.SetParent(parent, false);
		}
		return go;
	}

	static void Objs(Transform parent, Type component, params string[] names)
	{
		foreach (string name in names) Obj(name, parent, component);
	}

	static void Rect(GameObject go, Vector3 position, Vector2 size)
	{
		go.transform.position = position;
		go.GetComponent<RectTransform>().sizeDelta = size;
	}

	// A game script as the scene file holds it: Unity's loader leaves no serialized field null (strings are empty,
	// lists and arrays empty, serializable classes and gradients made).
	static T Script<T>(GameObject go) where T : Component
	{
		T c = go.AddComponent<T>();
		for (Type t = typeof(T); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsInitOnly || f.IsNotSerialized || f.GetValue(c) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
				Type ft = f.FieldType;
				if (ft == typeof(string)) f.SetValue(c, "");
				else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
				else if (ft == typeof(Gradient) || ft.Assembly == typeof(T).Assembly && ft.IsDefined(typeof(SerializableAttribute), false)
					&& !typeof(UnityEngine.Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
					f.SetValue(c, Activator.CreateInstance(ft));
			}
		return c;
	}
}
