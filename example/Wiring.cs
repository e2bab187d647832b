// The inspector's event wiring of the scene and the pooled prefabs (Unity keeps it in their files, which are not here):
// the EventTrigger entries and the InputField listeners that hand pointer and edit events to the game's handlers, set by
// each object's scripts, flags and name as those handlers expect them. Buttons, sliders and the colour picker have their
// onClick/onValueChanged set where Scene.cs and Prefabs.cs build them.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Wiring
{
	/// <summary>Wires root and its children, inactive ones too; root is a scene root or a prefab as the pool builds it.</summary>
	public static void Apply(GameObject root)
	{
		foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
		{
			GameObject go = t.gameObject;
			if (Has<EventTrigger>(go)) continue;   // wired already: a scene object kept over a reload
			foreach (MouseUI ui in go.GetComponents<MouseUI>())
				if (!ui.isManager) Game(ui, root.name);
			foreach (ManagerMenu menu in go.GetComponents<ManagerMenu>())
				if (!menu.isManager) Menu(menu, root);
			// the selection menu over the map: the pointer on it stops the selected mining lasers and the aiming
			if (go.name == "Selected menu")
				foreach (MouseUI ui in root.GetComponentsInChildren<MouseUI>(true))
					if (ui.isDetectionPanel) On(go, EventTriggerType.PointerEnter, ui.stopAnyMiningLaser);
		}
	}

	// The game interface (MouseUI): the rows of the crew, structure and task lists light up their crew member or structure;
	// every other element shows its tooltip and marks the pointer over the menus (enterToolTip/exitToolTip), some with a
	// hover of their own; the panel titles drag their panel; the rename fields take the typing.
	static void Game(MouseUI ui, string prefab)
	{
		GameObject go = ui.gameObject;
		string name = go.name;
		if (Has<CrewPanelInfo>(go)) { Hover(go, ui.enterCrewInfoPanel, ui.exitCrewInfoPanel); return; }
		if (Has<PanelInfo>(go))
		{
			if (ui.isAnyPartOfStructureInfo) Hover(go, ui.enterStructureInfoPanel, ui.exitStructureInfoPanel);
			else Hover(go, ui.enterTaskInfoPanel, ui.exitTaskInfoPanel);
			return;
		}
		// the jobs panel's retrain buttons: the hover sound only while they can be pressed
		if (name.EndsWith(" up") || name.EndsWith(" down")) { On(go, EventTriggerType.PointerEnter, ui.onCrewUpDownButtonEnter); return; }
		Hover(go, ui.enterToolTip, ui.exitToolTip);
		if (name == "StructurePowerOnBG") Hover(go, ui.enterStructurePowerToggle, ui.exitStructurePowerToggle);
		else if (name == "TaskPanelPrioritizeImage") Hover(go, ui.enterTaskPrioritize, ui.exitTaskPrioritize);
		else if (name == "TaskPanelRemoveImage") Hover(go, ui.enterTaskRemove, ui.exitTaskRemove);
		else if (prefab == "TradeOfferCrew" && Has<TradeOffer>(go)) Hover(go, ui.onEnterTradeOfferCrew, ui.onExitTradeOfferCrew);
		else if (name.StartsWith("Title ") && go.transform.parent != null && go.transform.parent.name == "Header")
		{
			On(go, EventTriggerType.BeginDrag, ui.dragStart);
			On(go, EventTriggerType.Drag, ui.dragUI);
			On(go, EventTriggerType.EndDrag, ui.dragEnd);
		}
		else if (Has<InputField>(go))
		{
			On(go, EventTriggerType.PointerDown, prefab == "MenuInputShip" ? ui.editShipMouseDown : prefab == "MenuInputSingleChar" ? (UnityAction)ui.editLetterMouseDown : ui.editNameMouseDown);
			go.GetComponent<InputField>().onEndEdit.AddListener(text => ui.endEdit());
		}
	}

	// The main menu's rows (ManagerMenu on each control): buttons, toggles and arrows, colour choices, key rebinds and links
	// light up under the pointer; the row labels, skill icons and wide buttons show the main menu tooltip; the name fields
	// take the typing.
	static void Menu(ManagerMenu menu, GameObject root)
	{
		GameObject go = menu.gameObject;
		string name = go.name, prefab = root.name;
		if (name == "Button" && prefab == "MainMenuLeftButton") Hover(go, menu.enterMenuButton, menu.exitMenuButton);
		else if (go == root && prefab.StartsWith("MainMenuRightButton"))
		{
			Hover(go, menu.enterMenuButton, menu.exitMenuButton);
			if (prefab == "MainMenuRightButtonWide") Hover(go, menu.enterMainMenuToolTip, menu.exitMainMenuTooltip);
		}
		else if (name == "Button") Hover(go, menu.onEnterKeyRebind, menu.onExitKeyRebind);
		else if (name == "Toggle" || name == "Down" || name == "Up" || name == "Increment") Hover(go, menu.onEnterToggle, menu.onExitToggle);
		else if (name.StartsWith("Choice")) Hover(go, menu.onEnterMultiSelect, menu.onExitMultiSelect);
		else if (name == "Text" || name.StartsWith("StatIcon") || name.StartsWith("StatSlider")) Hover(go, menu.enterMainMenuToolTip, menu.exitMainMenuTooltip);
		else if (name.EndsWith("Link")) Hover(go, menu.enterExternalLink, menu.exitExternalLink);
		else if (name == "InputField") On(go, EventTriggerType.PointerDown, prefab == "MainMenuRenameShip" ? menu.renameShipName : (UnityAction)menu.renameCrewName);
	}

	static void Hover(GameObject go, UnityAction enter, UnityAction exit)
	{
		On(go, EventTriggerType.PointerEnter, enter);
		On(go, EventTriggerType.PointerExit, exit);
	}

	static void On(GameObject go, EventTriggerType id, UnityAction call)
	{
		EventTrigger trigger = Has<EventTrigger>(go) ? go.GetComponent<EventTrigger>() : go.AddComponent<EventTrigger>();
		EventTrigger.Entry entry = new EventTrigger.Entry { eventID = id };
		entry.callback.AddListener(data => call());
		trigger.triggers.Add(entry);
	}

	// GetComponent would make an absent engine part on demand; this only looks.
	static bool Has<T>(GameObject go) { return go.GetComponents<T>().Length > 0; }
}
