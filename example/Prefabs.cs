// The pooled prefabs (the pooling asset's inspector list): each name the game asks for, built with the scripts
// that the game asks that prefab and its children for, the children it reaches by index or name where they must
// carry a script, a name or a value, and the inspector values its scripts read but never set. Engine parts
// (Image, Text, ParticleSystem, ...) and further children appear blank on demand.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Pathfinding.RVO;

public static class Prefabs
{
	public static void Fill(Dictionary<string, Func<GameObject>> table)
	{
		// effects, icons, texts and panels the code only colours, moves, fills or plays
		foreach (string name in new[] { "AsteroidExplosionLarge", "AsteroidExplosionMedium", "AsteroidExplosionSmall", "AsteroidOreExplosion",
			"BloodBurst", "BloodMedium", "BloodSmall", "ClickRing", "LargeExplosion", "MediumExplosion", "SmallExplosion", "MissileLaunchRing",
			"TileExplosion", "TileExplosionAccent", "SmallLaserImpactSparks", "SmallChaingunImpactSparks", "SmallPlasmaImpact", "SmallRailImpact",
			"SmallLaserMuzzle", "SmallChaingunMuzzle", "SmallPlasmaMuzzle", "SmallEMPMuzzle", "SmallMiningMuzzle", "SmallMiningLaserImpact",
			"ParticleWeld", "ParticleCleanDirt", "ParticleFireFight", "ParticleWaterCan", "ParticleTablet", "ParticleRadar", "ParticleCommunications",
			"ParticleHeat", "ParticleNavigation", "ParticleTargeting", "ParticleShield", "ParticleArmor", "ParticleMining", "ParticleResearch",
			"ParticleSleep", "ParticleHeal", "ParticleEat", "ParticleDrink", "ParticleEVA", "ParticleBurnCrew", "CrewExitAirlock", "CrewManualRing",
			"HeatTrail", "EngineTrail", "EngineStreak", "BoostEffectShield", "BoostEffectArmor", "BackgroundNebulaMenu2", "BackgroundNebulaMenu3",
			"BackgroundMenuStars", "BackgroundShip", "WorkIconPrefab", "RepairIconPrefab", "TargettingIconPrefab", "SelectionIconPrefab",
			"SelectionCrewIconPrefab", "SelectionCrewBarPrefabHigh", "SelectionCrewBarPrefabLow", "ScreenCenter", "NotificationText",
			"NotificationTextLetter", "WarningText", "LoadingScreen", "GameOverScreen", "MainMenuBackground", "MainMenuLogo", "TradeParent",
			"BuildInfoResourcesRowSingle", "BuildInfoResourcesRowDouble", "BuildInfoResourcesRowTriple", "BuildInfoBorder", "MenuText",
			"MenuStructureInfo", "MenuCrewBedLine", "MenuCrewBedSpot", "MainMenuKeyRebindParent", "MainMenuVideoOptionsParent" })
			Add(table, name, () => Make(name));
		for (int i = 1; i <= 10; i++) { string name = "BackgroundNebula " + i; Add(table, name, () => Make(name)); }

		// world objects
		Add(table, "CrewPrefab", () => {
			GameObject go = Make("CrewPrefab", typeof(AI), typeof(RVOController), typeof(RVOExampleAgent));
			go.GetComponent<RVOController>().enabled = false;
			AI ai = go.GetComponent<AI>();
			ai.itemSprites = Sprites(25); ai.faceSprites = Sprites(25);
			ai.hairMaleSprites = Sprites(32); ai.hairFemaleSprites = Sprites(32); ai.headSprites = Sprites(32); ai.bodySprites = Sprites(32);
			GameObject visual = Child(go, "Visual", typeof(BoxCollider));
			foreach (string part in new[] { "Items", "Upgrade", "Decoration", "Hair", "Face", "Head", "Body" }) Child(visual, part);
			return go; });
		foreach (string ore in new[] { "", "Metal ", "Ice ", "Silicon ", "Gold " })
			for (int i = 1; i <= 2; i++) {
				string name = "Asteroid " + ore + i, kind = ore.Trim();
				Add(table, name, () => {
					GameObject go = Make(name, typeof(Asteroid));
					go.layer = AsteroidLayer;
					Asteroid a = go.GetComponent<Asteroid>();
					a.isMetal = kind == "Metal"; a.isIce = kind == "Ice"; a.isSilicon = kind == "Silicon"; a.isGold = kind == "Gold";
					go.AddComponent<CapsuleCollider>().height = 40f;   // reaches the rail and mining rays (215) and the shields
					Child(go, "Model");
					return go; });
			}
		Add(table, "AsteroidListMaster", () => {
			GameObject go = Make("AsteroidListMaster", typeof(AsteroidFieldLists));
			// The inspector's field layouts as the game's caching tool (ManagerEncounters.spawnAsteroidFieldForCaching,
			// then storeCurrentFieldInList) keeps them: x, z and scale of large, medium and small asteroids, at least 11
			// apart across x -130..247, in bands around z 70 that widen for the smaller ones; later fields hold more.
			System.Random r = new System.Random(7);
			float[] minScale = { 5.5f, 3.5f, 1.6f }, maxScale = { 7f, 5f, 3.2f }, widen = { 0f, 25f, 50f };
			for (int f = 1; f <= 20; f++) {
				List<Vector3> field = (List<Vector3>)typeof(AsteroidFieldLists).GetField("asteroidField" + f).GetValue(go.GetComponent<AsteroidFieldLists>());
				int[] counts = { f / 5, 2 + f / 4, 8 + f / 2 };
				for (int k = 0; k < 3; k++)
					for (int n = 0; n < counts[k]; ) {
						Vector3 a = new Vector3(-130f + (float)r.NextDouble() * 377f, -30f - widen[k] + (float)r.NextDouble() * (200f + 2f * widen[k]),
							Mathf.Round((minScale[k] + (float)r.NextDouble() * (maxScale[k] - minScale[k])) * 10f) / 10f);
						if (field.TrueForAll(b => Vector2.Distance(a, b) > 11f)) { field.Add(a); n++; }
					}
			}
			return go; });
		Add(table, "Planet", () => {
			GameObject go = Make("Planet", typeof(PlanetParent));
			Child(Child(go, "PlanetAxis"), "Planet", typeof(MeshRenderer));
			Child(go, "Atmosphere", typeof(MeshRenderer));
			return go; });
		Add(table, "Star", () => Make("Star", typeof(StarParent), typeof(MeshRenderer)));
		Add(table, "Shield", () => {
			GameObject go = Make("Shield", typeof(ShieldEffect), typeof(MeshFilter), typeof(MeshRenderer), typeof(MeshCollider));
			Vector3[] corners = new Vector3[8];
			for (int i = 0; i < 8; i++) corners[i] = new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f);
			go.GetComponent<MeshFilter>().mesh = new Mesh { vertices = corners };
			Child(go, "ShieldRim", typeof(MeshRenderer));
			return go; });
		foreach (string fire in new[] { "FireSmall", "FireMedium", "FireLarge" }) { string name = fire; Add(table, name, () => Make(name, typeof(Fire))); }
		Add(table, "AudioSource", () => Make("AudioSource", typeof(AudioSource), typeof(AudioValues)));
		Add(table, "LinePrefab", () => Make("LinePrefab", typeof(LineRenderer), typeof(AudioValues)));
		Add(table, "EnemyDataPrefab", () => {
			GameObject go = Make("EnemyDataPrefab", typeof(Structures), typeof(Tiles));
			go.GetComponent<Structures>().enabled = false; go.GetComponent<Tiles>().enabled = false;   // data holders only
			return go; });

