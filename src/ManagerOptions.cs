using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using System.Linq;

public partial class ManagerOptions : MonoBehaviour
{
	/// <summary>
	/// Being static, this value is shared by every instance and is not saved, so each new run of
	/// the game starts at normal speed.
	/// </summary>
	public static bool fastForward = false; //NOTE: Globally accessibly = false to ensure the game ALWAYS starts with normal speed
	public  static bool importedShipData = false;
	public static List<GameObject> enemyShipsSize1 = new List<GameObject>();
	public static List<GameObject> enemyShipsSize2 = new List<GameObject>();
	public static List<GameObject> enemyShipsSize3 = new List<GameObject>();
	public static List<GameObject> enemyShipsSize4 = new List<GameObject>();
	public static List<GameObject> enemyShipsSize5 = new List<GameObject>();
	public static List<GameObject> enemyShipsSize6 = new List<GameObject>();
	public static List<GameObject> enemyShipsSize7 = new List<GameObject>();
	private List<GameObject> activeAsteroids = new List<GameObject> ();
    private List<GameObject> activePlanets = new List<GameObject> ();
    private List<GameObject> activeStars = new List<GameObject> ();
	private List<GameObject> activeProjectiles = new List<GameObject> ();
	private int masterSettingsVersion = 8;
	private int masterSaveVersion = 6;
	private int numberOfShips = 28;
	private GameObject TileMap;
	private GameObject EnemyShip;
	private GameObject DetectionPanel;
	private GameObject AsteroidParticles;
	private GameObject ProjectileParticles;
	private GameObject PlanetParticles;
	private GameObject StarParticles;
	private GameObject shipCameras;
	private GameObject camBackground;
	private GameObject BuildZoneIndicator;
	private GameObject redAlert;
	private GameObject greyAlert;
	private GameObject blackAlert;
	private GameObject autoTarget;
	public static bool paused;
	private GameObject dataGameObjectParent;
	private GameObject camEnemy;
	private GameObject camEnemyAI;
	private GameObject aiParent;
	private GameObject dataGameObject;

	[Space(10)]
	[Header("Debug settings")]
	public bool importEnemyData;
	public bool loadEnemies; //turns off all enemies
	public bool loadEnemyCrew; //turns off all enemies crew
	public bool loadEnemyAI; //turns off all enemies crew AI behaviour
	public bool enemiesCanBeHostile;
	private bool loadStartership; //asteroid field and starship
	public bool loadPlayerCrew; //turns off all ally crew
	public bool loadAsteroid; //turns off the spawn of asteroids
	public bool firesSpread; //disables fire spreading globally
	public bool rotateNebula; //disables nebula rotation
	public bool enableStar; //Disable starspawn
	public bool enablePlanets; //Disable planetspawn
	public bool enableWarpAnytime;
	public bool enableCrewKill; //enable crewmember deaths; if false then only wounded
	public bool unlimitedResources;
	public bool allowAnySaveShip;
	public bool enemyShipsCanLeave;
	public bool presetMenuPlanets; //store a collection of preset planets for the main menu (costly)
	public bool deadCrewEndGame; //all crew dead ends the game
	public bool enableDebug; //enable debug mode

	[Space(10)]
	[Header("Other")]
	public bool printDictionary; //print dictionary;
	public bool printNames; //print namelist;
	public bool printPoolingStatus; //print object pooling status
	public bool printDPS; //print the DPS per weapon type on start
	public int playerDataSlotNumber; //the number of the slot that the player is playing in in Data.txt
	public int enemyDataSlotNumber;
	public int enemyDataSlotSize;
	public int starterSlotNumber;
	private string loadEnemySaveTitleStructures;
	private string loadEnemySaveTitleTiles;
	private string loadEnemySaveTitleCrew;
    private int tileX;
    private int tileY;
	public bool GameOver;
    public static string Language;

	//NOTE: NAMES LISTS
	private string[] namesFemaleListArray;
	public List<string> namesFemaleList; //text file import
	private string[] namesMaleListArray;
	public List<string> namesMaleList; //text file import

