/*
 * Imports saved enemy ships at load time through a chain of coroutines. Each stage starts the next
 * one once its loop ends: create pooled data objects, load their structure arrays, load their tile
 * grids, sort them into seven mass buckets, then load the game scene. During play, methods copy
 * tile data from a bucketed data object onto the live EnemyShip and refresh ship and UI colors.
 * Others handle pause and speed, warp, and the alert and auto-target toggles, which write flags
 * into the player ship's structure[0]. Load-time waits use unscaled time so they progress even
 * when Time.timeScale is 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class ManagerOptions : MonoBehaviour
{
    /// <summary>
    /// After a scaled delay, copies one bucketed ship's tiles onto EnemyShip. It walks
    /// structure[0].allTilesList and copies a tile directly when it has no structureParts.
    /// Otherwise it copies every tile listed in that tile's structureParts, using each part's x and
    /// y. It writes the shared fields tileX and tileY on the way. When all tiles are copied, it
    /// starts the follow-up tile-data coroutine for the same ship number.
    /// </summary>
    IEnumerator updateTilesFromCopiedStructureData(float delay, int number, int size, bool trade)
	{
		yield return new WaitForSeconds(delay);
        GameObject ship = returnEnemyShipGameObject(number, size, trade);
        foreach (Vector2 tile in ship.GetComponent<Structures>().structure[0].allTilesList)
        {
            tileX = (int)tile.x;
            tileY = (int)tile.y;
            if (ship.GetComponent<Tiles>().tiles[tileX, tileY].structureParts.Count < 1)
            {
                runTileDataUpdatePreTile(tileX, tileY, number, size, trade);
            }
            else
            {
                foreach (Vector3 part in ship.GetComponent<Tiles>().tiles[tileX, tileY].structureParts)
                {
                    runTileDataUpdatePreTile((int)part.x, (int)part.y, number, size, trade);
                }
            }
        }
        StartCoroutine(setTileDataWithoutUpdatingCoroutineDelay(0.01f, number, true));
    }

    /// <summary>
    /// Copies one cell from the source ship at (x, y) into EnemyShip at the same (x, y), so
    /// EnemyShip's tile grid must be at least as large as the source's. Layout, power, leak, fire,
    /// neighbour, texture, color, shooting, HP and random values are copied. Crew and occupancy
    /// state is cleared instead: work, bed and chair flags and crew references are reset.
    /// isWorkable is set to true and isAutoTarget to false, so the copied tile starts unoccupied.
    /// </summary>
    void runTileDataUpdatePreTile(int x, int y, int number, int size, bool trade)
    {
        GameObject ship = returnEnemyShipGameObject(number, size, trade);
        EnemyShip.GetComponent<Tiles>().tiles[x, y].tileType = ship.GetComponent<Tiles>().tiles[x, y].tileType;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].toBecome = ship.GetComponent<Tiles>().tiles[x, y].toBecome;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].structureType = ship.GetComponent<Tiles>().tiles[x, y].structureType;
        // Copies element by element into EnemyShip's own list, so the two tiles keep separate list
        // objects holding equal Vector3 values.
        copyListToEnemyV3(EnemyShip.GetComponent<Tiles>().tiles[x, y].structureParts, ship.GetComponent<Tiles>().tiles[x, y].structureParts);
        EnemyShip.GetComponent<Tiles>().tiles[x, y].structureMode = ship.GetComponent<Tiles>().tiles[x, y].structureMode;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].inDragSelection = ship.GetComponent<Tiles>().tiles[x, y].inDragSelection;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].inDragSelectionRemove = ship.GetComponent<Tiles>().tiles[x, y].inDragSelectionRemove;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].inDragSelectionRemove2 = ship.GetComponent<Tiles>().tiles[x, y].inDragSelectionRemove2;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].removeJob = ship.GetComponent<Tiles>().tiles[x, y].removeJob;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].isExternalStructure = ship.GetComponent<Tiles>().tiles[x, y].isExternalStructure;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].isPowered = ship.GetComponent<Tiles>().tiles[x, y].isPowered;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].wasPowered = ship.GetComponent<Tiles>().tiles[x, y].wasPowered;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].isWalkable = ship.GetComponent<Tiles>().tiles[x, y].isWalkable;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].isWalkableLeak = ship.GetComponent<Tiles>().tiles[x, y].isWalkableLeak;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].isWalkableCore = ship.GetComponent<Tiles>().tiles[x, y].isWalkableCore;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].isLeakSource = ship.GetComponent<Tiles>().tiles[x, y].isLeakSource;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].leakValue = ship.GetComponent<Tiles>().tiles[x, y].leakValue;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].fireValue = ship.GetComponent<Tiles>().tiles[x, y].fireValue;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].deadValue = ship.GetComponent<Tiles>().tiles[x, y].deadValue;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].isBeingWorked = false;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].isBedTaken = false;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].isChairTaken = false;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].isFireBeingFought = false;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].isCurrentlyStationed = false;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].isCurrentlyStationedSkill = 0;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].isAssignedToWorker = false;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].myWorkUniqueCrewReference = null;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].myBedUniqueCrewReference = null;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].myAssignedWorkerReference = null;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].isWorkable = true;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].workValue = ship.GetComponent<Tiles>().tiles[x, y].workValue;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].haveSpaceDirectNeighbour = ship.GetComponent<Tiles>().tiles[x, y].haveSpaceDirectNeighbour;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].haveFloorDirectNeighbour = ship.GetComponent<Tiles>().tiles[x, y].haveFloorDirectNeighbour;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].haveTechnicalFloorDirectNeighbour = ship.GetComponent<Tiles>().tiles[x, y].haveTechnicalFloorDirectNeighbour;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].haveFloorActualDirectNeighbour = ship.GetComponent<Tiles>().tiles[x, y].haveFloorActualDirectNeighbour;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].haveFloorAnyNeighbour = ship.GetComponent<Tiles>().tiles[x, y].haveFloorAnyNeighbour;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].haveFloorActualAnyNeighbour = ship.GetComponent<Tiles>().tiles[x, y].haveFloorActualAnyNeighbour;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].haveHullDirectNeighbour = ship.GetComponent<Tiles>().tiles[x, y].haveHullDirectNeighbour;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].haveSpaceAnyNeighbour = ship.GetComponent<Tiles>().tiles[x, y].haveSpaceAnyNeighbour;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].haveHullAnyNeighbour = ship.GetComponent<Tiles>().tiles[x, y].haveHullAnyNeighbour;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].haveHullCornerNeighbour = ship.GetComponent<Tiles>().tiles[x, y].haveHullCornerNeighbour;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].uvLocation = ship.GetComponent<Tiles>().tiles[x, y].uvLocation;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].texture = ship.GetComponent<Tiles>().tiles[x, y].texture;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].textureEnvironment = ship.GetComponent<Tiles>().tiles[x, y].textureEnvironment;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].textureStructure = ship.GetComponent<Tiles>().tiles[x, y].textureStructure;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].textureStructureMode = ship.GetComponent<Tiles>().tiles[x, y].textureStructureMode;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].textureExterior = ship.GetComponent<Tiles>().tiles[x, y].textureExterior;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].tileColor = ship.GetComponent<Tiles>().tiles[x, y].tileColor;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].environmentColor = ship.GetComponent<Tiles>().tiles[x, y].environmentColor;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].structureColor = ship.GetComponent<Tiles>().tiles[x, y].structureColor;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].modeColor = ship.GetComponent<Tiles>().tiles[x, y].modeColor;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].exteriorColor = ship.GetComponent<Tiles>().tiles[x, y].exteriorColor;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].isShooting = ship.GetComponent<Tiles>().tiles[x, y].isShooting;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].shootTarget = ship.GetComponent<Tiles>().tiles[x, y].shootTarget;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].targetLine = ship.GetComponent<Tiles>().tiles[x, y].targetLine;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].nextShotDueAt = ship.GetComponent<Tiles>().tiles[x, y].nextShotDueAt;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].nextShotTimeModifier = ship.GetComponent<Tiles>().tiles[x, y].nextShotTimeModifier;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].tileHP = ship.GetComponent<Tiles>().tiles[x, y].tileHP;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].tileHPMax = ship.GetComponent<Tiles>().tiles[x, y].tileHPMax;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].letterValue = ship.GetComponent<Tiles>().tiles[x, y].letterValue;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].randomValue1 = ship.GetComponent<Tiles>().tiles[x, y].randomValue1;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].randomValue2 = ship.GetComponent<Tiles>().tiles[x, y].randomValue2;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].randomValue3 = ship.GetComponent<Tiles>().tiles[x, y].randomValue3;
        EnemyShip.GetComponent<Tiles>().tiles[x, y].isAutoTarget = false;
    }

    /// <summary>
    /// Replaces Destination's contents with source's, in order. An empty source leaves Destination
    /// empty. If both arguments are the same list, clearing it first leaves it empty.
    /// </summary>
    void copyListToEnemyV2(List<Vector2> Destination, List<Vector2> source)
    {
        if (Destination.Count > 0)
        {
            Destination.Clear();
        }
        for (var i = 0; i <= source.Count - 1; i++)
        {
            Destination.Add(source[i]);
        }
    }

    /// <summary>
    /// Vector3 counterpart of copyListToEnemyV2: clears Destination, then appends each element of
    /// source in order.
    /// </summary>
    void copyListToEnemyV3(List<Vector3> Destination, List<Vector3> source)
    {
        if (Destination.Count > 0)
        {
            Destination.Clear();
        }
        for (var i = 0; i <= source.Count - 1; i++)
        {
            Destination.Add(source[i]);
        }
    }

    /// <summary>
    /// Waits in scaled time, so while the game is paused (timeScale 0) the shield update is held
    /// until play resumes.
    /// </summary>
    IEnumerator updateShieldCoroutine(float delay, GameObject Ship)
    {
        yield return new WaitForSeconds(delay);
        Ship.GetComponent<Structures>().updateShield("load player 1 manager Options", true);
    }

    /// <summary>
    /// Refreshes the given ship's tile colors, structure textures, full tile mesh, shield and bed
    /// colors. The player ship (named "TileMap") also gets its menus, target lines, build-zone
    /// indicator, work icons and info panels refreshed. Crew colors are updated on both TileMap and
    /// EnemyShip whichever ship is passed.
    /// </summary>
    public void resetColors(GameObject ship)
    {
        ship.GetComponent<Tiles>().updateTileColors();
        if (ship.name == "TileMap")
        {
            GetComponent<MouseUI>().resetMenuColors();
            DetectionPanel.GetComponent<MouseUI>().updateTargetLineColors();
            BuildZoneIndicator.GetComponent<BuildZone>().updateBuildZoneIndicator();

            GetComponent<ManagerJobs>().updateWorkIconColors();    
            TileMap.GetComponent<Tiles>().updateAllStructureInfoPanels();
            TileMap.GetComponent<Tiles>().updateAllTaskInfoPanelColors();
        }
        ship.GetComponent<Structures>().updateAllStructureTextures();
        ship.GetComponent<Tiles>().updateTileMesh("All");
        TileMap.GetComponent<Crew>().updateCrewColors();
        EnemyShip.GetComponent<Crew>().updateCrewColors();
        ship.GetComponent<Structures>().colorShield("reset color");
        ship.GetComponent<Structures>().updateBedColors();
    }

    /// <summary>
    /// "Pause" sets the static paused flag, pauses sounds and the planet and star particle parents,
    /// and sets timeScale to 0. Any other value runs the resume path. "Play" gives timeScale 1 and
    /// "Fast" gives 2, while an unknown string leaves timeScale as it was.
    /// </summary>
    public void pauseGame(string type)
    {
        if (type == "Pause")
        {
            ManagerOptions.paused = true;
            GetComponent<ManagerAudio>().pauseSounds();
            GetComponent<MouseUI>().togglePauseIconColors();
            GetComponent<PlanetGenerator>().paused = true;
            foreach (Transform item in PlanetParticles.transform)
            {
                item.gameObject.GetComponent<PlanetParent>().paused = true;
            }
            foreach (Transform item in StarParticles.transform)
            {
                item.gameObject.GetComponent<StarParent>().paused = true;
            }
            Time.timeScale = 0f;
        }
        else 
        {
            if (type == "Play")
            {
                fastForward = false;
                Time.timeScale = 1f;
            } else if (type == "Fast")
            {
                fastForward = true;
                Time.timeScale = 2f;
            }
            // Resume work runs only when the game was actually paused, so switching between Play
            // and Fast skips it.
            if (ManagerOptions.paused)
            {
                GetComponent<ManagerAudio>().unpauseSounds();
                ManagerOptions.paused = false;
                DetectionPanel.GetComponent<MouseUI>().resetOldAnyTileMapTile();
                GetComponent<MouseUI>().togglePauseIconColors();
                GetComponent<PlanetGenerator>().paused = false;
                foreach (Transform item in PlanetParticles.transform)
                {
                    item.gameObject.GetComponent<PlanetParent>().paused = false;
                }
                foreach (Transform item in StarParticles.transform)
                {
                    item.gameObject.GetComponent<StarParent>().paused = false;
                }
                // Mining lasers among the selected structures are fired again on resume.
                foreach (Vector2 tile in DetectionPanel.GetComponent<MouseUI>().selectedStructures)
                {
                    if (TileMap.GetComponent<Tiles>().tiles[(int)tile.x, (int)tile.y].structureType == "SMiningLaser")
                    {
                        TileMap.GetComponent<Structures>().fireMiningLaser((int)tile.x, (int)tile.y, true);
                    }
                }
            }
            if (ManagerMenu.nextLevelToLoad != 0) 
            {
                GetComponent<ManagerAudio>().updateAlarmLoop();
            }
        }
        // Runs for every type, after either branch.
        GetComponent<MouseUI>().togglePauseIconColors();
    }

    /// <summary>
    /// Delegates to MouseUI.isWeapon with the same arguments and returns its answer unchanged.
    /// </summary>
    bool isWeapon(int x, int y, GameObject ship, bool miner)
    {
        if (GetComponent<MouseUI>().isWeapon(x, y, ship, miner) == true)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same as moveToTarget below: after a scaled delay, calls AI.moveToTarget on the crew member.
    /// Neither fires while timeScale is 0.
    /// </summary>
    IEnumerator walkManual(GameObject crew, float delay)
    {
        yield return new WaitForSeconds(delay);
        crew.GetComponent<AI>().moveToTarget();
    }

    IEnumerator walkIdleDelay(GameObject crew, float delay)
    {
        yield return new WaitForSeconds(delay);
        crew.GetComponent<AI>().walkIdle();
    }

    IEnumerator moveToTarget(GameObject crew, float delay)
    {
        yield return new WaitForSeconds(delay);
        crew.GetComponent<AI>().moveToTarget();
    }

    /// <summary>
    /// Entry point that starts resetBoardCR.
    /// </summary>
    public void resetBoard()
    {
        StartCoroutine(resetBoardCR());
    }

    /// <summary>
    /// Shows the loading screen and clears the build selection and the menu-hit flag. It then waits
    /// in real time, so it still runs if called while paused. When nextLevelToLoad is 0, nothing
    /// more happens here. Otherwise the enemy import runs first if it is enabled and not yet done;
    /// if not, the game scene loads directly.
    /// </summary>
    IEnumerator resetBoardCR()
    {
        GetComponent<ManagerMenu>().createLoadingScreen();
        ManagerJobs.buildSelection = null;
        MouseTile.isHittingMenu = false;
        yield return StartCoroutine(WaitForRealSeconds(0.01f));
        if (ManagerMenu.nextLevelToLoad != 0)
        {
            DetectionPanel.GetComponent<MouseUI>().acceptMouseInput = false;
            if (importEnemyData && !importedShipData)
            {
                GetComponent<ManagerMenu>().clearMainMenuForLoad();
                // Keeps the parent of the data objects alive across the scene load, so the
                // imported ships stay usable after loadScene.
                DontDestroyOnLoad(dataGameObjectParent);
                GetComponent<ManagerMenu>().addSecondRowToLoadingScreen();
                print("createEnemyPrefabs");
                StartCoroutine(createEnemyPrefabs());
            }
            else
            {
                loadScene("Starship Theory");
            }
        }
    }

    /// <summary>
    /// Tries save slots 0 through numberOfShips inclusive. A pooled data object is made only when
    /// both the structure and the tile entries exist for that slot. Each object records its slot so
    /// later stages load from the same keys. The bar covers 0 to 0.2; for example, slot 5 of 10
    /// gives 5/10*0.2 = 0.1.
    /// </summary>
    IEnumerator createEnemyPrefabs()
    {
        GetComponent<ManagerMenu>().updateLoadingScreenBar(0.001f);
        yield return StartCoroutine(WaitForRealSeconds(0.1f));
        for (int i = 0; i <= numberOfShips; i++)
        {
            if (ES2.Exists(path + "ShipData?tag=enemyStructures" + i) && ES2.Exists(path + "ShipData?tag=enemyTiles" + i))
            {
                PoolingSystem pS = PoolingSystem.Instance;
                dataGameObject = pS.InstantiateAPS("EnemyDataPrefab", transform.position, Quaternion.identity, dataGameObjectParent);
                dataGameObject.name = "shipDataImportObject " + i;
                dataGameObject.GetComponent<Structures>().setEnemyShipSaveDataMasterIndex(i);
                GetComponent<ManagerMenu>().updateLoadingScreenBar(((float)i / (float)numberOfShips) * 0.2f);
                yield return StartCoroutine(WaitForRealSeconds(0.01f));
            }
        }
        print("Enemy import: Set up objects");
        StartCoroutine(importEnemyStructureDataCR());
    }

    /// <summary>
    /// Loads each data object's structure array from the slot it recorded. The bar moves from 0.2
    /// to 0.4, so slot 5 of 10 shows 0.2 + 0.1 = 0.3.
    /// </summary>
    IEnumerator importEnemyStructureDataCR()
    {
        yield return StartCoroutine(WaitForRealSeconds(0.01f));
        foreach (Transform dataPrefab in dataGameObjectParent.transform)
        {
            int i = dataPrefab.GetComponent<Structures>().returnEnemyShipSaveDataMasterIndex();
            dataPrefab.GetComponent<Structures>().structure = ES2.LoadArray<StructureInfo>(path + "ShipData?tag=enemyStructures" + i);
            GetComponent<ManagerMenu>().updateLoadingScreenBar(0.2f + (((float)i / (float)numberOfShips) * 0.2f));
            yield return StartCoroutine(WaitForRealSeconds(0.01f));
        }
        print("Enemy import: Copied structure");
        GetComponent<ManagerMenu>().updateLoadingScreenBar(0.4f);
        StartCoroutine(importEnemyTileDataCR());
    }

    /// <summary>
    /// Loads each data object's 2D TileInfo grid from its recorded slot. The bar moves from 0.4 to
    /// 0.6.
    /// </summary>
    IEnumerator importEnemyTileDataCR()
    {
        yield return StartCoroutine(WaitForRealSeconds(0.01f));
        foreach (Transform dataPrefab in dataGameObjectParent.transform)
        {
            int i = dataPrefab.GetComponent<Structures>().returnEnemyShipSaveDataMasterIndex();
            dataPrefab.GetComponent<Tiles>().tiles = ES2.Load2DArray<TileInfo>(path + "ShipData?tag=enemyTiles" + i);
            GetComponent<ManagerMenu>().updateLoadingScreenBar(0.4f + (((float)i / (float)numberOfShips) * 0.2f));
            yield return StartCoroutine(WaitForRealSeconds(0.01f));
        }
        print("Enemy import: Copied tile data");
        StartCoroutine(insertEnemyDataToListCR());
    } 

    /// <summary>
    /// Sorts each data object into a bucket by structure[0].shipMass, taking the first threshold
    /// the mass does not exceed. The thresholds are 2, 5, 12, 25, 40 and 90; anything heavier goes
    /// to size 7. For example, mass 30 passes 25 and lands in size 5, and mass 90 lands in size 6.
    /// </summary>
    IEnumerator insertEnemyDataToListCR()
    {
        yield return StartCoroutine(WaitForRealSeconds(0.01f));
        int i = 0;
        foreach (Transform dataPrefab in dataGameObjectParent.transform)
        {
            // The bar here uses a running count starting at 1 rather than the stored slot,
            // covering 0.6 to 0.8.
            i++;
            int importShipMass = dataPrefab.GetComponent<Structures>().structure[0].shipMass;
            if (importShipMass <= returnShipSizeSteps(1))
            {
                enemyShipsSize1.Add(dataPrefab.gameObject);
            } else if (importShipMass <= returnShipSizeSteps(2))
            {
                enemyShipsSize2.Add(dataPrefab.gameObject);
            }
            else if (importShipMass <= returnShipSizeSteps(3))
            {
                enemyShipsSize3.Add(dataPrefab.gameObject);
            }
            else if (importShipMass <= returnShipSizeSteps(4))
            {
                enemyShipsSize4.Add(dataPrefab.gameObject);
            }
            else if (importShipMass <= returnShipSizeSteps(5))
            {
                enemyShipsSize5.Add(dataPrefab.gameObject);
            }
            else if (importShipMass <= returnShipSizeSteps(6))
            {
                enemyShipsSize6.Add(dataPrefab.gameObject);
            }
            else
            {
                enemyShipsSize7.Add(dataPrefab.gameObject);
            }
            GetComponent<ManagerMenu>().updateLoadingScreenBar(0.6f + (((float)i / (float)numberOfShips) * 0.2f));
            yield return StartCoroutine(WaitForRealSeconds(0.01f));
        }
        print("Enemy import: Inserted object into list");
        StartCoroutine(finishImportCR());
    }

    /// <summary>
    /// Logs each bucket's count and sets importedShipData so a later resetBoard loads the scene
    /// without importing again. It then clears the loading screen and loads the game scene.
    /// </summary>
    IEnumerator finishImportCR()
    {
        GetComponent<ManagerMenu>().updateLoadingScreenBar(1f);
        yield return StartCoroutine(WaitForRealSeconds(0.01f));
        print("enemyShipsSize1: " + enemyShipsSize1.Count);
        print("enemyShipsSize2: " + enemyShipsSize2.Count);
        print("enemyShipsSize3: " + enemyShipsSize3.Count);
        print("enemyShipsSize4: " + enemyShipsSize4.Count);
        print("enemyShipsSize5: " + enemyShipsSize5.Count);
        print("enemyShipsSize6: " + enemyShipsSize6.Count);
        print("enemyShipsSize7: " + enemyShipsSize7.Count);
        importedShipData = true;
        GetComponent<ManagerMenu>().clearLoadingScreen();
        yield return StartCoroutine(WaitForRealSeconds(0.01f));
        print("Enemy import: Finished creating data");
        loadScene("Starship Theory");
    }

    /// <summary>
    /// Yields once per frame until the given span of unscaled real time has passed, so it keeps
    /// counting while timeScale is 0. A zero or negative time ends at once without yielding a
    /// frame.
    /// </summary>
    IEnumerator WaitForRealSeconds(float time)
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time)
        {
            yield return null;
        }
    }

    void loadScene(string sceneToLoad)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(sceneToLoad);
    }

    /// <summary>
    /// Moves the enemy camera, the enemy AI camera and the enemy audio parent by EnemyShip's
    /// size_y, then disables each one's SlerpTowards. For size_y 50, the positions become (0,50,0),
    /// (0,50,900) and (0,0,-50).
    /// </summary>
    public void hideEnemyCameras()
    {
        camEnemy.transform.localPosition = new Vector3(0f, EnemyShip.GetComponent<Tiles>().size_y * 1, 0f);
        camEnemyAI.transform.localPosition = new Vector3(0f, EnemyShip.GetComponent<Tiles>().size_y * 1, 900f);
        enemyAudioLoopParent.transform.localPosition = new Vector3(0f, 0f, -EnemyShip.GetComponent<Tiles>().size_y * 1);
        camEnemy.GetComponent<SlerpTowards>().enabled = false; 
        camEnemyAI.GetComponent<SlerpTowards>().enabled = false;
        enemyAudioLoopParent.GetComponent<SlerpTowards>().enabled = false;
    }

    /// <summary>
    /// Maps a step to a mass threshold: 1→2, 2→5, 3→12, 4→25, 5→40, 6→90. Any other step, including
    /// 0, 7 or a negative, returns 200.
    /// </summary>
    public int returnShipSizeSteps(int step)
    {
        if (step == 1)
        {
            return 2;
        } else if (step == 2)
        {
            return 5;
        } else if (step == 3)
        {
            return 12;
        } else if (step == 4)
        {
            return 25;
        } else if (step == 5)
        {
            return 40;
        } else if (step == 6)
        {
            return 90;
        } else
        {
            return 200;
        }
    }

    /// <summary>
    /// Picks a random hull color and sets the armor color from it with brightness factor 0.55.
    /// Unlike randomiseMainColors, it does not refresh any colors afterwards.
    /// </summary>
    public void randomiseHullColor(GameObject ship)
    {
        ship.GetComponent<Structures>().structure[0].structureHullColor = GetComponent<ManagerEncounters>().returnRandomColor();
        ship.GetComponent<Structures>().structure[0].structureHullArmorColor = GetComponent<MouseUI>().adjustColorBrightness(ship.GetComponent<Structures>().structure[0].structureHullColor, 0.55f);
    }

    /// <summary>
    /// Randomises hull, armor, engine-thrust, shield-mode, engine and floor colors, then refreshes
    /// them all through resetColors.
    /// </summary>
    public void randomiseMainColors(GameObject ship)
    {
        if (ship.name == "EnemyShip")
        {
            print("************* RANDOMISE ENEMY COLORS");
        }
            ship.GetComponent<Structures>().structure[0].structureHullColor = GetComponent<ManagerEncounters>().returnRandomColor();
        // The armor color is the hull color at brightness factor 0.66 here, against 0.55 in
        // randomiseHullColor.
        ship.GetComponent<Structures>().structure[0].structureHullArmorColor = GetComponent<MouseUI>().adjustColorBrightness(ship.GetComponent<Structures>().structure[0].structureHullColor, 0.66f);
        ship.GetComponent<Structures>().structure[0].structureEngineThrustColor = GetComponent<ManagerEncounters>().returnRandomColor();
        ship.GetComponent<Structures>().structure[0].structureShieldModeColor = ship.GetComponent<Structures>().structure[0].structureEngineThrustColor;
        // Saturation is fixed at 0, so the engine color is a grey with value between 0.5 and 1,
        // and the floor color below a grey between 0.8 and 1.
        ship.GetComponent<Structures>().structure[0].structureEngineColor = Random.ColorHSV(0f, 1f, 0f, 0f, 0.5f, 1f);
        ship.GetComponent<Structures>().structure[0].structureFloorColor = Random.ColorHSV(0f, 1f, 0f, 0f, 0.8f, 1f);
        GetComponent<ManagerOptions>().resetColors(ship);
    }

    /// <summary>
    /// Flips the player ship's red-alert flag and shows the icon's child image in white when on or
    /// clear when off. It plays a click, and refreshes the alarm loop only when unpaused; resuming
    /// from pause refreshes it in pauseGame.
    /// </summary>
    public void toggleBattleStations()
    {
        if (TileMap.GetComponent<Structures>().structure[0].redAlert == true)
        {
            TileMap.GetComponent<Structures>().structure[0].redAlert = false;
            redAlert.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = Color.clear;
        } else
        {
            TileMap.GetComponent<Structures>().structure[0].redAlert = true;
            redAlert.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = Color.white;
        }
        GetComponent<ManagerAudio>().playSoundMouseClickButton();
        if (!paused)
        {
            GetComponent<ManagerAudio>().updateAlarmLoop();
        }
    }

    /// <summary>
    /// Grey and black alerts are mutually exclusive. Turning grey on first switches black off
    /// through toggleBlackAlert. That nested call takes only its off branch, so it never calls back
    /// here, but it plays its own click and alarm update too.
    /// </summary>
    public void toggleGreyAlert()
    {
        if (TileMap.GetComponent<Structures>().structure[0].greyAlert == true)
        {
            TileMap.GetComponent<Structures>().structure[0].greyAlert = false;
            greyAlert.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = Color.clear;
            print("toggleGreyAlert OFF");
        }
        else
        {
            if (TileMap.GetComponent<Structures>().structure[0].blackAlert == true)
            {
                toggleBlackAlert();
            }
            TileMap.GetComponent<Structures>().structure[0].greyAlert = true;
            greyAlert.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = Color.white;
            print("toggleGreyAlert ON");
        }
        GetComponent<ManagerAudio>().playSoundMouseClickButton();
        if (!paused)
        {
            GetComponent<ManagerAudio>().updateAlarmLoop();
        }
    }


    /// <summary>
    /// Mirror of toggleGreyAlert. Turning black on first switches grey off, and that nested call
    /// only takes its off branch.
    /// </summary>
    public void toggleBlackAlert()
    {
        if (TileMap.GetComponent<Structures>().structure[0].blackAlert == true)
        {
            TileMap.GetComponent<Structures>().structure[0].blackAlert = false;
            blackAlert.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = Color.clear;
        }
        else
        {
            if (TileMap.GetComponent<Structures>().structure[0].greyAlert == true)
            {
                toggleGreyAlert();
            }
            TileMap.GetComponent<Structures>().structure[0].blackAlert = true;
            blackAlert.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = Color.white;
        }
        GetComponent<ManagerAudio>().playSoundMouseClickButton();
        if (!paused)
        {
            GetComponent<ManagerAudio>().updateAlarmLoop();
        }
    }

    /// <summary>
    /// Turning auto-target off is always allowed and stops the player's auto-firing. Turning it on
    /// needs an active enemy ship and at least one weapon in allWeaponsList; if either is missing,
    /// it plays the error sound and the flag stays off. shootAtEnemy is called before the flag is
    /// set.
    /// </summary>
    public void toggleAutoTarget()
    {
        if (TileMap.GetComponent<Structures>().structure[0].autoTarget == true)
        {
            TileMap.GetComponent<Structures>().structure[0].autoTarget = false;
            autoTarget.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = Color.clear;
            GetComponent<ManagerEncounters>().stopAutoFiring(TileMap);
            GetComponent<ManagerAudio>().playSoundMouseClickButton();
        }
        else if (GetComponent<ManagerEncounters>().enemyShipActive && (TileMap.GetComponent<Structures>().structure[0].allWeaponsList.Count > 0))
        {
            print("*** activate tilemap auto target");
            GetComponent<ManagerAudio>().playSoundMouseClickButton();
            GetComponent<ManagerEncounters>().shootAtEnemy();
            TileMap.GetComponent<Structures>().structure[0].autoTarget = true;
            autoTarget.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = Color.white;
        }
        else
        {
            GetComponent<ManagerAudio>().playSoundMouseErrorButton();
        }
    }

    /// <summary>
    /// A jump goes ahead when canWarp allows it or enableWarpAnytime is set. In that case the warp
    /// counter goes to 0 and the warp bar resets before the jump is scheduled.
    /// </summary>
    public void executeJumpButton()
    {
        if (TileMap.GetComponent<Structures>().canWarp() || enableWarpAnytime)
        {
            GetComponent<ManagerAudio>().playSoundMouseSuccessButton();
            TileMap.GetComponent<Structures>().structure[0].warpCounter = 0f;
            TileMap.GetComponent<Structures>().resetWarpBar();
            StartCoroutine(warpDelay());
        }
        else
        {
            GetComponent<ManagerAudio>().playSoundMouseErrorButton();
        }
    }

    /// <summary>
    /// Waits in scaled time, so a jump started while paused does not run until the game resumes.
    /// </summary>
    IEnumerator warpDelay()
    {
        yield return new WaitForSeconds(0.01f);
        TileMap.GetComponent<Structures>().warpJumpPlayer();
    }
}