		// projectiles: bullets fly along -right with their long axis turned down (Euler 90 on x), missiles stay level;
		// the tall boxes reach the shields (209-217) and asteroids (205-245) below the flight height (230)
		Add(table, "SmallLaserBeam", () => Shot("SmallLaserBeam", 14f, 0, p => p.isBullet = true));
		Add(table, "SmallChaingunBullet", () => Shot("SmallChaingunBullet", 14f, 0, p => p.isBullet = true));
		Add(table, "SmallPlasma", () => Shot("SmallPlasma", 12f, 2, p => { p.isBullet = true; p.isPlasma = true; }));
		// "SEMP" is the type an EMP shot saves under and is loaded back by (ManagerOptions.setupProjectileDataForSaving and executeProjectileCreationAfterLoadingData)
		foreach (string emp in new[] { "SmallEMP", "SEMP" }) { string name = emp; Add(table, name, () => Shot(name, 10f, 3, p => { p.isBullet = true; p.isEMP = true; })); }
		Add(table, "SmallTorpedo", () => Shot("SmallTorpedo", 6f, 2, p => p.isMissile = true));
		Add(table, "SmallRocket", () => Shot("SmallRocket", 10f, 2, p => p.isRocket = true));
		// the rail is moved onto the shield or asteroid its line meets (Projectile.fireRail), where its collider strikes it
		Add(table, "SmallRail", () => {
			GameObject go = Make("SmallRail", typeof(Projectile), typeof(LineRenderer));
			go.layer = ProjectileLayer;
			go.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
			go.GetComponent<Projectile>().isRail = true; Aim(go.GetComponent<Projectile>()); return go; });
		Add(table, "SmallMiningLaser", () => { GameObject go = Make("SmallMiningLaser", typeof(Projectile), typeof(LineRenderer)); go.GetComponent<Projectile>().isMiningLaser = true; Aim(go.GetComponent<Projectile>()); return go; });