	//NOTE: LANGUAGE LIST
	private string[] languageListArray;
    public List<string> languageList; //text file import
	
	//NOTE: KEYBINDS LIST
    public List<KeyCode> keyBinds; //index is all you need to know :)
    public List<KeyCode> keyBindsTemp; //index is all you need to know :)

	//NOTE: USER SETTINGS = GAMESETTINGS
    public bool tooltipEnable;
    public float tooltipDelay;
    public float panelTransparency;
    public float doubleTapTimeStep;
    public float engineTrailLifetime; //NOTE: engine trail half life (for performance)

    //NOTE: SAVE DATA = DATA
	private string path;
	private string config;

    private AsteroidInfo[] asteroidSaveData;
    private PlanetInfo[] planetSaveData;
    private StarInfo[] starSaveData;
    private ProjectileInfo[] projectileSaveData;
	private GameObject projectileToLoad;

    public float cameraDragSensitivity;
    public bool cameraZoomToMouse;
    public bool cameraZoomInvert;
    public float cameraZoomSensitivity;
    public float UIScale;
    public Color accentColor;
	private int accentColorIndex;
    public bool videoWindowed; //0 = off, 1 = on
    public int resX;
    public int resY;
    public bool videoVSYNC; //0 = off, 1 = on
    public int videoMaxFPS;

	private GameObject enemyAudioLoopParent;
	private List<Vector2> enemyAudioLoops = new List<Vector2> ();
	public bool playAlarmSounds;

	private int distanceToMoveEnemy; //blocks
	private int yRange; //y block range either side
	private int locationY;

	//MENU: Alert panel
	private int alertX = 0;
	private int alertY = 0;
	private string alertString;

	//SOUND
	private int powerSourceCount = 0;
	private bool playSoundPowerUp;
	private bool playSoundPowerDown;

	void Start ()
	{
		TileMap = GameObject.Find ("TileMap");
        EnemyShip = GameObject.Find ("EnemyShip");
        camEnemy = GameObject.Find ("CameraEnemy");
        camEnemyAI = GameObject.Find ("CameraEnemyAI");
        DetectionPanel = GameObject.Find ("Detection panel");
        AsteroidParticles = GameObject.Find ("AsteroidParticles");
        ProjectileParticles = GameObject.Find ("ProjectileParticles");
        PlanetParticles = GameObject.Find ("PlanetParticles");
        StarParticles = GameObject.Find ("StarParticles");
        aiParent = GameObject.Find ("Crew");
        shipCameras = GameObject.Find ("Ship cameras");
        camBackground = GameObject.Find ("CameraBackground");
        enemyAudioLoopParent = GameObject.Find ("AudioLoopsEnemy");
        BuildZoneIndicator = GameObject.Find ("BuildZoneIndicator");
        redAlert = GameObject.Find ("Battle stations");
        greyAlert = GameObject.Find ("AllAboard");
        blackAlert = GameObject.Find ("Evacuate");
        autoTarget = GameObject.Find ("Auto target");
        dataGameObjectParent = GameObject.Find ("ImportedShipData");

		// The DPS log needs TileMap, so it has to run after the Find calls above. If no object
		// named "TileMap" exists, the log fails.
		if (printDPS) {
			createDPSlog();
		}
    }

