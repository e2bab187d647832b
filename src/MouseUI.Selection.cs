/*
 * Keeps the player's selection of structures and crew and acts on it. Selected structures sit in
 * selectedStructures as (x, y, rotation), keyed by a structure's first part. A tile flag set
 * through Tiles.setSelected and a pooled icon under selectionIconParent mirror each entry, so
 * addStructure, clearSingleStructure and clearStructures keep the three in step. Ten control
 * groups in structure[0] of the TileMap's Structures store crew unique IDs and "x,y" strings:
 * saving copies the selection into one, and loading rebuilds the selection and drops crew no
 * longer alive. Selected weapons get pre-target lines while aiming and can be stopped from firing,
 * with mining lasers on their own path. Many calls go through the MouseUI on DetectionPanel, whose
 * lists hold the live selection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class MouseUI : MonoBehaviour,IEventSystemHandler, IPointerDownHandler, IPointerUpHandler {

	/// <summary>
	/// Tells whether the structure on (x, y) is already in selectedStructures. A tile of a
	/// multi-part structure is first mapped to structureParts[0], the key addStructure stores, so
	/// any of the four tiles of a four-part structure finds the same entry. A single-tile structure
	/// is compared by its own coordinates.
	/// </summary>
	bool structureAlreadySelected(int x, int y){
		int realTileX;
		int realTileY;
		if(TileMap.GetComponent<Tiles>().tiles[x,y].structureParts.Count > 1){
			realTileX = (int)TileMap.GetComponent<Tiles>().tiles[x,y].structureParts[0].x;
			realTileY = (int)TileMap.GetComponent<Tiles>().tiles[x,y].structureParts[0].y;
			x = realTileX;
			y = realTileY;
		}
		foreach(Vector2 pos in selectedStructures){	
			if(pos.x == x && pos.y == y){
				return true;
			}
		}
		return false;
	}
	public void stopAssigningBedWork(){
		// The flag is read before both modes are switched off, so the structure selection made
		// while picking is cleared only when one of these modes was really on. A call with neither
		// mode active leaves an ordinary selection alone.
		bool wasSelecting = selectingBed || selectingWork;
		if(selectingBed){
			selectingBed = false;
		}
		if(selectingWork){
			selectingWork = false;
		}
		// The guide line and its end spot go back to the pool, and the fields are nulled so a
		// later call does not return them twice.
		if(crewSelectLineRect != null){
			crewSelectLineRect.gameObject.DestroyAPS();
			crewSelectLineRect = null;
		}
		if(crewSelectLineSpot != null){
			crewSelectLineSpot.gameObject.DestroyAPS();
			crewSelectLineSpot = null;
		}
		if(wasSelecting){
			clearStructures();
		}
	}
	/// <summary>
	/// Returns true as soon as one selected structure has no change queued (toBecome null). A
	/// selection of one planned and one built structure gives true; only planned structures, or an
	/// empty selection, give false.
	/// </summary>
	bool atLeastOneStructureNotUnderConstruction(){
		foreach(Vector2 v2 in selectedStructures){
			int x = (int)v2.x;
			int y = (int)v2.y;
			if(TileMap.GetComponent<Tiles>().tiles[x,y].toBecome == null){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Overwrites control group n (0 to 9) with the current selection of the DetectionPanel's
	/// MouseUI. The group list is emptied, then crew are added by unique ID and structures as "x,y"
	/// strings, each added once because of the Contains checks. Any other n clears and fills
	/// nothing, though the sound, the icon reset and the highlight still run.
	/// </summary>
	void saveControlGroup(int n){
		Manager.GetComponent<ManagerAudio>().playSoundMouseSuccessButton();
		print("Save control group " + n);
		if(n == 1){
			TileMap.GetComponent<Structures>().structure[0].controlGroupCrew1.Clear();
		} else if(n == 2){
			TileMap.GetComponent<Structures>().structure[0].controlGroupCrew2.Clear();
		} else if(n == 3){
			TileMap.GetComponent<Structures>().structure[0].controlGroupCrew3.Clear();
		} else if(n == 4){
			TileMap.GetComponent<Structures>().structure[0].controlGroupCrew4.Clear();
		} else if(n == 5){
			TileMap.GetComponent<Structures>().structure[0].controlGroupCrew5.Clear();
		} else if(n == 6){
			TileMap.GetComponent<Structures>().structure[0].controlGroupCrew6.Clear();
		} else if(n == 7){
			TileMap.GetComponent<Structures>().structure[0].controlGroupCrew7.Clear();
		} else if(n == 8){
			TileMap.GetComponent<Structures>().structure[0].controlGroupCrew8.Clear();
		} else if(n == 9){
			TileMap.GetComponent<Structures>().structure[0].controlGroupCrew9.Clear();
		} else if(n == 0){
			TileMap.GetComponent<Structures>().structure[0].controlGroupCrew0.Clear();
		}
		// For n = 4 and two selected crew, both IDs go into controlGroupCrew4; the else-if chain
		// touches at most one list per crew member.
		foreach(GameObject crew in DetectionPanel.GetComponent<MouseUI>().selectedCrew){
			if(n == 1 && !TileMap.GetComponent<Structures>().structure[0].controlGroupCrew1.Contains(crew.GetComponent<AI>().uniqueID)){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew1.Add(crew.GetComponent<AI>().uniqueID);
			} else if(n == 2 && !TileMap.GetComponent<Structures>().structure[0].controlGroupCrew2.Contains(crew.GetComponent<AI>().uniqueID)){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew2.Add(crew.GetComponent<AI>().uniqueID);
			} else if(n == 3 && !TileMap.GetComponent<Structures>().structure[0].controlGroupCrew3.Contains(crew.GetComponent<AI>().uniqueID)){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew3.Add(crew.GetComponent<AI>().uniqueID);
			} else if(n == 4 && !TileMap.GetComponent<Structures>().structure[0].controlGroupCrew4.Contains(crew.GetComponent<AI>().uniqueID)){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew4.Add(crew.GetComponent<AI>().uniqueID);
			} else if(n == 5 && !TileMap.GetComponent<Structures>().structure[0].controlGroupCrew5.Contains(crew.GetComponent<AI>().uniqueID)){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew5.Add(crew.GetComponent<AI>().uniqueID);
			} else if(n == 6 && !TileMap.GetComponent<Structures>().structure[0].controlGroupCrew6.Contains(crew.GetComponent<AI>().uniqueID)){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew6.Add(crew.GetComponent<AI>().uniqueID);
			} else if(n == 7 && !TileMap.GetComponent<Structures>().structure[0].controlGroupCrew7.Contains(crew.GetComponent<AI>().uniqueID)){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew7.Add(crew.GetComponent<AI>().uniqueID);
			} else if(n == 8 && !TileMap.GetComponent<Structures>().structure[0].controlGroupCrew8.Contains(crew.GetComponent<AI>().uniqueID)){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew8.Add(crew.GetComponent<AI>().uniqueID);
			} else if(n == 9 && !TileMap.GetComponent<Structures>().structure[0].controlGroupCrew9.Contains(crew.GetComponent<AI>().uniqueID)){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew9.Add(crew.GetComponent<AI>().uniqueID);
			} else if(n == 0 && !TileMap.GetComponent<Structures>().structure[0].controlGroupCrew0.Contains(crew.GetComponent<AI>().uniqueID)){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew0.Add(crew.GetComponent<AI>().uniqueID);
			}
		}
		foreach(Vector2 v2 in DetectionPanel.GetComponent<MouseUI>().selectedStructures){
			// The coordinates are those kept in selectedStructures, so a structure keyed at (12,
			// 7) becomes "12,7". loadControlGroup splits and parses this back, and
			// removeStructureFromControlGroup matches it.
			string value = ((int)v2.x).ToString() + "," + ((int)v2.y).ToString();
			if(n == 1 && !TileMap.GetComponent<Structures>().structure[0].controlGroupCrew1.Contains(value)){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew1.Add(value);
			} else if(n == 2 && !TileMap.GetComponent<Structures>().structure[0].controlGroupCrew2.Contains(value)){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew2.Add(value);
			} else if(n == 3 && !TileMap.GetComponent<Structures>().structure[0].controlGroupCrew3.Contains(value)){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew3.Add(value);
			} else if(n == 4 && !TileMap.GetComponent<Structures>().structure[0].controlGroupCrew4.Contains(value)){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew4.Add(value);
			} else if(n == 5 && !TileMap.GetComponent<Structures>().structure[0].controlGroupCrew5.Contains(value)){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew5.Add(value);
			} else if(n == 6 && !TileMap.GetComponent<Structures>().structure[0].controlGroupCrew6.Contains(value)){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew6.Add(value);
			} else if(n == 7 && !TileMap.GetComponent<Structures>().structure[0].controlGroupCrew7.Contains(value)){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew7.Add(value);
			} else if(n == 8 && !TileMap.GetComponent<Structures>().structure[0].controlGroupCrew8.Contains(value)){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew8.Add(value);
			} else if(n == 9 && !TileMap.GetComponent<Structures>().structure[0].controlGroupCrew9.Contains(value)){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew9.Add(value);
			} else if(n == 0 && !TileMap.GetComponent<Structures>().structure[0].controlGroupCrew0.Contains(value)){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew0.Add(value);
			}
		}
		//hightlight icon
		Manager.GetComponent<MouseUI>().updateControlGroupIconColors(n,false);
		// Saving ends any aiming in progress and drops the pre-target lines, unless the game is
		// paused, in which case resetTargeting does nothing.
		resetTargeting("save c group");
		StartCoroutine(higlightControlIcon(n,0.1f));
	}
	/// <summary>
	/// Restores control group n into the selection, and does nothing while any of the main input
	/// fields is set, so digits typed there do not switch groups. Without the key at keyBinds[17]
	/// held, the group replaces the current selection; with it held, the group is added on top.
	/// </summary>
	void loadControlGroup(int n){
		if(DetectionPanel.GetComponent<MouseUI>().mainInputField != null ||
			DetectionPanel.GetComponent<MouseUI>().mainInputFieldLetter != null ||
			DetectionPanel.GetComponent<MouseUI>().mainInputFieldShip != null){
			return;
		}
		if(!Input.GetKey(Manager.GetComponent<ManagerOptions>().keyBinds[17])){//17 is shift
			DetectionPanel.GetComponent<MouseUI>().clearCrew();
			DetectionPanel.GetComponent<MouseUI>().clearStructures();
		}
		// lst is the group list itself, not a copy, so RemoveAt on controlGroupCrewN below also
		// shortens lst.
		List<string> lst = new List<string>();
		if(n == 1){
			lst = TileMap.GetComponent<Structures>().structure[0].controlGroupCrew1;
		} else if(n == 2){
			lst = TileMap.GetComponent<Structures>().structure[0].controlGroupCrew2;
		} else if(n == 3){
			lst = TileMap.GetComponent<Structures>().structure[0].controlGroupCrew3;
		} else if(n == 4){
			lst = TileMap.GetComponent<Structures>().structure[0].controlGroupCrew4;
		} else if(n == 5){
			lst = TileMap.GetComponent<Structures>().structure[0].controlGroupCrew5;
		} else if(n == 6){
			lst = TileMap.GetComponent<Structures>().structure[0].controlGroupCrew6;
		} else if(n == 7){
			lst = TileMap.GetComponent<Structures>().structure[0].controlGroupCrew7;
		} else if(n == 8){
			lst = TileMap.GetComponent<Structures>().structure[0].controlGroupCrew8;
		} else if(n == 9){
			lst = TileMap.GetComponent<Structures>().structure[0].controlGroupCrew9;
		} else if(n == 0){
			lst = TileMap.GetComponent<Structures>().structure[0].controlGroupCrew0;
		}
		// Walks backwards so that removing entry i leaves the indices still to visit unchanged.
		// With entries [crewA, "3,4", crewB] and crewB dead, index 2 is removed and indices 1 and
		// 0 still point at the right entries.
		for(int i=lst.Count-1; i>=0; i--){
			// An entry starting with T is looked up as a crew unique ID; any other entry is read
			// as "x,y" structure coordinates, matching what saveControlGroup writes.
			if(lst[i].Substring(0,1) == "T"){
				foreach(GameObject crew in TileMap.GetComponent<Crew>().crewList){
					if(crew.GetComponent<AI>().uniqueID == lst[i]){
						crewToLoadFromControlGroup = crew;
					}
				}
				// A crew member that is not found, is dead or has its AI disabled is removed from
				// the group for good, so stale IDs do not pile up.
				if(crewToLoadFromControlGroup == null || crewToLoadFromControlGroup.GetComponent<AI>().isDead || !crewToLoadFromControlGroup.GetComponent<AI>().enabled){
					//remove if dead
					if(n == 1){
						TileMap.GetComponent<Structures>().structure[0].controlGroupCrew1.RemoveAt(i);
					} else if(n == 2){
						TileMap.GetComponent<Structures>().structure[0].controlGroupCrew2.RemoveAt(i);
					} else if(n == 3){
						TileMap.GetComponent<Structures>().structure[0].controlGroupCrew3.RemoveAt(i);
					} else if(n == 4){
						TileMap.GetComponent<Structures>().structure[0].controlGroupCrew4.RemoveAt(i);
					} else if(n == 5){
						TileMap.GetComponent<Structures>().structure[0].controlGroupCrew5.RemoveAt(i);
					} else if(n == 6){
						TileMap.GetComponent<Structures>().structure[0].controlGroupCrew6.RemoveAt(i);
					} else if(n == 7){
						TileMap.GetComponent<Structures>().structure[0].controlGroupCrew7.RemoveAt(i);
					} else if(n == 8){
						TileMap.GetComponent<Structures>().structure[0].controlGroupCrew8.RemoveAt(i);
					} else if(n == 9){
						TileMap.GetComponent<Structures>().structure[0].controlGroupCrew9.RemoveAt(i);
					} else if(n == 0){
						TileMap.GetComponent<Structures>().structure[0].controlGroupCrew0.RemoveAt(i);
					}
				}else{
					// Skipping crew already selected keeps selectedCrew from getting a second
					// entry when a group is shift-loaded onto an existing selection.
					if(!crewToLoadFromControlGroup.GetComponent<AI>().isCrewSelected()){
						crewToLoadFromControlGroup.GetComponent<AI>().setSelected(true);
						crewToLoadFromControlGroup.GetComponent<AI>().createSelectedIcon();
						DetectionPanel.GetComponent<MouseUI>().selectedCrew.Add(crewToLoadFromControlGroup);	
					}
				}
			} else {
				// "12,7" splits into "12" and "7", and int.Parse turns them back into the
				// coordinates passed to addStructure.
				string[] split = lst[i].Split(',');
				int setx = int.Parse(split[0]);
				int sety = int.Parse(split[1]);
				// addStructure maps the tile to its first part and ignores structures already
				// selected, so overlapping groups add each structure only once.
				DetectionPanel.GetComponent<MouseUI>().addStructure(setx,sety,"added from control group " + n);
			}
		}
		// The flash and resetTargeting both run even when the group was empty.
		StartCoroutine(higlightControlIcon(n,0.1f));
		DetectionPanel.GetComponent<MouseUI>().resetTargeting("load c group");
	}
	/// <summary>
	/// Flashes header icon n in menuSecondary for resetDuration seconds (0.1 from both callers),
	/// then lets updateControlGroupIconColors restore its normal color. An n outside 0 to 9 paints
	/// nothing but still waits and calls the update.
	/// </summary>
	IEnumerator higlightControlIcon(int n, float resetDuration){
		if(n == 1){
			headerControl1.GetComponent<Image>().color = menuSecondary;
		} else if(n == 2){
			headerControl2.GetComponent<Image>().color = menuSecondary;
		} else if(n == 3){
			headerControl3.GetComponent<Image>().color = menuSecondary;
		} else if(n == 4){
			headerControl4.GetComponent<Image>().color = menuSecondary;
		} else if(n == 5){
			headerControl5.GetComponent<Image>().color = menuSecondary;
		} else if(n == 6){
			headerControl6.GetComponent<Image>().color = menuSecondary;
		} else if(n == 7){
			headerControl7.GetComponent<Image>().color = menuSecondary;
		} else if(n == 8){
			headerControl8.GetComponent<Image>().color = menuSecondary;
		} else if(n == 9){
			headerControl9.GetComponent<Image>().color = menuSecondary;
		} else if(n == 0){
			headerControl0.GetComponent<Image>().color = menuSecondary;
		}
		// WaitForSeconds counts scaled game time, so a time scale of 0 holds the highlight until
		// time runs again.
		yield return new WaitForSeconds(resetDuration);
		updateControlGroupIconColors(n,false);
	}

	/// <summary>
	/// Drops structure (x, y) from all ten control groups. x and y must be the first-part
	/// coordinates the structure was saved under, so (3, 15) matches only "3,15". Each loop runs
	/// backwards so that RemoveAt does not skip an entry.
	/// </summary>
	public void removeStructureFromControlGroup(int x, int y){
		for(int i=TileMap.GetComponent<Structures>().structure[0].controlGroupCrew1.Count-1; i>=0; i--){
			if(TileMap.GetComponent<Structures>().structure[0].controlGroupCrew1[i] == x.ToString() + "," + y.ToString()){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew1.RemoveAt(i);
			}
		}
		for(int i=TileMap.GetComponent<Structures>().structure[0].controlGroupCrew2.Count-1; i>=0; i--){
			if(TileMap.GetComponent<Structures>().structure[0].controlGroupCrew2[i] == x.ToString() + "," + y.ToString()){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew2.RemoveAt(i);
			}
		}
		for(int i=TileMap.GetComponent<Structures>().structure[0].controlGroupCrew3.Count-1; i>=0; i--){
			if(TileMap.GetComponent<Structures>().structure[0].controlGroupCrew3[i] == x.ToString() + "," + y.ToString()){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew3.RemoveAt(i);
			}
		}
		for(int i=TileMap.GetComponent<Structures>().structure[0].controlGroupCrew4.Count-1; i>=0; i--){
			if(TileMap.GetComponent<Structures>().structure[0].controlGroupCrew4[i] == x.ToString() + "," + y.ToString()){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew4.RemoveAt(i);
			}
		}
		for(int i=TileMap.GetComponent<Structures>().structure[0].controlGroupCrew5.Count-1; i>=0; i--){
			if(TileMap.GetComponent<Structures>().structure[0].controlGroupCrew5[i] == x.ToString() + "," + y.ToString()){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew5.RemoveAt(i);
			}
		}
		for(int i=TileMap.GetComponent<Structures>().structure[0].controlGroupCrew6.Count-1; i>=0; i--){
			if(TileMap.GetComponent<Structures>().structure[0].controlGroupCrew6[i] == x.ToString() + "," + y.ToString()){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew6.RemoveAt(i);
			}
		}
		for(int i=TileMap.GetComponent<Structures>().structure[0].controlGroupCrew7.Count-1; i>=0; i--){
			if(TileMap.GetComponent<Structures>().structure[0].controlGroupCrew7[i] == x.ToString() + "," + y.ToString()){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew7.RemoveAt(i);
			}
		}
		for(int i=TileMap.GetComponent<Structures>().structure[0].controlGroupCrew8.Count-1; i>=0; i--){
			if(TileMap.GetComponent<Structures>().structure[0].controlGroupCrew8[i] == x.ToString() + "," + y.ToString()){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew8.RemoveAt(i);
			}
		}
		for(int i=TileMap.GetComponent<Structures>().structure[0].controlGroupCrew9.Count-1; i>=0; i--){
			if(TileMap.GetComponent<Structures>().structure[0].controlGroupCrew9[i] == x.ToString() + "," + y.ToString()){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew9.RemoveAt(i);
			}
		}
		for(int i=TileMap.GetComponent<Structures>().structure[0].controlGroupCrew0.Count-1; i>=0; i--){
			if(TileMap.GetComponent<Structures>().structure[0].controlGroupCrew0[i] == x.ToString() + "," + y.ToString()){
				TileMap.GetComponent<Structures>().structure[0].controlGroupCrew0.RemoveAt(i);
			}
		}
	}
	/// <summary>
	/// Mining lasers count here (includeMining true), unlike in createTargetLines and
	/// stopSelectedWeaponsShooting.
	/// </summary>
	bool atLeastOneSelectedWeapon(){
		foreach(Vector2 v2 in selectedStructures){
			if(isWeapon((int)v2.x,(int)v2.y,TileMap,true)){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Reads the structureType of (x, y) on the ship passed in, so it works on any object carrying
	/// Tiles, not only TileMap.
	/// </summary>
	public bool isWeapon(int x, int y, GameObject ship, bool includeMining){
		string type = ship.GetComponent<Tiles>().tiles[x,y].structureType;
		if(isWeaponString(type,includeMining)){
			return true;
		}
		return false;
	}
	/// <summary>
	/// Weapon types are matched by exact string, and the mining laser counts only when
	/// includeMining is true.
	/// </summary>
	public bool isWeaponString(string type, bool includeMining){
		if(type == "SLaser" || type == "STorpedo" || type == "SRocket" ||
			type == "SRailgun" || type == "SEMP" ||
			type == "SChaingun" || type == "SPlasma" ||
			(includeMining && type == "SMiningLaser")){
			return true;
		}
		return false;
	}
	/// <summary>
	/// Gives each selected weapon, mining lasers excluded, one pooled line between the mouse and
	/// the weapon. Nothing is drawn while the pointer is over a menu, a build is being placed or
	/// the main menu is open. A tile that already has a preTargetLine is skipped, so repeated calls
	/// create each line once. Every line is also kept in targetLines for clearTargetLines.
	/// </summary>
	public void createTargetLines(){
		if(MouseTile.isHittingMenu ||
			ManagerJobs.buildSelection != null ||
			ManagerMenu.mainMenuActive){
			return;
		}
		
		PoolingSystem poolingSystem = PoolingSystem.Instance;
		Vector3 mousePos = new Vector3(Input.mousePosition.x,250,Input.mousePosition.z);
		foreach(Vector2 v2 in selectedStructures){
			if(isWeapon((int)v2.x,(int)v2.y,TileMap,false)){
				if(TileMap.GetComponent<Tiles>().tiles[(int)v2.x,(int)v2.y].preTargetLine == null){
					TileMap.GetComponent<Tiles>().tiles[(int)v2.x,(int)v2.y].preTargetLine = poolingSystem.InstantiateAPS("LinePrefab",mousePos,MiscParticles.transform.rotation,MiscParticles);
					TileMap.GetComponent<Tiles>().tiles[(int)v2.x,(int)v2.y].preTargetLine.GetComponent<LineRenderer>().SetVertexCount(2);
					TileMap.GetComponent<Tiles>().tiles[(int)v2.x,(int)v2.y].preTargetLine.GetComponent<LineRenderer>().SetPosition(0,mousePos);
					// The far end sits at the weapon tile offset by 0.5 in x and 0.7 in z, so a
					// weapon at (3, 4) gets (3.5, 250, 4.7).
					TileMap.GetComponent<Tiles>().tiles[(int)v2.x,(int)v2.y].preTargetLine.GetComponent<LineRenderer>().SetPosition(1,new Vector3(v2.x+0.5f,250,v2.y+0.7f));
					// The tile coordinates stored on the line let clearTargetLines find the tile
					// and null its preTargetLine.
					TileMap.GetComponent<Tiles>().tiles[(int)v2.x,(int)v2.y].preTargetLine.GetComponent<AudioValues>().x = (int)v2.x;
					TileMap.GetComponent<Tiles>().tiles[(int)v2.x,(int)v2.y].preTargetLine.GetComponent<AudioValues>().y = (int)v2.y;
					if(TileMap.GetComponent<Tiles>().tiles[(int)v2.x,(int)v2.y].structureType == "SMiningLaser"){
						TileMap.GetComponent<Tiles>().tiles[(int)v2.x,(int)v2.y].preTargetLine.GetComponent<LineRenderer>().SetColors(preMiningLineColor,preMiningLineColor);
					}else{
						TileMap.GetComponent<Tiles>().tiles[(int)v2.x,(int)v2.y].preTargetLine.GetComponent<LineRenderer>().SetColors(preTargetLineColor,preTargetLineColor);
					}
					targetLines.Add(TileMap.GetComponent<Tiles>().tiles[(int)v2.x,(int)v2.y].preTargetLine);
				}
			}
		}
	}
	/// <summary>
	/// Ends aiming: the lines are dropped, targeting is switched off, and the remembered hover
	/// position and tile are set to -10. No tile index, which starts at 0, can equal -10.
	/// </summary>
	void resetTargeting(string source){
		if(!ManagerOptions.paused){//pausing buggers up when targeting
			clearTargetLines("reset targeting " + source);
			targeting = false;
			oldHitAnyTileMapLocation = new Vector3(-10f,0f,-10f);
			oldAnyTileMapTile = new Vector2(-10f,-10f);
		}
	}
	/// <summary>
	/// Each line first clears its tile's preTargetLine, so that createTargetLines makes a fresh one
	/// next time, and then goes back to the pool. source only names the caller.
	/// </summary>
	public void clearTargetLines(string source){
		foreach(GameObject line in targetLines){
			TileMap.GetComponent<Tiles>().tiles[line.GetComponent<AudioValues>().x,line.GetComponent<AudioValues>().y].preTargetLine = null;
			line.DestroyAPS();
		}
		targetLines.Clear();
	}
	/// <summary>
	/// Stops each selected weapon that is shooting, mining lasers excluded. Its mode goes back to
	/// 0, its texture and the structure mesh are refreshed, its target becomes nullVector3 and its
	/// target line returns to the pool. If one of them was auto-targeting and no weapon in
	/// allWeaponsList still is, the global auto-target option is toggled.
	/// </summary>
	public void stopSelectedWeaponsShooting(){
		bool clearedAutoWeapon = false;
		foreach(Vector2 v2 in selectedStructures){
			if(isWeapon((int)v2.x,(int)v2.y,TileMap,false) && TileMap.GetComponent<Tiles>().tiles[(int)v2.x,(int)v2.y].isShooting){
				TileMap.GetComponent<Tiles>().tiles[(int)v2.x,(int)v2.y].structureMode = 0;
				TileMap.GetComponent<Tiles>().updateTexture((int)v2.x,(int)v2.y,false,"clearing target lines on stop shoot");
				TileMap.GetComponent<Tiles>().updateTileMesh("Structure");
				if(TileMap.GetComponent<Tiles>().tiles[(int)v2.x,(int)v2.y].isAutoTarget){
					clearedAutoWeapon = true;
					TileMap.GetComponent<Tiles>().tiles[(int)v2.x,(int)v2.y].isAutoTarget = false;
				}
				TileMap.GetComponent<Tiles>().tiles[(int)v2.x,(int)v2.y].isShooting = false;
				TileMap.GetComponent<Tiles>().tiles[(int)v2.x,(int)v2.y].shootTarget = nullVector3;
				TileMap.GetComponent<Tiles>().tiles[(int)v2.x,(int)v2.y].targetLine.DestroyAPS();
				TileMap.GetComponent<Tiles>().tiles[(int)v2.x,(int)v2.y].targetLine = null;
			}
		}
		if(clearedAutoWeapon && !anyAutoWeaponsStillFiring()){
			Manager.GetComponent<ManagerOptions>().toggleAutoTarget();
		}
	}
	/// <summary>
	/// Checks every weapon listed in structure[0].allWeaponsList, selected or not.
	/// </summary>
	public bool anyAutoWeaponsStillFiring(){
		foreach(Vector2 v2 in TileMap.GetComponent<Structures>().structure[0].allWeaponsList){
			if(TileMap.GetComponent<Tiles>().tiles[(int)v2.x,(int)v2.y].isAutoTarget){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Stops the mining laser at (x, y) whether or not it is selected. poweredIcon holds the
	/// laser's Projectile, so destoryMiningLaser runs while that object still exists. Only
	/// afterwards is the object returned to the pool and the field nulled, and the mining sound is
	/// stopped last.
	/// </summary>
	public void stopSelectedMiningLaserShooting(int x, int y, string source){

		if(TileMap.GetComponent<Tiles>().tiles[x,y].poweredIcon != null){
			//need to clear mining laser noises so we do this 
			TileMap.GetComponent<Tiles>().tiles[x,y].poweredIcon.GetComponent<Projectile>().destoryMiningLaser(source);
		}

		TileMap.GetComponent<Tiles>().tiles[x,y].structureMode = 0;
		TileMap.GetComponent<Tiles>().updateTexture(x,y,false,"clearing target lines on stop shoot");
		TileMap.GetComponent<Tiles>().updateTileMesh("Structure");
		TileMap.GetComponent<Tiles>().tiles[x,y].isShooting = false;
		TileMap.GetComponent<Tiles>().tiles[x,y].shootTarget = nullVector3;
		TileMap.GetComponent<Tiles>().tiles[x,y].targetLine.DestroyAPS();
		TileMap.GetComponent<Tiles>().tiles[x,y].targetLine = null;
		
		
		if(TileMap.GetComponent<Tiles>().tiles[x,y].poweredIcon != null){

			TileMap.GetComponent<Tiles>().tiles[x,y].poweredIcon.DestroyAPS();
			TileMap.GetComponent<Tiles>().tiles[x,y].poweredIcon = null;
		}
		Manager.GetComponent<ManagerAudio>().stopMiningSound();
		
	}
	/// <summary>
	/// Each selected mining laser is passed to stopSelectedMiningLaserShooting, whether it is
	/// firing or not. targeting on the DetectionPanel's MouseUI is switched off even when nothing
	/// is selected.
	/// </summary>
	public void stopAnyMiningLaser(){
		if(DetectionPanel.GetComponent<MouseUI>().selectedStructures.Count > 0){
			foreach(Vector2 v2 in DetectionPanel.GetComponent<MouseUI>().selectedStructures){
				if(TileMap.GetComponent<Tiles>().tiles[(int)v2.x,(int)v2.y].structureType == "SMiningLaser"){
					DetectionPanel.GetComponent<MouseUI>().stopSelectedMiningLaserShooting((int)v2.x,(int)v2.y, "hit menu");
				}
			}
		}
		DetectionPanel.GetComponent<MouseUI>().targeting = false;
	}
	/// <summary>
	/// Unlike resetTargeting, which uses -10, this resets both hover values to panelHiddenPosition.
	/// </summary>
	public void resetOldAnyTileMapTile(){
		oldAnyTileMapTile = panelHiddenPosition;
		oldHitAnyTileMapLocation = panelHiddenPosition;
	}
	/// <summary>
	/// Returns every pooled icon under selectionIconParent, hover and selection icons alike, since
	/// createStructureSelectedIcon parents them all there.
	/// </summary>
	public void clearSelectionIcons(){
		//clear selection lists
		foreach(Transform child in selectionIconParent.transform){
			child.gameObject.DestroyAPS();
		}
	}
	/// <summary>
	/// The enter sound plays only for a button that can be clicked, so disabled buttons stay
	/// silent.
	/// </summary>
	public void onCrewUpDownButtonEnter(){
		if(GetComponent<Button>().interactable){
			Manager.GetComponent<ManagerAudio>().playSoundMouseEnterButton();
		}
	}
	/// <summary>
	/// Marks trade offer 0 to 5 as taken on structure[0]; any other number changes nothing.
	/// </summary>
	void setTakenTradeOfferToTrue(int number){
		if(number == 0){
			TileMap.GetComponent<Structures>().structure[0].hasPlayerAcceptedTrade0 = true;
		} else if (number == 1){
			TileMap.GetComponent<Structures>().structure[0].hasPlayerAcceptedTrade1 = true;
		} else if (number == 2){
			TileMap.GetComponent<Structures>().structure[0].hasPlayerAcceptedTrade2 = true;
		} else if (number == 3){
			TileMap.GetComponent<Structures>().structure[0].hasPlayerAcceptedTrade3 = true;
		} else if (number == 4){
			TileMap.GetComponent<Structures>().structure[0].hasPlayerAcceptedTrade4 = true;
		} else if (number == 5){
			TileMap.GetComponent<Structures>().structure[0].hasPlayerAcceptedTrade5 = true;
		}
	}
	/// <summary>
	/// While the pointer is over a trade offer selling a crew member, that member shows a selection
	/// icon unless it is dead or not found. Offers of other resources are ignored.
	/// </summary>
	public void onEnterTradeOfferCrew(){
		print("onEnterTradeOfferCrew");
		if(GetComponent<TradeOffer>().tradeResourceType != "Crew"){
			return;
		}
		GameObject crewMember = TileMap.GetComponent<Crew>().returnCrewMemberByUniqueID(GetComponent<TradeOffer>().returnSellCrewUID());
		if(crewMember != null && !crewMember.GetComponent<AI>().isDead){
			crewMember.GetComponent<AI>().createSelectedIcon();
		}
	}
	/// <summary>
	/// Unlike the enter handler it does not check isDead, so an icon shown before the member died
	/// is still cleared.
	/// </summary>
	public void onExitTradeOfferCrew(){
		print("onExitTradeOfferCrew");
		if(GetComponent<TradeOffer>().tradeResourceType != "Crew"){
			return;
		}
		GameObject crewMember = TileMap.GetComponent<Crew>().returnCrewMemberByUniqueID(GetComponent<TradeOffer>().returnSellCrewUID());
		if(crewMember != null){
			crewMember.GetComponent<AI>().clearSelectedIcon();
		}
	}

	/// <summary>
	/// Selects the structure on tile (x, y). A multi-tile structure is held by its first part, as
	/// structureAlreadySelected looks it up, so any of its tiles selects the same entry once. The z
	/// of the entry keeps the structure's rotation. source only names the caller.
	/// </summary>
	public void addStructure(int x, int y, string source){
		if(TileMap.GetComponent<Tiles>().tiles[x,y].structureParts.Count > 1){
			int realTileX = (int)TileMap.GetComponent<Tiles>().tiles[x,y].structureParts[0].x;
			int realTileY = (int)TileMap.GetComponent<Tiles>().tiles[x,y].structureParts[0].y;
			x = realTileX;
			y = realTileY;
		}
		// Returning here keeps one entry per structure, so a second click or a second control
		// group on the same structure adds nothing.
		if(structureAlreadySelected(x,y)){
			return;
		}
		// Rotation comes from the z of the first part, and a tile without parts gets 0. A two-part
		// structure stored with z 1 is read by resizeAndPositionStructureIcon as growing right.
		int rotation = 0;
		if(TileMap.GetComponent<Tiles>().tiles[x,y].structureParts.Count > 0){
			rotation = (int)TileMap.GetComponent<Tiles>().tiles[x,y].structureParts[0].z;
		}
		selectedStructures.Add(new Vector3(x,y,rotation));
		// A hover icon already on the structure becomes its selection icon.
		createStructureSelectedIcon(x,y,rotation);
		// Once the tile is flagged, clearStructureSelectedIcon leaves this icon in place until the
		// structure is deselected.
		TileMap.GetComponent<Tiles>().setSelected(x,y,true);
	}
	/// <summary>
	/// Drops one structure from the selection, found by any of its tiles, with its icon and panel
	/// highlight.
	/// </summary>
	public void clearSingleStructure(int x, int y){
		if(TileMap.GetComponent<Tiles>().tiles[x,y].structureParts.Count > 1){
			int realTileX = (int)TileMap.GetComponent<Tiles>().tiles[x,y].structureParts[0].x;
			int realTileY = (int)TileMap.GetComponent<Tiles>().tiles[x,y].structureParts[0].y;
			x = realTileX;
			y = realTileY;
		}
		// Walks backwards so that removing a match cannot skip the next entry.
		for(int i=selectedStructures.Count-1; i>=0; i--){
			if((int)selectedStructures[i].x == x && (int)selectedStructures[i].y == y){
				selectedStructures.RemoveAt(i);
			}
		}
		// The tile is unflagged before its icon is cleared, because clearStructureSelectedIcon
		// leaves the icon of a tile still flagged as selected.
		TileMap.GetComponent<Tiles>().setSelected(x,y,false);
		clearStructureSelectedIcon(x,y);
		// The structure information window closes with the last selected structure.
		if(selectedStructures.Count == 0){
			isStructureTooltipActive = false;
		}
	}
	/// <summary>
	/// Empties the structure selection. A selected mining laser only fires while selected, so a
	/// firing one is stopped, as a click away from it does.
	/// </summary>
	public void clearStructures(){
		// Each firing laser is stopped before its tile is unflagged. The list is emptied after the
		// loop, since a List cannot change while foreach walks it.
		foreach(Vector2 v2 in selectedStructures){
			if(TileMap.GetComponent<Tiles>().tiles[(int)v2.x,(int)v2.y].structureType == "SMiningLaser" && TileMap.GetComponent<Tiles>().tiles[(int)v2.x,(int)v2.y].isShooting){
				stopSelectedMiningLaserShooting((int)v2.x,(int)v2.y,"clear structures");
			}
			// Same order as in clearSingleStructure: unflag first, then clear the icon.
			TileMap.GetComponent<Tiles>().setSelected((int)v2.x,(int)v2.y,false);
			clearStructureSelectedIcon((int)v2.x,(int)v2.y);
		}
		selectedStructures.Clear();
		isStructureTooltipActive = false;
	}
	public void clearCrew(){
		// Each member's flag and icon are cleared before the list is emptied, so no crew stays
		// marked once the selection is gone.
		foreach(GameObject crewMember in selectedCrew){
			crewMember.GetComponent<AI>().setSelected(false);
			crewMember.GetComponent<AI>().clearSelectedIcon();
		}
		selectedCrew.Clear();
	}
	/// <summary>
	/// selectedCrew can hold the same crew member twice (select all from the crew panel), so every
	/// entry of it goes.
	/// </summary>
	public void removeSingleCrew(GameObject crewMember){
		// The flag and icon are cleared once, then the loop drops every copy of the member.
		crewMember.GetComponent<AI>().setSelected(false);
		crewMember.GetComponent<AI>().clearSelectedIcon();
		for(int i=selectedCrew.Count-1; i>=0; i--){
			if(selectedCrew[i] == crewMember){
				selectedCrew.RemoveAt(i);
			}
		}
	}
	/// <summary>
	/// A structure of at most one part is judged by its own tile; a larger one burns if any part
	/// burns.
	/// </summary>
	public bool anyPartOfStructureIsOnFire(int x, int y, GameObject ship){
		// For a four-part structure whose clicked tile has fireValue 0 but whose third part burns,
		// the first test fails and the loop returns true at that part.
		if(ship.GetComponent<Tiles>().tiles[x,y].structureParts.Count <= 1 && ship.GetComponent<Tiles>().tiles[x,y].fireValue > 0){
			return true;
		}
		if(ship.GetComponent<Tiles>().tiles[x,y].structureParts.Count > 1){
			foreach(Vector2 v in ship.GetComponent<Tiles>().tiles[x,y].structureParts){
				if(ship.GetComponent<Tiles>().tiles[(int)v.x,(int)v.y].fireValue > 0){
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// A ghost is a selected structure with a change queued on it (toBecome set): it is about to be
	/// built over or removed.
	/// </summary>
	public bool checkIfGhost(){
		foreach(Vector2 v2 in selectedStructures){
			if(TileMap.GetComponent<Tiles>().tiles[(int)v2.x,(int)v2.y].toBecome != null){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Puts the selection icon on the structure whose first part is (x, y), z being its rotation.
	/// Panel rows call it on hover; addStructure keeps it for the selection. A structure with an
	/// icon keeps it.
	/// </summary>
	public void createStructureSelectedIcon(int x, int y, int z){
		// Returning early reuses an icon already on the tile instead of stacking a second one; its
		// size and color are not set again.
		if(TileMap.GetComponent<Tiles>().tiles[x,y].selectedIcon != null){
			return;
		}
		PoolingSystem poolingSystem = PoolingSystem.Instance;
		// Tile (x, y) lies at x + ship x and y + ship z - 1 in the world.
		GameObject icon = poolingSystem.InstantiateAPS("SelectionIconPrefab", new Vector3(x + TileMap.transform.position.x, 10.5f, y + (TileMap.transform.position.z - 1)), TileMap.transform.rotation, selectionIconParent);
		TileMap.GetComponent<Tiles>().tiles[x,y].selectedIcon = icon;
		// A planned tile shows the type it will become.
		string type = TileMap.GetComponent<Tiles>().tiles[x,y].structureType;
		if(type == null){
			type = TileMap.GetComponent<Tiles>().tiles[x,y].toBecome;
		}
		// A multi-part structure passes its part count and rotation so the icon covers its
		// footprint. A tile without parts is treated as one tile at rotation 0.
		if(TileMap.GetComponent<Tiles>().tiles[x,y].structureParts.Count > 0){
			Manager.GetComponent<MouseUI>().resizeAndPositionStructureIcon(icon, TileMap.GetComponent<Tiles>().tiles[x,y].structureParts.Count, type, z);
		} else {
			Manager.GetComponent<MouseUI>().resizeAndPositionStructureIcon(icon, 1, type, 0);
		}
		// The color comes from the Manager's MouseUI, so icons look the same whichever instance
		// creates them.
		icon.GetComponent<Image>().color = Manager.GetComponent<MouseUI>().selectionMenuHighlight;
	}
	/// <summary>
	/// Takes away the hover icon of (x, y). A selected structure keeps its icon until it is
	/// deselected.
	/// </summary>
	public void clearStructureSelectedIcon(int x, int y){
		// Both must hold: an icon exists and the tile is not flagged selected. The icon of a
		// selected structure stays put.
		if(TileMap.GetComponent<Tiles>().tiles[x,y].selectedIcon != null && !TileMap.GetComponent<Tiles>().tiles[x,y].isStructureSelected){
			TileMap.GetComponent<Tiles>().tiles[x,y].selectedIcon.DestroyAPS();
			TileMap.GetComponent<Tiles>().tiles[x,y].selectedIcon = null;
		}
	}
	/// <summary>
	/// Stretches an icon placed on a structure's first part over the whole structure. The footprint
	/// follows the part layouts of placeStructure: parts counts 2 (turned by rotation), 4, 6, 9, 12,
	/// 20 and 24; anything else is one tile. The icon is one tile per unit, anchored at its lower
	/// left corner, so it moves to the lowest, leftmost tile. type names the structure shown.
	/// </summary>
	public void resizeAndPositionStructureIcon(GameObject icon, int parts, string type, int rotation){
		int offsetX = 0;
		int offsetY = 0;
		int width = 1;
		int height = 1;
		// With 9 parts and the icon placed at (10, 10.5, 20), the icon moves to (9, 10.5, 19) and
		// is sized 3 by 3. It then spans three tiles each way around the first part.
		if(parts == 2){
			// Rotation 0 grows up, 1 right, 2 down and 3 left from the first part.
			if(rotation == 0){
				height = 2;
			} else if(rotation == 1){
				width = 2;
			} else if(rotation == 2){
				offsetY = -1;
				height = 2;
			} else if(rotation == 3){
				offsetX = -1;
				width = 2;
			}
		} else if(parts == 4){
			width = 2;
			height = 2;
		} else if(parts == 6){
			// Six parts span 2 wide and 3 high, with the first part in the middle row.
			offsetY = -1;
			width = 2;
			height = 3;
		} else if(parts == 9){
			offsetX = -1;
			offsetY = -1;
			width = 3;
			height = 3;
		} else if(parts == 12){
			offsetX = -1;
			offsetY = -1;
			width = 3;
			height = 4;
		} else if(parts == 20){
			offsetX = -1;
			offsetY = -2;
			width = 4;
			height = 5;
		} else if(parts == 24){
			offsetX = -1;
			offsetY = -2;
			width = 4;
			height = 6;
		}
		// The offset is added to the icon's current position, so the icon must still be where it
		// was placed on the first part. Calling this twice on one icon shifts it twice.
		icon.transform.position = new Vector3(icon.transform.position.x + offsetX, icon.transform.position.y, icon.transform.position.z + offsetY);
		icon.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
	}
	/// <summary>
	/// Opens the information window of the structure on tile (x, y) of the structure set named
	/// structureName: the selection menu of that structure alone. The window is remembered, so
	/// Tiles opens it again when the structure is repaired after being destroyed.
	/// </summary>
	public void openStructurePartsMenu(string structureName, float x, float y, string source){
		// The old menu is hidden and both selections emptied before the single structure is added,
		// so createSelectedMenu builds the window for this structure alone.
		hideSelectedMenu(true, true, source);
		clearCrew();
		clearStructures();
		addStructure((int)x, (int)y, source);
		createSelectedMenu();
		structurePartTooltipName = structureName;
		// The position keeps x and y as the floats passed in, while the selection above uses them
		// cut to int.
		structurePartVector2Position = new Vector2(x, y);
		isStructureTooltipActive = true;
	}
}
