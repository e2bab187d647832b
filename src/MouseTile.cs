/*
 * Turns mouse and key input into build plans on the grid of the sibling Tiles component; the
 * static ManagerJobs.buildSelection string picks the tool, and null means build mode is off. Each
 * frame, Update maps the cursor to a clamped tile x,y. On a new tile it calls verifyTile, which
 * sets canBuild and, mid-drag, marks tiles into dragSelection through per-tile flags and toBecome.
 * A click runs a special tool, calls placeStructure, or starts dragBuild for Hull, Floor, Remove
 * and Prioritize. Release commits the drag to ManagerJobs, the right-click binding cancels it, and
 * updateSelectorGraphic redraws the preview quad.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Unity adds a Tiles component to this GameObject if it is missing; every
/// GetComponent&lt;Tiles&gt;() call below reads the grid from this object, while
/// TileMap.GetComponent&lt;Tiles&gt;() reads the one on the object found by name in Start.
/// </summary>
[RequireComponent (typeof(Tiles))]
public class MouseTile : MonoBehaviour {
	//objects
	private GameObject Manager;
	/// <summary>
	/// Found by name in Start; used for the Tiles lookups in the special tools, the Structures
	/// research and uniqueness checks, and as the argument passed to ManagerJobs.
	/// </summary>
	private GameObject TileMap;
	/// <summary>
	/// May be null if no such object exists; the menu-hover block at the end of Update checks for
	/// null before each use.
	/// </summary>
	private GameObject DetectionPanel;

	//positions and checks for current location of transitions
	public Transform selectionQuad;
	private int selectionQuadOffset;
	public LayerMask maskTileMap = -1; //The layers to ray cast against
	public LayerMask maskGUI = -1; //The layers to ray cast against
	/// <summary>
	/// Read here to block mouse-down, tile tracking, dragBuild and rotation while the cursor is
	/// over the menu; it is static, so every instance shares it.
	/// </summary>
	public static bool isHittingMenu = false; //this blocks manager location stuff
	private bool hittingTileMap = false; //used for if you can place things down
	/// <summary>
	/// Hovered tile after edge clamping; placeStructure, dragBuild, getNeighbours and the sound
	/// positions all read these fields rather than taking parameters.
	/// </summary>
	public int x;
	public int y;
	/// <summary>
	/// The new/old pairs cache the last world point and tile so the expensive tile checks in Update
	/// run only when the cursor actually moves to another tile; resetBuildCheck deliberately makes
	/// each pair differ to force a recheck.
	/// </summary>
	private Vector3 newHitTileMapLocation;
	private Vector3 oldHitTileMapLocation;
	private Vector2 newTile;
	private Vector2 oldTile;

	/// <summary>
	/// Set on left press only when not over the menu, cleared on release and on the right-click
	/// binding; while true, moving onto a new tile re-runs dragBuild or placeStructure.
	/// </summary>
	private bool isLeftMouseDown;
	/// <summary>
	/// Latch so the click branch in Update runs once per press; reset on release, on the
	/// right-click binding, and when the hovered tile changes while the button is held.
	/// </summary>
	private bool isLeftMouseSentCommand = false;
	/// <summary>
	/// True when the clamped tile lies within edgeBuffer of the border; the click branch refuses to
	/// act while it is set.
	/// </summary>
	private bool isEdge = false;
	/// <summary>
	/// Result of the latest verifyTile call; gates the click branch and placeStructure, and picks
	/// the preview colour in updateMeshColor.
	/// </summary>
	private bool canBuild = false;
	public bool isDragBuilding = false; //only does selection box when you hold on button down
	/// <summary>
	/// Colour applied to every preview vertex in updateMeshColor, chosen from the tool and
	/// canBuild.
	/// </summary>
	private Color selectorColor;
	public Color canBuildColor; //set in editor
	public Color cantBuildColor; //set in editor
	/// <summary>
	/// Chosen at drag start from the tile under the cursor: starting on empty space makes the Hull
	/// drag mark only empty tiles, starting on Floor marks only floor tiles; any other start tile
	/// keeps the previous value.
	/// </summary>
	public string buildHullFromType = "Space";

	//tile and mesh making
	private int tileResolution = 32;
	/// <summary>
	/// Highest valid grid index on each axis, used by the edge clamp in Update.
	/// </summary>
	int xMax;
	int yMax;
	private Mesh mesh;
	/// <summary>
	/// Size of one atlas cell and of one pixel in UV units, set in Start. Example: a 512-pixel-wide
	/// texture gives 512/32 = 16 cells, so texLocX = 1/16 = 0.0625 and offsetx = 1/512.
	/// </summary>
	float texLocX;
	float texLocY;
	float offsetx;
	float offsety;
	/// <summary>
	/// The mesh actually rendered by selectionQuad; updateMesh writes the built lists into it.
	/// </summary>
	private Mesh selectorMesh;
	/// <summary>
	/// Geometry buffers filled by generateMesh and copied into selectorMesh by updateMesh;
	/// clearMesh replaces them with new empty lists before each rebuild.
	/// </summary>
	private List<Vector3> newVertices = new List<Vector3>();
	private List<int> newTriangles = new List<int>();
	private List<Vector2> newUV = new List<Vector2>();
	/// <summary>
	/// Number of quads already appended; each quad's first vertex index is squareCount*4, so it
	/// must return to 0 in clearMesh before a new mesh is generated.
	/// </summary>
	int squareCount;
	int uvLocation;
	/// <summary>
	/// One colour per preview vertex, sized from the mesh's vertex count in updateMeshColor.
	/// </summary>
	public Color[] colorsSelectorQuad;
	/// <summary>
	/// Atlas cell of the preview's first quad; generateMesh offsets it by each quad's grid
	/// position.
	/// </summary>
	private Vector2 originTexture = new Vector2();
	/// <summary>
	/// Assigning this position is how every branch of Update hides the preview quad.
	/// </summary>
	Vector3 hidden = new Vector3(-200,0,-200); //location of offscreen quad

	//selection stuffs
	List<Vector2> dragSelection = new List<Vector2>();
	/// <summary>
	/// Tile coordinates collected during release that become ManagerJobs.addJob calls after the
	/// loop.
	/// </summary>
	List<Vector2> tempJobList = new List<Vector2>();
	/// <summary>
	/// Footprint of the structure being placed: x,y of each tile plus the rotation in z; element 0
	/// becomes the anchor that every part's structureParts points to.
	/// </summary>
	List<Vector3> tileList = new List<Vector3>();
	//check neighbours
	string left;
	string right;
	string up;
	string down;
	string upleft;
	string upright;
	string downleft;
	string downright;
	string leftToBecome;
	string rightToBecome;
	string upToBecome;
	string downToBecome;
	string upleftToBecome;
	string uprightToBecome;
	string downleftToBecome;
	string downrightToBecome;
	string leftStructureType;
	string rightStructureType;
	string upStructureType;
	string downStructureType;
	string upleftStructureType;
	string uprightStructureType;
	string downleftStructureType;
	string downrightStructureType;
	/// <summary>
	/// Cycled by the rotation keys in Update; CaptainsChair, CommsArray and Radar toggle between 0
	/// and 2, HullBrace runs 0 to 4 and the rest 0 to 3.
	/// </summary>
	public int selectorRotation = 0; //1 = 90 degrees ccw, 2 = 180 degrees ccw, 3 = 270 degrees ccw
	/// <summary>
	/// Footprint in tiles from getOriginDetails; decides the quad offset in Update and the tile
	/// list in placeStructure.
	/// </summary>
	public Vector2 selectorScale;

	//drag build
	Vector2 currentDistance;
	Vector2 oldDistance;
	/// <summary>
	/// Tiles this close to the border are clamped and cannot be built on. With xMax = 99, a cursor
	/// at x = 2 clamps to 5 and x = 97 clamps to 94, and only x from 6 to 93 is buildable.
	/// </summary>
	int edgeBuffer = 5;

	/// <summary>
	/// Remembers whether the cursor was over the menu last frame so entering and leaving the menu
	/// each run their DetectionPanel calls once.
	/// </summary>
	private bool hittingMenuToggle = false;

	/// <summary>
	/// Anchor tile of the current drag, set on the click that starts it.
	/// </summary>
	int startX;
	int startY;
	int updateX;
	int updateY;

	//check to see if things are already under way
	public bool gameLoadedActivateMouseTileStuff = false; //This will activate the middle of the Update function when gameloads

	//state of the tile being verified
	string tileType;
	string toBecome;
	string structureType;
	bool haveSpaceNeighbour;
	bool haveFloorDirectNeighbour;
	bool haveTechnicalFloorDirectNeighbour;
	bool haveHullCornerNeighbour;
	bool inDragSelection;
	bool inDragSelectionRemove;

	/// <summary>
	/// Caches scene objects by name and derives the atlas constants; needs a Renderer whose shared
	/// material has a main texture, and the selection quad's MeshFilter.
	/// </summary>
	void Start () {
		Manager = GameObject.Find ("Manager");
		TileMap = GameObject.Find ("TileMap");
		DetectionPanel = GameObject.Find ("Detection panel");

		// size_x - 1 and size_y - 1 turn grid sizes into highest indices, e.g. a 100-wide grid
		// gives xMax = 99.
		xMax = GetComponent<Tiles>().size_x - 1;
		yMax = GetComponent<Tiles>().size_y - 1;
		// width/tileResolution is integer division, so a texture width that is not a multiple of
		// 32 drops the partial cell before the reciprocal is taken.
		texLocX = 1f / (GetComponent<Renderer>().sharedMaterial.mainTexture.width/tileResolution);
		texLocY = 1f / (GetComponent<Renderer>().sharedMaterial.mainTexture.height/tileResolution);
		offsetx = 1f / GetComponent<Renderer>().sharedMaterial.mainTexture.width;
		offsety = 1f / GetComponent<Renderer>().sharedMaterial.mainTexture.height;

		// MeshFilter.mesh gives this quad its own mesh instance, so rebuilding it does not touch
		// other objects sharing the asset.
		selectorMesh = selectionQuad.GetComponent<MeshFilter> ().mesh;
	}

	// Update is called once per frame
	void Update () {
		//these are for click click commands
		if (gameLoadedActivateMouseTileStuff == true && Input.GetMouseButtonDown(0) && !isHittingMenu) {
			// The press is recorded only when not over the menu, so a drag cannot begin on a menu
			// click.
			isLeftMouseDown = true;
		}
		// Release is tracked even over the menu, so a drag ended over the menu still stops.
		if (gameLoadedActivateMouseTileStuff == true && Input.GetMouseButtonUp(0)) {
			isLeftMouseDown = false;
		}
		// Fires once per press: needs the cursor inside mouseOverTileMap's bounds, off the menu,
		// not on an edge tile, and the latch not yet set.
		if (gameLoadedActivateMouseTileStuff == true && Input.GetMouseButtonDown(0) && mouseOverTileMap() && !isHittingMenu && !isEdge && !isLeftMouseSentCommand) { //clickclick
			isLeftMouseSentCommand = true;

			// The special tools act at once on the hovered tile and do not read canBuild.
			if (ManagerJobs.buildSelection == "Fire") {
				// Fire and Damage need a tile or structure present; empty space is ignored.
				if (TileMap.GetComponent<Tiles>().tiles[x, y].structureType != null || TileMap.GetComponent<Tiles>().tiles[x, y].tileType != null) {
					GetComponent<Tiles>().startFire(x, y, "Random");
				}
			} else if (ManagerJobs.buildSelection == "Damage") {
				if (TileMap.GetComponent<Tiles>().tiles[x, y].structureType != null || TileMap.GetComponent<Tiles>().tiles[x, y].tileType != null) {
					GetComponent<Tiles>().updateTileHP(x, y, -2, true, true);
				}
			} else if (ManagerJobs.buildSelection == "Dirt") {
				// Dirt only lands on a bare Floor tile with no structure.
				if (TileMap.GetComponent<Tiles>().tiles[x, y].structureType == null && TileMap.GetComponent<Tiles>().tiles[x, y].tileType == "Floor") {
					GetComponent<Tiles>().increaseDirtValue(x, y);
				}
			} else if (ManagerJobs.buildSelection == "Work") {
				if (TileMap.GetComponent<Tiles>().tiles[x, y].toBecome != null) { //if something isPlanned, give it a workJob
					Manager.GetComponent<ManagerJobs>().workJob(x, y, 4f, TileMap);
				}
			} else if (canBuild == true && ManagerJobs.buildSelection != null) {
				// These four tools mark rectangles; all other tools place one structure per click.
				if (ManagerJobs.buildSelection == "Hull" || ManagerJobs.buildSelection == "Floor" ||
					ManagerJobs.buildSelection == "Remove" || ManagerJobs.buildSelection == "Prioritize") { //if we're considering doing drag build
					// The tile under the press fixes which tiles the whole Hull drag may mark,
					// through buildHullFromType.
					if (ManagerJobs.buildSelection == "Hull") {
						//if space draw a hull/space/whatever, if floor draw a hull
						if (GetComponent<Tiles>().tiles[x, y].tileType == null) {
							buildHullFromType = "Space";
						} else if (GetComponent<Tiles>().tiles[x, y].tileType == "Floor") {
							buildHullFromType = "Floor";
						}
					}
					// Order matters: the anchor and an empty list must exist before verifyTile
					// marks the start tile, and dragBuild then covers any extent already reached.
					isDragBuilding = true; //for start of drag
					startX = x;
					startY = y;
					dragSelection.Clear();
					verifyTile(x, y);
					dragBuild();
				} else { //otherwise just build stuff
					placeStructure();
				}
			}
		}
		// Release commits whatever the drag marked, then resets the tile cache so the next frame
		// rechecks the hovered tile.
		if (gameLoadedActivateMouseTileStuff == true && Input.GetMouseButtonUp(0)) {
			isLeftMouseSentCommand = false;
			if (ManagerJobs.buildSelection != null) {
				// canBuild is cleared before the redraw so the preview shows the cannot-build
				// colour until verifyTile runs again.
				canBuild = false;
				updateSelectorGraphic ();
				if (isDragBuilding) {
					tempJobList.Clear();
					// Walks backwards; each tile's selection flags are cleared before its
					// tool-specific handling, and textures are refreshed last so they reflect the
					// final flags.
					for (int i = dragSelection.Count - 1; i >= 0; i--) {
						//change every structure's texture
						if (GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].structureParts.Count > 0) {
							foreach (Vector3 cSP in GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].structureParts) {
								//this is like for door and powerslot structures that apply to 2 tiles
								GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].inDragSelection = false;

							}
						} else {
							GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].inDragSelection = false;
						}
						//do different stuff based on tool
						if (GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].inDragSelectionRemove == true) { //remove tool
							// A tile still planned as Remove: either it was set so by this drag,
							// or it was already set before and carries inDragSelectionRemove2.
							if (GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].toBecome == "Remove") { //starts off as remove
								// Already-removing tiles: a structure calls powerStructure with
								// true on its anchor part and sets removeJob; a single tile keeps
								// inDragSelectionRemove2 and gets removeJob, and removeJobs after
								// the loop receives this object.
								if (GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].inDragSelectionRemove2 == true) { //wanna stop FUTURE removal
									if (GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].structureParts.Count > 0) {
										int currX = (int)GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].structureParts [0].x;
										int currY = (int)GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].structureParts [0].y;
										GetComponent<Tiles> ().tiles [currX, currY].removeJob = true; //make sure if people have started decon, new jockeys don't come get them
										GetComponent<Structures> ().powerStructure (currX, currY, GetComponent<Tiles> ().tiles [currX, currY].structureType, true, "untoggle remove");
									} else {
										GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].inDragSelectionRemove2 = true;
										GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].removeJob = true; //make sure if people have started decon, new jockeys don't come get them
									}
								} else { //wants to remove jobs that AREN't already removal
									if (GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].structureParts.Count >  0) {
										int currX = (int)GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].structureParts [0].x;
										int currY = (int)GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].structureParts [0].y;
										tempJobList.Add (new Vector2 (currX, currY));
										GetComponent<Structures> ().powerStructure (currX, currY, GetComponent<Tiles> ().tiles [currX, currY].structureType, false, "add to remove i think");
									} else {
										tempJobList.Add (new Vector2 ((int)dragSelection [i].x, (int)dragSelection [i].y));
									}
								}
							} else { //starts off as not remove
								if (GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].toBecome != null) {
									GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].removeJob = true; //make sure if people have started construction, new jockeys don't come get them
									if (GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].structureParts.Count > 1) {	
										GetComponent<Tiles> ().tiles [(int)GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].structureParts [0].x
											, (int)GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].structureParts [0].y].removeJob = true; //make sure if people have started construction, new jockeys don't come get them
									}
								}
								// An existing Hull tile with nothing planned also gets removeJob.
								if (GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].tileType == "Hull") {
									if (GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].toBecome == null) {								
										GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].removeJob = true;
									}
								}
							}
							// The remove flag is cleared on every part so a later drag can select
							// these tiles again.
							if (GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].structureParts.Count > 0) {
								foreach (Vector3 cSP in GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].structureParts) {
									//this is like for door and powerslot structures that apply to 2 tiles
									GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].inDragSelectionRemove = false;
								}
							} else {
								GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].inDragSelectionRemove = false;
							}
						} else if (ManagerJobs.buildSelection == "Prioritize") {
							if (GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].structureParts.Count > 0) {
								TileMap.GetComponent<Structures> ().structure [0].prioritizeJobList.Add (GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].structureParts [0]);
							} else {
								TileMap.GetComponent<Structures> ().structure [0].prioritizeJobList.Add (dragSelection [i]);
							}
							Manager.GetComponent<ManagerJobs> ().prioritizeJobs = true;
						} else { //not remove tool
							//add jobs to temp list
							tempJobList.Add (new Vector2 ((int)dragSelection [i].x, (int)dragSelection [i].y));
						}
						//update textures last
						if (GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].structureParts.Count > 0) {
							foreach (Vector3 cSP in GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].structureParts) {
								GetComponent<Tiles> ().updateTexture ((int)cSP.x, (int)cSP.y, false, "lifting up mousebutton0 structure (exc. hull cnr)");
							}
						} else {
							if (GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].tileType == null && 
								GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].toBecome == null && 
								GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].structureType == null) {
								//don't lift a nonexistant space tile
							} else {
								GetComponent<Tiles> ().updateTexture ((int)dragSelection [i].x, (int)dragSelection [i].y, false, "lifting up mousebutton0 single tile");
							}
						}
					}
					// Called once after the loop so ManagerJobs sees all flags this release set.
					if (ManagerJobs.buildSelection == "Remove") {
						Manager.GetComponent<ManagerJobs> ().removeJobs (this.gameObject);
					}

					//add since i'm not doing an update for all buildings
					tempJobList.Reverse();
					foreach (Vector2 pair in tempJobList) {

						Manager.GetComponent<ManagerJobs> ().addJob ((int)pair.x, (int)pair.y, this.gameObject);
					}

					isDragBuilding = false;
					// One full mesh rebuild after all per-tile texture changes, rather than one
					// per tile.
					GetComponent<Tiles> ().updateTileMesh("All");
				}
				// Forces the tile checks to run next frame even if the cursor has not moved.
				resetBuildCheck();
			}
		}
		// Uses the configurable key binding at index 1; mid-drag it only cancels the drag,
		// otherwise it also leaves build mode.
		if (gameLoadedActivateMouseTileStuff == true && Input.GetKeyUp(Manager.GetComponent<ManagerOptions>().keyBinds[1])) { //Right click to disengage build mode
			isLeftMouseDown = false;
			// Build mode is left only when no drag is running, so the first press during a drag
			// cancels the drag and a second press exits.
			if ((ManagerJobs.buildSelection != null) && !isDragBuilding) {
				//if not hitting menu then put back to full menu
				if (ManagerJobs.buildSelection == "Prioritize" || ManagerJobs.buildSelection == "Remove") {
					Manager.GetComponent<MouseUI> ().updateBuildMenu (Manager.GetComponent<MouseUI> ().buildMenuSubmenuMode, "test");
				} else {
					Manager.GetComponent<MouseUI> ().clearBuildSubmenu (false, "right click from mousetile");
				}
				// Null buildSelection turns build mode off for every check below; clearMesh
				// empties the preview buffers.
				ManagerJobs.buildSelection = null;
				clearMesh ();
				//get rid of highlighted selection
			}
			if (isLeftMouseSentCommand) {
				isLeftMouseSentCommand = false;
			}
			if (isDragBuilding) {
				// clearDragBuild restores the flags and plans the drag wrote before they can be
				// committed.
				clearDragBuild ();
			}
			resetBuildCheck ();
			GameObject.Find("Job count").GetComponent<MouseUI>().updateJobCount(); //when you exist build mode, there's sometimes extra jobs called
		}
		if (gameLoadedActivateMouseTileStuff == true && !ManagerMenu.mainMenuActive) { //don't hit buttons if ur at main menu
			// Key bindings 30 and 31 rotate the selector one way or the other; only the listed
			// selections react.
			if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[30]) || Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[31])) { //rotating selector
				if (!isHittingMenu && ManagerJobs.buildSelection != null) {
					if (ManagerJobs.buildSelection == "Hull" || ManagerJobs.buildSelection == "Chair" || ManagerJobs.buildSelection == "CaptainsChair" || ManagerJobs.buildSelection == "MTable" || ManagerJobs.buildSelection == "Bed" ||
						ManagerJobs.buildSelection == "MCrate" || ManagerJobs.buildSelection == "HullCorner" || ManagerJobs.buildSelection == "Food" || ManagerJobs.buildSelection == "MPlant" ||
						ManagerJobs.buildSelection == "NavigationConsole" || ManagerJobs.buildSelection == "RadarConsole" || ManagerJobs.buildSelection == "TargetingConsole" ||
						ManagerJobs.buildSelection == "ShieldConsole" || ManagerJobs.buildSelection == "MArmorPlate" || ManagerJobs.buildSelection == "CommunicationsConsole" ||
						ManagerJobs.buildSelection == "HeatConsole" || ManagerJobs.buildSelection == "ArmorConsole" || ManagerJobs.buildSelection == "ResearchConsole" ||
						ManagerJobs.buildSelection == "MiningConsole" || ManagerJobs.buildSelection == "MHeatSink" || ManagerJobs.buildSelection == "CommsArray" || ManagerJobs.buildSelection == "Radar" ||
						ManagerJobs.buildSelection == "MSolar" || ManagerJobs.buildSelection == "HullBrace")  { //selector types that can be rotated
						// Forward rotation. Hull at 0 becomes HullCorner; CaptainsChair,
						// CommsArray and Radar toggle 0 and 2; HullBrace counts to 4 and others to
						// 3, then wrap to 0, with HullCorner turning back into Hull. Example: Hull
						// 0 → HullCorner 0 → 1 → 2 → 3 → Hull 0.
						if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[30])) {
							if (selectorRotation == 0 && ManagerJobs.buildSelection == "Hull") {
								ManagerJobs.buildSelection = "HullCorner";
							} else if (ManagerJobs.buildSelection == "CaptainsChair" || ManagerJobs.buildSelection == "CommsArray" || ManagerJobs.buildSelection == "Radar") {
								if (selectorRotation == 0) {
									selectorRotation = 2;
								} else {
									selectorRotation = 0;
								}
							} else {
								if (ManagerJobs.buildSelection == "HullBrace" && selectorRotation < 4) {
									selectorRotation++;
								} else if (selectorRotation < 3) {
									selectorRotation++;
								} else {
									selectorRotation = 0;
									if (ManagerJobs.buildSelection == "HullCorner") {
										ManagerJobs.buildSelection = "Hull";
									}
								}
							}
						} else if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[31])) {
							if (selectorRotation == 0 && ManagerJobs.buildSelection == "HullCorner") {
								ManagerJobs.buildSelection = "Hull";
								selectorRotation = 0;
							} else if (ManagerJobs.buildSelection == "CaptainsChair") {
								if (selectorRotation == 0) {
									selectorRotation = 2;
								} else {
									selectorRotation = 0;
								}
							} else {
								if (selectorRotation > 0) {
									selectorRotation--;
								} else {
									if (ManagerJobs.buildSelection == "HullBrace") {
										selectorRotation = 4;
									} else {
										selectorRotation = 3;
									}
									if (ManagerJobs.buildSelection == "Hull") {
										ManagerJobs.buildSelection = "HullCorner";
									}
								}
							}
						}
						// Redraws the preview for the new rotation and resets the tile cache so
						// verifyTile judges the same tile again with the new rotation.
						updateSelectorGraphic ();
						resetBuildCheck ();
					}
				}
			}
		}

		//check what tile to hit, don't include != null comparisons in the Update function to save on garbage collection
		if (gameLoadedActivateMouseTileStuff == true && !isHittingMenu && ManagerJobs.buildSelection != null && !ManagerMenu.mainMenuActive) { //buildSelection being null means build mode is off
			newHitTileMapLocation = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if (newHitTileMapLocation != oldHitTileMapLocation) { //get rid of constant tripping of tile comparison loops, should speed up game a bit
				oldHitTileMapLocation = newHitTileMapLocation;
				// FloorToInt maps a world x of 12.7 to tile 12 and -0.3 to -1; the edge clamp
				// below then lifts negatives to edgeBuffer.
				x = Mathf.FloorToInt(Camera.main.ScreenToWorldPoint(Input.mousePosition).x);
				y = Mathf.FloorToInt(Camera.main.ScreenToWorldPoint(Input.mousePosition).z);
				newTile = new Vector2(x, y);
				// Compared before clamping, so moving between two positions that clamp to the same
				// edge tile still re-runs the checks.
				if (newTile != oldTile) {
					oldTile = newTile;
					//if it's an edge, clamp it
					if (x <= edgeBuffer || y <= edgeBuffer || x >= (xMax - edgeBuffer) || y >= (yMax - edgeBuffer)) {
						if (x <= edgeBuffer) {
							x = edgeBuffer;
						}
						if (y <= edgeBuffer) {
							y = edgeBuffer;
						}
						if (x >= (xMax - edgeBuffer)) {
							x = xMax - edgeBuffer;
						}
						if (y >= (yMax - edgeBuffer)) {
							y = yMax - edgeBuffer;
						}
					}
					// Moving to a new tile while the button is held clears the click latch.
					if (isLeftMouseDown == true) {
						isLeftMouseSentCommand = false;
					}

					//edge tiles can't be built on
					if ((x <= edgeBuffer || y <= edgeBuffer || x >= (xMax - edgeBuffer) || y >= (yMax - edgeBuffer))) {
						isEdge = true;
						canBuild = false;
					} else {
						isEdge = false;
					}
					//verify that the current tile can receive the update, prevent it from repetitive drag updates
					if (ManagerJobs.buildSelection != null) {
						// verifyTile runs before dragBuild or placeStructure so they read a fresh
						// canBuild for this tile. Holding the button with a single-tile tool
						// places on each tile crossed.
						verifyTile(x, y);
						if (isLeftMouseDown == true) {
							if (isDragBuilding == true) { //rebuild, etc in real time for mouse movement over tiles
								dragBuild();
							} else if (isDragBuilding == false) { //just build if not drag
								placeStructure();
							}
						}
					}
					//update selection
					if (ManagerJobs.buildSelection != null && canBuild == true && ManagerJobs.buildSelection != "Remove") {
						if (!isDragBuilding && selectorScale.x < 3 && selectorScale.y < 3) {
							selectionQuad.transform.position = new Vector3 (x, 25, y + 1);
							
						} else if (!isDragBuilding && selectorScale.x < 3 && selectorScale.y >= 3) {
							selectionQuad.transform.position = new Vector3 (x, 25, y);
							
						} else if (!isDragBuilding && selectorScale.x == 3) {
							selectionQuad.transform.position = new Vector3 (x - 1, 25, y);
							
						} else if (!isDragBuilding && selectorScale.x >= 3) {
							selectionQuad.transform.position = new Vector3 (x - 1, 25, y - 1);
							
						} else {
							// During a drag the footprint preview is hidden; the rectangle is
							// shown through tile textures instead.
							selectionQuad.transform.position = hidden;
						}
					}
					updateSelectorGraphic();
				}
			}
			// && binds tighter than ||, so the quad follows the raw cursor either when build mode
			// is on, the tile is not buildable and no drag runs, or always for Remove and
			// Prioritize; subtracting half the footprint centres it.
			if (ManagerJobs.buildSelection != null && canBuild == false && !isDragBuilding || (ManagerJobs.buildSelection == "Remove" || ManagerJobs.buildSelection == "Prioritize")) {
				selectionQuad.transform.position = new Vector3 (Camera.main.ScreenToWorldPoint(Input.mousePosition).x - selectorScale.x/2,
					25, Camera.main.ScreenToWorldPoint(Input.mousePosition).z + 1 - selectorScale.y/2);
			}
			// Hull drags also hide the quad whenever the hovered tile cannot take a hull.
			if (ManagerJobs.buildSelection == null || ((ManagerJobs.buildSelection == "Hull") && isDragBuilding && canBuild == false)) {
				selectionQuad.transform.position = hidden;
			}
		} else if (gameLoadedActivateMouseTileStuff == true) {
			// Outside build mode, over the menu or on the main menu the quad is hidden.
			selectionQuad.transform.position = hidden;
		}

		//tell DetectionPanel if the mouse is over the menu
		if (gameLoadedActivateMouseTileStuff == true && isHittingMenu && !hittingMenuToggle) {
			hittingMenuToggle = true;
			if (DetectionPanel != null) {
				DetectionPanel.GetComponent<MouseUI>().stopAssigningBedWork() ;
				if (DetectionPanel.GetComponent<MouseUI>().targeting) {
					DetectionPanel.GetComponent<MouseUI>().clearTargetLines("hit menu");
				}
			}
		} else if (gameLoadedActivateMouseTileStuff == true && !isHittingMenu && hittingMenuToggle) {
			// Runs once on leaving the menu: redraws the target lines if targeting is still
			// active.
			hittingMenuToggle = false;
			if (DetectionPanel != null && DetectionPanel.GetComponent<MouseUI>().targeting) {
				DetectionPanel.GetComponent<MouseUI>().createTargetLines();
			}
		}

	}

	/// <summary>
	/// Tests the cursor's world x and z against fixed inclusive bounds; these bounds do not depend
	/// on xMax or yMax.
	/// </summary>
	private bool mouseOverTileMap () {

		if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x >= 1 && 
			Camera.main.ScreenToWorldPoint(Input.mousePosition).x <= 116 && 
			Camera.main.ScreenToWorldPoint(Input.mousePosition).z >= 1 && 
			Camera.main.ScreenToWorldPoint(Input.mousePosition).z <= 139) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Plans one structure at the hovered tile: builds the footprint list, writes structureParts
	/// and toBecome on every part, redraws them, and queues one job. Update also calls it on each
	/// new tile while the button is held.
	/// </summary>
	public void placeStructure () { //this is by left mouse button click
		// Drag tools are refused here, so they are never planned one tile at a time.
		if (canBuild == true && ManagerJobs.buildSelection != "Hull" && ManagerJobs.buildSelection != "Floor" &&
			ManagerJobs.buildSelection != "Prioritize" && ManagerJobs.buildSelection != "Remove") { //stuff like floors can only be done by dragging
			Manager.GetComponent<ManagerAudio>().playSoundPlanBuilding(new Vector3(x+0.5f, 0, y+0.5f));
			//store all the tiles needed for the selectionsize + selectonrotation for corners
			tileList.Clear();
			// On a HullCorner tile the rotation is taken from the z of its first structure part,
			// overriding the selector.
			if (GetComponent<Tiles>().tiles[x, y].tileType == "HullCorner") {
				selectorRotation = (int)GetComponent<Tiles>().tiles[x, y].structureParts [0].z;
			}
			// The hovered tile goes in first, so it is the anchor unless a rotation below inserts
			// another tile ahead of it.
			tileList.Add(new Vector3(x, y, selectorRotation));
			if (selectorScale != new Vector2 (1, 1)) {
				// Two-tile pieces: rotations 0 and 2 add the tile above, 1 and 3 the tile to the
				// right. For 2 and 3 it is inserted at index 0 and becomes the anchor, e.g. a Bed
				// at (10,20) with rotation 2 gives [(10,21),(10,20)] and the job goes to (10,21).
				if (selectorScale == new Vector2(1,2) || selectorScale == new Vector2(2,1)) {
					if (selectorRotation == 0) {
						tileList.Add (new Vector3 (x, y+1, selectorRotation));
					}
					if (selectorRotation == 1) {
						tileList.Add (new Vector3 (x+1, y, selectorRotation));
					}
					if (selectorRotation == 2) {
						tileList.Insert (0, new Vector3 (x, y+1, selectorRotation));
					}
					if (selectorRotation == 3) {
						tileList.Insert (0, new Vector3 (x+1, y, selectorRotation));
					}
				} else if (selectorScale == new Vector2(2,2)) {
					tileList.Add (new Vector3 (x, y+1, selectorRotation));
					tileList.Add (new Vector3 (x+1, y+1, selectorRotation));
					tileList.Add (new Vector3 (x+1, y, selectorRotation));
				} else if (selectorScale == new Vector2(2,3)) {
					tileList.Add (new Vector3 (x, y+1, selectorRotation));
					tileList.Add (new Vector3 (x+1, y+1, selectorRotation));
					tileList.Add (new Vector3 (x+1, y, selectorRotation));
					tileList.Add (new Vector3 (x+1, y-1, selectorRotation));
					tileList.Add (new Vector3 (x, y-1, selectorRotation));
				} else if (selectorScale == new Vector2(3,3)) {
					tileList.Add (new Vector3 (x, y+1, selectorRotation));
					tileList.Add (new Vector3 (x+1, y+1, selectorRotation));
					tileList.Add (new Vector3 (x-1, y+1, selectorRotation));
					tileList.Add (new Vector3 (x+1, y, selectorRotation));
					tileList.Add (new Vector3 (x-1, y, selectorRotation));
					tileList.Add (new Vector3 (x, y-1, selectorRotation));
					tileList.Add (new Vector3 (x+1, y-1, selectorRotation));
					tileList.Add (new Vector3 (x-1, y-1, selectorRotation));
				} else if (selectorScale == new Vector2(3,4)) {
					tileList.Add (new Vector3 (x, y-1, selectorRotation));
					tileList.Add (new Vector3 (x, y+1, selectorRotation));
					tileList.Add (new Vector3 (x, y+2, selectorRotation));
					tileList.Add (new Vector3 (x+1, y-1, selectorRotation));
					tileList.Add (new Vector3 (x+1, y, selectorRotation));
					tileList.Add (new Vector3 (x+1, y+1, selectorRotation));
					tileList.Add (new Vector3 (x+1, y+2, selectorRotation));
					tileList.Add (new Vector3 (x-1, y-1, selectorRotation));
					tileList.Add (new Vector3 (x-1, y, selectorRotation));
					tileList.Add (new Vector3 (x-1, y+1, selectorRotation));
					tileList.Add (new Vector3 (x-1, y+2, selectorRotation));
				} else if (selectorScale == new Vector2(4,5)) {
					tileList.Add (new Vector3 (x, y-2, selectorRotation));
					tileList.Add (new Vector3 (x, y-1, selectorRotation));
					tileList.Add (new Vector3 (x, y+1, selectorRotation));
					tileList.Add (new Vector3 (x, y+2, selectorRotation));
					tileList.Add (new Vector3 (x-1, y-2, selectorRotation));
					tileList.Add (new Vector3 (x-1, y-1, selectorRotation));
					tileList.Add (new Vector3 (x-1, y, selectorRotation));
					tileList.Add (new Vector3 (x-1, y+1, selectorRotation));
					tileList.Add (new Vector3 (x-1, y+2, selectorRotation));
					tileList.Add (new Vector3 (x+1, y-2, selectorRotation));
					tileList.Add (new Vector3 (x+1, y-1, selectorRotation));
					tileList.Add (new Vector3 (x+1, y, selectorRotation));
					tileList.Add (new Vector3 (x+1, y+1, selectorRotation));
					tileList.Add (new Vector3 (x+1, y+2, selectorRotation));
					tileList.Add (new Vector3 (x+2, y-2, selectorRotation));
					tileList.Add (new Vector3 (x+2, y-1, selectorRotation));
					tileList.Add (new Vector3 (x+2, y, selectorRotation));
					tileList.Add (new Vector3 (x+2, y+1, selectorRotation));
					tileList.Add (new Vector3 (x+2, y+2, selectorRotation));
				} else if (selectorScale == new Vector2(4,6)) {
					tileList.Add (new Vector3 (x, y-2, selectorRotation));
					tileList.Add (new Vector3 (x, y-1, selectorRotation));
					tileList.Add (new Vector3 (x, y+1, selectorRotation));
					tileList.Add (new Vector3 (x, y+2, selectorRotation));
					tileList.Add (new Vector3 (x, y+3, selectorRotation));
					tileList.Add (new Vector3 (x-1, y-2, selectorRotation));
					tileList.Add (new Vector3 (x-1, y-1, selectorRotation));
					tileList.Add (new Vector3 (x-1, y, selectorRotation));
					tileList.Add (new Vector3 (x-1, y+1, selectorRotation));
					tileList.Add (new Vector3 (x-1, y+2, selectorRotation));
					tileList.Add (new Vector3 (x-1, y+3, selectorRotation));
					tileList.Add (new Vector3 (x+1, y-2, selectorRotation));
					tileList.Add (new Vector3 (x+1, y-1, selectorRotation));
					tileList.Add (new Vector3 (x+1, y, selectorRotation));
					tileList.Add (new Vector3 (x+1, y+1, selectorRotation));
					tileList.Add (new Vector3 (x+1, y+2, selectorRotation));
					tileList.Add (new Vector3 (x+1, y+3, selectorRotation));
					tileList.Add (new Vector3 (x+2, y-2, selectorRotation));
					tileList.Add (new Vector3 (x+2, y-1, selectorRotation));
					tileList.Add (new Vector3 (x+2, y, selectorRotation));
					tileList.Add (new Vector3 (x+2, y+1, selectorRotation));
					tileList.Add (new Vector3 (x+2, y+2, selectorRotation));
					tileList.Add (new Vector3 (x+2, y+3, selectorRotation));
				}
			}
			//draw them all for onscreen drawing
			foreach (Vector3 tL in tileList) {
				// Every part gets its own copy of the full list, so any part can reach the anchor
				// through structureParts[0]; release, removal and prioritizing all rely on that.
				GetComponent<Tiles>().tiles [(int)tL.x, (int)tL.y].structureParts = new List<Vector3> (tileList);
				GetComponent<Tiles>().tiles [(int)tL.x, (int)tL.y].toBecome = ManagerJobs.buildSelection;
				// HullCorner and MiniEngine parts are redrawn with the flag set to true, all
				// others with false.
				if (GetComponent<Tiles>().tiles [(int)tL.x, (int)tL.y].toBecome == "HullCorner" || GetComponent<Tiles>().tiles [(int)tL.x, (int)tL.y].toBecome == "MiniEngine") {
					GetComponent<Tiles>().updateTexture((int)tL.x, (int)tL.y, true, "place structure:cnr, miniEngine");
				} else {
					GetComponent<Tiles>().updateTexture((int)tL.x, (int)tL.y, false, "place structure");
				}
			}
			//if it's a multi tile thing, send the 0,0 to jobs, if regular just sned itself no matter what
			if (selectorScale != new Vector2(1,1)) {
				Manager.GetComponent<ManagerJobs>().addJob((int)tileList[0].x, (int)tileList[0].y, this.gameObject);
			} else {
				Manager.GetComponent<ManagerJobs>().addJob(x, y, this.gameObject);
			}
			// One mesh rebuild after all part textures have changed.
			GetComponent<Tiles>().updateTileMesh("All");
		}
	}

	/// <summary>
	/// Grows and shrinks the drag rectangle between startX,startY and the hovered tile: verifyTile
	/// marks new tiles while the extent grows, and the pruning loop unmarks tiles left outside the
	/// box.
	/// </summary>
	public void dragBuild () { //when user is dragging currently selected tool
		//re allow rebuilding of previous area
		if (ManagerJobs.buildSelection != "Prioritize" && ManagerJobs.buildSelection != "Remove") {
			// Plays the planning sound at the hovered tile's centre for build tools; Remove and
			// Prioritize are silent.
			Manager.GetComponent<ManagerAudio> ().playSoundPlanBuilding (new Vector3 (x + 0.5f, 0, y + 0.5f));
		}
		if (isLeftMouseDown && isDragBuilding && !isHittingMenu) {
			// Distances are absolute, so the growth test below works in every direction from the
			// anchor.
			currentDistance = new Vector2 (Mathf.Abs (x - startX), Mathf.Abs (y - startY));
			//this will build dragSelection appropriately
			if (currentDistance.x > oldDistance.x || currentDistance.y > oldDistance.y) {
				// Each loop runs from the anchor towards the cursor inclusive. When y equals
				// startY neither inner loop runs, which is why the single row is handled
				// separately after this chain.
				if (x > startX) {
					for (int i = startX; i <= x; i++) {
						if (y > startY) {
							for (int j = startY; j <= y; j++) {
								verifyTile (i, j);
							}
						} else  if (y < startY) {
							for (int j = startY; j >= y; j--) {
								verifyTile (i, j);
							}
						}
					}
				} else if (x < startX) {
					for (int i = startX; i >= x; i--) {
						if (y > startY) {
							for (int j = startY; j <= y; j++) {
								verifyTile (i, j);
							}
						} else if (y < startY) {
							for (int j = startY; j >= y; j--) {
								verifyTile (i, j);
							}
						}
					}
				} else if (x == startX) {
					if (y > startY) {
						for (int j = startY; j <= y; j++) {
							verifyTile (x, j);
						}
					} else if (y < startY) {
						for (int j = startY; j >= y; j--) {
							verifyTile (x, j);
						}
					}
				} 
				// Same row as the anchor. Example: start (10,10), cursor (13,10) verifies (10,10)
				// to (13,10). With the cursor back on the anchor nothing is scanned; Update
				// already verified that tile.
				if (y == startY) {
					if (x > startX) {
						for (int i = startX; i <= x; i++) {
							verifyTile (i, y);
						}
					} else if (x < startX) {
						for (int i = startX; i >= x; i--) {
							verifyTile (i, y);
						}
					}
				}
			}

			//take ones out of draglist, remove highlight, etc
			for (int i = dragSelection.Count - 1; i >= 0; i--) {
				//if result falls into the box space still, skip it, continue when it falls outside the box space
				if ((x >= startX && dragSelection[i].x >= startX && dragSelection[i].x <= x) ||
					(x <= startX && dragSelection[i].x <= startX && dragSelection[i].x >= x)) {
					if ((y >= startY && dragSelection[i].y >= startY && dragSelection[i].y <= y) ||
						(y <= startY && dragSelection[i].y <= startY && dragSelection[i].y >= y)) {
						continue;
					}
				}
				//if that tile was selected on the way (has inDragSelection true)
				if (GetComponent<Tiles>().tiles [(int)dragSelection[i].x, (int)dragSelection[i].y].inDragSelection) {
					if (GetComponent<Tiles>().tiles [(int)dragSelection[i].x, (int)dragSelection[i].y].structureParts.Count > 0) {
						foreach (Vector3 cSP in GetComponent<Tiles>().tiles [(int)dragSelection[i].x, (int)dragSelection[i].y].structureParts) {
							//is this a cancel a remove job?  then delete it instead of toBecoming null
							//if it's not looking for a future remove job remove old ones, don't touch old remove changes
							if (ManagerJobs.buildSelection != "Prioritize" && GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].inDragSelectionRemove2 == false && GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].toBecome == "Remove") {
								GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].toBecome = null;
							}
							//if it's ready for future removals, take the steps to do so
							if (ManagerJobs.buildSelection != "Prioritize" && GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].inDragSelectionRemove2) { //ready for future
								GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].toBecome = "Remove"; //set them to become remove
								GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].inDragSelectionRemove2 = false; //reset building removal queue
							}
							// The Hull tool drops the plan on any part that carries a structure.
							if (ManagerJobs.buildSelection == "Hull" && GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].structureType != null) {
								GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].toBecome = null;
							}
							GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].inDragSelection = false;
							GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].inDragSelectionRemove = false;
							// HullCorner parts are redrawn with true, other parts with false.
							if (GetComponent<Tiles>().tiles [(int)cSP.x, (int)cSP.y].tileType == "HullCorner") {
								GetComponent<Tiles>().updateTexture((int)cSP.x, (int)cSP.y, true, "exclude hullC");
							} else {
								GetComponent<Tiles>().updateTexture((int)cSP.x, (int)cSP.y, false, "exclude not hullC");
							}
						}
					} else {
						// Single tiles: a Remove plan set by this drag is dropped, and so is any
						// plan on a tile the Remove tool did not mark, which undoes the Hull and
						// Floor plans this drag wrote.
						if (ManagerJobs.buildSelection != "Prioritize") {
							if (GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].inDragSelectionRemove2 == false) {
								if (GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].toBecome == "Remove") {
									GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].toBecome = null;
								}
								//don't let them cancel removals
								if (!GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].inDragSelectionRemove) {
									GetComponent<Tiles> ().tiles [(int)dragSelection [i].x, (int)dragSelection [i].y].toBecome = null;
								}
							}
						}
						//if it's ready for future removals, take the steps to do so
						if (ManagerJobs.buildSelection != "Prioritize" && GetComponent<Tiles>().tiles [(int)dragSelection[i].x, (int)dragSelection[i].y].inDragSelectionRemove2) { //ready for future
							GetComponent<Tiles>().tiles [(int)dragSelection[i].x, (int)dragSelection[i].y].toBecome = "Remove"; //set them to become remove
							GetComponent<Tiles>().tiles [(int)dragSelection[i].x, (int)dragSelection[i].y].inDragSelectionRemove2 = false; //reset building removal queue
						}
						GetComponent<Tiles>().tiles [(int)dragSelection[i].x, (int)dragSelection[i].y].inDragSelection = false;
						GetComponent<Tiles>().tiles [(int)dragSelection[i].x, (int)dragSelection[i].y].inDragSelectionRemove = false;
						GetComponent<Tiles>().updateTexture((int)dragSelection[i].x, (int)dragSelection[i].y, true, "exclude singles");
					}
					dragSelection.RemoveAt(i);
				}
			}

			// Redraws once per call, then stores the extent so the next call compares against it.
			GetComponent<Tiles> ().updateTileMesh ("All");
			oldDistance = currentDistance;
		}
	}

	/// <summary>
	/// Decides canBuild for tile x,y under the current tool and, during a drag, marks it into
	/// dragSelection. The parameters hide the fields x,y, but getNeighbours reads around the
	/// fields, so the branches that use neighbours are only correct when called with the hovered
	/// tile, as Update does.
	/// </summary>
	private void verifyTile (int x, int y) {
		//print status of tile if its an interest tile
		if (GameObject.Find ("tile info").GetComponent<MouseUI> ().isTileInfo == true) {
			print("=== REPORT START");
			print(x + "," + y);
			print("toBecome: " + GetComponent<Tiles>().tiles[x, y].toBecome);
			print("tileType: " + GetComponent<Tiles>().tiles[x, y].tileType);
			print("structureType: " + GetComponent<Tiles>().tiles[x, y].structureType);
			print("=== REPORT END");
			GetComponent<Tiles>().updateTexture(x, y, true, "verify tile debug");
			GetComponent<Tiles>().updateTileMesh("All");
		}
		// Build tools refuse damaged tiles and return before any marking; Remove and Prioritize go
		// on.
		if (ManagerJobs.buildSelection != "Remove" && ManagerJobs.buildSelection != "Prioritize") {
			if (GetComponent<Tiles> ().tiles [x, y].tileHP < GetComponent<Tiles> ().tiles [x, y].tileHPMax) {
				canBuild = false;
				return;
			}
		}
		//initialize
		tileType = GetComponent<Tiles>().tiles[x, y].tileType;
		toBecome = GetComponent<Tiles>().tiles[x, y].toBecome;
		structureType = GetComponent<Tiles> ().tiles [x, y].structureType;
		haveSpaceNeighbour = GetComponent<Tiles> ().tiles [x, y].haveSpaceAnyNeighbour;
		haveFloorDirectNeighbour = GetComponent<Tiles> ().tiles [x, y].haveFloorDirectNeighbour;
		haveTechnicalFloorDirectNeighbour = GetComponent<Tiles> ().tiles [x, y].haveTechnicalFloorDirectNeighbour;
		haveHullCornerNeighbour = GetComponent<Tiles> ().tiles [x, y].haveHullCornerNeighbour;
		inDragSelection = GetComponent<Tiles> ().tiles [x, y].inDragSelection; //see if doing removal things
		inDragSelectionRemove = GetComponent<Tiles> ().tiles [x, y].inDragSelectionRemove; //see if doing removal things

		//check hull
		if (ManagerJobs.buildSelection == "Hull") {
			if (tileType != "Hull" && toBecome == null && tileType != "HullCorner") {
				if (!(tileType == "Floor") || ManagerCamera.zoomedIn) { //you can't place hull on floor that's not zoomed in
					canBuild = true;
				} else {
					canBuild = false;
				}
			} else {
				canBuild = false;
			}
			//set dragSelectionNum or know what they want to build
			if (buildHullFromType == "Space") {
				if (isDragBuilding && !inDragSelection && toBecome == null && tileType != "Hull" && structureType == null && tileType != "Floor" && toBecome != "Hull" && tileType != "HullCorner" && toBecome != "HullCorner" && goodStatus (x, y)) { //add to dragselection
					GetComponent<Tiles>().tiles[x, y].inDragSelection = true;
					GetComponent<Tiles>().tiles[x, y].toBecome = "Hull";
					dragSelection.Add(new Vector2(x, y));
				}
			} else if (buildHullFromType == "Floor") {
				if (isDragBuilding && !inDragSelection && toBecome == null && tileType != "Hull" && tileType == "Floor" && tileType != null && toBecome != "Hull" && buildHullFromType == "Floor" && structureType == null && goodStatus (x, y)) { //add to dragselection
					GetComponent<Tiles>().tiles[x, y].inDragSelection = true;
					GetComponent<Tiles>().tiles[x, y].toBecome = "Hull";
					dragSelection.Add (new Vector2 (x, y));
				}
			}
			//check floor
		} else if (ManagerJobs.buildSelection == "Floor") {
			//check if space adjacent or on hull
			if (((tileType == "Hull" && !haveHullCornerNeighbour && !haveSpaceNeighbour && tileType != "Floor") || 
				(tileType == null && haveTechnicalFloorDirectNeighbour))) { //neighbour checks
				if (GetComponent<Tiles>().tiles[x, y].structureType == null) {
					canBuild = true;
					if (isDragBuilding && !inDragSelection && toBecome == null && tileType != "Floor" && structureType == null) { //add to dragselection
						if (tileType == "Hull" ||
							tileType == "Floor" || (tileType == null && haveTechnicalFloorDirectNeighbour)) {
							if (!haveHullCornerNeighbour) {
								// A space neighbour is tolerated only when the tile also has a
								// floor direct neighbour.
								if (!haveSpaceNeighbour || (haveSpaceNeighbour && haveFloorDirectNeighbour)) {
									if (structureType == null && goodStatus (x, y)) {
										GetComponent<Tiles> ().tiles [x, y].inDragSelection = true;
										GetComponent<Tiles> ().tiles [x, y].toBecome = "Floor";
										dragSelection.Add (new Vector2 (x, y));
									}
								}
							}
						}
					}
				} else {
					canBuild = false;
				}
			} else {
				canBuild = false;
			}
			//check remove
		} else if (ManagerJobs.buildSelection == "Remove") {
			//check if structure or tile
			canBuild = true;
			// Remove marks a tile once per drag, keyed on inDragSelectionRemove rather than
			// inDragSelection.
			if (isDragBuilding && !inDragSelectionRemove) { //add to dragSelection
				// Eligible: any hull or hull corner, and empty space or floor that holds a
				// structure or a plan.
				if (tileType == "Hull" || tileType == "HullCorner" ||
					(tileType == null && (structureType != null || toBecome != null)) ||
					(tileType == "Floor" && (structureType != null || toBecome != null))) { //if there's a structure on it or it's a hull/hullcorner/spaceWithPlanned/FloorWithPlanned
					GetComponent<Tiles>().tiles [x, y].inDragSelection = true;
					if (tileType != null || structureType != null || toBecome != null) {
						GetComponent<Tiles>().tiles [x, y].inDragSelectionRemove = true;
					}
					// The flags spread to every part, so selecting any tile of a multi-tile
					// structure selects all of it.
					if (GetComponent<Tiles> ().tiles [x, y].structureParts.Count > 0) {
						foreach (Vector3 cSP in GetComponent<Tiles> ().tiles [x, y].structureParts) {
							if (GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].inDragSelection == false) {
								GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].inDragSelection = true;
								GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].inDragSelectionRemove = true;
							}
						}
					}
					dragSelection.Add (new Vector2 (x, y));
					// Existing tiles or structures with no plan are set to Remove on every part;
					// plans on empty space are left as they were.
					if (tileType != null || structureType != null) {
						//make not planned ones become remove
						if (toBecome == null) { //stuff like planned power splits pt 1
							if (GetComponent<Tiles> ().tiles [x, y].structureParts.Count > 0) {
								foreach (Vector3 cSP in GetComponent<Tiles>().tiles [x, y].structureParts) {
									GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].toBecome = "Remove";
								}
							} else {
								GetComponent<Tiles>().tiles [x, y].toBecome = "Remove"; //don't cancel plans yet, first/hull brace undo attempt
							}
						}
							//if they're doing remove, have the structure do removal work on itself after/before hullCorner texture setting
						if (toBecome == "Remove") {
							if (GetComponent<Tiles> ().tiles [x, y].structureParts.Count > 0) {
								foreach (Vector3 cSP in GetComponent<Tiles> ().tiles [x, y].structureParts) {
									GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].inDragSelectionRemove = true;
									GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].inDragSelectionRemove2 = true;
								}
							} else {
								GetComponent<Tiles>().tiles [x, y].inDragSelectionRemove = true;
								GetComponent<Tiles>().tiles [x, y].inDragSelectionRemove2 = true; //don't undo removal yet, first/hull brace undo attempt
							}
						}
					}
				}
			}
		} else if (ManagerJobs.buildSelection == "Prioritize") {
			//check if structure or tile
			canBuild = true;
			// Prioritize marks a tile once, and only if neither selection flag is set yet.
			if (isDragBuilding && !inDragSelection && !inDragSelectionRemove) { //add to dragSelection
				// Eligible when planned, or damaged; for multi-part structures the damage is read
				// from the anchor part.
				if (toBecome != null || (
					(GetComponent<Tiles> ().tiles [x, y].structureParts.Count <= 1 && GetComponent<Tiles> ().tiles [x, y].tileHP < GetComponent<Tiles> ().tiles [x, y].tileHPMax) ||
					(GetComponent<Tiles> ().tiles [x, y].structureParts.Count > 1 && GetComponent<Tiles> ().tiles [(int)GetComponent<Tiles> ().tiles [x, y].structureParts [0].x, (int)GetComponent<Tiles> ().tiles [x, y].structureParts [0].y].tileHP < GetComponent<Tiles> ().tiles [(int)GetComponent<Tiles> ().tiles [x, y].structureParts [0].x, (int)GetComponent<Tiles> ().tiles [x, y].structureParts [0].y].tileHPMax))) { //planned or damaged
					// Tiles someone is already working on and burning tiles are skipped.
					if (!GetComponent<Tiles>().tiles [x, y].isBeingWorked && goodStatus (x, y)) {
						print ("adding in theory");
						dragSelection.Add (new Vector2 (x, y));
						if (GetComponent<Tiles> ().tiles [x, y].structureParts.Count > 0) {
							foreach (Vector3 cSP in GetComponent<Tiles> ().tiles [(int)x, (int)y].structureParts) {
								GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].inDragSelection = true;
							}
						} else {
							GetComponent<Tiles> ().tiles [x, y].inDragSelection = true;
						}
					}
				}
			}
		} else if (ManagerJobs.buildSelection != "Fire" && ManagerJobs.buildSelection != "Work" && ManagerJobs.buildSelection != "Damage" && ManagerJobs.buildSelection != "Dirt" && !TileMap.GetComponent<Structures>().isResearchUnlocked(ManagerJobs.buildSelection)) { //special tools don't count as research builds
			canBuild = false;
		} else {
			//chair type item
			if ((ManagerJobs.buildSelection == "SCrate" || ManagerJobs.buildSelection == "Chair" || ManagerJobs.buildSelection == "CaptainsChair" || ManagerJobs.buildSelection == "Food" || ManagerJobs.buildSelection == "STable" ||
				ManagerJobs.buildSelection == "SPlant" || ManagerJobs.buildSelection == "SReactor" || ManagerJobs.buildSelection == "NavigationConsole" || ManagerJobs.buildSelection == "RadarConsole" || 
				ManagerJobs.buildSelection == "TargetingConsole" || ManagerJobs.buildSelection == "ShieldConsole" || ManagerJobs.buildSelection == "ArmorConsole" || 
				ManagerJobs.buildSelection == "CommunicationsConsole" || ManagerJobs.buildSelection == "SLifeSupport" || ManagerJobs.buildSelection == "SShield" || 
				ManagerJobs.buildSelection == "SShieldBoost" || ManagerJobs.buildSelection == "SArmorRepairer" || ManagerJobs.buildSelection == "HealthPad" || ManagerJobs.buildSelection == "HeatConsole" ||
				ManagerJobs.buildSelection == "ResearchConsole" || ManagerJobs.buildSelection == "MiningConsole" || ManagerJobs.buildSelection == "CPU" || ManagerJobs.buildSelection == "WaterCooler" ||
				ManagerJobs.buildSelection == "HullBrace" || ManagerJobs.buildSelection == "MiningExtender" || ManagerJobs.buildSelection == "EnergyPenetration" || 
				ManagerJobs.buildSelection == "ProjectilePenetration" || ManagerJobs.buildSelection == "ExplosivePenetration" || ManagerJobs.buildSelection == "ShieldAmplifier" ||
				ManagerJobs.buildSelection == "ArmorAmplifier" || ManagerJobs.buildSelection == "FloorMarking" || ManagerJobs.buildSelection == "ShipCore") && 
				(goodStatus(x, y) && canBuildHere(x, y))) {
				if (tileType == "Floor" && toBecome == null && structureType == null) {
					// CaptainsChair needs allStructuresOfType to return none and
					// ManagerJobs.noOtherPlannedStructure to return false.
					if (ManagerJobs.buildSelection != "CaptainsChair" || (ManagerJobs.buildSelection == "CaptainsChair" && TileMap.GetComponent<Structures>().allStructuresOfType("CaptainsChair").Count == 0 && !Manager.GetComponent<ManagerJobs>().noOtherPlannedStructure("CaptainsChair", TileMap))) {
						canBuild = true;
					} else {
						canBuild = false;
					}
				} else {
					canBuild = false;
				}

				//hull doors type
			} else if ((ManagerJobs.buildSelection == "Airlock" || ManagerJobs.buildSelection == "SLaser" || ManagerJobs.buildSelection == "STorpedo" || ManagerJobs.buildSelection == "SRocket" ||
				ManagerJobs.buildSelection == "SPlasma" || ManagerJobs.buildSelection == "SRailgun" || ManagerJobs.buildSelection == "SChaingun" || ManagerJobs.buildSelection == "SEMP" || 
				ManagerJobs.buildSelection == "SArmorPlate" || ManagerJobs.buildSelection == "SMiningLaser" || ManagerJobs.buildSelection == "SHeatVent" || ManagerJobs.buildSelection == "CargoRack" ||
				ManagerJobs.buildSelection == "CommsArray" || ManagerJobs.buildSelection == "Radar" || ManagerJobs.buildSelection == "SSolar" || ManagerJobs.buildSelection == "CPUPanel" ||
				ManagerJobs.buildSelection == "HullMarking") &&
				canBuildHere(x, y)) {
				if (tileType == "Hull" && toBecome == null && structureType == null) {
					canBuild=true;
				} else {
					canBuild = false;
				}
				//door type
			} else if (ManagerJobs.buildSelection == "Door" && canBuildHere(x, y)) { 
				// Doors accept either a Hull or a Floor tile, bare and unplanned.
				if ((tileType == "Hull" || tileType == "Floor") &&
					toBecome == null && structureType == null) {
					canBuild=true;
				} else {
					canBuild = false;
				}
				//hullCorner type
			} else if (ManagerJobs.buildSelection == "HullCorner") { 
				getNeighbours();
				int rotateUp = -1;
				int rotateDown = -1;
				int rotateLeft = -1;
				int rotateRight = -1;
				//check where to go
				if (up == "HullCorner" || upToBecome == "HullCorner") {
					rotateUp = (int)GetComponent<Tiles>().tiles [x,y+1].structureParts [0].z;
				}
				if (down == "HullCorner" || downToBecome == "HullCorner") {
					rotateDown = (int)GetComponent<Tiles>().tiles [x,y-1].structureParts [0].z;
				}
				if (left == "HullCorner" || leftToBecome == "HullCorner") {
					rotateLeft = (int)GetComponent<Tiles>().tiles [x-1,y].structureParts [0].z;
				}
				if (right == "HullCorner" || rightToBecome == "HullCorner") {
					rotateRight = (int)GetComponent<Tiles>().tiles [x+1,y].structureParts [0].z;
				}
				//check values for cardinal directions
				bool checkUp = false;
				// && binds tighter than ||, so this reads: hull above, planned hull above, or a
				// corner above whose rotation is 0 or 1. The three checks below follow the same
				// pattern with their own rotation pairs.
				if (up == "Hull" || upToBecome == "Hull" || (up == "HullCorner" || upToBecome == "HullCorner") && (rotateUp == 0 || rotateUp == 1)) {
					checkUp = true;
				}
				bool checkDown = false;
				if (down == "Hull" || downToBecome == "Hull" || (down == "HullCorner" || downToBecome == "HullCorner") && (rotateDown == 2 || rotateDown == 3)) {
					checkDown = true;
				}
				bool checkLeft = false;
				if (left == "Hull" || leftToBecome == "Hull" || (left == "HullCorner" || leftToBecome == "HullCorner") && (rotateLeft == 0 || rotateLeft == 3)) {
					checkLeft = true;
				}
				bool checkRight = false;
				if (right == "Hull" || rightToBecome == "Hull" || (right == "HullCorner" || rightToBecome == "HullCorner") && (rotateRight == 1 || rotateRight == 2)) {
					checkRight = true;
				}
				//check status of 4 cases for adjacency
				if (tileType == null && toBecome == null) {
					if (((selectorRotation == 0) && (checkRight || checkDown) && (up != "Floor")) || //rotation 0
						((selectorRotation == 1) && (checkLeft || checkDown) && (up != "Floor")) || //rotation 1
						((selectorRotation == 2) && (checkLeft || checkUp) && (down != "Floor")) || //rotation 2
						((selectorRotation == 3) && (checkRight || checkUp) && (down != "Floor"))) { //rotation 3
						canBuild = true;
					} else {
						canBuild = false;
					}
				} else { //can't build hull corner on something in the way
					canBuild = false;
				}

				//special two
			} else if (ManagerJobs.buildSelection == "Bed" || ManagerJobs.buildSelection == "MCrate" || ManagerJobs.buildSelection == "MTable" || ManagerJobs.buildSelection == "MPlant") {
				getNeighbours();
				if (tileType == "Floor" && toBecome == null && structureType == null && canBuildHere(x, y)) {
					if (selectorRotation == 0 || selectorRotation == 2) { //second tile is on the floor above it
						if (up == "Floor" && upStructureType == null && upToBecome == null && canBuildHere(x, y+1)) {
							canBuild = true;
						} else {
							canBuild = false;						
						}
					} else if (selectorRotation == 1 || selectorRotation == 3) { //second tile is on the floor right
						if (right == "Floor" && rightStructureType == null && rightToBecome == null && canBuildHere(x+1, y)) {
							canBuild = true;
						} else {
							canBuild = false;						
						}
					}
				} else {
					canBuild = false;
				}
			} else if (ManagerJobs.buildSelection == "MArmorPlate" || ManagerJobs.buildSelection == "MHeatSink" || ManagerJobs.buildSelection == "MSolar") {
				getNeighbours();
				if (tileType == "Hull" && toBecome == null && structureType == null) {
					if (selectorRotation == 0 || selectorRotation == 2) { //second tile is on the hull above it
						if (up == "Hull" && upStructureType == null && upToBecome == null && canBuildHere(x, y+1)) {
							canBuild = true;
						} else {
							canBuild = false;						
						}
					} else if (selectorRotation == 1 || selectorRotation == 3) { //second tile is on the hull right
						if (right == "Hull" && rightStructureType == null && rightToBecome == null && canBuildHere(x+1, y)) {
							canBuild = true;
						} else {
							canBuild = false;						
						}
					}
				} else {
					canBuild = false;
				}
			} else if (ManagerJobs.buildSelection == "MiniEngine") {
				// MiniEngine goes on empty space with a bare, unplanned hull tile directly above.
				getNeighbours();
				if (tileType == null && toBecome == null && structureType == null && up == "Hull" && upStructureType == null && upToBecome == null && canBuildHere(x, y+1)) {
					canBuild = true;
				} else {
					canBuild = false;
				}
				//2x structure or 3x observer
			} else if (ManagerJobs.buildSelection == "LTable" || ManagerJobs.buildSelection == "LPlant" || ManagerJobs.buildSelection == "MReactor" || ManagerJobs.buildSelection == "LCrate") {
				// 2x2 floor items need zoom and four bare, unplanned floor tiles covering x..x+1
				// by y..y+1.
				getNeighbours();
				if (ManagerCamera.zoomedIn && tileType == "Floor" && toBecome == null && structureType == null && canBuildHere(x, y) &&
					right == "Floor" && rightStructureType == null && rightToBecome == null && canBuildHere(x+1, y) &&
					up == "Floor" && upStructureType == null && upToBecome == null && canBuildHere(x, y+1) &&
					upright == "Floor" && uprightStructureType == null && uprightToBecome == null && canBuildHere(x+1, y+1)) {
					canBuild=true;
				} else {
					canBuild = false;
				}
			} else if (ManagerJobs.buildSelection == "LArmorPlate" || ManagerJobs.buildSelection == "MHeatVent") {
				// 2x2 hull items need zoom and four bare, unplanned hull tiles in the same square.
				getNeighbours();
				if (ManagerCamera.zoomedIn && tileType == "Hull" && toBecome == null && structureType == null && canBuildHere(x, y) &&
					right == "Hull" && rightStructureType == null && rightToBecome == null && canBuildHere(x+1, y) &&
					up == "Hull" && upStructureType == null && upToBecome == null && canBuildHere(x, y+1) &&
					upright == "Hull" && uprightStructureType == null && uprightToBecome == null && canBuildHere(x+1, y+1)) {
					canBuild=true;
				} else {
					canBuild = false;
				}
			} else if (ManagerJobs.buildSelection == "WarpDrive") {
				// Needs six bare floor tiles over x..x+1 by y-1..y+1, the 2x3 footprint, plus the
				// same uniqueness test as CaptainsChair.
				getNeighbours();
				if (tileType == "Floor" && toBecome == null && structureType == null && canBuildHere(x, y) && 
					right == "Floor" && rightStructureType == null && rightToBecome == null && canBuildHere(x+1, y) && 
					up == "Floor" && upStructureType == null && upToBecome == null && canBuildHere(x, y+1) && 
					upright == "Floor" && uprightStructureType == null && uprightToBecome == null && canBuildHere(x+1, y+1) && 
					down == "Floor" && downStructureType == null && downToBecome == null && canBuildHere(x, y-1) && 
					downright == "Floor" && downrightStructureType == null && downrightToBecome == null && canBuildHere(x+1, y-1)) {
					if (ManagerJobs.buildSelection != "WarpDrive" || (ManagerJobs.buildSelection == "WarpDrive" && TileMap.GetComponent<Structures>().allStructuresOfType("WarpDrive").Count == 0 && !Manager.GetComponent<ManagerJobs>().noOtherPlannedStructure("WarpDrive", TileMap))) {
						canBuild=true;
					} else {
						canBuild = false;
					}
				} else {
					canBuild = false;
				}
			} else if (ManagerJobs.buildSelection == "SEngine") {
				// At least one tile of the upper 2x2 must be bare, unplanned Hull and none may be
				// a hull corner, while the row below, y-1, must be empty space.
				getNeighbours();
				if (((tileType == "Hull" && toBecome == null && structureType == null && canBuildHere(x, y)) || 
					(right == "Hull" && rightStructureType == null && rightToBecome == null && canBuildHere(x+1, y)) ||
						(up == "Hull" && upStructureType == null && upToBecome == null && canBuildHere(x, y+1)) ||
					(upright == "Hull" && uprightStructureType == null && uprightToBecome == null && canBuildHere(x+1, y+1))) && tileType != "HullCorner" && right != "HullCorner" && up != "HullCorner" && upright != "HullCorner" &&
                    down == null && downStructureType == null && downToBecome == null && canBuildHere(x, y-1) && 
					downright == null && downrightStructureType == null && downrightToBecome == null && canBuildHere(x+1, y-1)) {
					canBuild = true;
				} else {
					canBuild = false;
				}
			} else if (ManagerJobs.buildSelection == "LReactor") {
				// Needs all nine tiles around and including x,y to be bare, unplanned floor.
				getNeighbours();
				if (tileType == "Floor" && toBecome == null && structureType == null && canBuildHere(x, y) && 
					right == "Floor" && rightStructureType == null && rightToBecome == null && canBuildHere(x+1, y) &&
					left == "Floor" && leftStructureType == null && leftToBecome == null && canBuildHere(x-1, y) &&
					up == "Floor" && upStructureType == null && upToBecome == null && canBuildHere(x, y+1) && 
					upright == "Floor" && uprightStructureType == null && uprightToBecome == null && canBuildHere(x+1, y+1) &&
					upleft == "Floor" && upleftStructureType == null && upleftToBecome == null && canBuildHere(x-1, y+1) && 
					down == "Floor" && downStructureType == null && downToBecome == null && canBuildHere(x, y-1) && 
					downright == "Floor" && downrightStructureType == null && downrightToBecome == null && canBuildHere(x+1, y-1) &&
					downleft == "Floor" && downleftStructureType == null && downleftToBecome == null && canBuildHere(x-1, y-1)) {
					canBuild=true;
				} else {
					canBuild = false;
				}
			} else if (ManagerJobs.buildSelection == "MEngine") {
				// 3x4 footprint: row y must be hull, rows y+1 and y+2 floor, and row y-1 empty
				// space, all bare and unplanned.
				getNeighbours();
				if (tileType == "Hull" && toBecome == null && structureType == null && canBuildHere(x, y) && 
					right == "Hull" && rightStructureType == null && rightToBecome == null && canBuildHere(x+1, y) &&
					left == "Hull" && leftStructureType == null && leftToBecome == null && canBuildHere(x-1, y) &&
					up == "Floor" && upStructureType == null && upToBecome == null && canBuildHere(x, y+1) && 
					upright == "Floor" && uprightStructureType == null && uprightToBecome == null && canBuildHere(x+1, y+1) &&
					upleft == "Floor" && upleftStructureType == null && upleftToBecome == null && canBuildHere(x-1, y+1) && 
					down == null && downStructureType == null && downToBecome == null && canBuildHere(x, y-1) && 
					downright == null && downrightStructureType == null && downrightToBecome == null && canBuildHere(x+1, y-1) &&
					downleft == null && downleftStructureType == null && downleftToBecome == null && canBuildHere(x-1, y-1) &&
					GetComponent<Tiles> ().tiles [x, y+2].tileType == "Floor" && GetComponent<Tiles> ().tiles [x, y+2].structureType == null && GetComponent<Tiles> ().tiles [x, y+2].toBecome == null && canBuildHere(x, y+2) &&
					GetComponent<Tiles> ().tiles [x+1, y+2].tileType == "Floor" && GetComponent<Tiles> ().tiles [x+1, y+2].structureType == null && GetComponent<Tiles> ().tiles [x+1, y+2].toBecome == null && canBuildHere(x+1, y+2) &&
					GetComponent<Tiles> ().tiles [x-1, y+2].tileType == "Floor" && GetComponent<Tiles> ().tiles [x-1, y+2].structureType == null && GetComponent<Tiles> ().tiles [x-1, y+2].toBecome == null && canBuildHere(x-1, y+2)) {
					canBuild = true;
				} else {
					canBuild = false;
				}
			} else if (ManagerJobs.buildSelection == "LEngine") {
				// 4x6 footprint over x-1..x+2: rows y-2 and y-1 empty space, row y hull, rows y+1
				// to y+3 floor, every tile bare, unplanned and passing canBuildHere.
				getNeighbours();
				if (tileType == "Hull" && toBecome == null && structureType == null && canBuildHere(x, y) && 
					right == "Hull" && rightStructureType == null && rightToBecome == null && canBuildHere(x+1, y) &&
					left == "Hull" && leftStructureType == null && leftToBecome == null && canBuildHere(x-1, y) &&
					GetComponent<Tiles> ().tiles [x+2, y].tileType == "Hull" && GetComponent<Tiles> ().tiles [x+2, y].structureType == null && GetComponent<Tiles> ().tiles [x+2, y].toBecome == null && canBuildHere(x+2, y) &&
					up == "Floor" && upStructureType == null && upToBecome == null && canBuildHere(x, y+1) && 
					upright == "Floor" && uprightStructureType == null && uprightToBecome == null && canBuildHere(x+1, y+1) &&
					upleft == "Floor" && upleftStructureType == null && upleftToBecome == null && canBuildHere(x-1, y+1) && 
					GetComponent<Tiles> ().tiles [x+2, y+1].tileType == "Floor" && GetComponent<Tiles> ().tiles [x+2, y+1].structureType == null && GetComponent<Tiles> ().tiles [x+2, y+1].toBecome == null && canBuildHere(x+2, y+1) && 
					down == null && downStructureType == null && downToBecome == null && canBuildHere(x, y-1) && 
					downright == null && downrightStructureType == null && downrightToBecome == null && canBuildHere(x+1, y-1) &&
					downleft == null && downleftStructureType == null && downleftToBecome == null && canBuildHere(x-1, y-1) && 
					GetComponent<Tiles> ().tiles [x+2, y-1].tileType == null && GetComponent<Tiles> ().tiles [x+2, y-1].structureType == null && GetComponent<Tiles> ().tiles [x+2, y-1].toBecome == null && canBuildHere(x+2, y-1) &&
					GetComponent<Tiles> ().tiles [x, y+2].tileType == "Floor" && GetComponent<Tiles> ().tiles [x, y+2].structureType == null && GetComponent<Tiles> ().tiles [x, y+2].toBecome == null && canBuildHere(x, y+2) &&
					GetComponent<Tiles> ().tiles [x+1, y+2].tileType == "Floor" && GetComponent<Tiles> ().tiles [x+1, y+2].structureType == null && GetComponent<Tiles> ().tiles [x+1, y+2].toBecome == null && canBuildHere(x+1, y+2) &&
					GetComponent<Tiles> ().tiles [x-1, y+2].tileType == "Floor" && GetComponent<Tiles> ().tiles [x-1, y+2].structureType == null && GetComponent<Tiles> ().tiles [x-1, y+2].toBecome == null && canBuildHere(x-1, y+2) &&
					GetComponent<Tiles> ().tiles [x+2, y+2].tileType == "Floor" && GetComponent<Tiles> ().tiles [x+2, y+2].structureType == null && GetComponent<Tiles> ().tiles [x+2, y+2].toBecome == null && canBuildHere(x+2, y+2) &&
					GetComponent<Tiles> ().tiles [x, y+3].tileType == "Floor" && GetComponent<Tiles> ().tiles [x, y+3].structureType == null && GetComponent<Tiles> ().tiles [x, y+3].toBecome == null && canBuildHere(x, y+3) &&
					GetComponent<Tiles> ().tiles [x+1, y+3].tileType == "Floor" && GetComponent<Tiles> ().tiles [x+1, y+3].structureType == null && GetComponent<Tiles> ().tiles [x+1, y+3].toBecome == null && canBuildHere(x+1, y+3) &&
					GetComponent<Tiles> ().tiles [x-1, y+3].tileType == "Floor" && GetComponent<Tiles> ().tiles [x-1, y+3].structureType == null && GetComponent<Tiles> ().tiles [x-1, y+3].toBecome == null && canBuildHere(x-1, y+3) &&
					GetComponent<Tiles> ().tiles [x+2, y+3].tileType == "Floor" && GetComponent<Tiles> ().tiles [x+2, y+3].structureType == null && GetComponent<Tiles> ().tiles [x+2, y+3].toBecome == null && canBuildHere(x+2, y+3) &&
					GetComponent<Tiles> ().tiles [x, y-2].tileType == null && GetComponent<Tiles> ().tiles [x, y-2].structureType == null && GetComponent<Tiles> ().tiles [x, y-2].toBecome == null && canBuildHere(x, y-2) &&
					GetComponent<Tiles> ().tiles [x+1, y-2].tileType == null && GetComponent<Tiles> ().tiles [x+1, y-2].structureType == null && GetComponent<Tiles> ().tiles [x+1, y-2].toBecome == null && canBuildHere(x+1, y-2) &&
					GetComponent<Tiles> ().tiles [x-1, y-2].tileType == null && GetComponent<Tiles> ().tiles [x-1, y-2].structureType == null && GetComponent<Tiles> ().tiles [x-1, y-2].toBecome == null && canBuildHere(x-1, y-2) &&
					GetComponent<Tiles> ().tiles [x+2, y-2].tileType == null && GetComponent<Tiles> ().tiles [x+2, y-2].structureType == null && GetComponent<Tiles> ().tiles [x+2, y-2].toBecome == null && canBuildHere(x+2, y-2)) {
					canBuild = true;
				} else {
					canBuild = false;
				}
			} 
		}

		//update the texture of planned or damaged tiles while drag building
		if (isDragBuilding) {
			if (GetComponent<Tiles> ().tiles [x, y].toBecome != null ||
				(GetComponent<Tiles> ().tiles [x, y].toBecome == null && 
					((GetComponent<Tiles> ().tiles [x, y].structureParts.Count <= 1 && GetComponent<Tiles> ().tiles [x, y].tileHP < GetComponent<Tiles> ().tiles [x, y].tileHPMax) ||
					(GetComponent<Tiles> ().tiles [x, y].structureParts.Count > 1 && GetComponent<Tiles> ().tiles [(int)GetComponent<Tiles> ().tiles [x, y].structureParts [0].x, (int)GetComponent<Tiles> ().tiles [x, y].structureParts [0].y].tileHP < GetComponent<Tiles> ().tiles [(int)GetComponent<Tiles> ().tiles [x, y].structureParts [0].x, (int)GetComponent<Tiles> ().tiles [x, y].structureParts [0].y].tileHPMax)))) { //planned or damaged
				if (GetComponent<Tiles> ().tiles [x, y].structureParts.Count > 0) {
					foreach (Vector3 cSP in GetComponent<Tiles> ().tiles [(int)x, (int)y].structureParts) {
						GetComponent<Tiles> ().updateTexture ((int)cSP.x, (int)cSP.y, true, "drag building structures");
					}
				} else if (ManagerJobs.buildSelection == "Remove" || ManagerJobs.buildSelection == "Prioritize") {
					// Remove and Prioritize redraw single tiles with false; the build tools use
					// true.
					GetComponent<Tiles> ().updateTexture (x, y, false, "drag building remove, prior");
				} else {
					GetComponent<Tiles> ().updateTexture (x, y, true, "drag building singles?");
				}
			}
		}
	}

	/// <summary>
	/// Makes each cached pair differ so the next Update treats the cursor as moved. Example: x=10,
	/// y=20 sets oldTile to (9,19), unequal to the real (10,20); oldDistance drops by one on each
	/// axis so dragBuild's growth test passes even if the extent is unchanged.
	/// </summary>
	public void resetBuildCheck () {
		newTile = new Vector2 (x + 1, y + 1);
		oldTile = new Vector2 (x - 1, y - 1);
		oldHitTileMapLocation = new Vector3 (x + 1, y + 1, 0);
		newHitTileMapLocation = new Vector3 (x - 1, y - 1, 0);
		oldDistance = new Vector2 (oldDistance.x - 1, oldDistance.y - 1);
	}

	/// <summary>
	/// True only when the tile is not burning; used as the fire gate for marking and single
	/// placements.
	/// </summary>
	private bool goodStatus (int x, int y) {
		if (GetComponent<Tiles>().tiles[x, y].fireValue == 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Stricter than goodStatus: full HP, no fire and deadValue 0.
	/// </summary>
	private bool canBuildHere (int x, int y) {
		if (GetComponent<Tiles> ().tiles [x, y].tileHP == GetComponent<Tiles> ().tiles [x, y].tileHPMax && GetComponent<Tiles> ().tiles [x, y].fireValue == 0 &&
			GetComponent<Tiles> ().tiles [x, y].deadValue == 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Cancels the drag: restores each marked tile and part the same way dragBuild's pruning does,
	/// then empties the list, ends dragging, resets the tile cache and redraws once.
	/// </summary>
	public void clearDragBuild () {
		foreach (Vector2 vector in dragSelection) {
			if (GetComponent<Tiles> ().tiles [(int)vector.x, (int)vector.y].structureParts.Count > 0) {
				foreach (Vector3 cSP in GetComponent<Tiles> ().tiles [(int)vector.x, (int)vector.y].structureParts) {
					//is this a cancel a remove job?  then delete it instead of toBecoming null
					if (ManagerJobs.buildSelection != "Prioritize" && GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].inDragSelectionRemove2 == false && GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].toBecome == "Remove") {
						GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].toBecome = null;
					}
					//if it's ready for future removals, take the steps to do so
					if (ManagerJobs.buildSelection != "Prioritize" && GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].inDragSelectionRemove2) { //ready for future
						GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].toBecome = "Remove"; //set them to become remove
						GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].inDragSelectionRemove2 = false; //reset building removal queue
					}
					if (ManagerJobs.buildSelection == "Hull" && GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].structureType != null) {
						GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].toBecome = null;
					}
					GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].inDragSelection = false;
					GetComponent<Tiles> ().tiles [(int)cSP.x, (int)cSP.y].inDragSelectionRemove = false;
					GetComponent<Tiles> ().updateTexture ((int)cSP.x, (int)cSP.y, false, "clear drag structures");
				}
			} else {
				if (ManagerJobs.buildSelection != "Prioritize") {
					if (GetComponent<Tiles> ().tiles [(int)vector.x, (int)vector.y].inDragSelectionRemove2 == false) {
						// A Remove plan made by this drag, or any plan on a tile the Remove tool
						// did not mark, is dropped; plans on tiles the Remove tool marked are
						// kept.
						if (GetComponent<Tiles> ().tiles [(int)vector.x, (int)vector.y].toBecome == "Remove" ||
							GetComponent<Tiles> ().tiles [(int)vector.x, (int)vector.y].inDragSelectionRemove == false) { //don't let them cancel removals
							GetComponent<Tiles> ().tiles [(int)vector.x, (int)vector.y].toBecome = null;
						}
					}
				}
				//if it's ready for future removals, take the steps to do so
				if (ManagerJobs.buildSelection != "Prioritize" && GetComponent<Tiles> ().tiles [(int)vector.x, (int)vector.y].inDragSelectionRemove2) { //ready for future
					GetComponent<Tiles> ().tiles [(int)vector.x, (int)vector.y].toBecome = "Remove"; //set them to become remove
				}
				GetComponent<Tiles> ().tiles [(int)vector.x, (int)vector.y].inDragSelection = false;
				GetComponent<Tiles> ().tiles [(int)vector.x, (int)vector.y].inDragSelectionRemove = false;
				GetComponent<Tiles> ().updateTexture ((int)vector.x, (int)vector.y, true, "clear drag singles");
			}

		}
		dragSelection.Clear ();
		isDragBuilding = false;
		resetBuildCheck ();
		GetComponent<Tiles>().updateTileMesh("All");
	}

	/// <summary>
	/// Rebuild order matters: clearMesh must run first because generateMesh appends to the buffers,
	/// and updateMeshColor sizes its array from the vertices updateMesh has just written. Outside
	/// build mode nothing is drawn.
	/// </summary>
	public void updateSelectorGraphic() {
		if (ManagerJobs.buildSelection != null) {
			clearMesh ();
			originTexture = getOriginDetails (ManagerJobs.buildSelection, true);
			selectorScale = getOriginDetails (ManagerJobs.buildSelection, false);
			generateMesh ((int)selectorScale.x, (int)selectorScale.y, originTexture);
			updateMesh ();
			updateMeshColor ();
		}
		return;
	}

	/// <summary>
	/// Returns the atlas origin (texture true) or the footprint (false) for
	/// ManagerJobs.buildSelection, testing groups in turn and returning at the first group that
	/// sets a coordinate. A selection no group names reaches the end with origin (0,0) and
	/// footprint (2,2).
	/// </summary>
	private Vector2 getOriginDetails (string type, bool texture) {
		Vector2 tempVector = Vector2.zero;
		Vector2 tempVectorScale = Vector2.zero;
		tempVectorScale = new Vector2 (1, 1);
		if (ManagerJobs.buildSelection == "Fire") {
			tempVector = new Vector2 (0, 14);
		} else if (ManagerJobs.buildSelection == "Damage") {
			tempVector = new Vector2 (0, 13);
		} else if (ManagerJobs.buildSelection == "Work") {
			tempVector = new Vector2 (3, 14);
		} else if (ManagerJobs.buildSelection == "Dirt") {
			tempVector = new Vector2 (0, 12);
		} else if (ManagerJobs.buildSelection == "Remove") {
			tempVector = new Vector2 (0, 3);
		} else if (ManagerJobs.buildSelection == "Prioritize") {
			tempVector = new Vector2 (0, 8);
		} else if (ManagerJobs.buildSelection == "Hull") {
			tempVector = new Vector2 (1, 0);
		} else if (ManagerJobs.buildSelection == "Floor") {
			tempVector = new Vector2 (0, 2);
		} else if (ManagerJobs.buildSelection == "Door") {
			tempVector = new Vector2 (23, 5);
		} else if (ManagerJobs.buildSelection == "Airlock") {
			tempVector = new Vector2 (6, 8);
		} else if (ManagerJobs.buildSelection == "SCrate") {
			tempVector = new Vector2 (8, 7);
		} else if (ManagerJobs.buildSelection == "STable") {
			tempVector = new Vector2 (0, 5);
		} else if (ManagerJobs.buildSelection == "SPlant") {
			tempVector = new Vector2 (31, 6);
		} else if (ManagerJobs.buildSelection == "SReactor") {
			tempVector = new Vector2 (36, 5);
		} else if (ManagerJobs.buildSelection == "SLifeSupport") {
			tempVector = new Vector2 (10, 5);
		} else if (ManagerJobs.buildSelection == "SLaser") {
			tempVector = new Vector2 (52, 10);
		} else if (ManagerJobs.buildSelection == "STorpedo") {
			tempVector = new Vector2 (4, 10);
		} else if (ManagerJobs.buildSelection == "SChaingun") {
			tempVector = new Vector2 (68, 5);
		} else if (ManagerJobs.buildSelection == "SPlasma") {
			tempVector = new Vector2 (68, 8);
		} else if (ManagerJobs.buildSelection == "SRailgun") {
			tempVector = new Vector2 (68, 11);
		} else if (ManagerJobs.buildSelection == "SEMP") {
			tempVector = new Vector2 (10, 12);
		} else if (ManagerJobs.buildSelection == "SRocket") {
			tempVector = new Vector2 (60, 10);
		} else if (ManagerJobs.buildSelection == "SShield") {
			tempVector = new Vector2 (2, 9);
		} else if (ManagerJobs.buildSelection == "SShieldBoost") {
			tempVector = new Vector2 (5, 10);
		} else if (ManagerJobs.buildSelection == "SArmorRepairer") {
			tempVector = new Vector2 (7, 10);
		} else if (ManagerJobs.buildSelection == "SArmorPlate") {
			tempVector = new Vector2 (76, 7);
		} else if (ManagerJobs.buildSelection == "SMiningLaser") {
			tempVector = new Vector2 (80, 11);
		} else if (ManagerJobs.buildSelection == "FloorMarking" || ManagerJobs.buildSelection == "HullMarking") {
			tempVector = new Vector2 (23, 10);
		} else if (ManagerJobs.buildSelection == "HealthPad") {
			tempVector = new Vector2 (35, 10);
		} else if (ManagerJobs.buildSelection == "SHeatVent") {
			tempVector = new Vector2 (51, 5);
		} else if (ManagerJobs.buildSelection == "CPU") {
			tempVector = new Vector2 (49, 5);
		} else if (ManagerJobs.buildSelection == "CPUPanel") {
			tempVector = new Vector2 (49, 7);
		} else if (ManagerJobs.buildSelection == "WaterCooler") {
			tempVector = new Vector2 (50, 5);
		} else if (ManagerJobs.buildSelection == "ShipCore") {
			tempVector = new Vector2 (51, 7);
		} else if (ManagerJobs.buildSelection == "SSolar") {
			tempVector = new Vector2 (97, 5);
		} else if (ManagerJobs.buildSelection == "CargoRack") {
			tempVector = new Vector2 (1, 9);
		} 
		// Either axis above 0 counts as a match, so entries with x of 0, such as Dirt at (0,12),
		// still return here.
		if (tempVector.x > 0 || tempVector.y > 0) {
			if (texture) {
				return tempVector;
			} else {
				return tempVectorScale;
			}
		}
		if (ManagerJobs.buildSelection == "Food") {
			tempVector = new Vector2 (4, 5);
		} else if (ManagerJobs.buildSelection == "Chair") {
			tempVector = new Vector2 (12, 5);
		} else if (ManagerJobs.buildSelection == "CaptainsChair") {
			tempVector = new Vector2 (48, 11);
		} else if (ManagerJobs.buildSelection == "CommsArray") {
			tempVector = new Vector2 (84, 2);
		} else if (ManagerJobs.buildSelection == "Radar") {
			tempVector = new Vector2 (80, 2);
		} else if (ManagerJobs.buildSelection == "HullCorner") {
			tempVector = new Vector2 (48, 0);
		} else if (ManagerJobs.buildSelection == "NavigationConsole") {
			tempVector = new Vector2 (52, 5);
		} else if (ManagerJobs.buildSelection == "RadarConsole") {
			tempVector = new Vector2 (56, 5);
		} else if (ManagerJobs.buildSelection == "TargetingConsole") {
			tempVector = new Vector2 (60, 5);
		} else if (ManagerJobs.buildSelection == "ShieldConsole") {
			tempVector = new Vector2 (64, 5);
		} else if (ManagerJobs.buildSelection == "ArmorConsole") {
			tempVector = new Vector2 (104, 5);
		} else if (ManagerJobs.buildSelection == "CommunicationsConsole") {
			tempVector = new Vector2 (92, 5);
		} else if (ManagerJobs.buildSelection == "HeatConsole") {
			tempVector = new Vector2 (88, 5);
		} else if (ManagerJobs.buildSelection == "ResearchConsole") {
			tempVector = new Vector2 (108, 5);
		} else if (ManagerJobs.buildSelection == "MiningConsole") {
			tempVector = new Vector2 (112, 5);
		} else if (ManagerJobs.buildSelection == "HullBrace") {
			tempVector = new Vector2 (56, 7);
		} else if (ManagerJobs.buildSelection == "MiningExtender") {
			tempVector = new Vector2 (96, 12);
		} else if (ManagerJobs.buildSelection == "EnergyPenetration") {
			tempVector = new Vector2 (97, 12);
		} else if (ManagerJobs.buildSelection == "ProjectilePenetration") {
			tempVector = new Vector2 (98, 12);
		} else if (ManagerJobs.buildSelection == "ExplosivePenetration") {
			tempVector = new Vector2 (99, 12);
		} else if (ManagerJobs.buildSelection == "ShieldAmplifier") {
			tempVector = new Vector2 (100, 12);
		} else if (ManagerJobs.buildSelection == "ArmorAmplifier") {
			tempVector = new Vector2 (101, 12);
		} 
		// Rotated single tiles use consecutive atlas cells: Chair at (12,5) with rotation 2 reads
		// cell (14,5), and HullBrace's rotation 4 adds 4.
		if (tempVector.x > 0) {
			if (selectorRotation == 1) {
				tempVector = new Vector2 (tempVector.x + 1, tempVector.y);
			} else if (selectorRotation == 2) {
				tempVector = new Vector2 (tempVector.x + 2, tempVector.y);
			} else if (selectorRotation == 3) {
				tempVector = new Vector2 (tempVector.x + 3, tempVector.y);
			} else if (selectorRotation == 4) {
				tempVector = new Vector2 (tempVector.x + 4, tempVector.y);
			}
		}
		if (tempVector.x > 0 || tempVector.y > 0) {
			if (texture) {
				return tempVector;
			} else {
				return tempVectorScale;
			}
		}
		tempVectorScale = new Vector2 (1, 2);
		if (ManagerJobs.buildSelection == "MPlant") {
			tempVector = new Vector2 (30, 6);
		} else if (ManagerJobs.buildSelection == "MCrate") {
			tempVector = new Vector2 (10, 6);
		} else if (ManagerJobs.buildSelection == "MArmorPlate") {
			tempVector = new Vector2 (78, 6);
		} else if (ManagerJobs.buildSelection == "MTable") {
			tempVector = new Vector2 (14, 6);
		} else if (ManagerJobs.buildSelection == "MSolar") {
			tempVector = new Vector2 (98, 6);
		} else if (ManagerJobs.buildSelection == "MiniEngine") {
			tempVector = new Vector2 (11, 5);
		} 
		// Rotations 1 and 3 move two cells left and swap the footprint to 2x1, e.g. MPlant (30,6)
		// becomes (28,6) at 2x1.
		if (tempVector.x > 0) {
			if (selectorRotation == 1 || selectorRotation == 3) {
				tempVector = new Vector2 (tempVector.x - 2, tempVector.y);
				tempVectorScale = new Vector2 (2, 1);
			}
		}
		if (tempVector.x > 0 || tempVector.y > 0) {
			if (texture) {
				return tempVector;
			} else {
				return tempVectorScale;
			}
		}
		// Bed has its own origin and footprint for each rotation.
		if (ManagerJobs.buildSelection == "Bed") {
			if (selectorRotation == 0) {
				tempVector = new Vector2 (3, 6);
				tempVectorScale = new Vector2 (1, 2);
			}
			if (selectorRotation == 2) {
				tempVector = new Vector2 (2, 6);
				tempVectorScale = new Vector2 (1, 2);
			}
			if (selectorRotation == 1) {
				tempVector = new Vector2 (0, 7);
				tempVectorScale = new Vector2 (2, 1);
			}
			if (selectorRotation == 3) {
				tempVector = new Vector2 (0, 6);
				tempVectorScale = new Vector2 (2, 1);
			}
		}
		if (tempVector.x > 0 || tempVector.y > 0) {
			if (texture) {
				return tempVector;
			} else {
				return tempVectorScale;
			}
		}
		tempVectorScale = new Vector2 (2, 2);

		if (ManagerJobs.buildSelection == "LTable") {
			tempVector = new Vector2 (16, 5);
		} else if (ManagerJobs.buildSelection == "LPlant") {
			tempVector = new Vector2 (28, 7);
		} else if (ManagerJobs.buildSelection == "MReactor") {
			tempVector = new Vector2 (36, 6);
		} else if (ManagerJobs.buildSelection == "LCrate") {
			tempVector = new Vector2 (8, 8);
		} else if (ManagerJobs.buildSelection == "LArmorPlate") {
			tempVector = new Vector2 (76, 8);
		} else if (ManagerJobs.buildSelection == "MHeatVent") {
			tempVector = new Vector2 (85, 6);
		} 
		// This group needs both coordinates non-zero; every entry listed here meets that.
		if (tempVector.x != 0 && tempVector.y != 0) {
			if (texture) {
				return tempVector;
			} else {
				return tempVectorScale;
			}
		}
		// Largest pieces: 2x3, 3x3, 3x4 and 4x6 footprints, matching the tile lists in
		// placeStructure.
		if (ManagerJobs.buildSelection == "SEngine") {
			tempVector = new Vector2 (21, 5);
			tempVectorScale = new Vector2 (2, 3);
		} else if (ManagerJobs.buildSelection == "WarpDrive") {
			tempVector = new Vector2 (79, 6);
			tempVectorScale = new Vector2 (2, 3);
		} else if (ManagerJobs.buildSelection == "LReactor") {
			tempVectorScale = new Vector2 (3, 3);
			tempVector = new Vector2 (38, 5);
		} else if (ManagerJobs.buildSelection == "MEngine") {
			tempVectorScale = new Vector2 (3, 4);
			tempVector = new Vector2 (18, 5);
		} else if (ManagerJobs.buildSelection == "LEngine") {
			tempVectorScale = new Vector2 (4, 6);
			tempVector = new Vector2 (41, 5);
		} 
		if (texture) {
			return tempVector;
		} else {
			return tempVectorScale;
		}
	}

	/// <summary>
	/// Appends one quad per footprint cell. Cell (i,j) spans x from i to i+1 and y from j-1 to j,
	/// drawn as triangles 0-1-3 and 1-2-3, and is textured from atlas cell originTexture + (i,j).
	/// </summary>
	private void generateMesh (int selectorWidth, int selectorHeight, Vector2 texture) {
		int[,] selectorGrid = new int[selectorWidth, selectorHeight];
		//initialize selectiongrid
		for (int i = 0; i < selectorGrid.GetLength(0); i++) {
			for (int j = 0; j < selectorGrid.GetLength(1); j++) {
				selectorGrid[i, j] = 1;
			}
		}
		for (int i = 0; i < selectorGrid.GetLength(0); i++) {
			for (int j = 0; j < selectorGrid.GetLength(1); j++) {
				newVertices.Add(new Vector3(i, j, 0));
				newVertices.Add(new Vector3(i + 1, j, 0));
				newVertices.Add(new Vector3(i + 1, j - 1, 0));
				newVertices.Add(new Vector3(i, j - 1, 0));
				newTriangles.Add(squareCount * 4);
				newTriangles.Add(squareCount * 4 + 1);
				newTriangles.Add(squareCount * 4 + 3);
				newTriangles.Add(squareCount * 4 + 1);
				newTriangles.Add(squareCount * 4 + 2);
				newTriangles.Add(squareCount * 4 + 3);
				// The texture argument is replaced per cell from the originTexture field.
				texture = new Vector2(originTexture.x + i, originTexture.y + j);
				// Left UV edge is u*(texLocX + 2*offsetx) + offsetx. Example: a 512-pixel texture
				// and u = 2 give 0.125 + 0.0078 + 0.00195 ≈ 0.135, and the right edge adds 0.0625.
				// The top edge adds texLocY and pairs with the vertex at y = j.
				newUV.Add(new Vector2(texLocX * texture.x + (2 * texture.x * offsetx) + offsetx, texLocY * texture.y + (2 * texture.y * offsety) + offsety + texLocY));
				newUV.Add(new Vector2(texLocX * texture.x + (2 * texture.x * offsetx) + offsetx + texLocX, texLocY * texture.y + (2 * texture.y * offsety) + offsety + texLocY));
				newUV.Add(new Vector2(texLocX * texture.x + (2 * texture.x * offsetx) + offsetx + texLocX, texLocY * texture.y + (2 * texture.y * offsety) + offsety));
				newUV.Add(new Vector2(texLocX * texture.x + (2 * texture.x * offsetx) + offsetx, texLocY * texture.y + (2 * texture.y * offsety) + offsety));
				// squareCount keeps counting across calls until clearMesh sets it back to 0.
				squareCount++;
			}
		}
	}

	/// <summary>
	/// Empties the buffers by replacing them with new lists, resets the quad count, and asks
	/// ManagerJobs to refresh the background build zone each time it runs.
	/// </summary>
	private void clearMesh () {
		if (selectionQuad.GetComponent<Mesh>() != null) {
			selectionQuad.GetComponent<Mesh>().Clear();
		}
		squareCount = 0;
		newVertices = new List<Vector3>();
		newTriangles = new List<int>();
		newUV = new List<Vector2>();
		Manager.GetComponent<ManagerJobs> ().updateBackgroundBuildZone ();
	}

	private void updateMesh () {
		// Clearing first keeps the old triangle indices from referring to vertices the new arrays
		// no longer contain.
		selectorMesh.Clear();
		selectorMesh.vertices = newVertices.ToArray();
		selectorMesh.triangles = newTriangles.ToArray();
		selectorMesh.uv = newUV.ToArray();
		selectorMesh.Optimize ();
		selectorMesh.RecalculateNormals();
	}

	/// <summary>
	/// Colours every vertex the same: Remove uses cantBuildColor and Prioritize the structure's
	/// icon colour, both passed to adjustColorTransparency with 1f; during a drag the can-build
	/// colour shows even when canBuild is false.
	/// </summary>
	private void updateMeshColor () {
		colorsSelectorQuad = new Color[selectorMesh.vertices.Length];
		//remove and prioritize colours
		if (ManagerJobs.buildSelection == "Remove") {
			selectorColor = Manager.GetComponent<MouseUI> ().adjustColorTransparency (cantBuildColor, 1f);
		} else if (ManagerJobs.buildSelection == "Prioritize") {
			selectorColor = Manager.GetComponent<MouseUI> ().adjustColorTransparency (GetComponent<Structures> ().structure [0].prioritizeIconColor, 1f);
		} else if (canBuild == true || isDragBuilding == true) {
			selectorColor = canBuildColor;
		} else { //can't build
			selectorColor = cantBuildColor;
		}
		for (int i = 0; i < colorsSelectorQuad.Length; i++) {
			colorsSelectorQuad[i] = selectorColor;
		}
		selectorMesh.colors = colorsSelectorQuad;
	}

	/// <summary>
	/// Copies tile type, plan and structure type of the eight tiles around the field x,y. The edge
	/// clamp in Update keeps these indices, and the wider offsets the engine checks read, inside
	/// the grid.
	/// </summary>
	private void getNeighbours () {
		up = GetComponent<Tiles>().tiles[x, y+1].tileType;
		upToBecome = GetComponent<Tiles>().tiles[x, y+1].toBecome;
		upStructureType = GetComponent<Tiles>().tiles[x, y+1].structureType;
		down = GetComponent<Tiles>().tiles[x, y-1].tileType;
		downToBecome = GetComponent<Tiles>().tiles[x, y-1].toBecome;
		downStructureType = GetComponent<Tiles>().tiles[x, y-1].structureType;

		left = GetComponent<Tiles>().tiles[x-1, y].tileType;
		leftToBecome = GetComponent<Tiles>().tiles[x-1, y].toBecome;
		leftStructureType = GetComponent<Tiles>().tiles[x-1, y].structureType;     
		right = GetComponent<Tiles>().tiles[x+1, y].tileType;
		rightToBecome = GetComponent<Tiles>().tiles[x+1, y].toBecome;
		rightStructureType = GetComponent<Tiles>().tiles[x+1, y].structureType;		

		upleft = GetComponent<Tiles>().tiles[x-1, y+1].tileType;
		upleftToBecome = GetComponent<Tiles>().tiles[x-1, y+1].toBecome;
		upleftStructureType = GetComponent<Tiles>().tiles[x-1, y+1].structureType;
		upright = GetComponent<Tiles>().tiles[x+1, y+1].tileType;
		uprightToBecome = GetComponent<Tiles>().tiles[x+1, y+1].toBecome;
		uprightStructureType = GetComponent<Tiles>().tiles[x+1, y+1].structureType;
		downleft = GetComponent<Tiles>().tiles[x-1, y-1].tileType;
		downleftToBecome = GetComponent<Tiles>().tiles[x-1, y-1].toBecome;
		downleftStructureType = GetComponent<Tiles>().tiles[x-1, y-1].structureType;
		downright = GetComponent<Tiles>().tiles[x+1, y-1].tileType;
		downrightToBecome = GetComponent<Tiles>().tiles[x+1, y-1].toBecome;
		downrightStructureType = GetComponent<Tiles>().tiles[x+1, y-1].structureType;

	}
}
