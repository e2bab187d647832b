/*
 * Builds the control-settings rows and an alarm toggle on the right-hand main menu panel from
 * pooled slider and toggle prefabs, showing values held by the Manager object's ManagerOptions.
 * Each row is spawned at mainMenuRight's position and rotation, parented to it, then renamed,
 * colored and labeled. Labels come from languageList on this object's own ManagerOptions, while
 * current values come from Manager's. The nested ManagerMenu on child 1 of each row receives a
 * sliderType or toggleOn value, tying that control to the option it stands for.
 */
using UnityEngine;

public partial class ManagerMenu : MonoBehaviour {

    /// <summary>
    /// Adds five rows in a fixed order: drag sensitivity slider, zoom sensitivity slider,
    /// zoom-to-cursor toggle, zoom invert toggle and double-tap timer slider. The Slider and Toggle
    /// locals are reused for each new row, so a row must be fully set up before the next one is
    /// spawned.
    /// </summary>
    private void createControlOptionButtons() {

        PoolingSystem Pooler = PoolingSystem.Instance;

        // Slider prefab layout as used here: child 0 is the label Text, child 1 holds the UI
        // Slider and a ManagerMenu, with a fill Image as its own child 0, and child 2 is the Text
        // showing the number.
        GameObject Slider = Pooler.InstantiateAPS("MainMenuSlider", (mainMenuRight).transform.position, (mainMenuRight).transform.rotation, (mainMenuRight));
        Slider.name = "mainMenuDragSensitivity";
        Slider.transform.GetChild(0).name = "mainMenuDragSensitivity";
        Slider.GetComponent<UnityEngine.UI.Image>().color = defaultColor;
        Slider.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = accentColor;
        // The sliderType string tags this slider's ManagerMenu with its option: "DragSensitivity"
        // here, and "ZoomSensitivity" and "DoubleTapTimer" on the later rows.
        Slider.transform.GetChild(1).GetComponent<ManagerMenu>().sliderType = "DragSensitivity";
        // Called with 0 and 3 before the stored value is assigned; the double-tap row passes 0 and
        // 2 instead.
        setOtherVolumeSliderSettings((Slider), 0, 3, false);
        Slider.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = GetComponent<ManagerOptions>().languageList[842];
        // The slider and its value text both read cameraDragSensitivity, so they start out
        // matching; the text is that field's plain ToString.
        Slider.transform.GetChild(1).GetComponent<UnityEngine.UI.Slider>().value = Manager.GetComponent<ManagerOptions>().cameraDragSensitivity;
        Slider.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().cameraDragSensitivity.ToString();
        // Set only after the value and value text are filled in.
        Slider.transform.GetChild(1).GetComponent<ManagerMenu>().sliderReadyForChange = true;

Slider = Pooler.InstantiateAPS("MainMenuSlider", (mainMenuRight).transform.position, (mainMenuRight).transform.rotation, (mainMenuRight));
        Slider.name = "mainMenuZoomSensitivity";
        Slider.transform.GetChild(0).name = "mainMenuZoomSensitivity";
        Slider.GetComponent<UnityEngine.UI.Image>().color = defaultColor;
        Slider.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = accentColor;
        Slider.transform.GetChild(1).GetComponent<ManagerMenu>().sliderType = "ZoomSensitivity";
        setOtherVolumeSliderSettings((Slider), 0, 3, false);
        Slider.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = GetComponent<ManagerOptions>().languageList[832];
        Slider.transform.GetChild(1).GetComponent<UnityEngine.UI.Slider>().value = Manager.GetComponent<ManagerOptions>().cameraZoomSensitivity;
        Slider.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().cameraZoomSensitivity.ToString();
        Slider.transform.GetChild(1).GetComponent<ManagerMenu>().sliderReadyForChange = true;

        // Toggle prefab layout as used here: child 0 is the label Text and child 1 is the
        // clickable Image with its own ManagerMenu.
        GameObject Toggle = Pooler.InstantiateAPS("MainMenuToggle", (mainMenuRight).transform.position, (mainMenuRight).transform.rotation, (mainMenuRight));
        Toggle.name = "mainMenuZoomCursorToggleText";
        Toggle.transform.GetChild(0).name = "mainMenuZoomCursorToggleText";
        Toggle.transform.GetChild(1).name = "mainMenuZoomCursorToggle";
        Toggle.GetComponent<UnityEngine.UI.Image>().color = defaultColor;
        Toggle.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = GetComponent<ManagerOptions>().languageList[834];
        // The state is shown only by color. When cameraZoomToMouse is set, the toggle gets
        // accentColor and toggleOn true; otherwise it gets disabledColor and toggleOn false. The
        // stored flag, the color and toggleOn therefore start in agreement.
        if (Manager.GetComponent<ManagerOptions>().cameraZoomToMouse) {
            Toggle.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = accentColor;
            Toggle.transform.GetChild(1).GetComponent<ManagerMenu>().toggleOn = true;
        }
        else {
            Toggle.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = disabledColor;
            Toggle.transform.GetChild(1).GetComponent<ManagerMenu>().toggleOn = false;
        }

Toggle = Pooler.InstantiateAPS("MainMenuToggle", (mainMenuRight).transform.position, (mainMenuRight).transform.rotation, (mainMenuRight));
        Toggle.name = "mainMenuZoomInvertToggleText";
        Toggle.transform.GetChild(0).name = "mainMenuZoomInvertToggleText";
        Toggle.transform.GetChild(1).name = "mainMenuZoomInvertToggle";
        Toggle.GetComponent<UnityEngine.UI.Image>().color = defaultColor;
        Toggle.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = GetComponent<ManagerOptions>().languageList[836];
        // Same color and state mapping, keyed on cameraZoomInvert.
        if (Manager.GetComponent<ManagerOptions>().cameraZoomInvert) {
            Toggle.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = accentColor;
            Toggle.transform.GetChild(1).GetComponent<ManagerMenu>().toggleOn = true;
        }
        else {
            Toggle.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = disabledColor;
            Toggle.transform.GetChild(1).GetComponent<ManagerMenu>().toggleOn = false;
        }

        Slider = Pooler.InstantiateAPS("MainMenuSlider", (mainMenuRight).transform.position, (mainMenuRight).transform.rotation, (mainMenuRight));
        Slider.name = "mainMenuDoubleTapTimer";
        Slider.transform.GetChild(0).name = "mainMenuDoubleTapTimer";
        Slider.GetComponent<UnityEngine.UI.Image>().color = defaultColor;
        Slider.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = accentColor;
        Slider.transform.GetChild(1).GetComponent<ManagerMenu>().sliderType = "DoubleTapTimer";
        setOtherVolumeSliderSettings((Slider), 0, 2, false);
        Slider.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = GetComponent<ManagerOptions>().languageList[872];
        // Slider and value text both start from doubleTapTimeStep.
        Slider.transform.GetChild(1).GetComponent<UnityEngine.UI.Slider>().value = Manager.GetComponent<ManagerOptions>().doubleTapTimeStep;
        Slider.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().doubleTapTimeStep.ToString();
        // As with the other sliders, marked ready only after its value is set.
        Slider.transform.GetChild(1).GetComponent<ManagerMenu>().sliderReadyForChange = true;

    }
    /// <summary>
    /// Adds one toggle row for playAlarmSounds, built the same way as the control toggles, with its
    /// label taken from languageList entry 893.
    /// </summary>
    private void createAudioToggle() {

        PoolingSystem Pooler = PoolingSystem.Instance;

        GameObject Toggle = Pooler.InstantiateAPS("MainMenuToggle", (mainMenuRight).transform.position, (mainMenuRight).transform.rotation, (mainMenuRight));
        Toggle.name = "mainMenuEnableAlarm";
        Toggle.transform.GetChild(0).name = "mainMenuEnableAlarm";
        Toggle.transform.GetChild(1).name = "mainMenuEnableAlarmToggle";
        Toggle.GetComponent<UnityEngine.UI.Image>().color = defaultColor;
        Toggle.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = GetComponent<ManagerOptions>().languageList[893];
        // An accent color with toggleOn true means alarms are on; a disabled color with toggleOn
        // false means they are off.
        if (Manager.GetComponent<ManagerOptions>().playAlarmSounds) {
            Toggle.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = accentColor;
            Toggle.transform.GetChild(1).GetComponent<ManagerMenu>().toggleOn = true;
        }
        else {
            Toggle.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = disabledColor;
            Toggle.transform.GetChild(1).GetComponent<ManagerMenu>().toggleOn = false;
        }

    }
}
