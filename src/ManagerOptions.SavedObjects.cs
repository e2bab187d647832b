/*
 * Saves and restores the ship's surroundings: crew, asteroids, planets, stars, projectiles and
 * colour presets. Each setup method clears its active list, collects the active children of a
 * particle parent, and copies their state into a fresh save array. Each execute method reads that
 * array back, once it has been filled by its setup method or by loading, and rebuilds objects
 * through the pooling system or the encounter, planet and star generators. Crew are rebuilt from a
 * ship's Crew.crewSaveData rather than a shared array. Projectile fuses and all projectile colours
 * rely on TileMap's structure[0].
 */
using UnityEngine;
public partial class ManagerOptions : MonoBehaviour {

	//crew
	public void executeCrewCreationAfterLoadingData(GameObject ship){
		// A ship with no saved crew entries creates nothing and leaves its crew list alone.
		if(ship.GetComponent<Crew>().crewSaveData.Length > 0){
			// One pooler reference is used for both the crew member and any carried body spawned
			// in the same pass.
			PoolingSystem pooler = PoolingSystem.Instance;
			//send data to new npcs
			for(int i=0;i<=ship.GetComponent<Crew>().crewSaveData.Length-1;i++){
				//setup deadcrew job then if alive/unbeingworked create the npc
				if(!ship.GetComponent<Crew>().crewSaveData[i].isBeingWorked){
					// Entries flagged isBeingWorked are skipped. A body being carried is rebuilt
					// further down from the trash fields of the entry for the crew member carrying
					// it, so it is not spawned twice.
					GameObject crew = pooler.InstantiateAPS("CrewPrefab",ship.GetComponent<Crew>().crewSaveData[i].aiPosition, Quaternion.identity, aiParent);
					// Crew of the ship named EnemyShip move to layer 18, and so does every child,
					// including inactive ones because of the true argument. They also get a
					// pathfinding height of 15, so they are kept apart from the player ship's
					// crew.
					if(ship.name == "EnemyShip"){
						crew.layer = 18; 
						Transform[] allChildren = crew.GetComponentsInChildren<Transform>(true);
						foreach (Transform child in allChildren) {
						    child.gameObject.layer = 18;
						}
						crew.GetComponent<AI>().pathfindingHeight = 15;
					}
					// myShip is set before any other AI field, so everything after this already
					// refers to the right ship.
					crew.GetComponent<AI>().myShip = ship;
					//trait data
					crew.GetComponent<AI>().aiName = ship.GetComponent<Crew>().crewSaveData[i].aiName;
					crew.GetComponent<AI>().aiType = ship.GetComponent<Crew>().crewSaveData[i].aiType;
					crew.GetComponent<AI>().aiTask = ship.GetComponent<Crew>().crewSaveData[i].aiTask;
					crew.GetComponent<AI>().aiHealth = ship.GetComponent<Crew>().crewSaveData[i].aiHealth;
					crew.GetComponent<AI>().aiHealthMax = ship.GetComponent<Crew>().crewSaveData[i].aiHealthMax;
					crew.GetComponent<AI>().aiOxygen = ship.GetComponent<Crew>().crewSaveData[i].aiOxygen;
					crew.GetComponent<AI>().aiOxygenMax = ship.GetComponent<Crew>().crewSaveData[i].aiOxygenMax;
					crew.GetComponent<AI>().aiMoral = ship.GetComponent<Crew>().crewSaveData[i].aiMoral;
					crew.GetComponent<AI>().aiMoralMax = ship.GetComponent<Crew>().crewSaveData[i].aiMoralMax;
					crew.GetComponent<AI>().aiEnergy = ship.GetComponent<Crew>().crewSaveData[i].aiEnergy;
					crew.GetComponent<AI>().aiEnergyMax = ship.GetComponent<Crew>().crewSaveData[i].aiEnergyMax;
					crew.GetComponent<AI>().aiFood = ship.GetComponent<Crew>().crewSaveData[i].aiFood;
					crew.GetComponent<AI>().aiFoodMax = ship.GetComponent<Crew>().crewSaveData[i].aiFoodMax;
					crew.GetComponent<AI>().aiWater = ship.GetComponent<Crew>().crewSaveData[i].aiWater;
					crew.GetComponent<AI>().aiWaterMax = ship.GetComponent<Crew>().crewSaveData[i].aiWaterMax;
					crew.GetComponent<AI>().aiExperience = ship.GetComponent<Crew>().crewSaveData[i].aiExperience;
					crew.GetComponent<AI>().aiExperienceMax = ship.GetComponent<Crew>().crewSaveData[i].aiExperienceMax;
					crew.GetComponent<AI>().aiGender = ship.GetComponent<Crew>().crewSaveData[i].aiGender;
					// The food and water requirements come from the ship's Crew component as it is
					// now, not from the save entry. They follow the current ship settings.
					crew.GetComponent<AI>().foodRequirement = ship.GetComponent<Crew>().returnFoodRequirement();
					crew.GetComponent<AI>().waterRequirement = ship.GetComponent<Crew>().returnWaterRequirement();
					//skills
					crew.GetComponent<AI>().aiSkillEngineering = ship.GetComponent<Crew>().crewSaveData[i].aiSkillEngineering;
					// setMaxSpeed runs right after agility is restored and before the remaining
					// skills. Dead crew skip it and keep whatever speed the pooled prefab carries.
					crew.GetComponent<AI>().aiSkillAgility =  ship.GetComponent<Crew>().crewSaveData[i].aiSkillAgility;
					if(!ship.GetComponent<Crew>().crewSaveData[i].isDead){
						crew.GetComponent<AI>().setMaxSpeed();
					}
					crew.GetComponent<AI>().aiSkillEndurance =  ship.GetComponent<Crew>().crewSaveData[i].aiSkillEndurance;
					crew.GetComponent<AI>().aiSkillIntelligence = ship.GetComponent<Crew>().crewSaveData[i].aiSkillIntelligence;
					crew.GetComponent<AI>().aiSkillCombat = ship.GetComponent<Crew>().crewSaveData[i].aiSkillCombat;
					crew.GetComponent<AI>().baseSkillEngineering = ship.GetComponent<Crew>().crewSaveData[i].baseSkillEngineering;
					crew.GetComponent<AI>().baseSkillAgility =  ship.GetComponent<Crew>().crewSaveData[i].baseSkillAgility;
					crew.GetComponent<AI>().baseSkillEndurance =  ship.GetComponent<Crew>().crewSaveData[i].baseSkillEndurance;
					crew.GetComponent<AI>().baseSkillIntelligence = ship.GetComponent<Crew>().crewSaveData[i].baseSkillIntelligence;
					crew.GetComponent<AI>().baseSkillCombat = ship.GetComponent<Crew>().crewSaveData[i].baseSkillCombat;
					//bools
					crew.GetComponent<AI>().isWorking = ship.GetComponent<Crew>().crewSaveData[i].isWorking;
					crew.GetComponent<AI>().isCleaning = ship.GetComponent<Crew>().crewSaveData[i].isCleaning;
					crew.GetComponent<AI>().isPersonal = ship.GetComponent<Crew>().crewSaveData[i].isPersonal;
					crew.GetComponent<AI>().isDead = ship.GetComponent<Crew>().crewSaveData[i].isDead;
					crew.GetComponent<AI>().inSpace =  ship.GetComponent<Crew>().crewSaveData[i].inSpace;
					crew.GetComponent<AI>().isBeingWorked = ship.GetComponent<Crew>().crewSaveData[i].isBeingWorked;
					crew.GetComponent<AI>().isBeingCarried = ship.GetComponent<Crew>().crewSaveData[i].isBeingCarried;
					crew.GetComponent<AI>().haveAssignedWorkstation = ship.GetComponent<Crew>().crewSaveData[i].haveAssignedWorkstation;
					crew.GetComponent<AI>().moveDirection = ship.GetComponent<Crew>().crewSaveData[i].moveDirection;
					crew.GetComponent<AI>().countAirlock = ship.GetComponent<Crew>().crewSaveData[i].countAirlock;
					crew.GetComponent<AI>().countFood = ship.GetComponent<Crew>().crewSaveData[i].countFood;
					crew.GetComponent<AI>().countWater = ship.GetComponent<Crew>().crewSaveData[i].countWater;
					crew.GetComponent<AI>().countSleep = ship.GetComponent<Crew>().crewSaveData[i].countSleep;
					crew.GetComponent<AI>().countHeal = ship.GetComponent<Crew>().crewSaveData[i].countHeal;
					crew.GetComponent<AI>().myCurrentTarget = ship.GetComponent<Crew>().crewSaveData[i].myCurrentTarget;
					crew.GetComponent<AI>().myJobReference = ship.GetComponent<Crew>().crewSaveData[i].myJobReference;
					crew.GetComponent<AI>().myUtilityReference = ship.GetComponent<Crew>().crewSaveData[i].myUtilityReference;
					crew.GetComponent<AI>().myNullLocation = ship.GetComponent<Crew>().crewSaveData[i].myNullLocation;
					crew.GetComponent<AI>().myBedLocation = ship.GetComponent<Crew>().crewSaveData[i].myBedLocation;
					crew.GetComponent<AI>().myVocationType = ship.GetComponent<Crew>().crewSaveData[i].myVocationType;
					crew.GetComponent<AI>().myManualTarget = ship.GetComponent<Crew>().crewSaveData[i].myManualTarget;
					crew.GetComponent<AI>().myAssignedWorkstation = ship.GetComponent<Crew>().crewSaveData[i].myAssignedWorkstation;
					// The position cache is reset to zero rather than restored, so the first
					// position check after loading starts fresh.
					crew.GetComponent<AI>().positionCache = Vector3.zero;
					crew.GetComponent<AI>().newTile =  ship.GetComponent<Crew>().crewSaveData[i].newTile;
					crew.GetComponent<AI>().oldTile =  ship.GetComponent<Crew>().crewSaveData[i].oldTile;
					crew.GetComponent<AI>().aiMoralCache =  ship.GetComponent<Crew>().crewSaveData[i].aiMoralCache;
					crew.GetComponent<AI>().heightMod =  ship.GetComponent<Crew>().crewSaveData[i].heightMod;
					crew.GetComponent<AI>().heightSpaceMod =  ship.GetComponent<Crew>().crewSaveData[i].heightSpaceMod;
					crew.GetComponent<AI>().heightRandomOffset =  ship.GetComponent<Crew>().crewSaveData[i].heightRandomOffset;
					//character texturing
					crew.GetComponent<AI>().bodyType =  ship.GetComponent<Crew>().crewSaveData[i].bodyType;
					crew.GetComponent<AI>().headType =  ship.GetComponent<Crew>().crewSaveData[i].headType;
					crew.GetComponent<AI>().hairType =  ship.GetComponent<Crew>().crewSaveData[i].hairType;
					crew.GetComponent<AI>().itemColorAI = ship.GetComponent<Crew>().crewSaveData[i].itemColorAI ;
					crew.GetComponent<AI>().upgradeColorAI = ship.GetComponent<Crew>().crewSaveData[i].upgradeColorAI ;
					crew.GetComponent<AI>().decorationColorAI = ship.GetComponent<Crew>().crewSaveData[i].decorationColorAI ;
					crew.GetComponent<AI>().hairColorAI =  ship.GetComponent<Crew>().crewSaveData[i].hairColorAI;
					crew.GetComponent<AI>().faceColorAI =  ship.GetComponent<Crew>().crewSaveData[i].faceColorAI;
					crew.GetComponent<AI>().headColorAI =  ship.GetComponent<Crew>().crewSaveData[i].headColorAI;
					crew.GetComponent<AI>().bodyColorAI =  ship.GetComponent<Crew>().crewSaveData[i].bodyColorAI;
					// updateCrewDefaults runs only after every body, head, hair and colour field
					// above has been assigned. runFaceUpdate and updateCharacterTexture below then
					// build on those defaults.
					crew.GetComponent<AI>().updateCrewDefaults();
					//other
					crew.GetComponent<AI>().uniqueID = ship.GetComponent<Crew>().crewSaveData[i].uniqueID ;
					crew.GetComponent<AI>().isManual = ship.GetComponent<Crew>().crewSaveData[i].isManual ;
					crew.GetComponent<AI>().isHeadingBackToShipForJob = ship.GetComponent<Crew>().crewSaveData[i].isHeadingBackToShipForJob ;
					crew.GetComponent<AI>().isLeavingShipToReenterDifferentPlace = ship.GetComponent<Crew>().crewSaveData[i].isLeavingShipToReenterDifferentPlace;
					crew.GetComponent<AI>().ventDirection = ship.GetComponent<Crew>().crewSaveData[i].ventDirection ;
					//update the game and rejoin ai
					ship.GetComponent<Crew>().crewList.Add(crew);
					// The crew member has just been added to the ship's crewList, before its face
					// and texture are refreshed.
					crew.GetComponent<AI>().runFaceUpdate();
					crew.GetComponent<AI>().updateCharacterTexture();
					// An idle crew member with no manual order is sent back to its null location.
					// Example: task "Idle", target a workstation, isManual false gives a target of
					// myNullLocation. The routing below then starts walkIdleDelay for it. Manual
					// crew instead get walkManual after 0.1 seconds.
					if(!crew.GetComponent<AI>().isManual && crew.GetComponent<AI>().aiTask == "Idle" && crew.GetComponent<AI>().myCurrentTarget != crew.GetComponent<AI>().myNullLocation){
						crew.GetComponent<AI>().myCurrentTarget = crew.GetComponent<AI>().myNullLocation;
					}else if(crew.GetComponent<AI>().isManual){
						StartCoroutine(walkManual(crew,0.1f));
					}
					// Only the ship named TileMap refreshes the jobs panel, so loading EnemyShip
					// crew leaves the player's UI untouched.
					if(ship.name == "TileMap"){
						GetComponent<MouseUI>().updateJobsPanel();
					}
					//trash
					if(crew.GetComponent<AI>().isDead && !crew.GetComponent<AI>().inSpace){
						// A body that is dead and still aboard (not inSpace) is registered as a
						// trash job on its ship, so crew can pick it up again.
						GetComponent<ManagerJobs>().addTrash(crew,ship);
					}
					// Vent rotation and speed are rolled again on every load and are not saved.
					// Living crew get speeds of 0.75 to 1.25, carried bodies below get 1.5 to 3.5.
					crew.GetComponent<AI>().ventRotation = Random.Range(5.1f,105f);
					crew.GetComponent<AI>().ventSpeed = Random.Range(0.75f,1.25f);
					//create corpse with values from ai, the corpse will setup ai
					if(crew.GetComponent<AI>().aiTask == "DumpingTrash" || crew.GetComponent<AI>().aiTask == "HeadingToTrash"){
						// A carrier whose task is DumpingTrash or HeadingToTrash brings back the
						// body it holds. The body is spawned as a second pooled CrewPrefab at the
						// carrier's saved aiPosition, then moved to trashPosition. Only the trash
						// fields of the carrier's entry are copied onto it.
						GameObject trash = pooler.InstantiateAPS("CrewPrefab",ship.GetComponent<Crew>().crewSaveData[i].aiPosition, Quaternion.identity, aiParent);
						if(ship.name == "EnemyShip"){
							trash.layer = 18; 
							Transform[] allChildren = trash.GetComponentsInChildren<Transform>(true);
							foreach (Transform child in allChildren) {
							    child.gameObject.layer = 18;
							}
							trash.GetComponent<AI>().pathfindingHeight = 15;
						}
						// Appearance fields are set before updateCrewDefaults so the body looks
						// the same as when it was saved. Stats such as health and skills are not
						// restored for the body.
						trash.GetComponent<AI>().moveDirection =  ship.GetComponent<Crew>().crewSaveData[i].trashMoveDirection;
						trash.GetComponent<AI>().aiMoralCache = ship.GetComponent<Crew>().crewSaveData[i].trashAiMoralCache ;
						trash.GetComponent<AI>().heightMod = ship.GetComponent<Crew>().crewSaveData[i].trashHeightMod ;
						trash.GetComponent<AI>().heightSpaceMod = ship.GetComponent<Crew>().crewSaveData[i].trashHeightSpaceMod ;
						trash.GetComponent<AI>().heightRandomOffset = ship.GetComponent<Crew>().crewSaveData[i].trashHeightRandomOffset ;
						trash.GetComponent<AI>().bodyType = ship.GetComponent<Crew>().crewSaveData[i].trashBodyType ;
						trash.GetComponent<AI>().headType = ship.GetComponent<Crew>().crewSaveData[i].trashHeadType ;
						trash.GetComponent<AI>().hairType = ship.GetComponent<Crew>().crewSaveData[i].trashHairType ;
						trash.GetComponent<AI>().hairColorAI = ship.GetComponent<Crew>().crewSaveData[i].trashHairColorAI ;
						trash.GetComponent<AI>().faceColorAI = ship.GetComponent<Crew>().crewSaveData[i].trashFaceColorAI ;
						trash.GetComponent<AI>().headColorAI = ship.GetComponent<Crew>().crewSaveData[i].trashHeadColorAI ;
						trash.GetComponent<AI>().bodyColorAI = ship.GetComponent<Crew>().crewSaveData[i].trashBodyColorAI ;
						trash.GetComponent<AI>().updateCrewDefaults();
						// These flags mark the new object as a dead body that is being carried.
						trash.GetComponent<AI>().isDead = true;
						trash.GetComponent<AI>().isBeingWorked = true;
						trash.GetComponent<AI>().isBeingCarried = true;
						trash.GetComponent<AI>().myShip = ship;
						trash.GetComponent<AI>().aiType = ship.GetComponent<Crew>().crewSaveData[i].trashAiType;
						trash.GetComponent<AI>().myShip = ship;
						// The position is applied through the AI component's transform, which
						// overrides the carrier's position used at spawn.
						trash.GetComponent<AI>().transform.position = ship.GetComponent<Crew>().crewSaveData[i].trashPosition;
						// isBeingCarried was just set to true, so the carrier's itemGameobject
						// always points at this body.
						if(trash.GetComponent<AI>().isBeingCarried){
							crew.GetComponent<AI>().itemGameobject = trash;
						}
						// The carrier keeps the body as its trash job, and the body gets the
						// carrier's saved vent direction.
						crew.GetComponent<AI>().myTrashJob = trash;
						trash.GetComponent<AI>().ventRotation = Random.Range(5.1f,105f);
						// The body's vent speed range (1.5 to 3.5) is faster than the one for
						// living crew.
						trash.GetComponent<AI>().ventSpeed = Random.Range(1.5f,3.5f);
						trash.GetComponent<AI>().ventDirection = ship.GetComponent<Crew>().crewSaveData[i].ventDirection ;
						// The body is registered as trash and added to crewList like any other
						// crew object, so it takes part in later saves and job lookups.
						GetComponent<ManagerJobs>().addTrash(trash,ship);
						ship.GetComponent<Crew>().crewList.Add(trash);
						trash.GetComponent<AI>().runFaceUpdate();
						trash.GetComponent<AI>().updateCharacterTexture();
						// The carrier resumes its walk right away through its own AI method. The
						// routing below may also start the delayed moveToTarget coroutine.
						crew.GetComponent<AI>().moveToTarget();
					}
					//figure out where npc is going
					if(!crew.GetComponent<AI>().isDead && crew.GetComponent<AI>().myCurrentTarget == crew.GetComponent<AI>().myNullLocation){
						// Routing: living crew aimed at their null location get walkIdleDelay, and
						// other living crew get the moveToTarget coroutine, both after 0.1
						// seconds. Dead crew have their RVOController disabled, so the body no
						// longer takes part in RVO local avoidance.
						StartCoroutine(walkIdleDelay(crew,0.1f));
					}else if(!crew.GetComponent<AI>().isDead){
						StartCoroutine(moveToTarget(crew,0.1f));
					}else if(crew.GetComponent<AI>().isDead){
						crew.GetComponent<Pathfinding.RVO.RVOController>().enabled = false;
					}
					// activateChecks runs last, after all restored state, the crew list entry and
					// any carried body are in place.
					crew.GetComponent<AI>().activateChecks();
				}
			}
		}
	}
	//asteroids	
	void setupAsteroidDataForSaving(){
		// The list is rebuilt on every save, and inactive children such as pooled objects waiting
		// for reuse are left out. The save array below is therefore sized to active asteroids
		// only: with none active it has length zero and the matching execute method creates
		// nothing.
		activeAsteroids.Clear();
		foreach(Transform child in AsteroidParticles.transform){
			if(child.gameObject.activeSelf)
				activeAsteroids.Add(child.gameObject);
		}
		// Each entry keeps direction, scale, world position and type. The type string decides on
		// load whether it becomes an asteroid or an ore.
		asteroidSaveData = new AsteroidInfo[activeAsteroids.Count];
		for(int i=0;i<=activeAsteroids.Count-1;i++){
			asteroidSaveData[i] = new AsteroidInfo();
			asteroidSaveData[i].direction = activeAsteroids[i].GetComponent<Asteroid>().returnDirection();
			asteroidSaveData[i].scale = activeAsteroids[i].GetComponent<Asteroid>().returnScale();
			asteroidSaveData[i].location = activeAsteroids[i].transform.position;
			asteroidSaveData[i].type = activeAsteroids[i].GetComponent<Asteroid>().returnType();
		}
	}
	
