/*
 * Keeps the ship's CPU, heat and cargo bars easing toward their stat values, runs timed leak and
 * life-support passes, and records each newly placed structure. The three bar coroutines share one
 * pattern. Every barRepeat seconds of real time, while their update flag is set, they step a
 * displayed value toward a structure[0] stat by getSliderChangeValue and write value/max into the
 * bar Image's fillAmount. They clear the flag once the image matches. addToStructureList appends a
 * StructureUID whose list position is stored on every tile of the placed structure, and
 * findUniqueStructureIndexWithVertices reads that position back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public partial class Structures : MonoBehaviour
{

	/// <summary>
	/// Polls realtimeSinceStartup instead of using WaitForSeconds, so ticks follow real time and
	/// keep their pace when Time.timeScale changes. The loop ends once the object is inactive.
	/// </summary>
	IEnumerator updateCPUBar(){
		cpuTimer = Time.realtimeSinceStartup+barRepeat;
		while(gameObject.activeSelf){
			if(Time.realtimeSinceStartup<cpuTimer){
				yield return null;
			} else {
				if(updateCPUSlider){
					// A zero maximum would make value/max undefined below, so the bar is emptied
					// and updates stop.
					if(structure[0].cpuPointsMax==0){
						currentCPUValue = 0;
						cpuBar.GetComponent<Image>().fillAmount = 0;
						updateCPUSlider = false;
					} else {

						// If the maximum dropped below the shown value, the bar snaps to full
						// rather than stepping down. The next tick then steps from the clamped
						// value toward cpuPoints.
						if(currentCPUValue>structure[0].cpuPointsMax){
							currentCPUValue = structure[0].cpuPointsMax; 
							cpuBar.GetComponent<Image>().fillAmount = 1;
						} else {

							if(currentCPUValue!=structure[0].cpuPoints){

								// With cpuPointsMax 250, shown value 10 and cpuPoints 200, the
								// step is 250/100 = 2. After this tick the bar shows 12/250 =
								// 0.048, and it reaches the target after 95 ticks.
								cpuSliderChangeValue = getSliderChangeValue((int)currentCPUValue, (int)structure[0].cpuPoints, (int)structure[0].cpuPointsMax);

								if(currentCPUValue<structure[0].cpuPoints){ 
									currentCPUValue=currentCPUValue+cpuSliderChangeValue; 
								} else if(currentCPUValue>structure[0].cpuPoints){ 
									currentCPUValue=currentCPUValue-cpuSliderChangeValue; 
								}

									cpuBar.GetComponent<Image>().fillAmount = currentCPUValue/structure[0].cpuPointsMax; 

							} else {
								//check visual is accurate
								if(cpuBar.GetComponent<Image>().fillAmount!=currentCPUValue/structure[0].cpuPointsMax){
									cpuBar.GetComponent<Image>().fillAmount = currentCPUValue/structure[0].cpuPointsMax; 
								}else{
									// The loop goes idle only when the value has reached its
									// target and the image agrees. Setting updateCPUSlider again
									// restarts stepping.
									updateCPUSlider=false;
								}

							}
						}
					}
				}
				// The timer is re-armed only after a tick has run, so ticks are at least barRepeat
				// seconds apart.
				cpuTimer = Time.realtimeSinceStartup+barRepeat;
			}
		}
	}

	IEnumerator updateHeatBar(){
		heatTimer = Time.realtimeSinceStartup+barRepeat;
		while(gameObject.activeSelf){
			if(Time.realtimeSinceStartup<heatTimer){
				yield return null;
			} else {
				if(updateHeatSlider){
					// Unlike the CPU bar, both current and maximum heat must be zero before the
					// bar is reset, and currentHeatValue is left unchanged.
					if(structure[0].heatPoints==0 && structure[0].heatPointsMax==0){
							heatBar.GetComponent<Image>().fillAmount = 0; 
							updateHeatSlider = false;
					} else {

						if(currentHeatValue!=structure[0].heatPoints){

							heatSliderChangeValue = getSliderChangeValue((int)currentHeatValue, (int)structure[0].heatPoints, (int)structure[0].heatPointsMax);


							if(currentHeatValue<structure[0].heatPoints){ 
								currentHeatValue=currentHeatValue+heatSliderChangeValue; 
							} else if(currentHeatValue>structure[0].heatPoints){ 
								currentHeatValue=currentHeatValue-heatSliderChangeValue; 
							}

							// Full fill is decided by the target heat, not the shown value. Once
							// heat reaches its maximum the bar reads full at once while
							// currentHeatValue keeps stepping.
							if(structure[0].heatPoints>=structure[0].heatPointsMax){
									heatBar.GetComponent<Image>().fillAmount = 1; 
							} else {
									heatBar.GetComponent<Image>().fillAmount = currentHeatValue/structure[0].heatPointsMax; 
							}

						} else {
							//check visual is accurate
							if(heatBar.GetComponent<Image>().fillAmount!=currentHeatValue/structure[0].heatPointsMax){
								heatBar.GetComponent<Image>().fillAmount = currentHeatValue/structure[0].heatPointsMax; 
							} else {
								// The flag clears only when the shown heat equals heatPoints and
								// the image already shows currentHeatValue/heatPointsMax.
								updateHeatSlider = false;
							}
						}

					}
				}
				heatTimer = Time.realtimeSinceStartup+barRepeat;
			}
		}
	}

	IEnumerator updateCargoBar(){
		cargoTimer = Time.realtimeSinceStartup+barRepeat;
		while(gameObject.activeSelf){
			if(Time.realtimeSinceStartup<cargoTimer){
				yield return null;
			} else {
				if(updateCargoSlider){
					// Zero capacity resets both the shown value and the bar and stops further
					// updates.
					if(structure[0].cargoMax==0){
							currentCargoValue = 0;
							cargoBar.GetComponent<Image>().fillAmount = 0;
							updateCargoSlider = false;
					} else {

						

						if(currentCargoValue!=structure[0].cargoCurrent){

							// With cargoMax 80 the step is 1, so moving the bar from 0 to 40 takes
							// 40 ticks.
							cargoSliderChangeValue = getSliderChangeValue((int)currentCargoValue, structure[0].cargoCurrent, structure[0].cargoMax);

							if(currentCargoValue<structure[0].cargoCurrent){ 
								currentCargoValue=currentCargoValue+cargoSliderChangeValue; 
							} else if(currentCargoValue>structure[0].cargoCurrent){ 
								currentCargoValue=currentCargoValue-cargoSliderChangeValue; 
							}
								cargoBar.GetComponent<Image>().fillAmount = currentCargoValue/structure[0].cargoMax; 

						} else {
							//check visual is accurate
							if(cargoBar.GetComponent<Image>().fillAmount!=currentCargoValue/structure[0].cargoMax){
								cargoBar.GetComponent<Image>().fillAmount = currentCargoValue/structure[0].cargoMax; 
							} else {
								updateCargoSlider = false;
							}
						}

					}
				}
				cargoTimer = Time.realtimeSinceStartup+barRepeat;
			}
		}
	}

	/// <summary>
	/// Returns how far a bar moves per tick. It is 1 when max is under 100; otherwise it is max/100
	/// by integer division, or the remaining gap if that is smaller, so whole-number values never
	/// step past their target. For max 350, a gap of 10 gives 3 and a gap of 2 gives 2. For max 99
	/// the result is always 1, even with no gap.
	/// </summary>
	int getSliderChangeValue(int currentValue, int currentStat, int max){
		int result = 0;
		if(max<100){
			result = 1;
		} else {
			if(Mathf.Abs(currentValue-currentStat)<=max/100){
				result = Mathf.Abs(currentValue-currentStat);
			} else {
				result = max/100;
			}
		}
		return result;
	}


	/// <summary>
	/// Invokes clickAction on the MouseUI of the scene object named "damage tile". GameObject.Find
	/// returns null when no active object has that name, so the object must be present for this
	/// call to work.
	/// </summary>
	void testDamageTile(){
		GameObject.Find("damage tile").GetComponent<MouseUI>().clickAction();
	}




	/// <summary>
	/// After delay seconds, each pass clears allLeakNodes and calls addVentingOxygenNode for every
	/// leak position in reverse order. It then removes repeated entries from allLeakNodes and calls
	/// incrementLeaks, waiting repeat seconds between passes.
	/// </summary>
	IEnumerator checkLeaks (float delay, float repeat){

		yield return new WaitForSeconds(delay);
		while(gameObject.activeSelf){

			// Cleared at the start of each pass, so entries from the previous pass are not counted
			// again.
			allLeakNodes.Clear();

			if(checkForLeaks){
				if(structure[0].leaks.Count>0){
					for (int i = structure[0].leaks.Count-1; i >= 0; i--){ //go through all leak locations
						addVentingOxygenNode((int)structure[0].leaks[i].x,(int)structure[0].leaks[i].y);
						// Yields one frame per leak, spreading a pass with many leaks over several
						// frames.
						yield return 0;
					}
				}
			}

			// Distinct keeps the first occurrence of each node, so incrementLeaks sees each node
			// once even if it was added more than once during the pass.
			allLeakNodes = allLeakNodes.Distinct().ToList();

			// This runs even when checkForLeaks is off; in that case the list is empty, because
			// nothing yields between the Clear and this call.
			incrementLeaks();

			yield return new WaitForSeconds(repeat);
		}
	}


	/// <summary>
	/// After delay seconds, and then every repeat seconds, pumps oxygen at each powered
	/// life-support tile, one tile per frame in reverse list order. It uses the same checkForLeaks
	/// switch as checkLeaks.
	/// </summary>
	IEnumerator checkPump(float delay, float repeat){
		yield return new WaitForSeconds(delay);
		while(gameObject.activeSelf){

			if(checkForLeaks){
				if(structure[0].lifeSupportList.Count>0){
					for (int i = structure[0].lifeSupportList.Count-1; i >= 0; i--){ //go through all life support locations
						yield return 0;
						// The list can shrink while this coroutine waits a frame, so an index now
						// past the end is skipped.
						if (i >= structure[0].lifeSupportList.Count) continue;
						 if (GetComponent<Tiles> ().tiles [(int)structure[0].lifeSupportList[i].x, (int)structure[0].lifeSupportList[i].y].isPowered) {
							pumpOxygen ((int)structure[0].lifeSupportList[i].x ,(int)structure[0].lifeSupportList[i].y);
						}
					}
				}
			}


			yield return new WaitForSeconds(repeat);
		}
	}

	/// <summary>
	/// Registers a structure placed at (x, y) on structure[0]. It always enters allTilesList and
	/// receives a StructureUID; then the type string picks the specific list and any stat updates.
	/// An unknown type is only printed, but keeps its allTilesList entry and UID.
	/// </summary>
	public void addToStructureList(int x, int y, string type){

		structure [0].allTilesList.Add (new Vector2 (x, y));

		// The placed structure gets the next unique number, and every tile of it points at it.
		StructureUID structureUID = new StructureUID ();
		structureUID.structureIndex = 0;
		// index is the count before the add, so it equals the entry's position. With 5 entries,
		// the new one gets index 5 and every tile of the structure gets uIDIndex 5.
		structureUID.index = structureUIDList.Count;
		structureUIDList.Add (structureUID);
		GetComponent<Tiles> ().tiles [x, y].uIDIndex = structureUIDList.Count - 1;
		// Each part tile receives the same uIDIndex, so a lookup from any part resolves to this
		// structure.
		foreach (Vector3 structurePart in GetComponent<Tiles> ().tiles [x, y].structureParts) {
			GetComponent<Tiles> ().tiles [(int)structurePart.x, (int)structurePart.y].uIDIndex = structureUIDList.Count - 1;
		}


		//add to specific list
		if (type == "Bed") {
			structure [0].bedList.Add (new Vector2 (x, y));
		} else if (type == "Hull" || type == "HullCorner") {
			// Hull pieces resize the shield, and like floor tiles they also change the mass.
			structure [0].hullList.Add (new Vector2 (x, y));
			updateShieldSize("added hull");
			updateMass ();
		} else if (type == "Floor") {
			structure [0].floorList.Add (new Vector2 (x, y));
			updateMass ();
		} else if (type == "Food") {
			structure [0].foodList.Add (new Vector2 (x, y));
		} else if (type == "Chair") {
			structure [0].chairList.Add (new Vector2 (x, y));
		} else if (type == "STable" || type == "MTable" || type == "LTable") {
			structure [0].tableList.Add (new Vector2 (x, y));
		} else if (type == "CaptainsChair") {
			structure [0].captainsChairList.Add (new Vector2 (x, y));
		} else if (type == "WarpDrive") {
			structure [0].warpDriveList.Add (new Vector2 (x, y));
		} else if (type == "SMiningLaser") {
			structure [0].miningLaserList.Add (new Vector2 (x, y));
		} else if (type == "Door") {
			structure [0].doorList.Add (new Vector2 (x, y));
		} else if (type == "Airlock") {
			structure [0].airlockList.Add (new Vector2 (x, y));
		} else if (type == "SSolar") {
			structure [0].SsolarList.Add (new Vector2 (x, y));
		} else if (type == "MSolar") {
			structure [0].MsolarList.Add (new Vector2 (x, y));
		} else if (type == "LPlant") {
			structure [0].LplantList.Add (new Vector2 (x, y));		
		} else if (type == "MPlant") {
			structure [0].MplantList.Add (new Vector2 (x, y));		
		} else if (type == "SPlant") {
			structure [0].SplantList.Add (new Vector2 (x, y));		
		} else if (type == "LEngine") {
			structure [0].LengineList.Add (new Vector2 (x, y));
		} else if (type == "MEngine") {
			structure [0].MengineList.Add (new Vector2 (x, y));
		} else if (type == "SEngine") {
			structure [0].SengineList.Add (new Vector2 (x, y));
		} else if (type == "MiniEngine") {
			structure [0].MiniengineList.Add (new Vector2 (x, y));
		} else if (type == "LReactor") {
			structure [0].LreactorList.Add (new Vector2 (x, y));
		} else if (type == "MReactor") {
			structure [0].MreactorList.Add (new Vector2 (x, y));
		} else if (type == "SReactor") {
			structure [0].SreactorList.Add (new Vector2 (x, y));
		} else if (type == "LArmorPlate") {
			structure [0].LarmorList.Add (new Vector2 (x, y));
			// Maximum armor is raised before current armor grows by this plate size's value.
			updateArmorMaxHP();
			updateArmorHP(armorPointsLarge);
		} else if (type == "MArmorPlate") {
			structure [0].MarmorList.Add (new Vector2 (x, y));
			updateArmorMaxHP();
			updateArmorHP(armorPointsMedium);
		} else if (type == "SArmorPlate") {
			structure [0].SarmorList.Add (new Vector2 (x, y));
			updateArmorMaxHP();
			updateArmorHP(armorPointsSmall);
		} else if (type == "NavigationConsole") {
			structure [0].navigationConsoleList.Add (new Vector2 (x, y));
		} else if (type == "RadarConsole") {
			structure [0].radarConsoleList.Add (new Vector2 (x, y));
		} else if (type == "TargetingConsole") {
			structure [0].targetingConsoleList.Add (new Vector2 (x, y));
		} else if (type == "ShieldConsole") {
			structure [0].shieldConsoleList.Add (new Vector2 (x, y));
		} else if (type == "ArmorConsole") {
			structure [0].armorConsoleList.Add (new Vector2 (x, y));
		} else if (type == "CommunicationsConsole") {
			structure [0].communicationsConsoleList.Add (new Vector2 (x, y));
		} else if (type == "HeatConsole") {
			structure [0].heatConsoleList.Add (new Vector2 (x, y));
		} else if (type == "ResearchConsole") {
			structure [0].researchConsoleList.Add (new Vector2 (x, y));
		} else if (type == "MiningConsole") {
			structure [0].miningConsoleList.Add (new Vector2 (x, y));
		} else if (type == "CommsArray") {
			structure [0].commsArrayList.Add (new Vector2 (x, y));
		} else if (type == "SHeatVent") {
			structure [0].SheatVentList.Add (new Vector2 (x, y));
		} else if (type == "MHeatVent") {
			structure [0].MheatVentList.Add (new Vector2 (x, y));
		} else if (type == "SLifeSupport") {
			structure [0].lifeSupportList.Add (new Vector2 (x, y));
		} else if (type == "SLaser") {
			structure [0].laserList.Add (new Vector2 (x, y));
			// Every weapon type is also added to allWeaponsList besides its own list.
			structure [0].allWeaponsList.Add (new Vector2 (x, y));
		} else if (type == "STorpedo") {
			structure [0].torpedoList.Add (new Vector2 (x, y));
			structure [0].allWeaponsList.Add (new Vector2 (x, y));
		} else if (type == "SRocket") {
			structure [0].rocketList.Add (new Vector2 (x, y)); 
			structure [0].allWeaponsList.Add (new Vector2 (x, y));
		} else if (type == "SPlasma") {
			structure [0].plasmaList.Add (new Vector2 (x, y));
			structure [0].allWeaponsList.Add (new Vector2 (x, y));
		} else if (type == "SRailgun") {
			structure [0].railgunList.Add (new Vector2 (x, y));
			structure [0].allWeaponsList.Add (new Vector2 (x, y));
		} else if (type == "SEMP") {
			structure [0].empList.Add (new Vector2 (x, y));
			structure [0].allWeaponsList.Add (new Vector2 (x, y));
		} else if (type == "SChaingun") {
			structure [0].chaingunList.Add (new Vector2 (x, y));
			structure [0].allWeaponsList.Add (new Vector2 (x, y));
		} else if (type == "MiningExtender") {
			structure [0].miningExtenderList.Add (new Vector2 (x, y));
		} else if (type == "EnergyPenetration") {
			structure [0].energyPenetrationList.Add (new Vector2 (x, y));
		} else if (type == "ProjectilePenetration") {
			structure [0].projectilePenetrationList.Add (new Vector2 (x, y));
		} else if (type == "ExplosivePenetration") {
			structure [0].explosivePenetrationList.Add (new Vector2 (x, y));
		} else if (type == "ShieldAmplifier") {
			structure [0].shieldAmplifierList.Add (new Vector2 (x, y));
		} else if (type == "ArmorAmplifier") {
			structure [0].armorAmplifierList.Add (new Vector2 (x, y));
		} else if (type == "ShipCore") {
			structure [0].shipCoreList.Add (new Vector2 (x, y));
		} else if (type == "SShield") {
			structure [0].shieldList.Add (new Vector2 (x, y));
			updateShieldMaxHP ();
			// updateShield gets true only when this is the first shield in the list.
			if (structure [0].shieldList.Count == 1) {
				updateShield ("add shield to list", true);
			} else {
				updateShield ("add shield to list", false);
			}
			activateShieldBoosters ();// incase one was added outside the shield

		} else if (type == "SShieldBoost") {
			structure [0].shieldBoostList.Add (new Vector2 (x, y));
			// Shield boosters and armor repairers start a loop tied to their own coordinates.
			activateShieldBoostLoop(x,y);
		} else if (type == "SArmorRepairer") {
			structure [0].armorRepairerList.Add (new Vector2 (x, y));
			activateArmorRepairerLoop(x,y);
		} else if (type == "CargoRack" || type == "SCrate" || type == "MCrate" || type == "LCrate") {

			//cargo resource setup
			if (type == "CargoRack") {
				// Each cargo type adds its own reserve amount through ManagerResources before the
				// crate is listed.
				Manager.GetComponent<ManagerResources> ().updateResourceReserves ("Cargo", cargoRack, gameObject,"add rack cargo on crate add");
			} else if (type == "SCrate") {
				Manager.GetComponent<ManagerResources> ().updateResourceReserves ("Cargo", cargoSmall, gameObject,"add s cargo on crate add");
			} else if (type == "MCrate") {
				Manager.GetComponent<ManagerResources> ().updateResourceReserves ("Cargo", cargoMedium, gameObject,"add m cargo on crate add");
			} else if (type == "LCrate") {
				Manager.GetComponent<ManagerResources> ().updateResourceReserves ("Cargo", cargoLarge, gameObject,"add l cargo on crate add");
			}
			structure[0].crateList.Add (new Vector2 (x,y));

			} else if (type == "HealthPad") {
		structure [0].healthPadList.Add (new Vector2 (x, y));
		} else if (type == "CPU") {
			structure [0].cpuList.Add (new Vector2 (x, y));
		} else if (type == "CPUPanel") {
			structure [0].cpuPanelList.Add (new Vector2 (x, y));
		}else if (type == "Radar") {
			structure [0].radarList.Add (new Vector2 (x, y));
		} else if (type == "WaterCooler") {
			structure [0].waterCoolerList.Add (new Vector2 (x, y));
		}  else if (type == "FloorMarking") {
			structure [0].floorMarkingList.Add (new Vector2 (x, y));
		} else if (type == "HullMarking") {
			structure [0].hullMarkingList.Add (new Vector2 (x, y));
		} else if (type == "HullBrace") {
			structure [0].hullBraceList.Add (new Vector2 (x, y));
			// Hull braces raise maximum structure HP, then add structureHPperBrace to current HP.
			updateStructureMaxHP();
			updateStructureHP (structureHPperBrace);
		} else {
			print (type + " not added to list");
		}

	}

	/// <summary>
	/// Returns the unique number, within structure[structureIndex], of the structure placed on the
	/// tile whose corner vertex is (x, y), or int.MinValue when no structure of that set is placed
	/// there. A structure counts as placed while its first part is in allTilesList; only those
	/// placed since the scene loaded have an entry.
	/// </summary>
	public int findUniqueStructureIndexWithVertices(int structureIndex, float x, float y){
		// Fractional coordinates are truncated, so (3.9, 2.1) reads tile (3, 2).
		int tileX = (int)x;
		int tileY = (int)y;
		int firstPartX = tileX;
		int firstPartY = tileY;
		// A tile with more than one structure part is matched by the coordinates of its first
		// part; a single-part tile is matched as itself.
		if (GetComponent<Tiles> ().tiles [tileX, tileY].structureParts.Count > 1) {
			firstPartX = (int)GetComponent<Tiles> ().tiles [tileX, tileY].structureParts [0].x;
			firstPartY = (int)GetComponent<Tiles> ().tiles [tileX, tileY].structureParts [0].y;
		}
		foreach (Vector2 placed in structure [structureIndex].allTilesList) {
			// The uIDIndex bound check keeps the lookup inside structureUIDList.
			if ((int)placed.x == firstPartX && (int)placed.y == firstPartY && GetComponent<Tiles> ().tiles [tileX, tileY].uIDIndex < structureUIDList.Count) {
				// uIDIndex is read from the queried tile. Since every part shares one uIDIndex,
				// any part leads to the same entry, and that entry must also belong to the
				// requested structure set.
				if (structureUIDList [GetComponent<Tiles> ().tiles [tileX, tileY].uIDIndex].structureIndex == structureIndex) {
					return structureUIDList [GetComponent<Tiles> ().tiles [tileX, tileY].uIDIndex].index;
				}
			}
		}
		return int.MinValue;
	}
}
