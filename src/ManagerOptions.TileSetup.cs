/*
 * Rebuilds the visuals and runtime behaviour of a loaded ship, either the player's "TileMap" or
 * the "EnemyShip", from its saved tile grid. One pass over every occupied tile writes textures and
 * colours into the mesh UVs. The same pass restarts per-tile effects such as engine particles,
 * audio loops, weapon timers, shield boost and armor repair loops, and fire. After the pass the
 * mesh is rebuilt once, saved timers are shifted relative to the save time, pending jobs are
 * worked and counters refreshed. Enemy audio positions are only collected during the pass and
 * attached at the end by createEnemyAudioLoops.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class ManagerOptions : MonoBehaviour {

	/// <summary>
	/// number is passed only to loadSeededCrewCoroutineDelay, and createSeededCrew only matters for
	/// the enemy ship, where it gates colour randomising, engine streaks and crew loading.
	/// </summary>
	void setTileDataWithoutUpdating(GameObject Ship, int number, bool createSeededCrew){

		if (Ship.name == "EnemyShip" && createSeededCrew == true) {
			randomiseMainColors (EnemyShip);
		}

		Ship.GetComponent<Tiles>().updateTileColors();
		
		for (int x = 0; x < Ship.GetComponent<Tiles>().tiles.GetLength(0); x++) {
			
			for (int y = 0; y < Ship.GetComponent<Tiles>().tiles.GetLength(1); y++) {
				
				// Cells with no tile type, no structure and no pending toBecome are skipped
				// entirely, so they get no UV, colour or effect updates.
				if (Ship.GetComponent<Tiles>().tiles [x, y].tileType != null || Ship.GetComponent<Tiles>().tiles [x, y].structureType != null || Ship.GetComponent<Tiles>().tiles [x, y].toBecome != null) {
					Ship.GetComponent<Tiles>().updateUVTexture (Ship.GetComponent<Tiles>().tiles [x, y].uvLocation, Ship.GetComponent<Tiles>().tiles [x, y].texture, Ship.GetComponent<Tiles>().tiles [x, y].textureEnvironment, Ship.GetComponent<Tiles>().tiles [x, y].textureStructure, Ship.GetComponent<Tiles>().tiles [x, y].textureStructureMode, Ship.GetComponent<Tiles>().tiles[x,y].textureExterior);
					Ship.GetComponent<Tiles>().updateUVColor (Ship.GetComponent<Tiles>().tiles [x, y].uvLocation, Ship.GetComponent<Tiles>().tiles [x, y].tileColor, Ship.GetComponent<Tiles>().tiles [x, y].environmentColor, Ship.GetComponent<Tiles>().tiles [x, y].structureColor, Ship.GetComponent<Tiles>().tiles [x, y].modeColor, Ship.GetComponent<Tiles>().tiles[x,y].exteriorColor);
					Ship.GetComponent<Tiles>().loadTileMapData(x, y, Ship);

					if(Ship.GetComponent<Tiles>().tiles[x, y].isPowered == true)
					{
						if (Ship.GetComponent<Tiles>().tiles [x, y].structureType == "MiniEngine" || Ship.GetComponent<Tiles>().tiles [x, y].structureType == "SEngine" || Ship.GetComponent<Tiles>().tiles [x, y].structureType == "MEngine" || Ship.GetComponent<Tiles>().tiles [x, y].structureType == "LEngine") 
						{
							// structureParts[0] is compared to the current cell so that a
							// structure spanning several tiles creates its particle only once, at
							// that first part.
							if (x == Ship.GetComponent<Tiles>().tiles [x, y].structureParts [0].x) 
							{
								if (y == Ship.GetComponent<Tiles>().tiles [x, y].structureParts [0].y) 
								{
									Ship.GetComponent<Tiles>().createPoweredParticle (x, y, Ship.GetComponent<Tiles>().tiles [x, y].structureType,"powered particle manager Options");

										if (Ship.name == "EnemyShip" && createSeededCrew == true) {
											Ship.GetComponent<Tiles>().createEngineStreak (x, y, Ship.GetComponent<Tiles>().tiles [x, y].structureType);
										}

								}
							}
						}
					}

					// The same first-part check gives each powered structure a single audio loop.
					// The player ship plays it at once, while enemy positions are queued in
					// enemyAudioLoops for createEnemyAudioLoops after the pass.
					if (Ship.GetComponent<Tiles>().tiles[x, y].isPowered == true && Ship.GetComponent<Tiles>().tiles[x, y].structureType != null ) {
						if (x == Ship.GetComponent<Tiles>().tiles [x, y].structureParts [0].x) {
							if (y == Ship.GetComponent<Tiles>().tiles [x, y].structureParts [0].y) {
								if (Ship.name == "TileMap") {
									this.GetComponent<ManagerAudio> ().playTileLoop (Ship.GetComponent<Tiles>().tiles [x, y].structureType, Ship, x, y);
								} else if (Ship.name == "EnemyShip") {
									
									// Need to create a vector 2 array of all tiles that need an audio source attached to them. Then, after this startup loop is finsihed, manner audio runs on each position adding audiosources
									enemyAudioLoops.Add(new Vector2 (x, y));
								}
							}
						} 						
					}

					// ENEMY SHIP ONLY - makes sure weapons are powered off at the start
					if (Ship.name == "EnemyShip") {
						// The else-if chain applies only the first matching case. Enemy weapons
						// and mining lasers get a zeroed shot timer, mode 0 and no shooting, so
						// the enemy starts with them off. Doors are set to mode 1.
						if (isWeapon (x, y, Ship, false) == true || Ship.GetComponent<Tiles>().tiles [x, y].structureType == "SMiningLaser") {
							Ship.GetComponent<Tiles>().tiles [x, y].nextShotDueAt = 0;
							Ship.GetComponent<Tiles>().tiles [x, y].structureMode = 0;
							Ship.GetComponent<Tiles>().tiles [x, y].isShooting = false;
							Ship.GetComponent<Tiles>().updateTexture (x, y, false, "gun reset to 0");
						} else if (Ship.GetComponent<Tiles>().tiles [x, y].structureType == "SShieldBoost") {
							Ship.GetComponent<Tiles>().updateSingleTileModeOnly (x, y, "Shield");
						} else if (Ship.GetComponent<Tiles>().tiles [x, y].structureType == "SArmorRepairer") {
							Ship.GetComponent<Tiles>().updateSingleTileModeOnly (x, y, "Armor");
						} else if (Ship.GetComponent<Tiles>().tiles [x, y].structureType == "Door") {
							Ship.GetComponent<Tiles>().tiles [x, y].structureMode = 1;
							Ship.GetComponent<Tiles>().updateTexture (x, y, false, "Door");
						} else if (Ship.GetComponent<Tiles>().tiles [x, y].leakValue > 0) {
							Ship.GetComponent<Tiles>().updateTexture (x, y, false, "leakValue");
						}
					}

					// Resumes weapons that were firing when saved
					if (Ship.name == "TileMap") {
						// A positive nextShotDueAt marks a weapon that was mid-cycle when saved.
						if (Ship.GetComponent<Tiles>().tiles [x, y].nextShotDueAt > 0 && isWeapon (x, y, Ship, false) == true) {
							Ship.GetComponent<Tiles>().updateTargetLine (x, y, "manager Options");
							// The saved value is an absolute time, so only the time still
							// remaining at save is carried over onto the new level clock. For
							// example, a shot due at 103 saved at 100, loaded when
							// timeSinceLevelLoad is 5, becomes due at 8.
							Ship.GetComponent<Tiles>().tiles[x,y].nextShotDueAt = Time.timeSinceLevelLoad + (Ship.GetComponent<Tiles>().tiles [x, y].nextShotDueAt - Ship.GetComponent<Structures>().structure [0].saveFixedTime);
							if (Ship.GetComponent<Tiles>().tiles [x, y].isShooting == true) {						
								Ship.GetComponent<Structures> ().activateWeaponLoop (x, y, Ship.GetComponent<Tiles>().tiles [x, y].structureType);
							}
							// Mining lasers keep their target line but get no targeting icon.
							if (Ship.GetComponent<Tiles>().tiles [x, y].structureType != "SMiningLaser") {
								Ship.GetComponent<Structures>().createTargettingIcon (x, y);
								Ship.GetComponent<Structures>().lerpTargettingIcon (x, y);
							}
						} 
					}

					// ENSURES the shield boost and armor repairer are restarted for both ships
					if (Ship.GetComponent<Tiles>().tiles [x, y].structureType == "SShieldBoost") {
						// The running flag is cleared before activation so the restarted loop
						// starts from a not-running state whatever value was saved.
						Ship.GetComponent<Tiles>().tiles [x, y].shieldBoostCoroutineRunning = false;
						Ship.GetComponent<Structures> ().activateShieldBoostLoop (x, y);
					} else if (Ship.GetComponent<Tiles>().tiles [x, y].structureType == "SArmorRepairer") {
						Ship.GetComponent<Tiles>().tiles [x, y].armorRepairerCoroutineRunning = false;
						Ship.GetComponent<Structures> ().activateArmorRepairerLoop (x, y);
					} else if (Ship.GetComponent<Tiles>().tiles [x, y].fireValue > 0) {
						Ship.GetComponent<Tiles>().updateFire (x, y);
						Ship.GetComponent<Tiles>().updateTexture (x, y, false, "fireonload");
					}
				}									
			}							
		}





		// The mesh is rebuilt once here, after all per-tile UV and colour writes, and not inside
		// the loop.
		Ship.GetComponent<Tiles>().updateTileMesh("All");


		if (Ship.name == "TileMap") {	
			// Player ship only: the shield refresh runs after a 0.5 s delay, and the armor and
			// structure HP updates are passed 0 with their slider flags set.
			StartCoroutine (updateShieldCoroutine (0.5f, Ship));
			DetectionPanel.GetComponent<MouseUI>().resetMenuColors();
			Ship.GetComponent<Structures>().updateShieldSlider = true;
			Ship.GetComponent<Structures>().updateArmorHP (0);
			Ship.GetComponent<Structures>().updateArmorSlider = true;
			Ship.GetComponent<Structures>().updateStructureHP (0);
			Ship.GetComponent<Structures>().updateStructureSlider = true;

			// This condition reads the TileMap field rather than Ship, which is the same object
			// inside this branch.
			if(TileMap.GetComponent<Structures>().structure[0].seedStage != 0)
			{
				// Each countdown is reduced by the save time. For example, an encounter at 300
				// saved at 120 is now 180 away.
				Ship.GetComponent<Structures>().structure [0].timeUntilNextEncounter = Ship.GetComponent<Structures>().structure [0].timeUntilNextEncounter - Ship.GetComponent<Structures>().structure [0].saveFixedTime;
				Ship.GetComponent<Structures>().structure [0].timeUntilNextNebula = Ship.GetComponent<Structures>().structure [0].timeUntilNextNebula - Ship.GetComponent<Structures>().structure [0].saveFixedTime;
				Ship.GetComponent<Structures>().structure [0].timeUntilNextAsteroidField = Ship.GetComponent<Structures>().structure [0].timeUntilNextAsteroidField - Ship.GetComponent<Structures>().structure [0].saveFixedTime;
				Ship.GetComponent<Structures>().structure [0].timeUntilNextStar = Ship.GetComponent<Structures>().structure [0].timeUntilNextStar - Ship.GetComponent<Structures>().structure [0].saveFixedTime;
				Ship.GetComponent<Structures>().structure [0].timeUntilNextPlanet = Ship.GetComponent<Structures>().structure [0].timeUntilNextPlanet - Ship.GetComponent<Structures>().structure [0].saveFixedTime;

			}

		}

		// Work all jobs in job list for save
		for (int i = Ship.GetComponent<Structures>().structure[0].jobList.Count-1; i >= 0 ; i--) {

			// Repair bars are drawn for every job before any job is worked.
			Ship.GetComponent<Tiles>().updateTileRepairBar((int)Ship.GetComponent<Structures>().structure [0].jobList [i].x, (int)Ship.GetComponent<Structures>().structure [0].jobList [i].y);

		}

		// Only jobs whose tile still has a toBecome are worked. Walking from the end keeps the
		// unvisited indices valid if workJob removes entries from jobList.
		for (int i = Ship.GetComponent<Structures>().structure[0].jobList.Count-1; i >= 0 ; i--) {
		
			if (Ship.GetComponent<Tiles>().tiles [(int)Ship.GetComponent<Structures>().structure [0].jobList [i].x, (int)Ship.GetComponent<Structures>().structure [0].jobList [i].y].toBecome != null) {
				GetComponent<ManagerJobs> ().workJob ((int)Ship.GetComponent<Structures>().structure [0].jobList [i].x, (int)Ship.GetComponent<Structures>().structure [0].jobList [i].y,0,Ship);
			}
		}

		// Counters are refreshed after the job pass so they reflect any jobs it worked.
		GetComponent<ManagerJobs>().JobCounter.GetComponent<MouseUI>().updateJobCount();
		GetComponent<ManagerJobs>().JobReserveCounter.GetComponent<MouseUI>().updateJobReserveCount();
		GetComponent<ManagerJobs>().TrashCounter.GetComponent<MouseUI>().updateTrashCount();
		GetComponent<ManagerJobs>().DirtCounter.GetComponent<MouseUI>().updateDirtCount();

		if (Ship.name == "EnemyShip") {
			
			// Enemy ship only: the shield refresh is started, heat is set up with a 0 update and a
			// cool-down, wear and tear is started, and the accuracy, evade and boost texts are
			// refreshed.
			StartCoroutine(updateShieldCoroutine(0.5f,Ship));
			Ship.GetComponent<Structures> ().updateHeatHP (0);
			Ship.GetComponent<Structures> ().updateHeatSlider = true;
			Ship.GetComponent<Structures> ().startHeatCoolDown ();
			Ship.GetComponent<Structures> ().startWearAndTear ();
			Ship.GetComponent<Structures> ().updateAccuracy ("on load");
			Ship.GetComponent<Structures> ().updateEvade ("on load");
			Ship.GetComponent<Structures> ().updateShieldBoostText ("On start");
			Ship.GetComponent<Structures> ().updateArmorBoostText ("On start");
			Ship.GetComponent<Structures> ().updateHeatVentAmount ("On start");
			Ship.GetComponent<Structures> ().updateStructureBoostText (0);
			if (createSeededCrew == true) {

				// Seeded crew are loaded after a 0.3 s delay, using number.
				StartCoroutine (loadSeededCrewCoroutineDelay(0.3f,number));

			}

			// This consumes the positions queued in enemyAudioLoops during the tile pass.
			createEnemyAudioLoops ();
			// Food and Water reserves are updated on the EnemyShip field rather than on Ship.
			GetComponent<ManagerResources> ().updateResourceReserves ("Food", 1, EnemyShip, "test");
			GetComponent<ManagerResources> ().updateResourceReserves ("Water", 1, EnemyShip, "test");
		}
	}

}
