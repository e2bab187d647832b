/*
 * Runs the fire simulation on a ship's tile grid and supplies the colours, UV coordinates and
 * pathfinding updates that redraw each tile. A burning tile is ticked by incrementFire, which
 * grows or shrinks its fireValue and damages it. updateFire then turns that value into a small,
 * medium or large pooled fire effect, a looping sound and an unwalkable floor node, or tears them
 * down and restores power once the value reaches zero. startFire, startRandomFire and spreadFire
 * are the entry points that add tiles to the ship's fires list, and stopAllFires walks that list
 * to put every fire out. All of them read and write the shared tiles array and the Structures,
 * ManagerAudio and A* components.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class Tiles : MonoBehaviour {

	public int getTileHPMax(int x, int y, string source) {
		// if the tile is being destroyed, return the tilesHPMax for the destroyed tile type
		buildTileType = tiles[x,y].toBecome;
		// With no pending target, or when the pending job is a removal, the HP comes from what is
		// on the tile now. A structure takes precedence over the floor or hull beneath it.
		if(buildTileType == null || buildTileType == "Remove") {
			if(tiles[x,y].structureType != null) {
				buildTileType = tiles[x,y].structureType;
			} else {
				buildTileType = tiles[x,y].tileType;
			}
		}

		// Looks up the "TileHP" requirement for the chosen type from ManagerResources.
		return Manager.GetComponent<ManagerResources>().getResourcesRequirement(buildTileType, "TileHP");
	}

	public Color getStructureColor(string type) {

		// The checks run top to bottom and the first match returns. Size variants such as S, M and
		// L share one colour, so adding a type means adding a comparison to one of these chains.
		if(type == "Hull" || type == "HullCorner") {
			return hullColor;
		}

		if(type == "Floor") {
			return floorColor;
		}

		if (type == "SCrate" || type == "MCrate" || type == "LCrate" || type == "CargoRack") {
			return structureCrateColor;
		}

		if (type == "SArmorPlate" || type == "MArmorPlate" || type == "LArmorPlate") {
			return hullArmorColor;
		}

		if (type == "STable" || type == "MTable" || type == "LTable") {
			return structureTableColor;
		}

		if (type == "Food") {
			return structureFoodColor;
		}

		if (type == "Door") {
			return structureDoorColor;
		}

		if (type == "Bed") {
			return structureBedColor;
		}

		if (type == "Chair") {
			return structureChairColor;
		}

		if (type == "CaptainsChair") {
			return structureCaptainsChairColor;
		}

		if (type == "WarpDrive") {
			return structureWarpDriveColor;
		}

		if (type == "SMiningLaser") {
			return structureSMiningLaserColor;
		}

		if (type == "SPlant" || type == "MPlant" || type == "LPlant") {
			return structurePlantBoxColor;
		}

		if (type == "SReactor" || type == "MReactor" || type == "LReactor") {
			return structureReactorColor;
		}

		if (type == "SLifeSupport") {
			return structureLifeSupportColor;
		}

		if (type == "HealthPad") {
			return structureHealthPadColor;
		}

		if (type == "Airlock") {
			return structureAirlockColor;
		}

		if (type == "SShield") {
			return structureShieldColor;
		}

		if (type == "SShieldBoost") {
			return structureShieldBoostColor;
		}

		if (type == "SArmorRepairer") {
			return structureArmorRepairerColor;
		}

		if (type == "FloorMarking") {
			return structureFloorMarkingColor;
		}

		if (type == "HullMarking") {
			return structureHullMarkingColor;
		}

		if (type == "HullBrace") {
			return structureHullBraceColor;
		}

		if (type == "SLaser") {
			return structureLaserColor;
		}

		if (type == "SRocket") {
			return structureRocketColor;
		}

		if (type == "STorpedo") {
			return structureTorpedoColor;
		}

		if (type == "SRocket") {
			return structureRocketColor;
		}

		if (type == "SPlasma") {
			return structurePlasmaColor;
		}

		if (type == "SEMP") {
			return structureEMPColor;
		}

		if (type == "SRailgun") {
			return structureRailgunColor;
		}

		if (type == "SEMP") {
			return structureEMPColor;
		}

		if (type == "SChaingun") {
			return structureChaingunColor;
		}

		if(type == "MSolar" || type == "SSolar") {
			return structureSolarColor;
		}

		if(type == "MiniEngine" || type == "SEngine" || type == "MEngine" || type == "LEngine") {
			return structureEngineColor;
		}

		if (type == "NavigationConsole") {
			return structureNavConsoleColor;
		}

		if (type == "RadarConsole") {
			return structureRadarConsoleColor;
		}

		if (type == "TargetingConsole") {
			return structureTargetingConsoleColor;
		}

		if(type == "ShieldConsole") {
			return structureShieldConsoleColor;
		}

		if(type == "ArmorConsole") {
			return structureArmorConsoleColor;
		}

		if(type == "CommunicationsConsole") {
			return structureCommunicationsConsoleColor;
		}

		if(type == "HeatConsole") {
			return structureHeatConsoleColor;
		}

		if(type == "ResearchConsole") {
			return structureResearchConsoleColor;
		}

		if(type == "MiningConsole") {
			return structureMiningConsoleColor;
		}

		if (type == "CommsArray") {
			return structureCommsArrayColor;
		}

		if(type == "CPU" || type == "CPUPanel") {
			return structureCPUColor;
		}

		if(type == "Radar") {
			return structureRadarColor;
		}

		if(type == "WaterCooler") {
			return structureWaterCoolerColor;
		}

		// Every weapon and system upgrade module shares one structure colour. getModeColor gives
		// several of them separate overlay colours.
		if(type == "MiningExtender" || type == "EnergyPenetration" || type == "ProjectilePenetration" || type == "ExplosivePenetration" || type == "ShieldAmplifier" || type == "ArmorAmplifier") {
			return structureWeaponUpgradeColor;
		}

		if (type == "ShipCore") {
			return structureShipCoreColor;
		}

		if(type == "SHeatVent" || type == "MHeatVent") {
			return structureHeatVentColor;
		}

		// An unrecognised type logs a message and returns a fully transparent colour, so the
		// structure layer draws nothing for it.
		print("structure no color");

		return Color.clear;
	}

	/// <summary>
	/// Returns the overlay colour drawn on the structure-mode layer. Unlike getStructureColor, the
	/// fallback for an unknown type is opaque white, not transparent.
	/// </summary>
	public Color getModeColor(string type) {

		if(type == "SCrate" || type == "MCrate" || type == "LCrate" || type == "CargoRack") {
			return structureCrateColor;
		}

		if (type == "SArmorRepairer" || type == "ArmorAmplifier") {
			// Armor repairers and amplifiers reuse the armor plate colour with its transparency
			// adjusted by 0.85. This keeps them distinct from plates, which return hullArmorColor
			// unchanged.
			return adjustColorTransparency(hullArmorColor, 0.85f);
		}

		if (type == "SArmorPlate" || type == "MArmorPlate" || type == "LArmorPlate" || type == "ArmorConsole") {
			return hullArmorColor;
		}

		if (type == "MiniEngine" || type == "SEngine" || type == "MEngine" || type == "LEngine") {
			return structureEngineThrustColor;
		}

		if (type == "Bed") {
			return structureBedColor;
		}

		if (type == "SPlant" || type == "MPlant" || type == "LPlant") {
			return structurePlantBoxColor;
		}

		if (type == "SReactor" || type == "MReactor" || type == "LReactor") {
			return structureReactorModeColor;
		}

		if (type == "NavigationConsole") {
			return structureNavConsoleModeColor;
		}

		// Consoles are grouped with the hardware they control. The radar joins its console, and
		// comms arrays, shield boosters and amplifiers join their consoles, so linked pieces show
		// the same mode colour.
		if (type == "RadarConsole" || type == "Radar") {
			return structureRadarConsoleModeColor;
		}

		if (type == "CPU" || type == "CPUPanel") {
			return structureCPUModeColor;
		}

		if(type == "WaterCooler") {
			return structureWaterCoolerModeColor;
		}
	
		if(type == "TargetingConsole") {
			return structureTargetingConsoleModeColor;
		}

		if (type == "ShieldConsole" || type == "SShieldBoost" || type == "ShieldAmplifier") {
			return structureShieldConsoleModeColor;
		}

		if (type == "CommunicationsConsole" || type == "CommsArray") {
			return structureCommunicationsConsoleModeColor;
		}

		if(type == "HeatConsole") {
			return structureHeatConsoleModeColor;
		}

		if(type == "ResearchConsole") {
			return structureResearchConsoleModeColor;
		}

		if(type == "MiningConsole") {
			return structureMiningConsoleModeColor;
		}

		if(type == "SHeatVent" || type == "MHeatVent") {
			return heatVentColor;
		}

		if (type == "SLifeSupport") {
			return structureLifeSupportModeColor;
		}

		if (type == "HealthPad") {
			return structureHealthPadModeColor;
		}

		if (type == "SLaser") {
			return structureLaserModeColor;
		}

		if (type == "SMiningLaser" || type == "MiningExtender") {
			return structureSMiningLaserModeColor;
		}

		if(type == "EnergyPenetration") {
			return structureEnergyUpgradeColor;
		}

		if(type == "ProjectilePenetration") {
			return structureProjectileUpgradeColor;
		}

		if(type == "ExplosivePenetration") {
			return structureExplosiveUpgradeColor;
		}

		if (type == "ShipCore") {
			return structureShipCoreModeColor;
		}

		if (type == "WarpDrive") {
			return structureWarpDriveModeColor;
		}

		if (type == "CaptainsChair") {
			return structureCaptainsChairModeColor;
		}

		if (type == "SShield") {
			return structureShieldModeColor;
		}

		if (type == "Airlock") {
			return structureAirlockModeColor;
		}

		if (type == "STorpedo") {
			return structureTorpedoModeColor;
		}

		if (type == "SRocket") {
			return structureRocketModeColor;
		}

		if (type == "SPlasma") {
			return structurePlasmaModeColor;
		}

		if (type == "SRailgun") {
			return structureRailgunModeColor;
		}

		if (type == "SEMP") {
			return structureEMPModeColor;
		}

		if (type == "SChaingun") {
			return structureChaingunModeColor;
		}

		if(type == "SSolar" || type == "MSolar") {
			return structureSolarModeColor;
		}

		// Plant and Food both map to structurePlantColor. Dirt has its own colour.
		if(type == "Plant") {
			return structurePlantColor;
		}

		if(type == "Dirt") {
			return structurePlantDirtColor;
		}

		if(type == "Food") {
			return structurePlantColor;
		}

		return Color.white;
	}

	/// <summary>
	/// Writes the four corner UVs of one tile quad into each of the five layer arrays, starting at
	/// uvLocation. Every formula has the shape index * texLocX + 2 * index * offsetx + offsetx, so
	/// each atlas cell spans texLocX + 2 * offsetx. The quad samples only the inner texLocX, with
	/// an offsetx margin on both sides. For example, with texLocX 0.1, offsetx 0.01 and texture.x
	/// 2, the left edge is 0.2 + 0.04 + 0.01 = 0.25 and the right edge is 0.35.
	/// </summary>
	public void updateUVTexture(int uvLocation, Vector2 texture, Vector2 textureEnvironment, Vector2 textureStructure, Vector2 textureStructureMode, Vector2 textureExterior) {
		// Corner order is the same in all five layers. Corner 0 is (left, top), corner 1 is
		// (right, top), corner 2 is (right, bottom) and corner 3 is (left, bottom), where top is
		// the larger v. The mesh's triangles depend on this order.
		newUV[uvLocation + 0] = new Vector2(texLocX * texture.x + 2 * texture.x * offsetx + offsetx, (texLocY * texture.y) + 2 * texture.y * offsety + offsety + texLocY);
		newUV[uvLocation + 1] = new Vector2(texLocX * texture.x + 2 * texture.x * offsetx + offsetx + texLocX, (texLocY * texture.y) + 2 * texture.y * offsety + offsety + texLocY);
		newUV[uvLocation + 2] = new Vector2(texLocX * texture.x + 2 * texture.x * offsetx + offsetx + texLocX, (texLocY * texture.y) + 2 * texture.y * offsety + offsety);
		newUV[uvLocation + 3] = new Vector2(texLocX * texture.x + 2 * texture.x * offsetx + offsetx, (texLocY * texture.y) + 2 * texture.y * offsety + offsety);

		newUVEnvironment[uvLocation + 0] = new Vector2(texLocX * textureEnvironment.x + 2 * textureEnvironment.x * offsetx + offsetx, (texLocY * textureEnvironment.y) + 2 * textureEnvironment.y * offsety + offsety + texLocY);
		newUVEnvironment[uvLocation + 1] = new Vector2(texLocX * textureEnvironment.x + 2 * textureEnvironment.x * offsetx + offsetx + texLocX, (texLocY * textureEnvironment.y) + 2 * textureEnvironment.y * offsety + offsety + texLocY);
		newUVEnvironment[uvLocation + 2] = new Vector2(texLocX * textureEnvironment.x + 2 * textureEnvironment.x * offsetx + offsetx + texLocX, (texLocY * textureEnvironment.y) + 2 * textureEnvironment.y * offsety + offsety);
		newUVEnvironment[uvLocation + 3] = new Vector2(texLocX * textureEnvironment.x + 2 * textureEnvironment.x * offsetx + offsetx, (texLocY * textureEnvironment.y) + 2 * textureEnvironment.y * offsety + offsety);

		newUVStructures[uvLocation + 0] = new Vector2(texLocX * textureStructure.x + 2 * textureStructure.x * offsetx + offsetx, (texLocY * textureStructure.y) + 2 * textureStructure.y * offsety + offsety + texLocY);
		newUVStructures[uvLocation + 1] = new Vector2(texLocX * textureStructure.x + 2 * textureStructure.x * offsetx + offsetx + texLocX, (texLocY * textureStructure.y) + 2 * textureStructure.y * offsety + offsety + texLocY);
		newUVStructures[uvLocation + 2] = new Vector2(texLocX * textureStructure.x + 2 * textureStructure.x * offsetx + offsetx + texLocX, (texLocY * textureStructure.y) + 2 * textureStructure.y * offsety + offsety);
		newUVStructures[uvLocation + 3] = new Vector2(texLocX * textureStructure.x + 2 * textureStructure.x * offsetx + offsetx, (texLocY * textureStructure.y) + 2 * textureStructure.y * offsety + offsety);

		newUVStructuresMode[uvLocation + 0] = new Vector2(texLocX * textureStructureMode.x + 2 * textureStructureMode.x * offsetx + offsetx, (texLocY * textureStructureMode.y) + 2 * textureStructureMode.y * offsety + offsety + texLocY);
		newUVStructuresMode[uvLocation + 1] = new Vector2(texLocX * textureStructureMode.x + 2 * textureStructureMode.x * offsetx + offsetx + texLocX, (texLocY * textureStructureMode.y) + 2 * textureStructureMode.y * offsety + offsety + texLocY);
		newUVStructuresMode[uvLocation + 2] = new Vector2(texLocX * textureStructureMode.x + 2 * textureStructureMode.x * offsetx + offsetx + texLocX, (texLocY * textureStructureMode.y) + 2 * textureStructureMode.y * offsety + offsety);
		newUVStructuresMode[uvLocation + 3] = new Vector2(texLocX * textureStructureMode.x + 2 * textureStructureMode.x * offsetx + offsetx, (texLocY * textureStructureMode.y) + 2 * textureStructureMode.y * offsety + offsety);

		newUVExterior[uvLocation + 0] = new Vector2(texLocX * textureExterior.x + 2 * textureExterior.x * offsetx + offsetx, (texLocY * textureExterior.y) + 2 * textureExterior.y * offsety + offsety + texLocY);
		newUVExterior[uvLocation + 1] = new Vector2(texLocX * textureExterior.x + 2 * textureExterior.x * offsetx + offsetx + texLocX, (texLocY * textureExterior.y) + 2 * textureExterior.y * offsety + offsety + texLocY);
		newUVExterior[uvLocation + 2] = new Vector2(texLocX * textureExterior.x + 2 * textureExterior.x * offsetx + offsetx + texLocX, (texLocY * textureExterior.y) + 2 * textureExterior.y * offsety + offsety);
		newUVExterior[uvLocation + 3] = new Vector2(texLocX * textureExterior.x + 2 * textureExterior.x * offsetx + offsetx, (texLocY * textureExterior.y) + 2 * textureExterior.y * offsety + offsety);
	}

	/// <summary>
	/// Gives all four vertices of the tile's quad one flat colour in each layer, using the same
	/// uvLocation indexing as updateUVTexture, so the two must be called with matching locations.
	/// </summary>
	public void updateUVColor(int uvLocation, Color tileColor, Color environmentColor, Color structureColor, Color modeColor, Color exteriorColor) {
		colorsTiles[uvLocation + 0] = tileColor;
		colorsTiles[uvLocation + 1] = tileColor;
		colorsTiles[uvLocation + 2] = tileColor;
		colorsTiles[uvLocation + 3] = tileColor;

		colorsEnvironment[uvLocation + 0] = environmentColor;
		colorsEnvironment[uvLocation + 1] = environmentColor;
		colorsEnvironment[uvLocation + 2] = environmentColor;
		colorsEnvironment[uvLocation + 3] = environmentColor;

		colorsStructures[uvLocation + 0] = structureColor;
		colorsStructures[uvLocation + 1] = structureColor;
		colorsStructures[uvLocation + 2] = structureColor;
		colorsStructures[uvLocation + 3] = structureColor;

		colorsStructuresMode[uvLocation + 0] = modeColor;
		colorsStructuresMode[uvLocation + 1] = modeColor;
		colorsStructuresMode[uvLocation + 2] = modeColor;
		colorsStructuresMode[uvLocation + 3] = modeColor;

		colorsExterior[uvLocation + 0] = exteriorColor;
		colorsExterior[uvLocation + 1] = exteriorColor;
		colorsExterior[uvLocation + 2] = exteriorColor;
		colorsExterior[uvLocation + 3] = exteriorColor;
	}

	public void loadTileMapData(int x, int y, GameObject ship) {
		// check to see if this is the player ship and update pathfinding graph accordingly
		float pathfindingHeightChange = 0;
		if(!isPlayerShip) {
			pathfindingHeightChange = 15;
		}

		// update pathfinding graph
		float shipPositionX = x + gameObject.transform.position.x;
		float shipPositionZ = y + (gameObject.transform.position.z - 1);
		updateFloorPath = new Pathfinding.GraphUpdateObject (new Bounds (new Vector3 (shipPositionX + 0.5f,pathfindingHeightChange,shipPositionZ + 0.5f), new Vector3 (1, 1, 1)));
		// The leak and core graphs are always updated at heights 10 and 20, regardless of which
		// ship this is.
		updateLeakPath = new Pathfinding.GraphUpdateObject (new Bounds (new Vector3 (shipPositionX + 0.5f,10,shipPositionZ + 0.5f), new Vector3 (1, 1, 1)));
		updateCorePath = new Pathfinding.GraphUpdateObject (new Bounds (new Vector3 (shipPositionX + 0.5f,20,shipPositionZ + 0.5f), new Vector3 (1, 1, 1)));

		updateFloorPath.modifyWalkability = true;
		updateLeakPath.modifyWalkability = true;
		updateCorePath.modifyWalkability = true;

		// Each of the three graphs takes its walkability from a different tile flag. A tile can
		// therefore be blocked for ordinary movement while staying open on the leak or core graph.
		updateFloorPath.setWalkability = tiles[x,y].isWalkable;
		updateLeakPath.setWalkability = tiles[x,y].isWalkableLeak;
		updateCorePath.setWalkability = tiles[x,y].isWalkableCore;

		AstarPath.active.UpdateGraphs(updateFloorPath);
		AstarPath.active.UpdateGraphs(updateLeakPath);
		AstarPath.active.UpdateGraphs(updateCorePath);

	}

	/// <summary>
	/// Copies the shared working fields (uvLocation, textures and colours) into the tile itself.
	/// Call it only after those fields have been filled for this x,y, or the tile stores another
	/// tile's values.
	/// </summary>
	private void cacheTileClassValues(int x, int y) {
		tiles[x,y].uvLocation = uvLocation;
		tiles[x,y].texture = texture;
		tiles[x,y].textureEnvironment = textureEnvironment;
		tiles[x,y].textureStructure = textureStructure;
		tiles[x,y].textureStructureMode = textureStructureMode;
		tiles[x,y].textureExterior = textureExterior;
		tiles[x,y].tileColor = tileColor;
		tiles[x,y].environmentColor = environmentColor;
		tiles[x,y].structureColor = structureColor;
		tiles[x,y].modeColor = modeColor;
		tiles[x,y].exteriorColor = exteriorColor;
	}

	public void updateFire(int x, int y) {
		// check to see if the fire has gone out
		if(tiles[x,y].fireValue <= 0) {
			// Clamps negative values to zero, because incrementFire subtracts the leak and can
			// push the value below zero.
			tiles[x,y].fireValue = 0;
			// stop the fire if it has burned out

			gameObject.GetComponent<Structures>().removeFire(x,y);
			// fire has gone out, so reset everything

			updateTexture(x,y,false,"fire stop walk update");

			// destroy the fire icon
			if(tiles[x,y].fireIcon != null) {
				// The effect is stopped now but returned to the pool after 0.5 seconds, letting
				// its particles fade. The reference is cleared at once so a new fire on this tile
				// creates a fresh icon.
				StartCoroutine(destroyOldParticle(tiles[x,y].fireIcon,0.5f));
				tiles[x,y].fireIcon = null;
			}

			if(tiles[x,y].soundEffect != null) {
				Manager.GetComponent<ManagerAudio>().stopTileLoop(gameObject,x,y);
			}

			// if the structure was on, turn it back on
			if(tiles[x,y].wasPowered) {
				// Power is only restored when startFire cut it, which it marks with wasPowered.
				// Structures that were already off stay off.
				gameObject.GetComponent<Structures>().powerStructure(x,y,tiles[x,y].structureType,true,"power on post fire");
				tiles[x,y].wasPowered = false;
			}

		} else if(tiles[x,y].fireValue > 0) {

			// if the tile is still walkable, make it unwalkable while it burns
			if(tiles[x,y].isWalkable) {
				// The floor node is blocked at pathfindingHeight, and isWalkable is cleared in the
				// same step. This update runs only on the first tick that finds the tile walkable.
				updateFloorPath = new Pathfinding.GraphUpdateObject (new Bounds (new Vector3 (x + 0.5f + gameObject.transform.position.x,pathfindingHeight,y + 0.5f + (gameObject.transform.position.z - 1)), new Vector3 (1, 1, 1)));
				updateFloorPath.modifyWalkability = true;
				updateFloorPath.setWalkability = false;
				tiles[x,y].isWalkable = false;
				AstarPath.active.UpdateGraphs(updateFloorPath);
			}

			PoolingSystem poolingInstance = PoolingSystem.Instance;
			// The fire value picks one of three bands: 1 to 4 is small, 5 to 8 is medium, and 9 or
			// more is large. An icon from another band is detected by its clone name, faded out,
			// and replaced by the band's prefab.
			if(tiles[x,y].fireValue > 0 && tiles[x,y].fireValue < 5) {
				if(tiles[x,y].fireIcon != null && tiles[x,y].fireIcon.name != "FireSmall(Clone)") {
					StartCoroutine(destroyOldParticle(tiles[x,y].fireIcon,0.5f));
					tiles[x,y].fireIcon = null;
				}

				if(tiles[x,y].fireIcon == null) {
					// The Fire component is given the ship and the tile index so the effect can be
					// tied back to this tile. Larger bands sit slightly lower on z (0.4, 0.3,
					// 0.2).
					tiles[x,y].fireIcon = poolingInstance.InstantiateAPS("FireSmall",new Vector3 (x + transform.position.x + 0.5f,7,y + 0.4f + (transform.position.z - 1)),Quaternion.Euler(0,0,0),MiscParticles);
					tiles[x,y].fireIcon.GetComponent<Fire>().ship = gameObject;
					tiles[x,y].fireIcon.GetComponent<Fire>().x = x;
					tiles[x,y].fireIcon.GetComponent<Fire>().y = y;
				}

				// The fire-loop sound call runs on every tick the tile burns, with the band size
				// passed in, even when the icon was kept.
				Manager.GetComponent<ManagerAudio>().playSoundFireLoop(gameObject,x,y,"Small");

			} else if(tiles[x,y].fireValue >= 5 && tiles[x,y].fireValue < 9) {
				if(tiles[x,y].fireIcon != null && tiles[x,y].fireIcon.name != "FireMedium(Clone)") {
					StartCoroutine(destroyOldParticle(tiles[x,y].fireIcon,0.5f));
					tiles[x,y].fireIcon = null;
				}

				if(tiles[x,y].fireIcon == null) {
					tiles[x,y].fireIcon = poolingInstance.InstantiateAPS("FireMedium",new Vector3 (x + transform.position.x + 0.5f,7,y + 0.3f + (transform.position.z - 1)),Quaternion.Euler(0,0,0),MiscParticles);
					tiles[x,y].fireIcon.GetComponent<Fire>().ship = gameObject;
					tiles[x,y].fireIcon.GetComponent<Fire>().x = x;
					tiles[x,y].fireIcon.GetComponent<Fire>().y = y;
				}

				Manager.GetComponent<ManagerAudio>().playSoundFireLoop(gameObject,x,y,"Medium");

			} else if(tiles[x,y].fireValue >= 9) {
				if(tiles[x,y].fireIcon != null && tiles[x,y].fireIcon.name != "FireLarge(Clone)") {
					StartCoroutine(destroyOldParticle(tiles[x,y].fireIcon,0.5f));
					tiles[x,y].fireIcon = null;
				}

				if(tiles[x,y].fireIcon == null) {
					tiles[x,y].fireIcon = poolingInstance.InstantiateAPS("FireLarge",new Vector3 (x + transform.position.x + 0.5f,7,y + 0.2f + (transform.position.z - 1)),Quaternion.Euler(0,0,0),MiscParticles);
					tiles[x,y].fireIcon.GetComponent<Fire>().ship = gameObject;
					tiles[x,y].fireIcon.GetComponent<Fire>().x = x;
					tiles[x,y].fireIcon.GetComponent<Fire>().y = y;
				}

				Manager.GetComponent<ManagerAudio>().playSoundFireLoop(gameObject,x,y,"Large");
			}

			// An enemy ship's fire icon and its first child go on layer 15, and every other ship's
			// go on layer 13. Both objects are set because only the root's layer changes on
			// assignment.
			if(gameObject.name == "EnemyShip") {
				tiles[x,y].fireIcon.layer = 15;
				tiles[x,y].fireIcon.transform.GetChild(0).gameObject.layer = 15;
			} else {
				tiles[x,y].fireIcon.layer = 13;
				tiles[x,y].fireIcon.transform.GetChild(0).gameObject.layer = 13;
			}
		}
	}

	/// <summary>
	/// Performs one tick of a burning tile. It first adjusts fireValue, then refreshes visuals
	/// through updateFire, then, if still burning, cancels construction and applies damage.
	/// </summary>
	public void incrementFire(int x, int y) {
		// if this tile's structureType is hull or is empty
		if((tiles[x,y].structureType == null && tiles[x,y].tileType == "Hull") || (tiles[x,y].tileType == null && tiles[x,y].structureType == null)) {
			// if there are no structures or floors, or this tile is exposed to space, then set the fire to 0 now
			tiles[x,y].fireValue = 0;
			updateFire(x,y);
			return;
		}


		if(tiles[x,y].leakValue > 0) {
			// if the ship is leaking into a vacuum, the fire is weakened by the leak
			tiles[x,y].fireValue = tiles[x,y].fireValue - (int)(tiles[x,y].leakValue * 1f);
			updateFire(x,y);
		} else {
			// else the fire grows
			if(tiles[x,y].fireValue < 12 && !tiles[x,y].isFireBeingFought) {
				// only if the fire has not reached its maximum and the fire is not on fire fighter duty
				tiles[x,y].fireValue += 1;
				updateFire(x,y);
			}
		}

		if(tiles[x,y].fireValue > 0) {

			// fires turns off construction on built structures
			if(tiles[x,y].structureParts.Count > 0) {
				// Multi-tile structures keep their pending build on the main tile in
				// structureParts[0]. A fire anywhere on the structure flags that job for removal,
				// removes the ship's jobs through ManagerJobs and rebuilds every mesh layer.
				if(tiles[(int)tiles[x,y].structureParts[0].x,(int)tiles[x,y].structureParts[0].y].toBecome != null) {
					tiles[(int)tiles[x,y].structureParts[0].x,(int)tiles[x,y].structureParts[0].y].removeJob = true;
					Manager.GetComponent<ManagerJobs>().removeJobs(gameObject);
					updateTileMesh("All");
				}
			}

			// update tile's HP
			if((tiles[x,y].structureType != null || tiles[x,y].tileType == "Floor") && tiles[x,y].structureType != "Door") {
				// if structureParts.Count > 0 and this is not the main tile,
				// update the main tile, not this one, since the structureParts
				// main item will cascade to this one too
				if(tiles[x,y].structureParts.Count > 0) {
					// Damage goes to the main tile so one structure's HP is not reduced separately
					// through each of its parts.
					updateTileHP((int)tiles[x,y].structureParts[0].x,(int)tiles[x,y].structureParts[0].y,-(int)(tiles[x,y].fireValue * 0.5f),true,true);
				}
				else {
					updateTileHP(x,y,-(int)(tiles[x,y].fireValue * 0.5f),true,true);
				}
			}
		}
	}

	public void startFire(int x, int y, string size) {
		// self destruct screws up the path so turn off fire if self destruct is triggered
		if(gameObject.GetComponent<Structures>().selfDestructCheck) {
			return;
		}

		// "Random" gives 1 to 9, because the int Range excludes its maximum. "Medium" gives 5 and
		// "Large" gives 9, matching the lower bounds of the bands in updateFire. Any other size,
		// including "Small", starts at 1.
		int startingFireValue = 1;
		if (size == "Random") {
			startingFireValue = UnityEngine.Random.Range(1,10);
		} else if (size == "Medium") {
			startingFireValue = 5;
		} else if (size == "Large") {
			startingFireValue = 9;
		}

		// A powered structure is switched off and wasPowered is set so updateFire can switch it
		// back on when the fire dies. This step runs even if the tile is already burning.
		if (tiles[x,y].structureType != null && tiles[x,y].isPowered) {
			gameObject.GetComponent<Structures>().powerStructure(x,y,tiles[x,y].structureType,false,"start fire");
			tiles[x,y].wasPowered = true;
		}

		// Only a tile that is not already burning is added to the fires list and given a starting
		// value. Calling this on a fire neither duplicates the list entry nor resets its strength.
		if(tiles[x,y].fireValue == 0) {
			gameObject.GetComponent<Structures>().structure[0].fires.Add(new Vector2(x,y));
			tiles[x,y].fireValue = startingFireValue;
			updateFire(x,y);
		}
	}

	public void startRandomFire(string size) {
		// find a random floor tile to start the fire on
		Vector2 startingTile = gameObject.GetComponent<Structures>().structure[0].floorList[UnityEngine.Random.Range(0,gameObject.GetComponent<Structures>().structure[0].floorList.Count)];

		startFire((int)startingTile.x,(int)startingTile.y,size);
	}

	public void stopAllFires() {
		// stop all of the fires on this ship
		for(int i = gameObject.GetComponent<Structures>().structure[0].fires.Count - 1; i >= 0; i--) {
			tiles[(int)gameObject.GetComponent<Structures>().structure[0].fires[i].x,(int)gameObject.GetComponent<Structures>().structure[0].fires[i].y].fireValue = 0;
			updateFire((int)gameObject.GetComponent<Structures>().structure[0].fires[i].x,(int)gameObject.GetComponent<Structures>().structure[0].fires[i].y);
		}
	}

	public void spreadFire(int x, int y) {
		if(!Manager.GetComponent<ManagerOptions>().firesSpread) {
			return;
		}

		// if the fire is big enough, then it may spread to other nearby tiles
		if(tiles[x,y].fireValue >= 4 && UnityEngine.Random.Range(0,101) > 60) {
			List<Vector2> candidateTiles = new List<Vector2>();

			// get the surrounding tiles
			// if they are not valid, remove them from the list
			candidateTiles.Add(new Vector2(x-1,y));
			candidateTiles.Add(new Vector2(x+1,y));
			candidateTiles.Add(new Vector2(x,y-1));
			candidateTiles.Add(new Vector2(x,y+1));
			candidateTiles.Add(new Vector2(x-1,y+1));
			candidateTiles.Add(new Vector2(x+1,y+1));
			candidateTiles.Add(new Vector2(x-1,y-1));
			candidateTiles.Add(new Vector2(x+1,y-1));

			// remove any neighbors with tile or structures that are not flammable from the list
			for(int i = candidateTiles.Count - 1; i >= 0; i --) {
				if(!checkNeighbourForFireSuitability((int)candidateTiles[i].x,(int)candidateTiles[i].y)) {
					candidateTiles.RemoveAt(i);
				}
			}

			// there is at least one neighbor available for fire to spread
			if(candidateTiles.Count > 0) {
				// pick a random neighbour
				Vector2 neighbour = candidateTiles[UnityEngine.Random.Range(0,candidateTiles.Count)];
				// start a small fire in the neighbour
				StartCoroutine(spreadFireCoroutine(UnityEngine.Random.Range(0.3f,1.3f),(int)neighbour.x,(int)neighbour.y));
			}
		}
	}

	private IEnumerator spreadFireCoroutine(float delay, int x, int y) {
		yield return new WaitForSeconds(delay);
		startFire(x,y,"Small");
	}

	private bool checkNeighbourForFireSuitability(int x, int y) {
		// A neighbour qualifies only if it is neither leaking nor already burning and has a
		// non-null tileType that is floor or carries a structure. Doors and airlocks are excluded.
		if(tiles[x,y].leakValue == 0 && tiles[x,y].fireValue == 0) {
			if(tiles[x,y].tileType == "Floor" || tiles[x,y].structureType != null) {
				if(tiles[x,y].structureType != "Door" && tiles[x,y].structureType != "Airlock" && tiles[x,y].tileType != null) {
					return true;
				}
			}
		}

		return false;
	}

	private IEnumerator destroyOldParticle(GameObject oldParticle, float delay) {
		// Emission stops immediately and the object goes back to the pool only after the delay, so
		// live particles can finish.
		oldParticle.GetComponent<ParticleSystem>().Stop();

		yield return new WaitForSeconds(delay);
		oldParticle.DestroyAPS ();
	}

	public void destroyPoweredParticle(int x, int y) {
		// if there is a poweredIcon above this tile remove it if the tile has lost power
		if(tiles[x,y].structureParts.Count > 0) {
			Vector2 mainTile = tiles[x,y].structureParts[0];
			x = (int)mainTile.x;
			y = (int)mainTile.y;
		}
			
		if(tiles[x,y].poweredIcon != null) {
			// The powered icon is given a 10 second fade before being pooled, compared with 0.5
			// seconds for fire icons.
			StartCoroutine(destroyOldParticle(tiles[x,y].poweredIcon,10));
			tiles[x,y].poweredIcon = null;
		}
	}

	public void createPoweredParticle(int x, int y, string type, string source) {
		// Any part of a multi-tile structure is redirected to the main tile, matching
		// destroyPoweredParticle, so one structure gets at most one icon.
		if(tiles[x,y].structureParts.Count > 0) {
			Vector2 mainTile = tiles[x,y].structureParts[0];
			x = (int)mainTile.x;
			y = (int)mainTile.y;
		}

		// if no powered particle and the tile has power, create one
		if(tiles[x,y].poweredIcon == null && tiles[x,y].isPowered) {
			// Only the four engine types get a new "EngineTrail" effect here, and only when
			// powered with no icon yet. Other types only reach updatePoweredParticle if they
			// already hold an icon.
			if(type == "MiniEngine" || type == "SEngine" || type == "MEngine" || type == "LEngine") {
				PoolingSystem poolingInstance = PoolingSystem.Instance;
				tiles[x,y].poweredIcon = poolingInstance.InstantiateAPS("EngineTrail",new Vector3 (x + 0.5f,3,y),Quaternion.Euler(270,0,0),gameObject);
			}
		}

		// if the tile has a powered particle, update it based on the status of the tile
		if(tiles[x,y].poweredIcon != null) {
			// Runs for every tile that has an icon, whether it was just created or already
			// present.
			updatePoweredParticle(x,y,type);
		}
	}
}
