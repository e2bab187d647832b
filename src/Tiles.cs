using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Pathfinding;

//This script basically handles everything about a players ship; from texturing and building the ship mesh itself to running almost any computation within different objects
public partial class Tiles : MonoBehaviour {

	public bool debugText = false; //debug
	private GameObject Manager;
	private GameObject TileMap;
	private GameObject MiscParticles;
	private GameObject DetectionPanel;
	private GameObject structureUIobjects;
	private GameObject structurePanel;
	private GameObject taskPanel;
	private GameObject AdvancedPoolingSystem;

	/// <summary>
	/// A tile's texture is 32 pixels wide, so UV offsets into the atlas are computed in steps of
	/// this size; changing it without changing the atlas shifts every tile's texture.
	/// </summary>
	private int tileResolution = 32; //how many pixels an individual tile is made up of in the x axis; this is for the purposes of mapping out textures

	private float pathfindingHeight;

	public bool isPlayerShip;

	private List<Vector3> newVertices = new List<Vector3> ();
	private List<int> newTriangles = new List<int> ();
	private List<Vector2> newUV = new List<Vector2>();
	private List<Vector2> newUVEnvironment = new List<Vector2>();
	private List<Vector2> newUVStructures = new List<Vector2>();
	private List<Vector2> newUVStructuresMode = new List<Vector2>();
	private List<Vector2> newUVExterior = new List<Vector2> ();

	private Color defaultColor = Color.white;

	private Color[] colorsTiles;
	private Color[] colorsEnvironment;
	private Color[] colorsStructures;
	private Color[] colorsStructuresMode;
	private Color[] colorsExterior;

	private Mesh mesh;
	private Mesh meshEnvironment;
	private Mesh meshStructure;
	private Mesh meshStructureMode;
	private Mesh meshExterior;

	private MeshCollider meshCollider;

	//below are a list of colors that are used to paint the ship; they consist of color for empty space (inside of the ship's grid, but without a tile),
	//color for when the player is removing a tile, colors for a structure/install deconstruction, colors for hull armor in each area, so forth
	public Color spaceColor;
	public Color removeSelection;
	public Color removeDeconstruct;

	public Color heatVentColor;

	private Color tileColor;

	private Color environmentColor;

	private Color structureColor;

	private Color modeColor;


	private Color exteriorColor;

	private Color buildColorType;

	private Color floorBuildColor;
	private Color floorBuildColorHull;
	public Color dirtTileColor; //color for tiles without floor

	private string hullTypeCheck;

	private float texY;

	private int dirtValueCache;
	/// <summary>
	/// Dirt thresholds run from high to low in steps of 10 (40, 30, 20, 10); keep them in
	/// descending order if any are changed.
	/// </summary>
	private int dirtValueMax = 40;
	private int dirtValueMedium = 30;
	private int dirtValueLow = 20;
	private int dirtValueNull = 10;



	private int squareCount;
	/// <summary>
	/// blocks holds the tile grid as integers and is expected to be size_x by size_y.
	/// </summary>
	public int[, ] blocks;
	public int size_x; //how many squares wide the tilemap is
	public int size_y; //how many squares high the tilemap is

	private Vector2 texture; //texture vector UI
	private Vector2 textureEnvironment;
	private Vector2 textureStructure;
	private Vector2 textureStructureMode;
	private Vector2 textureExterior;



	private int uvLocation;
	private int vertLocation;
	private float texLocX; //loation of texture in texture map based on vector
	private float texLocY;
	private float offsetx; //in the end, this is currently the amount to offset a texture because it's partially transparent, and we need to keep it's unique placement so the square doesn't move
	private float offsety;

	private string left;
	private string right;
	private string up;
	private string down;
	private string upleft;
	private string upright;
	private string downleft;
	private string downright;



	private string leftToBecome;
	private string rightToBecome;
	private string upToBecome;
	private string downToBecome;
	private string upleftToBecome;
	private string uprightToBecome;
	private string downleftToBecome;
	private string downrightToBecome;

	private Color general;
	private Color science;
	private Color systems;
	private Color engineer;
	private Color military;
	private Color captain;
	private Color underConstruction;

	private Color hullColor;
	public Color hullArmorColor;
	private Color hullExteriorColor;

	private Color floorColor;
	private Color leakColor;

