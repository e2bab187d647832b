/*
 * Builds the game-options column of the main menu by taking prefab instances from PoolingSystem
 * and parenting each one under mainMenuRight. Each control is renamed, coloured, labelled from
 * languageList and filled with the current stored value. The child objects that react to input
 * carry their own ManagerMenu component, and flags on that component (toggleOn, sliderType,
 * sliderReadyForChange, colour indexes) are set here for them. checkForSelectedColor then marks
 * which swatch of a colour picker matches the selection held on Manager's ManagerMenu.
 * createGameOptionButtons calls it once per picker, and it can be called again with the same
 * picker after the selection changes.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class ManagerMenu : MonoBehaviour
{
    /// <summary>
    /// Creates the controls one after another from a fixed child layout per prefab, so every
    /// GetChild index below depends on that prefab's hierarchy. Labels are read from the
    /// languageList on this object's ManagerOptions, or on Manager's for the colour pickers and
    /// reset buttons. Current values come from Manager's ManagerOptions, MouseUI and ManagerMenu.
    /// </summary>
    void createGameOptionButtons()
    {
        // The pool reference is cached once and reused for every InstantiateAPS call below. Each
        // call takes a prefab name, the position and rotation of mainMenuRight, and mainMenuRight
        // as the parent.
        PoolingSystem pool = PoolingSystem.Instance;

        // Tooltip on/off toggle. Child 0 is the label text and child 1 is the clickable toggle.
        GameObject temp = pool.InstantiateAPS("MainMenuToggle", mainMenuRight.transform.position, mainMenuRight.transform.rotation, mainMenuRight);
        // The label child and the toggle child get their own names, as well as the row itself.
        temp.name = "mainMenuEnableToolTip"; temp.transform.GetChild(0).name = "mainMenuEnableToolTip"; temp.transform.GetChild(1).name = "mainMenuEnableToolTipToggle";
        temp.GetComponent<Image>().color = defaultColor; temp.transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[838];
        // The toggle's colour and its toggleOn flag both mirror tooltipEnable, so the toggle
        // starts in the stored state: accent colour and true when enabled, disabledColor and false
        // otherwise.
        if (Manager.GetComponent<ManagerOptions>().tooltipEnable) { temp.transform.GetChild(1).GetComponent<Image>().color = accentColor; temp.transform.GetChild(1).GetComponent<ManagerMenu>().toggleOn = true; }
        else { temp.transform.GetChild(1).GetComponent<Image>().color = disabledColor; temp.transform.GetChild(1).GetComponent<ManagerMenu>().toggleOn = false; }

        // Tooltip delay slider. Child 0 is the label, child 1 is the Slider and child 2 is the
        // text showing the value.
        temp = pool.InstantiateAPS("MainMenuSlider", mainMenuRight.transform.position, mainMenuRight.transform.rotation, mainMenuRight);
        temp.name = "mainMenuToolTipDelay"; temp.transform.GetChild(0).name = "mainMenuToolTipDelay";
        // The row background gets defaultColor, and the first child of the Slider object gets the
        // accent colour.
        temp.GetComponent<Image>().color = defaultColor; temp.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = accentColor;
        // sliderType tells the slider's own ManagerMenu which setting it controls.
        // setOtherVolumeSliderSettings is called with 0.0, 5.0 and false for this slider.
        temp.transform.GetChild(1).GetComponent<ManagerMenu>().sliderType = "ToolTipDelay"; setOtherVolumeSliderSettings(temp, 0.0f, 5.0f, false);
        temp.transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[840];
        // The slider starts at the stored tooltipDelay, and the value text shows the same number
        // through a plain ToString with no fixed decimal format.
        temp.transform.GetChild(1).GetComponent<Slider>().value = Manager.GetComponent<ManagerOptions>().tooltipDelay;
        temp.transform.GetChild(2).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().tooltipDelay.ToString();
        // The flag is raised only after the slider value and its text have been filled in.
        // Anything that checks it therefore sees the control as ready only once it holds the
        // stored setting.
        temp.transform.GetChild(1).GetComponent<ManagerMenu>().sliderReadyForChange = true;

        // Panel transparency slider. It has the same layout and steps as the delay slider, but
        // sliderType is PanelTransparency and setOtherVolumeSliderSettings is called with 0.0 and
        // 1.0.
        temp = pool.InstantiateAPS("MainMenuSlider", mainMenuRight.transform.position, mainMenuRight.transform.rotation, mainMenuRight);
        temp.name = "mainMenuPanelTransparency"; temp.transform.GetChild(0).name = "mainMenuPanelTransparency";
        temp.GetComponent<Image>().color = defaultColor; temp.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = accentColor;
        temp.transform.GetChild(1).GetComponent<ManagerMenu>().sliderType = "PanelTransparency"; setOtherVolumeSliderSettings(temp, 0.0f, 1f, false);
        temp.transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[889];
        temp.transform.GetChild(1).GetComponent<Slider>().value = Manager.GetComponent<ManagerOptions>().panelTransparency;
        temp.transform.GetChild(2).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().panelTransparency.ToString();
        // This flag is set last here too, after the value and text are in place.
        temp.transform.GetChild(1).GetComponent<ManagerMenu>().sliderReadyForChange = true;

        // Up/down counter for the crew panel. Child 0 is the label. Under child 1, children 0 and
        // 1 are the down and up buttons and child 2 is the count text.
        temp = pool.InstantiateAPS("MainMenuUpDown", mainMenuRight.transform.position, mainMenuRight.transform.rotation, mainMenuRight);
        temp.name = "mainMenuCrewCount"; temp.GetComponent<Image>().color = defaultColor;
        temp.transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[900]; temp.transform.GetChild(0).name = "mainMenuCrewCount";
        // The count text starts at crewPanelMaxCount taken from Manager's MouseUI.
        temp.transform.GetChild(1).transform.GetChild(2).GetComponent<Text>().text = Manager.GetComponent<MouseUI>().crewPanelMaxCount.ToString();
        temp.transform.GetChild(1).transform.GetChild(0).name = "mainMenuCrewPanelUIDown"; temp.transform.GetChild(1).transform.GetChild(1).name = "mainMenuCrewPanelUIUp";
        temp.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = accentColor; temp.transform.GetChild(1).transform.GetChild(1).GetComponent<Image>().color = accentColor;
        // Both buttons get toggleOn set to true and the accent colour without checking any stored
        // option. This differs from the tooltip toggle.
        temp.transform.GetChild(1).transform.GetChild(0).GetComponent<ManagerMenu>().toggleOn = true; temp.transform.GetChild(1).transform.GetChild(1).GetComponent<ManagerMenu>().toggleOn = true;

        // Task panel counter, built the same way as the crew counter but reading
        // taskPanelMaxCount.
        temp = pool.InstantiateAPS("MainMenuUpDown", mainMenuRight.transform.position, mainMenuRight.transform.rotation, mainMenuRight);
        temp.name = "mainMenuTaskCount"; temp.GetComponent<Image>().color = defaultColor;
        temp.transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[903]; temp.transform.GetChild(0).name = "mainMenuTaskCount";
        temp.transform.GetChild(1).transform.GetChild(2).GetComponent<Text>().text = Manager.GetComponent<MouseUI>().taskPanelMaxCount.ToString();
        temp.transform.GetChild(1).transform.GetChild(0).name = "mainMenuTaskPanelUIDown"; temp.transform.GetChild(1).transform.GetChild(1).name = "mainMenuTaskPanelUIUp";
        temp.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = accentColor; temp.transform.GetChild(1).transform.GetChild(1).GetComponent<Image>().color = accentColor;
        temp.transform.GetChild(1).transform.GetChild(0).GetComponent<ManagerMenu>().toggleOn = true; temp.transform.GetChild(1).transform.GetChild(1).GetComponent<ManagerMenu>().toggleOn = true;

        // Structure panel counter, built the same way but reading structurePanelMaxCount.
        temp = pool.InstantiateAPS("MainMenuUpDown", mainMenuRight.transform.position, mainMenuRight.transform.rotation, mainMenuRight);
        temp.name = "mainMenuStructureCount"; temp.GetComponent<Image>().color = defaultColor;
        temp.transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[905]; temp.transform.GetChild(0).name = "mainMenuStructureCount";
        temp.transform.GetChild(1).transform.GetChild(2).GetComponent<Text>().text = Manager.GetComponent<MouseUI>().structurePanelMaxCount.ToString();
        temp.transform.GetChild(1).transform.GetChild(0).name = "mainMenuStructurePanelUIDown"; temp.transform.GetChild(1).transform.GetChild(1).name = "mainMenuStructurePanelUIUp";
        temp.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = accentColor; temp.transform.GetChild(1).transform.GetChild(1).GetComponent<Image>().color = accentColor;
        temp.transform.GetChild(1).transform.GetChild(0).GetComponent<ManagerMenu>().toggleOn = true; temp.transform.GetChild(1).transform.GetChild(1).GetComponent<ManagerMenu>().toggleOn = true;

        // Notification panel counter, built the same way but reading notificationPanelMaxCount.
        temp = pool.InstantiateAPS("MainMenuUpDown", mainMenuRight.transform.position, mainMenuRight.transform.rotation, mainMenuRight);
        temp.name = "mainMenuNotificationCount"; temp.GetComponent<Image>().color = defaultColor;
        temp.transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[911]; temp.transform.GetChild(0).name = "mainMenuNotificationCount";
        temp.transform.GetChild(1).transform.GetChild(2).GetComponent<Text>().text = Manager.GetComponent<MouseUI>().notificationPanelMaxCount.ToString();
        temp.transform.GetChild(1).transform.GetChild(0).name = "mainMenuNotificationPanelUIDown"; temp.transform.GetChild(1).transform.GetChild(1).name = "mainMenuNotificationPanelUIUp";
        temp.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = accentColor; temp.transform.GetChild(1).transform.GetChild(1).GetComponent<Image>().color = accentColor;
        temp.transform.GetChild(1).transform.GetChild(0).GetComponent<ManagerMenu>().toggleOn = true; temp.transform.GetChild(1).transform.GetChild(1).GetComponent<ManagerMenu>().toggleOn = true;

        // UI scale row. Under child 1, child 0 is an increment button with its own text, child 1
        // is down, child 2 is up and child 3 is the current scale text.
        temp = pool.InstantiateAPS("MainMenuDualToggle", mainMenuRight.transform.position, mainMenuRight.transform.rotation, mainMenuRight);
        temp.name = "mainMenuScaleUI"; temp.GetComponent<Image>().color = defaultColor;
        temp.transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[844]; temp.transform.GetChild(0).name = "mainMenuScaleUI";
        // The increment button's text is "+/- " followed by uiScaleIncrement from Manager's
        // ManagerMenu.
        temp.transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = "+/- " + Manager.GetComponent<ManagerMenu>().uiScaleIncrement;
        // F4 formats the scale with four decimals, so a UIScale of 1.25 shows as "1.2500".
        temp.transform.GetChild(1).transform.GetChild(3).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().UIScale.ToString("F4");
        temp.transform.GetChild(1).transform.GetChild(0).name = "mainMenuScaleUIincrement"; temp.transform.GetChild(1).transform.GetChild(1).name = "mainMenuScaleUIDown"; temp.transform.GetChild(1).transform.GetChild(2).name = "mainMenuScaleUIUp";
        temp.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = accentColor; temp.transform.GetChild(1).transform.GetChild(1).GetComponent<Image>().color = accentColor; temp.transform.GetChild(1).transform.GetChild(2).GetComponent<Image>().color = accentColor;
        // All three buttons start with toggleOn true.
        temp.transform.GetChild(1).transform.GetChild(0).GetComponent<ManagerMenu>().toggleOn = true; temp.transform.GetChild(1).transform.GetChild(1).GetComponent<ManagerMenu>().toggleOn = true; temp.transform.GetChild(1).transform.GetChild(2).GetComponent<ManagerMenu>().toggleOn = true;

        // Accent colour picker. Child 0 is the label and children 1 to 7 are swatches. Swatch
        // child n holds menuAccentColors[n - 1], so this needs at least seven entries in that
        // array.
        temp = pool.InstantiateAPS("MainMenuMultiSelect", mainMenuRight.transform.position, mainMenuRight.transform.rotation, mainMenuRight);
        temp.name = "mainMenuColorAccent"; temp.transform.GetChild(0).name = "mainMenuColorAccent";
        temp.transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[857];
        temp.GetComponent<Image>().color = defaultColor;
        // Each swatch sets both its own Image and its inner child 0 Image to the colour.
        // checkForSelectedColor later changes only the outer Image, so the inner one keeps showing
        // the colour.
        temp.transform.GetChild(1).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().menuAccentColors[0]; temp.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().menuAccentColors[0];
        // The stored index is how checkForSelectedColor matches a swatch to the selected colour.
        // The name is the same on all seven swatches, so the name alone does not tell them apart.
        temp.transform.GetChild(1).GetComponent<ManagerMenu>().menuAccentColorIndex = 0; temp.transform.GetChild(1).name = "mainMenuColorAccentButton";
        temp.transform.GetChild(2).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().menuAccentColors[1]; temp.transform.GetChild(2).transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().menuAccentColors[1];
        temp.transform.GetChild(2).GetComponent<ManagerMenu>().menuAccentColorIndex = 1; temp.transform.GetChild(2).name = "mainMenuColorAccentButton";
        temp.transform.GetChild(3).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().menuAccentColors[2]; temp.transform.GetChild(3).transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().menuAccentColors[2];
        temp.transform.GetChild(3).GetComponent<ManagerMenu>().menuAccentColorIndex = 2; temp.transform.GetChild(3).name = "mainMenuColorAccentButton";
        temp.transform.GetChild(4).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().menuAccentColors[3]; temp.transform.GetChild(4).transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().menuAccentColors[3];
        temp.transform.GetChild(4).GetComponent<ManagerMenu>().menuAccentColorIndex = 3; temp.transform.GetChild(4).name = "mainMenuColorAccentButton";
        temp.transform.GetChild(5).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().menuAccentColors[4]; temp.transform.GetChild(5).transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().menuAccentColors[4];
        temp.transform.GetChild(5).GetComponent<ManagerMenu>().menuAccentColorIndex = 4; temp.transform.GetChild(5).name = "mainMenuColorAccentButton";
        temp.transform.GetChild(6).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().menuAccentColors[5]; temp.transform.GetChild(6).transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().menuAccentColors[5];
        temp.transform.GetChild(6).GetComponent<ManagerMenu>().menuAccentColorIndex = 5; temp.transform.GetChild(6).name = "mainMenuColorAccentButton";
        temp.transform.GetChild(7).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().menuAccentColors[6]; temp.transform.GetChild(7).transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().menuAccentColors[6];
        temp.transform.GetChild(7).GetComponent<ManagerMenu>().menuAccentColorIndex = 6; temp.transform.GetChild(7).name = "mainMenuColorAccentButton";
        // Marks the swatch that matches the current accent selection once all seven indexes have
        // been assigned. Calling it earlier would compare swatches whose index has not been set
        // yet.
        checkForSelectedColor("accent", temp);

        // Notification colour picker. It uses the same swatch layout as the accent picker but
        // reads notificationColors and sets notificationColorIndex.
        temp = pool.InstantiateAPS("MainMenuMultiSelect", mainMenuRight.transform.position, mainMenuRight.transform.rotation, mainMenuRight);
        temp.name = "mainMenuNotificationColorButton"; temp.transform.GetChild(0).name = "mainMenuNotificationColorButton";
        temp.transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[891];
        temp.GetComponent<Image>().color = defaultColor;
        temp.transform.GetChild(1).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().notificationColors[0]; temp.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().notificationColors[0];
        temp.transform.GetChild(1).GetComponent<ManagerMenu>().notificationColorIndex = 0; temp.transform.GetChild(1).name = "mainMenuNotificationColorButton";
        temp.transform.GetChild(2).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().notificationColors[1]; temp.transform.GetChild(2).transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().notificationColors[1];
        temp.transform.GetChild(2).GetComponent<ManagerMenu>().notificationColorIndex = 1; temp.transform.GetChild(2).name = "mainMenuNotificationColorButton";
        temp.transform.GetChild(3).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().notificationColors[2]; temp.transform.GetChild(3).transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().notificationColors[2];
        temp.transform.GetChild(3).GetComponent<ManagerMenu>().notificationColorIndex = 2; temp.transform.GetChild(3).name = "mainMenuNotificationColorButton";
        temp.transform.GetChild(4).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().notificationColors[3]; temp.transform.GetChild(4).transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().notificationColors[3];
        temp.transform.GetChild(4).GetComponent<ManagerMenu>().notificationColorIndex = 3; temp.transform.GetChild(4).name = "mainMenuNotificationColorButton";
        temp.transform.GetChild(5).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().notificationColors[4]; temp.transform.GetChild(5).transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().notificationColors[4];
        temp.transform.GetChild(5).GetComponent<ManagerMenu>().notificationColorIndex = 4; temp.transform.GetChild(5).name = "mainMenuNotificationColorButton";
        temp.transform.GetChild(6).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().notificationColors[5]; temp.transform.GetChild(6).transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().notificationColors[5];
        temp.transform.GetChild(6).GetComponent<ManagerMenu>().notificationColorIndex = 5; temp.transform.GetChild(6).name = "mainMenuNotificationColorButton";
        temp.transform.GetChild(7).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().notificationColors[6]; temp.transform.GetChild(7).transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().notificationColors[6];
        temp.transform.GetChild(7).GetComponent<ManagerMenu>().notificationColorIndex = 6; temp.transform.GetChild(7).name = "mainMenuNotificationColorButton";
        // Marks the current notification colour in the same way, after every swatch has its index.
        checkForSelectedColor("notification", temp);

        // Language row. Child 0 is the label and child 1 is a button whose inner text shows the
        // active language.
        temp = pool.InstantiateAPS("MainMenuLanguageRebind", mainMenuRight.transform.position, mainMenuRight.transform.rotation, mainMenuRight);
        temp.GetComponent<Image>().color = defaultColor;
        temp.transform.GetChild(0).name = "mainMenuSetLanguage"; temp.transform.GetChild(1).name = "mainMenuSetLanguageButton";
        temp.transform.GetChild(0).GetComponent<Text>().text = GetComponent<ManagerOptions>().languageList[876];
        temp.GetComponent<Image>().color = defaultColor; temp.transform.GetChild(1).GetComponent<Image>().color = menuSecondaryColor;
        // The text comes from the static ManagerOptions.Language, not from an instance.
        temp.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = ManagerOptions.Language;

        // The two wide buttons, for resetting settings and controls, are only named, coloured and
        // labelled here. No stored value or flag is set on them.
        temp = pool.InstantiateAPS("MainMenuRightButtonWide", mainMenuRight.transform.position, mainMenuRight.transform.rotation, mainMenuRight);
        temp.GetComponent<Image>().color = defaultColor; temp.name = "mainMenuResetSettings"; temp.transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[859];
        temp = pool.InstantiateAPS("MainMenuRightButtonWide", mainMenuRight.transform.position, mainMenuRight.transform.rotation, mainMenuRight);
        temp.GetComponent<Image>().color = defaultColor; temp.name = "mainMenuResetControls"; temp.transform.GetChild(0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[907];
    }



    /// <summary>
    /// Highlights the selected swatch in a picker built by createGameOptionButtons. The parent must
    /// have children 1 to 7, each with a ManagerMenu. Every swatch is assigned a colour on each
    /// call, so calling it again after a selection change also clears the old mark.
    /// </summary>
    public void checkForSelectedColor(string type, GameObject parent)
    {
        // The two type strings are checked separately. Any other string leaves the picker
        // unchanged.
        if(type == "accent")
        {
            // Children 1 to 7 are the swatches. Child 0 is the label, so it is skipped.
            for(int i = 1; i <= 7; i++)
            {
                // Compares the swatch's own index with the selection held on Manager's
                // ManagerMenu. If that selection is outside 0 to 6, no swatch matches and all of
                // them show their colour.
                if(parent.transform.GetChild(i).GetComponent<ManagerMenu>().menuAccentColorIndex == Manager.GetComponent<ManagerMenu>().menuAccentColorIndex)
                {
                    // The selected swatch's outer Image becomes defaultColor while its inner Image
                    // keeps the colour. For example, with a selected index of 3, child 4 gets the
                    // defaultColor frame.
                    parent.transform.GetChild(i).GetComponent<Image>().color = defaultColor;
                }
                else
                {
                    // Any other swatch gets its own colour back, looked up by its stored index.
                    // This undoes a mark left by an earlier call.
                    parent.transform.GetChild(i).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().menuAccentColors[parent.transform.GetChild(i).GetComponent<ManagerMenu>().menuAccentColorIndex];
                }
            }
        }
        // The notification picker is handled the same way, using notificationColorIndex and
        // notificationColors.
        if(type == "notification")
        {
            for(int i = 1; i <= 7; i++)
            {
                // Matches against the notification selection held on Manager's ManagerMenu.
                if(parent.transform.GetChild(i).GetComponent<ManagerMenu>().notificationColorIndex == Manager.GetComponent<ManagerMenu>().notificationColorIndex)
                {
                    parent.transform.GetChild(i).GetComponent<Image>().color = defaultColor;
                }
                else
                {
                    // Unselected notification swatches get their colour back from
                    // notificationColors by their own index.
                    parent.transform.GetChild(i).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().notificationColors[parent.transform.GetChild(i).GetComponent<ManagerMenu>().notificationColorIndex];
                }
            }
        }
    }
}
