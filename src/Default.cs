using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The ship a new game starts with when no starter save is used: its colours, and its tiles built
/// through the same job completion the crew's building ends in (ManagerJobs.completeJob), so the
/// structure lists, power, pathfinding and textures are set up as for any built ship.
/// </summary>
public class Default : MonoBehaviour {

	// Also shown on the crew panels of the new game menu, before any ship exists.
	public Color generalUniform = new Color(0.35f, 0.45f, 0.65f, 1f);

	// An 11 x 9 hull ring around tile (56, 66), where the camera starts, split by a hull wall at x
	// 56 with a door: crew quarters on the left, engineering on the right.
	int shipLeft = 51;
	int shipRight = 61;
	int shipBottom = 62;
	int shipTop = 70;
	int shipWall = 56;

	/// <summary>
	/// Gives every colour that a colour import would otherwise load a plain value.
	/// </summary>
	public void loadDefaultColors(GameObject ship) {
		StructureInfo s = ship.GetComponent<Structures>().structure[0];
		Color frame = new Color(0.45f, 0.47f, 0.5f, 1f);
		Color console = new Color(0.4f, 0.42f, 0.45f, 1f);
		Color on = new Color(0.3f, 0.9f, 0.4f, 1f);
		Color off = new Color(0.9f, 0.3f, 0.3f, 1f);
		Color amber = new Color(0.95f, 0.75f, 0.2f, 1f);
		Color blue = new Color(0.35f, 0.65f, 1f, 1f);
		Color orange = new Color(1f, 0.55f, 0.2f, 1f);

		//ship components
		s.structureConstructionColor = amber;
		s.structureHullColor = new Color(0.55f, 0.58f, 0.62f, 1f);
		s.structureHullArmorColor = frame;
		s.structureHullExteriorColor = new Color(0.35f, 0.37f, 0.4f, 1f);
		s.structureFloorColor = new Color(0.28f, 0.3f, 0.33f, 1f);
		s.structureLeakColor = new Color(0.8f, 0.25f, 0.2f, 1f);
		s.structureCrateColor = new Color(0.6f, 0.5f, 0.35f, 1f);
		s.structureEngineColor = frame;
		s.structureEngineThrustColor = new Color(0.4f, 0.7f, 1f, 1f);
		s.structureBedColor = new Color(0.35f, 0.45f, 0.65f, 1f);
		s.structureChairColor = frame;
		s.structureCaptainsChairColor = new Color(0.5f, 0.45f, 0.35f, 1f);
		s.structureCaptainsChairModeColor = amber;
		s.structureWarpDriveColor = frame;
		s.structureWarpDriveModeColor = new Color(0.6f, 0.4f, 1f, 1f);
		s.structureSMiningLaserColor = frame;
		s.structureSMiningLaserModeColor = orange;
		s.structureTableColor = new Color(0.5f, 0.45f, 0.4f, 1f);
		s.structureFoodColor = new Color(0.6f, 0.6f, 0.6f, 1f);
		s.structurePlantBoxColor = new Color(0.45f, 0.35f, 0.25f, 1f);
		s.structurePlantColor = new Color(0.3f, 0.75f, 0.3f, 1f);
		s.structurePlantDirtColor = new Color(0.35f, 0.25f, 0.15f, 1f);
		s.structureReactorColor = frame;
		s.structureReactorModeColor = on;
		s.structureNavConsoleColor = console;
		s.structureNavConsoleModeColor = new Color(0.3f, 0.8f, 1f, 1f);
		s.structureRadarConsoleColor = console;
		s.structureRadarConsoleModeColor = new Color(0.3f, 1f, 0.6f, 1f);
		s.structureTargetingConsoleColor = console;
		s.structureTargetingConsoleModeColor = off;
		s.structureShieldConsoleColor = console;
		s.structureShieldConsoleModeColor = blue;
		s.structureArmorConsoleColor = console;
		s.structureArmorConsoleModeColor = amber;
		s.structureCommunicationsConsoleColor = console;
		s.structureCommunicationsConsoleModeColor = new Color(0.9f, 0.9f, 0.4f, 1f);
		s.structureHeatConsoleColor = console;
		s.structureHeatConsoleModeColor = orange;
		s.structureResearchConsoleColor = console;
		s.structureResearchConsoleModeColor = new Color(0.7f, 0.4f, 1f, 1f);
		s.structureMiningConsoleColor = console;
		s.structureMiningConsoleModeColor = orange;
		s.structureCommsArrayColor = frame;
		s.structureHeatSinkColor = new Color(0.55f, 0.45f, 0.4f, 1f);
		s.structureColorGlass = new Color(0.6f, 0.8f, 0.9f, 0.5f);
		s.structureLifeSupportColor = frame;
		s.structureLifeSupportModeColor = new Color(0.4f, 0.85f, 1f, 1f);
		s.structureLaserColor = frame;
		s.structureLaserModeColor = off;
		s.structureShieldColor = frame;
		s.structureShieldModeColor = blue;
		s.structureShieldBoostColor = blue;
		s.structureArmorRepairerColor = amber;
		s.structureAirlockColor = frame;
		s.structureAirlockModeColor = on;
		s.structureTorpedoColor = frame;
		s.structureTorpedoModeColor = orange;
		s.structureRocketColor = frame;
		s.structureRocketModeColor = amber;
		s.structurePlasmaColor = frame;
		s.structurePlasmaModeColor = new Color(0.4f, 1f, 0.5f, 1f);
		s.structureRailgunColor = frame;
		s.structureRailgunModeColor = new Color(0.5f, 0.8f, 1f, 1f);
		s.structureEMPColor = frame;
		s.structureEMPModeColor = new Color(0.6f, 0.6f, 1f, 1f);
		s.structureChaingunColor = frame;
		s.structureChaingunModeColor = new Color(1f, 0.85f, 0.4f, 1f);
		s.structureFloorMarkingColor = amber;
		s.structureHullMarkingColor = amber;
		s.structureHullBraceColor = frame;
		s.structureHealthPadColor = frame;
		s.structureHealthPadModeColor = on;
		s.structureCPUColor = console;
		s.structureCPUModeColor = new Color(0.3f, 0.9f, 0.9f, 1f);
		s.structureRadarColor = frame;
		s.structureWaterCoolerColor = frame;
		s.structureWaterCoolerModeColor = blue;
		s.structureWeaponUpgradeColor = off;
		s.structureEnergyUpgradeColor = blue;
		s.structureProjectileUpgradeColor = amber;
		s.structureExplosiveUpgradeColor = orange;
		s.structureShipCoreColor = frame;
		s.structureShipCoreModeColor = new Color(1f, 0.9f, 0.4f, 1f);
		s.structureSolarColor = new Color(0.3f, 0.35f, 0.5f, 1f);
		s.structureSolarModeColor = blue;
		s.structureDoorColor = frame;
		s.structureDoorColorOpen = on;
		s.structureDoorColorClosed = off;
		s.preTargetLineColor = new Color(1f, 0.5f, 0.3f, 0.5f);
		s.targetLineColor = off;
		s.preMiningLineColor = new Color(1f, 0.7f, 0.3f, 0.5f);
		s.miningLineColor = orange;

		//uniforms
		s.generalUniform = generalUniform;
		s.scienceUniform = new Color(0.4f, 0.7f, 0.9f, 1f);
		s.systemsUniform = new Color(0.9f, 0.8f, 0.3f, 1f);
		s.engineerUniform = orange;
		s.militaryUniform = new Color(0.8f, 0.25f, 0.25f, 1f);
		s.captainUniform = new Color(0.6f, 0.4f, 0.8f, 1f);

		//items
		s.itemWeldColor = amber;
		s.itemTabletColor = blue;
		s.itemHeadsetColor = frame;
		s.upgradeEVAColor = new Color(0.85f, 0.85f, 0.9f, 1f);
		s.decorationEVAGlassColor = new Color(0.6f, 0.85f, 1f, 0.6f);
		s.itemFireFightColor = off;
		s.itemCleanDirtColor = on;
		s.itemWaterCanColor = blue;

		//people
		s.bloodColor = new Color(0.6f, 0.05f, 0.05f, 1f);

		//ui
		s.healthBar = on;
		s.oxygenBar = blue;
		s.structureBar = new Color(0.8f, 0.8f, 0.8f, 1f);
		s.weaponRepeatBar = orange;
		s.structurePanelPowerOnColor = on;
		s.structurePanelPowerOffColor = off;
		s.energyBar = amber;
		s.moraleBar = new Color(0.7f, 0.5f, 1f, 1f);
		s.experienceBar = blue;
		s.workIconColor = amber;
		s.prioritizeIconColor = orange;
		s.dragIconColor = new Color(0.6f, 0.8f, 1f, 1f);
		s.removeIconColor = off;
	}

