/*
 * Runs the timed systems of one ship, either the player ship object named "TileMap" or the object
 * named "EnemyShip". Start looks up that ship's own set of UI objects by name, builds a single
 * StructureInfo in structure[0], and launches looping coroutines for leaks, oxygen pumping, HP
 * bars, heat venting, wear and tear, ship core power paths and the warp counter. The coroutines
 * share no locks: each one reads and changes structure[0] and the tile grid between yields, so
 * structure[0] must exist before any of them runs. The bar coroutines stay idle until another
 * caller sets the matching update*Slider flag, then step the shown value toward the real one and
 * clear the flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Pathfinding;

public partial class Structures : MonoBehaviour
{
	public GameObject Shield;

	/// <summary>
	/// Found by name in Start, so on the enemy ship this still refers to the player ship; the heat
	/// vent colour and the crew food requirement are read from it for both ships.
	/// </summary>
	GameObject TileMap;
	GameObject EnemyShip;
	GameObject targettingIconParent;
	GameObject DetectionPanel;

	Vector3 target;
	/// <summary>
	/// Start replaces this with a one-element array, and every coroutine in this file works on
	/// index 0 only.
	/// </summary>
	public StructureInfo[] structure;

	/// <summary>
	/// One entry per structure placed on this ship, in placing order; TileInfo.uIDIndex points each
	/// tile at its structure's entry. structureIndex is the StructureInfo (structure[]) holding the
	/// structure, index its unique number there.
	/// </summary>
	public class StructureUID {
		public int structureIndex;
		public int index;
	}
	public List<StructureUID> structureUIDList = new List<StructureUID>();

	GameObject MiscParticles;
	GameObject ProjectileParticles;
	GameObject Manager;
	GameObject aStar;
	public List<GameObject> trashList = new List<GameObject>();

	GraphUpdateObject updateFloorPath;

	//Other attributes
	float projectileHeight = 230;

	public bool checkForLeaks = false;

	float leakHeartBeat = 0;
	float pumpHeartBeat = 0;

	Vector3 originLocation = new Vector3();
	Vector3 originLocationLeft = new Vector3();
	Vector3 originLocationRight = new Vector3();
	Vector3 originLocationMuzzle = new Vector3();
	public List<Vector3> allLeakNodes = new List<Vector3>();

	int angleMode = 0;

	float debugTimer;
	float angle;

	float shieldHeight = 213;

	//Attributes for the UI bars
	GameObject shipNameText;

	GameObject shieldText;
    GameObject shieldBar;
	/// <summary>
	/// Minimum real-time gap in seconds between two animation steps of any bar, about one step per
	/// frame at 60 fps; it is measured with Time.realtimeSinceStartup, so Time.timeScale does not
	/// slow the bars.
	/// </summary>
	float barRepeat = 0.016f;
    float shieldTimer;

    GameObject armorText;
    GameObject armorBar;
    float armorTimer;

	GameObject structureText;
    GameObject structureBar;
    float structureTimer;
    
    GameObject powerText;
    GameObject powerRemainingText;
    GameObject powerBar;
    float powerTimer;

    GameObject cpuText;
    GameObject cpuRemainingText;
    GameObject cpuBar;
    float cpuTimer;

    GameObject cargoText;
    GameObject cargoRemainingText;
    GameObject cargoBar;
    float cargoTimer;

    GameObject heatText;
    GameObject heatBar;
    float heatTimer;

    GameObject warpBar;

    //Power attributes
    public bool updatePowerSlider = false;
    /// <summary>
    /// Value the power bar is showing; it trails structure[0].powerPoints step by step instead of
    /// jumping to it.
    /// </summary>
    float currentPowerValue;
    public float structurePowerMax;

    int powerDefault = 0;

	//CPU attributes
	public bool updateCPUSlider = false;
    float currentCPUValue;
    public float structureCPUMax;

    int cpuDefault = 0;
    
    //Shield attributes
    float rebalanceRepeat = 0.02f;
    /// <summary>
    /// Callers set this to true after changing shield HP; updateShieldHPBar clears it once the bar
    /// has caught up, and it ignores HP changes while the flag is false.
    /// </summary>
    public bool updateShieldSlider = false;
    float shieldHPperCell = 100f;
    float currentShieldValue;
    public float totalShieldBoostAmount;
    int numberOfActiveShieldBoosters;
    int crewSkillPerShieldBooster;

    //Armor attributes
    public bool updateArmorSlider = false;
    float currentArmorValue;
    public float baseArmorHP;
    public float totalArmorBoostAmount;
    int numberOfActiveArmorBoosters;
    int crewSkillPerArmorBooster;
    
    //Structure attributes
    public bool updateStructureSlider = false;
    float currentStructureValue;
    public float structureHPMax;

    //Heat attributes
    public bool updateHeatSlider = false;
    float currentHeatValue;
    /// <summary>
    /// Amount passed as a negative value to updateHeatHP at the end of every heat cool-down tick.
    /// </summary>
    public int amountOfHeatToVent;

    //Cargo attributes
	public bool updateCargoSlider = false;
    float currentCargoValue;
    public float structureCargoMax;

    //STORAGE VALUES

    //Cargo
    int defaultCargo = 10;
    int defaultWater = 15;
    int defaultMetal = 65;
    int defaultGold = 5;
    int defaultSilicon = 15;
    int defaultFood = 10;
    int defaultCredits = 400;
    int cargoRack = 100;
    int cargoSmall = 200;
    int cargoMedium = 440;
    int cargoLarge = 900;

    //Power
    int powerPointsSmallSolar = 15;
    int powerPointsMediumSolar = 40;
    int powerPointsSmall = 40;
    int powerPointsMedium = 180;
    int powerPointsLarge = 800;

    //CPUs
    int cpuPointPerCPU = 100;
	int cpuPointPerCPUPanel = 20;

    //Shield points
    float shieldBoostRepeat = 2f;

    //Armor points
    float armorPointsSmall = 20;
    float armorPointsMedium = 50;
    float armorPointsLarge = 120;
    float armorBoostRepeat = 1f;

    //Structure points
    float baseStructureHP = 100;
    float structureHPperBrace = 20;

    //Mining upgrades
    float defaultMiningUpgradeLength = 20f;
    float defaultMiningExtensionLength = 5f;

    //Heat cap
    int heatCapacitySmall = 5;
    int heatCapacityMedium = 25;

    //Heat scrubbers
    int heatVentingSmall = 1;
    int heatVentingMedium = 5;

	//Heat checks
    float heatRepeat = 1f;
	
	//Wearing tear
    float wearAndTearRepeat = 10f;

	//Ship core
    float shipCoreRepeat = 6f;

	//Warp drive
    float warpMaxCounter = 400;
    
	//ACCURACY AND EVADE
    public int totalCombatPoints;
    public int totalShootingWeapons;
    public int totalSkillOnNavConsoles;
    public int totalEngineCapacity;
    public int totalSkillOnEngines;

    //Evade points
    int EvadePointsLEngine = 0;
    int EvadePointsMiniEngine = 2;
    int EvadePointsSEngine = 8;
    int EvadePointsMEngine = 18;
	
	//RADAR DETECTION
    public int totalRadarPoints;
    int currentStructureBoost;

	//PARTICLES EFFECTS
    GameObject accuracyText;
    GameObject radarText;
    GameObject evadeText;
    public GameObject shieldBoostText;
    public GameObject armorBoostText;
    GameObject structureBoostText;
    GameObject heatBoostText;
	
	//MISCELLANEOUS
    GameObject boostParticle;
    public GameObject audioParent;
    public bool selfDestructCheck = false;
	
	//Slider changes attributes
    float shieldSliderChangeValue;
    float structureSliderChangeValue;
    float armorSliderChangeValue;
    float heatSliderChangeValue;
    float cpuSliderChangeValue;
    float powerSliderChangeValue;
    float cargoSliderChangeValue;




    int enemyShipSaveDataMasterIndex = -1;

    //Projectile attributes
	int returnWeaponDamage;
	string weaponDamagePenetrationCheck;
	
	//Misc counts
    int tileToClear;
    int explosionRoll;

	//Explosions
	float distanceTopLeft;
	float distanceTopRight;
	float distanceBottomLeft;
	float distanceBottomRight;
	float distance;
	int explosionCounter = 0;

	bool explosionCheck = false;

	bool alreadyInList = false;

	/// <summary>
	/// Keeps the player's heat notification from being sent again on every overloaded tick until
	/// resetHeatNotification has run.
	/// </summary>
	bool heatNotificationSent = false;

	bool powerCache;

	int updateTileMeshCounter = 0;

	Color accentColor;

	//Wear and tear stuff
	int wearX;
	/// <summary>
	/// wearX and wearY are shared by every running wearSpecificComponent coroutine; each reads them
	/// right after writing them with no yield in between, so parallel coroutines never see each
	/// other's values.
	/// </summary>
	int wearY;

	//Leak mgmt
	Vector3 leakLocation;
	int pumpOxygenX;
	int pumpOxygenY;
	string pumpOxygenStructure;
	
	Vector3 pumpOxygenLocation;

	int totalLeak;
	int totalLeakCounter;

	int newValue;

	int leakX;
	int leakY;

	int pumpOxygenLocation2TileX;
	int pumpOxygenLocation2TileY;
	string pumpOxygenLocation2StructureType;
	Vector3 pumpOxygenLocation2;

	/// <summary>
	/// Scratch start position for isPathToShipCorePossible; it is overwritten on every call.
	/// </summary>
	Vector3 shipCoreTarget;

	

	Vector3 modifiedShipCenter;

	//Self destruct
	int selfDestructClearTileVisualCutOff = 0;

    public bool isPlayerWarpJump = false;

	//Warp drive
	int powerX;
	int powerY;
	int warpRechargeX;
	int warpRechargeY;

	bool rebalacePowerCheck = false;
	bool rebalaceCPUCheck = false;

	//Enemy ship weapons attributes
    int enemyTargetX;
    int enemyTargetY;


    // Start is called before the first frame update
    void Start()
    {
    	// GameObject.Find matches exact names among active objects, so a renamed or inactive scene
    	// object leaves the field null and fails later at first use.
    	Manager = GameObject.Find("Manager");
		MiscParticles = GameObject.Find("MiscParticles");
		ProjectileParticles = GameObject.Find("ProjectileParticles");
		TileMap = GameObject.Find("TileMap");
    	EnemyShip = GameObject.Find("EnemyShip");
    	DetectionPanel = GameObject.Find("Detection panel");

    	//Assign UI stuff for the own ship or the target ship
    	if (this.gameObject.name == "TileMap") {

    		// The player ship binds the full panel, including power, CPU, cargo, warp, radar and
    		// the audio parent.
    		shipNameText = GameObject.Find("Title ship");

    		shieldText = GameObject.Find("Text shield");
	        shieldBar = GameObject.Find("Shield bar");

	        armorText = GameObject.Find("Text armor");
	        armorBar = GameObject.Find("Armor bar");

			structureText = GameObject.Find("Text structure");
	        structureBar = GameObject.Find("Structure bar");

	        powerText = GameObject.Find("Text power");
	        powerRemainingText = GameObject.Find("Text power remaining");
	        powerBar = GameObject.Find("Power bar");

	        cpuText = GameObject.Find("Text CPU");
	        cpuRemainingText = GameObject.Find("Text CPU remaining");
	        cpuBar = GameObject.Find("CPU bar");

	        cargoText = GameObject.Find("Text cargo");
	        cargoRemainingText = GameObject.Find("Text cargo remaining");
	        cargoBar = GameObject.Find("Cargo bar");

	        heatText = GameObject.Find("Text heat");
	        heatBar = GameObject.Find("Heat bar");

	        warpBar = GameObject.Find("Warp bar");

	        accuracyText = GameObject.Find("Text accuracy number");
	        radarText = GameObject.Find("Text radar number");
	        evadeText = GameObject.Find("Text evade number");

	        shieldBoostText = GameObject.Find("Shield recharge number");
	        armorBoostText = GameObject.Find("Armor recharge number");
	        structureBoostText = GameObject.Find("Structure recharge number");
	        heatBoostText = GameObject.Find("Heat recharge number");

    		audioParent = GameObject.Find("AudioEffects");
    	} else if (this.gameObject.name == "EnemyShip") {

    		// The enemy ship binds only shield, armor, structure, heat, accuracy, evade and
    		// recharge labels; its power, CPU, cargo, warp and radar fields stay null, which is
    		// why those bars are started only for "TileMap".
    		shipNameText = GameObject.Find("Title target");

    		shieldText = GameObject.Find("Target text shield");
	        shieldBar = GameObject.Find("Target shield bar");

	        armorText = GameObject.Find("Target text armor");
	        armorBar = GameObject.Find("Target armor bar");

			structureText = GameObject.Find("Target text structure");
	        structureBar = GameObject.Find("Target structure bar");

	        heatText = GameObject.Find("Target text heat");
	        heatBar = GameObject.Find("Target heat bar");

	        accuracyText = GameObject.Find("Target text accuracy number");
	        evadeText = GameObject.Find("Target text evade number");

	        shieldBoostText = GameObject.Find("Target shield recharge number");
	        armorBoostText = GameObject.Find("Target armor recharge number");
	        structureBoostText = GameObject.Find("Target structure recharge number");
	        heatBoostText = GameObject.Find("Target heat recharge number");

    		audioParent = GameObject.Find("AudioLoopsEnemy");
        }

        //Mgmt some values for the first time loaded in the scene
        if (ManagerMenu.nextLevelToLoad != 0) {
	    	// Setup runs only when ManagerMenu.nextLevelToLoad is non-zero and the object has one
	    	// of the two ship names; otherwise structure keeps whatever it held and none of the
	    	// coroutines below start.
	    	if (this.gameObject.name == "TileMap" || this.gameObject.name == "EnemyShip") {
		        //Setup flood fill algorithm for emergency oxygen resupply
		        structure = new StructureInfo[1];
				// The single entry is named after this object, and its lists are set up here,
				// before any coroutine started below reads them.
				structure[0] = new StructureInfo();
				structure[0].structureName = gameObject.name;
	            setupStructureLists();
	            
	            //Get our A* object
	    		aStar = GameObject.Find("A*");

	    		//Set how big your grid will the structure analysis will be
				structure[0].maxLeft = GetComponent<Tiles>().size_x;
				// Bounds for the structure analysis come from the tile grid size of this same
				// object.
				structure[0].maxDown = GetComponent<Tiles>().size_y;

				//Get food requirement from the crew object
				structure[0].foodRequirement = TileMap.GetComponent<Crew>().returnFoodRequirement();
			
				//First check for leaks
				StartCoroutine(checkLeaks(2, 2));
				//First check for pumping oxygen
				StartCoroutine(checkPump(1.5f, 2));

				//Update bars
				StartCoroutine(updateShieldHPBar());
		        // Shield, armor, structure and heat bars run for both ships, because both have
		        // those UI objects.
		        StartCoroutine(updateArmorHPBar());
		        StartCoroutine(updateStructureHPBar());
		        StartCoroutine(updateHeatBar());

				// Heat venting, wear and tear, the ship core check and the cargo, power, CPU and
				// warp bars run for the player ship only, so the enemy ship's heat is not vented
				// by this file.
				if (this.gameObject.name == "TileMap") {
			        StartCoroutine(updateCargoBar());
			        StartCoroutine(updatePowerBar());
			        StartCoroutine(updateCPUBar());
			        StartCoroutine(updateWarpBar(0.20f, 0.20f));
			        startHeatCoolDown();
			        startWearAndTear();
			        startShipCoreCheck();
			    }
			}
        }

        // This runs whether or not the level setup above ran, so each ship always gets its own
        // icon parent.
        if (this.gameObject.name == "TileMap") {
        	targettingIconParent = GameObject.Find("UI canvas worldspace TargettingIcons");
        } else {
        	targettingIconParent = GameObject.Find("UI canvas worldspace TargettingIconsEnemy");
        }
    }

    /// <summary>
    /// Starts the ship core loop after one second; the loop keeps running while the object is
    /// active.
    /// </summary>
    public void startShipCoreCheck() {
        StartCoroutine(startShipCoreCheckCR(1, shipCoreRepeat));
    }

    /// <summary>
    /// Each pass checks every powered structure for a graph path to a ship core and turns power off
    /// through powerStructure for any that has none.
    /// </summary>
    IEnumerator startShipCoreCheckCR(float delay, float repeat) {
        yield return new WaitForSeconds(delay);

        while (this.gameObject.activeSelf) {
            // The list is walked backwards because powering a structure down can change the list
            // during the waits.
            for (int i = structure[0].allPoweredStructuresList.Count-1; i >= 0; i--) {
            	// The list can shrink during a 0.1 s wait, so an index past the current end is
            	// skipped instead of throwing.
            	if (i > structure[0].allPoweredStructuresList.Count-1) continue;
            	
                //See if for every powered structure there is a path
                if (!isPathToShipCorePossible((int)structure[0].allPoweredStructuresList[i].x, (int)structure[0].allPoweredStructuresList[i].y)) {
                    //Reset power to that structure        
                    powerStructure((int)structure[0].allPoweredStructuresList[i].x, (int)structure[0].allPoweredStructuresList[i].y, TileMap.GetComponent<Tiles>().tiles[(int)structure[0].allPoweredStructuresList[i].x, (int)structure[0].allPoweredStructuresList[i].y].structureType, false, "shiipCore");
                }
                // Spreads the path checks over time: with 20 powered structures one pass takes 2
                // s, plus the 4 s pause below.
                yield return new WaitForSeconds(0.1f);
            }
            yield return new WaitForSeconds(4);
        }
    }

    /// <summary>
    /// Returns true as soon as any ship core in shipCoreList is reachable from the graph node
    /// nearest tile (x, y), and false if the list is empty, no node is found, or no core connects.
    /// </summary>
    public bool isPathToShipCorePossible(int x, int y) {
        //Check path to ship core first
        shipCoreTarget = new Vector3(x + 0.5f, 20f, y + 0.5f);
        // The start point is the tile centre at a fixed height of 20, snapped to the nearest node
        // that passes the default constraint.
        NNInfo startNNInfo = AstarPath.active.GetNearest(shipCoreTarget, NNConstraint.Default);

        for (int i = structure[0].shipCoreList.Count - 1; i >= 0; i--) {
            // The core end point adds 0.5 on x only and uses NNConstraint.None, so some node is
            // returned even where the default constraint would reject it.
            NNInfo endNNInfo = AstarPath.active.GetNearest(new Vector3(structure[0].shipCoreList[i].x + 0.5f, 20f, (structure[0].shipCoreList[i].y)), NNConstraint.None);

            // GetNearest can return no node when nothing lies in range, so both ends are checked
            // before the connectivity test.
            if (startNNInfo.node != null && endNNInfo.node != null) {
                // PathUtilities.IsPathPossible compares the connected areas of the two nodes
                // instead of running a full path search, which keeps this cheap enough to call
                // once per structure.
                if (PathUtilities.IsPathPossible(startNNInfo.node, endNNInfo.node)) {
                    return true;
                }
            }
        }
        
        // No core was reachable, including the case of an empty shipCoreList.
        return false;

    }

	//Heat cool down
	private IEnumerator heatCoolDown;
	/// <summary>
	/// Stops the running cool-down loop before starting a new one, so each call leaves exactly one
	/// heat loop on this component.
	/// </summary>
	public void startHeatCoolDown() {
		if (heatCoolDown != null) StopCoroutine(heatCoolDown);
		heatCoolDown = updateHeatCoolDown(0.1f, heatRepeat);
		StartCoroutine(heatCoolDown);
	}
	/// <summary>
	/// Each tick spawns a heat puff at every powered medium vent and then every small vent while
	/// heat is above zero, tracks overheating, and finally vents amountOfHeatToVent through
	/// updateHeatHP.
	/// </summary>
	IEnumerator updateHeatCoolDown(float delay, float repeat) {
		yield return new WaitForSeconds(delay);

		// The loop also ends once allTilesList is empty, so a ship with no tiles stops venting.
		while (this.gameObject.activeSelf && structure[0].allTilesList.Count > 0) {
			//We need to get our particle system to emit things
			PoolingSystem pS = PoolingSystem.Instance;

			//If we have any heat to get rid of
			if (structure[0].heatPoints > 0) {
				// Medium vents come first and get a larger puff (start size 4.6) with a wider
				// offset from the tile corner than small vents (1.4).
				foreach (Vector2 vent in structure[0].MheatVentList) {
					if (GetComponent<Tiles>().tiles[(int)vent.x, (int)vent.y].isPowered && checkToBecomeIsNull((int)vent.x, (int)vent.y)) {
						// The puff is placed relative to this ship's transform, so it follows
						// whichever ship owns the vent.
						GetComponent<Tiles>().tiles[(int)vent.x, (int)vent.y].heatVentParticle = pS.InstantiateAPS("HeatTrail", new Vector3(vent.x+1 + (this.gameObject.transform.position.x), 3, vent.y+0.75f + (this.gameObject.transform.position.z-1)), Quaternion.Euler(270f, 0, 0), this.gameObject);
						GetComponent<Tiles>().tiles[(int)vent.x, (int)vent.y].heatVentParticle.GetComponent<ParticleSystem>().startSize = 4.6f;
						
						if (this.gameObject.name == "EnemyShip") {
						    // The layer is chosen by ship name; an object with any other name
						    // keeps the pooled object's layer.
						    GetComponent<Tiles>().tiles[(int)vent.x, (int)vent.y].heatVentParticle.layer = 15;
						} else if (this.gameObject.name == "TileMap") {
						    GetComponent<Tiles>().tiles[(int)vent.x, (int)vent.y].heatVentParticle.layer = 13;
						}

						// Both ships take the vent colour from the player ship's Tiles at one
						// third opacity.
						GetComponent<Tiles>().tiles[(int)vent.x, (int)vent.y].heatVentParticle.GetComponent<ParticleSystem>().startColor = Manager.GetComponent<MouseUI>().adjustColorTransparency(TileMap.GetComponent<Tiles>().heatVentColor, 0.33f);

                        //Clear out our particle
                        Manager.GetComponent<ManagerParticles>().stopParticleRemotely(GetComponent<Tiles>().tiles[(int)vent.x, (int)vent.y].heatVentParticle, heatRepeat + 1);
					}
					//Once heat gets to a certain amount dont emit anymore heat
					if (structure[0].heatPoints <= 0) break;
				}
			}

			//If we have any heat to get rid of
			if (structure[0].heatPoints > 0) {
				foreach (Vector2 vent in structure[0].SheatVentList) {
					if (GetComponent<Tiles>().tiles[(int)vent.x, (int)vent.y].isPowered && checkToBecomeIsNull((int)vent.x, (int)vent.y)) {
						GetComponent<Tiles>().tiles[(int)vent.x, (int)vent.y].heatVentParticle = pS.InstantiateAPS("HeatTrail", new Vector3(vent.x+0.5f + (this.gameObject.transform.position.x), 3, vent.y+0.6f + (this.gameObject.transform.position.z-1)), Quaternion.Euler(270f, 0, 0), this.gameObject);
						GetComponent<Tiles>().tiles[(int)vent.x, (int)vent.y].heatVentParticle.GetComponent<ParticleSystem>().startSize = 1.4f;
						
						if (this.gameObject.name == "EnemyShip") {
						    GetComponent<Tiles>().tiles[(int)vent.x, (int)vent.y].heatVentParticle.layer = 15;
						} else if (this.gameObject.name == "TileMap") {
						    GetComponent<Tiles>().tiles[(int)vent.x, (int)vent.y].heatVentParticle.layer = 13;
						}

						GetComponent<Tiles>().tiles[(int)vent.x, (int)vent.y].heatVentParticle.GetComponent<ParticleSystem>().startColor = Manager.GetComponent<MouseUI>().adjustColorTransparency(TileMap.GetComponent<Tiles>().heatVentColor, 0.33f);

                        //Clear out our particle
                        Manager.GetComponent<ManagerParticles>().stopParticleRemotely(GetComponent<Tiles>().tiles[(int)vent.x, (int)vent.y].heatVentParticle, heatRepeat + 1);
					}
					//Once heat gets to a certain amount dont emit anymore heat
					if (structure[0].heatPoints <= 0) break;
				}
			}

			//Check to see if weve met max heat - if we do
			if (structure[0].heatPoints > 0) {
				//Overload the ship if its exceeding beyond its heat max cap

	           	if (structure[0].heatPoints > structure[0].heatPointsMax) {
	           		// heatOverload counts ticks spent above the heat cap; while heat is positive
	           		// but at or under the cap it neither rises nor falls.
	           		structure[0].heatOverload++;
	           		// From the fifth overloaded tick on, each tick has a one in two chance to
	           		// start a fire.
	           		if (structure[0].heatOverload >= 5) {
		           		//If its the player, send a notification about this
						if (this.gameObject.name == "TileMap" && heatNotificationSent == false) {
							// Only the player ship gets a crew notification, once, until the flag
							// is reset.
							Manager.GetComponent<ManagerParticles>().createCrewNotification("Heat");
							heatNotificationSent = true;
							StartCoroutine(resetHeatNotification());
						}

	                    // Random.Range with int bounds excludes the upper bound, so this is a 50%
	                    // roll between 0 and 1.
	                    if (UnityEngine.Random.Range(0, 2) == 0) {
	                        // Fire size follows how far heat exceeds the cap: with a cap of 30,
	                        // heat 35 starts a small fire, 42 a medium one, and 50 a large one.
	                        if (structure[0].heatPoints < structure[0].heatPointsMax + 8) {
	                            GetComponent<Tiles>().startRandomFire("Small");
	                        } else if (structure[0].heatPoints < structure[0].heatPointsMax + 16) {
	                            GetComponent<Tiles>().startRandomFire("Medium");
	                        } else {
	                            GetComponent<Tiles>().startRandomFire("Large");
	                        }

	                        // The counter resets only when a fire starts, so after a failed roll
	                        // the next tick rolls again straight away.
	                        structure[0].heatOverload = 0;
	                    }
	                }
	            }			
			} else {
				//Do cool down of any heat checks
				structure[0].heatOverload--;
				// With no heat left the counter drops by one per tick and is clamped at 0, so five
				// calm ticks clear a full count.
				if (structure[0].heatOverload < 0) structure[0].heatOverload = 0;
			}

			//update heat hp
            updateHeatHP(-amountOfHeatToVent);

			// This wait uses scaled time, unlike the bar coroutines.
			yield return new WaitForSeconds(heatRepeat);
		}
	}

	//Wear and tear
	public void startWearAndTear() {
		// Every 10 s pass schedules one wear coroutine per listed engine and reactor entry.
		StartCoroutine(wearAndTearCR(0.1f, wearAndTearRepeat));
	}
	IEnumerator wearAndTearCR(float delay, float repeat) {
		yield return new WaitForSeconds(delay);
		while (this.gameObject.activeSelf) {
			// Wear amounts: mini and small engines and small and medium reactors take 1, medium
			// engines and large reactors 2, large engines 3.
			foreach (Vector2 wearStructure in structure[0].MiniengineList) {
                StartCoroutine(wearSpecificComponent((int)wearStructure.x, (int)wearStructure.y, -1));
            }
            foreach (Vector2 wearStructure in structure[0].SengineList) {
                StartCoroutine(wearSpecificComponent((int)wearStructure.x, (int)wearStructure.y, -1));
            }
            foreach (Vector2 wearStructure in structure[0].MengineList) {
                StartCoroutine(wearSpecificComponent((int)wearStructure.x, (int)wearStructure.y, -2));
            }
            foreach (Vector2 wearStructure in structure[0].LengineList) {
                StartCoroutine(wearSpecificComponent((int)wearStructure.x, (int)wearStructure.y, -3));
            }

            foreach (Vector2 wearStructure in structure[0].SreactorList) {
                StartCoroutine(wearSpecificComponent((int)wearStructure.x, (int)wearStructure.y, -1));
            }
            foreach (Vector2 wearStructure in structure[0].MreactorList) {
                StartCoroutine(wearSpecificComponent((int)wearStructure.x, (int)wearStructure.y, -1));
            }
            foreach (Vector2 wearStructure in structure[0].LreactorList) {
                StartCoroutine(wearSpecificComponent((int)wearStructure.x, (int)wearStructure.y, -2));
            }

			// Each scheduled wear lands at a random moment inside the pass, so the hits do not all
			// fall on the same frame.
			yield return new WaitForSeconds(repeat);
		}
	}
	/// <summary>
	/// The random delay runs from 0.1 to wearAndTearRepeat - 0.5 seconds (9.5 s at the default of
	/// 10), so each wear lands before the next pass schedules more.
	/// </summary>
	IEnumerator wearSpecificComponent(int x, int y, int amount) {
		//Randomize the actual tear and wear of the part
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, wearAndTearRepeat-0.5f));
		//If the structure isnt null and its powered - take off the value
		if (GetComponent<Tiles>().tiles[x,y].structureType != null && GetComponent<Tiles>().tiles[x,y].isPowered) {
			// Wear is kept on the structure's first part, so every tile of a multi-tile structure
			// adds to one shared counter.
			wearX = (int)GetComponent<Tiles>().tiles[x,y].structureParts[0].x;
			wearY = (int)GetComponent<Tiles>().tiles[x,y].structureParts[0].y;

			//Main logic for wear value taking off HP
			if (GetComponent<Tiles>().tiles[wearX,wearY].wearValue < 20) {
				GetComponent<Tiles>().tiles[wearX,wearY].wearValue++;
			} else {
				GetComponent<Tiles>().updateTileHP(wearX,wearY, amount, true, true);
			}
		}


	}

	//Update warp bar functionality
	IEnumerator updateWarpBar(float delay, float repeat) {
		// Warp charge runs only on the player ship; the first tick comes after delay and later
		// ticks come every repeat seconds (0.2 s here).
		yield return new WaitForSeconds(delay);

		while (this.gameObject.activeSelf) {
			// Base charge is 0.1 per 0.2 s tick, 0.5 per second, so an empty counter fills to 400
			// in 800 s.
			if (structure[0].warpCounter < warpMaxCounter) {
			    // The counter is not clamped, so it can end slightly above 400 (for example 399.95
			    // + 0.2 = 400.15); the else branch then still shows a full bar.
			    structure[0].warpCounter = structure[0].warpCounter + 0.1f;
			    
			    //If we have a warp drive - recharge faster
                if (TileMap.GetComponent<Structures>().structure[0].warpDriveList.Count > 0) {
                    // Only the first warp drive in the list is checked, and it must be powered
                    // with toBecome null to double the rate, filling from 0 in 400 s.
                    warpRechargeX = (int)TileMap.GetComponent<Structures>().structure[0].warpDriveList[0].x;
                    warpRechargeY = (int)TileMap.GetComponent<Structures>().structure[0].warpDriveList[0].y;
                    if (TileMap.GetComponent<Tiles>().tiles[warpRechargeX,warpRechargeY].isPowered && TileMap.GetComponent<Tiles>().tiles[warpRechargeX,warpRechargeY].toBecome == null) {
                        structure[0].warpCounter = structure[0].warpCounter + 0.1f;
                    }
                }
                
                // Grey means charging; for example a counter of 100 shows a quarter-filled bar.
                warpBar.GetComponent<UnityEngine.UI.Image>().fillAmount = structure[0].warpCounter / warpMaxCounter;
                warpBar.GetComponent<UnityEngine.UI.Image>().color = Color.grey;
            } else {
                // White with a full fill marks the warp as ready.
                warpBar.GetComponent<UnityEngine.UI.Image>().color = Color.white;
                warpBar.GetComponent<UnityEngine.UI.Image>().fillAmount = 1;
            }

            yield return new WaitForSeconds(repeat);
		}
	}

	//Shield methods
    IEnumerator updateShieldHPBar() {
        //Current time
        shieldTimer = Time.realtimeSinceStartup + barRepeat;

        // Runs every frame but only acts once barRepeat real seconds have passed since the last
        // step.
        while (this.gameObject.activeSelf) {
            //Wait until your timer finishes
            if (Time.realtimeSinceStartup >= shieldTimer) {

                // With the flag clear the timer still moves on, but the bar is left untouched.
                if (updateShieldSlider) {
                    //If we are at 0 max (ie. were destroyed) set everything to 0
                    if (structure[0].shieldHPMax == 0) {
                        // A shield maximum of 0 snaps the bar to empty and stops it, which also
                        // avoids dividing by zero below.
                        currentShieldValue = 0;
                        shieldBar.GetComponent<UnityEngine.UI.Image>().fillAmount = 0;
                        updateShieldSlider = false;
                    //Do a struct HP to slider HP check
                    } else if (currentShieldValue != structure[0].shieldHP) {
                        // getSliderChangeValue receives the shown value, the target and the
                        // maximum truncated to int, and its result sets the size of one animation
                        // step.
                        shieldSliderChangeValue = getSliderChangeValue((int)currentShieldValue, (int)structure[0].shieldHP, (int)structure[0].shieldHPMax);

                        // The step is added or subtracted depending on which side of the target
                        // the shown value is on.
                        if (currentShieldValue < structure[0].shieldHP) {
                            currentShieldValue = currentShieldValue + shieldSliderChangeValue;
                        } else if (currentShieldValue > structure[0].shieldHP) {
                            currentShieldValue = currentShieldValue - shieldSliderChangeValue;
                        }

                        shieldBar.GetComponent<UnityEngine.UI.Image>().fillAmount = (currentShieldValue / structure[0].shieldHPMax);
                    } else if (shieldBar.GetComponent<UnityEngine.UI.Image>().fillAmount != (currentShieldValue / structure[0].shieldHPMax)) {
                        // This catches a change of the maximum while the value is already on
                        // target: shield 50 with the maximum raised from 100 to 200 moves the fill
                        // from 0.5 to 0.25 without any stepping.
                        shieldBar.GetComponent<UnityEngine.UI.Image>().fillAmount = (currentShieldValue / structure[0].shieldHPMax);
                    } else {
                        // The bar matches the real value, so animation stops until a caller sets
                        // the flag again.
                        updateShieldSlider = false;
                    }
                }

                // The next step is timed from now and not from the old deadline, so a slow frame
                // delays the bar and missed steps are not made up.
                shieldTimer = Time.realtimeSinceStartup + barRepeat;
            }
            // Yields every frame; the realtime check above decides whether this frame does any
            // work.
            yield return null;
        }
        
    }

    /// <summary>
    /// Animates the armor bar with the same timer, flag and step rules as the shield bar, against
    /// armorHP and armorHPMax.
    /// </summary>
    IEnumerator updateArmorHPBar() {
        //Current time
        armorTimer = Time.realtimeSinceStartup + barRepeat;

        while (this.gameObject.activeSelf) {
            //Wait until your timer finishes
            if (Time.realtimeSinceStartup >= armorTimer) {
                // The flag is expected to be set by whatever changes armor HP.
                if (updateArmorSlider) {
                    //If we are at 0 max (ie. were destroyed) set everything to 0
                    if (structure[0].armorHPMax == 0) {
                        // A zero armor maximum empties the bar and stops it before any division.
                        currentArmorValue = 0;
                        armorBar.GetComponent<UnityEngine.UI.Image>().fillAmount = 0;
                        updateArmorSlider = false;
                    //Do a struct HP to slider HP check
                    } else if (currentArmorValue != structure[0].armorHP) {
                        // Step size for armor comes from the shown value, the target and the
                        // maximum, all truncated to int.
                        armorSliderChangeValue = getSliderChangeValue((int)currentArmorValue, (int)structure[0].armorHP, (int)structure[0].armorHPMax);

                        if (currentArmorValue < structure[0].armorHP) {
                            currentArmorValue = currentArmorValue + armorSliderChangeValue;
                        } else if (currentArmorValue > structure[0].armorHP) {
                            currentArmorValue = currentArmorValue - armorSliderChangeValue;
                        }

                        // The fill is the shown value over the current maximum, so a change of the
                        // maximum also moves the fill.
                        armorBar.GetComponent<UnityEngine.UI.Image>().fillAmount = (currentArmorValue / structure[0].armorHPMax);
                    } else if (armorBar.GetComponent<UnityEngine.UI.Image>().fillAmount != (currentArmorValue / structure[0].armorHPMax)) {
                        // Refreshes the fill when only armorHPMax has changed.
                        armorBar.GetComponent<UnityEngine.UI.Image>().fillAmount = (currentArmorValue / structure[0].armorHPMax);
                    } else {
                        updateArmorSlider = false;
                    }
                }

                // The armor timer restarts from the current real time after each step.
                armorTimer = Time.realtimeSinceStartup + barRepeat;
            }
            yield return null;
        }
        
    }

    /// <summary>
    /// Animates the structure bar like the shield bar, against structure[0].structureHP and
    /// structure[0].structureHPMax rather than this component's own structureHPMax field.
    /// </summary>
    IEnumerator updateStructureHPBar() {
        //Current time
        structureTimer = Time.realtimeSinceStartup + barRepeat;

        // Stops once the object is deactivated, and Start does not restart it on reactivation.
        while (this.gameObject.activeSelf) {
            //Wait until your timer finishes
            if (Time.realtimeSinceStartup >= structureTimer) {
                // Structure HP changes show on the bar only after a caller sets
                // updateStructureSlider.
                if (updateStructureSlider) {
                    //If we are at 0 max (ie. were destroyed) set everything to 0
                    if (structure[0].structureHPMax == 0) {
                        // A structure maximum of 0 empties the bar and stops it.
                        currentStructureValue = 0;
                        structureBar.GetComponent<UnityEngine.UI.Image>().fillAmount = 0;
                        updateStructureSlider = false;
                    //Do a struct HP to slider HP check
                    } else if (currentStructureValue != structure[0].structureHP) {
                        // The step is sized from the truncated shown value, target and maximum.
                        structureSliderChangeValue = getSliderChangeValue((int)currentStructureValue, (int)structure[0].structureHP, (int)structure[0].structureHPMax);

                        if (currentStructureValue < structure[0].structureHP) {
                            currentStructureValue = currentStructureValue + structureSliderChangeValue;
                        } else if (currentStructureValue > structure[0].structureHP) {
                            currentStructureValue = currentStructureValue - structureSliderChangeValue;
                        }

                        structureBar.GetComponent<UnityEngine.UI.Image>().fillAmount = (currentStructureValue / structure[0].structureHPMax);
                    } else if (structureBar.GetComponent<UnityEngine.UI.Image>().fillAmount != (currentStructureValue / structure[0].structureHPMax)) {
                        structureBar.GetComponent<UnityEngine.UI.Image>().fillAmount = (currentStructureValue / structure[0].structureHPMax);
                    } else {
                        updateStructureSlider = false;
                    }
                }

                // The structure timer restarts from the current real time after each step.
                structureTimer = Time.realtimeSinceStartup + barRepeat;
            }
            yield return null;
        }
        
    }

    /// <summary>
    /// Animates the player's power bar like the shield bar, with one extra rule for a shown value
    /// above the maximum.
    /// </summary>
    IEnumerator updatePowerBar() {
        //Current time
        powerTimer = Time.realtimeSinceStartup + barRepeat;

        // This bar only exists on the player ship, so the coroutine is started only there.
        while (this.gameObject.activeSelf) {
            //Wait until your timer finishes
            if (Time.realtimeSinceStartup >= powerTimer) {
                // Callers set updatePowerSlider after changing power or its maximum.
                if (updatePowerSlider) {
                    //If we are at 0 max (ie. were destroyed) set everything to 0
                    if (structure[0].powerPointsMax == 0) {
                        // With no power capacity at all the bar empties and stops.
                        currentPowerValue = 0;
                        powerBar.GetComponent<UnityEngine.UI.Image>().fillAmount = 0;
                        updatePowerSlider = false;
                    //If were somehow above our power points max then reset back down to the cap
                    } else if (currentPowerValue > structure[0].powerPointsMax) {
                        // If the maximum drops below the shown value, for example from 200 to 120,
                        // the bar first snaps to 120 and full, then steps down toward powerPoints
                        // on the next ticks.
                        currentPowerValue = structure[0].powerPointsMax;
                        powerBar.GetComponent<UnityEngine.UI.Image>().fillAmount = 1;
                    //Do a struct HP to slider HP check
                    } else if (currentPowerValue != structure[0].powerPoints) {
                        // The step is sized from powerPoints and powerPointsMax truncated to int.
                        powerSliderChangeValue = getSliderChangeValue((int)currentPowerValue, (int)structure[0].powerPoints, (int)structure[0].powerPointsMax);

                        if (currentPowerValue < structure[0].powerPoints) {
                            currentPowerValue = currentPowerValue + powerSliderChangeValue;
                        } else if (currentPowerValue > structure[0].powerPoints) {
                            currentPowerValue = currentPowerValue - powerSliderChangeValue;
                        }

                        // The fill is the shown power value over the current power maximum.
                        powerBar.GetComponent<UnityEngine.UI.Image>().fillAmount = (currentPowerValue / structure[0].powerPointsMax);
                    } else if (powerBar.GetComponent<UnityEngine.UI.Image>().fillAmount != (currentPowerValue / structure[0].powerPointsMax)) {
                        powerBar.GetComponent<UnityEngine.UI.Image>().fillAmount = (currentPowerValue / structure[0].powerPointsMax);
                    } else {
                        updatePowerSlider = false;
                    }
                }

                // The power timer restarts from the current real time after each step.
                powerTimer = Time.realtimeSinceStartup + barRepeat;
            }
            yield return null;
        }
        
    }
}