		// game interface: rows, menus and buttons with the script that handles them
		Add(table, "CrewNotification", () => {
			GameObject go = Make("CrewNotification", typeof(CrewNotification));
			CrewNotification n = go.GetComponent<CrewNotification>();
			n.iconSprites = Sprites(5); n.text = Color.white; n.textBackground = new Color(0f, 0f, 0f, 0.6f);
			return go; });
		Add(table, "NotificationPanelInfo", () => { GameObject go = Make("NotificationPanelInfo", typeof(NotificationCounter)); go.GetComponent<NotificationCounter>().iconSprites = Sprites(5); return go; });
		Add(table, "CrewPanelInfo", () => {
			GameObject go = Make("CrewPanelInfo", typeof(CrewPanelInfo), typeof(MouseUI), typeof(FixScrollRect));
			go.GetComponent<MouseUI>().isAnyPartOfCrewInfo = true; go.GetComponent<FixScrollRect>().isCrew = true;
			return go; });
		Add(table, "StructurePanelInfo", () => {
			GameObject go = Make("StructurePanelInfo", typeof(PanelInfo), typeof(MouseUI), typeof(FixScrollRect));
			go.GetComponent<MouseUI>().isAnyPartOfStructureInfo = true; go.GetComponent<FixScrollRect>().isStructure = true;
			Child(go, "StructureType"); Child(go, "StructureName");
			Child(go, "StructurePowerOnBG", typeof(MouseUI)).GetComponent<MouseUI>().isAnyPartOfStructureInfo = true;
			return go; });
		Add(table, "TaskPanelInfo", () => {
			GameObject go = Make("TaskPanelInfo", typeof(PanelInfo), typeof(MouseUI), typeof(FixScrollRect));
			go.GetComponent<MouseUI>().isAnyPartOfTaskInfo = true; go.GetComponent<FixScrollRect>().isTask = true;
			Child(go, "TaskType"); Child(go, "TaskName");
			Child(go, "TaskPanelPrioritizeImage", typeof(MouseUI)).GetComponent<MouseUI>().isAnyPartOfTaskInfo = true;
			Child(go, "TaskPanelRemoveImage", typeof(MouseUI)).GetComponent<MouseUI>().isAnyPartOfTaskInfo = true;
			GameObject costs = Child(Child(go, "TaskResources"), "TaskCosts");
			foreach (string cost in new[] { "TaskPanelMetal", "TaskPanelSilicon", "TaskPanelGold" }) Child(costs, cost);
			return go; });
		Add(table, "MenuButtonSelect", () => {
			GameObject go = Make("MenuButtonSelect", typeof(Image));
			GameObject button = Child(go, "Button", typeof(Image), typeof(MouseUI), typeof(Button));
			MouseUI ui = button.GetComponent<MouseUI>();
			ui.isSelectionPanel = true; ui.isButton = true;
			button.GetComponent<Button>().onClick.AddListener(ui.clickUI);
			Child(button, "Text", typeof(Text));
			return go; });
		Add(table, "MenuButtonBuild", () => {
			GameObject go = Make("MenuButtonBuild", typeof(Image));
			GameObject button = Child(go, "Button", typeof(Image), typeof(MouseUI));
			button.GetComponent<MouseUI>().isMenuHighlight = true; button.GetComponent<MouseUI>().isButton = true;
			Child(button, "Text", typeof(Text));
			return go; });
		Add(table, "UnlockResearchImage", () => {
			GameObject go = Make("UnlockResearchImage", typeof(Image), typeof(MouseUI), typeof(UnlockResearch));
			go.GetComponent<MouseUI>().isMenuHighlight = true; go.GetComponent<MouseUI>().isButton = true;
			return go; });
		Add(table, "BuildInfoPanelText", () => { GameObject go = Make("BuildInfoPanelText"); Child(go, "Title", typeof(Image), typeof(MouseUI)); return go; });
		Add(table, "MenuTextWithToolTip", () => Make("MenuTextWithToolTip", typeof(MouseUI)));
		Add(table, "MenuCrewNameStats", () => {
			GameObject go = Make("MenuCrewNameStats");
			GameObject stats = Child(go, "CrewStats", typeof(Image));
			Child(stats, "Name");
			// the bars in the order createSelectedMenu fills them; the AI's need updates find them by name
			foreach (string bar in new[] { "Health", "Moral", "Energy", "Food", "Water", "Exp", "Oxygen" }) Child(stats, "Menu" + bar + "Bar", typeof(MouseUI)).GetComponent<MouseUI>().isButton = true;
			GameObject skills = Child(stats, "Skills");
			foreach (string skill in new[] { "Agility", "Engineering", "Endurance", "Intelligence", "Combat" }) Child(skills, "StatIcon" + skill);
			foreach (string skill in new[] { "Agility", "Engineering", "Endurance", "Intelligence", "Combat" }) Pips(Child(skills, "StatSlider" + skill));
			return go; });
		Add(table, "MenuInput", () => Field(Make("MenuInput", typeof(Image)), typeof(MouseUI)));              // editNameMouseDown
		Add(table, "MenuInputShip", () => Field(Make("MenuInputShip", typeof(Image)), typeof(MouseUI)));      // editShipMouseDown
		Add(table, "MenuInputSingleChar", () => {                                                            // editLetterMouseDown
			GameObject go = Field(Make("MenuInputSingleChar", typeof(Image)), typeof(MouseUI));
			go.transform.GetChild(0).GetComponent<InputField>().characterLimit = 1;
			return go; });
		Add(table, "CommunicationsButton", () => {
			GameObject go = Make("CommunicationsButton", typeof(Image), typeof(MouseUI));
			go.GetComponent<MouseUI>().isMenuHighlight = true; go.GetComponent<MouseUI>().isButton = true;
			return go; });
		foreach (string offer in new[] { "TradeOffer", "TradeOfferCrew" }) {
			string name = offer;
			Add(table, name, () => {
				GameObject go = Make(name, typeof(Image), typeof(TradeOffer), typeof(MouseUI));
				go.GetComponent<MouseUI>().isMenuHighlight = true; go.GetComponent<MouseUI>().isButton = true;
				Child(go, "Icon"); Child(go, "Amount", typeof(Text)); Child(go, "Price", typeof(Text));
				if (name == "TradeOfferCrew") {
					GameObject next = Child(Child(Child(go, "SellCrew"), "SellCrewButtons"), "SellCrewNext", typeof(Image), typeof(MouseUI));
					next.GetComponent<MouseUI>().isMenuHighlight = true; next.GetComponent<MouseUI>().isButton = true;
				}
				return go; });
		}
		Add(table, "ColorSelectionButton", () => { GameObject go = Make("ColorSelectionButton", typeof(ColorSelector)); go.GetComponent<ColorSelector>().isColorType = true; return go; });

