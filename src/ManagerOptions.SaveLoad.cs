/*
 * Persists and restores game settings, control bindings and whole save slots through ES2,
 * addressing data as files under path with tag queries such as "GameSettings?tag=UIScale". The
 * save methods write fields of this component and its sibling managers, and
 * executeGameSettingsOnLoad reads the same tags back into ManagerAudio, MouseUI, ManagerMenu and
 * the main camera. Save slots are files named SaveData plus a number. saveGameIntoSlot writes ship
 * and world data there, and loadGameFromSlot rebuilds it, then runs executeLoadGameDefaultSettings
 * to restart timers, UI and music.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public partial class ManagerOptions : MonoBehaviour
{
    //SETTINGS
    public void executeGameSettingsOnLoad()
    {
        // Reads each stored setting back from the GameSettings file and applies it at once, so
        // every tag read here is expected to have been written by the matching save method further
        // down.
        print("Loading settings from global settings file");

        //AUDIO
        GetComponent<ManagerAudio>().volumeMaster = ES2.Load<float>(path + "GameSettings?tag=volumeMaster");
        GetComponent<ManagerAudio>().volumeMusic = ES2.Load<float>(path + "GameSettings?tag=volumeMusic");
        GetComponent<ManagerAudio>().volumeEffects = ES2.Load<float>(path + "GameSettings?tag=volumeEffects");
        GetComponent<ManagerAudio>().volumeMenu = ES2.Load<float>(path + "GameSettings?tag=volumeMenu");

        GetComponent<ManagerAudio>().volumePitch = ES2.Load<float>(path + "GameSettings?tag=volumePitch");
        GetComponent<ManagerAudio>().volumeMaxDistance = ES2.Load<float>(path + "GameSettings?tag=volumeMaxDistance");

        GetComponent<ManagerAudio>().volumeStereo = ES2.Load<float>(path + "GameSettings?tag=volumeStereo");
        GetComponent<ManagerAudio>().volumeSpatial = ES2.Load<float>(path + "GameSettings?tag=volumeSpatial");
        GetComponent<ManagerAudio>().volumeDoppler = ES2.Load<float>(path + "GameSettings?tag=volumeDoppler");
        // Called after all nine float levels are assigned, so the audio manager applies them
        // together; the menu sound indices below are set afterwards and are not part of this
        // update call.
        GetComponent<ManagerAudio>().updateAudioSettings();

        // Menu sound indices are ints stored under volumeMenu* tags; saveVolumeToGameSettings uses
        // the same tag names, so both sides must change together.
        GetComponent<ManagerAudio>().clickAudioIndex = ES2.Load<int>(path + "GameSettings?tag=volumeMenuClick");
        GetComponent<ManagerAudio>().enterAudioIndex = ES2.Load<int>(path + "GameSettings?tag=volumeMenuEnter");
        GetComponent<ManagerAudio>().errorAudioIndex = ES2.Load<int>(path + "GameSettings?tag=volumeMenuError");
        GetComponent<ManagerAudio>().successAudioIndex = ES2.Load<int>(path + "GameSettings?tag=volumeMenuSuccess");

        playAlarmSounds = ES2.Load<bool>(path + "GameSettings?tag=playAlarmSounds");

        //CONTROLS
        doubleTapTimeStep = ES2.Load<float>(path + "GameSettings?tag=doubleTapTimeStep");
        // The double-tap interval is kept both on this component and on the MouseUI of
        // DetectionPanel, so the loaded value is pushed across right away.
        DetectionPanel.GetComponent<MouseUI>().doubleTapTimeStep = doubleTapTimeStep;
        cameraDragSensitivity = ES2.Load<float>(path + "GameSettings?tag=cameraDragSensitivity");
        Camera.main.GetComponent<ManagerCamera>().dragSensitivity = cameraDragSensitivity;
        // The zoom-to-mouse flag is stored under the tag cameraZoomMode, the same tag
        // saveControlOptionsToGameSettings writes.
        cameraZoomToMouse = ES2.Load<bool>(path + "GameSettings?tag=cameraZoomMode");
        cameraZoomSensitivity = ES2.Load<float>(path + "GameSettings?tag=cameraZoomSensitivity");
        cameraZoomInvert = ES2.Load<bool>(path + "GameSettings?tag=cameraZoomInvert");

        //GAME
        tooltipEnable = ES2.Load<bool>(path + "GameSettings?tag=toolTipEnable");
        tooltipDelay = ES2.Load<float>(path + "GameSettings?tag=toolTipDelay");
        DetectionPanel.GetComponent<MouseUI>().toolTipDelay = tooltipDelay;
        panelTransparency = ES2.Load<float>(path + "GameSettings?tag=panelTransparency");

        accentColorIndex = ES2.Load<int>(path + "GameSettings?tag=accentColorIndex");
        // The stored index selects the colour from ManagerMenu.menuAccentColors, e.g. a stored 2
        // picks the third entry; this component and ManagerMenu both get the colour, and
        // ManagerMenu also keeps the index, which is what saveGameOptionsToGameSettings writes
        // back.
        accentColor = GetComponent<ManagerMenu>().menuAccentColors[accentColorIndex];
        GetComponent<ManagerMenu>().accentColor = GetComponent<ManagerMenu>().menuAccentColors[accentColorIndex];
        GetComponent<ManagerMenu>().menuAccentColorIndex = accentColorIndex;
        GetComponent<ManagerMenu>().notificationColorIndex = ES2.Load<int>(path + "GameSettings?tag=notificationColor");

        UIScale = ES2.Load<float>(path + "GameSettings?tag=UIScale");
        // The loaded scale goes straight to setUIScale rather than waiting for a separate apply
        // step.
        GetComponent<MouseUI>().setUIScale(UIScale);

        // Each panel's maximum count is assigned before its height update, so the height is
        // recomputed from the new count; the string argument is a label passed with the call.
        GetComponent<MouseUI>().crewPanelMaxCount = ES2.Load<int>(path + "GameSettings?tag=crewPanelMaxCount");
        GetComponent<MouseUI>().updateCrewPanelHeight("On execute global settings");

        GetComponent<MouseUI>().taskPanelMaxCount = ES2.Load<int>(path + "GameSettings?tag=taskPanelMaxCount");
        GetComponent<MouseUI>().updateTaskPanelHeight("On execute global settings");

        GetComponent<MouseUI>().structurePanelMaxCount = ES2.Load<int>(path + "GameSettings?tag=structurePanelMaxCount");
        GetComponent<MouseUI>().updateStructurePanelHeight("On execute global settings");

        GetComponent<MouseUI>().notificationPanelMaxCount = ES2.Load<int>(path + "GameSettings?tag=notificationPanelMaxCount");
        GetComponent<MouseUI>().updateNotificationPanelHeight("On execute global settings");


        //VIDEO
        videoWindowed = ES2.Load<bool>(path + "GameSettings?tag=videoWindowed");

        // A resolution of 0 on either axis counts as no stored resolution: the fullscreen branch
        // below only calls SetResolution when both values are non-zero.
        resX = ES2.Load<int>(path + "GameSettings?tag=videoResX");
        resY = ES2.Load<int>(path + "GameSettings?tag=videoResY");

        videoVSYNC = ES2.Load<bool>(path + "GameSettings?tag=videoVSYNC");
        videoMaxFPS = ES2.Load<int>(path + "GameSettings?tag=videoMaxFPS");


        // In windowed mode the stored resolution is not applied; only the fullscreen flag is
        // switched off.
        if (!videoWindowed)
        {
            Screen.fullScreen = true;
            if (resX != 0 && resY != 0)
            {
                Screen.SetResolution(resX, resY, true);
            }
        }
        else
        {
            Screen.fullScreen = false;
        }
        // vSyncCount 1 waits for one display refresh per frame, 0 turns vertical sync off.
        if (videoVSYNC)
        {
            QualitySettings.vSyncCount = 1;
        }
        else
        {
            QualitySettings.vSyncCount = 0;
        }

        //LANGUAGES
        Language = ES2.Load<string>(path + "GameSettings?tag=language");

    }
    /// <summary>
    /// Ties the GameControls file to masterSettingsVersion: if the stored version tag is missing or
    /// differs, the whole file is deleted, and the next block then rebuilds it with the current
    /// version, default key bindings and the current double-tap interval. Example: a stored 3 with
    /// masterSettingsVersion 4 deletes and rebuilds; a stored 4 leaves the file untouched.
    /// </summary>
    public void setupControlSettings()
    {
        if ((ES2.Exists(path + "GameControls?tag=masterSettingsVersion") && ES2.Load<int>(path + "GameControls?tag=masterSettingsVersion") != masterSettingsVersion) || (!ES2.Exists(path + "GameControls?tag=masterSettingsVersion")))
        {
            print("Control settings do not match master index: Resetting");
            ES2.Delete(path + "GameControls");
        }

        // Reached both after the reset above and on a first run where no file exists yet.
        if (!ES2.Exists(path + "GameControls"))
        {
            print("GameControls: Creating new file");
            // The version is written first so a later call with the same masterSettingsVersion
            // finds a match and keeps the user's bindings.
            ES2.Save(masterSettingsVersion, path + "GameControls?tag=masterSettingsVersion");
            setDefaultKeys();
            ES2.Save(keyBinds, path + "GameControls?tag=keyBinds");
            ES2.Save(doubleTapTimeStep, path + "GameControls?tag=doubleTapTimeStep");
            DetectionPanel.GetComponent<MouseUI>().doubleTapTimeStep = doubleTapTimeStep;
        }
    }
    /// <summary>
    /// Deletes GameControls when present and relies on setupControlSettings to recreate it, since
    /// that method rebuilds the file whenever it is absent.
    /// </summary>
    public void resetControlSettings()
    {
        if (ES2.Exists(path + "GameControls"))
        {
            print("GameControls: Currently exist");
            ES2.Delete(path + "GameControls");
        }
        else
        {
            print("GameControls does not exist to reset");
        }
        setupControlSettings();
    }
    /// <summary>
    /// setDefaultKeys runs first so keyBinds holds its values, then each loaded entry replaces the
    /// one at the same index. Positions past the loaded count keep the values from setDefaultKeys,
    /// e.g. 20 stored entries over 24 bindings overwrite indices 0 to 19 and leave 20 to 23 as they
    /// were.
    /// </summary>
    public void executeControlSettingsOnLoad()
    {
        print("Loading settings from controls file");
        setDefaultKeys();
        keyBindsTemp.Clear();
        keyBindsTemp = ES2.LoadList<KeyCode>(path + "GameControls?tag=keyBinds");
        for (int n = 0; n <= keyBindsTemp.Count - 1; n++)
            keyBinds[n] = keyBindsTemp[n];
    }
    /// <summary>
    /// Writes the audio manager's current levels and menu sound indices under the same tags
    /// executeGameSettingsOnLoad reads, plus playAlarmSounds.
    /// </summary>
    public void saveVolumeToGameSettings()
    {
        print("Save volume values to global settings file");
        ES2.Save(GetComponent<ManagerAudio>().volumeMaster, path + "GameSettings?tag=volumeMaster");
        ES2.Save(GetComponent<ManagerAudio>().volumeEffects, path + "GameSettings?tag=volumeEffects");
        ES2.Save(GetComponent<ManagerAudio>().volumeMenu, path + "GameSettings?tag=volumeMenu");
        ES2.Save(GetComponent<ManagerAudio>().volumeMusic, path + "GameSettings?tag=volumeMusic");

        ES2.Save(GetComponent<ManagerAudio>().volumePitch, path + "GameSettings?tag=volumePitch");
        ES2.Save(GetComponent<ManagerAudio>().volumeMaxDistance, path + "GameSettings?tag=volumeMaxDistance");

        ES2.Save(GetComponent<ManagerAudio>().volumeStereo, path + "GameSettings?tag=volumeStereo");
        ES2.Save(GetComponent<ManagerAudio>().volumeSpatial, path + "GameSettings?tag=volumeSpatial");
        ES2.Save(GetComponent<ManagerAudio>().volumeDoppler, path + "GameSettings?tag=volumeDoppler");

        ES2.Save(GetComponent<ManagerAudio>().clickAudioIndex, path + "GameSettings?tag=volumeMenuClick");
        ES2.Save(GetComponent<ManagerAudio>().enterAudioIndex, path + "GameSettings?tag=volumeMenuEnter");
        ES2.Save(GetComponent<ManagerAudio>().errorAudioIndex, path + "GameSettings?tag=volumeMenuError");
        ES2.Save(GetComponent<ManagerAudio>().successAudioIndex, path + "GameSettings?tag=volumeMenuSuccess");

        ES2.Save(playAlarmSounds, path + "GameSettings?tag=playAlarmSounds");
    }
    /// <summary>
    /// Besides saving, this pushes drag sensitivity to the camera and the double-tap interval to
    /// the DetectionPanel MouseUI so the change applies without reloading; key bindings go to the
    /// GameControls file and the rest to GameSettings.
    /// </summary>
    public void saveControlOptionsToGameSettings()
    {
        print("Save control options to global settings file");
        //PLAYER SETTINGS
        ES2.Save(cameraDragSensitivity, path + "GameSettings?tag=cameraDragSensitivity");
        Camera.main.GetComponent<ManagerCamera>().dragSensitivity = cameraDragSensitivity;
        ES2.Save(cameraZoomSensitivity, path + "GameSettings?tag=cameraZoomSensitivity");
        ES2.Save(cameraZoomToMouse, path + "GameSettings?tag=cameraZoomMode");
        ES2.Save(cameraZoomInvert, path + "GameSettings?tag=cameraZoomInvert");
        ES2.Save(keyBinds, path + "GameControls?tag=keyBinds");
        // On load, doubleTapTimeStep is read from this GameSettings tag, not from the copy
        // setupControlSettings writes into GameControls.
        ES2.Save(doubleTapTimeStep, path + "GameSettings?tag=doubleTapTimeStep");
        DetectionPanel.GetComponent<MouseUI>().doubleTapTimeStep = doubleTapTimeStep;
    }
    /// <summary>
    /// Saves UI options and refreshes the affected panels in the same pass; the accent and
    /// notification colours are saved from ManagerMenu's indices, not from this component's
    /// accentColorIndex field.
    /// </summary>
    public void saveGameOptionsToGameSettings()
    {
        print("Save game options to global settings file");
        ES2.Save(tooltipDelay, path + "GameSettings?tag=toolTipDelay");
        ES2.Save(tooltipEnable, path + "GameSettings?tag=toolTipEnable");

        ES2.Save(panelTransparency, path + "GameSettings?tag=panelTransparency");
        // Panel backgrounds are refreshed right after the transparency is stored so the new value
        // shows at once.
        GetComponent<MouseUI>().updatePanelBackgrounds(false);

        ES2.Save(GetComponent<MouseUI>().crewPanelMaxCount, path + "GameSettings?tag=crewPanelMaxCount");
        GetComponent<MouseUI>().updateCrewPanelHeight("On save game options");

        ES2.Save(GetComponent<MouseUI>().taskPanelMaxCount, path + "GameSettings?tag=taskPanelMaxCount");
        GetComponent<MouseUI>().updateTaskPanelHeight("On save game options");

        ES2.Save(GetComponent<MouseUI>().structurePanelMaxCount, path + "GameSettings?tag=structurePanelMaxCount");
        GetComponent<MouseUI>().updateStructurePanelHeight("On save game options");

        ES2.Save(GetComponent<MouseUI>().notificationPanelMaxCount, path + "GameSettings?tag=notificationPanelMaxCount");
        GetComponent<MouseUI>().updateNotificationPanelHeight("On save game options");
        ES2.Save(UIScale, path + "GameSettings?tag=UIScale");
        ES2.Save(GetComponent<ManagerMenu>().menuAccentColorIndex, path + "GameSettings?tag=accentColorIndex");
        ES2.Save(GetComponent<ManagerMenu>().notificationColorIndex, path + "GameSettings?tag=notificationColor");
        ES2.Save(Language, path + "GameSettings?tag=language");
        DetectionPanel.GetComponent<MouseUI>().toolTipDelay = tooltipDelay;
    }
    /// <summary>
    /// Only stores the video values; nothing is applied to the screen here, that happens in
    /// executeGameSettingsOnLoad.
    /// </summary>
    public void saveVideoOptionsToGameSettings()
    {
        print("Save video options to global settings file");
        ES2.Save(videoWindowed, path + "GameSettings?tag=videoWindowed");
        ES2.Save(resX, path + "GameSettings?tag=videoResX");
        ES2.Save(resY, path + "GameSettings?tag=videoResY");
        ES2.Save(videoVSYNC, path + "GameSettings?tag=videoVSYNC");
        ES2.Save(videoMaxFPS, path + "GameSettings?tag=videoMaxFPS");
    }



    //GAMESAVE
    public int returnLastSavedGame()
    {
        // Returns the slot stored under recentSave, which saveGameIntoSlot writes last; 0 is
        // returned when there is no GameSettings file at all.
        if (ES2.Exists(path + "GameSettings"))
        {
            return ES2.Load<int>(path + "GameSettings?tag=recentSave");
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// Writes one full save slot into the file SaveData plus the slot number, e.g. slot 3 goes to
    /// SaveData3. The setup*DataForSaving calls run first because they fill the crew, asteroid,
    /// planet, star and projectile save arrays that the ES2.Save calls below write out.
    /// </summary>
    public void saveGameIntoSlot(int saveSlot)
    {
        // This version tag is what isSaveSlotCorrectVersion compares against masterSaveVersion.
        ES2.Save(masterSaveVersion, path + "SaveData" + saveSlot + "?tag=masterSaveVersion");
        setupCrewDataForSaving(TileMap);
        setupCrewDataForSaving(EnemyShip);
        setupAsteroidDataForSaving();
        setupPlanetDataForSaving();
        setupStarDataForSaving();
        setupProjectileDataForSaving();
        // Elapsed level time and the encounter counters are copied into structure[0] so they are
        // stored inside the structure arrays rather than under tags of their own.
        TileMap.GetComponent<Structures>().structure[0].saveFixedTime = Time.timeSinceLevelLoad;
        EnemyShip.GetComponent<Structures>().structure[0].saveFixedTime = Time.timeSinceLevelLoad;
        EnemyShip.GetComponent<Structures>().structure[0].enemyActionsCounter = GetComponent<ManagerEncounters>().enemyActionsCounter;
        EnemyShip.GetComponent<Structures>().structure[0].enemyEscapeCounter = GetComponent<ManagerEncounters>().enemyEscapeCounter;
        EnemyShip.GetComponent<Structures>().structure[0].enemyScanCounter = GetComponent<ManagerEncounters>().enemyScanCounter;

        // The upper-cased ship name and the date are also saved as separate tags so
        // returnSaveSlotNameAndDate can describe a slot without loading the structure arrays.
        ES2.Save(TileMap.GetComponent<Structures>().structure[0].shipName.ToUpper(), path + "SaveData" + saveSlot + "?tag=saveShipName");
        TileMap.GetComponent<Structures>().structure[0].saveDateTime = System.DateTime.Now.ToString();
        EnemyShip.GetComponent<Structures>().structure[0].saveDateTime = System.DateTime.Now.ToString();
        ES2.Save(TileMap.GetComponent<Structures>().structure[0].saveDateTime, path + "SaveData" + saveSlot + "?tag=saveDateTime");

        // Camera position, background position and orthographic zoom are stored on the player
        // structure so the view can be restored from the save.
        TileMap.GetComponent<Structures>().structure[0].numberOfRemainingAsteroidsToSpawn = GetComponent<ManagerEncounters>().numberOfRemainingAsteroidsToSpawn;
        TileMap.GetComponent<Structures>().structure[0].cameraPosition = shipCameras.transform.position;
        TileMap.GetComponent<Structures>().structure[0].cameraBackgroundPosition = camBackground.transform.position;
        TileMap.GetComponent<Structures>().structure[0].cameraZoom = Camera.main.orthographicSize;

        // A null enemy ship name is replaced with "Empty" before the enemy structure array is
        // written.
        if (EnemyShip.GetComponent<Structures>().structure[0].shipName == null)
        {
            EnemyShip.GetComponent<Structures>().structure[0].shipName = "Empty";
        }

        ES2.Save(
            TileMap.GetComponent<Structures>().structure,
            path + "SaveData" + saveSlot + "?tag=playerStructures");
        ES2.Save(TileMap.GetComponent<Tiles>().tiles, path + "SaveData" + saveSlot + "?tag=playerTiles");
        ES2.Save(TileMap.GetComponent<Crew>().crewSaveData, path + "SaveData" + saveSlot + "?tag=playerCrew");
        ES2.Save(asteroidSaveData, path + "SaveData" + saveSlot + "?tag=asteroidData");
        ES2.Save(planetSaveData, path + "SaveData" + saveSlot + "?tag=planetData");
        ES2.Save(starSaveData, path + "SaveData" + saveSlot + "?tag=starData");
        ES2.Save(projectileSaveData, path + "SaveData" + saveSlot + "?tag=projectileData");

        ES2.Save(
            EnemyShip.GetComponent<Structures>().structure,
            path + "SaveData" + saveSlot + "?tag=enemyStructures");
        ES2.Save(EnemyShip.GetComponent<Tiles>().tiles, path + "SaveData" + saveSlot + "?tag=enemyTiles");
        ES2.Save(EnemyShip.GetComponent<Crew>().crewSaveData, path + "SaveData" + saveSlot + "?tag=enemyCrew");

        // Written after all slot data, so returnLastSavedGame only points at this slot once its
        // data has been written.
        ES2.Save(saveSlot, path + "GameSettings?tag=recentSave");
    }
    /// <summary>
    /// Builds the starter slot from the current ships, with the player's seed stage and saved time
    /// reset to 0 first. Only the structure and tile arrays of both ships are written, with no
    /// crew, world objects, version, name or date tags, so loadGameFromSlot skips its optional
    /// branches for this slot.
    /// </summary>
    public void savePlayerIntoStarterSlot()
    {
        print("Saving the player into starter slot: " + (starterSlotNumber));


        TileMap.GetComponent<Structures>().structure[0].seedStage = 0;
        TileMap.GetComponent<Structures>().structure[0].saveFixedTime = 0;
        TileMap.GetComponent<Structures>().structure[0].saveDateTime = System.DateTime.Now.ToString();
        EnemyShip.GetComponent<Structures>().structure[0].saveDateTime = System.DateTime.Now.ToString();

        if (EnemyShip.GetComponent<Structures>().structure[0].shipName == null)
        {
            EnemyShip.GetComponent<Structures>().structure[0].shipName = "Empty";
        }
        ES2.Save(
            TileMap.GetComponent<Structures>().structure,
            path + "SaveData" + starterSlotNumber + "?tag=playerStructures");
        ES2.Save(TileMap.GetComponent<Tiles>().tiles, path + "SaveData" + starterSlotNumber + "?tag=playerTiles");
        ES2.Save(
            EnemyShip.GetComponent<Structures>().structure,
            path + "SaveData" + starterSlotNumber + "?tag=enemyStructures");
        ES2.Save(EnemyShip.GetComponent<Tiles>().tiles, path + "SaveData" + starterSlotNumber + "?tag=enemyTiles");

    }
    /// <summary>
    /// Only logs when the slot file is missing. Structures and tiles of both ships are loaded
    /// unconditionally, while crew, asteroid, planet, star and projectile data are each loaded only
    /// if their tag exists, so slots without them, such as the starter slot, still load. After the
    /// data is restored, executeLoadGameDefaultSettings and the colour import run, then any
    /// remaining asteroid spawns resume.
    /// </summary>
    public void loadGameFromSlot(int saveSlot)
    {
        if (ES2.Exists(path + "SaveData" + saveSlot))
        {
            //PLAYER LOAD
            TileMap.GetComponent<Structures>().structure = ES2.LoadArray<StructureInfo>(path + "SaveData" + saveSlot + "?tag=playerStructures");
            TileMap.GetComponent<Tiles>().tiles = ES2.Load2DArray<TileInfo>(path + "SaveData" + saveSlot + "?tag=playerTiles");
            // Tile data is applied right after the structure array is assigned, and player crew
            // are created only afterwards, once the tiles are in place.
            setTileDataWithoutUpdating(TileMap, 0, false);

            if (ES2.Exists(path + "SaveData" + saveSlot + "?tag=playerCrew"))
            {
                TileMap.GetComponent<Crew>().crewSaveData = ES2.LoadArray<CrewInfo>(path + "SaveData" + saveSlot + "?tag=playerCrew");
                executeCrewCreationAfterLoadingData(TileMap);
            }

            EnemyShip.GetComponent<Structures>().structure = ES2.LoadArray<StructureInfo>(path + "SaveData" + saveSlot + "?tag=enemyStructures");
            EnemyShip.GetComponent<Tiles>().tiles = ES2.Load2DArray<TileInfo>(path + "SaveData" + saveSlot + "?tag=enemyTiles");
            // The enemy ship's x and z come from the saved warped location, while its current y is
            // kept.
            EnemyShip.transform.position = new Vector3(
                EnemyShip.GetComponent<Structures>().structure[0].warpedLocationX,
               EnemyShip.transform.position.y,
                EnemyShip.GetComponent<Structures>().structure[0].warpedLocationY);
            setTileDataWithoutUpdating(EnemyShip, 0, false);
            if (ES2.Exists(path + "SaveData" + saveSlot + "?tag=enemyCrew"))
            {
                EnemyShip.GetComponent<Crew>().crewSaveData = ES2.LoadArray<CrewInfo>(path + "SaveData" + saveSlot + "?tag=enemyCrew");
                executeCrewCreationAfterLoadingData(EnemyShip);

                // Tiles below their maximum HP get their texture refreshed so damage from the save
                // is visible; this loop only runs when enemy crew data exists.
                foreach (Vector2 xy in EnemyShip.GetComponent<Structures>().structure[0].allTilesList)
                {
                    if (EnemyShip.GetComponent<Tiles>().tiles[(int)xy.x, (int)xy.y].tileHP < EnemyShip.GetComponent<Tiles>().tiles[(int)xy.x, (int)xy.y].tileHPMax)
                    {
                        EnemyShip.GetComponent<Tiles>().updateTexture((int)xy.x, (int)xy.y, false, "WTF");
                    }
                }
            }
            // An enemy with no tiles is treated as absent: both encounter flags are cleared
            // instead of calling shipLoaded, and executeLoadGameDefaultSettings later reads
            // enemyShipActive to decide whether to show the target panel.
            if (EnemyShip.GetComponent<Structures>().structure[0].allTilesList.Count > 0)
            {
                GetComponent<ManagerEncounters>().shipLoaded(true);
            }
            else
            {
                GetComponent<ManagerEncounters>().enemyShipActive = false;
                GetComponent<ManagerEncounters>().enemyShipWarping = false;
            }

            if (ES2.Exists(path + "SaveData" + saveSlot + "?tag=asteroidData"))
            {
                asteroidSaveData = ES2.LoadArray<AsteroidInfo>(path + "SaveData" + saveSlot + "?tag=asteroidData");
                executeAsteroidCreationAfterLoadingData();
            }
            if (ES2.Exists(path + "SaveData" + saveSlot + "?tag=planetData"))
            {
                planetSaveData = ES2.LoadArray<PlanetInfo>(path + "SaveData" + saveSlot + "?tag=planetData");
                executePlanetCreationAfterLoadingData();
            }
            if (ES2.Exists(path + "SaveData" + saveSlot + "?tag=starData"))
            {
                starSaveData = ES2.LoadArray<StarInfo>(path + "SaveData" + saveSlot + "?tag=starData");
                executeStarCreationAfterLoadingData();
            }
            if (ES2.Exists(path + "SaveData" + saveSlot + "?tag=projectileData"))
            {
                projectileSaveData = ES2.LoadArray<ProjectileInfo>(path + "SaveData" + saveSlot + "?tag=projectileData");
                executeProjectileCreationAfterLoadingData();
            }
        



        executeLoadGameDefaultSettings();
        importColorPresetValues(TileMap);

        // seedAsteroidStage indexes both seedAsteroidType and seedAsteroidOffset, so a stage of 1
        // uses the second entry of each to rebuild the field with the saved number of remaining
        // asteroids.
        if (TileMap.GetComponent<Structures>().structure[0].numberOfRemainingAsteroidsToSpawn > 0)
            {
                GetComponent<ManagerEncounters>().createAsteroidField(
                    TileMap.GetComponent<Structures>().structure[0].seedAsteroidType[TileMap.GetComponent<Structures>().structure[0].seedAsteroidStage],
                    TileMap.GetComponent<Structures>().structure[0].seedAsteroidOffset[TileMap.GetComponent<Structures>().structure[0].seedAsteroidStage], GetComponent<ManagerEncounters>().returnDefaultAsteroidSpawnHeight(),
                   TileMap.GetComponent<Structures>().structure[0].numberOfRemainingAsteroidsToSpawn);
            }
            GetComponent<MouseUI>().showHeader();
            // The camera is positioned from the save only for slots below 20.
            if (saveSlot < 20)
            {
                GetComponent<MouseUI>().positionCameraFromSave();
            }
        }
        else
        {
            print("No data to load from slot: " + saveSlot + ", toggle main menu??");
        }
    }
    /// <summary>
    /// Checks only that the slot file exists, not its version; isSaveSlotCorrectVersion covers
    /// that.
    /// </summary>
    public bool doesSaveSlotExist(int slot)
    {
        if (ES2.Exists(path + "SaveData" + slot))
            return true;
        else
            return false;
    }
    /// <summary>
    /// True only when the slot has a masterSaveVersion tag equal to the current masterSaveVersion;
    /// a missing tag or any other value gives false.
    /// </summary>
    public bool isSaveSlotCorrectVersion(int slot)
    {
        if (ES2.Exists(path + "SaveData" + slot + "?tag=masterSaveVersion"))
            if (ES2.Load<int>(path + "SaveData" + slot + "?tag=masterSaveVersion") == masterSaveVersion)
                return true;
            else
                return false;
        else
            return false;
    }
    /// <summary>
    /// Joins the saved upper-cased ship name and the date string with " - "; a missing slot gives
    /// an empty string.
    /// </summary>
    public string returnSaveSlotNameAndDate(int slot)
    {
        if (ES2.Exists(path + "SaveData" + slot))
        {
            return ES2.Load<string>(path + "SaveData" + slot + "?tag=saveShipName") + " - " + ES2.Load<string>(path + "SaveData" + slot + "?tag=saveDateTime");
        }
        else
        {
            print("No save data for slot " + slot + " to return name and date");
            return string.Empty;
        }
    }
    /// <summary>
    /// Starts a new game: seeds are created first, then the ship comes either from the starter
    /// slot, when loadStartership is set and its file exists, or from the Default component's
    /// colours and tiles followed by a full refresh of textures and HP. Both paths then share the
    /// naming, research and UI setup below.
    /// </summary>
    public void loadDefaultPlayerShip()
    {
        GetComponent<ManagerEncounters>().createSeeds();
        bool loadingStarterSlot = loadStartership && ES2.Exists(path + "SaveData" + starterSlotNumber);
        if (loadingStarterSlot)
        {
            print("loading starter load");
            loadGameFromSlot(starterSlotNumber);
            // A loaded starter ship gets a random hull colour, and its colours are reset to match
            // it.
            TileMap.GetComponent<Structures>().structure[0].structureHullColor = GetComponent<ManagerEncounters>().returnRandomColor();
            GetComponent<ManagerOptions>().resetColors(TileMap);
        }
        else
        {
            print("loading default from script");
            GetComponent<Default>().loadDefaultColors(TileMap);
            GetComponent<Default>().loadBuildDefaultTiles(TileMap);
            TileMap.GetComponent<Structures>().updateAllStructureTextures();
            TileMap.GetComponent<Tiles>().updateTileMesh("All");
            // Maximum armour and structure HP are recomputed before each current value is set from
            // its base amount.
            TileMap.GetComponent<Structures>().updateShieldHP(0);
            TileMap.GetComponent<Structures>().updateArmorMaxHP();
            TileMap.GetComponent<Structures>().updateArmorHP(TileMap.GetComponent<Structures>().baseArmorHP);
            TileMap.GetComponent<Structures>().updateStructureMaxHP();
            TileMap.GetComponent<Structures>().updateStructureHP(TileMap.GetComponent<Structures>().returnBaseStructureHP());
            TileMap.GetComponent<Structures>().updateStructureBoostText(0);
            
         }
            DetectionPanel.GetComponent<MouseUI>().resetMenuColors();
            // The player ship's name is taken from languageList, so it follows the current
            // language.
            TileMap.GetComponent<Structures>().structure[0].shipName = GetComponent<ManagerOptions>().languageList[807];
            TileMap.GetComponent<Structures>().updateShipName();
            // Research type and enemy strategy are reset on both ships, so values carried in from
            // a loaded starter slot are overwritten.
            TileMap.GetComponent<Structures>().structure[0].researchType = "Engineering";
            EnemyShip.GetComponent<Structures>().structure[0].researchType = "Engineering";
            TileMap.GetComponent<Structures>().structure[0].enemyTargetStrategy = string.Empty;
            EnemyShip.GetComponent<Structures>().structure[0].enemyTargetStrategy = string.Empty;
            TileMap.GetComponent<Structures>().structure[0].researchEngineeringPoints = 0;
        // The starter path already ran executeLoadGameDefaultSettings inside loadGameFromSlot, so
        // it only runs here when the default ship was built instead.
        if (!loadingStarterSlot)
        {
            executeLoadGameDefaultSettings();
        }
            GetComponent<MouseUI>().togglePauseIconColors();
      
            GetComponent<MouseUI>().showHeader();


        GetComponent<MouseUI>().updateJobsPanel();
        // Starter resources are loaded through a coroutine rather than directly.
        StartCoroutine(loadDefaultResources());

        

    }
    /// <summary>
    /// Yields once, so loadDefaultStarterResources runs on a later frame, after
    /// loadDefaultPlayerShip and everything it called have finished.
    /// </summary>
    IEnumerator loadDefaultResources()
    {
        yield return 0;
        GetComponent<ManagerResources>().loadDefaultStarterResources();
    }
    /// <summary>
    /// Resets per-game state for both new and loaded games: fast-forward is turned off and the time
    /// scale returned to 1, colours, heat, timers, stars and music are started, and the gameLoaded
    /// flags on the camera, MouseTile and both MouseUI components are set. loadGameFromSlot calls
    /// it, and loadDefaultPlayerShip calls it only when the starter slot was not loaded.
    /// </summary>
    void executeLoadGameDefaultSettings()
    {
        //SETTINGS THAT NEED TO BE SET EACH TIME A NEW GAME HAPPENS
        fastForward = false;
        Time.timeScale = 1.0f;

        resetColors(TileMap);
        GetComponent<MouseUI>().setupColorSelectionList();

        
        TileMap.GetComponent<Structures>().updateHeatMaxHP();
        EnemyShip.GetComponent<Structures>().updateHeatMaxHP();
        TileMap.GetComponent<Structures>().startHeatCoolDown();
        GetComponent<ManagerResources>().updateResourcePanel(TileMap);
        GetComponent<MouseUI>().updateControlGroupIconColors(0, true);
        GetComponent<ManagerEncounters>().startTimers();
        GetComponent<ManagerEncounters>().activateEncounterTimer();
        GetComponent<ManagerParticles>().createStars();
        // The background mask is set to an opaque, almost black colour.
        Camera.main.GetComponent<ManagerCamera>().setBackgroundMask(new Color(0.01f, 0.01f, 0.01f, 1.0f));
        GetComponent<ManagerMenu>().aGameHasBeenLoaded = true;
        Camera.main.GetComponent<ManagerCamera>().gameLoadedActivateCameraStuff = true;
        TileMap.GetComponent<MouseTile>().gameLoadedActivateMouseTileStuff = true;
        GetComponent<MouseUI>().gameLoadedActivateMouseUIStuff = true;
        DetectionPanel.GetComponent<MouseUI>().gameLoadedActivateMouseUIStuff = true;

        TileMap.GetComponent<Structures>().updateAccuracy("On start");
        TileMap.GetComponent<Structures>().updateEvade("On start");
        TileMap.GetComponent<Structures>().updateRadar("On start");
        TileMap.GetComponent<Structures>().updateMiningLength();
        TileMap.GetComponent<Structures>().updateShieldBoostText("On start");
        TileMap.GetComponent<Structures>().updateArmorBoostText("On start");
        TileMap.GetComponent<Structures>().updateHeatVentAmount("On start");
        TileMap.GetComponent<Structures>().updateStructureBoostText(0);
        GetComponent<MouseUI>().updateResearchPanel();
        TileMap.GetComponent<Tiles>().createTaskInfoPanels();
        TileMap.GetComponent<Tiles>().updateTaskPanelTotals();
        // The target panel is shown only when the enemy ship is active, which loadGameFromSlot
        // sets from the saved enemy tiles.
        if (GetComponent<ManagerEncounters>().enemyShipActive)
            GetComponent<MouseUI>().toggleTargetPanel(true, "toggle from load game and ship active");

        TileMap.GetComponent<Structures>().updateShipName();
        GetComponent<ManagerAudio>().startBackgroundMusic();

        GetComponent<MouseUI>().togglePauseIconColors();
        GetComponent<MouseUI>().checkShipActionStatus();
    }


    //DELETE SHIPS
    public void deleteGameSlot(int saveSlot)
    {
        // Deletes the whole slot file, with every tag in it, only if the file exists.
        if (ES2.Exists(path + "SaveData" + saveSlot))
        {
            print("data exists to delete " + saveSlot);
            ES2.Delete(path + "SaveData" + saveSlot);
        }
    }
    public void deleteShipData()
    {
        // ShipData holds every enemy slot written by savePlayerIntoEnemySlot, so this removes all
        // of them at once.
        if (ES2.Exists(path + "ShipData"))
        {
            print("shipData exists to delete");
            ES2.Delete(path + "ShipData");
        }
    }
    public void deleteStarter()
    {
        // Removes the file SaveData100 when it is present.
        if (ES2.Exists(path + "SaveData100"))
        {
            print("starter exists to delete");
            ES2.Delete(path + "SaveData100");
        }
    }
    //FULL SHIP DATA
    public void savePlayerIntoEnemySlot()
    {
        // Returns without writing anything when checkShipForShipDataSave gives false.
        if (!checkShipForShipDataSave())
        {
            return;
        }
        else
        {
            print("Saving TileMap to enemy save slot " + enemyDataSlotNumber);
             TileMap.GetComponent<Structures>().structure[0].saveDateTime = System.DateTime.Now.ToString();
             // The slot number is appended to the tag names, so each enemy slot is its own pair of
             // tags in the one ShipData file; e.g. slot 5 writes enemyStructures5 and enemyTiles5.
             TileMap.GetComponent<Structures>().setEnemyShipSaveDataMasterIndex(enemyDataSlotSize);
             ES2.Save(
                 TileMap.GetComponent<Structures>().structure, 
                 path + "ShipData?tag=enemyStructures" + enemyDataSlotNumber);
             ES2.Save(TileMap.GetComponent<Tiles>().tiles, 
                 path + "ShipData?tag=enemyTiles" + enemyDataSlotNumber);
        }
    }

}
