/*
 * Recomputes a ship's derived stats from its tile grid and shows several of them in UI text
 * fields. Each update method walks one of the coordinate lists on structure[0] and looks up that
 * coordinate in the Tiles component on the same GameObject. A tile counts only if it is powered
 * and, depending on the stat, either has crew stationed (adding that crew's skill) or has no
 * pending toBecome value. The remaining methods map structure type strings to configured per-type
 * values, returning 0 for unknown types, and setupStructureLists resets every list on structure[0]
 * to a new empty list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class Structures : MonoBehaviour
{
	/// <summary>
	/// Mining length is the base upgrade length, plus one extension length per powered extender
	/// with no pending toBecome, plus the summed skill of crew at powered mining consoles. Example:
	/// base 3, extension 2, two such extenders and one crewed console with skill 4 gives 3 + 4 + 4
	/// = 11. Unlike the other update methods, it writes no UI text.
	/// </summary>
	public void updateMiningLength ()
	{
		int amountOfExtenders = 0;
		int skillAmount = 0;
		foreach (Vector2 coord in structure [0].miningExtenderList)
		{
			// An extender whose toBecome is set is skipped even when it is powered.
			if (GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].isPowered && GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].toBecome == null)
			{
				amountOfExtenders++;
			}
		}
		foreach (Vector2 coord in structure [0].miningConsoleList)
		{
			// A console counts only when it is both powered and crewed, and it adds that crew
			// member's skill rather than a fixed amount.
			if (GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].isPowered && GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].isCurrentlyStationed)
			{
				skillAmount = skillAmount + GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].isCurrentlyStationedSkill;
			}
		}
		structure [0].miningLength = defaultMiningUpgradeLength + (defaultMiningExtensionLength * amountOfExtenders) + skillAmount;
	}

	/// <summary>
	/// Radar equals the summed skill of crew at powered radar consoles. The source argument is not
	/// read.
	/// </summary>
	public void updateRadar (string source)
	{
		// With no radar consoles, the radar is set to zero and totalRadarPoints keeps whatever
		// value it had from an earlier call.
		if (structure [0].radarConsoleList.Count == 0)
		{
			structure [0].shipRadar = 0;
		}
		else
		{
			totalRadarPoints = 0;
			foreach (Vector2 coord in structure [0].radarConsoleList)
			{
				if (GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].isPowered && GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].isCurrentlyStationed)
				{
					totalRadarPoints = totalRadarPoints + GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].isCurrentlyStationedSkill;
				}
			}
			if (totalRadarPoints == 0)
			{
				structure [0].shipRadar = 0;
			}
			else
			{
				structure [0].shipRadar = totalRadarPoints;
			}
		}
		// Only the object named "TileMap" writes radarText, so other instances update shipRadar
		// without touching the UI.
		if (this.gameObject.name == "TileMap")
		{
			// Positive values get a leading plus sign. Zero is shown bare, and negatives show
			// their own minus sign.
			if (structure [0].shipRadar >= 1)
			{
				radarText.GetComponent<Text> ().text = "+" + structure[0].shipRadar;
			}
			else
			{
				radarText.GetComponent<Text> ().text = "" + structure[0].shipRadar;
			}
		}
	}

	/// <summary>
	/// Accuracy is the summed skill of crew at powered targeting consoles, divided by the number of
	/// powered weapons that are currently shooting. The source argument is not read.
	/// </summary>
	public void updateAccuracy (string source)
	{
		if (structure[0].targetingConsoleList.Count == 0)
		{
			structure[0].shipAccuracy = 0;
		}
		else
		{
			// The field is reset on each call, so the loop's sum reflects only the current console
			// states.
			totalCombatPoints = 0;
			foreach (Vector2 coord in structure [0].targetingConsoleList)
			{
				if (GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].isPowered && GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].isCurrentlyStationed)
				{
					totalCombatPoints = totalCombatPoints + GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].isCurrentlyStationedSkill;
				}
			}
			if (totalCombatPoints == 0)
			{
				structure[0].shipAccuracy = 0;
			}
			else
			{
				// Counts shooting weapons across six weapon lists; plasmaList is not part of this
				// count.
				totalShootingWeapons = shootingWeaponsInList (structure[0].laserList) + shootingWeaponsInList (structure[0].torpedoList) + shootingWeaponsInList (structure[0].rocketList) + shootingWeaponsInList (structure[0].railgunList) + shootingWeaponsInList (structure[0].empList) + shootingWeaponsInList (structure[0].chaingunList);
				// When no weapon is shooting, the full combat points become the accuracy, which
				// also avoids dividing by zero.
				if (totalShootingWeapons == 0)
				{
					structure[0].shipAccuracy = totalCombatPoints;
				}
				else
				{
					// The cast makes this float division, so 5 skill points shared by 2 shooting
					// weapons gives 2.5. The divisor recounts the same six lists as the line
					// above.
					structure[0].shipAccuracy = (float)totalCombatPoints / (shootingWeaponsInList (structure[0].laserList) + shootingWeaponsInList (structure[0].torpedoList) + shootingWeaponsInList (structure[0].rocketList) + shootingWeaponsInList (structure[0].railgunList) + shootingWeaponsInList (structure[0].empList) + shootingWeaponsInList (structure[0].chaingunList));
				}
			}
		}
		// Unlike updateRadar, this writes accuracyText whatever the object's name.
		if (structure[0].shipAccuracy >= 1)
		{
			accuracyText.GetComponent<Text> ().text = "+" + structure[0].shipAccuracy;
		}
		else
		{
			accuracyText.GetComponent<Text> ().text = "" + structure[0].shipAccuracy;
		}

	}

	/// <summary>
	/// Evade is engine capacity plus crew skill on engines plus crew skill on navigation consoles,
	/// minus ship mass. Example: two powered SEngines worth 3 each, one of them crewed with skill
	/// 2, navigation skill 1 and mass 5 gives 6 + 2 + 1 - 5 = 4.
	/// </summary>
	public void updateEvade (string source)
	{
		totalSkillOnNavConsoles = 0;
		foreach (Vector2 coord in structure [0].navigationConsoleList)
		{
			if (GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].isPowered && GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].isCurrentlyStationed)
			{
				totalSkillOnNavConsoles = totalSkillOnNavConsoles + GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].isCurrentlyStationedSkill;
			}
		}
		// Engine capacity needs only power. Each powered engine adds its size's evade points
		// whether or not it is crewed.
		totalEngineCapacity = (poweredStructureInList (structure [0].MiniengineList) * EvadePointsMiniEngine) +
		(poweredStructureInList (structure [0].SengineList) * EvadePointsSEngine) +
		(poweredStructureInList (structure [0].MengineList) * EvadePointsMEngine) +
		(poweredStructureInList (structure [0].LengineList) * EvadePointsLEngine);
		// Skill, by contrast, comes only from engines that are both powered and crewed.
		totalSkillOnEngines = returnSkillFromList (structure [0].MiniengineList) + returnSkillFromList (structure [0].SengineList) + returnSkillFromList (structure [0].MengineList) + returnSkillFromList (structure [0].LengineList);
		// Mass is subtracted, so shipEvade can go negative; updateMass calls this method again
		// after changing mass.
		structure[0].shipEvade = totalEngineCapacity + totalSkillOnEngines + totalSkillOnNavConsoles - structure[0].shipMass;
		if (structure[0].shipEvade >= 1)
		{
			evadeText.GetComponent<Text> ().text = "+" + structure[0].shipEvade;
		}
		else
		{
			evadeText.GetComponent<Text> ().text = "" + structure[0].shipEvade;
		}
	}


	/// <summary>
	/// Each powered shield booster with no pending toBecome adds its value from
	/// returnShieldBoosterValue. Shield console skill is then split across the active boosters, and
	/// that share is added once to the total shown.
	/// </summary>
	public void updateShieldBoostText (string source)
	{
		totalShieldBoostAmount = 0;
		numberOfActiveShieldBoosters = 0;
		foreach (Vector2 coord in structure[0].shieldBoostList)
		{
			if (GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].isPowered && GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].toBecome == null)
			{
				numberOfActiveShieldBoosters = numberOfActiveShieldBoosters + 1;
				totalShieldBoostAmount = totalShieldBoostAmount + returnShieldBoosterValue ((int)coord.x, (int)coord.y);
			}
		}
		crewSkillPerShieldBooster = 0;
		foreach (Vector2 coord in structure [0].shieldConsoleList)
		{
			if (GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].isPowered && GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].isCurrentlyStationed)
			{
				crewSkillPerShieldBooster = crewSkillPerShieldBooster + GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].isCurrentlyStationedSkill;
			}
		}
		// This guard keeps the division below from running with zero boosters, and it also sets
		// the share to zero when there are no boosters.
		if (numberOfActiveShieldBoosters == 0 || crewSkillPerShieldBooster == 0)
		{
			crewSkillPerShieldBooster = 0;
		}
		else
		{
			// Example: skill 6 spread over 3 active boosters gives a share of 2.
			crewSkillPerShieldBooster = crewSkillPerShieldBooster / numberOfActiveShieldBoosters;
		}
		// The share is added once, not once per booster. With 3 boosters worth 2 each and a share
		// of 2, the text shows 6 + 2 = 8.
		shieldBoostText.GetComponent<Text> ().text = "" + (totalShieldBoostAmount+crewSkillPerShieldBooster);
	}

	/// <summary>
	/// Returns 1 plus 1 for each of the four orthogonal neighbours that is a powered
	/// ShieldAmplifier with no pending toBecome, so the result ranges from 1 to 5. Neighbour
	/// indices are not bounds-checked, so the booster's coordinates need a tile on every side
	/// within the grid.
	/// </summary>
	int returnShieldBoosterValue (int x, int y)
	{
		int shieldBoostValue = 1;
		if (GetComponent<Tiles> ().tiles [x + 1, y].structureType == "ShieldAmplifier" && GetComponent<Tiles> ().tiles [x+1, y].isPowered && GetComponent<Tiles> ().tiles [x+1, y].toBecome == null)
		{
			shieldBoostValue = shieldBoostValue + 1;
		}
		if (GetComponent<Tiles> ().tiles [x-1, y].structureType == "ShieldAmplifier" && GetComponent<Tiles> ().tiles [x - 1, y].isPowered && GetComponent<Tiles> ().tiles [x - 1, y].toBecome == null)
		{
			shieldBoostValue = shieldBoostValue + 1;
		}
		if (GetComponent<Tiles> ().tiles [x, y-1].structureType == "ShieldAmplifier" && GetComponent<Tiles> ().tiles [x, y-1].isPowered && GetComponent<Tiles> ().tiles [x, y-1].toBecome == null)
		{
			shieldBoostValue = shieldBoostValue + 1;
		}
		if (GetComponent<Tiles> ().tiles [x, y+1].structureType == "ShieldAmplifier" && GetComponent<Tiles> ().tiles [x, y + 1].isPowered && GetComponent<Tiles> ().tiles [x, y + 1].toBecome == null)
		{
			shieldBoostValue = shieldBoostValue + 1;
		}
		return shieldBoostValue;
	}

	/// <summary>
	/// Same scheme as updateShieldBoostText, using armor repairers, ArmorAmplifier neighbours and
	/// armor console skill. The share of console skill per repairer is added once to the displayed
	/// total.
	/// </summary>
	public void updateArmorBoostText (string source)
	{
		totalArmorBoostAmount = 0;
		numberOfActiveArmorBoosters = 0;
		foreach (Vector2 coord in structure[0].armorRepairerList)
		{
			if (GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].isPowered && GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].toBecome == null)
			{
				numberOfActiveArmorBoosters = numberOfActiveArmorBoosters + 1;
				totalArmorBoostAmount = totalArmorBoostAmount + returnArmorBoosterValue ((int)coord.x, (int)coord.y);
			}
		}
		crewSkillPerArmorBooster = 0;
		foreach (Vector2 coord in structure [0].armorConsoleList)
		{
			if (GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].isPowered && GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].isCurrentlyStationed)
			{
				crewSkillPerArmorBooster = crewSkillPerArmorBooster + GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].isCurrentlyStationedSkill;
			}
		}
		// Zero console skill or zero active repairers makes the share zero and prevents division
		// by zero.
		if (crewSkillPerArmorBooster == 0 || numberOfActiveArmorBoosters == 0)
		{
			crewSkillPerArmorBooster = 0;
		}
		else
		{
			crewSkillPerArmorBooster = crewSkillPerArmorBooster / numberOfActiveArmorBoosters;
		}
		armorBoostText.GetComponent<Text> ().text = "" + (totalArmorBoostAmount+crewSkillPerArmorBooster);
	}

	/// <summary>
	/// Returns 1 plus 1 per adjacent powered ArmorAmplifier with no pending toBecome, ranging from
	/// 1 to 5. Like the shield version, it reads all four neighbours without bounds checks.
	/// </summary>
	int returnArmorBoosterValue (int x, int y)
	{
		int armorBoostValue = 1;
		if (GetComponent<Tiles> ().tiles [x + 1, y].structureType == "ArmorAmplifier" && GetComponent<Tiles> ().tiles [x+1, y].isPowered && GetComponent<Tiles> ().tiles [x+1, y].toBecome == null)
		{
			armorBoostValue = armorBoostValue + 1;
		}
		if (GetComponent<Tiles> ().tiles [x-1, y].structureType == "ArmorAmplifier" && GetComponent<Tiles> ().tiles [x - 1, y].isPowered && GetComponent<Tiles> ().tiles [x - 1, y].toBecome == null)
		{
			armorBoostValue = armorBoostValue + 1;
		}
		if (GetComponent<Tiles> ().tiles [x, y-1].structureType == "ArmorAmplifier" && GetComponent<Tiles> ().tiles [x, y-1].isPowered && GetComponent<Tiles> ().tiles [x, y-1].toBecome == null)
		{
			armorBoostValue = armorBoostValue + 1;
		}
		if (GetComponent<Tiles> ().tiles [x, y+1].structureType == "ArmorAmplifier" && GetComponent<Tiles> ().tiles [x, y + 1].isPowered && GetComponent<Tiles> ().tiles [x, y + 1].toBecome == null)
		{
			armorBoostValue = armorBoostValue + 1;
		}
		return armorBoostValue;
	}

	/// <summary>
	/// Venting amount is the crew skill at powered heat consoles plus a fixed amount per powered
	/// small or medium vent. Vents count when powered, without needing crew or a clear toBecome.
	/// </summary>
	public void updateHeatVentAmount (string source)
	{
		amountOfHeatToVent = 0;
		foreach (Vector2 coord in structure[0].heatConsoleList)
		{
			if (GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].isPowered && GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].isCurrentlyStationed == true)
			{
				amountOfHeatToVent = amountOfHeatToVent + GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].isCurrentlyStationedSkill;
			}
		}
		foreach (Vector2 coord in structure[0].SheatVentList)
		{
			if (GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].isPowered == true)
			{
				amountOfHeatToVent = amountOfHeatToVent + heatVentingSmall;
			}
		}
		foreach (Vector2 coord in structure[0].MheatVentList)
		{
			if (GetComponent<Tiles> ().tiles [(int)coord.x, (int)coord.y].isPowered == true)
			{
				amountOfHeatToVent = amountOfHeatToVent + heatVentingMedium;
			}
		}
		// With no vents of either size, the total is forced to zero, so crewed heat consoles alone
		// vent nothing. Powered status does not matter for this check; only the list counts do.
		if (structure [0].SheatVentList.Count == 0 && structure [0].MheatVentList.Count == 0)
		{
			amountOfHeatToVent = 0;
		}
		heatBoostText.GetComponent<Text> ().text = "" + amountOfHeatToVent;
	}

	/// <summary>
	/// Counts weapons in the list that are both powered and flagged as shooting. The local variable
	/// shadows the field of the same name, so only updateAccuracy assigns that field.
	/// </summary>
	int shootingWeaponsInList (List<Vector2> weapons)
	{
		int totalShootingWeapons = 0;
		foreach (Vector2 weapon in weapons)
		{
			if (GetComponent<Tiles>().tiles[(int)weapon.x, (int)weapon.y].isPowered && GetComponent<Tiles>().tiles[(int)weapon.x, (int)weapon.y].isShooting)
			{
				totalShootingWeapons = totalShootingWeapons + 1;
			}
		}
		return totalShootingWeapons;
	}

	/// <summary>
	/// Counts powered tiles in the list regardless of crew. The loop variable named structure
	/// shadows the structure field inside the loop.
	/// </summary>
	int poweredStructureInList (List<Vector2> structureList)
	{
		int totalPoweredStructure = 0;
		foreach (Vector2 structure in structureList)
		{
			if (GetComponent<Tiles> ().tiles [(int)structure.x, (int)structure.y].isPowered)
			{
				totalPoweredStructure = totalPoweredStructure + 1;
			}
		}
		return totalPoweredStructure;
	}

	/// <summary>
	/// Sums the stationed skill of tiles that are powered and crewed, and returns 0 for an empty
	/// list.
	/// </summary>
	int returnSkillFromList (List<Vector2> structureList)
	{
		int totalSkill = 0;
		foreach (Vector2 structure in structureList)
		{
			if (GetComponent<Tiles> ().tiles [(int)structure.x, (int)structure.y].isPowered && GetComponent<Tiles> ().tiles [(int)structure.x, (int)structure.y].isCurrentlyStationed)
			{
				totalSkill = totalSkill + GetComponent<Tiles> ().tiles [(int)structure.x, (int)structure.y].isCurrentlyStationedSkill;
			}
		}
		return totalSkill;
	}
		
	/// <summary>
	/// Mass is one tenth of the hull plus floor tile count, truncated toward zero, so 25 tiles give
	/// 2.5, which becomes 2. Evade depends on mass, so it is recomputed right away.
	/// </summary>
	void updateMass ()
	{
		structure[0].shipMass = (int)((structure[0].hullList.Count + structure[0].floorList.Count) * 0.1f);
		updateEvade("mass updated");
	}

	/// <summary>
	/// Redraws each bed tile and also the tile recorded in its structureParts[1], so both tiles of
	/// a bed are refreshed.
	/// </summary>
	public void updateBedColors ()
	{
		foreach (Vector2 bedCube in structure[0].bedList)
		{
			GetComponent<Tiles> ().updateTexture ((int)bedCube.x, (int)bedCube.y, false, "updating bed on color change");
			GetComponent<Tiles> ().updateTexture ((int)GetComponent<Tiles> ().tiles [(int)bedCube.x, (int)bedCube.y].structureParts [1].x, (int)GetComponent<Tiles> ().tiles [(int)bedCube.x, (int)bedCube.y].structureParts [1].y, false, "colro change");
		}
	}

	/// <summary>
	/// A structure type counts as unlocked when it needs zero research, when the unlimitedResources
	/// option is on, or when its exact string appears in unlockedResearch.
	/// </summary>
	public bool isResearchUnlocked (string type)
	{
		if (Manager.GetComponent<ManagerResources> ().getResourcesRequirement (type, "Research") == 0 || Manager.GetComponent<ManagerOptions>().unlimitedResources)
		{
			return true;
		}
		foreach (string research in structure[0].unlockedResearch)
		{
			if (research == type)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Firing is allowed when current heat plus this weapon's heat cost stays at or below the
	/// maximum. Example: heat 8, cost 2 and max 10 gives 10 &lt;= 10, so it returns true.
	/// </summary>
	public bool haveEnoughHeatToShoot (int x, int y)
	{
		if (GetComponent<Structures> ().structure [0].heatPoints + GetComponent<Structures> ().getWeaponDamage (GetComponent<Tiles> ().tiles [x, y].structureType, "Heat", x, y) <= GetComponent<Structures> ().structure [0].heatPointsMax)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Maps cargo structure type strings to their capacity fields, and returns 0 for any other
	/// string.
	/// </summary>
	public int returnCargoType (string type)
	{
		if (type == "CargoRack")
		{
			return returnCargoRack ();
		}
		else if (type == "SCrate")
		{
			return returnCargoSmall ();
		}
		else if (type == "MCrate")
		{
			return returnCargoMedium ();
		}
		else if (type == "LCrate")
		{
			return returnCargoLarge ();
		}
		else
		{
			return 0;
		}
	}

	public int returnCargoRack ()
	{
		return cargoRack;
	}

	public int returnCargoSmall ()
	{
		return cargoSmall;
	}

	public int returnCargoMedium ()
	{
		return cargoMedium;
	}

	public int returnCargoLarge ()
	{
		return cargoLarge;
	}

	/// <summary>
	/// Maps the two CPU type strings to their point values, and returns 0 for any other string.
	/// </summary>
	public int returnCPUtype (string type)
	{
		if (type == "CPUPanel")
		{
			return returnCPUPanel ();
		}
		else if (type == "CPU")
		{
			return returnCPU ();
		}
		else
		{
			return 0;
		}
	}

	public int returnCPU ()
	{
		return cpuPointPerCPU;
	}

	public int returnCPUPanel ()
	{
		return cpuPointPerCPUPanel;
	}

	/// <summary>
	/// Heat capacity for the two vent sizes, separate from the venting rate returned by
	/// returnHeatVenting.
	/// </summary>
	public int returnHeatCapacity (string type)
	{
		if (type == "SHeatVent")
		{
			return heatCapacitySmall;
		}
		else if (type == "MHeatVent")
		{
			return heatCapacityMedium;
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// Per-vent venting amounts; updateHeatVentAmount adds the same two fields for each powered
	/// vent.
	/// </summary>
	public int returnHeatVenting (string type)
	{
		if (type == "SHeatVent")
		{
			return heatVentingSmall;
		}
		else if (type == "MHeatVent")
		{
			return heatVentingMedium;
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// Maps solar and reactor type strings to their power points, and returns 0 for unknown types.
	/// </summary>
	public int returnPowerType (string type)
	{
		if (type == "SSolar")
		{
			return returnSolar ();
		}
		else if (type == "MSolar")
		{
			return returnSolarMedium ();
		}
		else if (type == "SReactor")
		{
			return returnSReactor ();
		}
		else if (type == "MReactor")
		{
			return returnMReactor ();
		}
		else if (type == "LReactor")
		{
			return returnLReactor ();
		}
		else
		{
			return 0;
		}
	}

	public int returnSolar ()
	{
		return powerPointsSmallSolar;
	}

	public int returnSolarMedium ()
	{
		return powerPointsMediumSolar;
	}

	public int returnSReactor ()
	{
		return powerPointsSmall;
	}

	public int returnMReactor ()
	{
		return powerPointsMedium;
	}

	public int returnLReactor ()
	{
		return powerPointsLarge;
	}

	/// <summary>
	/// The armor getters return floats and the cast truncates toward zero, so a value of 2.7
	/// becomes 2.
	/// </summary>
	public int returnArmorType (string type)
	{
		if (type == "SArmorPlate")
		{
			return (int)returnSArmor ();
		}
		else if (type == "MArmorPlate")
		{
			return (int)returnMArmor ();
		}
		else if (type == "LArmorPlate")
		{
			return (int)returnLArmor ();
		}
		else
		{
			return 0;
		}
	}

	public float returnSArmor ()
	{
		return armorPointsSmall;
	}

	public float returnMArmor ()
	{
		return armorPointsMedium;
	}

	public float returnLArmor ()
	{
		return armorPointsLarge;
	}

	public float returnMiningExtension ()
	{
		return defaultMiningExtensionLength;
	}

	/// <summary>
	/// Plant amounts are fixed in code here (1, 2 and 4 for the three sizes) rather than read from
	/// fields.
	/// </summary>
	public float returnPlantAmount (string type)
	{
		if (type == "SPlant")
		{
			return 1;
		}
		else if (type == "MPlant")
		{
			return 2;
		}
		else if (type == "LPlant")
		{
			return 4;
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// The cast truncates any fractional shield HP per cell.
	/// </summary>
	public int returnShieldCellAmount ()
	{
		return (int)shieldHPperCell;
	}

	/// <summary>
	/// The cast truncates any fractional structure HP per brace.
	/// </summary>
	public int returnHullBraceAmount ()
	{
		return (int)structureHPperBrace;
	}

	/// <summary>
	/// The same per-engine evade values that updateEvade multiplies by the count of powered
	/// engines.
	/// </summary>
	public int returnEngineEvade (string type)
	{
		if (type == "MiniEngine")
		{
			return EvadePointsMiniEngine;
		}
		else if (type == "SEngine")
		{
			return EvadePointsSEngine;
		}
		else if (type == "MEngine")
		{
			return EvadePointsMEngine;
		}
		else if (type == "LEngine")
		{
			return EvadePointsLEngine;
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// Plain accessor for the stored enemy-ship save data index; setEnemyShipSaveDataMasterIndex
	/// below is its only writer here.
	/// </summary>
	public int returnEnemyShipSaveDataMasterIndex ()
	{
		return enemyShipSaveDataMasterIndex;
	}

	public void setEnemyShipSaveDataMasterIndex (int index)
	{
		enemyShipSaveDataMasterIndex = index;
	}
		
	/// <summary>
	/// The returnDefault getters below expose the configured starting values unchanged.
	/// </summary>
	public int returnDefaultCargo ()
	{
		return defaultCargo;
	}

	public int returnDefaultWater ()
	{
		return defaultWater;
	}

	public int returnDefaultMetal ()
	{
		return defaultMetal;
	}

	public int returnDefaultGold ()
	{
		return defaultGold;
	}

	public int returnDefaultSilicon ()
	{
		return defaultSilicon;
	}

	public int returnDefaultFood ()
	{
		return defaultFood;
	}

	public int returnDefaultCredits ()
	{
		return defaultCredits;
	}

	/// <summary>
	/// Replaces every coordinate list on structure[0], the ten crew control groups and
	/// unlockedResearch with new empty lists, discarding their previous contents. The update
	/// methods iterate these lists, so after this call they see an empty ship until the lists are
	/// filled again.
	/// </summary>
	public void setupStructureLists ()
	{
		structure[0].allTilesList = new List<Vector2> ();
		structure[0].allPoweredStructuresList = new List<Vector2> ();
		structure[0].allGreyModeStructuresList = new List<Vector2> ();
		structure[0].allWeaponsList = new List<Vector2> ();
		structure[0].bedList = new List<Vector2> ();
		structure[0].foodList = new List<Vector2> ();
		structure[0].chairList = new List<Vector2> ();
		structure[0].tableList = new List<Vector2> ();
		structure[0].captainsChairList = new List<Vector2> ();
		structure[0].warpDriveList = new List<Vector2> ();
		structure[0].miningLaserList = new List<Vector2> ();
		structure[0].doorList = new List<Vector2> ();
		structure[0].airlockList = new List<Vector2> ();
		structure[0].SsolarList = new List<Vector2> ();
		structure[0].MsolarList = new List<Vector2> ();
		structure[0].hullList = new List<Vector2> ();
		structure[0].floorList = new List<Vector2> ();
		structure[0].LplantList = new List<Vector2> ();
		structure[0].MplantList = new List<Vector2> ();
		structure[0].SplantList = new List<Vector2> ();
		structure[0].LengineList = new List<Vector2> ();
		structure[0].MengineList = new List<Vector2> ();
		structure[0].SengineList = new List<Vector2> ();
		structure[0].MiniengineList = new List<Vector2> ();
		structure[0].LreactorList = new List<Vector2> ();
		structure[0].MreactorList = new List<Vector2> ();
		structure[0].SreactorList = new List<Vector2> ();
		structure[0].navigationConsoleList = new List<Vector2> ();
		structure[0].radarConsoleList = new List<Vector2> ();
		structure[0].targetingConsoleList = new List<Vector2> ();
		structure[0].shieldConsoleList = new List<Vector2> ();
		structure[0].armorConsoleList = new List<Vector2> ();
		structure[0].communicationsConsoleList = new List<Vector2> ();
		structure[0].heatConsoleList = new List<Vector2> ();
		structure[0].researchConsoleList = new List<Vector2> ();
		structure[0].miningConsoleList = new List<Vector2> ();
		structure[0].commsArrayList = new List<Vector2> ();
		structure[0].SheatVentList = new List<Vector2> ();
		structure[0].MheatVentList = new List<Vector2> ();
		structure[0].lifeSupportList = new List<Vector2> ();
		structure[0].laserList = new List<Vector2> ();
		structure[0].shieldList = new List<Vector2> ();
		structure[0].shieldBoostList = new List<Vector2> ();
		structure[0].armorRepairerList = new List<Vector2> ();
		structure[0].torpedoList = new List<Vector2> ();
		structure[0].rocketList = new List<Vector2> ();
		structure[0].plasmaList = new List<Vector2> ();
		structure[0].railgunList = new List<Vector2> ();
		structure[0].empList = new List<Vector2> ();
		structure[0].chaingunList = new List<Vector2> ();
		structure[0].crateList = new List<Vector2> ();
		structure[0].LarmorList = new List<Vector2> ();
		structure[0].MarmorList = new List<Vector2> ();
		structure[0].SarmorList = new List<Vector2> ();
		structure[0].healthPadList = new List<Vector2> ();
		structure[0].cargoRackList = new List<Vector2> ();
		structure[0].cpuList = new List<Vector2> ();
		structure[0].cpuPanelList = new List<Vector2> ();
		structure[0].radarList = new List<Vector2> ();
		structure[0].waterCoolerList = new List<Vector2> ();
		structure[0].floorMarkingList = new List<Vector2> ();
		structure[0].hullMarkingList = new List<Vector2> ();
		structure[0].hullBraceList = new List<Vector2> ();
		structure[0].miningExtenderList = new List<Vector2> ();
		structure[0].energyPenetrationList = new List<Vector2> ();
		structure[0].projectilePenetrationList = new List<Vector2> ();
		structure[0].shipCoreList = new List<Vector2> ();
		structure[0].explosivePenetrationList = new List<Vector2> ();
		structure[0].shieldAmplifierList = new List<Vector2> ();
		structure[0].armorAmplifierList = new List<Vector2> ();
		structure[0].destroyedTiles = new List<Vector2> ();
		structure[0].leaks = new List<Vector2> ();
		structure[0].fires = new List<Vector2> ();
		structure[0].jobList = new List<Vector2> ();
		structure[0].jobListReserve = new List<Vector2> ();
		structure[0].prioritizeJobList = new List<Vector2> ();
		structure[0].dirtList = new List<Vector2> ();
		// Control groups hold strings, not tile coordinates, one list per number key from 1 to 9
		// and 0.
		structure[0].controlGroupCrew1 = new List<string> ();
		structure[0].controlGroupCrew2 = new List<string> ();
		structure[0].controlGroupCrew3 = new List<string> ();
		structure[0].controlGroupCrew4 = new List<string> ();
		structure[0].controlGroupCrew5 = new List<string> ();
		structure[0].controlGroupCrew6 = new List<string> ();
		structure[0].controlGroupCrew7 = new List<string> ();
		structure[0].controlGroupCrew8 = new List<string> ();
		structure[0].controlGroupCrew9 = new List<string> ();
		structure[0].controlGroupCrew0 = new List<string> ();
		structure[0].unlockedResearch = new List<string> ();
	}

}