		// main menu: the rows ManagerMenu builds, each control carrying the ManagerMenu that handles its clicks
		Add(table, "MainMenuLeftButton", () => {
			GameObject go = Make("MainMenuLeftButton", typeof(Image));
			ManagerMenu menu = Child(go, "Button", typeof(Image), typeof(ManagerMenu)).GetComponent<ManagerMenu>();
			menu.isLeftMenuButton = true; menu.isMenuButton = true;
			Child(menu.gameObject, "Text", typeof(Text));
			return go; });
		foreach (string right in new[] { "MainMenuRightButton", "MainMenuRightButtonWide" }) {
			string name = right;
			Add(table, name, () => { GameObject go = Make(name, typeof(Image), typeof(ManagerMenu)); go.GetComponent<ManagerMenu>().isMenuButton = true; Child(go, "Text", typeof(Text)); return go; });
		}
		Add(table, "MainMenuToggle", () => { GameObject go = Make("MainMenuToggle", typeof(Image)); Child(go, "Text", typeof(Text), typeof(ManagerMenu)); Child(go, "Toggle", typeof(Image), typeof(ManagerMenu)); return go; });
		Add(table, "MainMenuSlider", () => {
			GameObject go = Make("MainMenuSlider", typeof(Image));
			Child(go, "Text", typeof(Text), typeof(ManagerMenu));   // the labels carry their row's main menu tooltip
			GameObject slider = Child(go, "Slider", typeof(Slider), typeof(ManagerMenu));
			slider.GetComponent<Slider>().onValueChanged.AddListener(v => slider.GetComponent<ManagerMenu>().onSliderChange());
			Child(slider, "Fill", typeof(Image));
			Child(go, "Value", typeof(Text));
			return go; });
		Add(table, "MainMenuUpDown", () => {
			GameObject go = Make("MainMenuUpDown", typeof(Image));
			Child(go, "Text", typeof(Text), typeof(ManagerMenu));
			GameObject buttons = Child(go, "Buttons");
			Child(buttons, "Down", typeof(Image), typeof(ManagerMenu)); Child(buttons, "Up", typeof(Image), typeof(ManagerMenu)); Child(buttons, "Value", typeof(Text));
			return go; });
		Add(table, "MainMenuDualToggle", () => {
			GameObject go = Make("MainMenuDualToggle", typeof(Image));
			Child(go, "Text", typeof(Text), typeof(ManagerMenu));
			GameObject buttons = Child(go, "Buttons");
			Child(Child(buttons, "Increment", typeof(Image), typeof(ManagerMenu)), "Text", typeof(Text));
			Child(buttons, "Down", typeof(Image), typeof(ManagerMenu)); Child(buttons, "Up", typeof(Image), typeof(ManagerMenu)); Child(buttons, "Value", typeof(Text));
			return go; });
		foreach (string multi in new[] { "MainMenuMultiSelect", "MainMenuMultiSelectX" }) {
			string name = multi;
			Add(table, name, () => {
				GameObject go = Make(name, typeof(Image));
				Child(go, "Text", typeof(Text), typeof(ManagerMenu));
				for (int i = 0; i < 7; i++) Child(Child(go, "Choice" + i, typeof(Image), typeof(ManagerMenu)), "Inner", typeof(Image));
				return go; });
		}
		foreach (string rebind in new[] { "MainMenuKeyRebind", "MainMenuLanguageRebind" }) {
			string name = rebind;
			Add(table, name, () => {
				GameObject go = Make(name, typeof(Image));
				Child(go, "Text", typeof(Text), typeof(ManagerMenu));
				Child(Child(go, "Button", typeof(Image), typeof(ManagerMenu)), "Text", typeof(Text));
				return go; });
		}
		Add(table, "MainMenuRenameShip", () => Field(Make("MainMenuRenameShip", typeof(Image)), typeof(ManagerMenu)));   // renameShipName
		Add(table, "MainMenuCrewSetup", () => {
			GameObject go = Make("MainMenuCrewSetup");
			GameObject portrait = Child(go, "Portrait", typeof(Image));
			foreach (string part in new[] { "Body", "Head", "Face", "Hair" }) Child(portrait, part, typeof(Image));
			GameObject details = Child(go, "Details");
			Field(Child(details, "Name"), typeof(ManagerMenu));   // renameCrewName
			GameObject skills = Child(details, "Skills", typeof(Image));
			foreach (string skill in new[] { "Agility", "Endurance", "Engineer", "Intelligence", "Combat" }) {
				Child(skills, "StatIcon" + skill, typeof(Image), typeof(ManagerMenu));
				Pips(Child(skills, "StatSlider" + skill, typeof(ManagerMenu)));
			}
			return go; });
		Add(table, "MainMenuLinks", () => {
			GameObject go = Make("MainMenuLinks");
			Child(go, "Studio", typeof(Text));
			foreach (string link in new[] { "TwitterLink", "RedditLink", "MusicLink" }) Child(Child(go, link, typeof(ManagerMenu)), "Text", typeof(Text));
			Child(go, "Version", typeof(Text));
			return go; });
	}

	static void Add(Dictionary<string, Func<GameObject>> table, string name, Func<GameObject> build) { table[name] = build; }

	/// <summary>A prefab root; built inactive so its scripts wake, as an instance's do, once the pool has placed it.</summary>
	static GameObject Make(string name, params Type[] scripts)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		foreach (Type t in scripts) go.AddComponent(t);
		return go;
	}

	static GameObject Child(GameObject parent, string name, params Type[] scripts)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		foreach (Type t in scripts) go.AddComponent(t);
		return go;
	}

	/// <summary>A text field as child 0: InputField with its Placeholder and Text children, and the script its pointer-down event calls.</summary>
	static GameObject Field(GameObject row, Type handler)
	{
		GameObject field = Child(row, "InputField", typeof(Image), typeof(InputField), handler);
		field.GetComponent<InputField>().placeholder = Child(field, "Placeholder", typeof(Text)).GetComponent<Text>();
		Child(field, "Text", typeof(Text));
		return row;
	}

	/// <summary>The four level pips of a skill slider.</summary>
	static void Pips(GameObject slider) { for (int i = 0; i < 4; i++) Child(slider, "Pip" + i, typeof(Image)); }

	static List<Sprite> Sprites(int count)
	{
		List<Sprite> sprites = new List<Sprite>();
		for (int i = 0; i < count; i++) sprites.Add(new Sprite());
		return sprites;
	}

	// The layers the code puts the player's and the enemy's shields on (Structures.updateShield), and those of asteroids and shots;
	// the scene's layer collision matrix lets shots and asteroids meet only shields and each other.
	public const int PlayerShieldLayer = 13, EnemyShieldLayer = 15, AsteroidLayer = 25, ProjectileLayer = 26;

	/// <summary>A shot's ray masks: the rail and mining rays stop at shields and asteroids, the downward crew check hits
	/// crew aboard either ship.</summary>
	static void Aim(Projectile p)
	{
		p.maskRailRay = (1 << PlayerShieldLayer) | (1 << EnemyShieldLayer) | (1 << AsteroidLayer);
		p.maskHitCrewRay = (1 << 11) | (1 << 18);
	}

	/// <summary>A moving shot with its flight speed and its child quads (coloured or spun by the code).</summary>
	static GameObject Shot(string name, float velocity, int children, Action<Projectile> kind)
	{
		GameObject go = Make(name, typeof(Projectile));
		go.layer = ProjectileLayer;
		Projectile p = go.GetComponent<Projectile>();
		p.velocity = velocity;
		kind(p);
		Aim(p);
		go.AddComponent<BoxCollider>().size = p.isBullet ? new Vector3(0.1f, 0.1f, 40f) : new Vector3(0.1f, 40f, 0.1f);
		for (int i = 0; i < children; i++) Child(go, "Quad" + i);
		return go;
	}
}
