/*
 * Handles a ship's air leaks, random fires, self-destruct teardown and the player's warp jump.
 * Tile coordinates and pathfinding node positions are converted both ways: a tile (x, y) sits at
 * world (x + 0.5 + transform.x, 10, y + 0.5 + transform.z - 1). Leak handling works on the set of
 * nodes reachable from a tile and spreads or drains leakValue across that region. selfDestruct
 * zeroes the ship's stats and then runs coroutines side by side: crew deaths, clearJobs followed
 * by clearReserveJobs, and clearTiles followed by resetPathfinding and resetShipData. Working
 * values such as the pumpOxygen and leak coordinates, explosionCounter and updateTileMeshCounter
 * are class fields shared by every call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 
using UnityEngine.UI;
using Pathfinding; 

public partial class Structures : MonoBehaviour
{
    //Things LifeSupport does
    private void pumpOxygen(int x, int y)
    {
        // Nothing happens unless the tile at (x, y) is leaking. The probe point is the tile's
        // centre in world space. For example, tile (3, 4) on a ship at transform (10, 0, 5) gives
        // (13.5, 10, 8.5).
        if (GetComponent<Tiles>().tiles[x, y].leakValue > 0)
        {
            //get coordinates of lifeSupport structure and then assign its coordinates to a node
            NNInfo info = AstarPath.active.GetNearest(new Vector3(x + 0.5f + transform.position.x, 10, y + 0.5f + (transform.position.z - 1)), NNConstraint.Default);
            // GetNearest can return no node, for instance when nothing walkable is near the tile;
            // the call then does nothing.
            if (info.node != null)
            {
                //Essentially first line gets all reachable nodes. A node is basically a location on the ship blueprint. 
                List<GraphNode> altNodes = PathUtilities.GetReachableNodes(info.node);
                //then we remove any node that doesn't have a leak or contains a powered lifeSupport structure
                for (int x2 = altNodes.Count - 1; x2 >= 0; x2 = x2 - 1)
                {
                    // The loop runs backwards so RemoveAt does not shift nodes that are still to
                    // be checked. Node positions are turned back into tile indices by truncation,
                    // so (13.5, 10, 8.5) with transform (10, 0, 5) gives tile (3, 4).
                    pumpOxygenLocation2 = (Vector3)altNodes[x2].position;
                    pumpOxygenLocation2TileX = (int)(pumpOxygenLocation2.x - transform.position.x);
                    pumpOxygenLocation2TileY = (int)(pumpOxygenLocation2.z - (transform.position.z - 1));
                    pumpOxygenLocation2StructureType = GetComponent<Tiles>().tiles[pumpOxygenLocation2TileX, pumpOxygenLocation2TileY].structureType;

                    // The source life support tile itself is usually removed here as a powered
                    // life support tile. The list is therefore empty when no other reachable tile
                    // leaks.
                    if (GetComponent<Tiles>().tiles[pumpOxygenLocation2TileX, pumpOxygenLocation2TileY].leakValue <= 0 ||
                        (((pumpOxygenLocation2StructureType == "SLifeSupport" || pumpOxygenLocation2StructureType == "MLifeSupport" || pumpOxygenLocation2StructureType == "LLifeSupport")
                        && GetComponent<Tiles>().tiles[pumpOxygenLocation2TileX, pumpOxygenLocation2TileY].isPowered)))
                    {
                        altNodes.RemoveAt(x2);
                    }
                }
                
                //We check if the list of nodes without lifeSupport is 0 so we know we can't pump oxygen
                if (altNodes.Count == 0 && GetComponent<Tiles>().tiles[x, y].leakValue > 0)
                {
                    // With no other leaking tile reachable, the source tile drains itself by 4 per
                    // call, clamped at zero. For example, 6 becomes 2, and 3 becomes 0.
                    if (GetComponent<Tiles>().tiles[x, y].leakValue > 4) { GetComponent<Tiles>().tiles[x, y].leakValue -= 4; }
                    else { GetComponent<Tiles>().tiles[x, y].leakValue = 0; }
                    GetComponent<Tiles>().updateLeakVisual(x, y);
                    GetComponent<Tiles>().updateTileMesh("Environment");
                }
                else
                {
                    //basic algorithm to randomize the order of the nodes we check the leak on
                    int n = altNodes.Count;
                    // Fisher–Yates shuffle. Random.Range(int, int) excludes its upper bound, so r
                    // falls in i..n-1. This branch only runs with at least one node, because an
                    // empty list is handled above.
                    for (int i = 0; i < n - 1; i++)
                    {
                        int r = Random.Range(i, n);
                        GraphNode temp = altNodes[i];
                        altNodes[i] = altNodes[r];
                        altNodes[r] = temp;
                    }

                    //repeat is the amount of times we execute coroutine until we move to another tile location
                    int repeat = 10;
                    // A new coroutine starts on every call. If calls overlap, the coroutines run
                    // at once and write the same pumpOxygen fields.
                    StartCoroutine(pumpOxygenCR(altNodes, repeat));
                }
            }

        }
    }

    /// <summary>
    /// Walks the shuffled list in order. Each tile that is still leaking loses 2 leak, clamped at
    /// zero, uses up one repeat and is followed by a 0.3 s wait. Tiles that stopped leaking after
    /// the shuffle are skipped without waiting. With repeat 10, at most 10 tiles and 20 leak units
    /// are drained over about 3 s, and the walk stops early when the list runs out.
    /// </summary>
    IEnumerator pumpOxygenCR(List<GraphNode> list, int repeat)
    {
        int i = 0;
        while (i < list.Count)
        {
            if (repeat <= 0)
            {
                yield break;
            }
            pumpOxygenLocation = (Vector3)list[i].position;
            pumpOxygenX = (int)(pumpOxygenLocation.x - transform.position.x);
            pumpOxygenY = (int)(pumpOxygenLocation.z - (transform.position.z - 1));
            pumpOxygenStructure = GetComponent<Tiles>().tiles[pumpOxygenX, pumpOxygenY].structureType;
            //if leakvalue is greater than 0
            if (GetComponent<Tiles>().tiles[pumpOxygenX, pumpOxygenY].leakValue > 0)
            {
                // Tile state is checked again because it can change during the waits. When the
                // list holds one node or none, even a powered life support tile is drained.
                if (!((pumpOxygenStructure == "SLifeSupport" || pumpOxygenStructure == "MLifeSupport" || pumpOxygenStructure == "LLifeSupport")
                    && GetComponent<Tiles>().tiles[pumpOxygenX, pumpOxygenY].isPowered) || list.Count <= 1)
                {
                    GetComponent<Tiles>().tiles[pumpOxygenX, pumpOxygenY].leakValue = GetComponent<Tiles>().tiles[pumpOxygenX, pumpOxygenY].leakValue - 2;
                    if (GetComponent<Tiles>().tiles[pumpOxygenX, pumpOxygenY].leakValue < 0) { GetComponent<Tiles>().tiles[pumpOxygenX, pumpOxygenY].leakValue = 0; }
                    GetComponent<Tiles>().updateLeakVisual(pumpOxygenX, pumpOxygenY);
                    repeat--;
                    GetComponent<Tiles>().updateTileMesh("Environment");
                    yield return new WaitForSeconds(0.3f);
                }
            }
            i++;
        }
        // Waits one more frame before the coroutine ends.
        yield return null;
    }

    /// <summary>
    /// Spreads leaks evenly over the region reachable from (x, y), and only while checkForLeaks is
    /// set. The neighbour reads at x±1 and y±1 need (x, y) to lie at least one tile inside the
    /// tiles array.
    /// </summary>
    public void updateLeakBalance1(int x, int y)
    {
        if (checkForLeaks)
        {
            //first we determine if a leak was introduced by checking the tile and its neighbors
            if (GetComponent<Tiles>().tiles[x, y].leakValue > 0 || GetComponent<Tiles>().tiles[x + 1, y].leakValue > 0 || GetComponent<Tiles>().tiles[x - 1, y].leakValue > 0 ||
                 GetComponent<Tiles>().tiles[x, y + 1].leakValue > 0 || GetComponent<Tiles>().tiles[x, y - 1].leakValue > 0)
            {
                // Applies queued graph updates now, so that GetReachableNodes sees walls or holes
                // that have just changed.
                aStar.GetComponent<AstarPath>().FlushGraphUpdates();
                totalLeak = 0;
                //We find the node that the hole was introduced in
                NNInfo info = AstarPath.active.GetNearest(new Vector3(x + 0.5f + gameObject.transform.position.x, 10, y + 0.5f + (gameObject.transform.position.z - 1)), NNConstraint.Default);
                if (info.node != null)
                {
                    //We get all reachable nodes from the node we found where the hole was introduced in
                    List<GraphNode> altNodes = PathUtilities.GetReachableNodes(info.node);
                    // Stops here when the region has one node or none. Without this check, the
                    // division by Count - 1 below could divide by zero.
                    if (altNodes.Count <= 1) { return; }

                    //we then get the total leak value of all the reachable nodes
                    foreach (GraphNode leakNode in altNodes)
                    {
                        leakLocation = (Vector3)leakNode.position;
                        leakX = (int)(leakLocation.x - gameObject.transform.position.x); leakY = (int)(leakLocation.z - (gameObject.transform.position.z - 1));
                        totalLeak = totalLeak + GetComponent<Tiles>().tiles[leakX, leakY].leakValue;
                    }

                    //we evenly disperse the leak to all of the nodes
                    newValue = totalLeak / (altNodes.Count - 1);
                    // Integer division by Count - 1, capped at 8. For example, 3 nodes with leaks
                    // 6, 0, 0 give total 6, and 6 / 2 = 3 is set on each tile, so the region ends
                    // with 9 in total. A large hole with total 100 over 5 nodes gives 25, which is
                    // capped to 8.
                    if (newValue > 8) { newValue = 8; }

                    //we then update the leaks and their leak values for each node
                    foreach (GraphNode leakNode in altNodes)
                    {
                        leakLocation = (Vector3)leakNode.position;
                        // Only EnemyShip removes the transform offset here. Other objects use the
                        // node's world x and z directly as tile indices.
                        if (gameObject.name == "EnemyShip")
                        {
                            leakLocation = new Vector3(leakLocation.x - gameObject.transform.position.x, leakLocation.y, leakLocation.z - (gameObject.transform.position.z - 1));
                        }
                        leakX = (int)leakLocation.x;
                        leakY = (int)leakLocation.z;
                        GetComponent<Tiles>().tiles[leakX, leakY].leakValue = newValue;
                        GetComponent<Tiles>().updateLeakVisual(leakX, leakY);
                    }

                    //finally we update the ship after making it leak
                    GetComponent<Tiles>().updateTileMesh("Environment");
                }
            }
        }
    }

    /// <summary>
    /// Picks the floor list or the hull list with equal odds, then a random entry from it. If the
    /// chosen list is empty, no fire starts and the other list is not tried.
    /// </summary>
    public void fireTest()
    {
        int roll = Random.Range(0, 2);
        int floorHullX = -1;
        int floorHullY = -1; 
        if (roll == 0)
        {
            if (structure[0].floorList.Count > 0)
            {
                // roll is reused here as an index into the chosen list.
                roll = Random.Range(0, structure[0].floorList.Count);
                floorHullX = (int)structure[0].floorList[roll].x;
                floorHullY = (int)structure[0].floorList[roll].y;
            }
        }
        else if (roll == 1)
        {
            if (structure[0].hullList.Count > 0)
            {
                roll = Random.Range(0, structure[0].hullList.Count); 
                floorHullX = (int)structure[0].hullList[roll].x;
                floorHullY = (int)structure[0].hullList[roll].y; 
            }
        }
        // -1 marks that no tile was chosen. Sizes Small, Medium and Large are then equally likely,
        // because Random.Range(0, 3) gives 0, 1 or 2.
        if (floorHullX != -1 && floorHullY != -1)
        {
            roll = Random.Range(0, 3);
            string fireSize = "Small";
            if (roll == 1) { fireSize = "Medium"; }
            else if (roll == 2) { fireSize = "Large"; }
            GetComponent<Tiles>().startFire(floorHullX, floorHullY, fireSize);
        }
    }

    /// <summary>
    /// Removes every fire entry at (x, y), duplicates included. The loop runs backwards so RemoveAt
    /// does not skip entries.
    /// </summary>
    public void removeFire(int x, int y)    
    {
        for (int i = structure[0].fires.Count - 1; i >= 0; i = i - 1)
        {
            if (structure[0].fires[i].x == x)
            {
                if (structure[0].fires[i].y == y)
                {
                    structure[0].fires.RemoveAt(i);
                }
            }
        }
    }
    /// <summary>
    /// Runs only while an enemy ship is active or warping, or when this object is the player's
    /// "TileMap". Tile clearing, job clearing and crew deaths then run as separate coroutines in
    /// parallel.
    /// </summary>
    public void selfDestruct(bool explode, string source, bool reward)
    {
        if ((Manager.GetComponent<ManagerEncounters>().enemyShipActive || Manager.GetComponent<ManagerEncounters>().enemyShipWarping) || gameObject.name == "TileMap")
        {
            Vector3 enemyShipCenter = Vector3.zero;
            int seedStage = 0;
            if (gameObject.name == "EnemyShip")
            {
                enemyShipCenter = structure[0].shipCenter;
                // Reads the second character of the player's current
                // seedEnemyRelationshipVariables entry as a digit; for example, "X9" gives 9. If
                // parsing fails, TryParse leaves seedStage at 0. Substring throws if the entry is
                // shorter than two characters.
                int.TryParse(TileMap.GetComponent<Structures>().structure[0].seedEnemyRelationshipVariables[TileMap.GetComponent<Structures>().structure[0].seedStage].Substring(1, 1), out seedStage);
            }

            if (explode) { Manager.GetComponent<ManagerAudio>().playSoundLargeExplosion(structure[0].shipCenter); }
            // Fires, leak nodes and tile particles are cleared first, before the tiles they belong
            // to are cleared.
            GetComponent<Tiles>().stopAllFires();
            allLeakNodes.Clear();
            foreach (Vector2 structureTile in GetComponent<Structures>().structure[0].allTilesList) { GetComponent<Tiles>().destroyTileParticles((int)structureTile.x, (int)structureTile.y); }
            // The list is walked backwards. Each crew member gets its own random delay from 0.2 s
            // to 1 s, so deaths are staggered.
            for (int i = GetComponent<Crew>().crewList.Count - 1; i >= 0; i--)
            {
                GetComponent<Crew>().crewList[i].GetComponent<AI>().clearIcons();
                StartCoroutine(killCrewCoroutine(GetComponent<Crew>().crewList[i], Random.Range(0.2f, 1f), explode));
            }
            // Stays true until resetShipDataCoroutine clears it, 1 s after the last tile has been
            // cleared.
            selfDestructCheck = true;
            // clearJobs and clearTiles run at the same time, and both write to the same tiles.
            StartCoroutine(clearJobs());
            StartCoroutine(clearTiles(explode));
            if (explode) { despawnShield(true); }
            else { despawnShield(false); }
            DetectionPanel.GetComponent<MouseUI>().clearTargetLines("self destruct");
            structure[0].shieldHP = 0;
            structure[0].shieldHPMax = 0;
            // Each stat is set to zero before its text is rebuilt, so every label shows "0 / 0".
            shieldText.GetComponent<Text>().text = structure[0].shieldHP + " / " + structure[0].shieldHPMax;
            structure[0].armorHP = 0;
            structure[0].armorHPMax = 0;
            armorText.GetComponent<Text>().text = structure[0].armorHP + " / " + structure[0].armorHPMax;
            structure[0].structureHP = 0;
            structure[0].structureHPMax = 0;
            structureText.GetComponent<Text>().text = structure[0].structureHP + " / " + structure[0].structureHPMax;
            structure[0].heatPoints = 0;
            structure[0].heatPointsMax = 0;
            heatText.GetComponent<Text>().text = structure[0].heatPoints + " / " + structure[0].heatPointsMax;
            heatBar.GetComponent<Image>().fillAmount = 0;
            // Power, CPU, cargo and selection are reset only for the player ship. The enemy branch
            // instead drops its master reference and resets the encounter state.
            if (gameObject.name == "TileMap")
            {
                structure[0].powerPoints = 0;
                structure[0].powerPointsMax = 0;
                updatePowerText();
                structure[0].cpuPoints = 0;
                structure[0].cpuPointsMax = 0;
                updateCPUText();
                Manager.GetComponent<ManagerResources>().destroyAllCargo(gameObject);
                Manager.GetComponent<MouseUI>().clearSelectionIcons(); 
            }
            else
            {
                structure[0].masterReference = null; 
                Manager.GetComponent<ManagerEncounters>().resetEnemyVariables();
                Manager.GetComponent<ManagerEncounters>().resetTradeStatus();
                Manager.GetComponent<MouseUI>().toggleTargetPanel(false, "self destruct");
                EnemyShip.GetComponent<Structures>().structure[0].destroyedTiles.Clear();
            }
            // The player's game over waits 1 s (see setGameOver), so the teardown effects start
            // first.
            if (gameObject.name == "TileMap") { StartCoroutine(setGameOver()); }

            // The reward is given only for an enemy ship, with reward set, while the game is not
            // over. enemyShipCenter was captured at the start of the call. Stage 8 or higher also
            // spawns an AI in space at the ship's centre.
            if (gameObject.name == "EnemyShip" && reward && !Manager.GetComponent<ManagerOptions>().GameOver)
            {
                if (seedStage >= 8) { TileMap.GetComponent<Crew>().spawnAISpace(new Vector2(enemyShipCenter.x, enemyShipCenter.z)); }
                Manager.GetComponent<ManagerEncounters>().createOre("Metal", enemyShipCenter, 2, Vector3.zero, true);
                Manager.GetComponent<ManagerEncounters>().createOre("Silicon", enemyShipCenter, 1, Vector3.zero, true);
                Manager.GetComponent<ManagerEncounters>().createOre("Ice", enemyShipCenter, 1, Vector3.zero, true);
                print("Reward the player"); 
            }
        }
    }

    IEnumerator setGameOver()
    {
        yield return new WaitForSeconds(1);
        Manager.GetComponent<ManagerOptions>().executeGameOver();
    }

    /// <summary>
    /// After the delay, the crew member dies if still alive and is marked as in space with task
    /// "VentFromInside". Without an explosion it is despawned at once; with one it is left in
    /// place.
    /// </summary>
    IEnumerator killCrewCoroutine(GameObject crewMember, float delay, bool explode)
    {
        yield return new WaitForSeconds(delay);
        if (!crewMember.GetComponent<AI>().isDead) crewMember.GetComponent<AI>().die(false);
        crewMember.GetComponent<AI>().inSpace = true;
        crewMember.GetComponent<AI>().aiTask = "VentFromInside";
        if (!explode) crewMember.GetComponent<AI>().despawn();
    }

    /// <summary>
    /// Clears every queued job from the last one backwards, one per wait, and then chains into
    /// clearReserveJobs.
    /// </summary>
    IEnumerator clearJobs()
    {
        if (structure[0].jobList.Count > 0)
        {
            //code to remove jobs from queue here
            int i = structure[0].jobList.Count - 1;

            while (i >= 0)
            {
                int x2 = (int)structure[0].jobList[i].x;
                int y2 = (int)structure[0].jobList[i].y;
                //clear the workIcon
                GetComponent<Tiles>().updateUVColor(GetComponent<Tiles>().tiles[x2, y2].uvLocation, Color.clear, Color.clear, Color.clear, Color.clear, Color.clear);
                clearJob(x2, y2);
                //at this point the tile is empty, we repeat this process for each job until the queue is empty
                structure[0].jobList.RemoveAt(i);
                yield return new WaitForSeconds(0.001f);
                // Min keeps the index valid if other code removes jobs during the wait. For
                // example, with 5 jobs, i = 4 and that job removed, i becomes min(3, 3) = 3. If
                // two more jobs vanish while waiting, leaving 2, i becomes min(3, 1) = 1.
                i = Mathf.Min(i - 1, structure[0].jobList.Count - 1);
            }
        }
        //we then destroy the reserveJobs queue
        StartCoroutine(clearReserveJobs());
    }

    /// <summary>
    /// Works the same way as clearJobs on the reserve queue. It then empties trashList and rebuilds
    /// every mesh once, because it runs last in the job clearing chain.
    /// </summary>
    IEnumerator clearReserveJobs()
    {
        if (structure[0].jobListReserve.Count > 0)
        {
            //code to remove jobs from queue here
            int i = structure[0].jobListReserve.Count - 1;

            while (i >= 0)
            {
                int x2 = (int)structure[0].jobListReserve[i].x;
                int y2 = (int)structure[0].jobListReserve[i].y;
                //clear the workIcon
                GetComponent<Tiles>().updateUVColor(GetComponent<Tiles>().tiles[x2, y2].uvLocation, Color.clear, Color.clear, Color.clear, Color.clear, Color.clear);
                clearJob(x2, y2);
                //at this point the tile is empty, we repeat this process for each job until the queue is empty
                structure[0].jobListReserve.RemoveAt(i);
                yield return new WaitForSeconds(0.001f);
                i = Mathf.Min(i - 1, structure[0].jobListReserve.Count - 1);
            }
        }
        trashList.Clear();
        GetComponent<Tiles>().updateTileMesh("All");

    }

    /// <summary>
    /// Resets a tile's pending change, work progress and colour overlay, and releases its work icon
    /// with DestroyAPS.
    /// </summary>
    void clearJob(int x, int y)
    {
        GetComponent<Tiles>().tiles[x, y].toBecome = null;
        GetComponent<Tiles>().updateUVColor(GetComponent<Tiles>().tiles[x, y].uvLocation, Color.clear, Color.clear, Color.clear, Color.clear, Color.clear);
        GetComponent<Tiles>().tiles[x, y].workValue = 0;
        if (GetComponent<Tiles>().tiles[x, y].workIcon != null)
        {
            GetComponent<Tiles>().tiles[x, y].workIcon.DestroyAPS();
            GetComponent<Tiles>().tiles[x, y].workIcon = null;
        }
    }

    /// <summary>
    /// Clears tiles in random order, one every 0.02 s, so 100 tiles take about 2 s. Pathfinding and
    /// ship data are reset only after the list is empty.
    /// </summary>
    IEnumerator clearTiles(bool explode)
    {
        explosionCounter = 0;
        explosionCheck = false; 
        // Truncated to an int: 100 tiles give 60, and 7 tiles give 4 (from 4.2). explosionCounter
        // is incremented before the check, so with cutoff 60 only the first 59 tiles get explosion
        // effects.
        selfDestructClearTileVisualCutOff = (int)((float)structure[0].allTilesList.Count * 0.6f);
        while (structure[0].allTilesList.Count > 0)
        {
            explosionCounter++; 
            // Tiles are picked at random so the ship breaks apart unevenly rather than row by row.
            // tileToClear is removed only after the tile has been cleared.
            tileToClear = Random.Range(0, structure[0].allTilesList.Count);
            if(explosionCounter < selfDestructClearTileVisualCutOff)
                clearSpecificTile((int)structure[0].allTilesList[tileToClear].x, (int)structure[0].allTilesList[tileToClear].y, true, explode);
            else
            {
                // The ship's meshes are hidden once, at the cutoff. The remaining tiles are
                // cleared with explode set to false.
                if (!explosionCheck)
                {
                    explosionCheck = true; 
                    toggleShipVisual(false);
                }
                clearSpecificTile((int)structure[0].allTilesList[tileToClear].x, (int)structure[0].allTilesList[tileToClear].y, true, false);
            }
            // The tile is removed from the list only after it has been cleared, because
            // tileToClear is still used for the lookup above.
            structure[0].allTilesList.RemoveAt(tileToClear);
            yield return new WaitForSeconds(0.02f); 
        }
        // Last steps: a final full mesh rebuild, then a graph update over the ship's area, then
        // resetShipData.
        GetComponent<Tiles>().updateTileMesh("All");
        resetPathfinding();
        resetShipData();
    }

    /// <summary>
    /// Toggles the MeshRenderer on this object and on its first four children. There must be at
    /// least four children, each with a MeshRenderer.
    /// </summary>
    public void toggleShipVisual(bool enable)
    {
        GetComponent<MeshRenderer>().enabled = enable;
        transform.GetChild(0).GetComponent<MeshRenderer>().enabled = enable;
        transform.GetChild(1).GetComponent<MeshRenderer>().enabled = enable;
        transform.GetChild(2).GetComponent<MeshRenderer>().enabled = enable;
        transform.GetChild(3).GetComponent<MeshRenderer>().enabled = enable;
    }

    /// <summary>
    /// Optional explosion effects come first, then the tile is wiped: its objects, colour, type,
    /// HP, power and icons are cleared, and any sound loop is stopped. With parts set, the other
    /// tiles of a multi-tile structure are cleared as well. Job settings are removed last.
    /// </summary>
    void clearSpecificTile(int x, int y, bool parts, bool explode)
    {
        if (explode)
        {
            // Large and medium explosions are equally likely. Either one adds a TileExplosion with
            // a 1-in-20 chance, tinted with the hull colour for large and the floor colour for
            // medium.
            explosionRoll = UnityEngine.Random.Range(0, 2);
            if (explosionRoll == 0)
            {
                Manager.GetComponent<ManagerParticles>().startParticleRemotely("LargeExplosion", new Vector3(x + transform.position.x + 0.5f, 10f, y + 0.5f + (transform.position.z - 1f)), 0f, Color.clear, 2f, MiscParticles);
                if (UnityEngine.Random.Range(0, 20) == 0)
                {
                    Manager.GetComponent<ManagerParticles>().startParticleRemotelyWithChild("TileExplosion", new Vector3(x + 0.5f + transform.position.x, 10f, y + 0.5f + (transform.position.z - 1f)), 0f, structure[0].structureHullColor, 8f, 1, MiscParticles);
                    Manager.GetComponent<ManagerAudio>().playSoundLargeExplosion(new Vector3(x + transform.position.x + 0.5f, 10f, y + 0.5f + (transform.position.z - 1f)));
                }
            }
            else if (explosionRoll == 1)
            {
                Manager.GetComponent<ManagerParticles>().startParticleRemotely("MediumExplosion", new Vector3(x + transform.position.x + 0.5f, 10f, y + 0.5f + (transform.position.z - 1f)), 0f, Color.clear, 2f, MiscParticles);
                if (UnityEngine.Random.Range(0, 20) == 0)
                {
                    Manager.GetComponent<ManagerParticles>().startParticleRemotelyWithChild("TileExplosion", new Vector3(x + 0.5f + transform.position.x, 10f, y + 0.5f + (transform.position.z - 1f)), 0f, structure[0].structureFloorColor, 8f, 1, MiscParticles);
                    Manager.GetComponent<ManagerAudio>().playSoundMediumExplosion(new Vector3(x + transform.position.x + 0.5f, 10f, y + 0.5f + (transform.position.z - 1f)));
                }
            }
        }
        GetComponent<Tiles>().clearTileGameObjects(x, y);
        GetComponent<Tiles>().updateUVColor(GetComponent<Tiles>().tiles[x, y].uvLocation, Color.clear, Color.clear, Color.clear, Color.clear, Color.clear);
        updateTileMeshCounter++;
        // The counter is a field shared by all calls. Every 10th cleared tile (the 10th, 20th,
        // 30th and so on) schedules a full mesh rebuild 0.5 s later, instead of rebuilding on
        // every tile.
        if (updateTileMeshCounter == 10) { updateTileMeshCounter = 0; StartCoroutine(updateTileMeshCoroutine(0.5f)); }
        GetComponent<Tiles>().tiles[x, y].toBecome = null;
        GetComponent<Tiles>().tiles[x, y].tileType = null;
        GetComponent<Tiles>().tiles[x, y].structureType = null;
        GetComponent<Tiles>().tiles[x, y].tileHP = 0;
        GetComponent<Tiles>().tiles[x, y].tileHPMax = 0;
        GetComponent<Tiles>().tiles[x, y].isPowered = false;
        if (GetComponent<Tiles>().tiles[x, y].poweredIcon != null)
        { GetComponent<Tiles>().tiles[x, y].poweredIcon = null; }
        if (GetComponent<Tiles>().tiles[x, y].fireIcon != null)
        { GetComponent<Tiles>().tiles[x, y].fireIcon = null; }
        if (GetComponent<Tiles>().tiles[x, y].workIcon != null)
        {
            GetComponent<Tiles>().tiles[x, y].workIcon.DestroyAPS();
            GetComponent<Tiles>().tiles[x, y].workIcon = null;
        }

        if (GetComponent<Tiles>().tiles[x, y].pointsIcon != null)
        {
            GetComponent<Tiles>().tiles[x, y].pointsIcon = null;
        }
        if (GetComponent<Tiles>().tiles[x, y].letterGameObject != null)
        { GetComponent<Tiles>().tiles[x, y].letterGameObject.DestroyAPS(); GetComponent<Tiles>().tiles[x, y].letterGameObject = null; }
        if (GetComponent<Tiles>().tiles[x, y].selectedIcon != null)
        { GetComponent<Tiles>().tiles[x, y].selectedIcon = null; }
        if (GetComponent<Tiles>().tiles[x, y].targettingIcon != null) { GetComponent<Tiles>().tiles[x, y].targettingIcon = null; }
        if (GetComponent<Tiles>().tiles[x, y].soundEffect != null) { Manager.GetComponent<ManagerAudio>().stopTileLoop(gameObject, x, y); }
        // More than one part means the structure spans several tiles. The recursive call passes
        // parts as false, so it goes only one level deep. Only parts whose tileType is already
        // null are cleared again.
        if (parts && GetComponent<Tiles>().tiles[x, y].structureParts.Count > 1)
        {

            foreach (Vector2 part in GetComponent<Tiles>().tiles[x, y].structureParts)
            {
                //we get rid of all the parts here
                if ((int)part.x != x || (int)part.y != y)
                {
                    if (GetComponent<Tiles>().tiles[(int)part.x, (int)part.y].tileType == null)
                    {
                        clearSpecificTile((int)part.x, (int)part.y, false, explode);
                    }
                }
            }
        }
        Manager.GetComponent<ManagerJobs>().removeJobSettings(x, y, gameObject, false);
    }

    IEnumerator updateTileMeshCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);
        GetComponent<Tiles>().updateTileMesh("All");
    }

    /// <summary>
    /// Waits for the delay, then creates ore of the given type at location, with the given size and
    /// direction.
    /// </summary>
    IEnumerator sendCreateOreCommand(string type, float delay, Vector3 location, float size, Vector3 direction)
    {
        yield return new WaitForSeconds(delay);
        Manager.GetComponent<ManagerEncounters>().createOre(type, location, size, direction, true);
    }

    public void resetShipData()
    {
        StartCoroutine(resetShipDataCoroutine(1f));
    }

    /// <summary>
    /// After the delay, leak checks and the self-destruct flag are turned off. An enemy ship is
    /// also marked inactive, its encounter seed stage is advanced, and it is moved to (0, 0, 1).
    /// With the transform there, the tile offset used above is zero, so tile x equals world x and
    /// tile y equals world z.
    /// </summary>
    IEnumerator resetShipDataCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);
        checkForLeaks = false;
        selfDestructCheck = false;
        if (gameObject.name == "EnemyShip")
        {
            print("enemyShipActive = false"); 
            Manager.GetComponent<ManagerEncounters>().enemyShipActive = false;
            Manager.GetComponent<ManagerEncounters>().advanceEncounterSeedStage(false);
            transform.position = new Vector3(0, 0, 1f);
        }
    }

    /// <summary>
    /// Updates the graph in a box around the ship so cleared tiles take effect in pathfinding. The
    /// box is square, using the larger half-extent of either axis on both axes. For example, with
    /// centre (10, _, 8), maxUp 14, maxDown 3, maxRight 15 and maxLeft 4, the z half-extent is 6
    /// and the x half-extent is 6, giving size (12, 20, 12). The height of 20 around y = 8 spans y
    /// -2 to 18, which covers the y = 10 used for nodes.
    /// </summary>
    void resetPathfinding()
    {
        // Takes the larger half-extent on each axis. Bounds takes a full size, so the value is
        // doubled to cover both sides of the centre.
        float max = structure[0].maxUp - structure[0].shipCenter.z; float max2 = structure[0].shipCenter.z - structure[0].maxDown;
        if(max2 > max) { max = max2; }
        float max3 = structure[0].maxRight - structure[0].shipCenter.x; float max4 = structure[0].shipCenter.x - structure[0].maxLeft;
        if (max4 > max3) { max3 = max4; }

        GraphUpdateObject block = new GraphUpdateObject(new Bounds(new Vector3(structure[0].shipCenter.x, 8, structure[0].shipCenter.z), new Vector3(max3 * 2, 20, max * 2)));
        AstarPath.active.UpdateGraphs(block);
    }

    /// <summary>
    /// Sets the warp flags and draws streaks on every engine. The enemy ship is removed silently,
    /// with no explosion and no reward; if there is no enemy, the encounter seed stage advances
    /// instead. The scene is then reset: particles, asteroids, nebula, background and seeds.
    /// </summary>
    public void warpJumpPlayer()
    {
        isPlayerWarpJump = true;
        Manager.GetComponent<ManagerEncounters>().isPlayerWarpJump = true; 
        foreach (Vector2 structureTile in structure[0].MiniengineList)
        { GetComponent<Tiles>().createEngineStreak((int)structureTile.x, (int)structureTile.y, "MiniEngine"); }
        foreach (Vector2 structureTile in structure[0].SengineList)
        { GetComponent<Tiles>().createEngineStreak((int)structureTile.x, (int)structureTile.y, "SEngine"); }
        foreach (Vector2 structureTile in structure[0].MengineList)
        { GetComponent<Tiles>().createEngineStreak((int)structureTile.x, (int)structureTile.y, "MEngine"); }
        foreach (Vector2 structureTile in structure[0].LengineList)
        { GetComponent<Tiles>().createEngineStreak((int)structureTile.x, (int)structureTile.y, "LEngine"); }
        Manager.GetComponent<ManagerOptions>().hideEnemyCameras();
        DetectionPanel.GetComponent<MouseUI>().stopSelectedWeaponsShooting();
        if (Manager.GetComponent<ManagerEncounters>().enemyShipActive || Manager.GetComponent<ManagerEncounters>().enemyShipWarping) { EnemyShip.GetComponent<Structures>().selfDestruct(false, "warp jump player - this should be silent in background", false); }
        else { Manager.GetComponent<ManagerEncounters>().advanceEncounterSeedStage(true); }
        Manager.GetComponent<ManagerEncounters>().resetEncounterBoolsOnWarpInterrupt();
        Manager.GetComponent<ManagerParticles>().lerpBackgroundCameraBackgroundColor(Color.white, Color.black, 2f);
        Camera.main.GetComponent<ManagerCamera>().shakeCamera(0.5f, 1, TileMap);
        Manager.GetComponent<ManagerAudio>().playSoundWarpJump(structure[0].shipCenter);
        Manager.GetComponent<ManagerParticles>().clearProjectileParticles(); Manager.GetComponent<ManagerParticles>().clearAsteroidParticles(); Manager.GetComponent<ManagerParticles>().clearPlanetParticles();
        Manager.GetComponent<ManagerParticles>().clearStarParticles(); Manager.GetComponent<ManagerEncounters>().numberOfRemainingAsteroidsToSpawn = 0; Manager.GetComponent<ManagerEncounters>().clearNebula();
        Manager.GetComponent<ManagerEncounters>().jumpToRandomBackground();
        Manager.GetComponent<ManagerEncounters>().advanceAsteroidSpawnSeed(true);
        Manager.GetComponent<ManagerEncounters>().advanceStarTimerSeed(true);

        for(int x = GetComponent<Crew>().crewList.Count - 1; x >= 0; x--)
        {
            // A crew member in space is killed and despawned unless it is alive and doing
            // "Airlock". For example, a living crew member in space on "Airlock" is kept, while a
            // dead one is removed.
            if ((GetComponent<Crew>().crewList[x].GetComponent<AI>().inSpace && GetComponent<Crew>().crewList[x].GetComponent<AI>().aiTask != "Airlock" )|| (GetComponent<Crew>().crewList[x].GetComponent<AI>().inSpace && GetComponent<Crew>().crewList[x].GetComponent<AI>().isDead))
            { GetComponent<Crew>().crewList[x].GetComponent<AI>().die(false);
                GetComponent<Crew>().crewList[x].GetComponent<AI>().despawn(); }
        }
        // Both warp flags drop back to false 0.5 s later.
        StartCoroutine(resetPlayerJumpBool());
    }

    IEnumerator resetPlayerJumpBool()
    {
        yield return new WaitForSeconds(0.5f);
        isPlayerWarpJump = false;
        Manager.GetComponent<ManagerEncounters>().isPlayerWarpJump = false;

    }

    public bool canWarp()
    {
        // Warping needs a full warp counter, at least one remaining tile, the game not over, and
        // shipEvade above zero on the player's ship. shipEvade is read from TileMap even when this
        // method is called on another object.
        if (structure[0].warpCounter >= warpMaxCounter && structure[0].allTilesList.Count > 0 && !Manager.GetComponent<ManagerOptions>().GameOver && TileMap.GetComponent<Structures>().structure[0].shipEvade > 0)
        { return true; }
        return false;
    }

    public void resetWarpBar()
    { warpBar.GetComponent<Image>().fillAmount = 0; }

    /// <summary>
    /// Returns true when the tile has no pending change, or when its pending change is "Remove" and
    /// the tile is inside the current remove drag selection.
    /// </summary>
    bool checkToBecomeIsNull(int x, int y)
    {
        if (GetComponent<Tiles>().tiles[x, y].toBecome == null || (GetComponent<Tiles>().tiles[x, y].toBecome == "Remove" && GetComponent<Tiles>().tiles[x, y].inDragSelectionRemove)) { return true; }

        return false;
    }

    /// <summary>
    /// Exact, case-sensitive matches against a fixed list of type names. Null and unknown types
    /// return false.
    /// </summary>
    public bool isStructurePowerable(string type)
    {
        if (type == "MiniEngine" || type == "SEngine" || type == "MEngine" || type == "LEngine" || type == "SHeatVent" || type == "MHeatVent" || type == "Food" || type == "WaterCooler" ||
           type == "SPlant" || type == "MPlant" || type == "LPlant" || type == "SReactor" || type == "MReactor" || type == "LReactor" || type == "MSolar" || type == "SSolar" ||
           type == "NavigationConsole" || type == "RadarConsole" || type == "TargetingConsole" || type == "ShieldConsole" || type == "ArmorConsole" || type == "CommunicationsConsole" ||
           type == "HeatConsole" || type == "ResearchConsole" || type == "MiningConsole" || type == "SLaser" || type == "STorpedo" || type == "SRocket" || type == "SPlasma" ||
           type == "SRailgun" || type == "SEMP" || type == "SChaingun" || type == "SMiningLaser" || type == "CaptainsChair" || type == "WarpDrive" || type == "HealthPad" ||
           type == "SShield" || type == "SShieldBoost" || type == "SArmorRepairer" || type == "CommsArray" || type == "Radar" || type == "CPUPanel" || type == "CPU" ||
           type == "SLifeSupport" || type == "MiningExtender" || type == "EnergyPenetration" || type == "ProjectilePenetration" || type == "ExplosivePenetration" || type == "ShieldAmplifier" || type == "ArmorAmplifier")
        { return true; }

        return false;
    }

    /// <summary>
    /// Plants, consoles and the captain's chair. Every type here is also in the
    /// isStructurePowerable list.
    /// </summary>
    public bool isStructureWorkable(string type)
    {
        if (type == "SPlant" || type == "MPlant" || type == "LPlant" || type == "NavigationConsole" || type == "RadarConsole" || type == "TargetingConsole" || type == "ShieldConsole" ||
           type == "ArmorConsole" || type == "CommunicationsConsole" || type == "HeatConsole" || type == "ResearchConsole" || type == "MiningConsole" || type == "CaptainsChair")
        { return true; }

        return false;
    }
}
