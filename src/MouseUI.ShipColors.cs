/*
 * Turns colour-type key strings into on-screen labels and stores the colours the player picks for
 * ship parts, crew uniforms, hand items, icons and bars. setColorSelectionButtonText builds each
 * label from the languageList of the ManagerOptions component on Manager. applyNewColorToShip
 * writes the colour into one field of structure[0], on the ship's Structures or, for hand items,
 * on TileMap's Structures. Both methods branch on the same style of exact key strings, so a key
 * added to one usually needs a matching branch in the other. applyColorChangeToSelectorButton
 * tints the button held in currentlySelectedColorType, and setPresetColor fills one of ten preset
 * slots. editNameMouseDown readies a rename field and switches off keyboard camera control.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class MouseUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    // This class is used to handle UI component interactions through Unity's raycasting feature

    // This function takes a string and returns a language traslated value for the UI
    string setColorSelectionButtonText(string type)
    {
        // This is a plain string comparison, so the keys are case-sensitive and "" or null match
        // nothing and fall to the final else. A null type still reaches the final else without
        // throwing.
        if (type == "General")
        {
            // Uniform labels join a role entry and entry 545 with a space between them. Changing
            // entry 545 changes all six uniform labels.
            return Manager.GetComponent<ManagerOptions>().languageList[600] + " " + Manager.GetComponent<ManagerOptions>().languageList[545];
        }
        else if (type == "Science")
        {
            // Role labels use the even entries 600 to 610, in the order General, Science, Systems,
            // Engineer, Military, Captain. Science, for example, gives entry 602, a space, then
            // entry 545.
            return Manager.GetComponent<ManagerOptions>().languageList[602] + " " + Manager.GetComponent<ManagerOptions>().languageList[545];
        }
        else if (type == "Systems")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[604] + " " + Manager.GetComponent<ManagerOptions>().languageList[545];
        }
        else if (type == "Engineer")
        {
            // Each role branch calls Manager.GetComponent<ManagerOptions>() twice, once for each
            // entry it joins. Captain's index 610 means languageList must hold at least 611 items,
            // or the indexer throws for that branch.
            return Manager.GetComponent<ManagerOptions>().languageList[606] + " " + Manager.GetComponent<ManagerOptions>().languageList[545];
        }
        else if (type == "Military")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[608] + " " + Manager.GetComponent<ManagerOptions>().languageList[545];
        }
        else if (type == "Captain")
        {
            // Captain here is the uniform role. It is a different key from "CaptainsChair" further
            // down, and because the comparisons are exact, neither key matches the other.
            return Manager.GetComponent<ManagerOptions>().languageList[610] + " " + Manager.GetComponent<ManagerOptions>().languageList[545];
        }
        else if (type == "Hull")
        {
            // From Hull onwards most keys return a single entry with no suffix, so the label is
            // exactly that entry's text, with nothing added or trimmed.
            return Manager.GetComponent<ManagerOptions>().languageList[202];
        }
        else if (type == "SArmorPlate")
        {
            // SArmorPlate uses entry 543. That sits inside the run 540 to 544 used by SCrate
            // (540), MiniEngine (541), MiniEngine mode (542) and SReactor (544).
            return Manager.GetComponent<ManagerOptions>().languageList[543];
        }
        else if (type == "Floor")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[204];
        }
        else if (type == "HullBrace")
        {
            // HullBrace uses entry 329, and its colour goes to a field of its own,
            // structureHullBraceColor, in applyNewColorToShip.
            return Manager.GetComponent<ManagerOptions>().languageList[329];
        }
        else if (type == "CargoRack")
        {
            // CargoRack gets its own label, entry 309, separate from SCrate's 540.
            // applyNewColorToShip still stores both keys in the single field structureCrateColor.
            return Manager.GetComponent<ManagerOptions>().languageList[309];
        }
        else if (type == "SCrate")
        {
            // SCrate's label is entry 540. It is the first of the consecutive entries 540 to 544
            // that label the crate, engine and reactor keys here.
            return Manager.GetComponent<ManagerOptions>().languageList[540];
        }
        else if (type == "MiniEngine")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[541];
        }
        else if (type == "MiniEngine mode")
        {
            // MiniEngine mode is one of the mode keys with its own entry, 542, rather than the
            // base entry 541 followed by entry 539.
            return Manager.GetComponent<ManagerOptions>().languageList[542];
        }
        else if (type == "SReactor")
        {
            // SReactor's entry 544 is reused by the next branch, so changing that entry changes
            // both the plain label and the mode label.
            return Manager.GetComponent<ManagerOptions>().languageList[544];
        }
        else if (type == "SReactor mode")
        {
            // Keys ending in " mode" mostly reuse the base item's entry and append entry 539 with
            // a space. For example, "SReactor mode" gives entry 544 + " " + entry 539.
            return Manager.GetComponent<ManagerOptions>().languageList[544] + " " + Manager.GetComponent<ManagerOptions>().languageList[539];
        }
        else if (type == "SLifeSupport")
        {
            // SLifeSupport returns entry 265. Its mode key below joins the same entry with entry
            // 539.
            return Manager.GetComponent<ManagerOptions>().languageList[265];
        }
        else if (type == "SLifeSupport mode")
        {
            // This follows the same base-plus-539 pattern as the reactor mode label: entry 265, a
            // space, then entry 539.
            return Manager.GetComponent<ManagerOptions>().languageList[265] + " " + Manager.GetComponent<ManagerOptions>().languageList[539];
        }
        else if (type == "Bed")
        {
            // Bed, Chair and STable are furniture keys with no mode variants. They return the
            // single entries 206, 220 and 546.
            return Manager.GetComponent<ManagerOptions>().languageList[206];
        }
        else if (type == "Chair")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[220];
        }
        else if (type == "STable")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[546];
        }
        else if (type == "NavigationConsole")
        {
            // The console keys from here on mostly come in pairs. A base key returns one entry,
            // and its " mode" key returns that entry, a space and entry 539.
            return Manager.GetComponent<ManagerOptions>().languageList[251];
        }
        else if (type == "NavigationConsole mode")
        {
            // NavigationConsole mode, for example, produces entry 251 + " " + entry 539. Its base
            // key above returns 251 alone.
            return Manager.GetComponent<ManagerOptions>().languageList[251] + " " + Manager.GetComponent<ManagerOptions>().languageList[539];
        }
        else if (type == "RadarConsole")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[253];
        }
        else if (type == "RadarConsole mode")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[253] + " " + Manager.GetComponent<ManagerOptions>().languageList[539];
        }
        else if (type == "TargetingConsole")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[255];
        }
        else if (type == "TargetingConsole mode")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[255] + " " + Manager.GetComponent<ManagerOptions>().languageList[539];
        }
        else if (type == "ShieldConsole")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[257];
        }
        else if (type == "ShieldConsole mode")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[257] + " " + Manager.GetComponent<ManagerOptions>().languageList[539];
        }
        else if (type == "ArmorConsole")
        {
            // ArmorConsole uses entry 331. This is outside the run 251 to 257 used by the
            // navigation, radar, targeting and shield consoles.
            return Manager.GetComponent<ManagerOptions>().languageList[331];
        }
        else if (type == "CommunicationsConsole")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[311];
        }
        else if (type == "CommunicationsConsole mode")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[311] + " " + Manager.GetComponent<ManagerOptions>().languageList[539];
        }
        else if (type == "HeatConsole")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[313];
        }
        else if (type == "HeatConsole mode")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[313] + " " + Manager.GetComponent<ManagerOptions>().languageList[539];
        }
        else if (type == "ResearchConsole")
        {
            // ResearchConsole uses entry 373 and MiningConsole uses 387. Each has a mode key that
            // appends a space and entry 539.
            return Manager.GetComponent<ManagerOptions>().languageList[373];
        }
        else if (type == "ResearchConsole mode")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[373] + " " + Manager.GetComponent<ManagerOptions>().languageList[539];
        }
        else if (type == "MiningConsole")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[387];
        }
        else if (type == "MiningConsole mode")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[387] + " " + Manager.GetComponent<ManagerOptions>().languageList[539];
        }
        else if (type == "CommsArray")
        {
            // CommsArray returns entry 315 alone. It has no mode key in either this method or
            // applyNewColorToShip.
            return Manager.GetComponent<ManagerOptions>().languageList[315];
        }
        else if (type == "CPU")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[511];
        }
        else if (type == "CPU mode")
        {
            // CPU mode joins entry 511, a space and entry 539, matching the label pattern used by
            // the consoles.
            return Manager.GetComponent<ManagerOptions>().languageList[511] + " " + Manager.GetComponent<ManagerOptions>().languageList[539];
        }
        else if (type == "Radar")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[327];
        }
        else if (type == "WaterCooler")
        {
            // WaterCooler's base label is entry 325. Its mode key below does not reuse 325.
            return Manager.GetComponent<ManagerOptions>().languageList[325];
        }
        else if (type == "WaterCooler mode")
        {
            // This mode key uses its own single entry instead of the base-plus-539 pattern.
            return Manager.GetComponent<ManagerOptions>().languageList[6];
        }
        else if (type == "ShipCore")
        {
            // ShipCore and its mode key share entry 382, and the mode label adds a space and entry
            // 539.
            return Manager.GetComponent<ManagerOptions>().languageList[382];
        }
        else if (type == "ShipCore mode")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[382] + " " + Manager.GetComponent<ManagerOptions>().languageList[539];
        }
        else if (type == "SPlant")
        {
            // SPlant returns entry 547. The plant and dirt sub-parts use the next two entries, 548
            // and 549.
            return Manager.GetComponent<ManagerOptions>().languageList[547];
        }
        else if (type == "Plant mode")
        {
            // Plant and Dirt modes have their own entries, and their base key is "SPlant". A
            // "SPlant mode" key is not matched here.
            return Manager.GetComponent<ManagerOptions>().languageList[548];
        }
        else if (type == "Dirt mode")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[549];
        }
        else if (type == "Food")
        {
            // Food and Door return the single entries 212 and 228 and have no mode variants.
            return Manager.GetComponent<ManagerOptions>().languageList[212];
        }
        else if (type == "Door")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[228];
        }
        else if (type == "SSolar")
        {
            // The keys from SSolar through SChaingun each pair a base entry with a mode key built
            // from that entry, a space and entry 539. For example, "SSolar mode" gives 234 + " " +
            // 539.
            return Manager.GetComponent<ManagerOptions>().languageList[234];
        }
        else if (type == "SSolar mode")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[234] + " " + Manager.GetComponent<ManagerOptions>().languageList[539];
        }
        else if (type == "SMiningLaser")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[301];
        }
        else if (type == "SMiningLaser mode")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[301] + " " + Manager.GetComponent<ManagerOptions>().languageList[539];
        }
        else if (type == "SLaser")
        {
            // The weapon entries run in steps of two: SLaser 271, SShield 273, STorpedo 275,
            // SRocket 277, SPlasma 279, SRailgun 281, SEMP 283, SChaingun 285.
            return Manager.GetComponent<ManagerOptions>().languageList[271];
        }
        else if (type == "SLaser mode")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[271] + " " + Manager.GetComponent<ManagerOptions>().languageList[539];
        }
        else if (type == "STorpedo")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[275];
        }
        else if (type == "STorpedo mode")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[275] + " " + Manager.GetComponent<ManagerOptions>().languageList[539];
        }
        else if (type == "SRocket")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[277];
        }
        else if (type == "SRocket mode")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[277] + " " + Manager.GetComponent<ManagerOptions>().languageList[539];
        }
        else if (type == "SPlasma")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[279];
        }
        else if (type == "SPlasma mode")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[279] + " " + Manager.GetComponent<ManagerOptions>().languageList[539];
        }
        else if (type == "SRailgun")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[281];
        }
        else if (type == "SRailgun mode")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[281] + " " + Manager.GetComponent<ManagerOptions>().languageList[539];
        }
        else if (type == "SEMP")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[283];
        }
        else if (type == "SEMP mode")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[283] + " " + Manager.GetComponent<ManagerOptions>().languageList[539];
        }
        else if (type == "SChaingun")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[285];
        }
        else if (type == "SChaingun mode")
        {
            // This line has two spaces before the second lookup, but only the " " literal goes
            // into the string. The label therefore has one space, like the others.
            return Manager.GetComponent<ManagerOptions>().languageList[285] + " " +  Manager.GetComponent<ManagerOptions>().languageList[539];
        }
        else if (type == "SShield")
        {
            // SShield returns entry 273. That entry sits between SLaser's 271 and STorpedo's 275
            // in the weapon run.
            return Manager.GetComponent<ManagerOptions>().languageList[273];
        }
        else if (type == "SShield mode")
        {
            // Shield mode uses its own entry, not 273 plus 539.
            return Manager.GetComponent<ManagerOptions>().languageList[485];
        }
        else if (type == "SShieldBoost")
        {
            // SShieldBoost and SArmorRepairer have no mode keys, so each returns just its own
            // entry, 287 and 295.
            return Manager.GetComponent<ManagerOptions>().languageList[287];
        }
        else if (type == "SArmorRepairer")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[295];
        }
        else if (type == "HealthPad")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[307];
        }
        else if(type == "HealthPad mode")
        {
            // The mode labels for HealthPad, Airlock, CaptainsChair and WarpDrive all use their
            // base entry (307, 230, 297, 299), a space and entry 539.
            return Manager.GetComponent<ManagerOptions>().languageList[307] + " " + Manager.GetComponent<ManagerOptions>().languageList[539];
        }
        else if (type == "Airlock")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[230];
        }
        else if(type == "Airlock mode")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[230] + " " + Manager.GetComponent<ManagerOptions>().languageList[539];
        }
        else if (type == "CaptainsChair")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[297];
        }
        else if(type == "CaptainsChair mode")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[297] + " " + Manager.GetComponent<ManagerOptions>().languageList[539];
        }
        else if (type == "WarpDrive")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[299];
        }
        else if (type == "WarpDrive mode")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[299] + " " + Manager.GetComponent<ManagerOptions>().languageList[539];
        }
        else if (type == "FloorMarking")
        {
            // FloorMarking and HullMarking use entries 303 and 371. These differ from the entries
            // for Floor (204) and Hull (202).
            return Manager.GetComponent<ManagerOptions>().languageList[303];
        }
        else if (type == "HullMarking")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[371];
        }
        else if (type == "Welder")
        {
            // The hand-item keys Welder through Watercan use entries 550 to 556 in order. The
            // exception is CleanDirt, which uses 566 and is tested between Extinguisher (555) and
            // Watercan (556).
            return Manager.GetComponent<ManagerOptions>().languageList[550];
        }
        else if (type == "Tablet")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[551];
        }
        else if (type == "Headset")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[552];
        }
        else if (type == "EVAsuit")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[553];
        }
        else if (type == "EVAglass")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[554];
        }
        else if (type == "Extinguisher")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[555];
        }
        else if (type == "CleanDirt")
        {
            // CleanDirt's entry 566 is the highest index used in the 500s run here, above the icon
            // entries 564 and 565.
            return Manager.GetComponent<ManagerOptions>().languageList[566];
        }
        else if (type == "Watercan")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[556];
        }
        else if (type == "UnderConstruction")
        {
            // UnderConstruction uses entry 557. Among the icon keys, WorkIcon uses 564 and
            // RemoveIcon 565, while DragIcon and PrioritizeIcon use the lower entries 375 and 233.
            return Manager.GetComponent<ManagerOptions>().languageList[557];
        }
        else if (type == "WorkIcon")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[564];
        }
        else if (type == "DragIcon")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[375];
        }
        else if (type == "PrioritizeIcon")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[233];
        }
        else if (type == "RemoveIcon")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[565];
        }
        else if (type == "HealthBar")
        {
            // The bar keys map to entries 558 to 563 in order, except OxygenBar, which uses entry
            // 50.
            return Manager.GetComponent<ManagerOptions>().languageList[558];
        }
        else if (type == "OxygenBar")
        {
            // OxygenBar's entry 50 is the lowest index in this method apart from the WaterCooler
            // mode entry, 6.
            return Manager.GetComponent<ManagerOptions>().languageList[50];
        }
        else if (type == "EnergyBar")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[559];
        }
        else if (type == "MoraleBar")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[560];
        }
        else if (type == "ExperienceBar")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[561];
        }
        else if (type == "StructureBar")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[562];
        }
        else if (type == "WeaponRepeatBar")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[563];
        }
        else if (type == "structurePanelPowerOnColor")
        {
            // These two keys are spelled exactly like the Structures field names they set,
            // starting with a lower-case letter, unlike every other key. Callers must pass them
            // with that casing.
            return Manager.GetComponent<ManagerOptions>().languageList[91];
        }
        else if (type == "structurePanelPowerOffColor")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[92];
        }
        else if (type == "WeaponUpgrade")
        {
            // The four upgrade keys use the consecutive entries 350 to 353.
            return Manager.GetComponent<ManagerOptions>().languageList[350];
        }
        else if (type == "EnergyUpgrade")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[351];
        }
        else if (type == "ProjectileUpgrade")
        {
            return Manager.GetComponent<ManagerOptions>().languageList[352];
        }
        else if (type == "ExplosiveUpgrade")
        {
            // ExplosiveUpgrade is the last named key. Any string that matches none of the branches
            // above, including null, goes to the else below.
            return Manager.GetComponent<ManagerOptions>().languageList[353];
        }
        else
        {
            // Unknown keys log the type and return the literal text "null" as the label, not a
            // null reference. Callers will display that text rather than crash.
            print("Error setting name on color selector: " + type);
            // Because this returns text, a caller cannot find a missing key by checking for a null
            // reference. Apart from the console log, the only sign is a label that reads "null".
            return "null"; // shouldn't ever hit this
        }
    }

    /// <summary>
    /// Tints the first child Image of the currently selected colour-type button, so the button
    /// shows the chosen colour. Nothing happens while no button is selected. The button's own Image
    /// stays as it is.
    /// </summary>
    public void applyColorChangeToSelectorButton(Color newColor)
    {
        // currentlySelectedColorType is tested with Unity's overloaded null check, so a destroyed
        // button also counts as nothing selected and the method does nothing.
        if (currentlySelectedColorType != null)
        {
            // Assumes the selected button has at least one child and that child carries an Image.
            // Otherwise GetChild or the color assignment throws.
            currentlySelectedColorType.transform.GetChild(0).GetComponent<Image>().color = newColor;
        }
    }

    /// <summary>
    /// Routes a colour to the single setting named by type on structure[0]. Type strings must match
    /// the keys in setColorSelectionButtonText exactly, including case and the " mode" suffix. An
    /// unmatched string only logs and changes nothing.
    /// </summary>
    public void applyNewColorToShip(GameObject ship, string type, Color newColor)
    {
        // Keys are tested from top to bottom with exact matches, and the first equal key wins. A
        // key near the end, such as ExplosiveUpgrade, is reached only after every earlier
        // comparison fails.
        if (type == "General")
        {
            // Every ship-side branch reads and writes structure[0] only. The ship needs a
            // Structures component whose structure list is not empty, or the lookup throws.
            ship.GetComponent<Structures>().structure[0].generalUniform = newColor;
        }
        else if(type == "Science")
        {
            // The uniform fields take newColor as given, alpha included, with no call to
            // adjustColorTransparency.
            ship.GetComponent<Structures>().structure[0].scienceUniform = newColor;
        }
        else if (type == "Systems")
        {
            ship.GetComponent<Structures>().structure[0].systemsUniform = newColor;
        }
        else if (type == "Engineer")
        {
            ship.GetComponent<Structures>().structure[0].engineerUniform = newColor;
        }
        else if (type == "Military")
        {
            ship.GetComponent<Structures>().structure[0].militaryUniform = newColor;
        }
        else if (type == "Captain")
        {
            // This key writes captainUniform. The captain's chair is coloured through the separate
            // CaptainsChair and CaptainsChair mode keys further down.
            ship.GetComponent<Structures>().structure[0].captainUniform = newColor;
        }
        else if (type == "Welder")
        {
            // The item colours (Welder through Watercan) are written to TileMap's Structures, not
            // to the ship argument. These branches ignore which ship was passed in.
            TileMap.GetComponent<Structures>().structure[0].itemWeldColor = newColor;
        }
        else if (type == "Tablet")
        {
            TileMap.GetComponent<Structures>().structure[0].itemTabletColor = newColor;
        }
        else if (type == "Headset")
        {
            TileMap.GetComponent<Structures>().structure[0].itemHeadsetColor = newColor;
        }
        else if (type == "EVAsuit")
        {
            // EVAsuit is stored in upgradeEVAColor and EVAglass in decorationEVAGlassColor. These
            // two fields do not use the item prefix of the other hand-item fields, but still live
            // on TileMap's structure[0].
            TileMap.GetComponent<Structures>().structure[0].upgradeEVAColor = newColor;
        }
        else if (type == "EVAglass")
        {
            TileMap.GetComponent<Structures>().structure[0].decorationEVAGlassColor = newColor;
        }
        else if (type == "Extinguisher")
        {
            TileMap.GetComponent<Structures>().structure[0].itemFireFightColor = newColor;
        }
        else if (type == "CleanDirt")
        {
            // CleanDirt and Watercan are the last TileMap branches. Every branch after Watercan
            // writes to the ship argument again.
            TileMap.GetComponent<Structures>().structure[0].itemCleanDirtColor = newColor;
        }
        else if (type == "Watercan")
        {
            TileMap.GetComponent<Structures>().structure[0].itemWaterCanColor = newColor;
        }
        else if (type == "Hull")
        {
            // Hull is the only branch that sends the colour through adjustColorTransparency, with
            // 1 as the second argument. Every other branch stores newColor unchanged.
            ship.GetComponent<Structures>().structure[0].structureHullColor = adjustColorTransparency(newColor,1);
        }
        else if (type == "SArmorPlate")
        {
            // From here on each key sets one field on the ship's structure[0]. A base key and its
            // " mode" key write separate fields, for example SReactor to structureReactorColor and
            // SReactor mode to structureReactorModeColor.
            ship.GetComponent<Structures>().structure[0].structureHullArmorColor = newColor;
        }
        else if (type == "Floor")
        {
            ship.GetComponent<Structures>().structure[0].structureFloorColor = newColor;
        }
        else if (type == "HullBrace")
        {
            ship.GetComponent<Structures>().structure[0].structureHullBraceColor = newColor;
        }
        else if (type == "SCrate" || type == "CargoRack")
        {
            // SCrate and CargoRack both land in structureCrateColor, so a colour picked for either
            // one replaces the colour of the other.
            ship.GetComponent<Structures>().structure[0].structureCrateColor = newColor;
        }
        else if (type == "MiniEngine")
        {
            ship.GetComponent<Structures>().structure[0].structureEngineColor = newColor;
        }
        else if (type == "MiniEngine mode")
        {
            // MiniEngine mode sets structureEngineThrustColor. Like Plant mode and Dirt mode, its
            // field name does not end in ModeColor.
            ship.GetComponent<Structures>().structure[0].structureEngineThrustColor = newColor;
        }
        else if (type == "SReactor")
        {
            ship.GetComponent<Structures>().structure[0].structureReactorColor = newColor;
        }
        else if (type == "SReactor mode")
        {
            ship.GetComponent<Structures>().structure[0].structureReactorModeColor = newColor;
        }
        else if (type == "SLifeSupport")
        {
            // SLifeSupport and its mode key write separate fields, so the two colours can differ.
            ship.GetComponent<Structures>().structure[0].structureLifeSupportColor = newColor;
        }
        else if (type == "SLifeSupport mode")
        {
            ship.GetComponent<Structures>().structure[0].structureLifeSupportModeColor = newColor;
        }
        else if (type == "Bed")
        {
            ship.GetComponent<Structures>().structure[0].structureBedColor = newColor;
        }
        else if (type == "Chair")
        {
            ship.GetComponent<Structures>().structure[0].structureChairColor = newColor;
        }
        else if (type == "STable")
        {
            ship.GetComponent<Structures>().structure[0].structureTableColor = newColor;
        }
        else if (type == "NavigationConsole")
        {
            // NavigationConsole writes structureNavConsoleColor. The shorter "Nav" in the field
            // name is the only difference from the key name.
            ship.GetComponent<Structures>().structure[0].structureNavConsoleColor = newColor;
        }
        else if (type == "NavigationConsole mode")
        {
            ship.GetComponent<Structures>().structure[0].structureNavConsoleModeColor = newColor;
        }
        else if (type == "RadarConsole")
        {
            ship.GetComponent<Structures>().structure[0].structureRadarConsoleColor = newColor;
        }
        else if (type == "RadarConsole mode")
        {
            ship.GetComponent<Structures>().structure[0].structureRadarConsoleModeColor = newColor;
        }
        else if (type == "TargetingConsole")
        {
            ship.GetComponent<Structures>().structure[0].structureTargetingConsoleColor = newColor;
        }
        else if (type == "TargetingConsole mode")
        {
            ship.GetComponent<Structures>().structure[0].structureTargetingConsoleModeColor = newColor;
        }
        else if (type == "ShieldConsole")
        {
            ship.GetComponent<Structures>().structure[0].structureShieldConsoleColor = newColor;
        }
        else if (type == "ShieldConsole mode")
        {
            ship.GetComponent<Structures>().structure[0].structureShieldConsoleModeColor = newColor;
        }
        else if (type == "ArmorConsole")
        {
            // ArmorConsole writes structureArmorConsoleColor. It is tested before its mode key
            // below, and neither key string is a prefix match for the other because the comparison
            // is exact.
            ship.GetComponent<Structures>().structure[0].structureArmorConsoleColor = newColor;
        }
        else if (type == "ArmorConsole mode")
        {
            ship.GetComponent<Structures>().structure[0].structureArmorConsoleModeColor = newColor;
        }
        else if (type == "CommunicationsConsole")
        {
            ship.GetComponent<Structures>().structure[0].structureCommunicationsConsoleColor = newColor;
        }
        else if (type == "CommunicationsConsole mode")
        {
            ship.GetComponent<Structures>().structure[0].structureCommunicationsConsoleModeColor = newColor;
        }
        else if (type == "HeatConsole")
        {
            ship.GetComponent<Structures>().structure[0].structureHeatConsoleColor = newColor;
        }
        else if (type == "HeatConsole mode")
        {
            ship.GetComponent<Structures>().structure[0].structureHeatConsoleModeColor = newColor;
        }
        else if (type == "ResearchConsole")
        {
            ship.GetComponent<Structures>().structure[0].structureResearchConsoleColor = newColor;
        }
        else if (type == "ResearchConsole mode")
        {
            ship.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor = newColor;
        }
        else if (type == "MiningConsole")
        {
            ship.GetComponent<Structures>().structure[0].structureMiningConsoleColor = newColor;
        }
        else if (type == "MiningConsole mode")
        {
            ship.GetComponent<Structures>().structure[0].structureMiningConsoleModeColor = newColor;
        }
        else if (type == "CommsArray")
        {
            // CommsArray and Radar have no mode keys and set only their base fields.
            ship.GetComponent<Structures>().structure[0].structureCommsArrayColor = newColor;
        }
        else if (type == "CPU")
        {
            ship.GetComponent<Structures>().structure[0].structureCPUColor = newColor;
        }
        else if (type == "CPU mode")
        {
            ship.GetComponent<Structures>().structure[0].structureCPUModeColor = newColor;
        }
        else if (type == "Radar")
        {
            ship.GetComponent<Structures>().structure[0].structureRadarColor = newColor;
        }
        else if (type == "WaterCooler")
        {
            ship.GetComponent<Structures>().structure[0].structureWaterCoolerColor = newColor;
        }
        else if (type == "WaterCooler mode")
        {
            // WaterCooler mode writes its own structureWaterCoolerModeColor field, even though its
            // label is a single entry rather than the base entry plus 539.
            ship.GetComponent<Structures>().structure[0].structureWaterCoolerModeColor = newColor;
        }
        else if (type == "ShipCore")
        {
            ship.GetComponent<Structures>().structure[0].structureShipCoreColor = newColor;
        }
        else if (type == "ShipCore mode")
        {
            ship.GetComponent<Structures>().structure[0].structureShipCoreModeColor = newColor;
        }
        else if (type == "SPlant")
        {
            // SPlant sets structurePlantBoxColor. The plant itself and its dirt are coloured
            // through the Plant mode and Dirt mode keys below.
            ship.GetComponent<Structures>().structure[0].structurePlantBoxColor = newColor;
        }
        else if (type == "Plant mode")
        {
            ship.GetComponent<Structures>().structure[0].structurePlantColor = newColor;
        }
        else if (type == "Dirt mode")
        {
            ship.GetComponent<Structures>().structure[0].structurePlantDirtColor = newColor;
        }
        else if (type == "Food")
        {
            // Food and Door each set one field and have no mode keys here.
            ship.GetComponent<Structures>().structure[0].structureFoodColor = newColor;
        }
        else if (type == "Door")
        {
            ship.GetComponent<Structures>().structure[0].structureDoorColor = newColor;
        }
        else if (type == "SSolar")
        {
            ship.GetComponent<Structures>().structure[0].structureSolarColor = newColor;
        }
        else if (type == "SSolar mode")
        {
            ship.GetComponent<Structures>().structure[0].structureSolarModeColor = newColor;
        }
        else if (type == "SMiningLaser")
        {
            // SMiningLaser keeps the S in its field name, structureSMiningLaserColor, unlike the
            // weapon branches after it, such as structureLaserColor.
            ship.GetComponent<Structures>().structure[0].structureSMiningLaserColor = newColor;
        }
        else if (type == "SMiningLaser mode")
        {
            ship.GetComponent<Structures>().structure[0].structureSMiningLaserModeColor = newColor;
        }
        else if (type == "SLaser")
        {
            // Each weapon key writes structure...Color and its mode key writes
            // structure...ModeColor, with the leading S of the key dropped from the field name.
            ship.GetComponent<Structures>().structure[0].structureLaserColor = newColor;
        }
        else if (type == "SLaser mode")
        {
            ship.GetComponent<Structures>().structure[0].structureLaserModeColor = newColor;
        }
        else if (type == "STorpedo")
        {
            ship.GetComponent<Structures>().structure[0].structureTorpedoColor = newColor;
        }
        else if (type == "STorpedo mode")
        {
            ship.GetComponent<Structures>().structure[0].structureTorpedoModeColor = newColor;
        }
        else if (type == "SRocket")
        {
            ship.GetComponent<Structures>().structure[0].structureRocketColor = newColor;
        }
        else if (type == "SRocket mode")
        {
            ship.GetComponent<Structures>().structure[0].structureRocketModeColor = newColor;
        }
        else if (type == "SPlasma")
        {
            ship.GetComponent<Structures>().structure[0].structurePlasmaColor = newColor;
        }
        else if (type == "SPlasma mode")
        {
            ship.GetComponent<Structures>().structure[0].structurePlasmaModeColor = newColor;
        }
        else if (type == "SRailgun")
        {
            ship.GetComponent<Structures>().structure[0].structureRailgunColor = newColor;
        }
        else if (type == "SRailgun mode")
        {
            ship.GetComponent<Structures>().structure[0].structureRailgunModeColor = newColor;
        }
        else if (type == "SEMP")
        {
            ship.GetComponent<Structures>().structure[0].structureEMPColor = newColor;
        }
        else if (type == "SEMP mode")
        {
            ship.GetComponent<Structures>().structure[0].structureEMPModeColor = newColor;
        }
        else if (type == "SChaingun")
        {
            ship.GetComponent<Structures>().structure[0].structureChaingunColor = newColor;
        }
        else if (type == "SChaingun mode")
        {
            ship.GetComponent<Structures>().structure[0].structureChaingunModeColor = newColor;
        }
        else if (type == "SShield")
        {
            // SShield writes structureShieldColor. SShieldBoost below is a separate field, so the
            // shield and boost colours change independently.
            ship.GetComponent<Structures>().structure[0].structureShieldColor = newColor;
        }
        else if (type == "SShield mode")
        {
            // SShield mode writes structureShieldModeColor, even though its label comes from a
            // single entry rather than the base entry plus 539.
            ship.GetComponent<Structures>().structure[0].structureShieldModeColor = newColor;
        }
        else if (type == "SShieldBoost")
        {
            ship.GetComponent<Structures>().structure[0].structureShieldBoostColor = newColor;
        }
        else if (type == "SArmorRepairer")
        {
            ship.GetComponent<Structures>().structure[0].structureArmorRepairerColor = newColor;
        }
        else if (type == "HealthPad")
        {
            ship.GetComponent<Structures>().structure[0].structureHealthPadColor = newColor;
        }
        else if (type == "HealthPad mode")
        {
            ship.GetComponent<Structures>().structure[0].structureHealthPadModeColor = newColor;
        }
        else if (type == "Airlock")
        {
            ship.GetComponent<Structures>().structure[0].structureAirlockColor = newColor;
        }
        else if (type == "Airlock mode")
        {
            ship.GetComponent<Structures>().structure[0].structureAirlockModeColor = newColor;
        }
        else if (type == "CaptainsChair")
        {
            // CaptainsChair writes structureCaptainsChairColor, a separate field from
            // captainUniform set by the Captain key.
            ship.GetComponent<Structures>().structure[0].structureCaptainsChairColor = newColor;
        }
        else if (type == "CaptainsChair mode")
        {
            ship.GetComponent<Structures>().structure[0].structureCaptainsChairModeColor = newColor;
        }
        else if (type == "WarpDrive")
        {
            ship.GetComponent<Structures>().structure[0].structureWarpDriveColor = newColor;
        }
        else if (type == "WarpDrive mode")
        {
            ship.GetComponent<Structures>().structure[0].structureWarpDriveModeColor = newColor;
        }
        else if (type == "FloorMarking")
        {
            // The floor and hull markings have fields of their own, so changing Floor or Hull
            // leaves the marking colours as they were.
            ship.GetComponent<Structures>().structure[0].structureFloorMarkingColor = newColor;
        }
        else if (type == "HullMarking")
        {
            ship.GetComponent<Structures>().structure[0].structureHullMarkingColor = newColor;
        }
        else if (type == "UnderConstruction")
        {
            // UnderConstruction sets structureConstructionColor on the ship, not on TileMap.
            ship.GetComponent<Structures>().structure[0].structureConstructionColor = newColor;
        }
        else if (type == "WorkIcon")
        {
            // The icon fields have no structure prefix and end in IconColor, but they live on the
            // same structure[0] as the part colours.
            ship.GetComponent<Structures>().structure[0].workIconColor = newColor;
        }
        else if (type == "DragIcon")
        {
            ship.GetComponent<Structures>().structure[0].dragIconColor = newColor;
        }
        else if (type == "PrioritizeIcon")
        {
            ship.GetComponent<Structures>().structure[0].prioritizeIconColor = newColor;
        }
        else if (type == "RemoveIcon")
        {
            ship.GetComponent<Structures>().structure[0].removeIconColor = newColor;
        }
        else if (type == "HealthBar")
        {
            // The bar fields are named without a Color suffix, for example healthBar, but still
            // receive the full Color value, alpha included.
            ship.GetComponent<Structures>().structure[0].healthBar = newColor;
        }
        else if (type == "OxygenBar")
        {
            ship.GetComponent<Structures>().structure[0].oxygenBar = newColor;
        }
        else if (type == "EnergyBar")
        {
            ship.GetComponent<Structures>().structure[0].energyBar = newColor;
        }
        else if (type == "MoraleBar")
        {
            ship.GetComponent<Structures>().structure[0].moraleBar = newColor;
        }
        else if (type == "ExperienceBar")
        {
            ship.GetComponent<Structures>().structure[0].experienceBar = newColor;
        }
        else if (type == "StructureBar")
        {
            ship.GetComponent<Structures>().structure[0].structureBar = newColor;
        }
        else if (type == "WeaponRepeatBar")
        {
            ship.GetComponent<Structures>().structure[0].weaponRepeatBar = newColor;
        }
        else if (type == "structurePanelPowerOnColor")
        {
            // For these two keys, the key string and the field name are identical.
            ship.GetComponent<Structures>().structure[0].structurePanelPowerOnColor = newColor;
        }
        else if (type == "structurePanelPowerOffColor")
        {
            ship.GetComponent<Structures>().structure[0].structurePanelPowerOffColor = newColor;
        }
        else if (type == "WeaponUpgrade")
        {
            // The upgrade colours are written to the ship, whereas EVAsuit's upgradeEVAColor above
            // is written to TileMap.
            ship.GetComponent<Structures>().structure[0].structureWeaponUpgradeColor = newColor;
        }
        else if (type == "EnergyUpgrade")
        {
            ship.GetComponent<Structures>().structure[0].structureEnergyUpgradeColor = newColor;
        }
        else if (type == "ProjectileUpgrade")
        {
            ship.GetComponent<Structures>().structure[0].structureProjectileUpgradeColor = newColor;
        }
        else if (type == "ExplosiveUpgrade")
        {
            // This is the last matched key. Anything else reaches the logging else and leaves
            // every field unchanged.
            ship.GetComponent<Structures>().structure[0].structureExplosiveUpgradeColor = newColor;
        }
        else
        {
            // An unknown type falls through to this log, so a misspelt key shows up in the console
            // instead of failing silently.
            print("Error applying new color: " + type);
        }
    }

    /// <summary>
    /// Fills preset slot i, numbered from 1 to 10, with a colour and marks it as saved. Any i
    /// outside 1 to 10 does nothing. Each slot needs both an Image and a ColorSelector component.
    /// </summary>
    public void setPresetColor(int i, Color presetColor)
    {
        // Slots map one-to-one onto the fields ColorPreset1 to ColorPreset10. For example, i = 3
        // writes to ColorPreset3 only, while i = 0 or i = 11 matches no branch and the method
        // returns without effect.
        if(i == 1)
        {
            // The slot's Image colour is replaced outright, alpha included.
            ColorPreset1.GetComponent<Image>().color = presetColor;
            // isPresetSaved is set after the colour so the slot is flagged as holding a stored
            // colour. Slots not written here keep whatever flag they already had.
            ColorPreset1.GetComponent<ColorSelector>().isPresetSaved = true;
        }
        else if(i == 2)
        {
            // Calling again with the same i overwrites the earlier colour. The flag is already
            // true and stays true.
            ColorPreset2.GetComponent<Image>().color = presetColor;
            ColorPreset2.GetComponent<ColorSelector>().isPresetSaved = true;
        }
        else if (i == 3)
        {
            ColorPreset3.GetComponent<Image>().color = presetColor;
            ColorPreset3.GetComponent<ColorSelector>().isPresetSaved = true;
        }
        else if (i == 4)
        {
            ColorPreset4.GetComponent<Image>().color = presetColor;
            ColorPreset4.GetComponent<ColorSelector>().isPresetSaved = true;
        }
        else if (i == 5)
        {
            ColorPreset5.GetComponent<Image>().color = presetColor;
            ColorPreset5.GetComponent<ColorSelector>().isPresetSaved = true;
        }
        else if (i == 6)
        {
            ColorPreset6.GetComponent<Image>().color = presetColor;
            ColorPreset6.GetComponent<ColorSelector>().isPresetSaved = true;
        }
        else if (i == 7)
        {
            ColorPreset7.GetComponent<Image>().color = presetColor;
            ColorPreset7.GetComponent<ColorSelector>().isPresetSaved = true;
        }
        else if (i == 8)
        {
            ColorPreset8.GetComponent<Image>().color = presetColor;
            ColorPreset8.GetComponent<ColorSelector>().isPresetSaved = true;
        }
        else if (i == 9)
        {
            ColorPreset9.GetComponent<Image>().color = presetColor;
            ColorPreset9.GetComponent<ColorSelector>().isPresetSaved = true;
        }
        else if (i == 10)
        {
            // Slot 10 is the highest. Negative values and values above 10 match no branch.
            ColorPreset10.GetComponent<Image>().color = presetColor;
            // As in the other slots, the ColorSelector must sit on the same GameObject as the
            // Image, since both come from GetComponent on ColorPreset10.
            ColorPreset10.GetComponent<ColorSelector>().isPresetSaved = true;
        }

    }

    /// <summary>
    /// Prepares this rename field for typing. It registers the field with the detection panel, sets
    /// the hint text, and turns off keyboard camera control so typed keys do not move the camera.
    /// </summary>
    public void editNameMouseDown()
    {
        // This print and the one at the end write to the Unity console on every press of the
        // rename field.
        print("mouse down on rename");
        // The shared MouseUI on DetectionPanel records this object as the active input field. This
        // object therefore needs an InputField component.
        DetectionPanel.GetComponent<MouseUI>().mainInputField = gameObject;
        // Requires that the InputField's placeholder has a Text component. The hint is a fixed
        // English string and does not come from languageList.
        gameObject.GetComponent<InputField>().placeholder.GetComponent<Text>().text = "New name";
        // This is a static flag, so it turns off keyboard camera movement globally until something
        // sets it back to true.
        ManagerCamera.canKeyboardCamera = false;
        // The method returns with the flag still false and does not set it back to true.
        print("camera false");

    }
}
