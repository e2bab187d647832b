using System;
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Expects to share its GameObject with ManagerOptions, MouseUI, ManagerParticles, ManagerJobs,
/// ManagerResources, ManagerAudio and the star and planet generators it reaches through
/// GetComponent. The player ship is the object named TileMap and the visitor the one named
/// EnemyShip; structure[0] on each holds the ship-wide lists, flags and seed data this class reads
/// and writes.
/// </summary>
public class ManagerEncounters : MonoBehaviour {

    /// <summary>
    /// Length of every seed list built by createSeeds. Each advance method wraps its stage back to
    /// 1 when the next index would reach this value, so the advance methods cycle through stages 1
    /// to 499 and index 0 is filled but never reached by advancing.
    /// </summary>
    private int seedLength = 500;

    /// <summary>
    /// Counts of large, medium and small asteroids for spawnAsteroidFieldForCachingCR; the
    /// coroutine counts down local copies, so these values are left as set.
    /// </summary>
    public int spawnAsteroidLarge;
    public int spawnAsteroidMedium;
    public int spawnAsteroidSmall;

    /// <summary>
    /// Static, so one value is shared by every instance. setupEnemyAI and setEnemyToHostile write
    /// it; enemyActions reads it each tick to decide whether to aim and fire,
    /// setupTargetInteractions skips all offers while it is true, and returnBribeCredits raises the
    /// price from it.
    /// </summary>
    public static bool enemyHostile;

    GameObject DetectionPanel;
    GameObject EnemyShip;
    GameObject TileMap;
    public GameObject BackgroundParent;
    public GameObject BackgroundStars;
    GameObject AsteroidParticles;
    GameObject PlanetParticles;
    GameObject MiscParticles;

    /// <summary>
    /// Set true by shipLoaded(true) and false by resetEncounterBoolsOnWarpInterrupt. The three AI
    /// coroutines idle while it is false, and encounterTimer exits as soon as this or
    /// enemyShipWarping is true, so encounters resume only after activateEncounterTimer runs again,
    /// as advanceEncounterSeedStage does.
    /// </summary>
    public bool enemyShipActive;

    public bool enemyShipWarping;

    /// <summary>
    /// Scratch grid coordinates for the floor scan in createSeededEnemyCrew.
    /// </summary>
    private int FloorX;
    private int FloorY;

    /// <summary>
    /// Number of nine-member crew groups for larger enemy ships, one per started block of 50 usable
    /// floor tiles.
    /// </summary>
    private int crewLoops;

    /// <summary>
    /// Poll interval in seconds for encounterTimer and nebulaTimer. startTimers adds 0.2, 0.3 and
    /// 0.4 for the asteroid, star and planet timers, so with the default 2 they poll every 2.2, 2.3
    /// and 2.4 seconds.
    /// </summary>
    private float encounterCoroutineCheckTimer = 2f;

    /// <summary>
    /// Walkable enemy floor tiles whose leakValue is below 8; its count sets the crew size in
    /// createSeededEnemyCrew.
    /// </summary>
    private List<Vector2> freeFloorTiles = new List<Vector2>();

    /// <summary>
    /// Bounds in seconds for each seeded nebula change interval.
    /// </summary>
    private float nebulaSpawnTimeMin = 180;
    private float nebulaSpawnTimeMax = 300;
    /// <summary>
    /// Upper limit of the random extra wait each of the three nebula layers takes before
    /// recolouring, so after one stage advance the layers change at different moments, up to 80
    /// seconds apart.
    /// </summary>
    private float nebulaSpawnTimeRange = 80;

    /// <summary>
    /// Pooled background nebula particle objects, one per seeded colour slot; updateNebula creates
    /// each on first use and reuses it afterwards.
    /// </summary>
    private GameObject nebula1;
    private GameObject nebula2;
    private GameObject nebula3;

    /// <summary>
    /// Bounds for seeded encounter intervals; the first three seed entries use the minimum of 300
    /// seconds.
    /// </summary>
    private float enemySpawnTimeMin = 300f;
    private float enemySpawnTimeMax = 600f;

    /// <summary>
    /// Bounds for asteroid field intervals; seed entries 2 and 3 use the minimum, entries 0 and 1 a
    /// fixed 15 seconds. returnMaxAsteroidSpawnTime exposes the maximum.
    /// </summary>
    private float asteroidSpawnTimeMin = 450f;
    private float asteroidSpawnTimeMax = 700f;

    /// <summary>
    /// Bounds for star intervals drawn into seedStarTime.
    /// </summary>
    private float starTimeMin = 300f;
    private float starTimeMax = 700f;

    /// <summary>
    /// Bounds for planet intervals drawn into seedPlanetTime.
    /// </summary>
    private float planetTimeMin = 200f;
    private float planetTimeMax = 500f;
    /// <summary>
    /// A new planet is rejected when its x lies within this distance of any planet whose z is still
    /// above 110.
    /// </summary>
    private float planetDistance = 30f;

    private int r;

    /// <summary>
    /// Last spawned asteroid and ore objects; scratch inside the create methods only.
    /// </summary>
    private GameObject asteroid;
    private GameObject ore;

    /// <summary>
    /// -1 sets every layer bit, so by default the overlap test in the caching spawner sees
    /// colliders on all layers.
    /// </summary>
    public LayerMask asteroidCheck = -1;

    /// <summary>
    /// Scratch scale for the caching spawner, rounded to one decimal place.
    /// </summary>
    private float scale;

    /// <summary>
    /// Passed as startHeight when asteroidTimer starts a field, and returned by
    /// returnDefaultAsteroidSpawnHeight.
    /// </summary>
    private float defaultAsteroidSpawnHeight = 250;

    /// <summary>
    /// Shared countdown for the field being spawned. createAsteroidField sets it and
    /// createAsteroidLoopCoroutine counts it down, so a second field started before the first
    /// finishes overwrites the remaining count.
    /// </summary>
    public int numberOfRemainingAsteroidsToSpawn;

    /// <summary>
    /// Base credit value per unit of each trade resource, copied into unitValue by createTradeOffer
    /// before the seeded price modifier is subtracted; crew is priced per person, hence the much
    /// larger value.
    /// </summary>
    private int metalValue = 12;
    private int siliconValue = 16;
    private int goldValue = 30;
    private int waterValue = 15;
    private int foodValue = 15;
    private int crewValue = 800;

    /// <summary>
    /// Fragment scale used by createAsteroidFragments, and the asteroid prefab variant (1 or 2)
    /// picked for ore and fragments.
    /// </summary>
    private float newScale;
    private int randomAsteroidType;

    private float asteroidFragmentAngle;

    /// <summary>
    /// UI objects for the target panel. targetInteractionPanel is the parent of every pooled trade
    /// and communication button, and targetRelationshipText shows Neutral or Hostile with a
    /// matching colour.
    /// </summary>
    private GameObject targetInteractionPanel;
    private GameObject targetTradeTitle;
    private GameObject targetCommunicationsTitle;
    private GameObject targetCommunicationsThreaten;
    private GameObject targetCommunicationsBribe;
    private GameObject targetRelationshipText;

    /// <summary>
    /// Relationship values decoded by setupRelationshipCache from the current stage's seed string;
    /// each ends up between 1 and 9 because a 0 digit is replaced by 5.
    /// </summary>
    private int seedEnemyRelationship;
    private string seedEnemyRelationshipVariables;
    private int enemyAggression;
    private int enemyBravery;
    private int enemyStrategy;
    private int enemyThreaten;
    private int enemyBribe;

    /// <summary>
    /// Trade seed strings for the current stage, copied by setupTargetInteractions; each character
    /// is one decimal digit read by position, one position per resource index.
    /// </summary>
    private string seedTradeOfferChance;
    private string seedTradeBuySell;
    private string seedTradeAmountOffered1;
    private string seedTradeAmountOffered2;
    private string seedTradeAmountOffered3;
    private string seedTradePriceModifier;
    /// <summary>
    /// Resource indices read from the seventh and eighth digits of the offer chance string; a
    /// resource whose index matches either is offered even with a low chance digit.
    /// </summary>
    private int seedTradeMandatory1;
    private int seedTradeMandatory2;

    /// <summary>
    /// Icons for trade buttons; silicon and gold reuse the metal sprite with their own tint, and
    /// food draws tradeSpriteFood over tradeSpriteFoodBG.
    /// </summary>
    public Sprite tradeSpriteMetal;
    public Sprite tradeSpriteWater;
    public Sprite tradeSpriteFood;
    public Sprite tradeSpriteFoodBG;
    public Sprite tradeSpriteCrew;

    /// <summary>
    /// Per-unit value of the resource currently being priced in createTradeOffer.
    /// </summary>
    private float unitValue;

    /// <summary>
    /// Trade button being configured by createTradeOffer; replaced by each new offer.
    /// </summary>
    private GameObject tradeButton;

    /// <summary>
    /// Marker for no target. checkCurrentTargets compares enemyCurrentTarget with nullVector2 to
    /// decide a new target is needed, setEnemyToHostile writes it to force one, and stopAutoFiring
    /// stores nullVector3 as a stopped weapon's shootTarget.
    /// </summary>
    private Vector3 nullVector3 = new Vector3(-444, -444, -444);
    /// <summary>
    /// The Vector3 is converted implicitly to Vector2, keeping only x and y.
    /// </summary>
    private Vector2 nullVector2 = new Vector3(-444, -444);

    private int EShipDistanceToShipMin = 165;
    private int EShipDistanceToShipMax = 170;

    /// <summary>
    /// Inspector palette for nebula colours. setupRandomColors copies its non-black entries into
    /// randomColorsNoBlanks with alpha set to 1, and returnRandomColor draws from that second list.
    /// </summary>
    public List<Color> randomColors;
    public List<Color> randomColorsNoBlanks;

    /// <summary>
    /// Scratch state for planet placement: attempts left, candidate x, whether the candidate clears
    /// every planet, and whether one was placed.
    /// </summary>
    private int tries;
    private float pos;
    private bool safe;
    private bool spawned;

    /// <summary>
    /// Repair scratch for enemyActions: tiles eligible for rebuilding this tick, plus the
    /// coordinates and list index of the one chosen.
    /// </summary>
    private List<Vector2> damagedCandidates = new List<Vector2>();
    private int damagedX;
    private int damagedY;
    private int damagedR;

    /// <summary>
    /// Player ship mass used to choose the encounter size tier, possibly lowered by one tier before
    /// the choice.
    /// </summary>
    private int playerShipMass;

    /// <summary>
    /// Footprint of the multi-tile structure being rebuilt, as (x, y, rotation); cleared and
    /// refilled on each use.
    /// </summary>
    List<Vector3> tileList = new List<Vector3>();

    /// <summary>
    /// Rotation and part count of the master structure being rebuilt; the part count selects the
    /// footprint shape.
    /// </summary>
    private int selectorRotation;
    private int selectorPartCount;

    /// <summary>
    /// Result accumulator for allStructurePartsGoodStatus.
    /// </summary>
    private bool goodStatus;

    /// <summary>
    /// Seconds between enemyActions ticks, also used as its initial delay.
    /// </summary>
    private float enemyActionsRepeatTime;
    /// <summary>
    /// Number of enemyActions ticks in the current visit; restored from the enemy structure in
    /// setupEnemyAI and compared with random thresholds to send the ship away.
    /// </summary>
    public int enemyActionsCounter;
    public int enemyEscapeCounter;
    public int enemyScanCounter;

    /// <summary>
    /// Seconds between door sweeps; also the initial delay of both the door and repower coroutines.
    /// </summary>
    private float enemyActionsDoorCheckTime;
    private int doorCheckX;
    private int doorCheckY;

    /// <summary>
    /// Buffer returned by reachableTiles. It is cleared on every call, so a caller must finish
    /// reading it before calling reachableTiles again.
    /// </summary>
    private List<Vector2> tempList = new List<Vector2>();

    /// <summary>
    /// Structure type names found on the player ship, rebuilt on each target pick; a name can
    /// appear twice, which doubles its chance in the draw.
    /// </summary>
    private List<string> possibleTargetTypes = new List<string>();

    /// <summary>
    /// Grid coordinates of the enemy's current target on the player ship.
    /// </summary>
    private int checkTargetX;
    private int checkTargetY;

    /// <summary>
    /// One-shot notification flags. Each is reset when its stage advances, so a warning is sent
    /// once per upcoming star, encounter or asteroid field.
    /// </summary>
    private bool starNotificationSent = false;
    private bool shipDetectedNotificationSent = false;
    private bool shipInterceptNotificationSent = false;
    private bool asteroidNotificationSent = false;
    /// <summary>
    /// Danger scores from returnShipDangerValue for the player and the enemy, compared in
    /// executeThreaten.
    /// </summary>
    private int playerLevel;
    private int enemyLevel;

    /// <summary>
    /// Colour drawn for seed index 1 in returnNebulaColors, stored before its alpha is changed.
    /// </summary>
    public Color nebulaStartCache;

    /// <summary>
    /// Scratch structure type in weaponsEngineCheck.
    /// </summary>
    private string structureType;

    public bool isPlayerWarpJump = false;

    /// <summary>
    /// Scratch world position of a pathfinding node in reachableTiles.
    /// </summary>
    private Vector3 tempV3;

    /// <summary>
    /// Set when a powered SLifeSupport is reachable during leakFreeAndWorkingLifeSupport.
    /// </summary>
    private bool foundLifeSupport = false;

    /// <summary>
    /// On-screen countdown text and the per-timer strings debugTimerText writes into it.
    /// </summary>
    private GameObject debugText;
    private string debugTextEncounter;
    private string debugTextNebula;
    private string debugTextAsteroid;
    private string debugTextStar;
    private string debugTextPlanet;

    /// <summary>
    /// Pooled holder whose AsteroidFieldLists component stores the twenty saved asteroid layouts;
    /// created on first use by returnAsteroidListFromType or storeCurrentFieldInList.
    /// </summary>
    private GameObject asteroidListMaster;

    /// <summary>
    /// Position of the fragment being spawned in createAsteroidFragments.
    /// </summary>
    private Vector3 asteroidFragmentSpawnLocation;

    // Use this for initialization
    void Start() {

        // Objects are looked up by exact name once. GameObject.Find returns only active objects,
        // so each named object has to be active when Start runs or its field stays null.
        DetectionPanel = GameObject.Find("Detection panel");
        EnemyShip = GameObject.Find("EnemyShip");
        TileMap = GameObject.Find("TileMap");
        BackgroundParent = GameObject.Find("GameBackground");
        BackgroundStars = GameObject.Find("BackgroundStarsAnchor");
        AsteroidParticles = GameObject.Find("AsteroidParticles");
        PlanetParticles = GameObject.Find("PlanetParticles");
        MiscParticles = GameObject.Find("MiscParticles");
        targetRelationshipText = GameObject.Find("Target relationship text");
        targetInteractionPanel = GameObject.Find("Target Interactions");

        // Builds randomColorsNoBlanks before returnNebulaColors or returnRandomColor can draw from
        // it.
        setupRandomColors();
        // The three enemy coroutines start once here, outside level index 0 and only when
        // loadEnemyAI is set; they loop for the object's lifetime and do nothing while no enemy
        // ship is active.
        if (ManagerMenu.nextLevelToLoad != 0 && GetComponent<ManagerOptions>().loadEnemyAI){
            StartCoroutine(enemyActions());
            StartCoroutine(enemyActionsDoorCheck());
            StartCoroutine(enemyRepowerTileCheck());
        }
        else{
            print("Enemy AI not loaded");
        }

    }

    /// <summary>
    /// Called when the enemy ship has arrived. With loaded true it marks the encounter active here
    /// and on the detection panel, calls the enemy's armour and structure updates with 0 and raises
    /// its three slider flags, starts heat handling, runs setupEnemyAI so the relationship label
    /// and buttons exist, then opens the target panel and raises the shield. With false it does
    /// nothing.
    /// </summary>
    public void shipLoaded(bool loaded){
        if (loaded){
            enemyShipActive = true;
            enemyShipWarping = false;
            DetectionPanel.GetComponent<MouseUI>().enemyShipActive = true;

            EnemyShip.GetComponent<Structures>().updateArmorHP(0);
            EnemyShip.GetComponent<Structures>().updateStructureHP(0);
            EnemyShip.GetComponent<Structures>().updateShieldSlider = true;
            EnemyShip.GetComponent<Structures>().updateArmorSlider = true;
            EnemyShip.GetComponent<Structures>().updateStructureSlider = true;
            EnemyShip.GetComponent<Structures>().updateHeatMaxHP();
            EnemyShip.GetComponent<Structures>().startHeatCoolDown();
            setupEnemyAI();
            GetComponent<MouseUI>().toggleTargetPanel(true, "loaded enemy ship");
            EnemyShip.GetComponent<Structures>().updateShield("enemy ship shield on warp in", true);
            }
    }

