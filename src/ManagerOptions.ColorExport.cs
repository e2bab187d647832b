/*
 * Exports the colour settings held on the first entry of the Structures component attached to
 * TileMap. Each value goes through ES2.Save to a target built from the path field, with a separate
 * tag per value. The one method writes the structure colours first and then the line, uniform,
 * item, bar and icon colours, and does nothing else. It uses only the TileMap and path fields of
 * the partial class, so both must be set before the call. Nothing is read back or returned.
 */
using UnityEngine;

public partial class ManagerOptions : MonoBehaviour
{
	/// <summary>
	/// Takes no arguments and returns nothing; its result is the set of tagged entries written
	/// under path. Each line fetches TileMap.GetComponent&lt;Structures&gt;() again and indexes
	/// structure[0]. If TileMap has no such component, the first line throws a
	/// NullReferenceException before anything is written. If structure has no element at index 0,
	/// the indexing throws instead. A throw from any later save leaves the earlier entries written
	/// and the rest not.
	/// </summary>
	public void exportColorsToFile()
	{
		// Structure Colors
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureConstructionColor,	path + "Colors?tag=structureConstructionColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureHullColor, 			path + "Colors?tag=structureHullColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureHullArmorColor, 		path + "Colors?tag=structureHullArmorColor");
		// Every tag in this group copies its field name exactly, except the heat sink line further
		// down. A loader can therefore look up almost every value by the name it has on the
		// structure entry.
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureHullExteriorColor, 	path + "Colors?tag=structureHullExteriorColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureFloorColor, 			path + "Colors?tag=structureFloorColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureLeakColor, 			path + "Colors?tag=structureLeakColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureCrateColor,			path + "Colors?tag=structureCrateColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureEngineColor, 			path + "Colors?tag=structureEngineColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureEngineThrustColor, 	path + "Colors?tag=structureEngineThrustColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureBedColor,				path + "Colors?tag=structureBedColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureChairColor, 			path + "Colors?tag=structureChairColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureCaptainsChairColor, 	path + "Colors?tag=structureCaptainsChairColor");
		// Devices with a switchable state have a pair of fields, a base Color and a ModeColor.
		// Each half of the pair is written as its own tag, so the two are separate entries in the
		// export.
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureCaptainsChairModeColor,path + "Colors?tag=structureCaptainsChairModeColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureWarpDriveColor, 		path + "Colors?tag=structureWarpDriveColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureWarpDriveModeColor, 	path + "Colors?tag=structureWarpDriveModeColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureSMiningLaserColor, 	path + "Colors?tag=structureSMiningLaserColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureSMiningLaserModeColor,path + "Colors?tag=structureSMiningLaserModeColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureTableColor,			path + "Colors?tag=structureTableColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureFoodColor,			path + "Colors?tag=structureFoodColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structurePlantBoxColor,		path + "Colors?tag=structurePlantBoxColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structurePlantColor,			path + "Colors?tag=structurePlantColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structurePlantDirtColor,		path + "Colors?tag=structurePlantDirtColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureReactorColor,			path + "Colors?tag=structureReactorColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureReactorModeColor,		path + "Colors?tag=structureReactorModeColor");
		// The console pairs from here to the research console all follow the same base and Mode
		// pattern. Adding a console means adding both lines with tags that match their fields.
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureNavConsoleColor,		path + "Colors?tag=structureNavConsoleColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureNavConsoleModeColor, 	path + "Colors?tag=structureNavConsoleModeColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureRadarConsoleColor, 	path + "Colors?tag=structureRadarConsoleColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureRadarConsoleModeColor,path + "Colors?tag=structureRadarConsoleModeColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureTargetingConsoleColor,path + "Colors?tag=structureTargetingConsoleColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureTargetingConsoleModeColor,path + "Colors?tag=structureTargetingConsoleModeColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureShieldConsoleColor,	path + "Colors?tag=structureShieldConsoleColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureShieldConsoleModeColor,path + "Colors?tag=structureShieldConsoleModeColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureArmorConsoleColor,	path + "Colors?tag=structureArmorConsoleColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureArmorConsoleModeColor,path + "Colors?tag=structureArmorConsoleModeColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureCommunicationsConsoleColor, path + "Colors?tag=structureCommunicationsConsoleColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureCommunicationsConsoleModeColor, path + "Colors?tag=structureCommunicationsConsoleModeColor");
		// Every line repeats the same component lookup and index. The order of the saves only
		// decides which entries already exist if an exception stops the method partway.
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureHeatConsoleColor,		path + "Colors?tag=structureHeatConsoleColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureHeatConsoleModeColor, path + "Colors?tag=structureHeatConsoleModeColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleColor, path + "Colors?tag=structureResearchConsoleColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureResearchConsoleModeColor,		path + "Colors?tag=structureResearchConsoleModeColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureCommsArrayColor,		path + "Colors?tag=structureCommsArrayColor");
		// The field structureHeatSinkColor is stored under the tag structureHeatVentColor. Any
		// code that reads this value back must ask for structureHeatVentColor, not the field's own
		// name.
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureHeatSinkColor,		path + "Colors?tag=structureHeatVentColor");
		// This field name puts Color before Glass instead of ending with it, and the tag copies
		// that order. The entry is structureColorGlass, not a name built from the usual pattern.
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureColorGlass,			path + "Colors?tag=structureColorGlass");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureLifeSupportColor,		path + "Colors?tag=structureLifeSupportColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureLifeSupportModeColor,path + "Colors?tag=structureLifeSupportModeColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureLaserColor,			path + "Colors?tag=structureLaserColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureLaserModeColor,		path + "Colors?tag=structureLaserModeColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureShieldColor,			path + "Colors?tag=structureShieldColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureShieldModeColor,		path + "Colors?tag=structureShieldModeColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureShieldBoostColor,		path + "Colors?tag=structureShieldBoostColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureArmorRepairerColor,	path + "Colors?tag=structureArmorRepairerColor");
		// The airlock, weapon and device pairs below keep the base-then-Mode order. Each pair is
		// saved as two consecutive calls under matching tags.
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureAirlockColor,			path + "Colors?tag=structureAirlockColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureAirlockModeColor,		path + "Colors?tag=structureAirlockModeColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureTorpedoColor,			path + "Colors?tag=structureTorpedoColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureTorpedoModeColor,		path + "Colors?tag=structureTorpedoModeColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureRocketColor,			path + "Colors?tag=structureRocketColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureRocketModeColor,		path + "Colors?tag=structureRocketModeColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structurePlasmaColor,			path + "Colors?tag=structurePlasmaColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structurePlasmaModeColor,		path + "Colors?tag=structurePlasmaModeColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureRailgunColor,			path + "Colors?tag=structureRailgunColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureRailgunModeColor,		path + "Colors?tag=structureRailgunModeColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureEMPColor,				path + "Colors?tag=structureEMPColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureEMPModeColor,			path + "Colors?tag=structureEMPModeColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureChaingunColor,		path + "Colors?tag=structureChaingunColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureChaingunModeColor,	path + "Colors?tag=structureChaingunModeColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureHealthPadColor,			path + "Colors?tag=structureHealthPadColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureHealthPadModeColor,		path + "Colors?tag=structureHealthPadModeColor");
		// The CPU pair and the radar line that follows read from the same structure[0] entry as
		// everything above. The radar has only a base colour and no Mode entry.
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureCPUColor,				path + "Colors?tag=structureCPUColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureCPUModeColor,			path + "Colors?tag=structureCPUModeColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureRadarColor, 			path + "Colors?tag=structureRadarColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureWaterCoolerColor,		path + "Colors?tag=structureWaterCoolerColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureWaterCoolerModeColor,	path + "Colors?tag=structureWaterCoolerModeColor");
		// The four upgrade colours have no Mode counterpart, so each is a single tag.
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureWeaponUpgradeColor,	path + "Colors?tag=structureWeaponUpgradeColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureEnergyUpgradeColor,	path + "Colors?tag=structureEnergyUpgradeColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureProjectileUpgradeColor,path + "Colors?tag=structureProjectileUpgradeColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureExplosiveUpgradeColor,path + "Colors?tag=structureExplosiveUpgradeColor");
		// Markings and the hull brace are separate tags from the hull and floor colours saved near
		// the top. Changing one does not affect the other entries.
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureFloorMarkingColor,	path + "Colors?tag=structureFloorMarkingColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureHullMarkingColor,		path + "Colors?tag=structureHullMarkingColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureHullBraceColor,		path + "Colors?tag=structureHullBraceColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureShipCoreColor,		path + "Colors?tag=structureShipCoreColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureShipCoreModeColor,	path + "Colors?tag=structureShipCoreModeColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureSolarColor,			path + "Colors?tag=structureSolarColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureSolarModeColor,		path + "Colors?tag=structureSolarModeColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureDoorColor,			path + "Colors?tag=structureDoorColor");
		// Doors have three entries: the base colour plus separate open and closed colours.
		// structureDoorColor, structureDoorColorOpen and structureDoorColorClosed are three
		// distinct tags.
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureDoorColorOpen,		path + "Colors?tag=structureDoorColorOpen");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureDoorColorClosed,		path + "Colors?tag=structureDoorColorClosed");

		// Object Colors
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].preTargetLineColor,			path + "Colors?tag=preTargetLineColor");
		// This second group also comes from structure[0] of the same component, so the TileMap and
		// index requirements above apply here too. The targeting and mining lines each pair a pre
		// colour with an active colour as two tags.
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].targetLineColor,				path + "Colors?tag=targetLineColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].preMiningLineColor,			path + "Colors?tag=preMiningLineColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].miningLineColor,				path + "Colors?tag=miningLineColor");
		// The six uniform values are written under tags with no Color suffix because their field
		// names have none. Throughout this group the tag is the field name, whatever its pattern.
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].generalUniform,				path + "Colors?tag=generalUniform");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].scienceUniform,				path + "Colors?tag=scienceUniform");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].systemsUniform,				path + "Colors?tag=systemsUniform");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].engineerUniform,				path + "Colors?tag=engineerUniform");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].militaryUniform,				path + "Colors?tag=militaryUniform");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].captainUniform,				path + "Colors?tag=captainUniform");
		// The item and decoration colours keep their item, upgrade or decoration prefixes in the
		// tag. A reader must use these exact names rather than a structure-prefixed form.
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].itemWeldColor,					path + "Colors?tag=itemWeldColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].itemTabletColor, 				path + "Colors?tag=itemTabletColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].itemHeadsetColor,				path + "Colors?tag=itemHeadsetColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].upgradeEVAColor, 				path + "Colors?tag=upgradeEVAColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].decorationEVAGlassColor,		path + "Colors?tag=decorationEVAGlassColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].itemFireFightColor, 			path + "Colors?tag=itemFireFightColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].itemCleanDirtColor,			path + "Colors?tag=itemCleanDirtColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].itemWaterCanColor,				path + "Colors?tag=itemWaterCanColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].bloodColor,					path + "Colors?tag=bloodColor");
		// The bar colours are stored under bare field names. For example, structureBar here means
		// the entry Colors?tag=structureBar, which shares the same path and Colors prefix as all
		// the other lines.
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].healthBar, 					path + "Colors?tag=healthBar");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].oxygenBar, 					path + "Colors?tag=oxygenBar");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structureBar,					path + "Colors?tag=structureBar");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].weaponRepeatBar,				path + "Colors?tag=weaponRepeatBar");
		// The panel power colours are a pair of on and off tags. They sit among the bars in the
		// save order, not with the structure group above.
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structurePanelPowerOnColor, 	path + "Colors?tag=structurePanelPowerOnColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].structurePanelPowerOffColor, 	path + "Colors?tag=structurePanelPowerOffColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].energyBar,						path + "Colors?tag=energyBar");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].moraleBar, 					path + "Colors?tag=moraleBar");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].experienceBar,					path + "Colors?tag=experienceBar");
		// These four icon colours are the last entries written. There is no flush, close or
		// completion marker in this method; it ends when the final save returns.
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].workIconColor, 				path + "Colors?tag=workIconColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].prioritizeIconColor,			path + "Colors?tag=prioritizeIconColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].dragIconColor, 				path + "Colors?tag=dragIconColor");
		ES2.Save(TileMap.GetComponent<Structures>().structure[0].removeIconColor,				path + "Colors?tag=removeIconColor");
	}
}