	void createDPSlog()
	{
		string s = "SLaser";
		// Each weapon block prints the repeat time, then shield, hull, crew and heat values in
		// that order, using processDPSrequest.
		print ("*** " + s + " " + TileMap.GetComponent<Structures> ().getWeaponRepeatTime (s));
		print (s + " SHIELD " + processDPSrequest(s, "Shield"));
		print (s + " ARMOR " + processDPSrequest(s, "Hull"));
		print (s + " CREW " + processDPSrequest(s, "Crew"));
		print (s + " HEAT " + processDPSrequest(s, "Heat"));

		s = "SChaingun";
		print ("*** " + s + " " + TileMap.GetComponent<Structures> ().getWeaponRepeatTime (s));
		print (s + " SHIELD " + processDPSrequest(s, "Shield"));
		print (s + " ARMOR " + processDPSrequest(s, "Hull"));
		print (s + " CREW " + processDPSrequest(s, "Crew"));
		print (s + " HEAT " + processDPSrequest(s, "Heat"));

		s = "SPlasma";
		print ("*** " + s + " " + TileMap.GetComponent<Structures> ().getWeaponRepeatTime (s));
		print (s + " SHIELD " + processDPSrequest(s, "Shield"));
		print (s + " ARMOR " + processDPSrequest(s, "Hull"));
		print (s + " CREW " + processDPSrequest(s, "Crew"));
		print (s + " HEAT " + processDPSrequest(s, "Heat"));

		s = "SEMP";
		print ("*** " + s + " " + TileMap.GetComponent<Structures> ().getWeaponRepeatTime (s));
		print (s + " SHIELD " + processDPSrequest(s, "Shield"));
		print (s + " ARMOR " + processDPSrequest(s, "Hull"));
		print (s + " CREW " + processDPSrequest(s, "Crew"));
		print (s + " HEAT " + processDPSrequest(s, "Heat"));

		s = "SRocket";
		print ("*** " + s + " " + TileMap.GetComponent<Structures> ().getWeaponRepeatTime (s));
		print (s + " SHIELD " + processDPSrequest(s, "Shield"));
		print (s + " ARMOR " + processDPSrequest(s, "Hull"));
		print (s + " CREW " + processDPSrequest(s, "Crew"));
		print (s + " HEAT " + processDPSrequest(s, "Heat"));

		s = "STorpedo";
		print ("*** " + s + " " + TileMap.GetComponent<Structures> ().getWeaponRepeatTime (s));
		print (s + " SHIELD " + processDPSrequest(s, "Shield"));
		print (s + " ARMOR " + processDPSrequest(s, "Hull"));
		print (s + " CREW " + processDPSrequest(s, "Crew"));
		print (s + " HEAT " + processDPSrequest(s, "Heat"));

		s = "SRailgun";
		print ("*** " + s + " " + TileMap.GetComponent<Structures> ().getWeaponRepeatTime (s));
		print (s + " SHIELD " + processDPSrequest(s, "Shield"));
		print (s + " ARMOR " + processDPSrequest(s, "Hull"));
		print (s + " CREW " + processDPSrequest(s, "Crew"));
		print (s + " HEAT " + processDPSrequest(s, "Heat"));

		print ("***");
	}

	string processDPSrequest (string structure, string type)
	{
		// Damage comes from getWeaponDamage with the two trailing arguments set to 0.
		float damage = TileMap.GetComponent<Structures>().getWeaponDamage(structure, type, 0, 0);

		// Heat is reported as the raw per-hit value. Every other damage type is divided by the
		// repeat time to give damage per second. For example, 10 damage with a repeat time of 0.5
		// gives 20.
		if (type != "Heat") {
			damage /= TileMap.GetComponent<Structures> ().getWeaponRepeatTime (structure);
		}

		// Only SChaingun and SRocket non-heat values are scaled by 5. Using the example above, a
		// chaingun's 20 becomes 100.
		if (structure == "SChaingun" && type != "Heat") {
			damage *= 5f;
		} else if (structure == "SRocket" && type != "Heat") {
			damage *= 5f;
		}
		return damage.ToString ();
	}

