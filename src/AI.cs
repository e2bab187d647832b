/*
 * Drives one crew member's body, needs and on-screen markers through a set of polling coroutines
 * instead of Update. Awake caches scene objects by name and the seven layer objects under the
 * first child, and sets every target vector to a far-off sentinel. activateChecks then starts ten
 * loops with random start delays so many crew don't all tick on the same frame; each loop runs
 * while the object is active. The loops share state only through fields: position caches, the tile
 * pair, aiTask strings that pause loops, and the need values the heartbeat loops drain and act on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class AI : MonoBehaviour {

	//PRIVATE VARS

	public bool debugLog;

    [Space(10)]
    private GameObject Manager;
	private GameObject TileMap;
	private GameObject MiscParticles;
	private GameObject canvasScreenspace;
	private GameObject canvasSelections;
	private GameObject canvasSelectionsSpace;
	private GameObject detectionPanel;
	public GameObject myShip;
	private Transform visualChild;
	private GameObject crewNotificationParent;
	private GameObject crewPanel;
	private GameObject advancedPoolingSystem;

	private GameObject Items;
	private GameObject Upgrade;
	private GameObject Decoration;
	private GameObject Hair;
	private GameObject Face;
	private GameObject Head;
	private GameObject Body;

	private bool isSelected;


	//PUBLIC VARS
	public float pathfindingHeight;
	public string aiName;
	public string aiType;
	public string aiTask;
	public int aiHealth;
	public int aiHealthMax;
	public int aiOxygen;
	/// <summary>
	/// Entering a plain floor tile inside the ship refills oxygen straight to this value; each
	/// checkTile tick in space takes 1 away.
	/// </summary>
	public int aiOxygenMax = 100;
	public int aiMoral;
	public int aiMoralMax;
	public int aiEnergy;
	public int aiEnergyMax;
	public int aiFood;
	public int aiFoodMax;
	public int foodRequirement;
	public int aiWater;
	public int aiWaterMax;
	public int aiExperience;
	private int levelRequirement = 1000;
	public int aiExperienceMax;
	public int waterRequirement;
	public int aiGender;
	public int aiSkillEngineering;
	public float aiSkillAgility;
	public int aiSkillEndurance;
	public int aiSkillIntelligence;
	public int aiSkillCombat;
	private List<int> engineeringSkills;
	private List<float> agilitySkills;
	private List<int> enduranceSkills;
	private List<int> intelligenceSkills;
	private List<int> combatSkills;
	private int energyBase = 50;
	private int foodBase = 50;
	private int waterBase = 50;
	private int healthBase = 20;
	private int moralBase = 20;
	public int baseSkillEngineering;
	public int baseSkillEndurance;
	public int baseSkillAgility;
	public int baseSkillIntelligence;
	public int baseSkillCombat;
	public bool isWorking;
	public bool isCleaning;
	public bool isPersonal;
	public bool isDead;
	private bool isDespawn; //Used to prevent it calculating after Destroy
	public bool inSpace;
	public bool isBeingWorked;
	public bool isBeingCarried;
	public bool isManual;
	public bool isHeadingBackToShipForJob;
	public bool isLeavingShipToReenterDifferentPlace;
	public bool haveAssignedWorkstation;
	public string moveDirection;
	public int countAirlock;
	public int countFood;
	public int countWater;
	public int countSleep;
	public int countHeal;
	public Vector3 myCurrentTarget;
	public Vector3 myJobReference;
	public Vector3 myUtilityReference;
	public Vector3 myNullLocation;
	public Vector2 myBedLocation;
	public GameObject myTrashJob;
	public string myVocationType;
	public Vector3 myManualTarget;
	public Vector2 myAssignedWorkstation;

	public string particle1;
	public string particle2;
	public GameObject selectedIcon;
	private GameObject healthIcon;
	private GameObject oxygenIcon;
	private GameObject particleEffect;
	private GameObject particleEffect2;
	public GameObject itemGameobject;
	private GameObject manualIcon;
	public GameObject notificationIcon;
	private GameObject myCrewPanel;

	/// <summary>
	/// Earliest Time.fixedTime at which checkFacing may turn the character again.
	/// </summary>
	private float timeCheckLeftRight;
	private float timeDelayIdle;
	private float distanceCheckRate = 3.0f;

	/// <summary>
	/// Each cache belongs to one loop: positionCache to checkPosition, positionCache2 to
	/// checkLeftRight, positionCache3 to checkIsMoving; sharing one would make a loop miss movement
	/// another loop had already recorded.
	/// </summary>
	public Vector3 positionCache;
	public Vector3 positionCache2;
	public Vector3 positionCache3;
	private List<Vector3> airlockEntries = new List<Vector3>();

    /// <summary>
    /// Tile coordinates on the ship grid; checkPosition calls enteredNewTile only when newTile
    /// differs from oldTile, and oldTile starts at (0,0).
    /// </summary>
    public Vector2 newTile;
    public Vector2 oldTile;
    public int aiMoralCache;

    //Character customisation stuff
    public float heightMod;
	public float heightSpaceMod;
	public float heightRandomOffset;
	public int bodyType;
	public int headType;
	public int hairType;
	public List<Sprite> itemSprites;
	public List<Sprite> hairMaleSprites;
	public List<Sprite> hairFemaleSprites;
	public List<Sprite> faceSprites;
	public List<Sprite> headSprites;
	public List<Sprite> bodySprites;
	public Color itemColorAI;
	public Color upgradeColorAI;
	public Color decorationColorAI;
	public Color hairColorAI;
	public Color faceColorAI;
	public Color headColorAI;
	public Color bodyColorAI;

	//Deathvent
	public float ventRotation;
	public float ventSpeed;
	public Vector3 ventDirection;
	/// <summary>
	/// -1 means the vent timer has not started; checkDeathVent stamps it with Time.fixedTime on its
	/// first pass with a dead body in space.
	/// </summary>
	private float ventDecay = -1.0f;
	public string uniqueID;

	private int x;
	private int y;

	private int workX;
	private int workY;

	private string strutureTypeCache;
    string toBecomeCache;
    private int checkTileX;
	private int checkTileY;

	private float percentageToShowHPBars = 0.8f;

	public bool recentlyCreatedNotification;
	private Vector2 ViewportPosition;
	public GameObject jetpackSound;
	private bool jobIsRepair;
	private bool isMoving;
	private bool walkingRandom;

	private GameObject burnParticle;

	/// <summary>
	/// Objects are looked up by their exact scene names, so renaming any of them in the scene
	/// leaves the field null.
	/// </summary>
	void Awake() {
		Manager = GameObject.Find("Manager");
		TileMap = GameObject.Find("TileMap");
		MiscParticles = GameObject.Find("MiscParticles");
        myShip = GameObject.Find("myShip");
		canvasScreenspace = GameObject.Find("UI canvas screenspace");
		canvasSelections = GameObject.Find("UI canvas worldspace Selections");
		canvasSelectionsSpace = GameObject.Find("UI canvas worldspace Selections Space");
		detectionPanel = GameObject.Find("Detection panel");
		crewPanel = GameObject.Find("Crew panel");
		visualChild = gameObject.transform.GetChild(0).transform;
		crewNotificationParent = GameObject.Find("Notification Parent");
		advancedPoolingSystem = GameObject.Find("Advanced Pooling System");

		// Sentinel meaning "no target"; checkIsMoving also treats a crew member standing exactly
		// on this point as broken and despawns it.
		myNullLocation = new Vector3(-444, -444, -444);
		myCurrentTarget = myNullLocation;
		myJobReference = myNullLocation;
		myUtilityReference = myNullLocation;

		// Four ascending values per skill, the same count in every table.
		engineeringSkills = new List<int>(){1, 2, 3, 4};
		agilitySkills = new List<float>(){0.5f, 0.7f, 0.9f, 1.1f};
		enduranceSkills = new List<int>(){5, 10, 15, 20};
		intelligenceSkills = new List<int>(){1, 2, 3, 4};
		combatSkills = new List<int>(){1, 2, 3, 4};

		// A tiny per-crew offset added to z in checkPosition's height formula, so two crew at the
		// same z still get slightly different visual heights.
		heightRandomOffset = UnityEngine.Random.Range(0.0001f, 0.01f);

		//Child order is currently
		// ITEMS
		Items = transform.GetChild(0).GetChild(0).gameObject;
		// UPGRADE
		Upgrade = transform.GetChild(0).GetChild(1).gameObject;
		// DECORATION
		Decoration = transform.GetChild(0).GetChild(2).gameObject;
		// HAIR
		Hair = transform.GetChild(0).GetChild(3).gameObject;
		// FACE
		Face = transform.GetChild(0).GetChild(4).gameObject;
		// HEAD
		Head = transform.GetChild(0).GetChild(5).gameObject;
		// BODY
		Body = transform.GetChild(0).GetChild(6).gameObject;
	}

	/// <summary>
	/// Each call starts another full set of loops, so it should be made once per spawned crew
	/// member; the RVO controller is enabled only after the loops are running.
	/// </summary>
	public void activateChecks() {
		StartCoroutine(checkPosition(UnityEngine.Random.Range(0.01f, 0.5f), 0.018f));
		StartCoroutine(checkIsMoving(UnityEngine.Random.Range(0.01f, 0.1f), 0.1f));
		StartCoroutine(moveCrewNotification(0.1f, 0.01f));
		StartCoroutine(checkLeftRight(UnityEngine.Random.Range(0.01f, 0.2f), 0.2f));
		StartCoroutine(checkDeathVent(UnityEngine.Random.Range(0.01f, 0.5f), 0.018f));
		StartCoroutine(checkTile(UnityEngine.Random.Range(0.1f, 0.9f), 5f));
		StartCoroutine(checkHeartBeat(UnityEngine.Random.Range(0.5f, 1.5f), 20f));
		StartCoroutine(checkHeartBeatAction(UnityEngine.Random.Range(0.5f, 1.5f), 5f));
		StartCoroutine(checkDistanceRepeat(UnityEngine.Random.Range(0.01f, 3.8f), distanceCheckRate));
		StartCoroutine(checkForJobRepeat(UnityEngine.Random.Range(0.15f, 4.5f), 4.5f));

		gameObject.GetComponent<Pathfinding.RVO.RVOController>().enabled = true;
	}

	/// <summary>
	/// Acts only on a dead body in space: it drifts and spins each tick and is despawned once it
	/// leaves the play bounds (x outside -140 to 240, z outside -120 to 240) or 60 seconds after
	/// the first vent tick.
	/// </summary>
	private IEnumerator checkDeathVent(float delay, float repeat) {
		yield return new WaitForSeconds(delay);
		while(gameObject.activeSelf) {
			if(isDead && inSpace) {
				if(ventDecay == -1.0f) {
					ventDecay = Time.fixedTime;
				}

				if(ventDirection == new Vector3(0, 0, 0)) {
                    setNewVentDirection(new Vector3(myShip.GetComponent<Structures>().structure[0].shipCenter.x + UnityEngine.Random.Range(-0.5f, 0.5f), transform.position.y, myShip.GetComponent<Structures>().structure[0].shipCenter.z + UnityEngine.Random.Range(-0.5f, 0.5f)) - transform.position);
				}
				transform.position -= ventDirection*Time.deltaTime*ventSpeed;
				visualChild.transform.RotateAround(transform.position, new Vector3(0, 1, 0), ventRotation*Time.deltaTime);
				if(transform.position.z < -120.0f || transform.position.z > 240.0f || transform.position.x < -140.0f || transform.position.x > 240.0f) {
					despawn();
				}

				// Example: first vent tick at fixedTime 100 sets ventDecay to 100, so the body is
				// despawned on the first tick after 160 even if still in bounds.
				if(Time.fixedTime > ventDecay+60.0f) {
					despawn();
				}
				
			}

			yield return new WaitForSeconds(repeat);
		}
	}

	/// <summary>
	/// checkFacing runs before positionCache2 is overwritten, so updateDirection compares the
	/// current x with the x recorded about 0.2 seconds earlier.
	/// </summary>
	private IEnumerator checkLeftRight(float delay, float repeat) {
		yield return new WaitForSeconds(delay);
		while(gameObject.activeSelf) {
			if(transform.position != positionCache2) {
				checkFacing();
				positionCache2 = transform.position;
			}
			yield return new WaitForSeconds(repeat);
		}
	}

	private void checkFacing() {
		// Facing is frozen while dead or in any listed task, and otherwise changes at most once
		// per random 0.5 to 1 second window; positionCache2 is still updated while frozen.
		if(!isDead && Time.fixedTime > timeCheckLeftRight && aiTask != "Working" && aiTask != "WorkingVocation" && aiTask != "Sleeping" && aiTask != "FireFighting" && aiTask != "Eating" && aiTask != "Drinking") {
			timeCheckLeftRight = Time.fixedTime + UnityEngine.Random.Range(0.5f, 1.0f);
			updateDirection();
		}
	}

	/// <summary>
	/// Equal x leaves the direction as it is, and the texture is refreshed only when the direction
	/// actually flips.
	/// </summary>
	private void updateDirection() {
		if(transform.position.x < positionCache2.x) {
			if(moveDirection != "Left") {
				moveDirection = "Left";
				updateCharacterTexture();
			}
		}
		if(transform.position.x > positionCache2.x) {
			if(moveDirection != "Right") {
				moveDirection = "Right";
				updateCharacterTexture();
			}
		}
	}

	/// <summary>
	/// yield return null resumes next frame, so the icon follows the crew every frame; the 16 ms
	/// real-time window just restarts in the outer loop.
	/// </summary>
	private IEnumerator moveCrewNotification(float delay, float repeat) {
		yield return new WaitForSeconds(delay);
		while(gameObject.activeSelf) {
			float start = Time.realtimeSinceStartup;
			while (Time.realtimeSinceStartup < start + 0.016f)
			{
				if(notificationIcon != null) {
					positionCrewNotification();
				}
				yield return null;
			}
		}
	}

	/// <summary>
	/// Counts as moving only if x or z changed by more than 0.01 since the last 0.1 second check; a
	/// change in y alone counts as standing still.
	/// </summary>
	private IEnumerator checkIsMoving(float delay, float repeat) {
		yield return new WaitForSeconds(delay);
		while(gameObject.activeSelf) {
			//Check to see if the ai has entered a really weird spot. This may happen by accident.
			if(transform.position == myNullLocation) {
				Manager.GetComponent<ManagerParticles>().printNotification(0.0f, "CREW DESPAWNED ERROR", myShip.GetComponent<Structures>().structure[0].shipCenter, Color.white);	
				despawn();
			}

			if(transform.position != positionCache3) {
				if(!isDead) {
					// Example: moving 0.005 in x and 0 in z marks the crew as stopped and, in
					// space, stops the jetpack.
					if(Mathf.Abs(transform.position.x - positionCache3.x) > 0.01f || Mathf.Abs(transform.position.z - positionCache3.z) > 0.01f) {
						isMoving = true;
						if(inSpace) {
							startJetpack();
						}
						updateCrewPanel();
					} else {
						isMoving = false;
						if(!isDead) {
							if(inSpace) {
								stopJetpack();
							}
							updateCrewPanel();
						}
					}
				} else {
					isMoving = false;
					if(!isDead) {
						if(inSpace) {
							stopJetpack();
						}
						updateCrewPanel();
					}
				}
				// Updated only when the position changed, so a slow drift below 0.01 per check
				// still counts as not moving.
				positionCache3 = transform.position;
			} else {
				// A still body only touches the jetpack and panel when alive in space; a still
				// crew member inside the ship keeps its previous isMoving value.
				if(inSpace && !isDead) {
					stopJetpack();
					updateCrewPanel();
				}
			}

			yield return new WaitForSeconds(repeat);
		}
	}

	/// <summary>
	/// Runs about every 0.018 seconds and does work only after the position changes: height by
	/// depth, icons and bars, a carried item, then tile tracking.
	/// </summary>
	private IEnumerator checkPosition(float delay, float repeat) {
		yield return new WaitForSeconds(delay);
		while(gameObject.activeSelf) {
			if(transform.position != positionCache) {
				// In these tasks the visual height is left as the task set it.
				if(aiTask != "Airlock" && aiTask != "VentFromInside" && aiTask != "Eating" && aiTask != "Healing") {
					if(isDead && !inSpace) {
						// Height falls as z grows: y = heightMod - (z + offset) * 0.1, plus
						// heightSpaceMod unless the body lies dead inside the ship; with heightMod
						// 10, z 20 and offset 0.005, y is 7.9995.
						visualChild.transform.position = new Vector3(visualChild.transform.position.x, (heightMod-((visualChild.transform.position.z + heightRandomOffset) * 0.1f)), visualChild.transform.position.z);
					} else {
						visualChild.transform.position = new Vector3(visualChild.transform.position.x, (heightMod-((visualChild.transform.position.z + heightRandomOffset) * 0.1f)) + heightSpaceMod, visualChild.transform.position.z);
					}
				}

				//Move selected icon
				if(selectedIcon != null) {
					selectedIcon.transform.position = new Vector3(gameObject.transform.position.x-0.5f, 15f + heightSpaceMod, gameObject.transform.position.z+0.5f);
				}

				//Move the crew bars

				positionCrewBars();

				//Move the item gameobject if needed
				if(aiTask == "DumpingTrash") {
					if(itemGameobject != null) {
						// The carried trash trails 0.4 behind the crew on z.
						itemGameobject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z-0.4f);
					}
				}



				positionCache = transform.position;
                //Record the tile the ai has entered
                newTile = new Vector2(Mathf.FloorToInt(transform.position.x-myShip.transform.position.x), Mathf.FloorToInt(transform.position.z-(myShip.transform.position.z-1.0f)));
				if(newTile != oldTile) {
					oldTile = newTile;
					enteredNewTile((int)newTile.x, (int)newTile.y);
				}
			}
			yield return new WaitForSeconds(repeat);
		}
	}

	/// <summary>
	/// Health and oxygen bars share one spot just above the crew at a fixed world height of 15.
	/// </summary>
	public void positionCrewBars() {
		if(healthIcon != null) {
			healthIcon.transform.position = new Vector3(gameObject.transform.position.x-0.5f, 15f + heightSpaceMod, gameObject.transform.position.z+0.45f);
		}
		if(oxygenIcon != null) {
			oxygenIcon.transform.position = new Vector3(gameObject.transform.position.x-0.5f, 15f + heightSpaceMod, gameObject.transform.position.z+0.45f);
		}
	}

	/// <summary>
	/// Viewport coordinates run 0 to 1 while the canvas anchor is centred, so half the canvas size
	/// is subtracted; viewport x 0.75 on a 1920-wide canvas gives 1440 - 960 = 480, rounded to
	/// whole units.
	/// </summary>
	private void positionCrewNotification() {
		ViewportPosition = Camera.main.WorldToViewportPoint(new Vector3(gameObject.transform.position.x, 15f + heightSpaceMod, gameObject.transform.position.z+0.5f));
		notificationIcon.GetComponent<RectTransform>().anchoredPosition = new Vector2(Mathf.Round(ViewportPosition.x*canvasScreenspace.GetComponent<RectTransform>().sizeDelta.x-(canvasScreenspace.GetComponent<RectTransform>().sizeDelta.x*0.5f)), Mathf.Round(ViewportPosition.y*canvasScreenspace.GetComponent<RectTransform>().sizeDelta.y-(canvasScreenspace.GetComponent<RectTransform>().sizeDelta.y*0.5f)));
	}

	/// <summary>
	/// Multiplies a value by the canvas scaler's current scale factor.
	/// </summary>
	private float scaleToCanvas(float f) {
		return f*canvasScreenspace.GetComponent<UnityEngine.UI.CanvasScaler>().scaleFactor;
	}

    /// <summary>
    /// Only a living crew member walking inside the ship onto a floor tile with no structure gets
    /// these effects: -1 moral if dirt is 5 or more, a full oxygen refill, and more dirt half a
    /// second later.
    /// </summary>
    private void enteredNewTile(int enteredNewTileX, int enteredNewTileY) {
		if(!isDead && aiTask != "Healing" && aiTask != "Sleeping" && aiTask != "Eating" && aiTask != "Airlock") {
			if(!inSpace) {
				if(myShip.GetComponent<Tiles>().tiles[enteredNewTileX, enteredNewTileY].structureType == null) {
					if(myShip.GetComponent<Tiles>().tiles[enteredNewTileX, enteredNewTileY].tileType == "Floor") {
						if(myShip.GetComponent<Tiles>().tiles[enteredNewTileX, enteredNewTileY].dirtValue >= 5) {
							updateMoral(-1);
						}
						if(aiOxygen < aiOxygenMax) {
							aiOxygen = aiOxygenMax;
						}
						StartCoroutine(increaseDirt(enteredNewTileX, enteredNewTileY));
					}
				}
			}
		}
    }

	/// <summary>
	/// Dirt goes to the tile that was entered, even if the crew member has moved on before the
	/// half-second wait ends.
	/// </summary>
	private IEnumerator increaseDirt(int enteredNewTileX, int enteredNewTileY) {
		yield return new WaitForSeconds(0.5f);
		myShip.GetComponent<Tiles>().increaseDirtValue(enteredNewTileX, enteredNewTileY);
	}

	/// <summary>
	/// Every 5 seconds the current tile's hazards apply: each dead body costs 4 moral, fire costs
	/// health equal to its value, and a leak costs half its value.
	/// </summary>
	private IEnumerator checkTile(float delay, float repeat) {
		yield return new WaitForSeconds(delay);
		while(gameObject.activeSelf) {
			if(!isDead && aiTask != "Airlock") {
                //Check to see if they are suffocating
                checkTileX = Mathf.FloorToInt(transform.position.x-myShip.transform.position.x);
				checkTileY = Mathf.FloorToInt(transform.position.z-(myShip.transform.position.z-1.0f));

				if(!isDead && !inSpace && myShip.GetComponent<Tiles>().tiles[checkTileX, checkTileY].deadValue > 0) {
					updateMoral(-4*myShip.GetComponent<Tiles>().tiles[checkTileX, checkTileY].deadValue);
				}

				if(!isDead && !inSpace && myShip.GetComponent<Tiles>().tiles[checkTileX, checkTileY].fireValue > 0) {
					updateHealth(-myShip.GetComponent<Tiles>().tiles[checkTileX, checkTileY].fireValue, true, true);
				}

				if(!isDead && aiTask != "Healing" && !inSpace && myShip.GetComponent<Tiles>().tiles[checkTileX, checkTileY].leakValue > 0) {
                    // Integer division: a leak of 1 does no damage and a leak of 5 does 2; crew
                    // being healed are spared leak damage.
                    updateHealth(-(myShip.GetComponent<Tiles>().tiles[checkTileX, checkTileY].leakValue / 2), false, true);
				}

				// Oxygen in space drops by 1 per 5 second tick whatever the tile holds.
				if(!isDead && inSpace) {
					updateOxygen(-1);
				}
			}
			yield return new WaitForSeconds(repeat);
		}
	}

	/// <summary>
	/// Both checks run once every distanceCheckRate seconds, 3 by default.
	/// </summary>
	private IEnumerator checkDistanceRepeat(float delay, float repeat) {
		yield return new WaitForSeconds(delay);
		while(gameObject.activeSelf) {
			checkDistance();
            checkForCaptainsChair();
            yield return new WaitForSeconds(repeat);
		}
	}

	/// <summary>
	/// Checks run in order, so each reads the need values after the earlier update calls of the
	/// same tick; water drains by 2 per tick and food by 1.
	/// </summary>
	private IEnumerator checkHeartBeat(float delay, float repeat) {
		yield return new WaitForSeconds(delay);
		while(gameObject.activeSelf) {
			if(!isDead && aiTask != "Airlock" && aiTask != "Sleeping" && aiTask != "Eating" && aiTask != "Drinking" && aiTask != "Healing") {
				//Reduce energy over time
				if(aiEnergy > 0) {
					updateEnergy(-1);
				}
				// Low moral, 5 or less, drains 2 more energy on top of the normal 1.
				if(aiMoral <= 5) {
					updateEnergy(-2);
				}
				if(aiEnergy == 0) {
					updateHealth(-1, false, false);
				}
				if(aiEnergy <= 5) {
					updateMoral(-1);
				}
				if(aiEnergy >= 19) {
					if(aiFood > 1) {
						updateMoral(1);
					}
				}

				//Reduce food over time
				if(aiFood > 0) {
					updateFood(-1);
				}
				if(aiFood == 0) {
					updateHealth(-1, false, false);
					updateMoral(-1);
				}

				//Reduce water over time
				if(aiWater > 0) {
					updateWater(-2);
				}
				if(aiWater == 0) {
					updateHealth(-1, false, false);
					updateMoral(-1);
				}

				//Increase health over time
				if(aiWater >= 19 && aiFood >= 19 && aiEnergy > 0) {
					updateHealth(1, false, false);
					updateMoral(1);
				}
			}

			// Jitter of up to one second each way gives a 19 to 21 second period and keeps crew
			// out of step.
			yield return new WaitForSeconds(repeat+UnityEngine.Random.Range(-1.0f, 1.0f));
		}
	}

	/// <summary>
	/// Every 5 seconds, give or take half a second, this acts on needs of 6 or less by sending the
	/// crew to bed, water, food or a health pad.
	/// </summary>
	private IEnumerator checkHeartBeatAction(float delay, float repeat) {
		yield return new WaitForSeconds(delay);
		while(gameObject.activeSelf) {
			if(!isDead && aiTask != "Airlock" && aiTask != "Sleeping" && aiTask != "Eating" && aiTask != "Drinking" && aiTask != "Healing") {
				//Check for low energy
				if(aiEnergy <= 6) {
					if(!inSpace && !isManual) {
						headToBed();
					}
				}

				//Check for low water
				if(aiWater <= 6) {
					// Sends the crew for water only if a usable water structure exists, reserves
					// cover waterRequirement and the crew isn't manually controlled; if all that
					// holds but the crew is in space, nothing happens this tick.
					if(atLeastOneValidWater() && myShip.GetComponent<Structures>().structure[0].reservesWater >= waterRequirement && !isManual) {
						if(!inSpace) {
							headToWater();
						}
					} else if(myShip.name == "TileMap") {
						// The ship-wide flag limits the warning to one crew member at a time, and
						// recentlyCreatedNotification keeps this crew from stacking icons until
						// the notification life ends.
						if(!myShip.GetComponent<Crew>().waterNotificationSent && !recentlyCreatedNotification) {
							// A reserve shortage is reported first; the message about having no
							// usable structure appears only when reserves are enough.
							if(myShip.GetComponent<Structures>().structure[0].reservesWater < waterRequirement) {
								createNotificationIcon(Manager.GetComponent<ManagerOptions>().languageList[73], 4, Manager.GetComponent<ManagerParticles>().returnNotificationLife());
							} else if(!atLeastOneValidWater()) {
								createNotificationIcon(Manager.GetComponent<ManagerOptions>().languageList[75], 4, Manager.GetComponent<ManagerParticles>().returnNotificationLife());
							}
							myShip.GetComponent<Crew>().waterNotificationSent = true;
							recentlyCreatedNotification = true;
							StartCoroutine(resetNotificationBool(Manager.GetComponent<ManagerParticles>().returnNotificationLife()));
							myShip.GetComponent<Crew>().resetWaterNotification();
						}
					}
				}

				//Check for low food
				if(aiFood <= 6) {
					// Same rules as water, using food reserves, foodRequirement and the
					// food-specific messages.
					if(atLeastOneValidFood() && myShip.GetComponent<Structures>().structure[0].reservesFood >= foodRequirement && !isManual) {
						if(!inSpace) {
							headToFood();
						}
					} else if(myShip.name == "TileMap") {
						if(!myShip.GetComponent<Crew>().foodNotificationSent && !recentlyCreatedNotification) {
							if(myShip.GetComponent<Structures>().structure[0].reservesFood < foodRequirement) {
								createNotificationIcon(Manager.GetComponent<ManagerOptions>().languageList[72], 4, Manager.GetComponent<ManagerParticles>().returnNotificationLife());
							} else if(!atLeastOneValidFood()) {
								createNotificationIcon(Manager.GetComponent<ManagerOptions>().languageList[74], 4, Manager.GetComponent<ManagerParticles>().returnNotificationLife());
							}
							myShip.GetComponent<Crew>().foodNotificationSent = true;
							recentlyCreatedNotification = true;
							StartCoroutine(resetNotificationBool(Manager.GetComponent<ManagerParticles>().returnNotificationLife()));
							myShip.GetComponent<Crew>().resetFoodNotification();
						}
					}
				}

				//Check for health problems
				if(!inSpace) {
					if(atLeastOneValidHealthPad()) {
						// && binds tighter than ||, so this reads (below 80% and Idle) or below
						// 30%; with max 100, health 50 goes only when Idle and health 25 goes
						// regardless of task.
						if(aiHealth < aiHealthMax*0.8f && aiTask == "Idle" || aiHealth < aiHealthMax*0.3f) {
							headToHealthPad();
						}
					}
				}
			}
			//Add random noise
			yield return new WaitForSeconds(repeat+UnityEngine.Random.Range(-0.5f, 0.5f));
		}
	}
}
