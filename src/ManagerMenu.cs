/*
 * Builds the pooled rows of the audio and key-binding options menu and writes slider edits back to
 * the game settings. createVolumeSlider takes a row from PoolingSystem and sets its slider range
 * through one of the two settings helpers. It then loads the current value from ManagerAudio and
 * only afterwards sets sliderReadyForChange, so onSliderChange ignores calls made during setup and
 * handles later edits. onSliderChange runs on the ManagerMenu component of the slider child itself
 * and writes its value to ManagerAudio or ManagerOptions. createMenuAudioMultiSelect builds a row
 * of seven option buttons colored through menuAudioMultiSelectCurrentlySelected, and
 * createKeyRebind builds one row per key binding with a shortened key name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class ManagerMenu : MonoBehaviour, IPointerDownHandler, IEventSystemHandler {

	//create sound volume slider
	void createVolumeSlider(string type){

		//POOLING
		PoolingSystem pool = PoolingSystem.Instance;

		//instaniate
		GameObject mainMenuButton = pool.InstantiateAPS ("MainMenuSlider", mainMenuRight.transform.position, mainMenuRight.transform.rotation, mainMenuRight);
		// The row and its label both get the type appended, for example "mainMenuVolumeMaster".
		mainMenuButton.name = "mainMenuVolume" + type;
		mainMenuButton.transform.GetChild (0).name = "mainMenuVolume" + type;
		mainMenuButton.GetComponent<Image>().color = defaultColor;
		
		// The slider is child 1 and carries its own ManagerMenu. Storing sliderType on that
		// component is what lets its onSliderChange know which setting to write; child 0 is the
		// label and child 2 the value text.
		mainMenuButton.transform.GetChild (1).GetChild (0).GetComponent<Image> ().color = accentColor;
		mainMenuButton.transform.GetChild (1).GetComponent<ManagerMenu> ().sliderType = type;
		if (type == "Master") {
			
			// The range is set before the value is assigned. A pooled slider may still hold an
			// older range, which would clamp the new value; for example, 150 for MaxDistance under
			// a 0–100 range would become 100.
			setOtherVolumeSliderSettings (mainMenuButton, 0, 100, true);
			mainMenuButton.transform.GetChild (0).GetComponent<Text> ().text = GetComponent<ManagerOptions> ().languageList [817];
			// Master is stored as 0–1 and shown as a percent, so volumeMaster 0.75 puts the slider
			// at 75 and the text at "75".
			mainMenuButton.transform.GetChild (1).GetComponent<Slider> ().value = Manager.GetComponent<ManagerAudio> ().volumeMaster * 100;
			mainMenuButton.transform.GetChild (2).GetComponent<Text> ().text = Mathf.CeilToInt(Manager.GetComponent<ManagerAudio> ().volumeMaster * 100).ToString ();
			
		} else if (type == "Effects") {
			
			// Effects, Menu, Music and Pitch all use the default whole-number 0–100 range with the
			// same times-100 scaling.
			setDefaultVolumeSliderSettings (mainMenuButton);
			mainMenuButton.transform.GetChild (0).GetComponent<Text> ().text = GetComponent<ManagerOptions> ().languageList [818];
			mainMenuButton.transform.GetChild (1).GetComponent<Slider> ().value = Manager.GetComponent<ManagerAudio> ().volumeEffects * 100;
			mainMenuButton.transform.GetChild (2).GetComponent<Text> ().text = Mathf.CeilToInt(Manager.GetComponent<ManagerAudio> ().volumeEffects * 100).ToString();
			
		} else if (type == "Menu") {
			
			setDefaultVolumeSliderSettings (mainMenuButton);
			mainMenuButton.transform.GetChild (0).GetComponent<Text> ().text = GetComponent<ManagerOptions> ().languageList [819];
			mainMenuButton.transform.GetChild (1).GetComponent<Slider> ().value = Manager.GetComponent<ManagerAudio> ().volumeMenu * 100;
			mainMenuButton.transform.GetChild (2).GetComponent<Text> ().text = Mathf.CeilToInt(Manager.GetComponent<ManagerAudio> ().volumeMenu * 100).ToString();
			
		} else if (type == "Music") {
			
			setDefaultVolumeSliderSettings (mainMenuButton);
			mainMenuButton.transform.GetChild (0).GetComponent<Text> ().text = GetComponent<ManagerOptions> ().languageList [820];
			mainMenuButton.transform.GetChild (1).GetComponent<Slider> ().value = Manager.GetComponent<ManagerAudio> ().volumeMusic * 100;
			mainMenuButton.transform.GetChild (2).GetComponent<Text> ().text = Mathf.CeilToInt(Manager.GetComponent<ManagerAudio> ().volumeMusic * 100).ToString();
			
		}else if (type == "Pitch") {
			
			setDefaultVolumeSliderSettings (mainMenuButton);
			mainMenuButton.transform.GetChild (0).GetComponent<Text> ().text = GetComponent<ManagerOptions> ().languageList[909];
			// Pitch shares the percent scaling, so volumePitch 0.5 shows as 50.
			mainMenuButton.transform.GetChild (1).GetComponent<Slider> ().value = Manager.GetComponent<ManagerAudio> ().volumePitch * 100;
			mainMenuButton.transform.GetChild (2).GetComponent<Text> ().text = Mathf.CeilToInt(Manager.GetComponent<ManagerAudio> ().volumePitch * 100).ToString();
			
		}else if (type == "Stereo") {
			
			// Stereo uses a fractional -1 to 1 range, and its value is passed through without
			// scaling.
			setOtherVolumeSliderSettings (mainMenuButton, -1, 1, false);
			mainMenuButton.transform.GetChild (0).GetComponent<Text> ().text = GetComponent<ManagerOptions> ().languageList [826];
			mainMenuButton.transform.GetChild (1).GetComponent<Slider> ().value = Manager.GetComponent<ManagerAudio> ().volumeStereo;
			// The label rounds up, so a stereo value of 0.3 reads "1" and -0.4 reads "0".
			mainMenuButton.transform.GetChild (2).GetComponent<Text> ().text = Mathf.CeilToInt(Manager.GetComponent<ManagerAudio> ().volumeStereo).ToString();
			
		}else if (type == "Spatial") {
			
			// Spatial is fractional from 0 to 1 and stored raw.
			setOtherVolumeSliderSettings (mainMenuButton, 0, 1, false);
			mainMenuButton.transform.GetChild (0).GetComponent<Text> ().text = GetComponent<ManagerOptions> ().languageList [828];
			mainMenuButton.transform.GetChild (1).GetComponent<Slider> ().value = Manager.GetComponent<ManagerAudio> ().volumeSpatial;
			mainMenuButton.transform.GetChild (2).GetComponent<Text> ().text = Mathf.CeilToInt(Manager.GetComponent<ManagerAudio> ().volumeSpatial).ToString();
			
		}else if (type == "MaxDistance") {
			
			// MaxDistance uses whole numbers from 1 to 200, taken directly from volumeMaxDistance.
			setOtherVolumeSliderSettings (mainMenuButton, 1, 200, true);
			mainMenuButton.transform.GetChild (0).GetComponent<Text> ().text = GetComponent<ManagerOptions> ().languageList [862];
			mainMenuButton.transform.GetChild (1).GetComponent<Slider> ().value = Manager.GetComponent<ManagerAudio> ().volumeMaxDistance;
			mainMenuButton.transform.GetChild (2).GetComponent<Text> ().text = Mathf.CeilToInt(Manager.GetComponent<ManagerAudio> ().volumeMaxDistance).ToString();
			
		}else if (type == "Doppler") {
			
			// Doppler is fractional from 0 to 5 and stored raw.
			setOtherVolumeSliderSettings (mainMenuButton, 0, 5, false);
			mainMenuButton.transform.GetChild (0).GetComponent<Text> ().text = GetComponent<ManagerOptions> ().languageList [830];
			mainMenuButton.transform.GetChild (1).GetComponent<Slider> ().value = Manager.GetComponent<ManagerAudio> ().volumeDoppler;
			mainMenuButton.transform.GetChild (2).GetComponent<Text> ().text = Mathf.CeilToInt(Manager.GetComponent<ManagerAudio> ().volumeDoppler).ToString();
			
		}
        // This is set only after the value is in place, so later user edits are written back. A
        // type matching no branch still reaches here, with the range left as the pooled object had
        // it.
        mainMenuButton.transform.GetChild (1).GetComponent<ManagerMenu> ().sliderReadyForChange = true;
	}

	// set default settings (0 - 100%, minimum volume)
	void setDefaultVolumeSliderSettings(GameObject mainMenuButton){
        // The guard flag is cleared first, so onSliderChange returns early while the range and
        // value are being changed.
        mainMenuButton.transform.GetChild (1).GetComponent<ManagerMenu> ().sliderReadyForChange = false;
		mainMenuButton.transform.GetChild (1).GetComponent<Slider>().wholeNumbers = true;
		mainMenuButton.transform.GetChild (1).GetComponent<Slider>().minValue = 0;
		mainMenuButton.transform.GetChild (1).GetComponent<Slider>().maxValue = 100;
	}

	// set own custom settings 
	void setOtherVolumeSliderSettings(GameObject mainMenuButton, float min, float max, bool wholeNumbers){
        // This works like the default helper, but the caller chooses the range and whole-number
        // mode.
        mainMenuButton.transform.GetChild (1).GetComponent<ManagerMenu> ().sliderReadyForChange = false;
		mainMenuButton.transform.GetChild (1).GetComponent<Slider>().wholeNumbers = wholeNumbers;
		mainMenuButton.transform.GetChild (1).GetComponent<Slider>().minValue = min;
		mainMenuButton.transform.GetChild (1).GetComponent<Slider>().maxValue = max;
	}

	//event for the slider change of any sound/volume option
	public void onSliderChange(){
		
		// Any call made during setup returns here. Otherwise the value text is refreshed and the
		// value is stored: percent sliders are scaled by 0.01 (75 becomes 0.75), while Stereo,
		// Spatial, Doppler, MaxDistance and the camera, tooltip and transparency settings are
		// stored raw. DoubleTapTimer is floored to one decimal, so 0.37 becomes 0.3. Only Master
		// and Music trigger an update call on ManagerAudio here.
		if (!sliderReadyForChange) {
			return;
		}

		//Set the Manager (assignment will persist once found)
		if(Manager == null){
			// The object is found by name only when the field is empty, and then kept for later
			// calls.
			Manager = GameObject.Find("Manager");
		}
		
		//update value text
		if (sliderType == "Master") {
			// Only Master rounds the text up to an integer. Other types show the raw value, so a
			// stereo edit to 0.35 reads "0.35".
			transform.parent.transform.GetChild (2).GetComponent<Text> ().text = Mathf.CeilToInt(GetComponent<Slider> ().value).ToString ();
		} else {
			transform.parent.transform.GetChild (2).GetComponent<Text> ().text = GetComponent<Slider> ().value.ToString ();
		}
		
		//set value
		if (sliderType == "Master") {

			//set volume slider parameters
			Manager.GetComponent<ManagerAudio> ().volumeMaster = GetComponent<Slider> ().value * 0.01f;

			//update the volume settings of the game
			Manager.GetComponent<ManagerAudio> ().updateMaster ();

			//update music settings (requires mastervolume)
			Manager.GetComponent<ManagerAudio>().updateMusic();
			
		} else if (sliderType == "Effects") {

			//update volume
			Manager.GetComponent<ManagerAudio> ().volumeEffects = GetComponent<Slider> ().value * 0.01f;
		
		} else if (sliderType == "Menu") {
		
			//update volume
			Manager.GetComponent<ManagerAudio> ().volumeMenu = GetComponent<Slider> ().value * 0.01f;

		} else if (sliderType == "Music") {
			
			//update volume
			Manager.GetComponent<ManagerAudio>().volumeMusic = GetComponent<Slider>().value * 0.01f;

			//update the volume settings of the game
			Manager.GetComponent<ManagerAudio>().updateMusic();

		}else if (sliderType == "Pitch") {
		
			//update volume
			Manager.GetComponent<ManagerAudio>().volumePitch = GetComponent<Slider>().value * 0.01f;

		}else if (sliderType == "Stereo") {
			
			//update volume
			Manager.GetComponent<ManagerAudio>().volumeStereo = GetComponent<Slider>().value;

		}else if (sliderType == "Spatial") {
		
			//update volume
			Manager.GetComponent<ManagerAudio>().volumeSpatial = GetComponent<Slider>().value;

		}else if (sliderType == "Doppler") {
			
			//update volume
			Manager.GetComponent<ManagerAudio>().volumeDoppler = GetComponent<Slider>().value;

		}else if (sliderType == "MaxDistance") {
			
			//update volume
			Manager.GetComponent<ManagerAudio>().volumeMaxDistance = GetComponent<Slider>().value;

		} else if(sliderType == "ZoomSensitivity"){

			//update zoom speed
			Manager.GetComponent<ManagerOptions>().cameraZoomSensitivity = GetComponent<Slider>().value;

		} else if(sliderType == "DragSensitivity"){

			//update drag speed
			Manager.GetComponent<ManagerOptions>().cameraDragSensitivity = GetComponent<Slider>().value;

		} else if(sliderType == "ToolTipDelay"){
			
			//update tooltip delay
			Manager.GetComponent<ManagerOptions>().tooltipDelay = GetComponent<Slider>().value;

		} else if(sliderType == "PanelTransparency"){
		
			//update panel transparency 
			Manager.GetComponent<ManagerOptions>().panelTransparency = GetComponent<Slider>().value;

		} else if(sliderType == "DoubleTapTimer"){

			//update dobule tap timer
			Manager.GetComponent<ManagerOptions>().doubleTapTimeStep = Mathf.Floor(GetComponent<Slider>().value * 10) / 10;
		
		} else {
			// Reached for any sliderType not listed above, including an empty one; no setting is
			// written.
			print("On slider volume change: No slider type set");
		}
		
	}

	//creation of the audio button setting (select from a list)
	void createMenuAudioMultiSelect(string type){
		
		//POOLING
		PoolingSystem pool = PoolingSystem.Instance;
		
		//instaniate
		GameObject mainMenuButton = pool.InstantiateAPS ("MainMenuMultiSelectX", mainMenuRight.transform.position, mainMenuRight.transform.rotation, mainMenuRight);
		// The row and its label both carry the type, and each option button below gets the same
		// name.
		mainMenuButton.name = "mainMenuVolumeMenuAudioSelect" + type;
		mainMenuButton.transform.GetChild (0).name = "mainMenuVolumeMenuAudioSelect" + type;
		
		//set text
		if (type == "Enter") {
			// The label is chosen per type; an unknown type leaves whatever text the pooled object
			// already had.
			mainMenuButton.transform.GetChild (0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[864];
		} else if (type == "Click") {
			mainMenuButton.transform.GetChild (0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[866];
		} else if (type == "Error") {
			mainMenuButton.transform.GetChild (0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[870]; 
		} else if (type == "Success"){
			mainMenuButton.transform.GetChild (0).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[868];
		}
		
		//set colors
		mainMenuButton.GetComponent<Image>().color = defaultColor;
		
		//create first button
		mainMenuButton.transform.GetChild (1).name = "mainMenuVolumeMenuAudioSelect" + type;
		// Children 1 to 7 are the seven option buttons. Each is told its position 0 to 6 through
		// menuAccentColorIndex.
		mainMenuButton.transform.GetChild (1).GetComponent<ManagerMenu> ().menuAccentColorIndex = 0;
		// A selected option gets accent on both the button and its inner image. An unselected
		// option keeps an accent button with a default-colored inner image.
		if (menuAudioMultiSelectCurrentlySelected (type, 0)) {
			mainMenuButton.transform.GetChild (1).GetComponent<Image> ().color = accentColor;
			mainMenuButton.transform.GetChild (1).transform.GetChild (0).GetComponent<Image> ().color = accentColor;
		} else {
			mainMenuButton.transform.GetChild (1).GetComponent<Image> ().color = accentColor;
			mainMenuButton.transform.GetChild (1).transform.GetChild (0).GetComponent<Image> ().color = defaultColor;
		}
		
		mainMenuButton.transform.GetChild (2).name = "mainMenuVolumeMenuAudioSelect" + type;
		mainMenuButton.transform.GetChild (2).GetComponent<ManagerMenu> ().menuAccentColorIndex = 1;
		if (menuAudioMultiSelectCurrentlySelected (type, 1)) {
			mainMenuButton.transform.GetChild (2).GetComponent<Image> ().color = accentColor;
			mainMenuButton.transform.GetChild (2).transform.GetChild (0).GetComponent<Image> ().color = accentColor;
		} else {
			mainMenuButton.transform.GetChild (2).GetComponent<Image> ().color = accentColor;
			mainMenuButton.transform.GetChild (2).transform.GetChild (0).GetComponent<Image> ().color = defaultColor;
		}
		
		mainMenuButton.transform.GetChild (3).name = "mainMenuVolumeMenuAudioSelect" + type;
		mainMenuButton.transform.GetChild (3).GetComponent<ManagerMenu> ().menuAccentColorIndex = 2;
		if (menuAudioMultiSelectCurrentlySelected (type, 2)) {
			mainMenuButton.transform.GetChild (3).GetComponent<Image> ().color = accentColor;
			mainMenuButton.transform.GetChild (3).transform.GetChild (0).GetComponent<Image> ().color = accentColor;
		} else {
			mainMenuButton.transform.GetChild (3).GetComponent<Image> ().color = accentColor;
			mainMenuButton.transform.GetChild (3).transform.GetChild (0).GetComponent<Image> ().color = defaultColor;
		}
		
		mainMenuButton.transform.GetChild (4).name = "mainMenuVolumeMenuAudioSelect" + type;
		mainMenuButton.transform.GetChild (4).GetComponent<ManagerMenu> ().menuAccentColorIndex = 3;
		if (menuAudioMultiSelectCurrentlySelected (type, 3)) {
			mainMenuButton.transform.GetChild (4).GetComponent<Image> ().color = accentColor;
			mainMenuButton.transform.GetChild (4).transform.GetChild (0).GetComponent<Image> ().color = accentColor;
		} else {
			mainMenuButton.transform.GetChild (4).GetComponent<Image> ().color = accentColor;
			mainMenuButton.transform.GetChild (4).transform.GetChild (0).GetComponent<Image> ().color = defaultColor;
		}
		
		mainMenuButton.transform.GetChild (5).name = "mainMenuVolumeMenuAudioSelect" + type;
		mainMenuButton.transform.GetChild (5).GetComponent<ManagerMenu> ().menuAccentColorIndex = 4;
		if (menuAudioMultiSelectCurrentlySelected (type, 4)) {
			mainMenuButton.transform.GetChild (5).GetComponent<Image> ().color = accentColor;
			mainMenuButton.transform.GetChild (5).transform.GetChild (0).GetComponent<Image> ().color = accentColor;
		} else {
			mainMenuButton.transform.GetChild (5).GetComponent<Image> ().color = accentColor;
			mainMenuButton.transform.GetChild (5).transform.GetChild (0).GetComponent<Image> ().color = defaultColor;
		}
		
		mainMenuButton.transform.GetChild (6).name = "mainMenuVolumeMenuAudioSelect" + type;
		mainMenuButton.transform.GetChild (6).GetComponent<ManagerMenu> ().menuAccentColorIndex = 5;
		if (menuAudioMultiSelectCurrentlySelected (type, 5)) {
			mainMenuButton.transform.GetChild (6).GetComponent<Image> ().color = accentColor;
			mainMenuButton.transform.GetChild (6).transform.GetChild (0).GetComponent<Image> ().color = accentColor;
		} else {
			mainMenuButton.transform.GetChild (6).GetComponent<Image> ().color = accentColor;
			mainMenuButton.transform.GetChild (6).transform.GetChild (0).GetComponent<Image> ().color = defaultColor;
		}
		mainMenuButton.transform.GetChild (7).name = "mainMenuVolumeMenuAudioSelect" + type;
		mainMenuButton.transform.GetChild (7).GetComponent<ManagerMenu> ().menuAccentColorIndex = 6;
		if (menuAudioMultiSelectCurrentlySelected (type, 6)) {
			// Unlike the other six options, the seventh, when selected, gets a default-colored
			// button with an accent inner image.
			mainMenuButton.transform.GetChild (7).GetComponent<Image> ().color = defaultColor;
			mainMenuButton.transform.GetChild (7).transform.GetChild (0).GetComponent<Image> ().color = accentColor;
		} else {
			mainMenuButton.transform.GetChild (7).GetComponent<Image> ().color = accentColor;
			mainMenuButton.transform.GetChild (7).transform.GetChild (0).GetComponent<Image> ().color = defaultColor;
		}
	}
	
	//determine if current setting is selected
	bool menuAudioMultiSelectCurrentlySelected(string type, int buttonIndex){
		// Each type owns a block of seven audio indices: Click 0–6, Enter 7–13, Error 14–20 and
		// Success 21–27. For example, enterAudioIndex 9 matches buttonIndex 2, which highlights
		// child 3.
		if (type == "Click" && Manager.GetComponent<ManagerAudio>().clickAudioIndex == 0 + buttonIndex) {
			return true;
		} else if (type == "Enter" && Manager.GetComponent<ManagerAudio>().enterAudioIndex == 7 + buttonIndex) {
			return true;
		} else if (type == "Error" && Manager.GetComponent<ManagerAudio>().errorAudioIndex == 14 + buttonIndex) {
			return true;
		} else if (type == "Success" && Manager.GetComponent<ManagerAudio>().successAudioIndex == 21 + buttonIndex) {
			return true;
		}
		// An unknown type, or an index outside the type's block, highlights no option.
		return false;
	}
	
	/// <summary>
	/// The row is placed under the given parent but takes its position and rotation from
	/// mainMenuRight.
	/// </summary>
	void createKeyRebind(int i, Transform parent){
		
		//POOLING
		PoolingSystem pool = PoolingSystem.Instance;
		
		//instaniate
		GameObject mainMenuButton = pool.InstantiateAPS ("MainMenuKeyRebind", mainMenuRight.transform.position, mainMenuRight.transform.rotation, parent.gameObject);
		
		//set desriptive text
		mainMenuButton.transform.GetChild (0).name = "mainMenuKeyRebind";
		// Child 0 is the label and child 1 the button showing the bound key.
		mainMenuButton.transform.GetChild (1).name = "keyRebindRightButton";
		
		//set key bind index
		mainMenuButton.transform.GetChild (0).GetComponent<ManagerMenu>().keyBindIndex = i;
		// Both children get the same bind index i. The same i picks the label from languageList at
		// 1000 + i * 2, so bind 3 reads entry 1006 and consecutive binds use every second entry.
		mainMenuButton.transform.GetChild (1).GetComponent<ManagerMenu>().keyBindIndex = i;
		
		//control or key name
		mainMenuButton.transform.GetChild (0).GetComponent<Text> ().text = Manager.GetComponent<ManagerOptions>().languageList[1000 + i * 2];
		
		//set colors
		mainMenuButton.GetComponent<Image>().color = defaultColor;
		// The button starts in the secondary color and is switched to disabledColor below when no
		// key is bound.
		mainMenuButton.transform.GetChild (1).GetComponent<Image>().color = menuSecondaryColor;
		
		// The key name is built in a shared field that each row overwrites.
		rebindKeyTextCheck = Manager.GetComponent<ManagerOptions> ().keyBinds [i].ToString ();
		// Only names longer than five characters are rewritten, so "Space" is kept. A name with
		// the "Alpha" prefix is cut to its digit, so "Alpha1" becomes "1". Mouse2 to Mouse6 are
		// shown one number higher with a space; Mouse0, Mouse1 and other names are left as they
		// are.
		if (rebindKeyTextCheck.Length > 5) {
			if (rebindKeyTextCheck.Substring (0, 5) == "Alpha") {
				rebindKeyTextCheck = rebindKeyTextCheck.Substring (5, rebindKeyTextCheck.Length - 5);
			}else if (rebindKeyTextCheck == "Mouse2") {
				rebindKeyTextCheck = "Mouse 3";
			}else if (rebindKeyTextCheck == "Mouse3") {
				rebindKeyTextCheck = "Mouse 4";
			}else if (rebindKeyTextCheck == "Mouse4") {
				rebindKeyTextCheck = "Mouse 5";
			}else if (rebindKeyTextCheck == "Mouse5") {
				rebindKeyTextCheck = "Mouse 6";
			}else if (rebindKeyTextCheck == "Mouse6") {
				rebindKeyTextCheck = "Mouse 7";
			}
		}
		// An unbound key greys out the button, while its text still shows the KeyCode name.
		if (Manager.GetComponent<ManagerOptions>().keyBinds [i] == KeyCode.None) {
			mainMenuButton.transform.GetChild (1).GetComponent<Image>().color = disabledColor;
		}
		// The button's inner text shows the final name.
		mainMenuButton.transform.GetChild (1).transform.GetChild (0).GetComponent<Text>().text = rebindKeyTextCheck;
	}

}
