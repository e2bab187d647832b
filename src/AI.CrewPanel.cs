/*
 * Keeps one crew member's pooled UI panel in step with that crew member's state: portrait layers,
 * name, skill bars, experience, a localized status line, a manual-control button, and the oxygen,
 * health, morale, energy, food and water bars. updateCrewPanel creates the panel from the
 * PoolingSystem the first time it runs for a living crew member that is not despawned, then
 * rewrites most of the panel on every call; a dead or despawned crew member goes to clearCrewPanel
 * instead. onRenameCrewResetPanel clears the panel, rebuilds it, and only then applies its
 * highlight colors, so the rebuild cannot overwrite them. Every widget is reached by a fixed child
 * index, so this code depends on the CrewPanelInfo prefab keeping its children in this order.
 */
using UnityEngine;

public partial class AI : MonoBehaviour {

	/// <summary>
	/// Writes the current field values into the panel. Only the creation block runs once per panel
	/// instance; every other step is a plain overwrite, so calling this repeatedly is harmless.
	/// </summary>
	void updateCrewPanel(){
		//No need to show panel for cpu controlled raiders
		if(myShip.name == "EnemyShip"){
			// Returns before any creation, update or clearing, so the panel is never touched for
			// this ship.
			return;
		}

		// Both flags must be false for the panel to be shown or updated; otherwise control goes to
		// the clearCrewPanel branch at the end.
		if(!isDead && !isDespawn){
			// The panel is null on the first call for this crew member, so this block runs once
			// for each panel instance that is created.
			if(myCrewPanel == null){
				PoolingSystem PS = PoolingSystem.Instance;
				// The fourth argument is the parent. It is reached through fixed child indexes
				// under crewPanel, so the new panel is placed inside that nested object rather
				// than at the root.
				myCrewPanel = PS.InstantiateAPS("CrewPanelInfo", crewPanel.transform.position, crewPanel.transform.rotation, crewPanel.transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).gameObject );
				// Gives the panel's CrewPanelInfo script a back-reference to this crew member's
				// GameObject.
				myCrewPanel.GetComponent<CrewPanelInfo>().crew = this.gameObject;
				// The container height is recalculated right after the new panel is added; the
				// string is only a caller label.
				Manager.GetComponent<MouseUI>().updateCrewPanelHeight("On creation");

				// The three backgrounds (children 1, 3 and 6) are tinted only at creation, so a
				// later change to menuCrewStatsBackground reaches existing panels only after they
				// are rebuilt.
				myCrewPanel.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = Manager.GetComponent<MouseUI>().menuCrewStatsBackground;
				myCrewPanel.transform.GetChild(3).GetComponent<UnityEngine.UI.Image>().color = Manager.GetComponent<MouseUI>().menuCrewStatsBackground;
				myCrewPanel.transform.GetChild(6).GetComponent<UnityEngine.UI.Image>().color = Manager.GetComponent<MouseUI>().menuCrewStatsBackground;
				// Child 1/7 starts transparent. onRenameCrewResetPanel later turns it white.
				myCrewPanel.transform.GetChild(1).transform.GetChild(7).GetComponent<UnityEngine.UI.Image>().color = Color.clear;
				// The "mcp_" prefix plus the name, for example "mcp_Ada", gives the value that the
				// alphabetical sibling ordering on the next line works from.
				myCrewPanel.name = "mcp_" + aiName;
				// The sibling index is computed only at creation, so a rename does not reorder the
				// panel until it is cleared and rebuilt, as onRenameCrewResetPanel does.
				myCrewPanel.transform.SetSiblingIndex( Manager.GetComponent<ManagerParticles>().assignGameObjectAlphabeticallySortedChildIndex(myCrewPanel));
			}

			//Float Pennel Images
			if(aiTask != "Airlock"){
				// While the task is "Airlock", this whole appearance block is skipped and the
				// portrait keeps whatever it showed last.
				myCrewPanel.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = bodyColorAI;
				
				// Portrait children 0 to 6 under child 1 copy the sprite and tint of the body,
				// head, face, hair, items, upgrade and decoration SpriteRenderers, one layer each.
				// Each sprite is copied first and its color second.
				myCrewPanel.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = Body.GetComponent<SpriteRenderer>().sprite;
				myCrewPanel.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = bodyColorAI;

				myCrewPanel.transform.GetChild(1).transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite = Head.GetComponent<SpriteRenderer>().sprite;
				myCrewPanel.transform.GetChild(1).transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = headColorAI;

				myCrewPanel.transform.GetChild(1).transform.GetChild(2).GetComponent<UnityEngine.UI.Image>().sprite = Face.GetComponent<SpriteRenderer>().sprite;
				myCrewPanel.transform.GetChild(1).transform.GetChild(2).GetComponent<UnityEngine.UI.Image>().color = faceColorAI;

				myCrewPanel.transform.GetChild(1).transform.GetChild(3).GetComponent<UnityEngine.UI.Image>().sprite = Hair.GetComponent<SpriteRenderer>().sprite;
				myCrewPanel.transform.GetChild(1).transform.GetChild(3).GetComponent<UnityEngine.UI.Image>().color = hairColorAI;

				myCrewPanel.transform.GetChild(1).transform.GetChild(4).GetComponent<UnityEngine.UI.Image>().sprite = Items.GetComponent<SpriteRenderer>().sprite;
				myCrewPanel.transform.GetChild(1).transform.GetChild(4).GetComponent<UnityEngine.UI.Image>().color = itemColorAI;

				myCrewPanel.transform.GetChild(1).transform.GetChild(5).GetComponent<UnityEngine.UI.Image>().sprite = Upgrade.GetComponent<SpriteRenderer>().sprite;
				myCrewPanel.transform.GetChild(1).transform.GetChild(5).GetComponent<UnityEngine.UI.Image>().color = upgradeColorAI;

				myCrewPanel.transform.GetChild(1).transform.GetChild(6).GetComponent<UnityEngine.UI.Image>().sprite = Decoration.GetComponent<SpriteRenderer>().sprite;
				myCrewPanel.transform.GetChild(1).transform.GetChild(6).GetComponent<UnityEngine.UI.Image>().color = decorationColorAI;

				// A UI Image with no sprite draws a solid tinted rectangle. Any layer whose copied
				// sprite is null is therefore made fully transparent after the tint was applied
				// above.
				if(myCrewPanel.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite == null){
					myCrewPanel.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = Color.clear;
				}
				if(myCrewPanel.transform.GetChild(1).transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite == null){
					myCrewPanel.transform.GetChild(1).transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = Color.clear;
				}
				if(myCrewPanel.transform.GetChild(1).transform.GetChild(2).GetComponent<UnityEngine.UI.Image>().sprite == null){
					myCrewPanel.transform.GetChild(1).transform.GetChild(2).GetComponent<UnityEngine.UI.Image>().color = Color.clear;
				}
				if(myCrewPanel.transform.GetChild(1).transform.GetChild(3).GetComponent<UnityEngine.UI.Image>().sprite == null){
					myCrewPanel.transform.GetChild(1).transform.GetChild(3).GetComponent<UnityEngine.UI.Image>().color = Color.clear;
				}
				if(myCrewPanel.transform.GetChild(1).transform.GetChild(4).GetComponent<UnityEngine.UI.Image>().sprite == null){
					myCrewPanel.transform.GetChild(1).transform.GetChild(4).GetComponent<UnityEngine.UI.Image>().color = Color.clear;
				}
				if(myCrewPanel.transform.GetChild(1).transform.GetChild(5).GetComponent<UnityEngine.UI.Image>().sprite == null){
					myCrewPanel.transform.GetChild(1).transform.GetChild(5).GetComponent<UnityEngine.UI.Image>().color = Color.clear;
				}
				if(myCrewPanel.transform.GetChild(1).transform.GetChild(6).GetComponent<UnityEngine.UI.Image>().sprite == null){
					myCrewPanel.transform.GetChild(1).transform.GetChild(6).GetComponent<UnityEngine.UI.Image>().color = Color.clear;
				}
			}

			// The name text is refreshed on every call, unlike the GameObject name and sibling
			// order, which are set only at creation.
			myCrewPanel.transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = aiName;

			//CrewStats

			myCrewPanel.transform.GetChild(3).transform.GetChild(0).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = Manager.GetComponent<ManagerMenu>().statsAgilityColor;
			// The inner bar of each skill shows the base value on a scale of 4. For example, a
			// base of 3 fills 3/4 = 0.75. Image.fillAmount is clamped to 0..1, so values above 4
			// show as full.
			myCrewPanel.transform.GetChild(3).transform.GetChild(0).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount = (baseSkillAgility)/4f;

			myCrewPanel.transform.GetChild(3).transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = Manager.GetComponent<ManagerMenu>().statsEnduranceColor;
			myCrewPanel.transform.GetChild(3).transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount = (baseSkillEndurance)/4f;

			myCrewPanel.transform.GetChild(3).transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = Manager.GetComponent<ManagerMenu>().statsEngineeringColor;
			myCrewPanel.transform.GetChild(3).transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount = (baseSkillEngineering)/4f;

			myCrewPanel.transform.GetChild(3).transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = Manager.GetComponent<ManagerMenu>().statsIntelligenceColor;
			myCrewPanel.transform.GetChild(3).transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount = (baseSkillIntelligence)/4f;

			myCrewPanel.transform.GetChild(3).transform.GetChild(4).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = Manager.GetComponent<ManagerMenu>().statsCombatColor;
			myCrewPanel.transform.GetChild(3).transform.GetChild(4).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount = (baseSkillCombat)/4f;

			myCrewPanel.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = Manager.GetComponent<ManagerMenu>().statsAgilityColor;
			// The outer bar of each skill (child 3/N itself) uses getSkillLevelCountPosition, also
			// on a scale of 4. Its inner child is drawn on top, so only the part of the outer fill
			// that reaches past the base fill stays visible. The string passed in selects the
			// skill.
			myCrewPanel.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount = getSkillLevelCountPosition("Agility")/4f;

			myCrewPanel.transform.GetChild(3).transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = Manager.GetComponent<ManagerMenu>().statsEnduranceColor;
			myCrewPanel.transform.GetChild(3).transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().fillAmount = getSkillLevelCountPosition("Endurance")/4f;

			myCrewPanel.transform.GetChild(3).transform.GetChild(2).GetComponent<UnityEngine.UI.Image>().color = Manager.GetComponent<ManagerMenu>().statsEngineeringColor;
			myCrewPanel.transform.GetChild(3).transform.GetChild(2).GetComponent<UnityEngine.UI.Image>().fillAmount = getSkillLevelCountPosition("Engineering")/4f;

			myCrewPanel.transform.GetChild(3).transform.GetChild(3).GetComponent<UnityEngine.UI.Image>().color = Manager.GetComponent<ManagerMenu>().statsIntelligenceColor;
			myCrewPanel.transform.GetChild(3).transform.GetChild(3).GetComponent<UnityEngine.UI.Image>().fillAmount = getSkillLevelCountPosition("Intelligence")/4f;

			myCrewPanel.transform.GetChild(3).transform.GetChild(4).GetComponent<UnityEngine.UI.Image>().color = Manager.GetComponent<ManagerMenu>().statsCombatColor;
			myCrewPanel.transform.GetChild(3).transform.GetChild(4).GetComponent<UnityEngine.UI.Image>().fillAmount = getSkillLevelCountPosition("Combat")/4f;


			//XP
			myCrewPanel.transform.GetChild(4).GetComponent<UnityEngine.UI.Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].experienceBar, 0.4f);
			// The track behind the experience fill, set on the line above, uses the same
			// structure[0] color darkened by adjustColorBrightness with 0.4, so the track and the
			// fill share a hue. The fill is experience divided by its maximum in float arithmetic,
			// so 30 of 120 gives 0.25. A zero maximum gives Infinity or NaN instead of throwing.
			myCrewPanel.transform.GetChild(4).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = TileMap.GetComponent<Structures>().structure[0].experienceBar;
			myCrewPanel.transform.GetChild(4).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount = (float)aiExperience / (float)aiExperienceMax;

			//Status
			//Airlock - LeavingShip - ReturnToShip - HeadingToVocation - WorkingVocation - HeadingToFood - HeadingToHealthPad - HeadingToBed - HeadingToFire - HeadingToDirt - HeadingToJob - Working - HeadingToTrash - Idle - 

			//role 
			if(aiTask == "Airlock"){
				// Every status string is looked up in languageList by a fixed index, so the
				// displayed text depends on the order of that list. An aiTask value that matches
				// none of these branches leaves the previous status text in place.
				myCrewPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().languageList[643];
			}else if(aiTask == "LeavingShip"){
				myCrewPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().languageList[644];
			}else if(aiTask == "ReturnToShip"){
				myCrewPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().languageList[645];
			}else if(aiTask == "HeadingToVocation" || aiTask == "WorkingVocation"){
				// This is the fallback for a vocation type with no mapping: a type "X" shows as
				// "Error X" after the heading or working prefix.
				string fullVocationName = ("Error " + myVocationType);

				if(myVocationType == "NavigationConsole"){fullVocationName = Manager.GetComponent<ManagerOptions>().languageList[668];
				}else if(myVocationType == "RadarConsole"){fullVocationName = Manager.GetComponent<ManagerOptions>().languageList[669];
				}else if(myVocationType == "TargetingConsole"){fullVocationName = Manager.GetComponent<ManagerOptions>().languageList[670];
				}else if(myVocationType == "ShieldConsole"){fullVocationName = Manager.GetComponent<ManagerOptions>().languageList[671];
				}else if(myVocationType == "ArmorConsole"){fullVocationName = Manager.GetComponent<ManagerOptions>().languageList[672];
				}else if(myVocationType == "MiningConsole"){fullVocationName = Manager.GetComponent<ManagerOptions>().languageList[687];
				}else if(myVocationType == "CommunicationsConsole"){fullVocationName = Manager.GetComponent<ManagerOptions>().languageList[673];
				}else if(myVocationType == "HeatConsole"){fullVocationName = Manager.GetComponent<ManagerOptions>().languageList[674];
				}else if(myVocationType == "ResearchConsole"){fullVocationName = Manager.GetComponent<ManagerOptions>().languageList[686];
				}else if(myVocationType == "CaptainsChair"){fullVocationName = Manager.GetComponent<ManagerOptions>().languageList[667];

				}else if(myVocationType == "MiniEngine" || myVocationType == "SEngine" || myVocationType == "MEngine" || myVocationType == "LEngine"){fullVocationName = Manager.GetComponent<ManagerOptions>().languageList[677];
				}else if(myVocationType == "SPlant"     || myVocationType == "MPlant"  || myVocationType == "LPlant" ){fullVocationName = Manager.GetComponent<ManagerOptions>().languageList[678];
				}

				// The prefix is joined to the vocation name with one space. For a
				// NavigationConsole, heading there shows entry 646, a space, and then entry 668.
				if(aiTask == "HeadingToVocation"){myCrewPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = (Manager.GetComponent<ManagerOptions>().languageList[646] + " "  + fullVocationName);
				}else if(aiTask == "WorkingVocation"){myCrewPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = (Manager.GetComponent<ManagerOptions>().languageList[647] + " " + fullVocationName);
				}

			}else if(aiTask == "HeadingToFood"){
					// From here on, each remaining task maps to exactly one language entry, except
					// "Working" and "Idle", which are split further below.
					myCrewPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().languageList[648];
			}else if(aiTask == "HeadingToEat"){
				myCrewPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().languageList[649];
			}else if(aiTask == "Eating"){
				myCrewPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().languageList[650];
			}else if(aiTask == "HeadingToWater"){
				myCrewPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().languageList[651];

			}else if(aiTask == "Drinking"){
				myCrewPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().languageList[652];

			}else if(aiTask == "HeadingToHealthPad"){
				myCrewPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().languageList[653];
			}else if(aiTask == "Healing"){
				myCrewPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().languageList[654];
			}else if(aiTask == "HeadingToBed"){
				myCrewPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().languageList[655];
			}else if(aiTask == "Sleeping"){
				myCrewPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().languageList[656];
			}else if(aiTask == "HeadingToFire"){
				myCrewPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().languageList[657];
			}else if(aiTask == "FireFighting"){
				myCrewPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().languageList[658];
			}else if(aiTask == "HeadingToDirt"){
				myCrewPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().languageList[659];
			}else if(aiTask == "CleaningDirt"){
				myCrewPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().languageList[660];
			}else if(aiTask == "HeadingToJob"){
				myCrewPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().languageList[661];
			}else if(aiTask == "Working"){
				// jobIsRepair selects between two wordings for the same "Working" task: entry 663
				// for a repair and 662 otherwise.
				if(jobIsRepair){
					myCrewPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().languageList[663];
				}else{
					myCrewPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().languageList[662];
				}
			}else if(aiTask == "HeadingToTrash"){
				myCrewPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().languageList[664];
			}else if(aiTask == "DumpingTrash"){
				myCrewPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().languageList[665];
			}else if(aiTask == "Idle"){
				
				// For an idle crew member under manual control, standing still or walking randomly
				// shows entry 676, and any other movement shows 675. A crew member that is not
				// under manual control shows 666 whatever its movement.
				if(isManual){
					if(!isMoving || walkingRandom){
						myCrewPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().languageList[676];
					}else{
						myCrewPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().languageList[675];
					}

				}else{
					myCrewPanel.transform.GetChild(5).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Manager.GetComponent<ManagerOptions>().languageList[666];
				}
			}

			//Button
			if(isManual){
				// The button under child 5/1 is visible and clickable only under manual control.
				// Setting raycastTarget to false makes the transparent image ignore pointer
				// clicks, so a hidden button cannot be pressed.
				myCrewPanel.transform.GetChild(5).transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = Manager.GetComponent<MouseUI>().menuCrewStatsBackground;
				myCrewPanel.transform.GetChild(5).transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
			}else{
				myCrewPanel.transform.GetChild(5).transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = Color.clear;
				myCrewPanel.transform.GetChild(5).transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().raycastTarget = false;
			}

			// The oxygen bar follows the same pattern as the experience bar: a darkened track on
			// child 6, and a full-color fill on its child equal to oxygen divided by its maximum.
			myCrewPanel.transform.GetChild(6).GetComponent<UnityEngine.UI.Image>().color = adjustColorBrightness(TileMap.GetComponent<Structures>().structure[0].oxygenBar, 0.4f);
			myCrewPanel.transform.GetChild(6).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = TileMap.GetComponent<Structures>().structure[0].oxygenBar;
			myCrewPanel.transform.GetChild(6).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount = (float)aiOxygen / (float)aiOxygenMax;

			// The children of child 7 are bars without a darkened track. In order they show
			// health, morale, energy, food and water, each as its current value divided by its
			// maximum, with colors taken from structure[0].
			myCrewPanel.transform.GetChild(7).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = TileMap.GetComponent<Structures>().structure[0].healthBar;
			myCrewPanel.transform.GetChild(7).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount = (float)aiHealth / (float)aiHealthMax;

			myCrewPanel.transform.GetChild(7).transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = TileMap.GetComponent<Structures>().structure[0].moraleBar;
			myCrewPanel.transform.GetChild(7).transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().fillAmount = (float)aiMoral / (float)aiMoralMax;

			myCrewPanel.transform.GetChild(7).transform.GetChild(2).GetComponent<UnityEngine.UI.Image>().color = TileMap.GetComponent<Structures>().structure[0].energyBar;
			myCrewPanel.transform.GetChild(7).transform.GetChild(2).GetComponent<UnityEngine.UI.Image>().fillAmount = (float)aiEnergy / (float)aiEnergyMax;

			myCrewPanel.transform.GetChild(7).transform.GetChild(3).GetComponent<UnityEngine.UI.Image>().color = TileMap.GetComponent<Structures>().structure[0].structurePlantColor;
			myCrewPanel.transform.GetChild(7).transform.GetChild(3).GetComponent<UnityEngine.UI.Image>().fillAmount = (float)aiFood / (float)aiFoodMax;

			myCrewPanel.transform.GetChild(7).transform.GetChild(4).GetComponent<UnityEngine.UI.Image>().color = TileMap.GetComponent<Structures>().structure[0].structureWaterCoolerModeColor;
			myCrewPanel.transform.GetChild(7).transform.GetChild(4).GetComponent<UnityEngine.UI.Image>().fillAmount = (float)aiWater / (float)aiWaterMax;

		}else{
			// Reached when the crew member is dead or despawned. The string is only a label naming
			// the caller.
			clearCrewPanel("update crew panel");
		}
	}

	/// <summary>
	/// A rename changes aiName, but the GameObject name and sibling index are set only at creation.
	/// Clearing and rebuilding the panel applies the new name to both.
	/// </summary>
	public void onRenameCrewResetPanel(){
		clearCrewPanel("onRenameCrewResetPanel");
		updateCrewPanel();
		// The rebuild can leave no panel, for example when the crew member is dead or despawned or
		// the ship is named "EnemyShip", so the highlight is applied only if a panel exists.
		if(myCrewPanel != null){
			// The highlight color comes from the MouseUI on detectionPanel, not from Manager. It
			// replaces the name background after the rebuild, so the update cannot overwrite it.
			myCrewPanel.transform.GetChild(2).GetComponent<UnityEngine.UI.Image>().color = detectionPanel.GetComponent<MouseUI>().selectionMenuHighlight;
			// Turns on the portrait overlay that creation left transparent.
			myCrewPanel.transform.GetChild(1).transform.GetChild(7).GetComponent<UnityEngine.UI.Image>().color = UnityEngine.Color.white;
		}
	}
}
