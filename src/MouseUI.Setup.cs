/*
 * Sets up a MouseUI component when the scene starts. The same class sits on several kinds of
 * objects, and the isManager, isDetectionPanel and isButton flags decide which lookups each one
 * makes. Every instance finds scene objects by their exact names and copies shared colors and
 * settings from the MouseUI components on the "Manager" and "Detection panel" objects. Manager and
 * detection-panel instances also cache the panels, bars, icons and texts of the screen UI. A
 * nonzero ManagerMenu.nextLevelToLoad gates the saved uniform colors, the manager's header and
 * build lookups, and the detection panel's menu colors.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class MouseUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    /// <summary>
    /// Unity calls Start once per enabled component, before its first Update. It does not order
    /// Start calls across objects by default, so any value read here from another MouseUI is
    /// whatever that component holds at this moment.
    /// </summary>
    private void Start() {
        // GameObject.Find matches exact names and returns only active objects, or null when there
        // is no match. Every later dereference of these five references assumes the named objects
        // exist and are active when Start runs.
        TileMap             = GameObject.Find("TileMap");
        EnemyShip           = GameObject.Find("EnemyShip");
        Manager             = GameObject.Find("Manager");
        DetectionPanel      = GameObject.Find("Detection panel");
        MiscParticles      = GameObject.Find("MiscParticles");
        
        // Each instance begins with addSelected set to true, whatever it was serialized as.
        addSelected         = true;

        /* get colors from manager */
        canBuildColor       = Manager.GetComponent<MouseUI>().canBuildColor;
        // The build-preview colors come from the MouseUI on the Manager object, so every instance
        // shares the manager's values. On the manager itself, this reads its own component.
        cantBuildColor      = Manager.GetComponent<MouseUI>().cantBuildColor;
        // The highlight is first taken from the detection panel's MouseUI. For a detection panel
        // on a loaded level, the block near the end replaces it with the manager's value.
        selectionMenuHighlight = DetectionPanel.GetComponent<MouseUI>().selectionMenuHighlight;
        
        /* get transforms */
        buttonBuildPrioritize       = GameObject.Find("BuildPrioritize").transform;
        // These two transforms are looked up by every instance, so objects named "BuildPrioritize"
        // and "BuildRemove" must be active in the scene, or the .transform access throws.
        buttonBuildRemove           = GameObject.Find("BuildRemove").transform;
        
        /* crew jobs setting and getting */
        generalCounter     = GameObject.Find("General number").GetComponent<Text>();
        // The counters are Text components. Their displayed numbers are set elsewhere; here only
        // the references are cached.
        scienceCounter     = GameObject.Find("Science number").GetComponent<Text>();
        systemsCounter     = GameObject.Find("Systems number").GetComponent<Text>();
        engineerCounter    = GameObject.Find("Engineer number").GetComponent<Text>();
        militaryCounter    = GameObject.Find("Military number").GetComponent<Text>();
        captainCounter     = GameObject.Find("Captain number").GetComponent<Text>();
        crewTotalCounter   = GameObject.Find("Title job number").GetComponent<Text>();
        
        // The per-job up buttons are resolved by every instance, not only by the manager or the
        // detection panel.
        generalUp      = GameObject.Find("General up").GetComponent<Button>();
        scienceUp      = GameObject.Find("Science up").GetComponent<Button>();
        systemsUp      = GameObject.Find("Systems up").GetComponent<Button>();
        engineerUp     = GameObject.Find("Engineer up").GetComponent<Button>();
        militaryUp     = GameObject.Find("Military up").GetComponent<Button>();
        captainUp      = GameObject.Find("Captain up").GetComponent<Button>();
        
        // The down buttons follow the same naming pattern, "<Job> down", and each object must
        // carry a Button component, or GetComponent returns null.
        generalDown    = GameObject.Find("General down").GetComponent<Button>();
        scienceDown    = GameObject.Find("Science down").GetComponent<Button>();
        systemsDown    = GameObject.Find("Systems down").GetComponent<Button>();
        engineerDown   = GameObject.Find("Engineer down").GetComponent<Button>();
        militaryDown   = GameObject.Find("Military down").GetComponent<Button>();
        captainDown    = GameObject.Find("Captain down").GetComponent<Button>();

        // A value of 0 means a new game. In that case the uniform, reactor and CPU colors keep the
        // values they already hold on this component, and nothing is read from the saved
        // structure.
        if ( ManagerMenu.nextLevelToLoad != 0 ) { // load saved colors if not a new game
            // Saved colors are read from element 0 of the Structures array on TileMap, so that
            // element must exist on a loaded level. Every color in this block comes from that same
            // entry.
            generalColor             = TileMap.GetComponent<Structures>().structure[0].generalUniform;
            scienceColor             = TileMap.GetComponent<Structures>().structure[0].scienceUniform;
            systemsColor             = TileMap.GetComponent<Structures>().structure[0].systemsUniform;
            engineerColor            = TileMap.GetComponent<Structures>().structure[0].engineerUniform;
            militaryColor            = TileMap.GetComponent<Structures>().structure[0].militaryUniform;
            captainColor             = TileMap.GetComponent<Structures>().structure[0].captainUniform;
            // The reactor-mode and CPU-mode colors come from the same saved entry as the uniforms.
            // They are assigned here only when a saved game is loaded.
            reactorColor             = TileMap.GetComponent<Structures>().structure[0].structureReactorModeColor;
            cpuColor                 = TileMap.GetComponent<Structures>().structure[0].structureCPUModeColor;
        }
        // The manager skips this step, since it would only copy its own fields. Every other
        // instance takes the normal and upgraded skill colors from the manager.
        if ( isManager == false ) { // get skill colors from manager
            skillNormal              = Manager.GetComponent<MouseUI>().skillNormal;
            skillUpgraded            = Manager.GetComponent<MouseUI>().skillUpgraded;
        }
        /* get vars */
        researchMax              = Manager.GetComponent<ManagerJobs>().returnResearchMax();
        
        /* ui panel objects */
        if ( isManager == true || isDetectionPanel == true ) {
            /* get objects */
            panelCrew               = GameObject.Find("Crew panel");
            // From here to the end of this block, lookups run only on the manager or the detection
            // panel. Instances with neither flag set leave all these references null, so only
            // these two roles can touch the panel, bar and icon fields.
            panelTasks              = GameObject.Find("Task panel");
            panelStructures         = GameObject.Find("Structure panel");
            panelResearch           = GameObject.Find("Research panel");
            panelJobs               = GameObject.Find("Jobs panel");
            panelResource           = GameObject.Find("Resource panel");
            panelShip               = GameObject.Find("Ship panel");
            panelColor              = GameObject.Find("Color panel");
            panelNotification       = GameObject.Find("Notification panel");
            panelTarget             = GameObject.Find("Target panel");
            panelBuild              = GameObject.Find("Build panel");
            panelDebug              = GameObject.Find("Debug panel");
            panelHeader             = GameObject.Find("Header panel");
            canvasPanel             = GameObject.Find("UI canvas screenspace");

            // These six objects hold the uniform color swatches for the job types. The fields
            // share names with the generalColor-style color values apart from case, so keep the
            // capitalization exact when editing.
            GeneralColor            = GameObject.Find("GeneralColor");
            ScienceColor            = GameObject.Find("ScienceColor");
            SystemsColor            = GameObject.Find("SystemsColor");
            EngineerColor           = GameObject.Find("EngineerColor");
            MilitaryColor           = GameObject.Find("MilitaryColor");
            CaptainColor            = GameObject.Find("CaptainColor");

            // These are the build-category color objects. Note that "Engineer color" is stored in
            // engineeringColor, while EngineerColor above refers to a different object.
            defencesColor           = GameObject.Find("Defences color");
            weaponsColor            = GameObject.Find("Weapons color");
            engineeringColor        = GameObject.Find("Engineer color");
            furnitureColor          = GameObject.Find("Furniture color");
            utilityColor            = GameObject.Find("Utility color");
            operationsColor         = GameObject.Find("Operations color");
            
            // These color objects belong to the prioritize and remove build actions. They are the
            // UI counterparts of the two transforms found earlier.
            prioritizeColor         = GameObject.Find("Prioritize color");
            removeColor             = GameObject.Find("Remove color");

            // These are resource and title labels, stored as GameObjects rather than Text
            // components. Any code that writes text to them must fetch the component itself.
            textMetal               = GameObject.Find("Text metal");
            textFood                = GameObject.Find("Text food");
            textWater               = GameObject.Find("Text water");
            textCargo               = GameObject.Find("Text cargo");
            textCPU                 = GameObject.Find("Text CPU");
            titleCrew               = GameObject.Find("Title crew");
            titleBuild              = GameObject.Find("Title build");
            titleColor              = GameObject.Find("Title color");

            textShield              = GameObject.Find("Text shield");
            textArmor               = GameObject.Find("Text armor");
            textStructure           = GameObject.Find("Text structure");
            textPower               = GameObject.Find("Text power");
            titleTarget             = GameObject.Find("Title target");
            
            // The target's shield, armor and structure readouts mirror the player-ship texts
            // above. Both sets are found here so they can be updated separately.
            textTargetShield        = GameObject.Find("Target text shield");
            textTargetArmor         = GameObject.Find("Target text armor");
            textTargetStructure     = GameObject.Find("Target text structure");

            generalText             = GameObject.Find("GeneralText");
            scienceText             = GameObject.Find("ScienceText");
            systemsText             = GameObject.Find("SystemsText");
            engineerText            = GameObject.Find("EngineerText");
            militaryText            = GameObject.Find("MilitaryText");
            captainText             = GameObject.Find("CaptainText");

            // The job images are found again further down with the same names, so the later
            // assignments give the values these fields keep.
            generalImage            = GameObject.Find("GeneralImage");
            scienceImage            = GameObject.Find("ScienceImage");
            systemsImage            = GameObject.Find("SystemsImage");
            engineerImage           = GameObject.Find("EngineerImage");
            militaryImage           = GameObject.Find("MilitaryImage");
            captainImage            = GameObject.Find("CaptainImage");

            // This finds the same object whose Text component was cached earlier as
            // crewTotalCounter. Here the GameObject itself is kept.
            titleJobNumber          = GameObject.Find("Title job number");
            
            generalName             = GameObject.Find("GeneralName");
            scienceName             = GameObject.Find("ScienceName");
            systemsName             = GameObject.Find("SystemsName");
            engineerName            = GameObject.Find("EngineerName");
            militaryName            = GameObject.Find("MilitaryName");
            captainName             = GameObject.Find("CaptainName");
            
            titleJobImage           = GameObject.Find("Title job image");
            
            generalDown             = GameObject.Find("General down").GetComponent<Button>();
            scienceDown             = GameObject.Find("Science down").GetComponent<Button>();
            systemsDown             = GameObject.Find("Systems down").GetComponent<Button>();
            engineerDown            = GameObject.Find("Engineer down").GetComponent<Button>();
            militaryDown            = GameObject.Find("Military down").GetComponent<Button>();
            captainDown             = GameObject.Find("Captain down").GetComponent<Button>();
            
            generalUp               = GameObject.Find("General up").GetComponent<Button>();
            scienceUp               = GameObject.Find("Science up").GetComponent<Button>();
            systemsUp               = GameObject.Find("Systems up").GetComponent<Button>();
            engineerUp              = GameObject.Find("Engineer up").GetComponent<Button>();
            militaryUp              = GameObject.Find("Military up").GetComponent<Button>();
            captainUp               = GameObject.Find("Captain up").GetComponent<Button>();
        
            generalImage            = GameObject.Find("GeneralImage");
            scienceImage            = GameObject.Find("ScienceImage");
            systemsImage            = GameObject.Find("SystemsImage");
            engineerImage           = GameObject.Find("EngineerImage");
            militaryImage           = GameObject.Find("MilitaryImage");
            captainImage            = GameObject.Find("CaptainImage");
            
            // These header control images are stored in the headerImageC* fields. The manager
            // block below looks up the same names again, under the headerControl* fields.
            headerImageOptions      = GameObject.Find("Header image options");
            headerImageCamera       = GameObject.Find("Header image camera");
            headerImageC1           = GameObject.Find("Header image c1");
            headerImageC2           = GameObject.Find("Header image c2");
            headerImageC3           = GameObject.Find("Header image c3");
            headerImageC4           = GameObject.Find("Header image c4");
            headerImageC5           = GameObject.Find("Header image c5");
            headerImageC6           = GameObject.Find("Header image c6");
            headerImageC7           = GameObject.Find("Header image c7");
            headerImageC8           = GameObject.Find("Header image c8");
            headerImageC9           = GameObject.Find("Header image c9");
            headerImageC0           = GameObject.Find("Header image c0");

            // These are the play, stop and fast-forward header images.
            headerPlay              = GameObject.Find("Header image play");
            headerStop              = GameObject.Find("Header image stop");
            headerFast              = GameObject.Find("Header image fastforward");

            shieldIcon              = GameObject.Find("Shield icon");
            armorIcon               = GameObject.Find("Armor icon");
            structureIcon           = GameObject.Find("Structure icon");
            heatIcon                = GameObject.Find("Heat icon");
            accuracyIcon            = GameObject.Find("Accuracy image");
            evadeIcon               = GameObject.Find("Evade image");
            radarIcon               = GameObject.Find("Radar image");

            // The warp, auto-target, code and alert controls are looked up by name. "AllAboard"
            // and "Evacuate" are stored as greyAlertButton and blackAlertButton, so search for the
            // object names, not the field names, in the hierarchy.
            warpButton              = GameObject.Find("WarpButton");
            autoTargetButton        = GameObject.Find("Auto target");
            codeImage               = GameObject.Find("Image code");
            battleStationsButton    = GameObject.Find("Battle stations");
            greyAlertButton         = GameObject.Find("AllAboard");
            blackAlertButton        = GameObject.Find("Evacuate");
            
            targetShieldIcon        = GameObject.Find("Target shield icon");
            targetArmorIcon         = GameObject.Find("Target armor icon");
            targetStructureIcon     = GameObject.Find("Target structure icon");
            targetHeatIcon          = GameObject.Find("Target heat icon");
            targetAccuracyIcon      = GameObject.Find("Target accuracy image");
            targetEvadeIcon         = GameObject.Find("Target evade image");

            shieldRechargeIcon      = GameObject.Find("Shield recharge icon");
            armorRechargeIcon       = GameObject.Find("Armor recharge icon");
            structureRechargeIcon   = GameObject.Find("Structure recharge icon");
            heatRechargeIcon        = GameObject.Find("Heat recharge icon");

            targetShieldRechargeIcon    = GameObject.Find("Target shield recharge icon");
            targetArmorRechargeIcon     = GameObject.Find("Target armor recharge icon");
            targetStructureRechargeIcon = GameObject.Find("Target structure recharge icon");
            targetHeatRechargeIcon      = GameObject.Find("Target heat recharge icon");

            // The bars for the player ship come first, then the matching target bars. The target
            // set has only shield, armor, structure and heat, with no power, cargo or CPU bars.
            shieldBar               = GameObject.Find("Shield bar");
            armorBar                = GameObject.Find("Armor bar");
            structureBar            = GameObject.Find("Structure bar");
            powerBar                = GameObject.Find("Power bar");
            cargoBar                = GameObject.Find("Cargo bar");
            cpuBar                  = GameObject.Find("CPU bar");
            heatBar                 = GameObject.Find("Heat bar");
            
            targetShieldBar         = GameObject.Find("Target shield bar");
            targetArmorBar          = GameObject.Find("Target armor bar");
            targetStructureBar      = GameObject.Find("Target structure bar");
            targetHeatBar           = GameObject.Find("Target heat bar");

            cargoIcon               = GameObject.Find("Cargo icon");
            cpuIcon                 = GameObject.Find("CPU icon");
            powerIcon               = GameObject.Find("Power icon");

            // Each bar has a background object under a parallel name. The target side again covers
            // only four of the seven.
            shieldBackground        = GameObject.Find("Shield background");
            armorBackground         = GameObject.Find("Armor background");
            structureBackground     = GameObject.Find("Structure background");
            cargoBackground         = GameObject.Find("Cargo background");
            cpuBackground           = GameObject.Find("CPU background");
            powerBackground         = GameObject.Find("Power background");
            heatBackground          = GameObject.Find("Heat background");
            
            targetShieldBackground  = GameObject.Find("Target shield background");
            targetArmorBackground   = GameObject.Find("Target armor background");
            targetStructureBackground = GameObject.Find("Target structure background");
            targetHeatBackground      = GameObject.Find("Target heat background");
        
            // Each resource has an image and a separate text object named "Text <resource> image".
            // These are distinct from the textMetal-style labels found earlier.
            imageMetal              = GameObject.Find("Image metal");
            imageGold               = GameObject.Find("Image gold");
            imageSilicon            = GameObject.Find("Image silicon");
            imageFood               = GameObject.Find("Image food");
            imageWater              = GameObject.Find("Image water");
            imageCredit             = GameObject.Find("Image credit");
            imageMetalText          = GameObject.Find("Text metal image");
            imageGoldText           = GameObject.Find("Text gold image");
            imageSiliconText        = GameObject.Find("Text silicon image");
            imageFoodText           = GameObject.Find("Text food image");
            imageWaterText          = GameObject.Find("Text water image");
            imageCreditText         = GameObject.Find("Text credit image");
            
            // There is one object per research category. The five names here match the
            // build-category colors found above.
            researchEngineering     = GameObject.Find("Engineering research");
            researchUtility         = GameObject.Find("Utility research");
            researchOperations      = GameObject.Find("Operations research");
            researchWeapons         = GameObject.Find("Weapons research");
            researchDefences        = GameObject.Find("Defences research");
            
            // Ten color preset objects are found individually by number. The preset names are
            // fixed, so renaming or removing one in the scene leaves its field null.
            ColorPreset1            = GameObject.Find("ColorPreset1");
            ColorPreset2            = GameObject.Find("ColorPreset2");
            ColorPreset3            = GameObject.Find("ColorPreset3");
            ColorPreset4            = GameObject.Find("ColorPreset4");
            ColorPreset5            = GameObject.Find("ColorPreset5");
            ColorPreset6            = GameObject.Find("ColorPreset6");
            ColorPreset7            = GameObject.Find("ColorPreset7");
            ColorPreset8            = GameObject.Find("ColorPreset8");
            ColorPreset9            = GameObject.Find("ColorPreset9");
            ColorPreset10           = GameObject.Find("ColorPreset10");
            // This parent object holds the color selection buttons and closes the lookups shared
            // by the manager and the detection panel.
            ColorSelectionButtonsParent = GameObject.Find("Color buttons parent");
        }

        // Only the manager goes on to build the header, the build menu and the initial panel
        // state.
        if ( isManager == true ) {
            
            // On a new game, none of these header, control or build-menu fields are assigned.
            // setupButtonList, updateJobsPanel and updateUIPanelsColors are also not called,
            // though the panels are still reset and hidden below.
            if ( ManagerMenu.nextLevelToLoad != 0 ) {
                headerResource          = GameObject.Find("Header image resource");
                headerCrew              = GameObject.Find("Header image crew");
                headerTasks             = GameObject.Find("Header image tasks");
                headerResearch          = GameObject.Find("Header image research");
                headerStructures        = GameObject.Find("Header image structures");
                headerJobs              = GameObject.Find("Header image jobs");
                headerBuild             = GameObject.Find("Header image build");
                headerShip              = GameObject.Find("Header image ship");
                headerColor             = GameObject.Find("Header image color");
                headerOptions           = GameObject.Find("Header image options");
                headerNotification      = GameObject.Find("Header image notification");
                
                headerControl1          = GameObject.Find("Header image c1");
                headerControl2          = GameObject.Find("Header image c2");
                headerControl3          = GameObject.Find("Header image c3");
                headerControl4          = GameObject.Find("Header image c4");
                headerControl5          = GameObject.Find("Header image c5");
                headerControl6          = GameObject.Find("Header image c6");
                headerControl7          = GameObject.Find("Header image c7");
                headerControl8          = GameObject.Find("Header image c8");
                headerControl9          = GameObject.Find("Header image c9");
                headerControl0          = GameObject.Find("Header image c0");

                buildMenuSubmenu        = GameObject.Find("Build right");
                buildMenuSelections     = GameObject.Find("Build left");
                buildMenuInformationPanel = GameObject.Find("Build information panel");
                
                // setupButtonList runs after the build-menu objects above are found.
                // updateJobsPanel and updateUIPanelsColors come after it, and all three run only
                // on a loaded level.
                setupButtonList();

                // Job counts are refreshed before the panel colors are applied, both in the same
                // Start pass.
                updateJobsPanel();
                updateUIPanelsColors();
            }
            // The reset and hide calls run for the manager in both new and loaded games. They come
            // after every panel reference above has been resolved, and both pass "on load" as
            // their reason string.
            resetUIPanels(true, "on load");
            hideUIPanels("on load");
        }
        // Only instances flagged as buttons look up the shared tooltip and its title and
        // description Text components.
        if ( isButton == true ) {
            toolTip                     = GameObject.Find("Tooltip");
            toolTipTextTitle            = GameObject.Find("TextTooltipTitle").GetComponent<Text>();
            toolTipTextDescription      = GameObject.Find("TextTooltipOther").GetComponent<Text>();
        }
        // Non-button instances with a tooltip already assigned also reach this block. The
        // tooltip's parent RectTransform is stored as the screen-space canvas used with
        // tooltipRect.
        if ( toolTip != null || isButton == true ) {
            tooltipRect                 = toolTip.GetComponent<RectTransform>();
            UICanvasScreenspace         = toolTip.transform.parent.GetComponent<RectTransform>();
        }
        // When a selection menu is set, its parent's RectTransform replaces the one taken from the
        // tooltip above, because this assignment runs later.
        if ( selectionMenu != null ) {
            UICanvasScreenspace         = selectionMenu.transform.parent.GetComponent<RectTransform>();
            
        }
        // Every instance caches the world-space canvas that holds the selection icons, whatever
        // role flags it has.
        selectionIconParent             = GameObject.Find("UI canvas worldspace Selections");
        
        if ( isDetectionPanel == true || isManager == true ) {
            // Subtracting one gives the highest index along each axis of the grid. For example, a
            // size_x of 64 gives an xMax of 63.
            xMax        = TileMap.GetComponent<Tiles>().size_x - 1;
            yMax        = TileMap.GetComponent<Tiles>().size_y - 1;
        }
        // This runs only for the detection panel on a loaded level. The target line colors are
        // updated before the menu colors are copied from the manager.
        if ( isDetectionPanel == true && ManagerMenu.nextLevelToLoad != 0 ) {
            // target colors
            updateTargetLineColors();

            // The double-tap window is read from ManagerOptions on the Manager object. On a new
            // game the field keeps its serialized value.
            doubleTapTimeStep       = Manager.GetComponent<ManagerOptions>().doubleTapTimeStep;

            // This overwrites the highlight taken from the detection panel's own MouseUI near the
            // top of Start, so on a loaded level the manager's value is used. The menu and text
            // colors that follow are copied the same way.
            selectionMenuHighlight  = Manager.GetComponent<MouseUI>().selectionMenuHighlight;
            menuPrimary             = Manager.GetComponent<MouseUI>().menuPrimary;
            menuSecondary           = Manager.GetComponent<MouseUI>().menuSecondary;
            menuTransparent         = Manager.GetComponent<MouseUI>().menuTransparent;
            menuTransparentHighlight = Manager.GetComponent<MouseUI>().menuTransparentHighlight;
            menuHeaderTransparent   = Manager.GetComponent<MouseUI>().menuHeaderTransparent;
            menuTextPrimary         = Manager.GetComponent<MouseUI>().menuTextPrimary;
            menuTextSecondary       = Manager.GetComponent<MouseUI>().menuTextSecondary;
            menuWhiteTransparent    = Manager.GetComponent<MouseUI>().menuWhiteTransparent;
        }
        /* quit panel buttons, always visible so leave visible */
        if( gameObject.name.Length >= 4 && gameObject.name.Substring(0, 4) == "Quit" || gameObject.name.Length >= 6 && gameObject.name.Substring(0, 6) == "Rename") {
            // Matching Quit and Rename objects get a white Image color at startup. They must carry
            // an Image component, or GetComponent returns null.
            GetComponent<Image>().color = Color.white;
        }
    }
}
