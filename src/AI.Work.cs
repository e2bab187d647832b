/*
 * Crew work and needs logic for the AI character. Airlock selection and reachability checks build
 * A* paths synchronously, converting between ship-local tile indices and world positions (world x
 * = tile x + ship x, world z = tile y + ship z − 1, plus 0.5 to reach a tile's centre). The work
 * methods each apply one tick of a job to the shared Tiles and Structures components of myShip,
 * then add experience and play sounds. The stat updaters clamp food, water, energy, health and
 * oxygen, and keep the floating bars and the selection menu in step with the new values.
 */
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using UnityEngine.UI;

public partial class AI : MonoBehaviour
{
    /// <summary>
    /// Returns a ship-local position at pathfindingHeight. The branch taken does not depend on the
    /// airlock, so each call fills either options or bestAirlock, never both. For automatic entry,
    /// each valid airlock centre is collected in world space and pickBestTarget chooses among them
    /// from the current position. For manual, returning-for-job or job entry, each airlock is
    /// scored by A* path length to the target, and the shortest wins. If nothing qualifies, the
    /// result is bestAirlock's (-1,-1) start plus 0.5, which is (-0.5, h, -0.5).
    /// </summary>
    Vector3 pickBestAirlockForEntry(bool job)
    {
        // -1 marks "no path measured yet", so the first reachable airlock is always accepted.
        float currentBest = -1;
        Vector2 bestAirlock = new Vector2(-1, -1);
        List<Vector3> options = new List<Vector3>();
        foreach (Vector2 airlock in myShip.GetComponent<Structures>().structure[0].airlockList)
        {
            int x = (int)airlock.x;
            int y = (int)airlock.y;
            if (isAirlockValid(x, y, true))
            {
                if (isManual || isHeadingBackToShipForJob || job)
                {
                    // myManualTarget holds ship-local tile indices, so the ship position is added
                    // here to turn it into a world position for pathfinding.
                    Vector3 manualTarget = new Vector3(myManualTarget.x + myShip.transform.position.x, pathfindingHeight, myManualTarget.z + (myShip.transform.position.z - 1));
                    if (isHeadingBackToShipForJob || isManual)
                    {
                        // An unwalkable target, such as a fire or a console, cannot be the end of
                        // a path, so one of its walkable neighbours stands in for it.
                        if (!myShip.GetComponent<Tiles>().tiles[(int)myManualTarget.x, (int)myManualTarget.z].isWalkable)
                        {
                            List<Vector3> walkableTiles = findWalkableNeighbours((int)myManualTarget.x, (int)myManualTarget.z);
                            // The loop runs backwards so that RemoveAt does not shift the entries
                            // still to be checked.
                            for (int i = walkableTiles.Count - 1; i >= 0; i--)
                            {
                                if (!isPathPossible(pickBestAirlockEntry(x, y, walkableTiles[i],true), walkableTiles[i], "t"))
                                {
                                    walkableTiles.RemoveAt(i);
                                }
                            }

                            if (walkableTiles.Count > 0)
                            {
                                // From the neighbours reachable through this airlock,
                                // pickBestTarget chooses one relative to the airlock's entry
                                // point.
                                manualTarget = pickBestTarget(pickBestAirlockEntry(x, y, new Vector3(getAirlockExit(x, y).x, pathfindingHeight, getAirlockExit(x, y).z), true), walkableTiles);
                            }
                        }

                    }
                    if (isPathPossible(pickBestAirlockEntry(x, y, manualTarget,true), manualTarget, "checking can reach job from airlock on manual reetry or fire inside"))
                    {
                        // WaitForPath blocks until A* has finished, so GetTotalLength below reads
                        // a completed path in the same frame.
                        ABPath path = ABPath.Construct(pickBestAirlockEntry(x, y, manualTarget, true), manualTarget);
                        AstarPath.StartPath(path, true);
                        AstarPath.WaitForPath(path);
                        if (currentBest == -1 || path.GetTotalLength() < currentBest)
                        {
                            currentBest = path.GetTotalLength();
                            bestAirlock = airlock;
                        }
                    }
                    else if (Vector3.Distance(pickBestAirlockEntry(x, y, manualTarget, true), manualTarget) <= 0.5f)
                    {
                        bestAirlock = airlock;
                    }
                }
                else
                {
                    options.Add(new Vector3(airlock.x + 0.5f + myShip.transform.position.x, 5, airlock.y + 0.5f + (myShip.transform.position.z - 1)));
                }
            }
        }

        // if there is at least one option present
        if (options.Count > 0)
        {
            Vector3 target = pickBestTarget(transform.position, options);
            return new Vector3(target.x - myShip.transform.position.x, pathfindingHeight, target.z - (myShip.transform.position.z - 1));
        }
        return new Vector3(bestAirlock.x + 0.5f, pathfindingHeight, bestAirlock.y + 0.5f);
    }

