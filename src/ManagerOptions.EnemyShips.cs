/*
 * Manages enemy ship slots: saving the edited player ship into numbered enemy slots, stepping
 * through slots for editing, and warping a prefab-backed enemy ship into and out of an encounter.
 * Each slot is a pair of ES2 tags, enemyStructures and enemyTiles, under the same index, and a
 * slot counts as present only when both tags exist. Slot navigation does not load data directly:
 * it writes the target index into static ManagerMenu fields and calls resetBoard, and
 * loadEnemyShipForEditing then reads that slot into TileMap. Encounters run two coroutines, one
 * placing the enemy ship and one copying prefab data, gated by ManagerEncounters flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using Pathfinding;



public partial class ManagerOptions : MonoBehaviour {


    /// <summary>
    /// Overwrites the slot that TileMap's Structures currently holds as its enemy master index,
    /// after the ship passes checkShipForShipDataSave.
    /// </summary>
    public void savePlayerIntoEnemyIndex()
    {
        if (!checkShipForShipDataSave())
            return;
        // An index of -1 means no enemy slot is assigned yet, so nothing is written;
        // savePlayerIntoNextOpenEnemySlot or loadEnemyShipForEditing set a real index.
        if (TileMap.GetComponent<Structures>().returnEnemyShipSaveDataMasterIndex() == -1)
        {
            print("Error saving as index: -1");
        }
        else
        {
            print("Saving to enemy index " + TileMap.GetComponent<Structures>().returnEnemyShipSaveDataMasterIndex());

            // The timestamp goes onto structure[0] before the save so it is stored with the slot.
            TileMap.GetComponent<Structures>().structure[0].saveDateTime = System.DateTime.Now.ToString();

            ES2.Save(TileMap.GetComponent<Structures>().structure, path + "ShipData?tag=enemyStructures" + TileMap.GetComponent<Structures>().returnEnemyShipSaveDataMasterIndex());

            // Tiles are written under the same index as structures so the slot stays a matching
            // pair.
            ES2.Save(TileMap.GetComponent<Tiles>().tiles, path + "ShipData?tag=enemyTiles" + TileMap.GetComponent<Structures>().returnEnemyShipSaveDataMasterIndex());
        }


    }

    /// <summary>
    /// Order matters: the heat vent and ship core rules apply even when allowAnySaveShip is set,
    /// while airlock, weapons and life support are checked only without it. The success sound plays
    /// only on the full pass, not on the allowAnySaveShip path.
    /// </summary>
    bool checkShipForShipDataSave()
    {
        // A ship with weapons needs at least one heat vent of either list; a ship with no weapons
        // passes this rule.
        if (TileMap.GetComponent<Structures>().structure[0].allWeaponsList.Count > 0 && TileMap.GetComponent<Structures>().structure[0].SheatVentList.Count == 0 && TileMap.GetComponent<Structures>().structure[0].MheatVentList.Count == 0)
        {
            failTest("Heat vent");
            return false;
        }

        if (TileMap.GetComponent<Structures>().structure[0].shipCoreList.Count== 0)
        {
            failTest("shipCoreList");
            return false;
        }

        if (allowAnySaveShip)
        {
            print("** allowAnySaveShip **");
            return true;
        }
        if (TileMap.GetComponent<Structures>().structure[0].airlockList.Count == 0)
        {
            failTest("Airlock");
            return false;
        }

        if (TileMap.GetComponent<Structures>().structure[0].allWeaponsList.Count ==0)
        {
            failTest("Weapons");
            return false;
        }

        if (TileMap.GetComponent<Structures>().structure[0].lifeSupportList.Count == 0)
        {
            failTest("Life Support");
            return false;
        }
        GetComponent<ManagerAudio>().playSoundMouseSuccessButton();
        return true;
    }

    /// <summary>
    /// Logs which rule rejected the ship and plays the error sound; callers still return false
    /// themselves.
    /// </summary>
    void failTest(string type)
    {
        print("checkShipForShipDataSave FAILED: " + type);
        GetComponent<ManagerAudio>().playSoundMouseErrorButton();
    }

    public void loadNextEnemySlotForEditing()
    {
        int j = TileMap.GetComponent<Structures>().returnEnemyShipSaveDataMasterIndex();

        // Advances only when both tags exist for the next index; otherwise wraps to slot 0.
        // Example: at slot 2 with slots 0 to 2 saved, slot 3 is missing, so j becomes 0.
        if (ES2.Exists(path + "ShipData?tag=enemyStructures" + (j +1).ToString()) &&
            ES2.Exists(path + "ShipData?tag=enemyTiles" + (j +1).ToString()) )
        {
            j++;
        }
        else
        {
            j = 0;
        }

        // The chosen index is held in static ManagerMenu fields so it is set outside this instance
        // before resetBoard runs.
        ManagerMenu.nextLevelToLoad = 200;
        ManagerMenu.enemyToLoadAsTileMap = j;
        resetBoard();
    }

    public void loadPreviousEnemySlotForEditing()
    {
        int j = TileMap.GetComponent<Structures>().returnEnemyShipSaveDataMasterIndex();

        // Steps back only from a positive index whose previous slot is complete.
        if (j > 0 &&
           ES2.Exists(path + "ShipData?tag=enemyStructures" + (j - 1).ToString()) &&
            ES2.Exists(path + "ShipData?tag=enemyTiles" + (j - 1).ToString()))
        {
            j--;
        }
        else
        {
            // From slot 0 this wraps to the last slot by counting contiguous complete slots from
            // 0.
            if (j==0)
            {
                numberOfShips = 0;
                // The loop bound grows with each slot found, so counting stops at the first gap.
                // Example: slots 0, 1 and 2 exist, so numberOfShips reaches 3, slot 3 is missing
                // and the loop ends, and the decrement gives 2.
                for (int i = 0; i <= numberOfShips; i++)
                {
                    if (ES2.Exists(path + "ShipData?tag=enemyStructures" + i.ToString()) &&
                        ES2.Exists(path + "ShipData?tag=enemyTiles" + i.ToString()))
                    {
                        numberOfShips++;
                    }
                }
                numberOfShips--;
                j = numberOfShips;
            }
            else
            {
                // A positive index whose previous slot is missing jumps to slot 0.
                j = 0;
            }
           
        }

        ManagerMenu.nextLevelToLoad = 200;
        ManagerMenu.enemyToLoadAsTileMap = j;
        resetBoard();
    }


    public void savePlayerIntoNextOpenEnemySlot()
    {
        int j = 0;
        // Same contiguous count as above: j ends at the first index without a complete pair.
        // Example: slots 0 and 1 exist, so j is 2. Slots after a gap are not reached.
        for (int i = 0; i <= j; i++)
        {
            if (ES2.Exists(path + "ShipData?tag=enemyStructures" + i.ToString()) &&
                ES2.Exists(path + "ShipData?tag=enemyTiles" + i.ToString()))
            {
                j++;
            }
        }

        if (!checkShipForShipDataSave())
        {
            return;
        }

        print("Saving to next open slot: " + j);

        TileMap.GetComponent<Structures>().structure[0].saveDateTime = System.DateTime.Now.ToString();
        // Setting the master index means a later savePlayerIntoEnemyIndex overwrites this new slot
        // instead of the previous one.
        TileMap.GetComponent<Structures>().setEnemyShipSaveDataMasterIndex(j);


        ES2.Save(TileMap.GetComponent<Structures>().structure, path + "ShipData?tag=enemyStructures" + j);
        ES2.Save(TileMap.GetComponent<Tiles>().tiles, path + "ShipData?tag=enemyTiles" + j);


    }

    /// <summary>
    /// Same handoff as slot stepping: the index is stored statically and the board is reset.
    /// </summary>
    public void editEnemyShip(int index)
    {
        print("Save static values and then reset: " + index);
        
        ManagerMenu.nextLevelToLoad = 200;
        ManagerMenu.enemyToLoadAsTileMap = index;
        resetBoard();


    }

    public void loadEnemyShipForEditing(int index)
    {
        print("loadEnemyShipForEditing " + index);

        if (ES2.Exists(path + "ShipData?tag=enemyStructures" + index.ToString()) &&
            ES2.Exists(path + "ShipData?tag=enemyTiles" + index.ToString()))
        {

            
            // Both arrays on TileMap are replaced wholesale; structures load as a 1D array and
            // tiles as a 2D grid.
            TileMap.GetComponent<Structures>().structure = ES2.LoadArray<StructureInfo>(path + "ShipData?tag=enemyStructures" + index.ToString());
            TileMap.GetComponent<Tiles>().tiles = ES2.Load2DArray<TileInfo>(path + "ShipData?tag=enemyTiles" + index.ToString());



            // Recorded before the rebuild steps so later saves go back to this slot.
            TileMap.GetComponent<Structures>().setEnemyShipSaveDataMasterIndex(index);


            // The rest of the steps rebuild TileMap from the loaded data, apply the default load
            // settings and color presets, and then show the header.
            setTileDataWithoutUpdating(TileMap, 0, false);

            executeLoadGameDefaultSettings();

            importColorPresetValues(TileMap);

            GetComponent<MouseUI>().showHeader();
        }
        else
        {
            print("Enemy index data not present - unusual error");
        }
    }


    public void loadEnemySlot(int number, int size, bool trade)
    {
        // Only one enemy can be present at a time; a trade load skips the slot existence check.
        if (!GetComponent<ManagerEncounters>().enemyShipActive)
        {
            if (trade || doesEnemyShipSaveFileExist(number, size))
            {
                print("loading enemy from slot: " + number);
                // Positioning runs with no delay and the prefab copy waits 0.1 s; both take the
                // same number, size and trade arguments.
                StartCoroutine(calculateFlyInPositionAndSlerp(0, number, size, trade));
                StartCoroutine(copyPrefabDataToEnemyShip(0.1f, number, size, trade));
            }
            else
            {
                print("Enemy ship is active or no load (data)");
            }
        }
        else
        {
            print("Enemy ship is active or no load (data)");
        }

    }

    /// <summary>
    /// Size tiers are tried from smallest to largest: each tier whose returnShipSizeSteps threshold
    /// is at least size is checked for a non-null entry at index i. If that list is too short, the
    /// check moves on to the next tier. Tier 7 has no threshold and is always checked last.
    /// </summary>
    bool doesEnemyShipSaveFileExist(int i, int size)
    {
        if (size <= returnShipSizeSteps(1))
        {
            if (enemyShipsSize1.Count > 0 && enemyShipsSize1.Count > i && enemyShipsSize1[i] != null)
            {
                return true;
            }
        }
        if (size <= returnShipSizeSteps(2))
        {
            if (enemyShipsSize2.Count > 0 && enemyShipsSize2.Count > i && enemyShipsSize2[i] != null)
            {
                return true;
            }
        }
        if (size <= returnShipSizeSteps(3))
        {
            if (enemyShipsSize3.Count > 0 && enemyShipsSize3.Count > i && enemyShipsSize3[i] != null)
            {
                return true;
            }
        }
        if (size <= returnShipSizeSteps(4))
        {
            if (enemyShipsSize4.Count > 0 && enemyShipsSize4.Count > i && enemyShipsSize4[i] != null)
            {
                return true;
            }
        }
        if (size <= returnShipSizeSteps(5))
        {
            if (enemyShipsSize5.Count > 0 && enemyShipsSize5.Count > i && enemyShipsSize5[i] != null)
            {
                return true;
            }
        }
        if (size <= returnShipSizeSteps(6))
        {
            if (enemyShipsSize6.Count > 0 && enemyShipsSize6.Count > i && enemyShipsSize6[i] != null)
            {
                return true;
            }
        }
        if (enemyShipsSize7.Count > 0 && enemyShipsSize7.Count > i && enemyShipsSize7[i] != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Public entry for the same tiered lookup as doesEnemyShipSaveFileExist.
    /// </summary>
    public bool importedShipNullCheck(int index, int size)
    {


        if (doesEnemyShipSaveFileExist(index, size))
        {
            return true;
        }


        return false;

    }

    /// <summary>
    /// Uses the same tier order as doesEnemyShipSaveFileExist, so a true result there gives the
    /// same prefab here. When trade is true all tiers are skipped.
    /// </summary>
    public GameObject returnEnemyShipGameObject(int i, int size, bool trade)
    {

        if (!trade)
        {
            if (size <= returnShipSizeSteps(1))
            {
                if (enemyShipsSize1.Count > 0 && enemyShipsSize1.Count > i && enemyShipsSize1[i] != null)
                {
                    return enemyShipsSize1[i];
                }
            }
            if (size <= returnShipSizeSteps(2))
            {
                if (enemyShipsSize2.Count > 0 && enemyShipsSize2.Count > i && enemyShipsSize2[i] != null)
                {
                    return enemyShipsSize2[i];
                }
            }
            if (size <= returnShipSizeSteps(3))
            {
                if (enemyShipsSize3.Count > 0 && enemyShipsSize3.Count > i && enemyShipsSize3[i] != null)
                {
                    return enemyShipsSize3[i];
                }
            }
            if (size <= returnShipSizeSteps(4))
            {
                if (enemyShipsSize4.Count > 0 && enemyShipsSize4.Count > i && enemyShipsSize4[i] != null)
                {
                    return enemyShipsSize4[i];
                }
            }
            if (size <= returnShipSizeSteps(5))
            {
                if (enemyShipsSize5.Count > 0 && enemyShipsSize5.Count > i && enemyShipsSize5[i] != null)
                {
                    return enemyShipsSize5[i];
                }
            }
            if (size <= returnShipSizeSteps(6))
            {
                if (enemyShipsSize6.Count > 0 && enemyShipsSize6.Count > i && enemyShipsSize6[i] != null)
                {
                    return enemyShipsSize6[i];
                }
            }
            if (enemyShipsSize7.Count > 0 && enemyShipsSize7.Count > i && enemyShipsSize7[i] != null)
            {
                return enemyShipsSize7[i];
            }
        }
        
        print("ERROR FINDING THE SHIP YOU WANT: " + i + ", " + size + ", " + trade);
        // The fallback is the first size-1 prefab, so callers always get an object back as long as
        // that list is non-empty.
        return enemyShipsSize1[0];
    }

    /// <summary>
    /// Each returnEnemyShipGameObject call repeats the tier search; the five copies pass only the
    /// prefab's center and extents to EnemyShip's structure[0], and the shield radius calculation
    /// below uses them.
    /// </summary>
    IEnumerator calculateFlyInPositionAndSlerp( float delay, int number, int size, bool trade)
    {
        yield return new WaitForSeconds(delay);
        GetComponent<ManagerEncounters>().enemyShipWarping = true;

        EnemyShip.GetComponent<Structures>().structure[0].shipCenter = returnEnemyShipGameObject(number, size, trade).GetComponent<Structures>().structure[0].shipCenter;
        EnemyShip.GetComponent<Structures>().structure[0].maxLeft = returnEnemyShipGameObject(number, size, trade).GetComponent<Structures>().structure[0].maxLeft;
        EnemyShip.GetComponent<Structures>().structure[0].maxRight = returnEnemyShipGameObject(number, size, trade).GetComponent<Structures>().structure[0].maxRight;
        EnemyShip.GetComponent<Structures>().structure[0].maxUp = returnEnemyShipGameObject(number, size, trade).GetComponent<Structures>().structure[0].maxUp;
        EnemyShip.GetComponent<Structures>().structure[0].maxDown = returnEnemyShipGameObject(number, size, trade).GetComponent<Structures>().structure[0].maxDown;

        // Resetting to the origin before measuring keeps the offsets below relative to the world
        // origin and not to the last encounter.
        EnemyShip.transform.position = Vector3.zero;

        // The gap clears both shield radii plus 3 units. Example: radii 10.2 and 8.5 give
        // ceil(18.7)=19, plus 3 gives 22.
        distanceToMoveEnemy = Mathf.CeilToInt(TileMap.GetComponent<Structures>().returnShieldRadiusDistance() + EnemyShip.GetComponent<Structures>().returnShieldRadiusDistance()) + 3;

        // Range(0,2) with ints returns 0 or 1, so the enemy appears on either side with equal
        // odds.
        if (UnityEngine.Random.Range(0,2) == 0)
        {
            distanceToMoveEnemy = -distanceToMoveEnemy;
        }


        // Corrects for the difference in ship centers. Example: player center x 12 and enemy
        // center x 5 add 7, so 22 becomes 29 and -22 becomes -15.
        distanceToMoveEnemy = distanceToMoveEnemy + Mathf.CeilToInt(TileMap.GetComponent<Structures>().structure[0].shipCenter.x - EnemyShip.GetComponent<Structures>().structure[0].shipCenter.x);
        
        // Both z values are truncated to int before subtracting, so fractional centers are
        // dropped.
        locationY = (int)TileMap.GetComponent<Structures>().structure[0].shipCenter.z - (int)EnemyShip.GetComponent<Structures>().structure[0].shipCenter.z;

        flyEnemyIntoScene(distanceToMoveEnemy, locationY +1);


        // The final offsets are stored on the enemy structure so the warp position is stored along
        // with the ship data.
        EnemyShip.GetComponent<Structures>().structure[0].warpedLocationX = distanceToMoveEnemy;
        EnemyShip.GetComponent<Structures>().structure[0].warpedLocationY = locationY+1;

        GetComponent<ManagerAudio>().playSoundEnemyWarpIn(new Vector3(EnemyShip.GetComponent<Structures>().structure[0].shipCenter.x + EnemyShip.transform.position.x, 0, EnemyShip.GetComponent<Structures>().structure[0].shipCenter.z + (locationY-15)));
    }

    /// <summary>
    /// Shows the ship at its target x and z, keeping its current height, and then enables
    /// SlerpTowards on the enemy cameras and audio parent so they begin moving.
    /// </summary>
    void flyEnemyIntoScene(int x, int y)
    {
        GetComponent<ManagerParticles>().createCrewNotification("ShipWarpingIn");

        EnemyShip.GetComponent<Structures>().toggleShipVisual(true);

        EnemyShip.transform.position = new Vector3(x, EnemyShip.transform.position.y, y);



        hideEnemyCameras();

        camEnemy.GetComponent<SlerpTowards>().enabled = true;
        camEnemyAI.GetComponent<SlerpTowards>().enabled = true;
        enemyAudioLoopParent.GetComponent<SlerpTowards>().enabled = true;
    }

    public void flyEnemyOutOfScene(float Delay)
    {
        // Does nothing unless an enemy is active, so repeated calls after the enemy has left do
        // not start another exit.
        if (!GetComponent<ManagerEncounters>().enemyShipActive )
            return;

        print("warpJumpEnemy");

        StartCoroutine(flyEnemyOutOfSceneCR(Delay));
        
    }

    IEnumerator flyEnemyOutOfSceneCR(float delay)
    {
        yield return new WaitForSeconds(delay);
        // The enemy is marked inactive when the delay ends, before the SlerpAway components are
        // enabled, so loadEnemySlot can accept a new ship from then on.
        GetComponent<ManagerEncounters>().enemyShipWarping = true;
        GetComponent<ManagerEncounters>().enemyShipActive = false;

        // Crew icons are cleared so they do not remain on screen after the ship leaves.
        foreach (GameObject crew in EnemyShip.GetComponent<Crew>().crewList)
        {
            crew.GetComponent<AI>().clearIcons();
        }

        GetComponent<MouseUI>().toggleTargetPanel(false, "self destruct enemy");

        camEnemy.GetComponent<SlerpAway>().enabled = true;
        camEnemyAI.GetComponent<SlerpAway>().enabled = true;
        
        enemyAudioLoopParent.GetComponent<SlerpAway>().enabled = true;

        GetComponent<ManagerAudio>().playSoundEnemyWarpOut(new Vector3(EnemyShip.GetComponent<Structures>().structure[0].shipCenter.x + EnemyShip.transform.position.x, 0, EnemyShip.GetComponent<Structures>().structure[0].shipCenter.z));
    }

    /// <summary>
    /// Each stored tile coordinate starts a loop sound for that tile's structure type on EnemyShip;
    /// clearing afterwards keeps a second call from starting the same loops again.
    /// </summary>
    void createEnemyAudioLoops()
    {
        foreach (Vector2 loop in enemyAudioLoops)
        {
            GetComponent<ManagerAudio>().playTileLoop(EnemyShip.GetComponent<Tiles>().tiles[(int)loop.x, (int)loop.y].structureType, EnemyShip, (int)loop.x, (int)loop.y);
        }

        enemyAudioLoops.Clear();
    }

    /// <summary>
    /// Runs setTileDataWithoutUpdating on EnemyShip after a delay; the same method is called
    /// directly for TileMap in loadEnemyShipForEditing.
    /// </summary>
    IEnumerator setTileDataWithoutUpdatingCoroutineDelay( float delay, int number, bool createSeededCrew)
    {
        yield return new WaitForSeconds(delay);
        setTileDataWithoutUpdating(EnemyShip, number, createSeededCrew);

    }

    /// <summary>
    /// Delays the seeded crew creation in ManagerEncounters by the given time.
    /// </summary>
    IEnumerator loadSeededCrewCoroutineDelay( float delay, int number)
    {
        yield return new WaitForSeconds(delay);
        GetComponent<ManagerEncounters>().createSeededEnemyCrew();
    }
}
