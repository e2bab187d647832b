/*
 * Builds the contents of the selection menu that opens when structures or a crew member are
 * selected. createSelectedMenu first scans selectedStructures into per-type flags and the
 * bedNumber, doorNumber and airlockNumber fields. It then pulls menu prefabs from PoolingSystem,
 * passing selectionMenu as the place to create them, and labels each one from
 * ManagerOptions.languageList and keyBinds by index. Items are added in a fixed order: crew stats
 * and crew commands, structure info, weapon, power and work controls, bed, door and airlock
 * sections, then type-specific extras. Bar and button colours come from Structures.structure[0]
 * and from MouseUI colour fields, and resizeMenuItems runs last. resetSkillSliders finds the item
 * named CrewStats again and recolours its skill pips through the same colorStatSliderChildren
 * helper.
 */
using System;
using System.IO.Compression;
using Pathfinding;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;

/// <summary>
/// mouse-related game events that don't involve touching the in-game map, ie: DOM events
/// </summary>
public partial class MouseUI : MonoBehaviour, IEventSystemHandler, IPointerDownHandler, IPointerUpHandler {

    /// <summary>
    /// create the selection menu.
    /// 
    /// lots of updating for lines and the selection menu text.
    /// </summary>
    public void createSelectedMenu() {
        // The pool hands out menu prefabs by name. Every InstantiateAPS call below passes
        // selectionMenu's position, rotation and GameObject, so each new item starts where the
        // menu already is. The local keeps the many calls below short.
        PoolingSystem PS = PoolingSystem.Instance;
        // reset selection menu rotation
        TileMap.GetComponent<MouseTile>().selectorRotation = 0;
        // Raised before any item is built, so other MouseUI code that reads isSelectionMenuActive
        // sees the menu as open for the whole time this method is filling it.
        isSelectionMenuActive = true;
        // Positioning has to come before the pool calls, because every item takes
        // selectionMenu.position and rotation at the moment it is created and is not moved again
        // here.
        positionSelectedMenu();
        // determine which menu items to show
        bool isBed = false; // bed buttons
        // bedNumber, doorNumber and airlockNumber are fields, not locals, so they are reset here.
        // Without the reset, the counts from the previous selection would add onto the new ones
        // and change which headers and labels are chosen.
        bedNumber = 0;
        // isDoor, isBed and isAirlock only say that at least one tile of the type was selected.
        // The matching counts say how many.
        bool isDoor = false;// door buttons
        doorNumber = 0;
        // Doors and airlocks are counted separately, so a selection with both opens both sections,
        // each with its own lock buttons.
        bool isAirlock = false; // airlock buttons
        airlockNumber = 0;

        // Each of these flags starts false and is only ever set to true in the loop, never back to
        // false. One qualifying structure anywhere in the selection is enough to show the matching
        // controls, whatever the other selected tiles are.
        bool isPowerable = false;   // power on/off buttons
        bool isWorkable = false;    // work on/off buttons
        // Set only for a weapon that is currently shooting, so a selection of idle weapons leaves
        // it false and adds no weapon control.
        bool isWeaponControllable = false;  // weapon fire at will button
        bool isCPUControllable = false;     // CPU power controllers
        // isCPUControllable and isReactor are read only by the bulk power section, which is used
        // when more than one structure is selected.
        bool isReactor = false;             // reactor power controllers

        // is there at least 1 bed? 1 door? 1 airlock?
        foreach (Vector3 s in selectedStructures) {
            // selectedStructures holds tile coordinates as Vector3. x and y are cast to int to
            // index Tiles.tiles, and z is not read. Every check in the loop works from this type
            // string or from the same coordinates.
            string sType = TileMap.GetComponent<Tiles>().tiles[(int)s.x, (int)s.y].structureType;

            // The counts grow once per selected tile. Three beds give bedNumber 3, which later
            // picks the plural header and the plural clear-bed label instead of the full
            // single-bed info.
            if (sType == "Bed") { isBed = true; bedNumber++; }
            // A selection of two doors gives doorNumber 2, so the door section shows the plural
            // header instead of the door info rows.
            if (sType == "Door") { isDoor = true; doorNumber++; }
            // airlockNumber also picks between the singular and plural airlock names in the
            // open-airlock header further down.
            if (sType == "Airlock") { isAirlock = true; airlockNumber++; }

            // is any structure powerable
            if (!(anyPartOfStructureIsOnFire((int)s.x, (int)s.y, TileMap)) && TileMap.GetComponent<Structures>().isStructurePowerable(sType)) {
                // A structure only counts as powerable when no part of it is on fire. If every
                // powerable structure in the selection is burning, isPowerable stays false, and
                // the power buttons and the power warnings are all left out.
                isPowerable = true;
            }

            // is any structure workable
            if (!(anyPartOfStructureIsOnFire((int)s.x, (int)s.y, TileMap)) && TileMap.GetComponent<Structures>().isStructureWorkable(sType)) {
                // The same fire rule applies to work. A burning workable structure adds no work
                // toggle, and if it is the only workable one in the selection, no work button
                // appears at all.
                isWorkable = true;
            }

            // is any structure weapon controllable
            if (isWeapon((int)s.x, (int)s.y, TileMap, false) && TileMap.GetComponent<Tiles>().tiles[(int)s.x, (int)s.y].isShooting) {
                // Both tests must pass: the tile must be a weapon and its isShooting flag must be
                // set. The false argument is handed to isWeapon unchanged.
                isWeaponControllable = true;
            }

            // is any structure a CPU type
            if (sType == "CPU" || sType == "CPUPanel") {
                // Both CPU and CPUPanel count. This only lets the bulk power pair appear when
                // structure[0] has no cpuPointsMax.
                isCPUControllable = true;
            }

            // is any structure a reactor type
            if (sType == "SSolar" || sType == "MSolar" || sType == "SReactor" || sType == "MReactor" || sType == "LReactor") {
                // The two solar types and the three reactor sizes count as reactors. Like the CPU
                // flag, this only matters to the bulk power section, where it stands in for a
                // nonzero powerPointsMax.
                isReactor = true;
            }
        }

        // selecting 1 crew member shows this crew menu, also shows for crew included in larger selections
        if (selectedCrew.Count == 1) {

            // crew name and stats section
            GameObject crewStats = PS.InstantiateAPS("MenuCrewNameStats", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
            // Named CrewStats so resetSkillSliders can find this block among selectionMenu's
            // children later and recolour the skill sliders without rebuilding the menu.
            crewStats.name = "CrewStats";

            // color crew name background to match the unit
            crewStats.transform.GetChild(0).GetComponent<Image>().color = selectedCrew[0].GetComponent<AI>().bodyColorAI;

            // color crew stats background to match menu
            crewStats.transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<Image>().color = Manager.GetComponent<MouseUI>().menuTransparentHighlight;

            // write the selected AI's name in the crew name window
            crewStats.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = selectedCrew[0].GetComponent<AI>().aiName;

            // color crew stats bars
            crewStats.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].healthBar, 0.55f);
            // Rows 1 to 7 under child 0 all have the same layout. GetChild(0) is the bar
            // background, darkened to 0.55 by adjustColorBrightness, and GetChild(1) is the fill,
            // given the full colour. In order, the rows are health, morale, energy, food, water,
            // experience and oxygen, and their colours are taken from structure[0].
            crewStats.transform.GetChild(0).transform.GetChild(1).transform.GetChild(1).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].healthBar;
            // Both sides are cast to float before dividing, so 30 of 40 health gives a fillAmount
            // of 0.75. Integer operands would otherwise truncate to 0. A max of zero would make
            // the float result Infinity or NaN, so the max fields are expected to be positive.
            crewStats.transform.GetChild(0).transform.GetChild(1).transform.GetChild(1).GetComponent<Image>().fillAmount = (float)selectedCrew[0].GetComponent<AI>().aiHealth / (float)selectedCrew[0].GetComponent<AI>().aiHealthMax;
            // Morale uses the same pattern: the background is darkened from moraleBar and the fill
            // gets the bright colour.
            crewStats.transform.GetChild(0).transform.GetChild(2).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].moraleBar, 0.55f);
            crewStats.transform.GetChild(0).transform.GetChild(2).transform.GetChild(1).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].moraleBar;
            // The morale fill is aiMoral over aiMoralMax. For example, 45 of 90 fills half the
            // bar.
            crewStats.transform.GetChild(0).transform.GetChild(2).transform.GetChild(1).GetComponent<Image>().fillAmount = (float)selectedCrew[0].GetComponent<AI>().aiMoral / (float)selectedCrew[0].GetComponent<AI>().aiMoralMax;
            // The energy row is the third bar and takes its colours from energyBar.
            crewStats.transform.GetChild(0).transform.GetChild(3).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].energyBar, 0.55f);
            crewStats.transform.GetChild(0).transform.GetChild(3).transform.GetChild(1).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].energyBar;
            // Energy is filled as aiEnergy over aiEnergyMax, with the same float division as
            // health.
            crewStats.transform.GetChild(0).transform.GetChild(3).transform.GetChild(1).GetComponent<Image>().fillAmount = (float)selectedCrew[0].GetComponent<AI>().aiEnergy / (float)selectedCrew[0].GetComponent<AI>().aiEnergyMax;
            // The food row has no bar colour of its own and borrows structurePlantColor. The food
            // dump button further down uses the same colour.
            crewStats.transform.GetChild(0).transform.GetChild(4).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structurePlantColor, 0.55f);
            crewStats.transform.GetChild(0).transform.GetChild(4).transform.GetChild(1).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structurePlantColor;
            // Food fill is aiFood over aiFoodMax.
            crewStats.transform.GetChild(0).transform.GetChild(4).transform.GetChild(1).GetComponent<Image>().fillAmount = (float)selectedCrew[0].GetComponent<AI>().aiFood / (float)selectedCrew[0].GetComponent<AI>().aiFoodMax;
            // The water row borrows structureWaterCoolerModeColor for both its background and its
            // fill.
            crewStats.transform.GetChild(0).transform.GetChild(5).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureWaterCoolerModeColor, 0.55f);
            crewStats.transform.GetChild(0).transform.GetChild(5).transform.GetChild(1).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structureWaterCoolerModeColor;
            // Water fill is aiWater over aiWaterMax.
            crewStats.transform.GetChild(0).transform.GetChild(5).transform.GetChild(1).GetComponent<Image>().fillAmount = (float)selectedCrew[0].GetComponent<AI>().aiWater / (float)selectedCrew[0].GetComponent<AI>().aiWaterMax;
            // The experience row uses experienceBar. Its fill shows progress toward
            // aiExperienceMax, not a skill level.
            crewStats.transform.GetChild(0).transform.GetChild(6).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].experienceBar, 0.55f);
            crewStats.transform.GetChild(0).transform.GetChild(6).transform.GetChild(1).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].experienceBar;
            // Experience fill is aiExperience over aiExperienceMax.
            crewStats.transform.GetChild(0).transform.GetChild(6).transform.GetChild(1).GetComponent<Image>().fillAmount = (float)selectedCrew[0].GetComponent<AI>().aiExperience / (float)selectedCrew[0].GetComponent<AI>().aiExperienceMax;
            // Oxygen is the last bar row. Row 8 that follows holds skill icons and sliders, not a
            // bar.
            crewStats.transform.GetChild(0).transform.GetChild(7).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].oxygenBar, 0.55f);
            crewStats.transform.GetChild(0).transform.GetChild(7).transform.GetChild(1).GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].oxygenBar;
            // Oxygen fill is aiOxygen over aiOxygenMax.
            crewStats.transform.GetChild(0).transform.GetChild(7).transform.GetChild(1).GetComponent<Image>().fillAmount = (float)selectedCrew[0].GetComponent<AI>().aiOxygen / (float)selectedCrew[0].GetComponent<AI>().aiOxygenMax;

            // Child 8 holds the skill section. Its children are matched by name, so the five icons
            // and five sliders can sit in any order, and a child with any other name is left
            // untouched.
            foreach (Transform c in crewStats.transform.GetChild(0).transform.GetChild(8).transform) {
                // Icons only take the plain colour for their skill. Sliders are coloured pip by
                // pip through colorStatSliderChildren.
                if (c.name == "StatIconAgility") { c.GetComponent<Image>().color = statsAgilityColor; }
                else if (c.name == "StatIconEngineering") { c.GetComponent<Image>().color = statsEngineeringColor; }
                else if (c.name == "StatIconEndurance") { c.GetComponent<Image>().color = statsEnduranceColor; }
                else if (c.name == "StatIconIntelligence") { c.GetComponent<Image>().color = statsIntelligenceColor; }
                else if (c.name == "StatIconCombat") { c.GetComponent<Image>().color = statsCombatColor; }
                else if (c.name == "StatSliderAgility") {
                    // getSkillLevelCountPosition gives how many pips are filled, and
                    // baseSkillAgility gives how many of those were the starting skill. The
                    // remaining filled pips get the upgraded sprite. The same call pattern repeats
                    // for each skill below.
                    colorStatSliderChildren(c, selectedCrew[0].GetComponent<AI>().getSkillLevelCountPosition("Agility"), selectedCrew[0].GetComponent<AI>().baseSkillAgility, statsAgilityColor);
                }
                else if (c.name == "StatSliderEngineering") {
                    // Engineering slider, coloured with statsEngineeringColor from the Engineering
                    // level and baseSkillEngineering.
                    colorStatSliderChildren(c, selectedCrew[0].GetComponent<AI>().getSkillLevelCountPosition("Engineering"), selectedCrew[0].GetComponent<AI>().baseSkillEngineering, statsEngineeringColor);
                }
                else if (c.name == "StatSliderEndurance") {
                    // Endurance slider, using statsEnduranceColor and baseSkillEndurance.
                    colorStatSliderChildren(c, selectedCrew[0].GetComponent<AI>().getSkillLevelCountPosition("Endurance"), selectedCrew[0].GetComponent<AI>().baseSkillEndurance, statsEnduranceColor);
                }
                else if (c.name == "StatSliderIntelligence") {
                    // Intelligence slider, using statsIntelligenceColor and baseSkillIntelligence.
                    colorStatSliderChildren(c, selectedCrew[0].GetComponent<AI>().getSkillLevelCountPosition("Intelligence"), selectedCrew[0].GetComponent<AI>().baseSkillIntelligence, statsIntelligenceColor);
                }
                else if (c.name == "StatSliderCombat") {
                    // Combat slider, using statsCombatColor and baseSkillCombat. Any skill added
                    // later needs both a named child here and a branch in resetSkillSliders.
                    colorStatSliderChildren(c, selectedCrew[0].GetComponent<AI>().getSkillLevelCountPosition("Combat"), selectedCrew[0].GetComponent<AI>().baseSkillCombat, statsCombatColor);
                }
            }

            // rename crew text input
            GameObject crewName = PS.InstantiateAPS("MenuInput", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
            // The rename input gets its own name and the crew member's body colour, so it matches
            // the name header above it.
            crewName.name = "ButtonRenameCrew";
            // color rename text input to match the unit
            crewName.GetComponent<Image>().color = selectedCrew[0].GetComponent<AI>().bodyColorAI;
            // sample text for input field
            crewName.transform.GetChild(0).GetComponent<InputField>().placeholder.GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[410];
            // selection should start with a clean slate
            crewName.transform.GetChild(0).GetComponent<InputField>().text = string.Empty;
            // color rename text input background to match menu
            crewName.transform.GetChild(0).GetComponent<Image>().color = Color.white;

            // Exactly one of SetCrewManual or SetCrewAuto is added, offering the mode the crew
            // member is not in now. An automatic crew member gets the manual button labelled with
            // keyBinds[22]; a manual one gets the auto button labelled with keyBinds[21].
            if (!(selectedCrew[0].GetComponent<AI>().isManual)) {
                // crewName is reused as the handle for each new item. Earlier items stay in the
                // menu; only the variable moves on to the next one.
                crewName = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                crewName.name = "SetCrewManual";

                // The label is the translated phrase followed by the bound key in square brackets,
                // giving a caption of the form "phrase [key]". The same format is used for every
                // command button with a shortcut.
                crewName.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[476] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[22] + "]";
                // Outer image gets the crew body colour and the inner image is set to white, the
                // pattern every crew command button below follows.
                crewName.GetComponent<Image>().color = selectedCrew[0].GetComponent<AI>().bodyColorAI;
                crewName.transform.GetChild(0).GetComponent<Image>().color = Color.white;
            }
            else {
                // The auto branch builds the same button and changes only the name, the string and
                // the key index.
                crewName = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                crewName.name = "SetCrewAuto";

                crewName.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[478] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[21] + "]";
                crewName.GetComponent<Image>().color = selectedCrew[0].GetComponent<AI>().bodyColorAI;
                crewName.transform.GetChild(0).GetComponent<Image>().color = Color.white;
            }

            // can't do any of these unless the generic crew member is on the ship
            if (!(selectedCrew[0].GetComponent<AI>().inSpace)) {
                // The work button follows the assignment state. Without a workstation it offers
                // AssignWork, and with one it offers ClearAssignedWork. Both show keyBinds[41], so
                // one key covers whichever is shown.
                if (!selectedCrew[0].GetComponent<AI>().haveAssignedWorkstation) {
                    crewName = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                    crewName.name = "AssignWork";

                    // Label for assigning work, with keyBinds[41] in brackets.
                    crewName.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[468] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[41] + "]";
                    crewName.GetComponent<Image>().color = selectedCrew[0].GetComponent<AI>().bodyColorAI;
                    crewName.transform.GetChild(0).GetComponent<Image>().color = Color.white;
                }
                else {
                    crewName = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                    crewName.name = "ClearAssignedWork";

                    // The clear label uses a different string but the same key as the assign
                    // label.
                    crewName.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[334] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[41] + "]";
                    crewName.GetComponent<Image>().color = selectedCrew[0].GetComponent<AI>().bodyColorAI;
                    crewName.transform.GetChild(0).GetComponent<Image>().color = Color.white;
                }

                // AssignBed, CrewSleep, CrewEat and CrewDrink are added whenever the crew member
                // is aboard, whatever their current needs. They each use their own key, from
                // keyBinds[42] to keyBinds[45].
                crewName = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                crewName.name = "AssignBed";

                crewName.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[470] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[42] + "]";
                crewName.GetComponent<Image>().color = selectedCrew[0].GetComponent<AI>().bodyColorAI;
                crewName.transform.GetChild(0).GetComponent<Image>().color = Color.white;

                // The sleep command is shown even if the crew member has no bed yet. The bed
                // search below runs separately from it.
                crewName = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                crewName.name = "CrewSleep";

                crewName.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[453] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[43] + "]";
                crewName.GetComponent<Image>().color = selectedCrew[0].GetComponent<AI>().bodyColorAI;
                crewName.transform.GetChild(0).GetComponent<Image>().color = Color.white;

                crewName = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                crewName.name = "CrewEat";

                crewName.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[456] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[44] + "]";
                crewName.GetComponent<Image>().color = selectedCrew[0].GetComponent<AI>().bodyColorAI;
                crewName.transform.GetChild(0).GetComponent<Image>().color = Color.white;

                // The drink button closes the aboard-only group. A crew member in space gets none
                // of the work, bed, sleep, eat or drink buttons.
                crewName = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                crewName.name = "CrewDrink";

                crewName.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[512] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[45] + "]";
                crewName.GetComponent<Image>().color = selectedCrew[0].GetComponent<AI>().bodyColorAI;
                crewName.transform.GetChild(0).GetComponent<Image>().color = Color.white;
            }

            // check if selected crews have an assigned bed
            if (selectedCrew[0].GetComponent<AI>().aiTask != "Sleeping") {
                // This whole block is skipped while aiTask is "Sleeping". -444 in myBedLocation.x
                // marks that no bed is recorded. The three tests run in order: drop a recorded bed
                // that checkBed no longer accepts, search when none is recorded, then draw a line
                // if a bed is recorded after that.
                if (selectedCrew[0].GetComponent<AI>().myBedLocation.x != -444f && selectedCrew[0].GetComponent<AI>().checkBed((int)selectedCrew[0].GetComponent<AI>().myBedLocation.x, (int)selectedCrew[0].GetComponent<AI>().myBedLocation.y) == false) {
                    // clearBed runs only when a bed is recorded and checkBed reports false for its
                    // coordinates.
                    selectedCrew[0].GetComponent<AI>().clearBed();
                }
                // Re-reads myBedLocation after a possible clearBed, so a bed dropped just above
                // can be replaced by findBed in the same call.
                if (selectedCrew[0].GetComponent<AI>().myBedLocation.x == -444f) {
                    selectedCrew[0].GetComponent<AI>().findBed();
                }
                // findBed can still leave the location at -444 when it finds nothing, and in that
                // case no bed line is drawn.
                if (selectedCrew[0].GetComponent<AI>().myBedLocation.x != -444f) {
                    drawLineToBed((int)selectedCrew[0].GetComponent<AI>().myBedLocation.x, (int)selectedCrew[0].GetComponent<AI>().myBedLocation.y);
                }
            }
            // show the assigned workstation for selected crew members
            if (selectedCrew[0].GetComponent<AI>().haveAssignedWorkstation) {
                // This line is drawn whenever a workstation is assigned, even while sleeping or in
                // space, unlike the bed line above.
                drawLineToWork((int)selectedCrew[0].GetComponent<AI>().myAssignedWorkstation.x, (int)selectedCrew[0].GetComponent<AI>().myAssignedWorkstation.y);
            }

            // re-assign crew text and buttons
            crewName = PS.InstantiateAPS("MenuText", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
            // The reassign header is followed by one button per crew role, leaving out the role
            // the crew member already has.
            crewName.name = "MenuTextReassign";
            crewName.transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[480] + ":";
            crewName.transform.GetChild(0).GetComponent<Text>().color = Color.white;
            // Each role test is independent. A crew member whose aiType is one of the five roles
            // gets the other four buttons, and any other aiType, such as Captain, gets all five.
            if (selectedCrew[0].GetComponent<AI>().aiType != "Untrained") {
                crewName = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                crewName.name = "CrewButtonGeneral";
                // The role strings at indexes 600 to 610, in steps of two, are shared with the bed
                // role buttons further down, so both menus show the same role names. Buttons are
                // tinted with the role colours.
                crewName.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[600];
                crewName.GetComponent<Image>().color = generalColor;
            }
            // The Science button is hidden only when aiType is exactly "Science", since the
            // comparison is an exact string match.
            if (selectedCrew[0].GetComponent<AI>().aiType != "Science") {
                crewName = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                crewName.name = "CrewButtonScience";
                crewName.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[602];
                crewName.GetComponent<Image>().color = scienceColor;
            }
            if (selectedCrew[0].GetComponent<AI>().aiType != "Systems") {
                crewName = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                crewName.name = "CrewButtonSystems";
                crewName.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[604];
                crewName.GetComponent<Image>().color = systemsColor;
            }
            // The Engineer button uses engineerColor, which is also the colour of the bed Engineer
            // button.
            if (selectedCrew[0].GetComponent<AI>().aiType != "Engineer") {
                crewName = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                crewName.name = "CrewButtonEngineer";
                crewName.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[606];
                crewName.GetComponent<Image>().color = engineerColor;
            }
            // Military is the last of the five standard roles. Captain is handled separately
            // below.
            if (selectedCrew[0].GetComponent<AI>().aiType != "Military") {
                crewName = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                crewName.name = "CrewButtonMilitary";
                crewName.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[608];
                crewName.GetComponent<Image>().color = militaryColor;
            }

            // ai type captain should always be unique
            bool isCaptain = true;
            // Scans the whole crew list. Any existing Captain, including the selected crew member,
            // turns isCaptain false and hides the captain button. An empty crew list leaves it
            // true.
            foreach (GameObject ai in TileMap.GetComponent<Crew>().crewList) {
                if (ai.GetComponent<AI>().aiType == "Captain") {
                    isCaptain = false;
                }
            }

            // crew button to set the AI to captain
            if (isCaptain) {
                // CrewButtonCaptain is added only while no crew member holds that role, so this
                // menu never offers a second captain.
                crewName = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                crewName.name = "CrewButtonCaptain";
                crewName.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[610];
                crewName.GetComponent<Image>().color = captainColor;
            }

            // kill crew button
            if (Manager.GetComponent<ManagerOptions>().enableCrewKill == true) {
                // Shown only when the enableCrewKill option is on. Both the outer and the inner
                // image are tinted cantBuildColor, unlike the crew command buttons above, whose
                // inner image is white.
                crewName = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                crewName.name = "CrewKill";
                crewName.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[417];
                crewName.GetComponent<Image>().color = cantBuildColor;
                crewName.transform.GetChild(0).GetComponent<Image>().color = cantBuildColor;
            }
        }

        // seperate out the blueprints that don't have associated menu items
        int singleTileBuildablesSelected = 0;
        foreach (Vector3 s in selectedStructures) {
            // Beds, airlocks and doors have their own sections below, so only other types are
            // counted here. For example, a bed plus a cargo rack counts 1, and three doors count
            // 0.
            string sType = TileMap.GetComponent<Tiles>().tiles[(int)s.x, (int)s.y].structureType;
            if (sType != "Bed" && sType != "Airlock" && sType != "Door") {
                singleTileBuildablesSelected++;
            }
        }

        // item info
        if (singleTileBuildablesSelected == 1) {
            // The info block reads its type, HP and costs from selectedStructures[0].
            string myStructureTypeName = TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].structureType;

            GameObject myStructureName = PS.InstantiateAPS("MenuTextWithToolTip", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
            // Unlike the fixed names used elsewhere, this item is named after the structure type
            // itself. getToolTipTitle, called with 0, supplies its caption.
            myStructureName.name = myStructureTypeName;

            myStructureName.transform.GetChild(0).GetComponent<Text>().text = getToolTipTitle(myStructureTypeName, 0);

            // MenuStructureInfo has three rows, renamed below to MenuStructureHP,
            // MenuStructurePower and MenuStructureCPU. In each row, GetChild(0) is an icon image
            // and GetChild(1) is a text.
            myStructureName = PS.InstantiateAPS("MenuStructureInfo", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
            myStructureName.name = "TileInfoSelectedText";

            // The HP row is grey, the power row uses reactorColor and the CPU row uses cpuColor.
            // Each colour is passed through adjustColorBrightness with iconBrightness, for both
            // the row and its icon.
            myStructureName.transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(Color.grey, iconBrightness);
            myStructureName.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(Color.grey, iconBrightness);
            myStructureName.transform.GetChild(1).GetComponent<Image>().color = adjustColorBrightness(reactorColor, iconBrightness);
            myStructureName.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(reactorColor, iconBrightness);
            myStructureName.transform.GetChild(2).GetComponent<Image>().color = adjustColorBrightness(cpuColor, iconBrightness);
            myStructureName.transform.GetChild(2).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(cpuColor, iconBrightness);

            // The renames are set on every use, so the row names are fixed on this pooled item
            // whatever names it arrived with.
            myStructureName.transform.GetChild(0).name = "MenuStructureHP";
            myStructureName.transform.GetChild(1).name = "MenuStructurePower";
            myStructureName.transform.GetChild(2).name = "MenuStructureCPU";

            // HP shows as the tile's current over max, for example "80/100". Power and CPU show
            // the requirement that ManagerResources lists for the type, not a value stored on the
            // tile.
            myStructureName.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].tileHP + "/" + TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].tileHPMax;
            myStructureName.transform.GetChild(1).transform.GetChild(1).GetComponent<Text>().text = Manager.GetComponent<ManagerResources>().getResourcesRequirement(myStructureTypeName, "Power").ToString();
            myStructureName.transform.GetChild(2).transform.GetChild(1).GetComponent<Text>().text = Manager.GetComponent<ManagerResources>().getResourcesRequirement(myStructureTypeName, "CPU").ToString();
        }
        else if (singleTileBuildablesSelected > 1) {
            // With two or more such structures, only a shared header is shown. Its object name is
            // built from the same translated string as its text.
            GameObject myStructureName = PS.InstantiateAPS("MenuText", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
            myStructureName.name = "Header " + Manager.GetComponent<ManagerOptions>().languageList[514];
            myStructureName.transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[514];
            myStructureName.transform.GetChild(0).GetComponent<Text>().color = Color.white;
        }

        // weapon controls
        if (isWeaponControllable) {
            // One stop-shooting button covers the whole selection, whatever the number of weapons.
            // It is grey and labelled with keyBinds[18].
            GameObject weaponControls = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
            weaponControls.name = "WeaponStopShooting";
            weaponControls.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[483] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[18] + "]";
            weaponControls.GetComponent<Image>().color = Color.grey;
        }

        // if there's only 1 structure selected show on/off button as appropriate
        if (isPowerable && selectedStructures.Count == 1) {
            // there is enough power to fire up the selected structure so make it clickable
            if (TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].isPowered || (Manager.GetComponent<ManagerResources>().haveEnoughPower(TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].structureType, TileMap) && Manager.GetComponent<ManagerResources>().haveEnoughCPU(TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].structureType, TileMap))) {
                // A button appears when the structure is already powered, or when enough power and
                // enough CPU both remain for its type. Otherwise nothing is added here, and the
                // warnings further down give the reason.
                GameObject powerButton = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                // Enable is offered only when the structure is off, a path to the ship core exists
                // and no part of it is burning. Any case that fails one of these three tests gets
                // ButtonPowerDisable.
                if (TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].isPowered == false && TileMap.GetComponent<Structures>().isPathToShipCorePossible((int)selectedStructures[0].x, (int)selectedStructures[0].y) == true && !(anyPartOfStructureIsOnFire((int)selectedStructures[0].x, (int)selectedStructures[0].y, TileMap))) {
                    powerButton.name = "ButtonPowerEnable";
                    // Labelled with keyBinds[20] and tinted canBuildColor. The disable label uses
                    // keyBinds[19] and cantBuildColor.
                    powerButton.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[448] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[20] + "]";
                    powerButton.GetComponent<Image>().color = canBuildColor;
                }
                else {
                    powerButton.name = "ButtonPowerDisable";
                    powerButton.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[450] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[19] + "]";
                    powerButton.GetComponent<Image>().color = cantBuildColor;
                }
            }
        }
        // show the power bulk control section when more than 1 structure is selected and the power flag is true and is one of the power mode controllable types
        else if (isPowerable && selectedStructures.Count > 1) {
            // The bulk enable and disable pair needs two conditions. First, structure[0] must have
            // a nonzero cpuPointsMax or a CPU type must be selected. Second, structure[0] must
            // have a nonzero powerPointsMax or a reactor type must be selected. If either fails,
            // no bulk power buttons appear.
            if (TileMap.GetComponent<Structures>().structure[0].cpuPointsMax > 0 || isCPUControllable) {
                if (TileMap.GetComponent<Structures>().structure[0].powerPointsMax > 0 || isReactor) {
                    // Unlike the single-structure case, both buttons are added together, because
                    // each selected structure can be in a different state.
                    GameObject powerButton = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                    // enable button
                    powerButton.name = "ButtonPowerEnable";
                    powerButton.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[448] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[20] + "]";
                    powerButton.GetComponent<Image>().color = canBuildColor;
                    // disable button
                    powerButton = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                    powerButton.name = "ButtonPowerDisable";
                    powerButton.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[450] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[19] + "]";
                    powerButton.GetComponent<Image>().color = cantBuildColor;
                }
            }
        }

        // power, CPU and connection warnings for a single unpowered structure
        if (selectedStructures.Count == 1 && isPowerable) {
            // Each warning applies only while the structure is off and tests one cause on its own.
            // An off structure can therefore show up to three warnings at once, and a powered one
            // shows none.
            if (!TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].isPowered && !Manager.GetComponent<ManagerResources>().haveEnoughPower(TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].structureType, TileMap)) {
                GameObject powerWarning = PS.InstantiateAPS("MenuText", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                powerWarning.name = "Power warning";
                // The text is a shared prefix string, the type's power requirement and a suffix
                // string, coloured cantBuildColor.
                powerWarning.transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[21] + " " + Manager.GetComponent<ManagerResources>().getResourcesRequirement(TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].structureType, "Power").ToString() + " " + Manager.GetComponent<ManagerOptions>().languageList[22];
                powerWarning.transform.GetChild(0).GetComponent<Text>().color = cantBuildColor;
            }
            // The CPU warning is independent of the power one. An off structure short of both gets
            // both lines.
            if (!TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].isPowered && !Manager.GetComponent<ManagerResources>().haveEnoughCPU(TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].structureType, TileMap)) {
                GameObject cpuWarning = PS.InstantiateAPS("MenuText", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                cpuWarning.name = "CPU warning";
                // Reuses the power warning's prefix, with the CPU requirement and a different
                // suffix string.
                cpuWarning.transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[21] + " " + Manager.GetComponent<ManagerResources>().getResourcesRequirement(TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].structureType, "CPU").ToString() + " " + Manager.GetComponent<ManagerOptions>().languageList[511];
                cpuWarning.transform.GetChild(0).GetComponent<Text>().color = cantBuildColor;
            }
            // The connection warning checks the same path to the ship core that the power enable
            // button requires.
            if (!TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].isPowered && !TileMap.GetComponent<Structures>().isPathToShipCorePossible((int)selectedStructures[0].x, (int)selectedStructures[0].y)) {
                GameObject connectionWarning = PS.InstantiateAPS("MenuText", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                connectionWarning.name = "Connection warning";
                // Has no number. The second string is lowercased so it reads on after the prefix.
                connectionWarning.transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[21] + " " + Manager.GetComponent<ManagerOptions>().languageList[382].ToLower();
                connectionWarning.transform.GetChild(0).GetComponent<Text>().color = cantBuildColor;
            }
        }

        // show for bed
        if (isBed == true) {
            // bed count section
            if (bedNumber == 1) {
                // if 1 bed is selected show bed info
                if (selectedStructures.Count == 1) {
                    // Full bed info appears only when exactly one bed and nothing else is
                    // selected. A single bed among other structures gets neither this block nor
                    // the plural header.
                    GameObject bedNameText = PS.InstantiateAPS("MenuTextWithToolTip", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                    bedNameText.name = "Bed";
                    // The title is a fixed translated string for the bed, not the getToolTipTitle
                    // caption used by the generic info block.
                    bedNameText.transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[404];

                    // Same three-row info layout as the generic block, but the costs below are
                    // looked up for the fixed type Bed.
                    bedNameText = PS.InstantiateAPS("MenuStructureInfo", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                    bedNameText.name = "TileInfoSelectedText";

                    bedNameText.transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(Color.grey, iconBrightness);
                    bedNameText.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(Color.grey, iconBrightness);
                    bedNameText.transform.GetChild(1).GetComponent<Image>().color = adjustColorBrightness(reactorColor, iconBrightness);
                    bedNameText.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(reactorColor, iconBrightness);
                    bedNameText.transform.GetChild(2).GetComponent<Image>().color = adjustColorBrightness(cpuColor, iconBrightness);
                    bedNameText.transform.GetChild(2).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(cpuColor, iconBrightness);

                    bedNameText.transform.GetChild(0).name = "MenuStructureHP";
                    bedNameText.transform.GetChild(1).name = "MenuStructurePower";
                    bedNameText.transform.GetChild(2).name = "MenuStructureCPU";

                    // HP comes from the selected tile as current over max, in the same "80/100"
                    // form as above.
                    bedNameText.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].tileHP + "/" + TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].tileHPMax;
                    bedNameText.transform.GetChild(1).transform.GetChild(1).GetComponent<Text>().text = Manager.GetComponent<ManagerResources>().getResourcesRequirement("Bed", "Power").ToString();
                    bedNameText.transform.GetChild(2).transform.GetChild(1).GetComponent<Text>().text = Manager.GetComponent<ManagerResources>().getResourcesRequirement("Bed", "CPU").ToString();
                }
            }
            else {
                // Reached when bedNumber is two or more, since isBed means at least one bed. This
                // header item is not renamed.
                GameObject bedNameText = PS.InstantiateAPS("MenuText", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                bedNameText.transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[405];
                bedNameText.transform.GetChild(0).GetComponent<Text>().color = Color.white;
            }

            // use bed status buttons
            if ((bedNumber == 1 && (TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].structureMode != 1)) || bedNumber != 1) {
                // With one bed, the role button that matches structureMode is left out; modes 1 to
                // 6 pair with General through Captain in the order below. With several beds all
                // six are shown. For example, a single bed in mode 3 gets every role button except
                // BedButtonSystems.
                GameObject bedMode = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                bedMode.name = "BedButtonGeneral";
                bedMode.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[600];
                bedMode.GetComponent<Image>().color = generalColor;
            }
            if ((bedNumber == 1 && (TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].structureMode != 2)) || bedNumber != 1) {
                // Mode 2 pairs with Science; the label and colour match the crew Science button.
                GameObject bedMode = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                bedMode.name = "BedButtonScience";
                bedMode.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[602];
                bedMode.GetComponent<Image>().color = scienceColor;
            }
            if ((bedNumber == 1 && (TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].structureMode != 3)) || bedNumber != 1) {
                // Mode 3 pairs with Systems.
                GameObject bedMode = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                bedMode.name = "BedButtonSystems";
                bedMode.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[604];
                bedMode.GetComponent<Image>().color = systemsColor;
            }
            if ((bedNumber == 1 && (TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].structureMode != 4)) || bedNumber != 1) {
                // Mode 4 pairs with Engineer.
                GameObject bedMode = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                bedMode.name = "BedButtonEngineer";
                bedMode.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[606];
                bedMode.GetComponent<Image>().color = engineerColor;
            }
            if ((bedNumber == 1 && (TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].structureMode != 5)) || bedNumber != 1) {
                // Mode 5 pairs with Military.
                GameObject bedMode = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                bedMode.name = "BedButtonMilitary";
                bedMode.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[608];
                bedMode.GetComponent<Image>().color = militaryColor;
            }
            if ((bedNumber == 1 && (TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].structureMode != 6)) || bedNumber != 1) {
                // Mode 6 pairs with Captain. Unlike the crew captain button, there is no check
                // here for an existing captain bed.
                GameObject bedMode = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                bedMode.name = "BedButtonCaptain";
                bedMode.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[610];
                bedMode.GetComponent<Image>().color = captainColor;
            }

            // clear assigned bed button
            GameObject bedModeClear = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
            // The clear button is always added for a bed selection. Its label switches between a
            // singular and a plural string depending on bedNumber.
            bedModeClear.name = "BedButtonClear";
            if (bedNumber == 1) {
                bedModeClear.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[612];
            }
            else {
                bedModeClear.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[613];
            }
            // Plain white, unlike the role-coloured buttons above it.
            bedModeClear.GetComponent<Image>().color = Color.white;
        }

        // show for doors and airlocks
        if (isDoor) {
            // door count section
            if (doorNumber == 1) {
                // As with beds, door info needs exactly one door and a selection of one. Several
                // doors get the plural header instead, and one door among other structures gets no
                // info or header.
                if (selectedStructures.Count == 1) {
                    GameObject doorNameText = PS.InstantiateAPS("MenuTextWithToolTip", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                    doorNameText.name = "Door";
                    doorNameText.transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[411];

                    // The same three-row info layout, with the costs fixed to the type Door.
                    doorNameText = PS.InstantiateAPS("MenuStructureInfo", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                    doorNameText.name = "TileInfoSelectedText";

                    doorNameText.transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(Color.grey, iconBrightness);
                    doorNameText.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(Color.grey, iconBrightness);
                    doorNameText.transform.GetChild(1).GetComponent<Image>().color = adjustColorBrightness(reactorColor, iconBrightness);
                    doorNameText.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(reactorColor, iconBrightness);
                    doorNameText.transform.GetChild(2).GetComponent<Image>().color = adjustColorBrightness(cpuColor, iconBrightness);
                    doorNameText.transform.GetChild(2).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(cpuColor, iconBrightness);

                    doorNameText.transform.GetChild(0).name = "MenuStructureHP";
                    doorNameText.transform.GetChild(1).name = "MenuStructurePower";
                    doorNameText.transform.GetChild(2).name = "MenuStructureCPU";

                    doorNameText.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].tileHP + "/" + TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].tileHPMax;
                    doorNameText.transform.GetChild(1).transform.GetChild(1).GetComponent<Text>().text = Manager.GetComponent<ManagerResources>().getResourcesRequirement("Door", "Power").ToString();
                    doorNameText.transform.GetChild(2).transform.GetChild(1).GetComponent<Text>().text = Manager.GetComponent<ManagerResources>().getResourcesRequirement("Door", "CPU").ToString();
                }
            }
            else {
                // Plural door header, shown whenever two or more doors are selected. The lock
                // buttons below still follow.
                GameObject doorNameText = PS.InstantiateAPS("MenuText", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                doorNameText.transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[412];
                doorNameText.transform.GetChild(0).GetComponent<Text>().color = Color.white;
            }

            // use door status buttons
            GameObject doorMode = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
            // Unlock and lock appear for any number of doors. They use keyBinds[27] and
            // keyBinds[26], the same strings and keys as the airlock lock pair.
            doorMode.name = "DoorButtonUnlock";
            doorMode.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[415] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[27] + "]";
            doorMode.GetComponent<Image>().color = canBuildColor;
            doorMode = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
            doorMode.name = "DoorButtonLock";
            doorMode.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[416] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[26] + "]";
            doorMode.GetComponent<Image>().color = cantBuildColor;
        }
        if (isAirlock) {
            // airlock count section
            if (airlockNumber == 1) {
                // Airlock info follows the door rule: one airlock, and nothing else selected.
                if (selectedStructures.Count == 1) {
                    GameObject airlockNameText = PS.InstantiateAPS("MenuTextWithToolTip", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                    airlockNameText.name = "Airlock";
                    airlockNameText.transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[413];

                    // The same three-row info layout, with the costs fixed to the type Airlock.
                    airlockNameText = PS.InstantiateAPS("MenuStructureInfo", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                    airlockNameText.name = "TileInfoSelectedText";

                    airlockNameText.transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(Color.grey, iconBrightness);
                    airlockNameText.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(Color.grey, iconBrightness);
                    airlockNameText.transform.GetChild(1).GetComponent<Image>().color = adjustColorBrightness(reactorColor, iconBrightness);
                    airlockNameText.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(reactorColor, iconBrightness);
                    airlockNameText.transform.GetChild(2).GetComponent<Image>().color = adjustColorBrightness(cpuColor, iconBrightness);
                    airlockNameText.transform.GetChild(2).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(cpuColor, iconBrightness);

                    airlockNameText.transform.GetChild(0).name = "MenuStructureHP";
                    airlockNameText.transform.GetChild(1).name = "MenuStructurePower";
                    airlockNameText.transform.GetChild(2).name = "MenuStructureCPU";

                    airlockNameText.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].tileHP + "/" + TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].tileHPMax;
                    airlockNameText.transform.GetChild(1).transform.GetChild(1).GetComponent<Text>().text = Manager.GetComponent<ManagerResources>().getResourcesRequirement("Airlock", "Power").ToString();
                    airlockNameText.transform.GetChild(2).transform.GetChild(1).GetComponent<Text>().text = Manager.GetComponent<ManagerResources>().getResourcesRequirement("Airlock", "CPU").ToString();
                }
            }
            else {
                // Plural airlock header for two or more airlocks. Its string is reused in the open
                // header below.
                GameObject airlockNameText = PS.InstantiateAPS("MenuText", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                airlockNameText.transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[414];
                airlockNameText.transform.GetChild(0).GetComponent<Text>().color = Color.white;
            }

            // airlock lock buttons
            GameObject airlockMode = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
            // Airlocks get the same unlock/lock pair as doors, with the same strings and keys but
            // their own object names.
            airlockMode.name = "AirlockButtonUnlock";
            airlockMode.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[415] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[27] + "]";
            airlockMode.GetComponent<Image>().color = canBuildColor;
            airlockMode = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
            airlockMode.name = "AirlockButtonLock";
            airlockMode.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[416] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[26] + "]";
            airlockMode.GetComponent<Image>().color = cantBuildColor;

            // airlock open buttons
            airlockMode = PS.InstantiateAPS("MenuText", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
            // The open section header joins the open string with the singular or plural airlock
            // name used in the headers above, chosen by airlockNumber.
            if (airlockNumber == 1) {
                airlockMode.transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[465] + " " + Manager.GetComponent<ManagerOptions>().languageList[413]; 
            }
            else {
                airlockMode.transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[465] + " " + Manager.GetComponent<ManagerOptions>().languageList[414]; 
            }
            airlockMode.transform.GetChild(0).GetComponent<Text>().color = Color.white;
            airlockMode = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
            // The open and close buttons set only a name and a label with keyBinds[28] and
            // keyBinds[29]. No colour is set here, unlike the other buttons.
            airlockMode.name = "AirlockButtonOpen";
            airlockMode.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[465] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[28] + "]";
            airlockMode = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
            airlockMode.name = "AirlockButtonClose";
            airlockMode.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[515] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[29] + "]";
        }


        // The single-structure work toggle mirrors the power one. Here isWorkable is the local
        // flag, so the one selected structure can be worked and is not burning.
        if (isWorkable && selectedStructures.Count == 1) {
            // is this structure workable?
            GameObject workButton = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
            // The tile's own isWorkable flag, not the local one, picks the button. An off tile
            // gets Enable with keyBinds[23], and an on tile gets Disable with keyBinds[24].
            if (!(TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].isWorkable)) {
                workButton.name = "ButtonWorkEnable";
                workButton.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[472] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[23] + "]";
                workButton.GetComponent<Image>().color = canBuildColor;
            }
            else {
                workButton.name = "ButtonWorkDisable";
                workButton.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[474] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[24] + "]";
                workButton.GetComponent<Image>().color = cantBuildColor;
            }
        }
        else if (isWorkable == true && selectedStructures.Count > 1) {
            // show the workable control section when more than 1 structure is selected and the isworkable flag is true
            GameObject workButton = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
            // For several structures, both buttons are shown, since the tiles can differ. The keys
            // and colours are the same as in the single toggle.
            workButton.name = "ButtonWorkEnable";
            workButton.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[472] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[23] + "]";
            workButton.GetComponent<Image>().color = canBuildColor;
            // workable off all
            workButton = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
            workButton.name = "ButtonWorkDisable";
            workButton.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[474] + " [" + Manager.GetComponent<ManagerOptions>().keyBinds[24] + "]";
            workButton.GetComponent<Image>().color = cantBuildColor;
        }

        // rename structure input
        if (selectedStructures.Count == 1) {
            // Only floor and hull markings take a one-character label, through the
            // MenuInputSingleChar prefab named ButtonRenameLetter.
            if (TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].structureType == "FloorMarking" || TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].structureType == "HullMarking") {
                GameObject structureNameInput = PS.InstantiateAPS("MenuInputSingleChar", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                structureNameInput.name = "ButtonRenameLetter";
                if (TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].structureType == "FloorMarking") {
                    // The input is tinted with the marking's own colour from structure[0], floor
                    // or hull, so it matches the marking being relabelled.
                    structureNameInput.GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structureFloorMarkingColor;
                }
                else {
                    structureNameInput.GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structureHullMarkingColor;
                }
                // sample text for input field
                structureNameInput.transform.GetChild(0).GetComponent<InputField>().placeholder.GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[410];
                // selection should start with a clean slate
                structureNameInput.transform.GetChild(0).GetComponent<InputField>().text = string.Empty;
                // color rename text input background to match menu
                structureNameInput.transform.GetChild(0).GetComponent<Image>().color = Color.white;
            }
        }

        // cargo racks, cargo crates, and ship core have an extra burst cargo button
        if (selectedStructures.Count == 1) {
            // Each of the five cargo holders gets five dump buttons: metal, silicon, gold, water
            // and food. Every button is tinted with its resource colour and has a white inner
            // image.
            if (TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].structureType == "CargoRack" || TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].structureType == "SCrate" || TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].structureType == "MCrate" || TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].structureType == "LCrate" || TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].structureType == "ShipCore") {
                GameObject dumpCargoButton = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                dumpCargoButton.name = "ResourceDumpMetal";
                dumpCargoButton.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[517];
                // Metal, silicon, gold and water colours come from ManagerResources.
                dumpCargoButton.GetComponent<Image>().color = Manager.GetComponent<ManagerResources>().resourceMetal;
                dumpCargoButton.transform.GetChild(0).GetComponent<Image>().color = Color.white;
                dumpCargoButton = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                dumpCargoButton.name = "ResourceDumpSilicon";
                dumpCargoButton.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[519];
                dumpCargoButton.GetComponent<Image>().color = Manager.GetComponent<ManagerResources>().resourceSilicon;
                dumpCargoButton.transform.GetChild(0).GetComponent<Image>().color = Color.white;
                dumpCargoButton = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                dumpCargoButton.name = "ResourceDumpGold";
                dumpCargoButton.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[521];
                dumpCargoButton.GetComponent<Image>().color = Manager.GetComponent<ManagerResources>().resourceGold;
                dumpCargoButton.transform.GetChild(0).GetComponent<Image>().color = Color.white;
                dumpCargoButton = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                dumpCargoButton.name = "ResourceDumpWater";
                dumpCargoButton.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[523];
                dumpCargoButton.GetComponent<Image>().color = Manager.GetComponent<ManagerResources>().resourceWater;
                dumpCargoButton.transform.GetChild(0).GetComponent<Image>().color = Color.white;
                dumpCargoButton = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                dumpCargoButton.name = "ResourceDumpFood";
                dumpCargoButton.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[525];
                // Food borrows structurePlantColor, the same colour the food bar in the crew stats
                // uses.
                dumpCargoButton.GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structurePlantColor;
                dumpCargoButton.transform.GetChild(0).GetComponent<Image>().color = Color.white;
            }
        }

        // drive course commands for nav console
        if (selectedStructures.Count == 1) {
            // The course buttons appear only while the console is powered. An unpowered navigation
            // console shows just the common sections above.
            if (TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].structureType == "NavigationConsole") {
                if (TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].isPowered) {
                    GameObject navHeader = PS.InstantiateAPS("MenuText", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                    navHeader.transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[683];
                    navHeader.transform.GetChild(0).GetComponent<Text>().color = Color.white;

                    // The two course buttons share structureNavConsoleModeColor. They differ only
                    // in name and label.
                    GameObject navCourse = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                    navCourse.name = "NavigationCourseAsteroid";
                    navCourse.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[684];
                    navCourse.GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structureNavConsoleModeColor;
                    navCourse.transform.GetChild(0).GetComponent<Image>().color = Color.white;
                    navCourse = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                    navCourse.name = "NavigationCourseShip";
                    navCourse.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[685];
                    navCourse.GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structureNavConsoleModeColor;
                    navCourse.transform.GetChild(0).GetComponent<Image>().color = Color.white;
                }
            }
        }

        // reseach commands for research console
        if (selectedStructures.Count == 1) {
            // Like the navigation console, the research buttons appear only when the console is
            // powered.
            if (TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].structureType == "ResearchConsole") {
                if (TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].isPowered) {
                    GameObject researchHeader = PS.InstantiateAPS("MenuText", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                    researchHeader.transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[373];
                    researchHeader.transform.GetChild(0).GetComponent<Text>().color = Color.white;

                    GameObject researchMode = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                    researchMode.name = "ResearchButtonEngineering";
                    researchMode.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[406];
                    // The research mode stored in structure[0].researchType is highlighted by
                    // brightening the console colour by 1.5, and the other modes use the plain
                    // colour. For example, with Weapons set, only ResearchButtonWeapons is
                    // brighter. If no mode matches, all five are plain.
                    if (TileMap.GetComponent<Structures>().structure[0].researchType == "Engineering") { researchMode.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor, 1.5f); }
                    else { researchMode.GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor; }
                    researchMode.transform.GetChild(0).GetComponent<Image>().color = Color.white;
                    researchMode = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                    researchMode.name = "ResearchButtonUtility";
                    researchMode.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[408];
                    // Utility follows the same highlight rule.
                    if (TileMap.GetComponent<Structures>().structure[0].researchType == "Utility") { researchMode.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor, 1.5f); }
                    else { researchMode.GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor; }
                    researchMode.transform.GetChild(0).GetComponent<Image>().color = Color.white;
                    researchMode = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                    researchMode.name = "ResearchButtonOperations";
                    researchMode.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[454];
                    // Operations follows the same highlight rule.
                    if (TileMap.GetComponent<Structures>().structure[0].researchType == "Operations") { researchMode.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor, 1.5f); }
                    else { researchMode.GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor; }
                    researchMode.transform.GetChild(0).GetComponent<Image>().color = Color.white;
                    researchMode = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                    researchMode.name = "ResearchButtonWeapons";
                    researchMode.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[463];
                    // Weapons follows the same highlight rule.
                    if (TileMap.GetComponent<Structures>().structure[0].researchType == "Weapons") { researchMode.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor, 1.5f); }
                    else { researchMode.GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor; }
                    researchMode.transform.GetChild(0).GetComponent<Image>().color = Color.white;
                    researchMode = PS.InstantiateAPS("MenuButtonSelect", selectionMenu.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
                    researchMode.name = "ResearchButtonDefences";
                    researchMode.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[489];
                    // Defences is the last mode button. Its researchType string must match exactly
                    // for the highlight to show.
                    if (TileMap.GetComponent<Structures>().structure[0].researchType == "Defences") { researchMode.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor, 1.5f); }
                    else { researchMode.GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor; }
                    researchMode.transform.GetChild(0).GetComponent<Image>().color = Color.white;
                }
            }
        }

        // resize the menu and lines according to the changes made here
        resizeMenuItems();
    }

    /// <summary>
    /// Colours the pips of one skill slider: the first baseLevel pips are the skill the crew member
    /// started with (skillNormal), the pips up to level were gained since (skillUpgraded), and the
    /// rest are empty. For example level 3 and base 1 show one normal, two upgraded and one empty
    /// pip of four.
    /// </summary>
    public void colorStatSliderChildren(Transform slider, int level, int baseLevel, Color color) {
        // Walks every pip child of the slider by index. baseLevel is tested first, so if baseLevel
        // exceeds level, the base pips still show as normal and none show as upgraded. A level at
        // or above childCount fills every pip.
        for (int i = 0; i < slider.childCount; i++) {
            if (i < baseLevel) {
                slider.GetChild(i).GetComponent<Image>().sprite = skillNormal;
                slider.GetChild(i).GetComponent<Image>().color = color;
            }
            else if (i < level) {
                slider.GetChild(i).GetComponent<Image>().sprite = skillUpgraded;
                slider.GetChild(i).GetComponent<Image>().color = color;
            }
            else {
                // Empty pips keep the normal sprite but take menuCrewStatsBackground, read from
                // the MouseUI on Manager, so they blend into the stats panel.
                slider.GetChild(i).GetComponent<Image>().sprite = skillNormal;
                slider.GetChild(i).GetComponent<Image>().color = Manager.GetComponent<MouseUI>().menuCrewStatsBackground;
            }
        }
    }

    /// <summary>
    /// Recolours the skill sliders of the open crew menu after the selected crew member's skills
    /// change, as createSelectedMenu first coloured them.
    /// </summary>
    public void resetSkillSliders() {
        // Iterating a Transform walks only its direct children, so CrewStats must be a direct
        // child of selectionMenu, as createSelectedMenu makes it.
        foreach (Transform menuItem in (Transform)selectionMenu) {
            // With no CrewStats item present, nothing is read. When one is present,
            // selectedCrew[0] must still be the crew member it was built for.
            if (menuItem.name == "CrewStats") {
                // The same name-matched walk over child 8 as in createSelectedMenu. Icons are
                // skipped because their colours do not depend on skill levels.
                foreach (Transform c in menuItem.transform.GetChild(0).transform.GetChild(8).transform) {
                    if (c.name == "StatSliderAgility") {
                        // Each slider recomputes its pips from the current skill level and the
                        // unchanged base value, exactly as when the menu was built.
                        colorStatSliderChildren(c, selectedCrew[0].GetComponent<AI>().getSkillLevelCountPosition("Agility"), selectedCrew[0].GetComponent<AI>().baseSkillAgility, statsAgilityColor);
                    }
                    else if (c.name == "StatSliderEngineering") {
                        colorStatSliderChildren(c, selectedCrew[0].GetComponent<AI>().getSkillLevelCountPosition("Engineering"), selectedCrew[0].GetComponent<AI>().baseSkillEngineering, statsEngineeringColor);
                    }
                    else if (c.name == "StatSliderEndurance") {
                        colorStatSliderChildren(c, selectedCrew[0].GetComponent<AI>().getSkillLevelCountPosition("Endurance"), selectedCrew[0].GetComponent<AI>().baseSkillEndurance, statsEnduranceColor);
                    }
                    else if (c.name == "StatSliderIntelligence") {
                        colorStatSliderChildren(c, selectedCrew[0].GetComponent<AI>().getSkillLevelCountPosition("Intelligence"), selectedCrew[0].GetComponent<AI>().baseSkillIntelligence, statsIntelligenceColor);
                    }
                    else if (c.name == "StatSliderCombat") {
                        // Combat closes the five branches. A skill slider added to the stats block
                        // needs a matching branch here too, or it keeps its old colours.
                        colorStatSliderChildren(c, selectedCrew[0].GetComponent<AI>().getSkillLevelCountPosition("Combat"), selectedCrew[0].GetComponent<AI>().baseSkillCombat, statsCombatColor);
                    }
                }
            }
        }
    }
}