	private Color structureCrateColor;
	private Color structureEngineColor;
	private Color structureBedColor;
	private Color structureChairColor;
	private Color structureCaptainsChairColor;
	private Color structureCaptainsChairModeColor;
	private Color structureWarpDriveColor;
	private Color structureWarpDriveModeColor;
	private Color structureSMiningLaserColor;
	private Color structureSMiningLaserModeColor;
	private Color structureWeaponUpgradeColor;
	private Color structureEnergyUpgradeColor;
	private Color structureProjectileUpgradeColor;
	private Color structureExplosiveUpgradeColor;
	private Color structureTableColor;
	private Color structureFoodColor;
	private Color structurePlantBoxColor;
	private Color structurePlantColor;
	private Color structurePlantDirtColor;
	private Color structureReactorColor;
	private Color structureReactorModeColor;
	private Color structureNavConsoleColor;
	private Color structureNavConsoleModeColor;
	private Color structureRadarConsoleColor;
	private Color structureRadarConsoleModeColor;
	private Color structureTargetingConsoleColor;
	private Color structureTargetingConsoleModeColor;
	private Color structureShieldConsoleColor;
	private Color structureShieldConsoleModeColor;
	private Color structureArmorConsoleColor;
	private Color structureCommunicationsConsoleColor;
	private Color structureCommunicationsConsoleModeColor;
	private Color structureHeatConsoleColor;
	private Color structureHeatConsoleModeColor;
	private Color structureResearchConsoleColor;
	private Color structureResearchConsoleModeColor;
	private Color structureMiningConsoleColor;
	private Color structureMiningConsoleModeColor;
	private Color structureCommsArrayColor;
	private Color structureCommsArrayModeColor;

	private Color structureHeatVentColor;

	private Color structureColorGlass;

	private Color structureLifeSupportColor;
	private Color structureLifeSupportModeColor;

	private Color structureHealthPadColor;
	private Color structureHealthPadModeColor;

	private Color structureLaserColor;
	private Color structureLaserModeColor;
	private Color structureShieldColor;
	private Color structureShieldModeColor;
	private Color structureShieldBoostColor;
	private Color structureArmorRepairerColor;
	private Color structureAirlockColor;
	private Color structureAirlockModeColor;
	private Color structureTorpedoColor;
	private Color structureTorpedoModeColor;
	private Color structureRocketColor;
	private Color structureRocketModeColor;
	private Color structurePlasmaColor;
	private Color structurePlasmaModeColor;
	private Color structureRailgunColor;
	private Color structureRailgunModeColor;
	private Color structureEMPColor;
	private Color structureEMPModeColor;
	private Color structureChaingunColor;
	private Color structureChaingunModeColor;
	private Color structureCPUColor;
	private Color structureCPUModeColor;
	private Color structureRadarColor;
	private Color structureWaterCoolerColor;
	private Color structureWaterCoolerModeColor;
	private Color structureFloorMarkingColor;
	private Color structureHullMarkingColor;
	private Color structureHullBraceColor;
	private Color structureShipCoreColor;
	private Color structureShipCoreModeColor;
	private Color structureSolarColor;
	private Color structureSolarModeColor;

	private Color structureDoorColor;
	private Color structureDoorColorOpen;
	private Color structureDoorColorClosed;
	private Color structureEngineThrustColor;

	//lines
	private Color targetLineColor;
	private Color miningLineColor;

	public TileInfo[,] tiles;
	public GameObject TileMapEnvironment;
	public GameObject TileMapStructure;
	public GameObject TileMapStructureMode;
	public GameObject TileMapExterior;
	public GameObject TileMapExteriorMode;
	public GameObject TileMapExteriorStructure;
	public GameObject TileMapExteriorStructureMode;

	/// <summary>
	/// Plane rotation counts quarter turns: 0 floor, 1 front, 2 roof, 3 back.
	/// </summary>
	private int rotate; //how many times this plane is rotated (in 90* increments); 0 for floor, 1 for front, 2 for roof, 3 for back

	/// <summary>
	/// Trims UV space for structures whose textures are smaller than one tile, so the art is not
	/// stretched across the full square.
	/// </summary>
	private int structureTextureOffset; //clips off some uv because some structures have smaller textures than a tile

