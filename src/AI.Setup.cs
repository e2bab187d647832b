/*
 * Resets a pooled crew character and gives it stats, looks and a name. setupCharacter binds the
 * character to a ship and sets its physics layer from the ship name. It then clears the state
 * flags, spreads a random number of skill points and maps them through the skill tables. From
 * those it derives the max stats and finally randomises the cosmetics.
 * manuallySetupCharacterCosmeticsAndSkills does the same stat derivation from given table indices
 * and cosmetics instead of random ones. getSkillLevelCountPosition turns a skill value back into
 * its level, which setMaxSpeed uses to restore movement speed.
 */
using UnityEngine;
using Pathfinding;
using Pathfinding.RVO;
using Random = UnityEngine.Random;

public partial class AI : MonoBehaviour 
{
	/// <summary>
	/// Reinitialises this character for myShipSpawn, so every field it sets overwrites whatever the
	/// previous occupant left behind.
	/// </summary>
	public void setupCharacter(GameObject myShipSpawn)
	{    
        isDespawn = false;
        transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
        myShip = myShipSpawn;

		// This reads isDead and inSpace before they are cleared further down, so it sees the
		// previous occupant's state and moves the object and all children, inactive ones included,
		// to layer 0.
		if (isDead && inSpace)
        {
			gameObject.layer = 0;
			foreach (Transform child in  gameObject.GetComponentsInChildren<Transform>(true)){
				child.GetComponent<Transform>().gameObject.layer = 0;
			}
        } 
        // Ship name picks the layer: TileMap gives 11 and EnemyShip gives 18. For any other name
        // the layer set earlier stays.
        if (myShip.name == "TileMap")
        {
            gameObject.layer = 11;
			foreach (Transform child in  gameObject.GetComponentsInChildren<Transform>(true)){
				child.GetComponent<Transform>().gameObject.layer = 11;
			}
        } 
        else if (myShip.name == "EnemyShip")
		{
			gameObject.layer = 18;
			foreach (Transform child in  gameObject.GetComponentsInChildren<Transform>(true)){
				child.GetComponent<Transform>().gameObject.layer = 18;
			}
        }
         
		isWorking = false;
		isCleaning = false;
		inSpace = false;
		isDead = false;
		isBeingWorked = false;
		isManual = false;
		recentlyCreatedNotification = false;
		itemGameobject = null;
		myTrashJob = null;
		moveDirection = "Right";
		gameObject.GetComponent<RVOController>().enabled = true;
		particle1 = "Empty";
		particle2 = "Empty";
		clearBed();
		myVocationType = string.Empty;
		countAirlock = 0;
		countSleep = 0;
		recentlyCreatedNotification = false;
		// For example, a ship with size_y 100 gives (100 + 200) * 0.1 = 30.
		heightMod = (myShip.GetComponent<Tiles>().size_y + 200) * 0.1f;

		//Pick a rand amount of skills and add as a point
		int counterAgility = 0;
		int counterEndurance = 0;
		int counterEngineering = 0;
		int counterIntelligence = 0;
		int counterCombat = 0;
		//Difficulty maxSkillBonus
		int skillPointsToDistribute = Manager.GetComponent<ManagerMenu>().skillPointsToDistribute;
		// Each pass draws one of five skills and places a point only if that skill holds fewer
		// than 2; otherwise it draws again. The loop ends only once every point is placed, and at
		// most 10 points fit in total. For example, 3 points might end as agility 2, combat 1.
		while (skillPointsToDistribute > 0)
		{
			int rnd = UnityEngine.Random.Range(0,5);
			if (rnd == 0 && counterAgility < 2)
			{
				counterAgility++;
				skillPointsToDistribute--;
			}
			else if (rnd == 1 && counterEndurance < 2)
			{
				counterEndurance++;
				skillPointsToDistribute--;
			}
			else if (rnd == 2 && counterEngineering < 2)
			{
				counterEngineering++;
				skillPointsToDistribute--;
			}
			else if (rnd == 3 && counterIntelligence < 2)
			{
				counterIntelligence++;
				skillPointsToDistribute--;
			}
			else if (rnd == 4 && counterCombat < 2)
			{
				counterCombat++;
				skillPointsToDistribute--;
			}
		}

		//Apply skills
		aiSkillEngineering = engineeringSkills[counterEngineering];
		aiSkillAgility = agilitySkills[counterAgility];
		// Agility's table value doubles as the RVO movement speed.
		GetComponent<RVOController>().maxSpeed = aiSkillAgility;
		aiSkillEndurance = enduranceSkills[counterEndurance];
		aiSkillIntelligence = intelligenceSkills[counterIntelligence];
		aiSkillCombat = combatSkills[counterCombat];
        
        //Set skill level counters and add to the main skill count
        baseSkillEngineering = counterEngineering + 1;
        baseSkillEndurance = counterEndurance + 1;
        baseSkillAgility = counterAgility + 1;
        baseSkillIntelligence = counterIntelligence + 1;
        baseSkillCombat = counterCombat + 1;

		//Add skills to Utility states
		aiEnergyMax = energyBase + aiSkillEndurance;
		updateEnergy(aiEnergyMax);
		aiFoodMax = foodBase + aiSkillEndurance;
		updateFood(aiFoodMax);
		aiWaterMax = waterBase + aiSkillEndurance;
		updateWater(aiWaterMax);
		aiHealthMax = healthBase + aiSkillEndurance;
		aiHealth = aiHealthMax;
		// Oxygen is refilled to its current max here; the manual setup below leaves oxygen as it
		// is.
		aiOxygen = aiOxygenMax;
		aiMoralMax = moralBase + aiSkillIntelligence;
		aiMoral = aiMoralMax;
		aiExperience = 0;
		aiExperienceMax = levelRequirement;
		foodRequirement = myShip.GetComponent<Crew>().returnFoodRequirement();
		waterRequirement = myShip.GetComponent<Crew>().returnWaterRequirement();

		//Choose the cosmetic details of the character
		aiGender = Random.Range(0,2);
		itemColorAI = Color.white;
		upgradeColorAI = Color.white;
		decorationColorAI = Color.white;
        ventRotation = Random.Range(30.1f, 105);//pick random vent rotation
        ventSpeed = Random.Range(0.75f, 1.25f);//pick random vent speed
        hairColorAI = myShip.GetComponent<Crew>().returnRandomHairColor(); 
		headColorAI = myShip.GetComponent<Crew>().returnRandomHeadColor();
		faceColorAI = Color.black;

        //Set sprites to the default until specified
		int spriteStart = 1;
		int spriteEnd = 32;
		Items.GetComponent<SpriteRenderer>().sprite = itemSprites[0];
		Upgrade.GetComponent<SpriteRenderer>().sprite = itemSprites[0];
		Decoration.GetComponent<SpriteRenderer>().sprite = itemSprites[0];

		//Set face before head/body/hair
		updateFace();

		// Again the upper bound is excluded: hair and head fall in 1 to 31, and body in 2 to 31.
		hairType = Random.Range(spriteStart, spriteEnd);
		headType = Random.Range(spriteStart, spriteEnd);
		bodyType = Random.Range(spriteStart + 1, spriteEnd);//no wall
		
		//Name type based on gender
		if (aiGender == 1) {
			aiName = Manager.GetComponent<ManagerOptions>().namesMaleList[Random.Range(0, Manager.GetComponent<ManagerOptions>().namesMaleList.Count)];
		} else {
			aiName = Manager.GetComponent<ManagerOptions>().namesFemaleList[Random.Range(0, Manager.GetComponent<ManagerOptions>().namesFemaleList.Count)];
		}
		updateHealth(0, false, false);
		updateMoral(0);
		updateOxygen(0);

        //Run face update, in case oxygen levels are low from the previous player
        runFaceUpdate();

		// Pathfinding height is 15 on ships and 0 on the TileMap.
		pathfindingHeight = 15;
		if (myShip.name == "TileMap") {
			pathfindingHeight = 0;
		}
		gameObject.GetComponent<RVOController>().enabled = true;
        activateChecks();
        updateSelectionIconColors();
	}

