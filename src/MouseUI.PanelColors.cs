/*
 * Recolours the ship interface in one pass by copying colours into the Image and Text components
 * of the panels, buttons, icons, bars and resource badges this component references. Source
 * colours come from palette fields on this component, from the MouseTile, Structures and Tiles
 * components on TileMap, and from the ManagerResources component on Manager. Most tints are a
 * source colour passed through adjustColorBrightness with one of three factors: iconBrightness,
 * barBrightness or barBackground. As a result, an icon, its bar fill and the strip behind it share
 * a hue at different strengths. Color is a struct, so each assignment copies the value, and a
 * source that changes later leaves these components as they are until they are set again.
 */
using UnityEngine;
using Pathfinding;
using UnityEngine.EventSystems;
using System;
using Random = UnityEngine.Random;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class MouseUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    /// <summary>
    /// Takes no input and returns nothing; all its work is writing colours onto UI components.
    /// Every GetComponent call here must find its component. Unity returns null for a missing one,
    /// and reading or writing .color on that null throws, which stops the rest of the recolouring
    /// partway through. Lookups are repeated on each line rather than cached, so no stored
    /// reference can go stale between calls.
    /// </summary>
    private void updateUIPanelsColors()
    {

        // Collapsable Panels
        GeneralColor.GetComponent<Image>().color = generalColor;
        ScienceColor.GetComponent<Image>().color = scienceColor;
        SystemsColor.GetComponent<Image>().color = systemsColor;
        EngineerColor.GetComponent<Image>().color = engineerColor;
        MilitaryColor.GetComponent<Image>().color = militaryColor;
        CaptainColor.GetComponent<Image>().color = captainColor;

        // The six build-category tabs all take canBuildColor from the MouseTile component on
        // TileMap, so they always match each other and change together with that one value.
        defencesColor.GetComponent<Image>().color = TileMap.GetComponent<MouseTile>().canBuildColor;
        weaponsColor.GetComponent<Image>().color = TileMap.GetComponent<MouseTile>().canBuildColor;
        engineeringColor.GetComponent<Image>().color = TileMap.GetComponent<MouseTile>().canBuildColor;
        furnitureColor.GetComponent<Image>().color = TileMap.GetComponent<MouseTile>().canBuildColor;
        utilityColor.GetComponent<Image>().color = TileMap.GetComponent<MouseTile>().canBuildColor;
        operationsColor.GetComponent<Image>().color = TileMap.GetComponent<MouseTile>().canBuildColor;
        // Prioritize, like most tints below, reads from the first entry of the Structures array.
        // That array must hold at least one element, or indexing it throws
        // IndexOutOfRangeException.
        prioritizeColor.GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].prioritizeIconColor;
        // Remove takes cantBuildColor, the counterpart of the colour given to the category tabs
        // above, so it differs from them whenever those two tile colours differ.
        removeColor.GetComponent<Image>().color = TileMap.GetComponent<MouseTile>().cantBuildColor;

        // Resource counts, section titles and the own-ship and target status labels all take
        // menuTextPrimary. The job buttons and their labels further down take menuTextSecondary
        // instead.
        textMetal.GetComponent<Text>().color = menuTextPrimary;
        textFood.GetComponent<Text>().color = menuTextPrimary;
        textWater.GetComponent<Text>().color = menuTextPrimary;
        textCargo.GetComponent<Text>().color = menuTextPrimary;
        textCPU.GetComponent<Text>().color = menuTextPrimary;

        // The crew, build and colour section titles share menuTextPrimary with the resource
        // counts, so headings and counts change together with one field.
        titleCrew.GetComponent<Text>().color = menuTextPrimary;
        titleBuild.GetComponent<Text>().color = menuTextPrimary;
        titleColor.GetComponent<Text>().color = menuTextPrimary;

        textShield.GetComponent<Text>().color = menuTextPrimary;
        textArmor.GetComponent<Text>().color = menuTextPrimary;
        textStructure.GetComponent<Text>().color = menuTextPrimary;
        textPower.GetComponent<Text>().color = menuTextPrimary;

        // The target block has no power label, unlike the own-ship block above, so only its title,
        // shield, armor and structure texts are set.
        titleTarget.GetComponent<Text>().color = menuTextPrimary;
        textTargetShield.GetComponent<Text>().color = menuTextPrimary;
        textTargetArmor.GetComponent<Text>().color = menuTextPrimary;
        textTargetStructure.GetComponent<Text>().color = menuTextPrimary;

        // Buttons
        generalText.GetComponent<Text>().color = menuTextSecondary;
        scienceText.GetComponent<Text>().color = menuTextSecondary;
        systemsText.GetComponent<Text>().color = menuTextSecondary;
        engineerText.GetComponent<Text>().color = menuTextSecondary;
        militaryText.GetComponent<Text>().color = menuTextSecondary;
        captainText.GetComponent<Text>().color = menuTextSecondary;

        // The Down and Up controls are Buttons whose first child carries the label Text.
        // GetChild(0) fails if a button has no child, so each label must stay the first child in
        // the hierarchy.
        generalDown.transform.GetChild(0).GetComponent<Text>().color = menuTextSecondary;
        scienceDown.transform.GetChild(0).GetComponent<Text>().color = menuTextSecondary;
        systemsDown.transform.GetChild(0).GetComponent<Text>().color = menuTextSecondary;
        engineerDown.transform.GetChild(0).GetComponent<Text>().color = menuTextSecondary;
        militaryDown.transform.GetChild(0).GetComponent<Text>().color = menuTextSecondary;
        captainDown.transform.GetChild(0).GetComponent<Text>().color = menuTextSecondary;

        generalUp.transform.GetChild(0).GetComponent<Text>().color = menuTextSecondary;
        scienceUp.transform.GetChild(0).GetComponent<Text>().color = menuTextSecondary;
        engineerUp.transform.GetChild(0).GetComponent<Text>().color = menuTextSecondary;
        systemsUp.transform.GetChild(0).GetComponent<Text>().color = menuTextSecondary;
        militaryUp.transform.GetChild(0).GetComponent<Text>().color = menuTextSecondary;
        captainUp.transform.GetChild(0).GetComponent<Text>().color = menuTextSecondary;

        // The same first-child rule applies to each job image: its label Text must be child 0.
        generalImage.transform.GetChild(0).GetComponent<Text>().color = menuTextSecondary;
        scienceImage.transform.GetChild(0).GetComponent<Text>().color = menuTextSecondary;
        systemsImage.transform.GetChild(0).GetComponent<Text>().color = menuTextSecondary;
        engineerImage.transform.GetChild(0).GetComponent<Text>().color = menuTextSecondary;
        militaryImage.transform.GetChild(0).GetComponent<Text>().color = menuTextSecondary;
        captainImage.transform.GetChild(0).GetComponent<Text>().color = menuTextSecondary;

        // The job number title uses the secondary text colour, unlike the other titles, which take
        // the primary one.
        titleJobNumber.GetComponent<Text>().color = menuTextSecondary;

        // Name strips and the job title image use menuPrimary, while the job images further down
        // use menuSecondary, giving two shades of the menu palette.
        generalName.GetComponent<Image>().color = menuPrimary;
        scienceName.GetComponent<Image>().color = menuPrimary;
        systemsName.GetComponent<Image>().color = menuPrimary;
        engineerName.GetComponent<Image>().color = menuPrimary;
        militaryName.GetComponent<Image>().color = menuPrimary;
        captainName.GetComponent<Image>().color = menuPrimary;
        titleJobImage.GetComponent<Image>().color = menuPrimary;

        // ColorBlock is a struct, so reading colors yields a copy, and the new disabledColor only
        // takes effect once the block is assigned back. The same block, copied from generalDown,
        // goes to all six Down buttons. They therefore also inherit generalDown's normal,
        // highlighted and pressed colours, not just the disabled one. For example, a highlight
        // colour set only on scienceDown in the editor is replaced here.
        ColorBlock colorBlock = generalDown.colors;
        colorBlock.disabledColor = menuSecondary;
        generalDown.colors = colorBlock;
        scienceDown.colors = colorBlock;
        systemsDown.colors = colorBlock;
        engineerDown.colors = colorBlock;
        militaryDown.colors = colorBlock;
        captainDown.colors = colorBlock;

        // Up buttons repeat the pattern with a separate block copied from generalUp. They take
        // generalUp's other colours rather than generalDown's.
        colorBlock = generalUp.colors;
        colorBlock.disabledColor = menuSecondary;
        generalUp.colors = colorBlock;
        scienceUp.colors = colorBlock;
        systemsUp.colors = colorBlock;
        engineerUp.colors = colorBlock;
        militaryUp.colors = colorBlock;
        captainUp.colors = colorBlock;

        // Job images take menuSecondary, while their child labels were set earlier to
        // menuTextSecondary.
        generalImage.GetComponent<Image>().color = menuSecondary;
        scienceImage.GetComponent<Image>().color = menuSecondary;
        systemsImage.GetComponent<Image>().color = menuSecondary;
        engineerImage.GetComponent<Image>().color = menuSecondary;
        militaryImage.GetComponent<Image>().color = menuSecondary;
        captainImage.GetComponent<Image>().color = menuSecondary;

        // Backgrounds are delegated to updatePanelBackgrounds, called with true on the MouseUI
        // component attached to Manager, which need not be this instance.
        Manager.GetComponent<MouseUI>().updatePanelBackgrounds(true);

        // Text Notification Panel
        panelNotification.transform.GetChild(1).GetComponent<Image>().color = Color.black;
        // The notification, crew and tasks panels each have child 1, and child 1 beneath it,
        // painted plain black regardless of the palette. The indices assume that child order in
        // the hierarchy.
        panelNotification.transform.GetChild(1).transform.GetChild(1).GetComponent<Image>().color = Color.black;
        panelCrew.transform.GetChild(1).GetComponent<Image>().color = Color.black;
        panelCrew.transform.GetChild(1).transform.GetChild(1).GetComponent<Image>().color = Color.black;
        panelTasks.transform.GetChild(1).GetComponent<Image>().color = Color.black;
        panelTasks.transform.GetChild(1).transform.GetChild(1).GetComponent<Image>().color = Color.black;

        // Inside child 2 of the tasks panel, children 2, 3 and 4 are tinted with the metal,
        // silicon and gold resource colours at iconBrightness. The first child of each gets the
        // same tint as its parent.
        panelTasks.transform.GetChild(2).transform.GetChild(2).GetComponent<Image>().color = adjustColorBrightness(Manager.GetComponent<ManagerResources>().resourceMetal, iconBrightness);
        panelTasks.transform.GetChild(2).transform.GetChild(2).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(Manager.GetComponent<ManagerResources>().resourceMetal, iconBrightness);
        panelTasks.transform.GetChild(2).transform.GetChild(3).GetComponent<Image>().color = adjustColorBrightness(Manager.GetComponent<ManagerResources>().resourceSilicon, iconBrightness);
        panelTasks.transform.GetChild(2).transform.GetChild(3).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(Manager.GetComponent<ManagerResources>().resourceSilicon, iconBrightness);
        panelTasks.transform.GetChild(2).transform.GetChild(4).GetComponent<Image>().color = adjustColorBrightness(Manager.GetComponent<ManagerResources>().resourceGold, iconBrightness);
        panelTasks.transform.GetChild(2).transform.GetChild(4).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(Manager.GetComponent<ManagerResources>().resourceGold, iconBrightness);

        // Right side panel
        panelStructures.transform.GetChild(1).GetComponent<Image>().color = Color.black;
        // The structures panel on the right follows the same black child 1 and grandchild 1 layout
        // as the panels above.
        panelStructures.transform.GetChild(1).transform.GetChild(1).GetComponent<Image>().color = Color.black;

        // Icons
        shieldIcon.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureShieldModeColor, iconBrightness);
        // Armor draws on hullArmorColor from the Tiles component instead of a Structures entry.
        // The same holds for the armor recharge icon, bar and background below, so all four armor
        // elements follow that tile colour.
        armorIcon.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Tiles>().hullArmorColor, iconBrightness);
        structureIcon.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureHullColor, iconBrightness);
        heatIcon.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureHeatConsoleModeColor, iconBrightness);
        structureIcon.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureHullColor, iconBrightness);
        accuracyIcon.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureTargetingConsoleModeColor, iconBrightness);
        evadeIcon.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureNavConsoleModeColor, iconBrightness);
        radarIcon.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureRadarConsoleModeColor, iconBrightness);
        // Warp and auto-target buttons reuse the nav console colour of the evade icon. The code
        // image and the three alert buttons below reuse the targeting console colour of the
        // accuracy icon.
        warpButton.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureNavConsoleModeColor, iconBrightness);
        autoTargetButton.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureNavConsoleModeColor, iconBrightness);
        codeImage.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureTargetingConsoleModeColor, iconBrightness);
        battleStationsButton.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureTargetingConsoleModeColor, iconBrightness);
        greyAlertButton.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureTargetingConsoleModeColor, iconBrightness);
        blackAlertButton.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureTargetingConsoleModeColor, iconBrightness);

        // Recharge icons repeat the four status icon sources at the same iconBrightness, so each
        // matches its status icon exactly.
        shieldRechargeIcon.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureShieldModeColor, iconBrightness);
        armorRechargeIcon.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Tiles>().hullArmorColor, iconBrightness);
        structureRechargeIcon.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureHullColor, iconBrightness);
        heatRechargeIcon.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureHeatConsoleModeColor, iconBrightness);

        // Bars
        shieldBar.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureShieldModeColor, barBrightness);
        armorBar.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Tiles>().hullArmorColor, barBrightness);
        structureBar.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureHullColor, barBrightness);
        // Power, cargo, CPU and heat bars use the reactor, crate, CPU and heat console colours,
        // the same sources as their icons and backgrounds elsewhere in this method.
        powerBar.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureReactorModeColor, barBrightness);
        cargoBar.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureCrateColor, barBrightness);
        cpuBar.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureCPUModeColor, barBrightness);
        heatBar.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureHeatConsoleModeColor, barBrightness);

        // Each research entry has three layers. The entry itself takes the raw research console
        // colour. Its child 1 is the track at barBackground strength, and child 0 of child 1 is
        // the fill at barBrightness, matching the status bars above.
        researchEngineering.GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor;
        researchUtility.GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor;
        researchOperations.GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor;
        researchWeapons.GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor;
        researchDefences.GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor;

        researchEngineering.transform.GetChild(1).GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor, barBackground);
        researchUtility.transform.GetChild(1).GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor, barBackground);
        researchOperations.transform.GetChild(1).GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor, barBackground);
        researchWeapons.transform.GetChild(1).GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor, barBackground);
        researchDefences.transform.GetChild(1).GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor, barBackground);

        researchEngineering.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor, barBrightness);
        researchUtility.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor, barBrightness);
        researchOperations.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor, barBrightness);
        researchWeapons.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor, barBrightness);
        researchDefences.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor, barBrightness);


        // These three icons use barBrightness rather than iconBrightness, so each matches its own
        // bar fill exactly rather than the status icons above.
        cpuIcon.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureCPUModeColor, barBrightness);
        powerIcon.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureReactorModeColor, barBrightness);
        cargoIcon.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureCrateColor, barBrightness);

        // Background Bars
        shieldBackground.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureShieldModeColor, barBackground);
        // Each background uses the same source as its bar but with barBackground, so a bar and the
        // strip behind it differ only by that factor.
        armorBackground.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Tiles>().hullArmorColor, barBackground);
        structureBackground.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureHullColor, barBackground);
        cargoBackground.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureCrateColor, barBackground);
        cpuBackground.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureCPUModeColor, barBackground);
        powerBackground.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureReactorModeColor, barBackground);
        heatBackground.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureHeatConsoleModeColor, barBackground);

        // Resource images
        imageMetal.GetComponent<Image>().color = adjustColorBrightness(Manager.GetComponent<ManagerResources>().resourceMetal, barBrightness);
        // Metal, gold, silicon and credit come from ManagerResources on Manager. Food and water
        // are taken instead from the plant and water cooler colours of the first Structures entry.
        imageGold.GetComponent<Image>().color = adjustColorBrightness(Manager.GetComponent<ManagerResources>().resourceGold, barBrightness);
        imageSilicon.GetComponent<Image>().color = adjustColorBrightness(Manager.GetComponent<ManagerResources>().resourceSilicon, barBrightness);
        imageFood.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structurePlantColor, barBrightness);
        imageWater.GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureWaterCoolerModeColor, barBrightness);
        imageCredit.GetComponent<Image>().color = adjustColorBrightness(Manager.GetComponent<ManagerResources>().resourceCredit, barBrightness);

        // Images behind text of resources
        imageMetalText.GetComponent<Image>().color = imageMetal.GetComponent<Image>().color;
        // These copies read back the colours just written to the resource images, so they must
        // stay after those assignments. Placed earlier, they would give the text backgrounds the
        // colours left by the previous call.
        imageGoldText.GetComponent<Image>().color = imageGold.GetComponent<Image>().color;
        imageSiliconText.GetComponent<Image>().color = imageSilicon.GetComponent<Image>().color;
        imageFoodText.GetComponent<Image>().color = imageFood.GetComponent<Image>().color;
        imageWaterText.GetComponent<Image>().color = imageWater.GetComponent<Image>().color;
        imageCreditText.GetComponent<Image>().color = imageCredit.GetComponent<Image>().color;

        // Only presets whose saved flag is false are reset to menuWhiteTransparent. A saved preset
        // keeps whatever colour its image already has, since nothing here writes to it. For
        // example, with presets 1 and 4 saved, eight slots are cleared and those two are left
        // unchanged.
        if (!TileMap.GetComponent<Structures>().structure[0].colorPresetSaved1) { ColorPreset1.GetComponent<Image>().color = menuWhiteTransparent; }
        if (!TileMap.GetComponent<Structures>().structure[0].colorPresetSaved2) { ColorPreset2.GetComponent<Image>().color = menuWhiteTransparent; }
        if (!TileMap.GetComponent<Structures>().structure[0].colorPresetSaved3) { ColorPreset3.GetComponent<Image>().color = menuWhiteTransparent; }
        if (!TileMap.GetComponent<Structures>().structure[0].colorPresetSaved4) { ColorPreset4.GetComponent<Image>().color = menuWhiteTransparent; }
        if (!TileMap.GetComponent<Structures>().structure[0].colorPresetSaved5) { ColorPreset5.GetComponent<Image>().color = menuWhiteTransparent; }
        if (!TileMap.GetComponent<Structures>().structure[0].colorPresetSaved6) { ColorPreset6.GetComponent<Image>().color = menuWhiteTransparent; }
        if (!TileMap.GetComponent<Structures>().structure[0].colorPresetSaved7) { ColorPreset7.GetComponent<Image>().color = menuWhiteTransparent; }
        if (!TileMap.GetComponent<Structures>().structure[0].colorPresetSaved8) { ColorPreset8.GetComponent<Image>().color = menuWhiteTransparent; }
        if (!TileMap.GetComponent<Structures>().structure[0].colorPresetSaved9) { ColorPreset9.GetComponent<Image>().color = menuWhiteTransparent; }
        if (!TileMap.GetComponent<Structures>().structure[0].colorPresetSaved10) { ColorPreset10.GetComponent<Image>().color = menuWhiteTransparent; }

    }
}