	/// <summary>
	/// Builds the starting ship on an empty map: hull, then floor, then the ship core, the power and
	/// every other structure.
	/// </summary>
	public void loadBuildDefaultTiles(GameObject ship) {
		//hull over the whole ship first, as a player drags it out, so no floor ever borders space;
		//the ring's corners are hull corners turned as placed by hand (0 top left, 1 top right, 2
		//bottom right, 3 bottom left)
		for (int x = shipLeft; x <= shipRight; x++) {
			for (int y = shipBottom; y <= shipTop; y++) {
				if (x == shipLeft && y == shipTop) {
					buildStructure(ship, "HullCorner", x, y, 0, new Vector2(1, 1));
				} else if (x == shipRight && y == shipTop) {
					buildStructure(ship, "HullCorner", x, y, 1, new Vector2(1, 1));
				} else if (x == shipRight && y == shipBottom) {
					buildStructure(ship, "HullCorner", x, y, 2, new Vector2(1, 1));
				} else if (x == shipLeft && y == shipBottom) {
					buildStructure(ship, "HullCorner", x, y, 3, new Vector2(1, 1));
				} else {
					buildTile(ship, "Hull", x, y);
				}
			}
		}

		//then floor over the inside, except the inner wall and the tiles a corner points at, where
		//floor cannot be laid
		for (int x = shipLeft + 1; x <= shipRight - 1; x++) {
			for (int y = shipBottom + 1; y <= shipTop - 1; y++) {
				if (x != shipWall && !((x == shipLeft + 1 || x == shipRight - 1) && (y == shipBottom + 1 || y == shipTop - 1))) {
					buildTile(ship, "Floor", x, y);
				}
			}
		}

		// A structure only takes power with a path to the ship core, so the new tiles must be in
		// the graphs before the core and the powered structures go in.
		AstarPath.active.FlushGraphUpdates();

		//engineering: core, reactor and CPU first so the rest can be powered
		buildStructure(ship, "ShipCore", 59, 66, 0, new Vector2(1, 1));
		buildStructure(ship, "MReactor", 57, 67, 0, new Vector2(2, 2));
		buildStructure(ship, "CPU", 60, 64, 0, new Vector2(1, 1));
		buildStructure(ship, "SLifeSupport", 60, 65, 0, new Vector2(1, 1));

		//quarters: a bed each for the four crew, food and water
		buildStructure(ship, "Bed", 53, 68, 0, new Vector2(1, 2));
		buildStructure(ship, "Bed", 54, 68, 0, new Vector2(1, 2));
		buildStructure(ship, "Bed", 55, 68, 0, new Vector2(1, 2));
		buildStructure(ship, "Bed", 52, 67, 0, new Vector2(1, 2));
		// food is taken from the tile it faces (rotation 3: x+1, into the room)
		buildStructure(ship, "Food", 52, 65, 3, new Vector2(1, 1));
		buildStructure(ship, "WaterCooler", 52, 64, 0, new Vector2(1, 1));
		//a small crate in the corner by the engine: the starter reserves need more cargo space
		//than the ship's base
		buildStructure(ship, "SCrate", 55, 63, 0, new Vector2(1, 1));

		//two small engines through the bottom hull, enough to outweigh the ship's mass
		buildStructure(ship, "SEngine", 53, shipBottom, 0, new Vector2(2, 3));
		buildStructure(ship, "SEngine", 58, shipBottom, 0, new Vector2(2, 3));

		buildStructure(ship, "Airlock", 58, shipTop, 0, new Vector2(1, 1));
		buildStructure(ship, "Door", shipWall, 66, 0, new Vector2(1, 1));
		// A finished door is closed (mode 2); the starting door stands open (mode 1), as enemy ship
		// doors are set on load, so the crew can cross between the rooms.
		ship.GetComponent<Tiles>().tiles[shipWall, 66].structureMode = 1;
		ship.GetComponent<Tiles>().updateTexture(shipWall, 66, false, "Door");
		ship.GetComponent<Tiles>().updateTileMesh("All");
	}

