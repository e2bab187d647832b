/*
 * Keeps the game's on-screen panels in step with ship state and with how many rows each list panel
 * holds. Toggle indicators and the research panel read their values from the first entry of the
 * Structures component's structure list. The crew, task, structure and notification panels each
 * size their LayoutElements to their visible rows, up to a per-panel cap. Notification rows are
 * taken from and returned to PoolingSystem, and each change is followed by a resize of the
 * notification panel. The panel references are fields that are filled on first use, so
 * panelNotification and panelResearch must already be set when the methods that read them run.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public partial class MouseUI: MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Mirrors four ship-wide flags onto indicator images. For each toggle button, child 1 is the
    /// indicator: white when the flag is true, Color.clear when false. The image stays in place and
    /// only becomes invisible.
    /// </summary>
    public void checkShipActionStatus ()
    {
        // Each branch looks up its button by exact scene object name with GameObject.Find on every
        // call. If a button is renamed, Find returns null and the chained transform access throws.
        if (TileMap.GetComponent<Structures>().structure[0].redAlert == true)
        {
            GameObject.Find("Battle stations").transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = Color.white;
        }
        else
        {
            GameObject.Find("Battle stations").transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = Color.clear;
        }

        if (TileMap.GetComponent<Structures>().structure[0].greyAlert == true)
        {
            GameObject.Find("AllAboard").transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = Color.white;
        }
        else
        {
            GameObject.Find("AllAboard").transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = Color.clear;
        }

        if (TileMap.GetComponent<Structures>().structure[0].blackAlert == true)
        {
            GameObject.Find("Evacuate").transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = Color.white;
        }
        else
        {
            GameObject.Find("Evacuate").transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = Color.clear;
        }

        // The alarm audio is refreshed once per call. This happens after the three alert
        // indicators are set and before the auto-target indicator.
        Manager.GetComponent<ManagerAudio>().updateAlarmLoop();

        if (TileMap.GetComponent<Structures>().structure[0].autoTarget == true)
        {
            GameObject.Find("Auto target").transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = Color.white;
        }
        else
        {
            GameObject.Find("Auto target").transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = Color.clear;
        }
    }

    /// <summary>
    /// Sizes the crew list's scroll area. The row container sits at child 1 → child 0 → child 0.
    /// Above the cap, the height is frozen at the cap, and the header and area use one set of fixed
    /// widths. Otherwise the height fits the active rows, using a second set of widths. Keep each
    /// branch's three widths consistent with the other branch.
    /// </summary>
    public void updateCrewPanelHeight (string source) 
    {
        // The panel is located once by name and cached in panelCrew, so later calls skip the scene
        // search.
        if (panelCrew == null)
        {
            panelCrew = GameObject.Find("Crew panel");
        }

        // childCount includes inactive rows, but the other branch counts only active ones. For
        // example, with a cap of 5 and 7 rows of which 2 are active, the height is still set for 5
        // rows.
        if (panelCrew.transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).childCount > crewPanelMaxCount)
        {
            // Rows are 20 px tall plus a 1 px margin. For example, a cap of 8 gives 8 * 20 + 1 =
            // 161.
            panelCrew.transform.GetChild(1).GetComponent<UnityEngine.UI.LayoutElement>().minHeight = crewPanelMaxCount * 20 + 1;
            panelCrew.transform.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.LayoutElement>().minWidth = 377;
            panelCrew.transform.GetChild(1).GetComponent<UnityEngine.UI.LayoutElement>().minWidth = 394;
            panelCrew.transform.GetChild(1).GetChild(0).GetComponent<UnityEngine.UI.LayoutElement>().minWidth = 372;
        }
        else
        {
            // The count lives in a field that persists between calls, so it is zeroed before each
            // recount.
            crewPanelChildCount = 0;
            foreach (Transform child in panelCrew.transform.GetChild(1).transform.GetChild(0).transform.GetChild(0))
            {
                if (child.gameObject.activeSelf == true)
                {
                    crewPanelChildCount += 1;
                }
            }
            // Zero or one active rows both become 1, so an empty panel keeps one row of height (21
            // px) and does not collapse.
            if (crewPanelChildCount < 2)
            {
                crewPanelChildCount = 1;
            }
            panelCrew.transform.GetChild(1).GetComponent<UnityEngine.UI.LayoutElement>().minHeight = crewPanelChildCount * 20 + 1;
            panelCrew.transform.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.LayoutElement>().minWidth = 364;
            panelCrew.transform.GetChild(1).GetComponent<UnityEngine.UI.LayoutElement>().minWidth = 380;
            panelCrew.transform.GetChild(1).GetChild(0).GetComponent<UnityEngine.UI.LayoutElement>().minWidth = 380;
        }
    }

    /// <summary>
    /// Follows the same capped/fitted scheme as the crew panel, with 18 px rows and its own widths.
    /// For example, 4 active rows give 4 * 18 + 1 = 73. It also toggles the width of element 5
    /// under child 2.
    /// </summary>
    public void updateTaskPanelHeight (string source) 
    {
        if (panelTasks == null)
        {
            panelTasks = GameObject.Find("Task panel");
        }

        if (panelTasks.transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).childCount > taskPanelMaxCount)
        {
            panelTasks.transform.GetChild(1).GetComponent<UnityEngine.UI.LayoutElement>().minHeight = taskPanelMaxCount * 18 + 1;
            panelTasks.transform.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.LayoutElement>().minWidth = 281;
            panelTasks.transform.GetChild(1).GetComponent<UnityEngine.UI.LayoutElement>().minWidth = 297;
            panelTasks.transform.GetChild(1).GetChild(0).GetComponent<UnityEngine.UI.LayoutElement>().minWidth = 276;
            // Element 5 of child 2 is given 11 px in the capped state. The other branch sets both
            // of its widths to 0.
            panelTasks.transform.GetChild(2).GetChild(5).GetComponent<UnityEngine.UI.LayoutElement>().minWidth = 11;
            panelTasks.transform.GetChild(2).GetChild(5).GetComponent<UnityEngine.UI.LayoutElement>().preferredWidth = 11;
        }
        else
        {
            taskPanelChildCount = 0;
            foreach (Transform child in panelTasks.transform.GetChild(1).transform.GetChild(0).transform.GetChild(0))
            {
                if (child.gameObject.activeSelf == true)
                {
                    taskPanelChildCount += 1;
                }
            }
            // Clamps zero or one active task row to a single row, so the minimum height is 19 px.
            if (taskPanelChildCount < 2)
            {
                taskPanelChildCount = 1;
            }
            panelTasks.transform.GetChild(1).GetComponent<UnityEngine.UI.LayoutElement>().minHeight = taskPanelChildCount * 18 + 1;
            panelTasks.transform.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.LayoutElement>().minWidth = 269;
            panelTasks.transform.GetChild(1).GetComponent<UnityEngine.UI.LayoutElement>().minWidth = 284;
            panelTasks.transform.GetChild(1).GetChild(0).GetComponent<UnityEngine.UI.LayoutElement>().minWidth = 284;
            // Setting both min and preferred width to 0 collapses this element whenever the list
            // fits without the cap.
            panelTasks.transform.GetChild(2).GetChild(5).GetComponent<UnityEngine.UI.LayoutElement>().minWidth = 0;
            panelTasks.transform.GetChild(2).GetChild(5).GetComponent<UnityEngine.UI.LayoutElement>().preferredWidth = 0;
        }
    }

    /// <summary>
    /// Uses the same scheme with 19 px rows and the same widths as the task panel, but has no extra
    /// element to toggle. For example, 3 active rows give 58.
    /// </summary>
    public void updateStructurePanelHeight (string source) 
    {
        if (panelStructures == null)
        {
            panelStructures = GameObject.Find("Structure panel");
        }

        if (panelStructures.transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).childCount > structurePanelMaxCount)
        {
            panelStructures.transform.GetChild(1).GetComponent<UnityEngine.UI.LayoutElement>().minHeight = structurePanelMaxCount * 19 + 1;
            panelStructures.transform.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.LayoutElement>().minWidth = 281;
            panelStructures.transform.GetChild(1).GetComponent<UnityEngine.UI.LayoutElement>().minWidth = 297;
            panelStructures.transform.GetChild(1).GetChild(0).GetComponent<UnityEngine.UI.LayoutElement>().minWidth = 276;
        }
        else
        {
            // Resets the count, which is kept in a field between calls.
            structurePanelChildCount = 0;
            foreach (Transform child in panelStructures.transform.GetChild(1).transform.GetChild(0).transform.GetChild(0))
            {
                if (child.gameObject.activeSelf == true)
                {
                    structurePanelChildCount += 1;
                }
            }
            // Keeps at least one row of height (20 px) when nothing is active.
            if (structurePanelChildCount < 2)
            {
                structurePanelChildCount = 1;
            }
            panelStructures.transform.GetChild(1).GetComponent<UnityEngine.UI.LayoutElement>().minHeight = structurePanelChildCount * 19 + 1;
            panelStructures.transform.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.LayoutElement>().minWidth = 269;
            panelStructures.transform.GetChild(1).GetComponent<UnityEngine.UI.LayoutElement>().minWidth = 284;
            panelStructures.transform.GetChild(1).GetChild(0).GetComponent<UnityEngine.UI.LayoutElement>().minWidth = 284;
        }
    }

    /// <summary>
    /// Uses the same scheme, 19 px rows and widths as the structure panel. Notification rows are
    /// added by createNotificationPanelInfo and removed by clearNotificationPanel, and both call
    /// this method afterwards.
    /// </summary>
    public void updateNotificationPanelHeight(string source) 
    {
        if (panelNotification == null)
        {
            panelNotification = GameObject.Find("Notification panel");
        }

        // Counts inactive rows too, so a pooled row that is still parented here would push the
        // panel into the capped state.
        if (panelNotification.transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).childCount > notificationPanelMaxCount)
        {
            panelNotification.transform.GetChild(1).GetComponent<UnityEngine.UI.LayoutElement>().minHeight = notificationPanelMaxCount * 19 + 1;
            panelNotification.transform.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.LayoutElement>().minWidth = 281;
            panelNotification.transform.GetChild(1).GetComponent<UnityEngine.UI.LayoutElement>().minWidth = 297;
            panelNotification.transform.GetChild(1).GetChild(0).GetComponent<UnityEngine.UI.LayoutElement>().minWidth = 276;
        }
        else
        {
            notificationPanelChildCount = 0;
            foreach (Transform child in panelNotification.transform.GetChild(1).transform.GetChild(0).transform.GetChild(0))
            {
                if (child.gameObject.activeSelf == true)
                {
                    notificationPanelChildCount += 1;
                }
            }
            // Zero or one active notifications give a height of 20 px.
            if (notificationPanelChildCount < 2)
            {
                notificationPanelChildCount = 1;
            }
            panelNotification.transform.GetChild(1).GetComponent<UnityEngine.UI.LayoutElement>().minHeight = notificationPanelChildCount * 19 + 1;
            panelNotification.transform.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.LayoutElement>().minWidth = 269;
            panelNotification.transform.GetChild(1).GetComponent<UnityEngine.UI.LayoutElement>().minWidth = 284;
            panelNotification.transform.GetChild(1).GetChild(0).GetComponent<UnityEngine.UI.LayoutElement>().minWidth = 284;
        }
    }

    /// <summary>
    /// Spawns a notification row. A pooled "NotificationPanelInfo" object is placed inside the
    /// notification row container, given the text and icon, has its counter started, and then the
    /// panel is resized. panelNotification is read before the resize call, so it must already have
    /// been found.
    /// </summary>
    public void createNotificationPanelInfo(string text, int iconIndex)
    {
        PoolingSystem APS = PoolingSystem.Instance;
        // The container passed as the last argument is the same child 1 → child 0 → child 0 path
        // that the resize methods count.
        GameObject clone = APS.InstantiateAPS("NotificationPanelInfo", panelNotification.transform.position, panelNotification.transform.rotation, panelNotification.transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).gameObject);
        // Sibling index 0 makes the new row the first child, so it comes first in the container's
        // order.
        clone.transform.SetSiblingIndex(0);
        // The message text sits at child 1 → child 0 of the row.
        clone.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = text;
        clone.GetComponent<NotificationCounter>().startCounter();
        clone.GetComponent<NotificationCounter>().setImage(iconIndex);
        // The resize runs after the row is parented, so the new row is included in the count.
        updateNotificationPanelHeight("on creation of panel");
    }

    /// <summary>
    /// Removes a notification row. The reparenting happens first, which takes the row out of the
    /// counted container before the resize. Without it, a pooled but inactive row would still count
    /// toward childCount in the cap check.
    /// </summary>
    public void clearNotificationPanel(GameObject panel)
    {
        panel.transform.SetParent(MiscParticles.transform);
        // The row is returned to PoolingSystem only after it has left the notification container.
        panel.DestroyAPS();
        updateNotificationPanelHeight("on deletion of panel");
    }

    /// <summary>
    /// Refreshes the research panel from structure[0]. Children 2 to 6 are the Engineering,
    /// Utility, Operations, Weapons and Defences rows, in that order. Each row gets a highlight, a
    /// points label and a progress fill.
    /// </summary>
    public void updateResearchPanel()
    {
        // The type is matched by exact, case-sensitive string. A value that matches none of the
        // five names clears every highlight.
        researchTypeCache = TileMap.GetComponent<Structures>().structure[0].researchType;
        if (researchTypeCache == "Engineering")
        {
            // Only the active type's highlight image (child 0 → child 1 of its row) takes the
            // console mode colour, and the other four are set to clear.
            panelResearch.transform.GetChild(2).transform.GetChild(0).transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor;
        }
        else
        {
            panelResearch.transform.GetChild(2).transform.GetChild(0).transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = Color.clear;
        }

        if (researchTypeCache == "Utility")
        {
            panelResearch.transform.GetChild(3).transform.GetChild(0).transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor;
        }
        else
        {
            panelResearch.transform.GetChild(3).transform.GetChild(0).transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = Color.clear;
        }

        if (researchTypeCache == "Operations")
        {
            panelResearch.transform.GetChild(4).transform.GetChild(0).transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor;
        }
        else
        {
            panelResearch.transform.GetChild(4).transform.GetChild(0).transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = Color.clear;
        }

        if (researchTypeCache == "Weapons")
        {
            panelResearch.transform.GetChild(5).transform.GetChild(0).transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor;
        }
        else
        {
            panelResearch.transform.GetChild(5).transform.GetChild(0).transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = Color.clear;
        }

        if (researchTypeCache == "Defences")
        {
            panelResearch.transform.GetChild(6).transform.GetChild(0).transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor;
        }
        else
        {
            panelResearch.transform.GetChild(6).transform.GetChild(0).transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = Color.clear;
        }

        // Child 2 → child 0 of each row is the points label, written with the default ToString
        // formatting.
        panelResearch.transform.GetChild(2).transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = TileMap.GetComponent<Structures>().structure[0].researchEngineeringPoints.ToString();
        panelResearch.transform.GetChild(3).transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = TileMap.GetComponent<Structures>().structure[0].researchUtilityPoints.ToString();
        panelResearch.transform.GetChild(4).transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = TileMap.GetComponent<Structures>().structure[0].researchOperationsPoints.ToString();
        panelResearch.transform.GetChild(5).transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = TileMap.GetComponent<Structures>().structure[0].researchWeaponsPoints.ToString();
        panelResearch.transform.GetChild(6).transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = TileMap.GetComponent<Structures>().structure[0].researchDefencesPoints.ToString();

        // Child 1 → child 0 is the fill bar, set to progress / researchMax. For example, 25 / 100
        // = 0.25 shows a quarter-full bar. Unity's Image clamps fillAmount to the 0–1 range.
        panelResearch.transform.GetChild(2).transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount = TileMap.GetComponent<Structures>().structure[0].researchEngineering / researchMax;
        panelResearch.transform.GetChild(3).transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount = TileMap.GetComponent<Structures>().structure[0].researchUtility / researchMax;
        panelResearch.transform.GetChild(4).transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount = TileMap.GetComponent<Structures>().structure[0].researchOperations / researchMax;
        panelResearch.transform.GetChild(5).transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount = TileMap.GetComponent<Structures>().structure[0].researchWeapons / researchMax;
        panelResearch.transform.GetChild(6).transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount = TileMap.GetComponent<Structures>().structure[0].researchDefences / researchMax;
    }

    /// <summary>
    /// Handles a research unlock button on the button's own MouseUI instance. It uses this object's
    /// UnlockResearch item, the Manager's panel and audio, and the DetectionPanel's reserve. The
    /// research panel is refreshed before the item is added to unlockedResearch.
    /// </summary>
    public void processUnlockButton()
    {
        Manager.GetComponent<MouseUI>().updateResearchPanel();
        TileMap.GetComponent<Structures>().structure[0].unlockedResearch.Add(GetComponent<UnlockResearch>().researchItem);
        Manager.GetComponent<ManagerAudio>().playSoundMouseSuccessButton();

        // The tooltip is closed while the button is still active, before it goes back to the pool.
        exitToolTip();
        this.gameObject.DestroyAPS();
        // After pooling, the button is moved under the selected-menu reserve held by the
        // DetectionPanel's MouseUI.
        this.gameObject.transform.SetParent(DetectionPanel.GetComponent<MouseUI>().selectedMenuReserve.transform);
    }

    /// <summary>
    /// Walks the hierarchy depth first from button and calls exitToolTip on every object that has a
    /// MouseUI. Each child is handled in the loop and again as the root of its own recursive call,
    /// so exitToolTip must tolerate being called twice on the same object.
    /// </summary>
    public void clearAllChildrenToolTip (GameObject button)
    {
        MouseUI mouseUI;

        // A null button ends that branch at once, so a caller may pass an object that has already
        // been destroyed or never set.
        if (button == null)
        {
            return;
        }

        mouseUI = button.GetComponent<MouseUI>();

        if (mouseUI != null)
        {
            button.GetComponent<MouseUI>().exitToolTip ();
        }

        foreach (Transform child in button.transform) 
        {   
            mouseUI = child.GetComponent<MouseUI>();

            if (mouseUI != null)
            {
                child.GetComponent<MouseUI>().exitToolTip ();
            }

            clearAllChildrenToolTip (child.gameObject);
        }
    }

    /// <summary>
    /// Read-only accessors for the icon brightness, bar brightness and bar background values kept
    /// on this component.
    /// </summary>
    public float returnUIIconBrightness () {return iconBrightness;} 
    public float returnUIBarBrightness () {return barBrightness;} 
    public float returnUIBarBackground () {return barBackground;} 
}