    /// <summary>
    /// Returns true as soon as any walkable neighbour of tile (x, y) has a path to the entry point
    /// of any valid airlock. It returns false when there are no airlocks, no valid ones, or the
    /// tile has no walkable neighbours.
    /// </summary>
    bool couldReachThisJobFromValidAirlock(int x, int y)
    {
        foreach (Vector2 airlock in myShip.GetComponent<Structures>().structure[0].airlockList)
        {
            int xx = (int)airlock.x;
            int yy = (int)airlock.y;
            if (isAirlockValid(xx, yy, true))
            {
                // The neighbour list is rebuilt for each airlock, because pickBestAirlockEntry
                // depends on the option it is given.
                List<Vector3> locationsList = findWalkableNeighbours(x, y);

                foreach (Vector3 option in locationsList)
                {
                    if (isPathPossible(option, pickBestAirlockEntry(xx, yy, option, true), "reachable inside job from airlocl"))
                    {
                        return true;
                    }
                }
            }
        }
        return false;

    }

    /// <summary>
    /// Synchronous A* query: it blocks until the path completes and returns its total length.
    /// </summary>
    float returnPathDistance(Vector3 origin, Vector3 target)
    {
        ABPath path = ABPath.Construct(origin, target);
        AstarPath.StartPath(path, true);
        AstarPath.WaitForPath(path);
        return path.GetTotalLength();
    }

