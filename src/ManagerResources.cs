/*
 * Keeps the cost table for every buildable tile and structure, and manages a ship's resource
 * reserves, cargo space and credits. All reserves and limits are read and written on the ship's
 * first StructureInfo, structure[0]. Every resource unit also counts toward cargoCurrent, which
 * the methods here keep equal to the sum of the five reserves. Affordability checks and charges
 * look up costs through getResourcesRequirement. Build charges and refunds go through
 * updateResourceReserves, so clamping and the panel refresh happen in one place. The on-screen
 * panel is only written for the player's ship, the object named TileMap that Start finds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ManagerResources : MonoBehaviour {

	/// <summary>
	/// The player's ship, found by name in Start. updateCredits, refundResources and
	/// loadDefaultStarterResources always act on it rather than on a ship passed in.
	/// </summary>
	GameObject TileMap;

	/// <summary>
	/// Resource panel labels, found by name in Start. updateResourcePanel writes to them whichever
	/// ship it is given.
	/// </summary>
	GameObject textMetal;
	GameObject textGold;
	GameObject textSilicon;
	GameObject textFood;
	GameObject textWater;
	GameObject textCredit;

	/// <summary>
	/// The metal, gold and silicon colours are used for the floating +N notes that refundResources
	/// shows.
	/// </summary>
	public Color resourceMetal;
	public Color resourceGold;
	public Color resourceSilicon;
	public Color resourceWater;
	public Color resourceCredit;
	public Color asteroidDefaultColor;

	public Sprite buildInfoMetal;
	public Sprite buildInfoReactor;
	public Sprite buildInfoCPU;
	public Sprite buildInfoHitpoints;
	public Sprite buildInfoDamageShield;
	public Sprite buildInfoDamageHull;
	public Sprite buildInfoDamageCrew;
	public Sprite buildInfoHeat;
	public Sprite buildInfoRepeat;
	public Sprite buildInfoCargo;
	public Sprite buildInfoFood;
	public Sprite buildInfoShield;
	public Sprite buildInfoArmor;
	public Sprite buildInfoHull;
	public Sprite buildInfoReactorPlus;
	public Sprite buildInfoCPUPlus;
	public Sprite buildInfoEvade;

	// Requirements per tile/structure type, in the order of requirementKeys: build cost in metal,
	// silicon and gold, water used per plant harvest, power and CPU drawn while powered, hitpoints
	// (also the work needed to build it) and research points to unlock it. Power sources and CPUs
	// draw no CPU, so a ship can always be brought up from its reactors.
	string[] requirementKeys = { "Metal", "Silicon", "Gold", "Water", "Power", "CPU", "TileHP", "Research" };
	/// <summary>
	/// Columns are found by the position of a key in requirementKeys, so the two must stay in the
	/// same order. For example, getResourcesRequirement("SEngine", "Power") finds "Power" at index
	/// 4 and returns 5.
	/// </summary>
	Dictionary<string, int[]> requirements = new Dictionary<string, int[]> {
		//                                Metal Sil Gold Water Power CPU  HP  Research
		{ "Hull",                  new int[] {  1,  0,  0,  0,  0,  0,  20,  0 } },
		{ "HullCorner",            new int[] {  1,  0,  0,  0,  0,  0,  20,  0 } },
		{ "Floor",                 new int[] {  1,  0,  0,  0,  0,  0,  10,  0 } },
		{ "Airlock",               new int[] {  4,  1,  0,  0,  0,  0,  20,  0 } },
		{ "Door",                  new int[] {  2,  0,  0,  0,  0,  0,  15,  0 } },
		{ "SSolar",                new int[] {  3,  3,  0,  0,  0,  0,  10,  0 } },
		{ "MSolar",                new int[] {  6,  6,  1,  0,  0,  0,  20,  2 } },
		{ "SReactor",              new int[] {  8,  2,  1,  0,  0,  0,  30,  0 } },
		{ "MReactor",              new int[] { 20,  6,  3,  0,  0,  0,  60,  3 } },
		{ "LReactor",              new int[] { 45, 15,  8,  0,  0,  0, 120,  6 } },
		{ "CPUPanel",              new int[] {  2,  3,  0,  0,  2,  0,  10,  0 } },
		{ "CPU",                   new int[] {  6, 10,  2,  0, 10,  0,  30,  2 } },
		{ "MiniEngine",            new int[] {  3,  1,  0,  0,  2,  1,  15,  0 } },
		{ "SEngine",               new int[] {  8,  2,  1,  0,  5,  2,  30,  1 } },
		{ "MEngine",               new int[] { 18,  5,  2,  0, 15,  4,  60,  3 } },
		{ "LEngine",               new int[] { 35, 10,  5,  0, 35,  8, 100,  5 } },
		{ "WarpDrive",             new int[] { 20,  8,  4,  0, 20,  5,  60,  0 } },
		{ "ShipCore",              new int[] { 10,  5,  2,  0,  0,  0,  50,  0 } },
		{ "Food",                  new int[] {  4,  1,  0,  0,  2,  1,  15,  0 } },
		{ "WaterCooler",           new int[] {  3,  1,  0,  0,  2,  1,  15,  0 } },
		{ "SLifeSupport",          new int[] {  4,  2,  0,  0,  5,  2,  20,  0 } },
		{ "MLifeSupport",          new int[] { 10,  4,  1,  0, 12,  4,  40,  2 } },
		{ "LLifeSupport",          new int[] { 20,  8,  2,  0, 25,  8,  80,  4 } },
		{ "SPlant",                new int[] {  2,  0,  0,  1,  1,  1,  10,  0 } },
		{ "MPlant",                new int[] {  4,  1,  0,  2,  2,  1,  20,  1 } },
		{ "LPlant",                new int[] {  8,  2,  0,  3,  4,  2,  40,  3 } },
		{ "CargoRack",             new int[] {  2,  0,  0,  0,  0,  0,  10,  0 } },
		{ "SCrate",                new int[] {  4,  0,  0,  0,  0,  0,  15,  0 } },
		{ "MCrate",                new int[] {  8,  1,  0,  0,  0,  0,  30,  1 } },
		{ "LCrate",                new int[] { 16,  2,  0,  0,  0,  0,  60,  3 } },
		{ "HealthPad",             new int[] {  5,  3,  1,  0,  6,  3,  20,  2 } },
		{ "Radar",                 new int[] {  6,  4,  1,  0,  8,  4,  20,  1 } },
		{ "CommsArray",            new int[] {  5,  3,  1,  0,  5,  2,  20,  1 } },
		{ "SMiningLaser",          new int[] {  6,  3,  1,  0,  6,  3,  20,  0 } },
		{ "MiningExtender",        new int[] {  4,  2,  1,  0,  4,  2,  15,  2 } },
		{ "SHeatVent",             new int[] {  3,  1,  0,  0,  2,  1,  15,  0 } },
		{ "MHeatVent",             new int[] { 10,  3,  1,  0,  8,  3,  40,  2 } },
		{ "NavigationConsole",     new int[] {  3,  2,  0,  0,  2,  2,  15,  0 } },
		{ "RadarConsole",          new int[] {  3,  2,  0,  0,  2,  2,  15,  1 } },
		{ "TargetingConsole",      new int[] {  3,  2,  0,  0,  2,  2,  15,  0 } },
		{ "ShieldConsole",         new int[] {  3,  2,  1,  0,  2,  2,  15,  1 } },
		{ "ArmorConsole",          new int[] {  3,  2,  1,  0,  2,  2,  15,  1 } },
		{ "CommunicationsConsole", new int[] {  3,  2,  0,  0,  2,  2,  15,  0 } },
		{ "HeatConsole",           new int[] {  3,  2,  0,  0,  2,  2,  15,  0 } },
		{ "ResearchConsole",       new int[] {  3,  2,  0,  0,  2,  2,  15,  0 } },
		{ "MiningConsole",         new int[] {  3,  2,  0,  0,  2,  2,  15,  0 } },
		{ "CaptainsChair",         new int[] {  4,  2,  1,  0,  2,  1,  20,  0 } },
		{ "Bed",                   new int[] {  3,  0,  0,  0,  0,  0,  15,  0 } },
		{ "Chair",                 new int[] {  1,  0,  0,  0,  0,  0,  10,  0 } },
		{ "STable",                new int[] {  1,  0,  0,  0,  0,  0,  10,  0 } },
		{ "MTable",                new int[] {  2,  0,  0,  0,  0,  0,  15,  0 } },
		{ "LTable",                new int[] {  3,  0,  0,  0,  0,  0,  20,  0 } },
		{ "FloorMarking",          new int[] {  0,  0,  0,  0,  0,  0,   5,  0 } },
		{ "HullMarking",           new int[] {  0,  0,  0,  0,  0,  0,   5,  0 } },
		{ "SLaser",                new int[] {  6,  3,  1,  0,  8,  3,  25,  0 } },
		{ "SPlasma",               new int[] { 10,  6,  3,  0, 15,  5,  30,  3 } },
		{ "SEMP",                  new int[] {  8,  6,  2,  0, 12,  5,  25,  2 } },
		{ "SChaingun",             new int[] {  8,  2,  1,  0,  8,  3,  25,  1 } },
		{ "SRocket",               new int[] { 10,  4,  2,  0, 10,  4,  30,  2 } },
		{ "STorpedo",              new int[] { 14,  6,  3,  0, 14,  5,  35,  3 } },
		{ "SRailgun",              new int[] { 16,  8,  4,  0, 20,  6,  35,  4 } },
		{ "EnergyPenetration",     new int[] {  5,  5,  3,  0,  8,  4,  15,  3 } },
		{ "ProjectilePenetration", new int[] {  5,  5,  3,  0,  8,  4,  15,  3 } },
		{ "ExplosivePenetration",  new int[] {  5,  5,  3,  0,  8,  4,  15,  3 } },
		{ "HullBrace",             new int[] {  4,  0,  0,  0,  0,  0,  30,  0 } },
		{ "SShield",               new int[] {  8,  6,  2,  0, 12,  5,  25,  1 } },
		{ "SShieldBoost",          new int[] {  6,  4,  2,  0,  8,  4,  20,  2 } },
		{ "SArmorPlate",           new int[] {  4,  0,  0,  0,  0,  0,  30,  0 } },
		{ "MArmorPlate",           new int[] { 10,  1,  0,  0,  0,  0,  60,  1 } },
		{ "LArmorPlate",           new int[] { 20,  2,  1,  0,  0,  0, 120,  3 } },
		{ "SArmorRepairer",        new int[] {  6,  3,  2,  0,  8,  4,  20,  2 } },
		{ "ShieldAmplifier",       new int[] {  6,  6,  3,  0, 10,  5,  20,  3 } },
		{ "ArmorAmplifier",        new int[] {  6,  6,  3,  0, 10,  5,  20,  3 } },
	};

	/// <summary>
	/// The scene objects are looked up only when ManagerMenu.nextLevelToLoad is non-zero. Otherwise
	/// TileMap and the text fields stay null, and updateResourcePanel, updateCredits,
	/// refundResources and loadDefaultStarterResources need them set.
	/// </summary>
	void Start () {
		if (ManagerMenu.nextLevelToLoad != 0) {
			TileMap = GameObject.Find ("TileMap");
			textMetal = GameObject.Find ("Text metal");
			textGold = GameObject.Find ("Text gold");
			textSilicon = GameObject.Find ("Text silicon");
			textFood = GameObject.Find ("Text food");
			textWater = GameObject.Find ("Text water");
			textCredit = GameObject.Find ("Text credit");
		}
	}

	/// <summary>
	/// Looks up one requirement of a type. Types with no entry (null, "Remove", tools) and unknown
	/// keys need nothing and give 0.
	/// </summary>
	public int getResourcesRequirement (string type, string key) {
		int[] row;
		// The null check comes first because Dictionary.TryGetValue throws on a null key.
		if (type == null || !requirements.TryGetValue (type, out row)) {
			return 0;
		}
		// Array.IndexOf gives -1 for a key that is not in requirementKeys, such as "Food", which
		// is a resource but has no column.
		int column = System.Array.IndexOf (requirementKeys, key);
		if (column < 0) {
			return 0;
		}
		return row [column];
	}

	public bool haveEnoughMetal (string type, GameObject ship) {
		// With the unlimited option on, metal, silicon and gold always count as enough; the water,
		// power and CPU checks below do not read the option.
		if (GetComponent<ManagerOptions> ().unlimitedResources) {
			return true;
		}
		// Types with no entry cost 0, so they pass for any reserve of zero or more.
		return ship.GetComponent<Structures> ().structure [0].reservesMetal >= getResourcesRequirement (type, "Metal");
	}

	public bool haveEnoughSilicon (string type, GameObject ship) {
		if (GetComponent<ManagerOptions> ().unlimitedResources) {
			return true;
		}
		return ship.GetComponent<Structures> ().structure [0].reservesSilicon >= getResourcesRequirement (type, "Silicon");
	}

	public bool haveEnoughGold (string type, GameObject ship) {
		if (GetComponent<ManagerOptions> ().unlimitedResources) {
			return true;
		}
		return ship.GetComponent<Structures> ().structure [0].reservesGold >= getResourcesRequirement (type, "Gold");
	}

	public bool haveEnoughWater (string type, GameObject ship) {
		return ship.GetComponent<Structures> ().structure [0].reservesWater >= getResourcesRequirement (type, "Water");
	}

	// Power and CPU are checked against what the ship has free: its maximum minus what its powered
	// structures already draw.
	public bool haveEnoughPower (string type, GameObject ship) {
		// Example: powerPointsMax 20 and powerPoints 16 leave 4 free, so an SEngine needing 5
		// fails while a MiniEngine needing 2 passes.
		return ship.GetComponent<Structures> ().structure [0].powerPointsMax - ship.GetComponent<Structures> ().structure [0].powerPoints >= getResourcesRequirement (type, "Power");
	}

	public bool haveEnoughCPU (string type, GameObject ship) {
		// Works like the power check: cpuPointsMax 10 with cpuPoints 9 leaves 1 free, enough for a
		// MiniEngine needing 1 but not an SEngine needing 2.
		return ship.GetComponent<Structures> ().structure [0].cpuPointsMax - ship.GetComponent<Structures> ().structure [0].cpuPoints >= getResourcesRequirement (type, "CPU");
	}

	/// <summary>
	/// Metal, silicon and gold together: what a build job needs before it can complete. A null or
	/// "Remove" target costs nothing.
	/// </summary>
	public bool haveEnoughRawMetalResources (string toBecome, GameObject ship) {
		// The && stops at the first shortfall, so a metal shortage skips the silicon and gold
		// checks.
		return haveEnoughMetal (toBecome, ship) && haveEnoughSilicon (toBecome, ship) && haveEnoughGold (toBecome, ship);
	}

	public bool haveEnoughResourcesForTrade (string type, int amount, GameObject ship) {
		// An unknown type reads as 0 reserves, so it passes only for an amount of zero or less.
		return returnReserves (type, ship) >= amount;
	}

	/// <summary>
	/// Credits and cargo are not reserves here; any type other than the five resources gives 0.
	/// </summary>
	int returnReserves (string type, GameObject ship) {
		StructureInfo info = ship.GetComponent<Structures> ().structure [0];
		switch (type) {
		case "Metal":
			return info.reservesMetal;
		case "Gold":
			return info.reservesGold;
		case "Silicon":
			return info.reservesSilicon;
		case "Water":
			return info.reservesWater;
		case "Food":
			return info.reservesFood;
		}
		return 0;
	}

	/// <summary>
	/// Adds (or with a negative amount takes) a resource on a ship. Every resource takes cargo
	/// space: a gain is cut to the free space left (cargoMax - cargoCurrent) and a loss to what is
	/// held, and cargoCurrent follows the real change. "Cargo" changes the capacity itself, as
	/// crates and racks are added or removed.
	/// </summary>
	public void updateResourceReserves (string type, int amount, GameObject ship, string reason) {
		StructureInfo info = ship.GetComponent<Structures> ().structure [0];

		// Cargo changes only cargoMax and is not clamped, so removing capacity can leave cargoMax
		// below cargoCurrent. Later gains then find no free space.
		if (type == "Cargo") {
			info.cargoMax += amount;
		} else {
			if (amount > 0) {
				// Example: cargoMax 50 and cargoCurrent 45 cut a gain of 8 to 5. The Max with 0
				// keeps a ship that is over capacity from turning a gain into a loss.
				amount = Mathf.Min (amount, Mathf.Max (info.cargoMax - info.cargoCurrent, 0));
			} else {
				// A loss is cut to the current reserve: taking 10 metal from 3 takes 3, so
				// reserves never go negative through this path.
				amount = Mathf.Max (amount, -returnReserves (type, ship));
			}
			switch (type) {
			case "Metal":
				info.reservesMetal += amount;
				break;
			case "Gold":
				info.reservesGold += amount;
				break;
			case "Silicon":
				info.reservesSilicon += amount;
				break;
			case "Water":
				info.reservesWater += amount;
				break;
			case "Food":
				info.reservesFood += amount;
				break;
			default:
				// An unknown type returns before cargoCurrent changes and before any panel
				// refresh, leaving the ship as it was.
				print ("unknown resource type " + type + " (" + reason + ")");
				return;
			}
			// cargoCurrent moves by the same clamped amount as the reserve, so it stays the sum of
			// the reserves.
			info.cargoCurrent += amount;
		}

		// Only the player's ship has the resource panel and cargo bar.
		if (ship.name == "TileMap") {
			updateResourcePanel (ship);
		}
	}

	public void updateCredits (int amount, bool updatePanel) {
		// Credits take no cargo space and are added with no clamp, always to the player's ship.
		TileMap.GetComponent<Structures> ().structure [0].credits += amount;
		if (updatePanel) {
			// Passing false leaves the panel showing the old credits until something else
			// refreshes it.
			updateResourcePanel (TileMap);
		}
	}

	/// <summary>
	/// Charges the build cost of a finished job. Unlimited resources build for free.
	/// </summary>
	public void updateResourcesBuild (string type, GameObject ship) {
		// Unlimited mode returns before any reserve changes, so no panel refresh happens either.
		if (GetComponent<ManagerOptions> ().unlimitedResources) {
			return;
		}
		// Each call is clamped to the reserve on hand, so a ship that is short pays what it has
		// rather than going negative. For the player's ship the panel is refreshed after each of
		// the three calls.
		updateResourceReserves ("Metal", -getResourcesRequirement (type, "Metal"), ship, "build " + type);
		updateResourceReserves ("Silicon", -getResourcesRequirement (type, "Silicon"), ship, "build " + type);
		updateResourceReserves ("Gold", -getResourcesRequirement (type, "Gold"), ship, "build " + type);
	}

	/// <summary>
	/// Gives the player's ship back the build cost of a removed tile or structure, in proportion to
	/// its remaining hitpoints: 10 metal at 15/20 HP returns 7.
	/// </summary>
	public void refundResources (string type, int hp, int hpMax, int x, int y) {
		// Multiplying before dividing keeps the fraction: 10 * 15 = 150, and 150 / 20 = 7 in
		// integer division, whereas 15 / 20 first would give 0. hpMax must be non-zero.
		int refundMetal = getResourcesRequirement (type, "Metal") * hp / hpMax;
		int refundGold = getResourcesRequirement (type, "Gold") * hp / hpMax;
		int refundSilicon = getResourcesRequirement (type, "Silicon") * hp / hpMax;

		// Refunds always go to the player's ship and pass through the cargo clamp, so a full hold
		// takes in less than the amount computed.
		updateResourceReserves ("Metal", refundMetal, TileMap, "refund " + type);
		updateResourceReserves ("Gold", refundGold, TileMap, "refund " + type);
		updateResourceReserves ("Silicon", refundSilicon, TileMap, "refund " + type);

		// Each note shown steps this first argument by 0.5, so up to three notes at the same
		// structure centre get distinct values, in the order metal, gold, silicon.
		float printPosition = 0.0f;
		if (refundMetal > 0) {
			GetComponent<ManagerParticles> ().printNotification (printPosition, "+ " + refundMetal, GetComponent<ManagerParticles> ().getCenterVectorOfStructure (x, y, TileMap), resourceMetal);
			printPosition += 0.5f;
		}
		if (refundGold > 0) {
			GetComponent<ManagerParticles> ().printNotification (printPosition, "+ " + refundGold, GetComponent<ManagerParticles> ().getCenterVectorOfStructure (x, y, TileMap), resourceGold);
			printPosition += 0.5f;
		}
		if (refundSilicon > 0) {
			GetComponent<ManagerParticles> ().printNotification (printPosition, "+ " + refundSilicon, GetComponent<ManagerParticles> ().getCenterVectorOfStructure (x, y, TileMap), resourceSilicon);
		}
	}

	/// <summary>
	/// The ship is gone: every reserve and all cargo space with it.
	/// </summary>
	public void destroyAllCargo (GameObject ship) {
		StructureInfo info = ship.GetComponent<Structures> ().structure [0];
		info.reservesMetal = 0;
		info.reservesGold = 0;
		info.reservesSilicon = 0;
		info.reservesWater = 0;
		info.reservesFood = 0;
		info.cargoCurrent = 0;
		// cargoMax goes to 0 too, so any later gain on this ship is cut to nothing until Cargo is
		// added back.
		info.cargoMax = 0;
		if (ship.name == "TileMap") {
			updateResourcePanel (ship);
		}
	}

	/// <summary>
	/// New game: the player's ship gets the starter reserves and credits. Cargo space is the base
	/// capacity plus every crate and rack already on the ship.
	/// </summary>
	public void loadDefaultStarterResources () {
		Structures structures = TileMap.GetComponent<Structures> ();
		StructureInfo info = structures.structure [0];

		// Reserves are overwritten, not added to, so whatever the ship held before is discarded.
		info.reservesMetal = structures.returnDefaultMetal ();
		info.reservesGold = structures.returnDefaultGold ();
		info.reservesSilicon = structures.returnDefaultSilicon ();
		info.reservesWater = structures.returnDefaultWater ();
		info.reservesFood = structures.returnDefaultFood ();
		info.credits = structures.returnDefaultCredits ();

		info.cargoMax = structures.returnDefaultCargo ();
		// crateList holds tile coordinates, and the structure on each tile decides through
		// returnCargoType how much space it adds.
		foreach (Vector2 crate in info.crateList) {
			info.cargoMax += structures.returnCargoType (TileMap.GetComponent<Tiles> ().tiles [(int)crate.x, (int)crate.y].structureType);
		}
		// cargoCurrent is rebuilt from the reserves to keep the one-unit-per-resource rule.
		// Nothing here caps it at cargoMax, and credits are left out.
		info.cargoCurrent = info.reservesMetal + info.reservesGold + info.reservesSilicon + info.reservesWater + info.reservesFood;

		updateResourcePanel (TileMap);
	}

	public void updateResourcePanel (GameObject ship) {
		StructureInfo info = ship.GetComponent<Structures> ().structure [0];
		// Every label is written from the given ship, so passing a ship other than the player's
		// would show that ship's reserves in the player's panel.
		textMetal.GetComponent<Text> ().text = info.reservesMetal.ToString ();
		textGold.GetComponent<Text> ().text = info.reservesGold.ToString ();
		textSilicon.GetComponent<Text> ().text = info.reservesSilicon.ToString ();
		textFood.GetComponent<Text> ().text = info.reservesFood.ToString ();
		textWater.GetComponent<Text> ().text = info.reservesWater.ToString ();
		textCredit.GetComponent<Text> ().text = info.credits.ToString ();

		// After the labels, the cargo text and the updateCargoSlider flag are set on the ship's
		// own Structures.
		ship.GetComponent<Structures> ().updateCargoText ();
		ship.GetComponent<Structures> ().updateCargoSlider = true;
	}
}
