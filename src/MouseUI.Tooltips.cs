/*
 * Composes a pair of strings, a header and a body, for whichever UI element this MouseUI component
 * sits on, and returns one of the two per call. One long if/else-if chain picks the first matching
 * case, testing in turn the name argument, per-instance flags such as isCargoUI, the element's own
 * GameObject name and its parent's name. Fixed text comes by index from
 * ManagerOptions.languageList and keyBinds on the Manager object. Live figures come from
 * Structures and Tiles on TileMap, Structures on EnemyShip, crew AI components, ManagerResources
 * and ManagerJobs. Manager and TileMap are found lazily and cached in fields of the partial class,
 * while EnemyShip and DetectionPanel must already be assigned.
 */
using UnityEngine;

using UnityEngine.EventSystems; // required for new UI system
using UnityEngine.UI; // new UI system

public partial class MouseUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    /// <summary>
    /// Returns the header string when header is 0 and the body string for any other value, so a
    /// caller wanting both calls twice with the same name. Branch order decides the result, because
    /// the first true condition wins and no later branch is tested. The name argument is matched
    /// against fixed strings in some branches and ignored in others, which read this object's flags
    /// or hierarchy names instead.
    /// </summary>
    public string getToolTipTitle(string name, int header)
    {
        // Both parts start empty. A matching branch that assigns only one of them, or a nested if
        // that matches nothing, returns an empty string for the other part instead of null.
        string headerT = string.Empty;
        string textT = string.Empty;

        // Finds Manager by name on first use and keeps it in the field for later calls.
        // GameObject.Find returns null when no active object has that name, and the first
        // languageList lookup below would then throw.
        if (Manager == null)
        {
            Manager = GameObject.Find("Manager");
        }

        // Cached the same way as Manager. TileMap supplies the Structures component for ship
        // figures and the Tiles component for the selected structure branches near the end.
        if (TileMap == null)
        {
            TileMap = GameObject.Find("TileMap");
        }

        // This first group tests only the name argument, so it gives the same result whichever
        // element runs the method. Because it comes before every flag and object-name test, a
        // matching name wins over them.
        if (name == "Title crew")
        {
            // Each panel title pairs a header entry with a body entry at the next index, 12 and 13
            // here, and the later title branches follow the same pairing.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[12];
            textT = Manager.GetComponent<ManagerOptions>().languageList[13];
        }
        else if (name == "Title tasks")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[87]; //TASKS
            textT = Manager.GetComponent<ManagerOptions>().languageList[88];
        }
        else if (name == "Title structures")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[89]; //STRUCTURES
            textT = Manager.GetComponent<ManagerOptions>().languageList[90];
        }
        else if (name == "Title jobs")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[641]; //JOBS
            textT = Manager.GetComponent<ManagerOptions>().languageList[642];
        }
        else if (name == "Title job number")
        {
            // Same pattern with its own index pair. Only the name argument is checked, so a name
            // passed by any caller reaches it.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[14];
            textT = Manager.GetComponent<ManagerOptions>().languageList[15];
        }
        else if (name == "Title ship")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[443]; //SHIP
            textT = Manager.GetComponent<ManagerOptions>().languageList[444];
        }
        else if (name == "Title color")
        {
            // The existing comment marks the header entry. The body entry is the next index, as in
            // the branches above.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[537];//Ship coloring
            textT = Manager.GetComponent<ManagerOptions>().languageList[538];
        }
        else if (name == "Title build")
        {
            // Title branches end here. From the next branch onward the chain reads per-instance
            // state, so the name argument is ignored until the build-item branches further down.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[10];
            textT = Manager.GetComponent<ManagerOptions>().languageList[11];
        }
        else if(name == "Title target")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[493];
            textT = Manager.GetComponent<ManagerOptions>().languageList[494];
        }

        else if (isCargoUI)
        {
            // The header has the label, a line break, the free amount (cargoMax minus
            // cargoCurrent), three more list entries, then "(current/max" plus one entry and ")".
            // With cargoMax 120 and cargoCurrent 45 the second line starts "75 " and ends "(45/120
            // ...)". If current exceeds max, the free figure shows as negative.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[0] + "\n" + (TileMap.GetComponent<Structures>().structure[0].cargoMax - TileMap.GetComponent<Structures>().structure[0].cargoCurrent) + " "
                + Manager.GetComponent<ManagerOptions>().languageList[32] + " " + Manager.GetComponent<ManagerOptions>().languageList[33] + " " + "(" + TileMap.GetComponent<Structures>().structure[0].cargoCurrent
                + "/" + TileMap.GetComponent<Structures>().structure[0].cargoMax + " " + Manager.GetComponent<ManagerOptions>().languageList[34] + ")";
            // The body is a fixed entry, so only the header reflects live cargo values.
            textT = Manager.GetComponent<ManagerOptions>().languageList[1];
        }
        else if (isCPUUI || gameObject.name == "Image build cpu" || gameObject.name == "Text build cpu")
        {
            // Same layout as cargo, using cpuPoints. With cpuPointsMax 10 and cpuPoints 4 the
            // second line reads "6 ... (4/10 ...)". All values come from structure[0] of TileMap's
            // Structures component.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[511] + "\n" + (TileMap.GetComponent<Structures>().structure[0].cpuPointsMax - TileMap.GetComponent<Structures>().structure[0].cpuPoints) + " "
                + Manager.GetComponent<ManagerOptions>().languageList[32] + " " + Manager.GetComponent<ManagerOptions>().languageList[33] + " " + "(" + TileMap.GetComponent<Structures>().structure[0].cpuPoints
                + "/" + TileMap.GetComponent<Structures>().structure[0].cpuPointsMax + " " + Manager.GetComponent<ManagerOptions>().languageList[34] + ")";
            textT = Manager.GetComponent<ManagerOptions>().languageList[28];
        }
        else if (isShieldUI)
        {
            // The header shows shieldHP / shieldHPMax, then the current text of the Text component
            // on shieldBoostText inside " [+" and the unit entry. The bracket therefore repeats
            // whatever that label shows at call time: a label of "3" gives " [+3 ...]".
            headerT = Manager.GetComponent<ManagerOptions>().languageList[485] + "\n" + TileMap.GetComponent<Structures>().structure[0].shieldHP + " / " + TileMap.GetComponent<Structures>().structure[0].shieldHPMax +
                " [+" + TileMap.GetComponent<Structures>().shieldBoostText.GetComponent<Text>().text + " " + Manager.GetComponent<ManagerOptions>().languageList[38] + "]";
            textT = Manager.GetComponent<ManagerOptions>().languageList[486];
        }
        else if (isPowerUI || gameObject.name == "Image build power" || gameObject.name == "Text build power")
        {
            // Same free/used/max layout as cargo and CPU, built from powerPoints and
            // powerPointsMax. With max 50 and used 20 the line reads "30 ... (20/50 ...)".
            headerT = Manager.GetComponent<ManagerOptions>().languageList[16] + "\n" + (TileMap.GetComponent<Structures>().structure[0].powerPointsMax - TileMap.GetComponent<Structures>().structure[0].powerPoints) + " "
                + Manager.GetComponent<ManagerOptions>().languageList[32] + " " + Manager.GetComponent<ManagerOptions>().languageList[33] + " " + "(" + TileMap.GetComponent<Structures>().structure[0].powerPoints
                + "/" + TileMap.GetComponent<Structures>().structure[0].powerPointsMax + " " + Manager.GetComponent<ManagerOptions>().languageList[34] + ")";
            textT = Manager.GetComponent<ManagerOptions>().languageList[17];
        }
        else if (isArmorUI)
        {
            // Mirrors the shield header, reading armorHP and armorHPMax and the text shown on
            // armorBoostText.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[487] + "\n" + TileMap.GetComponent<Structures>().structure[0].armorHP + " / " + TileMap.GetComponent<Structures>().structure[0].armorHPMax +
                " [+" + TileMap.GetComponent<Structures>().armorBoostText.GetComponent<Text>().text + " " + Manager.GetComponent<ManagerOptions>().languageList[38] + "]";
            textT = Manager.GetComponent<ManagerOptions>().languageList[488];
        }
        else if (isStructureUI)
        {
            // Structure HP has no bracketed suffix, so the header is just the label and "current /
            // max" on a second line.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[491] + "\n" + TileMap.GetComponent<Structures>().structure[0].structureHP + " / " + TileMap.GetComponent<Structures>().structure[0].structureHPMax;
            textT = Manager.GetComponent<ManagerOptions>().languageList[492];
        }
        else if (isHeatUI)
        {
            // Unlike shield and armor, the bracket here holds the amountOfHeatToVent field on
            // Structures rather than a label's text. With heatPoints 30, heatPointsMax 100 and 5
            // to vent, the second line reads "30 / 100 [+5 ...]".
            headerT = Manager.GetComponent<ManagerOptions>().languageList[507] + "\n" + TileMap.GetComponent<Structures>().structure[0].heatPoints + " / " + TileMap.GetComponent<Structures>().structure[0].heatPointsMax + " [+"
                + TileMap.GetComponent<Structures>().amountOfHeatToVent + " " + Manager.GetComponent<ManagerOptions>().languageList[39] + "]";
            textT = Manager.GetComponent<ManagerOptions>().languageList[508];
        }

        else if (isTargetShieldUI)
        {
            // Same layout as the own-shield header, except the bracket opens with " [" and no "+".
            // The boost label's own text supplies any sign.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[495] + "\n" + EnemyShip.GetComponent<Structures>().structure[0].shieldHP + " / " + EnemyShip.GetComponent<Structures>().structure[0].shieldHPMax +
                " [" + EnemyShip.GetComponent<Structures>().shieldBoostText.GetComponent<Text>().text + " " + Manager.GetComponent<ManagerOptions>().languageList[38] + "]";
            textT = Manager.GetComponent<ManagerOptions>().languageList[496];
        }
        else if (isTargetArmorUI)
        {
            // Mirrors the target shield branch, reading armor values and armorBoostText from
            // EnemyShip's Structures.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[497] + "\n" + EnemyShip.GetComponent<Structures>().structure[0].armorHP + " / " + EnemyShip.GetComponent<Structures>().structure[0].armorHPMax +
                " [" + EnemyShip.GetComponent<Structures>().armorBoostText.GetComponent<Text>().text + " " + Manager.GetComponent<ManagerOptions>().languageList[38] + "]";
            textT = Manager.GetComponent<ManagerOptions>().languageList[498];
        }
        else if (isTargetStructureUI)
        {
            // Structure HP for the target, with no bracket, as in the own-ship version.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[499] + "\n" + EnemyShip.GetComponent<Structures>().structure[0].structureHP + " / " + EnemyShip.GetComponent<Structures>().structure[0].structureHPMax;
            textT = Manager.GetComponent<ManagerOptions>().languageList[500];
        }
        else if (isTargetHeatUI)
        {
            // Shows the target's heat, with amountOfHeatToVent placed in the bracket without a "+"
            // prefix.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[509] + "\n" + EnemyShip.GetComponent<Structures>().structure[0].heatPoints + " / " + EnemyShip.GetComponent<Structures>().structure[0].heatPointsMax + " [" +
                EnemyShip.GetComponent<Structures>().amountOfHeatToVent + " " + Manager.GetComponent<ManagerOptions>().languageList[39] + "]";
            textT = Manager.GetComponent<ManagerOptions>().languageList[510];
        }
        else if (isAccuracyUI)
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[529];
            // The body is a multi-line list of "label: value" lines: total combat points, total
            // shooting weapons and shipAccuracy. After a blank line made by "\n\n" comes
            // miningLength. The header stays a fixed entry.
            textT = Manager.GetComponent<ManagerOptions>().languageList[530] + "\n" + Manager.GetComponent<ManagerOptions>().languageList[596] + ": " + TileMap.GetComponent<Structures>().totalCombatPoints + "\n"
                + Manager.GetComponent<ManagerOptions>().languageList[595] + ": " + TileMap.GetComponent<Structures>().totalShootingWeapons + "\n" + Manager.GetComponent<ManagerOptions>().languageList[594] + ": " 
                + TileMap.GetComponent<Structures>().structure[0].shipAccuracy + "\n\n" + Manager.GetComponent<ManagerOptions>().languageList[354] + ": " + TileMap.GetComponent<Structures>().structure[0].miningLength;
        }
        else if (isEvadeUI)
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[531];
            // Five body lines after the description: nav console skill, engine skill, engine
            // capacity, mass and evade. Mass is printed after a literal "-", so a shipMass of 40
            // appears as "-40".
            textT = Manager.GetComponent<ManagerOptions>().languageList[532] + "\n" + Manager.GetComponent<ManagerOptions>().languageList[591] + ": " + TileMap.GetComponent<Structures>().totalSkillOnNavConsoles + "\n"
                + Manager.GetComponent<ManagerOptions>().languageList[597] + ": " + TileMap.GetComponent<Structures>().totalSkillOnEngines + "\n" + Manager.GetComponent<ManagerOptions>().languageList[592] + ": "
                + TileMap.GetComponent<Structures>().totalEngineCapacity + "\n" + Manager.GetComponent<ManagerOptions>().languageList[593] + ": -" + TileMap.GetComponent<Structures>().structure[0].shipMass + "\n"
                + Manager.GetComponent<ManagerOptions>().languageList[594] + ": " + TileMap.GetComponent<Structures>().structure[0].shipEvade;
        }
        else if (isRadarUI)
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[637];
            // The body is the description plus a single line holding totalRadarPoints from
            // TileMap's Structures.
            textT = Manager.GetComponent<ManagerOptions>().languageList[638] + "\n" + Manager.GetComponent<ManagerOptions>().languageList[639] + ": " + TileMap.GetComponent<Structures>().totalRadarPoints;
        }
        else if (isTargetAccuracyUI)
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[533];
            // Same lines as the own-ship accuracy body but read from EnemyShip, and it stops after
            // shipAccuracy with no mining line.
            textT = Manager.GetComponent<ManagerOptions>().languageList[534] + "\n" + Manager.GetComponent<ManagerOptions>().languageList[596] + ": " + EnemyShip.GetComponent<Structures>().totalCombatPoints + "\n"
                + Manager.GetComponent<ManagerOptions>().languageList[595] + ": " + EnemyShip.GetComponent<Structures>().totalShootingWeapons + "\n" + Manager.GetComponent<ManagerOptions>().languageList[594] + ": "
                + EnemyShip.GetComponent<Structures>().structure[0].shipAccuracy;
        }
        else if (isTargetEvadeUI)
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[535];
            // Same five lines as the own-ship evade body, read from EnemyShip, again with mass
            // shown after a literal minus sign.
            textT = Manager.GetComponent<ManagerOptions>().languageList[536] + "\n" + Manager.GetComponent<ManagerOptions>().languageList[591] + ": " + EnemyShip.GetComponent<Structures>().totalSkillOnNavConsoles + "\n"
                + Manager.GetComponent<ManagerOptions>().languageList[597] + ": " + EnemyShip.GetComponent<Structures>().totalSkillOnEngines + "\n" + Manager.GetComponent<ManagerOptions>().languageList[592] + ": "
                + EnemyShip.GetComponent<Structures>().totalEngineCapacity + "\n" + Manager.GetComponent<ManagerOptions>().languageList[593] + ": -" + EnemyShip.GetComponent<Structures>().structure[0].shipMass + "\n"
                + Manager.GetComponent<ManagerOptions>().languageList[594] + ": " + EnemyShip.GetComponent<Structures>().structure[0].shipEvade;
        }
        else if (isShieldRechargeUI)
        {
            // The recharge branches and the resource branches below show fixed text only, with no
            // live values.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[567];
            textT = Manager.GetComponent<ManagerOptions>().languageList[568];
        }
        else if (isTargetShieldRechargeUI)
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[569];
            textT = Manager.GetComponent<ManagerOptions>().languageList[570];
        }
        else if (isArmorRechargeUI)
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[571];
            textT = Manager.GetComponent<ManagerOptions>().languageList[572];
        }
        else if (isTargetArmorRechargeUI)
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[573];
            textT = Manager.GetComponent<ManagerOptions>().languageList[574];
        }
        else if (isFoodResourceUI)
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[2];
            textT = Manager.GetComponent<ManagerOptions>().languageList[3];
        }
        else if (isMetalResourceUI || gameObject.name == "Image build metal" || gameObject.name == "Text build metal")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[4];
            textT = Manager.GetComponent<ManagerOptions>().languageList[5];
        }
        else if (isGoldResourceUI || gameObject.name == "Image build gold" || gameObject.name == "Text build gold")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[23];
            textT = Manager.GetComponent<ManagerOptions>().languageList[24];
        }
        else if (isSiliconResourceUI || gameObject.name == "Image build silicon" || gameObject.name == "Text build silicon")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[25];
            textT = Manager.GetComponent<ManagerOptions>().languageList[26];
        }
        else if (isWaterResourceUI)
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[6];
            textT = Manager.GetComponent<ManagerOptions>().languageList[7];
        }
        else if (isCreditResourceUI)
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[8];
            textT = Manager.GetComponent<ManagerOptions>().languageList[9];
        }

        else if (gameObject.name == "BuildRemove")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[200];
            textT = Manager.GetComponent<ManagerOptions>().languageList[201];
        }
        else if (gameObject.name == "BuildPrioritize")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[232];
            textT = Manager.GetComponent<ManagerOptions>().languageList[233];
        }
        else if (gameObject.name == "ButtonBuildHull" || name == "Hull")
        {
            // Build items match either the build button's object name or the name argument equal
            // to a structure type, such as "Hull". The second form lets the MenuStructure branches
            // near the end call this method with a tile's structureType to get that item's header.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[202];
            textT = Manager.GetComponent<ManagerOptions>().languageList[203];
        }
        else if (gameObject.name == "ButtonBuildHullCorner" || name == "HullCorner")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[237];
            textT = Manager.GetComponent<ManagerOptions>().languageList[238];
        }
        else if (gameObject.name == "ButtonBuildFloor" || name == "Floor")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[204];
            textT = Manager.GetComponent<ManagerOptions>().languageList[205];
        }
        else if (gameObject.name == "ButtonBuildBed" || gameObject.transform.parent.name == "BedName" || name == "Bed")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[206];
            textT = Manager.GetComponent<ManagerOptions>().languageList[207];
        }
        else if (gameObject.name == "ButtonBuildSCrate" || name == "SCrate")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[208];
            // The capacity value from returnCargoSmall goes between the label and the unit entry
            // at index 211. A return value of 50 gives "label: 50 unit".
            textT = Manager.GetComponent<ManagerOptions>().languageList[209] + ": " + TileMap.GetComponent<Structures>().returnCargoSmall() +
                " " + Manager.GetComponent<ManagerOptions>().languageList[211];
        }
        else if (gameObject.name == "ButtonBuildMCrate" || name == "MCrate")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[210];
            // Same layout as the small crate but with returnCargoMedium. The label entry 209 and
            // unit entry 211 are shared by all three crate sizes.
            textT = Manager.GetComponent<ManagerOptions>().languageList[209] + ": " + TileMap.GetComponent<Structures>().returnCargoMedium() +
                " " + Manager.GetComponent<ManagerOptions>().languageList[211];
        }
        else if (gameObject.name == "ButtonBuildLCrate" || name == "LCrate")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[259];
            // Large crate, using returnCargoLarge with the shared label and unit entries.
            textT = Manager.GetComponent<ManagerOptions>().languageList[209] + ": " + TileMap.GetComponent<Structures>().returnCargoLarge() +
                " " + Manager.GetComponent<ManagerOptions>().languageList[211];
        }
        else if (gameObject.name == "ButtonBuildMiniEngine" || name == "MiniEngine")
        {
            // Engines, life support, furniture and consoles use fixed header/body pairs with no
            // live numbers.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[261];
            textT = Manager.GetComponent<ManagerOptions>().languageList[262];
        }
        else if (gameObject.name == "ButtonBuildSEngine" || name == "SEngine")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[214];
            textT = Manager.GetComponent<ManagerOptions>().languageList[215];
        }
        else if (gameObject.name == "ButtonBuildMEngine" || name == "MEngine")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[216];
            textT = Manager.GetComponent<ManagerOptions>().languageList[217];
        }
        else if (gameObject.name == "ButtonBuildLEngine" || name == "LEngine")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[218];
            textT = Manager.GetComponent<ManagerOptions>().languageList[219];
        }
        else if (gameObject.name == "ButtonBuildSReactor" || name == "SReactor")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[245];
            // Reactor bodies follow the crate layout with their own label entries (246, 248, 250)
            // and the shared unit entry 211, filled by returnSReactor, returnMReactor or
            // returnLReactor.
            textT = Manager.GetComponent<ManagerOptions>().languageList[246] + ": " + TileMap.GetComponent<Structures>().returnSReactor() +
                " " + Manager.GetComponent<ManagerOptions>().languageList[211];
        }
        else if (gameObject.name == "ButtonBuildMReactor" || name == "MReactor")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[247];
            textT = Manager.GetComponent<ManagerOptions>().languageList[248] + ": " + TileMap.GetComponent<Structures>().returnMReactor() +
                " " + Manager.GetComponent<ManagerOptions>().languageList[211];
        }
        else if (gameObject.name == "ButtonBuildLReactor" || name == "LReactor")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[249];
            textT = Manager.GetComponent<ManagerOptions>().languageList[250] + ": " + TileMap.GetComponent<Structures>().returnLReactor() +
                " " + Manager.GetComponent<ManagerOptions>().languageList[211];
        }
        else if (gameObject.name == "ButtonBuildSLifeSupport" || name == "SLifeSupport")
        {
            // Life support sizes S, M and L each map to their own fixed pair of entries.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[265];
            textT = Manager.GetComponent<ManagerOptions>().languageList[266];
        }
        else if (gameObject.name == "ButtonBuildMLifeSupport" || name == "MLifeSupport")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[267];
            textT = Manager.GetComponent<ManagerOptions>().languageList[268];
        }
        else if (gameObject.name == "ButtonBuildLLifeSupport" || name == "LLifeSupport")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[269];
            textT = Manager.GetComponent<ManagerOptions>().languageList[270];
        }
        else if (gameObject.name == "ButtonBuildChair" || name == "Chair")
        {
            // Chair and table sizes give fixed text, matched by button name or structure type.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[220];
            textT = Manager.GetComponent<ManagerOptions>().languageList[221];
        }
        else if (gameObject.name == "ButtonBuildSTable" || name == "STable")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[222];
            textT = Manager.GetComponent<ManagerOptions>().languageList[223];
        }
        else if (gameObject.name == "ButtonBuildMTable" || name == "MTable")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[224];
            textT = Manager.GetComponent<ManagerOptions>().languageList[225];
        }
        else if (gameObject.name == "ButtonBuildLTable" || name == "LTable")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[226];
            textT = Manager.GetComponent<ManagerOptions>().languageList[227];
        }
        else if (gameObject.name == "ButtonBuildNavigationConsole" || name == "NavigationConsole")
        {
            // Each console type has its own fixed header/body pair. The name argument lets
            // structure tiles of that type reuse the text.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[251];
            textT = Manager.GetComponent<ManagerOptions>().languageList[252];
        }
        else if (gameObject.name == "ButtonBuildRadarConsole" || name == "RadarConsole")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[253];
            textT = Manager.GetComponent<ManagerOptions>().languageList[254];
        }
        else if (gameObject.name == "ButtonBuildTargetingConsole" || name == "TargetingConsole")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[255];
            textT = Manager.GetComponent<ManagerOptions>().languageList[256];
        }
        else if (gameObject.name == "ButtonBuildShieldConsole" || name == "ShieldConsole")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[257];
            textT = Manager.GetComponent<ManagerOptions>().languageList[258];
        }
        else if (gameObject.name == "ButtonBuildArmorConsole" || name == "ArmorConsole")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[331];
            textT = Manager.GetComponent<ManagerOptions>().languageList[332];
        }
        else if (gameObject.name == "ButtonBuildCommunicationsConsole" || name == "CommunicationsConsole")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[311];
            textT = Manager.GetComponent<ManagerOptions>().languageList[312];
        }
        else if (gameObject.name == "ButtonBuildHeatConsole" || name == "HeatConsole")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[313];
            textT = Manager.GetComponent<ManagerOptions>().languageList[314];
        }
        else if (gameObject.name == "ButtonBuildResearchConsole" || name == "ResearchConsole")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[373];
            textT = Manager.GetComponent<ManagerOptions>().languageList[374];
        }
        else if (gameObject.name == "ButtonBuildMiningConsole" || name == "MiningConsole")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[387];
            textT = Manager.GetComponent<ManagerOptions>().languageList[388];
        }
        else if (gameObject.name == "ButtonBuildCommsArray" || name == "CommsArray")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[315];
            textT = Manager.GetComponent<ManagerOptions>().languageList[316];
        }
        else if (gameObject.name == "ButtonBuildRadar" || name == "Radar")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[327];
            textT = Manager.GetComponent<ManagerOptions>().languageList[328];
        }
        else if (gameObject.name == "ButtonBuildCPU" || name == "CPU")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[323];
            // The CPU body shows returnCPU followed by the shared unit entry, in the same "label:
            // value unit" shape as the crates.
            textT = Manager.GetComponent<ManagerOptions>().languageList[324] + ": " + TileMap.GetComponent<Structures>().returnCPU() + 
                " " + Manager.GetComponent<ManagerOptions>().languageList[211];
        }
        else if (gameObject.name == "ButtonBuildCPUPanel" || name == "CPUPanel")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[365];
            // Same as the CPU branch with returnCPUPanel and its own label entry.
            textT = Manager.GetComponent<ManagerOptions>().languageList[366] + ": " + TileMap.GetComponent<Structures>().returnCPUPanel() +
                " " + Manager.GetComponent<ManagerOptions>().languageList[211];
        }
        else if (gameObject.name == "ButtonBuildWaterCooler" || name == "WaterCooler")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[325];
            textT = Manager.GetComponent<ManagerOptions>().languageList[326];
        }
        else if (gameObject.name == "ButtonBuildSHeatVent" || name == "SHeatVent")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[317];
            // The body adds two lines, each starting "\n+ ": the venting value from
            // returnHeatVenting and then the capacity from returnHeatCapacity, both keyed by
            // "SHeatVent". With 2 and 10 the lines read "+ 2 ..." and "+ 10 ...".
            textT = Manager.GetComponent<ManagerOptions>().languageList[318] + "\n+ " + TileMap.GetComponent<Structures>().returnHeatVenting("SHeatVent") + " "
                + Manager.GetComponent<ManagerOptions>().languageList[386] + "\n+ "
                + TileMap.GetComponent<Structures>().returnHeatCapacity("SHeatVent") + " " + Manager.GetComponent<ManagerOptions>().languageList[385];
        }
        else if (gameObject.name == "ButtonBuildMHeatVent" || name == "MHeatVent")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[384];
            // The medium vent uses the same body label entry 318 as the small vent and passes
            // "MHeatVent" to both Structures lookups. Only the header entry differs.
            textT = Manager.GetComponent<ManagerOptions>().languageList[318] + "\n+ " + TileMap.GetComponent<Structures>().returnHeatVenting("MHeatVent") +
                " " + Manager.GetComponent<ManagerOptions>().languageList[386] + "\n+ " 
                + TileMap.GetComponent<Structures>().returnHeatCapacity("MHeatVent") + " " + Manager.GetComponent<ManagerOptions>().languageList[385];
        }
        else if (gameObject.name == "ButtonBuildShipCore" || name == "ShipCore")
        {
            // The ship core uses a fixed header/body pair.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[382];
            textT = Manager.GetComponent<ManagerOptions>().languageList[383];
        }
        else if (gameObject.name == "ButtonBuildSLaser" || name == "SLaser")
        {

            headerT = Manager.GetComponent<ManagerOptions>().languageList[271];
            // After a blank line the body lists four getWeaponDamage results, for the "Shield",
            // "Hull", "Crew" and "Heat" categories, each passing -1 for the last two arguments. It
            // then gives getWeaponRepeatTime with a literal "s" suffix, so a repeat time of 2.5
            // shows "2.5s". The heat line reuses label entry 507, which the own-heat header also
            // uses.
            textT = Manager.GetComponent<ManagerOptions>().languageList[272] + "\n\n" + Manager.GetComponent<ManagerOptions>().languageList[367] + ": "
                + TileMap.GetComponent<Structures>().getWeaponDamage("SLaser", "Shield", -1, -1) + "\n" + Manager.GetComponent<ManagerOptions>().languageList[368] + ": "
                + TileMap.GetComponent<Structures>().getWeaponDamage("SLaser", "Hull", -1, -1) + "\n" + Manager.GetComponent<ManagerOptions>().languageList[369] + ": "
                + TileMap.GetComponent<Structures>().getWeaponDamage("SLaser", "Crew", -1, -1) + "\n" + Manager.GetComponent<ManagerOptions>().languageList[507] + ": "
                + TileMap.GetComponent<Structures>().getWeaponDamage("SLaser", "Heat", -1, -1) + "\n" + Manager.GetComponent<ManagerOptions>().languageList[370] + ": " + TileMap.GetComponent<Structures>().getWeaponRepeatTime("SLaser") + "s";
        }
        else if (gameObject.name == "ButtonBuildSChaingun" || name == "SChaingun")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[285];
            // Same stat lines as the laser, but the shield, hull and crew lines get a literal "
            // x5" after the value and the heat line does not. A shield damage of 3 shows as "3
            // x5".
            textT = Manager.GetComponent<ManagerOptions>().languageList[286] + "\n\n" + Manager.GetComponent<ManagerOptions>().languageList[367] + ": "
                + TileMap.GetComponent<Structures>().getWeaponDamage("SChaingun", "Shield", -1, -1) + " x5\n" + Manager.GetComponent<ManagerOptions>().languageList[368] + ": "
                + TileMap.GetComponent<Structures>().getWeaponDamage("SChaingun", "Hull", -1, -1) + " x5\n" + Manager.GetComponent<ManagerOptions>().languageList[369] + ": "
                + TileMap.GetComponent<Structures>().getWeaponDamage("SChaingun", "Crew", -1, -1) + " x5\n" + Manager.GetComponent<ManagerOptions>().languageList[507] + ": "
                + TileMap.GetComponent<Structures>().getWeaponDamage("SChaingun", "Heat", -1, -1) + "\n" + Manager.GetComponent<ManagerOptions>().languageList[370] + ": "
                + TileMap.GetComponent<Structures>().getWeaponRepeatTime("SChaingun") + "s";
        }
        else if (gameObject.name == "ButtonBuildSPlasma" || name == "SPlasma")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[279];
            // Plasma uses the laser layout with no multiplier, passing "SPlasma" to every
            // Structures call.
            textT = Manager.GetComponent<ManagerOptions>().languageList[280] + "\n\n" + Manager.GetComponent<ManagerOptions>().languageList[367] + ": "
                + TileMap.GetComponent<Structures>().getWeaponDamage("SPlasma", "Shield", -1, -1) + "\n" + Manager.GetComponent<ManagerOptions>().languageList[368] + ": "
                + TileMap.GetComponent<Structures>().getWeaponDamage("SPlasma", "Hull", -1, -1) + "\n" + Manager.GetComponent<ManagerOptions>().languageList[369] + ": "
                + TileMap.GetComponent<Structures>().getWeaponDamage("SPlasma", "Crew", -1, -1) + "\n" + Manager.GetComponent<ManagerOptions>().languageList[507] + ": "
                + TileMap.GetComponent<Structures>().getWeaponDamage("SPlasma", "Heat", -1, -1) + "\n" + Manager.GetComponent<ManagerOptions>().languageList[370] + ": "
                + TileMap.GetComponent<Structures>().getWeaponRepeatTime("SPlasma") + "s";
        }
        else if (gameObject.name == "ButtonBuildSEMP" || name == "SEMP")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[283];
            // The EMP body is the laser layout with "SEMP" as the weapon key.
            textT = Manager.GetComponent<ManagerOptions>().languageList[284] + "\n\n" + Manager.GetComponent<ManagerOptions>().languageList[367] + ": "
                + TileMap.GetComponent<Structures>().getWeaponDamage("SEMP", "Shield", -1, -1) + "\n" + Manager.GetComponent<ManagerOptions>().languageList[368] + ": "
                + TileMap.GetComponent<Structures>().getWeaponDamage("SEMP", "Hull", -1, -1) + "\n" + Manager.GetComponent<ManagerOptions>().languageList[369] + ": "
                + TileMap.GetComponent<Structures>().getWeaponDamage("SEMP", "Crew", -1, -1) + "\n" + Manager.GetComponent<ManagerOptions>().languageList[507] + ": "
                + TileMap.GetComponent<Structures>().getWeaponDamage("SEMP", "Heat", -1, -1) + "\n" + Manager.GetComponent<ManagerOptions>().languageList[370] + ": "
                + TileMap.GetComponent<Structures>().getWeaponRepeatTime("SEMP") + "s";
        }
        else if (gameObject.name == "ButtonBuildSRocket" || name == "SRocket")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[277];
            // Rockets append a literal " x4" to the shield, hull and crew lines, like the
            // chaingun's " x5", and leave the heat line bare.
            textT = Manager.GetComponent<ManagerOptions>().languageList[278] + "\n\n" + Manager.GetComponent<ManagerOptions>().languageList[367] + ": "
                + TileMap.GetComponent<Structures>().getWeaponDamage("SRocket", "Shield", -1, -1) + " x4\n" + Manager.GetComponent<ManagerOptions>().languageList[368] + ": "
                + TileMap.GetComponent<Structures>().getWeaponDamage("SRocket", "Hull", -1, -1) + " x4\n" + Manager.GetComponent<ManagerOptions>().languageList[369] + ": "
                + TileMap.GetComponent<Structures>().getWeaponDamage("SRocket", "Crew", -1, -1) + " x4\n" + Manager.GetComponent<ManagerOptions>().languageList[507] + ": "
                + TileMap.GetComponent<Structures>().getWeaponDamage("SRocket", "Heat", -1, -1) + "\n" + Manager.GetComponent<ManagerOptions>().languageList[370] + ": "
                + TileMap.GetComponent<Structures>().getWeaponRepeatTime("SRocket") + "s";
        }
        else if (gameObject.name == "ButtonBuildSTorpedo" || name == "STorpedo")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[275];
            // The torpedo body is the laser layout with "STorpedo" as the weapon key.
            textT = Manager.GetComponent<ManagerOptions>().languageList[276] + "\n\n" + Manager.GetComponent<ManagerOptions>().languageList[367] + ": "
                + TileMap.GetComponent<Structures>().getWeaponDamage("STorpedo", "Shield", -1, -1) + "\n" + Manager.GetComponent<ManagerOptions>().languageList[368] + ": "
                + TileMap.GetComponent<Structures>().getWeaponDamage("STorpedo", "Hull", -1, -1) + "\n" + Manager.GetComponent<ManagerOptions>().languageList[369] + ": "
                + TileMap.GetComponent<Structures>().getWeaponDamage("STorpedo", "Crew", -1, -1) + "\n" + Manager.GetComponent<ManagerOptions>().languageList[507] + ": "
                + TileMap.GetComponent<Structures>().getWeaponDamage("STorpedo", "Heat", -1, -1) + "\n" + Manager.GetComponent<ManagerOptions>().languageList[370] + ": "
                + TileMap.GetComponent<Structures>().getWeaponRepeatTime("STorpedo") + "s";
        }
        else if (gameObject.name == "ButtonBuildSRailgun" || name == "SRailgun")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[281];
            // The railgun body has the same five stat lines in the same order, with the line
            // breaks placed differently in the source. The output order is unchanged.
            textT = Manager.GetComponent<ManagerOptions>().languageList[282] + "\n\n" + Manager.GetComponent<ManagerOptions>().languageList[367] + ": " + TileMap.GetComponent<Structures>().getWeaponDamage("SRailgun", "Shield", -1, -1)
                + "\n" + Manager.GetComponent<ManagerOptions>().languageList[368] + ": " + TileMap.GetComponent<Structures>().getWeaponDamage("SRailgun", "Hull", -1, -1) + "\n"
                + Manager.GetComponent<ManagerOptions>().languageList[369] + ": " + TileMap.GetComponent<Structures>().getWeaponDamage("SRailgun", "Crew", -1, -1) 
                + "\n" + Manager.GetComponent<ManagerOptions>().languageList[507] + ": " + TileMap.GetComponent<Structures>().getWeaponDamage("SRailgun", "Heat", -1, -1) + "\n" + Manager.GetComponent<ManagerOptions>().languageList[370]
                + ": " + TileMap.GetComponent<Structures>().getWeaponRepeatTime("SRailgun") + "s";
        }
        else if (gameObject.name == "ButtonBuildSShield" || name == "SShield")
        {
            // Shield, shield boost, repairer and health pad use fixed text only.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[273];
            textT = Manager.GetComponent<ManagerOptions>().languageList[274];
        }
        else if (gameObject.name == "ButtonBuildSShieldBoost" || name == "SShieldBoost")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[287];
            textT = Manager.GetComponent<ManagerOptions>().languageList[288];
        }
        else if (gameObject.name == "ButtonBuildSArmorRepairer" || name == "SArmorRepairer")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[295];
            textT = Manager.GetComponent<ManagerOptions>().languageList[296];
        }
        else if (gameObject.name == "ButtonBuildHealthPad" || name == "HealthPad")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[307];
            textT = Manager.GetComponent<ManagerOptions>().languageList[308];
        }
        else if (gameObject.name == "ButtonBuildCargoRack" || name == "CargoRack")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[309];
            // The cargo rack follows the crate layout, filled by returnCargoRack with the shared
            // unit entry 211.
            textT = Manager.GetComponent<ManagerOptions>().languageList[310] + ": " + TileMap.GetComponent<Structures>().returnCargoRack() +
                " " + Manager.GetComponent<ManagerOptions>().languageList[211];
        }
        else if (gameObject.name == "ButtonBuildSPlant" || gameObject.transform.parent.name == "SPlantName" || name == "SPlant")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[239];
            textT = Manager.GetComponent<ManagerOptions>().languageList[240];
        }
        else if (gameObject.name == "ButtonBuildMPlant" || gameObject.transform.parent.name == "MPlantName" || name == "MPlant")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[241];
            textT = Manager.GetComponent<ManagerOptions>().languageList[242];
        }
        else if (gameObject.name == "ButtonBuildLPlant" || gameObject.transform.parent.name == "LPlantName" || name == "LPlant")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[243];
            textT = Manager.GetComponent<ManagerOptions>().languageList[244];
        }
        else if (gameObject.name == "ButtonBuildFood" || gameObject.transform.parent.name == "FoodName" || name == "Food")
        {
            // Food matches the button, the FoodName parent, or the "Food" structure type.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[212];
            textT = Manager.GetComponent<ManagerOptions>().languageList[213];
        }
        else if (gameObject.name == "ButtonBuildDoor" || gameObject.transform.parent.name == "DoorName" || name == "Door")
        {
            // Doors and airlocks give fixed pairs through any of their three matching forms.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[228];
            textT = Manager.GetComponent<ManagerOptions>().languageList[229];
        }
        else if (gameObject.name == "ButtonBuildAirlock" || gameObject.transform.parent.name == "AirlockName" || name == "Airlock")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[230];
            textT = Manager.GetComponent<ManagerOptions>().languageList[231];
        }
        else if (gameObject.name == "ButtonBuildSSolar" || gameObject.transform.parent.name == "SSolarName" || name == "SSolar")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[319];
            // The small solar body shows returnSolar in the "label: value unit" shape.
            textT = Manager.GetComponent<ManagerOptions>().languageList[320] + ": " + TileMap.GetComponent<Structures>().returnSolar() + " " 
                + Manager.GetComponent<ManagerOptions>().languageList[211];
        }
        else if (gameObject.name == "ButtonBuildMSolar" || gameObject.transform.parent.name == "MSolarName" || name == "MSolar")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[321];
            // The medium solar body uses returnSolarMedium with its own label entry 322.
            textT = Manager.GetComponent<ManagerOptions>().languageList[322] + ": " + TileMap.GetComponent<Structures>().returnSolarMedium() + 
                " " + Manager.GetComponent<ManagerOptions>().languageList[211];
        }
        else if (gameObject.transform.parent.name == "ButtonWorkEnable")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[472];
            // The body ends with the bound key from keyBinds[23] in brackets. If that binding
            // holds "K", the text ends " [K]".
            textT = Manager.GetComponent<ManagerOptions>().languageList[473] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[23] + "]";
        }
        else if (gameObject.transform.parent.name == "ButtonWorkDisable")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[474];
            textT = Manager.GetComponent<ManagerOptions>().languageList[475] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[24] + "]";
        }
        else if (gameObject.transform.parent.name == "ButtonWarpJump")
        {
            // The warp jump button shows fixed text and no key binding.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[504];
            textT = Manager.GetComponent<ManagerOptions>().languageList[505];
        }
        else if (gameObject.transform.parent.name == "ButtonPowerEnable")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[448];
            // Power enable shows keyBinds[20] and power disable shows keyBinds[19].
            textT = Manager.GetComponent<ManagerOptions>().languageList[449] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[20] + "]";
        }
        else if (gameObject.transform.parent.name == "ButtonPowerDisable")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[450];
            textT = Manager.GetComponent<ManagerOptions>().languageList[451] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[19] + "]";
        }
        else if (gameObject.name == "ButtonBuildSArmorPlate" || name == "SArmorPlate")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[289];
            // Armor plate bodies show returnSArmor, returnMArmor or returnLArmor with the unit
            // entry 211, one label entry per size.
            textT = Manager.GetComponent<ManagerOptions>().languageList[290] + ": " + TileMap.GetComponent<Structures>().returnSArmor() +
                " " + Manager.GetComponent<ManagerOptions>().languageList[211];
        }
        else if (gameObject.name == "ButtonBuildMArmorPlate" || name == "MArmorPlate")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[291];
            textT = Manager.GetComponent<ManagerOptions>().languageList[292] + ": " + TileMap.GetComponent<Structures>().returnMArmor() +
                " " + Manager.GetComponent<ManagerOptions>().languageList[211];
        }
        else if (gameObject.name == "ButtonBuildLArmorPlate" || name == "LArmorPlate")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[293];
            textT = Manager.GetComponent<ManagerOptions>().languageList[294] + ": " + TileMap.GetComponent<Structures>().returnLArmor() +
                " " + Manager.GetComponent<ManagerOptions>().languageList[211];
        }
        else if (gameObject.name == "ButtonBuildCaptainsChair" || name == "CaptainsChair")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[297];
            // The body is the item's description, a line break, then entry 333. The warp drive
            // branch appends the same entry.
            textT = Manager.GetComponent<ManagerOptions>().languageList[298] + "\n" + Manager.GetComponent<ManagerOptions>().languageList[333];
        }
        else if (gameObject.name == "ButtonBuildWarpDrive" || name == "WarpDrive")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[299];
            // Same two-line body shape as the captain's chair, using the warp drive's own
            // description entry.
            textT = Manager.GetComponent<ManagerOptions>().languageList[300] + "\n" + Manager.GetComponent<ManagerOptions>().languageList[333];
        }
        else if (gameObject.name == "ButtonBuildSMiningLaser" || name == "SMiningLaser")
        {
            // Mining laser, floor and hull markings and hull brace use fixed pairs.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[301];
            textT = Manager.GetComponent<ManagerOptions>().languageList[302];
        }
        else if (gameObject.name == "ButtonBuildFloorMarking" || name == "FloorMarking")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[303];
            textT = Manager.GetComponent<ManagerOptions>().languageList[304];
        }
        else if (gameObject.name == "ButtonBuildHullMarking" || name == "HullMarking")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[371];
            textT = Manager.GetComponent<ManagerOptions>().languageList[372];
        }
        else if (gameObject.name == "ButtonBuildHullBrace" || name == "HullBrace")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[329];
            textT = Manager.GetComponent<ManagerOptions>().languageList[330];
        }
        else if (gameObject.name == "ButtonBuildMiningExtender" || name == "MiningExtender")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[336];
            // The mining extender body shows returnMiningExtension followed by the shared unit
            // entry.
            textT = Manager.GetComponent<ManagerOptions>().languageList[337] + ": " + TileMap.GetComponent<Structures>().returnMiningExtension() + " "
                + Manager.GetComponent<ManagerOptions>().languageList[211];
        }
        else if (gameObject.name == "ButtonBuildEnergyPenetration" || name == "EnergyPenetration")
        {
            // The penetration and amplifier items use fixed header/body pairs.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[338];
            textT = Manager.GetComponent<ManagerOptions>().languageList[339];
        }
        else if (gameObject.name == "ButtonBuildProjectilePenetration" || name == "ProjectilePenetration")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[340];
            textT = Manager.GetComponent<ManagerOptions>().languageList[341];
        }
        else if (gameObject.name == "ButtonBuildExplosivePenetration" || name == "ExplosivePenetration")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[342];
            textT = Manager.GetComponent<ManagerOptions>().languageList[343];
        }
        else if (gameObject.name == "ButtonBuildShieldAmplifier" || name == "ShieldAmplifier")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[361];
            textT = Manager.GetComponent<ManagerOptions>().languageList[362];
        }
        else if (gameObject.name == "ButtonBuildArmorAmplifier" || name == "ArmorAmplifier")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[363];
            textT = Manager.GetComponent<ManagerOptions>().languageList[364];
        }

        else if (gameObject.transform.parent.name == "BedButtonGeneral" || gameObject.transform.parent.name == "BedButtonScience"
            || gameObject.transform.parent.name == "BedButtonSystems" || gameObject.transform.parent.name == "BedButtonEngineer"
            || gameObject.transform.parent.name == "BedButtonMilitary" || gameObject.transform.parent.name == "BedButtonCaptain")
        {

            // bedNumber is read from the MouseUI on DetectionPanel, not from this instance.
            // Exactly 1 selects entry 404 and more than 1 selects 405. At 0 or below neither
            // branch runs and the header stays empty.
            if (DetectionPanel.GetComponent<MouseUI>().bedNumber == 1)
            {
                headerT = Manager.GetComponent<ManagerOptions>().languageList[404];
            }
            else if (DetectionPanel.GetComponent<MouseUI>().bedNumber >= 1)
            {
                headerT = Manager.GetComponent<ManagerOptions>().languageList[405];
            }

            // Bodies use the even entries 600 to 610 for the six jobs. The crew job and "...Text"
            // branches below use the same entries as headers.
            if (gameObject.transform.parent.name == "BedButtonGeneral")
            {
                textT = Manager.GetComponent<ManagerOptions>().languageList[600];
            }
            else if (gameObject.transform.parent.name == "BedButtonScience")
            {
                textT = Manager.GetComponent<ManagerOptions>().languageList[602];
            }
            else if (gameObject.transform.parent.name == "BedButtonSystems")
            {
                textT = Manager.GetComponent<ManagerOptions>().languageList[604];
            }
            else if (gameObject.transform.parent.name == "BedButtonEngineer")
            {
                textT = Manager.GetComponent<ManagerOptions>().languageList[606];
            }
            else if (gameObject.transform.parent.name == "BedButtonMilitary")
            {
                textT = Manager.GetComponent<ManagerOptions>().languageList[608];
            }
            else if (gameObject.transform.parent.name == "BedButtonCaptain")
            {
                textT = Manager.GetComponent<ManagerOptions>().languageList[610];
            }
        }
        else if (gameObject.transform.parent.name == "BedButtonClear")
        {
            // Same bedNumber rule as the bed job buttons, choosing between 418 and 419. The body
            // entry 420 is set whatever the count.
            if (DetectionPanel.GetComponent<MouseUI>().bedNumber == 1)
            {
                headerT = Manager.GetComponent<ManagerOptions>().languageList[418];
            }
            else if (DetectionPanel.GetComponent<MouseUI>().bedNumber >= 1)
            {
                headerT = Manager.GetComponent<ManagerOptions>().languageList[419];
            }

            textT = Manager.GetComponent<ManagerOptions>().languageList[420];
        }

        else if (gameObject.transform.name == "StatIconAgility" || gameObject.transform.name == "StatSliderAgility" || gameObject.transform.name == "CrewPanelAgility")
        {
            // Icon, slider and crew panel forms share the header. Only the crew source differs in
            // the body below.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[425];
            // On a crew panel, the crew comes from the CrewPanelInfo on the grandparent transform.
            // Otherwise it is the first entry of DetectionPanel's selectedCrew, which must hold at
            // least one crew for the indexing to succeed. The skill count is shown over a fixed "
            // / 4", so a count of 2 reads "2 / 4".
            if (gameObject.transform.name == "CrewPanelAgility")
                textT = Manager.GetComponent<ManagerOptions>().languageList[426] + "\n" + gameObject.transform.parent.parent.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().getSkillLevelCountPosition("Agility") + " / 4";
            else
                textT = Manager.GetComponent<ManagerOptions>().languageList[426] + "\n" + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().getSkillLevelCountPosition("Agility") + " / 4";
        }
        else if (gameObject.transform.name == "StatIconEngineering" || gameObject.transform.name == "StatSliderEngineering" || gameObject.transform.name == "CrewPanelEngineering")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[427];
            // Engineering uses the same two crew sources and the fixed "/ 4" scale, passing
            // "Engineering" to getSkillLevelCountPosition.
            if (gameObject.transform.name == "CrewPanelEngineering")
                textT = Manager.GetComponent<ManagerOptions>().languageList[428] + "\n" + gameObject.transform.parent.parent.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().getSkillLevelCountPosition("Engineering") + " / 4";
            else
                textT = Manager.GetComponent<ManagerOptions>().languageList[428] + "\n" + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().getSkillLevelCountPosition("Engineering") + " / 4";
        }
        else if (gameObject.transform.name == "StatIconEndurance" || gameObject.transform.name == "StatSliderEndurance" || gameObject.transform.name == "CrewPanelEndurance")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[429];
            // Endurance follows the same pattern with the "Endurance" key.
            if (gameObject.transform.name == "CrewPanelEndurance")
                textT = Manager.GetComponent<ManagerOptions>().languageList[430] + "\n" + gameObject.transform.parent.parent.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().getSkillLevelCountPosition("Endurance") + " / 4";
            else
                textT = Manager.GetComponent<ManagerOptions>().languageList[430] + "\n" + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().getSkillLevelCountPosition("Endurance") + " / 4";
        }
        else if (gameObject.transform.name == "StatIconIntelligence" || gameObject.transform.name == "StatSliderIntelligence" || gameObject.transform.name == "CrewPanelIntelligence")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[431];
            // Intelligence follows the same pattern with the "Intelligence" key.
            if (gameObject.transform.name == "CrewPanelIntelligence")
                textT = Manager.GetComponent<ManagerOptions>().languageList[432] + "\n" + gameObject.transform.parent.parent.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().getSkillLevelCountPosition("Intelligence") + " / 4";
            else
                textT = Manager.GetComponent<ManagerOptions>().languageList[432] + "\n" + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().getSkillLevelCountPosition("Intelligence") + " / 4";
        }
        else if (gameObject.transform.name == "StatIconCombat" || gameObject.transform.name == "StatSliderCombat" || gameObject.transform.name == "CrewPanelCombat")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[527];
            // Combat follows the same pattern with the "Combat" key and header entry 527.
            if (gameObject.transform.name == "CrewPanelCombat")
                textT = Manager.GetComponent<ManagerOptions>().languageList[528] + "\n" + gameObject.transform.parent.parent.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().getSkillLevelCountPosition("Combat") + " / 4";
            else
                textT = Manager.GetComponent<ManagerOptions>().languageList[528] + "\n" + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().getSkillLevelCountPosition("Combat") + " / 4";
        }
        else if (gameObject.transform.name == "MenuHealthBar" || gameObject.transform.name == "CrewPanelHealthBar")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[433];
            // Health bars show aiHealth / aiHealthMax from the chosen crew's AI component. With 35
            // of 50 the second body line reads "35 / 50".
            if (gameObject.transform.name == "CrewPanelHealthBar")
                textT = Manager.GetComponent<ManagerOptions>().languageList[434] + "\n" + gameObject.transform.parent.parent.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().aiHealth + " / " 
                    + gameObject.transform.parent.parent.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().aiHealthMax;
            else
                textT = Manager.GetComponent<ManagerOptions>().languageList[434] + "\n" + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().aiHealth + " / "
                    + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().aiHealthMax;
        }
        else if (gameObject.transform.name == "MenuMoralBar" || gameObject.transform.name == "CrewPanelMoralBar")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[435];
            // Moral bars show aiMoral over aiMoralMax from the same two crew sources.
            if (gameObject.transform.name == "CrewPanelMoralBar")
                textT = Manager.GetComponent<ManagerOptions>().languageList[436] + "\n" + gameObject.transform.parent.parent.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().aiMoral + " / "
                    + gameObject.transform.parent.parent.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().aiMoralMax;
            else
                textT = Manager.GetComponent<ManagerOptions>().languageList[436] + "\n" + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().aiMoral + " / "
                    + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().aiMoralMax;
        }
        else if (gameObject.transform.name == "MenuFoodBar" || gameObject.transform.name == "CrewPanelFoodBar")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[29];
            // Food bars show aiFood over aiFoodMax. The header entry 29 and body entry 20 are not
            // adjacent indices.
            if (gameObject.transform.name == "CrewPanelFoodBar")
                textT = Manager.GetComponent<ManagerOptions>().languageList[20] + "\n" + gameObject.transform.parent.parent.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().aiFood + " / "
                    + gameObject.transform.parent.parent.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().aiFoodMax;
            else
                textT = Manager.GetComponent<ManagerOptions>().languageList[20] + "\n" + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().aiFood + " / "
                    + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().aiFoodMax;
        }
        else if (gameObject.transform.name == "MenuWaterBar" || gameObject.transform.name == "CrewPanelWaterBar")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[30];
            // Water bars show aiWater over aiWaterMax.
            if (gameObject.transform.name == "CrewPanelWaterBar")
                textT = Manager.GetComponent<ManagerOptions>().languageList[27] + "\n" + gameObject.transform.parent.parent.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().aiWater + " / "
                    + gameObject.transform.parent.parent.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().aiWaterMax;
            else
                textT = Manager.GetComponent<ManagerOptions>().languageList[27] + "\n" + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().aiWater + " / "
                    + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().aiWaterMax;
        }
        else if (gameObject.transform.name == "MenuEnergyBar" || gameObject.transform.name == "CrewPanelEnergyBar")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[18];
            // Energy bars show aiEnergy over aiEnergyMax.
            if (gameObject.transform.name == "CrewPanelEnergyBar")
                textT = Manager.GetComponent<ManagerOptions>().languageList[19] + "\n" + gameObject.transform.parent.parent.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().aiEnergy + " / "
                    + gameObject.transform.parent.parent.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().aiEnergyMax;
            else
                textT = Manager.GetComponent<ManagerOptions>().languageList[19] + "\n" + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().aiEnergy + " / "
                    + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().aiEnergyMax;
        }
        else if (gameObject.transform.name == "MenuOxygenBar" || gameObject.transform.name == "CrewPanelOxygenBar")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[50];
            // Unlike the bars above, this crew panel branch takes CrewPanelInfo from the immediate
            // parent, not the grandparent. The component has to sit on that parent for this
            // element.
            if (gameObject.transform.name == "CrewPanelOxygenBar")
                textT = Manager.GetComponent<ManagerOptions>().languageList[51] + "\n" + gameObject.transform.parent.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().aiOxygen + " / "
                    + gameObject.transform.parent.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().aiOxygenMax;
            else
                textT = Manager.GetComponent<ManagerOptions>().languageList[51] + "\n" + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().aiOxygen + " / "
                    + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().aiOxygenMax;
        }
        else if (gameObject.transform.name == "MenuExpBar" || gameObject.transform.name == "CrewPanelExpBar")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[36];
            // Experience also reads CrewPanelInfo from the immediate parent, showing aiExperience
            // over aiExperienceMax.
            if (gameObject.transform.name == "CrewPanelExpBar")
                textT = Manager.GetComponent<ManagerOptions>().languageList[37] + "\n" + gameObject.transform.parent.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().aiExperience + " / "
                    + gameObject.transform.parent.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().aiExperienceMax;
            else
                textT = Manager.GetComponent<ManagerOptions>().languageList[37] + "\n" + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().aiExperience + " / "
                    + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().aiExperienceMax;
        }
        else if (gameObject.transform.name == "CrewPanelManual")
        {
            // The manual and task-text crew panel elements show fixed text.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[679];
            textT = Manager.GetComponent<ManagerOptions>().languageList[680];
        }
        else if (gameObject.transform.name == "CrewPanelTaskText")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[681];
            textT = Manager.GetComponent<ManagerOptions>().languageList[682];
        }
        else if(gameObject.transform.parent.name == "ButtonRenameCrew")
        {
            // Rename buttons are matched by the parent's name and show fixed text.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[421];
            textT = Manager.GetComponent<ManagerOptions>().languageList[422];
        }
        else if (gameObject.transform.parent.name == "ButtonRenameLetter")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[501];
            textT = Manager.GetComponent<ManagerOptions>().languageList[502];
        }

        else if (gameObject.transform.parent.name == "CrewButtonGeneral")
        {
            // The header joins entry 423 directly to the selected crew's aiName with no space
            // between, then " ", entry 424, " ", and the job label. The body is the job's odd
            // entry (601 here). It needs selectedCrew[0] on DetectionPanel.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[423] + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().aiName + " " + Manager.GetComponent<ManagerOptions>().languageList[424] + " " + Manager.GetComponent<ManagerOptions>().languageList[600];
            textT = Manager.GetComponent<ManagerOptions>().languageList[601];
        }
        else if (gameObject.transform.parent.name == "CrewButtonScience")
        {
            // Same header shape with the science label 602 and body 603.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[423] + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().aiName + " " + Manager.GetComponent<ManagerOptions>().languageList[424] + " " + Manager.GetComponent<ManagerOptions>().languageList[602];
            textT = Manager.GetComponent<ManagerOptions>().languageList[603];
        }
        else if (gameObject.transform.parent.name == "CrewButtonSystems")
        {
            // Same shape with the systems label 604 and body 605.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[423] + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().aiName + " " + Manager.GetComponent<ManagerOptions>().languageList[424] + " " + Manager.GetComponent<ManagerOptions>().languageList[604];
            textT = Manager.GetComponent<ManagerOptions>().languageList[605];
        }
        else if (gameObject.transform.parent.name == "CrewButtonEngineer")
        {
            // Same shape with the engineer label 606 and body 607.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[423] + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().aiName + " " + Manager.GetComponent<ManagerOptions>().languageList[424] + " " + Manager.GetComponent<ManagerOptions>().languageList[606];
            textT = Manager.GetComponent<ManagerOptions>().languageList[607];
        }
        else if (gameObject.transform.parent.name == "CrewButtonMilitary")
        {
            // Same shape with the military label 608 and body 609.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[423] + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().aiName + " " + Manager.GetComponent<ManagerOptions>().languageList[424] + " " + Manager.GetComponent<ManagerOptions>().languageList[608];
            textT = Manager.GetComponent<ManagerOptions>().languageList[609];
        }
        else if (gameObject.transform.parent.name == "CrewButtonCaptain")
        {
            // Same shape with the captain label 610 and body 611.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[423] + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().aiName + " " + Manager.GetComponent<ManagerOptions>().languageList[424] + " " + Manager.GetComponent<ManagerOptions>().languageList[610];
            textT = Manager.GetComponent<ManagerOptions>().languageList[611];
        }
        else if (gameObject.transform.parent.name == "ResourceDumpMetal")
        {
            // Resource dump buttons are matched by the parent's name and show fixed pairs, one per
            // resource.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[517];
            textT = Manager.GetComponent<ManagerOptions>().languageList[518];
        }
        else if (gameObject.transform.parent.name == "ResourceDumpSilicon")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[519];
            textT = Manager.GetComponent<ManagerOptions>().languageList[520];
        }
        else if (gameObject.transform.parent.name == "ResourceDumpGold")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[521];
            textT = Manager.GetComponent<ManagerOptions>().languageList[522];
        }
        else if (gameObject.transform.parent.name == "ResourceDumpWater")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[523];
            textT = Manager.GetComponent<ManagerOptions>().languageList[524];
        }
        else if (gameObject.transform.parent.name == "ResourceDumpFood")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[525];
            textT = Manager.GetComponent<ManagerOptions>().languageList[526];
        }
        else if (name == "GeneralText")
        {
            // These branches test the name argument again. They sit after many object-name tests,
            // so an element whose own name or parent name matched earlier never reaches them.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[600];
            textT = Manager.GetComponent<ManagerOptions>().languageList[601];
        }
        else if (name == "ScienceText")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[602];
            textT = Manager.GetComponent<ManagerOptions>().languageList[603];
        }
        else if (name == "SystemsText")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[604];
            textT = Manager.GetComponent<ManagerOptions>().languageList[605];
        }
        else if (name == "EngineerText")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[606];
            textT = Manager.GetComponent<ManagerOptions>().languageList[607];
        }
        else if (name == "MilitaryText")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[608];
            textT = Manager.GetComponent<ManagerOptions>().languageList[609];
        }
        else if (name == "CaptainText")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[610];
            textT = Manager.GetComponent<ManagerOptions>().languageList[611];
        }

        else if (gameObject.transform.parent.name == "Engineer background") {
            // The build category backgrounds are matched on the parent's name, one fixed pair
            // each.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[406];
            textT = Manager.GetComponent<ManagerOptions>().languageList[438];
        }
        else if (gameObject.transform.parent.name == "Furniture background") {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[407];
            textT = Manager.GetComponent<ManagerOptions>().languageList[439];
        }
        else if (gameObject.transform.parent.name == "Utility background") {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[408];
            textT = Manager.GetComponent<ManagerOptions>().languageList[440];
        }
        else if (gameObject.transform.parent.name == "Operations background") {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[454];
            textT = Manager.GetComponent<ManagerOptions>().languageList[455];
        }
        else if (gameObject.transform.parent.name == "Weapons background") {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[463];
            textT = Manager.GetComponent<ManagerOptions>().languageList[464];
        }
        else if (gameObject.transform.parent.name == "Defences background") {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[489];
            textT = Manager.GetComponent<ManagerOptions>().languageList[490];
        }

        else if (gameObject.transform.name == "Header image resource" || gameObject.transform.name == "Header image crew"
            || gameObject.transform.name == "Header image jobs" || gameObject.transform.name == "Header image build"
            || gameObject.transform.name == "Header image ship" || gameObject.transform.name == "Header image color" || gameObject.transform.name == "Header image target"
            || gameObject.transform.name == "Header image notification" || gameObject.transform.name == "Header image structures"
            || gameObject.transform.name == "Header image tasks" || gameObject.transform.name == "Header image research")
        {

            // All panel header images share header entry 446. The body is the panel label plus its
            // key binding in brackets, except "Header image target", which has no binding. The
            // tasks, structures and research labels are upper-cased with ToUpper, which follows
            // the current culture.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[446];
            if (gameObject.transform.name == "Header image resource")
                textT = Manager.GetComponent<ManagerOptions>().languageList[400] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[34] + "]";
            else if (gameObject.transform.name == "Header image crew")
                textT = Manager.GetComponent<ManagerOptions>().languageList[403] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[33] + "]";
            else if (gameObject.transform.name == "Header image jobs")
                textT = Manager.GetComponent<ManagerOptions>().languageList[641] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[49] + "]";
            else if (gameObject.transform.name == "Header image build")
                textT = Manager.GetComponent<ManagerOptions>().languageList[445] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[32] + "]";
            else if (gameObject.transform.name == "Header image ship")
                textT = Manager.GetComponent<ManagerOptions>().languageList[437] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[35] + "]";
            else if (gameObject.transform.name == "Header image target")
                textT = Manager.GetComponent<ManagerOptions>().languageList[493];
            else if (gameObject.transform.name == "Header image color")
                textT = Manager.GetComponent<ManagerOptions>().languageList[537] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[36] + "]";
            else if (gameObject.transform.name == "Header image notification")
                textT = Manager.GetComponent<ManagerOptions>().languageList[105] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[55] + "]";
            else if (gameObject.transform.name == "Header image tasks")
                textT = Manager.GetComponent<ManagerOptions>().languageList[85].ToUpper() + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[52] + "]";
            else if (gameObject.transform.name == "Header image structures")
                textT = Manager.GetComponent<ManagerOptions>().languageList[86].ToUpper() + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[53] + "]";
            else if (gameObject.transform.name == "Header image research")
                textT = Manager.GetComponent<ManagerOptions>().languageList[97].ToUpper() + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[54] + "]";

        }
        else if (gameObject.transform.name == "Header image camera")
        {
            // The body holds only the bracketed binding and starts with a space, so it reads "
            // [X]" for a binding X.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[84];
            textT = " [" + Manager.GetComponent<ManagerOptions>().keyBinds[51] + "]";
        }
        else if (gameObject.transform.name == "Header image options")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[447];
            // The options header shows the literal "[ESC]" rather than a keyBinds entry.
            textT = "[ESC]";
        }
        else if (gameObject.transform.name == "Text build metal" || gameObject.transform.name == "Image build metal")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[4];
            textT = Manager.GetComponent<ManagerOptions>().languageList[5];
        }
        else if (gameObject.transform.name == "Text build water" || gameObject.transform.name == "Image build water")
        {
            // The water build element has no earlier match and resolves here, showing the same
            // pair as the water resource flag.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[6];
            textT = Manager.GetComponent<ManagerOptions>().languageList[7];
        }
        else if (gameObject.transform.name == "Text build power" || gameObject.transform.name == "Image build power")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[16];
            textT = Manager.GetComponent<ManagerOptions>().languageList[17];
        }
        else if (gameObject.transform.name == "MenuBuildImageGeneral")
        {
            // All six MenuBuildImage branches share the header made from entries 409 and 452. Only
            // the body job label differs.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[409] + " " + Manager.GetComponent<ManagerOptions>().languageList[452];
            textT = Manager.GetComponent<ManagerOptions>().languageList[600];
        }
        else if (gameObject.transform.name == "MenuBuildImageScience")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[409] + " " + Manager.GetComponent<ManagerOptions>().languageList[452];
            textT = Manager.GetComponent<ManagerOptions>().languageList[602];
        }
        else if (gameObject.transform.name == "MenuBuildImageSystems")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[409] + " " + Manager.GetComponent<ManagerOptions>().languageList[452];
            textT = Manager.GetComponent<ManagerOptions>().languageList[604];
        }
        else if (gameObject.transform.name == "MenuBuildImageEngineer")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[409] + " " + Manager.GetComponent<ManagerOptions>().languageList[452];
            textT = Manager.GetComponent<ManagerOptions>().languageList[606];
        }
        else if (gameObject.transform.name == "MenuBuildImageMilitary")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[409] + " " + Manager.GetComponent<ManagerOptions>().languageList[452];
            textT = Manager.GetComponent<ManagerOptions>().languageList[608];
        }
        else if (gameObject.transform.name == "MenuBuildImageCaptain")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[409] + " " + Manager.GetComponent<ManagerOptions>().languageList[452];
            textT = Manager.GetComponent<ManagerOptions>().languageList[610];
        }

        else if (gameObject.transform.parent.name == "CrewEat") {
            // For crew action buttons the key binding goes in the header. The body is entry 457,
            // the first selected crew's aiName, entry 424 and an action entry, joined by single
            // spaces.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[456] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[44] + "]";
            textT = Manager.GetComponent<ManagerOptions>().languageList[457] + " " + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().aiName + " " + Manager.GetComponent<ManagerOptions>().languageList[424]
                + " " + Manager.GetComponent<ManagerOptions>().languageList[459];
        }
        else if (gameObject.transform.parent.name == "CrewDrink") {
            // Drink uses keyBinds[45] and action entry 513 in the same shape.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[512] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[45] + "]";
            textT = Manager.GetComponent<ManagerOptions>().languageList[457] + " " + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().aiName + " " + Manager.GetComponent<ManagerOptions>().languageList[424]
                + " " + Manager.GetComponent<ManagerOptions>().languageList[513];
        }
        else if (gameObject.transform.parent.name == "CrewSleep") {
            // Sleep uses keyBinds[43] and action entry 460.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[453] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[43] + "]";
            textT = Manager.GetComponent<ManagerOptions>().languageList[457] + " " + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().aiName + " " + Manager.GetComponent<ManagerOptions>().languageList[424]
                + " " + Manager.GetComponent<ManagerOptions>().languageList[460];
        }
        else if (gameObject.transform.parent.name == "CrewKill") {
            // Kill puts no key binding in the header and uses action entry 458.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[417];
            textT = Manager.GetComponent<ManagerOptions>().languageList[457] + " " + DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().aiName + " " + Manager.GetComponent<ManagerOptions>().languageList[424]
+ " " + Manager.GetComponent<ManagerOptions>().languageList[458];
        }
        else if (gameObject.transform.parent.name == "CrewTrack") {
            // The CrewTrack element returns the same literal string for both parts.
            headerT = "debug track";
            textT = "debug track";
        }

        else if (gameObject.transform.parent.name == "AirlockButtonLock") {
            // airlockNumber comes from DetectionPanel's MouseUI. Above 1 it selects entry 414, and
            // any other value, including 0, selects 413, so the header is never empty here, unlike
            // the bed branches.
            if (DetectionPanel.GetComponent<MouseUI>().airlockNumber > 1)
                headerT = Manager.GetComponent<ManagerOptions>().languageList[414] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[26] + "]";
            else
                headerT = Manager.GetComponent<ManagerOptions>().languageList[413] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[26] + "]";
            textT = Manager.GetComponent<ManagerOptions>().languageList[416];
        }
        else if (gameObject.transform.parent.name == "AirlockButtonUnlock") {
            // Unlock shares the lock branch's header entries but shows keyBinds[27] and body entry
            // 415.
            if (DetectionPanel.GetComponent<MouseUI>().airlockNumber > 1)
                headerT = Manager.GetComponent<ManagerOptions>().languageList[414] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[27] + "]";
            else
                headerT = Manager.GetComponent<ManagerOptions>().languageList[413] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[27] + "]";
            textT = Manager.GetComponent<ManagerOptions>().languageList[415];
        }
        else if (gameObject.transform.parent.name == "AirlockButtonOpen") {
            // Open and close prefix entry 465 and a space before the same 413/414 choice. With
            // airlockNumber 2 the header is entry 465, a space, entry 414 and " [binding]".
            if (DetectionPanel.GetComponent<MouseUI>().airlockNumber > 1)
                headerT = Manager.GetComponent<ManagerOptions>().languageList[465] + " " + Manager.GetComponent<ManagerOptions>().languageList[414] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[28] + "]";
            else
                headerT = Manager.GetComponent<ManagerOptions>().languageList[465] + " " + Manager.GetComponent<ManagerOptions>().languageList[413] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[28] + "]";
            textT = Manager.GetComponent<ManagerOptions>().languageList[466];
        }
        else if (gameObject.transform.parent.name == "AirlockButtonClose") {
            // Close mirrors open with keyBinds[29] and body entry 467.
            if (DetectionPanel.GetComponent<MouseUI>().airlockNumber > 1)
                headerT = Manager.GetComponent<ManagerOptions>().languageList[465] + " " + Manager.GetComponent<ManagerOptions>().languageList[414] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[29] + "]";
            else
                headerT = Manager.GetComponent<ManagerOptions>().languageList[465] + " " + Manager.GetComponent<ManagerOptions>().languageList[413] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[29] + "]";
            textT = Manager.GetComponent<ManagerOptions>().languageList[467];
        }
        else if (gameObject.transform.parent.name == "DoorButtonLock") {
            // Doors apply the same rule with doorNumber: above 1 selects entry 412, otherwise 411.
            if (DetectionPanel.GetComponent<MouseUI>().doorNumber > 1)
                headerT = Manager.GetComponent<ManagerOptions>().languageList[412] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[26] + "]";
            else
                headerT = Manager.GetComponent<ManagerOptions>().languageList[411] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[26] + "]";
            textT = Manager.GetComponent<ManagerOptions>().languageList[462];
        }
        else if (gameObject.transform.parent.name == "DoorButtonUnlock") {
            // Door unlock uses the same count rule with keyBinds[27] and body entry 461.
            if (DetectionPanel.GetComponent<MouseUI>().doorNumber > 1)
                headerT = Manager.GetComponent<ManagerOptions>().languageList[412] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[27] + "]";
            else
                headerT = Manager.GetComponent<ManagerOptions>().languageList[411] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[27] + "]";
            textT = Manager.GetComponent<ManagerOptions>().languageList[461];
        }
        else if (gameObject.transform.parent.name == "AssignWork") {
            // Assign work and clear assigned work both show keyBinds[41] in their headers.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[468] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[41] + "]";
            textT = Manager.GetComponent<ManagerOptions>().languageList[469];
        }
        else if (gameObject.transform.parent.name == "ClearAssignedWork") {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[334] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[41] + "]";
            textT = Manager.GetComponent<ManagerOptions>().languageList[335];
        }
        else if (gameObject.transform.parent.name == "AssignBed") {
            // Assign bed shows keyBinds[42].
            headerT = Manager.GetComponent<ManagerOptions>().languageList[470] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[42] + "]";
            textT = Manager.GetComponent<ManagerOptions>().languageList[471];
        }
        else if (gameObject.transform.parent.name == "WeaponStopShooting") {
            // Stop shooting shows keyBinds[18] in the header.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[483] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[18] + "]";
            textT = Manager.GetComponent<ManagerOptions>().languageList[484];
        }
        else if (gameObject.transform.name == "Rename ship") {
            // Matched on the element's own name, not its parent's.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[617];
            textT = Manager.GetComponent<ManagerOptions>().languageList[618];
        }
        else if (gameObject.transform.parent.name == "SetCrewManual") {
            // Manual and auto crew modes show keyBinds[22] and keyBinds[21] respectively.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[476] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[22] + "]";
            textT = Manager.GetComponent<ManagerOptions>().languageList[477];
        }
        else if (gameObject.transform.parent.name == "SetCrewAuto") {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[478] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[21] + "]";
            textT = Manager.GetComponent<ManagerOptions>().languageList[479];
        }

        else if (gameObject.transform.name == "Header image c1" || gameObject.transform.name == "Header image c2" || gameObject.transform.name == "Header image c3" || gameObject.transform.name == "Header image c4"
            || gameObject.transform.name == "Header image c5" || gameObject.transform.name == "Header image c6" || gameObject.transform.name == "Header image c7" || gameObject.transform.name == "Header image c8" ||
            gameObject.transform.name == "Header image c9" || gameObject.transform.name == "Header image c0") {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[482];
            // "Header image c" is 14 characters long, so Substring(14) leaves the trailing digit.
            // For "Header image c3" the body is keyBinds[5] followed by " + 3".
            textT = Manager.GetComponent<ManagerOptions>().keyBinds[5] + " + " + gameObject.transform.name.Substring(14);
        }

        else if (gameObject.transform.name == "MenuStructureHP") {
            // The header comes from a recursive call on this same object with the selected tile's
            // structureType and header 0, followed by entry 506. The tile is found by casting
            // selectedStructures[0].x and .y to int, so (3, 7) indexes tiles[3, 7]. The
            // structureType has to equal a name tested earlier in the chain for the call to return
            // there rather than reach this branch again.
            headerT = getToolTipTitle(TileMap.GetComponent<Tiles>().tiles[(int)DetectionPanel.GetComponent<MouseUI>().selectedStructures[0].x,
                (int)DetectionPanel.GetComponent<MouseUI>().selectedStructures[0].y].structureType, 0) + " " + Manager.GetComponent<ManagerOptions>().languageList[506];
            // The body is the selected tile's tileHP / tileHPMax. With 80 of 100 it reads "80 /
            // 100".
            textT = TileMap.GetComponent<Tiles>().tiles[(int)DetectionPanel.GetComponent<MouseUI>().selectedStructures[0].x,
                (int)DetectionPanel.GetComponent<MouseUI>().selectedStructures[0].y].tileHP + " / " + TileMap.GetComponent<Tiles>().tiles[(int)DetectionPanel.GetComponent<MouseUI>().selectedStructures[0].x,
                (int)DetectionPanel.GetComponent<MouseUI>().selectedStructures[0].y].tileHPMax;
        }
        else if (gameObject.transform.name == "MenuStructurePower") {
            // The header is the structure's title plus entries 22 and 31. The body is
            // ManagerResources.getResourcesRequirement for that structure type and "Power", turned
            // to text with ToString.
            headerT = getToolTipTitle(TileMap.GetComponent<Tiles>().tiles[(int)DetectionPanel.GetComponent<MouseUI>().selectedStructures[0].x,
                (int)DetectionPanel.GetComponent<MouseUI>().selectedStructures[0].y].structureType, 0) + " " + Manager.GetComponent<ManagerOptions>().languageList[22] + " " + Manager.GetComponent<ManagerOptions>().languageList[31];
            textT = Manager.GetComponent<ManagerResources>().getResourcesRequirement(TileMap.GetComponent<Tiles>().tiles[(int)DetectionPanel.GetComponent<MouseUI>().selectedStructures[0].x,
                (int)DetectionPanel.GetComponent<MouseUI>().selectedStructures[0].y].structureType, "Power").ToString();
        }
        else if (gameObject.transform.name == "MenuStructureCPU") {
            // Same as the power branch, with entry 323 in the header and "CPU" as the requirement
            // kind.
            headerT = getToolTipTitle(TileMap.GetComponent<Tiles>().tiles[(int)DetectionPanel.GetComponent<MouseUI>().selectedStructures[0].x,
                (int)DetectionPanel.GetComponent<MouseUI>().selectedStructures[0].y].structureType, 0) + " " + Manager.GetComponent<ManagerOptions>().languageList[323] + " " + Manager.GetComponent<ManagerOptions>().languageList[31];
            textT = Manager.GetComponent<ManagerResources>().getResourcesRequirement(TileMap.GetComponent<Tiles>().tiles[(int)DetectionPanel.GetComponent<MouseUI>().selectedStructures[0].x,
                (int)DetectionPanel.GetComponent<MouseUI>().selectedStructures[0].y].structureType, "CPU").ToString();
        }
        else if (gameObject.name == "ApplyColors")
        {
            // The colour apply and reset buttons show fixed pairs.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[622];
            textT = Manager.GetComponent<ManagerOptions>().languageList[623];
        }
        else if (gameObject.name == "ResetColors")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[620];
            textT = Manager.GetComponent<ManagerOptions>().languageList[621];
        }
        else if (gameObject.name == "Image build hitpoints" || gameObject.name == "Text build hitpoints")
        {
            // The header joins entry 491, also used by the own structure HP header, with entry
            // 506.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[491] + " " + Manager.GetComponent<ManagerOptions>().languageList[506];
            textT = Manager.GetComponent<ManagerOptions>().languageList[35];
        }
        else if (gameObject.transform.parent.name == "Preset left" || gameObject.transform.parent.name == "Preset right")
        {
            // Both preset arrows share one fixed pair, matched on the parent's name.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[846];
            textT = Manager.GetComponent<ManagerOptions>().languageList[847];
        }
        else if (gameObject.name == "Target relationship text")
        {
            // The trade and relationship elements show fixed text. Buy and sell share header entry
            // 588.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[584];
            textT = Manager.GetComponent<ManagerOptions>().languageList[585];
        }
        else if (gameObject.name == "Trade parent title")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[586];
            textT = Manager.GetComponent<ManagerOptions>().languageList[587];
        }
        else if (gameObject.name == "TradeButtonBuy")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[588];
            textT = Manager.GetComponent<ManagerOptions>().languageList[589];
        }
        else if (gameObject.name == "TradeButtonSell")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[588];
            textT = Manager.GetComponent<ManagerOptions>().languageList[590];
        }
        else if (gameObject.name == "Header image play")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[624];
            // The body is the bracketed binding with no leading space, unlike the camera branch.
            textT = "[" + Manager.GetComponent<ManagerOptions>().keyBinds[50] + "]";
        }
        else if (gameObject.name == "Header image stop")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[625];
            // The stop header shows keyBinds[25].
            textT = "[" + Manager.GetComponent<ManagerOptions>().keyBinds[25] + "]";
        }
        else if (gameObject.name == "Header image fastforward")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[640];
            textT = "[" + Manager.GetComponent<ManagerOptions>().keyBinds[50] + "]";
        }
        else if (gameObject.name == "Battle stations")
        {
            // Battle stations, auto target, all aboard, evacuate and warp each show the
            // description followed by their own bracketed binding.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[626];
            textT = Manager.GetComponent<ManagerOptions>().languageList[627] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[39] + "]";
        }
        else if (gameObject.name == "Auto target")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[628];
            textT = Manager.GetComponent<ManagerOptions>().languageList[629] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[40] + "]";
        }
        else if (gameObject.name == "AllAboard")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[632];
            textT = Manager.GetComponent<ManagerOptions>().languageList[633] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[46] + "]";
        }
        else if (gameObject.name == "Evacuate")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[634];
            textT = Manager.GetComponent<ManagerOptions>().languageList[635] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[48] + "]";
        }
        else if (gameObject.name == "WarpButton")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[630];
            textT = Manager.GetComponent<ManagerOptions>().languageList[631] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[47] + "]";
        }
        else if (gameObject.name == "ThreatenButton")
        {
            // Threaten and bribe use fixed adjacent entry pairs.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[61];
            textT = Manager.GetComponent<ManagerOptions>().languageList[62];
        }
        else if (gameObject.name == "BribeButton")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[63];
            textT = Manager.GetComponent<ManagerOptions>().languageList[64];
        }
        else if (gameObject.name == "ColorImport")
        {
            // Colour import and export use fixed pairs.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[896];
            textT = Manager.GetComponent<ManagerOptions>().languageList[897];
        }
        else if (gameObject.name == "ColorExport")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[898];
            textT = Manager.GetComponent<ManagerOptions>().languageList[899];
        }
        else if (gameObject.transform.parent.name == "NavigationCourseAsteroid")
        {
            // Navigation course buttons are matched on the parent's name.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[78];
            textT = Manager.GetComponent<ManagerOptions>().languageList[79];
        }
        else if (gameObject.transform.parent.name == "NavigationCourseShip")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[80];
            textT = Manager.GetComponent<ManagerOptions>().languageList[81];
        }
        else if (gameObject.name == "StructureCPU")
        {
            // StructureCPU reuses entry 511, the CPU flag header, with its own body.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[511];
            textT = Manager.GetComponent<ManagerOptions>().languageList[93];
        }
        else if (gameObject.name == "StructurePower")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[503];
            textT = Manager.GetComponent<ManagerOptions>().languageList[94];
        }
        else if (gameObject.name == "StructurePowerOnBG")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[95];
            textT = Manager.GetComponent<ManagerOptions>().languageList[96];
        }
        else if (gameObject.name == "TaskPanelPrioritizeImage")
        {
            // The task panel prioritize and remove images share header entries with
            // BuildPrioritize and BuildRemove. Remove has a different body.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[232];
            textT = Manager.GetComponent<ManagerOptions>().languageList[233];
        }
        else if (gameObject.name == "TaskPanelRemoveImage")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[200];
            textT = Manager.GetComponent<ManagerOptions>().languageList[378];
        }
        else if (gameObject.name == "TaskPanelMetal")
        {
            // The three resource images share header 379 and use the resource names 4, 25 and 23
            // as bodies.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[379];
            textT = Manager.GetComponent<ManagerOptions>().languageList[4];
        }
        else if (gameObject.name == "TaskPanelSilicon")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[379];
            textT = Manager.GetComponent<ManagerOptions>().languageList[25];
        }
        else if (gameObject.name == "TaskPanelGold")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[379];
            textT = Manager.GetComponent<ManagerOptions>().languageList[23];
        }
        else if (gameObject.name == "TaskPanelPercent")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[380];
            textT = Manager.GetComponent<ManagerOptions>().languageList[381];
        }
        else if (gameObject.transform.parent.name == "Engineering research" || gameObject.transform.parent.name == "ResearchButtonEngineering")
        {
            // The body is the category label, entry 104, then researchEngineering over the
            // ManagerJobs research maximum. The maximum is cast to int, so any fractional part is
            // dropped: 12.7 would show as 12.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[98];
            textT = Manager.GetComponent<ManagerOptions>().languageList[406] + " " + Manager.GetComponent<ManagerOptions>().languageList[104]
                + ": " + TileMap.GetComponent<Structures>().structure[0].researchEngineering + "/" + (int)Manager.GetComponent<ManagerJobs>().returnResearchMax();
        }
        else if (gameObject.transform.parent.name == "Utility research" || gameObject.transform.parent.name == "ResearchButtonUtility")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[98];
            // Utility research uses researchUtility over the same truncated maximum.
            textT = Manager.GetComponent<ManagerOptions>().languageList[408] + " " + Manager.GetComponent<ManagerOptions>().languageList[104]
                + ": " + TileMap.GetComponent<Structures>().structure[0].researchUtility + "/" + (int)Manager.GetComponent<ManagerJobs>().returnResearchMax();
        }
        else if (gameObject.transform.parent.name == "Operations research" || gameObject.transform.parent.name == "ResearchButtonOperations")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[98];
            // Operations research uses researchOperations.
            textT = Manager.GetComponent<ManagerOptions>().languageList[454] + " " + Manager.GetComponent<ManagerOptions>().languageList[104]
                + ": " + TileMap.GetComponent<Structures>().structure[0].researchOperations + "/" + (int)Manager.GetComponent<ManagerJobs>().returnResearchMax();
        }
        else if (gameObject.transform.parent.name == "Weapons research" || gameObject.transform.parent.name == "ResearchButtonWeapons")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[98];
            // Weapons research uses researchWeapons.
            textT = Manager.GetComponent<ManagerOptions>().languageList[463] + " " + Manager.GetComponent<ManagerOptions>().languageList[104]
                + ": " + TileMap.GetComponent<Structures>().structure[0].researchWeapons + "/" + (int)Manager.GetComponent<ManagerJobs>().returnResearchMax();
        }
        else if (gameObject.transform.parent.name == "Defences research" || gameObject.transform.parent.name == "ResearchButtonDefences")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[98];
            // Defences research uses researchDefences.
            textT = Manager.GetComponent<ManagerOptions>().languageList[489] + " " + Manager.GetComponent<ManagerOptions>().languageList[104]
                + ": " + TileMap.GetComponent<Structures>().structure[0].researchDefences + "/" + (int)Manager.GetComponent<ManagerJobs>().returnResearchMax();
        }
        else if (gameObject.transform.name == "UnlockResearchImage")
        {
            // Reads the UnlockResearch component on this same object. researchClass picks the
            // category label placed before entry 99. A value other than the five listed strings
            // leaves the header empty.
            if (GetComponent<UnlockResearch>().researchClass == "engineer")
                headerT = Manager.GetComponent<ManagerOptions>().languageList[406] + " " + Manager.GetComponent<ManagerOptions>().languageList[99];
            else if (GetComponent<UnlockResearch>().researchClass == "utility")
                headerT = Manager.GetComponent<ManagerOptions>().languageList[408] + " " + Manager.GetComponent<ManagerOptions>().languageList[99];
            else if (GetComponent<UnlockResearch>().researchClass == "operations")
                headerT = Manager.GetComponent<ManagerOptions>().languageList[454] + " " + Manager.GetComponent<ManagerOptions>().languageList[99];
            else if (GetComponent<UnlockResearch>().researchClass == "weapons")
                headerT = Manager.GetComponent<ManagerOptions>().languageList[463] + " " + Manager.GetComponent<ManagerOptions>().languageList[99];
            else if (GetComponent<UnlockResearch>().researchClass == "defences")
                headerT = Manager.GetComponent<ManagerOptions>().languageList[489] + " " + Manager.GetComponent<ManagerOptions>().languageList[99];
            // The body is the requirement for researchItem of kind "Research" from
            // ManagerResources, as text.
            textT = Manager.GetComponent<ManagerResources>().getResourcesRequirement(GetComponent<UnlockResearch>().researchItem, "Research").ToString();
        }

        else if (gameObject.name == "TaskTotalMetal")
        {
            // The header is resource name plus entry 102, and the body repeats that and adds entry
            // 103.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[4] + " " + Manager.GetComponent<ManagerOptions>().languageList[102];
            textT = Manager.GetComponent<ManagerOptions>().languageList[4] + " " + Manager.GetComponent<ManagerOptions>().languageList[102] + " " + Manager.GetComponent<ManagerOptions>().languageList[103];
        }
        else if (gameObject.name == "TaskTotalSilicon")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[25] + " " + Manager.GetComponent<ManagerOptions>().languageList[102];
            textT = Manager.GetComponent<ManagerOptions>().languageList[25] + " " + Manager.GetComponent<ManagerOptions>().languageList[102] + " " + Manager.GetComponent<ManagerOptions>().languageList[103];
        }
        else if (gameObject.name == "TaskTotalGold")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[23] + " " + Manager.GetComponent<ManagerOptions>().languageList[102];
            textT = Manager.GetComponent<ManagerOptions>().languageList[23] + " " + Manager.GetComponent<ManagerOptions>().languageList[102] + " " + Manager.GetComponent<ManagerOptions>().languageList[103];
        }
        else if (gameObject.name == "Title research")
        {
            // Matched on this object's name, not the name argument, unlike the "Title ..."
            // branches at the top.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[23] + " " + Manager.GetComponent<ManagerOptions>().languageList[97];
            textT = Manager.GetComponent<ManagerOptions>().languageList[23] + " " + Manager.GetComponent<ManagerOptions>().languageList[98];
        }
        else if (gameObject.name == "Title notification")
        {
            // The notification title and sell crew button use fixed pairs.
            headerT = Manager.GetComponent<ManagerOptions>().languageList[105];
            textT = Manager.GetComponent<ManagerOptions>().languageList[106];
        }
        else if (gameObject.name == "SellCrewNext")
        {
            headerT = Manager.GetComponent<ManagerOptions>().languageList[107];
            textT = Manager.GetComponent<ManagerOptions>().languageList[108];
        }

        else {
            // When nothing matched, the header names this object and its parent, so an unhandled
            // element can be identified on screen. The parent is read again here, so an object
            // without a parent throws at this point.
            headerT = "Needs text: " + gameObject.transform.name + ", " + gameObject.transform.parent.name;
            // MonoBehaviour.print writes the object name, parent name and name argument to the
            // Unity console.
            print("gO name: " + gameObject.transform.name + ", gO parent: " + gameObject.transform.parent.name + " , name: " + name);
            // The body is the literal "z" for every unmatched element.
            textT = "z";
        }

        // 0 selects the header, and any other value, such as 1 or -1, selects the body text.
        if (header == 0)
            return headerT;
        else
            return textT;
    }
}