    public void buildGameDictionary() //NOTE: used to read from external text file list for dictionary and player names
    {
        // This also sets config, which buildGameNames later reuses. That is why this method has to
        // run before buildGameNames.
        config = Application.dataPath;

        // On macOS, dataPath lies inside the app bundle, so the code climbs two levels to reach
        // the folder that holds the bundle. The Windows and Linux players climb one level to get
        // past the _Data folder. Any other platform, including the editor, uses dataPath as it is.
        if (Application.platform == RuntimePlatform.OSXPlayer) {
			config += "/../../";
		} else if (Application.platform == RuntimePlatform.WindowsPlayer) {
			config += "/../";
        } else if (Application.platform == RuntimePlatform.LinuxPlayer) {
            config += "/../";
		}
		
		config += "/Config/";
        
        print("Language: " + Language);

        //ChineseSimp.txt
        //ChineseTrad.txt
        //French.txt
        //German.txt
        //Polish.txt
        //Portuguese.txt
        //Russian.txt
        //Spanish.txt
        //Swedish.txt
        //Custom.txt
        //English.txt

        if (Language == "Chinese Simp" && ES2.Exists(config + "ChineseSimp.txt"))
        {
            languageListArray = File.ReadAllLines(config + "ChineseSimp.txt");
        }
        else if (Language == "Chinese Trad" && ES2.Exists(config + "ChineseTrad.txt"))
        {
            languageListArray = File.ReadAllLines(config + "ChineseTrad.txt");
        }
        else if (Language == "French" && ES2.Exists(config + "French.txt"))
        {
            languageListArray = File.ReadAllLines(config + "French.txt");
        }
        else if (Language == "German" && ES2.Exists(config + "German.txt"))
        {
            languageListArray = File.ReadAllLines(config + "German.txt");
        }
        else if (Language == "Polish" && ES2.Exists(config + "Polish.txt"))
        {
            languageListArray = File.ReadAllLines(config + "Polish.txt");
        }
        else if (Language == "Portuguese" && ES2.Exists(config + "Portuguese.txt"))
        {
            languageListArray = File.ReadAllLines(config + "Portuguese.txt");
        }
        else if (Language == "Russian" && ES2.Exists(config + "Russian.txt"))
        {
            languageListArray = File.ReadAllLines(config + "Russian.txt");
        }
        else if (Language == "Spanish" && ES2.Exists(config + "Spanish.txt"))
        {
            languageListArray = File.ReadAllLines(config + "Spanish.txt");
        }
        else if (Language == "Swedish" && ES2.Exists(config + "Swedish.txt"))
        {
            languageListArray = File.ReadAllLines(config + "Swedish.txt");
        }
        else if (Language == "Custom" && ES2.Exists(config + "Custom.txt"))
        {
            languageListArray = File.ReadAllLines(config + "Custom.txt");
        }
        else if (Language == "English" && ES2.Exists(config + "English.txt"))
        {
            languageListArray = File.ReadAllLines(config + "English.txt");
        }
        else
        {
            // Reached both when the language name is not recognised and when its file is missing.
            // If English.txt is also missing, File.ReadAllLines throws FileNotFoundException.
            print("ERROR IMPORTING LANGUAGE FILE");
            languageListArray = File.ReadAllLines(config + "English.txt");
        }

        languageList = new List<string>();
        // Pre-fills 2001 empty slots (indices 0 to 2000) so the parser below can assign by index
        // instead of appending. Any text key the game looks up that was never filled stays an
        // empty string.
        for (int i = 0; i <= 2000; i++) { //populates the list
            languageList.Add(string.Empty);
        }

        int subsectionCounter = 0;
        int newInt = 0;
        int currentIndex = 0;
        foreach (string line in languageListArray)
        {
            // Blank lines and "//" lines are skipped without using up an index, so only real text
            // lines shift the numbering inside a block.
            if (line != string.Empty) //filters empty lines
            {
                if (!line.StartsWith("//")) //filters comments
                {
                    if (line.StartsWith("#")) //new section
                    {
                        // Each "#" header starts a new block at counter*100, and the counter then
                        // rises by 2. Blocks therefore begin at 0, 200, 400 and so on, and each
                        // has room for 200 lines before running into the next one. For example,
                        // the third header puts its first line at index 400.
                        newInt = subsectionCounter * 100; //develop a new keykind each time
                        currentIndex = newInt;
                        subsectionCounter += 2; // even space the keynumber
                    }
                    else
                    {
                        // Lines that come before the first "#" header are written from index 0. If
                        // a line's index goes past 2000, the List indexer throws
                        // ArgumentOutOfRangeException. The 11th header already starts at 2000.
                        languageList[currentIndex] = line; //sets the string to the relevant index
                        currentIndex++;
                    }
                }
            }
        }

        if (printDictionary)
        {
            // The counter also advances on empty slots, so each logged number is the real index
            // into languageList.
            int i = 0; //debug
            foreach (string line in languageList)
            {
                if (line != string.Empty) //filters empty lines
                {
                    Debug.Log(i + ": " + line);
                    i++;
                }
                else
                {
                    i++;
                }
            }
        }
    }

