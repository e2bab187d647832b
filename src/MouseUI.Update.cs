/*
 * Runs the per-frame input handling for a MouseUI component that sits on several objects, each of
 * which takes a different branch. Any instance shows its tooltip after a hover delay. The manager
 * instance (isManager) handles control-group keys and the drag selection box. The detection-panel
 * instance (isDetectionPanel) handles AI hover icons, weapon targeting lines, debug keys and
 * gameplay hotkeys. Whichever instance holds an open input field commits it on submit. Most work
 * goes through shared statics such as ManagerJobs.buildSelection and ManagerMenu.mainMenuActive,
 * or through the Manager and DetectionPanel copies of MouseUI, so which instance a call lands on
 * matters.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public partial class MouseUI : MonoBehaviour, IEventSystemHandler, IPointerDownHandler, IPointerUpHandler {
    /// <summary>
    /// Runs top to bottom each frame: tooltip, manager-only block, detection-panel block, click
    /// handling, input-field submits, then the crew lines. Each block has its own guard, so several
    /// can run on one instance in the same frame.
    /// </summary>
    void Update() {
        // The tooltip only shows while the pointer is over this element, no main menu is open and
        // the object is active.
        if (isMouseOverUI && !ManagerMenu.mainMenuActive && gameObject.activeSelf) {	//only if tooltip is on//
            // realtimeSinceStartup ignores Time.timeScale, so the delay still counts down while
            // the game is paused. Once toolTipDelay seconds have passed since time, the text and
            // position are refreshed every frame rather than set once.
            if (Time.realtimeSinceStartup > time+toolTipDelay && toolTip != null) {
                // getToolTipTitle is keyed by this object's name; index 0 gives the title and
                // index 1 gives the description.
                toolTipTextTitle.text = getToolTipTitle (gameObject.name,0);
                toolTipTextDescription.text = getToolTipTitle (gameObject.name,1);
                positionTooltip();
            }
        }

        // Only the manager instance runs control groups, the drag box and release tracking, and
        // only after gameLoadedActivateMouseUIStuff is set.
        if (isManager && gameLoadedActivateMouseUIStuff) {
            ///CONTROL GROUPS///
            if (Input.GetKeyDown(GetComponent<ManagerOptions> ().keyBinds[7])) {
                if (Input.GetKey(GetComponent<ManagerOptions> ().keyBinds[5])) {
                    saveControlGroup(1);
                }
                else {
                    loadControlGroup(1);
                }
            }
            // Same save/load pattern as above, for group 2.
            if (Input.GetKeyDown(GetComponent<ManagerOptions> ().keyBinds[8])) {
                if (Input.GetKey(GetComponent<ManagerOptions> ().keyBinds[5])) {
                    saveControlGroup(2);
                }
                else {
                    loadControlGroup(2);
                }
            }
            // Same pattern, group 3.
            if (Input.GetKeyDown(GetComponent<ManagerOptions> ().keyBinds[9])) {
                if (Input.GetKey(GetComponent<ManagerOptions> ().keyBinds[5])) {
                    saveControlGroup(3);
                }
                else {
                    loadControlGroup(3);
                }
            }
            // Same pattern, group 4.
            if (Input.GetKeyDown(GetComponent<ManagerOptions> ().keyBinds[10])) {
                if (Input.GetKey(GetComponent<ManagerOptions> ().keyBinds[5])) {
                    saveControlGroup(4);
                }
                else {
                    loadControlGroup(4);
                }
            }
            // Same pattern, group 5.
            if (Input.GetKeyDown(GetComponent<ManagerOptions> ().keyBinds[11])) {
                if (Input.GetKey(GetComponent<ManagerOptions> ().keyBinds[5])) {
                    saveControlGroup(5);
                }
                else {
                    loadControlGroup(5);
                }
            }
            // Same pattern, group 6.
            if (Input.GetKeyDown(GetComponent<ManagerOptions> ().keyBinds[12])) {
                if (Input.GetKey(GetComponent<ManagerOptions> ().keyBinds[5])) {
                    saveControlGroup(6);
                }
                else {
                    loadControlGroup(6);
                }
            }
            // Same pattern, group 7.
            if (Input.GetKeyDown(GetComponent<ManagerOptions> ().keyBinds[13])) {
                if (Input.GetKey(GetComponent<ManagerOptions> ().keyBinds[5])) {
                    saveControlGroup(7);
                }
                else {
                    loadControlGroup(7);
                }
            }
            // Same pattern, group 8.
            if (Input.GetKeyDown(GetComponent<ManagerOptions> ().keyBinds[14])) {
                if (Input.GetKey(GetComponent<ManagerOptions> ().keyBinds[5])) {
                    saveControlGroup(8);
                }
                else {
                    loadControlGroup(8);
                }
            }
            // Same pattern, group 9.
            if (Input.GetKeyDown(GetComponent<ManagerOptions> ().keyBinds[15])) {
                if (Input.GetKey(GetComponent<ManagerOptions> ().keyBinds[5])) {
                    saveControlGroup(9);
                }
                else {
                    loadControlGroup(9);
                }
            }
            // The tenth bind, keyBinds[16], goes to group 0 rather than group 10.
            if (Input.GetKeyDown(GetComponent<ManagerOptions> ().keyBinds[16])) {
                if (Input.GetKey(GetComponent<ManagerOptions> ().keyBinds[5])) {
                    saveControlGroup(0); ///weird
                }
                else {
                    loadControlGroup(0); ///weird
                }
            }

            // The drag box only runs when nextLevelToLoad is nonzero and the ManagerMenu reports a
            // loaded game.
            if (ManagerMenu.nextLevelToLoad != 0 && Manager.GetComponent<ManagerMenu> ().aGameHasBeenLoaded) {
                ///DRAG///
                if (ManagerJobs.buildSelection == null || ManagerJobs.buildSelection == "Remove" || ManagerJobs.buildSelection == "Prioritize") {
                    // No box starts while isDragging is set or while the detection panel is aiming
                    // weapons. This keeps a targeting click from also opening a selection box.
                    if (!isDragging && !DetectionPanel.GetComponent<MouseUI>().targeting) {
                        // On the press frame the box takes the colour for the active mode from
                        // structure[0] and is anchored at the click point. Its size is left as is
                        // until the isMouseLeftDown step below resizes it.
                        if (Input.GetMouseButtonDown(0)) {
                            if (ManagerJobs.buildSelection == "Remove") {
                                selectionBox.gameObject.GetComponent<Image>().color = TileMap.GetComponent<Structures> ().structure [0].removeIconColor;
                            } else if (ManagerJobs.buildSelection == "Prioritize") {
                                selectionBox.gameObject.GetComponent<Image>().color = TileMap.GetComponent<Structures> ().structure [0].prioritizeIconColor;
                            } else {
                                selectionBox.gameObject.GetComponent<Image>().color = TileMap.GetComponent<Structures> ().structure [0].dragIconColor;
                            }
                            // The click point is kept in initialClickPosition so later frames can
                            // measure the drag from it.
                            initialClickPosition = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
                            selectionBox.anchoredPosition = initialClickPosition;
                        }

                        // This method only clears isMouseLeftDown (on release, below), so the box
                        // follows the mouse for as long as that flag stays set.
                        if (isMouseLeftDown) {
                            currentMousePosition = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
                            // sizeDelta cannot be negative, so the box is rebuilt from the
                            // lower-left corner of the click and the current point. Example: click
                            // at (300,200) and mouse at (250,260) gives a delta of (-50,60). The x
                            // branch moves the anchor to x 250 and flips the width to 50, so the
                            // result is an anchor of (250,200) and a size of (50,60).
                            Vector2 sizeDeltaTemp = currentMousePosition - initialClickPosition;
                            Vector2 anchoredPositionTemp = initialClickPosition;
                            if (sizeDeltaTemp.x < 0) {
                                anchoredPositionTemp.x = currentMousePosition.x;
                                sizeDeltaTemp.x = -sizeDeltaTemp.x;
                            }
                            if (sizeDeltaTemp.y < 0) {
                                anchoredPositionTemp.y = currentMousePosition.y;
                                sizeDeltaTemp.y = -sizeDeltaTemp.y;
                            }
                            selectionBox.anchoredPosition = anchoredPositionTemp;
                            selectionBox.sizeDelta = sizeDeltaTemp;
                        }
                    }
                }
            }


            // Release clears the flag whether or not the drag block ran that frame, so it can't
            // outlive the button press.
            if (Input.GetMouseButtonUp(0)) {
                isMouseLeftDown = false;
            }

        }




        // The detection-panel instance owns AI hovering, weapon targeting, debug keys and all
        // gameplay hotkeys.
        if (gameLoadedActivateMouseUIStuff && isDetectionPanel) {
            ///HITTING AIs///
            if (ManagerJobs.buildSelection == null && !ManagerMenu.mainMenuActive && !isMouseLeftDown && !MouseTile.isHittingMenu && !targeting) {
                Ray ray;
                RaycastHit hit;    
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // The ray reaches 2000 units and only hits layers in maskAI. AIcache stores the
                // hit collider's transform, and the AI component is read from its parent.
                if (Physics.Raycast (ray,out hit,2000, maskAI)) {
                    // Work happens only when the hovered AI changes. The old AI loses its icon
                    // unless it is crew-selected, and the new one gets an icon if it has none and
                    // isn't dead.
                    if (hit.transform != AIcache) {
                        if (AIcache != null && !AIcache.parent.GetComponent<AI>().isCrewSelected()) {
                            AIcache.parent.GetComponent<AI>().clearSelectedIcon();
                        }
                        AIcache = hit.transform;
                        if (AIcache.parent.GetComponent<AI> ().selectedIcon == null && !AIcache.parent.GetComponent<AI> ().isDead) {
                            AIcache.parent.GetComponent<AI> ().createSelectedIcon ();
                        }
                    }
                } else if (AIcache != null && !AIcache.parent.GetComponent<AI>().isCrewSelected()) {
                    if (!AIcache.parent.GetComponent<AI>().isDead) {
                        AIcache.parent.GetComponent<AI>().clearSelectedIcon();
                    }
                    AIcache = null;
                } else if (AIcache != null) { //if selected AI then clear AIcache
                    AIcache = null; //will clear the line renderer that is still on mouse for a selected AI
                }
            }



            // Weapon targeting starts when no build tool is active, the button isn't held, and the
            // selection holds at least one structure that atLeastOneSelectedWeapon accepts.
            if (ManagerJobs.buildSelection == null && !isMouseLeftDown && selectedStructures.Count>0 && atLeastOneSelectedWeapon()) {
                // The map lies on the XZ plane, so the world x and z of the mouse are floored to
                // get tile indices.
                newHitAnyTileMapLocation = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Change is detected twice, first on the world point and then on the tile, so the
                // work below runs only when the mouse enters a new tile.
                if (newHitAnyTileMapLocation != oldHitAnyTileMapLocation) {
                    oldHitAnyTileMapLocation = newHitAnyTileMapLocation;
                    anyTileMapIntX = Mathf.FloorToInt(Camera.main.ScreenToWorldPoint(Input.mousePosition).x);
                    anyTileMapIntY = Mathf.FloorToInt(Camera.main.ScreenToWorldPoint(Input.mousePosition).z);
                    newAnyTileMapTile = new Vector2(anyTileMapIntX, anyTileMapIntY);
                    if (newAnyTileMapTile != oldAnyTileMapTile) {
                        oldAnyTileMapTile = newAnyTileMapTile;
                        // Out-of-range indices are clamped into 1 to xMax-1 and 1 to yMax-1. For
                        // example, x = -3 becomes 1 and x = xMax+2 becomes xMax-1.
                        if (anyTileMapIntX <= 0 || anyTileMapIntY <= 0 || anyTileMapIntX >= xMax || anyTileMapIntY >= yMax) {
                            if (anyTileMapIntX <= 0) { anyTileMapIntX = 1; }
                            if (anyTileMapIntY <= 0) { anyTileMapIntY = 1; }
                            if (anyTileMapIntX >= xMax) { anyTileMapIntX = xMax - 1; }
                            if (anyTileMapIntY >= yMax) { anyTileMapIntY = yMax - 1; }
                        }
                        // Setting targeting makes this start-up run once. Setting it also blocks
                        // the drag box and AI hover blocks until targeting is cleared.
                        if (!targeting) {
                            targeting = true;
                            if (selectedStructures.Count>0) {
                                // Selected mining lasers begin firing as soon as targeting starts.
                                // createTargetLines then builds the lines that the next block
                                // moves.
                                foreach (Vector2 Selectedstructure in selectedStructures) {
                                    if (TileMap.GetComponent<Tiles> ().tiles [(int)Selectedstructure.x, (int)Selectedstructure.y].structureType == "SMiningLaser") {
                                        TileMap.GetComponent<Structures> ().fireMiningLaser ((int)Selectedstructure.x, (int)Selectedstructure.y, true);
                                    }
                                }
                            }
                            createTargetLines();
                        }
                    }
                }
            }

            // Point 0 of every target line follows the last sampled mouse world point, raised to
            // height 250. That point is only updated by the targeting block above, so the lines
            // freeze whenever that block's conditions fail.
            if (targetLines.Count > 0 && !ManagerMenu.mainMenuActive) {
                foreach (GameObject targetLine in targetLines) {
                    targetLine.GetComponent<LineRenderer>().SetPosition(0, new Vector3(newHitAnyTileMapLocation.x, 250, newHitAnyTileMapLocation.z));
                }
            }

            ///DEBUGGING HOT KEYS///
            if (Input.GetKeyDown(KeyCode.Tab) && Manager.GetComponent<ManagerOptions>().enableDebug) {
                if (TileMap.GetComponent<Structures>().structure[0].shipMass <= Manager.GetComponent<ManagerOptions>().returnShipSizeSteps(1)) {
                    print("Ship mass: " + TileMap.GetComponent<Structures>().structure[0].shipMass + " : Group 1 (under " + Manager.GetComponent<ManagerOptions>().returnShipSizeSteps(1) + ")");
                } else if (TileMap.GetComponent<Structures>().structure[0].shipMass <= Manager.GetComponent<ManagerOptions>().returnShipSizeSteps(2)) {
                    print("Ship mass: " + TileMap.GetComponent<Structures>().structure[0].shipMass + " : Group 2 (under " + Manager.GetComponent<ManagerOptions>().returnShipSizeSteps(2) + ")");
                } else if (TileMap.GetComponent<Structures>().structure[0].shipMass <= Manager.GetComponent<ManagerOptions>().returnShipSizeSteps(3)) {
                    print("Ship mass: " + TileMap.GetComponent<Structures>().structure[0].shipMass + " : Group 3 (under " + Manager.GetComponent<ManagerOptions>().returnShipSizeSteps(3) + ")");
                } else if (TileMap.GetComponent<Structures>().structure[0].shipMass <= Manager.GetComponent<ManagerOptions>().returnShipSizeSteps(4)) {
                    print("Ship mass: " + TileMap.GetComponent<Structures>().structure[0].shipMass + " : Group 4 (under " + Manager.GetComponent<ManagerOptions>().returnShipSizeSteps(4) + ")");
                } else if (TileMap.GetComponent<Structures>().structure[0].shipMass <= Manager.GetComponent<ManagerOptions>().returnShipSizeSteps(5)) {
                    print("Ship mass: " + TileMap.GetComponent<Structures>().structure[0].shipMass + " : Group 5 (under " + Manager.GetComponent<ManagerOptions>().returnShipSizeSteps(5) + ")");
                } else if (TileMap.GetComponent<Structures>().structure[0].shipMass <= Manager.GetComponent<ManagerOptions>().returnShipSizeSteps(6)) {
                    print("Ship mass: " + TileMap.GetComponent<Structures>().structure[0].shipMass + " : Group 6 (under " + Manager.GetComponent<ManagerOptions>().returnShipSizeSteps(6) + ")");
                } else if (TileMap.GetComponent<Structures>().structure[0].shipMass <= Manager.GetComponent<ManagerOptions>().returnShipSizeSteps(7)) {
                    print("Ship mass: " + TileMap.GetComponent<Structures>().structure[0].shipMass + " : Group 7 (under " + Manager.GetComponent<ManagerOptions>().returnShipSizeSteps(7) + ")");
                } else if (TileMap.GetComponent<Structures>().structure[0].shipMass > Manager.GetComponent<ManagerOptions>().returnShipSizeSteps(8)) {
                    print("Ship mass: " + TileMap.GetComponent<Structures>().structure[0].shipMass + " : Group 8 (over " + Manager.GetComponent<ManagerOptions>().returnShipSizeSteps(8) + ")");
                } else {
                    print("Ship mass: " + TileMap.GetComponent<Structures>().structure[0].shipMass + " : ERROR");
                }
            }

            // F12 to F8 are debug-only keys, each gated on enableDebug.
            if (Input.GetKeyDown(KeyCode.F12) && Manager.GetComponent<ManagerOptions>().enableDebug) {
                Manager.GetComponent<MouseUI>().toggleDebugPanelTest();
            }
            if (Input.GetKeyDown(KeyCode.CapsLock) && Manager.GetComponent<ManagerOptions>().enableDebug) {
                Manager.GetComponent<ManagerJobs>().debugHullBuild = true;
            }
            if (Input.GetKeyDown(KeyCode.F11) && Manager.GetComponent<ManagerOptions>().enableDebug) {
                // F11 resets the first crew member in crewList to idle, tagged "debug".
                TileMap.GetComponent<Crew> ().crewList [0].GetComponent<AI> ().resetToIdle ("debug");
            }
            if (Input.GetKeyDown(KeyCode.F10) && Manager.GetComponent<ManagerOptions>().enableDebug) {
                // F10 starts the loadEnemySlot coroutine with false.
                StartCoroutine(loadEnemySlot(false));
            }
            if (Input.GetKeyDown(KeyCode.F9) && Manager.GetComponent<ManagerOptions>().enableDebug) {
                Camera.main.GetComponent<ManagerCamera>().resetCamera();
            }
            if (Input.GetKeyDown(KeyCode.F8) && Manager.GetComponent<ManagerOptions>().enableDebug) {
                Manager.GetComponent<ManagerEncounters>().pauseNebula();
            }

            // Gameplay hotkeys need keyboard camera control enabled and no main menu. Most of them
            // end by closing the selection menu with hideSelectedMenu(true, true, "hotkey").
            if (ManagerCamera.canKeyboardCamera && !ManagerMenu.mainMenuActive) {
                // The escape bind stops selected weapons from shooting (with a click sound) when
                // structures are selected, and closes the menu either way.
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[18])) { //esc bind//
                    if (selectedStructures.Count > 0) {
                        stopSelectedWeaponsShooting();
                        Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                    }
                    hideSelectedMenu(true, true, "hotkey");
                }
                // With exactly one structure selected and unpowered, it is powered only if power,
                // CPU and a path to the ship core all check out. Each failed check plays the error
                // sound. An already powered structure gets no sound.
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[20])) { //on
                    if (selectedStructures.Count == 1) {
                        if (!TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].isPowered) {
                            if (Manager.GetComponent<ManagerResources>().haveEnoughPower(TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].structureType, TileMap)) {
                                if (Manager.GetComponent<ManagerResources>().haveEnoughCPU(TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].structureType, TileMap)) {
                                    if (TileMap.GetComponent<Structures>().isPathToShipCorePossible((int)selectedStructures[0].x, (int)selectedStructures[0].y)) {
                                        TileMap.GetComponent<Structures>().powerStructure((int)selectedStructures[0].x, (int)selectedStructures[0].y, TileMap.GetComponent<Tiles>().tiles[(int)selectedStructures[0].x, (int)selectedStructures[0].y].structureType, true, "hotkey P");
                                        Manager.GetComponent<ManagerAudio>().playSoundMouseSuccessButton();
                                    } else {
                                        Manager.GetComponent<ManagerAudio>().playSoundMouseErrorButton();
                                    }
                                } else {
                                    Manager.GetComponent<ManagerAudio>().playSoundMouseErrorButton();
                                }
                            } else {
                                Manager.GetComponent<ManagerAudio>().playSoundMouseErrorButton();
                            }
                        }
                    } else if (selectedStructures.Count > 0) {
                        foreach (Vector2 Selectedstructure in selectedStructures) {
                            TileMap.GetComponent<Structures>().powerStructure((int)Selectedstructure.x, (int)Selectedstructure.y, TileMap.GetComponent<Tiles>().tiles[(int)Selectedstructure.x, (int)Selectedstructure.y].structureType, true, "hotkey on");
                        }
                        Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                    }
                    hideSelectedMenu(true, true, "hotkey");
                }
                // The off bind sends every selected structure to powerStructure with false.
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[19])) { //off
                    if (selectedStructures.Count > 0) {
                        foreach (Vector2 Selectedstructure in selectedStructures) {
                            TileMap.GetComponent<Structures>().powerStructure((int)Selectedstructure.x, (int)Selectedstructure.y, TileMap.GetComponent<Tiles>().tiles[(int)Selectedstructure.x, (int)Selectedstructure.y].structureType, false, "hotkey off");
                        }
                        Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                    }
                    hideSelectedMenu(true, true, "hotkey");
                }
                // Release only affects crew currently under manual control.
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[21])) { //release
                    if (selectedCrew.Count > 0) {
                        foreach (GameObject Selectedcrew in selectedCrew) {
                            if (Selectedcrew.GetComponent<AI>().isManual) {
		                        Selectedcrew.GetComponent<AI>().releaseManualControl();
                            }
                        }
                        Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                    }
                    hideSelectedMenu(true, true, "hotkey");
                }
                // Each selected crew member is switched to manual and ordered to its own current
                // position. A ClickRing particle is spawned at each of them.
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[22])) { //move
                    if (selectedCrew.Count > 0) {
                        foreach (GameObject Selectedcrew in selectedCrew) {
                            Selectedcrew.GetComponent<AI>().isManual = true;
                            Selectedcrew.GetComponent<AI>().manualMove(Selectedcrew.transform.position, false);
                            Manager.GetComponent<ManagerParticles>().startParticleRemotely("ClickRing", Selectedcrew.transform.position, 0, Color.white, 1f, MiscParticles);
                        }
                        Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                    }
                    hideSelectedMenu(true, true, "hotkey");
                }
                // Work and no-work are handled by the detection panel's toggleWork, with true and
                // false.
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[23])) { //work
                    if (selectedStructures.Count > 0) {
                        DetectionPanel.GetComponent<MouseUI>().toggleWork(true);
                        Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                    }
                    hideSelectedMenu(true, true, "hotkey");
                }
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[24])) { //nowork
                    print("Hotkey " + Manager.GetComponent<ManagerOptions>().keyBinds[24]);
                    if (selectedStructures.Count > 0) {
                        DetectionPanel.GetComponent<MouseUI>().toggleWork(false);
                        Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                    }
                    hideSelectedMenu(true, true, "hotkey");
                }
                // Pause/play toggle: if paused, the game resumes to Fast when fastForward is still
                // set, otherwise to Play. Any unpaused state goes to Pause. fastForward is kept
                // across the pause.
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[25])) { //pauseplay
                    if (ManagerOptions.paused && !ManagerMenu.mainMenuActive) { //persist between both fast and play
                        if (ManagerOptions.fastForward) {
                            Manager.GetComponent<ManagerOptions>().pauseGame("Fast");
                        } else {
                            Manager.GetComponent<ManagerOptions>().pauseGame("Play");
                        }
                    } else {
                        Manager.GetComponent<ManagerOptions>().pauseGame("Pause");
                    }
                    Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                }
                // From paused or normal speed this goes to Fast. From running fast it drops back
                // to Play. The click plays in every case.
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[50])) { //fast
                    if ((ManagerOptions.paused || !ManagerOptions.fastForward) && !ManagerMenu.mainMenuActive) { //persist between both fast and play
                        Manager.GetComponent<ManagerOptions>().pauseGame("Fast");
                    } else if (ManagerOptions.fastForward) {
                        Manager.GetComponent<ManagerOptions>().pauseGame("Play");
                    }
                    Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                }
                // Door and airlock selections get code 2 for increment and 1 for decrement. The
                // export binds below pass 3 to increment and 0 for the zero bind.
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[26])) { //hangarint increment
                    DetectionPanel.GetComponent<MouseUI>().updateDoorSelection(2);
                    DetectionPanel.GetComponent<MouseUI>().updateAirlockSelection(2);
                    hideSelectedMenu(true, true, "hotkey");
                }
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[27])) { //hangarint decrement
                    DetectionPanel.GetComponent<MouseUI>().updateDoorSelection(1);
                    DetectionPanel.GetComponent<MouseUI>().updateAirlockSelection(1);
                    hideSelectedMenu(true, true, "hotkey");
                }
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[28])) { //hangarexport increment
                    DetectionPanel.GetComponent<MouseUI>().updateAirlockSelection(3);
                    hideSelectedMenu(true, true, "hotkey");
                } //don't do export decrement, since setting it to 0 aint good no more
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[29])) { //hangarexport 0
                    DetectionPanel.GetComponent<MouseUI>().updateAirlockSelection(0);
                    hideSelectedMenu(true, true, "hotkey");
                }
                // Each header bind opens its panel by name through the manager's
                // changePanelStateManually. The bind indices aren't in panel order, for example
                // jobs is 49 and notification is 55.
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[32])) { //header build
                    Manager.GetComponent<MouseUI>().changePanelStateManually("Header image build");
                    hideSelectedMenu(true, true, "hotkey");
                    Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                }
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[33])) { //header crew
                    Manager.GetComponent<MouseUI>().changePanelStateManually("Header image crew");
                    hideSelectedMenu(true, true, "hotkey");
                    Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                }
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[49])) { //header jobs
                    Manager.GetComponent<MouseUI>().changePanelStateManually("Header image jobs");
                    hideSelectedMenu(true, true, "hotkey");
                    Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                }
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[34])) { //header resource
                    Manager.GetComponent<MouseUI>().changePanelStateManually("Header image resource");
                    hideSelectedMenu(true, true, "hotkey");
                    Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                }
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[35])) { //header ship
                    Manager.GetComponent<MouseUI>().changePanelStateManually("Header image ship");
                    hideSelectedMenu(true, true, "hotkey");
                    Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                }
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[36])) { //header color
                    Manager.GetComponent<MouseUI>().changePanelStateManually("Header image color");
                    hideSelectedMenu(true, true, "hotkey");
                    Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                }
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[55])) { //header notification
                    Manager.GetComponent<MouseUI>().changePanelStateManually("Header image notification");
                    hideSelectedMenu(true, true, "hotkey");
                    Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                }
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[52])) { //header tasks
                    Manager.GetComponent<MouseUI>().changePanelStateManually("Header image tasks");
                    hideSelectedMenu(true, true, "hotkey");
                    Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                }
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[54])) { //header research
                    Manager.GetComponent<MouseUI>().changePanelStateManually("Header image research");
                    hideSelectedMenu(true, true, "hotkey");
                    Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                }
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[53])) { //header structures
                    Manager.GetComponent<MouseUI>().changePanelStateManually("Header image structures");
                    hideSelectedMenu(true, true, "hotkey");
                    Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                }
                // The battle stations, grey alert, black alert and jump binds call ManagerOptions
                // directly, with no click sound here.
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[39])) { //battle stations
                    Manager.GetComponent<ManagerOptions>().toggleBattleStations();
                }
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[40])) { //autotarget
                    Manager.GetComponent<ManagerOptions>().toggleAutoTarget();
                    Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                }
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[46])) { //grey alert
                    Manager.GetComponent<ManagerOptions>().toggleGreyAlert();
                }
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[48])) { //black alert
                    Manager.GetComponent<ManagerOptions>().toggleBlackAlert();
                }
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[47])) { //jump in
                    Manager.GetComponent<ManagerOptions>().executeJumpButton();
                }
                // With exactly one crew member selected, this enters work-target picking, which
                // the range line block at the end of Update then draws. The menu is hidden with
                // false flags here, unlike the other hotkeys.
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[41]) && selectedCrew.Count == 1) {
                    DetectionPanel.GetComponent<MouseUI>().selectingWork = true;
                    DetectionPanel.GetComponent<MouseUI>().selectLine();
                    hideSelectedMenu(false, false, "hotkey");
                    Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                }
                // Same as above, but picks a bed.
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[42]) && selectedCrew.Count == 1) {
                    DetectionPanel.GetComponent<MouseUI>().selectingBed = true;
                    DetectionPanel.GetComponent<MouseUI>().selectLine();
                    hideSelectedMenu(false, false, "hotkey");
                    Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                }
                // The bed, food and water binds act on the first crew member in the detection
                // panel's selectedCrew.
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[43]) && selectedCrew.Count == 1) {
                    DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().headToBed();
                    hideSelectedMenu(true, true, "hotkey");
                    Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                }
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[44]) && selectedCrew.Count == 1) {
                    DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().headToFood();
                    hideSelectedMenu(true, true, "hotkey");
                    Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                }
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[45]) && selectedCrew.Count == 1) { 
                    DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().headToWater();
                    hideSelectedMenu(true, true, "hotkey");
                    Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                }
                // centerCamera on the main camera's ManagerCamera, followed by a click sound.
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[51])) { //center camera on ship
		            Camera.main.GetComponent<ManagerCamera>().centerCamera();
                    Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                }
                // The Remove bind toggles. If Remove isn't active, the current build choice and
                // rotation are cached (unless Prioritize is active, which keeps the earlier cache)
                // and Remove is switched on. Example: with Hull selected, a press caches Hull and
                // switches to Remove; a second press restores Hull and its rotation. With Hull and
                // then Prioritize, a press leaves Hull in the cache.
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[37])) {
                    if (ManagerJobs.buildSelection != "Remove") { //not==/user==
                        if (ManagerJobs.buildSelection != "Prioritize") {
                            Manager.GetComponent<ManagerJobs>().buildSelectionCache = ManagerJobs.buildSelection;
                            Manager.GetComponent<ManagerJobs>().buildSelectionRotationCache = TileMap.GetComponent<MouseTile>().selectorRotation;
                        }
                        ManagerJobs.buildSelection = "Remove";
                        Manager.GetComponent<MouseUI>().updateBuildMenu("BuildRemove", "hotkey remove");
                        print("Cached: " + Manager.GetComponent<ManagerJobs>().buildSelectionCache);
                        Manager.GetComponent<MouseUI>().clearBuildInformation();
                    } else if (Manager.GetComponent<ManagerJobs>().buildSelectionCache == "Prioritize") { //bring back to prioritize since that's cached
                        ManagerJobs.buildSelection = "Prioritize";
                        Manager.GetComponent<MouseUI>().updateBuildMenu("BuildPrioritize", "hotkey Remove");
                        Manager.GetComponent<MouseUI>().clearBuildInformation();
                    } else if (Manager.GetComponent<ManagerJobs>().buildSelectionCache != null && Manager.GetComponent<ManagerJobs>().buildSelectionCache != string.Empty) { //not==null=!null
                        if (ManagerJobs.buildSelection == "HullCorner") { //not == ==
                            ManagerJobs.buildSelection = "Hull";
                        } else {
                            ManagerJobs.buildSelection = Manager.GetComponent<ManagerJobs>().buildSelectionCache;
                        }
                        // The restored rotation is written back before the selector graphic is
                        // redrawn below.
                        TileMap.GetComponent<MouseTile>().selectorRotation = Manager.GetComponent<ManagerJobs>().buildSelectionRotationCache;
                        Manager.GetComponent<MouseUI>().clearBuildSubmenu(false, "toggle remove");
                        // Both tool buttons go back to menuPrimary and the submenu mode is
                        // cleared. This component's own Image is highlighted and marked as
                        // selected.
                        buttonBuildPrioritize.parent.GetComponent<Image>().color = Manager.GetComponent<MouseUI>().menuPrimary;
                        buttonBuildRemove.transform.parent.GetComponent<Image>().color = Manager.GetComponent<MouseUI>().menuPrimary;
                        Manager.GetComponent<MouseUI>().buildMenuSubmenuMode = null;
                        GetComponent<Image>().color = selectionMenuHighlight;
                        isBuildButtonSelected = true;
			            // HullCorner has no button of its own and uses the ButtonBuildHull name.
			            if (ManagerJobs.buildSelection == "HullCorner") { //not == ==
                            DetectionPanel.GetComponent<MouseUI>().selectionMenuMouseOver = "ButtonBuildHull";
                        } else {
                            // The button name is "ButtonBuild" plus the selection, so Hull gives
                            // ButtonBuildHull. That name is cached on the manager and used for the
                            // build information panel.
                            DetectionPanel.GetComponent<MouseUI>().selectionMenuMouseOver = "ButtonBuild" + ManagerJobs.buildSelection;
                        }
                        Manager.GetComponent<MouseUI>().selectedBuildMenuCache = DetectionPanel.GetComponent<MouseUI>().selectionMenuMouseOver;
                        Manager.GetComponent<MouseUI>().updateBuildInfomation(DetectionPanel.GetComponent<MouseUI>().selectionMenuMouseOver);
                        if (ManagerJobs.buildSelection == "HullCorner") { //not == ==
                            GameObject.Find("ButtonBuildHull").GetComponent<Image>().color = selectionMenuHighlight;
                            GameObject.Find("ButtonBuildHull").GetComponent<MouseUI>().isBuildButtonSelected = true;
                            Manager.GetComponent<ManagerJobs>().updateBackgroundBuildZone();
                        } else {
                            // GameObject.Find needs a scene object with exactly that name. The
                            // matching button is highlighted and the background build zone is
                            // refreshed.
                            GameObject.Find("ButtonBuild" + ManagerJobs.buildSelection).GetComponent<Image>().color = selectionMenuHighlight;
                            GameObject.Find("ButtonBuild" + ManagerJobs.buildSelection).GetComponent<MouseUI>().isBuildButtonSelected = true;
                            Manager.GetComponent<ManagerJobs>().updateBackgroundBuildZone();
                        }
                    }
                    // Every branch ends by resetting the build check, redrawing the selector and
                    // closing the selection menu.
                    TileMap.GetComponent<MouseTile>().resetBuildCheck();
                    TileMap.GetComponent<MouseTile>().updateSelectorGraphic();
                    hideSelectedMenu(true, true, "hotkey");
                }
                // The Prioritize bind mirrors the Remove toggle with the two tools' roles swapped.
                // One difference is that switching into Prioritize calls only updateBuildMenu,
                // without clearBuildInformation.
                if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[38])) {
                    if (ManagerJobs.buildSelection != "Prioritize") { //not==/user==
                        if (ManagerJobs.buildSelection != "Remove") {
                            Manager.GetComponent<ManagerJobs>().buildSelectionCache = ManagerJobs.buildSelection;
                            Manager.GetComponent<ManagerJobs>().buildSelectionRotationCache = TileMap.GetComponent<MouseTile>().selectorRotation;
                        }
                        ManagerJobs.buildSelection = "Prioritize";
                        Manager.GetComponent<MouseUI>().updateBuildMenu("BuildPrioritize", "hotkey prioritize");
                    } else if (Manager.GetComponent<ManagerJobs>().buildSelectionCache == "Remove") {
                        ManagerJobs.buildSelection = "Remove";
                        Manager.GetComponent<MouseUI>().updateBuildMenu("BuildRemove", "hotkey Remove");
                    } else if (Manager.GetComponent<ManagerJobs>().buildSelectionCache != null && Manager.GetComponent<ManagerJobs>().buildSelectionCache != string.Empty) { //not==null=!null
                        ManagerJobs.buildSelection = Manager.GetComponent<ManagerJobs>().buildSelectionCache;
                        TileMap.GetComponent<MouseTile>().selectorRotation = Manager.GetComponent<ManagerJobs>().buildSelectionRotationCache;
                        Manager.GetComponent<MouseUI>().clearBuildSubmenu(false, "toggle prioritize");
                        buttonBuildPrioritize.parent.GetComponent<Image>().color = Manager.GetComponent<MouseUI>().menuPrimary;
                        buttonBuildRemove.transform.parent.GetComponent<Image>().color = Manager.GetComponent<MouseUI>().menuPrimary;
                        Manager.GetComponent<MouseUI>().buildMenuSubmenuMode = null;
                        GetComponent<Image>().color = selectionMenuHighlight;
                        isBuildButtonSelected = true;
			            if (ManagerJobs.buildSelection == "HullCorner") { //not == ==
                            DetectionPanel.GetComponent<MouseUI>().selectionMenuMouseOver = "ButtonBuildHull";
                        } else {
                            DetectionPanel.GetComponent<MouseUI>().selectionMenuMouseOver = "ButtonBuild" + ManagerJobs.buildSelection;
                        }
                        Manager.GetComponent<MouseUI>().selectedBuildMenuCache = DetectionPanel.GetComponent<MouseUI>().selectionMenuMouseOver;
                        Manager.GetComponent<MouseUI>().updateBuildInfomation(DetectionPanel.GetComponent<MouseUI>().selectionMenuMouseOver);
			            // HullCorner again maps to the Hull button.
			            if (ManagerJobs.buildSelection == "HullCorner") { //not == ==
                            GameObject.Find("ButtonBuildHull").GetComponent<Image>().color = selectionMenuHighlight;
                            GameObject.Find("ButtonBuildHull").GetComponent<MouseUI>().isBuildButtonSelected = true;
                            Manager.GetComponent<ManagerJobs>().updateBackgroundBuildZone();
                        } else {
                            GameObject.Find("ButtonBuild" + ManagerJobs.buildSelection).GetComponent<Image>().color = selectionMenuHighlight;
                            GameObject.Find("ButtonBuild" + ManagerJobs.buildSelection).GetComponent<MouseUI>().isBuildButtonSelected = true;
                            Manager.GetComponent<ManagerJobs>().updateBackgroundBuildZone();
                        }
                    }
                    // As with Remove, the build check, selector and menu are reset on every path.
                    TileMap.GetComponent<MouseTile>().resetBuildCheck();
                    TileMap.GetComponent<MouseTile>().updateSelectorGraphic();
                    hideSelectedMenu(true, true, "hotkey");
                }
            }
        }

        // These left-click checks run whether or not the game is loaded.
        if (Input.GetMouseButtonDown(0)) {
            // A click landing on a menu while the selection menu is open closes that menu.
            if (isDetectionPanel && MouseTile.isHittingMenu && isSelectionMenuActive) {
                hideSelectedMenu(true, true, "GetMouseButtonDown(0)");
            }
            // With the main menu open, clicks on the detection panel are forwarded to ManagerMenu.
            if (isDetectionPanel && ManagerMenu.mainMenuActive) {
                Manager.GetComponent<ManagerMenu>().checkDetectionPanelClickMenu();
            }
        }

        ///RENAME INTPUT FIELD///
        if (mainInputField != null) {
            // Either submit bind (keyBinds[3] or [4]) commits the crew rename. Empty text keeps
            // the old name, but the menu still closes and the edit still ends.
            if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[3]) || Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[4])) { //submit for crew name
                if (mainInputField.GetComponent<InputField>().text != string.Empty) {
                    // The name goes to the first crew member in the detection panel's selection.
                    // If that crew member has an icon, its label under child 3, child 0 is updated
                    // to match.
                    DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().aiName = mainInputField.GetComponent<InputField>().text;
                    if (DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().selectedIcon != null) {
                        DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().selectedIcon.transform.GetChild(3).transform.GetChild(0).GetComponent<Text>().text = mainInputField.GetComponent<InputField>().text;
                    }
                    DetectionPanel.GetComponent<MouseUI>().selectedCrew[0].GetComponent<AI>().onRenameCrewResetPanel();
                }
                hideSelectedMenu(true, true, "mainInputField");
                // The field reference is cleared before endEdit runs.
                mainInputField = null;
                endEdit();
            }
        }

        ///LETTER INPUT FIELD///
        if (mainInputFieldLetter != null) {
            // A submit on the letter field calls setSingleLetterText and then closes the menu.
            if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[3]) || Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[4])) { //submit for letter
                setSingleLetterText();
                hideSelectedMenu(true, true, "mainInputFieldLetter");
            }
        }

        ///SHIP INPUT FIELD///
        if (mainInputFieldShip != null) {
            // A submit on the ship field renames structure[0], refreshes the shown name through
            // updateShipName, then closes the menu via the detection panel and ends editing.
            if (Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[3]) || Input.GetKeyDown(Manager.GetComponent<ManagerOptions>().keyBinds[4])) { //submit for ship
                if (mainInputFieldShip.GetComponent<InputField>().text != string.Empty) {
                    TileMap.GetComponent<Structures>().structure[0].shipName = mainInputFieldShip.GetComponent<InputField>().text;
                    TileMap.GetComponent<Structures>().updateShipName();
                }
                DetectionPanel.GetComponent<MouseUI>().hideSelectedMenu(true, true, "mainInputFieldShip");
                mainInputFieldShip = null;
                endEdit();
            }
        }

        ///CREW BED LOOKAT///
        if (highlightStructure) { //smooth rotation isn't possible without a lot of extra work on the line renderer//
            if (crewBedLineRect != null && selectedCrew.Count>0) {
                Vector3 diff = crewBed - selectedCrew[0].transform.position;
                crewBedLineRect.sizeDelta = new Vector2(Vector3.Distance(crewBed, selectedCrew [0].transform.position), (0.1f));
                crewBedLineRect.pivot = new Vector2(0,0.5f);
                crewBedLineRect.position = selectedCrew[0].transform.position;
                // Tilting X by 90 degrees lays the rect on the XZ plane, and Z takes the heading
                // atan2(dz, dx). Example: a crew member at (0,0,0) with a bed at (3,0,4) gives a
                // length of 5 and an angle of about 53.13 degrees.
                float rot = Mathf.Atan2(diff.z, diff.x) * Mathf.Rad2Deg;
                crewBedLineRect.rotation = Quaternion.Euler(90f, 0f, rot);
            }
            // The work line is built the same way, toward crewWork.
            if (crewWorkLineRect != null && selectedCrew.Count>0) {
                Vector3 diff = crewWork - selectedCrew[0].transform.position;
                crewWorkLineRect.sizeDelta = new Vector2(Vector3.Distance(crewWork, selectedCrew[0].transform.position), (0.1f));
                crewWorkLineRect.pivot = new Vector2(0, 0.5f);
                crewWorkLineRect.position = selectedCrew[0].transform.position;
                float rot = Mathf.Atan2(diff.z, diff.x) * Mathf.Rad2Deg;
                crewWorkLineRect.rotation = Quaternion.Euler(90f, 0f, rot);
            }
        }

        ///RANGE LINE
        if (selectingBed || selectingWork) {
            // The mouse's world position is taken as the point 1000.2 units along the camera ray.
            // Its x and z are floored to a tile, and the tile lookup only runs when that tile
            // changes.
            newMousePosition = Camera.main.ScreenPointToRay(Input.mousePosition).GetPoint(1000.2f);
            if (newMousePosition != oldMousePosition) {
                oldMousePosition = newMousePosition;
                x = Mathf.FloorToInt(newMousePosition.x);
                y = Mathf.FloorToInt(newMousePosition.z);
                newTile = new Vector2(x, y);
                if (newTile != oldTile) {
                    oldTile = newTile;
                    // Same clamping as the targeting block: indices stay within 1 to xMax-1 and 1
                    // to yMax-1.
                    if (x <= 0 || y <= 0 || x >= xMax || y >= yMax) {
                        if (x <= 0) { x = 1; }
                        if (y <= 0) { y = 1; }
                        if (x >= xMax) { x = xMax - 1; }
                        if (y >= yMax) { y = yMax - 1; }
                    }
                    // On a structure of interest, the line snaps to the structure's centre.
                    // Multi-part structures use part 0 as the reference tile so every tile of the
                    // structure gives the same centre.
                    if (mouseOverStructureOfInterest(x, y)) {
                        if (TileMap.GetComponent<Tiles> ().tiles [x, y].structureParts.Count > 1) {
                            lineTarget = Manager.GetComponent<ManagerParticles>().getCenterVectorOfStructure((int)TileMap.GetComponent<Tiles>().tiles[x, y].structureParts[0].x, (int)TileMap.GetComponent<Tiles>().tiles[x, y].structureParts[0].y, TileMap);
                        } else {
                            lineTarget = Manager.GetComponent<ManagerParticles>().getCenterVectorOfStructure(x, y, TileMap);
                        }
                        hittingObjectOfInterest = true;
                        crewSelectLineRect.GetComponent<Image>().color = menuPrimary;
                        crewSelectLineSpot.GetComponent<Image>().color = menuPrimary;
                    } else {
                        hittingObjectOfInterest = false;
                        crewSelectLineRect.GetComponent<Image>().color = menuPrimary;
                        crewSelectLineSpot.GetComponent<Image>().color = menuPrimary;
                    }
                }
            }
            // Off a structure, the line follows the raw mouse point every frame.
            // hittingObjectOfInterest is only re-evaluated on a tile change, so it stays snapped
            // while the mouse moves within one tile.
            if (!hittingObjectOfInterest) {
                lineTarget = newMousePosition;
            }
            if (crewSelectLineRect != null && selectedCrew.Count > 0) {
                // The length uses the target with its y replaced by the crew member's y, so only
                // horizontal distance counts. Rotation is taken from the x and z of the
                // difference, as with the bed and work lines.
                Vector3 diff = lineTarget - selectedCrew[0].transform.position;
                crewSelectLineRect.sizeDelta = new Vector2(Vector3.Distance(new Vector3(lineTarget.x, selectedCrew[0].transform.position.y, lineTarget.z), selectedCrew[0].transform.position), (0.1f));
                crewSelectLineRect.pivot = new Vector2(0, 0.5f);
                crewSelectLineRect.position = selectedCrew[0].transform.position;
                float rot = Mathf.Atan2(diff.z, diff.x) * Mathf.Rad2Deg;
                crewSelectLineRect.rotation = Quaternion.Euler(90f, 0f, rot);
            }
            // The spot marker sits on lineTarget, at the snapped centre or the mouse point.
            if (crewSelectLineSpot != null && selectedCrew.Count > 0) {
                crewSelectLineSpot.transform.position = lineTarget;
            }
        }

    }
}
