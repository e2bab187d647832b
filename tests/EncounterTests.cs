// Encounters, trade, combat, mining and the space around the ship, from the start in a new game: the enemy ship
// templates shipped in Config/ShipData, the encounter timer, the target panel's offers and buttons, weapons, asteroids,
// planets, stars and nebulae. Seeds of structure[0] (the game's own state) fix what an encounter rolls.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EncounterTests
{
	static GameObject Manager { get { return Game.Find("Manager"); } }
	static GameObject Ship { get { return Game.Find("TileMap"); } }
	static GameObject Enemy { get { return Game.Find("EnemyShip"); } }
	static StructureInfo Info { get { return Ship.GetComponent<Structures>().structure[0]; } }
	static StructureInfo EnemyInfo { get { return Enemy.GetComponent<Structures>().structure[0]; } }
	static ManagerEncounters Encounters { get { return Manager.GetComponent<ManagerEncounters>(); } }
	static string Shown(string name) { return Host.Show(name); }

	// A new game whose first encounter, set at stage 11 (where the band of the player's mass brings the armed band-3
	// template), rolls these seeds (relationship digits: -, aggression, bravery, strategy, threaten, bribe; offer chance;
	// buy (0-4) or sell (5-9) per crew, metal, silicon, gold, water, food; 3 units each at base price), and the course
	// set for the ship (as the navigation console's course does), played until the enemy has flown in.
	static void Encounter(string relationship, string offers = "00000000", string buySell = "000000")
	{
		Game.NewGame();
		int stage = Info.seedStage = 11;
		Info.seedEnemyRelationshipVariables[stage] = relationship;
		Info.seedTradeOfferChance[stage] = offers;
		Info.seedTradeBuySell[stage] = buySell;
		Info.seedTradeAmountOffered1[stage] = Info.seedTradeAmountOffered2[stage] = Info.seedTradeAmountOffered3[stage] = "111111";
		Info.seedTradePriceModifier[stage] = "000000";
		Info.timeUntilNextEncounter = Time.timeSinceLevelLoad;
		Game.Run("wait 10");
		Assert.True(Encounters.enemyShipActive);
	}

	// The mouse over tile x,y of the enemy ship (the start's mouse command counts tiles of the player's ship).
	static void MouseOverEnemy(int x, int y)
	{
		Game.Run("mouse " + (x + (int)(Enemy.transform.position.x - Ship.transform.position.x)) + " " + (y + (int)(Enemy.transform.position.z - Ship.transform.position.z)));
	}

	[Fact]
	public void ShippedTemplatesAreImportedAndTheEditorSavesAndLoadsSlots()
	{
		Game.NewGame();
		// Config/ShipData went into the save folder and the new game imported its template into the size list of its mass
		Assert.True(File.Exists(Host.SaveFolder + "ShipData"));
		Assert.Single(ManagerOptions.enemyShipsSize3);
		Tiles template = ManagerOptions.enemyShipsSize3[0].GetComponent<Tiles>();
		Assert.Equal("SLaser", template.tiles[53, 70].structureType);
		Assert.InRange(Info.shipMass, 6, 12);   // the player's ship is of the same size band

		// the editor: the player's ship, armed, saved into enemy slot 1
		Game.Build("SRocket", 56, 70);
		Game.Build("SHeatVent", 57, 70);
		ManagerOptions options = Manager.GetComponent<ManagerOptions>();
		options.enemyDataSlotNumber = 1;
		options.savePlayerIntoEnemySlot();
		Assert.True(ES2.Exists(Host.SaveFolder + "ShipData?tag=enemyTiles1"));

		// debug F10 loads the next slot for editing (the save left the ship at slot 0, so 1 comes next, then 2, then back
		// to 0); previous from slot 0 goes round to the last slot
		options.enableDebug = true;
		Game.Run("key F10", "wait 3");
		Assert.Equal(1, Ship.GetComponent<Structures>().returnEnemyShipSaveDataMasterIndex());
		Assert.Equal("SRocket", Ship.GetComponent<Tiles>().tiles[56, 70].structureType);
		for (int i = 0; i < 2; i++) { Manager.GetComponent<ManagerOptions>().enableDebug = true; Game.Run("key F10", "wait 3"); }
		Assert.Equal(0, Ship.GetComponent<Structures>().returnEnemyShipSaveDataMasterIndex());
		Assert.Equal("SLaser", Ship.GetComponent<Tiles>().tiles[53, 70].structureType);
		Assert.Null(Ship.GetComponent<Tiles>().tiles[56, 70].structureType);
		Manager.GetComponent<ManagerOptions>().loadPreviousEnemySlotForEditing();
		Game.Run("wait 3");
		Assert.Equal(2, Ship.GetComponent<Structures>().returnEnemyShipSaveDataMasterIndex());
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void AnEncounterFliesInWithCrewRelationshipAndOffersAndLeavesByItsRules()
	{
		Game.NewGame();
		int stage = Info.seedStage;
		Info.seedEnemyRelationshipVariables[stage] = "111111";   // aggression 1: neutral
		Info.seedTradeOfferChance[stage] = "99999999";           // every offer
		Game.Run("wait 280");
		Assert.False(Encounters.enemyShipActive || Encounters.enemyShipWarping);
		Assert.Contains("Ship detected", Shown("Notification panel"));   // 45 s ahead
		Game.Run("wait 25");
		Assert.True(Encounters.enemyShipActive);
		Assert.Equal(10, Enemy.GetComponent<Crew>().crewList.Count);   // one group of nine for its floor, and an engineer
		Assert.Contains("Neutral", Shown("Target relationship text"));
		Assert.Null(Game.Find("ThreatenButton"));   // the unarmed opening ship neither threatens nor takes bribes
		Assert.Equal(6, Game.Find("Target Interactions").GetComponentsInChildren<TradeOffer>().Length);

		// a neutral ship leaves after 16 to 22 of its 5 s turns, warps out and is cleared; the next encounter is timed
		Game.Run("wait 130");
		Assert.False(Encounters.enemyShipActive || Encounters.enemyShipWarping);
		Assert.Empty(EnemyInfo.allTilesList);
		Assert.Equal(stage + 1, Info.seedStage);
		Assert.True(Info.timeUntilNextEncounter > Time.timeSinceLevelLoad);
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	// Stages 1 to 3 bring band-1 slot 0, the unarmed template, which stays neutral however aggressive; from stage 11 a ship
	// of mass 13 or more (band 4, which has no template) falls back to it instead of ending the encounters.
	[Fact]
	public void TheOpeningShipIsTheUnarmedSmallTemplateAndHeavyShipsFallBackToIt()
	{
		Game.NewGame();
		Assert.Equal(2, ManagerOptions.enemyShipsSize1.Count);
		Info.seedEnemyRelationshipVariables[Info.seedStage] = "191111";   // aggression 9
		Game.Run("wait 305");
		Assert.True(Encounters.enemyShipActive);
		Assert.InRange(EnemyInfo.shipMass, 1, 2);
		Assert.Empty(EnemyInfo.allWeaponsList);
		Assert.Contains("Neutral", Shown("Target relationship text"));
		Assert.NotEmpty(Game.Find("Target Interactions").GetComponentsInChildren<TradeOffer>());

		Game.NewGame();
		for (int x = 51; x <= 61; x++) for (int y = 71; y <= 73; y++) Game.Build("Hull", x, y);
		Assert.Equal(13, Info.shipMass);
		Info.seedStage = 11;
		Info.seedEnemyRandomSize[11] = 99;   // no roll for a smaller ship: its own band, 4
		Info.timeUntilNextEncounter = Time.timeSinceLevelLoad;
		Game.Run("wait 10");
		Assert.True(Encounters.enemyShipActive);
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void TradeOffersMoveCreditsReservesAndCrewAtTheirPrices()
	{
		// offers: crew (sold), metal (bought), silicon (sold)
		Encounter("111111", "99900099", "509000");
		int credits = Info.credits, metal = Info.reservesMetal, silicon = Info.reservesSilicon, crew = Ship.GetComponent<Crew>().crewList.Count;
		string offers = Shown("Target Interactions");
		Assert.Contains("- 36", offers);    // 3 metal at 12
		Assert.Contains("+ 31", offers);    // 3 silicon at 16, sold at 65%
		Assert.Contains("+ 520", offers);   // a crew member at 800, sold at 65%

		Game.Run("click TradeButtonBuy", "click TradeButtonSell", "click TradeButtonSell", "wait 1");
		Assert.Equal(credits - 36 + 31 + 520, Info.credits);
		Assert.Equal(metal + 3, Info.reservesMetal);
		Assert.Equal(silicon - 3, Info.reservesSilicon);
		Assert.Equal(crew - 1, Ship.GetComponent<Crew>().crewList.Count);
		Assert.Empty(Game.Find("Target Interactions").GetComponentsInChildren<TradeOffer>());

		// a bribe the player can pay (20 a bribe point) sends the ship away
		Game.Run("click BribeButton");
		Assert.Equal(credits - 36 + 31 + 520 - 20, Info.credits);
		Assert.True(EnemyInfo.convincedToLeave);
		Game.Run("wait 20");
		Assert.False(Encounters.enemyShipActive);
		Assert.Equal(0, EngineLoop.exceptionCount);

		// a crew member bought while a water cooler stands on the airlock's only floor comes aboard on another floor
		Encounter("111111", "90000000");
		Game.Build("WaterCooler", 58, 69);
		Info.credits = 3000;
		crew = Ship.GetComponent<Crew>().crewList.Count;
		Game.Run("click TradeButtonBuy", "wait 1");
		Assert.Equal(2200, Info.credits);
		Assert.Equal(crew + 1, Ship.GetComponent<Crew>().crewList.Count);
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void ThreatsAndBribesSucceedOrFailByDangerAndCredits()
	{
		// threaten 9, bribe 9: the enemy (laser 3 + mass 9 + crew 10 + 9) outweighs the Default ship (mass 9 + crew 4 + 5)
		Encounter("111199");
		Assert.Contains("+ 225", Shown("ThreatenButton"));
		Assert.Contains("- 180", Shown("BribeButton"));
		Info.credits = 100;
		Game.Run("click BribeButton");   // too dear: nothing happens, the offer stays
		Assert.Equal(100, Info.credits);
		Assert.False(EnemyInfo.convincedToLeave);
		Assert.NotNull(Game.Find("BribeButton"));

		Game.Run("click ThreatenButton");   // a lost threat: the enemy turns hostile and its bribe costs 35 a point
		Assert.True(ManagerEncounters.enemyHostile);
		Assert.Contains("Hostile", Shown("Target relationship text"));
		Assert.Null(Game.Find("ThreatenButton"));
		Assert.Contains("- 315", Shown("BribeButton"));
		Game.Run("click BribeButton");   // a failed bribe to a hostile ship is not offered again
		Assert.Null(Game.Find("BribeButton"));
		Assert.Equal(100, Info.credits);

		// a stronger ship's threat wins: four powered lasers (3 each) outweigh a threaten 1 enemy, which leaves and pays 25
		Encounter("111111");
		foreach (int x in new[] { 52, 53, 54, 55 }) Game.Build("SLaser", x, 70);
		int credits = Info.credits;
		Game.Run("click ThreatenButton");
		Assert.False(ManagerEncounters.enemyHostile);
		Assert.True(EnemyInfo.convincedToLeave);
		Assert.Equal(credits + 25, Info.credits);
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void SelectedWeaponsFireAtAClickedEnemyTileAndTheEnemyFightsBack()
	{
		Encounter("111111");
		Tiles tiles = Ship.GetComponent<Tiles>();
		Game.Build("SLaser", 53, 70);
		foreach (int x in new[] { 54, 55, 56 }) Game.Build("SHeatVent", x, 70);
		Game.Build("SChaingun", 57, 70);
		Game.Run("mouse 53 70", "down", "up");   // the laser selected, then an enemy tile clicked
		MouseOverEnemy(56, 66);
		Game.Run("down", "up");
		Assert.True(tiles.tiles[53, 70].isShooting);
		Assert.Equal(new Vector2(56, 66), new Vector2((int)(tiles.tiles[53, 70].shootTarget.x - Enemy.transform.position.x), (int)(tiles.tiles[53, 70].shootTarget.z - Enemy.transform.position.z + 1)));
		float shield = EnemyInfo.shieldHP;

		// its shots strike the enemy's shield, which turns the enemy hostile; it shoots back
		Game.Run("wait 15");
		Assert.True(EnemyInfo.shieldHP < shield);
		Assert.True(ManagerEncounters.enemyHostile);
		Assert.Contains("Hostile", Shown("Target relationship text"));
		Assert.True(Enemy.GetComponent<Tiles>().tiles[53, 70].isShooting);

		// auto target sends the idle chaingun at enemy tiles of its own choosing
		Game.Run("click \"Auto target\"", "wait 8");
		TileInfo chaingun = tiles.tiles[57, 70];
		Assert.True(chaingun.isAutoTarget && chaingun.isShooting);
		Assert.InRange(chaingun.shootTarget.x - Enemy.transform.position.x, EnemyInfo.maxLeft, EnemyInfo.maxRight + 1);

		// a click off the map deselects the weapons
		Game.Run("mouse 53 70", "down", "up", "mouse -3 70", "down", "up");
		Assert.Null(tiles.tiles[53, 70].selectedIcon);

		// the enemy, out of structure points, blows up and leaves ore behind; its repair jobs are cleared, one ending meanwhile
		for (int x = 51; x <= 56; x++) Enemy.GetComponent<Tiles>().updateTileHP(x, 66, -5, true, true);
		Enemy.GetComponent<Structures>().updateStructureHP(-EnemyInfo.structureHP);
		Enemy.GetComponent<Tiles>().updateTileHP(56, 66, 5, true, true);
		Asteroid[] ore = Game.Find("AsteroidParticles").GetComponentsInChildren<Asteroid>();
		Assert.Contains(ore, a => a.isMetal);
		Assert.Contains(ore, a => a.isSilicon);
		Assert.Contains(ore, a => a.isIce);
		Game.Run("wait 5");
		Assert.False(Encounters.enemyShipActive);
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void EachWeaponFiresWithItsHeatAndReloadAndHitsTheShieldForItsDamage()
	{
		Encounter("111111");
		string[] weapons = { "SLaser", "STorpedo", "SRocket", "SChaingun", "SRailgun", "SPlasma", "SEMP" };
		for (int i = 0; i < weapons.Length; i++) Game.Build(weapons[i], 51, 63 + i);   // along the left hull
		for (int x = 52; x <= 57; x++) Game.Build("SHeatVent", x, 70);
		for (int y = 63; y <= 69; y++) Game.Build("SHeatVent", 61, y);                  // 13 vents: 65 heat, 13 vented a second
		Structures ship = Ship.GetComponent<Structures>();
		StructureInfo info = Info;
		for (int i = 0; i < weapons.Length; i++)
		{
			int y = 63 + i;
			TileInfo weapon = Ship.GetComponent<Tiles>().tiles[51, y];
			int heat = ship.getWeaponDamage(weapons[i], "Heat", 51, y), damage = ship.getWeaponDamage(weapons[i], "Shield", 51, y);
			while (info.heatPoints > 0) Game.Run("wait 0.5");
			Enemy.GetComponent<Structures>().updateShieldHP(EnemyInfo.shieldHPMax);   // recharged, as boosters do
			float shield = EnemyInfo.shieldHP;
			Game.Run("mouse 51 " + y, "down", "up");
			MouseOverEnemy(56, 66);
			Game.Run("down", "up");
			List<float> shots = new List<float>();
			while (shots.Count < 2)
			{
				float due = weapon.nextShotDueAt, before = info.heatPoints;
				Game.Run("wait 0.01");
				if (weapon.nextShotDueAt == due) continue;
				shots.Add(Time.timeSinceLevelLoad);
				// the shot's heat, less the vents' second if it fell in the same frame
				if (shots.Count == 1) Assert.Contains(info.heatPoints - before, new float[] { heat, Mathf.Max(heat - 13, 0) });
			}
			Assert.InRange(shots[1] - shots[0], ship.getWeaponRepeatTime(weapons[i]) - 0.04f, ship.getWeaponRepeatTime(weapons[i]) + 0.04f);
			if (weapons[i] == "SRailgun")   // a rail strike ripples the shield for 1.75 s, longer than other shots
			{
				Game.Run("wait 1.5");
				Assert.True(Game.Find("EnemyShipShield").GetComponent<Renderer>().material.GetFloat("_HitIntensity0") > 0);
			}
			Game.Run("key X");   // the close key stops the selected weapon
			Assert.False(weapon.isShooting);
			while (Object.FindObjectsOfTypeAll().Any(p => p.activeInHierarchy && p.GetComponent<Projectile>() != null && p.GetComponent<Projectile>().shipSource == Ship))
				Game.Run("wait 0.2");   // its shots land
			float lost = shield - EnemyInfo.shieldHP;
			Assert.True(lost > 0 && lost % damage == 0, weapons[i] + " took " + lost + " off the shield, not a multiple of " + damage);
		}
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void AnAggressiveArmedShipArrivesHostileShootsAndRepairs()
	{
		Encounter("161111");   // aggression 6, the least that turns an armed ship hostile
		Assert.True(ManagerEncounters.enemyHostile);
		Assert.Contains("Hostile", Shown("Target relationship text"));
		Assert.Empty(Game.Find("Target Interactions").GetComponentsInChildren<TradeOffer>());
		Assert.Null(Game.Find("ThreatenButton"));
		Assert.Contains("- 35", Shown("BribeButton"));   // bribe 1 at the hostile 35 a point
		Game.Run("wait 10");
		Assert.True(Enemy.GetComponent<Tiles>().tiles[53, 70].isShooting);
		Assert.NotEqual(new Vector2(-444, -444), EnemyInfo.enemyCurrentTarget);

		// its crew repairs what it loses
		Tiles enemyTiles = Enemy.GetComponent<Tiles>();
		enemyTiles.updateTileHP(56, 66, -5, true, true);
		Assert.Equal(enemyTiles.tiles[56, 66].tileHPMax - 5, enemyTiles.tiles[56, 66].tileHP);
		Game.Run("wait 30");
		Assert.Equal(enemyTiles.tiles[56, 66].tileHPMax, enemyTiles.tiles[56, 66].tileHP);

		// its door check (a pass every 5 s, waiting 3 s on each closed door) goes on when a closed door is shot away
		// during that wait
		enemyTiles.tiles[56, 66].structureMode = 2;
		while (Time.timeSinceLevelLoad % 5f < 2f || Time.timeSinceLevelLoad % 5f > 3f) Game.Run("wait 0.1");
		Game.Run("wait 4");
		enemyTiles.updateTileHP(56, 66, -enemyTiles.tiles[56, 66].tileHP, true, true);
		Assert.Empty(EnemyInfo.doorList);
		Game.Run("wait 5");
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void ShieldsStopShotsAndAsteroidsThenTilesAreHitByAccuracyAgainstEvade()
	{
		Encounter("111111");
		Tiles enemyTiles = Enemy.GetComponent<Tiles>();
		Game.Build("SLaser", 53, 70);
		Game.Build("SHeatVent", 54, 70);
		Game.Build("EnergyPenetration", 52, 70);   // adds 1 to the laser's damage
		Game.Run("mouse 53 70", "down", "up");
		MouseOverEnemy(51, 66);   // the enemy's left hull
		Game.Run("down", "up");
		int hp = enemyTiles.tiles[51, 66].tileHP;
		Game.Run("wait 8");
		Assert.True(EnemyInfo.shieldHP < EnemyInfo.shieldHPMax);   // the shield takes the shots
		Assert.Equal(hp, enemyTiles.tiles[51, 66].tileHP);

		// so does an asteroid drifting into it (4 a unit of size)
		float shield = EnemyInfo.shieldHP;
		Encounters.createAsteroid(new Vector3(Game.Find("EnemyShipShield").transform.position.x, 0f, 80f), 2f, Vector3.zero);
		Game.Run("wait 4");
		Assert.True(EnemyInfo.shieldHP <= shield - 8);

		// with the shield down and no evasion left, every shot that lands takes the laser's hull damage off the tile
		Enemy.GetComponent<Structures>().updateShieldHP(-EnemyInfo.shieldHP);
		Assert.False(Game.Find("EnemyShipShield").GetComponent<MeshCollider>().enabled);
		EnemyInfo.shipEvade = -100;
		TileInfo laser = Ship.GetComponent<Tiles>().tiles[53, 70];
		float due = laser.nextShotDueAt;
		while (laser.nextShotDueAt == due) Game.Run("wait 0.01");
		Game.Run("wait 2.5");   // one shot has landed, the next is not yet fired
		Assert.Equal(hp - Ship.GetComponent<Structures>().getWeaponDamage("SLaser", "Hull", 53, 70), enemyTiles.tiles[51, 66].tileHP);

		// shots that miss by the roll fly on and go back to the pool
		EnemyInfo.shipEvade = 100;
		Game.Run("wait 12", "key X", "wait 16");
		Assert.DoesNotContain(Object.FindObjectsOfTypeAll(), p => p.activeInHierarchy && p.GetComponent<Projectile>() != null && p.GetComponent<Projectile>().shipSource == Ship);
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void AMiningLaserTurnsOreIntoReservesAndBreaksRockIntoFragments()
	{
		Game.NewGame();
		Game.Build("SMiningLaser", 53, 70);
		foreach (int x in new[] { 54, 55 }) Game.Build("SHeatVent", x, 70);
		// the first asteroid field comes 15 s into the game and drifts past
		Game.Run("wait 12");
		Transform field = Game.Find("AsteroidParticles").transform;
		Assert.Equal(0, field.childCount);
		Game.Run("wait 5");
		List<Asteroid> rocks = field.GetComponentsInChildren<Asteroid>().ToList();
		Assert.NotEmpty(rocks);
		float z = rocks[0].transform.position.z;
		Game.Run("wait 2");
		Assert.True(rocks[0].transform.position.z < z);

		// an ore asteroid (the game's test ore) within reach of the laser, aimed at as it drifts
		Encounters.spawnOreTest();
		Asteroid ore = field.GetComponentsInChildren<Asteroid>().First(a => a.isMetal);
		float scale = ore.returnScale();
		int metal = Info.reservesMetal;
		Game.Run("mouse 53 70", "down", "up");
		for (int i = 0; i < 6; i++) Game.Run("mouse " + (int)ore.transform.position.x + " " + (int)ore.transform.position.z, "wait 1");
		Assert.True(ore.returnScale() < scale);
		Assert.True(Info.reservesMetal > metal);

		// plain rock, destroyed, breaks into three smaller fragments
		Asteroid rock = field.GetComponentsInChildren<Asteroid>().First(a => !a.isMetal && a.returnScale() > 1.5f);
		int count = field.GetComponentsInChildren<Asteroid>().Length;
		float size = rock.returnScale();
		rock.updateAsteroidHP(-rock.asteroidHealth);
		List<Asteroid> now = field.GetComponentsInChildren<Asteroid>().ToList();
		Assert.Equal(count - 1 + 3, now.Count);
		Assert.All(now.Skip(now.Count - 3), a => Assert.True(a.returnScale() < size));
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void PlanetsStarsAndNebulaeAreMadeDriftAndClear()
	{
		Game.NewGame();
		// the three nebula layers take their colours from the seeds of the nebula stage, and change with it (within 80 s)
		System.Func<Color[]> nebulae = () => Game.Find("GameBackground").GetComponentsInChildren<ParticleSystem>()
			.Where(n => n.name.StartsWith("BackgroundNebula ")).Select(n => n.startColor).ToArray();
		int stage = Info.seedNebulaStage;
		Assert.Equal(new[] { Info.seedNebulaColor1[stage], Info.seedNebulaColor2[stage], Info.seedNebulaColor3[stage] }.OrderBy(c => c.ToString()), nebulae().OrderBy(c => c.ToString()));
		Info.timeUntilNextNebula = Time.timeSinceLevelLoad;
		Game.Run("wait 85");
		Assert.Equal(stage + 1, Info.seedNebulaStage);
		Assert.Equal(new[] { Info.seedNebulaColor1[stage + 1], Info.seedNebulaColor2[stage + 1], Info.seedNebulaColor3[stage + 1] }.OrderBy(c => c.ToString()), nebulae().OrderBy(c => c.ToString()));

		// a planet, its surface drawn from a seeded Perlin table, and a star come when their time is up
		Info.timeUntilNextPlanet = Info.timeUntilNextStar = Time.timeSinceLevelLoad;
		Game.Run("wait 5");
		PlanetParent planet = Game.Find("PlanetParticles").GetComponentInChildren<PlanetParent>();
		Assert.NotNull(planet);
		Material surface = planet.transform.GetChild(0).GetChild(0).GetComponent<Renderer>().material;
		Assert.NotNull(surface.GetTexture("_PermTable2D"));
		StarParent star = Object.FindObjectsOfTypeAll().Select(g => g.GetComponent<StarParent>()).First(p => p != null && p.gameObject.activeInHierarchy);
		Vector3 planetAt = planet.transform.position, starAt = star.transform.position;
		Game.Run("wait 10");
		Assert.True(planet.transform.position.z < planetAt.z);
		Assert.True(star.transform.position.z < starAt.z);

		// past the edge of space they are cleared
		planet.transform.position = new Vector3(planetAt.x, planetAt.y, -149f);
		star.transform.position = new Vector3(starAt.x, starAt.y, -149f);
		Game.Run("wait 5");
		Assert.False(planet.gameObject.activeSelf);
		Assert.False(star.gameObject.activeSelf);
		Assert.Equal(0, EngineLoop.exceptionCount);
	}
}