    /// <summary>
    /// Main enemy loop, one tick every enemyActionsRepeatTime seconds. A leaving or
    /// self-destructing ship is handled first; otherwise the tick loads relationship data if
    /// needed, repairs at most one damaged tile against the master design, fires when hostile, then
    /// may flag the ship to leave or self-destruct, which the first two branches act on next tick.
    /// </summary>
    IEnumerator enemyActions()
    {
        enemyActionsRepeatTime = 5f;
        yield return new WaitForSeconds(enemyActionsRepeatTime);
        while (true)
        {
            // A ship flagged to leave is flown out and its trade UI cleared; while it stays active
            // the same calls repeat on later ticks. Leaving takes priority over self-destruct when
            // both flags are set.
            if (enemyShipActive && EnemyShip.GetComponent<Structures>().structure[0].convincedToLeave){
                print("Enemy Action: Convinced to leave");
                GetComponent<ManagerOptions>().flyEnemyOutOfScene(1f);
                GetComponent<ManagerEncounters>().resetTradeStatus();
                GetComponent<MouseUI>().toggleTargetPanel(false, "self destruct enemy");
                // Waits one frame, then reaches the normal wait at the end of the loop.
                yield return null;
            }
            else if (EnemyShip.GetComponent<Structures>().structure[0].convincedToSelfDestruct && enemyShipActive){
                print("Enemy Action: Self Destruct");
                EnemyShip.GetComponent<Structures>().selfDestruct(true, "enemy actions", true);
                yield return null;
            }
			else if (enemyShipActive)
            {
                // init
                if (seedEnemyRelationshipVariables == null){
                    // The cached relationship string is null after resetEnemyVariables, so the
                    // digits are re-read here from the current seed stage before enemyAggression
                    // and the other values are used.
                    seedEnemyRelationshipVariables = TileMap.GetComponent<Structures>().structure[0].seedEnemyRelationshipVariables[TileMap.GetComponent<Structures>().structure[0].seedStage];
                    setupRelationshipCache();
                }

                // masterReference is an undamaged copy of this enemy design, looked up from its
                // master number, size and trade values; every repair decision compares enemy tiles
                // against it, so it is resolved before the repair scan.
                if (EnemyShip.GetComponent<Structures>().structure[0].masterReference == null) {
                    EnemyShip.GetComponent<Structures>().structure[0].masterReference = GetComponent<ManagerOptions>().returnEnemyShipGameObject(
                        EnemyShip.GetComponent<Structures>().structure[0].masterNumber,
                        EnemyShip.GetComponent<Structures>().structure[0].masterSize,
                        EnemyShip.GetComponent<Structures>().structure[0].masterTrade);
			     }

                // repair ship
                damagedCandidates.Clear();
                // destroyedTiles lists enemy positions that lost a tile or structure. Each tick
                // sorts them into entries that are done and removed, entries to re-power, and
                // candidates to rebuild.
                if (EnemyShip.GetComponent<Structures>().structure[0].destroyedTiles.Count > 0) {
                    // Iterates from the end so RemoveAt(i) only shifts entries that were already
                    // visited.
                    for (int i = EnemyShip.GetComponent<Structures>().structure[0].destroyedTiles.Count - 1; i >= 0; i--) {

                        // Stored as Vector2; cast to integer grid indices.
                        damagedX = (int)EnemyShip.GetComponent<Structures>().structure[0].destroyedTiles[i].x;
                        damagedY = (int)EnemyShip.GetComponent<Structures>().structure[0].destroyedTiles[i].y;

                        // && binds tighter than ||, so this reads as (tile present, master has no
                        // structure here, tile type equals the master's) or (master has a
                        // structure here, and both a tile and a structure are present). Either way
                        // the tile layer is back and only power remains to check.
                        if (
                            EnemyShip.GetComponent<Tiles>().tiles[damagedX, damagedY].tileType != null &&
                            EnemyShip.GetComponent<Structures>().structure[0].masterReference.GetComponent<Tiles>().tiles[damagedX, damagedY].structureType == null &&
                            EnemyShip.GetComponent<Tiles>().tiles[damagedX, damagedY].tileType == EnemyShip.GetComponent<Structures>().structure[0].masterReference.GetComponent<Tiles>().tiles[damagedX, damagedY].tileType ||
                            EnemyShip.GetComponent<Structures>().structure[0].masterReference.GetComponent<Tiles>().tiles[damagedX, damagedY].structureType != null &&
                            EnemyShip.GetComponent<Tiles>().tiles[damagedX, damagedY].tileType != null &&
                            EnemyShip.GetComponent<Tiles>().tiles[damagedX, damagedY].structureType != null) {

                            // Nothing to power at this position, so the entry is finished.
                            if (EnemyShip.GetComponent<Tiles>().tiles[damagedX, damagedY].structureType == null) {
                                EnemyShip.GetComponent<Structures>().structure[0].destroyedTiles.RemoveAt(i);
                            }
                            else {

                                // A structure that cannot be powered needs no further work once
                                // present.
                                if (!EnemyShip.GetComponent<Structures>().isStructurePowerable(EnemyShip.GetComponent<Tiles>().tiles[damagedX, damagedY].structureType)) {
                                    EnemyShip.GetComponent<Structures>().structure[0].destroyedTiles.RemoveAt(i);
                                }
                                else {
                                    // The entry is removed only if the tile reports powered right
                                    // after this call; otherwise it stays and is retried on the
                                    // next tick.
                                    EnemyShip.GetComponent<Structures>().powerStructure(damagedX, damagedY, EnemyShip.GetComponent<Tiles>().tiles[damagedX, damagedY].structureType, true, "enemy AI turn on");
                                    if (EnemyShip.GetComponent<Tiles>().tiles[damagedX, damagedY].isPowered) {
                                        EnemyShip.GetComponent<Structures>().structure[0].destroyedTiles.RemoveAt(i);
                                    }
                                }
                            }

                        }
                        else if (
                            (
                            EnemyShip.GetComponent<Structures>().structure[0].masterReference.GetComponent<Tiles>().tiles[damagedX, damagedY].structureParts.Count <= 1 &&
                                EnemyShip.GetComponent<Tiles>().tiles[damagedX, damagedY].toBecome == null &&
                                (EnemyShip.GetComponent<Tiles>().tiles[damagedX, damagedY].tileType == null ||
                                EnemyShip.GetComponent<Tiles>().tiles[damagedX, damagedY].tileType != null &&
                                EnemyShip.GetComponent<Tiles>().tiles[damagedX, damagedY].fireValue == 0 &&
                                EnemyShip.GetComponent<Tiles>().tiles[damagedX, damagedY].tileHP == EnemyShip.GetComponent<Tiles>().tiles[damagedX, damagedY].tileHPMax)
                                ||
                                EnemyShip.GetComponent<Structures>().structure[0].masterReference.GetComponent<Tiles>().tiles[damagedX, damagedY].structureParts.Count > 1 &&
                                allStructurePartsGoodStatus(damagedX, damagedY)
                                )
                            ) {
                            // Queued for rebuild when the master has at most one part here, no
                            // rebuild is pending, and the tile is missing or present at full HP
                            // with no fire; or when the master structure spans several tiles and
                            // all its parts are at full HP without fire. Burning or damaged tiles
                            // wait until they recover.
                            damagedCandidates.Add(EnemyShip.GetComponent<Structures>().structure[0].destroyedTiles[i]);

                        }
                    }
                }
                
                // One candidate is chosen per tick, so rebuilding proceeds one tile at a time, at
                // most one every five seconds.
                if (damagedCandidates.Count > 0){
                    damagedR = UnityEngine.Random.Range(0, damagedCandidates.Count-1);
                    damagedX = (int)damagedCandidates[damagedR].x;
                    damagedY = (int)damagedCandidates[damagedR].y;

                    // First case: the tile layer is missing or differs from the master, so floor
                    // or hull is restored before any structure on it.
                    if (EnemyShip.GetComponent<Tiles>().tiles[damagedX, damagedY].tileType == null ||
                        EnemyShip.GetComponent<Tiles>().tiles[damagedX, damagedY].tileType != null &&
                        EnemyShip.GetComponent<Tiles>().tiles[damagedX, damagedY].tileType != EnemyShip.GetComponent<Structures>().structure[0].masterReference.GetComponent<Tiles>().tiles[damagedX, damagedY].tileType) {

                        // re-built floor or hull first (non littleStructure)
                        EnemyShip.GetComponent<Tiles>().tiles[damagedX, damagedY].toBecome = EnemyShip.GetComponent<Structures>().structure[0].masterReference.GetComponent<Tiles>().tiles[damagedX, damagedY].tileType;

                        // add other parts
                        if (EnemyShip.GetComponent<Tiles>().tiles[damagedX, damagedY].toBecome == "Floor" &&
                            EnemyShip.GetComponent<Tiles>().tiles[damagedX, damagedY].tileType == null) {

                            // A master Floor on an empty position is queued as Hull instead. When
                            // this position is picked again with a Hull tile it no longer matches
                            // the master Floor, so it is then queued as Floor.
                            EnemyShip.GetComponent<Tiles>().tiles[damagedX, damagedY].toBecome = "Hull";
                        }

                        // A HullCorner also receives the master's first structure part, whose z
                        // holds its rotation, and is textured with the flag set to true, the same
                        // split the multi-tile branch uses.
                        if (EnemyShip.GetComponent<Tiles>().tiles[damagedX, damagedY].toBecome == "HullCorner") {
                            EnemyShip.GetComponent<Tiles>().tiles[damagedX, damagedY].structureParts.Add(EnemyShip.GetComponent<Structures>().structure[0].masterReference.GetComponent<Tiles>().tiles[damagedX, damagedY].structureParts[0]);

                            EnemyShip.GetComponent<Tiles>().updateTexture(damagedX, damagedY, true, "enemy rebuild");
                        }
                        else {
                            EnemyShip.GetComponent<Tiles>().updateTexture(damagedX, damagedY, false, "enemy rebuild");
                        }
                        // Queues the rebuild with ManagerJobs on the enemy ship.
                        GetComponent<ManagerJobs>().addJob(damagedX, damagedY, EnemyShip);
                    }
                    else if (EnemyShip.GetComponent<Structures>().structure[0].masterReference.GetComponent<Tiles>().tiles[damagedX, damagedY].structureParts.Count <= 1) {
                        // structure single layer
                        EnemyShip.GetComponent<Tiles>().tiles[damagedX, damagedY].toBecome = EnemyShip.GetComponent<Structures>().structure[0].masterReference.GetComponent<Tiles>().tiles[damagedX, damagedY].structureType;
                        // Single-tile structure: the target type and the one master part, which
                        // carries rotation in z, are copied before texturing and queueing the job.
                        EnemyShip.GetComponent<Tiles>().tiles[damagedX, damagedY].structureParts.Add(EnemyShip.GetComponent<Structures>().structure[0].masterReference.GetComponent<Tiles>().tiles[damagedX, damagedY].structureParts[0]);
                        EnemyShip.GetComponent<Tiles>().updateTexture(damagedX, damagedY, false, "enemy rebuild");
                        GetComponent<ManagerJobs>().addJob(damagedX, damagedY, EnemyShip);
                    }
                    else {
                        // structure multi layer
                        tileList.Clear();

                        // The master's first part holds the rotation in z; the part count chooses
                        // the footprint below.
                        selectorRotation = (int)EnemyShip.GetComponent<Structures>().structure[0].masterReference.GetComponent<Tiles>().tiles[damagedX, damagedY].structureParts[0].z;
                        selectorPartCount = EnemyShip.GetComponent<Structures>().structure[0].masterReference.GetComponent<Tiles>().tiles[damagedX, damagedY].structureParts.Count;

                        tileList.Add(new Vector3(damagedX, damagedY, selectorRotation));
                        // Two-part structures extend one tile in the rotation direction: 0 is +y,
                        // 1 is +x, 2 is -y, 3 is -x. Example: rotation 1 at (4, 7) gives tiles (4,
                        // 7) and (5, 7).
                        if (selectorPartCount == 2) {
                            if (selectorRotation == 0) {
                                tileList.Add(new Vector3(damagedX, damagedY + 1, selectorRotation));
                            }
                            if (selectorRotation == 1) {
                                tileList.Add(new Vector3(damagedX + 1, damagedY, selectorRotation));
                            }
                            if (selectorRotation == 2) {
                                tileList.Add(new Vector3(damagedX, damagedY - 1, selectorRotation));
                            }
                            if (selectorRotation == 3) {
                                tileList.Add(new Vector3(damagedX - 1, damagedY, selectorRotation));
                            }
                        }
                        else if (selectorPartCount == 4) {
                            // Four parts: a 2 by 2 block covering x to x+1 and y to y+1, the same
                            // for every rotation.
                            tileList.Add(new Vector3(damagedX, damagedY + 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 1, damagedY + 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 1, damagedY, selectorRotation));
                        }
                        else if (selectorPartCount == 6) {
                            // Six parts: two columns x to x+1 by three rows y-1 to y+1.
                            tileList.Add(new Vector3(damagedX, damagedY + 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 1, damagedY + 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 1, damagedY, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 1, damagedY - 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX, damagedY - 1, selectorRotation));
                        }
                        else if (selectorPartCount == 9) {
                            // Nine parts: a 3 by 3 block centred on the picked tile.
                            tileList.Add(new Vector3(damagedX, damagedY + 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 1, damagedY + 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX - 1, damagedY + 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 1, damagedY, selectorRotation));
                            tileList.Add(new Vector3(damagedX - 1, damagedY, selectorRotation));
                            tileList.Add(new Vector3(damagedX, damagedY - 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 1, damagedY - 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX - 1, damagedY - 1, selectorRotation));
                        }
                        else if (selectorPartCount == 12) {
                            // Twelve parts: three columns x-1 to x+1 by four rows y-1 to y+2.
                            tileList.Add(new Vector3(damagedX, damagedY - 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX, damagedY + 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX, damagedY + 2, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 1, damagedY - 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 1, damagedY, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 1, damagedY + 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 1, damagedY + 2, selectorRotation));
                            tileList.Add(new Vector3(damagedX - 1, damagedY - 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX - 1, damagedY, selectorRotation));
                            tileList.Add(new Vector3(damagedX - 1, damagedY + 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX - 1, damagedY + 2, selectorRotation));
                        }
                        else if (selectorPartCount == 20) {
                            // Twenty parts: four columns x-1 to x+2 by five rows y-2 to y+2.
                            tileList.Add(new Vector3(damagedX, damagedY - 2, selectorRotation));
                            tileList.Add(new Vector3(damagedX, damagedY - 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX, damagedY + 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX, damagedY + 2, selectorRotation));
                            tileList.Add(new Vector3(damagedX - 1, damagedY - 2, selectorRotation));
                            tileList.Add(new Vector3(damagedX - 1, damagedY - 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX - 1, damagedY, selectorRotation));
                            tileList.Add(new Vector3(damagedX - 1, damagedY + 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX - 1, damagedY + 2, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 1, damagedY - 2, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 1, damagedY - 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 1, damagedY, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 1, damagedY + 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 1, damagedY + 2, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 2, damagedY - 2, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 2, damagedY - 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 2, damagedY, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 2, damagedY + 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 2, damagedY + 2, selectorRotation));
                        }
                        else if (selectorPartCount == 24) {
                            // Twenty-four parts: four columns x-1 to x+2 by six rows y-2 to y+3.
                            // Any other part count leaves only the picked tile in the footprint.
                            tileList.Add(new Vector3(damagedX, damagedY - 2, selectorRotation));
                            tileList.Add(new Vector3(damagedX, damagedY - 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX, damagedY + 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX, damagedY + 2, selectorRotation));
                            tileList.Add(new Vector3(damagedX, damagedY + 3, selectorRotation));
                            tileList.Add(new Vector3(damagedX - 1, damagedY - 2, selectorRotation));
                            tileList.Add(new Vector3(damagedX - 1, damagedY - 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX - 1, damagedY, selectorRotation));
                            tileList.Add(new Vector3(damagedX - 1, damagedY + 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX - 1, damagedY + 2, selectorRotation));
                            tileList.Add(new Vector3(damagedX - 1, damagedY + 3, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 1, damagedY - 2, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 1, damagedY - 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 1, damagedY, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 1, damagedY + 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 1, damagedY + 2, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 1, damagedY + 3, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 2, damagedY - 2, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 2, damagedY - 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 2, damagedY, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 2, damagedY + 1, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 2, damagedY + 2, selectorRotation));
                            tileList.Add(new Vector3(damagedX + 2, damagedY + 3, selectorRotation));
                        }

                        foreach (Vector3 item in tileList) {
                            // Each tile gets its own copy of the footprint, so clearing tileList
                            // on a later rebuild does not alter tiles already placed. Every tile
                            // is set to become the structure type read from the master at the
                            // picked tile.
                            EnemyShip.GetComponent<Tiles>().tiles[(int)item.x, (int)item.y].structureParts = new List<Vector3>(tileList);
                            EnemyShip.GetComponent<Tiles>().tiles[(int)item.x, (int)item.y].toBecome = EnemyShip.GetComponent<Structures>().structure[0].masterReference.GetComponent<Tiles>().tiles[damagedX, damagedY].structureType;

                            // HullCorner and MiniEngine are textured with the flag set to true;
                            // other structures with false.
                            if (EnemyShip.GetComponent<Tiles>().tiles[(int)item.x, (int)item.y].toBecome == "HullCorner" ||
                                EnemyShip.GetComponent<Tiles>().tiles[(int)item.x, (int)item.y].toBecome == "MiniEngine") {

                                EnemyShip.GetComponent<Tiles>().updateTexture((int)item.x, (int)item.y, true, "place structure:cnr, miniEngine");
                            }
                            else {
                                EnemyShip.GetComponent<Tiles>().updateTexture((int)item.x, (int)item.y, false, "place structure");
                            }
                        }
                        // One job is queued for the picked tile, not one per footprint tile.
                        GetComponent<ManagerJobs>().addJob(damagedX, damagedY, EnemyShip);
                    }
                    // All tile changes of this tick reach the mesh in a single rebuild.
                    EnemyShip.GetComponent<Tiles>().updateTileMesh("All");
                }


                // attack player if hostile
                if (enemyHostile) {
                    // checkCurrentTargets runs first so the weapons started next aim at a current
                    // target.
                    checkCurrentTargets();
                    shootAtPlayer();
                }

                // Counts ticks toward the random leave thresholds below; at most one of these
                // outcomes is chosen per tick.
                enemyActionsCounter++;
                // Game over sends the ship away on the next tick.
                if (GetComponent<ManagerOptions>().GameOver) {
                    EnemyShip.GetComponent<Structures>().structure[0].convincedToLeave = true;
                }
                else if (crewAlive() == false &&
                    GetComponent<ManagerOptions>().loadEnemyCrew &&
                    GetComponent<ManagerOptions>().enemyShipsCanLeave) {
                    // With enemy crew enabled and leaving allowed, a ship whose crew are all dead
                    // destroys itself; crewAlive is also false for an empty crew list.
                    EnemyShip.GetComponent<Structures>().structure[0].convincedToSelfDestruct = true;
                    GetComponent<ManagerParticles>().createCrewNotification("ShipSelfDestructing");
                }
				else if (enemyActionsCounter > UnityEngine.Random.Range(15, 22) && 
                    EnemyShip.GetComponent<Structures>().structure[0].convincedToSelfDestruct == false && 
                    EnemyShip.GetComponent<Structures>().structure[0].convincedToLeave == false && 
                    enemyHostile == false 
                    && GetComponent<ManagerOptions>().enemyShipsCanLeave 
                    && atLeastOneValidEnemyEngine()
                    ) {

                    // A peaceful ship leaves once the tick count exceeds a threshold re-rolled
                    // every tick from 15 to 21 (the int upper bound is exclusive), so the earliest
                    // is tick 16, about 80 seconds in, but only while it has a powered engine.
                    EnemyShip.GetComponent<Structures>().structure[0].convincedToLeave = true;
                    GetComponent<ManagerParticles>().createCrewNotification("ShipLeaving");


                }
				else if (enemyActionsCounter > UnityEngine.Random.Range(40, 50) && 
                    EnemyShip.GetComponent<Structures>().structure[0].convincedToSelfDestruct == false && 
                    EnemyShip.GetComponent<Structures>().structure[0].convincedToLeave == false && 
                    GetComponent<ManagerOptions>().enemyShipsCanLeave) {
                    // Any ship, hostile or not, leaves once the count exceeds a threshold
                    // re-rolled from 40 to 49, the earliest being tick 41, with no engine check.
                    EnemyShip.GetComponent<Structures>().structure[0].convincedToLeave = true;
                    GetComponent<ManagerParticles>().createCrewNotification("ShipLeaving");
                }
            }
            // Every branch, including the one-frame yields above, ends with this wait.
            yield return new WaitForSeconds(enemyActionsRepeatTime);
        }
    }

    /// <summary>
    /// Counts one shot per call and keeps the current target until it is gone, was never set, or
    /// has taken more calls than its tile HP plus a random 1 to 9. Example: a target tile with
    /// tileHP 6 and a roll of 3 is replaced once the count exceeds 9, the tenth call after it was
    /// picked.
    /// </summary>
    void checkCurrentTargets() {
        EnemyShip.GetComponent<Structures>().structure[0].enemyTargetNumberOfShots++;
        
        if (EnemyShip.GetComponent<Structures>().structure[0].enemyCurrentTarget == nullVector2) {
            print("pickNewTargetToShootAt: no target");
            pickNewTargetToShootAt();
        }
        else {

            checkTargetX = (int)EnemyShip.GetComponent<Structures>().structure[0].enemyCurrentTarget.x;
            checkTargetY = (int)EnemyShip.GetComponent<Structures>().structure[0].enemyCurrentTarget.y;

            // A target is dropped when its player tile is gone or, under the Structure strategy,
            // when the structure on it is gone; Floor and Anything targets only need the tile.
            if (TileMap.GetComponent<Tiles>().tiles[checkTargetX, checkTargetY].tileType == null ||
                EnemyShip.GetComponent<Structures>().structure[0].enemyTargetStrategy == "Structure" &&
                TileMap.GetComponent<Tiles>().tiles[checkTargetX, checkTargetY].structureType == null) {
                print("pickNewTargetToShootAt: structure/tile destroyed");
                pickNewTargetToShootAt();
            }
            else if (EnemyShip.GetComponent<Structures>().structure[0].enemyTargetNumberOfShots >
                    TileMap.GetComponent<Tiles>().tiles[checkTargetX, checkTargetY].tileHP +
                    UnityEngine.Random.Range(1, 10)) {
                print("pickNewTargetToShootAt: shot too many times");
                pickNewTargetToShootAt();
            }
        }
    }