	/// <summary>
	/// Skill arguments are table indices, not levels: passing 2 yields level 3. Unlike
	/// setupCharacter, this leaves myShip, layers, state flags and oxygen untouched.
	/// </summary>
	public void manuallySetupCharacterCosmeticsAndSkills(int skillAgility,int skillEndurance,int skillEngineering,int skillIntelligence,int skillCombat,int newGender,Color hairColor,Color headColor,int newHairType,int newHeadType,int newBodyType,string newName)
    {        
        transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
        isDespawn = false;

		//Skills
		aiSkillEngineering = engineeringSkills[skillEngineering];
		aiSkillAgility = agilitySkills[skillAgility];
		GetComponent<RVOController>().maxSpeed = aiSkillAgility;
		aiSkillEndurance = enduranceSkills[skillEndurance];
		aiSkillIntelligence = intelligenceSkills[skillIntelligence];
		aiSkillCombat = combatSkills[skillCombat];
        
        //Set skill level counters and add to the main skill count
        baseSkillEngineering = skillEngineering + 1;
        baseSkillEndurance = skillEndurance + 1;
        baseSkillAgility = skillAgility + 1;
        baseSkillIntelligence = skillIntelligence + 1;
        baseSkillCombat = skillCombat + 1;

		//Add skills to Utility states
		aiEnergyMax = energyBase + aiSkillEndurance;
		updateEnergy(aiEnergyMax);
		aiFoodMax = foodBase + aiSkillEndurance;
		updateFood(aiFoodMax);
		aiWaterMax = waterBase + aiSkillEndurance;
		updateWater(aiWaterMax);
		aiHealthMax = healthBase + aiSkillEndurance;
		aiHealth = aiHealthMax;
		aiMoralMax = moralBase + aiSkillIntelligence;
		aiMoral = aiMoralMax;
		aiExperience = 0;
		aiExperienceMax = levelRequirement;
		
		//Character cosmetics
		aiGender = newGender;
		hairColorAI = hairColor;
		headColorAI = headColor;
		faceColorAI = Color.black;
		updateFace();

        //Set cosmetic sprite types
		hairType = newHairType;
		headType = newHeadType;
		bodyType = newBodyType;
		aiName = newName;

		//Update Crew
		updateHealth(0, false, false);
		updateOxygen(0);
		updateMoral(0);
		updateCrewSpriteColors();
		updateCrewDefaults();
		updateCharacterTexture();
		recentlyCreatedNotification = false;
		updateSelectionIconColors();
	}