	/// <summary>
	/// Plans a hull or floor tile as a drag build does and completes the job at once, without cost
	/// or sound.
	/// </summary>
	void buildTile(GameObject ship, string type, int x, int y) {
		ship.GetComponent<Tiles>().tiles[x, y].toBecome = type;
		GetComponent<ManagerJobs>().completeJob(x, y, ship, false, false);
	}

	/// <summary>
	/// Plans a structure as MouseTile.placeStructure does, every part holding its own copy of the
	/// part list with the origin first, and completes the job at the origin, without cost or sound.
	/// </summary>
	void buildStructure(GameObject ship, string type, int x, int y, int rotation, Vector2 scale) {
		List<Vector3> tileList = new List<Vector3>();
		tileList.Add(new Vector3(x, y, rotation));
		if (scale == new Vector2(1, 2)) {
			tileList.Add(new Vector3(x, y + 1, rotation));
		} else if (scale == new Vector2(2, 2)) {
			tileList.Add(new Vector3(x, y + 1, rotation));
			tileList.Add(new Vector3(x + 1, y + 1, rotation));
			tileList.Add(new Vector3(x + 1, y, rotation));
		} else if (scale == new Vector2(2, 3)) {
			tileList.Add(new Vector3(x, y + 1, rotation));
			tileList.Add(new Vector3(x + 1, y + 1, rotation));
			tileList.Add(new Vector3(x + 1, y, rotation));
			tileList.Add(new Vector3(x + 1, y - 1, rotation));
			tileList.Add(new Vector3(x, y - 1, rotation));
		}
		foreach (Vector3 tL in tileList) {
			ship.GetComponent<Tiles>().tiles[(int)tL.x, (int)tL.y].structureParts = new List<Vector3>(tileList);
			ship.GetComponent<Tiles>().tiles[(int)tL.x, (int)tL.y].toBecome = type;
		}
		GetComponent<ManagerJobs>().completeJob(x, y, ship, false, false);
	}
}
