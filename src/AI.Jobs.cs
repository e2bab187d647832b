/*
 * Chooses and takes work for one crewmember on a ship tile grid, and releases that work again.
 * checkForJob tries sources in a fixed priority: fires, then the assigned workstation, then
 * role-specific consoles and plants, then the engineer repair queue or untrained trash and dirt,
 * and finally returning to the ship or idling. Every take method claims the tile by setting
 * isBeingWorked and myWorkUniqueCrewReference to this uniqueID, stores the tile centre in
 * myJobReference, sets aiTask and calls moveToTarget. clearJob undoes those claims and resets the
 * position fields to the myNullLocation sentinel. Tile (x, y) maps to world (x + 0.5 + ship.x, h,
 * y + 0.5 + ship.z - 1), and the reverse mapping truncates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Pathfinding.RVO;

public partial class AI : MonoBehaviour
{
	/// <summary>
	/// Each branch that takes a job returns at once, so one call claims at most one job. Branches
	/// that only call stealJob do not return, so the search continues. The shared fields workX and
	/// workY hold whichever tile was examined last.
	/// </summary>
	public void checkForJob(string source)
	{
		// Only crew that are not under manual control, alive and not busy with a personal task
		// look for work.
		if (isManual == false && isDead == false && isPersonal == false)
		{
			// Idle crew may search, and so may engineers who are at or heading to a vocation.
			// takeFireJob and takeJob clear the vocation before giving them a fire or repair.
			if (isWorking == false || (aiType == "Engineer" && (aiTask == "WorkingVocation" ||aiTask == "HeadingToVocation" )))
			{
				// Crew already hauling trash or going through an airlock keep their current task.
				if (isCleaning == false && aiTask != "Airlock")
				{
					// The fire list is walked from the end, and its entries are tile coordinates
					// stored as x and y.
					for (int i = myShip.GetComponent<Structures> ().structure [0].fires.Count - 1; i >= 0; i--) 
					{
						workX = (int)myShip.GetComponent<Structures>().structure[0].fires[i].x;
						workY = (int)myShip.GetComponent<Structures>().structure[0].fires[i].y;

						// A fire is takeable only on a tile with no leak, with some part burning,
						// and not yet claimed by anyone.
						if (myShip.GetComponent<Tiles> ().tiles [workX, workY].leakValue == 0 && anyPartOnFire (workX, workY)
							&& myShip.GetComponent<Tiles> ().tiles [workX, workY].isBeingWorked == false
							&& myShip.GetComponent<Tiles> ().tiles [workX, workY].myWorkUniqueCrewReference == null) 
						{
							// Inside the ship and with no black alert, a crewmember already within
							// 0.4 units of the tile centre fights the fire on the spot.
							if (inSpace == false && myShip.GetComponent<Structures>().structure[0].blackAlert == false)
							{
								// For example, tile (10, 4) on a ship at (100, y, 50) has its
								// centre at world (110.5, y, 53.5).
								if (Vector3.Distance (this.transform.position, 
									new Vector3 (workX + 0.5f + myShip.transform.position.x, this.transform.position.y, workY + 0.5f + (myShip.transform.position.z - 1))) <= 0.4f) {
									takeFireJob (workX, workY, 
										new Vector3 (workX + 0.5f + myShip.transform.position.x, this.transform.position.y, workY + 0.5f + (myShip.transform.position.z - 1)), 
										pathfindingHeight, myNullLocation);
									return;
								}
							}
							// This is the interior route: a non-hull tile that touches floor
							// directly and has at least one walkable neighbour.
							if (inSpace == false 
								&& myShip.GetComponent<Tiles> ().tiles [workX, workY].tileType != "Hull" 
								&& myShip.GetComponent<Structures>().structure[0].blackAlert == false 
								&& myShip.GetComponent<Tiles> ().tiles [workX, workY].haveFloorActualDirectNeighbour
								&& findWalkableNeighbours (workX, workY).Count > 0) 
							{
								// Only neighbours the pathfinder can actually reach are kept as
								// candidate standing spots.
								List<Vector3> tempList = new List<Vector3> ();
								foreach (Vector3 vec in findWalkableNeighbours (workX, workY)) {
									if (isPathPossible (this.transform.position, vec, "taking inside EDGE job")) {
										tempList.Add (vec);
									}
								}
								// If no neighbour is reachable from inside, the job may still be
								// taken through an airlock when grey alert is off.
								if (tempList.Count > 0) {
									takeFireJob (workX, workY, pickBestTarget (this.transform.position, tempList), pathfindingHeight, myNullLocation);
									return;
								} else if (inSpace == false 
									&& TileMap.GetComponent<Structures>().structure[0].greyAlert == false
									&& canReachThisJobFromAnyValidAirlock (workX, workY)) 
								{
									// stealJob does not end the search, so later fires in the list
									// are still examined.
									stealJob (workX, workY, false, false, false);
								}
							} else if (myShip.GetComponent<Tiles> ().tiles [workX, workY].structureType != null 
								&& findWalkableNeighboursSpace (workX, workY).Count > 0) 
							{
								// This is the exterior route for a structure tile that has free
								// space neighbours. From inside, it needs a reachable airlock and
								// a non-empty airlock list.
								if (inSpace == false 
									&& canReachAnyAirlock ()
									&& myShip.GetComponent<Structures> ().structure [0].airlockList.Count > 0) 
								{
									if (atLeastOneValidAirlock (true)) {
										// Every space neighbour is kept here, and
										// canReachSpaceJobList decides as a group whether the job
										// can be reached.
										List<Vector3> tempList = new List<Vector3> ();
										foreach (Vector3 vec in findWalkableNeighboursSpace (workX, workY)) {
											tempList.Add (vec);
										}
										if (tempList.Count > 0 && canReachSpaceJobList (tempList)) {
											//go find best, valid exit
											myUtilityReference = pickBestAirlockForJob (workX, workY);
											// A non-positive x means no usable airlock was found.
											// Otherwise x and z are the airlock tile, and the
											// whole vector goes to takeFireJob as its utilCache.
											if (myUtilityReference.x > 0) {
												// A height of 5.0 marks a space job, so takeFireJob
												// sets aiTask to LeavingShip for crew still inside.
												takeFireJob (workX, workY, 
													pickBestAirlockEntry ((int)myUtilityReference.x, (int)myUtilityReference.z, new Vector3 (this.transform.position.x, pathfindingHeight, this.transform.position.z), false), 
													5.0f, myUtilityReference);
												return;
											}
										}
									}
								} else if (inSpace == true) {
									// Once any space neighbour proves reachable, the best target
									// is picked from all space neighbours, not only from the
									// reachable ones.
									foreach (Vector3 vec in findWalkableNeighboursSpace (workX, workY)) {
										if (isPathPossible (this.transform.position, vec, "taking f job from queue")) {
											takeFireJob (workX, workY,
												pickBestTarget (this.transform.position, findWalkableNeighboursSpace (workX, workY)), 5.0f, myNullLocation);
											return;
										}
									}
								}
							}
						}
					}
					//assigned workstation first
					if (haveAssignedWorkstation == true && personalCheckForWork () == true
						&& myShip.GetComponent<Structures> ().structure [0].blackAlert == false) {
						// The assigned workstation tile is stored as x and y.
						workX = (int)myAssignedWorkstation.x;
						workY = (int)myAssignedWorkstation.y;
						// Fixed-facing stations use one side chosen by rotation and may claim a
						// chair. Engineers and Science crew at other stations may stand on any
						// reachable side and use no chair.
						if (aiType == "Military" || aiType == "Systems" || aiType == "Captain" || (aiType == "Science" && myShip.GetComponent<Tiles> ().tiles [workX, workY].structureType == "ResearchConsole")) {
							if (takeVocation (workX, workY, false, true)) {
								return;
							}
						} else if (aiType == "Engineer" || aiType == "Science") {
							if (takeVocation (workX, workY, true, false)) {
								return;
							}
						}
					}


					if (aiType == "Captain" && personalCheckForWork () == true 
						&& myShip.GetComponent<Structures> ().structure [0].blackAlert == false) {
						// Captains try each captain's chair in list order and stop at the first
						// one claimed.
						foreach (Vector2 vec in myShip.GetComponent<Structures> ().structure [0].captainsChairList) {
							workX = (int)vec.x;
							workY = (int)vec.y;
							if (takeVocation(workX, workY, true, true)) {
								return;
							}
						}
					}


					if (aiType == "Military" && personalCheckForWork () == true 
						&& myShip.GetComponent<Structures> ().structure [0].blackAlert == false) {
						//go to free targeting, shield, armor or mining consoles
						foreach (Vector2 vec in myShip.GetComponent<Structures> ().structure [0].targetingConsoleList) {
							// Military crew try targeting, shield, armor and then mining consoles,
							// and the first console claimed ends the search.
							if (takeVocation ((int)vec.x, (int)vec.y, false, true)) {
								return;
							}
						}
						foreach (Vector2 vec in myShip.GetComponent<Structures> ().structure [0].shieldConsoleList) {
							workX = (int)vec.x;
							workY = (int)vec.y;
							if (takeVocation(workX, workY, false, true)) {
								return;
							}
						}
						foreach (Vector2 vec in myShip.GetComponent<Structures> ().structure [0].armorConsoleList) {
							workX = (int)vec.x;
							workY = (int)vec.y;
							if (takeVocation(workX, workY, false, true)) {
								return;
							}
						}
						foreach (Vector2 vec in myShip.GetComponent<Structures> ().structure [0].miningConsoleList) {
							workX = (int)vec.x;
							workY = (int)vec.y;
							if (takeVocation(workX, workY, false, true)) {
								return;
							}
						}
					} else if (aiType == "Systems" && personalCheckForWork () == true 
						&& myShip.GetComponent<Structures> ().structure [0].blackAlert == false) {
						// Systems crew try navigation, radar, communications and then heat
						// consoles, in that order.
						foreach (Vector2 vec in myShip.GetComponent<Structures> ().structure [0].navigationConsoleList) {
							workX = (int)vec.x;
							workY = (int)vec.y;
							if (takeVocation(workX, workY, false, true)) {
								return;
							}
						}
						foreach (Vector2 vec in myShip.GetComponent<Structures> ().structure [0].radarConsoleList) {
							workX = (int)vec.x;
							workY = (int)vec.y;
							if (takeVocation(workX, workY, false, true)) {
								return;
							}
						}
						foreach (Vector2 vec in myShip.GetComponent<Structures> ().structure [0].communicationsConsoleList) {
							workX = (int)vec.x;
							workY = (int)vec.y;
							if (takeVocation(workX, workY, false, true)) {
								return;
							}
						}
						foreach (Vector2 vec in myShip.GetComponent<Structures> ().structure [0].heatConsoleList) {
							workX = (int)vec.x;
							workY = (int)vec.y;
							if (takeVocation(workX, workY, false, true)) {
								return;
							}
						}
					} else if (aiType == "Science" && personalCheckForWork () == true 
						&& myShip.GetComponent<Structures> ().structure [0].blackAlert == false) {
						// A plant gets tended when it has room for more resource and enough water,
						// or when its workValue is below the plant maximum. Large, medium and
						// small plants come first, and research consoles come last.
						foreach (Vector2 vec in myShip.GetComponent<Structures> ().structure [0].LplantList) {
							workX = (int)vec.x;
							workY = (int)vec.y;
							if ((haveRoomForResource(myShip.GetComponent<Tiles>().tiles[workX,workY].structureParts.Count) 
								&& Manager.GetComponent<ManagerResources>().haveEnoughWater(myShip.GetComponent<Tiles>().tiles[workX,workY].structureType, myShip))
								|| myShip.GetComponent<Tiles>().tiles[workX,workY].workValue < myShip.GetComponent<Tiles>().returnPlantMax()) {
								if (takeVocation (workX, workY, true, false)) {
									return;
								}
							}
						}
						foreach (Vector2 vec in myShip.GetComponent<Structures> ().structure [0].MplantList) {
							workX = (int)vec.x;
							workY = (int)vec.y;
							if ((haveRoomForResource(myShip.GetComponent<Tiles>().tiles[workX,workY].structureParts.Count) 
								&& Manager.GetComponent<ManagerResources>().haveEnoughWater(myShip.GetComponent<Tiles>().tiles[workX,workY].structureType, myShip))
								|| myShip.GetComponent<Tiles>().tiles[workX,workY].workValue < myShip.GetComponent<Tiles>().returnPlantMax()) {
								if (takeVocation (workX, workY, true, false)) {
									return;
								}
							}
						}
						foreach (Vector2 vec in myShip.GetComponent<Structures> ().structure [0].SplantList) {
							workX = (int)vec.x;
							workY = (int)vec.y;
							if ((haveRoomForResource(myShip.GetComponent<Tiles>().tiles[workX,workY].structureParts.Count) 
								&& Manager.GetComponent<ManagerResources>().haveEnoughWater(myShip.GetComponent<Tiles>().tiles[workX,workY].structureType, myShip))
								|| myShip.GetComponent<Tiles>().tiles[workX,workY].workValue < myShip.GetComponent<Tiles>().returnPlantMax()) {
								if (takeVocation (workX, workY, true, false)) {
									return;
								}
							}
						}
						foreach (Vector2 vec in myShip.GetComponent<Structures> ().structure [0].researchConsoleList) {
							workX = (int)vec.x;
							workY = (int)vec.y;
							if (takeVocation(workX, workY, false, true)) {
								return;
							}
						}
					}
					else if (aiType == "Engineer" || aiType == "Untrained") 
					{
						if (personalCheckForWork () == true)
						{
							if (aiType == "Engineer")
							{
								// The repair queue is walked from the end. A job needs an
								// unclaimed tile in good status that passes the battle-station
								// check, is still a job, and has its resources available.
								for (int i = myShip.GetComponent<Structures> ().structure [0].jobList.Count - 1; i >= 0; i--) 
								{
									workX = (int)myShip.GetComponent<Structures> ().structure [0].jobList [i].x;
									workY = (int)myShip.GetComponent<Structures> ().structure [0].jobList [i].y;

									//engineer can take damaged tile with matching workstation
									if (myShip.GetComponent<Tiles> ().tiles [workX, workY].isBeingWorked == false
										&& myShip.GetComponent<Tiles> ().tiles [workX, workY].myWorkUniqueCrewReference == null
										&& goodStatus (workX, workY, true)
										&& battleStationCheck (workX, workY) == true
										&& isJob (workX, workY)
										&& haveResources (workX, workY)) {
										// A floor tile due to become hull is worked from the tile
										// itself instead of from a neighbour.
										if (inSpace == false
											&& myShip.GetComponent<Structures>().structure[0].blackAlert == false
											&& myShip.GetComponent<Tiles> ().tiles [workX, workY].toBecome == "Hull"
											&& myShip.GetComponent<Tiles>().tiles[workX,workY].tileType == "Floor") {
											//if the tile is to become hull, we don't have to go to an outer tile
											Vector3 target = new Vector3 (workX + 0.5f + myShip.transform.position.x, pathfindingHeight, workY + 0.5f + (myShip.transform.position.z - 1));
											if (isPathPossible (this.transform.position, target, "taking inside job")) {
												takeJob (workX, workY, pathfindingHeight, target, myNullLocation);
												return;
											} else if (inSpace == false && canReachThisJobFromAnyValidAirlock (workX, workY)) { //try to BREAK INTO SHIP
												// If the tile cannot be reached from inside, an
												// airlock route is tried. The loop keeps going
												// afterwards.
												stealJob (workX, workY, false, false, false);
											}
										} else if (inSpace == false
											&& myShip.GetComponent<Structures>().structure[0].blackAlert == false
											&& findWalkableNeighbours (workX, workY).Count > 0 
											&& (myShip.GetComponent<Tiles>().tiles[workX,workY].tileType != "Hull"
												|| myShip.GetComponent<Tiles>().tiles[workX,workY].structureType == "Airlock"
												|| myShip.GetComponent<Tiles>().tiles[workX,workY].toBecome == "Airlock"
												|| myShip.GetComponent<Tiles>().tiles[workX,workY].structureType == "Door"
												|| myShip.GetComponent<Tiles>().tiles[workX,workY].toBecome == "Door"
												|| myShip.GetComponent<Tiles>().tiles[workX,workY].toBecome == "Floor")
												&& myShip.GetComponent<Tiles> ().tiles [workX, workY].tileType != "HullCorner") {
											// Non-hull tiles, and tiles that are or will become an
											// airlock, door or floor, are worked from a reachable
											// walkable neighbour. Hull corners are excluded.
											List<Vector3> tempList = new List<Vector3> ();
											foreach (Vector3 vec in findWalkableNeighbours (workX, workY)) {
												if (isPathPossible (this.transform.position, vec, "taking inside EDGE job")) {
													tempList.Add(vec);
												}
											}
											if (tempList.Count > 0) {
												takeJob (workX, workY, pathfindingHeight, pickBestTarget(this.transform.position, tempList), myNullLocation);
												return;
											}
										} else if (inSpace == true
											&& myShip.GetComponent<Structures>().structure[0].blackAlert == false
											&& myShip.GetComponent<Tiles> ().tiles [workX, workY].isWalkable
											&& setHackTarget (workX, workY)
											&& couldReachThisJobFromValidAirlock (workX, workY)) {//try to BREAK OUT back RETURN TO SHIP
											// setHackTarget always returns true and stores the
											// tile centre in myManualTarget. Because of
											// short-circuit evaluation it runs only when the
											// earlier conditions hold. A crewmember in space then
											// heads back in for this job.
											isHeadingBackToShipForJob = true;
											stealJob (workX, workY, false, false, false);
											return;
										}
										// When the interior attempts did not return, the tile is
										// tried from outside the hull, unless grey alert is on.
										if (TileMap.GetComponent<Structures>().structure[0].greyAlert == false
											&& isTileWorkableFromSpace (workX, workY)) {
											if (inSpace == false
												&& myShip.GetComponent<Structures>().structure[0].blackAlert == false
												&& canReachAnyAirlock ()) {
												if (myShip.GetComponent<Structures> ().structure [0].airlockList.Count > 0) {
													if (atLeastOneValidAirlock (true)) {
														if (canReachSpaceJob (workX, workY)) {
															//go find best, valid exit
															myUtilityReference = pickBestAirlockForJob (workX, workY);
															// As with fires, a positive x marks a chosen
															// airlock, and that airlock reference travels with
															// the job.
															if (myUtilityReference.x > 0) {
																takeJob (workX, workY, 5.0f, pickBestAirlockEntry ((int)myUtilityReference.x, (int)myUtilityReference.z, new Vector3 (this.transform.position.x, pathfindingHeight, this.transform.position.z), false), myUtilityReference);
																return;
															}
														}
													}
												} 
											} else if (inSpace == true) {
												// The target is the tile centre at height 5, the
												// height used for space paths.
												Vector3 target = new Vector3 (workX + 0.5f + myShip.transform.position.x, 5f, workY + 0.5f + (myShip.transform.position.z - 1));
												if (isPathPossible (this.transform.position, target, "taking space job from queue")) {
													// A free space neighbour is preferred as the
													// standing spot, and the tile centre is used only
													// when there is none.
													if (findWalkableNeighboursSpace (workX, workY).Count > 0) {
														takeJob (workX, workY, 5f, pickBestTarget (this.transform.position, findWalkableNeighboursSpace (workX, workY)), myNullLocation);
													} else {
														takeJob (workX, workY, 5f, target, myNullLocation);
													}
													return;
												}
											}
										}
									}
								}

								// With no queued job taken, an engineer inside a damaged ship
								// calls repairStructure, and the search then falls through to the
								// idle check below.
								if (inSpace == false &&
									myShip.GetComponent<Structures>().structure[0].structureHP < myShip.GetComponent<Structures>().structure[0].structureHPMax) {
									repairStructure ();
								}
							} else if (aiType == "Untrained" && personalCheckForWork () == true 
								&& myShip.GetComponent<Structures> ().structure [0].blackAlert == false) {
								// Trash is considered only when the ship has airlocks. Each trash
								// object carries an AI component, and its isBeingWorked flag marks
								// it as claimed.
								if (myShip.GetComponent<Structures> ().structure [0].airlockList.Count > 0) {
									foreach (GameObject trash in myShip.GetComponent<Structures>().trashList) {
										if (trash.GetComponent<AI>().isBeingWorked == false
											&& atLeastOneValidAirlock (true) 
											&& isPathPossibleForDeadBody (this.transform.position, trash.transform.position, "trash job take check")) {
											takeTrash (trash);
											return;
										}
									}
								}
								// Dirt is walked from the end of the list. A dirty, unclaimed tile
								// in good status is taken only from inside the ship.
								if (myShip.GetComponent<Structures>().structure[0].dirtList.Count > 0) {
									for (int i = myShip.GetComponent<Structures>().structure[0].dirtList.Count - 1; i >= 0; i--)
									{
										workX = (int)myShip.GetComponent<Structures>().structure[0].dirtList[i].x;
										workY = (int)myShip.GetComponent<Structures>().structure[0].dirtList[i].y;
										if (myShip.GetComponent<Tiles>().tiles[workX,workY].dirtValue > 0 
										&& myShip.GetComponent<Tiles>().tiles[workX,workY].isBeingWorked == false
										&& myShip.GetComponent<Tiles>().tiles[workX,workY].myWorkUniqueCrewReference == null
										&& goodStatus (workX, workY, true)) {
											Vector3 target = new Vector3 (workX + 0.5f + myShip.transform.position.x, pathfindingHeight, workY + 0.5f + (myShip.transform.position.z - 1));
											if (inSpace == false 
												&& isPathPossible (this.transform.position, target, "Untrained checking for dirt")) {
												takeDirtJob (workX, workY, target, pathfindingHeight);
												return;
											}
										}	
									}
								}
							}
						}
					}

					// Crew left without work and not under manual control either head back to the
					// ship or wander.
					if (isWorking == false && isManual == false) {
						//return to ship
						if (inSpace == true
							&& myShip.GetComponent<Structures> ().structure [0].blackAlert == false
							&& atLeastOneValidAirlock (true)
							&& myShip.GetComponent<Structures> ().structure [0].blackAlert == false) {
							// The crew is returning with no job in hand, so the flag that marks a
							// return for a job is cleared first.
							isHeadingBackToShipForJob = false;
							returnToShip ("return to ship: no job");
						} else if ((inSpace == true ||
							(inSpace == false && myShip.GetComponent<Structures> ().structure [0].blackAlert == false))) {
							// Under black alert, crew inside the ship are given neither a job nor
							// an idle walk.
							walkIdle ();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Used as a condition so the assignment happens only on the path that uses it.
	/// </summary>
	bool setHackTarget(int x, int y) {
		myManualTarget = new Vector3 (x + 0.5f + myShip.transform.position.x, pathfindingHeight, y + 0.5f + (myShip.transform.position.z - 1));
		return true;
	}

	/// <summary>
	/// A tile counts as reachable from outside if it is, or will become, hull or hull corner, if
	/// its type is null, or if it holds any structure.
	/// </summary>
	bool isTileWorkableFromSpace(int x, int y) {
		if (myShip.GetComponent<Tiles> ().tiles [x, y].tileType == "Hull"
			|| myShip.GetComponent<Tiles> ().tiles [x, y].tileType == "HullCorner"
			|| myShip.GetComponent<Tiles> ().tiles [x, y].tileType == null
			|| myShip.GetComponent<Tiles> ().tiles [x, y].toBecome == "Hull"
			|| myShip.GetComponent<Tiles> ().tiles [x, y].toBecome == "HullCorner"
			|| myShip.GetComponent<Tiles> ().tiles [x, y].structureType != null) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// anyDirection lets the crewmember stand on any reachable neighbour, while otherwise the side
	/// is fixed by the structure's rotation. chair enables claiming a matching chair. Returns true
	/// only after the tile is claimed and movement has started.
	/// </summary>
	bool takeVocation(int x, int y, bool anyDirection, bool chair) {
		string tempType = myShip.GetComponent<Tiles> ().tiles [x, y].structureType;
		// A crewmember with an assigned station displaces a same-type crewmember whose uniqueID is
		// on the tile. resetToIdle runs that crewmember's clearJob, which can release the tile
		// before the isBeingWorked check below.
		if (haveAssignedWorkstation == true && myShip.GetComponent<Tiles> ().tiles [x, y].isBeingWorked) {
			//overrule me
			foreach (GameObject crewmember in TileMap.GetComponent<Crew>().crewList) {
				if (crewmember.GetComponent<AI> ().aiType == this.aiType
					&& crewmember.GetComponent<AI> ().uniqueID == myShip.GetComponent<Tiles> ().tiles [x, y].myWorkUniqueCrewReference) {
					crewmember.GetComponent<AI> ().resetToIdle ("assignworkstation overruled");
				}
			}
		}

		// The station must be workable, unclaimed and powered, in good status, at full health and
		// with an acceptable leak value.
		if (myShip.GetComponent<Tiles> ().tiles [x, y].isWorkable == true
			&& myShip.GetComponent<Tiles> ().tiles [x, y].isBeingWorked == false
			&& myShip.GetComponent<Tiles> ().tiles [x, y].isPowered == true
			&& goodStatus (x, y, true) == true 
			&& isFullTileHealth (x, y) == true
			&& leakValueOK (x, y) == true) {

			// myNullLocation serves as the "no target" sentinel, and it is compared on x before
			// the tile is claimed.
			myCurrentTarget = myNullLocation;
			if (anyDirection == true) {
				List<Vector3> tempList = new List<Vector3> ();
				foreach (Vector3 vec in findWalkableNeighbours (x, y)) {
					if (isPathPossible (this.transform.position, vec, "checking engine for jobTake")) {
						tempList.Add (vec);
					}
				}
				if (tempList.Count > 0) {
					myCurrentTarget = pickBestTarget (this.transform.position, tempList);
				} else {
					return false;
				}
			} else {
				// The rotation is read from the first structure part's z. Rotation 0 stands one
				// tile toward -y, 1 toward -x, 2 toward +y and 3 toward +x. For example, tile (10,
				// 4) with rotation 2 gives z = 4 + 1.5 + ship.z - 1.
				int structureRotation = (int)myShip.GetComponent<Tiles> ().tiles [x, y].structureParts [0].z;
				if (structureRotation == 0) {
					myCurrentTarget = new Vector3 (x + 0.5f + myShip.transform.position.x, pathfindingHeight, y - 0.5f + (myShip.transform.position.z - 1));
				} else if (structureRotation == 1) {
					myCurrentTarget = new Vector3 (x - 0.5f + myShip.transform.position.x, pathfindingHeight, y + 0.5f + (myShip.transform.position.z - 1));
				} else if (structureRotation == 2) {
					myCurrentTarget = new Vector3 (x + 0.5f + myShip.transform.position.x, pathfindingHeight, y + 1.5f + (myShip.transform.position.z - 1));
				} else if (structureRotation == 3) {
					myCurrentTarget = new Vector3 (x + 1.5f + myShip.transform.position.x, pathfindingHeight, y + 0.5f + (myShip.transform.position.z - 1));
				}
				if (isPathPossible (this.transform.position, myCurrentTarget, "checking vocation for specific direction") == true
					&& goodStatus (x, y - 1, true) == true && leakValueOK (x, y - 1) == true) {
					//if we are in chair mode and there IS a structure there
					if (chair == true) {
						// The target is mapped back to tile indices, and a chair is looked for
						// only if that tile holds a structure.
						if (myShip.GetComponent<Tiles> ().tiles [(int)(myCurrentTarget.x - myShip.transform.position.x), 
							(int)(myCurrentTarget.z - (myShip.transform.position.z - 1))].structureParts.Count > 0) {
							// World coordinates are passed here, and checkTileForChair converts
							// them to tile indices itself.
							checkTileForChair ((int)myCurrentTarget.x, 
								(int)myCurrentTarget.z,
								(int)myShip.GetComponent<Tiles> ().tiles [x, y].structureParts [0].z);
							//checks if the current target has chairs to sit in, updates the chairs to be marked as taken
						}
					}
				} else {
					myCurrentTarget = myNullLocation;
				}
			}

			//there's a valid location, go to it!
			if (myCurrentTarget.x != myNullLocation.x) {
				// The station is claimed under this uniqueID so that other crew skip it.
				isWorking = true;
				myShip.GetComponent<Tiles> ().tiles [x, y].isBeingWorked = true;
				myShip.GetComponent<Tiles> ().tiles [x, y].myWorkUniqueCrewReference = this.uniqueID;

				// clearJob later maps this centre back to tile indices to release the station.
				myJobReference =
					new Vector3 (x + 0.5f + myShip.transform.position.x, pathfindingHeight, y + 0.5f + (myShip.transform.position.z - 1));
				myVocationType = tempType;
				aiTask = "HeadingToVocation";
				moveToTarget ();
				return true;
			} else {
				return false;
			}
		} else {
			return false;
		}
	}

	/// <summary>
	/// The chair must face the same rotation as the workstation and be free. Its tile indices go
	/// into myUtilityReference (x, _, z), which clearChair reads to release it.
	/// </summary>
	void checkTileForChair(int x, int y, int workStationRotation) {
			// Truncation maps any world point inside a tile back to that tile's index.
			x = (int)(x - myShip.transform.position.x);
			y = (int)(y - (myShip.transform.position.z - 1));
			if (myShip.GetComponent<Tiles> ().tiles [x, y].structureType == "Chair" 
				&& myShip.GetComponent<Tiles> ().tiles [x, y].structureParts.Count > 0) {
				if (myShip.GetComponent<Tiles> ().tiles [x, y].structureParts [0].z == workStationRotation 
					&& myShip.GetComponent<Tiles> ().tiles [x, y].isChairTaken == false) {
					myUtilityReference = new Vector3 (x, myCurrentTarget.y, y);
					myShip.GetComponent<Tiles> ().tiles [x, y].isChairTaken = true;
					myShip.GetComponent<Tiles> ().tiles [x, y].myWorkUniqueCrewReference = this.uniqueID;
				}
			}
	}

	//fire always overrules whatever task is going on
	void takeFireJob(int jobX, int jobY, Vector3 target, float height, Vector3 utilCache) {
		// clearJob resets myUtilityReference after releasing any chair, so the airlock reference
		// in utilCache is restored afterwards.
		if (aiTask == "WorkingVocation" || aiTask == "HeadingToVocation") {
			aiTask = "Idle";
			clearJob ("moving from vocation to weld or fire");
			myUtilityReference = utilCache;
		}
		// The tile is claimed even when the target is a neighbour or an airlock entry, because
		// myJobReference still points at the burning tile.
		isWorking = true;
		//set the tile's BOOL to true (so that other crewmembers don't approach this tile to repair it)
		myShip.GetComponent<Tiles> ().tiles [jobX, jobY].isBeingWorked = true;
		//record this crewmember's reference as the unique crewmember currently repairing the tile
		myShip.GetComponent<Tiles> ().tiles [jobX, jobY].myWorkUniqueCrewReference = this.uniqueID;
		//set the crewmember's target to be the tile they are repairing, to return them after repair
		myJobReference =
			new Vector3 (jobX + 0.5f + myShip.transform.position.x, pathfindingHeight, jobY + 0.5f + (myShip.transform.position.z - 1));

		// Height 5 marks a space job. Crew still inside first leave through the chosen airlock.
		if (inSpace == false && height == 5f) {
			aiTask = "LeavingShip";
		} else {
			aiTask = "HeadingToFire";
		}
		//set the target to the job
		myCurrentTarget = target;
		//go to that target
		moveToTarget ();
	}

	void takeDirtJob(int jobX, int jobY, Vector3 target, float height) {
		// Leaving a vocation releases the station and any chair before the dirt tile is claimed.
		if (aiTask == "WorkingVocation" || aiTask == "HeadingToVocation") {
			aiTask = "Idle";
			clearJob ("moving from vocation to dirt");
		}
		isWorking = true;
		//set the tile's BOOL to true (so that other crewmembers don't approach this tile to repair it)
		myShip.GetComponent<Tiles> ().tiles [jobX, jobY].isBeingWorked = true;
		//record this crewmember's reference as the unique crewmember currently repairing the tile
		myShip.GetComponent<Tiles> ().tiles [jobX, jobY].myWorkUniqueCrewReference = this.uniqueID;
		//set the crewmember's target to be the tile they are repairing, to return them after repair
		myJobReference =
			new Vector3 (jobX + 0.5f + myShip.transform.position.x, pathfindingHeight, jobY + 0.5f + (myShip.transform.position.z - 1));

		// This task is set after the vocation check, so it replaces the Idle state written there.
		aiTask = "HeadingToDirt";

		//set the target to the job
		myCurrentTarget = target;
		//go to that target
		moveToTarget ();
	}


	//fire always overrules whatever task is going on
	void takeJob(int jobX, int jobY, float height, Vector3 target, Vector3 utilCache) {
		// A repair on a burning structure becomes a fire job, so the fire-specific task is used.
		if (Manager.GetComponent<MouseUI> ().anyPartOfStructureIsOnFire (jobX, jobY, myShip)) {
			takeFireJob (jobX, jobY, target, height, utilCache);
		}else {
			// Leaving a vocation releases it, and the airlock reference cleared by clearJob is
			// then restored.
			if (aiTask == "WorkingVocation" || aiTask == "HeadingToVocation") {
				aiTask = "Idle";
				clearJob ("moving from vocation to weld");
				myUtilityReference = utilCache;
			}
			isWorking = true;
			//set the tile's BOOL to true (so that other crewmembers don't approach this tile to repair it)
			myShip.GetComponent<Tiles> ().tiles [jobX, jobY].isBeingWorked = true;
			//set the crewmember's target to be the tile they are repairing, to return them after repair
			myJobReference =
				new Vector3 (jobX + 0.5f + myShip.transform.position.x, height, jobY + 0.5f + (myShip.transform.position.z - 1));
			//record this crewmember's reference as the unique crewmember currently repairing the tile
			myShip.GetComponent<Tiles> ().tiles [jobX, jobY].myWorkUniqueCrewReference = this.uniqueID;

			// Height 5 marks a space job. Crew still inside first leave through the chosen
			// airlock.
			if (inSpace == false && height == 5f) {
				aiTask = "LeavingShip";
			} else {
				aiTask = "HeadingToJob";
			}

			myCurrentTarget = target;
			moveToTarget ();
		}
	}

	/// <summary>
	/// isCleaning blocks further job searches until clearJob resets it, and the trash's
	/// isBeingWorked stops other crew from taking it.
	/// </summary>
	void takeTrash(GameObject trash) {
		isCleaning = true;
		myTrashJob = trash;
		if ((trash.transform).GetComponent<AI> () != null) {
			myTrashJob.GetComponent<AI> ().isBeingWorked = true;
		}
		aiTask = "HeadingToTrash";
		myCurrentTarget = trash.transform.position;
		moveToTarget ();
	}

	public void resetToIdle(string call) {
		// clearJob runs before isPersonal is cleared, so it still sees a personal task and
		// releases that tile.
		aiTask = "Idle";
		clearJob("reset to idle");
		isPersonal = false;
	}

	/// <summary>
	/// Coroutine: waits the given number of seconds, resets the crewmember, then immediately
	/// searches for new work.
	/// </summary>
	IEnumerator resetToIdleDelay(float delay, string source) {
		yield return new WaitForSeconds (delay);
		resetToIdle (source);
		checkForJob ("reset to idle");
	}

	void clearJob(string source) {
		// The chair is released first, while myUtilityReference still holds it, because that field
		// is reset at the end.
		clearChair ();
		if (isCleaning == true) {
			// Dropped trash is released for other crew. A body left anywhere but an airlock tile
			// raises that tile's deadValue.
			if (myTrashJob != null && (myTrashJob.transform).GetComponent<AI>() != null) {
				myTrashJob.GetComponent<AI>().isBeingWorked = false;
				myTrashJob.GetComponent<AI>().isBeingCarried = false;
				if (myShip.GetComponent<Tiles> ().tiles [
					(int)(myTrashJob.transform.position.x - myShip.transform.position.x), 
					(int)(myTrashJob.transform.position.z - (myShip.transform.position.z - 1))].structureType != "Airlock") {
					myShip.GetComponent<Tiles> ().tiles [
						(int)(myTrashJob.transform.position.x - myShip.transform.position.x), 
						(int)(myTrashJob.transform.position.z - (myShip.transform.position.z - 1))].deadValue++;
				}
			}
			// The RVO speed is set back to aiSkillAgility.
			this.gameObject.GetComponent<RVOController> ().maxSpeed = aiSkillAgility;
			checkForCaptainsChair ();
		}
		isCleaning = false;
		myTrashJob = null;
		itemGameobject = null;
		myVocationType = string.Empty;
		isHeadingBackToShipForJob = false;
		// Tile flags are released only when there is a work or personal job whose tile
		// myJobReference points at.
		if (isWorking == true || isPersonal == true) {
			//set all appropriate tiles to NOT be worked on
			int jobTileX = (int)(myJobReference.x - myShip.transform.position.x);
			int jobTileY = (int)(myJobReference.z - (myShip.transform.position.z - 1));

			// Both indices must lie strictly between 0 and the bounds 117 and 140, so index 0 is
			// skipped too. A null-location reference is filtered out by the x comparison.
			if (jobTileX != myNullLocation.x && jobTileX > 0 && jobTileX < 117 && jobTileY > 0 && jobTileY < 140) {
				myShip.GetComponent<Tiles> ().tiles [jobTileX, jobTileY].isBeingWorked = false;
				myShip.GetComponent<Tiles> ().tiles [jobTileX, jobTileY].isCurrentlyStationed = false;
				myShip.GetComponent<Tiles> ().tiles [jobTileX, jobTileY].isCurrentlyStationedSkill = 0;

				// Once the station is unmanned, the Structures update that matches its console or
				// engine type is called.
				if (myShip.GetComponent<Tiles> ().tiles [jobTileX, jobTileY].structureType == "TargetingConsole") {//if targeting
					myShip.GetComponent<Structures> ().updateAccuracy("clear job");
				} else if (myShip.GetComponent<Tiles> ().tiles [jobTileX, jobTileY].structureType == "MiniEngine" 
					|| myShip.GetComponent<Tiles> ().tiles [jobTileX, jobTileY].structureType == "SEngine"
					|| myShip.GetComponent<Tiles> ().tiles [jobTileX, jobTileY].structureType == "MEngine"
					|| myShip.GetComponent<Tiles> ().tiles [jobTileX, jobTileY].structureType == "LEngine"
					|| myShip.GetComponent<Tiles> ().tiles [jobTileX, jobTileY].structureType == "NavigationConsole") {//if evasion
					myShip.GetComponent<Structures> ().updateEvade("clear job");
				} else if (myShip.GetComponent<Tiles> ().tiles [jobTileX, jobTileY].structureType == "RadarConsole") { //if radar
					myShip.GetComponent<Structures>().updateRadar("clear job");
				} else if (myShip.GetComponent<Tiles> ().tiles [jobTileX, jobTileY].structureType == "ShieldConsole") { //if shield
					myShip.GetComponent<Structures>().updateShieldBoostText("clear job");
				} else if (myShip.GetComponent<Tiles> ().tiles [jobTileX, jobTileY].structureType == "ArmorConsole") { //if armor
					myShip.GetComponent<Structures>().updateArmorBoostText("clear job");
				} else if (myShip.GetComponent<Tiles> ().tiles [jobTileX, jobTileY].structureType == "HeatConsole") { //if heat
					myShip.GetComponent<Structures>().updateHeatVentAmount("clear job");
				} else if (myShip.GetComponent<Tiles> ().tiles [jobTileX, jobTileY].structureType == "MiningConsole") { //if mining
					myShip.GetComponent<Structures>().updateMiningLength();
				}

				// The owner reference is cleared only if it is still this crewmember, so a tile
				// someone else has claimed keeps its owner.
				if (myShip.GetComponent<Tiles> ().tiles [jobTileX, jobTileY].myWorkUniqueCrewReference == uniqueID) {
					myShip.GetComponent<Tiles> ().tiles [jobTileX, jobTileY].myWorkUniqueCrewReference = null;
				}

				// A tile with a powered icon has its particle refreshed by type.
				if (myShip.GetComponent<Tiles> ().tiles [jobTileX, jobTileY].poweredIcon != null) {
					myShip.GetComponent<Tiles> ().updatePoweredParticle (jobTileX, jobTileY, myShip.GetComponent<Tiles> ().tiles [jobTileX, jobTileY].structureType);
				}

				// This crewmember's particles are stopped, and the tile no longer counts as having
				// its fire fought.
				stopParticles (true, false, "clear job");
				myShip.GetComponent<Tiles> ().tiles [jobTileX, jobTileY].isFireBeingFought = false;
			}
		}
		// Every reference ends on the sentinel, which later checks use to mean "no job".
		isWorking = false;
		myCurrentTarget = myNullLocation;
		myJobReference = myNullLocation;
		myUtilityReference = myNullLocation;
		updateCharacterTexture ();
	}

	void clearChair() {
		// Any non-null myUtilityReference is treated as a tile here, whether it came from
		// checkTileForChair or from an airlock pick.
		if (myUtilityReference.x != myNullLocation.x) {
			myShip.GetComponent<Tiles> ().tiles [(int)myUtilityReference.x, (int)myUtilityReference.z].isChairTaken = false;
			myShip.GetComponent<Tiles> ().tiles [(int)myUtilityReference.x, (int)myUtilityReference.z].myWorkUniqueCrewReference = null;
		}
	}
}