	public void buildGameNames() //NOTE: used to read from external text file list for dictionary and player names
	{
		// Depends on config having been set by buildGameDictionary. Otherwise the path starts from
		// null and points to the wrong place.
		namesMaleListArray = File.ReadAllLines(config + "MaleNames.txt");
		namesMaleList = new List<string>(); //set the size of the new list
        
        namesFemaleListArray = File.ReadAllLines(config + "FemaleNames.txt");
        namesFemaleList = new List<string>(); //set the size of the new list

		// Blank lines and "//" comment lines are dropped, so the lists hold only usable names. A
		// file with no names gives an empty list.
		foreach (string line in namesMaleListArray) { //iterate through file line by line
			if (line != string.Empty) //filters empty lines
            {
				if (!line.StartsWith("//")) //filters comments
                {
					namesMaleList.Add (line);
                }
            }
		}

        foreach (string line2 in namesFemaleListArray)
        { //iterate through file line by line
            if (line2 != string.Empty) //filters empty lines
            {
                if (!line2.StartsWith("//")) //filters comments
                {
                    namesFemaleList.Add(line2);
                }
            }
        }

		if (printNames) {
			int i = 0; //debug
			foreach (string v in namesMaleList) {
				Debug.Log ("Male " + i + ": " + v);
				i++;
			}
            int j = 0; //debug
            foreach (string w in namesFemaleList)
            {
                Debug.Log("Female " + j + ": " + w);
                j++;
            }
		}
    }

