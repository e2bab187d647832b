/*
 * Rebuilds the build menu's submenu whenever a category tab or the Prioritize or Remove mode is
 * chosen. updateBuildMenu first resets the tab highlights and clears the current submenu through
 * clearBuildSubmenu. If the same value arrives twice in a row, it turns the mode off. Otherwise it
 * stores the value in buildMenuSubmenuMode and sets the static ManagerJobs.buildSelection to
 * match, then asks ManagerJobs to refresh the background build zone. For a category tab it takes
 * one pooled MenuButtonBuild per structure, renames it, labels it from ManagerOptions.languageList
 * and, in every category except furniture, asks Structures whether that structure is
 * research-unlocked, passing locked ones to createResearchLockedButton.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;

/// <summary>
/// Handles all of the UI for the game.
/// </summary>

public partial class MouseUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    
	#region Build Categories Functions

	/// <summary>
	/// Updates the build menu.
	/// </summary>
	public void updateBuildMenu(string value, string source)
	{
		//Check if a normal submenu value tried to be input, update accordingly
		if (value != "BuildPrioritize" && value != "BuildRemove")
		{
			//Turn off all Submenus
			foreach (Transform child in buildMenuSelections.transform)
			{
				// Every child of buildMenuSelections is reset except the one named Build
				// information panel. Each of the others is read through GetChild(1), so it must
				// have at least a second child carrying an Image. Unity's GetChild throws when
				// that index is out of range, which would stop the whole update before the submenu
				// is cleared.
				if (child.name != "Build information panel")
				{
					// Every tab is dimmed before any highlight is applied further down, so at most
					// one tab can end up highlighted after a call. This holds because the
					// highlight step looks up a single object by name.
					child.transform.GetChild(1).GetComponent<Image>().color = menuPrimary;
				}
			}

			// This path clears the submenu with true, and the Prioritize and Remove path below
			// passes false; what the flag changes is decided inside clearBuildSubmenu. The clear
			// runs before the toggle check, so a repeated click that closes the menu has already
			// emptied the submenu by the time it returns.
			clearBuildSubmenu(true, "update build menu");
		}
		else if (value == "BuildPrioritize" || value == "BuildRemove")
		{
			//This seems counterproductive but when you press a different mode it always lets you get back after toggling between the two buttons
			clearBuildSubmenu(false, "update build menu rem/pri");
		}

		//Turn off both of the other ones
		buttonBuildPrioritize.parent.GetComponent<Image>().color = menuPrimary;
		// Both mode buttons are dimmed on every call, whatever the value. If this call turns
		// Prioritize or Remove on, only that one is highlighted again by the name lookup below.
		// Prioritize is reached as a Transform's parent and Remove through its transform, and both
		// recolor the parent's Image.
		buttonBuildRemove.transform.parent.GetComponent<Image>().color = menuPrimary;

		//If the submode was the same, just close menu
		if (value == buildMenuSubmenuMode)
		{
			// Choosing the value that is already active toggles it off. For example, pressing
			// Build weapons text twice leaves buildMenuSubmenuMode null after the second call. The
			// submenu was already cleared above and no buttons are spawned again.
			buildMenuSubmenuMode = null;
			// buildSelection is a static field on ManagerJobs, so clearing it here drops the
			// Remove or Prioritize cursor mode for every reader of that field, not only for this
			// menu.
			ManagerJobs.buildSelection = null;
			// The zone refresh runs after buildSelection has been cleared and before the early
			// return. This is the same order used when a new mode is set further down.
			Manager.GetComponent<ManagerJobs>().updateBackgroundBuildZone();
			return;
		}

		// An empty value gets here only when it differs from the stored mode. By then the submenu
		// is already cleared and the highlights are reset, but buildMenuSubmenuMode and
		// buildSelection keep their previous values and nothing is spawned.
		if (value == string.Empty)
			return;

		//Highlight correct tab
		GameObject option = GameObject.Find(value);

		// GameObject.Find returns only an active object whose name equals value, so each tab and
		// mode button must be named exactly like the value it sends, and its parent must carry the
		// Image that gets recolored. If nothing is found, the mode is still stored below, just
		// without a highlight.
		if (option != null)
			option.transform.parent.GetComponent<Image>().color = selectionMenuHighlight;

		//Assign mode
		buildMenuSubmenuMode = value;

		//Set the mode of the cursor to match what the player chose for the build menu
		if (value == "BuildRemove")
			ManagerJobs.buildSelection = "Remove";
		else if (value == "BuildPrioritize")
			ManagerJobs.buildSelection = "Prioritize";
		else
			ManagerJobs.buildSelection = null;

		// This runs once the new buildSelection is in place. For a category tab that value is
		// null, so choosing any category also ends a Remove or Prioritize cursor mode that was
		// active before.
		Manager.GetComponent<ManagerJobs>().updateBackgroundBuildZone();

		//Get PoolingSystem
		//There is a prefab for each button but different names dependant on what it is
		ManagerOptions ManagerOptionsScript = Manager.GetComponent<ManagerOptions>();
		// The pool singleton is read once here and reused for every button the chosen branch
		// spawns, rather than being looked up again for each entry.
		PoolingSystem PoolingSystemInstance = PoolingSystem.Instance;
		// Structures is taken from the TileMap object and answers the research check for each
		// spawned entry through isResearchUnlocked.
		Structures StructuresScript = TileMap.GetComponent<Structures>();

		//Spawn mode options into submenu
		if (value == "Build engineer text")
		{
			// The engineer category spawns fourteen entries. Each one follows the same steps: take
			// a MenuButtonBuild from the pool at panelBuild's position and rotation, with
			// buildMenuSubmenu as the last argument; rename the first child; write its label; then
			// run the research check. Every entry comes from the same prefab, so the rename is
			// what tells them apart.
			GameObject main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			// The name set here is read straight back as the key for convertButtonNameToBuildType.
			// It must be assigned before the research check and must match a name that method
			// recognises.
			main.transform.GetChild(0).name = "ButtonBuildHull";
			// The label Text is the first child of the renamed child, two levels below the pooled
			// root. languageList is indexed with a fixed number for each structure, so the list
			// must be long enough to hold every index used in this method.
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[202];

			// When the structure is not research-unlocked, three things go to
			// createResearchLockedButton: the pooled root, the converted build type and the
			// category value that opened this submenu. Unlocked entries are left exactly as
			// spawned.
			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			// Reusing the variable main is harmless here, because the previous button has been
			// fully named, labelled and checked before the reference is replaced.
			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildFloor";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[204];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			// For a locked entry, convertButtonNameToBuildType runs twice: once inside the
			// condition and once for the argument. It therefore has to give the same result for
			// the same name on both calls.
			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildAirlock";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[230];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			// Each entry's label index is written beside its name rather than derived from it.
			// Renaming, moving or adding an entry means carrying its index along by hand.
			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildSSolar";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[319];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildMSolar";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[321];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			// Every button is spawned at panelBuild's position and rotation, and this method sets
			// no position per button. Any spacing inside the submenu comes from what happens to
			// the objects after they are handed to the pool with buildMenuSubmenu.
			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildSReactor";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[245];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildMReactor";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[247];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildLReactor";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[249];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			// In this branch the value passed on for a locked entry is always Build engineer text.
			// So every locked button made here is tied to the engineer category.
			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildCPUPanel";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[365];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildCPU";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[323];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			// The entries are independent. A locked entry does not stop later ones from being
			// spawned, so a category can mix locked and unlocked buttons in any order.
			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildMiniEngine";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[261];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildSEngine";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[214];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildMEngine";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[216];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			// This is the last of the fourteen engineer entries. After it, control leaves the
			// if-chain and the method ends, since each call fills the submenu from at most one
			// category.
			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildWarpDrive";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[299];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);
		}
		else if (value == "Build utility text")
		{
			// The utility category spawns sixteen entries with the same spawn, rename, label and
			// research-check steps as the engineer branch, and passes Build utility text on for
			// locked ones.
			GameObject main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildFood";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[212];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			// The identifier is set before the label. The research check reads only the
			// identifier, so the label text has no effect on whether the entry is shown as locked.
			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildWaterCooler";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[325];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildSLifeSupport";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[265];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildSPlant";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[239];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildMPlant";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[241];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildLPlant";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[243];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			// Label indices in this branch are not in ascending order. Nothing here assumes any
			// order among them, because each index is looked up on its own.
			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildCargoRack";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[309];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildSCrate";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[208];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildMCrate";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[210];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildLCrate";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[259];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			// Each research check reads the name just assigned to this entry's child. A pooled
			// object that carried an older name is therefore always checked under its new
			// identifier.
			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildHealthPad";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[307];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildRadar";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[327];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildSMiningLaser";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[301];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildMiningExtender";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[336];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);


			// The heat vent entries go through the same research check as the rest of the utility
			// list, even though they come last.
			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildSHeatVent";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[317];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			// This is the last utility entry. Its button is spawned, renamed, labelled and checked
			// before the branch closes, like every entry before it.
			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildMHeatVent";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[384];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);
		}
		else if (value == "Build operations text")
		{
			// The operations category spawns nine entries, all research-checked, and passes Build
			// operations text to createResearchLockedButton for any that are locked.
			GameObject main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildNavigationConsole";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[251];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildRadarConsole";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[253];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildTargetingConsole";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[255];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildShieldConsole";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[257];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildArmorConsole";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[331];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildHeatConsole";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[313];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildResearchConsole";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[373];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildMiningConsole";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[387];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			// This is the last operations entry. Like every checked entry, its lock decision
			// depends only on the build type converted from the name set just above.
			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildShipCore";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[382];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);
		}
        else if (value == "Build furniture text")
        {
			// The furniture category spawns nine entries. Unlike the other five categories, it
			// calls neither isResearchUnlocked nor createResearchLockedButton, so every furniture
			// button stays as spawned whatever the research state.
			GameObject main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			// With no research check in this branch, the rename and the label are the only changes
			// made to each pooled furniture button.
			main.transform.GetChild(0).name = "ButtonBuildDoor";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[228];

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildBed";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[206];

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildChair";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[220];

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildSTable";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[222];

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildMTable";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[224];

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildLTable";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[226];

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildCaptainsChair";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[297];

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildFloorMarking";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[303];

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			// This is the last furniture entry. The branch ends without any research step, so
			// nothing further is done to these buttons here.
			main.transform.GetChild(0).name = "ButtonBuildHullMarking";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[371];
        }
        else if (value == "Build weapons text")
        {
			// The weapons category spawns ten entries, all research-checked, and passes Build
			// weapons text on for any that are locked.
			GameObject main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildSLaser";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[271];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildSPlasma";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[279];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildSEMP";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[283];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildSChaingun";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[285];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildSRocket";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[277];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildSTorpedo";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[275];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildSRailgun";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[281];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			// The three penetration entries follow the same steps as the weapon entries above.
			// Their lock state depends only on what convertButtonNameToBuildType returns for each
			// name.
			main.transform.GetChild(0).name = "ButtonBuildEnergyPenetration";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[338];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildProjectilePenetration";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[340];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			// This is the last weapons entry. After its research check, the branch closes and the
			// method returns.
			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildExplosivePenetration";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[342];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

        }
        else if (value == "Build defences text")
        {
			// The defences category spawns nine entries, all research-checked, and is the last
			// branch. BuildPrioritize, BuildRemove and any unmatched value also reach this chain
			// and match no branch, so their submenu stays empty after the clear. The value has
			// still been stored as buildMenuSubmenuMode above.
			GameObject main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildHullBrace";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[329];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildSShield";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[273];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildSShieldBoost";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[287];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildSArmorPlate";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[289];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildMArmorPlate";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[291];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildLArmorPlate";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[293];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildSArmorRepairer";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[295];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildShieldAmplifier";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[361];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

			// This is the final entry of the defences branch. Once its research check is done, the
			// method ends with the submenu holding only this category's buttons.
			main = PoolingSystemInstance.InstantiateAPS("MenuButtonBuild", panelBuild.transform.position, panelBuild.transform.rotation, buildMenuSubmenu);
			main.transform.GetChild(0).name = "ButtonBuildArmorAmplifier";
			main.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ManagerOptionsScript.languageList[363];

			if (!StructuresScript.isResearchUnlocked(convertButtonNameToBuildType(main.transform.GetChild(0).name)))
				createResearchLockedButton(main, convertButtonNameToBuildType(main.transform.GetChild(0).name), value);

        }
    }

    #endregion
}
