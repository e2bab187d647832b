/*
 * Turns the existing EnemyShip object into a copy of a template ship. The copy runs as a coroutine
 * that waits, then gets the template from returnEnemyShipGameObject using the number, size and
 * trade arguments. It then moves the template's first structure entry onto the enemy's first entry
 * field by field: bounds, color settings, uniforms, item colors and combat stats by plain
 * assignment, and every structure, hazard and job list through copyListToEnemyV2. Along the way
 * the enemy gets a new random name, fixed resource and cargo amounts, full shield, armor and
 * structure pools, and cleared interaction flags. The last step starts
 * updateTilesFromCopiedStructureData with the same three arguments.
 */
using System.Collections;
using UnityEngine;

public partial class ManagerOptions : MonoBehaviour
{
		/// <summary>
		/// A coroutine, so nothing runs until it is passed to StartCoroutine, and its body has a
		/// single yield. The three arguments number, size and trade are used in three places: to
		/// pick the template, to be stored on the enemy, and to be forwarded unchanged to the
		/// follow-up coroutine at the end. EnemyShip must carry a Structures component whose
		/// structure array has an element at index 0, and so must the returned template. Otherwise
		/// the first failing access throws, Unity stops the coroutine, and every assignment after
		/// that point is skipped.
		/// </summary>
		private IEnumerator copyPrefabDataToEnemyShip(float delay, int number, int size, bool trade)
		{
				// WaitForSeconds counts scaled game time, so while Time.timeScale is 0 the copy
				// does not begin. After the wait, everything below runs in one frame because there
				// is no further yield.
				yield return new WaitForSeconds(delay);
				
				// A pool of 52 letters, lower case then upper case, from which two characters are
				// drawn for the name of a non-trade ship.
				string st = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
				// Trade ships get the prefix "TRADE - " and other ships get two random letters
				// plus " - ". Both are followed by Random.Range(1000, 9999), whose integer upper
				// bound is exclusive, so the number always has four digits, from 1000 to 9998. For
				// example, trade true gives a name like "TRADE - 4821" and trade false one like
				// "kQ - 3057". The name is set before the template is chosen and is never read
				// from it.
				if(trade){EnemyShip.GetComponent<Structures>().structure[0].shipName = "TRADE - " + Random.Range(1000, 9999);}
				
				else{EnemyShip.GetComponent<Structures>().structure[0].shipName = (st[Random.Range(0, st.Length-1)]).ToString()+(st[Random.Range(0, st.Length-1)]).ToString()+" - " + Random.Range(1000, 9999);}
				
				// The template is chosen from the same three arguments that are stored on the
				// enemy just below. Every later read goes through this object, so it must be
				// non-null and carry a Structures component with a first structure entry.
				GameObject templateShip = returnEnemyShipGameObject(number, size, trade);
				
				// The enemy keeps a reference to its template together with the exact number, size
				// and trade values that selected it, so that pairing can be read from the enemy
				// structure itself.
				EnemyShip.GetComponent<Structures>().structure[0].masterReference = templateShip;
				EnemyShip.GetComponent<Structures>().structure[0].masterNumber = number;
				EnemyShip.GetComponent<Structures>().structure[0].masterSize = size;
				EnemyShip.GetComponent<Structures>().structure[0].masterTrade = trade;
				
				// The center and the four extent values come from the template, so the enemy's
				// bounds match the template's layout rather than whatever the enemy object held
				// before this call.
				EnemyShip.GetComponent<Structures>().structure[0].shipCenter = templateShip.GetComponent<Structures>().structure[0].shipCenter;
				EnemyShip.GetComponent<Structures>().structure[0].maxLeft = templateShip.GetComponent<Structures>().structure[0].maxLeft;
				EnemyShip.GetComponent<Structures>().structure[0].maxRight = templateShip.GetComponent<Structures>().structure[0].maxRight;
				EnemyShip.GetComponent<Structures>().structure[0].maxUp = templateShip.GetComponent<Structures>().structure[0].maxUp;
				EnemyShip.GetComponent<Structures>().structure[0].maxDown = templateShip.GetComponent<Structures>().structure[0].maxDown;

				// From here on, each assignment reads a field from the template's first structure
				// entry and writes the same-named field on the enemy's first entry. Every line
				// calls GetComponent on both objects again, so both must keep their Structures
				// component for the whole method. This first group covers construction, hull,
				// armor, exterior and floor colors.
				EnemyShip.GetComponent<Structures>().structure[0].structureConstructionColor = templateShip.GetComponent<Structures>().structure[0].structureConstructionColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureHullColor = templateShip.GetComponent<Structures>().structure[0].structureHullColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureHullArmorColor = templateShip.GetComponent<Structures>().structure[0].structureHullArmorColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureHullExteriorColor = templateShip.GetComponent<Structures>().structure[0].structureHullExteriorColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureFloorColor = templateShip.GetComponent<Structures>().structure[0].structureFloorColor;
				
				// Leak and crate colors are taken from the template in the same way as the hull
				// colors.
				EnemyShip.GetComponent<Structures>().structure[0].structureLeakColor = templateShip.GetComponent<Structures>().structure[0].structureLeakColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureCrateColor = templateShip.GetComponent<Structures>().structure[0].structureCrateColor;
				
				// Engine and engine thrust colors form a pair; both are assigned so the thrust
				// never shows a color left over from the enemy's previous settings.
				EnemyShip.GetComponent<Structures>().structure[0].structureEngineColor = templateShip.GetComponent<Structures>().structure[0].structureEngineColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureEngineThrustColor = templateShip.GetComponent<Structures>().structure[0].structureEngineThrustColor;
				
				// Most device colors come in pairs: a base color and a same-named "Mode" color.
				// Both halves of each pair are assigned, so a device never combines the template's
				// base color with the enemy's old mode color. Table, food and the three plant
				// colors have no mode color here.
				EnemyShip.GetComponent<Structures>().structure[0].structureBedColor = templateShip.GetComponent<Structures>().structure[0].structureBedColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureChairColor = templateShip.GetComponent<Structures>().structure[0].structureChairColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureCaptainsChairColor = templateShip.GetComponent<Structures>().structure[0].structureCaptainsChairColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureCaptainsChairModeColor = templateShip.GetComponent<Structures>().structure[0].structureCaptainsChairModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureWarpDriveColor = templateShip.GetComponent<Structures>().structure[0].structureWarpDriveColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureWarpDriveModeColor = templateShip.GetComponent<Structures>().structure[0].structureWarpDriveModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureSMiningLaserColor = templateShip.GetComponent<Structures>().structure[0].structureSMiningLaserColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureSMiningLaserModeColor = templateShip.GetComponent<Structures>().structure[0].structureSMiningLaserModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureTableColor = templateShip.GetComponent<Structures>().structure[0].structureTableColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureFoodColor = templateShip.GetComponent<Structures>().structure[0].structureFoodColor;
				EnemyShip.GetComponent<Structures>().structure[0].structurePlantBoxColor = templateShip.GetComponent<Structures>().structure[0].structurePlantBoxColor;
				EnemyShip.GetComponent<Structures>().structure[0].structurePlantColor = templateShip.GetComponent<Structures>().structure[0].structurePlantColor;
				EnemyShip.GetComponent<Structures>().structure[0].structurePlantDirtColor = templateShip.GetComponent<Structures>().structure[0].structurePlantDirtColor;
				
				// Reactor and console colors, again as base and mode pairs. The comms array, heat
				// sink and glass colors are single values, and life support closes the group with
				// a pair.
				EnemyShip.GetComponent<Structures>().structure[0].structureReactorColor = templateShip.GetComponent<Structures>().structure[0].structureReactorColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureReactorModeColor = templateShip.GetComponent<Structures>().structure[0].structureReactorModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureNavConsoleColor = templateShip.GetComponent<Structures>().structure[0].structureNavConsoleColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureNavConsoleModeColor = templateShip.GetComponent<Structures>().structure[0].structureNavConsoleModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureRadarConsoleColor = templateShip.GetComponent<Structures>().structure[0].structureRadarConsoleColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureRadarConsoleModeColor = templateShip.GetComponent<Structures>().structure[0].structureRadarConsoleModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureTargetingConsoleColor = templateShip.GetComponent<Structures>().structure[0].structureTargetingConsoleColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureTargetingConsoleModeColor = templateShip.GetComponent<Structures>().structure[0].structureTargetingConsoleModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureShieldConsoleColor = templateShip.GetComponent<Structures>().structure[0].structureShieldConsoleColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureShieldConsoleModeColor = templateShip.GetComponent<Structures>().structure[0].structureShieldConsoleModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureArmorConsoleColor = templateShip.GetComponent<Structures>().structure[0].structureArmorConsoleColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureArmorConsoleModeColor = templateShip.GetComponent<Structures>().structure[0].structureArmorConsoleModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureCommunicationsConsoleColor = templateShip.GetComponent<Structures>().structure[0].structureCommunicationsConsoleColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureCommunicationsConsoleModeColor = templateShip.GetComponent<Structures>().structure[0].structureCommunicationsConsoleModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureHeatConsoleColor = templateShip.GetComponent<Structures>().structure[0].structureHeatConsoleColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureHeatConsoleModeColor = templateShip.GetComponent<Structures>().structure[0].structureHeatConsoleModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureResearchConsoleColor = templateShip.GetComponent<Structures>().structure[0].structureResearchConsoleColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor = templateShip.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureCommsArrayColor = templateShip.GetComponent<Structures>().structure[0].structureCommsArrayColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureHeatSinkColor = templateShip.GetComponent<Structures>().structure[0].structureHeatSinkColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureColorGlass = templateShip.GetComponent<Structures>().structure[0].structureColorGlass;
				EnemyShip.GetComponent<Structures>().structure[0].structureLifeSupportColor = templateShip.GetComponent<Structures>().structure[0].structureLifeSupportColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureLifeSupportModeColor = templateShip.GetComponent<Structures>().structure[0].structureLifeSupportModeColor;
				
				// Weapon and defense device colors in base and mode pairs. Shield boost and armor
				// repairer have only a base color here.
				EnemyShip.GetComponent<Structures>().structure[0].structureLaserColor = templateShip.GetComponent<Structures>().structure[0].structureLaserColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureLaserModeColor = templateShip.GetComponent<Structures>().structure[0].structureLaserModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureShieldColor = templateShip.GetComponent<Structures>().structure[0].structureShieldColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureShieldModeColor = templateShip.GetComponent<Structures>().structure[0].structureShieldModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureShieldBoostColor = templateShip.GetComponent<Structures>().structure[0].structureShieldBoostColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureArmorRepairerColor = templateShip.GetComponent<Structures>().structure[0].structureArmorRepairerColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureAirlockColor = templateShip.GetComponent<Structures>().structure[0].structureAirlockColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureAirlockModeColor = templateShip.GetComponent<Structures>().structure[0].structureAirlockModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureTorpedoColor = templateShip.GetComponent<Structures>().structure[0].structureTorpedoColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureTorpedoModeColor = templateShip.GetComponent<Structures>().structure[0].structureTorpedoModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureRocketColor = templateShip.GetComponent<Structures>().structure[0].structureRocketColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureRocketModeColor = templateShip.GetComponent<Structures>().structure[0].structureRocketModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structurePlasmaColor = templateShip.GetComponent<Structures>().structure[0].structurePlasmaColor;
				EnemyShip.GetComponent<Structures>().structure[0].structurePlasmaModeColor = templateShip.GetComponent<Structures>().structure[0].structurePlasmaModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureRailgunColor = templateShip.GetComponent<Structures>().structure[0].structureRailgunColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureRailgunModeColor = templateShip.GetComponent<Structures>().structure[0].structureRailgunModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureEMPColor = templateShip.GetComponent<Structures>().structure[0].structureEMPColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureEMPModeColor = templateShip.GetComponent<Structures>().structure[0].structureEMPModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureChaingunColor = templateShip.GetComponent<Structures>().structure[0].structureChaingunColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureChaingunModeColor = templateShip.GetComponent<Structures>().structure[0].structureChaingunModeColor;
				
				// Health pad, CPU, water cooler and ship core colors come in pairs. Radar and the
				// four upgrade colors are single values with no mode color assigned.
				EnemyShip.GetComponent<Structures>().structure[0].structureHealthPadColor = templateShip.GetComponent<Structures>().structure[0].structureHealthPadColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureHealthPadModeColor = templateShip.GetComponent<Structures>().structure[0].structureHealthPadModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureCPUColor = templateShip.GetComponent<Structures>().structure[0].structureCPUColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureCPUModeColor = templateShip.GetComponent<Structures>().structure[0].structureCPUModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureRadarColor = templateShip.GetComponent<Structures>().structure[0].structureRadarColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureWaterCoolerColor = templateShip.GetComponent<Structures>().structure[0].structureWaterCoolerColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureWaterCoolerModeColor = templateShip.GetComponent<Structures>().structure[0].structureWaterCoolerModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureWeaponUpgradeColor = templateShip.GetComponent<Structures>().structure[0].structureWeaponUpgradeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureEnergyUpgradeColor = templateShip.GetComponent<Structures>().structure[0].structureEnergyUpgradeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureProjectileUpgradeColor = templateShip.GetComponent<Structures>().structure[0].structureProjectileUpgradeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureExplosiveUpgradeColor = templateShip.GetComponent<Structures>().structure[0].structureExplosiveUpgradeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureShipCoreColor = templateShip.GetComponent<Structures>().structure[0].structureShipCoreColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureShipCoreModeColor = templateShip.GetComponent<Structures>().structure[0].structureShipCoreModeColor;
				
				// Floor marking, hull marking and hull brace colors come from the template,
				// matching the marking and brace lists copied further down.
				EnemyShip.GetComponent<Structures>().structure[0].structureFloorMarkingColor = templateShip.GetComponent<Structures>().structure[0].structureFloorMarkingColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureHullMarkingColor = templateShip.GetComponent<Structures>().structure[0].structureHullMarkingColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureHullBraceColor = templateShip.GetComponent<Structures>().structure[0].structureHullBraceColor;
				
				// Solar colors form a base and mode pair, assigned in the same way as the device
				// pairs above.
				EnemyShip.GetComponent<Structures>().structure[0].structureSolarColor = templateShip.GetComponent<Structures>().structure[0].structureSolarColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureSolarModeColor = templateShip.GetComponent<Structures>().structure[0].structureSolarModeColor;
				
				// The door base color and its open and closed variants are all taken from the
				// template, so every door state uses the template's values.
				EnemyShip.GetComponent<Structures>().structure[0].structureDoorColor = templateShip.GetComponent<Structures>().structure[0].structureDoorColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureDoorColorOpen = templateShip.GetComponent<Structures>().structure[0].structureDoorColorOpen;
				EnemyShip.GetComponent<Structures>().structure[0].structureDoorColorClosed = templateShip.GetComponent<Structures>().structure[0].structureDoorColorClosed;
				
				// Targeting and mining line colors, each with a "pre" variant, are assigned from
				// the template like the structure colors.
				EnemyShip.GetComponent<Structures>().structure[0].preTargetLineColor = templateShip.GetComponent<Structures>().structure[0].preTargetLineColor;
				EnemyShip.GetComponent<Structures>().structure[0].targetLineColor = templateShip.GetComponent<Structures>().structure[0].targetLineColor;
				EnemyShip.GetComponent<Structures>().structure[0].preMiningLineColor = templateShip.GetComponent<Structures>().structure[0].preMiningLineColor;
				EnemyShip.GetComponent<Structures>().structure[0].miningLineColor = templateShip.GetComponent<Structures>().structure[0].miningLineColor;


				// Lists go through copyListToEnemyV2 rather than direct assignment. Every call
				// passes the enemy's list first and the template's list of the same name second,
				// so keep that order when adding a list. The three aggregate lists (all tiles, all
				// powered structures, all weapons) are handled before the per-kind lists.
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].allTilesList, templateShip.GetComponent<Structures>().structure[0].allTilesList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].allPoweredStructuresList, templateShip.GetComponent<Structures>().structure[0].allPoweredStructuresList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].allWeaponsList, templateShip.GetComponent<Structures>().structure[0].allWeaponsList);
				
				// Per-kind lists for beds, food, chairs, tables, captain's chairs, warp drives,
				// mining lasers, doors and airlocks, each paired by field name.
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].bedList, templateShip.GetComponent<Structures>().structure[0].bedList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].foodList, templateShip.GetComponent<Structures>().structure[0].foodList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].chairList, templateShip.GetComponent<Structures>().structure[0].chairList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].tableList, templateShip.GetComponent<Structures>().structure[0].tableList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].captainsChairList, templateShip.GetComponent<Structures>().structure[0].captainsChairList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].warpDriveList, templateShip.GetComponent<Structures>().structure[0].warpDriveList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].miningLaserList, templateShip.GetComponent<Structures>().structure[0].miningLaserList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].doorList, templateShip.GetComponent<Structures>().structure[0].doorList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].airlockList, templateShip.GetComponent<Structures>().structure[0].airlockList);
				// Solar, plant, engine and reactor lists come in variants that differ only by a
				// leading prefix (S, M, L, Mini). Each variant is a separate field and needs its
				// own call, so a kind with three variants takes three calls.
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].SsolarList, templateShip.GetComponent<Structures>().structure[0].SsolarList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].MsolarList, templateShip.GetComponent<Structures>().structure[0].MsolarList);
				// Hull and floor lists are copied between the solar and plant variants. They use
				// the same helper and the same argument order.
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].hullList, templateShip.GetComponent<Structures>().structure[0].hullList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].floorList, templateShip.GetComponent<Structures>().structure[0].floorList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].LplantList, templateShip.GetComponent<Structures>().structure[0].LplantList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].MplantList, templateShip.GetComponent<Structures>().structure[0].MplantList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].SplantList, templateShip.GetComponent<Structures>().structure[0].SplantList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].LengineList, templateShip.GetComponent<Structures>().structure[0].LengineList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].MengineList, templateShip.GetComponent<Structures>().structure[0].MengineList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].SengineList, templateShip.GetComponent<Structures>().structure[0].SengineList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].MiniengineList, templateShip.GetComponent<Structures>().structure[0].MiniengineList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].LreactorList, templateShip.GetComponent<Structures>().structure[0].LreactorList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].MreactorList, templateShip.GetComponent<Structures>().structure[0].MreactorList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].SreactorList, templateShip.GetComponent<Structures>().structure[0].SreactorList);
				// One call per console kind: navigation, radar, targeting, shield, armor,
				// communications, heat, research and mining. The comms array and the two heat vent
				// variants follow.
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].navigationConsoleList, templateShip.GetComponent<Structures>().structure[0].navigationConsoleList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].radarConsoleList, templateShip.GetComponent<Structures>().structure[0].radarConsoleList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].targetingConsoleList, templateShip.GetComponent<Structures>().structure[0].targetingConsoleList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].shieldConsoleList, templateShip.GetComponent<Structures>().structure[0].shieldConsoleList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].armorConsoleList, templateShip.GetComponent<Structures>().structure[0].armorConsoleList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].communicationsConsoleList, templateShip.GetComponent<Structures>().structure[0].communicationsConsoleList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].heatConsoleList, templateShip.GetComponent<Structures>().structure[0].heatConsoleList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].researchConsoleList, templateShip.GetComponent<Structures>().structure[0].researchConsoleList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].miningConsoleList, templateShip.GetComponent<Structures>().structure[0].miningConsoleList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].commsArrayList, templateShip.GetComponent<Structures>().structure[0].commsArrayList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].SheatVentList, templateShip.GetComponent<Structures>().structure[0].SheatVentList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].MheatVentList, templateShip.GetComponent<Structures>().structure[0].MheatVentList);
				
				// Life support and the weapon lists (laser, shield, shield boost, armor repairer,
				// torpedo, rocket, plasma, railgun, EMP, chaingun), followed by crates.
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].lifeSupportList, templateShip.GetComponent<Structures>().structure[0].lifeSupportList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].laserList, templateShip.GetComponent<Structures>().structure[0].laserList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].shieldList, templateShip.GetComponent<Structures>().structure[0].shieldList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].shieldBoostList, templateShip.GetComponent<Structures>().structure[0].shieldBoostList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].armorRepairerList, templateShip.GetComponent<Structures>().structure[0].armorRepairerList);
				// The weapon kinds copied here are also covered by allWeaponsList above. Both the
				// aggregate list and each per-kind list are passed to the helper separately.
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].torpedoList, templateShip.GetComponent<Structures>().structure[0].torpedoList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].rocketList, templateShip.GetComponent<Structures>().structure[0].rocketList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].plasmaList, templateShip.GetComponent<Structures>().structure[0].plasmaList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].railgunList, templateShip.GetComponent<Structures>().structure[0].railgunList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].empList, templateShip.GetComponent<Structures>().structure[0].empList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].chaingunList, templateShip.GetComponent<Structures>().structure[0].chaingunList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].crateList, templateShip.GetComponent<Structures>().structure[0].crateList);
				
				// Armor comes in three prefixed variants, each copied by its own call.
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].LarmorList, templateShip.GetComponent<Structures>().structure[0].LarmorList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].MarmorList, templateShip.GetComponent<Structures>().structure[0].MarmorList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].SarmorList, templateShip.GetComponent<Structures>().structure[0].SarmorList);
				
				// Health pad, cargo rack, CPU, CPU panel, radar and water cooler lists.
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].healthPadList, templateShip.GetComponent<Structures>().structure[0].healthPadList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].cargoRackList, templateShip.GetComponent<Structures>().structure[0].cargoRackList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].cpuList, templateShip.GetComponent<Structures>().structure[0].cpuList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].cpuPanelList, templateShip.GetComponent<Structures>().structure[0].cpuPanelList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].radarList, templateShip.GetComponent<Structures>().structure[0].radarList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].waterCoolerList, templateShip.GetComponent<Structures>().structure[0].waterCoolerList);
				
				// Marking and brace lists, matching the marking and brace colors assigned earlier.
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].floorMarkingList, templateShip.GetComponent<Structures>().structure[0].floorMarkingList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].hullMarkingList, templateShip.GetComponent<Structures>().structure[0].hullMarkingList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].hullBraceList, templateShip.GetComponent<Structures>().structure[0].hullBraceList);
				
				// Mining extender and the three penetration lists, then the two amplifier lists
				// and the ship core list.
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].miningExtenderList, templateShip.GetComponent<Structures>().structure[0].miningExtenderList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].energyPenetrationList, templateShip.GetComponent<Structures>().structure[0].energyPenetrationList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].projectilePenetrationList, templateShip.GetComponent<Structures>().structure[0].projectilePenetrationList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].explosivePenetrationList, templateShip.GetComponent<Structures>().structure[0].explosivePenetrationList);
				
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].shieldAmplifierList, templateShip.GetComponent<Structures>().structure[0].shieldAmplifierList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].armorAmplifierList, templateShip.GetComponent<Structures>().structure[0].armorAmplifierList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].shipCoreList, templateShip.GetComponent<Structures>().structure[0].shipCoreList);
				
				// Leaks and fires go through the same helper as the built structures, so the enemy
				// receives whatever leak and fire entries the template's lists hold at this
				// moment.
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].leaks, templateShip.GetComponent<Structures>().structure[0].leaks);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].fires, templateShip.GetComponent<Structures>().structure[0].fires);
				
				// The job list, its reserve and priority lists, and the dirt list also come from
				// the template, so the enemy starts with the template's queued work and dirt
				// entries.
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].jobList, templateShip.GetComponent<Structures>().structure[0].jobList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].jobListReserve, templateShip.GetComponent<Structures>().structure[0].jobListReserve);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].prioritizeJobList, templateShip.GetComponent<Structures>().structure[0].prioritizeJobList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].dirtList, templateShip.GetComponent<Structures>().structure[0].dirtList);
				
				// One uniform field per crew role name, each assigned from the template.
				EnemyShip.GetComponent<Structures>().structure[0].generalUniform = templateShip.GetComponent<Structures>().structure[0].generalUniform;
				EnemyShip.GetComponent<Structures>().structure[0].scienceUniform = templateShip.GetComponent<Structures>().structure[0].scienceUniform;
				EnemyShip.GetComponent<Structures>().structure[0].systemsUniform = templateShip.GetComponent<Structures>().structure[0].systemsUniform;
				EnemyShip.GetComponent<Structures>().structure[0].engineerUniform = templateShip.GetComponent<Structures>().structure[0].engineerUniform;
				EnemyShip.GetComponent<Structures>().structure[0].militaryUniform = templateShip.GetComponent<Structures>().structure[0].militaryUniform;
				EnemyShip.GetComponent<Structures>().structure[0].captainUniform = templateShip.GetComponent<Structures>().structure[0].captainUniform;
				
				// Item and EVA colors are assigned from the template like the structure colors.
				EnemyShip.GetComponent<Structures>().structure[0].itemWeldColor = templateShip.GetComponent<Structures>().structure[0].itemWeldColor;
				EnemyShip.GetComponent<Structures>().structure[0].itemTabletColor = templateShip.GetComponent<Structures>().structure[0].itemTabletColor;
				EnemyShip.GetComponent<Structures>().structure[0].itemHeadsetColor = templateShip.GetComponent<Structures>().structure[0].itemHeadsetColor;
				EnemyShip.GetComponent<Structures>().structure[0].upgradeEVAColor = templateShip.GetComponent<Structures>().structure[0].upgradeEVAColor;
				EnemyShip.GetComponent<Structures>().structure[0].decorationEVAGlassColor = templateShip.GetComponent<Structures>().structure[0].decorationEVAGlassColor;
				EnemyShip.GetComponent<Structures>().structure[0].itemFireFightColor = templateShip.GetComponent<Structures>().structure[0].itemFireFightColor;
				EnemyShip.GetComponent<Structures>().structure[0].itemCleanDirtColor = templateShip.GetComponent<Structures>().structure[0].itemCleanDirtColor;
				EnemyShip.GetComponent<Structures>().structure[0].itemWaterCanColor = templateShip.GetComponent<Structures>().structure[0].itemWaterCanColor;

				// crewUniqueValueTotal is taken unchanged from the template.
				EnemyShip.GetComponent<Structures>().structure[0].crewUniqueValueTotal = templateShip.GetComponent<Structures>().structure[0].crewUniqueValueTotal;

				// Resource reserves are not taken from the template. Every enemy built here gets
				// 100 of each of the five reserves, whatever the template holds.
				EnemyShip.GetComponent<Structures>().structure[0].reservesWater = 100;
				EnemyShip.GetComponent<Structures>().structure[0].reservesMetal = 100;
				EnemyShip.GetComponent<Structures>().structure[0].reservesGold = 100;
				EnemyShip.GetComponent<Structures>().structure[0].reservesSilicon = 100;
				EnemyShip.GetComponent<Structures>().structure[0].reservesFood = 100;
				// Cargo is also fixed: 500 held out of a maximum of 1000, so the enemy starts half
				// full regardless of the template's cargo.
				EnemyShip.GetComponent<Structures>().structure[0].cargoCurrent = 500;
				EnemyShip.GetComponent<Structures>().structure[0].cargoMax = 1000;
				
				// saveFixedTime and bloodColor are copied unchanged from the template.
				EnemyShip.GetComponent<Structures>().structure[0].saveFixedTime = templateShip.GetComponent<Structures>().structure[0].saveFixedTime;
				EnemyShip.GetComponent<Structures>().structure[0].bloodColor = templateShip.GetComponent<Structures>().structure[0].bloodColor;
				// Health pools are filled, not copied. The current shield, armor and structure
				// values each take the template's maximum, and the maximums are copied as well.
				// For example, a template with shieldHP 40 and shieldHPMax 120 gives an enemy with
				// shieldHP 120 and shieldHPMax 120.
				EnemyShip.GetComponent<Structures>().structure[0].shieldHP = templateShip.GetComponent<Structures>().structure[0].shieldHPMax;
				EnemyShip.GetComponent<Structures>().structure[0].shieldHPMax = templateShip.GetComponent<Structures>().structure[0].shieldHPMax;
				EnemyShip.GetComponent<Structures>().structure[0].armorHP = templateShip.GetComponent<Structures>().structure[0].armorHPMax;
				EnemyShip.GetComponent<Structures>().structure[0].armorHPMax = templateShip.GetComponent<Structures>().structure[0].armorHPMax;
				EnemyShip.GetComponent<Structures>().structure[0].structureHP = templateShip.GetComponent<Structures>().structure[0].structureHPMax;
				EnemyShip.GetComponent<Structures>().structure[0].structureHPMax = templateShip.GetComponent<Structures>().structure[0].structureHPMax;
				// Power, CPU and heat work differently from the health pools: current values come
				// from the template's current values, not its maximums. For example, a template at
				// powerPoints 30 of powerPointsMax 50 gives an enemy at 30 of 50.
				EnemyShip.GetComponent<Structures>().structure[0].powerPoints = templateShip.GetComponent<Structures>().structure[0].powerPoints;
				EnemyShip.GetComponent<Structures>().structure[0].powerPointsMax = templateShip.GetComponent<Structures>().structure[0].powerPointsMax;
				EnemyShip.GetComponent<Structures>().structure[0].cpuPoints = templateShip.GetComponent<Structures>().structure[0].cpuPoints;
				EnemyShip.GetComponent<Structures>().structure[0].cpuPointsMax = templateShip.GetComponent<Structures>().structure[0].cpuPointsMax;
				EnemyShip.GetComponent<Structures>().structure[0].heatPoints = templateShip.GetComponent<Structures>().structure[0].heatPoints;
				EnemyShip.GetComponent<Structures>().structure[0].heatPointsMax = templateShip.GetComponent<Structures>().structure[0].heatPointsMax;
				
				// Heat overload and the accuracy, evade, mass, communication and radar stats are
				// copied unchanged.
				EnemyShip.GetComponent<Structures>().structure[0].heatOverload = templateShip.GetComponent<Structures>().structure[0].heatOverload;
				EnemyShip.GetComponent<Structures>().structure[0].shipAccuracy = templateShip.GetComponent<Structures>().structure[0].shipAccuracy;
				EnemyShip.GetComponent<Structures>().structure[0].shipEvade = templateShip.GetComponent<Structures>().structure[0].shipEvade;
				EnemyShip.GetComponent<Structures>().structure[0].shipMass = templateShip.GetComponent<Structures>().structure[0].shipMass;
				EnemyShip.GetComponent<Structures>().structure[0].shipCommunication = templateShip.GetComponent<Structures>().structure[0].shipCommunication;
				EnemyShip.GetComponent<Structures>().structure[0].shipRadar = templateShip.GetComponent<Structures>().structure[0].shipRadar;
				
				// The setup and hostility flags come from the template. Whether the enemy counts
				// as set up or hostile depends on the template's state at copy time, not on the
				// trade argument.
				EnemyShip.GetComponent<Structures>().structure[0].hasEnemyBeenSetUp = templateShip.GetComponent<Structures>().structure[0].hasEnemyBeenSetUp;
				EnemyShip.GetComponent<Structures>().structure[0].isEnemyHostile = templateShip.GetComponent<Structures>().structure[0].isEnemyHostile;
				
				// updateShipName runs only after the random shipName was assigned at the top, so
				// it works with the new name.
				EnemyShip.GetComponent<Structures>().updateShipName();
				// The save-data master index is read from the template's component and set on the
				// enemy's, so both report the same index.
				EnemyShip.GetComponent<Structures>().setEnemyShipSaveDataMasterIndex(templateShip.GetComponent<Structures>().returnEnemyShipSaveDataMasterIndex());
	
				//Interaction Data
				EnemyShip.GetComponent<Structures>().structure[0].beenThreatened = false;
				// The interaction flags, including beenThreatened just above, are set to false
				// instead of copied. None of the values these fields held on the enemy object
				// before this call survive.
				EnemyShip.GetComponent<Structures>().structure[0].bribeFail1 = false;
				EnemyShip.GetComponent<Structures>().structure[0].bribeFail2 = false;
				EnemyShip.GetComponent<Structures>().structure[0].convincedToLeave = false;
				EnemyShip.GetComponent<Structures>().structure[0].convincedToSelfDestruct = false;
				EnemyShip.GetComponent<Structures>().structure[0].enemyHasScannedPlayer = false;
				
				// researchType is set to the fixed string "Engineering" for every enemy rather
				// than read from the template.
				EnemyShip.GetComponent<Structures>().structure[0].researchType = "Engineering";
	
				// checkForLeaks is a field on the Structures component itself, not on
				// structure[0]. It is switched on only after the leak list has been filled above.
				EnemyShip.GetComponent<Structures>().checkForLeaks = true;
				
				// The last step starts a second coroutine with a 0.01 second delay and the same
				// number, size and trade. StartCoroutine returns at once, so this coroutine ends
				// without waiting for the follow-up, which begins only after every field above has
				// been written. For example, started with delay 2, the copy happens after about 2
				// seconds and the follow-up starts at least 0.01 seconds later.
				StartCoroutine(updateTilesFromCopiedStructureData(0.01f, number, size, trade));
		}
}
