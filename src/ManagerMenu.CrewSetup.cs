/*
 * Rolls a random gender, name, skill spread and look for each of four setup crew slots and stores
 * them in numbered fields. applyNewDataToActiveCrew later copies one slot onto the matching crew
 * member's AI. createNameShipButton places a pooled ship-rename field in the right-hand main menu,
 * tinted through setInputFieldChildColors. renameShipName runs when that field is pressed and
 * records the field as the active ship input. The random roll must run before
 * applyNewDataToActiveCrew, or the crew receive whatever the fields already hold.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public partial class ManagerMenu : MonoBehaviour, IPointerDownHandler {

	/// <summary>
	/// Fills all four slots with the same steps. The slot-1 block and the three blocks after it
	/// differ only in their field suffix, so any change to one has to be copied to the rest.
	/// </summary>
	void randomizeSetupCrewData(){
		//Crew 1

		setupCrewGender1 = UnityEngine.Random.Range(0,2);
		if(setupCrewGender1 == 1){
			setupCrewName1 = Manager.GetComponent<ManagerOptions>().namesMaleList[UnityEngine.Random.Range(0,Manager.GetComponent<ManagerOptions>().namesMaleList.Count-1)];
		}else{
			setupCrewName1 = Manager.GetComponent<ManagerOptions>().namesFemaleList[UnityEngine.Random.Range(0,Manager.GetComponent<ManagerOptions>().namesFemaleList.Count-1)];
		}
		// Every skill starts at 1 before the random points are added, so the points come on top of
		// this base.
		setupCrewSkillAgility1 = 1;
		setupCrewSkillEndurance1 = 1;
		setupCrewSkillEngineering1 = 1;
		setupCrewSkillIntelligence1 = 1;
		setupCrewSkillCombat1 = 1;
		// A point is spent only when the chosen skill is still below 3, so each of the five skills
		// can rise by at most two. The loop ends only after every point is placed, which needs
		// skillPointsToDistribute to be at most 10. For example, with 4 points, drawing a skill
		// already at 3 uses no point and the loop draws again.
		int tempSkillPointsLeft = skillPointsToDistribute;
		while(tempSkillPointsLeft>0){
			int skillToModify = UnityEngine.Random.Range(0,5);
			if(skillToModify == 0 && setupCrewSkillAgility1<3){
				setupCrewSkillAgility1 += 1;
				tempSkillPointsLeft -= 1;
			}else if(skillToModify == 1 && setupCrewSkillEndurance1<3){
				setupCrewSkillEndurance1 += 1;
				tempSkillPointsLeft -= 1;
			}else if(skillToModify == 2 && setupCrewSkillEngineering1<3){
				setupCrewSkillEngineering1 += 1;
				tempSkillPointsLeft -= 1;
			}else if(skillToModify == 3 && setupCrewSkillIntelligence1<3){
				setupCrewSkillIntelligence1 += 1;
				tempSkillPointsLeft -= 1;
			}else if(skillToModify == 4 && setupCrewSkillCombat1<3){
				setupCrewSkillCombat1 += 1;
				tempSkillPointsLeft -= 1;
			}
		}
		//SetupCrewAppearanceRandom
		setupCrewColorHair1 = TileMap.GetComponent<Crew>().returnRandomHairColor();
		setupCrewColorHead1 = TileMap.GetComponent<Crew>().returnRandomHeadColor();
		// The upper bounds are excluded, so hair and head types fall in 1..31, body type in 2..31
		// and face type in 17..24.
		setupCrewHairType1 = UnityEngine.Random.Range(1,32);
		setupCrewHeadType1 = UnityEngine.Random.Range(1,32);
		setupCrewBodyType1 = UnityEngine.Random.Range(2,32);
		setupCrewFaceType1 = UnityEngine.Random.Range(17,25);

		//Crew 2
		setupCrewGender2 = UnityEngine.Random.Range(0,2);
		if(setupCrewGender2 == 1){
			setupCrewName2 = Manager.GetComponent<ManagerOptions>().namesMaleList[UnityEngine.Random.Range(0,Manager.GetComponent<ManagerOptions>().namesMaleList.Count-1)];
		}else{
			setupCrewName2 = Manager.GetComponent<ManagerOptions>().namesFemaleList[UnityEngine.Random.Range(0,Manager.GetComponent<ManagerOptions>().namesFemaleList.Count-1)];
		}
		setupCrewSkillAgility2 = 1;
		setupCrewSkillEndurance2 = 1;
		setupCrewSkillEngineering2 = 1;
		setupCrewSkillIntelligence2 = 1;
		setupCrewSkillCombat2 = 1;
		// The counter is reset for each slot. Without the reset, slot 2 would start from the 0
		// left by slot 1 and get no extra points.
		tempSkillPointsLeft = skillPointsToDistribute;
		while(tempSkillPointsLeft>0){
			int skillToModify = UnityEngine.Random.Range(0,5);
			if(skillToModify == 0 && setupCrewSkillAgility2<3){
				setupCrewSkillAgility2 += 1;
				tempSkillPointsLeft -= 1;
			}else if(skillToModify == 1 && setupCrewSkillEndurance2<3){
				setupCrewSkillEndurance2 += 1;
				tempSkillPointsLeft -= 1;
			}else if(skillToModify == 2 && setupCrewSkillEngineering2<3){
				setupCrewSkillEngineering2 += 1;
				tempSkillPointsLeft -= 1;
			}else if(skillToModify == 3 && setupCrewSkillIntelligence2<3){
				setupCrewSkillIntelligence2 += 1;
				tempSkillPointsLeft -= 1;
			}else if(skillToModify == 4 && setupCrewSkillCombat2<3){
				setupCrewSkillCombat2 += 1;
				tempSkillPointsLeft -= 1;
			}
		}
		//SetupCrewAppearanceRandom
		setupCrewColorHair2 = TileMap.GetComponent<Crew>().returnRandomHairColor();
		setupCrewColorHead2 = TileMap.GetComponent<Crew>().returnRandomHeadColor();
		setupCrewHairType2 = UnityEngine.Random.Range(1,32);
		setupCrewHeadType2 = UnityEngine.Random.Range(1,32);
		setupCrewBodyType2 = UnityEngine.Random.Range(2,32);
		setupCrewFaceType2 = UnityEngine.Random.Range(17,25);
		//Crew 3
		setupCrewGender3 = UnityEngine.Random.Range(0,2);
		if(setupCrewGender3 == 1){
			setupCrewName3 = Manager.GetComponent<ManagerOptions>().namesMaleList[UnityEngine.Random.Range(0,Manager.GetComponent<ManagerOptions>().namesMaleList.Count-1)];
		}else{
			setupCrewName3 = Manager.GetComponent<ManagerOptions>().namesFemaleList[UnityEngine.Random.Range(0,Manager.GetComponent<ManagerOptions>().namesFemaleList.Count-1)];
		}
		setupCrewSkillAgility3 = 1;
		setupCrewSkillEndurance3 = 1;
		setupCrewSkillEngineering3 = 1;
		setupCrewSkillIntelligence3 = 1;
		setupCrewSkillCombat3 = 1;
		tempSkillPointsLeft = skillPointsToDistribute;
		while(tempSkillPointsLeft>0){
			int skillToModify = UnityEngine.Random.Range(0,5);
			if(skillToModify == 0 && setupCrewSkillAgility3<3){
				setupCrewSkillAgility3 += 1;
				tempSkillPointsLeft -= 1;
			}else if(skillToModify == 1 && setupCrewSkillEndurance3<3){
				setupCrewSkillEndurance3 += 1;
				tempSkillPointsLeft -= 1;
			}else if(skillToModify == 2 && setupCrewSkillEngineering3<3){
				setupCrewSkillEngineering3 += 1;
				tempSkillPointsLeft -= 1;
			}else if(skillToModify == 3 && setupCrewSkillIntelligence3<3){
				setupCrewSkillIntelligence3 += 1;
				tempSkillPointsLeft -= 1;
			}else if(skillToModify == 4 && setupCrewSkillCombat3<3){
				setupCrewSkillCombat3 += 1;
				tempSkillPointsLeft -= 1;
			}
		}
		//SetupCrewAppearanceRandom
		setupCrewColorHair3 = TileMap.GetComponent<Crew>().returnRandomHairColor();
		setupCrewColorHead3 = TileMap.GetComponent<Crew>().returnRandomHeadColor();
		setupCrewHairType3 = UnityEngine.Random.Range(1,32);
		setupCrewHeadType3 = UnityEngine.Random.Range(1,32);
		setupCrewBodyType3 = UnityEngine.Random.Range(2,32);
		setupCrewFaceType3 = UnityEngine.Random.Range(17,25);

		//Crew 4
		setupCrewGender4 = UnityEngine.Random.Range(0,2);
		if(setupCrewGender4 == 1){
			setupCrewName4 = Manager.GetComponent<ManagerOptions>().namesMaleList[UnityEngine.Random.Range(0,Manager.GetComponent<ManagerOptions>().namesMaleList.Count-1)];
		}else{
			setupCrewName4 = Manager.GetComponent<ManagerOptions>().namesFemaleList[UnityEngine.Random.Range(0,Manager.GetComponent<ManagerOptions>().namesFemaleList.Count-1)];
		}
		setupCrewSkillAgility4 = 1;
		setupCrewSkillEndurance4 = 1;
		setupCrewSkillEngineering4 = 1;
		setupCrewSkillIntelligence4 = 1;
		setupCrewSkillCombat4 = 1;
		tempSkillPointsLeft = skillPointsToDistribute;
		while(tempSkillPointsLeft>0){
			int skillToModify = UnityEngine.Random.Range(0,5);
			if(skillToModify == 0 && setupCrewSkillAgility4<3){
				setupCrewSkillAgility4 += 1;
				tempSkillPointsLeft -= 1;
			}else if(skillToModify == 1 && setupCrewSkillEndurance4<3){
				setupCrewSkillEndurance4 += 1;
				tempSkillPointsLeft -= 1;
			}else if(skillToModify == 2 && setupCrewSkillEngineering4<3){
				setupCrewSkillEngineering4 += 1;
				tempSkillPointsLeft -= 1;
			}else if(skillToModify == 3 && setupCrewSkillIntelligence4<3){
				setupCrewSkillIntelligence4 += 1;
				tempSkillPointsLeft -= 1;
			}else if(skillToModify == 4 && setupCrewSkillCombat4<3){
				setupCrewSkillCombat4 += 1;
				tempSkillPointsLeft -= 1;
			}
		}
		//SetupCrewAppearanceRandom
		setupCrewColorHair4 = TileMap.GetComponent<Crew>().returnRandomHairColor();
		setupCrewColorHead4 = TileMap.GetComponent<Crew>().returnRandomHeadColor();
		setupCrewHairType4 = UnityEngine.Random.Range(1,32);
		setupCrewHeadType4 = UnityEngine.Random.Range(1,32);
		setupCrewBodyType4 = UnityEngine.Random.Range(2,32);
		setupCrewFaceType4 = UnityEngine.Random.Range(17,25);
	}

	/// <summary>
	/// The field comes from the PoolingSystem instance, is parented to mainMenuRight and takes its
	/// position and rotation. It is renamed to ButtonRenameShip and given defaultColor.
	/// </summary>
	void createNameShipButton(){
		PoolingSystem pool = PoolingSystem.Instance;
		GameObject newObject = pool.InstantiateAPS("MainMenuRenameShip", mainMenuRight.transform.position, mainMenuRight.transform.rotation, mainMenuRight);
		newObject.name = "ButtonRenameShip";
		newObject.GetComponent<Image>().color = defaultColor;
		// A name typed earlier is shown again. If none has been stored yet, languageList entry 807
		// is shown instead.
		if(renameShipString!=null){
			newObject.transform.GetChild(0).GetComponent<InputField>().text = renameShipString;
		}else{
			newObject.transform.GetChild(0).GetComponent<InputField>().text = Manager.GetComponent<ManagerOptions>().languageList[807];
		}
		// The InputField sits on child 0 of the pooled object. That child's image is set to white
		// here, and its colour states are set separately below.
		newObject.transform.GetChild(0).GetComponent<Image>().color = Color.white;
		setInputFieldChildColors(newObject);
	}

	/// <summary>
	/// Stores this component's own gameObject as mainInputFieldShip on the Manager's ManagerMenu.
	/// That means the method expects to be attached to the InputField object itself, not to the
	/// menu manager.
	/// </summary>
	public void renameShipName(){
		print("mouse down on new ship rename");
		Manager.GetComponent<ManagerMenu>().mainInputFieldShip = gameObject;
		// While the field is being edited, the placeholder text is swapped to languageList entry
		// 809.
		gameObject.GetComponent<InputField>().placeholder.GetComponent<Text>().text = Manager.GetComponent<ManagerOptions>().languageList[809];
		// Clears the static keyboard-camera flag so keys typed into the field are not also read as
		// camera input. Nothing here sets the flag back.
		ManagerCamera.canKeyboardCamera = false;
	}

	/// <summary>
	/// Only writes a log line; it changes no state.
	/// </summary>
	public void renameCrewName(){
		print("mouse down on new crew rename");
	}

	/// <summary>
	/// Slot i+1 maps to crewList index i. Any i outside 0..3 does nothing.
	/// </summary>
	void applyNewDataToActiveCrew(int i){
		if(i == 0){
			// Each skill is passed minus one, so the stored range 1..3 reaches the AI as 0..2. The
			// face type rolled for the slot is not among the arguments.
			TileMap.GetComponent<Crew>().crewList[i].GetComponent<AI>().manuallySetupCharacterCosmeticsAndSkills(setupCrewSkillAgility1-1, setupCrewSkillEndurance1-1, setupCrewSkillEngineering1-1, setupCrewSkillIntelligence1-1, setupCrewSkillCombat1-1, setupCrewGender1, setupCrewColorHair1, setupCrewColorHead1, setupCrewHairType1, setupCrewHeadType1, setupCrewBodyType1, setupCrewName1);
		}else if(i == 1){
			TileMap.GetComponent<Crew>().crewList[i].GetComponent<AI>().manuallySetupCharacterCosmeticsAndSkills(setupCrewSkillAgility2-1, setupCrewSkillEndurance2-1, setupCrewSkillEngineering2-1, setupCrewSkillIntelligence2-1, setupCrewSkillCombat2-1, setupCrewGender2, setupCrewColorHair2, setupCrewColorHead2, setupCrewHairType2, setupCrewHeadType2, setupCrewBodyType2, setupCrewName2);
		}else if(i == 2){
			TileMap.GetComponent<Crew>().crewList[i].GetComponent<AI>().manuallySetupCharacterCosmeticsAndSkills(setupCrewSkillAgility3-1, setupCrewSkillEndurance3-1, setupCrewSkillEngineering3-1, setupCrewSkillIntelligence3-1, setupCrewSkillCombat3-1, setupCrewGender3, setupCrewColorHair3, setupCrewColorHead3, setupCrewHairType3, setupCrewHeadType3, setupCrewBodyType3, setupCrewName3);
		}else if(i == 3){
			TileMap.GetComponent<Crew>().crewList[i].GetComponent<AI>().manuallySetupCharacterCosmeticsAndSkills(setupCrewSkillAgility4-1, setupCrewSkillEndurance4-1, setupCrewSkillEngineering4-1, setupCrewSkillIntelligence4-1, setupCrewSkillCombat4-1, setupCrewGender4, setupCrewColorHair4, setupCrewColorHead4, setupCrewHairType4, setupCrewHeadType4, setupCrewBodyType4, setupCrewName4);
		}
	}

	/// <summary>
	/// Expects the InputField on child 0, the same layout createNameShipButton uses.
	/// </summary>
	private void setInputFieldChildColors(GameObject field){
		InputField inputField = field.transform.GetChild(0).GetComponent<InputField>();
		// ColorBlock is a struct, so the code edits a copy and assigns it back; changing
		// inputField.colors.normalColor directly would not compile. Setting normal, highlighted
		// and pressed to defaultColor keeps the field's tint the same on hover and click.
		ColorBlock colors = inputField.colors;
		colors.normalColor = defaultColor;
		colors.highlightedColor = defaultColor;
		colors.pressedColor = defaultColor;
		inputField.colors = colors;
	}
}
