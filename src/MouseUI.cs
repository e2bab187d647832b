using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class MouseUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	// ---- GameObjects ----

	// Tilemap GameObject. Food for this long-form and not storing a reference
	GameObject TileMap;

	// Enemy Ship GameObject. Food for this long-form and not storing a reference
	GameObject EnemyShip;

	// Manager GameObject. Food for this long-form and not storing a reference
	GameObject Manager;

	// Detection Panel GameObject. Food for this long-form and not storing a reference
	GameObject DetectionPanel;

	// Misc Particles Manager
	GameObject MiscParticles;

	// used by mutiple outside scripts to determine which LineRenderer reticles are allowed to be set / highlighted
	public string buildType;

	// is mouse allowed to add.remove objects?
	public bool acceptMouseInput;

	// off-screen position used to hide panels
	private Vector3 panelHiddenPosition = new Vector3 (-10000.0f, -10000.0f, 0.0f);

	// Resource Panel GameObject
	GameObject panelResource;

	// Crew Panel GameObject
	GameObject panelCrew;

	// Tasks Panel GameObject
	GameObject panelTasks;

	// Research Panel GameObject
	GameObject panelResearch;

	// Structures Panel GameObject
	GameObject panelStructures;

	// Jobs Panel GameObject
	GameObject panelJobs;

	// Build Panel GameObject
	GameObject panelBuild;

	// Ship Panel GameObject
	GameObject panelShip;

	// Color Panel GameObject
	GameObject panelColor;

	// Notification Panel GameObject
	GameObject panelNotification;

	// Target Panel GameObject
	GameObject panelTarget;

	// Debug Panel GameObject
	GameObject panelDebug;

	// Header GameObject
	GameObject panelHeader;

	// Panel Resource Position
	private Vector3 panelResourcePosition;

	// Panel Crew Position
	private Vector3 panelCrewPosition; 

	// Panel Tasks Position
	private Vector3 panelTasksPosition; 

	// Panel Structures Position
	private Vector3 panelStructuresPosition; 

	// Panel Research Position
	private Vector3 panelResearchPosition; 

	// Panel Jobs Position
	private Vector3 panelJobsPosition; 

	// Panel Build Position
	private Vector3 panelBuildPosition; 

	// Ship Panel Position
	private Vector3 panelShipPosition; 

	// Color Panel Position
	private Vector3 panelColorPosition; 

	// Notification Panel Position
	private Vector3 panelNotificationPosition;

	// Target Panel Position
	private Vector3 panelTargetPosition; 

	// Header Panel Position
	private Vector3 panelHeaderPosition; 

	// Canvas Panel
	GameObject canvasPanel;

	// Header Resource GameObject
	GameObject headerResource;

	// Header Crew GameObject
	GameObject headerCrew;

	// Header Tasks GameObject
	GameObject headerTasks;

	// Header Research GameObject
	GameObject headerResearch;

	// Header Structures GameObject
	GameObject headerStructures;

	// Header Jobs GameObject
	GameObject headerJobs;

	// Header Build GameObject
	GameObject headerBuild;

	// Header Ship GameObject
	GameObject headerShip;

	// Header Options GameObject
	GameObject headerOptions;

	// Header Color GameObject
	GameObject headerColor;

	// Header Notification GameObject
	GameObject headerNotification;

	// Panel Header 1 GameObject
	GameObject headerControl1;

	// Panel Header 2 GameObject
	GameObject headerControl2;

	// Panel Header 3 GameObject
	GameObject headerControl3;

	// Panel Header 4 GameObject
	GameObject headerControl4;

	// Panel Header 5 GameObject
	GameObject headerControl5;

	// Panel Header 6 GameObject
	GameObject headerControl6;

	// Panel Header 7 GameObject
	GameObject headerControl7;

	// Panel Header 8 GameObject
	GameObject headerControl8;

	// Panel Header 9 GameObject
	GameObject headerControl9;

	// Panel Header 0 GameObject
	GameObject headerControl0;

	// Panel Header Play GameObject
	GameObject headerPlay;

	// Panel Header Stop GameObject
	GameObject headerStop;

	// Panel Header Fast GameObject
	GameObject headerFast;

	// Panel Header Build columnHeader GameObject
	GameObject buildMenuSubmenu;

	// Panel Header Build columnSelection GameObject
	GameObject buildMenuSelections;


	// Panel Header Build mouseoverInformation GameObject
	GameObject buildMenuInformationPanel;

	// Panel Header Build submenu mode
	public string buildMenuSubmenuMode;

	// Panel Header Build boolean. Deals with Job AI copy / paste selection for not locking into the copy / paste Job until needed
	public bool isBuildButtonSelected;

	// Is the entire UI hidden. Used by Left Alt to hide the UI temporarily
	public bool isPanelHidden;
	// is manager selected
	public bool isManager;
	// is debug selected
	public bool isDebug;
	// is detection panel selected
	public bool isDetectionPanel;
	// is any button being mouse overed?
	public bool isButton;
	// is any part of the menu highlight moused over?
	public bool isMenuHighlight;
	// is any part of the selection panel moused over?
	public bool isSelectionPanel;
	// is any part of the crew info moused over?. Avoid "set sub crew panel" when this is true and used with warp target selection drag
	public bool isAnyPartOfCrewInfo;
	// is any part of the structure info moused over?
	public bool isAnyPartOfStructureInfo;
	// is any part of the task info moused over?
	public bool isAnyPartOfTaskInfo;
	// is any part of the tile info moused over?
	public bool isTileInfo;
	// don't show tooltip on element
	public bool noToolTip;
	// is the UI background panel moused over?
	public bool isUIBackgroundPanel;


	// Panel Header Build Prioritize Button Transform
	private Transform buttonBuildPrioritize;
	// Panel Header Build Remove Button Transform
	private Transform buttonBuildRemove; 



	// Wether to calculate room box renderer or not
	private bool highlightStructure;

	// Keep Selecting Crew for Shared Work Area
	public bool selectingWork;
	// Keep Selecting Crew for Shared Bed
	public bool selectingBed;

	/// <summary>
	/// Position of the tooltip; kept next to the screen-space canvas rect so both can be read in
	/// the same coordinate frame.
	/// </summary>
	RectTransform tooltipRect;
	/// <summary>
	/// Screen-space canvas rect that the tooltip is placed inside.
	/// </summary>
	RectTransform UICanvasScreenspace;

	// is mouse over UI right now?
	public bool isMouseOverUI;
	/// <summary>
	/// Separate from isMouseLeftDown, so holding the button and dragging can be told apart.
	/// </summary>
	public bool isDragging;

	// Panel Resource Cargo Selection
	public bool isCargoUI;
	// Panel Resource CPU Selection
	public bool isCPUUI;
	// Panel Resource Food Selection
	public bool isFoodResourceUI;
	// Panel Resource Metal Selection
	public bool isMetalResourceUI;
	// Panel Resource Gold Selection
	public bool isGoldResourceUI;
	// Panel Resource Silicon Selection
	public bool isSiliconResourceUI;
	// Panel Resource Water Selection
	public bool isWaterResourceUI;
	// Panel Resource Credit Selection
	public bool isCreditResourceUI;
	// Panel Shield Selection
	public bool isShieldUI;
	// Panel Power Selection
	public bool isPowerUI;
	// Panel Armor Selection
	public bool isArmorUI;
	// Panel Structure Selection
	public bool isStructureUI;
	// Panel Heat Selection
	public bool isHeatUI;
	// Panel Target Shield Selection
	public bool isTargetShieldUI;
	// Panel Target Armor Selection
	public bool isTargetArmorUI;
	// Panel Target Structure Selection
	public bool isTargetStructureUI;
	// Panel Target Heat Selection
	public bool isTargetHeatUI;
	// Panel Accuracy Selection
	public bool isAccuracyUI;
	// Panel Target Accuracy Selection
	public bool isTargetAccuracyUI;
	// Panel Evade Selection
	public bool isEvadeUI;
	// Panel Target Evade Selection
	public bool isTargetEvadeUI;
	// Panel Sensor Selection
	public bool isRadarUI;
	// Panel Shield Recharge Selection
	public bool isShieldRechargeUI;
	// Panel Target Shield Recharge Selection
	public bool isTargetShieldRechargeUI;
	// Panel Armor Recharge Selection
	public bool isArmorRechargeUI;
	// Panel Target Armor Recharge Selection
	public bool isTargetArmorRechargeUI;
	// Panel Crew Sub-Info Selection
	public bool isCrewPanelSubInfo;


	// these objects cannot be cached as the values will change
	Text generalCounter;
	/// <summary>
	/// Six job counters plus a total; each job counter is matched by one Up and one Down button
	/// below.
	/// </summary>
	Text scienceCounter;
	Text systemsCounter;
	Text engineerCounter;
	Text militaryCounter;
	Text captainCounter;
	Text crewTotalCounter;



	// "UpDown" arrows for the crew job counters
	Button generalUp;
	/// <summary>
	/// One Up button per job counter, in the same order as the counters above.
	/// </summary>
	Button scienceUp;
	Button systemsUp;
	Button engineerUp;
	Button militaryUp;
	Button captainUp;

	/// <summary>
	/// One Down button per job counter, in the same order as the Up buttons.
	/// </summary>
	Button generalDown;
	Button scienceDown;
	Button systemsDown;
	Button engineerDown;
	Button militaryDown;
	Button captainDown;

	// crew job counter buttons
	List<Button> crewButtonsUp = new List<Button>();
	/// <summary>
	/// Both lists are created at declaration, so they are never null, though they may be empty
	/// before they are filled.
	/// </summary>
	List<Button> crewButtonsDown = new List<Button>();

	/// <summary>
	/// Starts at 2 rather than the int default of 0.
	/// </summary>
	int airlockCache = 2;


	// Color Value of the "General" Crew (Greenish)
	Color generalColor;
	// Color Value of the "Science" Crew (Blueish)
	Color scienceColor;
	// Color Value of the "Systems" Crew (Purpleish)
	Color systemsColor;
	// Color Value of the "Engineer" Crew (Yellowish)
	Color engineerColor;
	// Color Value of the "Military" Crew (Reddish)
	Color militaryColor;
	// Color Value of the "Captain" Crew (Orangeish)
	Color captainColor;

	// various Stats Colors
	Color statsAgilityColor;
	/// <summary>
	/// Stat colours follow the same pattern as the per-job colours above.
	/// </summary>
	Color statsEnduranceColor;
	Color statsEngineeringColor;
	Color statsIntelligenceColor;
	Color statsCombatColor;


	// Determines the color of the selected build menu button
	public Color selectionMenuHighlight;
	// color of ui Background
	public Color menuPrimary;
	// color of background of ui Background
	public Color menuSecondary;
	// color of background of ui Background at 0 alpha
	public Color menuTransparent;
	// color of background of ui Background at 0 alpha w/ 0.6 alpha background to hightlight slightly
	public Color menuTransparentHighlight;
	// color of transparency for header of ui Background
	public Color menuHeaderTransparent;
	// color of text - white
	public Color menuTextPrimary;
	// color of text - dark grey
	public Color menuTextSecondary;
	// color of all elements that are white but transparent (water, food, oxygen, etc)
	public Color menuWhiteTransparent;
	// color of the crew stats background
	public Color menuCrewStatsBackground;

	// color of Reactor
	Color reactorColor;
	// color of CPU
	Color cpuColor;

	// color of the ability to build structure on top of selection
	public Color canBuildColor;
	// color of the inability to build structure on top of selection
	public Color cantBuildColor;

	// Client type. Can be used for server or standalone related things (not used currently)
	string clientType;


	// dynamic build menu type will swap currentBuildMenu and holographic structure objects
	public string selectionMenuMouseOver;
	// used to test if currentBuildMenu has changed
	public string selectedBuildMenuCache;
	// Origin color for testing ship button color shading/de-shading
	public Color originColor;



	// not used currently. sets selection box for "1st bed" selected to determine the "header name" for bed/dorm
	public int bedNumber;
	// not used currently
	public int doorNumber;
	// not used currently
	public int airlockNumber;

	// Text element used for showing various text/number values
	public Text thisText;

	// Main Input Field GameObject; found this way to avoid finding it for each text that uses InputField
	GameObject mainInputField;
	// Main Input Letter Field GameObject; found this way to avoid finding it for each text that uses InputField
	GameObject mainInputFieldLetter;
	// Main Input Ship Name Field GameObject; found this way to avoid finding it for each text that uses InputField
	GameObject mainInputFieldShip;

	// Tooltip GameObject
	public GameObject toolTip;

	// Tooltip Text Title Element
	public Text toolTipTextTitle;
	// Tooltip Text Body Element
	public Text toolTipTextDescription;

	// Cargo Slider Element
	public Slider cargoSlider;

	// mouseUI difference from mouse to UI object
	private Vector3 mouseUIdifference;

	// delay to show tooltip
	public float toolTipDelay;
	// used for toolTipTimer
	private float time;

	// allowance of how quickly to input double click
	public float doubleTapTime;
	// allowance to input double click from delta
	public float doubleTapTimeStep;

	// cache used for structure double clicking to select all based off same prefab type
	Vector2 structureDoubleClickCache;

	// cache used for structure double clicking ais to select all ai's based off same prefab type
	string aiDoubleClickCache;


	// Selection Icon Parent. This is enabled / disabled to change the whole Job/Structure select type
	GameObject selectionIconParent;

	/// <summary>
	/// Drag corners in whole tile units; the float fields below hold the same corners before
	/// rounding.
	/// </summary>
	int startX;
	int startY;
	int endX;
	int endY;

	/// <summary>
	/// Unrounded drag corners, kept alongside the int copies above.
	/// </summary>
	float startXf;
	float startYf;
	float endXf;
	float endYf;
	/// <summary>
	/// Icon shown while a drag selection is in progress.
	/// </summary>
	GameObject selectionIconDrag;
	/// <summary>
	/// Where the left button went down; a drag measures from here.
	/// </summary>
	Vector3 mouseClickStart;
	/// <summary>
	/// Public so other scripts can read the left-button state without polling input themselves.
	/// </summary>
	public bool isMouseLeftDown;
	/// <summary>
	/// The on-screen rectangle drawn for drag selection.
	/// </summary>
	public RectTransform selectionBox;
	/// <summary>
	/// The context menu rectangle; isSelectionMenuActive tracks whether it is open.
	/// </summary>
	public RectTransform selectionMenu;
	/// <summary>
	/// Current depth in the context menu's submenus.
	/// </summary>
	public int selectionMenuSubMenuLevel;


	// new mouse position
	Vector2 currentMousePosition;


	// for the box selection when dragging left-mouse
	float dragXmin;
	/// <summary>
	/// Bounds of the drag box, kept as min/max pairs so the box is the same whichever corner the
	/// drag started from.
	/// </summary>
	float dragXmax;
	float dragYmin;
	float dragYmax;


	// tempRightClick for contextual menu
	Vector2 tempRightClick;
	// temporary right-click GO
	GameObject tempRightClickGO;

	// Add to Selected Boolean to prevent Double-Add on mouse up
	public bool addSelected;

	// is Context Menu Active
	public bool isSelectionMenuActive;

	// For toggling the "SelectionIsDynamic" Context Menu Item
	public GameObject selectedMenuReserve; // selectedMenu to load back in after commanded crew

	// Crew Bed PLacement Line RectTransform
	public RectTransform crewBedLineRect;
	// Crew Bed Placement Line Spot GameObject
	GameObject crewBedLineSpot;

	// Crew Work Placement Line RectTransform
	RectTransform crewWorkLineRect;
	// Crew Work Placement Line Spot GameObject
	GameObject crewWorkLineSpot;

	// Crew Select Line RectTransform
	RectTransform crewSelectLineRect;
	// Crew Select Line Spot GameObject
	GameObject crewSelectLineSpot;

	// Crew Bed Line New Position
	Vector3 crewBed;
	// Crew Work Line New Position
	Vector3 crewWork;

	// Mouse Position in Screen-Space
	Vector3 newMousePosition;
	// Old Mouse Position in Screen-Space (for mouse delta)
	Vector3 oldMousePosition;

	// x value of mouse position in World-Space
	int x;
	// y value of mouse position in World-Space
	int y;
	// maxX of new TileMap selection in World-Space
	int xMax;
	// maxY of new TileMap selection in World-Space
	int yMax;

	// New Tile Space Position
	Vector2 newTile;
	// Old Tile Space Position (for t3le delta)
	Vector2 oldTile;

	// if "hit" as found an object of interest
	bool hittingObjectOfInterest;

	// th1s stores target from M1dLevel() without target updating every frame
	Vector3 lineTarget;


	/// <summary>
	/// Structures are held by position, not by object reference, so an entry stays comparable
	/// without holding the GameObject.
	/// </summary>
	public List<Vector3> selectedStructures = new List<Vector3>();
	/// <summary>
	/// Created at declaration, so it is empty rather than null before the first selection.
	/// </summary>
	public List<GameObject> selectedCrew = new List<GameObject>();

	// Initial click position used for drag
	Vector2 initialClickPosition = Vector2.zero;


	// The layer to be hit by the raycast
	public LayerMask maskAI = -1;

	// the transform of the "one click boost speed" so that the raycast doesn't continuously execute (freeze) on speed boosting
	public Transform AIcache;


	// mouse position in Screen-Space for raycast 2d
	Vector3 mousePosition;


	// when clicking crew portrait for quick location jump
	GameObject crewToLoadFromControlGroup;

		
	/// <summary>
	/// -1 sets every bit, so every layer is hit until a narrower mask is assigned in the inspector.
	/// </summary>
	public LayerMask maskAnyTileMap = -1;

	/// <summary>
	/// Public so other scripts can read the current tile-map hit point; the old value is kept for
	/// comparison.
	/// </summary>
	public Vector3 newHitAnyTileMapLocation;
	/// <summary>
	/// Previous hit point; compared with the new one to spot a change between frames.
	/// </summary>
	Vector3 oldHitAnyTileMapLocation;

	/// <summary>
	/// Whole-number tile coordinates of the hit point.
	/// </summary>
	int anyTileMapIntX;
	/// <summary>
	/// Whole-number tile Y coordinate of the hit point.
	/// </summary>
	int anyTileMapIntY;

	/// <summary>
	/// Current and previous tile under the mouse; a change between them marks the move onto a new
	/// tile.
	/// </summary>
	Vector2 newAnyTileMapTile;
	/// <summary>
	/// Previous tile under the mouse, compared with the new one each frame.
	/// </summary>
	Vector2 oldAnyTileMapTile;



	// Enemy Ship Active
	public bool enemyShipActive;

	// The mouse is hovering over the EnemyShip
	public bool targeting;



	// the pre-changed line color heading into targeting color
	Color preTargetLineColor;

	// the pre-changed line color heading into mining color
	Color preMiningLineColor;

	// target lines
	List<GameObject> targetLines = new List<GameObject>();

	// stand-in value for an unset Vector3
	Vector3 nullVector3 = new Vector3 (-444.0f, -444.0f, -444.0f);




	// is the format that shows rooms? if not, there is no "name" for the column
	public bool editingShipName;


	// When a Color Type button is selected, all subsequent pre-made color buttons should be limited to the current selection
	public GameObject currentlySelectedColorType;


	// dynamic icon for currently active skill value (will have one here for normal and one for upgraded icons)
	public Sprite skillNormal;
	// dynamic icon for currently active skill value (will have one here for normal and one for upgraded icons)
	public Sprite skillUpgraded;
	// dynamic icon for toggle switches
	public Sprite shipActionOff;
	// dynamic icon for toggle switches
	public Sprite shipActionOn;


	// scale of UI window based off a baseline of 1920/1080 - this must scale other sizing as well as positioning to work best
	float scale;
	// UIHeight / UIWidth is the reference size of the UI Panels and Assets and is a baseline to work with to build the UI
	float uiHeight;
	/// <summary>
	/// Width paired with uiHeight as the reference size.
	/// </summary>
	float uiWidth;

	// total height per panel with all stacked up assets
	float headerHeight;
	/// <summary>
	/// Stacked height of the resource panel.
	/// </summary>
	float resourceHeight;
	/// <summary>
	/// Stacked height of the ship panel.
	/// </summary>
	float shipHeight;

	// distance between stacked UI assets
	float spacer;



	// set how may "rows" for crew Skills Panels can "grow" before cutting off display
	// int will equal half of # that can be used. Uses 2 child's per each open info panel
	public int crewPanelMaxCount; // keep mouse over count. continuously used for mouse-over comparison
	// stop showing 2 more entries for appearing crew panels after X number
	public GameObject crewPanelMouseOverObject; // mouse-over object to compare against cache
	// cache mouse-overed object for crewPanel comparison
	public GameObject crewPanelMouseOverObjectCache;
	// cache child count relative to open crew panel info
	private int crewPanelChildCount;


	// set how may "rows" for task Panels can "grow" before cutting off display
	// int will equal half of # that can be used. Uses 2 child's per each open info panel
	public int taskPanelMaxCount; 
	// cache child count relative to open task panel info
	private int taskPanelChildCount;


	// set how may "rows" for notification Panels can "grow" before cutting off display
	// int will equal half of # that can be used. Uses 2 child's per each open info panel
	public int notificationPanelMaxCount; 
	// cache child count relative to open notification panel info
	private int notificationPanelChildCount;


	// set how may "rows" for structure Panels can "grow" before cutting off display
	// int will equal half of # that can be used. Uses 2 child's per each open info panel
	public int structurePanelMaxCount; // keep mouse over count. continuously used for mouse-over comparison
	// stop showing 2 more entries for appearing structure panels after X number
	public GameObject structurePanelMouseOverObject; // mouse-over object to compare against cache
	// cache mouse-overed object for structurePanel comparison
	public GameObject structurePanelMouseOverObjectCache;
	// cache child count relative to open structure panel info
	private int structurePanelChildCount;



	/// <summary>
	/// Per-job colour objects, one for each crew job colour above.
	/// </summary>
	GameObject GeneralColor;
	GameObject ScienceColor;
	GameObject SystemsColor;
	GameObject EngineerColor;
	GameObject MilitaryColor;
	GameObject CaptainColor;

	/// <summary>
	/// Build-category colour objects, plus the prioritize and remove entries.
	/// </summary>
	GameObject defencesColor;
	GameObject weaponsColor;
	GameObject engineeringColor;
	GameObject furnitureColor;
	GameObject utilityColor;
	GameObject operationsColor;
	GameObject prioritizeColor;
	GameObject removeColor;


	// Panel Resource Metal GameObject
	GameObject textMetal;
	// Panel Resource Food GameObject
	GameObject textFood;
	// Panel Resource Water GameObject
	GameObject textWater;
	// Panel Resource Cargo GameObject
	GameObject textCargo;
	// Panel Resource CPU GameObject
	GameObject textCPU;


	// Panel Crew Title
	GameObject titleCrew;

	// Panel Build Title
	GameObject titleBuild;

	// Panel Color Title
	GameObject titleColor;



	// Panel Resource Shield GameObject
	GameObject textShield;
	// Panel Resource Armor GameObject
	GameObject textArmor;
	// Panel Resource Structure GameObject
	GameObject textStructure;
	// Panel Resource Power GameObject
	GameObject textPower;




	// Panel Target Title
	GameObject titleTarget;
	// Panel Target Shield GameObject
	GameObject textTargetShield;
	// Panel Target Armor GameObject
	GameObject textTargetArmor;
	// Panel Target Structure GameObject
	GameObject textTargetStructure;


	// All of these store various UI text elements for the "Crew" panel so that the text/value can be swapped out as needed without lookup
	GameObject generalText;
	/// <summary>
	/// Crew panel text objects, one per job, in the same order as the counters.
	/// </summary>
	GameObject scienceText;
	GameObject systemsText;
	GameObject engineerText;
	GameObject militaryText;
	GameObject captainText;

	// Crew Images
	GameObject generalImage;
	/// <summary>
	/// Crew panel images, one per job.
	/// </summary>
	GameObject scienceImage;
	GameObject systemsImage;
	GameObject engineerImage;
	GameObject militaryImage;
	GameObject captainImage;

	/// <summary>
	/// Column title, followed by one name object per job.
	/// </summary>
	GameObject titleJobNumber;
	GameObject generalName;
	GameObject scienceName;
	GameObject systemsName;
	GameObject engineerName;
	GameObject militaryName;
	GameObject captainName;

	/// <summary>
	/// Image used as the column title.
	/// </summary>
	GameObject titleJobImage;



	// Panel Header Options GameObject
	GameObject headerImageOptions;
	// Panel Header Camera GameObject
	GameObject headerImageCamera;
	// Panel Header '1' GameObject
	GameObject headerImageC1;
	// Panel Header '2' GameObject
	GameObject headerImageC2;
	// Panel Header '3" GameObject
	GameObject headerImageC3;
	// Panel Header '4' GameObject
	GameObject headerImageC4;
	// Panel Header '5' GameObject
	GameObject headerImageC5;
	// Panel Header '6' GameObject
	GameObject headerImageC6;
	// Panel Header '7' GameObject
	GameObject headerImageC7;
	// Panel Header '8' GameObject
	GameObject headerImageC8;
	// Panel Header '9' GameObject
	GameObject headerImageC9;
	// Panel Header '0' GameObject
	GameObject headerImageC0;


	// Panel Resource Shield GameObject
	GameObject shieldIcon;
	// Panel Resource Armor GameObject
	GameObject armorIcon;
	// Panel Resource Structure GameObject
	GameObject structureIcon;
	// Panel Resource Heat GameObject
	GameObject heatIcon;
	// Panel Resource Accuracy GameObject
	GameObject accuracyIcon;
	// Panel Resource Evade GameObject
	GameObject evadeIcon;
	// Panel Resource Radar GameObject
	GameObject radarIcon;
	// Panel Resource Warp GameObject
	GameObject warpButton;
	// Panel Resource Auto Target GameObject
	GameObject autoTargetButton;
	// Panel Resource Battle Stations GameObject
	GameObject battleStationsButton;
	// Panel Resource Grey Alert GameObject
	GameObject greyAlertButton;
	// Panel Resource Black Alert GameObject
	GameObject blackAlertButton;
	// Panel Code Image GameObject
	GameObject codeImage;


	// Panel Target Shield GameObject
	GameObject targetShieldIcon;
	// Panel Target Armor GameObject
	GameObject targetArmorIcon;
	// Panel Target Structure GameObject
	GameObject targetStructureIcon;
	// Panel Target Heat GameObject
	GameObject targetHeatIcon;
	// Panel Target Accuracy GameObject
	GameObject targetAccuracyIcon;
	// Panel Target Evade GameObject
	GameObject targetEvadeIcon;


	// Panel Resource Shield Recharge GameObject
	GameObject shieldRechargeIcon;
	// Panel Resource Armor Recharge GameObject
	GameObject armorRechargeIcon;
	// Panel Resource Structure Recharge GameObject
	GameObject structureRechargeIcon;
	// Panel Resource Heat Recharge GameObject
	GameObject heatRechargeIcon;


	// Panel Target Shield Recharge GameObject
	GameObject targetShieldRechargeIcon;
	// Panel Target Armor Recharge GameObject
	GameObject targetArmorRechargeIcon;
	// Panel Target Structure Recharge GameObject
	GameObject targetStructureRechargeIcon;
	// Panel Target Heat Recharge GameObject
	GameObject targetHeatRechargeIcon;




	// Panel Resource Shield GameObject
	GameObject shieldBar;
	// Panel Resource Armor GameObject
	GameObject armorBar;
	// Panel Resource Structure GameObject
	GameObject structureBar;
	// Panel Resource Power GameObject
	GameObject powerBar;
	// Panel Resource Cargo GameObject
	GameObject cargoBar;
	// Panel Resource CPU GameObject
	GameObject cpuBar;
	// Panel Resource Heat GameObject
	GameObject heatBar;


	// Panel Target Shield GameObject
	GameObject targetShieldBar;
	// Panel Target Armor GameObject
	GameObject targetArmorBar;
	// Panel Target Structure GameObject
	GameObject targetStructureBar;
	// Panel Target Heat GameObject
	GameObject targetHeatBar;


	// Panel Resource Cargo GameObject
	GameObject cargoIcon;
	// Panel Resource CPU GameObject
	GameObject cpuIcon;
	// Panel Resource Power GameObject
	GameObject powerIcon;


	// Panel Resource Shield GameObject
	GameObject shieldBackground;
	// Panel Resource Armor GameObject
	GameObject armorBackground;
	// Panel Resource Structure GameObject
	GameObject structureBackground;
	// Panel Resource Cargo GameObject
	GameObject cargoBackground;
	// Panel Resource CPU GameObject
	GameObject cpuBackground;
	// Panel Resource Power GameObject
	GameObject powerBackground;
	// Panel Resource Heat GameObject
	GameObject heatBackground;


	// Panel Target Shield GameObject
	GameObject targetShieldBackground;
	// Panel Target Armor GameObject
	GameObject targetArmorBackground;
	// Panel Target Structure GameObject
	GameObject targetStructureBackground;
	// Panel Target Heat GameObject
	GameObject targetHeatBackground;


	// Panel Research Engineering GameObject
	GameObject researchEngineering;
	// Panel Research Utility GameObject
	GameObject researchUtility;
	// Panel Research Operations GameObject
	GameObject researchOperations;
	// Panel Research Weapons GameObject
	GameObject researchWeapons;
	// Panel Research Defences GameObject
	GameObject researchDefences;

	// Panel Resource Metal GameObject
	GameObject imageMetal;
	// Panel Resource Gold GameObject
	GameObject imageGold;
	// Panel Resource Silicon GameObject
	GameObject imageSilicon;
	// Panel Resource Food GameObject
	GameObject imageFood;
	// Panel Resource Water GameObject
	GameObject imageWater;
	// Panel Resource Credit GameObject
	GameObject imageCredit;

	// Panel Resource Metal Text GameObject
	GameObject imageMetalText;
	// Panel Resource Gol Text GameObject
	GameObject imageGoldText;
	// Panel Resource Silicon Text GameObject
	GameObject imageSiliconText;
	// Panel Resource Food Text GameObject
	GameObject imageFoodText;
	// Panel Resource Water Text GameObject
	GameObject imageWaterText;
	// Panel Resource Credit Text GameObject
	GameObject imageCreditText;

	/// <summary>
	/// A multiplier above 1.
	/// </summary>
	float structurePowerToggleHighlight = 1.5f;


	// these are "open"
	GameObject ColorPreset1;
	GameObject ColorPreset2;
	GameObject ColorPreset3;
	GameObject ColorPreset4;
	GameObject ColorPreset5;
	GameObject ColorPreset6;
	GameObject ColorPreset7;
	GameObject ColorPreset8;
	GameObject ColorPreset9;
	GameObject ColorPreset10;

	// parent of the ColorSelectionButtons
	public GameObject ColorSelectionButtonsParent;



	/// <summary>
	/// Fractions below 1; with 0.6 for bars and 0.3 for bar backgrounds, a background comes out at
	/// half the bar's value.
	/// </summary>
	float iconBrightness = 0.6f;
	/// <summary>
	/// Brightness used for the bars.
	/// </summary>
	float barBrightness = 0.6f;
	/// <summary>
	/// Brightness used for the bar backgrounds.
	/// </summary>
	float barBackground = 0.3f;


	// To control which ResearchPanel is showing
	public string researchType;
	// for code optimization in update()
	private string researchTypeCache;
	// for updating the research bar max for sliders every frame
	private float researchMax;


	// Copy / Paste seed storage
	List<string> listOfSeeds = new List<string>();


	// call this from ES2 Load when a game has been loaded to prevent errors for certain values being null with certain objects etc
	public bool gameLoadedActivateMouseUIStuff;


	// System for Testing Build Values
	public bool shitTestPrint;
	/// <summary>
	/// Private companion to the public test flag above.
	/// </summary>
	bool runTest;


	// is the information window of one structure open (reopened when that structure is repaired)
	public bool isStructureTooltipActive;
	// name of the structure set (StructureInfo.structureName) the open window belongs to
	public string structurePartTooltipName;
	// tile of the structure the open window shows
	public Vector2 structurePartVector2Position;

}
