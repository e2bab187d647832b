/*
 * Drives one colour swatch button in a colour-editing UI, acting as a preset slot, a colour-type
 * selector, or both, as set by its public flags. Start looks up the Manager, TileMap, picker
 * handle and ColorPicker by scene name and picks a default and highlight colour, so the pointer
 * handlers only work once Start has run. A preset slot previews the picker handle's colour on
 * hover. Left-clicking an empty slot stores that colour, and the stored colour and a saved flag go
 * into the TileMap's structure[0]. A colour-type button keeps one selection across all selectors
 * through MouseUI.currentlySelectedColorType and pushes its swatch colour into the picker.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public class ColorSelector : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler {

	/// <summary>
	/// These are filled by GameObject.Find in Start, and every handler dereferences them.
	/// </summary>
	private GameObject Manager;
	private GameObject TileMap;
	private GameObject ColorPickerHandle;
	
	/// <summary>
	/// Although public, this is overwritten in Start with the ColorPicker on the "Color container"
	/// object.
	/// </summary>
	public ColorPicker picker;
    public bool isColorType;
    public bool isPreset;
    public bool isPresetSaved;
    /// <summary>
    /// Only meaningful for colour-type buttons; it stops OnPointerExit from removing the highlight
    /// while this button is the current selection.
    /// </summary>
    public bool isCurrentlySelected;
    bool isMouseOver;

    /// <summary>
    /// Set in Start from MouseUI; preset slots and colour-type buttons use different pairs.
    /// </summary>
    Color menuDefault;
    Color menuHighlight;

    void Start() {
		Manager = GameObject.Find("Manager");
		TileMap = GameObject.Find("TileMap");
		
		ColorPickerHandle = GameObject.Find("Color Picker Handle");
		picker = GameObject.Find("Color container").GetComponent<ColorPicker>();

        // Presets rest as transparent white and light up with the primary menu colour; colour-type
        // buttons rest as primary and light up with the selection highlight.
        if (isPreset) {
        	menuDefault = Manager.GetComponent<MouseUI>().menuWhiteTransparent;
        	menuHighlight = Manager.GetComponent<MouseUI>().menuPrimary;
        } else {
        	menuDefault = Manager.GetComponent<MouseUI>().menuPrimary;
        	menuHighlight = Manager.GetComponent<MouseUI>().selectionMenuHighlight;
        }
    }
    
	public void OnPointerEnter(PointerEventData eventData) {
		Manager.GetComponent<ManagerAudio>().playSoundMouseEnterButton();

        isMouseOver = true;
        if (!isPreset) {
        	// Child 1 is the frame that shows hover and selection; the highlight is applied even
        	// when already selected.
        	transform.GetChild(1).GetComponent<Image>().color = menuHighlight;
        } else if (isPreset && !isPresetSaved) {
        	// An empty preset previews the colour currently under the picker handle, so the user
        	// sees what a click would save.
        	GetComponent<Image>().color = ColorPickerHandle.GetComponent<Image>().color;
        }
    }
    
    public void OnPointerExit(PointerEventData eventData) {
		isMouseOver = false;
        // A selected colour-type button keeps its highlight after the pointer leaves.
        if (!isPreset && !isCurrentlySelected) {
        	transform.GetChild(1).GetComponent<Image>().color = menuDefault;
        } else if (isPreset && !isPresetSaved) {
        	GetComponent<Image>().color = menuDefault;
        }
    }

    public void OnPointerDown(PointerEventData eventData) {
        if (isPreset) {
            if (eventData.button == PointerEventData.InputButton.Left) {
                Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                // A saved preset acts as a loader: clicking pushes its colour into the picker
                // instead of overwriting it.
                if (isPresetSaved) {
                    picker.CurrentColor = GetComponent<Image>().color;
                } else {
	                GetComponent<Image>().color = ColorPickerHandle.GetComponent<Image>().color;
	                isPresetSaved = true;
	                savePresetColor();
                }
            }
            // Right-click only clears a preset that has a saved colour; on an empty slot it does
            // nothing.
            if (eventData.button == PointerEventData.InputButton.Right && isPresetSaved) {
            	Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                GetComponent<Image>().color = menuDefault;
                isPresetSaved = false;
                resetPresetColor();
                
                // After the reset, the preview is shown again if the pointer is still over the
                // slot once 0.15 s have passed.
                StartCoroutine(setToColorPickerColor(0.15f));
            }
        }
        
        if (isColorType) {
            if (eventData.button == PointerEventData.InputButton.Left) {
            	Manager.GetComponent<ManagerAudio>().playSoundMouseClickButton();
                // Unhighlight and deselect the previous colour type first, so only one stays
                // selected.
                if (Manager.GetComponent<MouseUI>().currentlySelectedColorType != null) {
                    Manager.GetComponent<MouseUI>().currentlySelectedColorType.transform.GetChild(1).GetComponent<Image>().color = menuDefault;
                    Manager.GetComponent<MouseUI>().currentlySelectedColorType.GetComponent<ColorSelector>().isCurrentlySelected = false;
                }
                
            	Manager.GetComponent<MouseUI>().currentlySelectedColorType = gameObject;
	            isCurrentlySelected = true;
	            transform.GetChild(1).GetComponent<Image>().color = menuHighlight;
	            // Child 0 holds the colour this type represents; selecting it loads that colour
	            // into the picker.
	            picker.CurrentColor = transform.GetChild(0).GetComponent<Image>().color;
            }
        }
    }

    IEnumerator setToColorPickerColor(float delay) {
    	yield return new WaitForSeconds(delay);
    	// Skips the preview if the pointer left during the delay, so an empty slot keeps its
    	// default colour.
    	if (isMouseOver) {
    		GetComponent<Image>().color = ColorPickerHandle.GetComponent<Image>().color;
    	}
    }

    /// <summary>
    /// Left empty; it only satisfies IPointerUpHandler.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData) {
    }
    
    /// <summary>
    /// Maps the object's name to one of ten slots on structure[0], for example "ColorPreset3"
    /// writes colorPreset3 and sets colorPresetSaved3; any other name stores nothing.
    /// </summary>
    void savePresetColor() {
    	
    	if (gameObject.name == "ColorPreset1") {
			TileMap.GetComponent<Structures>().structure[0].colorPreset1 = GetComponent<Image>().color;
			TileMap.GetComponent<Structures>().structure[0].colorPresetSaved1 = true;
    	} else if (gameObject.name == "ColorPreset2") {
			TileMap.GetComponent<Structures>().structure[0].colorPreset2 = GetComponent<Image>().color;
			TileMap.GetComponent<Structures>().structure[0].colorPresetSaved2 = true;
    	} else if (gameObject.name == "ColorPreset3") {
			TileMap.GetComponent<Structures>().structure[0].colorPreset3 = GetComponent<Image>().color;
			TileMap.GetComponent<Structures>().structure[0].colorPresetSaved3 = true;
    	} else if (gameObject.name == "ColorPreset4") {
			TileMap.GetComponent<Structures>().structure[0].colorPreset4 = GetComponent<Image>().color;
			TileMap.GetComponent<Structures>().structure[0].colorPresetSaved4 = true;
    	} else if (gameObject.name == "ColorPreset5") {
			TileMap.GetComponent<Structures>().structure[0].colorPreset5 = GetComponent<Image>().color;
			TileMap.GetComponent<Structures>().structure[0].colorPresetSaved5 = true;
    	} else if (gameObject.name == "ColorPreset6") {
			TileMap.GetComponent<Structures>().structure[0].colorPreset6 = GetComponent<Image>().color;
			TileMap.GetComponent<Structures>().structure[0].colorPresetSaved6 = true;
    	} else if (gameObject.name == "ColorPreset7") {
			TileMap.GetComponent<Structures>().structure[0].colorPreset7 = GetComponent<Image>().color;
			TileMap.GetComponent<Structures>().structure[0].colorPresetSaved7 = true;
    	} else if (gameObject.name == "ColorPreset8") {
			TileMap.GetComponent<Structures>().structure[0].colorPreset8 = GetComponent<Image>().color;
			TileMap.GetComponent<Structures>().structure[0].colorPresetSaved8 = true;
    	} else if (gameObject.name == "ColorPreset9") {
			TileMap.GetComponent<Structures>().structure[0].colorPreset9 = GetComponent<Image>().color;
			TileMap.GetComponent<Structures>().structure[0].colorPresetSaved9 = true;
    	} else if (gameObject.name == "ColorPreset10") {
			TileMap.GetComponent<Structures>().structure[0].colorPreset10 = GetComponent<Image>().color;
			TileMap.GetComponent<Structures>().structure[0].colorPresetSaved10 = true;
    	}
    }

    /// <summary>
    /// Only clears the saved flag; the stored colour value in structure[0] is left as it was.
    /// </summary>
    void resetPresetColor() {
    	
    	if (gameObject.name == "ColorPreset1") {
			TileMap.GetComponent<Structures>().structure[0].colorPresetSaved1 = false;
    	} else if (gameObject.name == "ColorPreset2") {
			TileMap.GetComponent<Structures>().structure[0].colorPresetSaved2 = false;
    	} else if (gameObject.name == "ColorPreset3") {
			TileMap.GetComponent<Structures>().structure[0].colorPresetSaved3 = false;
    	} else if (gameObject.name == "ColorPreset4") {
			TileMap.GetComponent<Structures>().structure[0].colorPresetSaved4 = false;
    	} else if (gameObject.name == "ColorPreset5") {
			TileMap.GetComponent<Structures>().structure[0].colorPresetSaved5 = false;
    	} else if (gameObject.name == "ColorPreset6") {
			TileMap.GetComponent<Structures>().structure[0].colorPresetSaved6 = false;
    	} else if (gameObject.name == "ColorPreset7") {
			TileMap.GetComponent<Structures>().structure[0].colorPresetSaved7 = false;
    	} else if (gameObject.name == "ColorPreset8") {
			TileMap.GetComponent<Structures>().structure[0].colorPresetSaved8 = false;
    	} else if (gameObject.name == "ColorPreset9") {
			TileMap.GetComponent<Structures>().structure[0].colorPresetSaved9 = false;
    	} else if (gameObject.name == "ColorPreset10") {
			TileMap.GetComponent<Structures>().structure[0].colorPresetSaved10 = false;
    	}
    }
}
