/*
 * Fills the build menu's information panel with pooled UI rows that describe one build option: a
 * title, resource costs, power, CPU and hit-point needs, and extra stat rows chosen by structure
 * type. The button name is mapped once to a build type, and that type drives every lookup of
 * costs, colors and stats from the ManagerResources, Tiles and Structures components. Each row is
 * taken from PoolingSystem by prefab name and given a translucent mode-colored background. Its
 * cells then get an icon sprite, a brightened tint and a value text. Rows are requested in a fixed
 * order: title, two triple rows, any type-specific rows, and a closing border.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Pathfinding;

public partial class MouseUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	/// <summary>
	/// Takes a button name, not a build type; conversion happens inside. A type that matches none
	/// of the branches below still gets the title, both triple rows and the border, so at least
	/// four pooled objects are requested per call.
	/// </summary>
	public void updateBuildInfomation (string type)
	{
		// The previous contents are cleared first, so repeated hovers or clicks do not pile new
		// rows on top of old ones. The clear runs on the MouseUI component of the Manager object,
		// not necessarily on this instance.
		Manager.GetComponent<MouseUI> ().clearBuildInformation ();

		// Every cost, color and stat lookup below is keyed by this converted build type. The raw
		// button name is used only for object names and the tooltip title.
		string buildType = convertButtonNameToBuildType (type);
		// This is the second argument to every adjustColorTransparency call for row backgrounds,
		// so changing it restyles all rows together.
		float alphaDivider = 0.3f;
		// The pooling singleton is cached once, since every row in this method is requested from
		// it.
		PoolingSystem PS = PoolingSystem.Instance;
		// The title object is the only one passed buildMenuInformationPanel itself as the parent
		// argument. Every later row is passed the panel's first child instead.
		GameObject newButtonObject = PS.InstantiateAPS ("BuildInfoPanelText", buildMenuInformationPanel.transform.position, buildMenuInformationPanel.transform.rotation, buildMenuInformationPanel);
		// The title's first child is renamed to the button name before its MouseUI component is
		// asked for a tooltip title, so that child carries the option's identity.
		newButtonObject.transform.GetChild (0).name = type;

		// The title text sits three levels deep: object, then child 0, then its child 0, then that
		// child's first Text. Index 0 is passed with the button name to getToolTipTitle on the
		// renamed child's own MouseUI.
		newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = newButtonObject.transform.GetChild (0).GetComponent<MouseUI> ().getToolTipTitle (type, 0);
		// The title background uses the same translucent mode color as every row, so the whole
		// panel takes the hue of the build category.
		newButtonObject.transform.GetChild (0).GetComponent<Image> ().color = adjustColorTransparency (TileMap.GetComponent<Tiles> ().getModeColorForUI (buildType), alphaDivider);

		// Triple-row prefab layout as used here: child 0 is a container with three cells. Each
		// cell has an Image for its tint, and its child 0 Image holds the icon and its child 1
		// Text holds the value. Every later row follows this path pattern.
		newButtonObject = PS.InstantiateAPS ("BuildInfoResourcesRowTriple", buildMenuInformationPanel.transform.position, buildMenuInformationPanel.transform.rotation, buildMenuInformationPanel.transform.GetChild (0).gameObject);
		// This first triple row holds the metal, silicon and gold costs, in that cell order, and
		// its cells get fixed descriptive names.
		newButtonObject.transform.GetChild (0).transform.GetChild (0).name = "Image build metal";
		newButtonObject.transform.GetChild (0).transform.GetChild (1).name = "Image build silicon";
		newButtonObject.transform.GetChild (0).transform.GetChild (2).name = "Image build gold";

		// The row background gets the category color at alphaDivider transparency, matching the
		// title.
		newButtonObject.GetComponent<Image> ().color = adjustColorTransparency (TileMap.GetComponent<Tiles> ().getModeColorForUI (buildType), alphaDivider);
		// Icon sprites are set cell by cell. All three cells here are assigned buildInfoMetal.
		newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().sprite = Manager.GetComponent<ManagerResources> ().buildInfoMetal;
		newButtonObject.transform.GetChild (0).transform.GetChild (1).transform.GetChild (0).GetComponent<Image> ().sprite = Manager.GetComponent<ManagerResources> ().buildInfoMetal;
		newButtonObject.transform.GetChild (0).transform.GetChild (2).transform.GetChild (0).GetComponent<Image> ().sprite = Manager.GetComponent<ManagerResources> ().buildInfoMetal;
		// Each cell's own Image is tinted with its resource color, brightened by iconBrightness.
		// Only the tints separate the three cells visually.
		newButtonObject.transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (Manager.GetComponent<ManagerResources> ().resourceMetal, iconBrightness);
		newButtonObject.transform.GetChild (0).transform.GetChild (1).GetComponent<Image> ().color = adjustColorBrightness (Manager.GetComponent<ManagerResources> ().resourceSilicon, iconBrightness);
		newButtonObject.transform.GetChild (0).transform.GetChild (2).GetComponent<Image> ().color = adjustColorBrightness (Manager.GetComponent<ManagerResources> ().resourceGold, iconBrightness);
		// The icon inside each cell gets the same brightened color as the cell, so icon and frame
		// match.
		newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (Manager.GetComponent<ManagerResources> ().resourceMetal, iconBrightness);
		newButtonObject.transform.GetChild (0).transform.GetChild (1).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (Manager.GetComponent<ManagerResources> ().resourceSilicon, iconBrightness);
		newButtonObject.transform.GetChild (0).transform.GetChild (2).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (Manager.GetComponent<ManagerResources> ().resourceGold, iconBrightness);
		// Costs are read from ManagerResources by build type and resource key. The number is shown
		// as plain ToString text with no unit, for example a cost of 40 shows as "40".
		newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (1).GetComponent<Text> ().text = Manager.GetComponent<ManagerResources> ().getResourcesRequirement (buildType, "Metal").ToString ();
		newButtonObject.transform.GetChild (0).transform.GetChild (1).transform.GetChild (1).GetComponent<Text> ().text = Manager.GetComponent<ManagerResources> ().getResourcesRequirement (buildType, "Silicon").ToString ();
		newButtonObject.transform.GetChild (0).transform.GetChild (2).transform.GetChild (1).GetComponent<Text> ().text = Manager.GetComponent<ManagerResources> ().getResourcesRequirement (buildType, "Gold").ToString ();

		// The second triple row shows power, CPU and hit points. It is built the same way as the
		// cost row but uses different sprites and colors.
		newButtonObject = PS.InstantiateAPS ("BuildInfoResourcesRowTriple", buildMenuInformationPanel.transform.position, buildMenuInformationPanel.transform.rotation, buildMenuInformationPanel.transform.GetChild (0).gameObject);
		// Cell names are again fixed descriptive strings, unlike the later rows, which reuse the
		// button name.
		newButtonObject.transform.GetChild (0).transform.GetChild (0).name = "Image build power";
		newButtonObject.transform.GetChild (0).transform.GetChild (1).name = "Image build cpu";
		newButtonObject.transform.GetChild (0).transform.GetChild (2).name = "Image build hitpoints";


		// The background uses the same translucent category color as the other rows.
		newButtonObject.GetComponent<Image> ().color = adjustColorTransparency (TileMap.GetComponent<Tiles> ().getModeColorForUI (buildType), alphaDivider);
		// Three distinct sprites are used here: reactor, CPU and hit points.
		newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().sprite = Manager.GetComponent<ManagerResources> ().buildInfoReactor;
		newButtonObject.transform.GetChild (0).transform.GetChild (1).transform.GetChild (0).GetComponent<Image> ().sprite = Manager.GetComponent<ManagerResources> ().buildInfoCPU;
		newButtonObject.transform.GetChild (0).transform.GetChild (2).transform.GetChild (0).GetComponent<Image> ().sprite = Manager.GetComponent<ManagerResources> ().buildInfoHitpoints;

		// Tints come from the first entry of the Structures structure array. Every color lookup in
		// this method reads index 0, so that entry must exist.
		newButtonObject.transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].structureReactorModeColor, iconBrightness);
		newButtonObject.transform.GetChild (0).transform.GetChild (1).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].structureCPUModeColor, iconBrightness);
		// The hit-point cell has no structure color and uses plain grey, brightened like the
		// others.
		newButtonObject.transform.GetChild (0).transform.GetChild (2).GetComponent<Image> ().color = adjustColorBrightness (Color.grey, iconBrightness);
		newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].structureReactorModeColor, iconBrightness);
		newButtonObject.transform.GetChild (0).transform.GetChild (1).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].structureCPUModeColor, iconBrightness);
		newButtonObject.transform.GetChild (0).transform.GetChild (2).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (Color.grey, iconBrightness);
		// The "Power" and "CPU" values use the same requirement lookup as the resource costs, just
		// with different keys.
		newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (1).GetComponent<Text> ().text = Manager.GetComponent<ManagerResources> ().getResourcesRequirement (buildType, "Power").ToString ();
		newButtonObject.transform.GetChild (0).transform.GetChild (1).transform.GetChild (1).GetComponent<Text> ().text = Manager.GetComponent<ManagerResources> ().getResourcesRequirement (buildType, "CPU").ToString ();
		// The hit-point value comes from the "TileHP" key of the same requirement table.
		newButtonObject.transform.GetChild (0).transform.GetChild (2).transform.GetChild (1).GetComponent<Text> ().text = Manager.GetComponent<ManagerResources> ().getResourcesRequirement (buildType, "TileHP").ToString ();

		// Weapon types, as judged by isWeaponString with true, get a damage row for shield, hull
		// and crew. Non-weapon types skip both this block and the next one.
		if (isWeaponString (buildType, true)) {
			newButtonObject = PS.InstantiateAPS ("BuildInfoResourcesRowTriple", buildMenuInformationPanel.transform.position, buildMenuInformationPanel.transform.rotation, buildMenuInformationPanel.transform.GetChild (0).gameObject);
			// In this row and every later row, all cells are named after the button name rather
			// than given descriptive names.
			newButtonObject.transform.GetChild (0).transform.GetChild (0).name = type;
			newButtonObject.transform.GetChild (0).transform.GetChild (1).name = type;
			newButtonObject.transform.GetChild (0).transform.GetChild (2).name = type;
			// Backgrounds keep the shared translucent category color.
			newButtonObject.GetComponent<Image> ().color = adjustColorTransparency (TileMap.GetComponent<Tiles> ().getModeColorForUI (buildType), alphaDivider);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().sprite = Manager.GetComponent<ManagerResources> ().buildInfoDamageShield;
			newButtonObject.transform.GetChild (0).transform.GetChild (1).transform.GetChild (0).GetComponent<Image> ().sprite = Manager.GetComponent<ManagerResources> ().buildInfoDamageHull;
			newButtonObject.transform.GetChild (0).transform.GetChild (2).transform.GetChild (0).GetComponent<Image> ().sprite = Manager.GetComponent<ManagerResources> ().buildInfoDamageCrew;
			// Damage cells are tinted with the shield, hull and crew colors. The crew cell uses
			// the generalUniform color from the same structure entry.
			newButtonObject.transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].structureShieldModeColor, iconBrightness);
			newButtonObject.transform.GetChild (0).transform.GetChild (1).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].structureHullColor, iconBrightness);
			newButtonObject.transform.GetChild (0).transform.GetChild (2).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].generalUniform, iconBrightness);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].structureShieldModeColor, iconBrightness);
			newButtonObject.transform.GetChild (0).transform.GetChild (1).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].structureHullColor, iconBrightness);
			newButtonObject.transform.GetChild (0).transform.GetChild (2).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].generalUniform, iconBrightness);

			// Only the "SChaingun" type has its displayed damage multiplied by five. For example,
			// a shield damage of 4 from getWeaponDamage shows as "20".
			if (convertButtonNameToBuildType (type) == "SChaingun") {
				// getWeaponDamage is called with a damage-kind string and two zero arguments. The
				// same pair of zeros is used for every damage figure in this method.
				newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (1).GetComponent<Text> ().text = (TileMap.GetComponent<Structures> ().getWeaponDamage (buildType, "Shield", 0, 0) * 5).ToString ();
				newButtonObject.transform.GetChild (0).transform.GetChild (1).transform.GetChild (1).GetComponent<Text> ().text = (TileMap.GetComponent<Structures> ().getWeaponDamage (buildType, "Hull", 0, 0) * 5).ToString ();
				newButtonObject.transform.GetChild (0).transform.GetChild (2).transform.GetChild (1).GetComponent<Text> ().text = (TileMap.GetComponent<Structures> ().getWeaponDamage (buildType, "Crew", 0, 0) * 5).ToString ();
			} else {
				// All other weapons show getWeaponDamage's value unscaled.
				newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (1).GetComponent<Text> ().text = TileMap.GetComponent<Structures> ().getWeaponDamage (buildType, "Shield", 0, 0).ToString ();
				newButtonObject.transform.GetChild (0).transform.GetChild (1).transform.GetChild (1).GetComponent<Text> ().text = TileMap.GetComponent<Structures> ().getWeaponDamage (buildType, "Hull", 0, 0).ToString ();
				newButtonObject.transform.GetChild (0).transform.GetChild (2).transform.GetChild (1).GetComponent<Text> ().text = TileMap.GetComponent<Structures> ().getWeaponDamage (buildType, "Crew", 0, 0).ToString ();
			}
		}
		// The same weapon test is made again on a fresh conversion of the button name. For weapons
		// it adds a two-cell row for heat and repeat time after the damage row.
		if (isWeaponString (convertButtonNameToBuildType (type), true)) {
			// The double-row prefab follows the triple layout but has only cells 0 and 1.
			newButtonObject = PS.InstantiateAPS ("BuildInfoResourcesRowDouble", buildMenuInformationPanel.transform.position, buildMenuInformationPanel.transform.rotation, buildMenuInformationPanel.transform.GetChild (0).gameObject);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).name = type;
			newButtonObject.transform.GetChild (0).transform.GetChild (1).name = type;
			newButtonObject.GetComponent<Image> ().color = adjustColorTransparency (TileMap.GetComponent<Tiles> ().getModeColorForUI (buildType), alphaDivider);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().sprite = Manager.GetComponent<ManagerResources> ().buildInfoHeat;
			newButtonObject.transform.GetChild (0).transform.GetChild (1).transform.GetChild (0).GetComponent<Image> ().sprite = Manager.GetComponent<ManagerResources> ().buildInfoRepeat;
			// Colors here are first passed through adjustColorTransparency with 1, not
			// alphaDivider, and then brightened. The heat color comes from Tiles and the repeat
			// color from the structure entry.
			newButtonObject.transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (adjustColorTransparency (TileMap.GetComponent<Tiles> ().heatVentColor, 1), iconBrightness);
			newButtonObject.transform.GetChild (0).transform.GetChild (1).GetComponent<Image> ().color = adjustColorBrightness (adjustColorTransparency (TileMap.GetComponent<Structures> ().structure [0].weaponRepeatBar, 1), iconBrightness);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (adjustColorTransparency (TileMap.GetComponent<Tiles> ().heatVentColor, 1), iconBrightness);
			newButtonObject.transform.GetChild (0).transform.GetChild (1).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (adjustColorTransparency (TileMap.GetComponent<Structures> ().structure [0].weaponRepeatBar, 1), iconBrightness);
			// Heat is read through getWeaponDamage with the "Heat" key, the same call shape as the
			// damage figures.
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (1).GetComponent<Text> ().text = TileMap.GetComponent<Structures> ().getWeaponDamage (buildType, "Heat", 0, 0).ToString ();
			// Repeat time gets an "s" suffix, so a value of 1.5 is shown as "1.5s". It is the only
			// value in this method with a unit.
			newButtonObject.transform.GetChild (0).transform.GetChild (1).transform.GetChild (1).GetComponent<Text> ().text = TileMap.GetComponent<Structures> ().getWeaponRepeatTime (buildType).ToString () + "s";
		}
		// The following single-stat blocks match exact build-type strings. A type outside the
		// listed names gets none of them, and the list of names decides which extra row, if any,
		// appears before the border.
		if (buildType == "CargoRack" || buildType == "SCrate" || buildType == "MCrate" || buildType == "LCrate") {
			// The single-row prefab has one cell at child 0 of the container, with an icon at
			// child 0 and a Text at child 1.
			newButtonObject = PS.InstantiateAPS ("BuildInfoResourcesRowSingle", buildMenuInformationPanel.transform.position, buildMenuInformationPanel.transform.rotation, buildMenuInformationPanel.transform.GetChild (0).gameObject);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).name = type;
			newButtonObject.GetComponent<Image> ().color = adjustColorTransparency (TileMap.GetComponent<Tiles> ().getModeColorForUI (buildType), alphaDivider);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().sprite = Manager.GetComponent<ManagerResources> ().buildInfoCargo;
			newButtonObject.transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].structureCrateColor, iconBrightness);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].structureCrateColor, iconBrightness);
			// Cargo rows show returnCargoType's result for the given type, converted with
			// ToString.
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (1).GetComponent<Text> ().text = TileMap.GetComponent<Structures> ().returnCargoType (buildType).ToString ();
		}
		// Small, medium and large plant types share one row layout and differ only in the value
		// returned for the type.
		if (buildType == "SPlant" || buildType == "MPlant" || buildType == "LPlant") {
			newButtonObject = PS.InstantiateAPS ("BuildInfoResourcesRowSingle", buildMenuInformationPanel.transform.position, buildMenuInformationPanel.transform.rotation, buildMenuInformationPanel.transform.GetChild (0).gameObject);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).name = type;
			newButtonObject.GetComponent<Image> ().color = adjustColorTransparency (TileMap.GetComponent<Tiles> ().getModeColorForUI (buildType), alphaDivider);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().sprite = Manager.GetComponent<ManagerResources> ().buildInfoFood;
			newButtonObject.transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].structurePlantColor, iconBrightness);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].structurePlantColor, iconBrightness);
			// The plant figure is looked up per build type, so each size can show a different
			// amount.
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (1).GetComponent<Text> ().text = TileMap.GetComponent<Structures> ().returnPlantAmount (buildType).ToString ();
		}
		// The mining extender row uses the crew-damage sprite with the mining laser color.
		if (buildType == "MiningExtender") {
			newButtonObject = PS.InstantiateAPS ("BuildInfoResourcesRowSingle", buildMenuInformationPanel.transform.position, buildMenuInformationPanel.transform.rotation, buildMenuInformationPanel.transform.GetChild (0).gameObject);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).name = type;
			newButtonObject.GetComponent<Image> ().color = adjustColorTransparency (TileMap.GetComponent<Tiles> ().getModeColorForUI (buildType), alphaDivider);
			// The sprite is buildInfoDamageCrew, the same one as the crew cell of the weapon
			// damage row. The tint is what separates the two.
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().sprite = Manager.GetComponent<ManagerResources> ().buildInfoDamageCrew;
			newButtonObject.transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].structureSMiningLaserModeColor, iconBrightness);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].structureSMiningLaserModeColor, iconBrightness);
			// returnMiningExtension takes no build type, so this value does not vary with the
			// button.
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (1).GetComponent<Text> ().text = TileMap.GetComponent<Structures> ().returnMiningExtension ().ToString ();
		}
		// Only "SShield" matches this block. For that type the panel ends up with five rows:
		// title, cost triple, power/CPU/HP triple, this shield row and the border.
		if (buildType == "SShield") {
			newButtonObject = PS.InstantiateAPS ("BuildInfoResourcesRowSingle", buildMenuInformationPanel.transform.position, buildMenuInformationPanel.transform.rotation, buildMenuInformationPanel.transform.GetChild (0).gameObject);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).name = type;
			newButtonObject.GetComponent<Image> ().color = adjustColorTransparency (TileMap.GetComponent<Tiles> ().getModeColorForUI (buildType), alphaDivider);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().sprite = Manager.GetComponent<ManagerResources> ().buildInfoShield;
			newButtonObject.transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].structureShieldConsoleModeColor, iconBrightness);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].structureShieldConsoleModeColor, iconBrightness);
			// The shield cell amount takes no arguments, like the mining extension and hull brace
			// values.
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (1).GetComponent<Text> ().text = TileMap.GetComponent<Structures> ().returnShieldCellAmount ().ToString ();
		}
		// The three armor plate sizes share one row. Their value comes from returnArmorType for
		// the specific type.
		if (buildType == "SArmorPlate" || buildType == "MArmorPlate" || buildType == "LArmorPlate") {
			newButtonObject = PS.InstantiateAPS ("BuildInfoResourcesRowSingle", buildMenuInformationPanel.transform.position, buildMenuInformationPanel.transform.rotation, buildMenuInformationPanel.transform.GetChild (0).gameObject);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).name = type;
			newButtonObject.GetComponent<Image> ().color = adjustColorTransparency (TileMap.GetComponent<Tiles> ().getModeColorForUI (buildType), alphaDivider);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().sprite = Manager.GetComponent<ManagerResources> ().buildInfoArmor;
			newButtonObject.transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].structureHullArmorColor, iconBrightness);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].structureHullArmorColor, iconBrightness);
			// The armor value is shown as its ToString form, with no unit.
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (1).GetComponent<Text> ().text = TileMap.GetComponent<Structures> ().returnArmorType (buildType).ToString ();
		}
		// The hull brace row uses the hull sprite with the hull brace color.
		if (buildType == "HullBrace") {
			newButtonObject = PS.InstantiateAPS ("BuildInfoResourcesRowSingle", buildMenuInformationPanel.transform.position, buildMenuInformationPanel.transform.rotation, buildMenuInformationPanel.transform.GetChild (0).gameObject);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).name = type;
			newButtonObject.GetComponent<Image> ().color = adjustColorTransparency (TileMap.GetComponent<Tiles> ().getModeColorForUI (buildType), alphaDivider);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().sprite = Manager.GetComponent<ManagerResources> ().buildInfoHull;
			newButtonObject.transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].structureHullBraceColor, iconBrightness);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].structureHullBraceColor, iconBrightness);
			// This value is independent of the button, because returnHullBraceAmount takes no
			// build type.
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (1).GetComponent<Text> ().text = TileMap.GetComponent<Structures> ().returnHullBraceAmount ().ToString ();
		}
		// Solar panels and reactors share one power-output row. Its value comes from
		// returnPowerType keyed by the exact type string.
		if (buildType == "SSolar" || buildType == "MSolar" || buildType == "SReactor" || buildType == "MReactor" || buildType == "LReactor") {
			newButtonObject = PS.InstantiateAPS ("BuildInfoResourcesRowSingle", buildMenuInformationPanel.transform.position, buildMenuInformationPanel.transform.rotation, buildMenuInformationPanel.transform.GetChild (0).gameObject);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).name = type;
			newButtonObject.GetComponent<Image> ().color = adjustColorTransparency (TileMap.GetComponent<Tiles> ().getModeColorForUI (buildType), alphaDivider);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().sprite = Manager.GetComponent<ManagerResources> ().buildInfoReactorPlus;
			newButtonObject.transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].structureReactorModeColor, iconBrightness);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].structureReactorModeColor, iconBrightness);
			// Each listed type may return a different power figure, which is shown as plain text.
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (1).GetComponent<Text> ().text = TileMap.GetComponent<Structures> ().returnPowerType (buildType).ToString ();
		}
		// "CPUPanel" and "CPU" share a CPU-output row, drawn with the CPU-plus sprite and the CPU
		// mode color.
		if (buildType == "CPUPanel" || buildType == "CPU") {
			newButtonObject = PS.InstantiateAPS ("BuildInfoResourcesRowSingle", buildMenuInformationPanel.transform.position, buildMenuInformationPanel.transform.rotation, buildMenuInformationPanel.transform.GetChild (0).gameObject);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).name = type;
			newButtonObject.GetComponent<Image> ().color = adjustColorTransparency (TileMap.GetComponent<Tiles> ().getModeColorForUI (buildType), alphaDivider);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().sprite = Manager.GetComponent<ManagerResources> ().buildInfoCPUPlus;
			newButtonObject.transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].structureCPUModeColor, iconBrightness);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].structureCPUModeColor, iconBrightness);
			// The CPU figure is looked up by build type through returnCPUtype.
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (1).GetComponent<Text> ().text = TileMap.GetComponent<Structures> ().returnCPUtype (buildType).ToString ();
		}
		// All four engine sizes share an evade row, drawn with the evade sprite and the engine
		// thrust color.
		if (buildType == "MiniEngine" || buildType == "SEngine" || buildType == "MEngine" || buildType == "LEngine") {
			newButtonObject = PS.InstantiateAPS ("BuildInfoResourcesRowSingle", buildMenuInformationPanel.transform.position, buildMenuInformationPanel.transform.rotation, buildMenuInformationPanel.transform.GetChild (0).gameObject);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).name = type;
			newButtonObject.GetComponent<Image> ().color = adjustColorTransparency (TileMap.GetComponent<Tiles> ().getModeColorForUI (buildType), alphaDivider);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().sprite = Manager.GetComponent<ManagerResources> ().buildInfoEvade;
			newButtonObject.transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].structureEngineThrustColor, iconBrightness);
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).GetComponent<Image> ().color = adjustColorBrightness (TileMap.GetComponent<Structures> ().structure [0].structureEngineThrustColor, iconBrightness);
			// Evade values are per engine type and are displayed with no unit or percent sign.
			newButtonObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (1).GetComponent<Text> ().text = TileMap.GetComponent<Structures> ().returnEngineEvade (buildType).ToString ();
		}
		// The border row is always requested last and is passed the panel's first child as the
		// parent argument, like the other rows.
		newButtonObject = PS.InstantiateAPS ("BuildInfoBorder", buildMenuInformationPanel.transform.position, buildMenuInformationPanel.transform.rotation, buildMenuInformationPanel.transform.GetChild (0).gameObject);
		// The border gets the same translucent category color, so the whole block shares one hue.
		newButtonObject.GetComponent<Image> ().color = adjustColorTransparency (TileMap.GetComponent<Tiles> ().getModeColorForUI (buildType), alphaDivider);
	}
}
