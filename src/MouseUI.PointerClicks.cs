/*
 * Handles mouse presses and releases on UI elements and on the map surface that carry this MouseUI
 * component. OnPointerDown first returns while the main menu is up. It then tests the clicked
 * object's name and role flags in a long series of independent checks: dialogue, trade, color,
 * research, panel and ship-status buttons, then presses on the DetectionPanel map surface, then
 * rows of the crew, structure and task info panels. Shared state lives mostly on the Manager's and
 * DetectionPanel's MouseUI instances: the selected crew and structure lists, the double-click
 * timers and caches, and the selection box flag. OnPointerUp finishes a left press that
 * OnPointerDown began on the DetectionPanel by turning the dragged box into a crew selection.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using Pathfinding;
using System.Linq;
using UnityEngine.EventSystems;

public partial class MouseUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    /// <summary>
    /// Unity's EventSystem calls this on a press over this object. The checks below are separate
    /// ifs rather than one else chain, so a single press can pass several of them when the name and
    /// flags allow. The name checks mostly exclude each other, but the role flags such as
    /// isAnyPartOfCrewInfo are tested on their own. Many handlers reach other MouseUI instances
    /// through Manager and DetectionPanel, so their state changes land on those objects rather than
    /// on this button.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {

        // While the main menu is showing, no in-game press is handled at all, including the map
        // and panel sections further down.
        if (ManagerMenu.mainMenuActive)
        {
            return;
        }



        #region Threaten and Bribe button OnPointerEvent left/middle determines cash amount

        // isMenuHighlight gates every button handler in this method, and the object's name alone
        // decides which dialogue action runs.
        if (isMenuHighlight && ((this.gameObject.name == "ThreatenButton") || (this.gameObject.name == "BribeButton")))
        {

            // Only the left button acts here; other buttons pass through this region without
            // effect.
            if (eventData.button == PointerEventData.InputButton.Left)
            {

                if (this.gameObject.name == "ThreatenButton")
                {

                    // The whole outcome of the threat is left to ManagerEncounters; this handler
                    // passes it no amount or target.
                    Manager.GetComponent<ManagerEncounters>().executeThreaten();
                }

                // else: a threat rebuilds the panel, and the pool may hand this very button back as the new BribeButton
                else if (this.gameObject.name == "BribeButton")
                {

                    Manager.GetComponent<ManagerEncounters>().executeBribe();
                }

            }
        }

        #endregion


        #region Sorting trade offers - executing trade buy/sell

        // Each trade button carries a TradeOffer component holding its number, direction
        // (tradeBuy), resource type, amount and total price. Every branch below reads those fields
        // again through GetComponent rather than keeping the component in a local.
        if ((isMenuHighlight) && ((this.gameObject.name == "TradeButtonBuy") || (this.gameObject.name == "TradeButtonSell"))) {

            if (eventData.button == PointerEventData.InputButton.Left) {


                // These prints only log the offer fields to the console before the trade is
                // attempted.
                print("clicking on trade button");

                print("i: " + this.gameObject.GetComponent<TradeOffer>().number);

                print("buy: " + this.gameObject.GetComponent<TradeOffer>().tradeBuy);
                print("resource: " + this.gameObject.GetComponent<TradeOffer>().tradeResourceType);
                print("price: " + this.gameObject.GetComponent<TradeOffer>().tradeTotalPrice);
                print("amount: " + this.gameObject.GetComponent<TradeOffer>().tradeAmount);


                // A purchase goes ahead only if structure[0] holds at least tradeTotalPrice
                // credits. With 100 credits, an offer priced at 100 passes, and one priced at 101
                // drops to the error branch at the end.
                if (((this.gameObject.GetComponent<TradeOffer>().tradeBuy == true) && (TileMap.GetComponent<Structures>().structure[0].credits >= this.gameObject.GetComponent<TradeOffer>().tradeTotalPrice))) {

                    print("buying");

                    // The offer is marked taken and the credits are deducted before the goods are
                    // delivered. A crew purchase still goes through when no spawn tile is found,
                    // because the fallback spawn below covers that case.
                    setTakenTradeOfferToTrue(this.gameObject.GetComponent<TradeOffer>().number);

                    Manager.GetComponent<ManagerResources>().updateCredits(-this.gameObject.GetComponent<TradeOffer>().tradeTotalPrice, true);

                    // Any type other than the literal string "Crew" counts as a stockpiled
                    // resource and goes to updateResourceReserves with a positive amount.
                    if (this.gameObject.GetComponent<TradeOffer>().tradeResourceType != "Crew") {

                        Manager.GetComponent<ManagerResources>().updateResourceReserves(
                            this.gameObject.GetComponent<TradeOffer>().tradeResourceType,
                            this.gameObject.GetComponent<TradeOffer>().tradeAmount, TileMap, "trade deal"
                        );


                    } else {

                        print("BUYING CREW");

                        // get airlock spot behind door and pass Vector2 of spot
                        List<Vector2> possibleAirlocks = new List<Vector2>();
                        List<Vector2> possibleCrewSpawns = new List<Vector2>();
                        // Candidate airlocks are the entries of structure[0].airlockList whose
                        // tile has structureMode equal to 1. Their float coordinates are cast to
                        // int to index the tiles grid.
                        foreach (Vector2 airlock in TileMap.GetComponent<Structures>().structure[0].airlockList) {

                            int ax = (int)airlock.x;
                            int ay = (int)airlock.y;

                            if (TileMap.GetComponent<Tiles>().tiles[ax, ay].structureMode == 1) {

                                print("adding possible airlock: " + airlock);

                                possibleAirlocks.Add(airlock);

                            }
                        }

                        // With no qualifying airlock, the new crew member is spawned through the
                        // spawnAI form that takes true and Vector2.zero instead of a tile.
                        if (possibleAirlocks.Count == 0) {

                            TileMap.GetComponent<Crew>().spawnAI(true, Vector2.zero, "Untrained"); // and get added to crewlist
                        } else {


                            // Each qualifying airlock adds those of its four orthogonal neighbours
                            // that are walkable and have leakValue 0. A tile next to two airlocks
                            // is added once per airlock, which makes it twice as likely to be
                            // drawn by Random.Range below.
                            foreach (Vector2 possibleAirlock in possibleAirlocks) {

                                int ax = (int)possibleAirlock.x;
                                int ay = (int)possibleAirlock.y;

                                if ((TileMap.GetComponent<Tiles>().tiles[ax - 1, ay].isWalkable) &&
                                    (TileMap.GetComponent<Tiles>().tiles[ax - 1, ay].leakValue == 0)) {

                                    print("adding possible entry: " + new Vector2(ax - 1, ay));

                                    possibleCrewSpawns.Add(new Vector2(ax - 1, ay));

                                }

                                if ((TileMap.GetComponent<Tiles>().tiles[ax + 1, ay].isWalkable) &&
                                    (TileMap.GetComponent<Tiles>().tiles[ax + 1, ay].leakValue == 0)) {

                                    print("adding possible entry: " + new Vector2(ax + 1, ay));

                                    possibleCrewSpawns.Add(new Vector2(ax + 1, ay));

                                }

                                if ((TileMap.GetComponent<Tiles>().tiles[ax, ay - 1].isWalkable) &&
                                    (TileMap.GetComponent<Tiles>().tiles[ax, ay - 1].leakValue == 0)) {

                                    print("adding possible entry: " + new Vector2(ax, ay - 1));

                                    possibleCrewSpawns.Add(new Vector2(ax, ay - 1));

                                }

                                if ((TileMap.GetComponent<Tiles>().tiles[ax, ay + 1].isWalkable) &&
                                    (TileMap.GetComponent<Tiles>().tiles[ax, ay + 1].leakValue == 0)) {

                                    print("adding possible entry: " + new Vector2(ax, ay + 1));

                                    possibleCrewSpawns.Add(new Vector2(ax, ay + 1));

                                }
                            }

                            // If airlocks exist but none has a walkable, non-leaking neighbour,
                            // possibleCrewSpawns is empty and the crew goes to the fallback spawn.
                            if (possibleCrewSpawns.Count == 0) {
                                TileMap.GetComponent<Crew>().spawnAI(true, Vector2.zero, "Untrained"); // and get added to crewlist
                            } else
                            TileMap.GetComponent<Crew>().spawnAI(false, possibleCrewSpawns[
                                UnityEngine.Random.Range(0, possibleCrewSpawns.Count)],
                                "Untrained"
                            ); // and get added to crewlist

                        }

                        // This reads the last entry of crewList, so it depends on spawnAI having
                        // appended the new member. The icon text is languageList[101], passed with
                        // the arguments 0 and 5.0f.
                        TileMap.GetComponent<Crew>().crewList[TileMap.GetComponent<Crew>().crewList.Count - 1].GetComponent<AI>().createNotificationIcon(
                                Manager.GetComponent<ManagerOptions>().languageList[101]
                            , 0, 5.0f);
                    }


                    // Purchases of either kind end here: the success sound plays, the tooltip
                    // children under this button are cleared and exited, and the offer button is
                    // removed through DestroyAPS, so no second press can reach it.
                    Manager.GetComponent<ManagerAudio>().playSoundMouseSuccessButton();
                    Manager.GetComponent<MouseUI>().clearAllChildrenToolTip(this.gameObject);

                    this.gameObject.GetComponent<MouseUI>().exitToolTip();

                    this.gameObject.DestroyAPS();
                }

                else if (this.gameObject.GetComponent<TradeOffer>().tradeBuy == false &&

                (

                    (
                    (this.gameObject.GetComponent<TradeOffer>().tradeResourceType == "Crew")
                    && (TileMap.GetComponent<Crew>().crewList.Count > 0)

                    )
                    ||
                    (
                    (this.gameObject.GetComponent<TradeOffer>().tradeResourceType != "Crew")
                    && (Manager.GetComponent<ManagerResources>().haveEnoughResourcesForTrade(
                    this.gameObject.GetComponent<TradeOffer>().tradeResourceType,
                    this.gameObject.GetComponent<TradeOffer>().tradeAmount,
                    TileMap)))

                ) /* if sell and have enough res,or have crew, and selected crew isn't dead */) {

                    // A sale needs at least one entry in crewList for a "Crew" offer, or
                    // haveEnoughResourcesForTrade for the offered amount of any other type.
                    // Whether the chosen crew member still lives is only checked after this point.
                    print("selling");

                    // For resources the stock is reduced first with a negative amount, then the
                    // offer is marked taken and tradeTotalPrice is credited. This is the reverse
                    // of the purchase path, where credits move before goods.
                    if (this.gameObject.GetComponent<TradeOffer>().tradeResourceType != "Crew") {

                        Manager.GetComponent<ManagerResources>().updateResourceReserves(
                            this.gameObject.GetComponent<TradeOffer>().tradeResourceType,
                            -this.gameObject.GetComponent<TradeOffer>().tradeAmount, TileMap, "trade deal"
                        ); // -amount

                        Manager.GetComponent<ManagerAudio>().playSoundMouseSuccessButton();
                        this.gameObject.GetComponent<MouseUI>().exitToolTip();
                        setTakenTradeOfferToTrue(this.gameObject.GetComponent<TradeOffer>().number);
                        Manager.GetComponent<ManagerResources>().updateCredits(this.gameObject.GetComponent<TradeOffer>().tradeTotalPrice, true);

                        this.gameObject.DestroyAPS();

                    }

                    else {

                        print("Selling CREW");

                        //sell crew member here by destroying that crew or sending them to the airlock. removing them from the crewlist

                        GameObject crewToSell = TileMap.GetComponent<Crew>().returnCrewMemberByUniqueID(
                            this.gameObject.GetComponent<TradeOffer>().returnSellCrewUID()
                        );

                        // The crew member named by the offer is looked up by unique ID, and the
                        // sale completes only if that member exists and isDead is false. If the
                        // chosen member died after the offer appeared, the error sound plays and
                        // setRandomCrewToSell picks another candidate, leaving the offer open for
                        // another press.
                        if ((crewToSell != null) && (crewToSell.GetComponent<AI>().isDead==false)) {
                        
                        // The member is handled in this order: its selected icon is cleared, then
                        // die(false) and despawn are called.
                        crewToSell.GetComponent<AI>().clearSelectedIcon();
                        crewToSell.GetComponent<AI>().die(false);
                        crewToSell.GetComponent<AI>().despawn();

                        Manager.GetComponent<ManagerAudio>().playSoundMouseSuccessButton();
                        this.gameObject.GetComponent<MouseUI>().exitToolTip();
                        this.gameObject.GetComponent<MouseUI>().onExitTradeOfferCrew();
                        setTakenTradeOfferToTrue(this.gameObject.GetComponent<TradeOffer>().number);
                        Manager.GetComponent<ManagerResources>().updateCredits(this.gameObject.GetComponent<TradeOffer>().tradeTotalPrice, true);
                        // Selling crew costs morale: updateAllCrewMorale receives -20 after the
                        // credits are paid out.
                        TileMap.GetComponent<Crew>().updateAllCrewMorale(-20);

                        this.gameObject.DestroyAPS();

                        }
                        else {
                            Manager.GetComponent<ManagerAudio>().playSoundMouseErrorButton();
                            this.GetComponent<TradeOffer>().setRandomCrewToSell();
                        }


                    }



                }

                else {

                    // Reached when a purchase lacks credits or a sale lacks stock or crew. Nothing
                    // changes except the error sound.
                    print("Trade not completed");
                    Manager.GetComponent<ManagerAudio>().playSoundMouseErrorButton();
                }
            }
        }

        #endregion

        // SellCrewNext sits three levels below the offer button, so parent.parent.parent must hold
        // the TradeOffer whose sell candidate is advanced. Unlike most buttons here, it reacts to
        // any mouse button.
        if ((isMenuHighlight) && (this.gameObject.name == "SellCrewNext")) {

            this.transform.parent.parent.parent.GetComponent<TradeOffer>().nextCrewToSell();

        }



        #region Color selection and Apply color buttons

        if ((isMenuHighlight) && (this.gameObject.name == "ApplyColors") &&
            eventData.button == PointerEventData.InputButton.Left) {

            print("Apply color selection colors to TileMap - use later for EnemyShip");

            Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();

            // Each child of ColorSelectionButtonsParent stands for one color slot. Its name is
            // passed as the slot key, and the Image on its first child holds the chosen color.
            foreach (Transform item in Manager.GetComponent<MouseUI>().ColorSelectionButtonsParent.transform) {


                Manager.GetComponent<MouseUI>().applyNewColorToShip(TileMap, item.name, item.transform.GetChild(0).GetComponent<Image>().color);

            }

            // resetColors runs once, after every slot has been applied to TileMap.
            Manager.GetComponent<ManagerOptions>().resetColors(TileMap);

        }

        if ((isMenuHighlight) && (this.gameObject.name == "ResetColors") &&
            eventData.button == PointerEventData.InputButton.Left) {

            print("Reset color selection colors");

            Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
            foreach (Transform button in Manager.GetComponent<MouseUI>().ColorSelectionButtonsParent.transform) {

                // Each swatch button is passed with its own name to
                // setColorSelectionButtonImageColor. Nothing is written to TileMap here; only the
                // buttons change.
                Manager.GetComponent<MouseUI>().setColorSelectionButtonImageColor(button.gameObject, button.name);

            }
        }


        #endregion


        #region Color menu import/export color buttons

        if ((isMenuHighlight) && (this.gameObject.name == "ColorImport") &&
            eventData.button == PointerEventData.InputButton.Left) {

            print("Import colors");

            // Import plays no sound here, while export below plays the success sound after
            // exportColorsToFile returns.
            Manager.GetComponent<ManagerOptions>().importColorsToFile();

        }

        if ((isMenuHighlight) && (this.gameObject.name == "ColorExport") &&
            eventData.button == PointerEventData.InputButton.Left) {

            print("Export colors");

            Manager.GetComponent<ManagerOptions>().exportColorsToFile();

            Manager.GetComponent<ManagerAudio>().playSoundMouseSuccessButton();
        }


        #endregion


        #region Research panel buttons

        // Five named buttons share this handler. Each carries its own researchType, which is
        // copied onto structure[0]; that single field holds one research track at a time.
        if ((isMenuHighlight) && ((this.gameObject.name == "Engineering research button") ||
                                  (this.gameObject.name == "Utility research button") ||
                                  (this.gameObject.name == "Operations research button") ||
                                  (this.gameObject.name == "Weapons research button") ||
                                  (this.gameObject.name == "Defences research button"))
           ) {

            if (eventData.button == PointerEventData.InputButton.Left) {

                TileMap.GetComponent<Structures>().structure[0].researchType = this.gameObject.GetComponent<MouseUI>().researchType;

                Manager.GetComponent<MouseUI>().updateResearchPanel();

                Manager.GetComponent<ManagerAudio>().playSoundMouseSuccessButton();
            }
        }

        #endregion




        #region Job Objectives panel buttons

        // The length checks come before Substring because Substring(0, n) throws on names shorter
        // than n characters. Any name starting with "Quit" or "Header" changes the panel that the
        // DetectionPanel's selectionMenuMouseOver names.
        if ((isMenuHighlight) && (((this.gameObject.name.Length >= 4) && (this.gameObject.name.Substring(0, 4) == "Quit")) ||
                                  ((this.gameObject.name.Length >= 6) && (this.gameObject.name.Substring(0, 6) == "Header"))
                                 )
           ) {

            if (eventData.button == PointerEventData.InputButton.Left) {

                Manager.GetComponent<MouseUI>().changePanelStateManually(DetectionPanel.GetComponent<MouseUI>().selectionMenuMouseOver);
                Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
            }
        }

        #endregion





        #region Selected Menu panel - when not editing mode

        if ((isMenuHighlight)) {

            // Names starting with "Rename" open a text field for the ship name. The selected menu
            // is hidden first and editingShipName is set, so the next left press on the map
            // surface hides the menu again and ends editing through the editingShipName check
            // further down.
            if ((this.gameObject.name.Length >= 6) && (this.gameObject.name.Substring(0, 6) == "Rename")) {

                if (eventData.button == PointerEventData.InputButton.Left) {

                    print("Rename ship??");

                    this.GetComponent<MouseUI>().exitToolTip();
                    DetectionPanel.GetComponent<MouseUI>().hideSelectedMenu(true, true, "renaming");


                    Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();

                    DetectionPanel.GetComponent<MouseUI>().editingShipName = true;

                    // make a text input field and position it over the button

                    PoolingSystem ps = PoolingSystem.Instance;
                    // The input field comes from the PoolingSystem and is parented to the
                    // selection menu at its position and rotation. Its placeholder shows the
                    // current shipName and its text is emptied, so the old name appears only as a
                    // hint, not as editable text.
                    GameObject inputRename = ps.InstantiateAPS("MenuInputShip", DetectionPanel.GetComponent<MouseUI>().selectionMenu.position,
                        DetectionPanel.GetComponent<MouseUI>().selectionMenu.transform.rotation,
                        DetectionPanel.GetComponent<MouseUI>().selectionMenu.gameObject);

                    inputRename.name = "ButtonRenameShip";
                    // The field's background takes structure[0].structureHullColor, while the
                    // Image of its first child, which holds the InputField, is set to white.
                    inputRename.GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structureHullColor;
                    inputRename.transform.GetChild(0).GetComponent<InputField>().placeholder.GetComponent<Text>().text =
                        TileMap.GetComponent<Structures>().structure[0].shipName;

                    inputRename.transform.GetChild(0).GetComponent<InputField>().text = String.Empty;
                    inputRename.transform.GetChild(0).GetComponent<Image>().color = Color.white;

                    // selection panel and buttons all adjust, cool

                    DetectionPanel.GetComponent<MouseUI>().positionSelectedMenu();

                }

            } else if ((this.gameObject.name.Length >= 5) && (this.gameObject.name.Substring(0, 5) == "Build")) {

                /* #################################################################################################
                 * 
                 * calling menu build on mouse down - everything else is in that function.
                 * 
                 * ################################################################################################# */

                if (eventData.button == PointerEventData.InputButton.Left) {

                    // A "Build" name only forwards the hovered menu name and "left" to
                    // updateBuildMenu. Names beginning "ButtonBuild" start with "Butt", so they
                    // never match this branch and always reach the next one.
                    Manager.GetComponent<MouseUI>().updateBuildMenu(DetectionPanel.GetComponent<MouseUI>().selectionMenuMouseOver, "left");

                    Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();

                }

            } else if ((this.gameObject.name.Length >= 11) && (this.gameObject.name.Length > 10) && (this.gameObject.name.Substring(0, 11) == "ButtonBuild")) {

                /* ########################################################################################
                 * This executes menu: build ________
                 * ######################################################################################## */

                if (eventData.button == PointerEventData.InputButton.Left) {

                    // Picking a build item resets selector rotation to 0, clears the submenu,
                    // returns the prioritize and remove buttons' parents to menuPrimary and sets
                    // buildMenuSubmenuMode to null, so no submenu mode stays active after a new
                    // pick.
                    Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();

                    TileMap.GetComponent<MouseTile>().selectorRotation = 0;

                    Manager.GetComponent<MouseUI>().clearBuildSubmenu(false, "on pointer down");

                    buttonBuildPrioritize.parent.GetComponent<Image>().color = Manager.GetComponent<MouseUI>().menuPrimary;
                    buttonBuildRemove.transform.parent.GetComponent<Image>().color = Manager.GetComponent<MouseUI>().menuPrimary;

                    Manager.GetComponent<MouseUI>().buildMenuSubmenuMode = null;

                    this.GetComponent<Image>().color = selectionMenuHighlight;
                    isBuildButtonSelected = true;

                    Manager.GetComponent<MouseUI>().selectedBuildMenuCache = DetectionPanel.GetComponent<MouseUI>().selectionMenuMouseOver;

                    // Setting ManagerJobs.buildSelection to a non-null value puts the map surface
                    // into build mode. While it is set, the selection code in the DetectionPanel's
                    // left and right press handlers and the drag box in OnPointerUp are all
                    // skipped.
                    ManagerJobs.buildSelection = convertButtonNameToBuildType(DetectionPanel.GetComponent<MouseUI>().selectionMenuMouseOver);


                    Manager.GetComponent<MouseUI>().updateBuildInfomation(DetectionPanel.GetComponent<MouseUI>().selectionMenuMouseOver);


                    // The build zone background and the selector graphic are refreshed last, after
                    // buildSelection is set, so both reflect the new choice.
                    Manager.GetComponent<ManagerJobs>().updateBackgroundBuildZone();
                    TileMap.GetComponent<MouseTile>().updateSelectorGraphic();


                }
            }
        }

        #endregion


        #region Ship Status panel buttons

        // The ship status toggles and the warp button below respond to any mouse button, not only
        // the left.
        if ((isMenuHighlight) && (this.gameObject.name == "Battle stations")) {

            Manager.GetComponent<ManagerOptions>().toggleBattleStations();
        }

        if ((isMenuHighlight) && (this.gameObject.name == "Auto target")) {

            Manager.GetComponent<ManagerOptions>().toggleAutoTarget();
        }

        if ((isMenuHighlight) && (this.gameObject.name == "AllAboard")) {

            Manager.GetComponent<ManagerOptions>().toggleGreyAlert();
        }

        if ((isMenuHighlight) && (this.gameObject.name == "Evacuate")) {

            Manager.GetComponent<ManagerOptions>().toggleBlackAlert();
        }

        #endregion


        #region Jump panel buttons

        if ((isMenuHighlight) && (this.gameObject.name == "WarpButton")) {

            Manager.GetComponent<ManagerOptions>().executeJumpButton();

        }

        #endregion


        #region Research image single button click once fully researched

        if ((isMenuHighlight) && (this.gameObject.name == "UnlockResearchImage")) {

            // The cost comes from getResourcesRequirement with "Research" as the resource, and
            // researchClass chooses which of the five point pools pays it. With a cost of 40 and
            // 55 engineering points, an "engineer" item leaves 15 points and runs
            // processUnlockButton; with 30 points it falls through to the error sound.
            int researchRequired = Manager.GetComponent<ManagerResources>()
                .getResourcesRequirement(this.GetComponent<UnlockResearch>().researchItem, "Research");

            if ((this.GetComponent<UnlockResearch>().researchClass == "engineer") &&
                (TileMap.GetComponent<Structures>().structure[0].researchEngineeringPoints >= researchRequired)) {

                TileMap.GetComponent<Structures>().structure[0].researchEngineeringPoints -= researchRequired;

                processUnlockButton();
            }
            else if ((this.GetComponent<UnlockResearch>().researchClass == "utility") &&
                (TileMap.GetComponent<Structures>().structure[0].researchUtilityPoints >= researchRequired)) {

                TileMap.GetComponent<Structures>().structure[0].researchUtilityPoints -= researchRequired;

                processUnlockButton();

            }
            else if ((this.GetComponent<UnlockResearch>().researchClass == "operations") &&
                (TileMap.GetComponent<Structures>().structure[0].researchOperationsPoints >= researchRequired)) {

                TileMap.GetComponent<Structures>().structure[0].researchOperationsPoints -= researchRequired;

                processUnlockButton();

            }
            else if ((this.GetComponent<UnlockResearch>().researchClass == "weapons") &&
                (TileMap.GetComponent<Structures>().structure[0].researchWeaponsPoints >= researchRequired)) {

                TileMap.GetComponent<Structures>().structure[0].researchWeaponsPoints -= researchRequired;

                processUnlockButton();

            }
            else if ((this.GetComponent<UnlockResearch>().researchClass == "defences") &&
                (TileMap.GetComponent<Structures>().structure[0].researchDefencesPoints >= researchRequired)) {

                TileMap.GetComponent<Structures>().structure[0].researchDefencesPoints -= researchRequired;

                processUnlockButton();

            }
            else {
                // Also reached when researchClass matches none of the five strings, whatever the
                // pools hold.
                Manager.GetComponent<ManagerAudio>().playSoundMouseErrorButton();
            }
        }


        #endregion




        // From here on the handler deals with presses on the map surface itself, where this
        // MouseUI is the DetectionPanel instance.
        if (this.gameObject == DetectionPanel) {

            // This return leaves OnPointerDown entirely, so none of the later panel sections run
            // for this press either.
            if (!acceptMouseInput) {

                print("acceptMouseInput " + acceptMouseInput);
                return;
            }


            if (eventData.button == PointerEventData.InputButton.Left) {

                #region DoubleTap Time stuff
                // The value reset here is the Manager's doubleTapTime, which the crew and
                // structure info rows read for their own double clicks, so a press on the map ends
                // any pending panel double click. The map logic below uses this instance's
                // doubleTapTime field instead.
                Manager.GetComponent<MouseUI>().doubleTapTime = 0f;

                #endregion

                #region Fix aquiring a target Inputs

                // While a bed or workplace is being picked, a press on an object of interest goes
                // to reassignBed or reassignWork and returns early. That return comes before the
                // selection box starts and before doubleTapTime is refreshed.
                if (selectingBed && hittingObjectOfInterest) {

                    reassignBed(x, y);
                    addSelected = false;

                    return;
                }


                if (selectingWork && hittingObjectOfInterest) {

                    reassignWork(x, y);
                    addSelected = false;

                    return;
                }

                #endregion



                #region Show DetectionPanel mouse down pressed

                Manager.GetComponent<MouseUI>().isMouseLeftDown = true; // begin showing selection box

                #endregion

                // Everything up to the matching closing brace runs only outside build mode. In
                // build mode a left press only starts the selection box and refreshes the
                // double-tap timer.
                if (ManagerJobs.buildSelection == null) {

                    #region Selecting crew and or clearing crew and structures

                    // A press with nothing in AIcache, and without the key at keyBinds[17] held,
                    // drops the crew selection and cancels bed or work picking.
                    if ((AIcache == null) && Input.GetKey(Manager.GetComponent<ManagerOptions>().keyBinds[17]) == false) {

                        clearCrew();
                        stopAssigningBedWork();

                    }

                    // A press on a living crew member outside targeting replaces the selection, or
                    // adds to it while the keyBinds[17] key is held. Pressing a member that is
                    // already selected, with that key held, removes it instead.
                    if ((AIcache != null) && (AIcache.parent.GetComponent<AI>().isDead == false) && targeting == false) {

                        if (Input.GetKey(Manager.GetComponent<ManagerOptions>().keyBinds[17]) == false) {

                            clearCrew();

                        }

                        if (AIcache.parent.GetComponent<AI>().isCrewSelected() == false) {

                            Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();

                            selectedCrew.Add(AIcache.parent.gameObject);
                            AIcache.parent.GetComponent<AI>().createSelectedIcon();
                            AIcache.parent.GetComponent<AI>().setSelected(true);

                            // The crew ID is cached only when no double-tap window is open. The
                            // first press of a pair records who was pressed, and the second press
                            // is compared against it further down.
                            if (Time.realtimeSinceStartup >= doubleTapTime) {
                                aiDoubleClickCache = AIcache.parent.GetComponent<AI>().uniqueID;
                            }

                        }
                        else {

                            if (Input.GetKey(Manager.GetComponent<ManagerOptions>().keyBinds[17]) == true) {

                                removeSingleCrew(AIcache.parent.gameObject);

                            }
                        }
                    }



                    // The world x and z become tile indices. Casting to int truncates toward zero,
                    // so positions left of or below the map give wrong indices; callers check
                    // v3overTileMap before indexing.
                    mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition); // structures and tiles under the mouse


                    #region Sending new weapons target / isAutoTarget / Only for isWeapon()

                    /* ########################################################################################
                     * Sends a different structure to the same target if shift isn't down
                     * ######################################################################################## */

                    if ((Input.GetKey(Manager.GetComponent<ManagerOptions>().keyBinds[17]) == false) && (isSelectionMenuActive == false)) {

                        // Without the keyBinds[17] key and with the selection menu closed, each
                        // selected structure is checked against the press. Walking the list from
                        // the end keeps the loop valid when a clear call removes entries from
                        // selectedStructures.
                        for (int i = selectedStructures.Count - 1; i >= 0; i--) {

                            // A selected weapon is retargeted when the press lands on a map tile
                            // with no structure. It starts its weapon loop only if it is not
                            // already shooting and is not an SMiningLaser. It then has
                            // auto-targeting switched off and its shootTarget set to
                            // newHitAnyTileMapLocation at height 1.
                            if ((isWeapon((int)selectedStructures[i].x, (int)selectedStructures[i].y, TileMap, false) == true) && (v3overTileMap(mousePosition)) &&
                                (TileMap.GetComponent<Tiles>().tiles[(int)mousePosition.x, (int)mousePosition.z].structureType == null)) {

                                if (TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[i].x, (int)selectedStructures[i].y].isShooting == false) {

                                    if (TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[i].x, (int)selectedStructures[i].y].structureType != "SMiningLaser") {

                                        TileMap.GetComponent<Structures>().activateWeaponLoop((int)selectedStructures[i].x, (int)selectedStructures[i].y,
                                            TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[i].x, (int)selectedStructures[i].y].structureType);
                                    }
                                }

                                TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[i].x, (int)selectedStructures[i].y].isAutoTarget = false;
                                TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[i].x, (int)selectedStructures[i].y].shootTarget =
                                    new Vector3(newHitAnyTileMapLocation.x, 1, newHitAnyTileMapLocation.z);

                                TileMap.GetComponent<Tiles>().updateTargetLine((int)selectedStructures[i].x, (int)selectedStructures[i].y, "set new target TM");

                            }
                            else {

                                // Any selected structure that is not retargeted is deselected. A
                                // selected SMiningLaser is also told to stop shooting when the
                                // press is on another tile. The comparison sets the structure's y
                                // against the mouse's z, because tile rows lie along world z.
                                if ((TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[i].x, (int)selectedStructures[i].y].structureType == "SMiningLaser") &&
                                    (((int)selectedStructures[i].x != (int)mousePosition.x) || ((int)selectedStructures[i].y != (int)mousePosition.z))) {

                                    stopSelectedMiningLaserShooting((int)selectedStructures[i].x, (int)selectedStructures[i].y,"testT");
                                    clearSingleStructure((int)selectedStructures[i].x, (int)selectedStructures[i].y);
                                    clearTargetLines("test1");

                                }
                                else {

                                    clearSingleStructure((int)selectedStructures[i].x, (int)selectedStructures[i].y);

                                    clearTargetLines("test2");

                                }
                            }
                        }
                    }


                    #endregion




                    /* ########################################################################################
                     * 
                     * Selecting structures
                     * 
                     * ######################################################################################## */

                    if ((AIcache == null) && (v3overTileMap(mousePosition)) && (TileMap.GetComponent<Tiles>().tiles[(int)mousePosition.x, (int)mousePosition.z].structureType != null)) {

                        // Selection state is read at the first entry of structureParts, so a press
                        // on any tile of a multi-tile structure checks the same selectedIcon.
                        if (TileMap.GetComponent<Tiles>().tiles[
                            (int)TileMap.GetComponent<Tiles>().tiles[(int)mousePosition.x, (int)mousePosition.z].structureParts[0].x,
                            (int)TileMap.GetComponent<Tiles>().tiles[(int)mousePosition.x, (int)mousePosition.z].structureParts[0].y].selectedIcon == null) {

                            print("add structures single? shift down");

                            // addStructure takes the pressed tile. A weapon then gets target
                            // lines, and an SMiningLaser is fired through fireMiningLaser with
                            // true.
                            addStructure((int)mousePosition.x, (int)mousePosition.z, "left click on a structure");



                            if (isWeapon((int)mousePosition.x, (int)mousePosition.z, TileMap, false) == true) { createTargetLines(); }

                            if (TileMap.GetComponent<Tiles>().tiles[(int)mousePosition.x, (int)mousePosition.z].structureType == "SMiningLaser") {

                                TileMap.GetComponent<Structures>().fireMiningLaser((int)mousePosition.x, (int)mousePosition.z, true);

                            }



                            Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();

                            // As with crew, the tile is cached only when no double-tap window is
                            // open. Flooring gives the same integer tile as the int casts used
                            // elsewhere for positions on the map.
                            if (Time.realtimeSinceStartup >= doubleTapTime) {
                                structureDoubleClickCache = new Vector2(Mathf.Floor(mousePosition.x), Mathf.Floor(mousePosition.z));
                            }

                        }
                        else if (Input.GetKey(Manager.GetComponent<ManagerOptions>().keyBinds[17]) == true) {

                            //clear the structure when clicking to change it back to not selected again
                            clearSingleStructure((int)mousePosition.x, (int)mousePosition.z);

                        }
                    }



                    /* ########################################################################################
                     * 
                     * After clicking on a structure once, looks out for a second double tap time limited click on the same structure to select all of the same type
                     * 
                     * ######################################################################################## */


                    if ((Time.realtimeSinceStartup < doubleTapTime) || (Input.GetKey(Manager.GetComponent<ManagerOptions>().keyBinds[5]) == true)) { // add all crew

                        // This branch runs on a second press inside the window, or whenever the
                        // keyBinds[5] key is held. A press on the crew member whose ID was cached
                        // adds every living, unselected crew member. Otherwise, a press on the
                        // cached structure tile adds all structures of that type. With a step of
                        // 0.3, a press at 10.0 opens a window to 10.3, so a press on the same tile
                        // at 10.2 selects the whole type.
                        if (AIcache != null && aiDoubleClickCache == AIcache.parent.GetComponent<AI>().uniqueID) {

                            foreach (GameObject ai in TileMap.GetComponent<Crew>().crewList) {

                                if (ai.GetComponent<AI>().isCrewSelected() == false &&
                                    ai.GetComponent<AI>().isDead == false) {

                                    selectedCrew.Add(ai);
                                    ai.GetComponent<AI>().createSelectedIcon();
                                    ai.GetComponent<AI>().setSelected(true);

                                }
                            }
                        }
                        else {

                            mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                            if ((v3overTileMap(mousePosition)) && (TileMap.GetComponent<Tiles>().tiles[(int)mousePosition.x, (int)mousePosition.z].structureType != null)) {

                                if (new Vector2(Mathf.Floor(mousePosition.x), Mathf.Floor(mousePosition.z)) == structureDoubleClickCache) {

                                    foreach (Vector2 v2 in TileMap.GetComponent<Structures>().allStructuresOfType(
                                        TileMap.GetComponent<Tiles>().tiles[(int)mousePosition.x, (int)mousePosition.z].structureType)) {

                                        addStructure((int)v2.x, (int)v2.y, "double click add structures");


                                        if (isWeapon((int)v2.x, (int)v2.y, TileMap, false) == true) { createTargetLines(); } //quick fix

                                    }
                                }
                            }
                        }

                    }
                    else {
                        //activates a double tap timer
                        doubleTapTime = Time.realtimeSinceStartup + doubleTapTimeStep;
                    }



                    /* ########################################################################################
                     * 
                     * Turns off SelectonMenu
                     * 
                     * ######################################################################################## */


                    if (isSelectionMenuActive) {
                        // With the selection menu open, a left press on the map closes it and
                        // clears the structure selection. This runs after the steps above, so
                        // structures picked by this same press are cleared as well.
                        hideSelectedMenu(true, true, "double tap?");
                        clearStructures();
                    }


                    if (editingShipName) { // stop editing ship name

                        hideSelectedMenu(true, true, "renaming");
                        editingShipName = false;
                    }



                    #endregion // end of clear structures and crew


                } // build mode


                // This is refreshed after every left press on the map, build mode included, so a
                // quick third press still counts as a double tap. With a 0.3 step, presses at
                // 10.0, 10.2 and 10.4 each fall inside the window the previous press left open.
                doubleTapTime = Time.realtimeSinceStartup + doubleTapTimeStep;

            } // left mouse button down




            #region right click selects everything and make menu //works for structures and crew

            /* ########################################################################################
             * 
             * This handles a right click
             * 
             * ######################################################################################## */

            if (eventData.button == PointerEventData.InputButton.Right) {

                // Outside build mode and bed or work picking, a right press opens the selected
                // menu for crew or a structure, issues a manual job or move, or clears everything.
                mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                if (ManagerJobs.buildSelection == null && selectingBed == false && selectingWork == false) {

                    ///build mode clear build information
                    Manager.GetComponent<MouseUI>().clearBuildInformation();

                    // A living crew member under the cursor becomes the only selection.
                    // Structures, the menu, targeting and target lines are cleared first, then the
                    // menu is built with selectedCrew[0] as its subject.
                    if ((AIcache != null) && (AIcache.parent.GetComponent<AI>().isDead == false)) {

                        clearCrew();
                        clearStructures();
                        hideSelectedMenu(true, true, "selecting crew before recreating");

                        resetTargeting("right clicking on crew");
                        clearTargetLines("right clicking on crew");

                        selectedCrew.Add(AIcache.parent.gameObject);
                        selectedCrew[0].GetComponent<AI>().createSelectedIcon();
                        selectedCrew[0].GetComponent<AI>().setSelected(true);

                        createSelectedMenu();



                        Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                    }

                    else if ((v3overTileMap(mousePosition)) && (TileMap.GetComponent<Tiles>().tiles[(int)mousePosition.x, (int)mousePosition.z].structureType != null) && selectedCrew.Count==0) {

                        // A structure is handled here only when no crew is selected; with crew
                        // selected, the press falls to the job and move branch instead. The
                        // current structure selection survives if the pressed structure is already
                        // in it or mainInputFieldLetter is set; otherwise it is replaced.
                        if (structureAlreadySelected((int)mousePosition.x, (int)mousePosition.z) == false && mainInputFieldLetter==null) {
                            clearStructures();
                        }

                        clearCrew();
                        hideSelectedMenu(true, true, "another one to do with crew");

                        addStructure((int)mousePosition.x, (int)mousePosition.z, "right click on a structure");


                        // The menu is built only if addStructure left at least one structure
                        // selected.
                        if (selectedStructures.Count > 0) {
                            createSelectedMenu();
                        }

                        Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();

                    }
                    else {

                        /* ########################################################################################
                         * This does a manual job with a crew
                         * ######################################################################################## */

                        if ((v3overTileMap(mousePosition)) && (selectedCrew.Count == 1) &&
                            (
                                ((selectedCrew[0].GetComponent<AI>().aiType == "Engineer") &&
                                    (
                                        (TileMap.GetComponent<Tiles>().tiles[(int)mousePosition.x, (int)mousePosition.z].toBecome != null) ||
                                        (anyPartOfStructureIsOnFire((int)mousePosition.x, (int)mousePosition.z, TileMap)) ||
                                        ((TileMap.GetComponent<Tiles>().tiles[(int)mousePosition.x, (int)mousePosition.z].structureParts.Count <= 1) &&
                                            (TileMap.GetComponent<Tiles>().tiles[(int)mousePosition.x, (int)mousePosition.z].tileHP <
                                                TileMap.GetComponent<Tiles>().tiles[(int)mousePosition.x, (int)mousePosition.z].tileHPMax)) ||
                                        ((TileMap.GetComponent<Tiles>().tiles[(int)mousePosition.x, (int)mousePosition.z].structureParts.Count > 1) &&
                                            (TileMap.GetComponent<Tiles>().tiles[
                                                (int)TileMap.GetComponent<Tiles>().tiles[(int)mousePosition.x, (int)mousePosition.z].structureParts[0].x,
                                                (int)TileMap.GetComponent<Tiles>().tiles[(int)mousePosition.x, (int)mousePosition.z].structureParts[0].y].tileHP <
                                            TileMap.GetComponent<Tiles>().tiles[
                                                (int)TileMap.GetComponent<Tiles>().tiles[(int)mousePosition.x, (int)mousePosition.z].structureParts[0].x,
                                                (int)TileMap.GetComponent<Tiles>().tiles[(int)mousePosition.x, (int)mousePosition.z].structureParts[0].y].tileHPMax))
                                    )
                                ) ||
                                (anyPartOfStructureIsOnFire((int)mousePosition.x, (int)mousePosition.z, TileMap))
                            )) {

                            // Reached when exactly one crew member is selected and the press is on
                            // the map. Also required: either that member's aiType is "Engineer"
                            // and the tile has a pending toBecome, fire, or less than full tileHP
                            // (read on the first part for multi-tile structures), or the structure
                            // is on fire, for any aiType. The two calls differ only in passing
                            // isManual as the fourth argument.
                            if (selectedCrew[0].GetComponent<AI>().isManual == true) {

                                selectedCrew[0].GetComponent<AI>().stealJob((int)mousePosition.x, (int)mousePosition.z, true, true, true);
                            }
                            else {

                                selectedCrew[0].GetComponent<AI>().stealJob((int)mousePosition.x, (int)mousePosition.z, true, false, true);
                            }

                        }
                        else {

                            /* ########################################################################################
                             * This does a manual move for crew
                             * ######################################################################################## */

                            if (selectedCrew.Count > 0 || selectedStructures.Count > 0) {

                                // A right press that is not a job first drops any structure
                                // selection and its target lines, and ends targeting.
                                if (selectedStructures.Count > 0) {

                                    hideSelectedMenu(true, true, "targeting?");
                                    clearStructures();
                                    targeting = false;

                                    clearTargetLines("right click down on nothing");
                                    print("right click down on nothing");

                                }


                                // Each selected crew member in manual mode moves to the press
                                // point, and the others are taken out of the selection, which is
                                // why the list is walked from the end. The click ring at height 1
                                // and the success sound play only if at least one member moved.
                                if (v3overTileMap(mousePosition) && selectedCrew.Count > 0) { //moving crew over 

                                    bool playParticle = false;

                                    for (int i = selectedCrew.Count - 1; i >= 0; i--) {

                                        if (selectedCrew[i].GetComponent<AI>().isManual) {

                                            selectedCrew[i].GetComponent<AI>().manualMove(mousePosition, false);
                                            playParticle = true;
                                        }
                                        else {
                                            removeSingleCrew(selectedCrew[i]);
                                        }
                                    }

                                    if (playParticle) {

                                        Manager.GetComponent<ManagerParticles>().startParticleRemotely("ClickRing",
                                    new Vector3(mousePosition.x, 1, mousePosition.z), 0, Color.white, 1, MiscParticles);

                                        Manager.GetComponent<ManagerAudio>().playSoundMouseSuccessButton();
                                    }

                                    hideSelectedMenu(true, true, "targeting 2?");
                                }
                                else if (v3overTileMap(mousePosition) == false && selectedCrew.Count > 0) {

                                    // A move ordered off the map plays the error sound and leaves
                                    // the crew selection as it is.
                                    Manager.GetComponent<ManagerAudio>().playSoundMouseErrorButton();

                                }

                            }
                            else if (mainInputFieldLetter==null) {

                                // With nothing selected and mainInputFieldLetter unset, a right
                                // press on empty space clears structures, the menu and crew.
                                clearStructures();
                                hideSelectedMenu(true, true, "not targeting no idea");
                                clearCrew();
                            }
                        }
                    }

                    // A right press ends any selection box that a left press started, but only
                    // outside build mode and bed or work picking.
                    Manager.GetComponent<MouseUI>().isMouseLeftDown = false;
                    Manager.GetComponent<MouseUI>().resetSelectionBox();
                }

                // Bed and work picking is cancelled by any right press on the map, build mode
                // included.
                stopAssigningBedWork();

            } // right button down

            #endregion



        }

        #region selection menu on mouse down and panel on mouse down


        // for closing the selected menu through SelectionMenu by mouse right down
        if (isSelectionPanel && eventData.button == PointerEventData.InputButton.Right) {

            // A right press on the selection panel closes the menu through the DetectionPanel,
            // where the menu state is held.
            DetectionPanel.GetComponent<MouseUI>().hideSelectedMenu(true, true, "left on menu");

        }

        #endregion




        #region crew members panel left, middle, right clicks on the info row

        // On crew info rows, middle centres the camera on the row's crew member, left selects with
        // double-click and modifier keys, and right selects only that member and opens the menu.
        // The row acted on is the Manager's crewPanelMouseOverObject.
        if (isAnyPartOfCrewInfo) {

            if (eventData.button == PointerEventData.InputButton.Middle) {

                Camera.main.GetComponent<ManagerCamera>().moveCameraToNewPosition(
                    Manager.GetComponent<MouseUI>().crewPanelMouseOverObject.GetComponent<CrewPanelInfo>().crew.transform.position.x,
                    Manager.GetComponent<MouseUI>().crewPanelMouseOverObject.GetComponent<CrewPanelInfo>().crew.transform.position.z);

            }


            if (eventData.button == PointerEventData.InputButton.Left) {

                // A double click needs a press before the Manager's doubleTapTime on the same row
                // as the cached one; holding the keyBinds[5] key has the same effect. It then adds
                // every entry of crewList to the DetectionPanel's selection.
                if (((Time.realtimeSinceStartup < Manager.GetComponent<MouseUI>().doubleTapTime) &&
                    (Manager.GetComponent<MouseUI>().crewPanelMouseOverObject == Manager.GetComponent<MouseUI>().crewPanelMouseOverObjectCache)) ||
                    (Input.GetKey(Manager.GetComponent<ManagerOptions>().keyBinds[5]) == true)) {

                    if (Input.GetKey(Manager.GetComponent<ManagerOptions>().keyBinds[17]) == false) {

                        DetectionPanel.GetComponent<MouseUI>().clearCrew();

                    }

                    foreach (GameObject ai in TileMap.GetComponent<Crew>().crewList) {

                        DetectionPanel.GetComponent<MouseUI>().selectedCrew.Add(ai);
                        ai.GetComponent<AI>().createSelectedIcon();
                        ai.GetComponent<AI>().setSelected(true);

                    }
                }


                else {

                    //creating a cache to compare double click to in the future

                    Manager.GetComponent<MouseUI>().crewPanelMouseOverObjectCache = Manager.GetComponent<MouseUI>().crewPanelMouseOverObject;

                    // A single click caches the row for the next comparison and clears the
                    // selection unless the keyBinds[17] key is held. It then toggles this row's
                    // crew member by its isCrewSelected state.
                    if (Input.GetKey(Manager.GetComponent<ManagerOptions>().keyBinds[17]) == false) {

                        DetectionPanel.GetComponent<MouseUI>().clearCrew();

                    }

                    if (Manager.GetComponent<MouseUI>().crewPanelMouseOverObject.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().isCrewSelected() == true) {

                        DetectionPanel.GetComponent<MouseUI>().removeSingleCrew(Manager.GetComponent<MouseUI>().crewPanelMouseOverObject.GetComponent<CrewPanelInfo>().crew);

                    }
                    else {

                        DetectionPanel.GetComponent<MouseUI>().selectedCrew.Add(Manager.GetComponent<MouseUI>().crewPanelMouseOverObject.GetComponent<CrewPanelInfo>().crew);
                        Manager.GetComponent<MouseUI>().crewPanelMouseOverObject.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().createSelectedIcon();
                        Manager.GetComponent<MouseUI>().crewPanelMouseOverObject.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().setSelected(true);

                    }
                }

                // The window is extended only once it has run out, so it always begins at the
                // first click of a pair. With a 0.3 step, a click at 5.0 opens a window to 5.3,
                // and a second click at 5.2 leaves it there.
                if (Time.realtimeSinceStartup > Manager.GetComponent<MouseUI>().doubleTapTime) {

                    Manager.GetComponent<MouseUI>().doubleTapTime = Time.realtimeSinceStartup + DetectionPanel.GetComponent<MouseUI>().doubleTapTimeStep;
                }
            }

            if (eventData.button == PointerEventData.InputButton.Right) {

                DetectionPanel.GetComponent<MouseUI>().clearStructures();
                DetectionPanel.GetComponent<MouseUI>().clearCrew();

                DetectionPanel.GetComponent<MouseUI>().selectedCrew.Add(Manager.GetComponent<MouseUI>().crewPanelMouseOverObject.GetComponent<CrewPanelInfo>().crew);
                Manager.GetComponent<MouseUI>().crewPanelMouseOverObject.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().createSelectedIcon();
                Manager.GetComponent<MouseUI>().crewPanelMouseOverObject.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().setSelected(true);

                DetectionPanel.GetComponent<MouseUI>().hideSelectedMenu(true, true, "crew panel");

                DetectionPanel.GetComponent<MouseUI>().createSelectedMenu();

            }


            // The click sound plays for any button on a crew row, middle included.
            Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
        }

        #endregion







        #region structures info panel left, middle, right clicks on the info row

        // Structure info rows follow the crew rows, with the row's own PanelInfo giving tile
        // coordinates through getX and getY.
        if (isAnyPartOfStructureInfo) {


            /* ################################################################################
             * This is for middle mouse on the structure panel - moves the camera to structure
             * ################################################################################ */

            if (eventData.button == PointerEventData.InputButton.Middle) {

                print("isAnyPartOfStructureInfo middle: " + this.gameObject.name);

                Camera.main.GetComponent<ManagerCamera>().moveCameraToNewPosition(
                    this.gameObject.GetComponent<PanelInfo>().getX(),
                    this.gameObject.GetComponent<PanelInfo>().getY()
                    );
            }

            if (eventData.button == PointerEventData.InputButton.Left) {

                // These locals shadow the class's x and y fields for the rest of this block. Each
                // branch below assigns them before use, so -1 is never read.
                int x = -1;
                int y = -1;

                /* ################################################################################
                 * This is for left mouse on the structure panel - power toggle or select structure
                 * ################################################################################ */

                if (this.gameObject.name == "StructurePowerOnBG") {

                    // The power toggle is a child of the row, so its coordinates come from the
                    // parent's PanelInfo.
                    x = (this.gameObject.transform.parent.GetComponent<PanelInfo>().getX());
                    y = (this.gameObject.transform.parent.GetComponent<PanelInfo>().getY());



                    // Powering off needs no checks. Powering on needs enough CPU and power for the
                    // structure type, no fire on any part, and no pending "Remove" in toBecome;
                    // otherwise only the error sound plays. Either change passes the swatch color
                    // through adjustColorBrightness with structurePowerToggleHighlight.
                    if (TileMap.GetComponent<Tiles>().tiles[x, y].isPowered) {

                        TileMap.GetComponent<Structures>().powerStructure(x, y, TileMap.GetComponent<Tiles>().tiles[x, y].structureType, false, "panel toggle");

                        this.transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(
                            this.transform.GetChild(0).GetComponent<Image>().color, structurePowerToggleHighlight);

                        Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();


                    }
                    else if (Manager.GetComponent<ManagerResources>().haveEnoughCPU(TileMap.GetComponent<Tiles>().tiles[x, y].structureType, TileMap) &&
                          Manager.GetComponent<ManagerResources>().haveEnoughPower(TileMap.GetComponent<Tiles>().tiles[x, y].structureType, TileMap) &&
                          anyPartOfStructureIsOnFire(x, y, TileMap) == false && TileMap.GetComponent<Tiles>().tiles[x, y].toBecome != "Remove") {


                        TileMap.GetComponent<Structures>().powerStructure(x, y, TileMap.GetComponent<Tiles>().tiles[x, y].structureType, true, "panel toggle");
                        Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();


                        this.transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(
                            this.transform.GetChild(0).GetComponent<Image>().color, structurePowerToggleHighlight);

                    }
                    else {

                        Manager.GetComponent<ManagerAudio>().playSoundMouseErrorButton();

                    }

                }
                else if ((Time.realtimeSinceStartup < Manager.GetComponent<MouseUI>().doubleTapTime &&
                    (Manager.GetComponent<MouseUI>().structurePanelMouseOverObject == Manager.GetComponent<MouseUI>().structurePanelMouseOverObjectCache)) ||
                    (Input.GetKey(Manager.GetComponent<ManagerOptions>().keyBinds[5]) == true)) {

                    // A double click or the keyBinds[5] key selects every structure of this row's
                    // type. It replaces the selection unless the keyBinds[17] key is held.
                    x = (this.gameObject.GetComponent<PanelInfo>().getX());
                    y = (this.gameObject.GetComponent<PanelInfo>().getY());

                    if (Input.GetKey(Manager.GetComponent<ManagerOptions>().keyBinds[17]) == false) {

                        DetectionPanel.GetComponent<MouseUI>().clearStructures();

                    }

                    foreach (Vector2 v2 in TileMap.GetComponent<Structures>().allStructuresOfType(
                        TileMap.GetComponent<Tiles>().tiles[x, y].structureType)) {


                        DetectionPanel.GetComponent<MouseUI>().addStructure((int)v2.x, (int)v2.y, "all structure from panel");

                    }
                }
                else {

                    // A single click records the row for double-click comparison and toggles the
                    // structure according to its tile's isStructureSelected flag.
                    x = (this.gameObject.GetComponent<PanelInfo>().getX());
                    y = (this.gameObject.GetComponent<PanelInfo>().getY());

                    //creating a cache to compare double click to in the future

                    Manager.GetComponent<MouseUI>().structurePanelMouseOverObjectCache = Manager.GetComponent<MouseUI>().structurePanelMouseOverObject;

                    if (Input.GetKey(Manager.GetComponent<ManagerOptions>().keyBinds[17]) == false) {

                        DetectionPanel.GetComponent<MouseUI>().clearStructures();

                    }

                    if (TileMap.GetComponent<Tiles>().tiles[x, y].isStructureSelected == true) {

                        DetectionPanel.GetComponent<MouseUI>().clearSingleStructure(x, y);

                    }
                    else {

                        DetectionPanel.GetComponent<MouseUI>().addStructure(x, y, "left click on structure panel");

                    }
                }

                // As for crew rows, the window opens at the first click and is not pushed back by
                // the second.
                if (Time.realtimeSinceStartup > Manager.GetComponent<MouseUI>().doubleTapTime) {

                    Manager.GetComponent<MouseUI>().doubleTapTime = Time.realtimeSinceStartup + DetectionPanel.GetComponent<MouseUI>().doubleTapTimeStep;
                }
            }



            /* #####################################################
             * This is for right mouse on the structure panel
             * ##################################################### */

            if (eventData.button == PointerEventData.InputButton.Right) {

                print("isAnyPartOfStructureInfo right: " + this.gameObject.name);

                // A right press makes this structure the only selection, clears crew as well, and
                // rebuilds the menu.
                DetectionPanel.GetComponent<MouseUI>().clearStructures();
                DetectionPanel.GetComponent<MouseUI>().clearCrew();

                DetectionPanel.GetComponent<MouseUI>().addStructure(
                    this.gameObject.GetComponent<PanelInfo>().getX(),
                    this.gameObject.GetComponent<PanelInfo>().getY(),
                    "right click structure panel");

                DetectionPanel.GetComponent<MouseUI>().hideSelectedMenu(true, true, "structure panel");

                DetectionPanel.GetComponent<MouseUI>().createSelectedMenu();

            }

            // This plays for every button on a structure row, including after the power toggle's
            // error sound.
            Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
        }

        #endregion



        #region jobs info panel left, middle, right clicks on the info row

        // On task rows, middle centres the camera, left on the two icon children prioritizes or
        // cancels the job, and right only logs.
        if (isAnyPartOfTaskInfo) {


            /* ################################################################################
             * This is for middle mouse on the task panel - moves the camera to structure
             * ################################################################################ */

            if (eventData.button == PointerEventData.InputButton.Middle) {

                print("isAnyPartOfTaskInfo middle: " + this.gameObject.name);

                Camera.main.GetComponent<ManagerCamera>().moveCameraToNewPosition(
                    this.gameObject.GetComponent<PanelInfo>().getX(),
                    this.gameObject.GetComponent<PanelInfo>().getY()
                    );

            }

            if (eventData.button == PointerEventData.InputButton.Left) {

                print("isAnyPartOfTaskInfo left: " + this.gameObject.name);

                if (this.gameObject.name == "TaskPanelPrioritizeImage") {

                    print("Prioritize Image " + 
                          this.gameObject.transform.parent.GetComponent<PanelInfo>().getX() + "," +
                          this.gameObject.transform.parent.GetComponent<PanelInfo>().getY());

                    
                    // The prioritize icon appends the row's coordinates to
                    // structure[0].prioritizeJobList and raises prioritizeJobs on ManagerJobs.
                    // Nothing stops the same position from being appended more than once.
                    TileMap.GetComponent<Structures>().structure[0].prioritizeJobList
                        .Add(new Vector2(this.gameObject.transform.parent.GetComponent<PanelInfo>().getX(),
                                         this.gameObject.transform.parent.GetComponent<PanelInfo>().getY()));

                    Manager.GetComponent<ManagerJobs>().prioritizeJobs = true;

                } else if (this.gameObject.name == "TaskPanelRemoveImage") {


                    // Only "Remove" and "Build" rows can be cancelled this way.
                    if ((this.gameObject.transform.parent.GetComponent<PanelInfo>().type == "Remove") ||
                        (this.gameObject.transform.parent.GetComponent<PanelInfo>().type == "Build")) {

                        int x = (this.gameObject.transform.parent.GetComponent<PanelInfo>().getX());
                        int y = (this.gameObject.transform.parent.GetComponent<PanelInfo>().getY());


                        print("Remove Image " +
                              x + "," + y);

                        //multi structure
                        if (TileMap.GetComponent<Tiles>().tiles[x, y].toBecome != null) {

                            // A tile with a pending toBecome gets removeJob, and for a multi-tile
                            // structure so does its first part.
                            TileMap.GetComponent<Tiles>().tiles[x, y].removeJob = true;

                            // ie remove room floor
                            if (TileMap.GetComponent<Tiles>().tiles[x, y].structureParts.Count > 1) {

                                TileMap.GetComponent<Tiles>().tiles[
                                    (int)TileMap.GetComponent<Tiles>().tiles[x, y].structureParts[0].x,
                                    (int)TileMap.GetComponent<Tiles>().tiles[x, y].structureParts[0].y].removeJob = true;
                            }

                        }

                        //hull
                        if (TileMap.GetComponent<Tiles>().tiles[x, y].tileType == "Hull" &&
                            TileMap.GetComponent<Tiles>().tiles[x, y].toBecome == null) {

                            // A hull tile with no pending change also gets removeJob.
                            TileMap.GetComponent<Tiles>().tiles[x, y].removeJob = true;

                        }


                        //single structure
                        //all structure
                        if (TileMap.GetComponent<Tiles>().tiles[x, y].structureParts.Count > 0) {

                            // inDragSelectionRemove is cleared on every part of the structure, or
                            // on the tile alone if it has no parts. This happens before removeJobs
                            // is called and the whole tile mesh is rebuilt.
                            foreach (Vector3 v3 in TileMap.GetComponent<Tiles>().tiles[x, y].structureParts) {

                                TileMap.GetComponent<Tiles>().tiles[(int)v3.x, (int)v3.y].inDragSelectionRemove = false;

                            }
                        }
                        else {
                            TileMap.GetComponent<Tiles>().tiles[x, y].inDragSelectionRemove = false;

                        }

                        Manager.GetComponent<ManagerJobs>().removeJobs(TileMap);
                        TileMap.GetComponent<Tiles>().updateTileMesh("All");

                        DetectionPanel.GetComponent<MouseUI>().clearStructureSelectedIcon(x, y);

                    }
                }



            }

            if (eventData.button == PointerEventData.InputButton.Right) {


                // A right press on a task row is only logged.
                print("isAnyPartOfTaskInfo right: " + this.gameObject.name);

            }

        }
        #endregion


    }

    /// <summary>
    /// Ends a left press on the DetectionPanel. Without a build selection, the press and release
    /// points span the drag box that the Manager draws, and every living crew member inside it is
    /// added to the selection the way a click adds one. The box is then cleared.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        // As in OnPointerDown, nothing is handled while the main menu is showing.
        if (ManagerMenu.mainMenuActive)
        {
            return;
        }

        // Only a left release on the map surface with input accepted ends the box. isMouseLeftDown
        // is cleared on every such release, even in build or picking modes.
        if (this.gameObject == DetectionPanel && acceptMouseInput && eventData.button == PointerEventData.InputButton.Left)
        {
            Manager.GetComponent<MouseUI>().isMouseLeftDown = false;

            // Bed and work assignment and weapon targeting use the click itself, not a box.
            if (ManagerJobs.buildSelection == null && !selectingBed && !selectingWork && !targeting)
            {
                // The box starts where the Manager's drag box was anchored when the button went down.
                mouseClickStart = Manager.GetComponent<MouseUI>().initialClickPosition;

                // The map lies in the x/z plane, so world x and z of both corners bound the box.
                startXf = Camera.main.ScreenToWorldPoint(mouseClickStart).x;
                startYf = Camera.main.ScreenToWorldPoint(mouseClickStart).z;
                endXf = Camera.main.ScreenToWorldPoint(eventData.position).x;
                endYf = Camera.main.ScreenToWorldPoint(eventData.position).z;

                // Min and max make the box independent of drag direction: dragging from x 8 to x 3
                // gives dragXmin 3 and dragXmax 8.
                dragXmin = Mathf.Min(startXf, endXf);
                dragXmax = Mathf.Max(startXf, endXf);
                dragYmin = Mathf.Min(startYf, endYf);
                dragYmax = Mathf.Max(startYf, endYf);

                bool crewAdded = false;

                // Crew are tested by world position against the inclusive bounds, and dead or
                // already selected members are skipped. A release without dragging gives a box of
                // zero size, which only catches a member standing exactly at that point.
                foreach (GameObject ai in TileMap.GetComponent<Crew>().crewList)
                {
                    if (ai.GetComponent<AI>().isDead == false && ai.GetComponent<AI>().isCrewSelected() == false &&
                        ai.transform.position.x >= dragXmin && ai.transform.position.x <= dragXmax &&
                        ai.transform.position.z >= dragYmin && ai.transform.position.z <= dragYmax)
                    {
                        selectedCrew.Add(ai);
                        ai.GetComponent<AI>().createSelectedIcon();
                        ai.GetComponent<AI>().setSelected(true);
                        crewAdded = true;
                    }
                }

                // The sound plays once, however many members joined.
                if (crewAdded)
                {
                    Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                }

                // The box is reset only on the path that used it. In the other modes, only
                // isMouseLeftDown is cleared.
                Manager.GetComponent<MouseUI>().resetSelectionBox();
            }
        }
    }
}