	/// <summary>
	/// Rebuilds the saved asteroids through ManagerEncounters. An empty array does nothing.
	/// </summary>
	public void executeAsteroidCreationAfterLoadingData(){
		if(asteroidSaveData.Length > 0){
			for(int i=0;i<=asteroidSaveData.Length-1;i++){
				// The type "Asteroid" goes to createAsteroid. Any other type string is passed on
				// as the ore type to createOre, with false as its last argument.
				if(asteroidSaveData[i].type=="Asteroid"){
					GetComponent<ManagerEncounters>().createAsteroid(asteroidSaveData[i].location,asteroidSaveData[i].scale,asteroidSaveData[i].direction);
				}else{
					GetComponent<ManagerEncounters>().createOre(asteroidSaveData[i].type,asteroidSaveData[i].location,asteroidSaveData[i].scale, asteroidSaveData[i].direction, false);
				}
			}
		}
	}
	//planets
	void setupPlanetDataForSaving(){
		// Same collect-then-copy pattern as the asteroids, over the active children of
		// PlanetParticles. Each entry stores position, colours, cloud settings, land mass, the gck
		// values, the Perlin settings and the cloud and city flags from PlanetParent.
		activePlanets.Clear();
		foreach(Transform child in PlanetParticles.transform){
			if(child.gameObject.activeSelf)
				activePlanets.Add(child.gameObject);
		}
		// An array with no active planets has length zero, and
		// executePlanetCreationAfterLoadingData then creates nothing.
		planetSaveData = new PlanetInfo[activePlanets.Count];
		for(int i=0;i<=activePlanets.Count-1;i++){
			planetSaveData[i] = new PlanetInfo();
			planetSaveData[i].spawnPosition = activePlanets[i].transform.position;
			planetSaveData[i].RPColor = activePlanets[i].GetComponent<PlanetParent>().RPColor;
			planetSaveData[i].CloudMovementSpeed = activePlanets[i].GetComponent<PlanetParent>().CloudMovementSpeed;
			planetSaveData[i].CloudRotationSpeed = activePlanets[i].GetComponent<PlanetParent>().CloudRotationSpeed;
			planetSaveData[i].PlanetParentRadius = activePlanets[i].GetComponent<PlanetParent>().PlanetParentRadius;
			planetSaveData[i].LandMassPercentage = activePlanets[i].GetComponent<PlanetParent>().LandMassPercentage;
			planetSaveData[i].AtmoColor = activePlanets[i].GetComponent<PlanetParent>().AtmoColor;
			planetSaveData[i].CloudColor = activePlanets[i].GetComponent<PlanetParent>().CloudColor;
			planetSaveData[i].gck1_0 = activePlanets[i].GetComponent<PlanetParent>().gck1_0;
			planetSaveData[i].gck1_1 = activePlanets[i].GetComponent<PlanetParent>().gck1_1;
			planetSaveData[i].gck1_2 = activePlanets[i].GetComponent<PlanetParent>().gck1_2;
			planetSaveData[i].gck1_3 = activePlanets[i].GetComponent<PlanetParent>().gck1_3;
			planetSaveData[i].gck2_0 = activePlanets[i].GetComponent<PlanetParent>().gck2_0;
			planetSaveData[i].gck2_1 = activePlanets[i].GetComponent<PlanetParent>().gck2_1;
			planetSaveData[i].perlin_frequency = activePlanets[i].GetComponent<PlanetParent>().perlin_frequency;
			planetSaveData[i].perlin_lacunarity = activePlanets[i].GetComponent<PlanetParent>().perlin_lacunarity;
			planetSaveData[i].perlin_gain = activePlanets[i].GetComponent<PlanetParent>().perlin_gain;
			planetSaveData[i].GenerateClouds = activePlanets[i].GetComponent<PlanetParent>().GenerateClouds;
			planetSaveData[i].GenerateCities = activePlanets[i].GetComponent<PlanetParent>().GenerateCities;
		}
		
	}
	