    /// <summary>
    /// Resets the shot count and writes enemyCurrentTarget and enemyTargetStrategy. Ships with
    /// fewer than three weapons go for a structure first; others do so when Random.Range(0, 10) is
    /// 4 or more, six times in ten, and otherwise go to the floor fallback.
    /// </summary>
    void pickNewTargetToShootAt() {
        EnemyShip.GetComponent<Structures>().structure[0].enemyTargetNumberOfShots = 0;
        if (EnemyShip.GetComponent<Structures>().structure[0].allWeaponsList.Count < 3 ||
            UnityEngine.Random.Range(0, 10) >= 4) {
                possibleTargetTypes.Clear();
            // Each structure category present on the player ship adds its type name once.
            if (TileMap.GetComponent<Structures>().structure[0].cpuList.Count > 0){
                possibleTargetTypes.Add("CPU");
            }
            if (TileMap.GetComponent<Structures>().structure[0].cpuPanelList.Count > 0) {
                possibleTargetTypes.Add("CPUPanel");
            }
            if (TileMap.GetComponent<Structures>().structure[0].SsolarList.Count > 0) {
                possibleTargetTypes.Add("SSolar");
            }
            if (TileMap.GetComponent<Structures>().structure[0].MsolarList.Count > 0) {
                possibleTargetTypes.Add("MSolar");
            }
            if (TileMap.GetComponent<Structures>().structure[0].SreactorList.Count > 0) {
                possibleTargetTypes.Add("SReactor");
            }
            if (TileMap.GetComponent<Structures>().structure[0].MreactorList.Count > 0) {
                possibleTargetTypes.Add("MReactor");
            }
            if (TileMap.GetComponent<Structures>().structure[0].LreactorList.Count > 0) {
                possibleTargetTypes.Add("LReactor");
            }
            if (TileMap.GetComponent<Structures>().structure[0].SheatVentList.Count > 0) {
                possibleTargetTypes.Add("SHeatVent");
            }
            if (TileMap.GetComponent<Structures>().structure[0].MheatVentList.Count > 0) {
                possibleTargetTypes.Add("MHeatVent");
            }
            if (TileMap.GetComponent<Structures>().structure[0].doorList.Count > 0) {
                possibleTargetTypes.Add("Door");
            }
            // One more name taken from a random powered player structure; it may repeat a category
            // already listed, giving that category two entries in the draw.
            if (TileMap.GetComponent<Structures>().structure[0].allPoweredStructuresList.Count > 0) {

                // add one more entry at random
                int r = UnityEngine.Random.Range(0, TileMap.GetComponent<Structures>().structure[0].allPoweredStructuresList.Count);
                int xx = (int)TileMap.GetComponent<Structures>().structure[0].allPoweredStructuresList[r].x;
                int yy = (int)TileMap.GetComponent<Structures>().structure[0].allPoweredStructuresList[r].y;

                possibleTargetTypes.Add(TileMap.GetComponent<Tiles>().tiles[xx,yy].structureType);
            }

            if (possibleTargetTypes.Count > 0){
                EnemyShip.GetComponent<Structures>().structure[0].enemyTargetStrategy = "Structure";
                var pickitem = possibleTargetTypes[UnityEngine.Random.Range(0, possibleTargetTypes.Count)];
                // Picks a random type name, then a random position among the player's structures
                // of that type via allStructuresOfType.
                EnemyShip.GetComponent<Structures>().structure[0].enemyCurrentTarget =
                    TileMap.GetComponent<Structures>().allStructuresOfType(pickitem)
                    [UnityEngine.Random.Range(0, 
                        TileMap.GetComponent<Structures>().allStructuresOfType(pickitem).Count)];
                print("Enemy targeting: " + pickitem);
                return;
            }
        }
        // Reached when no structure type was listed or the structure roll failed: aim at a player
        // floor tile, or at any player tile if there is no floor.
        if (TileMap.GetComponent<Structures>().structure[0].floorList.Count > 0){
            EnemyShip.GetComponent<Structures>().structure[0].enemyTargetStrategy = "Floor";
            EnemyShip.GetComponent<Structures>().structure[0].enemyCurrentTarget =
                                TileMap.GetComponent<Structures>().structure[0].floorList
                                [UnityEngine.Random.Range(0, TileMap.GetComponent<Structures>().structure[0].floorList.Count - 1)];
            print("Enemy targeting floor");
        }
        else{
            EnemyShip.GetComponent<Structures>().structure[0].enemyTargetStrategy = "Anything";
            EnemyShip.GetComponent<Structures>().structure[0].enemyCurrentTarget =
                                TileMap.GetComponent<Structures>().structure[0].allTilesList
                                [UnityEngine.Random.Range(0, TileMap.GetComponent<Structures>().structure[0].allTilesList.Count - 1)];
            print("Enemy targeting anything");
        }
    }


    /// <summary>
    /// Every enemyActionsDoorCheckTime seconds walks the enemy ship's doors. A door in mode 1 whose
    /// tile has a leak value and a path to a leak is set to mode 2; a door in mode 2 is set to mode
    /// 1 when one side is leak-free with powered life support and the opposite side is not venting.
    /// Changes go through updateEnemyDoorCR after a short random delay.
    /// </summary>
    IEnumerator enemyActionsDoorCheck()
    {
        enemyActionsDoorCheckTime = 5f;
        yield return new WaitForSeconds(enemyActionsDoorCheckTime);
        while (true) {
            // Idle while no enemy is active or once it is leaving.
            if (enemyShipActive && EnemyShip.GetComponent<Structures>().structure[0].convincedToLeave == false) {
                // check doors
                List<Vector2> doors = new List<Vector2>(EnemyShip.GetComponent<Structures>().structure[0].doorList);
                // Iterates a copy of doorList, so the loop is unaffected if the ship's list
                // changes during the waits inside it.
                foreach (Vector2 door in doors) {
                    doorCheckX = (int)door.x;
                    doorCheckY = (int)door.y;

                    if (EnemyShip.GetComponent<Tiles>().tiles[doorCheckX, doorCheckY].structureMode == 1) {
                        // door in vent mode

                        // check if a leak is nearby, if so then close
                        if (EnemyShip.GetComponent<Tiles>().tiles[doorCheckX, doorCheckY].leakValue > 0 &&
                            EnemyShip.GetComponent<Structures>().structure[0].leaks.Count > 0 &&
                            isPathPossibleFromDoorToLeakSource(doorCheckX, doorCheckY)) {

                            // All three must hold: the door tile has a leak value, the ship has
                            // recorded leaks, and A* finds a route from the door to one of them.
                            StartCoroutine(updateEnemyDoorCR(doorCheckX, doorCheckY, 2));
                        }
                    }
                    else if (EnemyShip.GetComponent<Tiles>().tiles[doorCheckX, doorCheckY].structureMode == 2) {
                        // door in, maybe vent mode

                        if (leakFreeAndWorkingLifeSupport(doorCheckX + 1, doorCheckY) &&
                            isNotVenting(doorCheckX - 1, doorCheckY)) {

                            // Directions are tried in the order +x, -x, +y, -y, each pairing a
                            // side that needs working life support with the opposite side that
                            // must not reach a leak source; the first match switches the door and
                            // the rest are skipped.
                            StartCoroutine(updateEnemyDoorCR(doorCheckX, doorCheckY, 1));
                        }
                        else if (leakFreeAndWorkingLifeSupport(doorCheckX - 1, doorCheckY) &&
                            isNotVenting(doorCheckX + 1, doorCheckY)) {

                            StartCoroutine(updateEnemyDoorCR(doorCheckX, doorCheckY, 1));
                        }
                        else if (leakFreeAndWorkingLifeSupport(doorCheckX, doorCheckY + 1) &&
                            isNotVenting(doorCheckX, doorCheckY - 1)) {

                            StartCoroutine(updateEnemyDoorCR(doorCheckX, doorCheckY, 1));
                        }
                        else if (leakFreeAndWorkingLifeSupport(doorCheckX, doorCheckY - 1) &&
                            isNotVenting(doorCheckX, doorCheckY + 1)) {

                            StartCoroutine(updateEnemyDoorCR(doorCheckX, doorCheckY, 1));
                        }
                        // Waits 3 / door count seconds after each mode 2 door, spreading those
                        // checks over about three seconds; with 6 doors that is 0.5 seconds each.
                        // doors.Count is at least 1 inside the loop.
                        yield return new WaitForSeconds(3f / doors.Count);
                    }
                }
            }
            yield return new WaitForSeconds(enemyActionsDoorCheckTime);
        }
    }

    int enemyRepowerTileCheckX;
    int enemyRepowerTileCheckY;