	private int engineBitWise;
	private int tileCalc;

	private GraphUpdateObject updateFloorPath;
	private GraphUpdateObject updateLeakPath;
	private GraphUpdateObject updateCorePath;

	private int plantLow;
	private int plantMedium;
	private int plantHigh;
	private int plantMax;

	private GameObject workIconParent;
	public GameObject workIconParentEnemy;

	public Sprite powerOnSprite;
	public Sprite powerOffSprite;

	public bool dataStructuresLoaded = false;

	/// <summary>
	/// Task panel changes are queued in these lists and only processed when the matching run flag
	/// below is set, which keeps panel creation and removal out of the middle of tile updates.
	/// </summary>
	private List<Vector2> taskInfoPanelsToCreate = new List<Vector2>();
	private List<Vector2> taskInfoPanelsToRemove = new List<Vector2>();

	private string buildTileType;
	private string taskInfoPanelLabel;

	private bool runThroughTaskInfoPanelsToCreate = false;
	private bool runThroughTaskInfoPanelsToRemove = false;

	private int taskTotalMetal;
	private int taskTotalSilicon;
	private int taskTotalGold;

	private GameObject taskRowParent;

	private int structurePanelX = 0;
	private int structurePanelY = 0;
	private int taskX = 0;
	private int taskY = 0;


	// Use this for initialization
	void Start () {
			// Start only resolves scene objects by name and fills defaults; the grid, meshes and
			// pathfinding are built later by setUpDataStructure, so nothing here may depend on
			// tiles or blocks being set.
			Manager = GameObject.Find ("Manager");
			TileMap = GameObject.Find ("TileMap");
			MiscParticles = GameObject.Find ("MiscParticles");
			workIconParent = GameObject.Find ("UI canvas worldspace WorkIcons");
			workIconParentEnemy = GameObject.Find ("UI canvas worldspace WorkIconsEnemy");
			DetectionPanel = GameObject.Find ("Detection panel");
			// structureUIobjects and workIconParent resolve to the same scene object, so icons
			// parented through either end up under one canvas.
			structureUIobjects = GameObject.Find ("UI canvas worldspace WorkIcons");
			structurePanel = GameObject.Find ("Structure panel");
			taskPanel = GameObject.Find ("Task panel");
			AdvancedPoolingSystem = GameObject.Find ("Advanced Pooling System");

			// Plant growth thresholds are multiples of plantLow, so changing plantLow rescales
			// every stage: with 40 the stages are 40, 80, 120 and 160.
			plantLow = 40;
			plantMedium = 2 * plantLow;
			plantHigh = 3 * plantLow;
			plantMax = 4 * plantLow;

			// Flags the Structures component to run a leak check, so every ship starts with its
			// air leaks evaluated once rather than assuming a sealed hull.
			GetComponent<Structures>().checkForLeaks = true;

			// tileColor takes whatever structureColorGlass holds at this point; as a private field
			// it is the default colour unless set elsewhere before Start runs.
			tileColor = structureColorGlass;

			// The player ship keeps pathfinding points at height 0, while enemy ships lift theirs
			// to 15 so line checks between ships are not made at a height that misses small hulls.
			if (isPlayerShip) {
				pathfindingHeight = 0f;
			} else {
				//set custom height for pathfinding points because the enemy ships may be too small to be checked at the same height level (say a raycast from player's chest to the detected enemy's chest which would be too high)
				pathfindingHeight = 15f;

				//Set the enemy ship vents to be the same color as the player ships
				heatVentColor = GameObject.Find("TileMap").GetComponent<Tiles>().heatVentColor;

			}
	}

	/// <summary>
	/// Order matters: texture vectors must exist before the terrain and mesh build read them, the
	/// mesh must be built before it is pushed by updateMesh, and the tile data array comes after
	/// the mesh. dataStructuresLoaded is set last so other code that checks it never sees a
	/// half-built ship.
	/// </summary>
	public void setUpDataStructure() {
		calculateTextureVectors ();
		genTerrain ();
		buildMesh ();
		updateMesh ();
		buildTileDataArray ();

		// Tile colours are refreshed only for the player ship; enemy ships keep the colours left
		// by the mesh build.
		if (isPlayerShip) {
			updateTileColors ();
		}

		dataStructuresLoaded = true;
	}
}