	/// <summary>
	/// Recreates one planet for each saved entry through PlanetGenerator.
	/// </summary>
	public void executePlanetCreationAfterLoadingData(){
		if(planetSaveData.Length > 0){
			for(int i=0;i<=planetSaveData.Length-1;i++){
				// The generator receives only the x and z of the saved spawnPosition, with false
				// as its last argument. Example: an entry at (120, 0, -40) calls
				// ManualGeneration(120, -40, false).
				GetComponent<PlanetGenerator>().ManualGeneration(planetSaveData[i].spawnPosition.x, planetSaveData[i].spawnPosition.z, false);
			}
		}
	}
	//stars
	void setupStarDataForSaving(){
		// Collects the active children of StarParticles and stores only each star's position and
		// its StarParent type.
		activeStars.Clear();
		foreach(Transform child in StarParticles.transform){
			if(child.gameObject.activeSelf)
				activeStars.Add(child.gameObject);
		}
		starSaveData = new StarInfo[activeStars.Count];
		for(int i=0;i<=activeStars.Count-1;i++){
			starSaveData[i] = new StarInfo();
			starSaveData[i].position = activeStars[i].transform.position;
			starSaveData[i].type = activeStars[i].GetComponent<StarParent>().type;
		}
	}
	
	/// <summary>
	/// Rebuilds stars from x and z, passing true and the saved type to ManualGenerationStar. An
	/// empty array creates nothing.
	/// </summary>
	public void executeStarCreationAfterLoadingData(){
		if(starSaveData.Length > 0){
			for(int i=0;i<=starSaveData.Length-1;i++){
				// The y of the saved position is not passed on, so stars are placed from their
				// horizontal coordinates alone.
				GetComponent<StarGenerator>().ManualGenerationStar(starSaveData[i].position.x,starSaveData[i].position.z, true, starSaveData[i].type);
			}
		}
	}
	//projectiles
	void setupProjectileDataForSaving(){
		// Only active projectiles under ProjectileParticles are saved. Pooled, inactive ones are
		// left out.
		activeProjectiles.Clear();
		foreach(Transform child in ProjectileParticles.transform){
			if(child.gameObject.activeSelf)
				activeProjectiles.Add(child.gameObject);
		}
		projectileSaveData = new ProjectileInfo[activeProjectiles.Count];
		for(int i=0;i<=activeProjectiles.Count-1;i++){
			projectileSaveData[i] = new ProjectileInfo();
			projectileSaveData[i].location = activeProjectiles[i].transform.position;
			// Rotation is stored as three Euler angles and rebuilt with Quaternion.Euler on load.
			projectileSaveData[i].rotationX = activeProjectiles[i].transform.eulerAngles.x;
			projectileSaveData[i].rotationY = activeProjectiles[i].transform.eulerAngles.y;
			projectileSaveData[i].rotationZ = activeProjectiles[i].transform.eulerAngles.z;
			// The source ship is saved by its name, and on load only the names TileMap and
			// EnemyShip are mapped back to objects.
			projectileSaveData[i].shipSource = activeProjectiles[i].GetComponent<Projectile>().shipSource.name;
			projectileSaveData[i].type = activeProjectiles[i].GetComponent<Projectile>().type;
			projectileSaveData[i].headingToTarget = activeProjectiles[i].GetComponent<Projectile>().headingToTarget;
			projectileSaveData[i].headingToPreTarget = activeProjectiles[i].GetComponent<Projectile>().headingToPreTarget;
			projectileSaveData[i].fuseTime = activeProjectiles[i].GetComponent<Projectile>().fuseTime;
			projectileSaveData[i].timeToTarget = activeProjectiles[i].GetComponent<Projectile>().timeToTarget;
			projectileSaveData[i].timer = activeProjectiles[i].GetComponent<Projectile>().timer;
			projectileSaveData[i].target = activeProjectiles[i].GetComponent<Projectile>().target;
			projectileSaveData[i].targetCache = activeProjectiles[i].GetComponent<Projectile>().targetCache;
			projectileSaveData[i].spawnLocation = activeProjectiles[i].GetComponent<Projectile>().spawnLocation;
		}
	}
	
