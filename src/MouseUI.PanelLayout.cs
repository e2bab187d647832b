/*
 * Lays out, recolors, hides and restores the screen-space HUD panels of the game UI. Panel
 * positions come from the canvas scale factor and each panel's RectTransform size, cached in
 * shared fields such as scale, uiWidth, uiHeight, headerHeight and spacer, which several methods
 * recompute before they use them. Hiding saves a panel's current position into its own field and
 * then moves the panel to panelHiddenPosition; showing writes those saved positions back. Full
 * layout resets wait one frame in a coroutine, and panels found off screen are put back at their
 * defaults using the same name strings that setPanelDefaultPosition switches on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public partial class MouseUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    /// <summary>
    /// Keeps the RGB of the two menu colors and sets only their alpha from panelTransparency, with
    /// headers 0.3 lower (transparency 0.8 gives panels alpha 0.8 and headers 0.5). It then paints
    /// every panel background, optionally the color panel's inner images, and the header icons.
    /// </summary>
    public void updatePanelBackgrounds(bool colorPanelColors) {
        menuTransparent = new Color(menuTransparent.r, menuTransparent.g, menuTransparent.b, Manager.GetComponent<ManagerOptions>().panelTransparency);
        menuHeaderTransparent = new Color(menuHeaderTransparent.r, menuHeaderTransparent.g, menuHeaderTransparent.b, Manager.GetComponent<ManagerOptions>().panelTransparency - 0.3f);

        panelResource.GetComponent<Image>().color = menuTransparent;
        panelCrew.GetComponent<Image>().color = menuTransparent;
        panelTasks.GetComponent<Image>().color = menuTransparent;
        panelStructures.GetComponent<Image>().color = menuTransparent;
        panelResearch.GetComponent<Image>().color = menuTransparent;
        panelJobs.GetComponent<Image>().color = menuTransparent;
        panelBuild.GetComponent<Image>().color = menuTransparent;
        panelShip.GetComponent<Image>().color = menuTransparent;
        panelTarget.GetComponent<Image>().color = menuTransparent;
        panelColor.GetComponent<Image>().color = menuTransparent;
        panelNotification.GetComponent<Image>().color = menuTransparent;
        panelDebug.GetComponent<Image>().color = menuTransparent;

        // The color panel's inner images are found by child index, so they depend on the order of
        // children in the scene. Reordering or removing those children recolors the wrong images,
        // or makes GetChild fail on an index that no longer exists.
        if (colorPanelColors) {
            panelColor.transform.GetChild(1).GetComponent<Image>().color = Color.black;
            panelColor.transform.GetChild(1).GetChild(0).GetComponent<Image>().color = Color.black;
            panelColor.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(0).GetComponent<Image>().color = Color.black;
            panelColor.transform.GetChild(1).GetChild(0).GetChild(1).GetComponent<Image>().color = Color.black;
            panelColor.transform.GetChild(1).GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetComponent<Image>().color = Color.white;

            // Both groups under child 3 have two images each, and all four take menuPrimary rather
            // than a translucent color.
            panelColor.transform.GetChild(3).GetChild(0).GetChild(0).GetComponent<Image>().color = menuPrimary;
            panelColor.transform.GetChild(3).GetChild(0).GetChild(1).GetComponent<Image>().color = menuPrimary;
            panelColor.transform.GetChild(3).GetChild(1).GetChild(0).GetComponent<Image>().color = menuPrimary;
            panelColor.transform.GetChild(3).GetChild(1).GetChild(1).GetComponent<Image>().color = menuPrimary;
        }

        
        // The ten numbered header tiles share the header color, so they follow the same
        // transparency setting as the panel headers.
        headerImageC1.GetComponent<Image>().color = menuHeaderTransparent;
        headerImageC2.GetComponent<Image>().color = menuHeaderTransparent;
        headerImageC3.GetComponent<Image>().color = menuHeaderTransparent;
        headerImageC4.GetComponent<Image>().color = menuHeaderTransparent;
        headerImageC5.GetComponent<Image>().color = menuHeaderTransparent;
        headerImageC6.GetComponent<Image>().color = menuHeaderTransparent;
        headerImageC7.GetComponent<Image>().color = menuHeaderTransparent;
        headerImageC8.GetComponent<Image>().color = menuHeaderTransparent;
        headerImageC9.GetComponent<Image>().color = menuHeaderTransparent;
        headerImageC0.GetComponent<Image>().color = menuHeaderTransparent;


        // Header references are looked up by object name only while they are still null.
        // GameObject.Find returns only active objects, so a header that is inactive at this point
        // stays null, and the later GetComponent calls on it fail.
        if (headerResource == null) {
            headerResource = GameObject.Find("Header image resource");
        }
        if (headerCrew == null) {
            headerCrew = GameObject.Find("Header image crew");
        }
        if (headerJobs == null) {
            headerJobs = GameObject.Find("Header image jobs");
        }
        if (headerBuild == null) {
            headerBuild = GameObject.Find("Header image build");
        }
        if (headerShip == null) {
            headerShip = GameObject.Find("Header image ship");
        }
        if (headerTasks == null) {
            headerTasks = GameObject.Find("Header image tasks");
        }
        if (headerStructures == null) {
            headerStructures = GameObject.Find("Header image structures");
        }
        if (headerResearch == null) {
            headerResearch = GameObject.Find("Header image research");
        }
        if (headerColor == null) {
            headerColor = GameObject.Find("Header image color");
        }
        if (headerNotification == null) {
            headerNotification = GameObject.Find("Header image notification");
        }
        if (headerOptions == null) {
            headerOptions = GameObject.Find("Header image options");
        }
        // Only the icons that are not highlighted are dimmed. When running, stop is dimmed and
        // play or fast keep the white that togglePauseIconColors set. When paused, play and fast
        // are dimmed and stop keeps its white.
        if (ManagerOptions.paused == false) {
            headerStop.GetComponent<Image>().color = menuHeaderTransparent;
        } else {
            headerPlay.GetComponent<Image>().color = menuHeaderTransparent;
            headerFast.GetComponent<Image>().color = menuHeaderTransparent;
        }
        headerImageOptions.GetComponent<Image>().color = menuHeaderTransparent;
        headerImageCamera.GetComponent<Image>().color = menuHeaderTransparent;
        // originColor is set here unconditionally; the per-panel blocks below assign it the same
        // value again.
        originColor = menuHeaderTransparent;

        // Each panel carries its own MouseUI component, and its isPanelHidden flag decides whether
        // that panel's header is dimmed. Headers of open panels keep their current color. The
        // target and debug panels have no header check here.
        if (panelResource.GetComponent<MouseUI>().isPanelHidden) {
            headerResource.GetComponent<Image>().color = menuHeaderTransparent;
            originColor = menuHeaderTransparent;
        }
        if (panelCrew.GetComponent<MouseUI>().isPanelHidden) {
            headerCrew.GetComponent<Image>().color = menuHeaderTransparent;
            originColor = menuHeaderTransparent;
        }
        if (panelTasks.GetComponent<MouseUI>().isPanelHidden) {
            headerTasks.GetComponent<Image>().color = menuHeaderTransparent;
            originColor = menuHeaderTransparent;
        }
        if (panelStructures.GetComponent<MouseUI>().isPanelHidden) {
            headerStructures.GetComponent<Image>().color = menuHeaderTransparent;
            originColor = menuHeaderTransparent;
        }
        if (panelResearch.GetComponent<MouseUI>().isPanelHidden) {
            headerResearch.GetComponent<Image>().color = menuHeaderTransparent;
            originColor = menuHeaderTransparent;
        }
        if (panelJobs.GetComponent<MouseUI>().isPanelHidden) {
            headerJobs.GetComponent<Image>().color = menuHeaderTransparent;
            originColor = menuHeaderTransparent;
        }
        if (panelBuild.GetComponent<MouseUI>().isPanelHidden) {
            headerBuild.GetComponent<Image>().color = menuHeaderTransparent;
            originColor = menuHeaderTransparent;
        }
        if (panelColor.GetComponent<MouseUI>().isPanelHidden) {
            headerColor.GetComponent<Image>().color = menuHeaderTransparent;
            originColor = menuHeaderTransparent;
        }
        if (panelNotification.GetComponent<MouseUI>().isPanelHidden) {
            headerNotification.GetComponent<Image>().color = menuHeaderTransparent;
            originColor = menuHeaderTransparent;
        }
        if (panelShip.GetComponent<MouseUI>().isPanelHidden) {
            headerShip.GetComponent<Image>().color = menuHeaderTransparent;
            originColor = menuHeaderTransparent;
        }
    }

    /// <summary>
    /// Exactly one of the three icons ends up white, and paused takes precedence over fastForward.
    /// Paused lights stop. Running with fastForward lights fast. Otherwise play is lit.
    /// </summary>
    public void togglePauseIconColors() {
        if (ManagerOptions.paused) { //Toggle HUD navigation symbols to match being paused or not
            headerPlay.GetComponent<Image>().color = menuHeaderTransparent;
            headerFast.GetComponent<Image>().color = menuHeaderTransparent;
            headerStop.GetComponent<Image>().color = Color.white;
        } else {
            if (ManagerOptions.fastForward) {
                headerPlay.GetComponent<Image>().color = menuHeaderTransparent;
                headerFast.GetComponent<Image>().color = Color.white;
            } else {
                headerPlay.GetComponent<Image>().color = Color.white;
                headerFast.GetComponent<Image>().color = menuHeaderTransparent;
            }
            headerStop.GetComponent<Image>().color = menuHeaderTransparent;
        }
    }

    /// <summary>
    /// Turning the panel on places it at the top right, below the header, using the cached layout
    /// values. For example, with uiWidth 1920, panel width 300, scale 1 and spacer 5, x is 1920 −
    /// 300 − 10 = 1610. Turning it off saves its position and moves it to the hidden spot.
    /// </summary>
    public void toggleTargetPanel(bool on, string source) {
        if (on) {
            panelTarget.transform.position = new Vector3(uiWidth - panelTarget.GetComponent<RectTransform>().rect.width * scale - spacer * 2f, uiHeight - headerHeight - spacer * 4f, 0);

            // All tints come from the enemy ship's first structure and its hull armor color, so
            // EnemyShip must have a Structures component with at least one entry. Each element
            // passes its own factor to adjustColorBrightness: 0.75 to 0.85 for bars, 0.1 for
            // backgrounds, and 0.44 to 0.6 for icons.
            targetShieldBar.GetComponent<Image>().color = adjustColorBrightness(EnemyShip.GetComponent<Structures>().structure[0].structureShieldModeColor, 0.75f);
            targetArmorBar.GetComponent<Image>().color = adjustColorBrightness(EnemyShip.GetComponent<Tiles>().hullArmorColor, 0.8f);
            targetStructureBar.GetComponent<Image>().color = adjustColorBrightness(EnemyShip.GetComponent<Structures>().structure[0].structureHullColor, 0.85f);
            targetHeatBar.GetComponent<Image>().color = adjustColorBrightness(EnemyShip.GetComponent<Structures>().structure[0].structureHeatConsoleModeColor, 0.75f);

            targetShieldBackground.GetComponent<Image>().color = adjustColorBrightness(EnemyShip.GetComponent<Structures>().structure[0].structureShieldModeColor, 0.1f);
            targetArmorBackground.GetComponent<Image>().color = adjustColorBrightness(EnemyShip.GetComponent<Tiles>().hullArmorColor, 0.1f);
            targetStructureBackground.GetComponent<Image>().color = adjustColorBrightness(EnemyShip.GetComponent<Structures>().structure[0].structureHullColor, 0.1f);
            targetHeatBackground.GetComponent<Image>().color = adjustColorBrightness(EnemyShip.GetComponent<Structures>().structure[0].structureHeatConsoleModeColor, 0.1f);

            targetShieldIcon.GetComponent<Image>().color = adjustColorBrightness(EnemyShip.GetComponent<Structures>().structure[0].structureShieldModeColor, 0.5f);
            targetArmorIcon.GetComponent<Image>().color = adjustColorBrightness(EnemyShip.GetComponent<Tiles>().hullArmorColor, 0.44f);
            targetStructureIcon.GetComponent<Image>().color = adjustColorBrightness(EnemyShip.GetComponent<Structures>().structure[0].structureHullColor, 0.6f);
            targetHeatIcon.GetComponent<Image>().color = adjustColorBrightness(EnemyShip.GetComponent<Structures>().structure[0].structureHeatConsoleModeColor, 0.5f);

            targetAccuracyIcon.GetComponent<Image>().color = adjustColorBrightness(EnemyShip.GetComponent<Structures>().structure[0].structureTargetingConsoleModeColor, 0.6f);
            targetEvadeIcon.GetComponent<Image>().color = adjustColorBrightness(EnemyShip.GetComponent<Structures>().structure[0].structureNavConsoleModeColor, 0.6f);

            targetShieldRechargeIcon.GetComponent<Image>().color = adjustColorBrightness(EnemyShip.GetComponent<Structures>().structure[0].structureShieldModeColor, 0.5f);
            targetArmorRechargeIcon.GetComponent<Image>().color = adjustColorBrightness(EnemyShip.GetComponent<Tiles>().hullArmorColor, 0.44f);
            targetStructureRechargeIcon.GetComponent<Image>().color = adjustColorBrightness(EnemyShip.GetComponent<Structures>().structure[0].structureHullColor, 0.6f);
            targetHeatRechargeIcon.GetComponent<Image>().color = adjustColorBrightness(EnemyShip.GetComponent<Structures>().structure[0].structureHeatConsoleModeColor, 0.5f);
            // The check runs on the Manager's MouseUI, so the target panel is snapped back to its
            // default spot if it lands outside the canvas.
            Manager.GetComponent<MouseUI>().checkIfPanelInScreenSpace("Target");
        } else {
            // The shown position is saved before hiding, so showPanels and showHeader can put the
            // target panel back where it was.
            panelTargetPosition = panelTarget.transform.position;
            panelTarget.transform.position = panelHiddenPosition;
        }
    }

    /// <summary>
    /// Toggles the debug panel between a top-right anchor and the hidden spot. The metrics are
    /// recomputed first, so the anchor matches the current canvas size and scale.
    /// </summary>
    public void toggleDebugPanelTest() {
        if (panelDebug == null) {
            panelDebug = GameObject.Find("Debug panel");
        }

        scale = canvasPanel.GetComponent<CanvasScaler>().scaleFactor;
        uiHeight = canvasPanel.GetComponent<RectTransform>().rect.height * scale;
        uiWidth = canvasPanel.GetComponent<RectTransform>().rect.width * scale;
        spacer = 5f * scale;

        // Unity compares Vector3 values with a small tolerance. A debug panel sitting anywhere
        // other than the anchor, including the hidden spot, is moved to the anchor rather than
        // hidden.
        if (panelDebug.transform.position != new Vector3(uiWidth - spacer * 2f, uiHeight - spacer * 2f, 0)) {
            panelDebug.transform.position = new Vector3(uiWidth - spacer * 2f, uiHeight - spacer * 2f, 0);
        } else {
            panelDebug.transform.position = panelHiddenPosition;
        }
    }

    /// <summary>
    /// Uses the cached spacer and uiHeight without recomputing them, so it relies on an earlier
    /// reset or layout call having filled them in.
    /// </summary>
    public void resetHeaderPosition() {
        StartCoroutine(frameDelayResetHeaderPosition());
    }

    private IEnumerator frameDelayResetHeaderPosition() {
        // Yielding 0 resumes on the next frame, so the header is placed after everything else done
        // in the current frame.
        yield return 0;
        panelHeader.transform.position = new Vector3(spacer * 2f, uiHeight - spacer * 2f, 0);
    }

    /// <summary>
    /// Starts the deferred layout reset; only firstTimeSetup is passed on to it.
    /// </summary>
    public void resetUIPanels(bool firstTimeSetup, string source) {
        StartCoroutine(frameDelayResetUIPanels(firstTimeSetup));
    }
    
    /// <summary>
    /// Waits one frame, refreshes every cached metric from the canvas and panel sizes, then puts
    /// the header and each panel at its default spot.
    /// </summary>
    private IEnumerator frameDelayResetUIPanels(bool firstTimeSetup) {
        yield return 0;
        scale = canvasPanel.GetComponent<CanvasScaler>().scaleFactor;
        uiHeight = canvasPanel.GetComponent<RectTransform>().rect.height * scale;
        uiWidth = canvasPanel.GetComponent<RectTransform>().rect.width * scale;
        headerHeight = panelHeader.GetComponent<RectTransform>().rect.height * scale;
        resourceHeight = panelResource.GetComponent<RectTransform>().rect.height * scale;
        shipHeight = panelShip.GetComponent<RectTransform>().rect.height * scale;

        spacer = 5f * scale;

        // The header sits at the top-left corner, inset by two spacers on both axes.
        panelHeader.transform.position = new Vector3(spacer * 2f, uiHeight - spacer * 2f, 0);

        // Each default position depends only on panel sizes and canvas metrics, not on where other
        // panels currently are, so the order of these calls does not change the result.
        setPanelDefaultPosition("Header image ship");
        setPanelDefaultPosition("Header image color");
        setPanelDefaultPosition("Header image notification");

        setPanelDefaultPosition("Header image resource");
        setPanelDefaultPosition("Header image crew");
        setPanelDefaultPosition("Header image jobs");
        setPanelDefaultPosition("Header image build");
        setPanelDefaultPosition("Header image structures");
        setPanelDefaultPosition("Header image tasks");
        setPanelDefaultPosition("Header image research");

        setPanelDefaultPosition("Target");

        // On first setup without an active enemy ship, the freshly placed default target position
        // is saved and the panel is hidden, so a later restore brings it back to its default spot.
        if (!GetComponent<ManagerEncounters>().enemyShipActive && firstTimeSetup) {
            panelTargetPosition = panelTarget.transform.position;
            panelTarget.transform.position = panelHiddenPosition;
        }
        // The debug panel is always hidden by a reset, whatever its state before.
        panelDebug.transform.position = panelHiddenPosition;

        // The resource panel is refreshed from TileMap only when nextLevelToLoad is nonzero.
        if (ManagerMenu.nextLevelToLoad != 0) {
            GetComponent<ManagerResources>().updateResourcePanel(TileMap);
        }
        // First setup ends with hideUIPanels, which also stores the default positions just
        // computed as the positions showPanels will restore.
        if (firstTimeSetup) {
            hideUIPanels("hideUIPanels first time setup");
        }
    }

    /// <summary>
    /// First sets the task, structure and notification panels to their default heights, because
    /// other panels' defaults are computed from those heights. It then refreshes the metrics and
    /// places the one panel named by type. An unrecognized type only performs the refresh.
    /// </summary>
    private void setPanelDefaultPosition(string type) {
        Manager.GetComponent<MouseUI>().updateTaskPanelHeight("default");
        Manager.GetComponent<MouseUI>().updateStructurePanelHeight("default");
        Manager.GetComponent<MouseUI>().updateNotificationPanelHeight("default");

        scale = canvasPanel.GetComponent<CanvasScaler>().scaleFactor;
        uiHeight = canvasPanel.GetComponent<RectTransform>().rect.height * scale;
        uiWidth = canvasPanel.GetComponent<RectTransform>().rect.width * scale;
        headerHeight = panelHeader.GetComponent<RectTransform>().rect.height * scale;
        resourceHeight = panelResource.GetComponent<RectTransform>().rect.height * scale;
        shipHeight = panelShip.GetComponent<RectTransform>().rect.height * scale;

        spacer = 5f * scale;

        // Heights are measured down from the top, and each lower panel subtracts the heights above
        // it plus one more spacer per gap. For example, with uiHeight 1080, header 40, ship height
        // 200 and spacer 5, ship y is 1080 − 40 − 15 = 1025 and resource y is 1080 − 40 − 200 − 20
        // = 820.
        if (type == "Header image ship") {
            panelShip.transform.position = new Vector3(spacer * 2f, uiHeight - headerHeight - spacer * 3f, 0);
        } else if (type == "Header image resource") {
            panelResource.transform.position = new Vector3(spacer * 2f, uiHeight - headerHeight - shipHeight - spacer * 4f, 0);
        } else if (type == "Header image build") {
            // Build, research, notification and tasks form a second column at x equal to the
            // scaled ship width plus three spacers, stacked in that order from the top.
            panelBuild.transform.position = new Vector3((panelShip.GetComponent<RectTransform>().rect.width * scale) + spacer * 3f, uiHeight - headerHeight - spacer * 3f, 0);
        } else if (type == "Header image crew") {
            // Crew and structures form a fourth column at the summed scaled widths of the ship,
            // build and color panels plus five spacers. Structures sits below crew.
            panelCrew.transform.position = new Vector3((panelShip.GetComponent<RectTransform>().rect.width * scale) + (panelBuild.GetComponent<RectTransform>().rect.width * scale) + (panelColor.GetComponent<RectTransform>().rect.width * scale) + spacer * 5f, uiHeight - headerHeight - spacer * 3f, 0);
        } else if (type == "Header image tasks") {
            panelTasks.transform.position = new Vector3((panelShip.GetComponent<RectTransform>().rect.width * scale) + spacer * 3f, uiHeight - headerHeight - (panelBuild.GetComponent<RectTransform>().rect.height * scale) - (panelNotification.GetComponent<RectTransform>().rect.height * scale) - (panelResearch.GetComponent<RectTransform>().rect.height * scale) - spacer * 6f, 0);
        } else if (type == "Header image structures") {
            panelStructures.transform.position = new Vector3((panelShip.GetComponent<RectTransform>().rect.width * scale) + (panelBuild.GetComponent<RectTransform>().rect.width * scale) + (panelColor.GetComponent<RectTransform>().rect.width * scale) + spacer * 5f, uiHeight - headerHeight - spacer * 5f - (panelCrew.GetComponent<RectTransform>().rect.height * scale), 0);
        } else if (type == "Header image jobs") {
            panelJobs.transform.position = new Vector3(spacer * 2f, uiHeight - headerHeight - shipHeight - resourceHeight - spacer * 5f, 0);
        } else if (type == "Header image color") {
            // The color panel forms the third column, to the right of the build panel.
            panelColor.transform.position = new Vector3((panelShip.GetComponent<RectTransform>().rect.width * scale) + (panelBuild.GetComponent<RectTransform>().rect.width * scale) + spacer * 4f, uiHeight - headerHeight - spacer * 3f, 0);
        } else if (type == "Header image research") {
            panelResearch.transform.position = new Vector3((panelShip.GetComponent<RectTransform>().rect.width * scale) + spacer * 3f, uiHeight - headerHeight - (panelBuild.GetComponent<RectTransform>().rect.height * scale) - spacer * 4f, 0);
        } else if (type == "Header image notification") {
            panelNotification.transform.position = new Vector3((panelShip.GetComponent<RectTransform>().rect.width * scale) + spacer * 3f, uiHeight - headerHeight - (panelBuild.GetComponent<RectTransform>().rect.height * scale) - (panelResearch.GetComponent<RectTransform>().rect.height * scale) - spacer * 5f, 0);
        } else if (type == "Target") {
            // Same top-right placement as toggleTargetPanel uses when showing the target panel.
            panelTarget.transform.position = new Vector3(uiWidth - panelTarget.GetComponent<RectTransform>().rect.width * scale - spacer * 2f, uiHeight - headerHeight - spacer *4f, 0);
        }
    }

    /// <summary>
    /// "All" checks every panel listed below; any other value checks only the panel with that name,
    /// and an unknown name does nothing. Names must match the strings in setPanelDefaultPosition.
    /// The debug panel is not checked.
    /// </summary>
    public void checkIfPanelInScreenSpace(string type) {
        if (type == "Header image ship" || type == "All") {
            if (panelOutsideScreen(panelShip)) {
                setPanelDefaultPosition("Header image ship");
            }
        }
        if (type == "Header image color" || type == "All") {
            if (panelOutsideScreen(panelColor)) {
                setPanelDefaultPosition("Header image color");
            }
        }
        if (type == "Header image notification" || type == "All") {
            if (panelOutsideScreen(panelNotification)) {
                setPanelDefaultPosition("Header image notification");
            }
        }
        if (type == "Header image resource" || type == "All") {
            if (panelOutsideScreen(panelResource)) {
                setPanelDefaultPosition("Header image resource");
            }
        }
        if (type == "Header image crew" || type == "All") {
            if (panelOutsideScreen(panelCrew)) {
                setPanelDefaultPosition("Header image crew");
            }
        }
        if (type == "Header image tasks" || type == "All") {
            if (panelOutsideScreen(panelTasks)) {
                setPanelDefaultPosition("Header image tasks");
            }
        }
        if (type == "Header image research" || type == "All") {
            if (panelOutsideScreen(panelResearch)) {
                setPanelDefaultPosition("Header image research");
            }
        }
        if (type == "Header image structures" || type == "All") {
            if (panelOutsideScreen(panelStructures)) {
                setPanelDefaultPosition("Header image structures");
            }
        }
        if (type == "Header image jobs" || type == "All") {
            if (panelOutsideScreen(panelJobs)) {
                setPanelDefaultPosition("Header image jobs");
            }
        }
        if (type == "Header image build" || type == "All") {
            if (panelOutsideScreen(panelBuild)) {
                setPanelDefaultPosition("Header image build");
            }
        }
        if (type == "Target" || type == "All") {
            if (panelOutsideScreen(panelTarget)) {
                setPanelDefaultPosition("Target");
            }
        }
    }

    /// <summary>
    /// The left, bottom and top tests use only the panel's position. Only the right edge adds the
    /// scaled panel width. So a panel whose position is inside the canvas counts as on screen even
    /// if its body hangs past the bottom. Example: with canvas width 1920 and scale 1, a panel at x
    /// 1700 with width 300 reaches 2000 and is outside.
    /// </summary>
    private bool panelOutsideScreen(GameObject panel) {
        if (panel.GetComponent<RectTransform>().position.x < 0 || 
            panel.GetComponent<RectTransform>().position.x + panel.GetComponent<RectTransform>().rect.width * scale > canvasPanel.GetComponent<RectTransform>().rect.width * scale ||
            panel.GetComponent<RectTransform>().position.y < 0 || 
            panel.GetComponent<RectTransform>().position.y > canvasPanel.GetComponent<RectTransform>().rect.height * scale) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The step is added to the current scale factor and rounded to four decimals, so repeated
    /// steps do not drift (three steps of 0.1 from 1.0 give 1.3, not 1.3000001). The result is also
    /// stored in ManagerOptions.UIScale. Nothing here bounds the result or moves panels.
    /// </summary>
    public void modifyUIScale(float value) {
        if (canvasPanel == null) {
            canvasPanel = GameObject.Find("UI canvas screenspace");
        }
        canvasPanel.GetComponent<CanvasScaler>().scaleFactor += value;
        canvasPanel.GetComponent<CanvasScaler>().scaleFactor = Mathf.Round(canvasPanel.GetComponent<CanvasScaler>().scaleFactor * 10000f) / 10000f;
        Manager.GetComponent<ManagerOptions>().UIScale = canvasPanel.GetComponent<CanvasScaler>().scaleFactor;
        print("New canvas scale: " + canvasPanel.GetComponent<CanvasScaler>().scaleFactor);
    }

    /// <summary>
    /// Sets the scale factor directly, without rounding it or storing it in ManagerOptions.
    /// </summary>
    public void setUIScale(float value) {
        if (canvasPanel == null) {
            canvasPanel = GameObject.Find("UI canvas screenspace");
        }
        canvasPanel.GetComponent<CanvasScaler>().scaleFactor = value;
    }

    /// <summary>
    /// Every panel's current position is saved before it moves to the hidden spot. Calling this
    /// twice in a row saves the hidden spot itself, so a following showPanels leaves the panels
    /// hidden.
    /// </summary>
    public void hideUIPanels(string source) {
        panelBuildPosition = panelBuild.transform.position;
        panelBuild.transform.position = panelHiddenPosition;

        panelCrewPosition = panelCrew.transform.position;
        panelCrew.transform.position = panelHiddenPosition;

        panelTasksPosition = panelTasks.transform.position;
        panelTasks.transform.position = panelHiddenPosition;

        panelStructuresPosition = panelStructures.transform.position;
        panelStructures.transform.position = panelHiddenPosition;

        panelResearchPosition = panelResearch.transform.position;
        panelResearch.transform.position = panelHiddenPosition;

        panelJobsPosition = panelJobs.transform.position;
        panelJobs.transform.position = panelHiddenPosition;

        panelResourcePosition = panelResource.transform.position;
        panelResource.transform.position = panelHiddenPosition;

        panelShipPosition = panelShip.transform.position;
        panelShip.transform.position = panelHiddenPosition;

        panelColorPosition = panelColor.transform.position;
        panelColor.transform.position = panelHiddenPosition;

        panelNotificationPosition = panelNotification.transform.position;
        panelNotification.transform.position = panelHiddenPosition;

        panelHeaderPosition = panelHeader.transform.position;
        panelHeader.transform.position = panelHiddenPosition;

        // The target position is saved only while an enemy ship is active. Otherwise the last
        // saved position is kept and the panel is hidden regardless.
        if (Manager.GetComponent<ManagerEncounters>().enemyShipActive) {
            panelTargetPosition = panelTarget.transform.position;
        }
        panelTarget.transform.position = panelHiddenPosition;

        // The debug panel is hidden without saving its position, so showPanels never brings it
        // back.
        panelDebug.transform.position = panelHiddenPosition;
    }

    /// <summary>
    /// Writes back the positions saved by hideUIPanels, restores the target only while an enemy
    /// ship is active, then reapplies backgrounds with the color panel restyled.
    /// </summary>
    public void showPanels() {
        panelBuild.transform.position = panelBuildPosition;
        panelCrew.transform.position = panelCrewPosition;
        panelTasks.transform.position = panelTasksPosition;
        panelStructures.transform.position = panelStructuresPosition;
        panelResearch.transform.position = panelResearchPosition;
        panelJobs.transform.position = panelJobsPosition;
        panelResource.transform.position = panelResourcePosition;
        panelShip.transform.position = panelShipPosition;
        panelColor.transform.position = panelColorPosition;
        panelNotification.transform.position = panelNotificationPosition;
        panelHeader.transform.position = panelHeaderPosition;
        if (Manager.GetComponent<ManagerEncounters>().enemyShipActive) {
            panelTarget.transform.position = panelTargetPosition;
        }
        Manager.GetComponent<MouseUI>().updatePanelBackgrounds(true);
    }

    /// <summary>
    /// Changes the ship and resource panel states through changePanelStateManually, then restores
    /// the saved header position and, with an active enemy ship, the target panel. All other panels
    /// stay where they are.
    /// </summary>
    public void showHeader() {
        Manager.GetComponent<MouseUI>().changePanelStateManually("Header image ship");
        Manager.GetComponent<MouseUI>().changePanelStateManually("Header image resource");
        panelHeader.transform.position = panelHeaderPosition;
        if (Manager.GetComponent<ManagerEncounters>().enemyShipActive) {
            panelTarget.transform.position = panelTargetPosition;
        }
        
    }

    /// <summary>
    /// Reads the camera position, background position and zoom stored on TileMap's first structure
    /// and passes them to the main camera's ManagerCamera. Camera.main is null if no camera is
    /// tagged MainCamera, and the call then fails.
    /// </summary>
    public void positionCameraFromSave() {
        Camera.main.GetComponent<ManagerCamera>().setCamerasManually(TileMap.GetComponent<Structures>().structure[0].cameraPosition, TileMap.GetComponent<Structures>().structure[0].cameraBackgroundPosition, TileMap.GetComponent<Structures>().structure[0].cameraZoom);
    }
}
