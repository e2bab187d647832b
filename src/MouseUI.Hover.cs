/*
 * Gives UI elements their hover, tooltip and drag behaviour. Enter handlers play a sound,
 * highlight images and show map selection icons, and their matching exit handlers undo those
 * changes. State is shared across instances through the MouseUI components on Manager and
 * DetectionPanel (originColor, selectionMenuMouseOver, the mouse-over panel objects, isDragging)
 * and through static flags such as MouseTile.isHittingMenu. A highlight saves the current colour
 * into originColor first and the exit restores it, so an exit is only correct after its own enter.
 * Dragging works in three steps: dragStart records an offset, dragUI moves the grandparent
 * transform each call, and dragEnd clears the flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class MouseUI : MonoBehaviour, IEventSystemHandler, IPointerDownHandler, IPointerUpHandler
{
	/// <summary>
	/// Keeps red, green and blue and replaces only alpha; for example, white with 0.7 gives (1, 1,
	/// 1, 0.7).
	/// </summary>
	public Color adjustColorTransparency(Color color, float trans) {
		return new Color (color.r, color.g, color.b, trans);
	}
	/// <summary>
	/// Scales red, green and blue by the same factor and always sets alpha to 1, so a translucent
	/// colour comes back opaque. For example, (0.5, 0.5, 0.5) with 1.3 gives (0.65, 0.65, 0.65, 1).
	/// </summary>
	public Color adjustColorBrightness(Color color, float brightness) {
		return new Color (color.r*brightness, color.g*brightness, color.b*brightness, 1);
	}

	/// <summary>
	/// Copies both line colours from the first structure entry, then calls resetTargeting with a
	/// label giving the reason.
	/// </summary>
	public void updateTargetLineColors() {
		preTargetLineColor = TileMap.GetComponent<Structures>().structure[0].preTargetLineColor;
		preMiningLineColor = TileMap.GetComponent<Structures>().structure[0].preMiningLineColor;
		resetTargeting("update line color");
	}
		
	/// <summary>
	/// n picks one control-group header from 0 to 9, and all set to true refreshes every header
	/// whatever n is; any other n with all false changes nothing. Each header checks three cases in
	/// order: hovered gives white (and sets DetectionPanel's originColor to the highlight), a
	/// non-empty crew group gives menuTransparentHighlight, and otherwise it gets
	/// menuHeaderTransparent. For example, n = 3 with two crew in group 3 and no hover gives
	/// headerControl3 the highlight colour.
	/// </summary>
	public void updateControlGroupIconColors(int n, bool all) {
		if (n == 1 || all == true) {
			if (headerControl1.GetComponent<MouseUI>().isMouseOverUI == true) {
				headerControl1.GetComponent<Image>().color = Color.white;
				DetectionPanel.GetComponent<MouseUI>().originColor = menuTransparentHighlight;
			} else if (TileMap.GetComponent<Structures>().structure[0].controlGroupCrew1.Count > 0) {
				headerControl1.GetComponent<Image>().color = menuTransparentHighlight;
			} else {
				headerControl1.GetComponent<Image>().color = menuHeaderTransparent;
			}
		}
		if (n == 2 || all == true) {
			if (headerControl2.GetComponent<MouseUI>().isMouseOverUI == true) {
				headerControl2.GetComponent<Image>().color = Color.white;
				DetectionPanel.GetComponent<MouseUI>().originColor = menuTransparentHighlight;
			} else if (TileMap.GetComponent<Structures>().structure[0].controlGroupCrew2.Count > 0) {
				headerControl2.GetComponent<Image>().color = menuTransparentHighlight;
			} else {
				headerControl2.GetComponent<Image>().color = menuHeaderTransparent;
			}
		}
		if (n == 3 || all == true) {
			if (headerControl3.GetComponent<MouseUI>().isMouseOverUI == true) {
				headerControl3.GetComponent<Image>().color = Color.white;
				DetectionPanel.GetComponent<MouseUI>().originColor = menuTransparentHighlight;
			} else if (TileMap.GetComponent<Structures>().structure[0].controlGroupCrew3.Count > 0) {
				headerControl3.GetComponent<Image>().color = menuTransparentHighlight;
			} else {
				headerControl3.GetComponent<Image>().color = menuHeaderTransparent;
			}
		}
		if (n == 4 || all == true) {
			if (headerControl4.GetComponent<MouseUI>().isMouseOverUI == true) {
				headerControl4.GetComponent<Image>().color = Color.white;
				DetectionPanel.GetComponent<MouseUI>().originColor = menuTransparentHighlight;
			} else if (TileMap.GetComponent<Structures>().structure[0].controlGroupCrew4.Count > 0) {
				headerControl4.GetComponent<Image>().color = menuTransparentHighlight;
			} else {
				headerControl4.GetComponent<Image>().color = menuHeaderTransparent;
			}
		}
		if (n == 5 || all == true) {
			if (headerControl5.GetComponent<MouseUI>().isMouseOverUI == true) {
				headerControl5.GetComponent<Image>().color = Color.white;
				DetectionPanel.GetComponent<MouseUI>().originColor = menuTransparentHighlight;
			} else if (TileMap.GetComponent<Structures>().structure[0].controlGroupCrew5.Count > 0) {
				headerControl5.GetComponent<Image>().color = menuTransparentHighlight;
			} else {
				headerControl5.GetComponent<Image>().color = menuHeaderTransparent;
			}
		}
		if (n == 6 || all == true) {
			if (headerControl6.GetComponent<MouseUI>().isMouseOverUI == true) {
				headerControl6.GetComponent<Image>().color = Color.white;
				DetectionPanel.GetComponent<MouseUI>().originColor = menuTransparentHighlight;
			} else if (TileMap.GetComponent<Structures>().structure[0].controlGroupCrew6.Count > 0) {
				headerControl6.GetComponent<Image>().color = menuTransparentHighlight;
			} else {
				headerControl6.GetComponent<Image>().color = menuHeaderTransparent;
			}
		}
		if (n == 7 || all == true) {
			if (headerControl7.GetComponent<MouseUI>().isMouseOverUI == true) {
				headerControl7.GetComponent<Image>().color = Color.white;
				DetectionPanel.GetComponent<MouseUI>().originColor = menuTransparentHighlight;
			} else if (TileMap.GetComponent<Structures>().structure[0].controlGroupCrew7.Count > 0) {
				headerControl7.GetComponent<Image>().color = menuTransparentHighlight;
			} else {
				headerControl7.GetComponent<Image>().color = menuHeaderTransparent;
			}
		}
		if (n == 8 || all == true) {
			if (headerControl8.GetComponent<MouseUI>().isMouseOverUI == true) {
				headerControl8.GetComponent<Image>().color = Color.white;
				DetectionPanel.GetComponent<MouseUI>().originColor = menuTransparentHighlight;
			} else if (TileMap.GetComponent<Structures>().structure[0].controlGroupCrew8.Count > 0) {
				headerControl8.GetComponent<Image>().color = menuTransparentHighlight;
			} else {
				headerControl8.GetComponent<Image>().color = menuHeaderTransparent;
			}
		}
		if (n == 9 || all == true) {
			if (headerControl9.GetComponent<MouseUI>().isMouseOverUI == true) {
				headerControl9.GetComponent<Image>().color = Color.white;
				DetectionPanel.GetComponent<MouseUI>().originColor = menuTransparentHighlight;
			} else if (TileMap.GetComponent<Structures>().structure[0].controlGroupCrew9.Count > 0) {
				headerControl9.GetComponent<Image>().color = menuTransparentHighlight;
			} else {
				headerControl9.GetComponent<Image>().color = menuHeaderTransparent;
			}
		}
		if (n == 0 || all == true) {
			if (headerControl0.GetComponent<MouseUI>().isMouseOverUI == true) {
				headerControl0.GetComponent<Image>().color = Color.white;
				DetectionPanel.GetComponent<MouseUI>().originColor = menuTransparentHighlight;
			} else if (TileMap.GetComponent<Structures>().structure[0].controlGroupCrew0.Count > 0) {
				headerControl0.GetComponent<Image>().color = menuTransparentHighlight;
			} else {
				headerControl0.GetComponent<Image>().color = menuHeaderTransparent;
			}
		}
	}

	/// <summary>
	/// Relies on the panel's child order: child 1's eighth child is the selection marker and child
	/// 2 is the background. Stores this panel as the crew panel under the mouse on Manager's
	/// MouseUI.
	/// </summary>
	public void enterCrewInfoPanel() {
		Manager.GetComponent<ManagerAudio>().playSoundMouseEnterButton();
		gameObject.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().createSelectedIcon();

		this.gameObject.transform.GetChild(1).transform.GetChild(7).GetComponent<Image>().color = Color.white;

		this.gameObject.transform.GetChild(2).GetComponent<Image>().color = DetectionPanel.GetComponent<MouseUI>().selectionMenuHighlight;
		Manager.GetComponent<MouseUI>().crewPanelMouseOverObject = this.gameObject;
	}
	/// <summary>
	/// Leaves the icon and highlight in place while the crew is selected, so hovering off a
	/// selected crew keeps it marked. The crew mouse-over reference set on enter is not cleared
	/// here.
	/// </summary>
	public void exitCrewInfoPanel() {
		if (gameObject.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().isCrewSelected() == false) {
			gameObject.GetComponent<CrewPanelInfo>().crew.GetComponent<AI>().clearSelectedIcon();

			this.gameObject.transform.GetChild(1).transform.GetChild(7).GetComponent<Image>().color = Color.clear;

			this.gameObject.transform.GetChild(2).GetComponent<Image>().color = DetectionPanel.GetComponent<MouseUI>().menuPrimary;
		}
	}
	/// <summary>
	/// Highlights child 1 and places a structure selection icon at the panel's x, y and z.
	/// </summary>
	public void enterTaskInfoPanel() {
		Manager.GetComponent<ManagerAudio>().playSoundMouseEnterButton();

		this.gameObject.transform.GetChild(1).GetComponent<Image>().color = DetectionPanel.GetComponent<MouseUI>().selectionMenuHighlight;
		DetectionPanel.GetComponent<MouseUI>().createStructureSelectedIcon(this.gameObject.GetComponent<PanelInfo>().getX(), this.gameObject.GetComponent<PanelInfo>().getY(), this.gameObject.GetComponent<PanelInfo>().getZ());
	}
	/// <summary>
	/// Undoes enterTaskInfoPanel without any condition; clearing needs only x and y.
	/// </summary>
	public void exitTaskInfoPanel() {
		this.gameObject.transform.GetChild(1).GetComponent<Image>().color = DetectionPanel.GetComponent<MouseUI>().menuPrimary;

		DetectionPanel.GetComponent<MouseUI>().clearStructureSelectedIcon(this.gameObject.GetComponent<PanelInfo>().getX(), this.gameObject.GetComponent<PanelInfo>().getY());
	}
	/// <summary>
	/// Also records this panel as the structure panel under the mouse on Manager's MouseUI.
	/// </summary>
	public void enterStructureInfoPanel() {
		Manager.GetComponent<ManagerAudio>().playSoundMouseEnterButton();
		Manager.GetComponent<MouseUI>().structurePanelMouseOverObject = this.gameObject;
		this.gameObject.transform.GetChild(1).GetComponent<Image>().color = DetectionPanel.GetComponent<MouseUI>().selectionMenuHighlight;

		DetectionPanel.GetComponent<MouseUI>().createStructureSelectedIcon(this.gameObject.GetComponent<PanelInfo>().getX(), this.gameObject.GetComponent<PanelInfo>().getY(), this.gameObject.GetComponent<PanelInfo>().getZ());
	}
	/// <summary>
	/// A structure whose tile is marked selected keeps its highlight and icon after the mouse
	/// leaves.
	/// </summary>
	public void exitStructureInfoPanel() {
		if (TileMap.GetComponent<Tiles>().tiles[this.gameObject.GetComponent<PanelInfo>().getX(), this.gameObject.GetComponent<PanelInfo>().getY()].isStructureSelected == false) {
			this.gameObject.transform.GetChild(1).GetComponent<Image>().color = DetectionPanel.GetComponent<MouseUI>().menuPrimary;
			DetectionPanel.GetComponent<MouseUI>().clearStructureSelectedIcon(this.gameObject.GetComponent<PanelInfo>().getX(), this.gameObject.GetComponent<PanelInfo>().getY());
		}
	}
	/// <summary>
	/// Brightens child 0 by structurePowerToggleHighlight; the exit divides by the same factor. For
	/// example, with a factor of 1.2, red 0.5 becomes 0.6 and then 0.5 again.
	/// </summary>
	public void enterStructurePowerToggle() {
		this.transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(this.transform.GetChild(0).GetComponent<Image>().color, structurePowerToggleHighlight);
	}
	public void exitStructurePowerToggle() {
		this.transform.GetChild(0).GetComponent<Image>().color = adjustColorBrightness(this.transform.GetChild(0).GetComponent<Image>().color, 1/structurePowerToggleHighlight);
	}
	/// <summary>
	/// Paired with exitTaskPrioritize, which applies the reciprocal factor to the same image.
	/// </summary>
	public void enterTaskPrioritize() {
		this.transform.GetComponent<Image>().color = adjustColorBrightness(this.transform.GetComponent<Image>().color, structurePowerToggleHighlight);
	}
	/// <summary>
	/// Repair tasks skip both this and exitTaskRemove, so the brightness scaling stays balanced.
	/// </summary>
	public void enterTaskRemove() {
		if (this.transform.parent.GetComponent<PanelInfo>().type != "Repair") {
			this.transform.GetComponent<Image>().color = adjustColorBrightness(this.transform.GetComponent<Image>().color, structurePowerToggleHighlight);
		}
	}
	public void exitTaskPrioritize() {
		this.transform.GetComponent<Image>().color = adjustColorBrightness(this.transform.GetComponent<Image>().color, 1/structurePowerToggleHighlight);
	}
	public void exitTaskRemove() {
		if (this.transform.parent.GetComponent<PanelInfo>().type != "Repair") {
			this.transform.GetComponent<Image>().color = adjustColorBrightness(this.transform.GetComponent<Image>().color, 1/structurePowerToggleHighlight);
		}
	}

	/// <summary>
	/// Returns early while the main menu is open, and for the remove image or resource icons that
	/// belong to a Repair task panel (the resource icons find it three parents up).
	/// </summary>
	public void enterToolTip() {
		if (ManagerMenu.mainMenuActive == true) {
			return;
		}
		// Do not fire tooltip if mouse is over remove text.
		if (transform.name == "TaskPanelRemoveImage" && transform.parent.GetComponent<PanelInfo>().type == "Repair") {
			return;
		}
		if (transform.name == "TaskPanelMetal" || transform.name == "TaskPanelSilicon" || transform.name == "TaskPanelGold") {
			if (transform.parent.parent.parent.GetComponent<PanelInfo>().type == "Repair") {
				return;
			}
		}

		// Arms the tooltip by setting the hover flag, the delay from options, and a start time on
		// the real-time clock, which ignores time scaling.
		if (Manager.GetComponent<ManagerOptions>().tooltipEnable == true && noToolTip == false) {
			isMouseOverUI = true;
			toolTipDelay = Manager.GetComponent<ManagerOptions>().tooltipDelay;
			time = Time.realtimeSinceStartup;
		}
		// Entering a background panel stops every selected mining laser and sets the shared flag
		// that the mouse is over the menu; exitToolTip fires the lasers again and clears the flag.
		if (isUIBackgroundPanel == true) {
			if (DetectionPanel.GetComponent<MouseUI>().selectedStructures.Count > 0) {
				foreach (Vector2 v in DetectionPanel.GetComponent<MouseUI>().selectedStructures) {
					if (TileMap.GetComponent<Tiles>().tiles[(int)v.x,(int)v.y].structureType == "SMiningLaser") {
						DetectionPanel.GetComponent<MouseUI>().stopSelectedMiningLaserShooting ((int)v.x, (int)v.y, "hit menu");
					}
				}
			}

			MouseTile.isHittingMenu = true;
		}
		// Moving onto any of these elements cancels a drag build in progress.
		if (TileMap.GetComponent<MouseTile>().isDragBuilding == true) {
			TileMap.GetComponent<MouseTile>().clearDragBuild();
		}
		if (isButton == true) {
			if (isCrewPanelSubInfo == false) {
				Manager.GetComponent<ManagerAudio>().playSoundMouseEnterButton();
			}
			// Saves the current colour into Manager's originColor before highlighting, so the exit
			// can restore it. The parent's name is recorded as the hovered menu entry.
			if (isSelectionPanel == true) {
				Manager.GetComponent<MouseUI>().originColor = GetComponent<Image>().color;
				GetComponent<Image>().color = selectionMenuHighlight;
				DetectionPanel.GetComponent<MouseUI>().selectionMenuMouseOver = transform.parent.transform.name;
			}
			else if (isMenuHighlight == true) {
				// The research button is brightened from the structure's console mode colour
				// rather than its current colour; the exit resets it from that same source, so no
				// origin colour is saved here.
				if (transform.name == "UnlockResearchImage") {
					GetComponent<Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor, 1.15f);
				}
				else if (transform.name.Substring(0, 5) == "Build") {
					Manager.GetComponent<MouseUI>().originColor = transform.parent.GetComponent<Image>().color;
					transform.parent.GetComponent<Image>().color = selectionMenuHighlight;
					DetectionPanel.GetComponent<MouseUI>().selectionMenuMouseOver = transform.name;
				}
				else if (transform.name.Substring(0, 6) == "Button") {
					Manager.GetComponent<MouseUI>().originColor = GetComponent<Image>().color;
					GetComponent<Image>().color = selectionMenuHighlight;
					DetectionPanel.GetComponent<MouseUI>().selectionMenuMouseOver = transform.name;

					Manager.GetComponent<MouseUI>().updateBuildInfomation(transform.name);
				}
				else if (transform.name == "ResetColors" || transform.name == "ApplyColors" || transform.name == "ColorImport" ||transform.name == "ColorExport") {
					Manager.GetComponent<MouseUI>().originColor = GetComponent<Image>().color;
					GetComponent<Image>().color = selectionMenuHighlight;
					DetectionPanel.GetComponent<MouseUI>().selectionMenuMouseOver = transform.name;
				}

				else if (transform.name == "TradeButtonBuy" || transform.name == "TradeButtonSell" || transform.name == "BribeButton" || transform.name == "ThreatenButton") {
					GetComponent<Image>().color = adjustColorTransparency(Color.white, 0.7f);
				}
				else if (transform.name == "WarpButton" || transform.name == "Battle stations" || transform.name == "Auto target" || transform.name == "AllAboard" || transform.name == "Evacuate") {
					Manager.GetComponent<MouseUI>().originColor = GetComponent<Image>().color;
					GetComponent<Image>().color = adjustColorBrightness(GetComponent<Image>().color, 1.3f);
				}

				else {
					Manager.GetComponent<MouseUI>().originColor = GetComponent<Image>().color;
					GetComponent<Image>().color = Manager.GetComponent<MouseUI>().selectionMenuHighlight;
				}
				// Every menu-highlight branch ends by recording this element's name as the hovered
				// menu entry.
				DetectionPanel.GetComponent<MouseUI>().selectionMenuMouseOver = transform.name;
			}
		}
	}
	public void exitToolTip() {
		// Cleared before the main-menu check, so the hover flag drops even when the rest is
		// skipped.
		isMouseOverUI = false;
		if (ManagerMenu.mainMenuActive == true) {
			return;
		}

		if (Manager != null && TileMap != null) {
			// Move off screen.
			Manager.GetComponent<MouseUI>().toolTip.transform.position = new Vector3(5000f,5000f,0f);
			// The title and description are set to the literal text "null", not to a null
			// reference.
			if (toolTipTextTitle != null) {
				toolTipTextTitle.text = "null";
				toolTipTextDescription.text = "null";
			}

			// Undoes enterToolTip's background-panel step by firing each selected mining laser
			// again and clearing the over-menu flag.
			if (isUIBackgroundPanel == true) {
				if (DetectionPanel != null && DetectionPanel.GetComponent<MouseUI>().selectedStructures.Count > 0) {
					foreach (Vector2 v in DetectionPanel.GetComponent<MouseUI>().selectedStructures) {
						if (TileMap.GetComponent<Tiles>().tiles[(int)v.x,(int)v.y].structureType == "SMiningLaser") {
							TileMap.GetComponent<Structures>().fireMiningLaser((int)v.x, (int)v.y, true);
						}
					}
				}
				MouseTile.isHittingMenu = false;
			}
			if (isButton == true) {
				if (isSelectionPanel == true || isMenuHighlight == true) {
					// This test runs first for every selection or highlight button, so all of them
					// need names of at least five characters. A Build tab whose submenu is
					// currently open keeps the highlight; any other tab goes back to menuPrimary.
					if (transform.name.Substring(0, 5)  == "Build") {
						if (Manager.GetComponent<MouseUI>().buildMenuSubmenuMode == transform.gameObject.name) {
							transform.parent.GetComponent<Image>().color = Manager.GetComponent<MouseUI>().selectionMenuHighlight;
						}
						else {
							transform.parent.GetComponent<Image>().color = Manager.GetComponent<MouseUI>().menuPrimary;
						}
					}
					else if (transform.name == "ResetColors" || transform.name == "ApplyColors" || transform.name == "ColorImport" || transform.name == "ColorExport") {
						GetComponent<Image>().color = Manager.GetComponent<MouseUI>().menuPrimary;
					}
					else if (transform.parent.parent.gameObject.name == "Build right" && isBuildButtonSelected == false && gameObject.name != "UnlockResearchImage") {
						GetComponent<Image>().color = Manager.GetComponent<MouseUI>().menuPrimary;

						if (ManagerJobs.buildSelection != null && ManagerJobs.buildSelection != "Remove" && ManagerJobs.buildSelection != "Prioritize") {
							if (Manager.GetComponent<MouseUI>().selectedBuildMenuCache != null && Manager.GetComponent<MouseUI>().selectedBuildMenuCache != string.Empty) {
								Manager.GetComponent<MouseUI>().updateBuildInfomation(Manager.GetComponent<MouseUI>().selectedBuildMenuCache);
							}
						} else {
							Manager.GetComponent<MouseUI>().clearBuildSubmenu(false, "exit tooltip");
						}
					}
					else if (gameObject.name == "Header image play") {
						if (ManagerOptions.paused == true || ManagerOptions.fastForward == true) {
							GetComponent<Image>().color = Manager.GetComponent<MouseUI>().originColor;
						} else {
							GetComponent<Image>().color = Color.white;
						}
					}
					else if (gameObject.name == "Header image fastforward") {
						// Fast-forward shows white only when fast-forward is on and the game is
						// not paused.
						if (ManagerOptions.paused == true || ManagerOptions.fastForward == false) {
							GetComponent<Image>().color = Manager.GetComponent<MouseUI>().originColor;
						} else {
							GetComponent<Image>().color = Color.white;
						}
					}
					else if (gameObject.name == "Header image stop") {
						// Stop shows white whenever the game is paused.
						if (ManagerOptions.paused == true) {
							GetComponent<Image>().color = Color.white;
						} else {
							GetComponent<Image>().color = Manager.GetComponent<MouseUI>().originColor;
						}
					}
					else if (gameObject.name == "UnlockResearchImage") {
						GetComponent<Image>().color = TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor;
					}

					else if (transform.name == "TradeButtonBuy" || transform.name == "TradeButtonSell" || transform.name == "BribeButton" || transform.name == "ThreatenButton") {
						GetComponent<Image>().color = adjustColorTransparency(Color.white, 0.4f);
					}

					// Do not turn build button back to menu color.
					else if (isBuildButtonSelected == false) {
						if (gameObject.name == "Header image options" && ManagerMenu.mainMenuActive == true) {
							GetComponent<Image>().color = Color.white;
						} else {
							GetComponent<Image>().color = Manager.GetComponent<MouseUI>().originColor;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Hands click handling to clickAction.
	/// </summary>
	public void clickUI() {
		clickAction();
	}

	/// <summary>
	/// Saves the offset between the mouse and the grandparent's position so the window doesn't jump
	/// to the cursor. For example, mouse (400, 300) and window (350, 280) give an offset of (50,
	/// 20); the mouse at (500, 320) then puts the window at (450, 300). It also sets the shared
	/// dragging flag and resets the selection box.
	/// </summary>
	public void dragStart() {
		mouseUIdifference = Input.mousePosition - transform.parent.transform.parent.position;
		Manager.GetComponent<MouseUI>().isDragging = true;
		resetSelectionBox();
	}
	public void dragUI() {
		// Call only after dragStart has set the offset.
		transform.parent.transform.parent.position = Input.mousePosition - mouseUIdifference;
	}
	/// <summary>
	/// Clears the shared dragging flag set by dragStart.
	/// </summary>
	public void dragEnd() {
		Manager.GetComponent<MouseUI>().isDragging = false;
	}
}
