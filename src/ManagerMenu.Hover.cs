/*
 * Drives the hover and exit visuals of the main menu's buttons, key-rebind entries, toggles and
 * color and sound pickers, and plays enter sounds through ManagerAudio. Each button carries its
 * own ManagerMenu component with flags such as isMenuButton and its own color indices. Shared
 * state comes from the ManagerMenu on the Manager object: currentlyPressedButtonName, accentColor,
 * defaultColor and the selected color indices. The same class builds, updates and returns to the
 * pool the loading and game-over screens, tears down the main menu before a load, clears ship
 * tiles together with their structure parts, and places and fills the main-menu tooltip.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using System.Collections;

public partial class ManagerMenu : MonoBehaviour, IPointerDownHandler
{
    // BUTTON EVENTS
    #region Menu Button Events
    public void enterMenuButton()
    {
        // The pressed button keeps its own color, so only other menu buttons get the hover tint;
        // buttons are told apart by GameObject name, so two buttons with the same name would both
        // skip the tint.
        if (isMenuButton && this.gameObject.name != Manager.GetComponent<ManagerMenu>().currentlyPressedButtonName)
        {
            // The hover tint is the shared accent color passed through adjustColorBrightness with
            // factor 2.5, the same call onEnterToggle and resetClickColor use, so hovered controls
            // look alike.
            this.transform.GetComponent<Image>().color = adjustColorBrightness(Manager.GetComponent<ManagerMenu>().accentColor, 2.5f);
        }

        // The sound check is separate from the tint check above, so the pressed button still plays
        // the enter sound.
        if(isMenuButton || isLeftMenuButton)
        {
            Manager.GetComponent<ManagerAudio>().playSoundMouseEnterButton();
        }
    }

    public void exitMenuButton()
    {
        // Returns early when the button is inactive or the Manager reference is gone, so an exit
        // event arriving then touches no components.
        if(this.gameObject == null || this.gameObject.activeSelf == false || Manager == null)
        {
            return;
        }

        // Only buttons other than the pressed one are restored; the pressed one keeps the color
        // its click gave it.
        if (isMenuButton && Manager.GetComponent<ManagerMenu>().currentlyPressedButtonName != this.gameObject.name)
        {
            // if this is the load game button, test if it's the last entry on the list
            if (isLoadButton && this.transform.GetChild(0).GetComponent<Text>().text == Manager.GetComponent<ManagerOptions>().languageList[806])
            {
                // A load button whose label equals the localized entry at index 806 of
                // languageList returns to disabledColor; any other label returns to defaultColor.
                this.GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().disabledColor;
            }
            else
            {
                this.GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().defaultColor;
            }
        }
    }

    public void enterExternalLink()
    {
        // Only the label (child 0) changes color, to accent on enter and back to default on exit;
        // the link's own Image is left alone.
        Transform childText = this.gameObject.transform.GetChild(0);
        childText.GetComponent<Text>().color = Manager.GetComponent<ManagerMenu>().accentColor;
    }

    public void exitExternalLink()
    {
        Transform childText = this.gameObject.transform.GetChild(0);
        childText.GetComponent<Text>().color = Manager.GetComponent<ManagerMenu>().defaultColor;
    }
    #endregion

    // INPUT FIELD EVENTS
    #region Input Field Events
    public void checkForInputFieldRenameShip()
    {
        // rename the players ship
        if (Manager.GetComponent<ManagerMenu>().mainInputFieldShip != null)
        {
            // if the string is input, it recreates the name
            if (Manager.GetComponent<ManagerMenu>().mainInputFieldShip.GetComponent<InputField>().text != string.Empty)
            {
                // Empty text leaves renameShipString as it was, possibly null, in which case
                // loadDefaultShipPostReset skips the rename.
                renameShipString = Manager.GetComponent<ManagerMenu>().mainInputFieldShip.GetComponent<InputField>().text;
            }
            
            // Clearing mainInputFieldShip ends the edit, so repeated calls do nothing until a
            // field is assigned again; keyboard camera control is turned back on whether or not
            // text was entered.
            Manager.GetComponent<ManagerMenu>().mainInputFieldShip = null;
            ManagerCamera.canKeyboardCamera = true;
        }
    }
    #endregion

    /// <summary>
    /// Waits on Time.realtimeSinceStartup rather than scaled time, so the reset still happens while
    /// Time.timeScale is 0. With delay 0.2 started at 10.0, the loop yields each frame until the
    /// clock reaches 10.2.
    /// </summary>
    IEnumerator resetClickColor(float delay)
    {
        //Store the current time
        float start = Time.realtimeSinceStartup;

        // Wait for the duration specified by the delay parameter.
        while (Time.realtimeSinceStartup < start + delay)
        {
            yield return null;
        }

        // On game over the save button goes back to the brightened hover tint rather than plain
        // accent; every other button gets accentColor.
        if(this.gameObject.name == "mainMenuSave" && Manager.GetComponent<ManagerOptions>().GameOver == true)
        { 
            this.GetComponent<Image>().color =  adjustColorBrightness(Manager.GetComponent<ManagerMenu>().accentColor, 2.5f);
        }
        else
        {
            this.GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().accentColor;
        }
        yield break;
    }

    // MAIN MENU METHODS
    private void resetNonClickedButtonsLeft()
    {
        // Each child of mainMenuLeft holds the real button as its first child, and that button's
        // own ManagerMenu flag isLeftMenuButton filters out other entries.
        foreach (Transform child in mainMenuLeft.transform)
        {
            // check if the button is this one or is a toggle button
            if (child.transform.GetChild(0).transform.gameObject.name != currentlyPressedButtonName && child.transform.GetChild(0).gameObject.GetComponent<ManagerMenu>().isLeftMenuButton == true)
            {
                // Reads this instance's mainMenuLeft, currentlyPressedButtonName and defaultColor,
                // so the result depends on which ManagerMenu the method is called on.
                child.transform.GetChild(0).GetComponent<Image>().color = defaultColor;
            }
        }
    }

    /// <summary>
    /// Counterpart of resetNonClickedButtonsLeft: puts the Manager's accent color back on the
    /// pressed left button. setMenuAccentColor calls it last, after its loop has recolored every
    /// left entry.
    /// </summary>
    public void resetClickedButtonsLeft()
    {
        foreach (Transform child in mainMenuLeft.transform)
        {
            print(child.transform.GetChild(0).transform.gameObject.name);
            // check if the button is this one or is a toggle button
            if (child.transform.GetChild(0).transform.gameObject.name == currentlyPressedButtonName && child.transform.GetChild(0).gameObject.GetComponent<ManagerMenu>().isLeftMenuButton == true)
            {
                child.transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().accentColor;
            }
        }
    }

    public void loadDefaultShipPostReset()
    {
        // Runs after a default ship is loaded: the name captured by checkForInputFieldRenameShip
        // goes onto structure[0], and updateShipName then refreshes the shown name.
        if(renameShipString != null)
        {
            // rename the ship
            TileMap.GetComponent<Structures>().structure[0].shipName = renameShipString;
            TileMap.GetComponent<Structures>().updateShipName();
        }

        if(Manager.GetComponent<ManagerOptions>().loadPlayerCrew == true)
        {
            // set the player crew
            TileMap.GetComponent<Crew>().spawnAI(true, Vector3.zero, "Untrained");
            // Four untrained crew are spawned at Vector3.zero.
            TileMap.GetComponent<Crew>().spawnAI(true, Vector3.zero, "Untrained");
            TileMap.GetComponent<Crew>().spawnAI(true, Vector3.zero, "Untrained");
            TileMap.GetComponent<Crew>().spawnAI(true, Vector3.zero, "Untrained");

            // apply color data
            Manager.GetComponent<ManagerMenu>().applyNewDataToActiveCrew(0);
            // The indices 0 to 3 passed to applyNewDataToActiveCrew match the four spawns above,
            // so changing the number of spawns means changing these calls too.
            Manager.GetComponent<ManagerMenu>().applyNewDataToActiveCrew(1);
            Manager.GetComponent<ManagerMenu>().applyNewDataToActiveCrew(2);
            Manager.GetComponent<ManagerMenu>().applyNewDataToActiveCrew(3);
        }
    }


    public void onEnterKeyRebind()
    {
        // Hover does nothing while the Manager's isCurrentlyRebindingKey is set, and the FPS
        // button, which shares this handler, is excluded by name.
        if (Manager.GetComponent<ManagerMenu>().isCurrentlyRebindingKey == false && this.name != "mainMenuSetFPSButton")
        {
            this.GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().accentColor;
            Manager.GetComponent<ManagerAudio>().playSoundMouseEnterButton();
        }
    }

    public void onExitKeyRebind()
    {
        if (Manager.GetComponent<ManagerMenu>().isCurrentlyRebindingKey == false && this.name != "mainMenuSetFPSButton")
        {
            // An unbound action (KeyCode.None at keyBindIndex) shows this instance's disabledColor
            // and a bound one shows menuSecondaryColor; keyBindIndex must lie within keyBinds.
            if (Manager.GetComponent<ManagerOptions>().keyBinds[keyBindIndex] == KeyCode.None)
            {
                this.GetComponent<Image>().color = disabledColor;
            }
            else
            {
                this.GetComponent<Image>().color = menuSecondaryColor;
            }
        }
    }

    public void onEnterToggle()
    {
        this.GetComponent<Image>().color = adjustColorBrightness(Manager.GetComponent<ManagerMenu>().accentColor, 2.5f);
        Manager.GetComponent<ManagerAudio>().playSoundMouseEnterButton();
    }

    public void onExitToggle()
    {
        // toggleOn is this toggle's own state: on shows the shared accent color, off shows this
        // instance's disabledColor.
        if (toggleOn == true)
        {
            this.GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().accentColor;
        }
        else
        {
            this.GetComponent<Image>().color = disabledColor;
        }
    }

    public void onEnterMultiSelect()
    {
        // Every multi-select first gets defaultColor behind it; the four audio preview buttons
        // also color their child with accent and play a sample.
        this.GetComponent<Image>().color = defaultColor;

        if (this.gameObject.name == "mainMenuVolumeMenuAudioSelectEnter")
        {
            // The sound index is a base per sound kind (click 0, enter 7, error 14, success 21,
            // each 7 apart) plus this button's own menuAccentColorIndex. With index 2, the error
            // button plays sound 16 with 0.8 as the second argument.
            Manager.GetComponent<ManagerAudio>().playCustomMenuSound(7 + menuAccentColorIndex, .25f);
            this.transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().accentColor;
        }
        else if (this.gameObject.name == "mainMenuVolumeMenuAudioSelectClick")
        {
            Manager.GetComponent<ManagerAudio>().playCustomMenuSound(0 + menuAccentColorIndex, 1);
            this.transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().accentColor;
        }
        else if (this.gameObject.name == "mainMenuVolumeMenuAudioSelectError")
        {
            Manager.GetComponent<ManagerAudio>().playCustomMenuSound(14 + menuAccentColorIndex, 0.8f);
            this.transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().accentColor;
        }
        else if (this.gameObject.name == "mainMenuVolumeMenuAudioSelectSuccess")
        {
            Manager.GetComponent<ManagerAudio>().playCustomMenuSound(21 + menuAccentColorIndex, 0.8f);
            this.transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().accentColor;
        }
        else
        {
            // Any other multi-select, such as a color swatch, only plays the normal enter sound.
            Manager.GetComponent<ManagerAudio>().playSoundMouseEnterButton();
        }
    }

    public void onExitMultiSelect()
    {
        // Swatch names are tested before the index 6 branch, so a swatch is handled here whatever
        // its index. It shows white when its own index equals the Manager's selected index, and
        // otherwise its own palette color.
        if (this.gameObject.name == "mainMenuColorAccentButton")
        {
            // check if it's the one active
            if (menuAccentColorIndex == Manager.GetComponent<ManagerMenu>().menuAccentColorIndex)
            {
                this.GetComponent<Image>().color = Color.white;
            }
            else
            {
                this.GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().menuAccentColors[menuAccentColorIndex];
            }
        }
        else if (this.gameObject.name == "mainMenuNotificationColorButton")
        {
            // check if it's the one active
            if (notificationColorIndex == Manager.GetComponent<ManagerMenu>().notificationColorIndex)
            {
                this.GetComponent<Image>().color = Color.white;
            }
            else
            {
                this.GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().notificationColors[notificationColorIndex];
            }
        }
        else if (menuAccentColorIndex == 6)
        {
            // if its a button audio menu. highlight it, then return to white on exit
            if ((this.gameObject.name == "mainMenuVolumeMenuAudioSelectEnter" && menuAudioMultiSelectCurrentlySelected("Enter", 6)) ||
               (this.gameObject.name == "mainMenuVolumeMenuAudioSelectClick" && menuAudioMultiSelectCurrentlySelected("Click", 6)) ||
               (this.gameObject.name == "mainMenuVolumeMenuAudioSelectError" && menuAudioMultiSelectCurrentlySelected("Error", 6)) ||
               (this.gameObject.name == "mainMenuVolumeMenuAudioSelectSuccess" && menuAudioMultiSelectCurrentlySelected("Success", 6)))
            {
                // this one is already selected
                this.GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().defaultColor;
                // Reached only by audio buttons whose own menuAccentColorIndex is 6. A selected
                // one gets a defaultColor background behind an accent child; an unselected one
                // gets the reverse, an accent background with a defaultColor child.
                this.transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().accentColor;
            }
            else
            {
                this.GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().accentColor;
                this.transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().defaultColor;
            }
        }
        else
        {
            // For any index other than 6 the background is always accent, and only the child marks
            // the selection. Each name is paired with its sound kind, and anything else, including
            // unselected buttons, gets a defaultColor child.
            this.GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().accentColor;
            if (this.gameObject.name == "mainMenuVolumeMenuAudioSelectEnter" && menuAudioMultiSelectCurrentlySelected("Enter", menuAccentColorIndex))
            {
                this.transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().accentColor;
            }
            else if (this.gameObject.name == "mainMenuVolumeMenuAudioSelectClick" && menuAudioMultiSelectCurrentlySelected("Click", menuAccentColorIndex))
            {
                this.transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().accentColor;
            }
            else if (this.gameObject.name == "mainMenuVolumeMenuAudioSelectError" && menuAudioMultiSelectCurrentlySelected("Error", menuAccentColorIndex))
            {
                this.transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().accentColor;
            }
            else if (this.gameObject.name == "mainMenuVolumeMenuAudioSelectSuccess" && menuAudioMultiSelectCurrentlySelected("Success", menuAccentColorIndex))
            {
                this.transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().accentColor;
            }
            else
            {
                this.transform.GetChild(0).GetComponent<Image>().color = Manager.GetComponent<ManagerMenu>().defaultColor;
            }
        }
    }

    // other

    public void setMenuAccentColor()
    {
        print("setMenuAccentColor function");
        // update the background main menu logo
        mainMenuBackgroundLogo.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().color = accentColor;
        // update the 3d ship effect
        if (backgroundMenuShip != null)
        {
            // backgroundMenuShip may be absent, so it alone is null-checked; the logo chain and
            // the left background children are used directly.
            backgroundMenuShip.GetComponent<SpriteRenderer>().color = accentColor;
        }

        // update the buttons
        mainMenuBackgroundLeft.transform.GetChild(1).GetComponent<Image>().color = accentColor;
        mainMenuBackgroundLeft.transform.GetChild(2).GetComponent<Image>().color = accentColor;

        // Each left entry's own Image takes the new accent. The Continue entry is recolored only
        // when the last saved slot is nonzero, exists and has the current version; otherwise it
        // keeps its color.
        foreach (Transform child in mainMenuLeft.transform)
        {
            //child is your child transform
            if (child.GetChild(0).name == "mainMenuContinue")
            {
                // test if the save slot is valid before importing it
                if (this.GetComponent<ManagerOptions>().returnLastSavedGame() != 0 && Manager.GetComponent<ManagerOptions>().doesSaveSlotExist(this.GetComponent<ManagerOptions>().returnLastSavedGame()) == true && Manager.GetComponent<ManagerOptions>().isSaveSlotCorrectVersion(this.GetComponent<ManagerOptions>().returnLastSavedGame()) == true)
                {
                    child.GetComponent<Image>().color = accentColor;
                }
            }
            else
            {
                child.GetComponent<Image>().color = accentColor;
            }
        }

        // update the right panel too if one is displayed
        hideMainMenuRight(false);
        // The right panel is hidden and rebuilt as the mainMenuOptionsGame page, so that page's
        // controls come back with the new accent.
        createRightMenu("mainMenuOptionsGame");
        resetClickedButtonsLeft();
    }

    // canvas units to screen pixels
    private float scaleToCanvas(float f)
    {
        // Multiplying canvas units by the CanvasScaler's scaleFactor gives the pixel values that
        // transform.position is set in below.
        return f * canvasScreenspace.GetComponent<UnityEngine.UI.CanvasScaler>().scaleFactor;
    }

    public void createLoadingScreen()
    {
        PoolingSystem APS = PoolingSystem.Instance;
        // The screen is taken from PoolingSystem and parented to canvasScreenspace. The
        // loadingScreen field holds it until clearLoadingScreen returns it with DestroyAPS.
        loadingScreen = APS.InstantiateAPS("LoadingScreen", canvasScreenspace.transform.position, canvasScreenspace.transform.rotation, canvasScreenspace);
        // Centres the screen on the canvas. A canvas 1920 units wide at scale factor 0.5 gives x =
        // round(960 × 0.5) = 480 pixels.
        loadingScreen.transform.position = new Vector3(Mathf.Round(scaleToCanvas(canvasScreenspace.GetComponent<RectTransform>().rect.width * 0.5f)), Mathf.Round(scaleToCanvas(canvasScreenspace.GetComponent<RectTransform>().rect.height * 0.5f)), 0);
        // sizeDelta is set to the canvas rect so the screen covers the whole canvas.
        loadingScreen.GetComponent<RectTransform>().sizeDelta = new Vector3(canvasScreenspace.GetComponent<RectTransform>().rect.width, canvasScreenspace.GetComponent<RectTransform>().rect.height, 0);
        loadingScreen.GetComponent<RectTransform>().sizeDelta = new Vector3(canvasScreenspace.GetComponent<RectTransform>().rect.width, canvasScreenspace.GetComponent<RectTransform>().rect.height, 0);
        loadingScreen.transform.GetChild(1).GetComponent<Image>().color = accentColor;

        // The bar background (child 3) starts clear, with its fill child at 0, so no bar shows
        // until updateLoadingScreenBar first runs and gives it a grey tint.
        loadingScreen.transform.GetChild(3).GetComponent<Image>().color = Color.clear;
        loadingScreen.transform.GetChild(3).transform.GetChild(0).GetComponent<Image>().fillAmount = 0;
    }

    public void addSecondRowToLoadingScreen()
    {
        // Replaces child 2's text rather than appending to it; the leading newline puts the
        // localized pair on the second row. The next updateLoadingText call overwrites it.
        loadingScreen.transform.GetChild(2).GetComponent<Text>().text = "\n" + Manager.GetComponent<ManagerOptions>().languageList[875] + " - " + Manager.GetComponent<ManagerOptions>().languageList[895];
    }

    public void updateLoadingText(string addon)
    {
        // Header line from localized entry 874, then addon on the next line; any earlier text in
        // child 2 is replaced.
        loadingScreen.transform.GetChild(2).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[874] + "\n" + addon;
    }

    public void updateLoadingScreenBar(float percentage)
    {
        // The null check lets loading code report progress when no loading screen exists.
        if (loadingScreen != null)
        {
            loadingScreen.transform.GetChild(3).GetComponent<Image>().color = adjustColorBrightness(Color.grey, 0.6f);
            // percentage is an Image fillAmount, which Unity clamps to 0..1, so 0.5 fills half the
            // bar and 1.5 fills it completely.
            loadingScreen.transform.GetChild(3).transform.GetChild(0).GetComponent<Image>().fillAmount = percentage;
        }
    }

    public void clearLoadingScreen()
    {
        if(loadingScreen != null)
        {
            loadingScreen.DestroyAPS();
            // Nulling the field after returning the screen to the pool makes later clear calls and
            // bar updates skip it.
            loadingScreen = null;
        }
    }

    public void clearMainMenuForLoad()
    {
        // destory main
        hideMainMenuRight(false);
        // Each main-menu root is null-checked before DestroyAPS, so the teardown can run when some
        // of them are already gone.
        if (mainMenuLeft != null)
        {
            mainMenuLeft.DestroyAPS();
        }
        if (mainMenuBackgroundLinks != null)
        {
            mainMenuBackgroundLinks.DestroyAPS();
        }

        // reset background objets
        foreach(Transform child in BackgroundParent.transform)
        {
            // Every child of BackgroundParent goes back to the pool.
            child.gameObject.DestroyAPS();
        }
        // Only the first child of the PlanetParticles object is removed, and that object is found
        // by name at call time.
        GameObject.Find("PlanetParticles").transform.GetChild(0).gameObject.DestroyAPS();

        // destory main menu artwork
        if (mainMenuBackgroundLogo != null)
        {
            mainMenuBackgroundLogo.DestroyAPS();
        }
        if (mainMenuBackgroundLeft != null)
        {
            mainMenuBackgroundLeft.DestroyAPS();
        }
    }

    public void createGameOverScreen()
    {
        PoolingSystem APS = PoolingSystem.Instance;
        // Uses the same loadingScreen field, so clearLoadingScreen also removes the game-over
        // screen. Unlike the loading screen, it is centred but not resized.
        loadingScreen = APS.InstantiateAPS("GameOverScreen", canvasScreenspace.transform.position, canvasScreenspace.transform.rotation, canvasScreenspace);
        loadingScreen.transform.position = new Vector3(Mathf.Round(scaleToCanvas(canvasScreenspace.GetComponent<RectTransform>().rect.width * 0.5f)), Mathf.Round(scaleToCanvas(canvasScreenspace.GetComponent<RectTransform>().rect.height * 0.5f)), 0);

        // The nested image fades from clear to accent, its parent from clear to white, and the
        // text from clear to white, each call passing 2f and 0. UI panels are then hidden with the
        // "gameover" key.
        GetComponent<ManagerParticles>().lerpObjectWithImageColor(loadingScreen.transform.GetChild(0).GetChild(0).GetChild(0).gameObject, Color.clear, accentColor, 2f, 0);
        GetComponent<ManagerParticles>().lerpObjectWithImageColor(loadingScreen.transform.GetChild(0).GetChild(0).gameObject, Color.clear, Color.white, 2f, 0);
        GetComponent<ManagerParticles>().lerpTextColor(loadingScreen.transform.GetChild(1).gameObject, Color.clear, Color.white, 2f, 0);
        GetComponent<MouseUI>().hideUIPanels("gameover");

        loadingScreen.transform.GetChild(1).GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[1201];
    }

    // ELEMENT CLEARING
    private void clearTile(int x, int y, GameObject ship, bool checkParts)
    {
        // First clears the tile's GameObjects and sets its five UV colors to clear, then resets
        // the tile's type, HP, power flag and icon references.
        ship.GetComponent<Tiles>().clearTileGameObjects(x, y);
        ship.GetComponent<Tiles>().updateUVColor(ship.GetComponent<Tiles>().tiles[x, y].uvLocation, Color.clear, Color.clear, Color.clear, Color.clear, Color.clear);

        // tile information
        ship.GetComponent<Tiles>().tiles[x, y].toBecome = null;
        ship.GetComponent<Tiles>().tiles[x, y].tileType = null;
        ship.GetComponent<Tiles>().tiles[x, y].structureType = null;
        ship.GetComponent<Tiles>().tiles[x, y].tileHP = 0;
        ship.GetComponent<Tiles>().tiles[x, y].tileHPMax = 0;
        ship.GetComponent<Tiles>().tiles[x, y].isPowered = false;

        if (ship.GetComponent<Tiles>().tiles[x, y].poweredIcon != null)
        {
            ship.GetComponent<Tiles>().tiles[x, y].poweredIcon = null;
        }
        if (ship.GetComponent<Tiles>().tiles[x, y].fireIcon != null)
        {
            ship.GetComponent<Tiles>().tiles[x, y].fireIcon = null;
        }
        if (ship.GetComponent<Tiles>().tiles[x, y].workIcon != null)
        {
            ship.GetComponent<Tiles>().tiles[x, y].workIcon = null;
        }
        if (ship.GetComponent<Tiles>().tiles[x, y].pointsIcon != null)
        {
            ship.GetComponent<Tiles>().tiles[x, y].pointsIcon = null;
        }
        if (ship.GetComponent<Tiles>().tiles[x, y].selectedIcon != null)
        {
            ship.GetComponent<Tiles>().tiles[x, y].selectedIcon = null;
        }
        if (ship.GetComponent<Tiles>().tiles[x, y].targettingIcon != null)
        {
            ship.GetComponent<Tiles>().tiles[x, y].targettingIcon = null;
        }

        // go through each tile that the structure uses and empty it, but only if its not preset...
        if (checkParts == true)
        {
            // messy fix for double-checking on the valid location of the tile.
            if (ship.GetComponent<Tiles>().tiles[x, y].structureParts.Count > 1)
            {
                // Only a structure with more than one part is walked. Other parts are cleared with
                // checkParts false, so recursion stops one level deep, and only parts whose
                // tileType is already null are touched. Clearing (3,4) of parts (3,4),(4,4),(3,5)
                // visits (4,4) and (3,5).
                foreach (Vector2 part in ship.GetComponent<Tiles>().tiles[x, y].structureParts)
                {
                    if ((int)part.x != x || (int)part.y != y) // to not clear the main block, which we are actively clearing
                    {
                        if (ship.GetComponent<Tiles>().tiles[(int)part.x, (int)part.y].tileType == null)
                        {
                            clearTile((int)part.x, (int)part.y, ship, false);
                        }
                    }
                }
            }
        }

        if (ship.GetComponent<Tiles>().tiles[x, y].structureParts.Count > 0)
        {
            // The part list is emptied only after it has been walked above; emptying it earlier
            // would leave the other parts filled.
            ship.GetComponent<Tiles>().tiles[x, y].structureParts.Clear();
        }
    }

    private void destroyAllChildren(GameObject parent)
    {
        foreach (Transform child in parent.transform)
        {
            // Each child goes back to the pool through DestroyAPS rather than being destroyed.
            child.gameObject.DestroyAPS();
        }
    }

    // TOOL TIP METHODS
    private void positionToolTip()
    {
        // A left-middle pivot puts the tooltip's left edge at the cursor; the x of
        // anchoredPosition is then raised by 15 canvas units, shifting it right of the pointer.
        tooltipRect.pivot = new Vector2(0.0f, 0.5f);
        tooltipRect.position = Input.mousePosition;
        tooltipRect.anchoredPosition = new Vector2(tooltipRect.anchoredPosition.x + 15, tooltipRect.anchoredPosition.y);
    }

    private void hideToolTip()
    {
        // Hiding moves the tooltip to panelHiddenPosition without blanking it; exitMainMenuTooltip
        // uses clearToolTip instead, which blanks the tooltip but leaves it where it is.
        mainMenuToolTip.transform.position = panelHiddenPosition;
    }

    private void clearToolTip()
    {
        mainMenuToolTip.GetComponent<Image>().color = Color.clear;
        mainMenuToolTip.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
        mainMenuToolTip.transform.GetChild(1).GetComponent<Text>().text = string.Empty;
    }

    public void enterMainMenuToolTip()
    {
        mainMenuToolTip.GetComponent<Image>().color = mainMenuToolTipBackground;
        // The tooltip's two Text children are filled from getMainMenuToolTipTitle, whose argument,
        // 0 or 1, selects the string for each.
        mainMenuToolTip.transform.GetChild(0).GetComponent<Text>().text = getMainMenuToolTipTitle(0);
        mainMenuToolTip.transform.GetChild(1).GetComponent<Text>().text = getMainMenuToolTipTitle(1);
    }

    public void exitMainMenuTooltip()
    {
        clearToolTip();
    }
}
