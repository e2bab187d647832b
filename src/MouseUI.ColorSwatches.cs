/*
 * Localizes this MouseUI object's label by its GameObject name, fills the crew up/down button
 * lists, and builds the palette of colour-selection buttons, each tinted with the colour currently
 * used for its type. setupColorSelectionList calls createColorButton once per type string.
 * createColorButton takes a button from PoolingSystem, names it after the type, and fills it with
 * a swatch colour from setColorSelectionButtonImageColor and a label from
 * setColorSelectionButtonText. Swatch colours come from this class's fields for crew roles, from
 * structure[0] of the TileMap's Structures component for items, bars, icons and upgrades, and from
 * the TileMap's Tiles component for names ending in "mode" and for every other name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class MouseUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// The first GameObject name that matches in the else-if chain picks an index into
    /// ManagerOptions.languageList, and a name with no branch leaves every text unchanged. Branches
    /// write to different places: thisText, the Text on child 0, the Text on child 1 (WarpButton
    /// only), or the Text on this object itself ("Text code"). Some indices are shared: "Title
    /// ship" and "Title structure" both read 437, and each research button reads the same index as
    /// the matching build label (406, 408, 454, 463, 489). Manager must carry a ManagerOptions
    /// whose languageList holds every index used here.
    /// </summary>
    public void setGameText()
    {
        if (gameObject.name == "Title cargo") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[400];}
        else if (gameObject.name == "Title CPU") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[511];}
        else if (gameObject.name == "Title power") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[503];}
        else if (gameObject.name == "Title build") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[445];}
        else if (gameObject.name == "Title crew") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[403];}
        else if (gameObject.name == "Title tasks") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[85].ToUpper();
                                                     // "Title tasks" sets a second label through a fixed
                                                     // path: grandparent, its third child (index 2), that
                                                     // child's first child. It works only while the
                                                     // hierarchy keeps that shape. ToUpper uses the
                                                     // current culture, as do the other upper-cased
                                                     // titles.
                                                     gameObject.transform.parent.parent.GetChild(2).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[102].ToUpper();}
        else if (gameObject.name == "Title structures") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[86].ToUpper();}
        else if (gameObject.name == "Title research") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[97].ToUpper();}
        else if (gameObject.name == "Title notification") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[105].ToUpper();}
        else if (gameObject.name == "Title jobs") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[641];}
        else if (gameObject.name == "Title color") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[537];}
        else if (gameObject.name == "Title ship") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[437];}
        else if (gameObject.name == "Title target") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[493];}
        else if (gameObject.name == "GeneralText") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[600];}
        else if (gameObject.name == "ScienceText") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[602];}
        else if (gameObject.name == "SystemsText") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[604];}
        else if (gameObject.name == "EngineerText") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[606];}
        else if (gameObject.name == "MilitaryText") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[608];}
        else if (gameObject.name == "CaptainText") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[610];}
        else if (gameObject.name == "Title structure") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[437];}
        else if (gameObject.name == "Build engineer text") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[406];}
        else if (gameObject.name == "Build furniture text") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[407];}
        else if (gameObject.name == "Build utility text") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[408];}
        else if (gameObject.name == "Build operations text") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[454];}
        else if (gameObject.name == "Build weapons text") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[463];}
        else if (gameObject.name == "Build defences text") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[489];}
        else if (gameObject.name == "BuildPrioritize") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[232];}
        else if (gameObject.name == "BuildRemove") {thisText.text = Manager.GetComponent<ManagerOptions>().languageList[402];}
        else if (gameObject.name == "ResetColors") {transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[620];}
        else if (gameObject.name == "ApplyColors") {transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[622];}
        else if (gameObject.name == "ColorImport") {transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[896];}
        else if (gameObject.name == "ColorExport") {transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[898];}
        else if (gameObject.name == "Battle stations") {transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[626];}
        else if (gameObject.name == "AllAboard") {transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[632];}
        else if (gameObject.name == "Evacuate") {transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[634];}
        else if (gameObject.name == "Auto target") {transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[628];}
        else if (gameObject.name == "WarpButton") {transform.GetChild(1).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[630];}
        else if (gameObject.name == "Text code") {GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[636];}
        else if (gameObject.name == "Engineering research button") {transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[406];}
        else if (gameObject.name == "Utility research button") {transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[408];}
        else if (gameObject.name == "Operations research button") {transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[454];}
        else if (gameObject.name == "Weapons research button") {transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[463];}
        else if (gameObject.name == "Defences research button") {transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[489];}

        // This runs after the lookup, so in debug mode thisText shows the object name instead of
        // the localized string. Branches that wrote to a child Text keep their localized text, and
        // thisText is still overwritten with the name.
        if (isDebug)
        {
            thisText.text = gameObject.name;
        }
    }

    /// <summary>
    /// Both lists are filled in the same role order (science, systems, engineer, military,
    /// captain), so index i in crewButtonsUp and index i in crewButtonsDown belong to the same
    /// role. Each call adds all five again and does not replace them.
    /// </summary>
    private void setupButtonList()
    {
        // The position in the list is the role's index, so reordering these lines changes which
        // role each index means.
        crewButtonsUp.Add(scienceUp);
        crewButtonsUp.Add(systemsUp);
        crewButtonsUp.Add(engineerUp);
        crewButtonsUp.Add(militaryUp);
        crewButtonsUp.Add(captainUp);

        // Must keep the same order as crewButtonsUp above so the two lists stay aligned by index.
        crewButtonsDown.Add(scienceDown);
        crewButtonsDown.Add(systemsDown);
        crewButtonsDown.Add(engineerDown);
        crewButtonsDown.Add(militaryDown);
        crewButtonsDown.Add(captainDown);
    }

    /// <summary>
    /// Buttons are created in the order of these calls, and the grouping comments below only
    /// document that order. A structure name followed by "&lt;name&gt; mode" gives that structure
    /// two swatches: the name alone goes to the getStructureColor fallback, and the "mode" entry
    /// goes to the suffix branch, which passes the name without " mode" to getModeColor.
    /// </summary>
    public void setupColorSelectionList()
    {
        //General
        createColorButton("Hull");
        // "Hull", "Floor" and "HullBrace" have no exact-match branch and no "mode" suffix, so they
        // take the getStructureColor fallback.
        createColorButton("Floor");
        createColorButton("HullBrace");

        //Transportation
        createColorButton("SCrate");

        //Engineering
        createColorButton("MiniEngine");
        // "MiniEngine mode" has 15 characters, and stripping the last 5 (" mode") gives the key
        // "MiniEngine" that getModeColor receives.
        createColorButton("MiniEngine mode");
        createColorButton("SReactor");
        createColorButton("SReactor mode");

        //Operation
        createColorButton("SLifeSupport");
        createColorButton("SLifeSupport mode");

        //Furniture
        createColorButton("Bed");
        createColorButton("Chair");
        createColorButton("STable");

        //Consoles
        createColorButton("NavigationConsole");
        createColorButton("NavigationConsole mode");
        createColorButton("RadarConsole");
        createColorButton("RadarConsole mode");
        createColorButton("TargetingConsole");
        createColorButton("TargetingConsole mode");
        createColorButton("HeatConsole");
        createColorButton("HeatConsole mode");
        createColorButton("ResearchConsole");
        createColorButton("ResearchConsole mode");
        createColorButton("MiningConsole");
        createColorButton("MiningConsole mode");
        // ShieldConsole gets only the structure swatch here, with no "ShieldConsole mode" entry,
        // unlike the consoles above it.
        createColorButton("ShieldConsole");

        //Core units
        createColorButton("ShipCore");
        createColorButton("ShipCore mode");
        createColorButton("WarpDrive");
        createColorButton("WarpDrive mode");

        //Defence
        createColorButton("SShield");
        // SShieldBoost sits between "SShield" and "SShield mode" only for display order. The
        // pairing comes from the name strings, not from adjacency.
        createColorButton("SShieldBoost");
        createColorButton("SShield mode");
        createColorButton("ArmorConsole");
        createColorButton("SArmorRepairer");
        createColorButton("SArmorPlate");

        //Utility and decorations
        createColorButton("CPU");
        createColorButton("CPU mode");
        createColorButton("WaterCooler");
        createColorButton("WaterCooler mode");
        createColorButton("SPlant");
        // This strips to "Plant", not "SPlant", so getModeColor is asked for "Plant" even though
        // the structure swatch above uses "SPlant".
        createColorButton("Plant mode");
        // "Dirt mode" strips to "Dirt", and no plain "Dirt" swatch is created.
        createColorButton("Dirt mode");
        createColorButton("Food");

        //Doors
        createColorButton("Door");

        //Energy
        createColorButton("SSolar");
        createColorButton("SSolar mode");

        //Mining
        createColorButton("SMiningLaser");
        createColorButton("SMiningLaser mode");

        //Weapons directional
        createColorButton("SLaser");
        createColorButton("SLaser mode");
        createColorButton("STorpedo");
        createColorButton("STorpedo mode");
        createColorButton("SRocket");
        createColorButton("SRocket mode");
        createColorButton("SPlasma");
        createColorButton("SPlasma mode");

        //Weapons front mounted
        createColorButton("SRailgun");
        createColorButton("SRailgun mode");
        createColorButton("SEMP");
        createColorButton("SEMP mode");
        createColorButton("SChaingun");
        createColorButton("SChaingun mode");

        //Upgrades
        createColorButton("WeaponUpgrade");
        // The four upgrade names all have exact-match branches that read structure[0], so they
        // never reach getStructureColor.
        createColorButton("EnergyUpgrade");
        createColorButton("ProjectileUpgrade");
        createColorButton("ExplosiveUpgrade");

        //Command
        createColorButton("HealthPad");
        createColorButton("HealthPad mode");
        createColorButton("Airlock");
        createColorButton("Airlock mode");
        createColorButton("CaptainsChair");
        createColorButton("CaptainsChair mode");
        createColorButton("FloorMarking");
        createColorButton("HullMarking");

        //Crew
        createColorButton("General");
        // The six crew names match the first branches of setColorSelectionButtonImageColor and
        // take their colours from this class's role colour fields, not from TileMap.
        createColorButton("Science");
        createColorButton("Systems");
        createColorButton("Engineer");
        createColorButton("Military");
        createColorButton("Captain");

        //Gear
        createColorButton("Welder");
        // Gear swatches read item and decoration colours from structure[0]. "EVAsuit" maps to
        // upgradeEVAColor and "EVAglass" to decorationEVAGlassColor.
        createColorButton("Tablet");
        createColorButton("Headset");
        createColorButton("EVAsuit");
        createColorButton("EVAglass");
        createColorButton("Extinguisher");
        createColorButton("CleanDirt");
        createColorButton("Watercan");

        //General status buttons in structurePanel
        createColorButton("HealthBar");
        // Each bar and icon name has its own exact-match branch reading a same-purpose colour from
        // structure[0].
        createColorButton("OxygenBar");
        createColorButton("EnergyBar");
        createColorButton("MoraleBar");
        createColorButton("ExperienceBar");
        createColorButton("StructureBar");
        createColorButton("WeaponRepeatBar");
        createColorButton("DragIcon");
        createColorButton("PrioritizeIcon");
        createColorButton("UnderConstruction");
        createColorButton("WorkIcon");
        createColorButton("RemoveIcon");

        //Power on / off in structurePanel
        createColorButton("structurePanelPowerOnColor");
        // Both power swatch names are spelled exactly like the structure[0] fields they read.
        createColorButton("structurePanelPowerOffColor");
    }

    private void createColorButton(string type)
    {
        // Buttons come from the pool rather than new instantiation. They are placed at this
        // object's position and rotation under ColorSelectionButtonsParent.
        PoolingSystem poolingSystem = PoolingSystem.Instance;
        // "ColorSelectionButton" must be a key the pooling system knows. The prefab must have
        // child 0 holding an Image (the swatch) and child 1 holding an Image whose own child 0
        // holds a Text.
        GameObject newButton = poolingSystem.InstantiateAPS("ColorSelectionButton", transform.position, transform.rotation, ColorSelectionButtonsParent);
        // The GameObject name is set to the type string, so a reused pooled object is renamed each
        // time it is handed out.
        newButton.name = type;

        // Called before the label is set. The colour lookup uses only the type string and does not
        // read the name just assigned.
        setColorSelectionButtonImageColor(newButton, type);

        // Child 1 is the label background and always gets menuPrimary, whatever the type.
        newButton.transform.GetChild(1).GetComponent<Image>().color = menuPrimary;

        // The label text comes from setColorSelectionButtonText for the same type string.
        newButton.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = setColorSelectionButtonText(type);
    }

    /// <summary>
    /// Tints child 0's Image of any button with the palette layout. Exact names are checked first,
    /// then the " mode" suffix, then everything else falls through to getStructureColor. Being
    /// public, it can be called again with an existing button to repaint its swatch. Only element 0
    /// of the Structures structure list is read in the exact-match branches.
    /// </summary>
    public void setColorSelectionButtonImageColor(GameObject button, string type)
    {
        // The crew branches come first and read MouseUI's own fields. Every branch after them, up
        // to the suffix test, reads a colour from TileMap's Structures component.
        if (type == "General"){button.transform.GetChild(0).GetComponent<Image>().color = generalColor;}
        else if (type == "Science"){button.transform.GetChild(0).GetComponent<Image>().color = scienceColor;}
        else if (type == "Systems"){button.transform.GetChild(0).GetComponent<Image>().color = systemsColor;}
        else if (type == "Engineer"){button.transform.GetChild(0).GetComponent<Image>().color = engineerColor;}
        else if (type == "Military"){button.transform.GetChild(0).GetComponent<Image>().color = militaryColor;}
        else if (type == "Captain"){button.transform.GetChild(0).GetComponent<Image>().color = captainColor;}
        else if (type == "Welder"){button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].itemWeldColor;}
        else if (type == "Tablet"){button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].itemTabletColor;}
        else if (type == "Headset"){button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].itemHeadsetColor;}
        else if (type == "EVAsuit"){button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].upgradeEVAColor;}
        else if (type == "EVAglass"){button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].decorationEVAGlassColor;}
        else if (type == "Extinguisher"){button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].itemFireFightColor;}
        else if (type == "CleanDirt"){button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].itemCleanDirtColor;}
        else if (type == "Watercan"){button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].itemWaterCanColor;}
        else if (type == "UnderConstruction"){button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structureConstructionColor;}
        else if (type == "WorkIcon"){button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].workIconColor;}
        else if (type == "DragIcon"){button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].dragIconColor;}
        else if (type == "PrioritizeIcon"){button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].prioritizeIconColor;}
        else if (type == "RemoveIcon"){button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].removeIconColor;}
        else if (type == "HealthBar"){button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].healthBar;}
        else if (type == "OxygenBar"){button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].oxygenBar;}
        else if (type == "EnergyBar"){button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].energyBar;}
        else if (type == "MoraleBar"){button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].moraleBar;}
        else if (type == "ExperienceBar"){button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].experienceBar;}
        else if (type == "StructureBar"){button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structureBar;}
        else if (type == "WeaponRepeatBar"){button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].weaponRepeatBar;}
        else if (type == "structurePanelPowerOnColor"){button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structurePanelPowerOnColor;}
        else if (type == "structurePanelPowerOffColor") {button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structurePanelPowerOffColor;}
        else if (type == "WeaponUpgrade"){button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structureWeaponUpgradeColor;}
        else if (type == "EnergyUpgrade"){button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structureEnergyUpgradeColor;}
        else if (type == "ProjectileUpgrade"){button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structureProjectileUpgradeColor;}
        else if (type == "ExplosiveUpgrade"){button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structureExplosiveUpgradeColor;}
        else if ((type.Length > 5) && (type.Substring(type.Length - 4, 4) == "mode")) //Depends on mode being at the end, always
        {
            // The test checks only the last four characters and needs at least six in total, while
            // this strip removes five, which assumes a separator before "mode". For example,
            // "SShield mode" has 12 characters: Substring(8, 4) is "mode", and Substring(0, 7) is
            // "SShield".
            button.transform.GetChild(0).GetComponent<Image>().color = TileMap.GetComponent<Tiles>().getModeColor(type.Substring(0, type.Length - 5));
        }
        else
        {
            // Reached by every type that matched neither an exact name nor the suffix, such as
            // "Hull", "Door" or "SLaser". The type string is passed through unchanged as the key.
            Color structureColor = TileMap.GetComponent<Tiles>().getStructureColor(type);
            button.transform.GetChild(0).GetComponent<Image>().color = structureColor;
        }
    }
}
