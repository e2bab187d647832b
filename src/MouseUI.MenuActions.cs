/*
 * Runs the context menu's actions on the selected crew and structures, and manages the menu's
 * pooled entries and marker lines. clickAction turns a clicked entry's name into an action. That
 * action works on the DetectionPanel's MouseUI, whose selectedCrew and selectedStructures lists
 * hold the selection; because the Manager, the DetectionPanel and the menu buttons each carry
 * their own MouseUI fields, calls are routed to the right instance. Structure actions write
 * structureMode, power or workable flags into the Tiles grid, redraw textures and rebuild the tile
 * mesh. hideSelectedMenu then parks the menu off-screen, and clearMenuItems resets each entry and
 * returns it to the pool. Bed and work assignment takes two steps: selectLine highlights
 * candidates and shows a pointer line, then reassignBed or reassignWork records the choice and
 * leaves a marker that hideSelectedMenu removes only when its flags ask for it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class MouseUI : MonoBehaviour,
IPointerDownHandler, IPointerUpHandler {
    /// <summary>
    /// Closes the context menu. When hideBedLine or hideWorkLine is true, the matching pooled line
    /// and spot go back to the pool and their fields are nulled, so drawLineToBed and
    /// drawLineToWork create fresh ones next time. When the flag is false, an assigned marker stays
    /// on screen after the menu closes.
    /// </summary>
    public void hideSelectedMenu(bool hideBedLine, bool hideWorkLine, string source) {
        if (hideBedLine == true) {
            // Clearing the bed marker also turns off structure highlighting, which both
            // drawLineToBed and drawLineToWork switch on.
            highlightStructure = false;
            if (crewBedLineRect != null) {
                crewBedLineRect.gameObject.DestroyAPS();
                crewBedLineRect = null;
            }
            if (crewBedLineSpot != null) {
                crewBedLineSpot.DestroyAPS();
                crewBedLineSpot = null;
            }
        }
        if (hideWorkLine == true) {
            if (crewWorkLineRect != null) {
                crewWorkLineRect.gameObject.DestroyAPS();
                crewWorkLineRect = null;
            }
            if (crewWorkLineSpot != null) {
                crewWorkLineSpot.DestroyAPS();
                crewWorkLineSpot = null;
            }
        }
        // This must run before clearMenuItems, which nulls mainInputFieldLetter. A single-letter
        // input still on the menu has its text applied and the highlighted structures cleared;
        // after the clear, this test could not pass.
        if (mainInputFieldLetter != null) {
            setSingleLetterText ();
            clearStructures ();
        }
        // The menu is not disabled, only moved far out of view; positionSelectedMenu brings it
        // back by writing a new position.
        selectionMenu.transform.position = new Vector3 (4950.0f, 4950.0f, 0.0f);
        isSelectionMenuActive = false;

        // Entries are returned to the pool after the menu is moved, and exitToolTip closes any
        // tooltip left over from a hovered entry.
        clearMenuItems ();
        exitToolTip ();
    }

    /// <summary>
    /// Sets every menu entry's scale back to 1. Through checkMenuLocation it then raises the menu
    /// one frame later if its bottom has fallen below the screen.
    /// </summary>
    void resizeMenuItems () {
        foreach (Transform menuItem in (Transform)selectionMenu) {
            menuItem.GetComponent<RectTransform> ().localScale = new Vector3 (1.0f, 1.0f, 1.0f);
        }
        checkMenuLocation ();
    }

    /// <summary>
    /// Returns every entry of the selection menu to the pool after resetting what a reused entry
    /// would otherwise carry: label text, colors and the hover flag. The children are copied into
    /// destroyQueue first, because SetParent below moves each one out of selectionMenu, and
    /// changing a transform's children while enumerating them would break the foreach.
    /// </summary>
    public void clearMenuItems() {
        List<Transform> destroyQueue = new List<Transform> ();
        foreach (Transform menuItem2 in (Transform)selectionMenu) {
            destroyQueue.Add (menuItem2);
        }
        foreach (Transform menuItem in destroyQueue) {
            // Entries are told apart by shape. A button whose single child has no children of its
            // own gets its text reset. An entry whose single child holds one more child, text
            // under an image, gets its text, image color and hover flag reset, unless its name is
            // one of the listed panels.
            if (menuItem.childCount > 0) {
                if (menuItem.transform.GetChild (0).childCount == 0 && menuItem.childCount == 1) {
                    menuItem.transform.GetChild (0).GetComponent<Text> ().text = "null";
                    if (menuItem.GetComponent <MouseUI> () != null) {
                        menuItem.GetComponent<MouseUI> ().isMouseOverUI = false;
                    }
                } else if (menuItem.transform.GetChild (0).childCount == 1 && menuItem.childCount == 1 && 
                           menuItem.transform.GetChild (0).name != "MainMenuLeftBackground" && menuItem.name != "CrewPanelInfo"
                    && menuItem.name != "BuildInfoPanelText" && menuItem.name != "BuildInfoPanelText(Clone)") {
                    // The length test comes first so Substring(0, 7) never runs on a name shorter
                    // than seven characters, where it would throw. A short name such as "Menu"
                    // passes straight in, while names starting with "LevelUp" keep their state.
                    if (menuItem.name.Length <= 6 || menuItem.name.Substring (0, 7) != "LevelUp") {
                        menuItem.transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = "null";
                        menuItem.transform.GetChild (0).GetComponent<Image> ().color = Color.white;
                        menuItem.transform.GetChild (0).GetComponent<MouseUI> ().isMouseOverUI = false;
                        // Build buttons keep their own background color; every other entry of this
                        // shape is set back to grey.
                        if (menuItem.name != "MenuButtonBuild" && menuItem.name != "MenuButtonBuild(Clone)") {
                            menuItem.GetComponent<Image> ().color = Color.grey;
                        }
                    }
                }
            }
            // Renaming to "null" drops the action name that clickAction reads from the entry or
            // its parent, so no pooled entry keeps its old action name.
            menuItem.name = "null";
            menuItem.gameObject.DestroyAPS(); //get rid of things in the queue
            // After DestroyAPS the entry is moved under selectedMenuReserve, so it no longer
            // counts among selectionMenu's children on the next clear or resize.
            menuItem.SetParent (selectedMenuReserve.transform);
        }
        // These input field references pointed into entries that were just returned to the pool,
        // so they are dropped here.
        if (mainInputField != null) {
            mainInputField = null;
        }
        if (mainInputFieldLetter != null) {
            mainInputFieldLetter = null;
        }
        if (mainInputFieldShip != null) {
            mainInputFieldShip = null;
        }
    }

    /// <summary>
    /// Places the menu: at the mouse for a new menu, or lower by whole button heights for a
    /// submenu. The pivot is chosen so that near the right edge of the canvas the menu opens to the
    /// left of the cursor.
    /// </summary>
    void positionSelectedMenu () {
        Vector3 newMenuPosition = new Vector3();
        // Input.mousePosition is in screen pixels while the canvas rect is in scaled canvas units,
        // so x is divided by the CanvasScaler factor before the comparison.
        float clampedMouseX = Input.mousePosition.x / UICanvasScreenspace.GetComponent<CanvasScaler> ().scaleFactor;

        // Within the left 85% of the canvas the pivot is top-left and the menu opens to the right;
        // beyond that it is top-right and the menu opens to the left. Example: canvas width 1000,
        // scale factor 2 and mouse x 1800 give 900, which is above 850, so the pivot becomes (1,
        // 1).
        if (clampedMouseX <= 0.85 * UICanvasScreenspace.rect.width) {
            selectionMenu.pivot = new Vector2 (0.0f, 1.0f);            
        }
        if (clampedMouseX > 0.85 * UICanvasScreenspace.rect.width) {
            selectionMenu.pivot = new Vector2 (1.0f, 1.0f);
        }

        // Level 0 is a new menu at the cursor; deeper levels move the existing menu down from its
        // current position.
        if (selectionMenuSubMenuLevel == 0) {
            newMenuPosition = Input.mousePosition;
        } else {
            // One button height is 17 canvas units converted to screen pixels. Level 1 shifts by
            // zero, level 2 by one height, level 3 by two and level 4 by three; at scale factor 1,
            // level 3 moves the menu down 34 pixels.
            float buttonSize = 17.0f * UICanvasScreenspace.GetComponent<CanvasScaler> ().scaleFactor;
            if (selectionMenuSubMenuLevel == 0 || selectionMenuSubMenuLevel == 1) {
                buttonSize = 0.0f;
            }
            if (selectionMenuSubMenuLevel == 3) {
                buttonSize = 2.0f * buttonSize;
            }
            if (selectionMenuSubMenuLevel == 4) {
                buttonSize = 3.0f * buttonSize;
            }
            //differnet buttons peek out based on how many levels deep
            newMenuPosition = new Vector3 (selectionMenu.position.x, selectionMenu.position.y - buttonSize, selectionMenu.position.z);
        }
        selectionMenu.position = newMenuPosition;
    }

    /// <summary>
    /// Cancels a drag selection. Only the manager instance zeroes the selection box's origin,
    /// position and size. The dragging and targeting flags are cleared on both the Manager and the
    /// DetectionPanel instances, whichever instance this call runs on.
    /// </summary>
    void resetSelectionBox() {
        if (isManager) {
            initialClickPosition = Vector2.zero;
            selectionBox.anchoredPosition = Vector2.zero;
            selectionBox.sizeDelta = Vector2.zero;
        }
        Manager.GetComponent<MouseUI>().isDragging = false;
        DetectionPanel.GetComponent<MouseUI> ().isDragging = false;
        Manager.GetComponent<MouseUI>().targeting = false;
        DetectionPanel.GetComponent<MouseUI> ().targeting = false;
    }

    /// <summary>
    /// Sets every selected bed to mode, the job it is kept for: 0 for anyone, 1 General to 6
    /// Captain, as clickAction's bed buttons pass. A bed spans several tiles, so every tile listed
    /// in its structureParts gets the mode. Only parts whose mode actually changes are redrawn, and
    /// the structure mesh is rebuilt once after all beds rather than once per tile.
    /// </summary>
    public void updateBedSelection(int mode) {
        if (selectedStructures.Count > 0) {
            foreach (Vector3 structureXY in selectedStructures) {
                // Tiles in the selection that are not beds are skipped.
                if (TileMap.GetComponent<Tiles>().tiles[(int)structureXY.x, (int)structureXY.y].structureType == "Bed") {
                    //Structures Behavior
                    foreach (Vector3 structurePart in TileMap.GetComponent<Tiles>().tiles[(int)structureXY.x, (int)structureXY.y].structureParts) {
                        if (TileMap.GetComponent<Tiles>().tiles[(int)structurePart.x, (int)structurePart.y].structureMode != mode) {
                            TileMap.GetComponent<Tiles>().tiles[(int)structurePart.x, (int)structurePart.y].structureMode = mode;
                            TileMap.GetComponent<Tiles>().updateTexture((int)structurePart.x, (int)structurePart.y, false, "update bed");
                        }
                    }
                }
            }
            TileMap.GetComponent<Tiles>().updateTileMesh("Structure");
        }
        // Both flags are false, so existing bed and work markers stay visible after the menu
        // closes.
        hideSelectedMenu(false, false, "updateBedSelection");
    }

    /// <summary>
    /// Sets each selected door to mode and collects only the doors whose mode actually changes. One
    /// toggle sound plays for the whole batch, and the redraws run staggered in updateDoorsCR. If
    /// nothing changed, no sound plays and no coroutine starts; the menu closes either way,
    /// removing both markers.
    /// </summary>
    public void updateDoorSelection(int mode) {
        bool somethingDone = false;
        List<Vector3> doorParts = new List<Vector3>();
        if (selectedStructures.Count > 0) {
            foreach (Vector3 structureXY in selectedStructures) {
                if (TileMap.GetComponent<Tiles>().tiles[(int)structureXY.x, (int)structureXY.y].structureType == "Door") {
                    //Structures Behavior
                    if (TileMap.GetComponent<Tiles>().tiles[(int)structureXY.x, (int)structureXY.y].structureMode != mode) {
                        TileMap.GetComponent<Tiles>().tiles[(int)structureXY.x, (int)structureXY.y].structureMode = mode;
                        // Only the door's own tile is collected, not a parts list as beds use;
                        // each door is updated as one tile.
                        doorParts.Add(structureXY);
                        somethingDone = true;
                    }
                }
            }
        }
        if (somethingDone == true) {
            Manager.GetComponent<ManagerAudio>().playSoundToggleDoor(new Vector3(TileMap.GetComponent<Structures>().structure[0].shipCenter.x + 0.5f, 0.0f, TileMap.GetComponent<Structures>().structure[0].shipCenter.z + 0.5f));
            StartCoroutine(updateDoorsCR(doorParts));
        }
        hideSelectedMenu(true, true, "udpate door");

    }

    /// <summary>
    /// Updates the collected doors one at a time: texture, leak balance, then a structure mesh
    /// rebuild, so each door changes on screen before the next. After each door it yields frame by
    /// frame until 0.05 seconds of real time have passed. realtimeSinceStartup ignores
    /// Time.timeScale, so the stagger also runs while game time is scaled or paused; four doors
    /// take about 0.2 seconds.
    /// </summary>
    IEnumerator updateDoorsCR(List<Vector3> list) {
        float start = Time.realtimeSinceStartup;
        for (int i = 0; i <= list.Count-1; i++) {
            TileMap.GetComponent<Tiles>().updateTexture((int)list[i].x, (int)list[i].y, false, "update door");
            TileMap.GetComponent<Structures> ().updateLeakBalance1 ((int)list[i].x, (int)list[i].y);
            TileMap.GetComponent<Tiles>().updateTileMesh("Structure");
            // start is read again after each door's work, so each 0.05 second wait is measured
            // from that point and not from the coroutine's start.
            start = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < start + 0.05f) {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Applies an airlock mode to every selected airlock. Mode 3 (open) first saves the current
    /// mode in airlockCache, and mode 0 (close) writes that cached mode back, so closing returns
    /// the airlock to the lock state it had before opening. Example: locked at 2, opened to 3, then
    /// closed back to 2. Mode 1 and mode 2 are written directly.
    /// </summary>
    public void updateAirlockSelection(int mode) {
        bool somethingDone = false;
        if (selectedStructures.Count > 0) {
            foreach (Vector3 structureXY in selectedStructures) {
                if (TileMap.GetComponent<Tiles>().tiles[(int)structureXY.x, (int)structureXY.y].structureType == "Airlock") {
                    if (TileMap.GetComponent<Tiles>().tiles[(int)structureXY.x, (int)structureXY.y].structureMode != mode) {
                        if (mode == 3) {
                            airlockCache = TileMap.GetComponent<Tiles>().tiles[(int)structureXY.x, (int)structureXY.y].structureMode;
                        }
                        if (mode != 0) {
                            TileMap.GetComponent<Tiles>().tiles[(int)structureXY.x, (int)structureXY.y].structureMode = mode;
                        } else {
                            TileMap.GetComponent<Tiles>().tiles[(int)structureXY.x, (int)structureXY.y].structureMode = airlockCache;
                        }
                    }
                    // Unlike doors, every selected airlock is redrawn and counts as done even when
                    // its mode was already set. The sound therefore plays whenever an airlock is
                    // selected, and the whole tile mesh ("All") is rebuilt, not only the structure
                    // layer.
                    TileMap.GetComponent<Tiles>().updateTexture((int)structureXY.x, (int)structureXY.y, true, "update airlock");
                    somethingDone = true;
                }
            }
            TileMap.GetComponent<Tiles>().updateTileMesh("All");
        }
        if (somethingDone == true) {
            Manager.GetComponent<ManagerAudio>().playSoundToggleDoor(new Vector3(TileMap.GetComponent<Structures>().structure[0].shipCenter.x + 0.5f, 0.0f, TileMap.GetComponent<Structures>().structure[0].shipCenter.z + 0.5f));
        }
        hideSelectedMenu(true, true, "update airlock");
    }

    /// <summary>
    /// Changes only the first selected crew member's type, closes the menu with both markers
    /// removed, then refreshes the jobs panel.
    /// </summary>
    public void updateCrewSelection(string newType) {
        selectedCrew [0].GetComponent<AI> ().changeType (newType);
        hideSelectedMenu(true, true, "update crew");
        updateJobsPanel();
    }

    /// <summary>
    /// The bottom-edge check is deferred to a coroutine so it can wait one frame.
    /// </summary>
    void checkMenuLocation() {
        StartCoroutine(frameDelayPanels());
    }

    /// <summary>
    /// Waits one frame so the layout has updated rect.height for newly spawned entries. difference
    /// is the menu's top y minus its height in screen pixels, which is where its bottom sits under
    /// the top pivot set by positionSelectedMenu. A negative value is the amount hidden below the
    /// screen, and the menu is raised by exactly that. Example: y 100, height 80 and scale factor 2
    /// give 100 − 160 = −60, so y becomes 160.
    /// </summary>
    IEnumerator frameDelayPanels() {
        yield return 0;
        float difference = selectionMenu.position.y - selectionMenu.rect.height * UICanvasScreenspace.GetComponent<CanvasScaler>().scaleFactor;
        if (difference < 0) {
            selectionMenu.position = new Vector3(selectionMenu.position.x, selectionMenu.position.y + -difference, selectionMenu.position.z);
        }
    }

    /// <summary>
    /// Reloads the menu's color fields: uniform and structure mode colors from the first structure
    /// entry, stats colors from the Manager's ManagerMenu, then repaints the UI panels. Color is a
    /// struct, so these fields are copies; later changes to the sources show only after another
    /// call.
    /// </summary>
    public void resetMenuColors() {
        generalColor = TileMap.GetComponent<Structures>().structure[0].generalUniform;
        scienceColor = TileMap.GetComponent<Structures>().structure[0].scienceUniform;
        systemsColor = TileMap.GetComponent<Structures>().structure[0].systemsUniform;
        engineerColor = TileMap.GetComponent<Structures>().structure[0].engineerUniform;
        militaryColor = TileMap.GetComponent<Structures>().structure[0].militaryUniform;
        captainColor = TileMap.GetComponent<Structures>().structure[0].captainUniform;
        statsAgilityColor = Manager.GetComponent<ManagerMenu>().statsAgilityColor;
        statsEnduranceColor = Manager.GetComponent<ManagerMenu>().statsEnduranceColor;
        statsEngineeringColor = Manager.GetComponent<ManagerMenu>().statsEngineeringColor;
        statsIntelligenceColor = Manager.GetComponent<ManagerMenu>().statsIntelligenceColor;
        statsCombatColor = Manager.GetComponent<ManagerMenu>().statsCombatColor;
        reactorColor = TileMap.GetComponent<Structures>().structure[0].structureReactorModeColor;
        cpuColor = TileMap.GetComponent<Structures>().structure[0].structureCPUModeColor;
        updateUIPanelsColors();
    }

    /// <summary>
    /// Starts picking a bed or a work spot for the first selected crew member. Closing the menu and
    /// highlighting go through the DetectionPanel's instance, while the flags, the crew and the
    /// pointer fields read here belong to this instance; clickAction calls this on the
    /// DetectionPanel, where both are the same. The menu closes without touching existing markers,
    /// then matching structures are highlighted through addStructure.
    /// </summary>
    public void selectLine() {
        DetectionPanel.GetComponent<MouseUI> ().hideSelectedMenu (false, false, "selectLine()");
        // Work is checked first if both flags are set. Untrained crew match none of the job
        // branches, so no workstation is highlighted for them.
        if (selectingWork == true) {
            //highlight work structure

            if (selectedCrew [0].GetComponent<AI> ().aiType == "Science") {
                foreach (Vector2 vector2 in TileMap.GetComponent<Structures> ().structure [0].SplantList) {
                    DetectionPanel.GetComponent<MouseUI> ().addStructure ((int)vector2.x, (int)vector2.y, "selecting work");
                }
                foreach (Vector2 vector2 in TileMap.GetComponent<Structures> ().structure [0].MplantList) {
                    DetectionPanel.GetComponent<MouseUI> ().addStructure ((int)vector2.x, (int)vector2.y, "selecting work");
                }
                foreach (Vector2 vector2 in TileMap.GetComponent<Structures> ().structure [0].LplantList) {
                    DetectionPanel.GetComponent<MouseUI> ().addStructure ((int)vector2.x, (int)vector2.y, "selecting work");
                }
                foreach (Vector2 vector2 in TileMap.GetComponent<Structures> ().structure [0].researchConsoleList) {
                    DetectionPanel.GetComponent<MouseUI> ().addStructure ((int)vector2.x, (int)vector2.y, "selecting work");
                }
            } else if (selectedCrew [0].GetComponent<AI> ().aiType == "Engineer") {
                foreach (Vector2 vector2 in TileMap.GetComponent<Structures> ().structure [0].MiniengineList) {
                    DetectionPanel.GetComponent<MouseUI> ().addStructure ((int)vector2.x, (int)vector2.y, "selecting work");
                }
                foreach (Vector2 vector2 in TileMap.GetComponent<Structures> ().structure [0].SengineList) {
                    DetectionPanel.GetComponent<MouseUI> ().addStructure ((int)vector2.x, (int)vector2.y, "selecting work");
                }
                foreach (Vector2 vector2 in TileMap.GetComponent<Structures> ().structure [0].MengineList) {
                    DetectionPanel.GetComponent<MouseUI> ().addStructure ((int)vector2.x, (int)vector2.y, "selecting work");
                }
                foreach (Vector2 vector2 in TileMap.GetComponent<Structures> ().structure [0].LengineList) {
                    DetectionPanel.GetComponent<MouseUI> ().addStructure ((int)vector2.x, (int)vector2.y, "selecting work");
                }
            } else if (selectedCrew [0].GetComponent<AI> ().aiType == "Captain") {
                foreach (Vector2 vector2 in TileMap.GetComponent<Structures> ().structure [0].captainsChairList) {
                    DetectionPanel.GetComponent<MouseUI> ().addStructure ((int)vector2.x, (int)vector2.y, "selecting work");
                }
            } else if (selectedCrew [0].GetComponent<AI> ().aiType == "Systems") {
                foreach (Vector2 vector2 in TileMap.GetComponent<Structures> ().structure [0].navigationConsoleList) {
                    DetectionPanel.GetComponent<MouseUI> ().addStructure ((int)vector2.x, (int)vector2.y, "selecting work");
                }
                foreach (Vector2 vector2 in TileMap.GetComponent<Structures> ().structure [0].radarConsoleList) {
                    DetectionPanel.GetComponent<MouseUI> ().addStructure ((int)vector2.x, (int)vector2.y, "selecting work");
                }
                foreach (Vector2 vector2 in TileMap.GetComponent<Structures> ().structure [0].communicationsConsoleList) {
                    DetectionPanel.GetComponent<MouseUI> ().addStructure ((int)vector2.x, (int)vector2.y, "selecting work");
                }
                foreach (Vector2 vector2 in TileMap.GetComponent<Structures> ().structure [0].heatConsoleList) {
                    DetectionPanel.GetComponent<MouseUI> ().addStructure ((int)vector2.x, (int)vector2.y, "selecting work");
                }
            } else if (selectedCrew [0].GetComponent<AI> ().aiType == "Military") {
                foreach (Vector2 vector2 in TileMap.GetComponent<Structures> ().structure [0].targetingConsoleList) {
                    DetectionPanel.GetComponent<MouseUI> ().addStructure ((int)vector2.x, (int)vector2.y, "selecting work");
                }
                foreach (Vector2 vector2 in TileMap.GetComponent<Structures> ().structure [0].shieldConsoleList) {
                    DetectionPanel.GetComponent<MouseUI> ().addStructure ((int)vector2.x, (int)vector2.y, "selecting work");
                }
                foreach (Vector2 vector2 in TileMap.GetComponent<Structures> ().structure [0].armorConsoleList) {
                    DetectionPanel.GetComponent<MouseUI> ().addStructure ((int)vector2.x, (int)vector2.y, "selecting work");
                }
                foreach (Vector2 vector2 in TileMap.GetComponent<Structures> ().structure [0].miningConsoleList) {
                    DetectionPanel.GetComponent<MouseUI> ().addStructure ((int)vector2.x, (int)vector2.y, "selecting work");
                }
            }
        } else if (selectingBed == true) {
            //highlight bed structures
            foreach (Vector2 bedCoords in TileMap.GetComponent<Structures>().structure[0].bedList) {
                DetectionPanel.GetComponent<MouseUI> ().addStructure ((int)bedCoords.x, (int)bedCoords.y, "selecting beds");
            }
        }

        PoolingSystem _PS = PoolingSystem.Instance;
        if (crewSelectLineRect == null) {
            // The pointer line starts where the camera ray through the mouse begins, and the spot
            // at lineTarget, both under selectionIconParent. Each is created only while its field
            // is null, so repeated calls do not stack duplicates; reassignBed and reassignWork
            // return them to the pool.
            crewSelectLineRect = _PS.InstantiateAPS("MenuCrewBedLine", Camera.main.ScreenPointToRay(Input.mousePosition).GetPoint(0), selectionMenu.transform.rotation, selectionIconParent).GetComponent<RectTransform>();
            crewSelectLineRect.name = "crewSelectLine";
        }

        if (crewSelectLineSpot == null) {
            crewSelectLineSpot = _PS.InstantiateAPS("MenuCrewBedSpot", lineTarget, selectionIconParent.transform.rotation, selectionIconParent);
            crewSelectLineSpot.name = "crewSelectLineSpot";
        }
    }

    /// <summary>
    /// Commits a bed choice at the clicked tile for the first selected crew member. The pointer
    /// line and spot go back to the pool and picking mode ends, then x and y are replaced with
    /// coordinates from the structure's first part, so the bed is handled through that part
    /// whichever tile was clicked. When checkBed returns false, the bed's parts take the mode for
    /// the crew member's type, 1 for Untrained up to 6 for Captain as the bed buttons use, and 0
    /// for any other type.
    /// </summary>
    void reassignBed(int x, int y) {
        crewSelectLineRect.gameObject.DestroyAPS();
        crewSelectLineSpot.DestroyAPS();
        stopAssigningBedWork();
        hittingObjectOfInterest = false;
        x = (int)TileMap.GetComponent<Tiles>().tiles[x, y].structureParts[0].x;
        y = (int)TileMap.GetComponent<Tiles>().tiles[x, y].structureParts[0].y;

        if (selectedCrew[0].GetComponent<AI>().checkBed(x, y) == false) { 
            string type = selectedCrew[0].GetComponent<AI>().aiType;
            int intType = 0;
            if (type == "Untrained") {
                intType = 1;
            }
            else if (type == "Science") {
                intType = 2;
            }
            else if (type == "Systems") {
                intType = 3;
            }
            else if (type == "Engineer") {
                intType = 4;
            }
            else if (type == "Military") {
                intType = 5;
            }
            else if (type == "Captain") {
                intType = 6;
            }
            foreach (Vector3 structurePart in TileMap.GetComponent<Tiles>().tiles[x, y].structureParts) {
                TileMap.GetComponent<Tiles>().tiles[(int)structurePart.x, (int)structurePart.y].structureMode = intType;
                TileMap.GetComponent<Tiles>().updateTexture((int)structurePart.x, (int)structurePart.y, false, "update bed");
            }
            TileMap.GetComponent<Tiles>().updateTileMesh("Structure");
        }
        

        // A crew member asleep or on the way to bed is reset to idle before the bed changes.
        if (selectedCrew[0].GetComponent<AI>().aiTask == "Sleeping" || selectedCrew[0].GetComponent<AI>().aiTask == "HeadingToBed") {
            selectedCrew[0].GetComponent<AI>().resetToIdle("reassignbed");
        }//need the crew to go to bed now
        // The old claim is cleared before the new location is stored and the new bed claimed.
        selectedCrew[0].GetComponent<AI>().clearBed();
        selectedCrew[0].GetComponent<AI>().myBedLocation = new Vector2(x, y);
        selectedCrew[0].GetComponent<AI>().claimBed(x, y);
        // A crew member still heading to bed after the reset is retargeted to the tile next to the
        // new bed that pickBestBedAdjacent returns.
        if (selectedCrew[0].GetComponent<AI>().aiTask == "HeadingToBed") {
            selectedCrew[0].GetComponent<AI>().myCurrentTarget = selectedCrew[0].GetComponent<AI>().pickBestBedAdjacent(x, y);
        }
		//We need to start the line
		drawLineToBed(x, y);
        Manager.GetComponent<ManagerAudio>().playSoundMouseSuccessButton();
    }

	/// <summary>
	/// Commits a workstation choice. As with beds, the pointer is removed, picking mode ends and
	/// the coordinates move to the structure's first part. A workstation tile holds one worker
	/// reference: if it is already assigned, every crew member whose uniqueID matches
	/// myAssignedWorkerReference has clearAssignedWorkstation called before the tile is given to
	/// the selected crew member.
	/// </summary>
	void reassignWork(int x, int y) {
        crewSelectLineRect.gameObject.DestroyAPS();
        crewSelectLineSpot.DestroyAPS();
        stopAssigningBedWork();
        hittingObjectOfInterest = false;
        x = (int)TileMap.GetComponent<Tiles>().tiles[x, y].structureParts[0].x;
        y = (int)TileMap.GetComponent<Tiles>().tiles[x, y].structureParts[0].y;
        if (TileMap.GetComponent<Tiles>().tiles[x, y].isAssignedToWorker == true) {
            foreach (GameObject myCrewMember in TileMap.GetComponent<Crew>().crewList) {
                if (myCrewMember.GetComponent<AI>().uniqueID == TileMap.GetComponent<Tiles>().tiles[x, y].myAssignedWorkerReference) {
                    myCrewMember.GetComponent<AI>().clearAssignedWorkstation();
                }
            }
        }
        // The tile's assignment fields and the crew member's own workstation are both set, so each
        // side points at the other.
        TileMap.GetComponent<Tiles>().tiles[x, y].isAssignedToWorker = true;
        TileMap.GetComponent<Tiles>().tiles[x, y].myAssignedWorkerReference = selectedCrew[0].GetComponent<AI>().uniqueID;
        selectedCrew[0].GetComponent<AI>().takeAssignedWorkstation(x, y);
		drawLineToWork(x, y);
        Manager.GetComponent<ManagerAudio>().playSoundMouseSuccessButton();
    }
    
	/// <summary>
	/// Places the bed marker at the bed's center, computed from the structure's first part when it
	/// has several and from the tile itself otherwise. The line and spot are created once and then
	/// reused while their fields stay non-null. The spot moves to the new center on every call,
	/// while the line's position is set only when it is created.
	/// </summary>
	void drawLineToBed(int lineX, int lineY){
		highlightStructure = true;
        if(TileMap.GetComponent<Tiles>().tiles[lineX, lineY].structureParts.Count > 1){
			crewBed = Manager.GetComponent<ManagerParticles>().getCenterVectorOfStructure((int)TileMap.GetComponent<Tiles>().tiles[lineX, lineY].structureParts[0].x, 
				(int)TileMap.GetComponent<Tiles>().tiles[lineX, lineY].structureParts[0].y, TileMap);
		} else {
			crewBed = Manager.GetComponent<ManagerParticles>().getCenterVectorOfStructure(lineX, lineY, TileMap);
		}
		// The height is fixed at 0.01 whatever getCenterVectorOfStructure returns for y.
		crewBed = new Vector3(crewBed.x, 0.01f, crewBed.z);
		
		PoolingSystem _PS = PoolingSystem.Instance;
		
		if (crewBedLineRect == null) {
			crewBedLineRect = _PS.InstantiateAPS("MenuCrewBedLine", crewBed, selectionMenu.transform.rotation, selectionIconParent).GetComponent<RectTransform>();
            crewBedLineRect.GetComponent<Image>().color = menuPrimary;
            crewBedLineRect.name = "crewBedLineRect";
        }
        
		if (crewBedLineSpot == null) {
			crewBedLineSpot = _PS.InstantiateAPS("MenuCrewBedSpot", crewBed, selectionIconParent.transform.rotation, selectionIconParent);
            crewBedLineSpot.GetComponent<Image>().color = menuPrimary;
            crewBedLineSpot.name = "crewBedLineSpot";
        }
        crewBedLineSpot.transform.position = crewBed;
    }

	/// <summary>
	/// Does for the assigned workstation what drawLineToBed does for the bed, using crewWork and
	/// the work line fields, which hideSelectedMenu removes when hideWorkLine is true.
	/// </summary>
	void drawLineToWork(int lineX, int lineY){ 
		highlightStructure = true;
        if(TileMap.GetComponent<Tiles>().tiles[lineX, lineY].structureParts.Count > 1){
			crewWork = Manager.GetComponent<ManagerParticles>().getCenterVectorOfStructure((int)TileMap.GetComponent<Tiles>().tiles[lineX, lineY].structureParts[0].x, 
                (int)TileMap.GetComponent<Tiles>().tiles[lineX, lineY].structureParts[0].y, TileMap);
		} else {
			crewWork = Manager.GetComponent<ManagerParticles>().getCenterVectorOfStructure(lineX, lineY, TileMap);
		}
		crewWork = new Vector3(crewWork.x, 0.01f, crewWork.z);
		
		PoolingSystem _PS = PoolingSystem.Instance;
		
		if (crewWorkLineRect == null) {
			crewWorkLineRect = _PS.InstantiateAPS("MenuCrewBedLine", crewWork, selectionMenu.transform.rotation, selectionIconParent).GetComponent<RectTransform>();
            crewWorkLineRect.GetComponent<Image>().color = menuPrimary;
            crewWorkLineRect.name = "crewWorkLineRect";
        }

		if (crewWorkLineSpot == null) {
			crewWorkLineSpot = _PS.InstantiateAPS("MenuCrewBedSpot", crewWork, selectionIconParent.transform.rotation, selectionIconParent);
            crewWorkLineSpot.GetComponent<Image>().color = menuPrimary;
            crewWorkLineSpot.name = "crewWorkLineSpot";
        }
        crewWorkLineSpot.transform.position = crewWork;
    }

	/// <summary>
	/// Sets isWorkable on each selected tile and refreshes its structure panel. Only the selected
	/// coordinates are written, not the other parts in structureParts. The menu is not closed here;
	/// clickAction closes it after the call.
	/// </summary>
	public void toggleWork(bool enable){
        if (selectedStructures.Count > 0) {
            foreach (Vector3 structureXY in selectedStructures) {
                TileMap.GetComponent<Tiles>().tiles[(int)structureXY.x, (int)structureXY.y].isWorkable = enable;
                TileMap.GetComponent<Tiles>().updateStructurePanel((int)structureXY.x, (int)structureXY.y, TileMap, "toggle work");
            }
        }
    }

    /// <summary>
    /// Fills the selection menu with one of each input template and a set of option controls. Each
    /// input's text is emptied and its field colored with the Manager instance's menuSecondary, and
    /// each input background except the ship rename entry's is set to grey.
    /// </summary>
    public void debugRename () {
        PoolingSystem _PS = PoolingSystem.Instance;
        GameObject spawn = _PS.InstantiateAPS("MenuInput", selectionMenu.transform.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
        spawn.name = "CrewRename";
        spawn.GetComponent<Image>().color = Color.grey;
        spawn.transform.GetChild(0).GetComponent<InputField>().text = string.Empty;
        spawn.transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<MouseUI>().menuSecondary;
        spawn = _PS.InstantiateAPS("MenuInputSingleChar", selectionMenu.transform.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
        spawn.GetComponent<Image>().color = Color.grey;
        spawn.transform.GetChild(0).GetComponent<InputField>().text = string.Empty;
        spawn.transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<MouseUI>().menuSecondary;
        spawn = _PS.InstantiateAPS("MenuInputShip", selectionMenu.transform.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
        spawn.GetComponent<Image>().color = Color.grey;
        spawn.transform.GetChild(0).GetComponent<InputField>().text = string.Empty;
        spawn.transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<MouseUI>().menuSecondary;
        spawn = _PS.InstantiateAPS("MainMenuRenameShip", selectionMenu.transform.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
        spawn.transform.GetChild(0).GetComponent<InputField>().text = string.Empty;
        spawn.transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<MouseUI>().menuSecondary;

        //debug sections
        debugSpawnButton("MainMenuCrewSetup", 1);
        debugSpawnButton("MainMenuKeyRebindParent", 1);
        debugSpawnButton("MainMenuKeyRebind", 20);
        debugSpawnButton("MainMenuLanguageRebind", 1);
        debugSpawnButton("MainMenuVideoOptionsParent", 1);
        debugSpawnButton("MainMenuSlider", 2);
    }

    /// <summary>
    /// Spawns count + 1 copies of the template into the menu: one before the loop and count inside
    /// it. A count of 1 gives two entries, and 20 gives 21.
    /// </summary>
    void debugSpawnButton (string type, int count) {
        PoolingSystem _PS = PoolingSystem.Instance;
        GameObject spawn = _PS.InstantiateAPS(type, selectionMenu.transform.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
        for (int i = 0; i <= count - 1; i++) {
            spawn = _PS.InstantiateAPS(type, selectionMenu.transform.position, selectionMenu.transform.rotation, selectionMenu.gameObject);
        }
        spawn.transform.position = spawn.transform.position;
    }
    /// <summary>
    /// Tests whether a world position lies over the tile map: x in (0, size_x] and z in (0,
    /// size_y], where world z stands for tile y. The edges at 0 are excluded and the far edges
    /// included, so (0, 0, 5) is false and (size_x, 0, 1) is true.
    /// </summary>
    bool v3overTileMap (Vector3 pos) {
        if (pos.x > 0.0f && pos.x <= TileMap.GetComponent<Tiles>().size_x && pos.z > 0.0f && pos.z <= TileMap.GetComponent<Tiles>().size_y) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Runs the action of a clicked button; a Button's onClick reaches it through clickUI. A
    /// context menu button sits under the menu entry that carries the action's name (as
    /// getToolTipTitle reads it); any other button carries the name itself. Menu actions work on
    /// the DetectionPanel's selection and do what the hotkey shown on the entry does. The job
    /// panel's up and down buttons retrain one crew member from or to General (Untrained).
    /// </summary>
    public void clickAction() {
        // clearMenuItems renames pooled entries to "null", which matches no branch below, so a
        // returned entry does nothing.
        string action = gameObject.name;
        if (isSelectionPanel) {
            action = transform.parent.name;
        }
        // Every action reads and closes the DetectionPanel's selection, since this instance may be
        // a button on the menu.
        MouseUI selection = DetectionPanel.GetComponent<MouseUI>();

        // crew
        if (action == "SetCrewManual") {
            // Each selected crew member is switched to manual, given a manual move to its current
            // position, and marked with a white click ring there.
            foreach (GameObject crewMember in selection.selectedCrew) {
                crewMember.GetComponent<AI>().isManual = true;
                crewMember.GetComponent<AI>().manualMove(crewMember.transform.position, false);
                Manager.GetComponent<ManagerParticles>().startParticleRemotely("ClickRing", crewMember.transform.position, 0, Color.white, 1f, MiscParticles);
            }
            selection.hideSelectedMenu(true, true, "menu manual");
        } else if (action == "SetCrewAuto") {
            foreach (GameObject crewMember in selection.selectedCrew) {
                // Only crew members already in manual mode are released.
                if (crewMember.GetComponent<AI>().isManual) {
                    crewMember.GetComponent<AI>().releaseManualControl();
                }
            }
            selection.hideSelectedMenu(true, true, "menu auto");
        } else if (action == "AssignWork") {
            selection.selectingWork = true;
            selection.selectLine();
        } else if (action == "AssignBed") {
            selection.selectingBed = true;
            selection.selectLine();
        } else if (action == "ClearAssignedWork") {
            // Single-crew actions use only the first selected crew member.
            selection.selectedCrew[0].GetComponent<AI>().clearAssignedWorkstation();
            selection.hideSelectedMenu(true, true, "menu clear work");
        } else if (action == "CrewSleep") {
            selection.selectedCrew[0].GetComponent<AI>().headToBed();
            selection.hideSelectedMenu(true, true, "menu sleep");
        } else if (action == "CrewEat") {
            selection.selectedCrew[0].GetComponent<AI>().headToFood();
            selection.hideSelectedMenu(true, true, "menu eat");
        } else if (action == "CrewDrink") {
            selection.selectedCrew[0].GetComponent<AI>().headToWater();
            selection.hideSelectedMenu(true, true, "menu drink");
        } else if (action == "CrewButtonGeneral") {
            // The General button maps to the "Untrained" type.
            selection.updateCrewSelection("Untrained");
        } else if (action == "CrewButtonScience" || action == "CrewButtonSystems" || action == "CrewButtonEngineer" || action == "CrewButtonMilitary" || action == "CrewButtonCaptain") {
            // The entry names end in the aiType they give, e.g. CrewButtonScience gives Science.
            selection.updateCrewSelection(action.Substring(10));
        } else if (action == "CrewKill") {
            // The body stays on board as trash for the crew to carry out.
            selection.selectedCrew[0].GetComponent<AI>().die(true);
            selection.hideSelectedMenu(true, true, "menu kill");
        }

        // job panel: one crew member changes between General and the job
        else if (action == "Science up" || action == "Systems up" || action == "Engineer up" || action == "Military up" || action == "Captain up" ||
                 action == "Science down" || action == "Systems down" || action == "Engineer down" || action == "Military down" || action == "Captain down") {
            // Example: "Military down" splits into "Military" and "down", so the first living
            // Military member becomes Untrained; "Military up" turns the first living Untrained
            // member into Military.
            string job = action.Split(' ')[0];
            string fromType = "Untrained";
            string toType = job;
            if (action.Split(' ')[1] == "down") {
                fromType = job;
                toType = "Untrained";
            }
            // The break limits each click to one crew member. If no living member has fromType,
            // nothing changes but the click sound still plays; the menu stays open.
            foreach (GameObject crewMember in TileMap.GetComponent<Crew>().crewList) {
                if (crewMember.GetComponent<AI>().isDead == false && crewMember.GetComponent<AI>().aiType == fromType) {
                    crewMember.GetComponent<AI>().changeType(toType);
                    break;
                }
            }
            Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
        }

        // structures
        else if (action == "WeaponStopShooting") {
            selection.stopSelectedWeaponsShooting();
            selection.hideSelectedMenu(true, true, "menu stop shooting");
        } else if (action == "ButtonPowerEnable") {
            // As the power-on hotkey: one structure is checked for power, CPU and a path to the
            // ship core first; several are all switched on.
            if (selection.selectedStructures.Count == 1) {
                // A single structure is powered only if power, CPU and a path to the ship core all
                // check out; otherwise it stays off and the error sound plays.
                int x = (int)selection.selectedStructures[0].x;
                int y = (int)selection.selectedStructures[0].y;
                if (Manager.GetComponent<ManagerResources>().haveEnoughPower(TileMap.GetComponent<Tiles>().tiles[x, y].structureType, TileMap) &&
                    Manager.GetComponent<ManagerResources>().haveEnoughCPU(TileMap.GetComponent<Tiles>().tiles[x, y].structureType, TileMap) &&
                    TileMap.GetComponent<Structures>().isPathToShipCorePossible(x, y)) {
                    TileMap.GetComponent<Structures>().powerStructure(x, y, TileMap.GetComponent<Tiles>().tiles[x, y].structureType, true, "menu power on");
                    Manager.GetComponent<ManagerAudio>().playSoundMouseSuccessButton();
                } else {
                    Manager.GetComponent<ManagerAudio>().playSoundMouseErrorButton();
                }
            } else {
                // With more than one structure selected, or none, each one is powered without
                // those checks and the click sound plays in place of success or error.
                foreach (Vector2 structureXY in selection.selectedStructures) {
                    TileMap.GetComponent<Structures>().powerStructure((int)structureXY.x, (int)structureXY.y, TileMap.GetComponent<Tiles>().tiles[(int)structureXY.x, (int)structureXY.y].structureType, true, "menu power on");
                }
                Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
            }
            selection.hideSelectedMenu(true, true, "menu power on");
        } else if (action == "ButtonPowerDisable") {
            // Switching power off applies to every selected structure with no checks.
            foreach (Vector2 structureXY in selection.selectedStructures) {
                TileMap.GetComponent<Structures>().powerStructure((int)structureXY.x, (int)structureXY.y, TileMap.GetComponent<Tiles>().tiles[(int)structureXY.x, (int)structureXY.y].structureType, false, "menu power off");
            }
            Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
            selection.hideSelectedMenu(true, true, "menu power off");
        } else if (action == "ButtonWorkEnable" || action == "ButtonWorkDisable") {
            // The entry's name chooses the workable flag passed to toggleWork.
            selection.toggleWork(action == "ButtonWorkEnable");
            Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
            selection.hideSelectedMenu(true, true, "menu work");
        }

        // beds take the mode of the job they are kept for (1 General to 6 Captain), 0 for anyone
        else if (action == "BedButtonGeneral") {
            // updateBedSelection closes the menu itself, leaving existing markers shown.
            selection.updateBedSelection(1);
        } else if (action == "BedButtonScience") {
            selection.updateBedSelection(2);
        } else if (action == "BedButtonSystems") {
            selection.updateBedSelection(3);
        } else if (action == "BedButtonEngineer") {
            selection.updateBedSelection(4);
        } else if (action == "BedButtonMilitary") {
            selection.updateBedSelection(5);
        } else if (action == "BedButtonCaptain") {
            selection.updateBedSelection(6);
        } else if (action == "BedButtonClear") {
            selection.updateBedSelection(0);
        }

        // doors and airlocks, with the modes of their hotkeys
        else if (action == "DoorButtonUnlock") {
            // Doors use mode 1 for unlocked and mode 2 for locked.
            selection.updateDoorSelection(1);
        } else if (action == "DoorButtonLock") {
            selection.updateDoorSelection(2);
        } else if (action == "AirlockButtonUnlock") {
            selection.updateAirlockSelection(1);
        } else if (action == "AirlockButtonLock") {
            selection.updateAirlockSelection(2);
        } else if (action == "AirlockButtonOpen") {
            // Open (3) and Close (0) work as a pair through airlockCache in
            // updateAirlockSelection.
            selection.updateAirlockSelection(3);
        } else if (action == "AirlockButtonClose") {
            selection.updateAirlockSelection(0);
        }

        // cargo: the whole reserve of one resource is thrown out, freeing its cargo space
        else if (action == "ResourceDumpMetal") {
            // Each dump passes the current reserve negated as the change; a metal reserve of 40
            // sends −40.
            Manager.GetComponent<ManagerResources>().updateResourceReserves("Metal", -TileMap.GetComponent<Structures>().structure[0].reservesMetal, TileMap, "dump cargo");
            selection.hideSelectedMenu(true, true, "menu dump");
        } else if (action == "ResourceDumpSilicon") {
            Manager.GetComponent<ManagerResources>().updateResourceReserves("Silicon", -TileMap.GetComponent<Structures>().structure[0].reservesSilicon, TileMap, "dump cargo");
            selection.hideSelectedMenu(true, true, "menu dump");
        } else if (action == "ResourceDumpGold") {
            Manager.GetComponent<ManagerResources>().updateResourceReserves("Gold", -TileMap.GetComponent<Structures>().structure[0].reservesGold, TileMap, "dump cargo");
            selection.hideSelectedMenu(true, true, "menu dump");
        } else if (action == "ResourceDumpWater") {
            Manager.GetComponent<ManagerResources>().updateResourceReserves("Water", -TileMap.GetComponent<Structures>().structure[0].reservesWater, TileMap, "dump cargo");
            selection.hideSelectedMenu(true, true, "menu dump");
        } else if (action == "ResourceDumpFood") {
            Manager.GetComponent<ManagerResources>().updateResourceReserves("Food", -TileMap.GetComponent<Structures>().structure[0].reservesFood, TileMap, "dump cargo");
            selection.hideSelectedMenu(true, true, "menu dump");
        }

        // navigation console: steer to the next asteroid field or ship now, unless one is here
        else if (action == "NavigationCourseAsteroid") {
            // While asteroids remain to spawn, a field counts as present, so only a notification
            // appears and the timer is left alone.
            if (Manager.GetComponent<ManagerEncounters>().numberOfRemainingAsteroidsToSpawn > 0) {
                Manager.GetComponent<ManagerParticles>().createCrewNotification("CourseAsteroidPresent");
            } else {
                // The next asteroid field's time is set to the current level time.
                TileMap.GetComponent<Structures>().structure[0].timeUntilNextAsteroidField = Time.timeSinceLevelLoad;
                Manager.GetComponent<ManagerParticles>().createCrewNotification("CourseAsteroid");
            }
            selection.hideSelectedMenu(true, true, "menu course");
        } else if (action == "NavigationCourseShip") {
            // An enemy ship that is active or still warping in counts as present.
            if (Manager.GetComponent<ManagerEncounters>().enemyShipActive || Manager.GetComponent<ManagerEncounters>().enemyShipWarping) {
                Manager.GetComponent<ManagerParticles>().createCrewNotification("CourseShipPresent");
            } else {
                TileMap.GetComponent<Structures>().structure[0].timeUntilNextEncounter = Time.timeSinceLevelLoad;
                Manager.GetComponent<ManagerParticles>().createCrewNotification("CourseShip");
            }
            selection.hideSelectedMenu(true, true, "menu course");
        }

        // research console: the entry names end in the research type, e.g. ResearchButtonUtility
        else if (action.Length > 14 && action.Substring(0, 14) == "ResearchButton") {
            // "ResearchButton" is 14 characters, and the Length > 14 test guarantees a non-empty
            // suffix. Example: ResearchButtonUtility sets researchType to "Utility", then the
            // Manager's research panel is refreshed.
            TileMap.GetComponent<Structures>().structure[0].researchType = action.Substring(14);
            Manager.GetComponent<MouseUI>().updateResearchPanel();
            Manager.GetComponent<ManagerAudio>().playSoundMouseSuccessButton();
            selection.hideSelectedMenu(true, true, "menu research");
        }
    }
}
