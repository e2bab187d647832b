/*
 * Moves color settings between ES2 save files and the game. The import reads one Colors file tag
 * by tag into the first entry of the TileMap's Structures component. It then refreshes the menu,
 * the ship and the color selection buttons from those new values. A second file, GameColorsMenu,
 * holds two parallel lists of planet and nebula colors; they are appended to in pairs, read back
 * as whole lists and counted. Game over is handled here too: it sets the flag, opens the game over
 * screen and may tell an active enemy ship to leave.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public partial class ManagerOptions : MonoBehaviour 
{
    #region Colors
    /// <summary>
    /// Needs path and TileMap to be set, and TileMap must carry a Structures component with at
    /// least one entry, since every color goes into structure[0]. Each load uses the same Colors
    /// file with a tag, usually named after its field, so whatever writes that file must use the
    /// same tags. The ship and buttons are not refreshed until every tag has been loaded, and the
    /// refresh steps at the end work from the values already stored in structure[0].
    /// </summary>
    public void importColorsToFile() 
    {
        // Only the file's presence is checked here, not each tag inside it. When the file is
        // missing, no color is touched and only the error sound plays.
        if (ES2.Exists(path + "Colors"))
        {
            //Play Save Sound
            GetComponent<ManagerAudio>().playSoundMouseSuccessButton();

            //ship components
            TileMap.GetComponent<Structures>().structure[0].structureConstructionColor = ES2.Load<Color>(path + "Colors?tag=structureConstructionColor");
            TileMap.GetComponent<Structures>().structure[0].structureHullColor = ES2.Load<Color>(path + "Colors?tag=structureHullColor");
            TileMap.GetComponent<Structures>().structure[0].structureHullArmorColor = ES2.Load<Color>(path + "Colors?tag=structureHullArmorColor");
            TileMap.GetComponent<Structures>().structure[0].structureHullExteriorColor = ES2.Load<Color>(path + "Colors?tag=structureHullExteriorColor");
            TileMap.GetComponent<Structures>().structure[0].structureFloorColor = ES2.Load<Color>(path + "Colors?tag=structureFloorColor");
            TileMap.GetComponent<Structures>().structure[0].structureLeakColor = ES2.Load<Color>(path + "Colors?tag=structureLeakColor");
            TileMap.GetComponent<Structures>().structure[0].structureCrateColor = ES2.Load<Color>(path + "Colors?tag=structureCrateColor");
            TileMap.GetComponent<Structures>().structure[0].structureEngineColor = ES2.Load<Color>(path + "Colors?tag=structureEngineColor");
            TileMap.GetComponent<Structures>().structure[0].structureEngineThrustColor = ES2.Load<Color>(path + "Colors?tag=structureEngineThrustColor");
            TileMap.GetComponent<Structures>().structure[0].structureBedColor = ES2.Load<Color>(path + "Colors?tag=structureBedColor");
            TileMap.GetComponent<Structures>().structure[0].structureChairColor = ES2.Load<Color>(path + "Colors?tag=structureChairColor");
            TileMap.GetComponent<Structures>().structure[0].structureCaptainsChairColor = ES2.Load<Color>(path + "Colors?tag=structureCaptainsChairColor");
            TileMap.GetComponent<Structures>().structure[0].structureCaptainsChairModeColor = ES2.Load<Color>(path + "Colors?tag=structureCaptainsChairModeColor");
            TileMap.GetComponent<Structures>().structure[0].structureWarpDriveColor = ES2.Load<Color>(path + "Colors?tag=structureWarpDriveColor");
            TileMap.GetComponent<Structures>().structure[0].structureWarpDriveModeColor = ES2.Load<Color>(path + "Colors?tag=structureWarpDriveModeColor");
            TileMap.GetComponent<Structures>().structure[0].structureSMiningLaserColor = ES2.Load<Color>(path + "Colors?tag=structureSMiningLaserColor");
            TileMap.GetComponent<Structures>().structure[0].structureSMiningLaserModeColor = ES2.Load<Color>(path + "Colors?tag=structureSMiningLaserModeColor");
            TileMap.GetComponent<Structures>().structure[0].structureTableColor = ES2.Load<Color>(path + "Colors?tag=structureTableColor");
            TileMap.GetComponent<Structures>().structure[0].structureFoodColor = ES2.Load<Color>(path + "Colors?tag=structureFoodColor");
            TileMap.GetComponent<Structures>().structure[0].structurePlantBoxColor = ES2.Load<Color>(path + "Colors?tag=structurePlantBoxColor");
            TileMap.GetComponent<Structures>().structure[0].structurePlantColor = ES2.Load<Color>(path + "Colors?tag=structurePlantColor");
            TileMap.GetComponent<Structures>().structure[0].structurePlantDirtColor = ES2.Load<Color>(path + "Colors?tag=structurePlantDirtColor");
            TileMap.GetComponent<Structures>().structure[0].structureReactorColor = ES2.Load<Color>(path + "Colors?tag=structureReactorColor");
            TileMap.GetComponent<Structures>().structure[0].structureReactorModeColor = ES2.Load<Color>(path + "Colors?tag=structureReactorModeColor");
            TileMap.GetComponent<Structures>().structure[0].structureNavConsoleColor = ES2.Load<Color>(path + "Colors?tag=structureNavConsoleColor");
            TileMap.GetComponent<Structures>().structure[0].structureNavConsoleModeColor = ES2.Load<Color>(path + "Colors?tag=structureNavConsoleModeColor");
            TileMap.GetComponent<Structures>().structure[0].structureRadarConsoleColor = ES2.Load<Color>(path + "Colors?tag=structureRadarConsoleColor");
            TileMap.GetComponent<Structures>().structure[0].structureRadarConsoleModeColor = ES2.Load<Color>(path + "Colors?tag=structureRadarConsoleModeColor");
            TileMap.GetComponent<Structures>().structure[0].structureTargetingConsoleColor = ES2.Load<Color>(path + "Colors?tag=structureTargetingConsoleColor");
            TileMap.GetComponent<Structures>().structure[0].structureTargetingConsoleModeColor = ES2.Load<Color>(path + "Colors?tag=structureTargetingConsoleModeColor");
            TileMap.GetComponent<Structures>().structure[0].structureShieldConsoleColor = ES2.Load<Color>(path + "Colors?tag=structureShieldConsoleColor");
            TileMap.GetComponent<Structures>().structure[0].structureShieldConsoleModeColor = ES2.Load<Color>(path + "Colors?tag=structureShieldConsoleModeColor");
            TileMap.GetComponent<Structures>().structure[0].structureArmorConsoleColor = ES2.Load<Color>(path + "Colors?tag=structureArmorConsoleColor");
            TileMap.GetComponent<Structures>().structure[0].structureArmorConsoleModeColor = ES2.Load<Color>(path + "Colors?tag=structureArmorConsoleModeColor");
            TileMap.GetComponent<Structures>().structure[0].structureCommunicationsConsoleColor = ES2.Load<Color>(path + "Colors?tag=structureCommunicationsConsoleColor");
            TileMap.GetComponent<Structures>().structure[0].structureCommunicationsConsoleModeColor = ES2.Load<Color>(path + "Colors?tag=structureCommunicationsConsoleModeColor");
            TileMap.GetComponent<Structures>().structure[0].structureHeatConsoleColor = ES2.Load<Color>(path + "Colors?tag=structureHeatConsoleColor");
            TileMap.GetComponent<Structures>().structure[0].structureHeatConsoleModeColor = ES2.Load<Color>(path + "Colors?tag=structureHeatConsoleModeColor");
            TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleColor = ES2.Load<Color>(path + "Colors?tag=structureResearchConsoleColor");
            TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor = ES2.Load<Color>(path + "Colors?tag=structureResearchConsoleModeColor");
            TileMap.GetComponent<Structures>().structure[0].structureCommsArrayColor = ES2.Load<Color>(path + "Colors?tag=structureCommsArrayColor");
            // Unlike its neighbors, this field is read from the tag structureHeatVentColor rather
            // than a tag matching the field's own name, so the Colors file must hold this value
            // under that tag.
            TileMap.GetComponent<Structures>().structure[0].structureHeatSinkColor = ES2.Load<Color>(path + "Colors?tag=structureHeatVentColor");
            TileMap.GetComponent<Structures>().structure[0].structureColorGlass = ES2.Load<Color>(path + "Colors?tag=structureColorGlass");
            TileMap.GetComponent<Structures>().structure[0].structureLifeSupportColor = ES2.Load<Color>(path + "Colors?tag=structureLifeSupportColor"); 
            TileMap.GetComponent<Structures>().structure[0].structureLifeSupportModeColor = ES2.Load<Color>(path + "Colors?tag=structureLifeSupportModeColor");
            TileMap.GetComponent<Structures>().structure[0].structureLaserColor = ES2.Load<Color>(path + "Colors?tag=structureLaserColor"); 
            TileMap.GetComponent<Structures>().structure[0].structureLaserModeColor = ES2.Load<Color>(path + "Colors?tag=structureLaserModeColor");
            TileMap.GetComponent<Structures>().structure[0].structureShieldColor = ES2.Load<Color>(path + "Colors?tag=structureShieldColor"); 
            TileMap.GetComponent<Structures>().structure[0].structureShieldModeColor = ES2.Load<Color>(path + "Colors?tag=structureShieldModeColor");
            TileMap.GetComponent<Structures>().structure[0].structureShieldBoostColor = ES2.Load<Color>(path + "Colors?tag=structureShieldBoostColor"); 
            TileMap.GetComponent<Structures>().structure[0].structureArmorRepairerColor = ES2.Load<Color>(path + "Colors?tag=structureArmorRepairerColor"); 
            TileMap.GetComponent<Structures>().structure[0].structureAirlockColor = ES2.Load<Color>(path + "Colors?tag=structureAirlockColor");
            TileMap.GetComponent<Structures>().structure[0].structureAirlockModeColor = ES2.Load<Color>(path + "Colors?tag=structureAirlockModeColor");
            TileMap.GetComponent<Structures>().structure[0].structureTorpedoColor = ES2.Load<Color>(path + "Colors?tag=structureTorpedoColor"); 
            TileMap.GetComponent<Structures>().structure[0].structureTorpedoModeColor = ES2.Load<Color>(path + "Colors?tag=structureTorpedoModeColor");
            TileMap.GetComponent<Structures>().structure[0].structureRocketColor = ES2.Load<Color>(path + "Colors?tag=structureRocketColor"); 
            TileMap.GetComponent<Structures>().structure[0].structureRocketModeColor = ES2.Load<Color>(path + "Colors?tag=structureRocketModeColor");
            TileMap.GetComponent<Structures>().structure[0].structurePlasmaColor = ES2.Load<Color>(path + "Colors?tag=structurePlasmaColor"); 
            TileMap.GetComponent<Structures>().structure[0].structurePlasmaModeColor = ES2.Load<Color>(path + "Colors?tag=structurePlasmaModeColor");
            TileMap.GetComponent<Structures>().structure[0].structureRailgunColor = ES2.Load<Color>(path + "Colors?tag=structureRailgunColor"); 
            TileMap.GetComponent<Structures>().structure[0].structureRailgunModeColor = ES2.Load<Color>(path + "Colors?tag=structureRailgunModeColor");
            TileMap.GetComponent<Structures>().structure[0].structureEMPColor = ES2.Load<Color>(path + "Colors?tag=structureEMPColor"); 
            TileMap.GetComponent<Structures>().structure[0].structureEMPModeColor = ES2.Load<Color>(path + "Colors?tag=structureEMPModeColor");
            TileMap.GetComponent<Structures>().structure[0].structureChaingunColor = ES2.Load<Color>(path + "Colors?tag=structureChaingunColor"); 
            TileMap.GetComponent<Structures>().structure[0].structureChaingunModeColor = ES2.Load<Color>(path + "Colors?tag=structureChaingunModeColor");
            TileMap.GetComponent<Structures>().structure[0].structureHealthPadColor = ES2.Load<Color>(path + "Colors?tag=structureHealthPadColor");
            TileMap.GetComponent<Structures>().structure[0].structureHealthPadModeColor = ES2.Load<Color>(path + "Colors?tag=structureHealthPadModeColor");
            TileMap.GetComponent<Structures>().structure[0].structureCPUColor = ES2.Load<Color>(path + "Colors?tag=structureCPUColor"); 
            TileMap.GetComponent<Structures>().structure[0].structureCPUModeColor = ES2.Load<Color>(path + "Colors?tag=structureCPUModeColor");
            TileMap.GetComponent<Structures>().structure[0].structureRadarColor = ES2.Load<Color>(path + "Colors?tag=structureRadarColor");
            TileMap.GetComponent<Structures>().structure[0].structureWaterCoolerColor = ES2.Load<Color>(path + "Colors?tag=structureWaterCoolerColor");
            TileMap.GetComponent<Structures>().structure[0].structureWaterCoolerModeColor = ES2.Load<Color>(path + "Colors?tag=structureWaterCoolerModeColor");
            TileMap.GetComponent<Structures>().structure[0].structureWeaponUpgradeColor = ES2.Load<Color>(path+"Colors?tag=structureWeaponUpgradeColor");
            TileMap.GetComponent<Structures>().structure[0].structureEnergyUpgradeColor = ES2.Load<Color>(path+"Colors?tag=structureEnergyUpgradeColor");
            TileMap.GetComponent<Structures>().structure[0].structureProjectileUpgradeColor = ES2.Load<Color>(path+"Colors?tag=structureProjectileUpgradeColor");
            TileMap.GetComponent<Structures>().structure[0].structureExplosiveUpgradeColor = ES2.Load<Color>(path+"Colors?tag=structureExplosiveUpgradeColor");
            TileMap.GetComponent<Structures>().structure[0].structureFloorMarkingColor = ES2.Load<Color>(path+"Colors?tag=structureFloorMarkingColor");
            TileMap.GetComponent<Structures>().structure[0].structureHullMarkingColor = ES2.Load<Color>(path+"Colors?tag=structureHullMarkingColor");
            TileMap.GetComponent<Structures>().structure[0].structureHullBraceColor = ES2.Load<Color>(path+"Colors?tag=structureHullBraceColor");
            TileMap.GetComponent<Structures>().structure[0].structureSolarColor = ES2.Load<Color>(path+"Colors?tag=structureSolarColor");
            TileMap.GetComponent<Structures>().structure[0].structureSolarModeColor = ES2.Load<Color>(path+"Colors?tag=structureSolarModeColor");
            TileMap.GetComponent<Structures>().structure[0].structureDoorColor = ES2.Load<Color>(path+"Colors?tag=structureDoorColor"); 
            TileMap.GetComponent<Structures>().structure[0].structureDoorColorOpen = ES2.Load<Color>(path+"Colors?tag=structureDoorColorOpen");
            TileMap.GetComponent<Structures>().structure[0].structureDoorColorClosed = ES2.Load<Color>(path+"Colors?tag=structureDoorColorClosed");
            // Line colors come in pre and active pairs for targeting and mining, each under its
            // own tag but stored in the same structure[0] entry as the ship parts.
            TileMap.GetComponent<Structures>().structure[0].preTargetLineColor = ES2.Load<Color>(path+"Colors?tag=preTargetLineColor");
            TileMap.GetComponent<Structures>().structure[0].targetLineColor = ES2.Load<Color>(path+"Colors?tag=targetLineColor");
            TileMap.GetComponent<Structures>().structure[0].preMiningLineColor = ES2.Load<Color>(path+"Colors?tag=preMiningLineColor");
            TileMap.GetComponent<Structures>().structure[0].miningLineColor = ES2.Load<Color>(path+"Colors?tag=miningLineColor");

            //uniforms 
            TileMap.GetComponent<Structures>().structure[0].generalUniform = ES2.Load<Color>(path+"Colors?tag=generalUniform");
            // Uniform colors follow the same pattern, with one tag per crew role field, all
            // written into structure[0].
            TileMap.GetComponent<Structures>().structure[0].scienceUniform = ES2.Load<Color>(path+"Colors?tag=scienceUniform");
            TileMap.GetComponent<Structures>().structure[0].systemsUniform = ES2.Load<Color>(path+"Colors?tag=systemsUniform");
            TileMap.GetComponent<Structures>().structure[0].engineerUniform = ES2.Load<Color>(path+"Colors?tag=engineerUniform");
            TileMap.GetComponent<Structures>().structure[0].militaryUniform = ES2.Load<Color>(path+"Colors?tag=militaryUniform");
            TileMap.GetComponent<Structures>().structure[0].captainUniform = ES2.Load<Color>(path+"Colors?tag=captainUniform");

            //items 
            TileMap.GetComponent<Structures>().structure[0].itemWeldColor = ES2.Load<Color>(path+"Colors?tag=itemWeldColor");
            TileMap.GetComponent<Structures>().structure[0].itemTabletColor = ES2.Load<Color>(path+"Colors?tag=itemTabletColor");
            TileMap.GetComponent<Structures>().structure[0].itemHeadsetColor = ES2.Load<Color>(path+"Colors?tag=itemHeadsetColor");
            TileMap.GetComponent<Structures>().structure[0].upgradeEVAColor = ES2.Load<Color>(path+"Colors?tag=upgradeEVAColor");
            TileMap.GetComponent<Structures>().structure[0].decorationEVAGlassColor = ES2.Load<Color>(path+"Colors?tag=decorationEVAGlassColor");
            TileMap.GetComponent<Structures>().structure[0].itemFireFightColor = ES2.Load<Color>(path+"Colors?tag=itemFireFightColor");
            TileMap.GetComponent<Structures>().structure[0].itemCleanDirtColor = ES2.Load<Color>(path+"Colors?tag=itemCleanDirtColor");
            TileMap.GetComponent<Structures>().structure[0].itemWaterCanColor = ES2.Load<Color>(path+"Colors?tag=itemWaterCanColor");

            //people 
            TileMap.GetComponent<Structures>().structure[0].bloodColor = ES2.Load<Color>(path+"Colors?tag=bloodColor");

            //ui
            TileMap.GetComponent<Structures>().structure[0].healthBar = ES2.Load<Color>(path+"Colors?tag=healthBar");
            TileMap.GetComponent<Structures>().structure[0].oxygenBar = ES2.Load<Color>(path+"Colors?tag=oxygenBar");
            TileMap.GetComponent<Structures>().structure[0].structureBar = ES2.Load<Color>(path+"Colors?tag=structureBar");
            TileMap.GetComponent<Structures>().structure[0].weaponRepeatBar = ES2.Load<Color>(path+"Colors?tag=weaponRepeatBar");
            TileMap.GetComponent<Structures>().structure[0].structurePanelPowerOnColor = ES2.Load<Color>(path+"Colors?tag=structurePanelPowerOnColor");
            TileMap.GetComponent<Structures>().structure[0].structurePanelPowerOffColor = ES2.Load<Color>(path+"Colors?tag=structurePanelPowerOffColor");
            TileMap.GetComponent<Structures>().structure[0].energyBar = ES2.Load<Color>(path+"Colors?tag=energyBar");
            TileMap.GetComponent<Structures>().structure[0].moraleBar = ES2.Load<Color>(path+"Colors?tag=moraleBar");
            TileMap.GetComponent<Structures>().structure[0].experienceBar = ES2.Load<Color>(path+"Colors?tag=experienceBar");
            TileMap.GetComponent<Structures>().structure[0].workIconColor = ES2.Load<Color>(path+"Colors?tag=workIconColor");
            TileMap.GetComponent<Structures>().structure[0].prioritizeIconColor = ES2.Load<Color>(path+"Colors?tag=prioritizeIconColor");
            TileMap.GetComponent<Structures>().structure[0].dragIconColor = ES2.Load<Color>(path+"Colors?tag=dragIconColor");
            // This is the last value loaded, so every refresh step below runs only after all
            // fields in structure[0] have been replaced.
            TileMap.GetComponent<Structures>().structure[0].removeIconColor = ES2.Load<Color>(path+"Colors?tag=removeIconColor");

            //Update buttons and colors
            DetectionPanel.GetComponent<MouseUI>().resetMenuColors();

            //update to new colors
            resetColors(TileMap);

            // Each child of the button parent is passed along with its own GameObject name, which
            // serves as the key for that button. Renaming a button therefore changes which color
            // it is given.
            foreach (Transform child in GetComponent<MouseUI>().ColorSelectionButtonsParent.transform) 
            {
                GetComponent<MouseUI>().setColorSelectionButtonImageColor(child.gameObject, child.name);
            }

            // This second pass starts only after the first pass has gone over every button. It
            // reads the color back from each button's first child Image, so every button must have
            // a first child that carries an Image.
            foreach (Transform child in GetComponent<MouseUI>().ColorSelectionButtonsParent.transform) 
            {
                // The ship receives the same color the button image now shows, with the button
                // name again acting as the key.
                GetComponent<MouseUI>().applyNewColorToShip(TileMap, child.name, child.transform.GetChild(0).GetComponent<Image>().color);
            }
        }

        else
        {
            //play unsuccessful import sound effect
            GetComponent<ManagerAudio>().playSoundMouseErrorButton();
        }
    }
    #endregion Colors

    #region Menu Colors
    /// <summary>
    /// Reports only whether the preset menu color file exists, not whether either list tag inside
    /// it is present. The list readers and returnPresetPlanetCount load the file without checking,
    /// so this can guard them.
    /// </summary>
    public bool doesPresetColorListExist()
    {
        if (ES2.Exists(path + "GameColorsMenu"))
        {
            return true;
        }
        else
        {
            return false;
        }
    }





    /// <summary>
    /// Returns the saved planet list in save order. Index i pairs with index i of menuNebulaColors,
    /// because savePlanetColorsToFile always appends to both lists together.
    /// </summary>
    public List<Color> menuPlanetColors()
    {
        return ES2.LoadList<Color>(path + "GameColorsMenu?tag=menuPlanetColors");
    }

    /// <summary>
    /// Nebula counterpart of menuPlanetColors, read from the same file under its own tag.
    /// </summary>
    public List<Color> menuNebulaColors()
    {
        return ES2.LoadList<Color>(path + "GameColorsMenu?tag=menuNebulaColors");
    }

    /// <summary>
    /// Appends one planet color and one nebula color as a pair, then rewrites both lists in full.
    /// Example: with three colors already in each list, both lists are loaded and grow to four, and
    /// the new pair sits at index 3 of each. Duplicate colors are kept, since List.Add does not
    /// check for them.
    /// </summary>
    public void savePlanetColorsToFile(Color planet, Color nebula)
    {
        // Empty lists are the starting point when no file exists yet, so the first call creates
        // the file with one color in each list.
        List<Color> planetsList = new List<Color>();
        List<Color> nebulaList = new List<Color>();

        //return list if found - otherwise creates new instance
        if (ES2.Exists(path + "GameColorsMenu"))
        {
            // Both tags are read whenever the file exists, so the file must hold both. Existing
            // entries are kept, and the new ones go after them.
            planetsList = ES2.LoadList<Color>(path + "GameColorsMenu" + "?tag=menuPlanetColors");
            nebulaList = ES2.LoadList<Color>(path + "GameColorsMenu" + "?tag=menuNebulaColors");
        }

        //Write list
        planetsList.Add(planet);
        nebulaList.Add(nebula);
        // Each save replaces the whole list under its tag. That is why the old entries had to be
        // loaded first; without the load, only the newest pair would remain.
        ES2.Save(planetsList, path + "GameColorsMenu" + "?tag=" + "menuPlanetColors");
        ES2.Save(nebulaList, path + "GameColorsMenu" + "?tag=" + "menuNebulaColors");
    }

    /// <summary>
    /// Counts only the planet list. The nebula list grows in step with it through
    /// savePlanetColorsToFile, so the count is also the number of saved pairs.
    /// </summary>
    public int returnPresetPlanetCount()
    {
        List<Color> planetsList = new List<Color>();
        // The empty list made above is replaced by the loaded one, and the file is not checked
        // first, so doesPresetColorListExist should be called beforehand. A list that is present
        // but empty gives a count of 0.
        planetsList = ES2.LoadList<Color>(path + "GameColorsMenu" + "?tag=" + "menuPlanetColors");
        return planetsList.Count;

    }
    #endregion Menu Colors

    #region Colors Save
    /// <summary>
    /// Sets GameOver first, then asks ManagerMenu to build the game over screen, and finally deals
    /// with any enemy ship still in the encounter.
    /// </summary>
    public void executeGameOver()
    {
        GameOver = true;
        GetComponent<ManagerMenu>().createGameOverScreen();

        //Convince enemy to leave
        if (GetComponent<ManagerEncounters>().enemyShipActive == true && EnemyShip.GetComponent<Structures>().structure[0].convincedToSelfDestruct == false)
        {
            // An active enemy is marked to leave unless it has already been convinced to self
            // destruct, in which case it is left alone. When no encounter is active, EnemyShip is
            // not read at all, because the && stops after its first test.
            EnemyShip.GetComponent<Structures>().structure[0].convincedToLeave = true;
        }
    }
    #endregion Colors Save
}