    /// <summary>
    /// Every 0.1 seconds advances an index through the enemy's allTilesList, wrapping to 0 at the
    /// last position, and powers the structure there if it is unpowered and can be powered. A ship
    /// of 200 tiles is swept in about 20 seconds.
    /// </summary>
    IEnumerator enemyRepowerTileCheck() {
        yield return new WaitForSeconds(enemyActionsDoorCheckTime);
        var tileIndex = 0;
        while (true) {
            if (enemyShipActive && EnemyShip.GetComponent<Structures>().structure[0].convincedToLeave == false && EnemyShip.GetComponent<Structures>().structure[0].allTilesList.Count > 0) {
                if (tileIndex >= EnemyShip.GetComponent<Structures>().structure[0].allTilesList.Count - 1) {
                    tileIndex = 0;
                }
                else {
                    tileIndex++;
                }

                if (EnemyShip.GetComponent<Structures>().structure[0].allTilesList.Count - 1 > tileIndex) {
                    enemyRepowerTileCheckX = (int)EnemyShip.GetComponent<Structures>().structure[0].allTilesList[tileIndex].x;
                    enemyRepowerTileCheckY = (int)EnemyShip.GetComponent<Structures>().structure[0].allTilesList[tileIndex].y;

                    // A tile needs a structure, must be unpowered, and its type must be powerable
                    // before powerStructure is called.
                    if (EnemyShip.GetComponent<Tiles>().tiles[enemyRepowerTileCheckX, enemyRepowerTileCheckY].structureType != null &&
                        !EnemyShip.GetComponent<Tiles>().tiles[enemyRepowerTileCheckX, enemyRepowerTileCheckY].isPowered &&
                        EnemyShip.GetComponent<Structures>().isStructurePowerable(EnemyShip.GetComponent<Tiles>().tiles[enemyRepowerTileCheckX, enemyRepowerTileCheckY].structureType)
                        ) {
                        EnemyShip.GetComponent<Structures>().powerStructure(enemyRepowerTileCheckX,
                            enemyRepowerTileCheckY,
                            EnemyShip.GetComponent<Tiles>().tiles[enemyRepowerTileCheckX,
                            enemyRepowerTileCheckY].structureType,
                            true,
                            "eship repower");
                    }
                }

            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// True only when the tile is Floor, not itself a leak source, no reachable tile has a leak
    /// value, and at least one reachable SLifeSupport is powered. A leak anywhere in the reachable
    /// area returns false at once.
    /// </summary>
    bool leakFreeAndWorkingLifeSupport(int ix, int iy) {
        foundLifeSupport = false;
        if (EnemyShip.GetComponent<Tiles>().tiles[ix, iy].tileType != "Floor") {
            return false;
        }
        if (EnemyShip.GetComponent<Tiles>().tiles[ix, iy].isLeakSource) {
            return false;
        }
        // reachableTiles returns the shared tempList; this loop finishes or returns before
        // anything else refills it.
        foreach (Vector2 tile in reachableTiles(ix, iy)) {
            if (EnemyShip.GetComponent<Tiles>().tiles[(int)tile.x, (int)tile.y].structureType == "SLifeSupport" &&
                EnemyShip.GetComponent<Tiles>().tiles[(int)tile.x, (int)tile.y].isPowered
                ) {
                foundLifeSupport = true;
            }
            if (EnemyShip.GetComponent<Tiles>().tiles[(int)tile.x, (int)tile.y].leakValue > 0) {
                return false;
            }
        }

        if (foundLifeSupport) {
            return true;
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// True when the tile is Floor and neither it nor any tile reachable from it is a leak source.
    /// </summary>
    bool isNotVenting(int ix, int iy) {
        if (EnemyShip.GetComponent<Tiles>().tiles[ix, iy].tileType != "Floor") {
            return false;
        }
        if (EnemyShip.GetComponent<Tiles>().tiles[ix, iy].isLeakSource) {
            return false;
        }
        foreach (Vector2 tile in reachableTiles(ix, iy)) {
            if (EnemyShip.GetComponent<Tiles>().tiles[(int)tile.x, (int)tile.y].isLeakSource) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Tries each recorded leak in turn and stops at the first one reachable from the door.
    /// </summary>
    bool isPathPossibleFromDoorToLeakSource(int doorx, int doory) {
        foreach (Vector2 leak in EnemyShip.GetComponent<Structures>().structure[0].leaks) {
            // Grid positions become world points at cell centres: x + 0.5 + ship x, height 10, y +
            // 0.5 + ship z - 1; reachableTiles inverts the same offsets.
            if (isPathPossible(
                new Vector3(doorx + 0.5f + EnemyShip.transform.position.x, 10f, doory + 0.5f + (EnemyShip.transform.position.z - 1f)),
                new Vector3(leak.x + 0.5f + EnemyShip.transform.position.x, 10f, leak.y + 0.5f + (EnemyShip.transform.position.z - 1f)))) {

                return true;
            }
        }
        return false;
    }
       
    /// <summary>
    /// Uses the A* Pathfinding Project: the origin snaps to the nearest node the default constraint
    /// allows, the target to the nearest node of any kind, and PathUtilities.IsPathPossible then
    /// tests whether both lie in one connected area. False if either lookup finds no node.
    /// </summary>
    bool isPathPossible(Vector3 origin, Vector3 possible) {
        NNInfo n1 = AstarPath.active.GetNearest(origin, NNConstraint.Default);
        NNInfo n2 = AstarPath.active.GetNearest(possible, NNConstraint.None);
        if (n1.node != null && n2.node != null && PathUtilities.IsPathPossible(n1.node, n2.node)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Flood-fills from the node nearest the tile with GetReachableNodes (tag mask -1, all tags)
    /// and turns each node back into grid indices by subtracting the ship offset and truncating.
    /// Example with the ship at x 100, z 50: tile (3, 4) maps to world (103.5, 53.5), which maps
    /// back to 3.5 and 4.5, truncated to (3, 4).
    /// </summary>
    List<Vector2> reachableTiles(int ix, int iy) {
        tempList.Clear();
        NNInfo n1 = AstarPath.active.GetNearest(new Vector3(ix + 0.5f + EnemyShip.transform.position.x, 10f, iy + 0.5f + (EnemyShip.transform.position.z - 1f)), NNConstraint.Default);
        if (n1.node != null) {

            List<GraphNode> result = PathUtilities.GetReachableNodes(n1.node, -1);
            foreach (GraphNode node in result) {
                tempV3 = (Vector3)node.position;
                // The parameters are reused as scratch for each converted node position.
                ix = (int)(tempV3.x -EnemyShip.transform.position.x);
                iy = (int)(tempV3.z - (EnemyShip.transform.position.z-1f));
                tempList.Add(new Vector2(ix,iy));
            }
        }
        return tempList;
    }

    /// <summary>
    /// After a random 0.1 to 0.5 second pause sets the door mode and re-textures it; for mode 1 it
    /// also calls updateLeakBalance1, then rebuilds the structure mesh.
    /// </summary>
    IEnumerator updateEnemyDoorCR(int ix, int iy, int mode) {
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.5f));
        EnemyShip.GetComponent<Tiles>().tiles[ix, iy].structureMode = mode;
        EnemyShip.GetComponent<Tiles>().updateTexture(ix, iy, false, "update door");
        if (mode == 1){
            EnemyShip.GetComponent<Structures>().updateLeakBalance1(ix, iy);
        }
        EnemyShip.GetComponent<Tiles>().updateTileMesh("Structure");
    }

    /// <summary>
    /// True at the first powered structure that is a weapon or an engine of any size; false for a
    /// ship with neither.
    /// </summary>
    bool weaponsEngineCheck()
    {
        foreach (Vector2 structure in EnemyShip.GetComponent<Structures>().structure[0].allPoweredStructuresList)
        {
            structureType = EnemyShip.GetComponent<Tiles>().tiles[(int)structure.x, (int)structure.y].structureType;
            if (GetComponent<MouseUI>().isWeapon((int)structure.x, (int)structure.y, EnemyShip,false) || structureType == "MiniEngine" || structureType == "SEngine" || structureType == "MEngine" || structureType == "LEngine")
            {
                if (EnemyShip.GetComponent<Tiles>().tiles[(int)structure.x, (int)structure.y].isPowered)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True if any enemy crew member is not dead; false for an empty crew list.
    /// </summary>
    bool crewAlive() {
        foreach (GameObject crew in EnemyShip.GetComponent<Crew>().crewList) {
            if (crew.GetComponent<AI>().isDead == false) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Scans the engine lists from smallest to largest and returns true at the first powered
    /// engine.
    /// </summary>
    bool atLeastOneValidEnemyEngine(){
        foreach (Vector2 structure in EnemyShip.GetComponent<Structures>().structure[0].MiniengineList) {
            if (EnemyShip.GetComponent<Tiles>().tiles[(int)structure.x, (int)structure.y].isPowered) {
                return true;
            }
        }
        foreach (Vector2 structure in EnemyShip.GetComponent<Structures>().structure[0].SengineList) {
            if (EnemyShip.GetComponent<Tiles>().tiles[(int)structure.x, (int)structure.y].isPowered) {
                return true;
            }
        }
        foreach (Vector2 structure in EnemyShip.GetComponent<Structures>().structure[0].MengineList) {
            if (EnemyShip.GetComponent<Tiles>().tiles[(int)structure.x, (int)structure.y].isPowered) {
                return true;
            }
        }
        foreach (Vector2 structure in EnemyShip.GetComponent<Structures>().structure[0].LengineList) {
            if (EnemyShip.GetComponent<Tiles>().tiles[(int)structure.x, (int)structure.y].isPowered) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Reads the master parts list at the damagedX and damagedY fields, which the repair loop sets
    /// to the entry being checked, and returns false if any of those parts on the enemy ship is
    /// below full HP or burning.
    /// </summary>
    bool allStructurePartsGoodStatus(int x, int y) {
        goodStatus = true;
        foreach (Vector3 structure in EnemyShip.GetComponent<Structures>().structure[0].masterReference.GetComponent<Tiles>().tiles[damagedX, damagedY].structureParts) {
            if (EnemyShip.GetComponent<Tiles>().tiles[(int)structure.x, (int)structure.y].tileHP < EnemyShip.GetComponent<Tiles>().tiles[(int)structure.x, (int)structure.y].tileHPMax ||
            EnemyShip.GetComponent<Tiles>().tiles[(int)structure.x, (int)structure.y].fireValue > 0) {
                goodStatus = false;
            }
        }
        return goodStatus;
    }

    /// <summary>
    /// Prepares AI state whenever an enemy ship loads: restores the saved tick count, decodes
    /// relationship digits, rolls hostility once per ship, then applies it to the relationship
    /// label and notifications and builds trade and communication buttons.
    /// </summary>
    void setupEnemyAI(){
        print("Initiating enemy AI");
        // Restoring the saved count lets a reloaded visit continue toward its leave threshold.
        enemyActionsCounter = EnemyShip.GetComponent<Structures>().structure[0].enemyActionsCounter;

        // Reloads the relationship digits for the current seed stage, replacing any cached string.
        seedEnemyRelationshipVariables = TileMap.GetComponent<Structures>().structure[0].seedEnemyRelationshipVariables[TileMap.GetComponent<Structures>().structure[0].seedStage];
        setupRelationshipCache();

        // setup once at beginning only
        if (EnemyShip.GetComponent<Structures>().structure[0].hasEnemyBeenSetUp == false) {

            // First-time setup, guarded by hasEnemyBeenSetUp on the enemy structure, so the
            // hostility rolled here stays fixed for that ship across reloads.
            enemyActionsCounter = 0;
            enemyEscapeCounter = 0;
            enemyScanCounter = 0;
            if (GetComponent<ManagerOptions>().enemiesCanBeHostile){
                // Hostile only when options allow it, aggression is 6 or more and the ship has a
                // weapon; since 0 becomes 5, digits 6 to 9 make four in ten armed ships hostile.
                if (enemyAggression >= 6 && 
                    EnemyShip.GetComponent<Structures>().structure[0].allWeaponsList.Count > 0){
                    EnemyShip.GetComponent<Structures>().structure[0].isEnemyHostile = true;
                }
                else{
                    EnemyShip.GetComponent<Structures>().structure[0].isEnemyHostile = false;
                }
            }
            else{
                EnemyShip.GetComponent<Structures>().structure[0].isEnemyHostile = false;
            }

            EnemyShip.GetComponent<Structures>().structure[0].hasEnemyBeenSetUp = true;
        }

        // The stored hostility is applied on every load, not only the first.
        if (EnemyShip.GetComponent<Structures>().structure[0].isEnemyHostile){
            setEnemyToHostile();


        }else{
            enemyHostile = false;
            targetRelationshipText.GetComponent<Text>().text = "Neutral";

            targetRelationshipText.GetComponent<Text>().color = Color.white;
            GetComponent<ManagerParticles>().createCrewNotification("ShipPassive");
        }

        // Trade offers are built only for a peaceful ship that is not leaving; communications are
        // refreshed in every case.
        if (EnemyShip.GetComponent<Structures>().structure[0].convincedToLeave == false && 
            EnemyShip.GetComponent<Structures>().structure[0].isEnemyHostile == false){
            setupTargetInteractions();
        }
        updateCommunications();
    }


    /// <summary>
    /// Turns the current enemy hostile, for example after a failed threat. Clearing
    /// enemyCurrentTarget makes checkCurrentTargets pick a new target, and the ship fires at once
    /// unless it is leaving. All trade offers are removed, bribeFail1 is set and the threaten
    /// button returns to the pool.
    /// </summary>
    public void setEnemyToHostile(){
        GetComponent<ManagerParticles>().createCrewNotification("ShipHostile");
        EnemyShip.GetComponent<Structures>().structure[0].enemyCurrentTarget = nullVector2;
        EnemyShip.GetComponent<Structures>().structure[0].isEnemyHostile = true;
        enemyHostile = true;
        if (EnemyShip.GetComponent<Structures>().structure[0].convincedToLeave == false){
            checkCurrentTargets();
            shootAtPlayer();
        }
        targetRelationshipText.GetComponent<Text>().text = "Hostile";

        targetRelationshipText.GetComponent<Text>().color = Color.red;

        // destroy tradeoffers
        resetTradeStatus();
        // Set here on every switch to hostile.
        EnemyShip.GetComponent<Structures>().structure[0].bribeFail1 = true;
        if (targetCommunicationsThreaten != null) {
            PoolingSystemExtensions.DestroyAPS(targetCommunicationsThreaten);
            targetCommunicationsThreaten = null;
        }
    }

    /// <summary>
    /// Copies the current stage's trade seed strings, then for resource indices 0 Crew, 1 Metal, 2
    /// Silicon, 3 Gold, 4 Water and 5 Food creates a pooled offer unless the player already
    /// accepted it, or its chance digit is below 4 and the index is not mandatory.
    /// </summary>
    void setupTargetInteractions(){
        seedTradeOfferChance = TileMap.GetComponent<Structures>().structure[0].seedTradeOfferChance[TileMap.GetComponent<Structures>().structure[0].seedStage];
        // Characters 6 and 7 of the eight-digit chance string name resource indices offered
        // regardless of their chance digit; values 6 to 9 match no resource.
        seedTradeMandatory1 = int.Parse(seedTradeOfferChance.ToString()[6].ToString());
        seedTradeMandatory2 = int.Parse(seedTradeOfferChance.ToString()[7].ToString());

        seedTradeBuySell = TileMap.GetComponent<Structures>().structure[0].seedTradeBuySell[TileMap.GetComponent<Structures>().structure[0].seedStage];

        seedTradeAmountOffered1 = TileMap.GetComponent<Structures>().structure[0].seedTradeAmountOffered1[TileMap.GetComponent<Structures>().structure[0].seedStage];
        seedTradeAmountOffered2 = TileMap.GetComponent<Structures>().structure[0].seedTradeAmountOffered2[TileMap.GetComponent<Structures>().structure[0].seedStage];
        seedTradeAmountOffered3 = TileMap.GetComponent<Structures>().structure[0].seedTradeAmountOffered3[TileMap.GetComponent<Structures>().structure[0].seedStage];

        seedTradePriceModifier = TileMap.GetComponent<Structures>().structure[0].seedTradePriceModifier[TileMap.GetComponent<Structures>().structure[0].seedStage];

        if (enemyHostile == false){
			// Example chance string 52374813: mandatory indices 1 and 3. Crew (5), Gold (7), Water
			// (4) and Food (8) pass on their digit, Metal (2) passes as mandatory, and Silicon (3)
			// is skipped.
			for (int i=0; i<6; i++){
                if ((i == 0 && TileMap.GetComponent<Structures>().structure[0].hasPlayerAcceptedTrade0) ||
                    (i == 1 && TileMap.GetComponent<Structures>().structure[0].hasPlayerAcceptedTrade1) ||
                    (i == 2 && TileMap.GetComponent<Structures>().structure[0].hasPlayerAcceptedTrade2) ||
                    (i == 3 && TileMap.GetComponent<Structures>().structure[0].hasPlayerAcceptedTrade3) ||
                    (i == 4 && TileMap.GetComponent<Structures>().structure[0].hasPlayerAcceptedTrade4) ||
                    (i == 5 && TileMap.GetComponent<Structures>().structure[0].hasPlayerAcceptedTrade5)
                    ){

                    continue;
                }
				// For index 1 with a chance digit of 9 the low-chance test is skipped; in every
				// other case an offer needs a digit of 4 or more or a mandatory index.
				if (i != 1 || int.Parse(seedTradeOfferChance.ToString()[i].ToString()) != 9) {
					if (int.Parse(seedTradeOfferChance.ToString()[i].ToString()) < 4 && seedTradeMandatory1 != i && seedTradeMandatory2 != i) {
						continue;
					}
				}
				string type = "Crew";
				if (i == 1) {
					type = "Metal";
				}
				else if (i == 2) {
					type = "Silicon";
				}
				else if (i == 3) {
					type = "Gold";
				}
				else if (i == 4) {
					type = "Water";
				}
				else if (i == 5) {
					type = "Food";
                }
                // A buy/sell digit below 5 gives a buy offer, 5 or more a sell offer.
                int buySell = int.Parse(seedTradeBuySell.ToString()[i].ToString());

                int amountOffered1 = int.Parse(seedTradeAmountOffered1.ToString()[i].ToString());
                int amountOffered2 = int.Parse(seedTradeAmountOffered2.ToString()[i].ToString());
                int amountOffered3 = int.Parse(seedTradeAmountOffered3.ToString()[i].ToString());

                // Price modifier digit times 0.2, so 0 to 1.8.
                float priceModifier = int.Parse(seedTradePriceModifier.ToString()[i].ToString()) * 0.2f;

                // A zero amount digit counts as 10, so each part is 1 to 10 and the total 3 to 30.
                if (amountOffered1 == 0) {
                    amountOffered1 = 10;
                }

                if (amountOffered2 == 0) {
                    amountOffered2 = 10;
                }

                if (amountOffered3 == 0) {
                    amountOffered3 = 10;
                }

                // Example: amount digits 3, 0 and 5 give 3 + 10 + 5 = 18 units.
                int amount = amountOffered1 + amountOffered2 + amountOffered3;
                createTradeOffer(type, buySell, amount, priceModifier, i);
			}
		}
    }

    /// <summary>
    /// Creates the pooled trade heading under the interaction panel with its localised label and a
    /// clear background.
    /// </summary>
    void createTradeTitle(){
        PoolingSystem pooling = PoolingSystem.Instance;
        targetTradeTitle = pooling.InstantiateAPS("TradeParent", targetInteractionPanel.transform.position, targetInteractionPanel.transform.rotation, targetInteractionPanel);
        targetTradeTitle.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[578]+":";
        targetTradeTitle.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        targetTradeTitle.GetComponent<Image>().color = Color.clear;
    }

    /// <summary>
    /// Builds one pooled trade button: crew sell offers use the crew prefab, everything else the
    /// generic one with its inner icon hidden. The button is named and flagged as buy or sell,
    /// given its resource icon and tint, and priced as amount times unitValue less twice the
    /// modifier.
    /// </summary>
    void createTradeOffer(string type, int buySell, int amount, float priceModifier, int number){
        PoolingSystem pooling = PoolingSystem.Instance;
        // The same threshold of 5 as tradeBuy below decides the crew prefab.
        if (type == "Crew" && buySell >= 5){
            tradeButton = pooling.InstantiateAPS("TradeOfferCrew", targetInteractionPanel.transform.position, targetInteractionPanel.transform.rotation, targetInteractionPanel);

        }
        else{
            tradeButton = pooling.InstantiateAPS("TradeOffer", targetInteractionPanel.transform.position, targetInteractionPanel.transform.rotation, targetInteractionPanel);
            tradeButton.transform.GetChild(0).GetChild(0).GetComponent<Image>().color = Color.clear;
        }
        // Button background is white at 40 percent alpha.
        tradeButton.GetComponent<Image>().color = adjustColorTransparency(Color.white, 0.4f);
        if (buySell < 5){
            tradeButton.GetComponent<TradeOffer>().tradeBuy = true;
            tradeButton.name = "TradeButtonBuy";
        }
        else{
            tradeButton.GetComponent<TradeOffer>().tradeBuy = false;
            tradeButton.name = "TradeButtonSell";
        }
        tradeButton.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;

        tradeButton.GetComponent<TradeOffer>().tradeResourceType = type;
        tradeButton.GetComponent<TradeOffer>().number = number;

        if (type == "Crew"){
            tradeButton.transform.GetChild(0).GetComponent<Image>().sprite = tradeSpriteCrew;
            tradeButton.transform.GetChild(0).GetComponent<Image>().color = Color.white;
            // Crew offers are always for one person, replacing the seeded amount.
            amount = 1;
            unitValue = crewValue;
        }
        else if (type == "Metal"){
            tradeButton.transform.GetChild(0).GetComponent<Image>().sprite = tradeSpriteMetal;
            // Metal, silicon and gold icons take the resource colour from ManagerResources
            // brightened by 1.3.
            tradeButton.transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(GetComponent<ManagerResources>().resourceMetal, 1.3f);
            unitValue = metalValue; 
        }
        else if (type == "Silicon"){
            tradeButton.transform.GetChild(0).GetComponent<Image>().sprite = tradeSpriteMetal;
            tradeButton.transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(GetComponent<ManagerResources>().resourceSilicon, 1.3f);
            unitValue = siliconValue;
        }
        else if (type == "Gold"){
            tradeButton.transform.GetChild(0).GetComponent<Image>().sprite = tradeSpriteMetal;
            tradeButton.transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(GetComponent<ManagerResources>().resourceGold, 1.3f);
            unitValue = goldValue;
        }
        else if (type == "Water"){
            tradeButton.transform.GetChild(0).GetComponent<Image>().sprite = tradeSpriteWater;
            // Water is tinted with the player structure's water cooler colour, food with its plant
            // colour.
            tradeButton.transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureWaterCoolerModeColor, 1f);
            unitValue = waterValue;
        }
        else if (type == "Food"){
            tradeButton.transform.GetChild(0).GetComponent<Image>().sprite = tradeSpriteFoodBG;
            tradeButton.transform.GetChild(0).GetComponent<Image>().color = Color.white;
            tradeButton.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = tradeSpriteFood;
            tradeButton.transform.GetChild(0).GetChild(0).GetComponent<Image>().color = adjustColorTransparency(TileMap.GetComponent<Structures>().structure[0].structurePlantColor, 1f);
            unitValue = foodValue;
        }

        tradeButton.GetComponent<TradeOffer>().tradeAmount = amount;

        if (type == "Crew"){
            // Crew modifiers are scaled by 10: a digit of 4 gives 0.8, then 8, so one crew costs
            // 800 - 16 = 784.
            priceModifier *= 10;
        }
        // Example for Metal: 18 units with a modifier digit of 4 (0.8) cost round(18 x (12 - 1.6))
        // = round(187.2) = 187 credits.
        tradeButton.GetComponent<TradeOffer>().tradeTotalPrice = (int)Mathf.Round(amount * (unitValue - (priceModifier * 2)));

        // percentage from offers is reduced if "buying" from the player, effectively they will sell you things cheaper than they buy things
        if (tradeButton.GetComponent<TradeOffer>().tradeBuy == false){
            // On a sell offer that 187 becomes round(187 x 0.65) = 122, and 784 for one crew
            // becomes 510.
            tradeButton.GetComponent<TradeOffer>().tradeTotalPrice = (int)Mathf.Round(tradeButton.GetComponent<TradeOffer>().tradeTotalPrice *0.65f);
        }

        // Pushes the resource, amount and price into the button's display.
        tradeButton.GetComponent<TradeOffer>().updateValues();
    }

    /// <summary>
    /// Rebuilds the threaten and bribe buttons from current state: existing ones have their
    /// tooltips cleared and return to the pool, then each is recreated only if it still applies,
    /// with its credit amount in the second text child.
    /// </summary>
    void updateCommunications() {
        if (targetCommunicationsTitle != null) {
            PoolingSystemExtensions.DestroyAPS(targetCommunicationsTitle);
            targetCommunicationsTitle = null;
        }
        if (targetCommunicationsThreaten != null) {
            GetComponent<MouseUI>().clearAllChildrenToolTip(targetCommunicationsBribe);
            targetCommunicationsThreaten.GetComponent<MouseUI>().exitToolTip();
            PoolingSystemExtensions.DestroyAPS(targetCommunicationsThreaten);
            targetCommunicationsThreaten = null;
        }
        if (targetCommunicationsBribe != null) {
            GetComponent<MouseUI>().clearAllChildrenToolTip(targetCommunicationsBribe);
            PoolingSystemExtensions.DestroyAPS(targetCommunicationsBribe);
            targetCommunicationsBribe = null;
        }

        PoolingSystem pooling = PoolingSystem.Instance;

        // threaten if needed
        if (EnemyShip.GetComponent<Structures>().structure[0].convincedToLeave == false &&
        EnemyShip.GetComponent<Structures>().structure[0].beenThreatened == false &&
        enemyHostile == false &&
        EnemyShip.GetComponent<Structures>().structure[0].allWeaponsList.Count > 0)
        {
            // Threaten is offered to a peaceful armed ship that is not leaving and has not been
            // threatened; executeThreaten sets beenThreatened, so it is offered once per ship.
            targetCommunicationsThreaten = pooling.InstantiateAPS("CommunicationsButton", targetInteractionPanel.transform.position, targetInteractionPanel.transform.rotation, targetInteractionPanel);
            targetCommunicationsThreaten.name = "ThreatenButton";
            targetCommunicationsThreaten.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[61];
        }

        // bribe if needed
        if (EnemyShip.GetComponent<Structures>().structure[0].convincedToLeave == false &&
        EnemyShip.GetComponent<Structures>().structure[0].bribeFail2 == false &&
        EnemyShip.GetComponent<Structures>().structure[0].allWeaponsList.Count > 0)
        {
            // Bribe is offered to an armed ship that is not leaving until bribeFail2 is set, which
            // executeBribe does when the ship is hostile.
            targetCommunicationsBribe = pooling.InstantiateAPS("CommunicationsButton", targetInteractionPanel.transform.position, targetInteractionPanel.transform.rotation, targetInteractionPanel);
            targetCommunicationsBribe.name = "BribeButton";
            targetCommunicationsBribe.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[63];
        }
        
        // set credit texts
        if (targetCommunicationsThreaten != null) {
            targetCommunicationsThreaten.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = "";
            // Shows the credits gained, for example + 125 for a threaten digit of 5.
            targetCommunicationsThreaten.transform.GetChild(1).GetComponent<Text>().text = "+ " + returnThreatenCredits().ToString();
        }
        if (targetCommunicationsBribe != null) {
            targetCommunicationsBribe.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = "";
            // Shows the credits paid at the price current when this refresh runs.
            targetCommunicationsBribe.transform.GetChild(1).GetComponent<Text>().text = "- " + returnBribeCredits().ToString();
        }

        // remove if not needed
        if (targetCommunicationsThreaten == null && targetCommunicationsBribe == null) {
            PoolingSystemExtensions.DestroyAPS(targetCommunicationsTitle);
            targetCommunicationsTitle = null;
        }

       
    }

    /// <summary>
    /// 25 credits per point of the threaten digit, so 25 to 225.
    /// </summary>
    private int returnThreatenCredits(){
        return 25 * enemyThreaten;
    }

    /// <summary>
    /// 20 credits per bribe point for a peaceful ship, 35 once hostile; a digit of 5 costs 100 or
    /// 175.
    /// </summary>
    private int returnBribeCredits(){
        if (enemyHostile){
            return 35 * enemyBribe;
        }
        return 20 * enemyBribe;
    }

    /// <summary>
    /// Compares the danger scores of both ships; the threat works only if the player's is strictly
    /// higher, sending the enemy away, stopping its automatic fire and paying
    /// returnThreatenCredits. A tie or lower score makes the enemy hostile. Either way the ship is
    /// marked threatened and the buttons are rebuilt.
    /// </summary>
    public void executeThreaten(){
        print("executeThreaten");
        playerLevel = returnShipDangerValue(TileMap);
        enemyLevel = returnShipDangerValue(EnemyShip);
        print("playerLevel " + playerLevel);
        print("enemyLevel " + enemyLevel);
        if (playerLevel > enemyLevel)
        {
            print("Threaten pass");
            GetComponent<ManagerAudio>().playSoundMouseSuccessButton();
            GetComponent<ManagerParticles>().createCrewNotification("ThreatenSuccess");
            GetComponent<ManagerEncounters>().resetTradeStatus();
            GetComponent<ManagerEncounters>().stopAutoFiring(EnemyShip);
            EnemyShip.GetComponent<Structures>().structure[0].convincedToLeave = true;
            GetComponent<ManagerResources>().updateCredits(returnThreatenCredits(), true);
        }
        else{
            print("Threaten fail");
            GetComponent<ManagerParticles>().createCrewNotification("ThreatenFail");
            GetComponent<ManagerAudio>().playSoundMouseErrorButton();
            setEnemyToHostile();
        }
        // Set on both outcomes, so updateCommunications no longer offers a threat to this ship.
        EnemyShip.GetComponent<Structures>().structure[0].beenThreatened = true;
        updateCommunications();
    }

    /// <summary>
    /// Pays the bribe when the ship is not already leaving and the player holds at least the
    /// current price; the enemy then leaves, stops auto firing if hostile, and the credits are
    /// deducted. Otherwise only an error sound plays.
    /// </summary>
    public void executeBribe()
    {
        print("executeBribe");
        // A hostile ship takes one bribe offer: updateCommunications drops the button after it.
        if (enemyHostile){
            EnemyShip.GetComponent<Structures>().structure[0].bribeFail2 = true;
        }
        playerLevel = returnShipDangerValue(TileMap);
        enemyLevel = returnShipDangerValue(EnemyShip);
        if (
            EnemyShip.GetComponent<Structures>().structure[0].convincedToLeave == false &&
            TileMap.GetComponent<Structures>().structure[0].credits >= returnBribeCredits()
            )
        {
            print("Bribe pass");
            GetComponent<ManagerAudio>().playSoundMouseSuccessButton();
            GetComponent<ManagerParticles>().createCrewNotification("BribeSuccess");
            GetComponent<ManagerEncounters>().resetTradeStatus();
            if (enemyHostile){
                GetComponent<ManagerEncounters>().stopAutoFiring(EnemyShip);
            }
            EnemyShip.GetComponent<Structures>().structure[0].convincedToLeave = true;
            // enemyHostile does not change between the check and here, so the deducted amount
            // equals the one tested.
            GetComponent<ManagerResources>().updateCredits(-returnBribeCredits(), true);
        }
        else
        {
            GetComponent<ManagerAudio>().playSoundMouseErrorButton();
        }
        // Rebuilds the buttons, which drops the bribe button once the ship is leaving or
        // bribeFail2 is set.
        updateCommunications();
    }

    /// <summary>
    /// Danger score: 3 per powered weapon, plus ship mass, 4 per powered shield, 2 per powered
    /// shield booster, 1 per armour piece of any size, 2 per powered armour repairer and 1 per
    /// living crew member, plus the enemy's threaten digit or a flat 5 for any other ship. Example:
    /// mass 20, two powered weapons, one powered shield, three armour, four crew and threaten 5
    /// give 20 + 6 + 4 + 3 + 4 + 5 = 42.
    /// </summary>
    private int returnShipDangerValue(GameObject ship)
    {
        int returnValue = 0;

        foreach (Vector2 weapon in ship.GetComponent<Structures>().structure[0].allWeaponsList)
        {
            if (ship.GetComponent<Tiles>().tiles[(int)weapon.x, (int)weapon.y].isPowered)
            {
                returnValue += 3;
            }
        }

        returnValue += ship.GetComponent<Structures>().structure[0].shipMass;

        foreach (Vector2 shield in ship.GetComponent<Structures>().structure[0].shieldList)
        {
            if (ship.GetComponent<Tiles>().tiles[(int)shield.x, (int)shield.y].isPowered)
            {
                returnValue += 4;
            }
        }

        foreach (Vector2 shield in ship.GetComponent<Structures>().structure[0].shieldBoostList)
        {
            if (ship.GetComponent<Tiles>().tiles[(int)shield.x, (int)shield.y].isPowered)
            {
                returnValue += 2;
            }
        }

        // Armour counts whether or not it is powered.
        returnValue += ship.GetComponent<Structures>().structure[0].SarmorList.Count;
        returnValue += ship.GetComponent<Structures>().structure[0].MarmorList.Count;
        returnValue += ship.GetComponent<Structures>().structure[0].LarmorList.Count;

        foreach (Vector2 armorRepair in ship.GetComponent<Structures>().structure[0].armorRepairerList)
        {
            if (ship.GetComponent<Tiles>().tiles[(int)armorRepair.x, (int)armorRepair.y].isPowered)
            {
                returnValue += 2;
            }
        }

        foreach (GameObject crew in ship.GetComponent<Crew>().crewList)
        {
            if (crew.GetComponent<AI>().isDead == false)
            {
                returnValue += (1);
            }
        }

        // Ships are told apart by GameObject name, so the enemy must stay named EnemyShip.
        if (ship.name == "EnemyShip")
        {
            returnValue += enemyThreaten;
        }
        else
        {
            returnValue += 5;
        }

        return returnValue;
    }

    /// <summary>
    /// Clears the six accepted-trade flags on the player structure and returns every child of the
    /// interaction panel to the pool, removing trade offers and communication buttons alike.
    /// </summary>
    public void resetTradeStatus()
    {
        TileMap.GetComponent<Structures>().structure[0].hasPlayerAcceptedTrade0 = false;
        TileMap.GetComponent<Structures>().structure[0].hasPlayerAcceptedTrade1 = false;
        TileMap.GetComponent<Structures>().structure[0].hasPlayerAcceptedTrade2 = false;
        TileMap.GetComponent<Structures>().structure[0].hasPlayerAcceptedTrade3 = false;
        TileMap.GetComponent<Structures>().structure[0].hasPlayerAcceptedTrade4 = false;
        TileMap.GetComponent<Structures>().structure[0].hasPlayerAcceptedTrade5 = false;

        // Skipped when no panel was found in Start.
        if (targetInteractionPanel != null) {
            foreach (Transform child in targetInteractionPanel.transform) {
                PoolingSystemExtensions.DestroyAPS(child.gameObject);
            }
        }
    }

    /// <summary>
    /// Makes enemyActions and setupRelationshipCache re-read the relationship digits for the next
    /// ship.
    /// </summary>
    public void resetEnemyVariables(){
        seedEnemyRelationshipVariables = null;
    }

    /// <summary>
    /// Clears the encounter flags when a warp is interrupted, so the AI loops go idle and a
    /// restarted encounterTimer keeps running.
    /// </summary>
    public void resetEncounterBoolsOnWarpInterrupt() {
        enemyShipActive = false;
        enemyShipWarping = false;
        DetectionPanel.GetComponent<MouseUI>().enemyShipActive = false;
    }

    /// <summary>
    /// Decodes digits 1 to 5 of the six-digit relationship string into aggression, bravery,
    /// strategy, threaten and bribe; digit 0 is not read. Example: 384027 gives aggression 8,
    /// bravery 4, strategy 0 replaced by 5, threaten 2 and bribe 7.
    /// </summary>
    void setupRelationshipCache(){
        if (seedEnemyRelationshipVariables == null){
            seedEnemyRelationshipVariables = TileMap.GetComponent<Structures>().structure[0].seedEnemyRelationshipVariables[TileMap.GetComponent<Structures>().structure[0].seedStage];
        }
        // TryParse leaves 0 in the field for a non-digit character, which the defaults below then
        // replace.
        int.TryParse(seedEnemyRelationshipVariables.Substring(1, 1), out enemyAggression);
        int.TryParse(seedEnemyRelationshipVariables.Substring(2, 1), out enemyBravery);
        int.TryParse(seedEnemyRelationshipVariables.Substring(3, 1), out enemyStrategy);
        int.TryParse(seedEnemyRelationshipVariables.Substring(4, 1), out enemyThreaten);
        int.TryParse(seedEnemyRelationshipVariables.Substring(5, 1), out enemyBribe);

        // forces default number if everything is set to 0
        if (enemyAggression == 0) {
            enemyAggression = 5;
        }
        if (enemyBravery == 0) {
            enemyBravery = 5;
        }
        if (enemyStrategy == 0) {
            enemyStrategy = 5;
        }
        if (enemyThreaten == 0){
            enemyThreaten = 5;
        }   
        if (enemyBribe == 0) {
            enemyBribe = 5;
        }
    }

    /// <summary>
    /// Starts one staggered firing coroutine per enemy weapon.
    /// </summary>
    public void shootAtPlayer()
    {
        foreach (Vector2 weapon in EnemyShip.GetComponent<Structures>().structure[0].allWeaponsList)
        {
            StartCoroutine(staggerWeaponFire(EnemyShip, weapon));
        }
    }

    /// <summary>
    /// Same as shootAtPlayer, using the player's weapons against the enemy.
    /// </summary>
    public void shootAtEnemy()
    {
        foreach (Vector2 weapon in TileMap.GetComponent<Structures>().structure[0].allWeaponsList)
        {
            StartCoroutine(staggerWeaponFire(TileMap, weapon));
        }
    }

    /// <summary>
    /// Fires a single weapon through the same staggered path.
    /// </summary>
    public void staggerIndividualWeapon(GameObject sourceShip, Vector2 weapon)
    {
        StartCoroutine(staggerWeaponFire(sourceShip, weapon));
    }

    /// <summary>
    /// Waits a random 3 to 6 seconds so weapons start at different moments, then, if the weapon is
    /// not already shooting and the opposing ship still has tiles, marks it auto-targeting and
    /// starts its fire loop when powered.
    /// </summary>
    IEnumerator staggerWeaponFire(GameObject sourceShip, Vector2 weapon)
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 6f));
        if (sourceShip.GetComponent<Tiles>().tiles[(int)weapon.x, (int)weapon.y].isShooting == false)
        {
            // make sure it has a valid target available
            if ((sourceShip.name == "EnemyShip" && TileMap.GetComponent<Structures>().structure[0].allTilesList.Count > 0) ||
                (sourceShip.name == "TileMap" && EnemyShip.GetComponent<Structures>().structure[0].allTilesList.Count > 0))
            {
                // if so, and the weapon is not already firing, fire
                sourceShip.GetComponent<Tiles>().tiles[(int)weapon.x, (int)weapon.y].isAutoTarget = true;
                // Auto-targeting is set before the power check, so an unpowered weapon stays
                // flagged but does not fire.
                if (sourceShip.GetComponent<Tiles>().tiles[(int)weapon.x, (int)weapon.y].isPowered)
                {
                    sourceShip.GetComponent<Structures>().activateWeaponLoop((int)weapon.x, (int)weapon.y, sourceShip.GetComponent<Tiles>().tiles[(int)weapon.x, (int)weapon.y].structureType);
                }
            }
        }
    }

    /// <summary>
    /// Returns a world aim point on the opposing ship: a random tile plus 0.3 to 0.7 of jitter on
    /// each axis, at height 0. Player tiles are used as world coordinates directly, while enemy
    /// tiles get the enemy transform offset with z reduced by 1, the same mapping the pathfinding
    /// helpers use.
    /// </summary>
    public Vector3 getNewTarget(GameObject sourceShip)
    {
        if (sourceShip.name == "EnemyShip")
        {
            Vector2 point = TileMap.GetComponent<Structures>().structure[0].allTilesList[UnityEngine.Random.Range(0, TileMap.GetComponent<Structures>().structure[0].allTilesList.Count - 1)];
            return new Vector3(point.x + UnityEngine.Random.Range(0.3f, 0.7f), 0, point.y + UnityEngine.Random.Range(0.3f, 0.7f));
        }
        else
        {
            Vector2 point = EnemyShip.GetComponent<Structures>().structure[0].allTilesList[UnityEngine.Random.Range(0, EnemyShip.GetComponent<Structures>().structure[0].allTilesList.Count - 1)];
            return new Vector3(point.x + EnemyShip.transform.position.x + UnityEngine.Random.Range(0.3f, 0.7f), 0, point.y + (EnemyShip.transform.position.z - 1) + UnityEngine.Random.Range(0.3f, 0.7f));
        }
    }

    /// <summary>
    /// Stops only weapons that are both auto-targeting and shooting: mode goes to 0, texture and
    /// structure mesh are refreshed, both flags are cleared, the target becomes the no-target
    /// marker and any target line returns to the pool.
    /// </summary>
    public void stopAutoFiring(GameObject ship)
    {
        foreach (Vector2 weapon in ship.GetComponent<Structures>().structure[0].allWeaponsList)
        {
            if (ship.GetComponent<Tiles>().tiles[(int)weapon.x, (int)weapon.y].isAutoTarget && ship.GetComponent<Tiles>().tiles[(int)weapon.x, (int)weapon.y].isShooting)
            {
                ship.GetComponent<Tiles>().tiles[(int)weapon.x, (int)weapon.y].structureMode = 0;
                ship.GetComponent<Tiles>().updateTexture((int)weapon.x, (int)weapon.y, false, "clearing target lines on stop shoot");
                ship.GetComponent<Tiles>().updateTileMesh("Structure");

                ship.GetComponent<Tiles>().tiles[(int)weapon.x, (int)weapon.y].isAutoTarget = false;
                ship.GetComponent<Tiles>().tiles[(int)weapon.x, (int)weapon.y].isShooting = false;
                ship.GetComponent<Tiles>().tiles[(int)weapon.x, (int)weapon.y].shootTarget = nullVector3;
                if (ship.GetComponent<Tiles>().tiles[(int)weapon.x, (int)weapon.y].targetLine != null) {
                    PoolingSystemExtensions.DestroyAPS(ship.GetComponent<Tiles>().tiles[(int)weapon.x, (int)weapon.y].targetLine);
                }
                ship.GetComponent<Tiles>().tiles[(int)weapon.x, (int)weapon.y].targetLine = null;
            }
        }
    }

    /// <summary>
    /// Builds every seed list once per save, when seedStage is 0, with seedLength entries each.
    /// Index i of every list describes stage i, though encounter, nebula, asteroid, star and planet
    /// stages advance separately. Afterwards all stages start at 1 and each next-event time is the
    /// current level time plus the interval at index 1. A loaded save keeps its lists.
    /// </summary>
    public void createSeeds()
    {

        if (TileMap.GetComponent<Structures>().structure[0].seedStage == 0)
        {
            print("Create new seeds: " + seedLength);
            TileMap.GetComponent<Structures>().structure[0].seedEnemyTime.Clear();
            TileMap.GetComponent<Structures>().structure[0].seedEnemyTypeSize1.Clear();
            TileMap.GetComponent<Structures>().structure[0].seedEnemyTypeSize2.Clear();
            TileMap.GetComponent<Structures>().structure[0].seedEnemyTypeSize3.Clear();
            TileMap.GetComponent<Structures>().structure[0].seedEnemyTypeSize4.Clear();
            TileMap.GetComponent<Structures>().structure[0].seedEnemyTypeSize5.Clear();
            TileMap.GetComponent<Structures>().structure[0].seedEnemyTypeSize6.Clear();
            TileMap.GetComponent<Structures>().structure[0].seedEnemyTypeSize7.Clear();
            TileMap.GetComponent<Structures>().structure[0].seedEnemyTypeSize8.Clear();

            TileMap.GetComponent<Structures>().structure[0].seedEnemyRandomSize.Clear();

            // relationship variables
            TileMap.GetComponent<Structures>().structure[0].seedEnemyRelationship.Clear();
            TileMap.GetComponent<Structures>().structure[0].seedEnemyRelationshipVariables.Clear();

            // trade variables
            TileMap.GetComponent<Structures>().structure[0].seedTradeOfferChance.Clear();
            TileMap.GetComponent<Structures>().structure[0].seedTradeBuySell.Clear();
            TileMap.GetComponent<Structures>().structure[0].seedTradeAmountOffered1.Clear();
            TileMap.GetComponent<Structures>().structure[0].seedTradeAmountOffered2.Clear();
            TileMap.GetComponent<Structures>().structure[0].seedTradeAmountOffered3.Clear();
            TileMap.GetComponent<Structures>().structure[0].seedTradePriceModifier.Clear();

            // nebula
            TileMap.GetComponent<Structures>().structure[0].seedNebulaColor1.Clear();
            TileMap.GetComponent<Structures>().structure[0].seedNebulaColor2.Clear();
            TileMap.GetComponent<Structures>().structure[0].seedNebulaColor3.Clear();
            TileMap.GetComponent<Structures>().structure[0].seedNebulaChangeTime.Clear();

            // asteroid fields
            TileMap.GetComponent<Structures>().structure[0].seedAsteroidTime.Clear();
            TileMap.GetComponent<Structures>().structure[0].seedAsteroidType.Clear();
            TileMap.GetComponent<Structures>().structure[0].seedAsteroidOffset.Clear();

            // stars
            TileMap.GetComponent<Structures>().structure[0].seedStarTime.Clear();
            TileMap.GetComponent<Structures>().structure[0].seedStarType.Clear();

            // planets
            TileMap.GetComponent<Structures>().structure[0].seedPlanetTime.Clear();

            for (int i = 0; i < seedLength; i++)
            {
                // The first three encounters wait the 300 second minimum and use the first small
                // design.
                if (i <= 2)
                {
                    TileMap.GetComponent<Structures>().structure[0].seedEnemyTime.Add(enemySpawnTimeMin);
                }
                else
                {
                    TileMap.GetComponent<Structures>().structure[0].seedEnemyTime.Add(UnityEngine.Random.Range(enemySpawnTimeMin, enemySpawnTimeMax));
                }

                if (i <= 2)
                {
                    TileMap.GetComponent<Structures>().structure[0].seedEnemyTypeSize1.Add(0);
                }
                else
                {
                    TileMap.GetComponent<Structures>().structure[0].seedEnemyTypeSize1.Add(UnityEngine.Random.Range(0, ManagerOptions.enemyShipsSize1.Count));
                }

                // Each size tier stores an index into its own design list, so whichever tier is
                // chosen at spawn time has a valid pick for this stage.
                TileMap.GetComponent<Structures>().structure[0].seedEnemyTypeSize2.Add(UnityEngine.Random.Range(0, ManagerOptions.enemyShipsSize2.Count));
                TileMap.GetComponent<Structures>().structure[0].seedEnemyTypeSize3.Add(UnityEngine.Random.Range(0, ManagerOptions.enemyShipsSize3.Count));
                TileMap.GetComponent<Structures>().structure[0].seedEnemyTypeSize4.Add(UnityEngine.Random.Range(0, ManagerOptions.enemyShipsSize4.Count));
                TileMap.GetComponent<Structures>().structure[0].seedEnemyTypeSize5.Add(UnityEngine.Random.Range(0, ManagerOptions.enemyShipsSize5.Count));
                TileMap.GetComponent<Structures>().structure[0].seedEnemyTypeSize6.Add(UnityEngine.Random.Range(0, ManagerOptions.enemyShipsSize6.Count));
                TileMap.GetComponent<Structures>().structure[0].seedEnemyTypeSize7.Add(UnityEngine.Random.Range(0, ManagerOptions.enemyShipsSize7.Count));

                // 0 to 99; encounterTimer downsizes the enemy for stages where this is 30 or less.
                TileMap.GetComponent<Structures>().structure[0].seedEnemyRandomSize.Add(UnityEngine.Random.Range(0, 100));

                // 0 hostile - 100 peaceful
                TileMap.GetComponent<Structures>().structure[0].seedEnemyRelationship.Add(UnityEngine.Random.Range(0, 101));

                // 0-9
                // hostile <--------> peaceful,bribable
                // aggression (pirates) bravery -threatenable strategy (bribable)
                // threaten easier with less subsystems / cost more to bribe
                TileMap.GetComponent<Structures>().structure[0].seedEnemyRelationshipVariables.Add(UnityEngine.Random.Range(100000, 999999).ToString());

                // Eight digits: six per-resource chance digits followed by two mandatory resource
                // indices. The int upper bound is exclusive, so every string has exactly eight
                // digits.
                TileMap.GetComponent<Structures>().structure[0].seedTradeOfferChance.Add(UnityEngine.Random.Range(10000000, 99999999).ToString());

                // Six-digit strings, one digit per resource index 0 to 5, read by
                // setupTargetInteractions.
                TileMap.GetComponent<Structures>().structure[0].seedTradeBuySell.Add(UnityEngine.Random.Range(100000, 999999).ToString());

                TileMap.GetComponent<Structures>().structure[0].seedTradeAmountOffered1.Add(UnityEngine.Random.Range(100000, 999999).ToString());
                TileMap.GetComponent<Structures>().structure[0].seedTradeAmountOffered2.Add(UnityEngine.Random.Range(100000, 999999).ToString());
                TileMap.GetComponent<Structures>().structure[0].seedTradeAmountOffered3.Add(UnityEngine.Random.Range(100000, 999999).ToString());

                TileMap.GetComponent<Structures>().structure[0].seedTradePriceModifier.Add(UnityEngine.Random.Range(100000, 999999).ToString());

                // Three colours per stage, one per nebula layer; from index 5 on, one of them may
                // be clear.
                List<Color> tempColors = returnNebulaColors(false, i);
                TileMap.GetComponent<Structures>().structure[0].seedNebulaColor1.Add(tempColors[0]);
                TileMap.GetComponent<Structures>().structure[0].seedNebulaColor2.Add(tempColors[1]);
                TileMap.GetComponent<Structures>().structure[0].seedNebulaColor3.Add(tempColors[2]);

                TileMap.GetComponent<Structures>().structure[0].seedNebulaChangeTime.Add(UnityEngine.Random.Range(nebulaSpawnTimeMin, nebulaSpawnTimeMax));

                // Stage 1 falls due 15 seconds after the seeds are made, and stages 2 and 3 use
                // the 450 second minimum.
                if (i <= 1)
                {
                    TileMap.GetComponent<Structures>().structure[0].seedAsteroidTime.Add(15f);
                }
                else if (i <= 3)
                {
                    TileMap.GetComponent<Structures>().structure[0].seedAsteroidTime.Add(asteroidSpawnTimeMin);
                }
                else
                {
                    TileMap.GetComponent<Structures>().structure[0].seedAsteroidTime.Add(UnityEngine.Random.Range(asteroidSpawnTimeMin, asteroidSpawnTimeMax));
                }

                // Random.Range(1, 3) gives types 1 or 2 and Range(1, 21) types 1 to 20, matching
                // the twenty stored layouts.
                if (i <= 3)
                {
                    TileMap.GetComponent<Structures>().structure[0].seedAsteroidType.Add(UnityEngine.Random.Range(1, 3)); // starter fields are first two small asteroid fields
                }
                else
                {
                    TileMap.GetComponent<Structures>().structure[0].seedAsteroidType.Add(UnityEngine.Random.Range(1, 21));
                }

                TileMap.GetComponent<Structures>().structure[0].seedAsteroidOffset.Add(UnityEngine.Random.Range(-10f, 10f));

                TileMap.GetComponent<Structures>().structure[0].seedStarTime.Add(UnityEngine.Random.Range(starTimeMin, starTimeMax));

                if (i <= 5)
                {
                    TileMap.GetComponent<Structures>().structure[0].seedStarType.Add(0);
                }
                else
                {
                    // Range(1, 13) yields 1 to 12: 1 to 5 give type 0, 6 to 9 type 1, 10 to 12
                    // type 2. The first six entries are forced to type 0.
                    int starType = UnityEngine.Random.Range(1, 13);// betters standard chance keeping at 12 (blue 3/12, red 4/12, yellow 5/12)
                    if (starType <= 5) {
                        TileMap.GetComponent<Structures>().structure[0].seedStarType.Add(0);
                    }
                    else if (starType <= 9) {
                        TileMap.GetComponent<Structures>().structure[0].seedStarType.Add(1);
                    }
                    else {
                        TileMap.GetComponent<Structures>().structure[0].seedStarType.Add(2);
                    }

                }

                TileMap.GetComponent<Structures>().structure[0].seedPlanetTime.Add(UnityEngine.Random.Range(planetTimeMin, planetTimeMax));
            }

            // Stage 0 is never returned to by the advance methods, since each wraps to 1.
            TileMap.GetComponent<Structures>().structure[0].seedStage = 1;
            TileMap.GetComponent<Structures>().structure[0].seedNebulaStage = 1;
            TileMap.GetComponent<Structures>().structure[0].seedAsteroidStage = 1;
            TileMap.GetComponent<Structures>().structure[0].seedAsteroidDropStage = 1;
            TileMap.GetComponent<Structures>().structure[0].seedStarStage = 1;
            TileMap.GetComponent<Structures>().structure[0].seedPlanetStage = 1;

            // Next-event times are absolute level times compared with Time.timeSinceLevelLoad.
            // Example: seeds made 12 seconds into the level with seedEnemyTime[1] = 300 put the
            // first encounter at 312.
            TileMap.GetComponent<Structures>().structure[0].timeUntilNextNebula = Time.timeSinceLevelLoad + TileMap.GetComponent<Structures>().structure[0].seedNebulaChangeTime[1];
            TileMap.GetComponent<Structures>().structure[0].timeUntilNextEncounter = Time.timeSinceLevelLoad + TileMap.GetComponent<Structures>().structure[0].seedEnemyTime[1];
            TileMap.GetComponent<Structures>().structure[0].timeUntilNextAsteroidField = Time.timeSinceLevelLoad + TileMap.GetComponent<Structures>().structure[0].seedAsteroidTime[1];
            TileMap.GetComponent<Structures>().structure[0].timeUntilNextStar = Time.timeSinceLevelLoad + TileMap.GetComponent<Structures>().structure[0].seedStarTime[1];
            TileMap.GetComponent<Structures>().structure[0].timeUntilNextPlanet = Time.timeSinceLevelLoad + TileMap.GetComponent<Structures>().structure[0].seedPlanetTime[1];
        }
        else
        {
            print("Seeds loaded from save");
        }

    }

    /// <summary>
    /// Starts the nebula, asteroid, star and planet timers; the encounter timer is started through
    /// activateEncounterTimer. The three nebula layers are coloured at once with their particles
    /// restarted.
    /// </summary>
    public void startTimers(){
       // nebulaTimer
        activateNebulaTimers();
        updateNebula(1, true);
        updateNebula(2, true);
        updateNebula(3, true);

        // asteroidField timer
        StartCoroutine(asteroidTimer(encounterCoroutineCheckTimer+0.2f));

        //star timer
        StartCoroutine(starSpawnTimer(encounterCoroutineCheckTimer+0.3f));

        //planet timer
        StartCoroutine(planetSpawnTimer(encounterCoroutineCheckTimer+0.4f));
    }

    /// <summary>
    /// Debug overlay: every delay seconds writes the seconds left until each kind of event, or
    /// disabled when its option is off or the game is over.
    /// </summary>
    IEnumerator debugTimerText(float delay){
        GameObject canvasScreenspace = GameObject.Find("UI canvas screenspace");
        if (debugText == null){
            // Created once from ManagerLoad's loading text prefab and parented to the screen-space
            // canvas.
            debugText = Instantiate(GetComponent<ManagerLoad>().loadingTextPrefab, Vector3.zero, canvasScreenspace.transform.rotation) as GameObject;
            debugText.transform.SetParent(canvasScreenspace.transform);
            debugText.transform.position = new Vector3(0, 200, 0);
        }
        while (true){

            if (GetComponent<ManagerOptions>().loadEnemies == true && GetComponent<ManagerOptions>().GameOver == false)
            {
                debugTextEncounter = (TileMap.GetComponent<Structures>().structure[0].timeUntilNextEncounter - Time.timeSinceLevelLoad).ToString();
            }
            else
            {
                debugTextEncounter = "disabled";
            }

            if (GetComponent<ManagerOptions>().rotateNebula == true && GetComponent<ManagerOptions>().GameOver == false)
            {
                debugTextNebula = (TileMap.GetComponent<Structures>().structure[0].timeUntilNextNebula - Time.timeSinceLevelLoad).ToString();
            }
            else
            {
                debugTextNebula = "disabled";
            }

            if (GetComponent<ManagerOptions>().loadAsteroid == true && GetComponent<ManagerOptions>().GameOver == false)
            {
                debugTextAsteroid = (TileMap.GetComponent<Structures>().structure[0].timeUntilNextAsteroidField - Time.timeSinceLevelLoad).ToString();
            }
            else
            {
                debugTextAsteroid = "disabled";
            }

            if (GetComponent<ManagerOptions>().enableStar == true && GetComponent<ManagerOptions>().GameOver == false)
            {
                debugTextStar = (TileMap.GetComponent<Structures>().structure[0].timeUntilNextStar - Time.timeSinceLevelLoad).ToString();
            }
            else
            {
                debugTextStar = "disabled";
            }

            if (GetComponent<ManagerOptions>().enablePlanets == true && GetComponent<ManagerOptions>().GameOver == false)
            {
                debugTextPlanet = (TileMap.GetComponent<Structures>().structure[0].timeUntilNextPlanet - Time.timeSinceLevelLoad).ToString();
            }
            else
            {
                debugTextPlanet = "disabled";
            }

            debugText.GetComponent<Text>().text = 
                "Encounter\n" + debugTextEncounter + "\n\n" + 
                "Nebula\n" + debugTextNebula + "\n\n" +
                "Asteroid\n" + debugTextAsteroid + "\n\n" +
                "Planet\n" + debugTextPlanet + "\n\n" +
                "Star\n" + debugTextStar + "";
            yield return new WaitForSeconds(delay);
        }
    }

    /// <summary>
    /// Called from Start. Entries with all three channels at 0 are dropped whatever their alpha,
    /// and the kept ones are appended to randomColorsNoBlanks.
    /// </summary>
    void setupRandomColors()
    {
        // remove extras
        foreach (Color item in randomColors)
        {
            if (item.r > 0 || item.g > 0 || item.b > 0)
            {
                randomColorsNoBlanks.Add(item);
            }

        }

        // set all alpha to 1
        for (int i = 0; i <= randomColorsNoBlanks.Count - 1; i++)
        {
            // Color is a struct, so each element is replaced with a new value rather than edited
            // in place.
            randomColorsNoBlanks[i] = new Color(randomColorsNoBlanks[i].r, randomColorsNoBlanks[i].g, randomColorsNoBlanks[i].b, 1);
        }
    }

    public Color returnRandomColor()
    {
        return randomColorsNoBlanks[UnityEngine.Random.Range(0, randomColorsNoBlanks.Count)];
    }

    /// <summary>
    /// Returns three related colours for one stage: a base from the palette or a random bright HSV
    /// colour, then two variants close to its hue and saturation and slightly brighter, with lower
    /// alphas. i is the seed index, and menu skips the blanking step.
    /// </summary>
    public List<Color> returnNebulaColors(bool menu, int i)
    {
        Color tempColor1;
        if (randomColors.Count > 0)
        {
            tempColor1 = returnRandomColor();
        }
        else
        {
            // Fallback colour: any hue, saturation and value each from 0.5 to 1, fully opaque.
            tempColor1 = UnityEngine.Random.ColorHSV(0, 1, 0.5f, 1, 0.5f, 1, 1, 1);
        }

        // The colour for seed index 1 is cached before its alpha is changed.
        if (i == 1)
        {
            nebulaStartCache = tempColor1;
        }


        // Base layer alpha is set between 0.75 and 0.9.
        tempColor1 = new Color(tempColor1.r, tempColor1.g, tempColor1.b, UnityEngine.Random.Range(0.75f, 0.9f));
        float tempV;
        float tempS;
        float tempH;
        Color.RGBToHSV(tempColor1, out tempH, out tempS, out tempV);
        // Hue and saturation spread up to 0.05 either side of the base, value from 0 to 0.05 above
        // it, alpha 0.3 to 0.5.
        Color tempColor2 = UnityEngine.Random.ColorHSV(
            (tempH - returnRandomVAR()),
            (tempH + returnRandomVAR()),
            (tempS - returnRandomVAR()),
            (tempS + returnRandomVAR()),
            (tempV + returnRandomVAR()),
            (tempV + returnRandomVAR()),
            0.3f,
            0.5f);
        // Third layer: same spread, alpha 0.15 to 0.3.
        Color tempColor3 = UnityEngine.Random.ColorHSV(
            (tempH - returnRandomVAR()),
            (tempH + returnRandomVAR()),
            (tempS - returnRandomVAR()),
            (tempS + returnRandomVAR()),
            (tempV + returnRandomVAR()),
            (tempV + returnRandomVAR()),
            0.15f,
            0.3f);

        // remove big item for variety in seed
        if (menu == false && i >= 5)
        {
            // From seed index 5 on, outside the menu, a roll of 33 in 101 clears the base colour;
            // failing that a new roll clears the second, then the third, so about 33, 22 and 15
            // percent of stages lose that layer.
            if (UnityEngine.Random.Range(0, 101) < 33)
            {
                tempColor1 = Color.clear;
            }
            else if (UnityEngine.Random.Range(0, 101) < 33)
            {
                tempColor2 = Color.clear;
            }
            else if (UnityEngine.Random.Range(0, 101) < 33)
            {
                tempColor3 = Color.clear;
            }
        }

        List<Color> tempList = new List<Color>();
        tempList.Add(tempColor1);
        tempList.Add(tempColor2);
        tempList.Add(tempColor3);
        return tempList;
    }

    /// <summary>
    /// Random offset from 0 to 0.05 applied to each bound of the HSV ranges.
    /// </summary>
    private float returnRandomVAR()
    {
        return UnityEngine.Random.Range(0f, 0.05f);
    }


    /// <summary>
    /// Starts a new encounterTimer only when enemies are enabled.
    /// </summary>
    public void activateEncounterTimer()
    {
        if (GetComponent<ManagerOptions>().loadEnemies)
        {
            StartCoroutine(encounterTimer(encounterCoroutineCheckTimer));
        }
        else
        {
            print("Enemies disabled");
        }
        
    }

    /// <summary>
    /// Moves the encounter stage on, wrapping to 1 when the next index would reach seedLength (499
    /// goes to 1), schedules the next encounter from that stage's interval, re-arms both warnings
    /// and starts a new encounterTimer.
    /// </summary>
    public void advanceEncounterSeedStage(bool random)
    {
        if (TileMap.GetComponent<Structures>().structure[0].seedStage + 1 >= seedLength)
        {
            print("Hit end of seed length, resetting to 0");
            TileMap.GetComponent<Structures>().structure[0].seedStage = 1;
        }
        else
        {
            TileMap.GetComponent<Structures>().structure[0].seedStage++;
        }
        float delay = TileMap.GetComponent<Structures>().structure[0].seedEnemyTime[TileMap.GetComponent<Structures>().structure[0].seedStage];
        if (random)
        {
            // With random set the wait is a float between 5 seconds and the seeded interval.
            delay = UnityEngine.Random.Range(5, delay);
        }
        TileMap.GetComponent<Structures>().structure[0].timeUntilNextEncounter = Time.timeSinceLevelLoad + delay;
        shipDetectedNotificationSent = false;
        shipInterceptNotificationSent = false;
        print("Enemy encounter advanced to " + TileMap.GetComponent<Structures>().structure[0].seedStage + " and will spawn in " + (TileMap.GetComponent<Structures>().structure[0].timeUntilNextEncounter - Time.timeSinceLevelLoad).ToString());
        print("activating Encounter Timer");
        activateEncounterTimer();
    }

    /// <summary>
    /// Polls every delay seconds and ends as soon as an enemy is active or warping, so each
    /// encounter needs a fresh run. Warnings go out as the next encounter nears, and once its time
    /// passes an enemy design is loaded by stage and player mass.
    /// </summary>
    IEnumerator encounterTimer(float delay)
    {
        while (true)
        {
            if (enemyShipActive || enemyShipWarping)
            {
                print("ship active - breaking encounter timer");
                yield break;
            }
            else
            {
                // ShipDetected is sent once while the remaining time is below 45 plus the player's
                // radar points and above 40; with 10 radar points that window runs from 55 down to
                // 40 seconds.
                if (TileMap.GetComponent<Structures>().structure[0].timeUntilNextEncounter - Time.timeSinceLevelLoad < (45 + TileMap.GetComponent<Structures>().totalRadarPoints) &&
                    TileMap.GetComponent<Structures>().structure[0].timeUntilNextEncounter - Time.timeSinceLevelLoad > 40 &&
                    shipDetectedNotificationSent == false)
                {
                    shipDetectedNotificationSent = true;
                    GetComponent<ManagerParticles>().createCrewNotification("ShipDetected");
                }
            
                // ShipIntercept is sent once below 20 plus radar points, 30 seconds out for 10
                // points.
                if (TileMap.GetComponent<Structures>().structure[0].timeUntilNextEncounter - Time.timeSinceLevelLoad < (20 + TileMap.GetComponent<Structures>().totalRadarPoints) && shipInterceptNotificationSent == false)
                {
                    GetComponent<ManagerParticles>().createCrewNotification("ShipIntercept");
                    shipInterceptNotificationSent = true;
                }
                
                // Once the time passes, the stored time is set to 0 and an enemy is loaded.
                if (TileMap.GetComponent<Structures>().structure[0].timeUntilNextEncounter - Time.timeSinceLevelLoad < 0)
                {
                    TileMap.GetComponent<Structures>().structure[0].timeUntilNextEncounter = 0;

                    playerShipMass = TileMap.GetComponent<Structures>().structure[0].shipMass;

                    // Stages 1 to 3 load design 0 of size 1 with mass 1; stages 4 to 10 load the
                    // seeded small design.
                    if (TileMap.GetComponent<Structures>().structure[0].seedStage <= 3)
                    {
                        print("Spawning starter non hostile " + TileMap.GetComponent<Structures>().structure[0].seedStage);
                        GetComponent<ManagerOptions>().loadEnemySlot(0, 1, false);
                    }
                    else if (TileMap.GetComponent<Structures>().structure[0].seedStage <= 10)
                    {
                        print("Spawning starter challege ships " + TileMap.GetComponent<Structures>().structure[0].seedStage);
                        GetComponent<ManagerOptions>().loadEnemySlot(TileMap.GetComponent<Structures>().structure[0].seedEnemyTypeSize1[TileMap.GetComponent<Structures>().structure[0].seedStage], 1, false);
                    }
                    else
                    {
                        // overwrite size for some encounters
                        if (playerShipMass > GetComponent<ManagerOptions>().returnShipSizeSteps(1) && TileMap.GetComponent<Structures>().structure[0].seedEnemyRandomSize[TileMap.GetComponent<Structures>().structure[0].seedStage] <= 30)
                        {
                            // For players above the first size step, stages whose random size is 0
                            // to 30 (31 in 100) treat the player as one tier smaller. Example: a
                            // mass between step 3 and step 4 becomes step 3, so a size 3 design
                            // loads instead of size 4.
                            print("ENCOUNTER: returning smaller size ship");
                            if (playerShipMass <= GetComponent<ManagerOptions>().returnShipSizeSteps(2))
                            {
                                playerShipMass = GetComponent<ManagerOptions>().returnShipSizeSteps(1);
                            }
                            else if (playerShipMass <= GetComponent<ManagerOptions>().returnShipSizeSteps(3))
                            {
                                playerShipMass = GetComponent<ManagerOptions>().returnShipSizeSteps(2);
                            }
                            else if (playerShipMass <= GetComponent<ManagerOptions>().returnShipSizeSteps(4))
                            {
                                playerShipMass = GetComponent<ManagerOptions>().returnShipSizeSteps(3);
                            }
                            else if (playerShipMass <= GetComponent<ManagerOptions>().returnShipSizeSteps(5))
                            {
                                playerShipMass = GetComponent<ManagerOptions>().returnShipSizeSteps(4);
                            }
                            else if (playerShipMass <= GetComponent<ManagerOptions>().returnShipSizeSteps(6))
                            {
                                playerShipMass = GetComponent<ManagerOptions>().returnShipSizeSteps(5);
                            }
                            else if (playerShipMass <= GetComponent<ManagerOptions>().returnShipSizeSteps(7))
                            {
                                playerShipMass = GetComponent<ManagerOptions>().returnShipSizeSteps(6);
                            }
                            else
                            {
                                playerShipMass = GetComponent<ManagerOptions>().returnShipSizeSteps(7);
                            }
                        }

                        // Picks the first tier whose step covers the mass and whose design list is
                        // not empty; an empty tier falls through to larger tiers, then to size 1
                        // design 0.
                        if (playerShipMass <= GetComponent<ManagerOptions>().returnShipSizeSteps(1) && ManagerOptions.enemyShipsSize1.Count > 0)
                        {
                            GetComponent<ManagerOptions>().loadEnemySlot(TileMap.GetComponent<Structures>().structure[0].seedEnemyTypeSize1[TileMap.GetComponent<Structures>().structure[0].seedStage], playerShipMass, false);
                        }
                        else if (playerShipMass <= GetComponent<ManagerOptions>().returnShipSizeSteps(2) && ManagerOptions.enemyShipsSize2.Count > 0)
                        {
                            GetComponent<ManagerOptions>().loadEnemySlot(TileMap.GetComponent<Structures>().structure[0].seedEnemyTypeSize2[TileMap.GetComponent<Structures>().structure[0].seedStage], playerShipMass, false);
                        }
                        else if (playerShipMass <= GetComponent<ManagerOptions>().returnShipSizeSteps(3) && ManagerOptions.enemyShipsSize3.Count > 0)
                        {
                            GetComponent<ManagerOptions>().loadEnemySlot(TileMap.GetComponent<Structures>().structure[0].seedEnemyTypeSize3[TileMap.GetComponent<Structures>().structure[0].seedStage], playerShipMass, false);
                        }
                        else if (playerShipMass <= GetComponent<ManagerOptions>().returnShipSizeSteps(4) && ManagerOptions.enemyShipsSize4.Count > 0)
                        {
                            GetComponent<ManagerOptions>().loadEnemySlot(TileMap.GetComponent<Structures>().structure[0].seedEnemyTypeSize4[TileMap.GetComponent<Structures>().structure[0].seedStage], playerShipMass, false);
                        }
                        else if (playerShipMass <= GetComponent<ManagerOptions>().returnShipSizeSteps(5) && ManagerOptions.enemyShipsSize5.Count > 0)
                        {
                            GetComponent<ManagerOptions>().loadEnemySlot(TileMap.GetComponent<Structures>().structure[0].seedEnemyTypeSize5[TileMap.GetComponent<Structures>().structure[0].seedStage], playerShipMass, false);
                        }
                        else if (playerShipMass <= GetComponent<ManagerOptions>().returnShipSizeSteps(6) && ManagerOptions.enemyShipsSize6.Count > 0)
                        {
                            GetComponent<ManagerOptions>().loadEnemySlot(TileMap.GetComponent<Structures>().structure[0].seedEnemyTypeSize6[TileMap.GetComponent<Structures>().structure[0].seedStage], playerShipMass, false);
                        }
                        else if (playerShipMass > GetComponent<ManagerOptions>().returnShipSizeSteps(6) && ManagerOptions.enemyShipsSize7.Count > 0)
                        {
                            GetComponent<ManagerOptions>().loadEnemySlot(TileMap.GetComponent<Structures>().structure[0].seedEnemyTypeSize7[TileMap.GetComponent<Structures>().structure[0].seedStage], playerShipMass, false);
                        }
                        else if (ManagerOptions.enemyShipsSize1.Count > 0)// catch for weird assignment issues
                        {
                            print("No large ships to spawn, spawning 0 SMALL index");
                            GetComponent<ManagerOptions>().loadEnemySlot(0, 1, false);
                        }
                        else
                        {
                            // With no size 1 designs nothing can be loaded, so the timer ends.
                            print("No HOSTILE data imported - breaking coroutine");
                            yield break;
                        }
                    }
                }
            }
		yield return new WaitForSeconds(delay);
        }
    }

    /// <summary>
    /// Spawns enemy crew from the usable floor area: one Engineer first, then extra crew by floor
    /// count, then a Captain if the ship has a captain's chair. Skipped when enemy crew are off or
    /// the game is over.
    /// </summary>
    public void createSeededEnemyCrew() {
        // return out of function if options say not too, or gameover
        if (!GetComponent<ManagerOptions>().loadEnemyCrew || GetComponent<ManagerOptions>().GameOver) {
            print("Options are set to not spawn in enemy crew");
            return;
        }

        //count free floor tiles and determine crew number
        freeFloorTiles.Clear();
        foreach (Vector2 floor in EnemyShip.GetComponent<Structures>().structure[0].floorList) {
            FloorX = (int)floor.x;
            FloorY = (int)floor.y;

            // Floor counts as usable when walkable and its leakValue is below 8.
            if (EnemyShip.GetComponent<Tiles>().tiles[FloorX, FloorY].isWalkable && EnemyShip.GetComponent<Tiles>().tiles[FloorX, FloorY].leakValue < 8) {
                freeFloorTiles.Add(floor);
            }
        }

        print("floor tiles: " + freeFloorTiles.Count + " converts to " + Mathf.CeilToInt(freeFloorTiles.Count / 50f) + " cycles");

        //generic
        EnemyShip.GetComponent<Crew>().spawnAI(true, Vector2.zero, "Engineer");

        // Up to 2 usable floors give 3 crew in total, up to 5 give 6.
        if (freeFloorTiles.Count <= 2)
        {
            EnemyShip.GetComponent<Crew>().spawnAI(true, Vector2.zero, "Untrained");
            EnemyShip.GetComponent<Crew>().spawnAI(true, Vector2.zero, "Engineer");
        }
        else if (freeFloorTiles.Count <= 5)
        {
            EnemyShip.GetComponent<Crew>().spawnAI(true, Vector2.zero, "Untrained");
            EnemyShip.GetComponent<Crew>().spawnAI(true, Vector2.zero, "Engineer");
            EnemyShip.GetComponent<Crew>().spawnAI(true, Vector2.zero, "Engineer");
            EnemyShip.GetComponent<Crew>().spawnAI(true, Vector2.zero, "Engineer");
            EnemyShip.GetComponent<Crew>().spawnAI(true, Vector2.zero, "Science");
        }
        else
        {
             // Larger ships get one nine-member group per started 50 floors. Example: 120 floors
             // gives CeilToInt(2.4) = 3 groups, 27 crew plus the first Engineer, 28 before any
             // Captain.
             crewLoops = Mathf.CeilToInt(freeFloorTiles.Count / 50f);
            for (int i = 0; i < crewLoops; i++)
            {
                print("Adding crew loop #: " + i);
                EnemyShip.GetComponent<Crew>().spawnAI(true, Vector2.zero, "Untrained");
                EnemyShip.GetComponent<Crew>().spawnAI(true, Vector2.zero, "Engineer");
                EnemyShip.GetComponent<Crew>().spawnAI(true, Vector2.zero, "Engineer");
                EnemyShip.GetComponent<Crew>().spawnAI(true, Vector2.zero, "Engineer");
                EnemyShip.GetComponent<Crew>().spawnAI(true, Vector2.zero, "Systems");
                EnemyShip.GetComponent<Crew>().spawnAI(true, Vector2.zero, "Systems");
                EnemyShip.GetComponent<Crew>().spawnAI(true, Vector2.zero, "Military");
                EnemyShip.GetComponent<Crew>().spawnAI(true, Vector2.zero, "Science");
                EnemyShip.GetComponent<Crew>().spawnAI(true, Vector2.zero, "Science");
            }
        }

        //spawn captain if seat is available
        if (EnemyShip.GetComponent<Structures>().structure[0].captainsChairList.Count > 0) {
            EnemyShip.GetComponent<Crew>().spawnAI(true, Vector2.zero, "Captain");
        }
    }

    public void activateNebulaTimers()
    {
        // Polls nebula changes at the encounter poll interval.
        StartCoroutine(nebulaTimer(encounterCoroutineCheckTimer));
    }

    /// <summary>
    /// When rotation is on and the time has passed, advances the nebula stage with the usual wrap
    /// to 1, schedules the next change and recolours each layer after its own random delay of up to
    /// nebulaSpawnTimeRange seconds. The loop keeps polling while rotation is off.
    /// </summary>
    IEnumerator nebulaTimer(float delay)
    {
        while (true)
        {
            if (GetComponent<ManagerOptions>().rotateNebula == true && TileMap.GetComponent<Structures>().structure[0].timeUntilNextNebula - Time.timeSinceLevelLoad < 0)
            {
                if (TileMap.GetComponent<Structures>().structure[0].seedNebulaStage + 1 >= seedLength)
                {
                    TileMap.GetComponent<Structures>().structure[0].seedNebulaStage = 1;
                }
                else
                {
                    TileMap.GetComponent<Structures>().structure[0].seedNebulaStage++;
                }
                TileMap.GetComponent<Structures>().structure[0].timeUntilNextNebula = Time.timeSinceLevelLoad + TileMap.GetComponent<Structures>().structure[0].seedNebulaChangeTime[TileMap.GetComponent<Structures>().structure[0].seedNebulaStage];

                StartCoroutine(updateNebulaDelay(1, UnityEngine.Random.Range(0, nebulaSpawnTimeRange)));
                StartCoroutine(updateNebulaDelay(2, UnityEngine.Random.Range(0, nebulaSpawnTimeRange)));
                StartCoroutine(updateNebulaDelay(3, UnityEngine.Random.Range(0, nebulaSpawnTimeRange)));
			}
			yield return new WaitForSeconds(delay);
        }
    }

    IEnumerator updateNebulaDelay(int number, float delay)
    {
        yield return new WaitForSeconds(delay);
        // Recolours without restarting the particle system.
        updateNebula(number, false);
    }

    /// <summary>
    /// Returns the first non-clear layer colour of the current nebula stage, or a random opaque
    /// colour when all three are clear.
    /// </summary>
    public Color returnCurrentNebulaColor()
    {
        if (TileMap.GetComponent<Structures>().structure[0].seedNebulaColor1[TileMap.GetComponent<Structures>().structure[0].seedNebulaStage] != Color.clear)
        {
            return TileMap.GetComponent<Structures>().structure[0].seedNebulaColor1[TileMap.GetComponent<Structures>().structure[0].seedNebulaStage];
        }
        else if (TileMap.GetComponent<Structures>().structure[0].seedNebulaColor2[TileMap.GetComponent<Structures>().structure[0].seedNebulaStage] != Color.clear)
        {
            return TileMap.GetComponent<Structures>().structure[0].seedNebulaColor2[TileMap.GetComponent<Structures>().structure[0].seedNebulaStage];
        }
        else if (TileMap.GetComponent<Structures>().structure[0].seedNebulaColor3[TileMap.GetComponent<Structures>().structure[0].seedNebulaStage] != Color.clear)
        {
            return TileMap.GetComponent<Structures>().structure[0].seedNebulaColor3[TileMap.GetComponent<Structures>().structure[0].seedNebulaStage];
        }
        else
        {
            return new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), 1);
        }
    }

    /// <summary>
    /// Creates the numbered layer on first use from a random pooled prefab, then sets its particle
    /// start colour from the current stage. On firstTime the object is deactivated and reactivated
    /// to restart its particles; otherwise only newly emitted particles take the new colour.
    /// </summary>
    public void updateNebula(int number, bool firstTime)
    {
        if ((number == 1 && nebula1 == null) || (number == 2 && nebula2 == null) || (number == 3 && nebula3 == null))
        {

            PoolingSystem pooling = PoolingSystem.Instance;
            if (number == 1 && nebula1 == null)
            {
                // Parented to the background object at the background stars' position and
                // rotation.
                nebula1 = pooling.InstantiateAPS(randomNebulaSize(), BackgroundStars.transform.position, BackgroundStars.transform.rotation, BackgroundParent);
            }
            if (number == 2 && nebula2 == null)
            {
                nebula2 = pooling.InstantiateAPS(randomNebulaSize(), BackgroundStars.transform.position, BackgroundStars.transform.rotation, BackgroundParent);
            }
            if (number == 3 && nebula3 == null)
            {
                nebula3 = pooling.InstantiateAPS(randomNebulaSize(), BackgroundStars.transform.position, BackgroundStars.transform.rotation, BackgroundParent);
            }
        }

        if (number == 1 && nebula1 != null)
        {
            nebula1.GetComponent<ParticleSystem>().startColor = TileMap.GetComponent<Structures>().structure[0].seedNebulaColor1[TileMap.GetComponent<Structures>().structure[0].seedNebulaStage];
            if (firstTime)
            {
                nebula1.SetActive(false);
                nebula1.SetActive(true);
            }
        }
        if (number == 2 && nebula2 != null)
        {
            nebula2.GetComponent<ParticleSystem>().startColor = TileMap.GetComponent<Structures>().structure[0].seedNebulaColor2[TileMap.GetComponent<Structures>().structure[0].seedNebulaStage];
            if (firstTime)
            {
                nebula2.SetActive(false);
                nebula2.SetActive(true);
            }
        }
        if (number == 3 && nebula3 != null)
        {
            nebula3.GetComponent<ParticleSystem>().startColor = TileMap.GetComponent<Structures>().structure[0].seedNebulaColor3[TileMap.GetComponent<Structures>().structure[0].seedNebulaStage];
            if (firstTime)
            {
                nebula3.SetActive(false);
                nebula3.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Int Random.Range excludes the upper bound, so prefab names run from BackgroundNebula 1 to
    /// 10.
    /// </summary>
    private string randomNebulaSize()
    {
        return "BackgroundNebula " + UnityEngine.Random.Range(1, 11).ToString();
    }

    /// <summary>
    /// Same stage wrap as the encounter seed; also re-arms the asteroid warning.
    /// </summary>
    public void advanceAsteroidSpawnSeed(bool random) {
        if (TileMap.GetComponent<Structures>().structure[0].seedAsteroidStage + 1 >= seedLength) {
            TileMap.GetComponent<Structures>().structure[0].seedAsteroidStage = 1;
        }
        else {
            TileMap.GetComponent<Structures>().structure[0].seedAsteroidStage++;
        }

        float delay = TileMap.GetComponent<Structures>().structure[0].seedAsteroidTime[TileMap.GetComponent<Structures>().structure[0].seedAsteroidStage];
        if (random) {
            // With random set the wait is between 5 seconds and the seeded interval.
            delay = UnityEngine.Random.Range(5, delay);
        }
        TileMap.GetComponent<Structures>().structure[0].timeUntilNextAsteroidField = Time.timeSinceLevelLoad + delay;
        asteroidNotificationSent = false;
        print("Enemy asteroid field advanced to " + TileMap.GetComponent<Structures>().structure[0].seedAsteroidStage + " and will spawn in " + (TileMap.GetComponent<Structures>().structure[0].timeUntilNextAsteroidField - Time.timeSinceLevelLoad).ToString());
    }

    /// <summary>
    /// Polls every delay seconds and ends for good once asteroids are off or the game is over. The
    /// warning threshold, random 1 to 5 seconds plus radar points, is re-rolled on each poll.
    /// </summary>
    IEnumerator asteroidTimer(float delay)
    {
        while (true)
        {
            if (GetComponent<ManagerOptions>().loadAsteroid == false || GetComponent<ManagerOptions>().GameOver == true)
            {
                print("asteroids disabled - break coroutine");
                yield break;
            }

            //send notification only once
            if (TileMap.GetComponent<Structures>().structure[0].timeUntilNextAsteroidField - Time.timeSinceLevelLoad < (UnityEngine.Random.Range(1f, 5f) + TileMap.GetComponent<Structures>().totalRadarPoints) && asteroidNotificationSent == false)
            {
                GetComponent<ManagerParticles>().createCrewNotification("Asteroid");
                asteroidNotificationSent = true;
            }

            if (TileMap.GetComponent<Structures>().structure[0].timeUntilNextAsteroidField - Time.timeSinceLevelLoad < 0)
            {
                TileMap.GetComponent<Structures>().structure[0].timeUntilNextAsteroidField = 0;
                // The stage is advanced before type and offset are read, so the field uses the new
                // stage's entries and the next field's time is already set.
                advanceAsteroidSpawnSeed(false);

                int type = TileMap.GetComponent<Structures>().structure[0].seedAsteroidType[TileMap.GetComponent<Structures>().structure[0].seedAsteroidStage];

                // The requested count comes from layout 1; createAsteroidLoopCoroutine caps it to
                // the chosen layout's length.
                int total = returnAsteroidListFromType(1).Count;
                print("Create field: " + type + " of count " + total + " at offset " + TileMap.GetComponent<Structures>().structure[0].seedAsteroidOffset[TileMap.GetComponent<Structures>().structure[0].seedAsteroidStage]);
                createAsteroidField(type, TileMap.GetComponent<Structures>().structure[0].seedAsteroidOffset[TileMap.GetComponent<Structures>().structure[0].seedAsteroidStage], defaultAsteroidSpawnHeight, total);
            }
            yield return new WaitForSeconds(delay);
        }
    }

    /// <summary>
    /// Maps field types 1 to 20 to the stored layouts; each entry holds x, z and scale in its x, y
    /// and z. Any other type prints an error and returns null.
    /// </summary>
    public List<Vector3> returnAsteroidListFromType(int type)
    {
        // Created on first request, parented to this object.
        if (asteroidListMaster == null)
        {
            PoolingSystem pooling = PoolingSystem.Instance;
            asteroidListMaster = pooling.InstantiateAPS("AsteroidListMaster", Vector3.zero, Quaternion.identity, this.gameObject);
        }

        if (type == 1)
        {
            return asteroidListMaster.GetComponent<AsteroidFieldLists>().asteroidField1;
        }
        else if (type == 2)
        {
            return asteroidListMaster.GetComponent<AsteroidFieldLists>().asteroidField2;
        }
        else if (type == 3)
        {
            return asteroidListMaster.GetComponent<AsteroidFieldLists>().asteroidField3;
        }
        else if (type == 4)
        {
            return asteroidListMaster.GetComponent<AsteroidFieldLists>().asteroidField4;
        }
        else if (type == 5)
        {
            return asteroidListMaster.GetComponent<AsteroidFieldLists>().asteroidField5;
        }
        else if (type == 6)
        {
            return asteroidListMaster.GetComponent<AsteroidFieldLists>().asteroidField6;
        }
        else if (type == 7)
        {
            return asteroidListMaster.GetComponent<AsteroidFieldLists>().asteroidField7;
        }
        else if (type == 8)
        {
            return asteroidListMaster.GetComponent<AsteroidFieldLists>().asteroidField8;
        }
        else if (type == 9)
        {
            return asteroidListMaster.GetComponent<AsteroidFieldLists>().asteroidField9;
        }
        else if (type == 10)
        {
            return asteroidListMaster.GetComponent<AsteroidFieldLists>().asteroidField10;
        }
        else if (type == 11)
        {
            return asteroidListMaster.GetComponent<AsteroidFieldLists>().asteroidField11;
        }
        else if (type == 12)
        {
            return asteroidListMaster.GetComponent<AsteroidFieldLists>().asteroidField12;
        }
        else if (type == 13)
        {
            return asteroidListMaster.GetComponent<AsteroidFieldLists>().asteroidField13;
        }
        else if (type == 14)
        {
            return asteroidListMaster.GetComponent<AsteroidFieldLists>().asteroidField14;
        }
        else if (type == 15)
        {
            return asteroidListMaster.GetComponent<AsteroidFieldLists>().asteroidField15;
        }
        else if (type == 16)
        {
            return asteroidListMaster.GetComponent<AsteroidFieldLists>().asteroidField16;
        }
        else if (type == 17)
        {
            return asteroidListMaster.GetComponent<AsteroidFieldLists>().asteroidField17;
        }
        else if (type == 18)
        {
            return asteroidListMaster.GetComponent<AsteroidFieldLists>().asteroidField18;
        }
        else if (type == 19)
        {
            return asteroidListMaster.GetComponent<AsteroidFieldLists>().asteroidField19;
        }
        else if (type == 20)
        {
            return asteroidListMaster.GetComponent<AsteroidFieldLists>().asteroidField20;
        }
        else { print("ERROR RETURN ASTEROID LIST"); return null; }
    }

    /// <summary>
    /// Sends the star warning once per star and, when the time passes, generates the seeded star
    /// type and advances the star seed. If stars are off when one falls due, the timer ends.
    /// </summary>
    IEnumerator starSpawnTimer(float delay)
    {
        while (true)
        {
            //send notification only once
            if (GetComponent<ManagerOptions>().enableStar == true && TileMap.GetComponent<Structures>().structure[0].timeUntilNextStar - Time.timeSinceLevelLoad < (UnityEngine.Random.Range(1f, 5f) + TileMap.GetComponent<Structures>().totalRadarPoints) && starNotificationSent == false)
            {
                GetComponent<ManagerParticles>().createCrewNotification("Star");
                starNotificationSent = true;
            }

            if (TileMap.GetComponent<Structures>().structure[0].timeUntilNextStar - Time.timeSinceLevelLoad < 0)
            {
                if (GetComponent<ManagerOptions>().enableStar == true && GetComponent<ManagerOptions>().GameOver == false)
                {
                    GetComponent<StarGenerator>().ManualGenerationStar(56, 150f, true, TileMap.GetComponent<Structures>().structure[0].seedStarType[TileMap.GetComponent<Structures>().structure[0].seedStarStage]);
                    advanceStarTimerSeed(false);
                }
                else
                {
                    print("Star creation disabled");
                    yield break;
                }
            }

            yield return new WaitForSeconds(delay);
        }
    }

    /// <summary>
    /// Same wrap and random option as the other advance methods; also re-arms the star warning.
    /// </summary>
    public void advanceStarTimerSeed(bool random)
    {
        if (TileMap.GetComponent<Structures>().structure[0].seedStarStage + 1 >= seedLength)
        {
            TileMap.GetComponent<Structures>().structure[0].seedStarStage = 1;
        }
        else
        {
            TileMap.GetComponent<Structures>().structure[0].seedStarStage++;
        }
        starNotificationSent = false;

        float delay = TileMap.GetComponent<Structures>().structure[0].seedStarTime[TileMap.GetComponent<Structures>().structure[0].seedStarStage];
        if (random)
        {
            delay = UnityEngine.Random.Range(5, delay);
        }
        TileMap.GetComponent<Structures>().structure[0].timeUntilNextStar = Time.timeSinceLevelLoad + delay;
    }

    /// <summary>
    /// Starts a one-off spawn of the configured asteroid counts, giving a layout that
    /// storeCurrentFieldInList can then save.
    /// </summary>
    public void spawnAsteroidFieldForCaching()
    {
        StartCoroutine(spawnAsteroidFieldForCachingCR());
    }

    /// <summary>
    /// Makes one placement attempt per frame, largest sizes first. A spot is accepted only if no
    /// collider on the asteroidCheck layers lies within 11 units; a failed attempt is retried the
    /// next frame, so a crowded band can take many frames. A button sound plays when all counts
    /// reach zero.
    /// </summary>
    IEnumerator spawnAsteroidFieldForCachingCR(){
        int spawnAsteroidLargeCache = spawnAsteroidLarge;
        int spawnAsteroidMediumCache = spawnAsteroidMedium;
        int spawnAsteroidSmallCache = spawnAsteroidSmall;

        // Large asteroids use z from -30 to 170 (70 plus or minus 100), medium ones 25 further
        // each way, small ones 50 further, all at x from -130 to 247.
        float bandRange = 200f;
        float testHeight = 70f;
        float bandMin = testHeight - bandRange*0.5f;
        float bandMax = testHeight + bandRange*0.5f;

        while (true){

            if (spawnAsteroidLargeCache> 0){
                //create large

                scale = Mathf.Round(UnityEngine.Random.Range(5.5f, 7f) * 10) / 10;
                Vector3 asteroidSpawnLocation = new Vector3(UnityEngine.Random.Range(-130f, 247f), 225f, UnityEngine.Random.Range(bandMin, bandMax));
                if (Physics.CheckSphere(asteroidSpawnLocation, 11f, asteroidCheck) == false){
                    createAsteroid(asteroidSpawnLocation, scale, Vector3.zero);
                    spawnAsteroidLargeCache --;
                }
            }
            else if (spawnAsteroidMediumCache> 0){
                //create medium

                scale = Mathf.Round(UnityEngine.Random.Range(3.5f, 5f) * 10) / 10;
                Vector3 asteroidSpawnLocation = new Vector3(UnityEngine.Random.Range(-130f, 247f), 225f, UnityEngine.Random.Range(bandMin - 25f, bandMax + 25f));
                if (Physics.CheckSphere(asteroidSpawnLocation, 11f, asteroidCheck) == false){
                    createAsteroid(asteroidSpawnLocation, scale, Vector3.zero);
                    spawnAsteroidMediumCache--;
                }
            }
            else if (spawnAsteroidSmallCache> 0){
                //create small

                scale = Mathf.Round(UnityEngine.Random.Range(1.6f, 3.2f) * 10) / 10;
                Vector3 asteroidSpawnLocation = new Vector3(UnityEngine.Random.Range(-130f, 247f), 225f, UnityEngine.Random.Range(bandMin - 50f, bandMax + 50f));
                if (Physics.CheckSphere(asteroidSpawnLocation, 11f, asteroidCheck) == false){
                    createAsteroid(asteroidSpawnLocation, scale, Vector3.zero);
                    spawnAsteroidSmallCache--;
                }
            }

            // early break when done
            if (spawnAsteroidLargeCache == 0 && spawnAsteroidMediumCache == 0 && spawnAsteroidSmallCache == 0){
                print("All spawned, breaking");
                GetComponent<ManagerAudio>().playSoundMouseErrorButton();
                yield break;
            }

            print("Number left: " + spawnAsteroidLargeCache + " , " + spawnAsteroidMediumCache + " , " + spawnAsteroidSmallCache);
            yield return null;
        }
    }

    /// <summary>
    /// Saves the children of AsteroidParticles into the layout selected by listIndex as (x, z,
    /// scale) triples.
    /// </summary>
    public void storeCurrentFieldInList(){
        print("storeCurrentFieldInList");
        if (asteroidListMaster == null){
            PoolingSystem pooling = PoolingSystem.Instance;
            asteroidListMaster = pooling.InstantiateAPS("AsteroidListMaster", Vector3.zero, Quaternion.identity, this.gameObject);
        }
        //clear the old one
        print("Clear and save: " + asteroidListMaster.GetComponent<AsteroidFieldLists>().listIndex);
        // Cleared first so a re-save replaces the layout instead of appending to it.
        returnAsteroidListFromType(asteroidListMaster.GetComponent<AsteroidFieldLists>().listIndex).Clear();

        //save new one
        foreach (Transform child in AsteroidParticles.transform) {
            returnAsteroidListFromType(asteroidListMaster.GetComponent<AsteroidFieldLists>().listIndex).Add(new Vector3(child.transform.position.x, child.transform.position.z, child.GetComponent<Asteroid>().returnScale()));
        }
    }

    public void clearAllAsteroids(){
        // Children are collected first because moving them to MiscParticles inside the transform
        // loop would change the set being enumerated.
        List<GameObject> tempList = new List<GameObject>();
        foreach (Transform child in AsteroidParticles.transform){
            tempList.Add(child.gameObject);
        }
        foreach (GameObject item in tempList){
            item.transform.SetParent(MiscParticles.transform);
            PoolingSystemExtensions.DestroyAPS(item.gameObject);
        }
    }

    /// <summary>
    /// Spawns one of the two plain asteroid prefabs at the given x and z, always at height 225; a
    /// non-zero direction replaces the asteroid's own.
    /// </summary>
    public void createAsteroid(Vector3 locationAutoHeight, float size, Vector3 direction)
    {

        PoolingSystem pooling = PoolingSystem.Instance;
        int rType = UnityEngine.Random.Range(1, 3);
        asteroid = pooling.InstantiateAPS("Asteroid " + rType.ToString(), new Vector3(locationAutoHeight.x, 225f, locationAutoHeight.z), Quaternion.identity, AsteroidParticles);

        asteroid.GetComponent<Asteroid>().scaleAsteroid(size, true);
        if (direction != Vector3.zero){
            asteroid.GetComponent<Asteroid>().setNewDirection(direction);
        }
        asteroid.GetComponent<Asteroid>().activateAsteroid();
    }

    /// <summary>
    /// Does nothing while asteroids are off or the game is over; otherwise sets the shared
    /// countdown and spawns the layout over several frames.
    /// </summary>
    public void createAsteroidField(int type, float offset, float startHeight, int total)
    { // type is which field is spawning

        if (GetComponent<ManagerOptions>().loadAsteroid == false || GetComponent<ManagerOptions>().GameOver == true)
        {
            return;
        }

        numberOfRemainingAsteroidsToSpawn = total;


        StartCoroutine(createAsteroidLoopCoroutine(type, offset));
    }

    IEnumerator createAsteroidLoopCoroutine(int type, float offset)
    {
        // this is important
        if (numberOfRemainingAsteroidsToSpawn > returnAsteroidListFromType(type).Count)
        {
            // A request larger than the layout is cut to length - 1. Example: 40 requested from a
            // 30 entry layout spawns 29 asteroids, entries 28 down to 0.
            numberOfRemainingAsteroidsToSpawn = returnAsteroidListFromType(type).Count - 1;
        }

        while (numberOfRemainingAsteroidsToSpawn > 0)
        {
            // Entries are read from the end backwards; x gets the seeded offset, z is shifted by
            // 300, and the stored third value is the scale.
            createAsteroid(new Vector3(returnAsteroidListFromType(type)[numberOfRemainingAsteroidsToSpawn - 1].x + offset, 0, returnAsteroidListFromType(type)[numberOfRemainingAsteroidsToSpawn - 1].y + 300), returnAsteroidListFromType(type)[numberOfRemainingAsteroidsToSpawn - 1].z, Vector3.zero);
            numberOfRemainingAsteroidsToSpawn--;
            // Waits 0.01 seconds of real time per asteroid, so the spawn rate ignores
            // Time.timeScale.
            yield return StartCoroutine(WaitForRealSeconds(0.01f));
        }
        print("resetting roid number");
        numberOfRemainingAsteroidsToSpawn = 0;
        yield break;
    }

    /// <summary>
    /// Spawns an ore asteroid whose prefab name combines the ore type and a random variant 1 or 2,
    /// scales it while at the off-scene marker position, then moves it to height 225 at the given x
    /// and z; randomDir gives it a random heading.
    /// </summary>
    public void createOre(string type, Vector3 locationAutoHeight, float size, Vector3 direction, bool randomDir)
    {
        PoolingSystem pooling = PoolingSystem.Instance;
        randomAsteroidType = UnityEngine.Random.Range(1, 3);
        ore = pooling.InstantiateAPS("Asteroid " + type + " " + randomAsteroidType.ToString(), new Vector3(-444, -444, -444), Quaternion.Euler(0, 0, 0), AsteroidParticles);
        ore.GetComponent<Asteroid>().scaleAsteroid(size, true);
        ore.transform.position = new Vector3(locationAutoHeight.x, 225, locationAutoHeight.z);
        if (randomDir)
        {
            ore.GetComponent<Asteroid>().setNewDirection(new Vector3(UnityEngine.Random.Range(-360f, 360f), 0, UnityEngine.Random.Range(-360f, 360f)));
        }
        ore.GetComponent<Asteroid>().activateAsteroid();
    }

    /// <summary>
    /// Breaks an asteroid or ore into three pieces of about a third of its scale, within 20
    /// percent. Example: scale 6 gives 2 plus or minus 0.4. Each piece lands within half its scale
    /// of the origin and gets a random heading.
    /// </summary>
    public void createAsteroidFragments(Vector3 location, float scale, string type)
    {
        int fragmentCount = 3;

        newScale = (scale / fragmentCount) + UnityEngine.Random.Range(-(scale / fragmentCount) * 0.2f, (scale / fragmentCount) * 0.2f);
        PoolingSystem pooling = PoolingSystem.Instance;
        for (int i = 0; i < fragmentCount; i++)
        {
            asteroidFragmentSpawnLocation = new Vector3(location.x + UnityEngine.Random.Range(-newScale * 0.5f, newScale * 0.5f), 225, location.z + UnityEngine.Random.Range(-newScale * 0.5f, newScale * 0.5f));
            if (type == "Asteroid")
            {
                // Range(1, 100) yields 1 to 99, so 30 of 99 plain asteroid fragments become ore.
                if (UnityEngine.Random.Range(1, 100) <= 30)
                {
                    // Ore mix over 1 to 99: Metal 60, Ice 20, Silicon 12, Gold 7.
                    int oreType = UnityEngine.Random.Range(1, 100);
                    if (newScale > 1.5f)
                    {
                        // Ore pieces above 1.5 shrink by 0.5 to 1. newScale is a field, so the
                        // smaller value carries over to the remaining fragments of this call.
                        newScale = newScale - UnityEngine.Random.Range(0.5f, 1f);
                    }

                    if (oreType <= 60)
                    {
                        createOre("Metal", asteroidFragmentSpawnLocation, newScale, Vector3.zero, true);
                    }
                    else if (oreType <= 80)
                    {
                        createOre("Ice", asteroidFragmentSpawnLocation, newScale, Vector3.zero, true);
                    }
                    else if (oreType <= 92)
                    {
                        createOre("Silicon", asteroidFragmentSpawnLocation, newScale, Vector3.zero, true);
                    }
                    else
                    {
                        createOre("Gold", asteroidFragmentSpawnLocation, newScale, Vector3.zero, true);
                    }


                }
                else
                {
                    randomAsteroidType = UnityEngine.Random.Range(1, 3);
                    asteroid = pooling.InstantiateAPS("Asteroid " + randomAsteroidType.ToString(), new Vector3(-444, -444, -444), Quaternion.Euler(0, 0, 0), AsteroidParticles);
                    asteroid.GetComponent<Asteroid>().scaleAsteroid(newScale, true);
					asteroid.transform.position = asteroidFragmentSpawnLocation;
                    asteroid.GetComponent<Asteroid>().setNewDirection(new Vector3(UnityEngine.Random.Range(-360f, 360f), 0, UnityEngine.Random.Range(-360f, 360f)));
                    asteroid.GetComponent<Asteroid>().activateAsteroid();
                }
            }
            else
            {
                // Any other body type splits into ore of that same type.
                createOre(type, asteroidFragmentSpawnLocation, newScale, Vector3.zero, true);

            }
        }
    }

    /// <summary>
    /// Places a single size 4 metal ore at a fixed spot with no random heading.
    /// </summary>
    public void spawnOreTest()
    {
        createOre("Metal", new Vector3(69, 225, 84.5f), 4, Vector3.zero, false);
    }

    /// <summary>
    /// When a planet falls due and planets are on, places one at a random x from 5 to 105 at z 200.
    /// With planets present, up to four positions are tried; if all fail the seed is not advanced
    /// and the next poll tries again. Disabled planets end the timer.
    /// </summary>
    IEnumerator planetSpawnTimer(float delay)
    {
        while (true)
        {
            if (TileMap.GetComponent<Structures>().structure[0].timeUntilNextPlanet - Time.timeSinceLevelLoad < 0)
            {
                if (GetComponent<ManagerOptions>().enablePlanets && !GetComponent<ManagerOptions>().GameOver)
                {
                    tries = 3;
                    pos = UnityEngine.Random.Range(5f, 105f);
                    safe = true;
                    spawned = false;

                    // No planets yet, so the first one is placed without a distance check.
                    if (PlanetParticles.transform.childCount == 0)
                    {// first time spawn no planets yet
                        GetComponent<PlanetGenerator>().ManualGeneration(pos, 200f, false);
                        advancePlanetTimerSeed();
                    }
                    else
                    {
                        // check X position to check distance to current planets

                        while (tries >= 0 && !spawned)
                        {
                            safe = true;
                            pos = UnityEngine.Random.Range(5f, 105f);
                            foreach (Transform planet in PlanetParticles.transform)
                            {
                                // Only planets whose z is still above 110 can block a position.
                                if (Mathf.Abs(pos - planet.position.x) < planetDistance)
                                {
                                    if (planet.position.z > 110)
                                    {
                                        safe = false;
                                    }
                                }
                            }

                            if (safe)
                            {
                                GetComponent<PlanetGenerator>().ManualGeneration(pos, 200f, false);
                                advancePlanetTimerSeed();
                                spawned = true;
                                tries = 0;
                            }
                            else
                            {
                                // tries starts at 3 and the loop runs while it is 0 or more,
                                // giving four attempts.
                                tries--;
                            }
                        }

                    }
                }
                else
                {
                    print("Planets creation disabled");
                    yield break;
                }
            }
            yield return new WaitForSeconds(delay);
        }
    }



    /// <summary>
    /// Advances the planet stage with the same wrap to 1 and schedules the next planet from its
    /// seeded interval.
    /// </summary>
    private void advancePlanetTimerSeed()
    {
        if (TileMap.GetComponent<Structures>().structure[0].seedPlanetStage + 1 >= seedLength)
        {
            TileMap.GetComponent<Structures>().structure[0].seedPlanetStage = 1;
        }
        else
        {

            TileMap.GetComponent<Structures>().structure[0].seedPlanetStage++;
        }

        TileMap.GetComponent<Structures>().structure[0].timeUntilNextPlanet = Time.timeSinceLevelLoad + TileMap.GetComponent<Structures>().structure[0].seedPlanetTime[TileMap.GetComponent<Structures>().structure[0].seedPlanetStage];
    }

    /// <summary>
    /// Waits in unscaled time, so pausing or slowing Time.timeScale does not stretch it.
    /// </summary>
    IEnumerator WaitForRealSeconds(float time)
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Restarts all three nebula particle systems; each layer must already exist.
    /// </summary>
    public void resetCurrentNebula()
    {
        nebula1.SetActive(false);
        nebula1.SetActive(true);
        nebula2.SetActive(false);
        nebula2.SetActive(true);
        nebula3.SetActive(false);
        nebula3.SetActive(true);
    }

    /// <summary>
    /// Returns the three nebula layer objects to the pool.
    /// </summary>
    public void clearNebula()
    {
        PoolingSystemExtensions.DestroyAPS(nebula1);
        PoolingSystemExtensions.DestroyAPS(nebula2);
        PoolingSystemExtensions.DestroyAPS(nebula3);
    }

    /// <summary>
    /// Pauses the nebula layers and the three background star systems, which are found by name.
    /// </summary>
    public void pauseNebula()
    {
        nebula1.GetComponent<ParticleSystem>().Pause();
        nebula2.GetComponent<ParticleSystem>().Pause();
        nebula3.GetComponent<ParticleSystem>().Pause();
        GameObject.Find("BackgroundStars").GetComponent<ParticleSystem>().Pause();
        GameObject.Find("BackgroundStarsRed").GetComponent<ParticleSystem>().Pause();
        GameObject.Find("BackgroundStarsBlue").GetComponent<ParticleSystem>().Pause();
    }

    public void jumpToRandomBackground()
    {
        // Picks a nebula stage from 0 to seedLength - 2, then recolours all layers at once with
        // their particles restarted; the next change is scheduled from that stage.
        int rr = UnityEngine.Random.Range(0, seedLength - 1);
        TileMap.GetComponent<Structures>().structure[0].seedNebulaStage = rr;
        TileMap.GetComponent<Structures>().structure[0].timeUntilNextNebula = Time.timeSinceLevelLoad + TileMap.GetComponent<Structures>().structure[0].seedNebulaChangeTime[TileMap.GetComponent<Structures>().structure[0].seedNebulaStage];
        updateNebula(1, true);
        updateNebula(2, true);
        updateNebula(3, true);
    }

    public float returnMaxAsteroidSpawnTime()
    {
        return asteroidSpawnTimeMax;
    }

    public float returnDefaultAsteroidSpawnHeight()
    {
        return defaultAsteroidSpawnHeight;
    }
    #region ColorExtensions

    /// <summary>
    /// Adjust the alpha of a color.
    /// </summary>
    private Color adjustColorTransparency(Color color, float trans) {
        return new Color(color.r, color.g, color.b, trans);
    }

    /// <summary>
    /// Adjust the brightness of an RGB color.
    /// </summary>
    private Color adjustColorBrightness(Color color, float brightness) {
        // Scales RGB and forces alpha to 1; a factor of 1.3 turns (0.5, 0.4, 0.2) into (0.65,
        // 0.52, 0.26).
        return new Color(color.r * brightness, color.g * brightness, color.b * brightness, 1f);
    }
    #endregion
}