    /// <summary>
    /// Converts tile (x, y) to the world centre of that tile. For example, tile (3,4) on a ship at
    /// (10,0,20) becomes (13.5, 5, 23.5). It then asks whether any valid airlock's exit can reach
    /// that point. isAirlockValid is passed false here, where the inside-entry checks pass true.
    /// </summary>
    bool canReachSpaceJob(int x, int y)
    {
        Vector3 targetLocation = new Vector3((x + 0.5f) + myShip.transform.position.x, 5, (y + 0.5f) + (myShip.transform.position.z - 1));
        foreach (Vector2 airlock in myShip.GetComponent<Structures>().structure[0].airlockList)
        {
            if (isAirlockValid((int)airlock.x, (int)airlock.y, false) && isPathPossible(getAirlockExit((int)airlock.x, (int)airlock.y), targetLocation, "check can reach from space"))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same test as canReachSpaceJob over several tiles. It returns true on the first tile
    /// reachable from any valid airlock exit and false for an empty list. Each value's x and z are
    /// truncated to tile indices, so fractional positions map to the tile they lie in.
    /// </summary>
    bool canReachSpaceJobList(List<Vector3> values)
    {
        foreach (Vector3 value in values)
        {
            Vector3 targetLocation = new Vector3(((int)value.x + 0.5f) + myShip.transform.position.x, 5, ((int)value.z + 0.5f) + (myShip.transform.position.z - 1));
            foreach (Vector2 airlock in myShip.GetComponent<Structures>().structure[0].airlockList)
            {
                if (isAirlockValid((int)airlock.x, (int)airlock.y, false) && isPathPossible(getAirlockExit((int)airlock.x, (int)airlock.y), targetLocation, "check can reach from space"))
                {
                    return true;
                }
            }

        }
        return false;
    }


    /// <summary>
    /// For a multi-tile structure, the walkable neighbours of every part it lists are gathered;
    /// otherwise only those of (x, y). Candidates the character cannot path to from where it stands
    /// are dropped. The result is pickBestTarget over what remains, or myNullLocation if none
    /// survive.
    /// </summary>
    public Vector3 pickBestBedAdjacent(int x, int y)
    {
        List<Vector3> locationsList = new List<Vector3>();
        if (myShip.GetComponent<Tiles>().tiles[x, y].structureParts.Count > 0)
        {
            foreach (Vector2 location in myShip.GetComponent<Tiles>().tiles[x, y].structureParts)
            {
                locationsList.AddRange(findWalkableNeighbours((int)location.x, (int)location.y));
            }
        }
        else
        {
            locationsList.AddRange(findWalkableNeighbours(x, y));
        }

        for (int i = locationsList.Count - 1; i >= 0; i--)
        {
            if (!isPathPossible(transform.position, locationsList[i], "check bed reachable"))
            {
                locationsList.RemoveAt(i);
            }
        }
        if (locationsList.Count > 0)
        {
            return pickBestTarget(transform.position, locationsList);
        }
        return myNullLocation;
    }

    bool positionIsWalkable(Vector3 position)
    {
        // Converts a world position back to tile indices by subtracting the ship offset. The (int)
        // cast truncates, so any point inside a tile maps to that tile.
        if (myShip.GetComponent<Tiles>().tiles[(int)(position.x - myShip.transform.position.x), (int)(position.z - (myShip.transform.position.z - 1))].isWalkable)
        {
            return true;
        }
        return false;
    }


    void setNewVentDirection(Vector3 newDirection)
    {
        // Stored as a unit vector; a zero input gives Unity's zero vector.
        ventDirection = newDirection.normalized;
    }

    public void releaseManualControl()
    {
        // The manual flag is cleared first so that the idle reset and job search that follow run
        // with the character treated as automatic.
        isManual = false;
        resetToIdle("setting to auto");
        checkForJob("released from manual");
    }

    /// <summary>
    /// Each call removes 3 from the tile's fireValue. A fire at 7 goes to 4, then 1, then −2, so
    /// the third call puts it out. Warmup calls reduce the fire but skip the end-of-fire handling.
    /// </summary>
    void fightFire(int x, int y, bool warmup)
    {
        updateExperience(1);
        myShip.GetComponent<Tiles>().tiles[x, y].isFireBeingFought = true;
        myShip.GetComponent<Tiles>().tiles[x, y].fireValue -= 3;
        myShip.GetComponent<Tiles>().updateFire(x, y);

        if (!warmup && myShip.GetComponent<Tiles>().tiles[x, y].fireValue <= 0)
        {
            // Before going idle, the character takes over another burning part of the same
            // structure that is marked as being fought. The part must be workable from where the
            // character is: from space if outside, or a Floor tile if inside. The return skips the
            // idle reset.
            if (anyPartOnFire(x, y))
            {
                foreach (Vector2 structurePart in myShip.GetComponent<Tiles>().tiles[x, y].structureParts)
                {
                    if (myShip.GetComponent<Tiles>().tiles[(int)structurePart.x, (int)structurePart.y].fireValue > 0 && myShip.GetComponent<Tiles>().tiles[(int)structurePart.x, (int)structurePart.y].isFireBeingFought)
                    {
                        if ((inSpace && isTileWorkableFromSpace((int)structurePart.x, (int)structurePart.y)) ||
                            (!inSpace && myShip.GetComponent<Tiles>().tiles[(int)structurePart.x, (int)structurePart.y].tileType == "Floor"))
                        {
                            stealJob((int)structurePart.x, (int)structurePart.y, false, isManual, false);
                            return;
                        }
                    }
                }
            }
            // Reached when the fire is out and no other part was taken over; idle follows after a
            // 0.1 second delay.
            StartCoroutine(resetToIdleDelay(0.1f,"No longer fire"));
        }
        else if (myShip.name == "TileMap")
        {
            Manager.GetComponent<ManagerAudio>().playSoundFireFight(gameObject.transform.position);
        }
    }

    void cleanDirt(int x, int y)
    {
        updateExperience(1);
        Manager.GetComponent<ManagerJobs>().cleanDirt(x, y, myShip);
        StartCoroutine(resetToIdleDelay(0.1f, "No longer fire"));
    }

    /// <summary>
    /// One tick of work at a stationed structure. The structure type and pending conversion are
    /// cached first, because every branch below tests them. Work is abandoned if any part is
    /// burning, the tile is about to become something else, or the chair tile in myUtilityReference
    /// is. Otherwise the tile is marked as stationed and the first branch matching aiType and
    /// structure runs. An unmatched combination resets the character and looks for another job.
    /// </summary>
    void workVocation(int x, int y)
    {
        strutureTypeCache = myShip.GetComponent<Tiles>().tiles[x, y].structureType;
        toBecomeCache = myShip.GetComponent<Tiles>().tiles[x, y].toBecome;
        // myUtilityReference.x equal to myNullLocation.x means no chair or utility tile is linked,
        // so only a linked one is checked.
        if (anyPartOnFire(x, y) || toBecomeCache != null || (myUtilityReference.x != myNullLocation.x && myShip.GetComponent<Tiles>().tiles[(int)myUtilityReference.x, (int)myUtilityReference.z].toBecome != null))
        {
            resetToIdle("Failed vocation");
            return;
        }
        myShip.GetComponent<Tiles>().tiles[x, y].isCurrentlyStationed = true;
        updateExperience(1);
        // A captain in the chair only needs the stationed flag and experience set above.
        if (aiType == "Captain" && strutureTypeCache == "CaptainsChair")
        {

        }
        else if (aiType == "Science" && (strutureTypeCache == "SPlant" || strutureTypeCache == "MPlant" || strutureTypeCache == "LPlant") &&
                 (haveRoomForResource(myShip.GetComponent<Tiles>().tiles[x, y].structureParts.Count) && Manager.GetComponent<ManagerResources>().haveEnoughWater(myShip.GetComponent<Tiles>().tiles[x, y].structureType,myShip) || myShip.GetComponent<Tiles>().tiles[x,y].workValue < myShip.GetComponent<Tiles>().returnPlantMax()))
        {
            // The plant's growth work is scaled by aiSkillIntelligence.
            Manager.GetComponent<ManagerJobs>().workPlant(x, y, aiSkillIntelligence, myShip);
            if (myShip.name == "TileMap")
            {
                Manager.GetComponent<ManagerAudio>().playSoundWaterPlant(gameObject.transform.position);
            }
        }
        else if (aiType == "Science" && strutureTypeCache == "ResearchConsole")
        {
            checkWorkstationForChairDuringWorkVocation();
            if (myShip.name == "TileMap")
            {
                Manager.GetComponent<ManagerAudio>().playSoundConsole(gameObject.transform.position);
            }
            // Research output is scaled by aiSkillIntelligence.
            Manager.GetComponent<ManagerJobs>().workResearch(aiSkillIntelligence, myShip, x, y);
        }
        else if (aiType == "Engineer" && toBecomeCache == null && (strutureTypeCache == "SReactor" || strutureTypeCache == "MReactor" || strutureTypeCache == "LReactor"))
        {
        }
        else if (aiType == "Engineer" && toBecomeCache == null && (strutureTypeCache == "MiniEngine" || strutureTypeCache == "SEngine" || strutureTypeCache == "MEngine" || strutureTypeCache == "LEngine"))
        {
            if (myShip.GetComponent<Tiles>().tiles[x, y].poweredIcon != null)
            {
                // The powered particle is refreshed only when the engine already shows a powered
                // icon.
                myShip.GetComponent<Tiles>().updatePoweredParticle(x, y, myShip.GetComponent<Tiles>().tiles[x, y].structureType);
            }
            // The skill is stored on the tile so that updateEvade, called next, can use the new
            // crewing.
            myShip.GetComponent<Tiles>().tiles[x, y].isCurrentlyStationedSkill = aiSkillEngineering;
            myShip.GetComponent<Structures>().updateEvade("taking the engine");
        }
        else if (aiType == "Systems" && strutureTypeCache == "NavigationConsole")
        {
            checkWorkstationForChairDuringWorkVocation();
            myShip.GetComponent<Tiles>().tiles[x, y].isCurrentlyStationedSkill = aiSkillIntelligence;
            myShip.GetComponent<Structures>().updateEvade("taking the console");
            if (myShip.name == "TileMap")
            {
                Manager.GetComponent<ManagerAudio>().playSoundConsole(gameObject.transform.position);
            }
        }
        else if (aiType == "Systems" && strutureTypeCache == "RadarConsole")
        {
            // The radar update, like the sound, runs only for the ship named "TileMap".
            checkWorkstationForChairDuringWorkVocation();
            myShip.GetComponent<Tiles>().tiles[x, y].isCurrentlyStationedSkill = aiSkillIntelligence;
            if (myShip.name == "TileMap")
            {
                myShip.GetComponent<Structures>().updateRadar("taking the console");
                Manager.GetComponent<ManagerAudio>().playSoundConsole(gameObject.transform.position);
            }
        }
        else if (aiType == "Military" && strutureTypeCache == "ShieldConsole")
        {
            checkWorkstationForChairDuringWorkVocation();
            myShip.GetComponent<Tiles>().tiles[x, y].isCurrentlyStationedSkill = aiSkillCombat;
            myShip.GetComponent<Structures>().updateShieldBoostText("taking the console");
            if (myShip.name == "TileMap")
            {
                Manager.GetComponent<ManagerAudio>().playSoundConsole(gameObject.transform.position);
            }
        }
        else if (aiType == "Military" && strutureTypeCache == "ArmorConsole")
        {
            checkWorkstationForChairDuringWorkVocation();
            myShip.GetComponent<Tiles>().tiles[x, y].isCurrentlyStationedSkill = aiSkillCombat;
            myShip.GetComponent<Structures>().updateArmorBoostText("taking the console");
            if (myShip.name == "TileMap")
            {
                Manager.GetComponent<ManagerAudio>().playSoundConsole(gameObject.transform.position);
            }
        }
        else if (aiType == "Military" && strutureTypeCache == "TargetingConsole")
        {
            checkWorkstationForChairDuringWorkVocation();
            myShip.GetComponent<Tiles>().tiles[x, y].isCurrentlyStationedSkill = aiSkillCombat;
            myShip.GetComponent<Structures>().updateAccuracy("taking the console");
            if (myShip.name == "TileMap")
            {
                Manager.GetComponent<ManagerAudio>().playSoundConsole(gameObject.transform.position);
            }
        }
        else if (aiType == "Systems" && strutureTypeCache == "CommunicationsConsole")
        {
            // Communications consoles only get the chair check; no skill is stored on the tile.
            checkWorkstationForChairDuringWorkVocation();
        }
        else if (aiType == "Systems" && strutureTypeCache == "HeatConsole")
        {
            checkWorkstationForChairDuringWorkVocation();
            myShip.GetComponent<Tiles>().tiles[x, y].isCurrentlyStationedSkill = aiSkillIntelligence;
            myShip.GetComponent<Structures>().updateHeatVentAmount("taking the console");
            if (myShip.name == "TileMap")
            {
                Manager.GetComponent<ManagerAudio>().playSoundConsole(gameObject.transform.position);
            }
        }
        else if (aiType == "Military" && strutureTypeCache == "MiningConsole")
        {
            checkWorkstationForChairDuringWorkVocation();
            myShip.GetComponent<Tiles>().tiles[x, y].isCurrentlyStationedSkill = aiSkillCombat;
            myShip.GetComponent<Structures>().updateMiningLength();
            if (myShip.name == "TileMap")
            {
                Manager.GetComponent<ManagerAudio>().playSoundConsole(gameObject.transform.position);
            }
        }
        else
        {
            resetToIdle("Failed vocation");
            checkForJob("failed vocation");
        }
    }

    /// <summary>
    /// Runs only when no utility tile is linked yet. It converts myCurrentTarget from world to tile
    /// indices. If that tile belongs to a structure, it passes the target's world coordinates and
    /// the z value of the first part to checkTileForChair. The texture is refreshed only if that
    /// call linked a chair.
    /// </summary>
    void checkWorkstationForChairDuringWorkVocation()
    {
        if (myUtilityReference.x == myNullLocation.x)
        {
            if (myShip.GetComponent<Tiles>().tiles[(int)(myCurrentTarget.x - myShip.transform.position.x), (int)(myCurrentTarget.z - (myShip.transform.position.z - 1))].structureParts.Count > 0)
            {
                checkTileForChair((int)myCurrentTarget.x, (int)myCurrentTarget.z, (int)myShip.GetComponent<Tiles>().tiles[(int)(myCurrentTarget.x - myShip.transform.position.x), (int)(myCurrentTarget.z - (myShip.transform.position.z - 1))].structureParts[0].z);
                if (myUtilityReference.x != myNullLocation.x)
                {
                    updateCharacterTexture();
                }
            }
        }
    }


    /// <summary>
    /// Both the tile and the overall structure HP are raised by aiSkillEngineering. A tile with no
    /// structure also refreshes the structure boost text.
    /// </summary>
    void repairJob(int x, int y)
    {
        myShip.GetComponent<Tiles>().updateTileHP(x, y, aiSkillEngineering, false, false);
        myShip.GetComponent<Structures>().updateStructureHP(aiSkillEngineering);
        if (myShip.name == "TileMap")
        {
            Manager.GetComponent<ManagerAudio>().playSoundWelding(gameObject.transform.position);
        }
        updateExperience(2);
        if (myShip.GetComponent<Tiles>().tiles[x, y].structureType == null)
        {
            myShip.GetComponent<Structures>().updateStructureBoostText(aiSkillEngineering);
        }
    }

    void buildJob(int x, int y)
    {
        // Work on the ship named "EnemyShip" always uses a fixed skill of 4 instead of the
        // character's engineering skill.
        if (myShip.name == "EnemyShip")
        {
            Manager.GetComponent<ManagerJobs>().workJob(x, y, 4, myShip);
        }
        else
        {
            Manager.GetComponent<ManagerJobs>().workJob(x, y, aiSkillEngineering, myShip);
        }
        if (myShip.name == "TileMap")
        {
            Manager.GetComponent<ManagerAudio>().playSoundWelding(gameObject.transform.position);
        }
        updateExperience(2);
    }

    /// <summary>
    /// Shows the welding item and the structure's weld colour, and loads the Weld particle only if
    /// it is not the current one. It adds 1 structure HP, and restores the normal texture one
    /// second later through updateCharacterTextureDelay.
    /// </summary>
    void repairStructure()
    {
        Items.GetComponent<SpriteRenderer>().sprite = itemSprites[1];
        itemColorAI = myShip.GetComponent<Structures>().structure[0].itemWeldColor;
        if (particle1 != "Weld")
        {
            loadParticle("Weld", 1, "texture update");
        }
        particleEffect.GetComponent<ParticleSystem>().Play();
        if (myShip.name == "TileMap")
        {
            Manager.GetComponent<ManagerAudio>().playSoundWelding(gameObject.transform.position);
        }
        updateExperience(1);
        myShip.GetComponent<Structures>().updateStructureHP(1);
        StartCoroutine(updateCharacterTextureDelay());
    }

    IEnumerator updateCharacterTextureDelay()
    {
        yield return new WaitForSeconds(1);
        updateCharacterTexture();
    }

    /// <summary>
    /// Returns whether the character should take work rather than see to its needs. Manual control
    /// always allows work, and energy below 6 always blocks it. Low food or water blocks work only
    /// when the ship has a source with reserves and a valid one exists. In space, oxygen below 30%
    /// of the maximum blocks work only if a valid airlock exists.
    /// </summary>
    bool personalCheckForWork()
    {
        if (isManual)
        {
            return true;
        }
        else if (aiEnergy < 6)
        {
            return false;
        }
        if (aiFood < 6 && myShip.GetComponent<Structures>().structure[0].foodList.Count > 0 && myShip.GetComponent<Structures>().structure[0].reservesFood > 0 && atLeastOneValidFood())
        {
            return false;
        }
        if (aiWater < 6 && myShip.GetComponent<Structures>().structure[0].waterCoolerList.Count > 0 && myShip.GetComponent<Structures>().structure[0].reservesWater > 0 && atLeastOneValidWater())
        {
            return false;
        }
        // The threshold is truncated: an aiOxygenMax of 55 gives 16.5, so the limit is 16.
        if (inSpace && aiOxygen < (int)(aiOxygenMax * 0.3f) && atLeastOneValidAirlock(true))
        {
            return false;
        }
        return true;
    }


    /// <summary>
    /// Adds amount and clamps the result to 0..aiFoodMax: food 8 with max 10 plus 5 gives 10, and
    /// food 3 minus 5 gives 0.
    /// </summary>
    public void updateFood(int amount)
    {
        if (aiFood + amount > aiFoodMax)
        {
            aiFood = aiFoodMax;
        }
        else if (aiFood + amount < 0)
        {
            aiFood = 0;
        }
        else
        {
            aiFood = aiFood + amount;
        }
        // The menu bar is updated only when this is the single selected crew member with an icon
        // and the selection menu is open. GameObject.Find searches by name on each such call.
        if (detectionPanel.GetComponent<MouseUI>().selectedCrew.Count == 1 && selectedIcon != null && detectionPanel.GetComponent<MouseUI>().isSelectionMenuActive)
        {
            GameObject menuBar = GameObject.Find("MenuFoodBar");
            menuBar.transform.GetChild(1).GetComponent<Image>().fillAmount = (float)aiFood / aiFoodMax;
            if (menuBar.GetComponent<MouseUI>().isMouseOverUI)
            {
                // The tooltip is rewritten only while the mouse is over the bar, so an open
                // tooltip shows the new value.
                menuBar.GetComponent<MouseUI>().toolTipTextDescription.text = Manager.GetComponent<ManagerOptions>().languageList[19] + "\n" + aiFood + " / " + aiFoodMax;
            }
        }
    }

    /// <summary>
    /// Clamps water to 0..aiWaterMax, in the same way as updateFood, and refreshes the water menu
    /// bar under the same selection rule.
    /// </summary>
    public void updateWater(int amount)
    {

        if (aiWater + amount > aiWaterMax)
        {
            aiWater = aiWaterMax;
        }
        else if (aiWater + amount < 0)
        {
            aiWater = 0;
        }
        else
        {
            aiWater = aiWater + amount;
        }
        if (detectionPanel.GetComponent<MouseUI>().selectedCrew.Count == 1 && selectedIcon != null && detectionPanel.GetComponent<MouseUI>().isSelectionMenuActive)
        {
            GameObject menuBar = GameObject.Find("MenuWaterBar");
            menuBar.transform.GetChild(1).GetComponent<Image>().fillAmount = (float)aiWater / aiWaterMax;
            if (menuBar.GetComponent<MouseUI>().isMouseOverUI)
            {
                menuBar.GetComponent<MouseUI>().toolTipTextDescription.text = Manager.GetComponent<ManagerOptions>().languageList[27] + "\n" + aiWater + " / " + aiWaterMax;
            }
        }
    }

    public void updateEnergy(int amount)
    {
        // Energy is capped at aiEnergyMax; the sum is otherwise stored as it is.
        if (aiEnergy + amount > aiEnergyMax)
        {
            aiEnergy = aiEnergyMax;
        }
        else
        {
            aiEnergy = aiEnergy + amount;
        }
        if (detectionPanel.GetComponent<MouseUI>().selectedCrew.Count == 1 && selectedIcon != null && detectionPanel.GetComponent<MouseUI>().isSelectionMenuActive)
        {
            GameObject menuBar = GameObject.Find("MenuEnergyBar");
            menuBar.transform.GetChild(1).GetComponent<Image>().fillAmount = (float)aiEnergy / aiEnergyMax;
            if (menuBar.GetComponent<MouseUI>().isMouseOverUI)
            {
                menuBar.GetComponent<MouseUI>().toolTipTextDescription.text = Manager.GetComponent<ManagerOptions>().languageList[20] + "\n" + aiEnergy + " / " + aiEnergyMax;
            }
        }
    }


    /// <summary>
    /// Has no effect once the character is dead. Reaching zero or less calls die and clears the
    /// selection; reaching the maximum clamps the value. In both cases the floating health bar goes
    /// back to the pool. In between, the bar is shown or updated: on the selection icon if
    /// selected, otherwise as a pooled bar once health falls to percentageToShowHPBars of the
    /// maximum or lower. Any damage also lowers morale by the same amount.
    /// </summary>
    public void updateHealth(int amount, bool blood, bool sound)
    {
        if (isDead)
        {
            return;
        }
        aiHealth = aiHealth + amount;
        if (isDead || aiHealth >= aiHealthMax || aiHealth <= 0)
        {
            if (aiHealth >= aiHealthMax)
            {
                aiHealth = aiHealthMax;
            }
            if (aiHealth <= 0)
            {
                die(true);

                if (selectedIcon != null)
                {
                    clearSelectedIcon();
                }

                if (myShip.name == "TileMap")
                {
                    Manager.GetComponent<ManagerAudio>().playSoundHurtCrew(gameObject.transform.position, aiGender);
                }
            }
            if (healthIcon != null)
            {
                PoolingSystemExtensions.DestroyAPS(healthIcon);
                healthIcon = null;
            }
        }
        else
        {

            if (selectedIcon != null)
            {
                selectedIcon.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().fillAmount = (float)aiHealth / aiHealthMax;
            }

            if (selectedIcon == null)
            {
                // No bar is spawned during an Airlock task. The bar goes on the space canvas when
                // the character is outside the ship.
                if (healthIcon == null && aiTask != "Airlock" && (float)aiHealth / aiHealthMax <= percentageToShowHPBars)
                {
                    PoolingSystem pool = PoolingSystem.Instance;
                    if (!inSpace)
                    {
                        healthIcon = pool.InstantiateAPS("SelectionCrewBarPrefabHigh", myNullLocation, myShip.transform.rotation, canvasSelections);
                    }
                    else
                    {
                        healthIcon = pool.InstantiateAPS("SelectionCrewBarPrefabHigh", myNullLocation, myShip.transform.rotation, canvasSelectionsSpace);
                    }
                    healthIcon.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].healthBar;
                    // Bars for "EnemyShip" crew use layer 18 and all others layer 11, presumably
                    // to separate which camera draws them.
                    if (myShip.name == "EnemyShip")
                    {
                        healthIcon.layer = 18;
                    }
                    else
                    {
                        healthIcon.layer = 11;
                    }
                }
                if (healthIcon != null)
                {
                    healthIcon.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().fillAmount = (float)aiHealth / aiHealthMax;
                    positionCrewBars();
                }
            }
        }


        if (blood)
        {
            Vector3 top = new Vector3(transform.position.x, visualChild.transform.position.y + 1, transform.position.z);
            if (amount < 0 && isDead != true)
            {
                Manager.GetComponent<ManagerParticles>().startParticleRemotely("BloodSmall", top, 0f, myShip.GetComponent<Structures>().structure[0].bloodColor, 2, MiscParticles);
            }
            else if (amount <= -10 && aiHealth <= 0)
            {
                Manager.GetComponent<ManagerParticles>().startParticleRemotely("BloodMedium", top, 0f, myShip.GetComponent<Structures>().structure[0].bloodColor, 2, MiscParticles);
                Manager.GetComponent<ManagerParticles>().startParticleRemotely("BloodBurst", top, 0f, myShip.GetComponent<Structures>().structure[0].bloodColor, 2, MiscParticles);
                despawn();
            }
        }

        // The hurt sound plays only for survivable damage, since the death path above plays its
        // own.
        if (sound && amount < 0 && aiHealth > 0 && myShip.name == "TileMap")
        {
            Manager.GetComponent<ManagerAudio>().playSoundHurtCrew(gameObject.transform.position, aiGender);
        }

        if (detectionPanel.GetComponent<MouseUI>().selectedCrew.Count == 1 && selectedIcon != null && detectionPanel.GetComponent<MouseUI>().isSelectionMenuActive)
        {
            GameObject menuBar = GameObject.Find("MenuHealthBar");
            menuBar.transform.GetChild(1).GetComponent<Image>().fillAmount = (float)aiHealth / aiHealthMax;
            if (menuBar.GetComponent<MouseUI>().isMouseOverUI)
            {
                menuBar.GetComponent<MouseUI>().toolTipTextDescription.text = Manager.GetComponent<ManagerOptions>().languageList[434] + "\n" + aiHealth + " / " + aiHealthMax;
            }
        }

        if (amount < 0)
        {
            updateMoral(amount);
        }
    }

    /// <summary>
    /// Oxygen changes only in space. Inside the ship, the oxygen bar is returned to the pool and
    /// the value is left untouched. The floating bar is shown only while oxygen is above zero and
    /// at or below percentageToShowHPBars of the maximum.
    /// </summary>
    public void updateOxygen(int amount)
    {
        if (isDead)
            return;

        if (!inSpace)
        {
            if (oxygenIcon != null)
            {
                PoolingSystemExtensions.DestroyAPS(oxygenIcon);
                oxygenIcon = null;
            }
            return;
        }

        aiOxygen = aiOxygen + amount;
        if (isDead || aiOxygen > aiOxygenMax * percentageToShowHPBars || aiOxygen <= 0)
        {
            if (aiOxygen > aiOxygenMax)
            {
                aiOxygen = aiOxygenMax;
            }
            // With oxygen at zero or below, each call takes 5 health, without blood or sound.
            if (aiOxygen <= 0)
            {
                updateHealth(-5, false, false);
            }
            if (oxygenIcon != null)
            {
                PoolingSystemExtensions.DestroyAPS(oxygenIcon);
                oxygenIcon = null;
            }
        }
        else
        {
            if (selectedIcon != null)
            {
                selectedIcon.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().fillAmount = (float)aiOxygen / aiOxygenMax;
            }

            if (selectedIcon == null)
            {
                if (oxygenIcon == null && aiTask != "Airlock")
                {
                    PoolingSystem pool = PoolingSystem.Instance;
                    // The oxygen bar always goes on the space canvas, because this point is
                    // reached only when inSpace is true.
                    oxygenIcon = pool.InstantiateAPS("SelectionCrewBarPrefabLow", myNullLocation, myShip.transform.rotation, canvasSelectionsSpace);
                    oxygenIcon.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].oxygenBar;
                    if (myShip.name == "EnemyShip")
                    {
                        oxygenIcon.layer = 18;
                    }
                    else
                    {
                        oxygenIcon.layer = 11;
                    }
                }
                if (oxygenIcon != null)
                {
                    oxygenIcon.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().fillAmount = (float)aiOxygen / aiOxygenMax;
                    positionCrewBars();
                }
            }
        }

        if (detectionPanel.GetComponent<MouseUI>().selectedCrew.Count == 1 && selectedIcon != null && detectionPanel.GetComponent<MouseUI>().isSelectionMenuActive)
        {
            GameObject menuBar = GameObject.Find("MenuOxygenBar");
            menuBar.transform.GetChild(1).GetComponent<Image>().fillAmount = (float)aiOxygen / aiOxygenMax;
            if (menuBar.GetComponent<MouseUI>().isMouseOverUI)
            {
                menuBar.GetComponent<MouseUI>().toolTipTextDescription.text = Manager.GetComponent<ManagerOptions>().languageList[51] + "\n" + aiOxygen + " / " + aiOxygenMax;
            }
        }

    }
}