	public void setDefaultKeys() //NOTE: assigns default keys (held in external text file list)
	{
		// Clearing first keeps the order fixed from index 0. Callers look up bindings by position,
		// so inserting or reordering entries shifts the meaning of every binding after that point.
		keyBinds.Clear ();

		keyBinds.Add (KeyCode.Mouse0);
		keyBinds.Add (KeyCode.Mouse1);
		keyBinds.Add (KeyCode.Mouse2);
		keyBinds.Add (KeyCode.Return);
		keyBinds.Add (KeyCode.KeypadEnter);
		keyBinds.Add (KeyCode.LeftControl);
		// Index 6 holds KeyCode.None. It still takes up a slot so that the number keys start at
		// index 7 (Alpha1 is 7, Alpha0 is 16).
		keyBinds.Add (KeyCode.None);
        
		//NOTE: SHIP STRUCTURE CONTROLS
		keyBinds.Add (KeyCode.Alpha1); //app 1
		keyBinds.Add (KeyCode.Alpha2); //app 2
		keyBinds.Add (KeyCode.Alpha3); //app 3
		keyBinds.Add (KeyCode.Alpha4); //app 4
		keyBinds.Add (KeyCode.Alpha5); //app 5
		keyBinds.Add (KeyCode.Alpha6); //app 6
		keyBinds.Add (KeyCode.Alpha7); //app 7
		keyBinds.Add (KeyCode.Alpha8); //app 8
		keyBinds.Add (KeyCode.Alpha9); //app 9
		keyBinds.Add (KeyCode.Alpha0); //app 10
		keyBinds.Add (KeyCode.LeftShift); //mini app
        
		//NOTE: UI CONTROLS
		keyBinds.Add (KeyCode.X); //close panel
		keyBinds.Add (KeyCode.O); //spaceship
		keyBinds.Add (KeyCode.P); //planet
		keyBinds.Add (KeyCode.R); //enemy weapons
		keyBinds.Add (KeyCode.T); //enemy weapons target
		keyBinds.Add (KeyCode.E); //ship engines
		keyBinds.Add (KeyCode.H); //pilot zoom
		keyBinds.Add (KeyCode.Space); //pilot movement
		keyBinds.Add (KeyCode.L); //loop
		keyBinds.Add (KeyCode.U); //upgrade
		keyBinds.Add (KeyCode.V); //vaccuum mode
		keyBinds.Add (KeyCode.C); //conduit mode
		keyBinds.Add (KeyCode.Mouse3); //speed up time
		keyBinds.Add (KeyCode.Mouse4); //slow down time
		keyBinds.Add (KeyCode.B); //build mode
		keyBinds.Add (KeyCode.M); //multi-build mode
        
		//NOTE: CHARACTER CONTROLS IN BUILD MENU
		keyBinds.Add (KeyCode.Period); //studs
		keyBinds.Add (KeyCode.Comma); //first aid
		keyBinds.Add (KeyCode.Quote); //girder
		keyBinds.Add (KeyCode.F); //flooring
		keyBinds.Add (KeyCode.G); //graphics
		keyBinds.Add (KeyCode.LeftBracket); //roof
        
		//NOTE: CHARACTER CONTROLS IN EQUIPMENT MENU
        keyBinds.Add(KeyCode.Equals); //galss
        keyBinds.Add(KeyCode.Q); //delete
		keyBinds.Add (KeyCode.W); //weapon
		keyBinds.Add (KeyCode.J); //miner
		keyBinds.Add (KeyCode.K); //power
		keyBinds.Add (KeyCode.I); //auxilllary struction

		//NOTE: CHARACTER CONTROLS IN CONSTRUCTION MENU
		keyBinds.Add (KeyCode.Backslash); //doors
		keyBinds.Add (KeyCode.Minus); //construction
		keyBinds.Add (KeyCode.RightBracket); //waypoint
        
		//NOTE: CHARACTER CONTROLS IN MISCELLANEOUS MENU
		keyBinds.Add (KeyCode.N); //decon
		keyBinds.Add (KeyCode.RightAlt); //wiring
		keyBinds.Add (KeyCode.Z); //pilot select
		keyBinds.Add (KeyCode.Slash); //pilot log
		keyBinds.Add (KeyCode.RightShift); //move
		keyBinds.Add (KeyCode.RightControl); //gui
		keyBinds.Add (KeyCode.Semicolon); //exterior plating
    }

	public void setupPath() //NOTE: script that runs on Awake from Start on preload scene
	{
		path = Application.dataPath;
		// Same bundle-depth adjustment as in buildGameDictionary, but only the macOS and Windows
		// players change the path here. Every other platform builds SaveData directly under
		// dataPath.
		if (Application.platform == RuntimePlatform.OSXPlayer) {
			path += "/../../";
		} else if (Application.platform == RuntimePlatform.WindowsPlayer) {
			path += "/../";
		}
		path += "/SaveData/";
	}

