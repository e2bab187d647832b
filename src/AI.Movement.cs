/*
 * Moves a crew member between the ship interior and space through airlocks, and picks where it
 * walks when idle, when the player orders a move and when it takes a job. Inside, positions use
 * pathfindingHeight, and outside they use height 5. Tile (x, y) maps to world (x + ship.x, height,
 * y + ship.z - 1), with +0.5 added to reach the tile centre. manualMove and stealJob set flags
 * such as isLeavingShipToReenterDifferentPlace and isHeadingBackToShipForJob before calling
 * leaveShip or returnToShip, and exitAirlock reads those flags to decide which side the crew comes
 * out on and what it does next. Bed, airlock, table and battle-station checks read the ship's
 * Tiles grid and the first Structures entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class AI : MonoBehaviour {

    /// <summary>
    /// Handles three outcomes of passing through an airlock: coming out into space, venting a
    /// corpse, or stepping back inside the ship. The first matching branch wins, so a dead crew
    /// member whose flags also match the space condition is placed in space as a living one would
    /// be.
    /// </summary>
    private void exitAirlock() {

        // Goes out to space when an automatic job needs it, when a manual target sits at space
        // height 5, when the crew is leaving to re-enter elsewhere, or whenever black alert is on.
        // Any of these is enough.
        if ((isWorking && !isManual && !isHeadingBackToShipForJob) || (isManual && myManualTarget.y == 5) || isLeavingShipToReenterDifferentPlace || myShip.GetComponent<Structures>().structure[0].blackAlert) {
            Manager.GetComponent<ManagerAudio>().playSoundAirlock(transform.position);
            // The airlock exit is the space-side tile centre. For example, airlock tile (3, 7)
            // with the ship at (10, 0, 20) gives (13.5, 5, 26.5).
            transform.position = getAirlockExit((int)(myUtilityReference.x), (int)(myUtilityReference.z));
            inSpace = true;
            // Zero-amount updates only refresh the oxygen, health and morale state and icons for
            // the new space position.
            updateOxygen(0);
            //hack to update the icon coz it goes off on ?Start :(
            updateHealth(0, false, false);
            updateMoral(0);


            // This is the first half of an inside-to-inside trip through space. The flag flips to
            // isHeadingBackToShipForJob so that the next exitAirlock call takes the re-entry
            // branch instead of leaving again.
            if (isLeavingShipToReenterDifferentPlace) {
                isLeavingShipToReenterDifferentPlace = false;
                isHeadingBackToShipForJob = true;
                //calculate target in ship from jobrefernce
                if (isWorking) {
                    // The target is the job tile centre in world space at the inside height. It is
                    // built from myJobReference, so it assumes myJobReference holds tile indices
                    // here.
                    myManualTarget = new Vector3(myJobReference.x + 0.5f + myShip.transform.position.x, pathfindingHeight, myJobReference.z + 0.5f + (myShip.transform.position.z - 1.0f));
                }

                //head back to ship
                returnToShip("leftshipforjob");
            }

            //if there is black alert then ignore the job and walk idle
            if (myShip.GetComponent<Structures>().structure[0].blackAlert && !isManual) {
                // Under black alert an automatic crew drops its job and wanders on the hull.
                // Manual orders are kept.
                resetToIdle("black alert left airlock");
                walkIdle();
            }

            playExitAirlockParticle();
        } else if (isDead) {
            // A corpse is vented. It turns to face roughly the ship centre, with up to half a tile
            // of random jitter on each axis.
            aiTask = "VentFromInside";
            //face vent
            setNewVentDirection(new Vector3(myShip.GetComponent<Structures>().structure[0].shipCenter.x + Random.Range(-0.5f, 0.5f), transform.position.y, myShip.GetComponent<Structures>().structure[0].shipCenter.z + Random.Range(-0.5f, 0.5f)) - transform.position);

            // myUtilityReference equal to myNullLocation means no airlock was chosen, so the body
            // is lifted to space height at its current spot.
            if (myUtilityReference == myNullLocation) {
                //no airlock for corpse
                transform.position = new Vector3(transform.position.x, 5, transform.position.z);
            } else {
                transform.position = getAirlockExit((int)(myUtilityReference.x), (int)(myUtilityReference.z));
            }

            // The visual child and the root are both dropped to height 0. The root gets a tiny
            // heightMod * 0.001 offset.
            visualChild.transform.position = new Vector3(visualChild.transform.position.x, 0, visualChild.transform.position.z);
            transform.position = new Vector3(transform.position.x, 0 + heightMod * 0.001f, transform.position.z);
            inSpace = true;
            updateCharacterTexture();
            // Layer 22 is set on the root and on every child, inactive ones included
            // (GetComponentsInChildren with true). This moves the whole corpse hierarchy onto that
            // layer.
            gameObject.layer = 22;
            foreach (Transform trans in gameObject.GetComponentsInChildren<Transform>(true)) {
                trans.gameObject.layer = 22;
            }
            //play sound using dropped position so that 3d is ok with death
            Manager.GetComponent<ManagerAudio>().playSoundAirlock(transform.position);
            // The sound and the particle are played after the body is moved, so both sit at the
            // final drop point.
            playExitAirlockParticle();
        } else {
            //exitting normally
            inSpace = false;
            // Looks for an inside floor tile next to the airlock, with the leak check on, so a
            // leaking floor neighbour is not used for re-entry.
            Vector3 tempEntry = pickBestAirlockEntry((int)myUtilityReference.x, (int)myUtilityReference.z, new Vector3(transform.position.x, pathfindingHeight, transform.position.z), true);
            // No usable entry was found, so the crew stays outside on the exit tile and goes idle
            // instead of being placed into a bad tile.
            if (tempEntry.x == myNullLocation.x) {
                inSpace = true;
                transform.position = getAirlockExit((int)(myUtilityReference.x), (int)(myUtilityReference.z));
                resetToIdle("safety exit");
                return;
            } else {
                transform.position = tempEntry;
                // A returning worker is aimed straight at its job tile. Fire jobs keep the target
                // they already have.
                if (isWorking) {
                    //stop V8 bug
                    if (aiTask != "HeadingToFire") myCurrentTarget = new Vector3(myJobReference.x, pathfindingHeight, myJobReference.z);
                    //one last check
                    checkDistance();
                }
                // moveToTarget must run before any idle reset so that the job or manual path is
                // set up from the entry tile.
                if (isWorking || isManual) {
                    moveToTarget(); //call this before idle
                } else {
                    resetToIdle("enter ship");
                }

                // The crew is inside again, so the return-for-job trip is over. Clearing this flag
                // stops a later exitAirlock from treating it as still returning.
                isHeadingBackToShipForJob = false;



                //hack to update the icon coz it goes off on ?Start :(
                updateHealth(0, false, false);
                updateMoral(0);

                // Automatic crew look for new work as soon as they are back inside. Manual crew
                // keep their order.
                if (!isManual) {
                    checkForJob("exit airlock !manual");
                }
            }
        }
        // Dead crew keep the vent direction set above rather than having their facing recomputed.
        if (!isDead) {
            checkFacing();
        }
    }

    /// <summary>
    /// Takes a pooled "CrewExitAirlock" effect at the crew's ground position under MiscParticles.
    /// Its stop is scheduled with a value of 2 so the pooled object is released.
    /// </summary>
    private void playExitAirlockParticle() {
        PoolingSystem k = PoolingSystem.Instance;
        GameObject clickRing = k.InstantiateAPS("CrewExitAirlock", new Vector3(transform.position.x, 0, transform.position.z), Quaternion.Euler(0, 0, 0), MiscParticles);
        Manager.GetComponent<ManagerParticles>().stopParticleRemotely(clickRing, 2);
    }

    /// <summary>
    /// Sends the crew from space to the outside tile of the best airlock. Black alert, an empty
    /// airlock list or no reachable valid airlock all end in an idle reset instead.
    /// </summary>
    private void returnToShip(string source) {
        if (myShip.GetComponent<Structures>().structure[0].blackAlert) {
            resetToIdle("black alert");
        } else if (myShip.GetComponent<Structures>().structure[0].airlockList.Count > 0 && atLeastOneValidAirlock(true)) {
            aiTask = "ReturnToShip";
            //New work on multiairlock
            if (isHeadingBackToShipForJob) {
                // The flag passed to pickBestAirlockForEntry tells it whether the return trip is
                // for a job.
                myUtilityReference = pickBestAirlockForEntry(true);
            } else {
                myUtilityReference = pickBestAirlockForEntry(false);
            }
            // An x of -0.5 is the sentinel pickBestAirlockForEntry uses for "no path to any
            // airlock".
            if (myUtilityReference.x == -0.5f) {
                resetToIdle("no path to any airlocks possible");
            } else {
                // The target is the space-side tile of the airlock. exitAirlock later moves the
                // crew through to the inside entry.
                myCurrentTarget = getAirlockExit((int)(myUtilityReference.x), (int)(myUtilityReference.z));
                moveToTarget();
                updateCharacterTexture();
            }
        } else {
            resetToIdle("cant get back into ship");
        }
    }

    /// <summary>
    /// Runs only when the crew has no bed. It takes the first bed in bedList that is free, healthy,
    /// not leaking, unowned, matches this crew's type (checkBed) and has a reachable adjacent tile.
    /// The loop stops after the first claim.
    /// </summary>
    public void findBed() {
        if (myBedLocation.x == myNullLocation.x) {
            foreach (Vector2 bed in myShip.GetComponent<Structures>().structure[0].bedList) {
                int bedX = (int)bed.x;
                int bedY = (int)bed.y;
                if (!myShip.GetComponent<Tiles>().tiles[bedX, bedY].isBedTaken && goodStatus(bedX, bedY, true) && leakValueOK(bedX, bedY) && myShip.GetComponent<Tiles>().tiles[bedX, bedY].myBedUniqueCrewReference == null) {
                    if (checkBed(bedX, bedY)) {
                        // pickBestBedAdjacent returning myNullLocation.x means no adjacent tile
                        // can be used, so that bed is skipped.
                        if (pickBestBedAdjacent(bedX, bedY).x != myNullLocation.x) {  // removed && to remove this as a source of pathfinding bed failures
                            claimBed(bedX, bedY);
                            myBedLocation = bed;
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Marks bed tile (x, y) as owned by this crew. If a different crew member already owns it,
    /// that member's clearBed runs first, which frees its myBedLocation.
    /// </summary>
    public void claimBed(int x, int y) {
        //STeal from someone who doesn't need it
        if (myShip.GetComponent<Tiles>().tiles[x, y].isBedTaken = myShip.GetComponent<Tiles>().tiles[x, y].myBedUniqueCrewReference != uniqueID && myShip.GetComponent<Tiles>().tiles[x, y].myBedUniqueCrewReference != null) {
            // The previous owner is looked up by its unique ID, and its own clearBed resets the
            // tile and its myBedLocation.
            myShip.GetComponent<Crew>().returnCrewMemberByUniqueID(myShip.GetComponent<Tiles>().tiles[x, y].myBedUniqueCrewReference).GetComponent<AI>().clearBed();
        }

        myShip.GetComponent<Tiles>().tiles[x, y].isBedTaken = true;
        myShip.GetComponent<Tiles>().tiles[x, y].myBedUniqueCrewReference = uniqueID;

        // Every tile of the multi-tile bed is retextured. The Structure mesh is then rebuilt once
        // after the loop instead of once per part.
        foreach (Vector3 part in myShip.GetComponent<Tiles>().tiles[x, y].structureParts) {
            myShip.GetComponent<Tiles>().updateTexture((int)part.x, (int)part.y, false, "claim bed");
        }

        myShip.GetComponent<Tiles>().updateTileMesh("Structure");
    }

    /// <summary>
    /// Releases this crew's bed, if it has one, by clearing ownership on the stored tile and
    /// resetting myBedLocation to myNullLocation. Calling it without a bed does nothing.
    /// </summary>
    public void clearBed() {

        if (myBedLocation.x != myNullLocation.x) {
            int claimedBedX = (int)myBedLocation.x;
            int claimedBedY = (int)myBedLocation.y;
            myShip.GetComponent<Tiles>().tiles[claimedBedX, claimedBedY].isBedTaken = false;
            myShip.GetComponent<Tiles>().tiles[claimedBedX, claimedBedY].myBedUniqueCrewReference = null;
            myBedLocation = myNullLocation;

            foreach (Vector3 part in myShip.GetComponent<Tiles>().tiles[claimedBedX, claimedBedY].structureParts) {
                myShip.GetComponent<Tiles>().updateTexture((int)part.x, (int)part.y, false, "claim bed");
            }

            myShip.GetComponent<Tiles>().updateTileMesh("Structure");

        }
    }

    /// <summary>
    /// Starts one random wander, but only when no target is set. resetIdle later clears the target
    /// so that a following call picks a new spot.
    /// </summary>
    public void walkIdle() {

        if (myCurrentTarget == myNullLocation) {

            if (inSpace) {
                // In space the wander target is a random hull tile at height 5, placed in world
                // space with the usual ship offset.
                Vector2 hullTile = myShip.GetComponent<Structures>().structure[0].hullList[Random.Range(0, myShip.GetComponent<Structures>().structure[0].hullList.Count - 1)];
                myCurrentTarget = new Vector3(hullTile.x + myShip.transform.position.x, 5, hullTile.y + (myShip.transform.position.z - 1.0f));
            } else {
                // Inside, the target comes from findRandomLocation with 1000 as its argument.
                myCurrentTarget = findRandomLocation(1000);
            }

            walkingRandom = true;
            moveToTarget();
            StartCoroutine(resetIdle());

        }


    }

    /// <summary>
    /// After a random 8 to 16 seconds, this clears the wander target. It does so only if the crew
    /// has not since taken on manual, work, cleaning or personal tasks or begun an airlock trip, so
    /// a newer order is not overwritten.
    /// </summary>
    private System.Collections.IEnumerator resetIdle() {
        yield return new WaitForSeconds(Random.Range(8.0f, 16.0f));
        if (!isManual && !isWorking && !isCleaning && !isPersonal & aiTask != "ReturnToShip" && aiTask != "Airlock") {
            myCurrentTarget = myNullLocation;
            walkingRandom = false;
        }
    }

    /// <summary>
    /// Carries out a player move order to target. Any claimed job is released first. The target is
    /// then classed as a space or an inside tile, and the crew walks directly, detours through
    /// airlocks, or fails with a red click ring. Orders are ignored while the crew is inside an
    /// airlock.
    /// </summary>
    public void manualMove(Vector3 target, bool createRing) {


        // Reset at the start of every manual order.
        timeCheckLeftRight = 0;
        bool spaceTile = false;
        float tempPathHeight = pathfindingHeight;
        if (aiTask == "Airlock") {
            return;
        }
        isManual = true;

        Color clickRingColour = Color.white;
        if (isWorking) {
            if (myJobReference.x != myNullLocation.x) {
                // Releases the work claim on the job tile if there is one, otherwise on the
                // previous manual target's tile. This lets other crew take the job.
                myShip.GetComponent<Tiles>().tiles[(int)myJobReference.x, (int)myJobReference.z].myWorkUniqueCrewReference = null;
            } else if (myManualTarget.x != myNullLocation.x) {
                myShip.GetComponent<Tiles>().tiles[(int)myManualTarget.x, (int)myManualTarget.z].myWorkUniqueCrewReference = null;
            }
        }
        if (aiTask != "Airlock") {
            clearJob("move manually");
        }

        //if space, floor nieghbour inspace
        int x = (int)target.x;
        int z = (int)target.z;

        // A tile counts as space when it has no type, when it is Hull, or when its leakValue
        // equals 8. Space targets use height 5.
        if (myShip.GetComponent<Tiles>().tiles[x, z].tileType == null || myShip.GetComponent<Tiles>().tiles[x, z].tileType == "Hull" || myShip.GetComponent<Tiles>().tiles[x, z].leakValue == 8) {
            spaceTile = true;
            tempPathHeight = 5;
        }

        myManualTarget = new Vector3(target.x, tempPathHeight, target.z);

        // This branch covers the case where the crew and the target are on the same side of the
        // hull.
        if ((!spaceTile && !inSpace) || (spaceTile && inSpace && aiTask != "Airlock")) {
            List<Vector3> checkNeighbours = new List<Vector3>();
            // A walkable target is used directly. Otherwise its walkable neighbours are
            // candidates, filtered from the end of the list so that RemoveAt does not skip items.
            if (TileMap.GetComponent<Tiles>().tiles[x, z].isWalkable) {
                checkNeighbours.Add(new Vector3(x + 0.5f, pathfindingHeight, z + 0.5f));
            } else {
                checkNeighbours = findWalkableNeighbours(x, z);
                //remove the ones you cant path to
                for (int i = checkNeighbours.Count - 1; i >= 0; i--) {
                    if (!isPathPossible(transform.position, checkNeighbours[i], "hack test")) {
                        checkNeighbours.RemoveAt(i);
                    }
                }
            }

            // With no walkable neighbour inside or in space, the target cannot be reached. The
            // crew stays put and the ring shows red.
            if (findWalkableNeighbours(x, z).Count == 0 && findWalkableNeighboursSpace(x, z).Count == 0) {
                //nothing walkable next to the target
                aiTask = "Idle";
                myCurrentTarget = transform.position;
                clickRingColour = Color.red;
            } else if ((inSpace && isPathPossible(transform.position, pickBestTarget(transform.position, findWalkableNeighboursSpace(x, z)), "yolo")) || (!inSpace && isPathPossible(transform.position, pickBestTarget(transform.position, checkNeighbours), "yolo"))) {
                aiTask = "Idle";
                Vector3 closestAirlockInside = pickClosestAirlock(transform.position);
                Vector3 closestAirlockToJob = pickClosestAirlock(myManualTarget);

                // Even when a direct route exists, the crew goes out and back in if the direct
                // path is longer than three legs: to the nearest airlock, across space at height 5
                // to the airlock nearest the target, and then in. For example, direct 40 against 5
                // + 10 + 8 = 23 chooses the detour. This is skipped under grey alert.
                if (!inSpace && !TileMap.GetComponent<Structures>().structure[0].greyAlert && atLeastOneValidAirlock(true) && returnPathDistance(transform.position, myManualTarget) > returnPathDistance(transform.position, closestAirlockInside) + returnPathDistance(new Vector3(closestAirlockInside.x, 5, closestAirlockInside.z), new Vector3(closestAirlockToJob.x, 5, closestAirlockToJob.z)) + returnPathDistance(closestAirlockToJob, myManualTarget)) {
                    isLeavingShipToReenterDifferentPlace = true;
                    leaveShip();
                    moveToTarget();
                } else {
                    //Line the path up -  Answer the crew's call 
                    myCurrentTarget = myManualTarget;
                }
            } else if (canReachThisJobFromAnyValidAirlock(x, z)) {
                // There is no direct path, but the target can be reached through some airlock, so
                // the crew leaves and re-enters near it.
                isLeavingShipToReenterDifferentPlace = true;
                leaveShip();
                moveToTarget();
            }
        }
        //if space path into a floor
        else if (spaceTile && !inSpace && atLeastOneValidAirlock(true) && aiTask != "Airlock") {
            // Crew inside and target in space. The crew walks to the inside entry of the airlock
            // best suited to that tile, and an x of -0.5 means no such airlock.
            myUtilityReference = pickBestAirlockForJob(x, z);
            if (myUtilityReference.x != -0.5f) {
                aiTask = "LeavingShip";
                myCurrentTarget = pickBestAirlockEntry((int)(myUtilityReference.x), (int)(myUtilityReference.z), transform.position, false);
            } else {
                //no path to job
                myCurrentTarget = transform.position;
                clickRingColour = Color.red;
            }
        }
        //if not in space path into space
        else if (!spaceTile && inSpace && atLeastOneValidAirlock(true) && aiTask != "Airlock") {

            // Crew in space and target inside. The crew heads to the outside tile of the best
            // entry airlock.
            myUtilityReference = pickBestAirlockForEntry(false);
            //yuk
            aiTask = "ReturnToShip";
            myCurrentTarget = getAirlockExit((int)(myUtilityReference.x), (int)(myUtilityReference.z));
        } else {
            //don't bother for now
            clickRingColour = Color.red;
        }

        if (aiTask != "Airlock") {
            updateCharacterTexture();
            moveToTarget();
        }

        //Show ring
        if (createRing) {
            // The click ring is drawn at myCurrentTarget, which for failed orders is the crew's
            // own position, so red rings appear where the crew stands.
            Manager.GetComponent<ManagerParticles>().startParticleRemotely("ClickRing", myCurrentTarget, 0, clickRingColour, 1, MiscParticles);
        }

        updateDirection();
        updateCrewPanel();
    }

    /// <summary>
    /// Assigns the job at tile (x1, y1) to this crew, for a player click when manual is true. The
    /// chosen route depends on whether the crew and the job are inside or in space. showTargetIcon
    /// and sound control the feedback icon and the success or error sound.
    /// </summary>
    public void stealJob(int x1, int y1, bool showTargetIcon, bool manual, bool sound) {
        print(aiName + " stealing a job: " + x1 + " " + y1);
        Color clickRingColour = Color.white;

        if (manual) {
            isManual = true;
        }


        // For a multi-tile structure, the work tile becomes whichever part is actually burning,
        // then the structure's first part, then the clicked tile itself. The result is stored in x
        // and y, which the rest of the method reads.
        if (anyPartOnFire(x1, y1) && myShip.GetComponent<Tiles>().tiles[x1, y1].fireValue <= 0) {
            //find the actual tile with the fire on it (since its a multitile structure)
            foreach (Vector2 temp in myShip.GetComponent<Tiles>().tiles[x1, y1].structureParts) {
                if (myShip.GetComponent<Tiles>().tiles[(int)temp.x, (int)temp.y].fireValue > 0) {
                    x = (int)temp.x;
                    y = (int)temp.y;
                    break;
                }
            }
        } else if (myShip.GetComponent<Tiles>().tiles[x1, y1].fireValue <= 0 && myShip.GetComponent<Tiles>().tiles[x1, y1].structureParts.Count > 0) {//multitle stuff, find the first tile to base my x and y on
            x = (int)myShip.GetComponent<Tiles>().tiles[x1, y1].structureParts[0].x;
            y = (int)myShip.GetComponent<Tiles>().tiles[x1, y1].structureParts[0].y;
        } else {
            x = x1;
            y = y1;
        }

        // Builds that need raw metal the ship lacks are refused at once. The red icon is shown
        // even when showTargetIcon is false, and Remove jobs skip this check.
        if (myShip.GetComponent<Tiles>().tiles[x, y].toBecome != null && myShip.GetComponent<Tiles>().tiles[x, y].toBecome != "Remove" && !Manager.GetComponent<ManagerResources>().haveEnoughRawMetalResources(myShip.GetComponent<Tiles>().tiles[x, y].toBecome, myShip)) {
            //do nothing
            clickRingColour = Color.red;
            showSelectedIcon(clickRingColour);
            if (sound) {
                Manager.GetComponent<ManagerAudio>().playSoundMouseErrorButton();
            }
            return;
        }


        // Reachability of the job tile centre from the current position. It is used only by the
        // floor-to-Hull case below.
        bool thisRoomIsPathable = isPathPossible(transform.position, new Vector3(x + 0.5f + myShip.transform.position.x, pathfindingHeight, y + 0.5f + (myShip.transform.position.z - 1.0f)), "stealing job check");

        // A floor tile that is to become Hull is worked from its own centre.
        if (!inSpace && myShip.GetComponent<Tiles>().tiles[x, y].toBecome == "Hull" && myShip.GetComponent<Tiles>().tiles[x, y].tileType == "Floor" && thisRoomIsPathable) {
            resetToIdle("stealing someone elses job");
            updateCharacterTexture();
            takeJob(x, y, pathfindingHeight, new Vector3(x + 0.5f + myShip.transform.position.x, pathfindingHeight, y + 0.5f + (myShip.transform.position.z - 1.0f)), myNullLocation);
        } else if (!inSpace && myShip.GetComponent<Tiles>().tiles[x, y].haveFloorActualDirectNeighbour && myShip.GetComponent<Tiles>().tiles[x, y].tileType != "Hull" && myShip.GetComponent<Tiles>().tiles[x, y].tileType != "HullCorner") {
            List<Vector3> checkneighbours = new List<Vector3>();
            foreach (Vector3 checkingThisOne in findWalkableNeighbours(x, y)) {
                if (isPathPossible(transform.position, checkingThisOne, "taking inside EDGE job")) {
                    checkneighbours.Add(checkingThisOne);
                }
            }

            if (checkneighbours.Count > 0) {
                resetToIdle("stealing someone elses job");
                updateCharacterTexture();
                // takeJob receives the nearest reachable neighbour as the stand point, and
                // myNullLocation as the airlock because no airlock is needed.
                takeJob(x, y, pathfindingHeight, pickBestTarget(transform.position, checkneighbours), myNullLocation);
            } else if (canReachThisJobFromAnyValidAirlock(x, y)) {
                //not in the ship so take the inside job then
                resetToIdle("stealing some job");
                updateCharacterTexture();
                // The job can only be reached by going out and re-entering. exitAirlock reads
                // isLeavingShipToReenterDifferentPlace and isWorking to compute the final target
                // once in space.
                myJobReference = new Vector3(x + myShip.transform.position.x, pathfindingHeight, y + (myShip.transform.position.z - 1.0f));
                myManualTarget = new Vector3(myJobReference.x + 0.5f, pathfindingHeight, myJobReference.y + 0.5f);
                isLeavingShipToReenterDifferentPlace = true;
                isWorking = true;
                // The tile is marked as worked and owned now, so other crew skip it while this one
                // travels the long way round.
                myShip.GetComponent<Tiles>().tiles[x, y].isBeingWorked = true;
                myShip.GetComponent<Tiles>().tiles[x, y].myWorkUniqueCrewReference = uniqueID;

                leaveShip();

            } else if (!inSpace && isTileWorkableFromSpace(x, y) && myShip.GetComponent<Structures>().structure[0].airlockList.Count > 0 && atLeastOneValidAirlock(true) && canReachSpaceJob(x, y)) {
                //inside, edge job, but workable from space, so offer to take it if path possible outside
                //it would have been found by checkneighbours unless can't actually reach
                resetToIdle("stealing someone elses job");
                myUtilityReference = pickBestAirlockForJob(x, y);
                updateCharacterTexture();
                // Space jobs target the tile centre at height 5. takeJob is given the inside entry
                // of the chosen airlock as its first stop.
                myManualTarget = new Vector3(x + 0.5f + myShip.transform.position.x, 5, y + 0.5f + (myShip.transform.position.z - 1.0f));
                takeJob(x, y, 5, pickBestAirlockEntry((int)(myUtilityReference.x), (int)(myUtilityReference.z), transform.position, false), myUtilityReference);
            } else {
                clickRingColour = Color.red;
            }
        } else if (!inSpace && isTileWorkableFromSpace(x, y) && myShip.GetComponent<Structures>().structure[0].airlockList.Count > 0 && atLeastOneValidAirlock(true) && canReachSpaceJob(x, y)) {
            //in the building and it's a space job
            resetToIdle("stealing someone elses job");
            myUtilityReference = pickBestAirlockForJob(x, y);
            updateCharacterTexture();
            myManualTarget = new Vector3(x + 0.5f + myShip.transform.position.x, 5, y + 0.5f + (myShip.transform.position.z - 1.0f));
            takeJob(x, y, 5, pickBestAirlockEntry((int)(myUtilityReference.x), (int)(myUtilityReference.z), transform.position, false), myUtilityReference);
        } else if (inSpace && isTileWorkableFromSpace(x, y) && findWalkableNeighboursSpace(x, y).Count > 0 && myShip.GetComponent<Tiles>().tiles[x, y].tileType != "Floor") {
            print("inspace and job in space or reachable from space");
            foreach (Vector3 checkingThisOne in findWalkableNeighboursSpace(x, y)) {
                if (isPathPossible(transform.position, checkingThisOne, "stealing job from queue")) {
                    resetToIdle("stealing someone elses job");
                    updateCharacterTexture();
                    takeJob(x, y, 5, pickBestTarget(transform.position, findWalkableNeighboursSpace(x, y)), myNullLocation);
                    break;
                }
            }
        } else if (inSpace && myShip.GetComponent<Structures>().structure[0].airlockList.Count > 0 && atLeastOneValidAirlock(true) && couldReachThisJobFromValidAirlock(x, y)) {
            //so get back to the ship, tell the ShipReturn completion to get the job
            if (!isHeadingBackToShipForJob) {
                resetToIdle("stealing someone elses job");
            }

            myManualTarget = new Vector3(x + 0.5f, 0f, y + 0.5f);
            myJobReference = new Vector3(x + 0.5f + myShip.transform.position.x, 0f, y + 0.5f + (myShip.transform.position.z - 1.0f));
            isWorking = true;
            myShip.GetComponent<Tiles>().tiles[x, y].myWorkUniqueCrewReference = uniqueID;
            isHeadingBackToShipForJob = true;
            returnToShip("manual job steal to ship");
            updateCharacterTexture();

        } else {
            clickRingColour = Color.red;
            //don't do anything:

        }

        if (showTargetIcon) {
            showSelectedIcon(clickRingColour);
        }
        if (sound) {
            // The colour chosen above also picks the sound, so any red outcome plays the error
            // sound.
            if (clickRingColour == Color.red) {
                Manager.GetComponent<ManagerAudio>().playSoundMouseErrorButton();
            } else {
                Manager.GetComponent<ManagerAudio>().playSoundMouseSuccessButton();
            }
        }
    }

    /// <summary>
    /// Flashes a selection icon, tinted by box, on the tile under the mouse. For a structure of
    /// more than one part, the icon snaps to the structure's first part and is sized by its part
    /// count and rotation.
    /// </summary>
    private void showSelectedIcon(Color box) {
        Vector3 mpos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        PoolingSystem k = PoolingSystem.Instance;
        // World mouse coordinates are truncated to tile indices. The icon sits at height 10.5
        // above the grid.
        Vector3 pickPosition = new Vector3((float)(int)mpos.x, 10.5f, (float)(int)mpos.z);
        if (myShip.GetComponent<Tiles>().tiles[(int)mpos.x, (int)mpos.z].structureParts.Count > 1) {
            pickPosition = new Vector3(myShip.GetComponent<Tiles>().tiles[(int)mpos.x, (int)mpos.z].structureParts[0].x, 10.5f, myShip.GetComponent<Tiles>().tiles[(int)mpos.x, (int)mpos.z].structureParts[0].y);
        }
        GameObject tempGO = k.InstantiateAPS("SelectionIconPrefab", pickPosition, myShip.transform.rotation, canvasSelections);
        // The label type is the built structure, or the pending build when nothing is built yet.
        string tempSelectedTypeForError = myShip.GetComponent<Tiles>().tiles[(int)mpos.x, (int)mpos.z].structureType;
        if (tempSelectedTypeForError == null) {
            tempSelectedTypeForError = myShip.GetComponent<Tiles>().tiles[(int)mpos.x, (int)mpos.z].toBecome;
        }
        if (myShip.GetComponent<Tiles>().tiles[(int)mpos.x, (int)mpos.z].structureParts.Count > 0) {
            Manager.GetComponent<MouseUI>().resizeAndPositionStructureIcon(tempGO, myShip.GetComponent<Tiles>().tiles[(int)mpos.x, (int)mpos.z].structureParts.Count, tempSelectedTypeForError, (int)myShip.GetComponent<Tiles>().tiles[(int)mpos.x, (int)mpos.z].structureParts[0].z);
        } else {
            Manager.GetComponent<MouseUI>().resizeAndPositionStructureIcon(tempGO, 1, tempSelectedTypeForError, 0);
        }

        tempGO.GetComponent<Image>().color = box;
        // The icon is handed back for stopping after 0.175 through the real-time variant.
        Manager.GetComponent<ManagerParticles>().stopParticleRemotelyRealTime(tempGO, 0.175f);
    }

    /// <summary>
    /// True when size more units still fit in cargo. For example, current 90 and max 100 allow size
    /// 10 but not 11.
    /// </summary>
    private bool haveRoomForResource(int size) {
        if (myShip.GetComponent<Structures>().structure[0].cargoCurrent + size <= myShip.GetComponent<Structures>().structure[0].cargoMax) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// A bed is usable by this crew only if it is a built Bed with no pending change, not leaking
    /// and in good status. Its structureMode must also equal the crew type's index: Untrained 1,
    /// Science 2, Systems 3, Engineer 4, Military 5, Captain 6. Any other aiType checks against 0.
    /// </summary>
    public bool checkBed(int x, int y) {


        // check that the bed is healthy

        if (myShip.GetComponent<Tiles>().tiles[x, y].structureType == "Bed" && checkToBecomeIsNull(x, y) && leakValueOK(x, y) && goodStatus(x, y, true)) {
            int modeToCheck = 0;
            if (aiType == "Untrained")
                modeToCheck = 1;
            if (aiType == "Science")
                modeToCheck = 2;
            if (aiType == "Systems")
                modeToCheck = 3;
            if (aiType == "Engineer")
                modeToCheck = 4;
            if (aiType == "Military")
                modeToCheck = 5;
            if (aiType == "Captain")
                modeToCheck = 6;
            if (myShip.GetComponent<Tiles>().tiles[x, y].structureMode == modeToCheck) {
                return true;
            } else {
                return false;
            }
        } else {
            return false;
        }
    }

    /// <summary>
    /// Returns the centre of every part of the structure at (x, y) in tile coordinates, without the
    /// ship offset. The height is 5 for the "Space" zone and pathfindingHeight otherwise.
    /// </summary>
    private List<Vector3> getStructureParts(int x, int y, string zone) {
        List<Vector3> tempList = new List<Vector3>();
        float tempHeight = pathfindingHeight;
        if (zone == "Space") tempHeight = 5;


        foreach (Vector2 piece in myShip.GetComponent<Tiles>().tiles[x, y].structureParts) {
            tempList.Add(new Vector3(piece.x + 0.5f, tempHeight, piece.y + 0.5f));

        }
        return tempList;
    }
    /// <summary>
    /// A tile counts as a job if any of these hold. It has a pending change that is not in a drag
    /// selection (unless the build mode is Prioritize) and not in either removal drag. It has work
    /// left on a non-plant structure. Any part is burning. Or it is below full HP.
    /// </summary>
    private bool isJob(int x, int y) {
        if ((myShip.GetComponent<Tiles>().tiles[x, y].toBecome != null && (myShip.GetComponent<Tiles>().tiles[x, y].inDragSelection == false || ManagerJobs.buildSelection == "Prioritize") && (myShip.GetComponent<Tiles>().tiles[x, y].inDragSelectionRemove == false && myShip.GetComponent<Tiles>().tiles[x, y].inDragSelectionRemove2 == false)) || (myShip.GetComponent<Tiles>().tiles[x, y].workValue > 0 && myShip.GetComponent<Tiles>().tiles[x, y].structureType != "SPlant" && myShip.GetComponent<Tiles>().tiles[x, y].structureType != "MPlant" && myShip.GetComponent<Tiles>().tiles[x, y].structureType != "LPlant") || anyPartOnFire(x, y) || myShip.GetComponent<Tiles>().tiles[x, y].tileHP < myShip.GetComponent<Tiles>().tiles[x, y].tileHPMax) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Enemy ships and the unlimited-resources option never block work. Pure repairs with no
    /// pending change need no resources, and anything else needs enough raw metal for its toBecome
    /// type.
    /// </summary>
    private bool haveResources(int x, int y) {
        if (gameObject.name == "EnemyShip") {
            return true;
        }
        if (Manager.GetComponent<ManagerOptions>().unlimitedResources) {
            return true;
        }
        if (checkToBecomeIsNull(x, y) && myShip.GetComponent<Tiles>().tiles[x, y].tileHP < myShip.GetComponent<Tiles>().tiles[x, y].tileHPMax) {
            return true;
        }
        if (Manager.GetComponent<ManagerResources>().haveEnoughRawMetalResources(myShip.GetComponent<Tiles>().tiles[x, y].toBecome, myShip)) {
            return true;
        } else {
            return false;
        }
    }

    //CheckIfAirlockExists
    private bool atLeastOneValidAirlock(bool reachable) {
        // Airlock validity is checked without the leak test. When reachable is set, a path must
        // also exist from the crew's position to the inside entry, or to the outside tile if the
        // crew is in space.
        foreach (Vector2 Airlock in myShip.GetComponent<Structures>().structure[0].airlockList) {
            int x = (int)(Airlock.x);
            int y = (int)(Airlock.y);
            if (isAirlockValid(x, y, false)) {
                if (reachable) {
                    if (!inSpace) {
                        if (isPathPossible(transform.position, pickBestAirlockEntry(x, y, transform.position, false), "valid airlock check inc. reachable")) {
                            return true;
                        }
                    } else {
                        if (isPathPossible(transform.position, getAirlockExit(x, y), "valid airlock check inc. reachable")) {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// World position of the space-side tile of airlock (x, y), at height 5. This is the same point
    /// exitAirlock places crew on.
    /// </summary>
    private Vector3 getAirlockExit(int x, int y) {
        return new Vector3(x + 0.5f + myShip.transform.position.x, 5, y + 0.5f + (myShip.transform.position.z - 1.0f));
    }

    /// <summary>
    /// Returns the inside floor tile next to airlock (x, y) that can reach destination, or
    /// myNullLocation. airlockEntries is a shared member list that is cleared and refilled on every
    /// call.
    /// </summary>
    private Vector3 pickBestAirlockEntry(int x, int y, Vector3 destination, bool checkForLeak) {
        airlockEntries.Clear();
        //airlock goal
        if (isThisAirlockFloorNeighbourGood(x - 1, y, checkForLeak)) {
            airlockEntries.Add(new Vector3(x - 0.5f + myShip.transform.position.x, pathfindingHeight, y + 0.5f + (myShip.transform.position.z - 1.0f)));
        } else if (isThisAirlockFloorNeighbourGood(x + 1, y, checkForLeak)) {
            airlockEntries.Add(new Vector3(x + 1.5f + myShip.transform.position.x, pathfindingHeight, y + 0.5f + (myShip.transform.position.z - 1.0f)));
        } else if (isThisAirlockFloorNeighbourGood(x, y + 1, checkForLeak)) {
            airlockEntries.Add(new Vector3(x + 0.5f + myShip.transform.position.x, pathfindingHeight, y + 1.5f + (myShip.transform.position.z - 1.0f)));
        } else if (isThisAirlockFloorNeighbourGood(x, y - 1, checkForLeak)) {
            airlockEntries.Add(new Vector3(x + 0.5f + myShip.transform.position.x, pathfindingHeight, y - 0.5f + (myShip.transform.position.z - 1.0f)));
        }

        for (int i = airlockEntries.Count - 1; i >= 0; i--) {

            // An unwalkable destination is swapped for its walkable neighbour closest to the entry
            // before the path test.
            if (!myShip.GetComponent<Tiles>().tiles[(int)destination.x, (int)destination.z].isWalkable) {
                destination = pickBestTarget(airlockEntries[i], findWalkableNeighbours((int)destination.x, (int)destination.z));
            }

            if (!isPathPossible(destination, airlockEntries[i], "removing from pick best airlock")) {
                airlockEntries.RemoveAt(i);
            }
        }

        if (airlockEntries.Count > 0) {
            Vector3 entry = pickBestTarget(destination, airlockEntries);
            return entry;
        } else {
            //no airlocks found?
            return myNullLocation;
        }
    }

    public Vector3 pickAnyAirlockEntry1() {
        return Vector3.zero;
    }

    /// <summary>
    /// An airlock is valid when it has no pending change, its structureMode equals 1, its status is
    /// good, and at least one of its four neighbours is a good floor tile.
    /// </summary>
    private bool isAirlockValid(int x, int y, bool checkForLeak) {

        if (checkToBecomeIsNull(x, y) == true && myShip.GetComponent<Tiles>().tiles[x, y].structureMode == 1 && goodStatus(x, y, true)) {
            if (isThisAirlockFloorNeighbourGood(x - 1, y, checkForLeak) || isThisAirlockFloorNeighbourGood(x + 1, y, checkForLeak) || isThisAirlockFloorNeighbourGood(x, y - 1, checkForLeak) || isThisAirlockFloorNeighbourGood(x, y + 1, checkForLeak)) {
                return true;
            } else {
                return false;
            }
        } else {
            return false;
        }
    }

    /// <summary>
    /// A neighbour is good when it is walkable Floor with fireValue exactly 0. With checkForLeak
    /// set, its leakValue must also not be above 0.
    /// </summary>
    private bool isThisAirlockFloorNeighbourGood(int x, int y, bool checkForLeak) {
        if (myShip.GetComponent<Tiles>().tiles[x, y].tileType == "Floor" && myShip.GetComponent<Tiles>().tiles[x, y].fireValue == 0 && myShip.GetComponent<Tiles>().tiles[x, y].isWalkable) {
            if (checkForLeak) {
                if (myShip.GetComponent<Tiles>().tiles[x, y].leakValue > 0) {
                    return false;
                } else {
                    return true;
                }
            } else {
                return true;
            }
        } else {
            return false;
        }
    }

    /// <summary>
    /// The chair's rotation, read from its first part's z, picks the table tile in front of it: 0
    /// means y+1, 1 means x+1, 2 means y-1 and 3 means x-1. For example, a chair at (4, 6) with
    /// rotation 1 checks (5, 6).
    /// </summary>
    private bool tableCheck(int ChairX, int ChairY) {
        if (myShip.GetComponent<Tiles>().tiles[ChairX, ChairY].structureType != null) {
            int myRotation = (int)myShip.GetComponent<Tiles>().tiles[ChairX, ChairY].structureParts[0].z;
            Vector2 pickTable = new Vector2();
            if (myRotation == 0) {
                pickTable = new Vector2(ChairX, ChairY + 1);
            }
            if (myRotation == 1) {
                pickTable = new Vector2(ChairX + 1, ChairY);
            }
            if (myRotation == 2) {
                pickTable = new Vector2(ChairX, ChairY - 1);
            }
            if (myRotation == 3) {
                pickTable = new Vector2(ChairX - 1, ChairY);
            }
            int x = (int)pickTable.x;
            int y = (int)pickTable.y;

            // Any table size counts, as long as the table has no pending change, is in good status
            // and is not leaking.
            if (myShip.GetComponent<Tiles>().tiles[x, y].structureType == "STable" ||
                myShip.GetComponent<Tiles>().tiles[x, y].structureType == "MTable" ||
                myShip.GetComponent<Tiles>().tiles[x, y].structureType == "LTable") {
                if (checkToBecomeIsNull(x, y) && goodStatus(x, y, true)
                    && leakValueOK(x, y)) {
                    return true;
                }
            }
            return false;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Only the ship named TileMap under red alert can refuse a tile. There, a tile with a pending
    /// change is allowed only for manual orders, and every other case returns true.
    /// </summary>
    private bool battleStationCheck(int x, int y) {
        if (myShip.name == "TileMap") {
            if (TileMap.GetComponent<Structures>().structure[0].redAlert) {
                if (TileMap.GetComponent<Tiles>().tiles[x, y].toBecome == null || isManual) {
                    return true;
                } else {
                    return false;
                }
            } else {
                return true;
            }
        } else {
            return true;
        }
    }


}
