/*
 * Answers questions that crew agents ask about the ship's tile grid and the A* pathfinding graph,
 * and picks movement targets from the answers. Tile checks read the Tiles component on myShip, and
 * a tile with structureParts stands for the whole multi-tile structure it belongs to. The pickers
 * turn candidate tiles into world points with x + 0.5 + ship x and y + 0.5 + ship z - 1, drop
 * points the graph cannot connect to the agent, and let pickBestTarget choose. Several pickers
 * also write the shared fields myJobReference, myUtilityReference, myCurrentTarget and aiTask, or
 * reserve chair tiles, so callers read those fields after the call. Path lengths come from
 * blocking WaitForPath calls, so each picker finishes its searches inside the call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;
using Pathfinding.RVO;
using AStar = AstarPath;

public partial class AI : MonoBehaviour
{
	/// <summary>
	/// Returns false when the tile, or any part of the structure it belongs to, has a deadValue
	/// above zero. With checkFire set, a fireValue above zero on any of them also makes it false.
	/// All parts are scanned even after a bad one is found, so part order does not change the
	/// result.
	/// </summary>
	bool goodStatus(int x, int y, bool checkFire){
		bool isGood = true;
		if (myShip.GetComponent<Tiles> ().tiles [x, y].structureParts.Count > 0) {
			// Parts are read as Vector3 here and as Vector2 elsewhere; in both cases only x and y
			// are used as tile indices.
			foreach (Vector3 V in myShip.GetComponent<Tiles>().tiles[x,y].structureParts){
				if(myShip.GetComponent<Tiles>().tiles[(int)V.x, (int)V.y].deadValue > 0 || (checkFire && myShip.GetComponent<Tiles>().tiles[(int)V.x, (int)V.y].fireValue > 0)){
					isGood = false;
				}
			}
		} else if (myShip.GetComponent<Tiles> ().tiles [x, y].deadValue > 0 || (checkFire && myShip.GetComponent<Tiles> ().tiles [x, y].fireValue > 0)) {
			isGood = false;
		}
		return isGood;
	}

	/// <summary>
	/// A tile with zero or one part is judged by its own fireValue. A tile with two or more parts
	/// returns true as soon as any part's tile burns. Example: asking about (4,6) for a two-part
	/// structure at (4,6) and (5,6) returns true even if only (5,6) is on fire.
	/// </summary>
	bool anyPartOnFire(int x, int y){
		if (myShip.GetComponent<Tiles> ().tiles [x, y].structureParts.Count <= 1 && myShip.GetComponent<Tiles> ().tiles [x, y].fireValue > 0) {
			return true;
		}
		if (myShip.GetComponent<Tiles> ().tiles [x, y].structureParts.Count > 1) {
			foreach (Vector2 v in myShip.GetComponent<Tiles>().tiles[x,y].structureParts){
				if (myShip.GetComponent<Tiles> ().tiles [(int)v.x, (int)v.y].fireValue > 0) {
					return true;
				}
			}
		}
		return false;
	}

	bool isFullTileHealth(int x, int y){
		if (myShip.GetComponent<Tiles> ().tiles [x, y].tileHP == myShip.GetComponent<Tiles> ().tiles [x, y].tileHPMax) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Fails when leakValue exceeds 5 on the tile, on any part of its structure, or on the tile
	/// under myCurrentTarget. The target is checked only when its x differs from myNullLocation.x.
	/// Its world point is turned back into tile indices by subtracting the ship x and the ship z
	/// minus 1. Example: target (13.5, h, 8.5) on a ship at (10, 0, 5) reads tile (3, 4).
	/// </summary>
	bool leakValueOK(int x, int y){
		bool leakOk = true;
		if (myCurrentTarget.x != myNullLocation.x && myShip.GetComponent<Tiles> ().tiles [(int)(myCurrentTarget.x - myShip.transform.position.x), (int)(myCurrentTarget.z - (myShip.transform.position.z - 1))].leakValue > 5) {
			leakOk = false;
		}
		if (myShip.GetComponent<Tiles> ().tiles [x, y].structureParts.Count > 0) {
				foreach (Vector2 V in myShip.GetComponent<Tiles>().tiles[x,y].structureParts){
					if(myShip.GetComponent<Tiles>().tiles[(int)V.x, (int)V.y].leakValue > 5){
						leakOk = false;
					}
				}
			} else if (myShip.GetComponent<Tiles> ().tiles [x, y].leakValue > 5) {
				leakOk = false;
			}
			return leakOk;
	}

	/// <summary>
	/// The null location is rejected by its x alone, before the grid is indexed. Otherwise the tile
	/// passes only if it is powered and checkToBecomeIsNull accepts it.
	/// </summary>
	bool isPoweredAndBuilt(int x, int y){
		if (x == myNullLocation.x) {
			return false;
		}
		if (myShip.GetComponent<Tiles> ().tiles [x, y].isPowered && checkToBecomeIsNull (x, y)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Looks for a powered food structure, free of death and fire, whose front tile is walkable.
	/// The z of part 0 is read as a facing: 0 needs y - 1 walkable, 1 needs x - 1, 2 needs y + 1
	/// and 3 needs x + 1. Every food tile needs at least one structure part, because part 0 is read
	/// without a count check.
	/// </summary>
	bool atLeastOneValidFood(){
		foreach (Vector2 V in myShip.GetComponent<Structures>().structure[0].foodList){
			int X = (int)V.x;
			int Y = (int)V.y;
			if (myShip.GetComponent<Tiles> ().tiles [X, Y].isPowered && goodStatus (X, Y, true)) {
				Vector3 firstPart = myShip.GetComponent<Tiles> ().tiles [X, Y].structureParts [0];
				if (firstPart.z == 0 && myShip.GetComponent<Tiles> ().tiles [X, Y - 1].isWalkable) {
					return true;
				} else if (myShip.GetComponent<Tiles> ().tiles [X, Y].structureParts [0].z == 1 && myShip.GetComponent<Tiles> ().tiles [X - 1, Y].isWalkable) {
					return true;
				} else if (myShip.GetComponent<Tiles> ().tiles [X, Y].structureParts [0].z == 2 && myShip.GetComponent<Tiles> ().tiles [X, Y + 1].isWalkable) {
					return true;
				} else if (myShip.GetComponent<Tiles> ().tiles [X, Y].structureParts [0].z == 3 && myShip.GetComponent<Tiles> ().tiles [X + 1, Y].isWalkable) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Water coolers need only power and goodStatus with fire checked; unlike food, no standing
	/// tile is tested.
	/// </summary>
	bool atLeastOneValidWater(){
		foreach (Vector2 V in myShip.GetComponent<Structures>().structure[0].waterCoolerList){
			if (myShip.GetComponent<Tiles> ().tiles [(int)V.x, (int)V.y].isPowered && goodStatus ((int)V.x, (int)V.y, true)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Uses the same test as for water coolers and stops at the first pad that passes.
	/// pickBestHealthPad filters pads by walkability and isChairTaken instead, so the two methods
	/// can disagree.
	/// </summary>
	bool atLeastOneValidHealthPad(){
		bool found = false;
		foreach (Vector2 V in myShip.GetComponent<Structures>().structure[0].healthPadList) {
			if (myShip.GetComponent<Tiles> ().tiles [(int)V.x, (int)V.y].isPowered && goodStatus((int)V.x, (int)V.y, true)) {
				found = true;
				break;
			}
		}
		return found;
	}

	/// <summary>
	/// Releases the previous workstation's tile by clearing isAssignedToWorker and its worker
	/// reference on TileMap's Tiles, then stores the new tile. An agent that is already working is
	/// reset to idle before checkForJob runs with the new assignment in place.
	/// </summary>
	public void takeAssignedWorkstation(int x, int y){
		if (haveAssignedWorkstation) {
			 TileMap.GetComponent<Tiles> ().tiles [(int)myAssignedWorkstation.x, (int)myAssignedWorkstation.y].isAssignedToWorker = false;
			 TileMap.GetComponent<Tiles> ().tiles [(int)myAssignedWorkstation.x, (int)myAssignedWorkstation.y].myAssignedWorkerReference = null;
		}
		myAssignedWorkstation = new Vector2 (x, y);
		haveAssignedWorkstation = true;
		if (isWorking) {
			resetToIdle ("clearAssignedWorkstation");
		}
		checkForJob ("assigned");

	}
	/// <summary>
	/// Releases the old tile like takeAssignedWorkstation, sets myAssignedWorkstation back to
	/// myNullLocation, then reruns the job search.
	/// </summary>
	public void clearAssignedWorkstation(){
		if (haveAssignedWorkstation) {
			 TileMap.GetComponent<Tiles> ().tiles [(int)myAssignedWorkstation.x, (int)myAssignedWorkstation.y].isAssignedToWorker = false;
			 TileMap.GetComponent<Tiles> ().tiles [(int)myAssignedWorkstation.x, (int)myAssignedWorkstation.y].myAssignedWorkerReference = null;
		}
		myAssignedWorkstation = myNullLocation;
		haveAssignedWorkstation = false;
		if (isWorking) {
			resetToIdle ("clearAssignedWorkstation");
		}
		checkForJob ("assigned");
	}

	/// <summary>
	/// For each valid airlock, tests a path from its best entry to the job tile's centre first. If
	/// that fails, it tests each walkable neighbour, which covers jobs standing on unwalkable
	/// structures. Once reachable is set it stays true, so later airlocks are still tested but
	/// cannot change the answer.
	/// </summary>
	public bool canReachThisJobFromAnyValidAirlock(int x, int y){
		bool reachable = false;
		foreach (Vector2 V in myShip.GetComponent<Structures>().structure[0].airlockList) {
			if (isAirlockValid ((int)V.x, (int)V.y, false)) {
				// The tile centre uses the same world mapping as the pickers, with
				// pathfindingHeight as its y.
				if (isPathPossible (pickBestAirlockEntry ((int)V.x, (int)V.y, new Vector3 (x + 0.5f + myShip.transform.position.x, pathfindingHeight, y + 0.5f + (myShip.transform.position.z - 1)), false), new Vector3 (x + 0.5f + myShip.transform.position.x, pathfindingHeight, y + 0.5f + (myShip.transform.position.z - 1)), "test")) {
					reachable = true;
				}
				if (!reachable) {
					foreach (Vector3 neighbour in findWalkableNeighbours(x, y)) {
						if (isPathPossible (pickBestAirlockEntry ((int)V.x, (int)V.y, neighbour, false), neighbour, "test1")) {
							reachable = true;
                            break;
						}
					}
				}
			}
		}
		return reachable;
	}

    /// <summary>
    /// Hands myCurrentTarget to the RVO agent and asks it to replan. A null target sends the crew
    /// member back to idle instead of moving it.
    /// </summary>
    public void moveToTarget()
    {
        if (myCurrentTarget != myNullLocation)
        {
            GetComponent<RVOExampleAgent>().SetTarget(myCurrentTarget);
            // Tell the agent to generate a new path to the new target
            GetComponent<RVOExampleAgent>().RecalculatePath();
        }
        else {
			resetToIdle ("sent null target");
        }
    }

    /// <summary>
    /// Snaps a point to the closest node that passes the default constraint and returns that node's
    /// position, or myNullLocation when no node is found.
    /// </summary>
    Vector3 getNearestWalkable(Vector3 origin){
		NNInfo nn = AStar.active.GetNearest(origin, NNConstraint.Default);
		if (nn.node != null) {
			return (Vector3)nn.node.position;
		}
		return myNullLocation;
	}

	/// <summary>
	/// Builds a random path of the given length from the current position and waits for it
	/// synchronously. Returns the path's last point, or the current position if the path came back
	/// empty.
	/// </summary>
	Vector3 findRandomLocation(int range){
		RandomPath path = RandomPath.Construct(transform.position, range);
		AstarPath.StartPath(path);
		AstarPath.WaitForPath(path);
		if (path.vectorPath.Count > 0) {
			return path.vectorPath [path.vectorPath.Count - 1];
		}
		return transform.position;
	}

	/// <summary>
	/// Points within 0.5 units count as reachable without a graph query. Otherwise the origin snaps
	/// under the default constraint, while the destination uses NNConstraint.None and maps to its
	/// nearest node without that filter. PathUtilities.IsPathPossible then decides whether the two
	/// nodes are connected.
	/// </summary>
	bool isPathPossible(Vector3 origin, Vector3 possible, string source){
		if (Vector3.Distance (origin, possible) <= 0.5f) {
			return true;
		}
		NNInfo nn = AStar.active.GetNearest(origin, NNConstraint.Default);
		NNInfo nn2 = AStar.active.GetNearest(possible, NNConstraint.None);
		if (nn.node != null && nn2.node != null && PathUtilities.IsPathPossible (nn.node, nn2.node)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// A stricter check: both ends snap under the default constraint, and the destination's node
	/// must lie less than 1 unit from the point. Example: a target 1.2 units from its nearest node
	/// fails even when that node is connected. There is no 0.5 shortcut here.
	/// </summary>
	bool isPathPossibleForDeadBody(Vector3 origin, Vector3 possible, string source){
		NNInfo nn = AStar.active.GetNearest(origin, NNConstraint.Default);
		NNInfo nn2 = AStar.active.GetNearest(possible, NNConstraint.Default);
		if (nn.node != null && nn2.node != null && Vector3.Distance(possible, (Vector3)nn2.node.position) < 1f && PathUtilities.IsPathPossible (nn.node, nn2.node)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Any target already within 0.5 units of origin wins outright. A single target is returned
	/// without a search. Several targets go through a blocking MultiTargetPath, and the last point
	/// of its vectorPath is returned. An empty list returns origin.
	/// </summary>
	Vector3 pickBestTarget(Vector3 origin, List<Vector3> targets){
		foreach (Vector3 V in targets) {
			if (Vector3.Distance (origin, V) < 0.5f) {
				return V;
			}
		}
		if (targets.Count == 1) {
			return targets [0];
		} else if (targets.Count > 1) {
			MultiTargetPath path = MultiTargetPath.Construct (origin, targets.ToArray(), null, null);
			AstarPath.StartPath(path);
			AstarPath.WaitForPath(path);
			return path.vectorPath [path.vectorPath.Count - 1];
		}
		return origin;
	}

	/// <summary>
	/// Checks the four orthogonal tiles in the order y + 1, y - 1, x + 1, x - 1 for a powered
	/// structure of the given type that checkToBecomeIsNull accepts. A hit comes back as a
	/// tile-unit centre at height 10 with no ship offset. A miss falls back to the agent's world
	/// position.
	/// </summary>
	Vector3 findAdjacentType(int x, int y, string type){
		if (myShip.GetComponent<Tiles> ().tiles [x, y + 1].structureType == type && myShip.GetComponent<Tiles> ().tiles [x, y + 1].isPowered && checkToBecomeIsNull(x, y+1)) {
			return new Vector3 (x+0.5f, 10, y + 0.5f + 1);
		} else if (myShip.GetComponent<Tiles> ().tiles [x, y - 1].structureType == type && myShip.GetComponent<Tiles> ().tiles [x, y - 1].isPowered && checkToBecomeIsNull(x, y-1)) {
			return new Vector3 (x+0.5f, 10, y + 0.5f - 1);
		} else if (myShip.GetComponent<Tiles> ().tiles [x + 1, y].structureType == type && myShip.GetComponent<Tiles> ().tiles [x + 1, y].isPowered && checkToBecomeIsNull(x+1, y)) {
			return new Vector3 (x+0.5f+1, 10, y + 0.5f);
		} else if (myShip.GetComponent<Tiles> ().tiles [x - 1, y].structureType == type && myShip.GetComponent<Tiles> ().tiles [x - 1, y].isPowered && checkToBecomeIsNull(x-1, y)) {
			return new Vector3 (x+0.5f-1, 10, y + 0.5f);
		}
		return transform.position;
	}

	/// <summary>
	/// Collects the world-space centres of walkable orthogonal neighbours that checkToBecomeIsNull
	/// accepts. For a multi-part structure, x and y are overwritten with each part's indices, so
	/// neighbours of every part are gathered. A tile touching two parts is added once per part.
	/// Example on a ship at (10, 0, 5): part (3, 4) with a walkable left tile gives (12.5,
	/// pathfindingHeight, 8.5).
	/// </summary>
	List<Vector3> findWalkableNeighbours(int x, int y){
		List<Vector3> neighbours = new List<Vector3> ();
		if (myShip.GetComponent<Tiles> ().tiles [x, y].structureParts.Count > 0) {
			foreach (Vector3 V in myShip.GetComponent<Tiles> ().tiles [x, y].structureParts) {
				x = (int)V.x;
				y = (int)V.y;
				if (myShip.GetComponent<Tiles> ().tiles [x - 1, y].isWalkable && checkToBecomeIsNull (x - 1, y)) {
					neighbours.Add (new Vector3 (x - 0.5f + myShip.transform.position.x, pathfindingHeight, y + 0.5f + myShip.transform.position.z-1));
				}
				if (myShip.GetComponent<Tiles> ().tiles [x + 1, y].isWalkable && checkToBecomeIsNull (x + 1, y)) {
					neighbours.Add (new Vector3 (x + 1.5f + myShip.transform.position.x, pathfindingHeight, y + 0.5f + myShip.transform.position.z-1));
				}
				if (myShip.GetComponent<Tiles> ().tiles [x, y - 1].isWalkable && checkToBecomeIsNull (x, y - 1)) {
					neighbours.Add (new Vector3 (x + 0.5f+ myShip.transform.position.x, pathfindingHeight, y - 0.5f + myShip.transform.position.z-1));
				}
				if (myShip.GetComponent<Tiles> ().tiles [x, y + 1].isWalkable && checkToBecomeIsNull (x, y + 1)) {
					neighbours.Add (new Vector3 (x + 0.5f+ myShip.transform.position.x, pathfindingHeight, y + 1.5f + myShip.transform.position.z-1));
				}
			}
		} else {
			if (myShip.GetComponent<Tiles> ().tiles [x - 1, y].isWalkable && checkToBecomeIsNull (x - 1, y)) {
				neighbours.Add (new Vector3 (x - 0.5f+ myShip.transform.position.x, pathfindingHeight, y + 0.5f + myShip.transform.position.z-1));
			}
			if (myShip.GetComponent<Tiles> ().tiles [x + 1, y].isWalkable && checkToBecomeIsNull (x + 1, y)) {
				neighbours.Add (new Vector3 (x + 1.5f+ myShip.transform.position.x, pathfindingHeight, y + 0.5f + myShip.transform.position.z-1));
			}
			if (myShip.GetComponent<Tiles> ().tiles [x, y - 1].isWalkable && checkToBecomeIsNull (x, y - 1)) {
				neighbours.Add (new Vector3 (x + 0.5f+ myShip.transform.position.x, pathfindingHeight, y - 0.5f + myShip.transform.position.z-1));
			}
			if (myShip.GetComponent<Tiles> ().tiles [x, y + 1].isWalkable && checkToBecomeIsNull (x, y + 1)) {
				neighbours.Add (new Vector3 (x + 0.5f+ myShip.transform.position.x, pathfindingHeight, y + 1.5f + myShip.transform.position.z-1));
			}
		}
		return neighbours;
	}
	/// <summary>
	/// Uses the same layout but skips the walkability and checkToBecomeIsNull filters and uses a
	/// fixed height of 5. All four sides of the tile, or of each part, are returned.
	/// </summary>
	List<Vector3> findWalkableNeighboursSpace(int x, int y){
		List<Vector3> neighbours = new List<Vector3> ();
		if (myShip.GetComponent<Tiles> ().tiles [x, y].structureParts.Count > 0) {
			foreach (Vector3 V in myShip.GetComponent<Tiles> ().tiles [x, y].structureParts) {
				x = (int)V.x;
				y = (int)V.y;
				neighbours.Add (new Vector3 (x - 0.5f+ myShip.transform.position.x, 5, y + 0.5f + myShip.transform.position.z-1));
				neighbours.Add (new Vector3 (x + 1.5f+ myShip.transform.position.x, 5, y + 0.5f + myShip.transform.position.z-1));
				neighbours.Add (new Vector3 (x + 0.5f+ myShip.transform.position.x, 5, y - 0.5f + myShip.transform.position.z-1));
				neighbours.Add (new Vector3 (x + 0.5f+ myShip.transform.position.x, 5, y + 1.5f + myShip.transform.position.z-1));
			}
		} else {
			neighbours.Add (new Vector3 (x - 0.5f+ myShip.transform.position.x, 5, y + 0.5f + myShip.transform.position.z-1));
			neighbours.Add (new Vector3 (x + 1.5f+ myShip.transform.position.x, 5, y + 0.5f + myShip.transform.position.z-1));
			neighbours.Add (new Vector3 (x + 0.5f+ myShip.transform.position.x, 5, y - 0.5f + myShip.transform.position.z-1));
			neighbours.Add (new Vector3 (x + 0.5f+ myShip.transform.position.x, 5, y + 1.5f + myShip.transform.position.z-1));
		}
		return neighbours;
	}

	/// <summary>
	/// Gathers free, unreserved chairs that are clear of death and fire and reachable by a
	/// synchronous path shorter than 15 units. Of those, it keeps the ones tableCheck accepts. The
	/// chosen chair is reserved through isChairTaken and uniqueID. With no candidate, the agent
	/// gets a random point from findRandomLocation(1000) and no chair is reserved.
	/// </summary>
	Vector3 pickBestLocationforEating(){
		List<Vector3> spots = new List<Vector3> ();
		foreach (Vector2 V in myShip.GetComponent<Structures>().structure[0].chairList){
			int A = (int)V.x;
			int B = (int)V.y;
			Vector3 chairPosition = new Vector3 (A + 0.5f + myShip.transform.position.x, pathfindingHeight, B + 0.5f + myShip.transform.position.z-1);
			if (!myShip.GetComponent<Tiles> ().tiles [A, B].isChairTaken && myShip.GetComponent<Tiles> ().tiles [A, B].myWorkUniqueCrewReference == null && goodStatus(A, B, true) && isPathPossible (transform.position, chairPosition, "checking for chair")) {
				ABPath path = ABPath.Construct (transform.position, chairPosition);
				AstarPath.StartPath (path, true);
				AstarPath.WaitForPath (path);
				if (path.GetTotalLength () < 15) {
					spots.Add (chairPosition);
				}
			}
		}
		List<Vector3> chairsWithTable = new List<Vector3>();
		if (spots.Count > 0) {
			foreach (Vector3 spot in spots) {
				// The world point is converted back to tile indices for tableCheck, using the
				// reverse of the mapping above.
				if (tableCheck ((int)(spot.x - myShip.transform.position.x), (int)(spot.z - (myShip.transform.position.z - 1)))) {
					chairsWithTable.Add (spot);
				}
			}
		}
		if (chairsWithTable.Count > 0) {
			Vector3 chairTarget = pickBestTarget (transform.position, chairsWithTable);
			// The chair's tile is kept in myUtilityReference, as for a console chair, so that
			// clearChair and tableCheck read it as tile indices.
			myUtilityReference = new Vector3 ((int)(chairTarget.x - myShip.transform.position.x), chairTarget.y, (int)(chairTarget.z - (myShip.transform.position.z - 1)));
			// Indexed by x and z, because myUtilityReference keeps the tile row in z while y holds
			// the world height.
			myShip.GetComponent<Tiles> ().tiles [(int)myUtilityReference.x, (int)myUtilityReference.z].isChairTaken = true;
			myShip.GetComponent<Tiles> ().tiles [(int)myUtilityReference.x, (int)myUtilityReference.z].myWorkUniqueCrewReference = uniqueID;
			return chairTarget;
		} else {
			return findRandomLocation (1000);
		}
	}

	/// <summary>
	/// Builds one standing spot per powered food structure that is free of death and fire: the tile
	/// in front of it, chosen by the facing in part 0's z as in atLeastOneValidFood. Unreachable
	/// spots are then removed back to front, so RemoveAt never shifts indices that have not been
	/// visited yet.
	/// </summary>
	Vector3 pickBestFood (){
		List<Vector3> spots = new List<Vector3>();
		foreach (Vector2 V in myShip.GetComponent<Structures>().structure[0].foodList) {
			int A = (int)V.x;
			int B = (int)V.y;
			if (myShip.GetComponent<Tiles> ().tiles [A, B].isPowered && goodStatus (A, B, true)) {
				if (myShip.GetComponent<Tiles> ().tiles [A, B].structureParts [0].z == 0 && myShip.GetComponent<Tiles> ().tiles [A, B - 1].isWalkable) {
					spots.Add (new Vector3 (A + 0.5f + myShip.transform.position.x, pathfindingHeight, B - 0.5f + myShip.transform.position.z-1));
				} else if (myShip.GetComponent<Tiles> ().tiles [A, B].structureParts [0].z == 1 && myShip.GetComponent<Tiles> ().tiles [A - 1, B].isWalkable) {
					spots.Add (new Vector3 (A - 0.5f + myShip.transform.position.x, pathfindingHeight, B + 0.5f + myShip.transform.position.z-1));
				} else if (myShip.GetComponent<Tiles> ().tiles [A, B].structureParts [0].z == 2 && myShip.GetComponent<Tiles> ().tiles [A, B + 1].isWalkable) {
					spots.Add (new Vector3 (A + 0.5f + myShip.transform.position.x, pathfindingHeight, B + 1.5f + myShip.transform.position.z-1));
				} else if (myShip.GetComponent<Tiles> ().tiles [A, B].structureParts [0].z == 3 && myShip.GetComponent<Tiles> ().tiles [A + 1, B].isWalkable) {
					spots.Add (new Vector3 (A + 1.5f + myShip.transform.position.x, pathfindingHeight, B + 0.5f + myShip.transform.position.z-1));
				}
			}
		}
		//REMOVE THE SPOT IF PATH IS NOT POSSIBLE
		for (int x = (spots.Count-1); x >= 0; x--) {
			if (!isPathPossible (transform.position, spots [x], "checking food is poss")) {
				spots.RemoveAt (x);
			}
		}
		if (spots.Count > 0) {
			Vector3 bestSpot = pickBestTarget (transform.position, spots);
			int X = (int)(bestSpot.x - myShip.transform.position.x);
			int Y = (int)(bestSpot.z - (myShip.transform.position.z-1));
			// Finds which food the chosen spot serves by testing each neighbour for a facing that
			// points back at the spot. A structure at Y + 1 must face 0, at Y - 1 face 2, at X + 1
			// face 1 and at X - 1 face 3. Example: spot tile (3,4) with food at (3,5) facing 0
			// sets myJobReference one unit up in z. If nothing matches, myJobReference keeps its
			// old value.
			if (myShip.GetComponent<Tiles> ().tiles [X, Y + 1].structureParts.Count > 0 && myShip.GetComponent<Tiles> ().tiles [X, Y + 1].structureParts [0].z == 0 && myShip.GetComponent<Tiles> ().tiles [X, Y + 1].isPowered && checkToBecomeIsNull(X, Y+1)) {
				myJobReference = new Vector3 (bestSpot.x, bestSpot.y, bestSpot.z + 1);
			} else if (myShip.GetComponent<Tiles> ().tiles [X, Y - 1].structureParts.Count > 0 && myShip.GetComponent<Tiles> ().tiles [X, Y - 1].structureParts [0].z == 2 && myShip.GetComponent<Tiles> ().tiles [X, Y - 1].isPowered && checkToBecomeIsNull(X, Y-1)) {
				myJobReference = new Vector3 (bestSpot.x, bestSpot.y , bestSpot.z - 1);
			} else if (myShip.GetComponent<Tiles> ().tiles [X + 1, Y].structureParts.Count > 0 && myShip.GetComponent<Tiles> ().tiles [X + 1, Y].structureParts [0].z == 1 && myShip.GetComponent<Tiles> ().tiles [X + 1, Y].isPowered && checkToBecomeIsNull(X+1, Y)) {
				myJobReference = new Vector3 (bestSpot.x + 1, bestSpot.y, bestSpot.z);
			} else if (myShip.GetComponent<Tiles> ().tiles [X - 1, Y].structureParts.Count > 0 && myShip.GetComponent<Tiles> ().tiles [X - 1, Y].structureParts [0].z == 3 && myShip.GetComponent<Tiles> ().tiles [X - 1, Y].isPowered && checkToBecomeIsNull(X-1, Y)) {
				myJobReference = new Vector3 (bestSpot.x - 1, bestSpot.y, bestSpot.z);
			}
			return bestSpot;
		}

		return myNullLocation;
	}

	/// <summary>
	/// Standing spots are the walkable neighbours of every powered water cooler that is free of
	/// death and fire. After the best spot is chosen, findAdjacentType finds a cooler next to it
	/// for myJobReference. Returns the spot, or myNullLocation when none is reachable.
	/// </summary>
	Vector3 pickBestWater(){
		List<Vector3> spots = new List<Vector3> ();
		foreach (Vector2 V in myShip.GetComponent<Structures>().structure[0].waterCoolerList){
			int A = (int)V.x;
			int B = (int)V.y;
			if (myShip.GetComponent<Tiles> ().tiles [A, B].isPowered && goodStatus (A, B, true)) {
				foreach(Vector3 neighbour in findWalkableNeighbours (A, B)){
					spots.Add (neighbour);
				}
			}
		}
		//REMOVE THE SPOT IF PATH IS NOT POSSIBLE
		for (int x = (spots.Count-1); x >= 0; x--) {
			if (!isPathPossible (transform.position, spots [x], "checking water is poss")) {
				spots.RemoveAt (x);
			}
		}
		if (spots.Count > 0) {
			Vector3 bestSpot = pickBestTarget (transform.position, spots) ;
			int X = (int)(bestSpot.x - myShip.transform.position.x);
			int Y = (int)(bestSpot.z - (myShip.transform.position.z-1));
			myJobReference = findAdjacentType(X, Y,"WaterCooler");
            // findAdjacentType returns tile units, so the ship offset is added here, and only for
            // the ship named EnemyShip.
            if (myShip.name == "EnemyShip") {
                myJobReference = new Vector3(myJobReference.x + myShip.transform.position.x, myJobReference.y, myJobReference.z + (myShip.transform.position.z - 1));
            }
			return bestSpot;
		}

		return myNullLocation;
	}

	/// <summary>
	/// Health pads are targeted on their own tile, so the pad must be walkable, powered and not
	/// marked isChairTaken. Death and fire are not checked. Returns the chosen pad's world centre,
	/// or myNullLocation.
	/// </summary>
	Vector3 pickBestHealthPad(){
		List<Vector3> spots = new List<Vector3> ();
		foreach (Vector2 V in myShip.GetComponent<Structures>().structure[0].healthPadList){
			int A = (int)V.x;
			int B = (int)V.y;
			if (myShip.GetComponent<Tiles> ().tiles [A, B].isPowered && myShip.GetComponent<Tiles>().tiles[A, B].isWalkable && !myShip.GetComponent<Tiles>().tiles[A, B].isChairTaken) {
				spots.Add (new Vector3 (A + 0.5f + myShip.transform.position.x, pathfindingHeight, B + 0.5f + myShip.transform.position.z-1));
			}
		}
		//REMOVE THE SPOT IF PATH IS NOT POSSIBLE
		for (int x = (spots.Count-1); x >= 0; x--) {
			if (!isPathPossible (transform.position, spots [x], "checking heal reach is poss")) {
				spots.RemoveAt (x);
			}
		}
		if (spots.Count > 0) {
			return pickBestTarget (transform.position, spots);
		}

		return myNullLocation;
	}

	/// <summary>
	/// Ranks valid airlocks by the blocking ABPath length from origin to each airlock's best entry.
	/// The -1 sentinel ensures the first reachable airlock is always taken. The result is the
	/// airlock tile's centre in tile units, with no ship offset. If none qualifies, closestTile
	/// stays (-1,-1) and the result is (-0.5, pathfindingHeight, -0.5).
	/// </summary>
	Vector3 pickClosestAirlock(Vector3 origin){
		float shortestDistance = -1;
		Vector2 closestTile = new Vector2(-1,-1);
		//foreach found airlock, access
		foreach (Vector2 V in myShip.GetComponent<Structures> ().structure [0].airlockList) {
			int A = (int)V.x;
			int B = (int)V.y;
			if (isAirlockValid (A, B, false)) {
				Vector3 possibleAirlockTarget = pickBestAirlockEntry (A, B, origin, false);
				if (isPathPossible (origin, possibleAirlockTarget, "check airlock for reentry")) {
					//for each absolute lock, further generate path to it
					ABPath path = ABPath.Construct (origin, possibleAirlockTarget);
					AstarPath.StartPath (path, true);
					AstarPath.WaitForPath (path);
					if (shortestDistance == -1 || path.GetTotalLength () < shortestDistance) {
						shortestDistance = path.GetTotalLength ();
						closestTile = V;
					}
				}
			}
		}
		return new Vector3 (closestTile.x + 0.5f, pathfindingHeight, closestTile.y + 0.5f);
	}

	/// <summary>
	/// Ranks airlocks the same way as pickClosestAirlock, starting from the agent's position. On
	/// success it stores the airlock's world centre in myUtilityReference, sets aiTask to
	/// LeavingShip and points myCurrentTarget at the entry. It does not start movement itself.
	/// </summary>
	void leaveShip(){
		float shortestDistance = -1;
        Vector2 closestTile = new Vector2(-1, -1);
        //foreach found airlock, access
        foreach (Vector2 V in myShip.GetComponent<Structures>().structure[0].airlockList)
        {
            int A = (int)V.x;
            int B = (int)V.y;

            if (isAirlockValid(A, B, false))
            {
               Vector3 possibleAirlockTarget = pickBestAirlockEntry (A, B, transform.position, false);
                if (isPathPossible(transform.position, possibleAirlockTarget, "checking for airlock to leave ship"))
                {
                    //for each absolute lock, further generate path to it
                    ABPath path = ABPath.Construct(transform.position, possibleAirlockTarget);
                    AstarPath.StartPath(path, true);
                    AstarPath.WaitForPath(path);
                    if (shortestDistance == -1 || path.GetTotalLength() < shortestDistance)
                    {
                        shortestDistance = path.GetTotalLength();
                        closestTile = V;
                    }
                }
            }
        }
        // An x of -1 means no airlock passed both the validity test and the reachability test.
        if (closestTile.x != -1){
            myUtilityReference = new Vector3(closestTile.x + 0.5f + myShip.transform.position.x, pathfindingHeight, closestTile.y + 0.5f + myShip.transform.position.z-1);
            aiTask = "LeavingShip";
            myCurrentTarget = pickBestAirlockEntry(((int)closestTile.x), ((int)closestTile.y), transform.position, false);
        } else
        {
            resetToIdle("errors errors errororororos");
        }
	}

	/// <summary>
	/// Returns on the first airlock whose entry the agent can reach. Unlike the pickers, it does
	/// not consult isAirlockValid.
	/// </summary>
	bool canReachAnyAirlock(){
		foreach (Vector2 V in myShip.GetComponent<Structures> ().structure [0].airlockList) {
			if (isPathPossible (transform.position, pickBestAirlockEntry ((int)V.x, (int)V.y, transform.position, false), "t")) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Chooses an airlock for an outside job. The agent must reach the airlock's entry, and the
	/// airlock's exit must connect to the job point. Candidates are ranked by path length from the
	/// job point to the exit, not from the agent. The job point is in tile units at height 5 with
	/// no ship offset. The result is a tile-unit centre, or (-0.5, pathfindingHeight, -0.5) when no
	/// airlock qualifies.
	/// </summary>
	Vector3 pickBestAirlockForJob(int jobX, int jobY){
		float shortestDistance = -1;
        Vector2 closestTile = new Vector2(-1, -1);
		Vector3 fromWhere = new Vector3 (jobX + 0.5f, 5, jobY + 0.5f);
        //foreach found airlock, access
        foreach (Vector2 V in myShip.GetComponent<Structures>().structure[0].airlockList)
        {
            int A = (int)V.x;
            int B = (int)V.y;

            if (isAirlockValid(A, B, false))
            {
                Vector3 possibleAirlockTarget = pickBestAirlockEntry(A, B, transform.position, false);
				Vector3 possibleAirlockTarget2 = getAirlockExit (A, B);
                if (isPathPossible(transform.position, possibleAirlockTarget, "checking for airlock to leave ship") && isPathPossible(possibleAirlockTarget2, fromWhere, "checking airlock to job poss"))
                {
                    //for each absolute lock, further generate path to it
                    ABPath path = ABPath.Construct(fromWhere, possibleAirlockTarget2);
                    AstarPath.StartPath(path, true);
                    AstarPath.WaitForPath(path);
                    if (shortestDistance == -1 || path.GetTotalLength() < shortestDistance)
                    {
                        shortestDistance = path.GetTotalLength();
                        closestTile = V;
                    }
                }
            }
        }
		return new Vector3 (closestTile.x + 0.5f, pathfindingHeight, closestTile.y + 0.5f);
	}
}