	/// <summary>
	/// Searches table positions 0 to 3 for the skill's current value and returns position + 1. It
	/// returns 0 for an unknown type or a value found in none of those positions. If a table holds
	/// the same value twice, the first position wins.
	/// </summary>
	public int getSkillLevelCountPosition(string type) {
		for (int i = 0; i <= 3; i++) {
			if (type == "Agility" && agilitySkills[i] == aiSkillAgility ||
			    type == "Engineering" && engineeringSkills[i] == aiSkillEngineering ||
			    type == "Endurance" && enduranceSkills[i] == aiSkillEndurance ||
			    type == "Intelligence" && intelligenceSkills[i] == aiSkillIntelligence ||
			    type == "Combat" && combatSkills[i] == aiSkillCombat)
            {
				return i + 1;
            }
		}
		return 0;
	}

	public void setMaxSpeed()
	{
		// Turns the level back into its table index, so the current agility must match one of the
		// table's first four entries.
		GetComponent<RVOController>().maxSpeed = agilitySkills[getSkillLevelCountPosition("Agility")-1];
	}

	Color adjustColorTransparency(Color col, float trans)
	{
		// Keeps the RGB channels and replaces only alpha.
		return new Color (col.r, col.g,col.b,trans);
	}

	Color adjustColorBrightness(Color col, float brightness)
	{
		// Scales the RGB channels and keeps alpha. A brightness above 1 can push channels past 1.
		return new Color (col.r * brightness, col.g * brightness, col.b * brightness,col.a);
	}

	/// <summary>
	/// True when the tile has no pending change, or when its pending change is Remove and the tile
	/// is still in the removal drag selection.
	/// </summary>
	bool checkToBecomeIsNull(int x, int y) {
        if (myShip.GetComponent<Tiles>().tiles[x, y].toBecome == null ||
                    (myShip.GetComponent<Tiles>().tiles[x, y].toBecome == "Remove" &&
                    myShip.GetComponent<Tiles>().tiles[x, y].inDragSelectionRemove == true)) {
            return true;
        }
        return false;
    }
}