	public void setupGameSettings() //NOTE: script that runs on Awake from Start
	{
		//RESET GAMESETTINGS
		if ((ES2.Exists(path + "GameSettings?tag=masterSettingsVersion") && ES2.Load<int>(path + "GameSettings?tag=masterSettingsVersion") != masterSettingsVersion) || !ES2.Exists(path + "GameSettings?tag=masterSettingsVersion")) { //if a saved settings version is different to this file version
			print("Global settings do not match master index: Resetting");
			// Deleting the whole file, not just the tag, makes the next block rebuild every key
			// from the defaults.
			ES2.Delete(path + "GameSettings");
		}

		//NEW GAMESETTINGS
		if (!ES2.Exists(path + "GameSettings")) {
			print("GameSettings: Creating new file");
			// The version tag is written first, so a rebuilt file passes the check above on the
			// next launch.
			ES2.Save<int>(masterSettingsVersion, path + "GameSettings?tag=masterSettingsVersion"); //store the version of the Data file format in the save - saved in master file
			// recentSave starts at 0 here. resetGameSettings overwrites it afterwards to keep the
			// player's last save.
			ES2.Save<int>(0, path + "GameSettings?tag=recentSave");
			
			ES2.Save<float>(0.5f, path + "GameSettings?tag=volumeMaster"); //starting point for audio
			// Each default is both saved to disk and pushed into the live component. That way the
			// running game matches the file without having to reload it.
			GetComponent<ManagerAudio> ().volumeMaster = 0.5f;
			ES2.Save<float>(0.5f, path + "GameSettings?tag=volumeEffects");
			GetComponent<ManagerAudio> ().volumeEffects = 0.5f;
			ES2.Save<float>(0.5f, path + "GameSettings?tag=volumeMenu");
			GetComponent<ManagerAudio> ().volumeMenu = 0.5f;
			ES2.Save<float>(0.5f, path + "GameSettings?tag=volumeMusic");
			GetComponent<ManagerAudio> ().volumeMusic = 0.5f;

			ES2.Save<float>(0.15f, path + "GameSettings?tag=volumePitch"); //starting point for advanced audio
			GetComponent<ManagerAudio> ().volumePitch = 0.15f;
			ES2.Save<float>(100, path + "GameSettings?tag=volumeMaxDistance");
			GetComponent<ManagerAudio> ().volumeMaxDistance = 100;
			ES2.Save<float>(0, path + "GameSettings?tag=volumeStereo");
			GetComponent<ManagerAudio> ().volumeStereo = 0;
			ES2.Save<float>(1, path + "GameSettings?tag=volumeSpatial");
			GetComponent<ManagerAudio> ().volumeSpatial = 1;
			ES2.Save<float>(0, path + "GameSettings?tag=volumeDoppler");
			GetComponent<ManagerAudio> ().volumeDoppler = 0;

			ES2.Save<int>(0, path + "GameSettings?tag=volumeMenuClick"); //starting point for menu audio
			GetComponent<ManagerAudio> ().clickAudioIndex = 0;
			ES2.Save<int>(7, path + "GameSettings?tag=volumeMenuEnter");
			GetComponent<ManagerAudio> ().enterAudioIndex = 7;
			ES2.Save<int>(14, path + "GameSettings?tag=volumeMenuError");
			GetComponent<ManagerAudio> ().errorAudioIndex = 14;
			ES2.Save<int>(21, path + "GameSettings?tag=volumeMenuSuccess");
			GetComponent<ManagerAudio> ().successAudioIndex = 21;

			// Runs only after every volume and sound index above has been assigned, so all of them
			// are applied together.
			GetComponent<ManagerAudio> ().updateAudioSettings(); //apply all of these changes

            ES2.Save<bool>(true, path + "GameSettings?tag=playAlarmSounds");
            playAlarmSounds = true;
            // This saves whatever doubleTapTimeStep currently holds on this component, not a fixed
            // constant, so the inspector value becomes the stored default.
            ES2.Save<float>(doubleTapTimeStep, path + "GameSettings?tag=doubleTapTimeStep"); //starting point for doubletap - 0.1 = the update time on cursor position determination (doubling only done during move processing)
			DetectionPanel.GetComponent<MouseUI> ().doubleTapTimeStep = doubleTapTimeStep;
            ES2.Save<float>(1f, path + "GameSettings?tag=cameraDragSensitivity");
            Camera.main.GetComponent<ManagerCamera>().dragSensitivity = 1f;
			cameraDragSensitivity = 1f;
            ES2.Save<bool>(false, path + "GameSettings?tag=cameraZoomMode");
			cameraZoomToMouse = false;
            ES2.Save<float>(1f, path + "GameSettings?tag=cameraZoomSensitivity");
            Camera.main.GetComponent<ManagerCamera>().zoomSensitivity = 1f;
			cameraZoomSensitivity = 1f;
            ES2.Save<bool>(false, path + "GameSettings?tag=cameraZoomInvert");
			cameraZoomInvert = false;
            ES2.Save<bool>(true, path + "GameSettings?tag=toolTipEnable");
            tooltipEnable = true;
            ES2.Save<float>(0.5f, path + "GameSettings?tag=toolTipDelay");
			tooltipDelay = 0.5f;
			DetectionPanel.GetComponent<MouseUI> ().toolTipDelay = 0.5f;
            ES2.Save<float>(0.68f, path + "GameSettings?tag=panelTransparency");
			panelTransparency = 0.68f;
            ES2.Save<int>(20, path + "GameSettings?tag=crewPanelMaxCount"); //NOTE: max number of panels
        	GetComponent<MouseUI> ().crewPanelMaxCount = 20;
            ES2.Save<int>(20, path + "GameSettings?tag=taskPanelMaxCount"); //NOTE: max number of panels
			GetComponent<MouseUI> ().taskPanelMaxCount = 20;
            ES2.Save<int>(20, path + "GameSettings?tag=structurePanelMaxCount"); //NOTE: max number of panels
			GetComponent<MouseUI> ().structurePanelMaxCount = 20;
			ES2.Save<int>(4, path + "GameSettings?tag=notificationPanelMaxCount"); //NOTE: max number of panels
			GetComponent<MouseUI> ().notificationPanelMaxCount = 4;
			
			accentColorIndex = 0;
			ES2.Save<int>(0, path + "GameSettings?tag=accentColorIndex");
			// Uses entry 0 of menuAccentColors, so that array must not be empty or this throws.
			GetComponent<ManagerMenu> ().accentColor = GetComponent<ManagerMenu> ().menuAccentColors [0];
			GetComponent<ManagerMenu> ().menuAccentColorIndex = 0;
			accentColor = GetComponent<ManagerMenu> ().menuAccentColors [0];
			GetComponent<ManagerMenu> ().notificationColorIndex = 0;
            ES2.Save<int>(0, path + "GameSettings?tag=notificationColor");
			
			ES2.Save<float>(1f, path + "GameSettings?tag=UIScale");
			UIScale = 1f;
			GetComponent<MouseUI> ().setUIScale (1f);

			ES2.Save<bool>(false, path + "GameSettings?tag=videoWindowed");
			ES2.Save<bool>(false, path + "GameSettings?tag=videoVSYNC");
			videoVSYNC = false;
			// A vSyncCount of 0 turns VSync off, matching the false value saved just above.
			QualitySettings.vSyncCount = 0;
			// A resolution of 0 by 0 is stored as the default, and resX and resY in memory are not
			// changed here.
			ES2.Save<int>(0, path + "GameSettings?tag=videoResX");
			ES2.Save<int>(0, path + "GameSettings?tag=videoResY");
			ES2.Save<int>(60, path + "GameSettings?tag=videoMaxFPS");
			videoMaxFPS = 60;

	        ES2.Save<string>("English", path + "GameSettings?tag=language");
			Language = "English";
		}
	}

	public void resetGameSettings() //NOTE: just reload the saved variables back to default
	{
		// Read before the delete, because deleting GameSettings removes the recentSave tag along
		// with everything else.
		int lastSave = returnLastSavedGame (); //NOTE: this is so we can return the last save

		if (ES2.Exists (path + "GameSettings")) {
			print ("GameSettings: Currently exist");
			ES2.Delete (path + "GameSettings");
		} else {
			print ("GameSettings does not exist to reset");
		}
		// If the file was already missing, this still builds a fresh default file.
		setupGameSettings ();

		// Replaces the 0 that setupGameSettings just wrote, so the reset keeps the last-save
		// reference.
		ES2.Save<int>(lastSave, path + "GameSettings?tag=recentSave"); //replace with last Save
	}
}
