/*
 * Shows and hides the game's UI panels, routes header clicks to game actions, places the tooltip
 * next to the mouse and refreshes count labels and the jobs panel. A panel is hidden by moving it
 * to the shared panelHiddenPosition after its current position is saved in a per-panel field, and
 * shown by moving it back, so it reopens where it was left. Whether a panel is hidden is stored on
 * that panel's own MouseUI (isPanelHidden), but the saved positions and originColor are fields of
 * whichever MouseUI the method runs on; forceToggleAllPanels and the click handlers go through the
 * Manager's MouseUI. Count updaters check the label's GameObject name, so they can be called on
 * every MouseUI and only the matching label changes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class MouseUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler{

	/// <summary>
	/// Clears only the information panel's first child per call. Its children are detached from
	/// last to index 1 first, then the first child itself is detached, so grandchild 0 moves
	/// together with its parent. All of them are handed to selectedMenuReserve on the
	/// DetectionPanel's MouseUI.
	/// </summary>
	public void clearBuildInformation(){
		// With no child, GetChild(0) would throw, so an empty panel is left untouched.
		if (buildMenuInformationPanel.transform.childCount > 0) {
			// The loop counts down because SetParent removes the object from this list, and later
			// indices shift down; counting down keeps the indices still to be visited valid. For
			// example, with 3 grandchildren it handles index 2, then 1, and skips 0.
			for (int c = buildMenuInformationPanel.transform.GetChild (0).transform.childCount - 1; c >= 0; c--) {
				if (c != 0) {
					buildMenuInformationPanel.transform.GetChild(0).transform.GetChild (c).gameObject.DestroyAPS();
					buildMenuInformationPanel.transform.GetChild(0).transform.GetChild (c).SetParent(DetectionPanel.GetComponent<MouseUI>().selectedMenuReserve.transform);
				}
			}
			// After the loop, GetChild(0) is still the same first child, because only its children
			// were moved.
			buildMenuInformationPanel.transform.GetChild (0).gameObject.DestroyAPS();
			buildMenuInformationPanel.transform.GetChild (0).SetParent (DetectionPanel.GetComponent<MouseUI>().selectedMenuReserve.transform);
		}
	}

	/// <summary>
	/// Calls the toggle twice for each listed panel, so no panel ends up with its hidden or visible
	/// state changed. A visible panel is hidden, which saves its position, and is then shown again,
	/// so it gets the highlight colours and runs checkIfPanelInScreenSpace. A hidden panel is shown
	/// and then hidden again, which saves its position a second time and puts it back at
	/// panelHiddenPosition. The play, options, camera and control-group names are not included.
	/// </summary>
	public void forceToggleAllPanels(){
		print ("forceToggleAllPanels");

		Manager.GetComponent<MouseUI> ().changePanelStateManually ("Header image ship");
		Manager.GetComponent<MouseUI> ().changePanelStateManually ("Header image ship");
		Manager.GetComponent<MouseUI> ().changePanelStateManually ("Header image resource");
		Manager.GetComponent<MouseUI> ().changePanelStateManually ("Header image resource");
		Manager.GetComponent<MouseUI> ().changePanelStateManually ("Header image crew");
		Manager.GetComponent<MouseUI> ().changePanelStateManually ("Header image crew");
		Manager.GetComponent<MouseUI> ().changePanelStateManually ("Header image jobs");
		Manager.GetComponent<MouseUI> ().changePanelStateManually ("Header image jobs");
		Manager.GetComponent<MouseUI> ().changePanelStateManually ("Header image color");
		Manager.GetComponent<MouseUI> ().changePanelStateManually ("Header image color");
		Manager.GetComponent<MouseUI> ().changePanelStateManually ("Header image notification");
		Manager.GetComponent<MouseUI> ().changePanelStateManually ("Header image notification");
		Manager.GetComponent<MouseUI> ().changePanelStateManually ("Header image build");
		Manager.GetComponent<MouseUI> ().changePanelStateManually ("Header image build");
		Manager.GetComponent<MouseUI> ().changePanelStateManually ("Header image structures");
		Manager.GetComponent<MouseUI> ().changePanelStateManually ("Header image structures");
		Manager.GetComponent<MouseUI> ().changePanelStateManually ("Header image tasks");
		Manager.GetComponent<MouseUI> ().changePanelStateManually ("Header image tasks");
		Manager.GetComponent<MouseUI> ().changePanelStateManually ("Header image research");
		Manager.GetComponent<MouseUI> ().changePanelStateManually ("Header image research");
	}

	/// <summary>
	/// Compares the incoming name with fixed header or "Quit" names, so a name that matches nothing
	/// does nothing. Every panel block is a separate if rather than an else-if, but each name
	/// matches at most one block. A header click and its "Quit" button run the same toggle, so a
	/// Quit click on a panel that is already hidden would show it.
	/// </summary>
	public void changePanelStateManually(string panel){
		// MENU BUTTONS
		if (panel == "Header image play") {
			// The three speed buttons pass the words "Play", "Fast" and "Pause" to
			// ManagerOptions.pauseGame.
			Manager.GetComponent<ManagerOptions> ().pauseGame ("Play");
		}
		if (panel == "Header image fastforward") {
			Manager.GetComponent<ManagerOptions> ().pauseGame ("Fast");
		}
		if (panel == "Header image stop") {
			Manager.GetComponent<ManagerOptions> ().pauseGame ("Pause");
		}

		//when the panel's header is clicked
		if (panel == "Header image resource" || panel == "Quit resource") {
			// The panel's own MouseUI holds the hidden flag, while panelResourcePosition and the
			// header colour are stored on the instance this method runs on.
			if (panelResource.GetComponent<MouseUI> ().isPanelHidden == false) {
				panelResource.GetComponent<MouseUI> ().isPanelHidden = true;
				// The position must be saved before the move to panelHiddenPosition; otherwise
				// showing the panel would restore the hidden position.
				panelResourcePosition = panelResource.transform.position;
				panelResource.transform.position = panelHiddenPosition;
				headerResource.GetComponent<Image> ().color = menuHeaderTransparent;
				// originColor records the colour the header was just given.
				originColor = menuHeaderTransparent;
			}  else {
				panelResource.GetComponent<MouseUI> ().isPanelHidden = false;
				panelResource.transform.position = panelResourcePosition;
				headerResource.GetComponent<Image> ().color = menuTransparentHighlight;
				originColor = menuTransparentHighlight;
				//catch the selected header color
				panelResource.transform.GetChild(0).GetChild(1).GetComponent<Image>().color = Manager.GetComponent<MouseUI>().menuTransparentHighlight;
				// The screen-space check runs only after the panel has been moved back and
				// recoloured, so it sees the restored position.
				Manager.GetComponent<MouseUI> ().checkIfPanelInScreenSpace (panel);
			}
		}

		// Same pattern as the resource panel: save and hide, or restore, highlight and check
		// screen space.
		if (panel == "Header image crew" || panel == "Quit crew") {
			if (panelCrew.GetComponent<MouseUI> ().isPanelHidden == false) {
				panelCrew.GetComponent<MouseUI> ().isPanelHidden = true;
				panelCrewPosition = panelCrew.transform.position;
				panelCrew.transform.position = panelHiddenPosition;
				headerCrew.GetComponent<Image> ().color = menuHeaderTransparent;
				originColor = menuHeaderTransparent;
			} else {
				panelCrew.GetComponent<MouseUI> ().isPanelHidden = false;
				panelCrew.transform.position = panelCrewPosition;
				headerCrew.GetComponent<Image> ().color = menuTransparentHighlight;
				originColor = menuTransparentHighlight;
				//catch the selected header color
				panelCrew.transform.GetChild(0).GetChild(1).GetComponent<Image>().color = Manager.GetComponent<MouseUI>().menuTransparentHighlight;
				Manager.GetComponent<MouseUI> ().checkIfPanelInScreenSpace (panel);
			}
		}

		// Same pattern as the resource panel, using panelTasks, headerTasks and
		// panelTasksPosition.
		if (panel == "Header image tasks" || panel == "Quit tasks") {
			if (panelTasks.GetComponent<MouseUI> ().isPanelHidden == false) {
				panelTasks.GetComponent<MouseUI> ().isPanelHidden = true;
				panelTasksPosition = panelTasks.transform.position;
				panelTasks.transform.position = panelHiddenPosition;
				headerTasks.GetComponent<Image> ().color = menuHeaderTransparent;
				originColor = menuHeaderTransparent;
			}  else {
				panelTasks.GetComponent<MouseUI> ().isPanelHidden = false;
				panelTasks.transform.position = panelTasksPosition;
				headerTasks.GetComponent<Image> ().color = menuTransparentHighlight;
				originColor = menuTransparentHighlight;
				//catch the selected header color
				panelTasks.transform.GetChild(0).GetChild(1).GetComponent<Image>().color = Manager.GetComponent<MouseUI>().menuTransparentHighlight;
				Manager.GetComponent<MouseUI> ().checkIfPanelInScreenSpace (panel);
			}
		}

		// Same pattern as the resource panel, using the structures panel, header and saved
		// position.
		if (panel == "Header image structures" || panel == "Quit structures") {
			if (panelStructures.GetComponent<MouseUI> ().isPanelHidden == false) {
				panelStructures.GetComponent<MouseUI> ().isPanelHidden = true;
				panelStructuresPosition = panelStructures.transform.position;
				panelStructures.transform.position = panelHiddenPosition;
				headerStructures.GetComponent<Image> ().color = menuHeaderTransparent;
				originColor = menuHeaderTransparent;
			} else {
				panelStructures.GetComponent<MouseUI> ().isPanelHidden = false;
				panelStructures.transform.position = panelStructuresPosition;
				headerStructures.GetComponent<Image> ().color = menuTransparentHighlight;
				originColor = menuTransparentHighlight;
				//catch the selected header color
				panelStructures.transform.GetChild(0).GetChild(1).GetComponent<Image>().color = Manager.GetComponent<MouseUI>().menuTransparentHighlight;
				Manager.GetComponent<MouseUI> ().checkIfPanelInScreenSpace (panel);
			}
		}

		// Same pattern as the resource panel, using the research panel, header and saved position.
		if (panel == "Header image research" || panel == "Quit research") {
			if (panelResearch.GetComponent<MouseUI> ().isPanelHidden == false) {
				panelResearch.GetComponent<MouseUI> ().isPanelHidden = true;
				panelResearchPosition = panelResearch.transform.position;
				panelResearch.transform.position = panelHiddenPosition;
				headerResearch.GetComponent<Image> ().color = menuHeaderTransparent;
				originColor = menuHeaderTransparent;
			} else {
				panelResearch.GetComponent<MouseUI> ().isPanelHidden = false;
				panelResearch.transform.position = panelResearchPosition;
				headerResearch.GetComponent<Image> ().color = menuTransparentHighlight;
				originColor = menuTransparentHighlight;
				//catch the selected header color
				panelResearch.transform.GetChild(0).GetChild(1).GetComponent<Image>().color = Manager.GetComponent<MouseUI>().menuTransparentHighlight;
				Manager.GetComponent<MouseUI> ().checkIfPanelInScreenSpace (panel);
			}
		}

		// Same pattern as the resource panel, using the jobs panel, header and saved position.
		if (panel == "Header image jobs" || panel == "Quit jobs") {
			if (panelJobs.GetComponent<MouseUI> ().isPanelHidden == false) {
				panelJobs.GetComponent<MouseUI> ().isPanelHidden = true;
				panelJobsPosition = panelJobs.transform.position;
				panelJobs.transform.position = panelHiddenPosition;
				headerJobs.GetComponent<Image> ().color = menuHeaderTransparent;
				originColor = menuHeaderTransparent;
			}  else {
				panelJobs.GetComponent<MouseUI> ().isPanelHidden = false;
				panelJobs.transform.position = panelJobsPosition;
				headerJobs.GetComponent<Image> ().color = menuTransparentHighlight;
				originColor = menuTransparentHighlight;
				//catch the selected header color
				panelJobs.transform.GetChild(0).GetChild(1).GetComponent<Image>().color = Manager.GetComponent<MouseUI>().menuTransparentHighlight;
				Manager.GetComponent<MouseUI> ().checkIfPanelInScreenSpace (panel);
			}
		}

		// Same pattern as the resource panel, using the build panel, header and saved position.
		if (panel == "Header image build" || panel == "Quit build") {
			if (panelBuild.GetComponent<MouseUI> ().isPanelHidden == false) {
				panelBuild.GetComponent<MouseUI> ().isPanelHidden = true;
				panelBuildPosition = panelBuild.transform.position;
				panelBuild.transform.position = panelHiddenPosition;
				headerBuild.GetComponent<Image> ().color = menuHeaderTransparent;
				originColor = menuHeaderTransparent;
			}  else {
				panelBuild.GetComponent<MouseUI> ().isPanelHidden = false;
				panelBuild.transform.position = panelBuildPosition;
				headerBuild.GetComponent<Image> ().color = menuTransparentHighlight;
				originColor = menuTransparentHighlight;
				//catch the selected header color
				panelBuild.transform.GetChild(0).GetChild(1).GetComponent<Image>().color = Manager.GetComponent<MouseUI>().menuTransparentHighlight;
				Manager.GetComponent<MouseUI> ().checkIfPanelInScreenSpace (panel);
			}
		}

		// Same pattern as the resource panel, using the colour panel, header and saved position.
		if (panel == "Header image color" || panel == "Quit color") {
			if (panelColor.GetComponent<MouseUI> ().isPanelHidden == false) {
				panelColor.GetComponent<MouseUI> ().isPanelHidden = true;
				panelColorPosition = panelColor.transform.position;
				panelColor.transform.position = panelHiddenPosition;
				headerColor.GetComponent<Image> ().color = menuHeaderTransparent;
				originColor = menuHeaderTransparent;
			}  else {
				panelColor.GetComponent<MouseUI> ().isPanelHidden = false;
				panelColor.transform.position = panelColorPosition;
				headerColor.GetComponent<Image> ().color = menuTransparentHighlight;
				originColor = menuTransparentHighlight;
				//catch the selected header color
				panelColor.transform.GetChild(0).GetChild(1).GetComponent<Image>().color = Manager.GetComponent<MouseUI>().menuTransparentHighlight;
				Manager.GetComponent<MouseUI> ().checkIfPanelInScreenSpace (panel);
			}
		}

		// Same pattern as the resource panel, using the notification panel, header and saved
		// position.
		if (panel == "Header image notification" || panel == "Quit notification") {
			if (panelNotification.GetComponent<MouseUI> ().isPanelHidden == false) {
				panelNotification.GetComponent<MouseUI> ().isPanelHidden = true;
				panelNotificationPosition = panelNotification.transform.position;
				panelNotification.transform.position = panelHiddenPosition;
				headerNotification.GetComponent<Image> ().color = menuHeaderTransparent;
				originColor = menuHeaderTransparent;
			}  else {
				panelNotification.GetComponent<MouseUI> ().isPanelHidden = false;
				panelNotification.transform.position = panelNotificationPosition;
				headerNotification.GetComponent<Image> ().color = menuTransparentHighlight;
				originColor = menuTransparentHighlight;
				//catch the selected header color
				panelNotification.transform.GetChild(0).GetChild(1).GetComponent<Image>().color = Manager.GetComponent<MouseUI>().menuTransparentHighlight;
				Manager.GetComponent<MouseUI> ().checkIfPanelInScreenSpace (panel);
			}
		}

		// Same pattern as the resource panel, using the ship panel, header and saved position.
		if (panel == "Header image ship" || panel == "Quit ship") {
			if (panelShip.GetComponent<MouseUI> ().isPanelHidden == false) {
				panelShip.GetComponent<MouseUI> ().isPanelHidden = true;
				panelShipPosition = panelShip.transform.position;
				panelShip.transform.position = panelHiddenPosition;
				headerShip.GetComponent<Image> ().color = menuHeaderTransparent;
				originColor = menuHeaderTransparent;
			}  else {
				panelShip.GetComponent<MouseUI> ().isPanelHidden = false;
				panelShip.transform.position = panelShipPosition;
				headerShip.GetComponent<Image> ().color = menuTransparentHighlight;
				originColor = menuTransparentHighlight;
				//catch the selected header color
				panelShip.transform.GetChild(0).GetChild(1).GetComponent<Image>().color = Manager.GetComponent<MouseUI>().menuTransparentHighlight;
				Manager.GetComponent<MouseUI> ().checkIfPanelInScreenSpace (panel);
			}
		}

		//  OPTIONS STUFF
		if (panel == "Header image options") {
			// The header colour is chosen from mainMenuActive as it stands before toggleMainMenu
			// is called below. In the else branch the header turns white, while originColor is set
			// to the highlight colour.
			if (ManagerMenu.mainMenuActive == true) {
				headerOptions.GetComponent<Image> ().color = menuHeaderTransparent;
				originColor = menuHeaderTransparent;
			} else {
				headerOptions.GetComponent<Image> ().color = Color.white;
				originColor = menuTransparentHighlight;
			}

			// The main menu is toggled first and its tooltip closed afterwards, both through the
			// Manager's ManagerMenu.
			Manager.GetComponent<ManagerMenu>().toggleMainMenu();
			Manager.GetComponent<ManagerMenu>().exitMainMenuTooltip();
		}
		// BUTTONS WHICH ACTIVATE ON THE PANEL

		if (panel == "Header image camera") {
			// Calls centerCamera on the ManagerCamera attached to Camera.main.
			Camera.main.GetComponent<ManagerCamera> ().centerCamera ();
		}

		if (panel == "Quit selected menu") {
			// originColor is set to blue before the DetectionPanel's MouseUI hides the selected
			// menu, passing false, false and the quit name.
			originColor = Color.blue;
		 	DetectionPanel.GetComponent<MouseUI>().hideSelectedMenu(false, false,"Quit selected menu");
		}

		// Buttons c1 to c9 load control groups 1 to 9, and c0 loads group 0, so the group number
		// is the digit in the header name.
		if (panel == "Header image c1") {
			Manager.GetComponent<MouseUI> ().loadControlGroup (1);
		}
		if (panel == "Header image c2") {
			Manager.GetComponent<MouseUI> ().loadControlGroup (2);
		}
		if (panel == "Header image c3") {
			Manager.GetComponent<MouseUI> ().loadControlGroup (3);
		}
		if (panel == "Header image c4") {
			Manager.GetComponent<MouseUI> ().loadControlGroup (4);
		}
		if (panel == "Header image c5") {
			Manager.GetComponent<MouseUI> ().loadControlGroup (5);
		}
		if (panel == "Header image c6") {
			Manager.GetComponent<MouseUI> ().loadControlGroup (6);
		}
		if (panel == "Header image c7") {
			Manager.GetComponent<MouseUI> ().loadControlGroup (7);
		}
		if (panel == "Header image c8") {
			Manager.GetComponent<MouseUI> ().loadControlGroup (8);
		}
		if (panel == "Header image c9") {
			Manager.GetComponent<MouseUI> ().loadControlGroup (9);
		}
		if (panel == "Header image c0") {
			Manager.GetComponent<MouseUI> ().loadControlGroup (0);
		}
	}

	/// <summary>
	/// Flips the tooltip around the 80% point of the canvas width so it stays on screen. For
	/// example, with a width of 1000 and mouse x 850, 850 is above 800, so the pivot goes to the
	/// right edge and the tooltip extends to the left of the cursor. The mouse position is in
	/// screen pixels while the width is in canvas units, so the split falls at 80% of the screen
	/// only when the two scales match.
	/// </summary>
	void positionTooltip(){
		if(Input.mousePosition.x <= 0.8*UICanvasScreenspace.rect.width){
			// With the pivot on the left middle, the tooltip extends to the right of the cursor.
			tooltipRect.pivot = new Vector2 (0f, 0.5f);
			tooltipRect.transform.position = Input.mousePosition;	
		 	// The tooltip is first placed at the mouse, then its anchoredPosition is read back and
		 	// shifted 15 units right, so it does not sit under the cursor.
		 	tooltipRect.anchoredPosition = new Vector2 (tooltipRect.GetComponent<RectTransform> ().anchoredPosition.x + 15, tooltipRect.GetComponent<RectTransform> ().anchoredPosition.y);
		} else if(Input.mousePosition.x > 0.8*UICanvasScreenspace.rect.width){
			// This branch covers every x above 80% of the width; the pivot on the right middle
			// makes the tooltip extend to the left.
			tooltipRect.pivot = new Vector2 (1f, 0.5f);
			tooltipRect.transform.position = Input.mousePosition;	
		 	// Mirrors the left case: the tooltip is shifted 15 units left of the cursor.
		 	tooltipRect.anchoredPosition = new Vector2 (tooltipRect.GetComponent<RectTransform> ().anchoredPosition.x - 15, tooltipRect.GetComponent<RectTransform> ().anchoredPosition.y);
		}
	}

	public void updateJobCount(){
		if (this.gameObject.name == "Job count") {
			// Counts the jobList of the first entry in Structures.structure, so that list must
			// hold at least one entry.
			thisText.text = TileMap.GetComponent<Structures> ().structure [0].jobList.Count.ToString ();
		}
	}

	public void updateJobReserveCount(){
		if (this.gameObject.name == "Job reserve count") {
			// Counts the jobListReserve of the same first structure entry.
			thisText.text = TileMap.GetComponent<Structures> ().structure [0].jobListReserve.Count.ToString ();
		}
	}

	public void updateTrashCount(){
		if (this.gameObject.name == "Trash count") {
			// The trash count comes from Structures.trashList itself, not from a structure entry.
			thisText.text = TileMap.GetComponent<Structures> ().trashList.Count.ToString ();
		}
	}

	public void updateDirtCount(){
		if (this.gameObject.name == "Dirt count") {
			// Counts the dirtList of the first structure entry.
			thisText.text = TileMap.GetComponent<Structures> ().structure [0].dirtList.Count.ToString ();
		}
	}

	/// <summary>
	/// Counts the living crew of the player's ship by job into the job panel. An up button can
	/// retrain a General (Untrained) crew member, so it is active while there is one, and Captain
	/// only while the ship has no captain; a down button is active while its job has someone.
	/// </summary>
	public void updateJobsPanel(){
		int generalCount = 0;
		int scienceCount = 0;
		int systemsCount = 0;
		int engineerCount = 0;
		int militaryCount = 0;
		int captainCount = 0;
		foreach (GameObject crewMember in TileMap.GetComponent<Crew> ().crewList) {
			// Dead crew are skipped, so they are left out of every job count and the total.
			if (crewMember.GetComponent<AI> ().isDead) {
				continue;
			}
			// Untrained crew are counted as General. An aiType matching none of the six names is
			// counted nowhere, so it is also left out of crewTotalCounter.
			if (crewMember.GetComponent<AI> ().aiType == "Untrained") {
				generalCount++;
			} else if (crewMember.GetComponent<AI> ().aiType == "Science") {
				scienceCount++;
			} else if (crewMember.GetComponent<AI> ().aiType == "Systems") {
				systemsCount++;
			} else if (crewMember.GetComponent<AI> ().aiType == "Engineer") {
				engineerCount++;
			} else if (crewMember.GetComponent<AI> ().aiType == "Military") {
				militaryCount++;
			} else if (crewMember.GetComponent<AI> ().aiType == "Captain") {
				captainCount++;
			}
		}
		generalCounter.text = generalCount.ToString ();
		scienceCounter.text = scienceCount.ToString ();
		systemsCounter.text = systemsCount.ToString ();
		engineerCounter.text = engineerCount.ToString ();
		militaryCounter.text = militaryCount.ToString ();
		captainCounter.text = captainCount.ToString ();
		// The total is the sum of the six counts. For example, 2 untrained, 3 science and 1
		// captain give a total of 6.
		crewTotalCounter.text = (generalCount + scienceCount + systemsCount + engineerCount + militaryCount + captainCount).ToString ();

		// Same job order as setupButtonList: science, systems, engineer, military, captain.
		int[] jobCounts = new int[] { scienceCount, systemsCount, engineerCount, militaryCount, captainCount };
		// The loop runs over crewButtonsUp, so crewButtonsDown must have at least as many entries,
		// and at most five can be used before jobCounts runs out. Every up button depends only on
		// generalCount, because retraining takes a General crew member.
		for (int i = 0; i < crewButtonsUp.Count; i++) {
			crewButtonsUp[i].interactable = generalCount > 0;
			// A down button is active only while its job has at least one living member. For
			// example, 0 science disables the first down button.
			crewButtonsDown[i].interactable = jobCounts[i] > 0;
		}
		// There is only ever one captain.
		captainUp.interactable = generalCount > 0 && captainCount == 0;
	}
}