	/// <summary>
	/// Rebuilds each projectile from the pool, using its saved type string as the pool key. An
	/// empty array creates nothing.
	/// </summary>
	public void executeProjectileCreationAfterLoadingData(){
		if(projectileSaveData.Length > 0){
			for(int i=0;i<=projectileSaveData.Length-1;i++){
				PoolingSystem pooler = PoolingSystem.Instance;
				// New projectiles are parented to ProjectileParticles, so the next
				// setupProjectileDataForSaving finds them again.
				projectileToLoad = pooler.InstantiateAPS(projectileSaveData[i].type, projectileSaveData[i].location, Quaternion.Euler(projectileSaveData[i].rotationX, projectileSaveData[i].rotationY, projectileSaveData[i].rotationZ), ProjectileParticles);
				// For a source name other than TileMap or EnemyShip, shipSource is not assigned
				// here and keeps whatever the pooled object holds.
				if(projectileSaveData[i].shipSource == "TileMap")
					projectileToLoad.GetComponent<Projectile>().shipSource = TileMap;
				else if(projectileSaveData[i].shipSource == "EnemyShip")
					projectileToLoad.GetComponent<Projectile>().shipSource = EnemyShip;
				projectileToLoad.GetComponent<Projectile>().type = projectileSaveData[i].type;
				projectileToLoad.GetComponent<Projectile>().headingToTarget = projectileSaveData[i].headingToTarget;
				projectileToLoad.GetComponent<Projectile>().headingToPreTarget = projectileSaveData[i].headingToPreTarget;
				// Restores the fuse as a deadline on the current clock. Example: saved at
				// saveFixedTime 100 with fuse 96, loaded at fixedTime 20, gives 20 + (96 - 100)
				// = 16. The saved gap keeps its sign, so the 4 seconds already flown stay
				// behind the new clock.
				projectileToLoad.GetComponent<Projectile>().fuseTime = (Time.fixedTime + (projectileSaveData[i].fuseTime - TileMap.GetComponent<Structures>().structure[0].saveFixedTime));
				projectileToLoad.GetComponent<Projectile>().timeToTarget = projectileSaveData[i].timeToTarget;
				// The saved timer is not used. It restarts 2 seconds after the current fixed time.
				projectileToLoad.GetComponent<Projectile>().timer = Time.fixedTime + 2;
				projectileToLoad.GetComponent<Projectile>().target = projectileSaveData[i].target;
				projectileToLoad.GetComponent<Projectile>().targetCache = projectileSaveData[i].targetCache;
				projectileToLoad.GetComponent<Projectile>().spawnLocation = projectileSaveData[i].spawnLocation;
				// Colours are reapplied by type, always from TileMap's structure[0] mode colours,
				// whichever ship fired. A laser beam colours one quad on its root. Plasma and SEMP
				// colour child 0 and child 1, so those prefabs need at least two children.
				// Torpedoes and rockets get a gray body plus their mode colour. Any other type
				// keeps the pooled colours.
				if(projectileSaveData[i].type == "SmallLaserBeam"){
					TileMap.GetComponent<Structures>().colorSingleQuadMesh(projectileToLoad.transform, TileMap.GetComponent<Structures>().structure[0].structureLaserModeColor);
				}else if(projectileSaveData[i].type == "SmallPlasma"){
					// Both quads of a plasma shot take the same plasma mode colour.
					TileMap.GetComponent<Structures>().colorSingleQuadMesh(projectileToLoad.transform.GetChild(0).transform, TileMap.GetComponent<Structures>().structure[0].structurePlasmaModeColor);
					TileMap.GetComponent<Structures>().colorSingleQuadMesh(projectileToLoad.transform.GetChild(1).transform, TileMap.GetComponent<Structures>().structure[0].structurePlasmaModeColor);
				}else if(projectileSaveData[i].type == "SEMP"){
					TileMap.GetComponent<Structures>().colorSingleQuadMesh(projectileToLoad.transform.GetChild(0).transform, TileMap.GetComponent<Structures>().structure[0].structureEMPModeColor);
					TileMap.GetComponent<Structures>().colorSingleQuadMesh(projectileToLoad.transform.GetChild(1).transform, TileMap.GetComponent<Structures>().structure[0].structureEMPModeColor);
				}else if(projectileSaveData[i].type == "SmallTorpedo"){
					// colorMissile takes Color.gray as the first colour and the mode colour as the
					// second.
					TileMap.GetComponent<Structures>().colorMissile(projectileToLoad.transform, Color.gray, TileMap.GetComponent<Structures>().structure[0].structureTorpedoModeColor);
				}else if(projectileSaveData[i].type == "SmallRocket"){
					TileMap.GetComponent<Structures>().colorMissile(projectileToLoad.transform, Color.gray, TileMap.GetComponent<Structures>().structure[0].structureRocketModeColor);
				}
			}
		}
	}
	
