/*
 * Runs the job queue for the ship objects found as "TileMap" and "EnemyShip": building, repairing
 * and removing tiles and structures, along with plant, research, trash and dirt bookkeeping. Crew
 * work enters through workJob, which adds skill to a tile's workValue and shows a pooled progress
 * icon sized to the structure's footprint. When the value reaches the tile's max HP and there is
 * enough metal, workJob calls completeJob. completeJob rewrites tile and structure state, refunds
 * or charges resources, flags the tile and calls removeJobs, which resets every flagged job
 * through removeJobSettings. Update runs two timed paths: a debug mode that finishes the first
 * queued job each step, and a pass that moves prioritised entries to the end of jobList or
 * jobListReserve.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ManagerJobs : MonoBehaviour {

	/// <summary>
	/// Scene objects looked up by name in Start, and only when ManagerMenu.nextLevelToLoad is
	/// non-zero; otherwise they stay null and every method that reads them fails.
	/// </summary>
	GameObject TileMap;
	GameObject EnemyShip;
	GameObject DetectionPanel;
	GameObject BackgroundBuildZone;

	/// <summary>
	/// Indexed by getWorkIconSprite. Index 0 is the fallback sprite, and removeJobSettings also
	/// puts it back on an icon before returning the icon to the pool.
	/// </summary>
	public List<Sprite> workIconSprites;

	/// <summary>
	/// Static, so every instance shares it; updateBackgroundBuildZone shows the build zone only
	/// while it is non-null.
	/// </summary>
	public static string buildSelection;
	/// <summary>
	/// While true, Update finishes or fully repairs one queued job per step until both ships' job
	/// lists are empty; buildClearStructures and buildClearWeapons switch it on.
	/// </summary>
	public bool debugHullBuild = false;
	/// <summary>
	/// Passed to completeJob as costResource by the debug path, and reset to false after each debug
	/// step, so at most the first debug completion is charged.
	/// </summary>
	public bool debugCost = false;
	/// <summary>
	/// Realtime after which the next debug step may run.
	/// </summary>
	float debugHullBuildTimer;

	/// <summary>
	/// Realtime after which the next prioritisation step may run; one prioritised entry is handled
	/// per step.
	/// </summary>
	float prioritizeJobTimer;

	/// <summary>
	/// Written into shootTarget whenever removeJobSettings resets a tile.
	/// </summary>
	Vector3 nullVector3 = new Vector3(-444, -444, -444);

	/// <summary>
	/// The four counters each carry a MouseUI whose update*Count method refreshes the shown total;
	/// Start replaces any inspector values with objects found by name.
	/// </summary>
	public GameObject JobCounter;
	public GameObject JobReserveCounter;
	public GameObject TrashCounter;
	public GameObject DirtCounter;

	/// <summary>
	/// Newly pooled work icons go under workIconParent, or under workIconParentEnemy for EnemyShip;
	/// the parent's y also sets the icon's height.
	/// </summary>
	public GameObject workIconParent;
	public GameObject workIconParentEnemy;
	/// <summary>
	/// Construct and remove tints for work icons, replaced with alpha 0.6 by updateWorkIconColors.
	/// </summary>
	public Color workIconContruct;
	public Color workIconRemove;

	/// <summary>
	/// Set to true outside this class; Update sets it back to false once prioritizeJobList is
	/// empty.
	/// </summary>
	public bool prioritizeJobs;

	/// <summary>
	/// Research progress needed in a category to earn one point; workResearch resets that
	/// category's progress to 0 when it converts.
	/// </summary>
	float researchMax = 200;

	public string buildSelectionCache;
	public int buildSelectionRotationCache;

	/// <summary>
	/// Scratch values that workJob sets at the start of each call; they carry nothing from one call
	/// to the next.
	/// </summary>
	float workValueCache;
	int structurePartCount;
	string toBe;
	float total;
	float result;

	/// <summary>
	/// Copied from TileMap's structure on each workResearch call to pick the category to credit.
	/// </summary>
	string researchType;

	/// <summary>
	/// Set by completeJob when a bare hull tile is removed or a floor is laid; at the end of the
	/// same call it triggers updateLeakBalance1 on that tile.
	/// </summary>
	bool updateLeakForFloor;

	void Start () {
		// A zero nextLevelToLoad skips all lookups, so nothing below can be used in that state.
		if (ManagerMenu.nextLevelToLoad != 0) {
			TileMap = GameObject.Find ("TileMap");
			EnemyShip = GameObject.Find ("EnemyShip");
			DetectionPanel = GameObject.Find ("Detection panel");
			BackgroundBuildZone = GameObject.Find ("BuildZoneIndicator");
			JobCounter = GameObject.Find ("Job count");
			JobReserveCounter = GameObject.Find ("Job reserve count");
			TrashCounter = GameObject.Find ("Trash count");
			DirtCounter = GameObject.Find ("Dirt count");

			// Starts the debug timer; the first debug step can run as soon as realtime passes this
			// value.
			debugHullBuildTimer = Time.fixedTime;

			prioritizeJobs = false;
		}
	}

	void Update () {
		// The 0.0001 s gap means a step runs on nearly every frame while debugHullBuild is set.
		if (debugHullBuild && Time.realtimeSinceStartup > debugHullBuildTimer) {
			debugHullBuildTimer = Time.realtimeSinceStartup + 0.0001f;
				// TileMap's first queued job is handled first; EnemyShip's queue is used only when
				// TileMap's is empty, and debug mode ends when both are empty.
				if (TileMap.GetComponent<Structures>().structure [0].jobList.Count > 0) {
					int x = (int)TileMap.GetComponent<Structures>().structure [0].jobList [0].x;
					int y =	(int)TileMap.GetComponent<Structures>().structure [0].jobList [0].y;

					// A pending toBecome means a build or removal job, which is completed straight
					// away. Otherwise the job was queued by addJob because of damage, so the tile
					// is healed by its missing HP.
					if (TileMap.GetComponent<Tiles> ().tiles [x, y].toBecome != null) {
						completeJob (x, y, TileMap, debugCost, false);
					} else {
						// Heals by max minus current, e.g. HP 30 of 100 gives updateTileHP an
						// amount of 70, which fills the tile up to max.
						TileMap.GetComponent<Tiles> ().updateTileHP (x, y, TileMap.GetComponent<Tiles> ().tiles [x, y].tileHPMax - TileMap.GetComponent<Tiles> ().tiles [x, y].tileHP, false, false);
					}
				} else if (EnemyShip.GetComponent<Structures>().structure [0].jobList.Count > 0) {
				int x = (int)EnemyShip.GetComponent<Structures> ().structure [0].jobList [0].x;
				int y =	(int)EnemyShip.GetComponent<Structures> ().structure [0].jobList [0].y;

				if (EnemyShip.GetComponent<Tiles> ().tiles [x, y].toBecome != null) {
					completeJob (x, y, EnemyShip, debugCost, false);
				} else {
					EnemyShip.GetComponent<Tiles> ().updateTileHP (x, y, EnemyShip.GetComponent<Tiles> ().tiles [x, y].tileHPMax - EnemyShip.GetComponent<Tiles> ().tiles [x, y].tileHP, false, false);
				}
				} else {
					debugHullBuild = false;
				}
			// Cleared after every step, so only the first debug completion can charge resources.
			debugCost = false;
		}

		// Each step takes the head of prioritizeJobList, finds the matching job by x and y, and
		// moves it to the end of its list.
		if (prioritizeJobs) {
			if (TileMap.GetComponent<Structures>().structure [0].prioritizeJobList.Count > 0 || TileMap.GetComponent<Structures> ().structure [0].jobListReserve.Count > 0) {
				// Throttled to one entry per 0.001 s of realtime.
				if (Time.realtimeSinceStartup > prioritizeJobTimer) {
					prioritizeJobTimer = Time.realtimeSinceStartup + 0.001f;

					// Set when the entry is found in jobList so that jobListReserve is not
					// searched as well.
					bool stopNow = false;
					if (TileMap.GetComponent<Structures> ().structure [0].jobList.Count > 0) {
						// Walks backwards and stops at the first tile match. The task panel goes
						// to sibling index 0, and the job is removed and re-added at the end of
						// jobList.
						for (int jobLooper1 = TileMap.GetComponent<Structures>().structure [0].jobList.Count - 1; jobLooper1 >= 0; jobLooper1--) {
							if (TileMap.GetComponent<Structures> ().structure [0].jobList [jobLooper1].x == TileMap.GetComponent<Structures> ().structure [0].prioritizeJobList [0].x) {
								if (TileMap.GetComponent<Structures> ().structure [0].jobList [jobLooper1].y == TileMap.GetComponent<Structures> ().structure [0].prioritizeJobList [0].y) {
									TileMap.GetComponent<Tiles> ().tiles [(int)TileMap.GetComponent<Structures> ().structure [0].jobList [jobLooper1].x, (int)TileMap.GetComponent<Structures> ().structure [0].jobList [jobLooper1].y].taskInfoPanel.transform.SetSiblingIndex (0);
									TileMap.GetComponent<Structures>().structure [0].jobList.RemoveAt (jobLooper1);
									TileMap.GetComponent<Structures>().structure [0].jobList.Add (TileMap.GetComponent<Structures>().structure [0].prioritizeJobList [0]);
									stopNow = true;
									break;
								}
							}
						}
					}

					// Same search in the reserve list, used only when jobList had no match.
					if (!stopNow && TileMap.GetComponent<Structures> ().structure [0].jobListReserve.Count > 0) {
						for (int jobLooper1 = TileMap.GetComponent<Structures> ().structure [0].jobListReserve.Count - 1; jobLooper1 >= 0; jobLooper1--) {
							if (TileMap.GetComponent<Structures> ().structure [0].jobListReserve [jobLooper1].x == TileMap.GetComponent<Structures> ().structure [0].prioritizeJobList [0].x) {
								if (TileMap.GetComponent<Structures> ().structure [0].jobListReserve [jobLooper1].y == TileMap.GetComponent<Structures> ().structure [0].prioritizeJobList [0].y) {
									TileMap.GetComponent<Structures> ().structure [0].jobListReserve.RemoveAt (jobLooper1);
									TileMap.GetComponent<Structures> ().structure [0].jobListReserve.Add (TileMap.GetComponent<Structures> ().structure [0].prioritizeJobList [0]);
									break;
								}
							}
						}
					}

					// The head entry is consumed whether or not a match was found, so entries for
					// tiles with no job are dropped silently.
					TileMap.GetComponent<Structures> ().structure [0].prioritizeJobList.RemoveAt (0);
					print ("and remove from the list? = " + TileMap.GetComponent<Structures> ().structure [0].prioritizeJobList.Count); 
					if (TileMap.GetComponent<Structures> ().structure [0].prioritizeJobList.Count == 0) {
						prioritizeJobs = false;
					}
				}
			}
		}
	}


	/// <summary>
	/// Adds intelligence to the plant's workValue each call. When the sum reaches returnPlantMax
	/// and haveEnoughWater passes, it harvests instead: food goes up by the plant's part count and
	/// water down by its requirement. For example, value 95 and intelligence 10 with a max of 100
	/// harvests, and a 3-part plant gives +3 food. Without enough water the value keeps growing
	/// past the max until water is available.
	/// </summary>
	public void workPlant (int x, int y, int intelligence, GameObject ship) {
		float totalWater = ship.GetComponent<Tiles> ().tiles [x, y].workValue;

		if (totalWater + intelligence >= ship.GetComponent<Tiles> ().returnPlantMax () && GetComponent<ManagerResources> ().haveEnoughWater (ship.GetComponent<Tiles>().tiles[x, y].structureType, ship)) {
			GetComponent<ManagerResources> ().updateResourceReserves ("Food", ship.GetComponent<Tiles> ().tiles [x, y].structureParts.Count, ship, "added food from plantbox");
			GetComponent<ManagerResources> ().updateResourceReserves ("Water", -GetComponent<ManagerResources>().getResourcesRequirement (ship.GetComponent<Tiles>().tiles[x, y].structureType, "Water"), ship, "removed food from plantbox");
			// The two notifications are given the values 0 and 0.5, so the water and food labels
			// are offset from each other at the structure's centre.
			GetComponent<ManagerParticles> ().printNotification (0, "- " + -GetComponent<ManagerResources> ().getResourcesRequirement (ship.GetComponent<Tiles>().tiles[x, y].structureType, "Water"), GetComponent<ManagerParticles> ().getCenterVectorOfStructure (x, y, ship), GetComponent<ManagerResources>().resourceWater);
			GetComponent<ManagerParticles> ().printNotification (0.5f, "+ " + ship.GetComponent<Tiles> ().tiles [x, y].structureParts.Count, GetComponent<ManagerParticles> ().getCenterVectorOfStructure (x, y, ship), ship.GetComponent<Structures> ().structure [0].structurePlantColor);

			// After a harvest the cycle restarts from 0.1 rather than 0.
			ship.GetComponent<Tiles> ().tiles [x, y].workValue = 0.1f;
		} else {
			ship.GetComponent<Tiles> ().tiles [x, y].workValue += intelligence;
		}
		// Every part is redrawn on each call, harvested or not, and then the Structure and
		// Exterior meshes are rebuilt.
		foreach (Vector3 structurePart in ship.GetComponent<Tiles> ().tiles [x, y].structureParts) {
			ship.GetComponent<Tiles> ().updateTexture ((int)structurePart.x, (int)structurePart.y, false, "working plant");
		}
		ship.GetComponent<Tiles> ().updateTileMesh ("Structure");
		ship.GetComponent<Tiles> ().updateTileMesh ("Exterior");
	}


	/// <summary>
	/// Research from EnemyShip is ignored. For any other ship the progress is credited to TileMap's
	/// structure; the ship and coordinates only place the "+ 1" notification.
	/// </summary>
	public void workResearch (int amount, GameObject ship, int x, int y) {
		if (ship.name == "EnemyShip") {
			return;
		}

		researchType = TileMap.GetComponent<Structures>().structure [0].researchType;
		// An unknown researchType adds nothing, but the threshold checks below still run.
		switch (researchType) {
		case "Engineering":
			TileMap.GetComponent<Structures> ().structure [0].researchEngineering = TileMap.GetComponent<Structures> ().structure [0].researchEngineering + amount;
			break;
		case "Utility":
			TileMap.GetComponent<Structures> ().structure [0].researchUtility = TileMap.GetComponent<Structures> ().structure [0].researchUtility + amount;
			break;
		case "Operations":
			TileMap.GetComponent<Structures> ().structure [0].researchOperations = TileMap.GetComponent<Structures> ().structure [0].researchOperations + amount;
			break;
		case "Weapons":
			TileMap.GetComponent<Structures> ().structure [0].researchWeapons = TileMap.GetComponent<Structures> ().structure [0].researchWeapons + amount;
			break;
		case "Defences":
			TileMap.GetComponent<Structures> ().structure [0].researchDefences = TileMap.GetComponent<Structures> ().structure [0].researchDefences + amount;
			break;
		}

		// Each category converts on its own. Reaching researchMax gives one point and resets
		// progress to 0, so any excess is lost: 195 + 10 = 205 gives a point and progress 0, not
		// 5. Points stop at 999, and after that progress keeps piling up without converting.
		if (TileMap.GetComponent<Structures> ().structure [0].researchEngineering >= researchMax && TileMap.GetComponent<Structures> ().structure [0].researchEngineeringPoints < 999) {
			TileMap.GetComponent<Structures> ().structure [0].researchEngineeringPoints++;
			TileMap.GetComponent<Structures> ().structure [0].researchEngineering = 0;
			GetComponent<ManagerParticles> ().printNotification (0, "+ 1", GetComponent<ManagerParticles> ().getCenterVectorOfStructure (x, y, ship), TileMap.GetComponent<Structures> ().structure [0].structureResearchConsoleModeColor);
		}
		if (TileMap.GetComponent<Structures> ().structure [0].researchUtility >= researchMax && TileMap.GetComponent<Structures> ().structure [0].researchUtilityPoints < 999) {
			TileMap.GetComponent<Structures> ().structure [0].researchUtilityPoints++;
			TileMap.GetComponent<Structures> ().structure [0].researchUtility = 0;
			GetComponent<ManagerParticles> ().printNotification (0, "+ 1", GetComponent<ManagerParticles> ().getCenterVectorOfStructure (x, y, ship), TileMap.GetComponent<Structures> ().structure [0].structureResearchConsoleModeColor);
		}
		if (TileMap.GetComponent<Structures> ().structure [0].researchOperations >= researchMax && TileMap.GetComponent<Structures> ().structure [0].researchOperationsPoints < 999) {
			TileMap.GetComponent<Structures> ().structure [0].researchOperationsPoints++;
			TileMap.GetComponent<Structures> ().structure [0].researchOperations = 0;
			GetComponent<ManagerParticles> ().printNotification (0, "+ 1", GetComponent<ManagerParticles> ().getCenterVectorOfStructure (x, y, ship), TileMap.GetComponent<Structures> ().structure [0].structureResearchConsoleModeColor);
		}
		if (TileMap.GetComponent<Structures> ().structure [0].researchWeapons >= researchMax && TileMap.GetComponent<Structures> ().structure [0].researchWeaponsPoints < 999) {
			TileMap.GetComponent<Structures> ().structure [0].researchWeaponsPoints++;
			TileMap.GetComponent<Structures> ().structure [0].researchWeapons = 0;
			GetComponent<ManagerParticles> ().printNotification (0, "+ 1", GetComponent<ManagerParticles> ().getCenterVectorOfStructure (x, y, ship), TileMap.GetComponent<Structures> ().structure [0].structureResearchConsoleModeColor);
		}
		if (TileMap.GetComponent<Structures> ().structure [0].researchDefences >= researchMax && TileMap.GetComponent<Structures> ().structure [0].researchDefencesPoints < 999) {
			TileMap.GetComponent<Structures> ().structure [0].researchDefencesPoints++;
			TileMap.GetComponent<Structures> ().structure [0].researchDefences = 0;
			GetComponent<ManagerParticles> ().printNotification (0, "+ 1", GetComponent<ManagerParticles> ().getCenterVectorOfStructure (x, y, ship), TileMap.GetComponent<Structures> ().structure [0].structureResearchConsoleModeColor);
		}
		// The research panel is refreshed on every call, including ones that earned no point.
		GetComponent<MouseUI> ().updateResearchPanel ();
	}

	public void addTrash(GameObject item, GameObject ship) {
		// No duplicate check is made; the same object can be listed twice.
		ship.GetComponent<Structures> ().trashList.Add (item);
		TrashCounter.GetComponent<MouseUI> ().updateTrashCount ();
	}

	public void removeTrash(GameObject item, GameObject ship) {
		// Compares by reference and removes every occurrence. Walking backwards keeps RemoveAt
		// from skipping the next entry.
		for (int i = ship.GetComponent<Structures>().trashList.Count - 1; i >= 0; i--) {
			if (item == ship.GetComponent<Structures> ().trashList [i]) {
				ship.GetComponent<Structures> ().trashList.RemoveAt (i);
			}
		}
		TrashCounter.GetComponent<MouseUI> ().updateTrashCount ();
	}

	public void addDirt(int x, int y, GameObject ship) {
		// New dirt goes to the front of the list; a tile already listed is added again.
		ship.GetComponent<Structures> ().structure [0].dirtList.Insert (0, new Vector2 (x, y));
		DirtCounter.GetComponent<MouseUI> ().updateDirtCount ();
	}
	public void removeDirt(int x, int y, GameObject ship) {
		// Removes every entry at (x, y), including duplicates, walking backwards so indices stay
		// valid.
		for (int i = ship.GetComponent<Structures> ().structure [0].dirtList.Count - 1; i >= 0; i--) {
			if (ship.GetComponent<Structures> ().structure [0].dirtList [i].x == x) {
				if (ship.GetComponent<Structures> ().structure [0].dirtList [i].y == y) {
					ship.GetComponent<Structures> ().structure [0].dirtList.RemoveAt (i);
				}
			}
		}
		DirtCounter.GetComponent<MouseUI> ().updateDirtCount ();
	}

	public void cleanDirt(int x, int y, GameObject ship) {
		// Clears the list entry before the tile's own dirt so the counter and tile agree.
		removeDirt (x, y, ship);
		ship.GetComponent<Tiles> ().clearDirtTile (x, y);
	}

	/// <summary>
	/// Queues only tiles with a pending change or missing HP. Other tiles only refresh the counter.
	/// The job goes to the front of jobList with no duplicate check.
	/// </summary>
	public void addJob(int x, int y, GameObject ship) {
		if ((ship.GetComponent<Tiles> ().tiles [x, y].toBecome != null) || ship.GetComponent<Tiles> ().tiles [x, y].tileHP < ship.GetComponent<Tiles> ().tiles [x, y].tileHPMax) {
			ship.GetComponent<Structures> ().structure [0].jobList.Insert (0, new Vector2 (x, y));

			// Marking a weapon for removal resets its structureMode to 0 and redraws the structure
			// mesh right away, before any work is done.
			if (ship.GetComponent<Tiles> ().tiles [x, y].toBecome == "Remove" && DetectionPanel.GetComponent<MouseUI> ().isWeapon (x, y, ship, true)) {
				ship.GetComponent<Tiles> ().tiles [x, y].structureMode = 0;
				ship.GetComponent<Tiles> ().updateTexture (x, y, false, "reseting weapon dir");
				ship.GetComponent<Tiles> ().updateTileMesh ("Structure");
			}
			// A selected tile that now has a pending change is taken out of the selection.
			if (ship.GetComponent<Tiles> ().tiles [x, y].selectedIcon != null && ship.GetComponent<Tiles> ().tiles [x, y].toBecome != null) {
				DetectionPanel.GetComponent<MouseUI> ().clearSingleStructure (x, y);
			}
			// Only TileMap jobs get a task info panel.
			if (ship.name == "TileMap") {
				TileMap.GetComponent<Tiles>().addJobToTaskPanelCreateList(x, y);
				TileMap.GetComponent<Tiles>().processTaskInfoPanelCreateList();
			}
		}
		JobCounter.GetComponent<MouseUI> ().updateJobCount ();
	}

	/// <summary>
	/// Removes every queued entry at (x, y) but does not reset the tile's work state; removeJobs
	/// does that for completed jobs.
	/// </summary>
	public void removeJob(int x, int y, GameObject ship) {
		for (int i = ship.GetComponent<Structures> ().structure [0].jobList.Count - 1; i >= 0; i--) {
			if (ship.GetComponent<Structures> ().structure [0].jobList [i].x == x) {
				if (ship.GetComponent<Structures> ().structure [0].jobList [i].y == y) {
					ship.GetComponent<Structures> ().structure [0].jobList.RemoveAt (i);
				}
			}
		}
		JobCounter.GetComponent<MouseUI> ().updateJobCount ();

		if (ship.name == "TileMap") {
			TileMap.GetComponent<Tiles> ().clearTaskPanel (x, y, ship, "on remove job");
		}
	}

	/// <summary>
	/// Called per work tick with the worker's skill. It creates or updates the tile's progress
	/// icon, adds skill to workValue, and completes the job once the value reaches the tile's max
	/// HP and metal allows.
	/// </summary>
	public void workJob(int x, int y, float skill, GameObject ship) {
		// Values are cached before any change so the icon and completion checks below use the
		// progress from before this tick.
		workValueCache = ship.GetComponent<Tiles> ().tiles [x, y].workValue;
		structurePartCount = ship.GetComponent<Tiles> ().tiles [x, y].structureParts.Count;
		toBe = ship.GetComponent<Tiles> ().tiles [x, y].toBecome;

		// Building or removing Floor, Hull or HullCorner counts double, e.g. skill 10 adds 20.
		if (ship.GetComponent<Tiles> ().tiles [x, y].toBecome == "Floor" || ship.GetComponent<Tiles> ().tiles [x, y].toBecome == "Hull" || ship.GetComponent<Tiles> ().tiles [x, y].toBecome == "HullCorner" || (ship.GetComponent<Tiles> ().tiles [x, y].toBecome == "Remove" && (ship.GetComponent<Tiles> ().tiles [x, y].tileType == "Floor" || ship.GetComponent<Tiles> ().tiles [x, y].tileType == "Hull" || ship.GetComponent<Tiles> ().tiles [x, y].tileType == "HullCorner"))) {
			skill = skill * 2;
		}

		// Single tiles with no parts are sized as one part.
		if (structurePartCount == 0) {
			structurePartCount = 1;
		}

		// An icon is set up or refreshed when work starts from zero, when a zero-skill call hits a
		// job already in progress, or when the tile has no icon yet and the total would be
		// positive.
		if ((skill == 0 && workValueCache > 0) || (workValueCache == 0 && skill > 0) || (!ship.GetComponent<Tiles> ().tiles [x, y].workIcon && (workValueCache + skill > 0))) {
			GameObject parent = workIconParent;
			if (ship.name == "EnemyShip") {
				parent = workIconParentEnemy;
			}
			PoolingSystem pooling = PoolingSystem.Instance;
			GameObject currentWorkIcon;
			if (!ship.GetComponent<Tiles> ().tiles [x, y].workIcon) {
				// A new pooled icon is placed at the tile plus the ship's offset, one unit back in
				// z, at the parent's height. Its fill starts at workValue over tileHPMax.
				currentWorkIcon = pooling.InstantiateAPS("WorkIconPrefab", new Vector3 (x + ship.transform.position.x, parent.transform.position.y, y + (ship.transform.position.z - 1f)), ship.transform.rotation, parent);
				currentWorkIcon.GetComponent<Image> ().fillAmount = ship.GetComponent<Tiles> ().tiles [x, y].workValue / ship.GetComponent<Tiles> ().tiles [x, y].tileHPMax;
			} else {
				currentWorkIcon = ship.GetComponent<Tiles> ().tiles [x, y].workIcon;
			}
			if (ship.name == "EnemyShip") {
				currentWorkIcon.layer = 15;
			} else {
				currentWorkIcon.layer = 0;
			}
			string toBe = ship.GetComponent<Tiles> ().tiles [x, y].toBecome;
			// Removal icons take the sprite of what is there now and the remove tint. A hull
			// corner is looked up under "HullCorner" because that is its tileType, not its
			// structureType. Build icons use the sprite of toBecome.
			if (toBe == "Remove") {
				if (ship.GetComponent<Tiles> ().tiles [x, y].tileType == "HullCorner") {
					currentWorkIcon.GetComponent<Image> ().sprite = getWorkIconSprite (x, y, "HullCorner", ship);
				} else {
					currentWorkIcon.GetComponent<Image> ().sprite = getWorkIconSprite (x, y, ship.GetComponent<Tiles> ().tiles [x, y].structureType, ship);
				}
				currentWorkIcon.GetComponent<Image> ().color = workIconRemove;
			} else {
				currentWorkIcon.GetComponent<Image> ().sprite = getWorkIconSprite (x, y, ship.GetComponent<Tiles> ().tiles [x, y].toBecome, ship);
				currentWorkIcon.GetComponent<Image> ().color = workIconContruct;
			}

			// Sizes the icon to the footprint. One-part items in the listed types are made shorter
			// and moved forward in z. Two-part items follow the direction in structureParts[0].z,
			// e.g. direction 3 gives a 2x1 icon moved one tile in -x. Larger footprints of 6, 9,
			// 12 and 24 parts are moved back so they cover the whole structure.
			if (structurePartCount == 0) {
				currentWorkIcon.GetComponent<RectTransform> ().sizeDelta = new Vector2 (1, 1);
			} else if (structurePartCount == 1) {
				Vector3 pos = currentWorkIcon.GetComponent<RectTransform> ().position;
				// Radar and CommsArray count here only at direction 2; at direction 0 they use the
				// 0.75 case further down.
				if (toBe == "SLaser" || (toBe == "Remove" && ship.GetComponent<Tiles> ().tiles [x, y].structureType == "SLaser") || 
					toBe == "STorpedo" || (toBe == "Remove" && ship.GetComponent<Tiles> ().tiles [x, y].structureType == "STorpedo") || 
					toBe == "SRocket" || (toBe == "Remove" && ship.GetComponent<Tiles> ().tiles [x, y].structureType == "SRocket") || 
					toBe == "SRailgun" || (toBe == "Remove" && ship.GetComponent<Tiles> ().tiles [x, y].structureType == "SRailgun") || 
					toBe == "SEMP" || (toBe == "Remove" && ship.GetComponent<Tiles> ().tiles [x, y].structureType == "SEMP") || 
					toBe == "SMiningLaser" || (toBe == "Remove" && ship.GetComponent<Tiles> ().tiles [x, y].structureType == "SMiningLaser") || 
					toBe == "SChaingun" || (toBe == "Remove" && ship.GetComponent<Tiles> ().tiles [x, y].structureType == "SChaingun") || 
					((toBe == "Radar" && ship.GetComponent<Tiles> ().tiles [x, y].structureParts[0].z == 2) || (ship.GetComponent<Tiles>().tiles[x, y].structureType == "Radar" && toBe == "Remove" && ship.GetComponent<Tiles>().tiles[x, y].structureParts[0].z == 2)) || 
					((toBe == "CommsArray" && ship.GetComponent<Tiles> ().tiles [x, y].structureParts[0].z == 2) || (ship.GetComponent<Tiles>().tiles[x, y].structureType == "CommsArray" && toBe == "Remove" && ship.GetComponent<Tiles>().tiles[x, y].structureParts[0].z == 2)) || 
					toBe == "SHeatVent" || (toBe == "Remove" && ship.GetComponent<Tiles> ().tiles [x, y].structureType == "SHeatVent")) {
					currentWorkIcon.GetComponent<RectTransform> ().position = new Vector3 (pos.x, pos.y, pos.z + 0.4f);
					currentWorkIcon.GetComponent<RectTransform> ().sizeDelta = new Vector2 (1, 0.6f);
				} else if (toBe == "SPlasma" || (toBe == "Remove" && ship.GetComponent<Tiles> ().tiles [x, y].structureType == "SPlasma")) {
					currentWorkIcon.GetComponent<RectTransform> ().position = new Vector3 (pos.x, pos.y, pos.z + 0.3f);
					currentWorkIcon.GetComponent<RectTransform> ().sizeDelta = new Vector2 (1, 0.7f);
				} else if (((toBe == "Radar" && ship.GetComponent<Tiles> ().tiles [x, y].structureParts[0].z == 0) || (ship.GetComponent<Tiles>().tiles[x, y].structureType == "Radar" && toBe == "Remove" && ship.GetComponent<Tiles>().tiles[x, y].structureParts[0].z == 0)) || 
					((toBe == "CommsArray" && ship.GetComponent<Tiles> ().tiles [x, y].structureParts[0].z == 0) || (ship.GetComponent<Tiles>().tiles[x, y].structureType == "CommsArray" && toBe == "Remove" && ship.GetComponent<Tiles>().tiles[x, y].structureParts[0].z == 0))) {
					currentWorkIcon.GetComponent<RectTransform> ().position = new Vector3 (pos.x, pos.y, pos.z + 0.25f);
					currentWorkIcon.GetComponent<RectTransform> ().sizeDelta = new Vector2 (1, 0.75f);
				} else {
					currentWorkIcon.GetComponent<RectTransform> ().sizeDelta = new Vector2 (1, 1);
				}
			} else if (structurePartCount == 2) {
				int dir = (int)ship.GetComponent<Tiles> ().tiles [x, y].structureParts [0].z;
				if (dir == 0) {
					currentWorkIcon.GetComponent<RectTransform> ().sizeDelta = new Vector2 (1, 2);
				} else if (dir == 1) {
					currentWorkIcon.GetComponent<RectTransform> ().sizeDelta = new Vector2 (2, 1);
				} else if (dir == 2) {
					currentWorkIcon.GetComponent<RectTransform> ().sizeDelta = new Vector2 (1, 2);
					Vector3 pos = currentWorkIcon.GetComponent<RectTransform> ().position;
					currentWorkIcon.GetComponent<RectTransform> ().position = new Vector3 (pos.x, pos.y, pos.z - 1);
				} else if (dir == 3) {
					currentWorkIcon.GetComponent<RectTransform> ().sizeDelta = new Vector2 (2, 1);
					Vector3 pos = currentWorkIcon.GetComponent<RectTransform> ().position;
					currentWorkIcon.GetComponent<RectTransform> ().position = new Vector3 (pos.x - 1, pos.y, pos.z);
				}
			} else if (structurePartCount == 4) {
				currentWorkIcon.GetComponent<RectTransform> ().sizeDelta = new Vector2 (2, 2);
			} else if (structurePartCount == 6) {
				currentWorkIcon.GetComponent<RectTransform> ().sizeDelta = new Vector2 (2, 3);
				Vector3 pos = currentWorkIcon.GetComponent<RectTransform> ().position;
				currentWorkIcon.GetComponent<RectTransform> ().position = new Vector3 (pos.x, pos.y, pos.z - 1);
			} else if (structurePartCount == 9) {
				currentWorkIcon.GetComponent<RectTransform> ().sizeDelta = new Vector2 (3, 3);
				Vector3 pos = currentWorkIcon.GetComponent<RectTransform> ().position;
				currentWorkIcon.GetComponent<RectTransform> ().position = new Vector3 (pos.x - 1, pos.y, pos.z - 1);
			} else if (structurePartCount == 12) {
				currentWorkIcon.GetComponent<RectTransform> ().sizeDelta = new Vector2 (3, 4);
				Vector3 pos = currentWorkIcon.GetComponent<RectTransform> ().position;
				currentWorkIcon.GetComponent<RectTransform> ().position = new Vector3 (pos.x - 1, pos.y, pos.z - 1);
			} else if (structurePartCount == 24) {
				currentWorkIcon.GetComponent<RectTransform> ().sizeDelta = new Vector2 (4, 6);
				Vector3 pos = currentWorkIcon.GetComponent<RectTransform> ().position;
				currentWorkIcon.GetComponent<RectTransform> ().position = new Vector3 (pos.x - 1, pos.y, pos.z - 2);
			}
			// Stored on the tile so later ticks reuse the same icon instead of pooling a new one.
			ship.GetComponent<Tiles> ().tiles [x, y].workIcon = currentWorkIcon;
		}

		// total is the tile's max HP for its pending type, and result is the progress after this
		// tick.
		total = ship.GetComponent<Tiles> ().getTileHPMax (x, y, "getting total for job construction manager jobs");
		result = workValueCache + skill;
		// A zero-skill tick adds nothing, so the fill is simply set to the current ratio.
		if (skill == 0 && ship.GetComponent<Tiles> ().tiles [x, y].workIcon) {
			ship.GetComponent<Tiles> ().tiles [x, y].workIcon.GetComponent<Image> ().fillAmount = ship.GetComponent<Tiles> ().tiles [x, y].workValue / ship.GetComponent<Tiles> ().getTileHPMax (x, y, "getting total for job construction manager jobs");
		}
		// Progress is written back only while it was below the target and an icon exists. The fill
		// then climbs one unit at a time through incrementWorkIcon.
		if (workValueCache < total && ship.GetComponent<Tiles> ().tiles [x, y].workIcon) {
			ship.GetComponent<Tiles> ().tiles [x, y].workValue = result;
			StartCoroutine (incrementWorkIcon (skill, workValueCache, total, x, y, ship));
		}

		// For example, cached 90 plus a doubled skill of 20 gives 110 against a total of 100, so
		// the job completes with cost and sound. If metal is short, the value stays above total
		// and completion is tried again on each later tick.
		if (result >= total && ship.GetComponent<Tiles> ().tiles [x, y].workIcon && GetComponent<ManagerResources> ().haveEnoughRawMetalResources (ship.GetComponent<Tiles> ().tiles [x, y].toBecome, ship)) {
			completeJob (x, y, ship, true, true);
		}

		// The task panel shows TileMap progress only.
		if (ship.name == "TileMap") {
			ship.GetComponent<Tiles>().updateTaskPanel (x, y, ship);
		}
	}


	/// <summary>
	/// Steps the fill one work unit every 0.15 s, once per skill point, and stops early if the icon
	/// is cleared. For example, skill 3 from 50 of 100 shows 0.51, 0.52 and 0.53 over 0.45 s. A
	/// fractional skill such as 2.5 still gives three steps.
	/// </summary>
	IEnumerator incrementWorkIcon (float workIconSkill, float workIconCache, float workIconTotal, int x, int y, GameObject ship) {
		while (ship.GetComponent<Tiles>().tiles [x, y].workIcon && workIconSkill > 0) {
			ship.GetComponent<Tiles> ().tiles [x, y].workIcon.GetComponent<Image> ().fillAmount = (workIconCache + 1) / workIconTotal;
			workIconCache++;
			workIconSkill--;
			yield return new WaitForSeconds (0.15f);
		}
	}

	/// <summary>
	/// Applies the pending toBecome to the tile, updates structure lists, power, leaks and
	/// resources, and then removes the job. costResource decides whether TileMap is charged for a
	/// build; playSound decides whether a completion sound plays.
	/// </summary>
	public void completeJob(int x, int y, GameObject ship, bool costResource, bool playSound) {
		updateLeakForFloor = false;

		// With no pending change there is nothing to apply, so a second call on an already
		// completed tile does nothing.
		if (ship.GetComponent<Tiles> ().tiles [x, y].toBecome == null) {
			return;
		}


		string toBe = ship.GetComponent<Tiles> ().tiles [x, y].toBecome;

		if (ship.name == "TileMap" && playSound) {
			// Base tiles (Hull, HullCorner, Floor), built or removed, use one sound; structures
			// use the other. Sounds play only for TileMap.
			if (toBe == "Remove" && (ship.GetComponent<Tiles> ().tiles [x, y].tileType == "Hull" || ship.GetComponent<Tiles> ().tiles [x, y].tileType == "HullCorner" || ship.GetComponent<Tiles> ().tiles [x, y].tileType == "Floor") || toBe == "Hull" || toBe == "HullCorner" || toBe == "Floor") {
				GetComponent<ManagerAudio> ().playSoundCompleteJobBase (new Vector3 (x + 0.5f, 0, y + 0.5f));
			} else {
				GetComponent<ManagerAudio> ().playSoundCompleteJobStructure (new Vector3 (x + 0.5f, 0, y + 0.5f));
			}
		}

		if (toBe == "Remove") {
			// Removing a hull with no structure on it needs a leak update once the tile is gone.
			if (ship.GetComponent<Tiles> ().tiles [x, y].structureType == null && ship.GetComponent<Tiles>().tiles[x, y].tileType == "Hull") {
				updateLeakForFloor = true;
			}

			// A destroyed tile with 0 HP gives no refund. Otherwise the structure, or the tile
			// itself if there is none, is refunded using its current and max HP.
			if (ship.GetComponent<Tiles>().tiles [x, y].tileHP > 0) {
				if (ship.GetComponent<Tiles> ().tiles [x, y].structureType != null) {
					GetComponent<ManagerResources>().refundResources (ship.GetComponent<Tiles> ().tiles [x, y].structureType, ship.GetComponent<Tiles>().tiles[x, y].tileHP, ship.GetComponent<Tiles>().tiles[x, y].tileHPMax, x, y);
				} else if (ship.GetComponent<Tiles> ().tiles [x, y].tileType != null) {
					GetComponent<ManagerResources>().refundResources (ship.GetComponent<Tiles> ().tiles [x, y].tileType, ship.GetComponent<Tiles>().tiles[x, y].tileHP, ship.GetComponent<Tiles>().tiles[x, y].tileHPMax, x, y);
				}
			}

			if (ship.GetComponent<Tiles>().tiles [x, y].structureType != null && ship.GetComponent<Tiles>().tiles[x, y].isPowered) {
				ship.GetComponent<Structures>().powerStructure (x, y, ship.GetComponent<Tiles>().tiles[x, y].structureType, false, "jobComplete");
			}

			// Structure list entries are keyed by the first part's coordinates when the structure
			// has parts, so removal uses that tile rather than the one worked on.
			if (ship.GetComponent<Tiles>().tiles[x, y].structureType == null) {
				ship.GetComponent<Structures> ().removeFromStructureList (x, y, ship.GetComponent<Tiles> ().tiles [x, y].tileType, "toBe = remove, tile");
			} else {
				if (ship.GetComponent<Tiles> ().tiles [x, y].structureParts.Count > 0) {
					ship.GetComponent<Structures> ().removeFromStructureList ((int)ship.GetComponent<Tiles> ().tiles [x, y].structureParts [0].x, (int)ship.GetComponent<Tiles> ().tiles [x, y].structureParts [0].y, ship.GetComponent<Tiles> ().tiles [x, y].structureType, "toBe = remove, structure");
				} else {
					ship.GetComponent<Structures> ().removeFromStructureList (x, y, ship.GetComponent<Tiles> ().tiles [x, y].structureType, "toBe = remove, structure");
				}

				if (ship.name == "TileMap") {
					if (ship.GetComponent<Tiles> ().tiles [x, y].structureParts.Count > 0) {
						GetComponent<MouseUI> ().removeStructureFromControlGroup ((int)ship.GetComponent<Tiles> ().tiles [x, y].structureParts [0].x, (int)ship.GetComponent<Tiles> ().tiles [x, y].structureParts [0].y);
					} else {
						GetComponent<MouseUI> ().removeStructureFromControlGroup (x, y);
					}
				}
			}
		} else {
			// A base tile replaces the other base type in the structure lists, so building hull
			// over floor removes the floor entry first, and the reverse.
			if (toBe == "Hull" && ship.GetComponent<Tiles> ().tiles [x, y].tileType == "Floor") {
				ship.GetComponent<Structures> ().removeFromStructureList (x, y, "Floor", "remove floor if floor > hull?");
			} else if (toBe == "Floor" && ship.GetComponent<Tiles> ().tiles [x, y].tileType == "Hull") {
				ship.GetComponent<Structures> ().removeFromStructureList (x, y, "Hull", "remove hull if hull > floor?");
			}
			if (toBe == "Hull" || toBe == "HullCorner" || toBe == "Floor") {
				ship.GetComponent<Structures> ().addToStructureList (x, y, ship.GetComponent<Tiles> ().tiles [x, y].toBecome);
			}
		}

		// Structures are handled here; base tiles go to the else branch further down.
		if (toBe != "Hull" && toBe != "HullCorner" && toBe != "Floor") {
			if (toBe == "Remove") {
				if (ship.GetComponent<Tiles> ().tiles [x, y].structureType != null) {
					if (ship.GetComponent<Tiles> ().tiles [x, y].structureParts.Count > 0) {
						// Clears the type and pending change on every part, so a multi-tile
						// structure disappears as a whole from one job.
						foreach (Vector3 structurePart in ship.GetComponent<Tiles> ().tiles [x, y].structureParts) {
							ship.GetComponent<Tiles> ().tiles [(int)structurePart.x, (int)structurePart.y].structureType = null;
							ship.GetComponent<Tiles> ().tiles [(int)structurePart.x, (int)structurePart.y].toBecome = null;
						}
					} else {
						ship.GetComponent<Tiles> ().tiles [x, y].structureType = null;
						print ("?");
					}
				} else {
					// Removing a base tile empties the tile and puts out any fire on it.
					ship.GetComponent<Tiles> ().tiles [x, y].tileType = null;
					if (ship.GetComponent<Tiles>().tiles[x, y].fireValue > 0) {
						ship.GetComponent<Tiles> ().tiles [x, y].fireValue = 0;
						ship.GetComponent<Tiles> ().updateFire (x, y);
					}
				}
				ship.GetComponent<Tiles> ().tiles [x, y].toBecome = null;
				ship.GetComponent<Tiles> ().updateTexture (x, y, true, "removing single non structure?");
				if (ship.GetComponent<Tiles> ().tiles [x, y].letterValue != null) {
					ship.GetComponent<Tiles> ().tiles [x, y].letterValue = null;
				}
			} else {
				if (ship.GetComponent<Tiles> ().tiles [x, y].structureParts.Count > 0) {
					// A door built on a hull tile turns that tile into floor, in the list and in
					// tileType, so the door sits on floor.
					if (ship.GetComponent<Tiles> ().tiles [x, y].toBecome == "Door" && ship.GetComponent<Tiles> ().tiles [x, y].tileType == "Hull") {
						ship.GetComponent<Structures> ().removeFromStructureList (x, y, "Hull", "remove hull if hull > floor?");
						ship.GetComponent<Tiles> ().tiles [x, y].tileType = "Floor";
						ship.GetComponent<Structures> ().addToStructureList (x, y, "Floor");
					}
				
					// Every part takes the new type and loses its pending change and progress.
					// Door, Airlock and MiniEngine parts are redrawn with the flag that other
					// structure parts get false for.
					foreach (Vector3 structurePart in ship.GetComponent<Tiles> ().tiles [x, y].structureParts) {
						ship.GetComponent<Tiles> ().tiles [(int)structurePart.x, (int)structurePart.y].structureType = toBe;
						ship.GetComponent<Tiles> ().tiles [(int)structurePart.x, (int)structurePart.y].toBecome = null;
						ship.GetComponent<Tiles> ().tiles [(int)structurePart.x, (int)structurePart.y].workValue = 0;

						if (ship.GetComponent<Tiles> ().tiles [(int)structurePart.x, (int)structurePart.y].structureType == "MiniEngine" || ship.GetComponent<Tiles> ().tiles [(int)structurePart.x, (int)structurePart.y].structureType == "Airlock" || ship.GetComponent<Tiles> ().tiles [(int)structurePart.x, (int)structurePart.y].structureType == "Door") {
							ship.GetComponent<Tiles> ().updateTexture ((int)structurePart.x, (int)structurePart.y, true, "complete job not-remove MINIENGINE/AIRLOCK");
						} else {
							ship.GetComponent<Tiles> ().updateTexture ((int)structurePart.x, (int)structurePart.y, false, "complete job not-remove");
						}
					}
					// The structure is listed once, at the tile that was worked on.
					ship.GetComponent<Structures> ().addToStructureList (x, y, ship.GetComponent<Tiles> ().tiles [x, y].structureType);
					// New doors start in mode 2 and airlocks in mode 1. Food structures trigger
					// updateFoodStructures.
					if (ship.GetComponent<Tiles> ().tiles [x, y].structureType == "Door") {
						ship.GetComponent<Tiles> ().tiles [x, y].structureMode = 2;
					} else if (ship.GetComponent<Tiles> ().tiles [x, y].structureType == "Airlock") {
						ship.GetComponent<Tiles> ().tiles [x, y].structureMode = 1;
					} else if (ship.GetComponent<Tiles> ().tiles [x, y].structureType == "Food") {
						ship.GetComponent<Structures> ().updateFoodStructures ();
					}
				}

				// Only structures with parts are powered on after building.
				if (ship.GetComponent<Tiles> ().tiles [x, y].structureParts.Count > 0) {
					ship.GetComponent<Structures> ().powerStructure (x, y, ship.GetComponent<Tiles> ().tiles [x, y].structureType, true, "added new structure");
				}
			}
		} else {
			if (ship.GetComponent<Tiles>().tiles[x, y].toBecome == "Floor") {
				updateLeakForFloor = true;
			}
			ship.GetComponent<Tiles> ().tiles [x, y].tileType = toBe;
			ship.GetComponent<Tiles> ().tiles [x, y].toBecome = null;

			// A tile still inside a removal drag selection and with no floor neighbour is marked
			// for removal again right after being built.
			if (ship.GetComponent<Tiles> ().tiles [x, y].inDragSelectionRemove && !ship.GetComponent<Tiles> ().tiles [x, y].haveFloorAnyNeighbour) {
				ship.GetComponent<Tiles> ().tiles [x, y].toBecome = "Remove";
			}
			ship.GetComponent<Tiles> ().updateTexture (x, y, true, "removing hull, hull corner, floor");
		}

		// HP and max are reset from the new type, so a finished job leaves the tile at full HP.
		ship.GetComponent<Tiles> ().tiles [x, y].tileHP = ship.GetComponent<Tiles> ().getTileHPMax (x, y, "Set hp on job complete");
		ship.GetComponent<Tiles> ().tiles [x, y].tileHPMax = ship.GetComponent<Tiles> ().getTileHPMax (x, y, "Set hp on job complete");
		// The flag tells removeJobs which queued entries to drop; it is cleared again afterwards
		// so later passes leave the tile alone.
		ship.GetComponent<Tiles> ().tiles [x, y].removeJob = true;

		removeJobs (ship);
		ship.GetComponent<Tiles> ().tiles [x, y].removeJob = false;

		if (updateLeakForFloor) {
			ship.GetComponent<Structures>().updateLeakBalance1(x, y);
		}

		ship.GetComponent<Tiles> ().updateTileMesh ("All");
							

		// Building is charged only on TileMap, never for removals, and only while checkForLeaks is
		// set. Notifications are stacked 0.5 apart for each resource that costs more than zero,
		// e.g. metal 5 and silicon 2 show "- 5" at 0 and "- 2" at 0.5.
		if (costResource) {
			if (ship.name == "TileMap") {
				if (toBe != "Remove" && ship.GetComponent<Structures> ().checkForLeaks) {
					GetComponent<ManagerResources> ().updateResourcesBuild (toBe, ship);

						float printPosition = 0.0f;
						if (GetComponent<ManagerResources> ().getResourcesRequirement (toBe, "Metal") > 0) {
							GetComponent<ManagerParticles> ().printNotification (printPosition, "- " + GetComponent<ManagerResources> ().getResourcesRequirement (toBe, "Metal"), GetComponent<ManagerParticles> ().getCenterVectorOfStructure (x, y, ship), GetComponent<ManagerResources> ().resourceMetal);
							printPosition += 0.5f;
						}
						if (GetComponent<ManagerResources> ().getResourcesRequirement (toBe, "Gold") > 0) {
							GetComponent<ManagerParticles> ().printNotification (printPosition, "- " + GetComponent<ManagerResources> ().getResourcesRequirement (toBe, "Gold"), GetComponent<ManagerParticles> ().getCenterVectorOfStructure (x, y, ship), GetComponent<ManagerResources> ().resourceGold);
							printPosition += 0.5f;
						}
						if (GetComponent<ManagerResources> ().getResourcesRequirement (toBe, "Silicon") > 0) {
							GetComponent<ManagerParticles> ().printNotification (printPosition, "- " + GetComponent<ManagerResources> ().getResourcesRequirement (toBe, "Silicon"), GetComponent<ManagerParticles> ().getCenterVectorOfStructure (x, y, ship), GetComponent<ManagerResources> ().resourceSilicon);
							printPosition += 0.5f;
						}
				}
			}
		}

		if (ship.name == "TileMap") {
			ship.GetComponent<MouseTile>().resetBuildCheck ();

		}
		// The tile can take work again once the job is done.
		ship.GetComponent<Tiles> ().tiles [x, y].isWorkable = true;

		if (ship.name == "TileMap") {
			TileMap.GetComponent<Tiles>().updateStructurePanel (x, y, TileMap, "complete job");
		}
	}

	/// <summary>
	/// Walks jobList backwards and drops each entry whose tile is flagged removeJob. Before
	/// dropping it, the tile and each part after the first are reset through removeJobSettings.
	/// </summary>
	public void removeJobs(GameObject ship) {
		for (int i = ship.GetComponent<Structures>().structure [0].jobList.Count - 1; i >= 0; i--) {
			int x = (int)ship.GetComponent<Structures>().structure [0].jobList [i].x;
			int y =	(int)ship.GetComponent<Structures>().structure [0].jobList [i].y;
			if (ship.GetComponent<Tiles>().tiles [x, y].removeJob) {
				removeJobSettings (x, y, ship, true);
				if (ship.GetComponent<Tiles>().tiles [x, y].structureParts.Count > 1) {
					// Parts that no longer hold a structure lose their own parts list, so removed
					// multi-tile structures leave no links behind.
					for (int j = ship.GetComponent<Tiles>().tiles [x, y].structureParts.Count -1; j >= 1; j--) {
						if (ship.GetComponent<Tiles> ().tiles [(int)ship.GetComponent<Tiles> ().tiles [x, y].structureParts [j].x, (int)ship.GetComponent<Tiles> ().tiles [x, y].structureParts [j].y].structureType == null) {
							ship.GetComponent<Tiles> ().tiles [(int)ship.GetComponent<Tiles> ().tiles [x, y].structureParts [j].x, (int)ship.GetComponent<Tiles> ().tiles [x, y].structureParts [j].y].structureParts.Clear ();
						}
						removeJobSettings ((int)ship.GetComponent<Tiles> ().tiles [x, y].structureParts [j].x, (int)ship.GetComponent<Tiles> ().tiles [x, y].structureParts [j].y, ship, true);
					}
				}
				// Hull corners keep their parts list because their direction is read from
				// structureParts[0].z when the icon sprite is chosen.
				if (ship.GetComponent<Tiles> ().tiles [x, y].structureType == null && ship.GetComponent<Tiles> ().tiles [x, y].tileType != "HullCorner") {
					ship.GetComponent<Tiles> ().tiles [x, y].structureParts.Clear ();
				}
				ship.GetComponent<Structures>().structure [0].jobList.RemoveAt (i);
				JobCounter.GetComponent<MouseUI> ().updateJobCount ();

				// For TileMap the matching task panel is queued for removal and the removal list
				// is processed at once.
				if (ship.name == "TileMap") {
					TileMap.GetComponent<Tiles>().addJobToTaskPanelRemoveList(x, y);
					TileMap.GetComponent<Tiles>().processTaskInfoPanelRemoveList();
				}
			}
		}
	}

	/// <summary>
	/// Resets a tile's runtime work state after its job ends. With update set, the tile is also
	/// redrawn.
	/// </summary>
	public void removeJobSettings(int x, int y, GameObject ship, bool update) {
		// Food, Airlock and Door keep the structureMode that completeJob gave them; other tiles go
		// back to 0.
		if (ship.GetComponent<Tiles> ().tiles [x, y].structureType != "Food" && ship.GetComponent<Tiles> ().tiles [x, y].structureType != "Airlock" && ship.GetComponent<Tiles> ().tiles [x, y].structureType != "Door") {
			ship.GetComponent<Tiles> ().tiles [x, y].structureMode = 0;
		}
		ship.GetComponent<Tiles> ().tiles [x, y].removeJob = false;
		ship.GetComponent<Tiles> ().tiles [x, y].inDragSelectionRemove = false;
		ship.GetComponent<Tiles> ().tiles [x, y].inDragSelectionRemove2 = false;
		ship.GetComponent<Tiles> ().tiles [x, y].inDragSelection = false;
		ship.GetComponent<Tiles> ().tiles [x, y].isBedTaken = false;
		ship.GetComponent<Tiles> ().tiles [x, y].isChairTaken = false;
		ship.GetComponent<Tiles> ().tiles [x, y].workValue = 0;
		ship.GetComponent<Tiles> ().tiles [x, y].isWorkable = true;
		ship.GetComponent<Tiles> ().tiles [x, y].isShooting = false;
		ship.GetComponent<Tiles> ().tiles [x, y].nextShotDueAt = 0;
		ship.GetComponent<Tiles> ().tiles [x, y].shootTarget = nullVector3;
		ship.GetComponent<Tiles> ().tiles [x, y].myBedUniqueCrewReference = null;
		ship.GetComponent<Tiles> ().tiles [x, y].myWorkUniqueCrewReference = null;

		// Markings and chairs keep their dirt; everything else is cleaned.
		if (ship.GetComponent<Tiles> ().tiles [x, y].structureType != "FloorMarking" && ship.GetComponent<Tiles> ().tiles [x, y].structureType != "HullMarking" && ship.GetComponent<Tiles> ().tiles [x, y].structureType != "Chair") {
			ship.GetComponent<Tiles> ().tiles [x, y].dirtValue = 0;
		}
		ship.GetComponent<Tiles> ().tiles [x, y].isExternalStructure = false;
		ship.GetComponent<Tiles> ().tiles [x, y].wasPowered = false;
		// Leaks are zeroed only on hull or empty tiles; floor tiles keep their leak value.
		if (ship.GetComponent<Tiles> ().tiles [x, y].tileType == "Hull" || ship.GetComponent<Tiles> ().tiles [x, y].tileType == null) {
			ship.GetComponent<Tiles> ().tiles [x, y].leakValue = 0;
		}
		ship.GetComponent<Tiles> ().tiles [x, y].isLeakSource = false;
		// A tile whose structure is gone is taken out of the selection.
		if (ship.GetComponent<Tiles> ().tiles [x, y].selectedIcon && ship.GetComponent<Tiles> ().tiles [x, y].structureType == null) {
			DetectionPanel.GetComponent<MouseUI> ().clearSingleStructure (x, y);
		}
		if (ship.GetComponent<Tiles> ().tiles [x, y].pointsIcon) {
			ship.GetComponent<Tiles> ().tiles [x, y].pointsIcon.DestroyAPS();
			ship.GetComponent<Tiles> ().tiles [x, y].pointsIcon = null;
		}
		// The icon's fill, position and sprite are reset before it goes back to the pool, so a
		// reused icon starts from a neutral state.
		if (ship.GetComponent<Tiles> ().tiles [x, y].workIcon) {
			ship.GetComponent<Tiles> ().tiles [x, y].workIcon.GetComponent<Image> ().fillAmount = 0;
			ship.GetComponent<Tiles> ().tiles [x, y].workIcon.GetComponent<RectTransform> ().position = new Vector3 (-5000, 0, -5000);
			ship.GetComponent<Tiles> ().tiles [x, y].workIcon.GetComponent<Image> ().sprite = workIconSprites [0];
			ship.GetComponent<Tiles> ().tiles [x, y].workIcon.DestroyAPS ();
			ship.GetComponent<Tiles> ().tiles [x, y].workIcon = null;
		}
		// Hull corners and single tiles are redrawn with the flag set to true; tiles that are part
		// of a structure are redrawn with it set to false.
		if (ship.GetComponent<Tiles> ().tiles [x, y].toBecome == "HullCorner") {
			ship.GetComponent<Tiles> ().tiles [x, y].toBecome = null;
			if (update) {
				ship.GetComponent<Tiles> ().updateTexture (x, y, true, "remove hull corner");
			}
		} else if (ship.GetComponent<Tiles> ().tiles [x, y].structureParts.Count > 0) {
			ship.GetComponent<Tiles> ().tiles [x, y].toBecome = null;
			if (update) {
				ship.GetComponent<Tiles> ().updateTexture (x, y, false, "remove structures in jobRemove");
			}
		} else {
			ship.GetComponent<Tiles> ().tiles [x, y].toBecome = null;
			if (update) {
				ship.GetComponent<Tiles> ().updateTexture (x, y, true, "remove singles in jobRemove");
			}
		}
	}

	/// <summary>
	/// Returns true when at least one queued job's tile is to become the given type, and false when
	/// none is. It scans the whole list without stopping early.
	/// </summary>
	public bool noOtherPlannedStructure(string type, GameObject ship) {
		bool hadOne = false;
		foreach (Vector2 job in ship.GetComponent<Structures>().structure[0].jobList) {
			if (ship.GetComponent<Tiles> ().tiles [(int)job.x, (int)job.y].toBecome == type) {
				hadOne = true;
			}
		}
		return hadOne;
	}
		
	/// <summary>
	/// Picks a sprite from the type and the direction in structureParts[0].z; the first matching
	/// rule wins. Tiles with no parts, and types or directions that match no rule, get index 0.
	/// </summary>
	Sprite getWorkIconSprite(int x, int y, string type, GameObject ship) {
		if (ship.GetComponent<Tiles> ().tiles [x, y].structureParts.Count > 0) {
			int dir = (int)ship.GetComponent<Tiles> ().tiles [x, y].structureParts [0].z;
			if (type == "Chair" && (dir == 0 || dir == 2)) {
				return workIconSprites [1];
			}
			if (type == "Chair" && dir == 3) {
				return workIconSprites [2];
			}
			if (type == "Chair" && dir == 1) {
				return workIconSprites [3];
			}
			if (type == "SEngine") {
				return workIconSprites [4];
			}
			if (type == "MEngine") {
				return workIconSprites [5];
			}
			if (type == "LEngine") {
				return workIconSprites [6];
			}
			if (type == "STable") {
				return workIconSprites [7];
			}
			if (type == "MTable" && (dir == 1 || dir == 3)) {
				return workIconSprites [8];
			}
			if (type == "MTable" && (dir == 0 || dir == 2)) {
				return workIconSprites [9];
			}
			if (type == "LTable") {
				return workIconSprites [10];
			}
			if (type == "SReactor") {
				return workIconSprites [11];
			}
			if (type == "MReactor") {
				return workIconSprites [12];
			}
			if (type == "LReactor") {
				return workIconSprites [13];
			}
			// Food at direction 0 or 2 shares the small crate sprite; the other two Food
			// directions are handled further down.
			if (type == "SCrate" || (type == "Food" && dir == 0) || (type == "Food" && dir == 2) || type == "SLifeSupport") {
				return workIconSprites [14];
			}
			if (type == "MCrate" && (dir == 0 || dir == 2)) {
				return workIconSprites [15];
			}
			if (type == "MCrate" && (dir == 1 || dir == 3)) {
				return workIconSprites [16];
			}
			if (type == "LCrate") {
				return workIconSprites [17];
			}
			if (type == "SPlant") {
				return workIconSprites [18];
			}
			if (type == "MPlant" && (dir == 1 || dir == 3)) {
				return workIconSprites [19];
			}
			if (type == "MPlant" && (dir == 0 || dir == 2)) {
				return workIconSprites [20];
			}
			if (type == "LPlant") {
				return workIconSprites [21];
			}
			if (type == "Food" && dir == 3) {
				return workIconSprites [22];
			}
			if (type == "Food" && dir == 1) {
				return workIconSprites [23];
			} 
			if ((type == "NavigationConsole" || type == "RadarConsole" || type == "TargetingConsole" || type == "ShieldConsole" || 
				type == "ArmorConsole" || type == "CommunicationsConsole" || type == "HeatConsole" || type == "ResearchConsole" || type == "MiningConsole") && dir == 3) {
				return workIconSprites [24];
			}
			if ((type == "NavigationConsole" || type == "RadarConsole" || type == "TargetingConsole" || type == "ShieldConsole" || 
				type == "ArmorConsole" || type == "CommunicationsConsole" || type == "HeatConsole" || type == "ResearchConsole" || type == "MiningConsole") && dir == 1) {
				return workIconSprites [25];
			}
			if (type == "Bed" && (dir == 0 || dir == 2)) {
				return workIconSprites [26];
			}
			if (type == "Bed" && (dir == 1 || dir == 3)) {
				return workIconSprites [27];
			}
			if (type == "MiniEngine") {
				return workIconSprites [28];
			}
			// A hull corner next to another corner whose direction completes the pair gets a
			// combined sprite. For example, a direction 0 corner whose y-1 neighbour is a corner
			// with direction 3 gets index 33 instead of 29. The neighbour must have at least one
			// part.
			if (type == "HullCorner" && dir == 0) {
				if (ship.GetComponent<Tiles>().tiles[x, y - 1].tileType == "HullCorner"  || ship.GetComponent<Tiles>().tiles[x, y - 1].toBecome == "HullCorner") {
					if (ship.GetComponent<Tiles>().tiles[x, y - 1].structureParts[0].z == 3) {
						return workIconSprites [33];
					}
				}
				return workIconSprites [29];
			}
			if (type == "HullCorner" && dir == 1) {
				if (ship.GetComponent<Tiles>().tiles[x, y - 1].tileType == "HullCorner" || ship.GetComponent<Tiles>().tiles[x, y - 1].toBecome == "HullCorner") {
					if (ship.GetComponent<Tiles>().tiles[x, y - 1].structureParts[0].z == 2) {
						return workIconSprites [34];
					}
				}
				return workIconSprites [30];
			}
			if (type == "HullCorner" && dir == 2) {
				if (ship.GetComponent<Tiles>().tiles[x, y + 1].tileType == "HullCorner" || ship.GetComponent<Tiles>().tiles[x, y + 1].toBecome == "HullCorner") {
					if (ship.GetComponent<Tiles>().tiles[x, y + 1].structureParts[0].z == 1) {
						return workIconSprites [35];
					}
				}
				return workIconSprites [31];
			}
			if (type == "HullCorner" && dir == 3) {
				if (ship.GetComponent<Tiles>().tiles[x, y + 1].tileType == "HullCorner" || ship.GetComponent<Tiles>().tiles[x, y + 1].toBecome == "HullCorner") {
					if (ship.GetComponent<Tiles>().tiles[x, y + 1].structureParts[0].z == 0) {
						return workIconSprites [36];
					}
				}
				return workIconSprites [32];
			}
			if (type == "SShield" || type == "SShieldBoost") {
				return workIconSprites [37];
			}
			if (type == "SLaser") {
				return workIconSprites [38];
			}
			if (type == "STorpedo") {
				return workIconSprites [39];
			}
			if (type == "SEMP") {
				return workIconSprites [40];
			}
			if (type == "SPlasma") {
				return workIconSprites [41];
			}
			if (type == "SRailgun") {
				return workIconSprites [42];
			}
			if (type == "SRocket") {
				return workIconSprites [43];
			}
			if (type == "SChaingun") {
				return workIconSprites [44];
			}
			if (type == "SArmorRepairer") {
				return workIconSprites [45];
			}
			if (type == "SArmorPlate") {
				return workIconSprites [46];
			}
			if (type == "MArmorPlate" && (dir == 0 || dir == 2)) {
				return workIconSprites [47];
			}
			if (type == "MArmorPlate" && (dir == 1 || dir == 3)) {
				return workIconSprites [48];
			}
			if (type == "LArmorPlate") {
				return workIconSprites [49];
			}
			if (type == "SMiningLaser") {
				return workIconSprites [50];
			}
			if (type == "CaptainsChair" && dir == 0) {
				return workIconSprites [51];
			}
			if (type == "CaptainsChair" && dir == 2) {
				return workIconSprites [52];
			}
			if (type == "Letter") {
				return workIconSprites [53];
			}
			if (type == "WarpDrive") {
				return workIconSprites [54];
			}
			if (type == "HealthPad") {
				return workIconSprites [55];
			}
			if (type == "WaterCooler") {
				return workIconSprites [57];
			}
			if (type == "Radar" && dir == 0) {
				return workIconSprites [58];
			}
			if (type == "Radar" && dir == 2) {
				return workIconSprites [59];
			}
			if (type == "CommsArray" && dir == 0) {
				return workIconSprites [60];
			}
			if (type == "CommsArray" && dir == 2) {
				return workIconSprites [61];
			}
			if (type == "SHeatVent") {
				return workIconSprites [62];
			}
			if (type == "MSolar" && (dir == 0 || dir == 2)) {
				return workIconSprites [63];
			}
			if (type == "MSolar" && (dir == 1 || dir == 3)) {
				return workIconSprites [64];
			}
			if (type == "HullBrace" && dir == 0) {
				return workIconSprites [65];
			}
			if (type == "HullBrace" && dir == 1) {
				return workIconSprites [66];
			}
			if (type == "HullBrace" && dir == 2) {
				return workIconSprites [67];
			}
			if (type == "HullBrace" && dir == 3) {
				return workIconSprites [68];
			}
			if (type == "HullBrace" && dir == 4) {
				return workIconSprites [69];
			}
			if (type == "CPU") {
				return workIconSprites [70];
			}
			if (type == "SSolar") {
				return workIconSprites [71];
			}
			if (type == "MiningExtender") {
				return workIconSprites [72];
			}
			if (type == "EnergyPenetration" || type == "ProjectilePenetration" || type == "ExplosivePenetration" || type == "ShieldAmplifier" || type == "ArmorAmplifier") {
				return workIconSprites [73];
			}
			if (type == "CPUPanel") {
				return workIconSprites [74];
			}
			if (type == "CargoRack") {
				return workIconSprites [75];
			}
			if (type == "ShipCore") {
				return workIconSprites [76];
			}
			if (type == "MHeatVent") {
				return workIconSprites [77];
			}
		}
		return workIconSprites [0];
	}

	/// <summary>
	/// Completes the job after the delay with cost and sound. If the tile was already completed in
	/// the meantime, completeJob finds no pending change and returns.
	/// </summary>
	public void completeJobWithDelay(float delay, int x, int y, GameObject ship) {
		StartCoroutine (completeJobWithDelayCoroutine (delay, x, y, ship));
	}
	IEnumerator completeJobWithDelayCoroutine (float delay, int x, int y, GameObject ship) {
		print ("waiting for " + delay + " to compelte");
		yield return new WaitForSeconds (delay);
		completeJob (x, y, ship, true, true);
	}

	/// <summary>
	/// The zone renderer is on exactly when a build selection exists.
	/// </summary>
	public void updateBackgroundBuildZone() {
		if (buildSelection == null) {
			BackgroundBuildZone.GetComponent<MeshRenderer> ().enabled = false;
		} else {
			BackgroundBuildZone.GetComponent<MeshRenderer> ().enabled = true;
		}
	}

	public void updateWorkIconColors() {
		// Takes the ship's chosen icon colours and fixes alpha at 0.6 for icons created from now
		// on.
		workIconContruct = adjustColorTransparency(TileMap.GetComponent<Structures>().structure [0].workIconColor, 0.6f);
		workIconRemove = adjustColorTransparency(TileMap.GetComponent<Structures>().structure [0].removeIconColor, 0.6f);
	}

	/// <summary>
	/// Retints an existing icon with alpha 0.5. The tile must already have a workIcon.
	/// </summary>
	public void updateWorkIconForTile(GameObject ship, int x, int y) {
		if (ship.GetComponent<Tiles>().tiles [x, y].toBecome == "Remove") {
			ship.GetComponent<Tiles> ().tiles [x, y].workIcon.GetComponent<Image> ().color = adjustColorTransparency (TileMap.GetComponent<Structures> ().structure [0].removeIconColor, 0.5f);
		} else {
			ship.GetComponent<Tiles> ().tiles [x, y].workIcon.GetComponent<Image> ().color = adjustColorTransparency (TileMap.GetComponent<Structures> ().structure [0].workIconColor, 0.5f);
		}
	}

	//build mode - clear
	public void buildClearStructures() {
		// Every structure on TileMap is marked for removal and queued. Debug mode is then switched
		// on so Update finishes the removals one per step.
		foreach (Vector2 tile in TileMap.GetComponent<Structures> ().structure [0].allTilesList) {
			if (TileMap.GetComponent<Tiles> ().tiles [(int)tile.x, (int)tile.y].structureType != null) {
				TileMap.GetComponent<Tiles> ().tiles [(int)tile.x, (int)tile.y].toBecome = "Remove";
				addJob ((int)tile.x, (int)tile.y, TileMap);
			}
			debugHullBuild = true;
		}
	}

	public void buildClearWeapons() {
		// Same as clearing all structures, but only tiles that MouseUI.isWeapon reports as weapons
		// are marked.
		foreach (Vector2 tile in TileMap.GetComponent<Structures> ().structure [0].allTilesList) {
			if (TileMap.GetComponent<Tiles> ().tiles [(int)tile.x, (int)tile.y].structureType != null) {
				if (GetComponent<MouseUI> ().isWeapon ((int)tile.x, (int)tile.y, TileMap, true)) {
					TileMap.GetComponent<Tiles> ().tiles [(int)tile.x, (int)tile.y].toBecome = "Remove";
					addJob ((int)tile.x, (int)tile.y, TileMap);
				}
			}
			debugHullBuild = true;
		}
	}

	public float returnResearchMax() {
		return researchMax;
	}

	/// <summary>
	/// Keeps the RGB values and replaces alpha with trans.
	/// </summary>
	Color adjustColorTransparency(Color color, float trans) {
		return new Color (color.r, color.g, color.b, trans);
	}

	/// <summary>
	/// Scales each channel and forces full opacity, e.g. (0.5, 0.4, 0.2) at 0.5 gives (0.25, 0.2,
	/// 0.1, 1).
	/// </summary>
	Color adjustColorBrightness(Color color, float brightness) {
		return new Color (color.r * brightness, color.g * brightness, color.b * brightness, 1f);
	}
}
