/*
 * Switches multi-tile ship structures on and off, keeps the ship's power and CPU totals and the
 * stats that depend on them in step, and runs weapon firing loops with their cooldown icons.
 * powerStructure moves from any part to the anchor tile in structureParts[0] and drops requests
 * that would change nothing or are blocked. It then either powers every part and charges power and
 * CPU points, or unpowers every part and refunds them. After that it refreshes textures and meshes
 * and updates the values that depend on the structure's type. Weapons fire from one coroutine per
 * tile, guarded by shootingCoroutineRunning, while nextShotDueAt carries the cooldown between the
 * loop, getWeaponStartTime and the targetting icon fill. Much of the behaviour branches on the
 * object name "TileMap" for the player ship or "EnemyShip".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Structures : MonoBehaviour {

    /// <summary>
    /// Powers a structure on or off from any of its tiles. Power and CPU points follow each real
    /// state change, and a change triggers redraws and stat updates for that type. The weapon
    /// section runs for any weapon tile on either request. The source argument is not read here.
    /// </summary>
    public void powerStructure(int x, int y, string type, bool turnOn, string source) {
        //check structure parts
        if(GetComponent<Tiles>().tiles[x,y].structureParts.Count > 0) {
            // Redirects to the anchor part through the powerX and powerY fields, so every later
            // check and write uses the anchor tile. If structureParts is empty, the passed x and y
            // are used as given.
            powerX = (int)GetComponent<Tiles>().tiles[x,y].structureParts[0].x;
            powerY = (int)GetComponent<Tiles>().tiles[x,y].structureParts[0].y;
            x = powerX;
            y = powerY;
        }
        //check if already at desired powered state
        if((!turnOn && !(GetComponent<Tiles>().tiles[x,y].isPowered)) ||
            (turnOn && (GetComponent<Tiles>().tiles[x,y].isPowered || //already powered
            Manager.GetComponent<MouseUI>().anyPartOfStructureIsOnFire(x,y,gameObject) || //any part is on fire
            GetComponent<Tiles>().tiles[x,y].toBecome == "Remove")) //about to be removed
            ) {
            // Turning off an unpowered structure does nothing. Turning on is refused if the
            // structure is already powered, if any part is burning, or if it is marked for
            // removal.
            return;
        }
        //certain structures never become powered
        if(!(isStructurePowerable(type))) {
            // The listed types are known to be unpowered and return without output. Any other
            // unpowerable type prints a diagnostic first.
            if(type != "Floor"
                && type != "Hull"
                && type != "Chair"
                && type != "HullCorner"
                && type != "SArmorPlate"
                && type != "MArmorPlate"
                && type != "LArmorPlate"
                && type != "CargoRack"
                && type != "SCrate"
                && type != "MCrate"
                && type != "LCrate"
                && type != "Airlock"
                && type != "HullBrace"
                && type != "Door"
                && type != "ShipCore"
                ) {
                print("Object not toggled for power: " + type);
            }
            // Every unpowerable type stops here, so none of the stat or UI updates below run for
            // it.
            return;
        }
        //check path to core
        if(name == "TileMap" && turnOn && !isPathToShipCorePossible(x,y)) {
            print(type + " failed path to core power check");
            return;
        }
        //set new power value
        powerCache = GetComponent<Tiles>().tiles[x,y].isPowered;
        // Both power and CPU must be available. A turn-on request that fails either check matches
        // neither branch, because an unpowered tile also fails the else-if, so isPowered and the
        // point totals stay as they were.
        if(turnOn && Manager.GetComponent<ManagerResources>().haveEnoughPower(type,gameObject) && Manager.GetComponent<ManagerResources>().haveEnoughCPU(type,gameObject)) { //activate power
            if(name == "TileMap") { //if player ship
                // Registers the structure in allPoweredStructuresList and raises powerValue by its
                // part count.
                addToPoweredStructures(x,y);
            }
            // Every part, the anchor included, is flagged, so a later query on any part sees the
            // same state.
            foreach(Vector2 partLocation in GetComponent<Tiles>().tiles[x,y].structureParts) {
                GetComponent<Tiles>().tiles[(int)partLocation.x,(int)partLocation.y].isPowered = true;
            }
            if(type == "Food") {
                updateFoodStructures();
            }
            if(type == "WaterCooler") {
                updateWaterStructures();
            }
            // Usage accumulates per structure: a type that needs 2 power adds 2 to powerPoints,
            // and the off branch subtracts the same amount.
            structure[0].powerPoints += Manager.GetComponent<ManagerResources>().getResourcesRequirement(type,"Power");
            structure[0].cpuPoints += Manager.GetComponent<ManagerResources>().getResourcesRequirement(type,"CPU");
            if(type == "SShieldBoost") {
                activateShieldBoostLoop(x,y);
            } else if(type == "SShield") {
                updateShield("power up shield",true);
            } else if(type == "SArmorRepairer") {
                activateArmorRepairerLoop(x,y);
            }
            Manager.GetComponent<ManagerAudio>().playTileLoop(type,gameObject,x,y);
        } else if(GetComponent<Tiles>().tiles[x,y].isPowered) { //false if haveEnoughPower == false
            if(name == "TileMap") {
                removeFromPoweredStructures(x,y);
                // Shows a red marker at half opacity over the centre of the structure that lost
                // power.
                Manager.GetComponent<ManagerParticles>().printPowerNotification(0.0f,"☢",
                    Manager.GetComponent<ManagerParticles>().getCenterVectorOfStructure(x,y,TileMap),
                    adjustColorTransparency(Color.red,0.5f)
                );
            }
            foreach(Vector2 partLocation in GetComponent<Tiles>().tiles[x,y].structureParts) {
                GetComponent<Tiles>().tiles[(int)partLocation.x,(int)partLocation.y].isPowered = false;
            }           
            if(type == "SShieldBoost") {
                // Shield boosters and armour repairers fall back to mode 0 when unpowered.
                GetComponent<Tiles>().tiles[x,y].structureMode = 0;
            } else if(type == "SArmorRepairer") {
                GetComponent<Tiles>().tiles[x,y].structureMode = 0;
            }
            //decrement power
            structure[0].powerPoints -= Manager.GetComponent<ManagerResources>().getResourcesRequirement(type,"Power");
            // Clamps at zero: with powerPoints at 1 and a requirement of 3, the result of -2
            // becomes 0. CPU below is clamped the same way.
            if(structure[0].powerPoints < 0) {
                structure[0].powerPoints = 0;
            }
            structure[0].cpuPoints -= Manager.GetComponent<ManagerResources>().getResourcesRequirement(type,"CPU");
            if(structure[0].cpuPoints < 0) {
                structure[0].cpuPoints = 0;
            }
            // The tile sound loop is stopped only when one exists.
            if(GetComponent<Tiles>().tiles[x,y].soundEffect != null) {
                Manager.GetComponent<ManagerAudio>().stopTileLoop(gameObject,x,y);
            }
        }
        //check if power status has changed
        if(powerCache != GetComponent<Tiles>().tiles[x,y].isPowered) {
            foreach(Vector2 partLocation in GetComponent<Tiles>().tiles[x,y].structureParts) {
                GetComponent<Tiles>().updateTexture((int)partLocation.x,(int)partLocation.y,false,"update on power check bool change");
            }
            GetComponent<Tiles>().updateTileMesh("Structure");
            if(type == "CPU"
                || type == "CPUPanel"
                || type == "SSolar"
                || type == "MSolar"
                ) {
                // CPU and solar structures also appear in the Exterior mesh, so that mesh needs a
                // rebuild too.
                GetComponent<Tiles>().updateTileMesh("Exterior");
            }
        }
        //start engine particles / turn engine thrust on or off
        if(type == "MiniEngine"
            || type == "SEngine"
            || type == "MEngine"
            || type == "LEngine"
            ) {
            // Engine particles follow the requested state, not isPowered. Evade is then recomputed
            // from the engines.
            if(turnOn) {
                GetComponent<Tiles>().createPoweredParticle(x,y,type,"powered particle power on");
            } else {
                GetComponent<Tiles>().destroyPoweredParticle(x,y);
            }
            updateEvade("Toggle engine power");
        }else if(type == "SShield") { //update shield if shield structures powered up or down
            // Shield max HP is recalculated before the boosters and the shield state are
            // refreshed.
            updateShieldMaxHP();
            activateShieldBoosters();
            updateShield("power structure",true);
        } else if(type == "TargetingConsole") { //update accuracy if navigation component power up/down
            updateAccuracy("power toggle");
        } else if(type == "NavigationConsole") { //update evade if navigation component power up/down
            updateEvade("power toggle");
        } else if(type == "SReactor"
            || type == "MReactor"
            || type == "LReactor"
            || type == "SSolar"
            || type == "MSolar"
            ) {
            // Reactors and solar panels change the maximum power, and the type is added to the
            // debug reason string.
            updatePowerPointsMax("reactor max update ?? " + type);
        } else if(type == "CPU"
            || type == "CPUPanel"
            ) {
            updateCPUPointsMax();
        } else if(type == "SHeatVent"
            || type == "MHeatVent"
            ) {//update heat vent amount
            updateHeatMaxHP();
            updateHeatVentAmount("power change");
        } else if(type == "SShieldBoost"
            || type == "ShieldAmplifier"
            ) {//update shield boost UI
            updateShieldBoostText("power change");
        } else if(type == "SArmorRepairer"
            || type == "ArmorAmplifier"
            ) {//update armor boost UI
            updateArmorBoostText("power change");
        } else if(type == "MiningExtender") {
			updateMiningLength();
		} else if(
            type == "SMiningLaser" &&
            turnOn &&
            GetComponent<Tiles>().tiles[x,y].selectedIcon != null &&
            GetComponent<Tiles>().tiles[x,y].isStructureSelected
            ) {
			// Powering up a selected mining laser that has a selection icon starts its beam at
			// once.
			GetComponent<Structures>().fireMiningLaser(x,y,true);
		}
		//turn off weapons or clear targetting icons
		if(Manager.GetComponent<MouseUI>().isWeapon(x,y,gameObject,true)) {
			if(turnOn == false) {
				// Power-down clears the icon and auto-targeting. Setting isShooting to false makes
				// a running firing loop stop at its next check.
				clearTargettingIcon(x,y);
				GetComponent<Tiles>().tiles[x,y].isAutoTarget = false;
				if(GetComponent<Tiles>().tiles[x,y].structureType == "SMiningLaser") {
					DetectionPanel.GetComponent<MouseUI>().stopSelectedMiningLaserShooting(x,y,"powered down");
				}
				GetComponent<Tiles>().tiles[x,y].isShooting = false;
			} else if(turnOn) { //turn on weapons
				//reactivate weapon loop if isShooting is true
				if(GetComponent<Tiles>().tiles[x,y].isShooting) {
					// Resumes the firing loop. activateWeaponLoop does not start a second
					// coroutine while shootingCoroutineRunning is set.
					activateWeaponLoop(x,y,GetComponent<Tiles>().tiles[x,y].structureType);
					//create targetting icon
					if(GetComponent<Tiles>().tiles[x,y].structureType != "SMiningLaser") {
						if(GetComponent<Tiles>().tiles[x,y].targettingIcon == null) {
							createTargettingIcon(x,y);
						}
						// Restarts the cooldown fill from the current nextShotDueAt. This needs
						// the icon created just above.
						lerpTargettingIcon(x,y);
					}
				}
				//add auto stagger weapons
				if((name == "TileMap" && structure[0].autoTarget) || (name == "EnemyShip" && GetComponent<Structures>().structure[0].isEnemyHostile)) {
					// The isPowered test keeps a turn-on that failed the power or CPU check from
					// being staggered.
					if(GetComponent<Tiles>().tiles[x,y].isPowered && GetComponent<Tiles>().tiles[x,y].structureType != "SMiningLaser") {
						Manager.GetComponent<ManagerEncounters>().staggerIndividualWeapon(gameObject,new Vector2(x,y));
					}
				}
			}
		}
        //update structure panel if currently selected tile structure panel
        if(isStructurePowerable(type) && name == "TileMap") {
            // Refreshes the player's structure panel in case this tile is the one shown.
            GetComponent<Tiles>().updateStructurePanel(x,y,gameObject,"from power structure");
        }
        //update UI
        if(name == "TileMap") {
            updatePowerText();
            // The sliders are only flagged here for a later refresh, while the text is updated
            // immediately.
            updatePowerSlider = true;
            updateCPUText();
            updateCPUSlider = true;
        }
    }

    /// <summary>
    /// Adds the anchor to the powered list at most once. Only a new entry raises powerValue by the
    /// part count, so a 2×2 structure with four parts adds 4. It reads the TileMap grid, which
    /// matches its only caller, the player ship.
    /// </summary>
    private void addToPoweredStructures(int x, int y) {
        alreadyInList = false;
        // Linear scan for an entry with the same x and y.
        for(int i = structure[0].allPoweredStructuresList.Count - 1; i >= 0; i--) {
            if(x == structure[0].allPoweredStructuresList[i].x) {
                if(y == structure[0].allPoweredStructuresList[i].y) {
                    alreadyInList = true;
                }
            }
        }
        if(!alreadyInList) {
            structure[0].allPoweredStructuresList.Add(new Vector2(x,y));
            structure[0].powerValue += TileMap.GetComponent<Tiles>().tiles[x,y].structureParts.Count;
        }
    }

    /// <summary>
    /// Removes every matching entry, then subtracts the part count once. powerValue stays in step
    /// only if each call follows one earlier add for the same structure.
    /// </summary>
    private void removeFromPoweredStructures(int x, int y) {
        for(int i = structure[0].allPoweredStructuresList.Count - 1; i >= 0; i--) {
            if(x == structure[0].allPoweredStructuresList[i].x) {
                if(y == structure[0].allPoweredStructuresList[i].y) {
                    structure[0].allPoweredStructuresList.RemoveAt(i);
                }
            }
        }
        structure[0].powerValue -= TileMap.GetComponent<Tiles>().tiles[x,y].structureParts.Count;
    }

	/// <summary>
	/// Re-textures hull, floor, engine and job tiles of this ship. It then recolours the points,
	/// targetting and work icons on both the player and enemy grids, using the player's colours for
	/// both.
	/// </summary>
	public void updateAllStructureTextures() {
		//update all structure textures
		foreach(Vector2 structureLocation in structure[0].hullList) {
			GetComponent<Tiles>().updateTexture((int)structureLocation.x,(int)structureLocation.y,false,"update all from manager structures");
		}
		foreach(Vector2 structureLocation in structure[0].floorList) {
			GetComponent<Tiles>().updateTexture((int)structureLocation.x,(int)structureLocation.y,false,"update all from manager structures");
		}
        // Engines go through updateEngineStructureTexture so their thrust particle colour is
        // refreshed as well.
        foreach(Vector2 structureLocation in structure[0].LengineList) {
            updateEngineStructureTexture((int)structureLocation.x,(int)structureLocation.y);
        }
        foreach(Vector2 structureLocation in structure[0].MengineList) {
            updateEngineStructureTexture((int)structureLocation.x,(int)structureLocation.y);
        }
        foreach(Vector2 structureLocation in structure[0].SengineList) {
            updateEngineStructureTexture((int)structureLocation.x,(int)structureLocation.y);
        }
        foreach(Vector2 structureLocation in structure[0].MiniengineList) {
            updateEngineStructureTexture((int)structureLocation.x,(int)structureLocation.y);
        }
		foreach(Vector2 structureLocation in structure[0].jobList) {
			GetComponent<Tiles>().updateTexture((int)structureLocation.x,(int)structureLocation.y,false,"update all from manager structures");
		}
		foreach(Vector2 structureLocation in structure[0].jobListReserve) {
			GetComponent<Tiles>().updateTexture((int)structureLocation.x,(int)structureLocation.y,false,"update all from manager structures");
		}
		foreach(Vector2 structureLocation in structure[0].prioritizeJobList) {
			GetComponent<Tiles>().updateTexture((int)structureLocation.x,(int)structureLocation.y,false,"update all from manager structures");
		}
		//update icon colors
		foreach(Vector2 currentTile in structure[0].allTilesList) {
			if(GetComponent<Tiles>().tiles[(int)currentTile.x,(int)currentTile.y].pointsIcon != null) {
				// Points icons take structureBar at 75% opacity, and targetting icons below take
				// weaponRepeatBar.
				GetComponent<Tiles>().tiles[(int)currentTile.x,(int)currentTile.y].pointsIcon.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = adjustColorTransparency(TileMap.GetComponent<Structures>().structure[0].structureBar,0.75f);
			}
			if(GetComponent<Tiles>().tiles[(int)currentTile.x,(int)currentTile.y].targettingIcon != null) {
				GetComponent<Tiles>().tiles[(int)currentTile.x,(int)currentTile.y].targettingIcon.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = adjustColorTransparency(TileMap.GetComponent<Structures>().structure[0].weaponRepeatBar, 0.75f);
			}
			if(GetComponent<Tiles>().tiles[(int)currentTile.x,(int)currentTile.y].workIcon != null) {
				Manager.GetComponent<ManagerJobs>().updateWorkIconForTile(TileMap,(int)currentTile.x,(int)currentTile.y);
			}
		}
		//update enemy
		foreach(Vector2 currentTile in EnemyShip.GetComponent<Structures>().structure[0].allTilesList) {
			if(EnemyShip.GetComponent<Tiles>().tiles[(int)currentTile.x,(int)currentTile.y].pointsIcon != null) {
				EnemyShip.GetComponent<Tiles>().tiles[(int)currentTile.x,(int)currentTile.y].pointsIcon.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = adjustColorTransparency(TileMap.GetComponent<Structures>().structure[0].structureBar,0.75f);
			}
			if(EnemyShip.GetComponent<Tiles>().tiles[(int)currentTile.x,(int)currentTile.y].targettingIcon != null) {
				EnemyShip.GetComponent<Tiles>().tiles[(int)currentTile.x,(int)currentTile.y].targettingIcon.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = adjustColorTransparency(TileMap.GetComponent<Structures>().structure[0].weaponRepeatBar, 0.75f);
			}
			if(EnemyShip.GetComponent<Tiles>().tiles[(int)currentTile.x,(int)currentTile.y].workIcon != null) {
				Manager.GetComponent<ManagerJobs>().updateWorkIconForTile(EnemyShip,(int)currentTile.x,(int)currentTile.y);
			}
		}
    }

    /// <summary>
    /// Re-textures only the engine parts whose tileType is null. If the engine is powered and has a
    /// particle, that particle takes the ship's thrust colour.
    /// </summary>
    private void updateEngineStructureTexture(int x, int y) {
        foreach(Vector3 partLocation in GetComponent<Tiles>().tiles[x,y].structureParts) {
            if(GetComponent<Tiles>().tiles[(int)partLocation.x,(int)partLocation.y].tileType == null) {
                GetComponent<Tiles>().updateTexture((int)partLocation.x,(int)partLocation.y,false,"update all from manager structures");
            }
        }
        if(GetComponent<Tiles>().tiles[x,y].isPowered && GetComponent<Tiles>().tiles[x,y].poweredIcon != null) {
			GetComponent<Tiles>().tiles[x,y].poweredIcon.GetComponent<ParticleSystem>().startColor = GetComponent<Structures>().structure[0].structureEngineThrustColor;
		}
    }

    /// <summary>
    /// Sets isShooting and starts the firing coroutine unless one is already running for this tile.
    /// The first shot waits for the rest of any earlier cooldown. Only enemy ships check heat
    /// before starting.
    /// </summary>
    public void activateWeaponLoop(int x, int y, string type) {
        if(name == "EnemyShip" && !haveEnoughHeatToShoot(x,y)) {
            print("too hot to fire weapon");
            return;
        }
        GetComponent<Tiles>().tiles[x,y].isShooting = true;
        updateAccuracy("activate weapon loop");
        if(!GetComponent<Tiles>().tiles[x,y].shootingCoroutineRunning) {
            GetComponent<Tiles>().tiles[x,y].shootingCoroutineRunning = true;
            // The flag is set before StartCoroutine, so a second call in the same frame cannot
            // start another loop.
            StartCoroutine(activateWeaponLoopCoroutine(x,y,getWeaponStartTime(x,y,type),getWeaponRepeatTime(type),type));
        }
    }

	/// <summary>
	/// Fires once per repeat seconds after an initial delay. Each exit path clears
	/// shootingCoroutineRunning so activateWeaponLoop can start the loop again.
	/// </summary>
	IEnumerator activateWeaponLoopCoroutine(int x, int y, float delay, float repeat, string type) {
		yield return new WaitForSeconds(delay);
		while(true) {
            //fire enemy weapons with strategy
            if(name == "EnemyShip") {
                // An enemy weapon that has become too hot ends its loop instead of firing.
                if(!haveEnoughHeatToShoot(x,y)) {
                    print("loop too hot to shoot");
                    GetComponent<Tiles>().tiles[x,y].shootingCoroutineRunning = false;
                    yield break;
                }
                //choose random target sometimes (30%)
                //choose target that is likely to be fired upon
                //but never fire during warp preparation
                if(TileMap.GetComponent<Structures>().structure[0].allTilesList.Count > 0
                    && !selfDestructCheck
                    && !isPlayerWarpJump
                    && !Manager.GetComponent<ManagerEncounters>().enemyShipWarping
                    && Manager.GetComponent<ManagerEncounters>().enemyShipActive
                    ) {
                    // Random.Range(0,10) returns an integer from 0 to 9, so values 3 to 9 give
                    // strategic shots 70% of the time and 0 to 2 give random shots 30% of the
                    // time.
                    if(Random.Range(0,10) >= 3) {
                        //shoot with strategy (firing on likely tiles such as starting location)
                        print(GetComponent<Tiles>().tiles[x,y].structureType + " shoot at strategy");
                        enemyTargetX = (int)EnemyShip.GetComponent<Structures>().structure[0].enemyCurrentTarget.x;
                        enemyTargetY = (int)EnemyShip.GetComponent<Structures>().structure[0].enemyCurrentTarget.y;
                        //fire on targeted tile
                        GetComponent<Tiles>().tiles[x,y].shootTarget = new Vector3(enemyTargetX + Random.Range(0.30f,0.70f),0,enemyTargetY + Random.Range(0.30f,0.70f));
                    } else {
                        //random shot
                        print(GetComponent<Tiles>().tiles[x,y].structureType + " shoot at random");
                        GetComponent<Tiles>().tiles[x,y].shootTarget = Manager.GetComponent<ManagerEncounters>().getNewTarget(EnemyShip); 
                    }
                } else {
                    updateAccuracy("break accuracy loop 1");
                    GetComponent<Tiles>().tiles[x,y].shootingCoroutineRunning = false;
                    yield break;
                }
            }
			//retarget autotarget weapons before firing
			if(name == "TileMap" && GetComponent<Tiles>().tiles[x,y].isAutoTarget && EnemyShip.GetComponent<Structures>().structure[0].allTilesList.Count > 0	&& GetComponent<Structures>().structure[0].autoTarget) {
				// Player auto-targeting weapons pick a fresh enemy tile before every shot.
				GetComponent<Tiles>().tiles[x,y].shootTarget = Manager.GetComponent<ManagerEncounters>().getNewTarget(TileMap);
			}
			//check for autotarget turned off
			if(name == "TileMap" && GetComponent<Tiles>().tiles[x,y].isAutoTarget && GetComponent<Structures>().structure[0].autoTarget == false) {
				updateAccuracy("break accuracy loop 1");
				GetComponent<Tiles>().tiles[x,y].shootingCoroutineRunning = false;
				yield break;
			}
			//check structure type, toBecome type, and structure power
			if(GetComponent<Tiles>().tiles[x,y].structureType != null && checkToBecomeIsNull(x,y) && GetComponent<Tiles>().tiles[x,y].isPowered && GetComponent<Tiles>().tiles[x,y].isShooting) {
				fireWeapon(x,y,type);
				// Records when the next shot is due: an SLaser firing at t=10 has nextShotDueAt
				// 13. The icon fill and getWeaponStartTime both read this value.
				GetComponent<Tiles>().tiles[x,y].nextShotDueAt = Time.timeSinceLevelLoad + repeat;
				//reactivate targetting icon
				if(GetComponent<Tiles>().tiles[x,y].structureType != "SMiningLaser") {
					if(GetComponent<Tiles>().tiles[x,y].targettingIcon == null) {
						createTargettingIcon(x,y);
					}
					lerpTargettingIcon(x,y);
				}
			} else {
				GetComponent<Tiles>().tiles[x,y].shootingCoroutineRunning = false;
				clearTargettingIcon(x,y);
				updateAccuracy("break accuracy loop 2");
				yield break;
			}
			yield return new WaitForSeconds(repeat);
		}
    }

	/// <summary>
	/// Takes an icon from the pool and places it at the tile, offset by the ship's position and one
	/// unit lower in z. It is tinted with the player's weaponRepeatBar at 75% opacity. Mining
	/// lasers never get one.
	/// </summary>
	public void createTargettingIcon(int x, int y) {
		if(GetComponent<Tiles>().tiles[x,y].targettingIcon == null && GetComponent<Tiles>().tiles[x,y].structureType != "SMiningLaser") {
			PoolingSystem instance = PoolingSystem.Instance;
            GetComponent<Tiles>().tiles[x,y].targettingIcon = instance.InstantiateAPS("TargettingIconPrefab", new Vector3(x + transform.position.x, targettingIconParent.transform.position.y,y + transform.position.z - 1),transform.rotation, targettingIconParent);
			GetComponent<Tiles>().tiles[x,y].targettingIcon.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = adjustColorTransparency(TileMap.GetComponent<Structures>().structure[0].weaponRepeatBar, 0.75f);
		}
	}

	/// <summary>
	/// Sets the starting fill from the share of the cooldown already passed, then animates it. For
	/// an SLaser with a 3 s repeat and 1 s left, the fill is (3 − 1) / 3 ≈ 0.67. The icon must
	/// already exist, since it is used without a null check.
	/// </summary>
	public void lerpTargettingIcon(int x, int y) {
		if(GetComponent<Tiles>().tiles[x,y].structureType != null) {
            GetComponent<Tiles>().tiles[x,y].targettingIcon.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount = (getWeaponRepeatTime(GetComponent<Tiles>().tiles[x,y].structureType) - (GetComponent<Tiles>().tiles[x,y].nextShotDueAt - Time.timeSinceLevelLoad))/getWeaponRepeatTime(GetComponent<Tiles>().tiles[x,y].structureType);
            StartCoroutine(lerpTargettingIconCoroutine(x,y,GetComponent<Tiles>().tiles[x,y].nextShotDueAt,GetComponent<Tiles>().tiles[x, y].structureType));
		}
	}

	/// <summary>
	/// Updates the fill about 30 times a second until the due time. It stops early if the tile is
	/// no longer a weapon, clearing the icon, or if the icon has gone. Whenever the icon still
	/// exists, the fill ends at 0.
	/// </summary>
	IEnumerator lerpTargettingIconCoroutine(int x, int y, float time, string type) {
		while(Time.timeSinceLevelLoad < time) {
			//check if weapon or mining laser
			if(!Manager.GetComponent<MouseUI>().isWeapon(x,y,gameObject,false)) {
				clearTargettingIcon(x,y);
				yield break;
			}
			//check if targetting icon is null
			if(GetComponent<Tiles>().tiles[x,y].targettingIcon == null) {
				yield break;
			}
			// Same ratio as the starting fill: time since the last shot, which is nextShotDueAt
			// minus repeat, divided by repeat.
			GetComponent<Tiles>().tiles[x,y].targettingIcon.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount = (Time.timeSinceLevelLoad - (GetComponent<Tiles>().tiles[x,y].nextShotDueAt - getWeaponRepeatTime(type)))/getWeaponRepeatTime(type);
			yield return new WaitForSeconds(0.03333333f); //fps 30
		}
		if(GetComponent<Tiles>().tiles[x,y].targettingIcon != null) {
			GetComponent<Tiles>().tiles[x,y].targettingIcon.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount = 0;
		}
		yield break;
	}

	/// <summary>
	/// Resets the fill and returns the icon to the pool. The null assignment lets the other null
	/// checks recreate it later.
	/// </summary>
	public void clearTargettingIcon(int x, int y) {
		if(GetComponent<Tiles>().tiles[x,y].targettingIcon != null) {
			GetComponent<Tiles>().tiles[x,y].targettingIcon.GetComponent<UnityEngine.UI.Image>().fillAmount = 0;
			GetComponent<Tiles>().tiles[x,y].targettingIcon.DestroyAPS();
			GetComponent<Tiles>().tiles[x,y].targettingIcon = null;
		}
	}

    /// <summary>
    /// Resumes an unfinished cooldown: with a shot due at 12 and the time now 10.5, the wait is 1.5
    /// s. Otherwise it waits a random 0.1 to 1.0 s so that weapons do not fire together.
    /// </summary>
    private float getWeaponStartTime(int x, int y, string type) {
        if(Time.timeSinceLevelLoad < GetComponent<Tiles>().tiles[x,y].nextShotDueAt) {
            return GetComponent<Tiles>().tiles[x,y].nextShotDueAt - Time.timeSinceLevelLoad;
        }
        return Random.Range(0.1f,1.0f);
    }

    /// <summary>
    /// Fires the projectile for the type, adds the weapon's heat and punishes overheating. Mining
    /// lasers fire nothing here but still add their heat.
    /// </summary>
    public void fireWeapon(int x, int y, string type) {
		//check for warp jump preperation
		if(isPlayerWarpJump || (name == "EnemyShip" && (Manager.GetComponent<ManagerEncounters>().enemyShipWarping || !Manager.GetComponent<ManagerEncounters>().enemyShipActive))) {
			return;
		}
		//if player control, fire on cursor
		if(DetectionPanel.GetComponent<MouseUI>().targeting && GetComponent<Tiles>().tiles[x,y].selectedIcon != null && Manager.GetComponent<MouseUI>().isMouseLeftDown) {
				// Manual aim overrides the stored target: in targeting mode, with this tile
				// selected and the left button held, the shot goes to the cursor's map point at
				// height 1.
				GetComponent<Tiles>().tiles[x,y].shootTarget = new Vector3(DetectionPanel.GetComponent<MouseUI>().newHitAnyTileMapLocation.x,1,DetectionPanel.GetComponent<MouseUI>().newHitAnyTileMapLocation.z);
		}
        // The shared target field carries the chosen point to the projectile call.
        target = GetComponent<Tiles>().tiles[x,y].shootTarget;
        if(type == "SLaser") {
            fireLaser(x,y,target);
        } else if(type == "STorpedo") {
            fireTorpedo(x,y,target);
        } else if(type == "SRocket") {
            fireRocket(x,y,target);
        } else if(type == "SPlasma") {
            firePlasma(x,y,target);
        } else if(type == "SRailgun") {
            fireRailgun(x,y,target);
        } else if(type == "SEMP") {
            fireEMP(x,y,target);
        } else if(type == "SChaingun") {
            fireChaingun(x,y,target);
        } else if(type == "SMiningLaser") {
        } else {
            print("undefined weapon type to fire: " + type);
        }
        //add heat
        updateHeatHP(getWeaponDamage(type,"Heat",x,y));
        //explode structure if overheated
        if(structure[0].heatPoints > structure[0].heatPointsMax && getWeaponDamage(type,"Heat",x,y) > 0) { //damage self if heat increases when overheated
            GetComponent<Tiles>().updateTileHP(x,y,-((int)(getWeaponDamage(type,"Heat",x,y)*2)),true,true);
        }        
	}

	/// <summary>
	/// Seconds between shots for each weapon type. An unknown type prints an error and returns 0.
	/// </summary>
	public float getWeaponRepeatTime(string type) {
		if(type == "SLaser") {
			return 3.00f;
		} else if(type == "SChaingun") {
			return 5.00f;
		} else if(type == "SPlasma") {
			return 3.00f;
		} else if(type == "SEMP") {
			return 3.00f;
		} else if(type == "SRocket") {
			return 7.00f;
		} else if(type == "STorpedo") {
			return 8.00f;
		} else if(type == "SRailgun") {
			return 9.00f;
		} else if(type == "SMiningLaser") {
			return 0.2f;
		} else {
			print("Damage error: unrecognised type: " + type);
		}
		return 0;
	}
}
