using System.Collections;
using UnityEngine;

public partial class ManagerOptions : MonoBehaviour
{
		/// <summary>
		/// Coroutine that turns EnemyShip into a copy of a template ship picked by number, size and
		/// trade, after a delay. It writes only structure[0] of each Structures component, and it
		/// ends by starting a second coroutine that refreshes the tiles.
		/// </summary>
		private IEnumerator copyPrefabDataToEnemyShip(float delay, int number, int size, bool trade)
		{
				// The delay is in scaled game time, so no copying starts until it has passed. A
				// time scale of zero holds the setup back.
				yield return new WaitForSeconds(delay);
				
				// Letters for the two-character prefix of a non-trade ship name.
				string st = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
				// The integer overload of Random.Range leaves out its upper bound, so the number
				// is 1000 to 9998 and always has four digits. An example name is "TRADE - 4821".
				if(trade){EnemyShip.GetComponent<Structures>().structure[0].shipName = "TRADE - " + Random.Range(1000, 9999);}
				
				else{EnemyShip.GetComponent<Structures>().structure[0].shipName = (st[Random.Range(0, st.Length-1)]).ToString()+(st[Random.Range(0, st.Length-1)]).ToString()+" - " + Random.Range(1000, 9999);}
				
				// Template ship that every later line reads from. If it has no Structures
				// component, or its structure list is empty, each of the following reads throws.
				GameObject tempShip = returnEnemyShipGameObject(number, size, trade);
				
				// Stores the reference and the three arguments that chose the template next to the
				// copied data.
				EnemyShip.GetComponent<Structures>().structure[0].masterReference = tempShip;
				EnemyShip.GetComponent<Structures>().structure[0].masterNumber = number;
				EnemyShip.GetComponent<Structures>().structure[0].masterSize = size;
				EnemyShip.GetComponent<Structures>().structure[0].masterTrade = trade;
				
				// The centre and the four extents are copied as they are, so the enemy keeps the
				// template's layout bounds.
				EnemyShip.GetComponent<Structures>().structure[0].shipCenter = tempShip.GetComponent<Structures>().structure[0].shipCenter;
				EnemyShip.GetComponent<Structures>().structure[0].maxLeft = tempShip.GetComponent<Structures>().structure[0].maxLeft;
				EnemyShip.GetComponent<Structures>().structure[0].maxRight = tempShip.GetComponent<Structures>().structure[0].maxRight;
				EnemyShip.GetComponent<Structures>().structure[0].maxUp = tempShip.GetComponent<Structures>().structure[0].maxUp;
				EnemyShip.GetComponent<Structures>().structure[0].maxDown = tempShip.GetComponent<Structures>().structure[0].maxDown;

				// Colour values are copied one field at a time. A field that is added to the
				// structure but not listed here keeps whatever EnemyShip held before.
				EnemyShip.GetComponent<Structures>().structure[0].structureConstructionColor = tempShip.GetComponent<Structures>().structure[0].structureConstructionColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureHullColor = tempShip.GetComponent<Structures>().structure[0].structureHullColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureHullArmorColor = tempShip.GetComponent<Structures>().structure[0].structureHullArmorColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureHullExteriorColor = tempShip.GetComponent<Structures>().structure[0].structureHullExteriorColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureFloorColor = tempShip.GetComponent<Structures>().structure[0].structureFloorColor;
				
				EnemyShip.GetComponent<Structures>().structure[0].structureLeakColor = tempShip.GetComponent<Structures>().structure[0].structureLeakColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureCrateColor = tempShip.GetComponent<Structures>().structure[0].structureCrateColor;
				
				EnemyShip.GetComponent<Structures>().structure[0].structureEngineColor = tempShip.GetComponent<Structures>().structure[0].structureEngineColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureEngineThrustColor = tempShip.GetComponent<Structures>().structure[0].structureEngineThrustColor;
				
				EnemyShip.GetComponent<Structures>().structure[0].structureBedColor = tempShip.GetComponent<Structures>().structure[0].structureBedColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureChairColor = tempShip.GetComponent<Structures>().structure[0].structureChairColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureCaptainsChairColor = tempShip.GetComponent<Structures>().structure[0].structureCaptainsChairColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureCaptainsChairModeColor = tempShip.GetComponent<Structures>().structure[0].structureCaptainsChairModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureWarpDriveColor = tempShip.GetComponent<Structures>().structure[0].structureWarpDriveColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureWarpDriveModeColor = tempShip.GetComponent<Structures>().structure[0].structureWarpDriveModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureSMiningLaserColor = tempShip.GetComponent<Structures>().structure[0].structureSMiningLaserColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureSMiningLaserModeColor = tempShip.GetComponent<Structures>().structure[0].structureSMiningLaserModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureTableColor = tempShip.GetComponent<Structures>().structure[0].structureTableColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureFoodColor = tempShip.GetComponent<Structures>().structure[0].structureFoodColor;
				EnemyShip.GetComponent<Structures>().structure[0].structurePlantBoxColor = tempShip.GetComponent<Structures>().structure[0].structurePlantBoxColor;
				EnemyShip.GetComponent<Structures>().structure[0].structurePlantColor = tempShip.GetComponent<Structures>().structure[0].structurePlantColor;
				EnemyShip.GetComponent<Structures>().structure[0].structurePlantDirtColor = tempShip.GetComponent<Structures>().structure[0].structurePlantDirtColor;
				
				EnemyShip.GetComponent<Structures>().structure[0].structureReactorColor = tempShip.GetComponent<Structures>().structure[0].structureReactorColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureReactorModeColor = tempShip.GetComponent<Structures>().structure[0].structureReactorModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureNavConsoleColor = tempShip.GetComponent<Structures>().structure[0].structureNavConsoleColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureNavConsoleModeColor = tempShip.GetComponent<Structures>().structure[0].structureNavConsoleModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureRadarConsoleColor = tempShip.GetComponent<Structures>().structure[0].structureRadarConsoleColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureRadarConsoleModeColor = tempShip.GetComponent<Structures>().structure[0].structureRadarConsoleModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureTargetingConsoleColor = tempShip.GetComponent<Structures>().structure[0].structureTargetingConsoleColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureTargetingConsoleModeColor = tempShip.GetComponent<Structures>().structure[0].structureTargetingConsoleModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureShieldConsoleColor = tempShip.GetComponent<Structures>().structure[0].structureShieldConsoleColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureShieldConsoleModeColor = tempShip.GetComponent<Structures>().structure[0].structureShieldConsoleModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureArmorConsoleColor = tempShip.GetComponent<Structures>().structure[0].structureArmorConsoleColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureArmorConsoleModeColor = tempShip.GetComponent<Structures>().structure[0].structureArmorConsoleModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureCommunicationsConsoleColor = tempShip.GetComponent<Structures>().structure[0].structureCommunicationsConsoleColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureCommunicationsConsoleModeColor = tempShip.GetComponent<Structures>().structure[0].structureCommunicationsConsoleModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureHeatConsoleColor = tempShip.GetComponent<Structures>().structure[0].structureHeatConsoleColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureHeatConsoleModeColor = tempShip.GetComponent<Structures>().structure[0].structureHeatConsoleModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureResearchConsoleColor = tempShip.GetComponent<Structures>().structure[0].structureResearchConsoleColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor = tempShip.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureCommsArrayColor = tempShip.GetComponent<Structures>().structure[0].structureCommsArrayColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureHeatSinkColor = tempShip.GetComponent<Structures>().structure[0].structureHeatSinkColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureColorGlass = tempShip.GetComponent<Structures>().structure[0].structureColorGlass;
				EnemyShip.GetComponent<Structures>().structure[0].structureLifeSupportColor = tempShip.GetComponent<Structures>().structure[0].structureLifeSupportColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureLifeSupportModeColor = tempShip.GetComponent<Structures>().structure[0].structureLifeSupportModeColor;
				
				EnemyShip.GetComponent<Structures>().structure[0].structureLaserColor = tempShip.GetComponent<Structures>().structure[0].structureLaserColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureLaserModeColor = tempShip.GetComponent<Structures>().structure[0].structureLaserModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureShieldColor = tempShip.GetComponent<Structures>().structure[0].structureShieldColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureShieldModeColor = tempShip.GetComponent<Structures>().structure[0].structureShieldModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureShieldBoostColor = tempShip.GetComponent<Structures>().structure[0].structureShieldBoostColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureArmorRepairerColor = tempShip.GetComponent<Structures>().structure[0].structureArmorRepairerColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureAirlockColor = tempShip.GetComponent<Structures>().structure[0].structureAirlockColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureAirlockModeColor = tempShip.GetComponent<Structures>().structure[0].structureAirlockModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureTorpedoColor = tempShip.GetComponent<Structures>().structure[0].structureTorpedoColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureTorpedoModeColor = tempShip.GetComponent<Structures>().structure[0].structureTorpedoModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureRocketColor = tempShip.GetComponent<Structures>().structure[0].structureRocketColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureRocketModeColor = tempShip.GetComponent<Structures>().structure[0].structureRocketModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structurePlasmaColor = tempShip.GetComponent<Structures>().structure[0].structurePlasmaColor;
				EnemyShip.GetComponent<Structures>().structure[0].structurePlasmaModeColor = tempShip.GetComponent<Structures>().structure[0].structurePlasmaModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureRailgunColor = tempShip.GetComponent<Structures>().structure[0].structureRailgunColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureRailgunModeColor = tempShip.GetComponent<Structures>().structure[0].structureRailgunModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureEMPColor = tempShip.GetComponent<Structures>().structure[0].structureEMPColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureEMPModeColor = tempShip.GetComponent<Structures>().structure[0].structureEMPModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureChaingunColor = tempShip.GetComponent<Structures>().structure[0].structureChaingunColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureChaingunModeColor = tempShip.GetComponent<Structures>().structure[0].structureChaingunModeColor;
				
				EnemyShip.GetComponent<Structures>().structure[0].structureHealthPadColor = tempShip.GetComponent<Structures>().structure[0].structureHealthPadColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureHealthPadModeColor = tempShip.GetComponent<Structures>().structure[0].structureHealthPadModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureCPUColor = tempShip.GetComponent<Structures>().structure[0].structureCPUColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureCPUModeColor = tempShip.GetComponent<Structures>().structure[0].structureCPUModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureRadarColor = tempShip.GetComponent<Structures>().structure[0].structureRadarColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureWaterCoolerColor = tempShip.GetComponent<Structures>().structure[0].structureWaterCoolerColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureWaterCoolerModeColor = tempShip.GetComponent<Structures>().structure[0].structureWaterCoolerModeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureWeaponUpgradeColor = tempShip.GetComponent<Structures>().structure[0].structureWeaponUpgradeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureEnergyUpgradeColor = tempShip.GetComponent<Structures>().structure[0].structureEnergyUpgradeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureProjectileUpgradeColor = tempShip.GetComponent<Structures>().structure[0].structureProjectileUpgradeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureExplosiveUpgradeColor = tempShip.GetComponent<Structures>().structure[0].structureExplosiveUpgradeColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureShipCoreColor = tempShip.GetComponent<Structures>().structure[0].structureShipCoreColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureShipCoreModeColor = tempShip.GetComponent<Structures>().structure[0].structureShipCoreModeColor;
				
				EnemyShip.GetComponent<Structures>().structure[0].structureFloorMarkingColor = tempShip.GetComponent<Structures>().structure[0].structureFloorMarkingColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureHullMarkingColor = tempShip.GetComponent<Structures>().structure[0].structureHullMarkingColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureHullBraceColor = tempShip.GetComponent<Structures>().structure[0].structureHullBraceColor;
				
				EnemyShip.GetComponent<Structures>().structure[0].structureSolarColor = tempShip.GetComponent<Structures>().structure[0].structureSolarColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureSolarModeColor = tempShip.GetComponent<Structures>().structure[0].structureSolarModeColor;
				
				EnemyShip.GetComponent<Structures>().structure[0].structureDoorColor = tempShip.GetComponent<Structures>().structure[0].structureDoorColor;
				EnemyShip.GetComponent<Structures>().structure[0].structureDoorColorOpen = tempShip.GetComponent<Structures>().structure[0].structureDoorColorOpen;
				EnemyShip.GetComponent<Structures>().structure[0].structureDoorColorClosed = tempShip.GetComponent<Structures>().structure[0].structureDoorColorClosed;
				
				EnemyShip.GetComponent<Structures>().structure[0].preTargetLineColor = tempShip.GetComponent<Structures>().structure[0].preTargetLineColor;
				EnemyShip.GetComponent<Structures>().structure[0].targetLineColor = tempShip.GetComponent<Structures>().structure[0].targetLineColor;
				EnemyShip.GetComponent<Structures>().structure[0].preMiningLineColor = tempShip.GetComponent<Structures>().structure[0].preMiningLineColor;
				EnemyShip.GetComponent<Structures>().structure[0].miningLineColor = tempShip.GetComponent<Structures>().structure[0].miningLineColor;


				// copyListToEnemyV2 takes the destination list first and the template's list
				// second. Swapping them would overwrite the template.
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].allTilesList, tempShip.GetComponent<Structures>().structure[0].allTilesList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].allPoweredStructuresList, tempShip.GetComponent<Structures>().structure[0].allPoweredStructuresList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].allWeaponsList, tempShip.GetComponent<Structures>().structure[0].allWeaponsList);
				
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].bedList, tempShip.GetComponent<Structures>().structure[0].bedList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].foodList, tempShip.GetComponent<Structures>().structure[0].foodList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].chairList, tempShip.GetComponent<Structures>().structure[0].chairList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].tableList, tempShip.GetComponent<Structures>().structure[0].tableList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].captainsChairList, tempShip.GetComponent<Structures>().structure[0].captainsChairList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].warpDriveList, tempShip.GetComponent<Structures>().structure[0].warpDriveList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].miningLaserList, tempShip.GetComponent<Structures>().structure[0].miningLaserList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].doorList, tempShip.GetComponent<Structures>().structure[0].doorList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].airlockList, tempShip.GetComponent<Structures>().structure[0].airlockList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].SsolarList, tempShip.GetComponent<Structures>().structure[0].SsolarList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].MsolarList, tempShip.GetComponent<Structures>().structure[0].MsolarList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].hullList, tempShip.GetComponent<Structures>().structure[0].hullList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].floorList, tempShip.GetComponent<Structures>().structure[0].floorList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].LplantList, tempShip.GetComponent<Structures>().structure[0].LplantList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].MplantList, tempShip.GetComponent<Structures>().structure[0].MplantList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].SplantList, tempShip.GetComponent<Structures>().structure[0].SplantList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].LengineList, tempShip.GetComponent<Structures>().structure[0].LengineList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].MengineList, tempShip.GetComponent<Structures>().structure[0].MengineList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].SengineList, tempShip.GetComponent<Structures>().structure[0].SengineList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].MiniengineList, tempShip.GetComponent<Structures>().structure[0].MiniengineList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].LreactorList, tempShip.GetComponent<Structures>().structure[0].LreactorList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].MreactorList, tempShip.GetComponent<Structures>().structure[0].MreactorList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].SreactorList, tempShip.GetComponent<Structures>().structure[0].SreactorList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].navigationConsoleList, tempShip.GetComponent<Structures>().structure[0].navigationConsoleList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].radarConsoleList, tempShip.GetComponent<Structures>().structure[0].radarConsoleList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].targetingConsoleList, tempShip.GetComponent<Structures>().structure[0].targetingConsoleList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].shieldConsoleList, tempShip.GetComponent<Structures>().structure[0].shieldConsoleList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].armorConsoleList, tempShip.GetComponent<Structures>().structure[0].armorConsoleList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].communicationsConsoleList, tempShip.GetComponent<Structures>().structure[0].communicationsConsoleList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].heatConsoleList, tempShip.GetComponent<Structures>().structure[0].heatConsoleList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].researchConsoleList, tempShip.GetComponent<Structures>().structure[0].researchConsoleList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].miningConsoleList, tempShip.GetComponent<Structures>().structure[0].miningConsoleList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].commsArrayList, tempShip.GetComponent<Structures>().structure[0].commsArrayList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].SheatVentList, tempShip.GetComponent<Structures>().structure[0].SheatVentList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].MheatVentList, tempShip.GetComponent<Structures>().structure[0].MheatVentList);
				
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].lifeSupportList, tempShip.GetComponent<Structures>().structure[0].lifeSupportList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].laserList, tempShip.GetComponent<Structures>().structure[0].laserList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].shieldList, tempShip.GetComponent<Structures>().structure[0].shieldList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].shieldBoostList, tempShip.GetComponent<Structures>().structure[0].shieldBoostList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].armorRepairerList, tempShip.GetComponent<Structures>().structure[0].armorRepairerList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].torpedoList, tempShip.GetComponent<Structures>().structure[0].torpedoList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].rocketList, tempShip.GetComponent<Structures>().structure[0].rocketList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].plasmaList, tempShip.GetComponent<Structures>().structure[0].plasmaList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].railgunList, tempShip.GetComponent<Structures>().structure[0].railgunList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].empList, tempShip.GetComponent<Structures>().structure[0].empList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].chaingunList, tempShip.GetComponent<Structures>().structure[0].chaingunList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].crateList, tempShip.GetComponent<Structures>().structure[0].crateList);
				
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].LarmorList, tempShip.GetComponent<Structures>().structure[0].LarmorList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].MarmorList, tempShip.GetComponent<Structures>().structure[0].MarmorList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].SarmorList, tempShip.GetComponent<Structures>().structure[0].SarmorList);
				
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].healthPadList, tempShip.GetComponent<Structures>().structure[0].healthPadList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].cargoRackList, tempShip.GetComponent<Structures>().structure[0].cargoRackList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].cpuList, tempShip.GetComponent<Structures>().structure[0].cpuList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].cpuPanelList, tempShip.GetComponent<Structures>().structure[0].cpuPanelList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].radarList, tempShip.GetComponent<Structures>().structure[0].radarList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].waterCoolerList, tempShip.GetComponent<Structures>().structure[0].waterCoolerList);
				
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].floorMarkingList, tempShip.GetComponent<Structures>().structure[0].floorMarkingList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].hullMarkingList, tempShip.GetComponent<Structures>().structure[0].hullMarkingList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].hullBraceList, tempShip.GetComponent<Structures>().structure[0].hullBraceList);
				
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].miningExtenderList, tempShip.GetComponent<Structures>().structure[0].miningExtenderList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].energyPenetrationList, tempShip.GetComponent<Structures>().structure[0].energyPenetrationList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].projectilePenetrationList, tempShip.GetComponent<Structures>().structure[0].projectilePenetrationList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].explosivePenetrationList, tempShip.GetComponent<Structures>().structure[0].explosivePenetrationList);
				
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].shieldAmplifierList, tempShip.GetComponent<Structures>().structure[0].shieldAmplifierList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].armorAmplifierList, tempShip.GetComponent<Structures>().structure[0].armorAmplifierList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].shipCoreList, tempShip.GetComponent<Structures>().structure[0].shipCoreList);
				
				// Leaks, fires, dirt and the job queues are taken from the template as well, so
				// any of these that the template holds carry over.
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].leaks, tempShip.GetComponent<Structures>().structure[0].leaks);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].fires, tempShip.GetComponent<Structures>().structure[0].fires);
				
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].jobList, tempShip.GetComponent<Structures>().structure[0].jobList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].jobListReserve, tempShip.GetComponent<Structures>().structure[0].jobListReserve);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].prioritizeJobList, tempShip.GetComponent<Structures>().structure[0].prioritizeJobList);
				copyListToEnemyV2(EnemyShip.GetComponent<Structures>().structure[0].dirtList, tempShip.GetComponent<Structures>().structure[0].dirtList);
				
				// Crew uniforms and item colours come from the template, so a ship built from one
				// template always has the same look.
				EnemyShip.GetComponent<Structures>().structure[0].generalUniform = tempShip.GetComponent<Structures>().structure[0].generalUniform;
				EnemyShip.GetComponent<Structures>().structure[0].scienceUniform = tempShip.GetComponent<Structures>().structure[0].scienceUniform;
				EnemyShip.GetComponent<Structures>().structure[0].systemsUniform = tempShip.GetComponent<Structures>().structure[0].systemsUniform;
				EnemyShip.GetComponent<Structures>().structure[0].engineerUniform = tempShip.GetComponent<Structures>().structure[0].engineerUniform;
				EnemyShip.GetComponent<Structures>().structure[0].militaryUniform = tempShip.GetComponent<Structures>().structure[0].militaryUniform;
				EnemyShip.GetComponent<Structures>().structure[0].captainUniform = tempShip.GetComponent<Structures>().structure[0].captainUniform;
				
				EnemyShip.GetComponent<Structures>().structure[0].itemWeldColor = tempShip.GetComponent<Structures>().structure[0].itemWeldColor;
				EnemyShip.GetComponent<Structures>().structure[0].itemTabletColor = tempShip.GetComponent<Structures>().structure[0].itemTabletColor;
				EnemyShip.GetComponent<Structures>().structure[0].itemHeadsetColor = tempShip.GetComponent<Structures>().structure[0].itemHeadsetColor;
				EnemyShip.GetComponent<Structures>().structure[0].upgradeEVAColor = tempShip.GetComponent<Structures>().structure[0].upgradeEVAColor;
				EnemyShip.GetComponent<Structures>().structure[0].decorationEVAGlassColor = tempShip.GetComponent<Structures>().structure[0].decorationEVAGlassColor;
				EnemyShip.GetComponent<Structures>().structure[0].itemFireFightColor = tempShip.GetComponent<Structures>().structure[0].itemFireFightColor;
				EnemyShip.GetComponent<Structures>().structure[0].itemCleanDirtColor = tempShip.GetComponent<Structures>().structure[0].itemCleanDirtColor;
				EnemyShip.GetComponent<Structures>().structure[0].itemWaterCanColor = tempShip.GetComponent<Structures>().structure[0].itemWaterCanColor;

				// Copied from the template rather than recomputed.
				EnemyShip.GetComponent<Structures>().structure[0].crewUniqueValueTotal = tempShip.GetComponent<Structures>().structure[0].crewUniqueValueTotal;

				// Resources are fixed starting amounts rather than the template's. Every ship
				// starts with 100 of each reserve and 500 of 1000 cargo.
				EnemyShip.GetComponent<Structures>().structure[0].reservesWater = 100;
				EnemyShip.GetComponent<Structures>().structure[0].reservesMetal = 100;
				EnemyShip.GetComponent<Structures>().structure[0].reservesGold = 100;
				EnemyShip.GetComponent<Structures>().structure[0].reservesSilicon = 100;
				EnemyShip.GetComponent<Structures>().structure[0].reservesFood = 100;
				EnemyShip.GetComponent<Structures>().structure[0].cargoCurrent = 500;
				EnemyShip.GetComponent<Structures>().structure[0].cargoMax = 1000;
				
				// Copied as is, so any timing based on it starts from the template's saved time.
				EnemyShip.GetComponent<Structures>().structure[0].saveFixedTime = tempShip.GetComponent<Structures>().structure[0].saveFixedTime;
				EnemyShip.GetComponent<Structures>().structure[0].bloodColor = tempShip.GetComponent<Structures>().structure[0].bloodColor;
				// Current shield, armor and structure points are set to the template's maximum,
				// not its current value. A damaged template still gives a full-health ship.
				EnemyShip.GetComponent<Structures>().structure[0].shieldHP = tempShip.GetComponent<Structures>().structure[0].shieldHPMax;
				EnemyShip.GetComponent<Structures>().structure[0].shieldHPMax = tempShip.GetComponent<Structures>().structure[0].shieldHPMax;
				EnemyShip.GetComponent<Structures>().structure[0].armorHP = tempShip.GetComponent<Structures>().structure[0].armorHPMax;
				EnemyShip.GetComponent<Structures>().structure[0].armorHPMax = tempShip.GetComponent<Structures>().structure[0].armorHPMax;
				EnemyShip.GetComponent<Structures>().structure[0].structureHP = tempShip.GetComponent<Structures>().structure[0].structureHPMax;
				EnemyShip.GetComponent<Structures>().structure[0].structureHPMax = tempShip.GetComponent<Structures>().structure[0].structureHPMax;
				// Power, CPU and heat copy both current and maximum values. Unlike HP, they keep
				// the template's present state.
				EnemyShip.GetComponent<Structures>().structure[0].powerPoints = tempShip.GetComponent<Structures>().structure[0].powerPoints;
				EnemyShip.GetComponent<Structures>().structure[0].powerPointsMax = tempShip.GetComponent<Structures>().structure[0].powerPointsMax;
				EnemyShip.GetComponent<Structures>().structure[0].cpuPoints = tempShip.GetComponent<Structures>().structure[0].cpuPoints;
				EnemyShip.GetComponent<Structures>().structure[0].cpuPointsMax = tempShip.GetComponent<Structures>().structure[0].cpuPointsMax;
				EnemyShip.GetComponent<Structures>().structure[0].heatPoints = tempShip.GetComponent<Structures>().structure[0].heatPoints;
				EnemyShip.GetComponent<Structures>().structure[0].heatPointsMax = tempShip.GetComponent<Structures>().structure[0].heatPointsMax;
				
				// These combat stats are copied as stored rather than derived again from the
				// copied parts.
				EnemyShip.GetComponent<Structures>().structure[0].heatOverload = tempShip.GetComponent<Structures>().structure[0].heatOverload;
				EnemyShip.GetComponent<Structures>().structure[0].shipAccuracy = tempShip.GetComponent<Structures>().structure[0].shipAccuracy;
				EnemyShip.GetComponent<Structures>().structure[0].shipEvade = tempShip.GetComponent<Structures>().structure[0].shipEvade;
				EnemyShip.GetComponent<Structures>().structure[0].shipMass = tempShip.GetComponent<Structures>().structure[0].shipMass;
				EnemyShip.GetComponent<Structures>().structure[0].shipCommunication = tempShip.GetComponent<Structures>().structure[0].shipCommunication;
				EnemyShip.GetComponent<Structures>().structure[0].shipRadar = tempShip.GetComponent<Structures>().structure[0].shipRadar;
				
				// The setup flag and hostility come from the template, so whether the ship attacks
				// depends on the template chosen.
				EnemyShip.GetComponent<Structures>().structure[0].hasEnemyBeenSetUp = tempShip.GetComponent<Structures>().structure[0].hasEnemyBeenSetUp;
				EnemyShip.GetComponent<Structures>().structure[0].isEnemyHostile = tempShip.GetComponent<Structures>().structure[0].isEnemyHostile;
				
				// Runs after shipName was set at the top, so it works with the new random name.
				EnemyShip.GetComponent<Structures>().updateShipName();
				// Points this ship at the same save-data entry as its template.
				EnemyShip.GetComponent<Structures>().setEnemyShipSaveDataMasterIndex(tempShip.GetComponent<Structures>().returnEnemyShipSaveDataMasterIndex());
	
				//Interaction Data
				EnemyShip.GetComponent<Structures>().structure[0].beenThreatened = false;
				// Negotiation state is cleared here rather than copied. Each ship starts with no
				// threats, failed bribes, persuasion or scan of the player.
				EnemyShip.GetComponent<Structures>().structure[0].bribeFail1 = false;
				EnemyShip.GetComponent<Structures>().structure[0].bribeFail2 = false;
				EnemyShip.GetComponent<Structures>().structure[0].convincedToLeave = false;
				EnemyShip.GetComponent<Structures>().structure[0].convincedToSelfDestruct = false;
				EnemyShip.GetComponent<Structures>().structure[0].enemyHasScannedPlayer = false;
				
				// Research type is always reset to the same value, whatever the template holds.
				EnemyShip.GetComponent<Structures>().structure[0].researchType = "Engineering";
	
				// Asks the Structures component to check for leaks against the newly copied
				// layout.
				EnemyShip.GetComponent<Structures>().checkForLeaks = true;
				
				// Tile updates run in a separate coroutine after a short delay, so they read
				// structure data that has already been fully copied. The same arguments are passed
				// on so that it can resolve the same template.
				StartCoroutine(updateTilesFromCopiedStructureData(0.01f, number, size, trade));
		}
}