	//color presets
	void importColorPresetValues(GameObject ship){
		// Each of the ten preset slots is copied into MouseUI only if its saved flag is true.
		// Example: if only colorPresetSaved3 is set, setPresetColor(3, colorPreset3) is the single
		// call, and the other slots are not touched here.
		if(ship.GetComponent<Structures>().structure[0].colorPresetSaved1){
			GetComponent<MouseUI>().setPresetColor(1, ship.GetComponent<Structures>().structure[0].colorPreset1);
		}
		if(ship.GetComponent<Structures>().structure[0].colorPresetSaved2){
			GetComponent<MouseUI>().setPresetColor(2, ship.GetComponent<Structures>().structure[0].colorPreset2);
		}
		if(ship.GetComponent<Structures>().structure[0].colorPresetSaved3){
			GetComponent<MouseUI>().setPresetColor(3, ship.GetComponent<Structures>().structure[0].colorPreset3);
		}
		if(ship.GetComponent<Structures>().structure[0].colorPresetSaved4){
			GetComponent<MouseUI>().setPresetColor(4, ship.GetComponent<Structures>().structure[0].colorPreset4);
		}
		if(ship.GetComponent<Structures>().structure[0].colorPresetSaved5){
			GetComponent<MouseUI>().setPresetColor(5, ship.GetComponent<Structures>().structure[0].colorPreset5);
		}
		if(ship.GetComponent<Structures>().structure[0].colorPresetSaved6){
			GetComponent<MouseUI>().setPresetColor(6, ship.GetComponent<Structures>().structure[0].colorPreset6);
		}
		if(ship.GetComponent<Structures>().structure[0].colorPresetSaved7){
			GetComponent<MouseUI>().setPresetColor(7, ship.GetComponent<Structures>().structure[0].colorPreset7);
		}
		if(ship.GetComponent<Structures>().structure[0].colorPresetSaved8){
			GetComponent<MouseUI>().setPresetColor(8, ship.GetComponent<Structures>().structure[0].colorPreset8);
		}
		if(ship.GetComponent<Structures>().structure[0].colorPresetSaved9){
			GetComponent<MouseUI>().setPresetColor(9, ship.GetComponent<Structures>().structure[0].colorPreset9);
		}
		if(ship.GetComponent<Structures>().structure[0].colorPresetSaved10){
			GetComponent<MouseUI>().setPresetColor(10, ship.GetComponent<Structures>().structure[0].colorPreset10);
		}
	}
}
