/*
 * Builds the title and body text of tooltips for main-menu controls. It picks localized strings
 * out of the languageList held by the ManagerOptions component on Manager, choosing by the name of
 * the GameObject this component sits on. Each call to getMainMenuToolTipTitle fills the shared
 * fields value0 and value1 from scratch and returns one of them. Asking for the title and then the
 * body therefore repeats the whole lookup. Crew-skill tooltips also append the skill level of the
 * crew member in the currently selected setup panel. Two small helpers return altered copies of a
 * color for tinting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.EventSystems;

public partial class ManagerMenu : MonoBehaviour, IPointerDownHandler {

    /// <summary>
    /// Returns the tooltip title when number is 0 and the body for any other number. The lookup is
    /// a single else-if chain on the object's name, so at most one branch runs. An index past the
    /// end of languageList throws instead of returning text.
    /// </summary>
    public string getMainMenuToolTipTitle(int number) {
        // Both fields are cleared first so an unrecognised name returns an empty string instead of
        // text left over from an earlier call on this component.
        value0 = string.Empty;
        value1 = string.Empty;
        // Starts from the panel-1 skill values and lets panels 2 to 4 override them. Any
        // crewSetupPanelNumber other than 2, 3 or 4, including 0, falls back to panel 1.
        int setupCrewSkillAgility = setupCrewSkillAgility1;
        int setupCrewSkillEngineering = setupCrewSkillEngineering1;
        int setupCrewSkillEndurance = setupCrewSkillEndurance1;
        int setupCrewSkillIntelligence = setupCrewSkillIntelligence1;
        int setupCrewSkillCombat = setupCrewSkillCombat1;

        // Separate ifs rather than else-ifs are harmless here because crewSetupPanelNumber can
        // match only one of the values 2, 3 and 4.
        if (crewSetupPanelNumber == 2) {
            setupCrewSkillAgility = setupCrewSkillAgility2;
            setupCrewSkillEngineering = setupCrewSkillEngineering2;
            setupCrewSkillEndurance = setupCrewSkillEndurance2;
            setupCrewSkillIntelligence = setupCrewSkillIntelligence2;
            setupCrewSkillCombat = setupCrewSkillCombat2;
        }
        if (crewSetupPanelNumber == 3) {
            setupCrewSkillAgility = setupCrewSkillAgility3;
            setupCrewSkillEngineering = setupCrewSkillEngineering3;
            setupCrewSkillEndurance = setupCrewSkillEndurance3;
            setupCrewSkillIntelligence = setupCrewSkillIntelligence3;
            setupCrewSkillCombat = setupCrewSkillCombat3;
        }
        if (crewSetupPanelNumber == 4) {
            setupCrewSkillAgility = setupCrewSkillAgility4;
            setupCrewSkillEngineering = setupCrewSkillEngineering4;
            setupCrewSkillEndurance = setupCrewSkillEndurance4;
            setupCrewSkillIntelligence = setupCrewSkillIntelligence4;
            setupCrewSkillCombat = setupCrewSkillCombat4;
        }

        // Each skill answers to both its icon and its slider, so hovering either one gives the
        // same tooltip. transform.name and gameObject.name read the same object name, so the mix
        // of the two in this chain does not change which branch matches.
        if (transform.name == "StatIconAgility" || transform.name == "StatSliderAgility") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[425];
            // The body is the description, a line break, then the level out of four. For example,
            // an agility of 3 gives the description followed by a new line reading "3 / 4".
            value1 = Manager.GetComponent<ManagerOptions>().languageList[426] + "\n" + setupCrewSkillAgility + " / 4";
        }
        else if (transform.name == "StatIconEngineer" || transform.name == "StatSliderEngineer") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[427];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[428] + "\n" + setupCrewSkillEngineering + " / 4";
        }
        else if (transform.name == "StatIconEndurance" || transform.name == "StatSliderEndurance") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[429];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[430] + "\n" + setupCrewSkillEndurance + " / 4";
        }
        else if (transform.name == "StatIconIntelligence" || transform.name == "StatSliderIntelligence") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[431];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[432] + "\n" + setupCrewSkillIntelligence + " / 4";
        }
        else if (transform.name == "StatIconCombat" || transform.name == "StatSliderCombat") {
            // Combat text comes from entries 527 and 528, apart from the 425 to 432 block used by
            // the other four skills. A new skill needs its own explicit index pair.
            value0 = Manager.GetComponent<ManagerOptions>().languageList[527];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[528] + "\n" + setupCrewSkillCombat + " / 4";
        }
        else if (gameObject.name == "mainMenuVolumeMaster") {
            // Each volume-channel title joins the channel name with the shared entry 821 and a
            // space between them. Only the body differs per channel.
            value0 = Manager.GetComponent<ManagerOptions>().languageList[817] + " " + Manager.GetComponent<ManagerOptions>().languageList[821];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[822];
        }
        else if (gameObject.name == "mainMenuVolumeEffects") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[818] + " " + Manager.GetComponent<ManagerOptions>().languageList[821];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[823];
        }
        else if (gameObject.name == "mainMenuVolumeMenu") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[819] + " " + Manager.GetComponent<ManagerOptions>().languageList[821];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[824];
        }
        else if (gameObject.name == "mainMenuVolumeMusic") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[820] + " " + Manager.GetComponent<ManagerOptions>().languageList[821];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[825];
        }
        else if (gameObject.name == "mainMenuVolumePitch") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[909];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[910];
        }
        else if (gameObject.name == "mainMenuVolumeStereo") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[826];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[827];
        }
        else if (gameObject.name == "mainMenuVolumeSpatial") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[828];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[829];
        }
        else if (gameObject.name == "mainMenuVolumeDoppler") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[830];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[831];
        }
        else if (gameObject.name == "mainMenuVolumeMaxDistance") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[862];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[863];
        }
        else if (gameObject.name == "mainMenuKeyRebind") {
            // Key rebinding stores two consecutive entries per binding, starting at 1000. The
            // title is at 1000 + 2i and the body at 1001 + 2i. For example, keyBindIndex 3 reads
            // entries 1006 and 1007. Binding i needs languageList to hold at least 1002 + 2i
            // entries.
            value0 = Manager.GetComponent<ManagerOptions>().languageList[1000 + (GetComponent<ManagerMenu>().keyBindIndex * 2)];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[1001 + (GetComponent<ManagerMenu>().keyBindIndex * 2)];
        }
        else if (gameObject.name == "mainMenuZoomSensitivity") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[832];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[833];
        }
        else if (gameObject.name == "mainMenuZoomCursorToggleText") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[834];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[835];
        }
        else if (gameObject.name == "mainMenuZoomInvertToggleText") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[836];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[837];
        }
        else if (gameObject.name == "mainMenuEnableToolTip") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[838];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[839];
        }
        else if (gameObject.name == "mainMenuEnableAlarm") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[893];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[894];
        }
        else if (gameObject.name == "mainMenuToolTipDelay") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[840];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[841];
        }
        else if (gameObject.name == "mainMenuPanelTransparency") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[889];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[890];
        }
        else if (gameObject.name == "mainMenuDragSensitivity") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[842];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[843];
        }
        else if (gameObject.name == "mainMenuScaleUI") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[844];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[845];
        }
        else if (gameObject.name == "mainMenuCrewCount") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[900];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[901];
        }
        else if (gameObject.name == "mainMenuTaskCount") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[903];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[904];
        }
        else if (gameObject.name == "mainMenuStructureCount") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[905];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[906];
        }
        else if (gameObject.name == "mainMenuNotificationCount") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[911];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[912];
        }
        else if (gameObject.name == "mainMenuColorAccent") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[857];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[858];
        }
        else if (gameObject.name == "mainMenuSetFPS") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[852];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[853];
        }
        else if (gameObject.name == "mainMenuSetLanguage") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[876];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[877];
        }
        else if (gameObject.name == "mainMenuResetSettings") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[859];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[860];
        }
        else if (gameObject.name == "mainMenuResetControls") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[907];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[908];
        }
        else if (gameObject.name == "mainMenuVideoSetResolution") {
            // The resolution tooltip pairs title 850 with body 861, so its two entries are not
            // adjacent like most pairs here. Keep both indices in step if the list is renumbered.
            value0 = Manager.GetComponent<ManagerOptions>().languageList[850];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[861];
        }
        else if (gameObject.name == "mainMenuVideoWindowed") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[848];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[849];
        }
        else if (gameObject.name == "mainMenuVSYNC") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[855];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[856];
        }
        else if (gameObject.name == "mainMenuVolumeMenuAudioSelectEnter") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[864];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[865];
        }
        else if (gameObject.name == "mainMenuVolumeMenuAudioSelectClick") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[866];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[867];
        }
        else if (gameObject.name == "mainMenuVolumeMenuAudioSelectSuccess") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[868];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[869];
        }
        else if (gameObject.name == "mainMenuVolumeMenuAudioSelectError") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[870];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[871];
        }
        else if (gameObject.name == "mainMenuDoubleTapTimer") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[872];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[873];
        }
        else if (gameObject.name == "mainMenuNotificationColorButton") {
            value0 = Manager.GetComponent<ManagerOptions>().languageList[891];
            value1 = Manager.GetComponent<ManagerOptions>().languageList[892];
        }
        else {
            // An unmatched name only logs to the console, and both values stay empty. A new
            // control must get its own branch above this one to show any text.
            print("Tooltip request not recognised: " + transform.name);
        }

        // The choice is made after both strings are built, so asking for either one costs the full
        // lookup.
        if (number == 0) {
            return value0;
        }
        else {
            return value1;
        }
    }

    /// <summary>
    /// Keeps the red, green and blue of color and replaces only its alpha with trans. Color is a
    /// struct, so the caller's value is not changed. For example, (1, 0.5, 0, 1) with trans 0.3
    /// gives (1, 0.5, 0, 0.3).
    /// </summary>
    public Color adjustColorTransparency(Color color, float trans) {
        Color c = new Color(color.r, color.g, color.b, trans);
        return c;
    }

    /// <summary>
    /// Multiplies red, green and blue by brightness and forces alpha to 1, which drops any
    /// transparency in the input. For example, (0.8, 0.4, 0.2, 0.5) with brightness 0.5 gives (0.4,
    /// 0.2, 0.1, 1). The Color constructor does not clamp, so a brightness above 1 can push
    /// components past 1.
    /// </summary>
    public Color adjustColorBrightness(Color color, float brightness) {
        Color c = new Color(color.r * brightness, color.g * brightness, color.b * brightness, 1f);
        return c;
    }
}
