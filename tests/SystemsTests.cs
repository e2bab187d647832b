// The ship's systems run from the start, in a new game: power, air, fire, heat, shields and armor, wear and warp,
// research and alerts, each through the player's keys and buttons on the Default ship (x 51-61, y 62-70).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SystemsTests
{
	static GameObject Ship { get { return Game.Find("TileMap"); } }
	static Tiles T { get { return Ship.GetComponent<Tiles>(); } }
	static StructureInfo Info { get { return Ship.GetComponent<Structures>().structure[0]; } }
	static List<AI> CrewAI { get { return Ship.GetComponent<Crew>().crewList.Select(c => c.GetComponent<AI>()).ToList(); } }
	static string Shown(string name) { return Host.Show(name).Trim(); }

	// A left click on tile x,y of the map, once no crew member stands on it (a click on crew selects them instead).
	static void Select(int x, int y)
	{
		Vector3 tile = new Vector3(x + 0.5f + Ship.transform.position.x, 0f, y + 0.5f + Ship.transform.position.z - 1f);
		for (int i = 0; i < 60 && CrewAI.Any(ai => Mathf.Abs(ai.transform.position.x - tile.x) < 1.5f && Mathf.Abs(ai.transform.position.z - tile.z) < 1.5f); i++)
			Game.Run("wait 0.25");
		Game.Run("mouse " + x + " " + y, "down", "up");
		Assert.Contains(new Vector2(x, y), Game.Find("Detection panel").GetComponent<MouseUI>().selectedStructures.Select(v => (Vector2)v));
	}

	static IEnumerable<TileInfo> Floor()
	{
		for (int x = 51; x <= 61; x++) for (int y = 62; y <= 70; y++) if (T.tiles[x, y].tileType == "Floor") yield return T.tiles[x, y];
	}

	[Fact]
	public void PowerKeysSwitchTheSelectedStructureAndTheBarsFollow()
	{
		Game.NewGame();
		Assert.True(T.tiles[60, 65].isPowered);
		Assert.Equal("29 / 180", Shown("Text power"));

		Select(60, 65); // life support: 5 power, 2 CPU
		Game.Run("key O", "wait 1");
		Assert.False(T.tiles[60, 65].isPowered);
		Assert.Equal("24 / 180", Shown("Text power"));
		Assert.Equal("156", Shown("Text power remaining"));
		Assert.Equal("6 / 100", Shown("Text CPU"));
		Assert.Equal(24f / 180f, Game.Find("Power bar").GetComponent<Image>().fillAmount, 3);
		Assert.Equal(0.06f, Game.Find("CPU bar").GetComponent<Image>().fillAmount, 3);

		Select(60, 65);
		Game.Run("key P", "wait 1");
		Assert.True(T.tiles[60, 65].isPowered);
		Assert.Equal("29 / 180", Shown("Text power"));
		Assert.Equal(29f / 180f, Game.Find("Power bar").GetComponent<Image>().fillAmount, 3);

		// the power toggle on a structure's row of the structures panel
		PanelInfo row = Game.Find("StructurePowerOnBG").transform.parent.GetComponent<PanelInfo>();
		TileInfo rowStructure = T.tiles[row.getX(), row.getY()];
		Assert.True(rowStructure.isPowered);
		Game.Run("click StructurePowerOnBG", "wait 1");
		Assert.False(rowStructure.isPowered);
		Assert.True(Info.powerPoints < 29);
		Assert.Equal((int)Info.powerPoints + " / 180", Shown("Text power"));
		Game.Run("click StructurePowerOnBG", "wait 1");
		Assert.True(rowStructure.isPowered);
		Assert.Equal((int)Info.powerPoints + " / 180", Shown("Text power"));
		Assert.Equal(0, UnityEngine.EngineLoop.exceptionCount);
	}

	[Fact]
	public void PowerNeedsFreePowerCPUAndAPathToTheCoreAndOverloadIsShedFromTheLastPowered()
	{
		Game.NewGame();
		Game.Build("SReactor", 57, 64); // 40 more power
		Game.Build("SLaser", 61, 64);   // 8
		Game.Build("SShield", 58, 64);  // 12: the load is 49 of 220
		Assert.True(T.tiles[58, 64].isPowered);
		Assert.Equal(49, Info.powerPoints);

		// the medium reactor off leaves 40: the shield, powered last, is shed, and that is enough
		Select(57, 67);
		Game.Run("key O", "wait 2");
		Assert.Equal(40, Info.powerPointsMax);
		Assert.False(T.tiles[58, 64].isPowered);
		Assert.True(T.tiles[61, 64].isPowered);
		Assert.True(T.tiles[60, 65].isPowered);
		Assert.Equal(37, Info.powerPoints);

		// 3 free power is too little for the shield's 12
		Select(58, 64);
		Game.Run("key P", "wait 1");
		Assert.False(T.tiles[58, 64].isPowered);

		// the CPU off: what needs CPU goes off, and cannot come back on until the CPU is on
		Select(60, 64);
		Game.Run("key O", "wait 3");
		Assert.Equal(0, Info.cpuPointsMax);
		Assert.False(T.tiles[60, 65].isPowered);
		Select(60, 65);
		Game.Run("key P", "wait 1");
		Assert.False(T.tiles[60, 65].isPowered);
		Select(60, 64);
		Game.Run("key P", "wait 1");
		Select(60, 65);
		Game.Run("key P", "wait 1");
		Assert.True(T.tiles[60, 65].isPowered);

		// a laser on a hull tile off the ship (switched off once its tile is in the graphs) has no path to the core
		Game.Build("Hull", 45, 66);
		Game.Build("SLaser", 45, 66);
		Select(45, 66);
		Game.Run("key O", "wait 1");
		Select(45, 66);
		Game.Run("key P", "wait 1");
		Assert.False(T.tiles[45, 66].isPowered);
		Assert.Equal(0, UnityEngine.EngineLoop.exceptionCount);
	}

	[Fact]
	public void AnOpenAirlockLeaksAirOverTheShipUntilItClosesAndThePumpsClearIt()
	{
		Game.NewGame();
		Dictionary<AI, int> health = CrewAI.ToDictionary(ai => ai, ai => ai.aiHealth);
		// the airlock's context menu (a right click on it): open
		Game.Run("mouse 58 70", "down right", "up right", "click AirlockButtonOpen", "wait 1");
		Assert.Equal(3, T.tiles[58, 70].structureMode);
		Assert.Contains(new Vector2(58, 69), Info.leaks);

		Game.Run("wait 30");
		Assert.All(Floor(), t => Assert.InRange(t.leakValue, 0, 8));
		Assert.True(Floor().Count(t => t.leakValue > 0) > Floor().Count() / 2);
		Assert.True(T.tiles[53, 66].leakValue + T.tiles[59, 67].leakValue > 0);
		Assert.All(CrewAI, ai => Assert.True(ai.aiHealth < health[ai], "crew health " + ai.aiHealth));

		Game.Run("mouse 58 70", "down right", "up right", "click AirlockButtonClose", "wait 1");
		Assert.Equal(1, T.tiles[58, 70].structureMode);
		Assert.Empty(Info.leaks);
		Game.Run("wait 60");
		Assert.All(Floor(), t => Assert.Equal(0, t.leakValue));
		Assert.Equal(0, UnityEngine.EngineLoop.exceptionCount);
	}

	[Fact]
	public void AHullTileBrokenByDamageBreachesTheHull()
	{
		Game.NewGame();
		ManagerJobs.buildSelection = "Damage"; // the debug damage tool: 2 a click
		Game.Run("mouse 61 66");
		for (int i = 0; i < 10; i++) Game.Run("down", "up");
		Game.Run("key Mouse1");
		Assert.Null(T.tiles[61, 66].tileType);
		Assert.Contains(new Vector2(60, 66), Info.leaks);
		Game.Run("wait 6");
		Assert.True(T.tiles[60, 66].leakValue > 0);
		Assert.Equal(0, UnityEngine.EngineLoop.exceptionCount);
	}

	[Fact]
	public void AClosedDoorHoldsTheLeakAndOnlyPoweredPumpsLowerIt()
	{
		Game.NewGame();
		Select(56, 66); // the door between the rooms, locked by its key
		Game.Run("key L", "wait 1");
		Assert.Equal(2, T.tiles[56, 66].structureMode);
		Select(60, 65); // life support off
		Game.Run("key O", "wait 1");
		Select(58, 70);
		Game.Run("key V", "wait 20");
		Select(58, 70);
		Game.Run("key C", "wait 1");

		int right = 0, left = 0;
		for (int x = 52; x <= 55; x++) for (int y = 63; y <= 69; y++) left += T.tiles[x, y].leakValue;
		for (int x = 57; x <= 60; x++) for (int y = 63; y <= 69; y++) right += T.tiles[x, y].leakValue;
		Assert.Equal(0, left);
		Assert.True(right > 0);

		Game.Run("wait 10");
		int still = 0;
		for (int x = 57; x <= 60; x++) for (int y = 63; y <= 69; y++) still += T.tiles[x, y].leakValue;
		Assert.Equal(right, still);

		Select(60, 65);
		Game.Run("key P", "wait 10");
		int pumped = 0;
		for (int x = 57; x <= 60; x++) for (int y = 63; y <= 69; y++) pumped += T.tiles[x, y].leakValue;
		Assert.True(pumped < right);
		Assert.Equal(0, UnityEngine.EngineLoop.exceptionCount);
	}

	[Fact]
	public void AFireTurnsItsStructureOffUntilTheCrewPutItOut()
	{
		Game.NewGame();
		// the debug fire tool: no menu button picks it, the map click then starts a fire of random size
		ManagerJobs.buildSelection = "Fire";
		Game.Run("mouse 60 65", "down", "up", "key Mouse1");
		TileInfo lifeSupport = T.tiles[60, 65];
		Assert.InRange(lifeSupport.fireValue, 1, 9);
		Assert.Contains(new Vector2(60, 65), Info.fires);
		Assert.False(lifeSupport.isPowered);
		Assert.StartsWith("Fire", lifeSupport.fireIcon.name);
		Assert.NotNull(lifeSupport.soundEffect);

		Game.Run("wait 3");
		Assert.Contains(CrewAI, ai => ai.aiTask == "HeadingToFire" || ai.aiTask == "FireFighting");
		Game.Run("wait 40");
		Assert.Empty(Info.fires);
		Assert.Equal(0, lifeSupport.fireValue);
		Assert.Null(lifeSupport.fireIcon);
		Assert.Null(lifeSupport.soundEffect);
		Assert.True(lifeSupport.isPowered);
		Assert.Equal(0, UnityEngine.EngineLoop.exceptionCount);
	}

	[Fact]
	public void AnUnfoughtFireGrowsEveryEightSecondsAndSpreadsToItsNeighbours()
	{
		Game.NewGame();
		// all crew selected (control and a click on a crew row) and held in place under manual control
		Game.Run("hold LeftControl", "click mcp_Alice", "release LeftControl", "key T");
		Assert.All(CrewAI, ai => Assert.True(ai.isManual));

		ManagerJobs.buildSelection = "Fire";
		Game.Run("mouse 59 66", "down", "up", "key Mouse1"); // on the ship core, which has HP to burn
		int start = T.tiles[59, 66].fireValue;
		Game.Run("wait 17");
		// 8 s a step; a fire icon of the next size (5 and 9 up) starts its own clock
		Assert.InRange(T.tiles[59, 66].fireValue, Mathf.Min(12, start + 1), Mathf.Min(12, start + 3));
		// a fire of 4 or more spreads: each new fire beside one burning before it, never on a door or airlock
		for (int i = 0; i < 180 && Info.fires.Count == 1; i++) Game.Run("wait 0.5");
		Assert.True(T.tiles[59, 66].fireValue >= 4);
		Assert.True(Info.fires.Count > 1);
		for (int i = 1; i < Info.fires.Count; i++)
		{
			Vector2 caught = Info.fires[i];
			Assert.Contains(Info.fires.Take(i), f => Mathf.Abs(f.x - caught.x) <= 1 && Mathf.Abs(f.y - caught.y) <= 1);
			Assert.NotEqual("Door", T.tiles[(int)caught.x, (int)caught.y].structureType);
		}

		// released, the crew put the fires out
		Game.Run("hold LeftControl", "click mcp_Alice", "release LeftControl", "key R", "wait 60");
		Assert.Empty(Info.fires);
		Assert.Equal(0, UnityEngine.EngineLoop.exceptionCount);
	}

	[Fact]
	public void FiringAddsHeatAndTheVentCoolsItEachSecond()
	{
		Game.NewGame();
		Game.Build("SLaser", 61, 64);
		Game.Build("SHeatVent", 61, 63);
		Assert.Equal("0 / 5", Shown("Text heat"));
		Assert.Equal("1", Shown("Heat recharge number"));

		Select(61, 64);
		Game.Run("mouse 70 64", "down", "up"); // a click on space: the laser shoots there every 3 s
		List<float> heat = new List<float>();
		List<string> shown = new List<string>();
		for (int i = 0; i < 60; i++)
		{
			Game.Run("wait 0.2");
			heat.Add(Info.heatPoints);
			shown.Add(Shown("Text heat"));
		}
		Assert.True(T.tiles[61, 64].isShooting);
		Assert.Equal(2f, heat.Max()); // 2 a shot, vented before the next
		Assert.Contains(1f, heat); // one cooling loop: 1 a second
		Assert.Contains("2 / 5", shown);
		Assert.Contains("0 / 5", shown.Skip(shown.IndexOf("2 / 5")));
		Assert.True(heat.Count(h => h == 0f) > 10);
		Assert.Equal(0, UnityEngine.EngineLoop.exceptionCount);
	}

	[Fact]
	public void OverheatingDamagesTheWeaponAndStartsFires()
	{
		Game.NewGame();
		Game.Build("SLaser", 61, 64); // no vent: the ship holds no heat
		Select(61, 64);
		Game.Run("mouse 70 64", "down", "up");
		bool fire = false;
		for (int i = 0; i < 60 && !fire; i++)
		{
			Game.Run("wait 0.5");
			fire = Info.fires.Count > 0;
		}
		Assert.True(fire);
		Assert.True(Info.heatPoints > Info.heatPointsMax);
		Assert.Equal(1f, Game.Find("Heat bar").GetComponent<Image>().fillAmount);
		Assert.True(T.tiles[61, 64].tileHP < T.tiles[61, 64].tileHPMax);
		Assert.Equal(0, UnityEngine.EngineLoop.exceptionCount);
	}

	[Fact]
	public void ShieldCellsBoostersArmorPlatesAndRepairersHoldAndRestoreTheShip()
	{
		Game.NewGame();
		Game.Build("SShield", 57, 64);
		Game.Build("SShield", 58, 64);
		Game.Build("SShieldBoost", 57, 65);
		Game.Build("ShieldAmplifier", 58, 65); // beside the booster: 2 a charge
		Game.Build("SArmorPlate", 61, 68);
		Game.Build("SArmorRepairer", 57, 63);
		Assert.Equal("0 / 200", Shown("Text shield"));
		Assert.Equal("2", Shown("Shield recharge number"));
		Assert.Equal("20 / 20", Shown("Text armor"));
		Assert.Equal("1", Shown("Armor recharge number"));

		// a hit on the shield (the call a projectile or asteroid makes there) sets the boosters charging: 2 every 8 s
		Ship.GetComponent<Structures>().updateShieldHP(-10);
		Game.Run("wait 17");
		Assert.Equal(4f, Info.shieldHP);
		Assert.Equal("4 / 200", Shown("Text shield"));

		// the debug damage tool on a hull tile: 2 a click off the tile and the armor, which the repairer restores, 1 every 4 s
		ManagerJobs.buildSelection = "Damage";
		Game.Run("mouse 51 65", "down", "up", "wait 0.1", "down", "up", "key Mouse1");
		Assert.Equal(16, T.tiles[51, 65].tileHP);
		Assert.Equal("16 / 20", Shown("Text armor"));
		Game.Run("wait 9");
		Assert.Equal(18f, Info.armorHP);

		// the booster off, nothing recharges the shield
		Select(57, 65);
		Game.Run("key O", "wait 1");
		Assert.Equal("0", Shown("Shield recharge number"));
		Assert.Equal(0, UnityEngine.EngineLoop.exceptionCount);
	}

	[Fact]
	public void DamageTheArmorCannotHoldGoesToTheStructureAndAtZeroTheGameIsOver()
	{
		Game.NewGame();
		Game.Build("SArmorPlate", 61, 68);
		Structures structures = Ship.GetComponent<Structures>();
		// hits as damaged tiles pass them on (Tiles.updateTileHP to updateArmorHP): the armor holds what it can
		structures.updateArmorHP(-15);
		Assert.Equal("5 / 20", Shown("Text armor"));
		Assert.Equal("100 / 100", Shown("Text structure"));
		structures.updateArmorHP(-25);
		Assert.Equal("0 / 20", Shown("Text armor"));
		Assert.Equal("80 / 100", Shown("Text structure"));

		// with no armor left, the debug damage tool's 2 on a bare floor go to the structure
		ManagerJobs.buildSelection = "Damage";
		Game.Run("mouse 54 66", "down", "up", "key Mouse1");
		Assert.Equal(78f, Info.structureHP);

		structures.updateArmorHP(-100);
		Game.Run("wait 3");
		Assert.True(Game.Find("Manager").GetComponent<ManagerOptions>().GameOver);
		Assert.Contains("Game over", Host.Show("GameOverScreen(Clone)"));
		Assert.All(CrewAI, ai => Assert.True(ai.isDead));
		Assert.Equal(0, UnityEngine.EngineLoop.exceptionCount);
	}

	[Fact]
	public void WearDamagesPoweredEnginesAndTheWarpBarFillsUntilAJump()
	{
		Game.NewGame();
		Game.Build("WarpDrive", 53, 66, 0, 1, 1, 1, 1, 0, 1, -1, 0, -1); // powered, the bar fills twice as fast
		Assert.True(T.tiles[53, 66].isPowered);
		Game.Run("wait 100");
		float counter = Info.warpCounter;
		Assert.InRange(counter, 90f, 100f); // 0.2 every 0.2 s of the 400
		Assert.Equal(counter / 400f, Game.Find("Warp bar").GetComponent<Image>().fillAmount, 2);
		Game.Run("click WarpButton"); // not full yet: no jump
		Assert.True(Info.warpCounter >= counter);

		for (int i = 0; i < 60 && Info.warpCounter < 400f; i++) Game.Run("wait 10");
		Assert.True(Info.warpCounter >= 400f);
		Game.Run("wait 0.5");
		Assert.Equal(1f, Game.Find("Warp bar").GetComponent<Image>().fillAmount);
		Assert.Equal(Color.white, Game.Find("Warp bar").GetComponent<Image>().color);

		// the engines, powered all along, wore past 20 and lost HP; the unpowered beds did not wear
		TileInfo engine = T.tiles[53, 62];
		Assert.Equal(20, engine.wearValue);
		Assert.True(engine.tileHP < engine.tileHPMax);
		Assert.Equal(0, T.tiles[53, 68].wearValue);

		Game.Run("click WarpButton");
		Assert.True(Game.Find("Manager").GetComponent<ManagerEncounters>().isPlayerWarpJump);
		Assert.True(Info.warpCounter < 1f);
		Assert.Equal(0f, Game.Find("Warp bar").GetComponent<Image>().fillAmount, 2);
		Assert.Equal(0, UnityEngine.EngineLoop.exceptionCount);
	}

	[Fact]
	public void ScienceCrewAtAResearchConsoleEarnPointsThatUnlockABuild()
	{
		Game.NewGame();
		Game.Run("key RightControl", "click \"Utility research button\""); // the research panel, utility picked
		Assert.Equal("Utility", Info.researchType);
		Game.Build("ResearchConsole", 54, 65); // worked from the floor below it
		Game.Run("click \"Science up\""); // the jobs panel trains one crew member for science
		Assert.Single(CrewAI, ai => ai.aiType == "Science");

		// the utility builds: the medium plant box (1 research point) is locked, its button does not build
		Game.Run("key B", "click \"Build utility text\"");
		UnlockResearch locked = Game.Find("UnlockResearchImage").GetComponent<UnlockResearch>();
		Assert.Equal("MPlant", locked.researchItem);
		Game.Run("click UnlockResearchImage");
		Assert.DoesNotContain("MPlant", Info.unlockedResearch);
		Game.Run("click ButtonBuildMPlant", "mouse 53 64", "down", "up", "key Mouse1");
		Assert.Null(T.tiles[53, 64].toBecome);

		// 200 research a point, the scientist's intelligence (1 or 2) a work step
		for (int i = 0; i < 90 && Info.researchUtilityPoints < 1; i++) Game.Run("wait 10");
		Assert.Equal(1, Info.researchUtilityPoints);
		Assert.Contains(CrewAI, ai => ai.aiType == "Science" && ai.aiTask == "WorkingVocation");
		Assert.Contains("1", Host.Show("Research panel"));

		Game.Run("click UnlockResearchImage");
		Assert.Contains("MPlant", Info.unlockedResearch);
		Assert.Equal(0, Info.researchUtilityPoints);
		Game.Run("click ButtonBuildMPlant", "mouse 53 64", "down", "up", "key Mouse1");
		Assert.True(T.tiles[53, 64].toBecome == "MPlant", string.Join(" ", new[] { T.tiles[53, 64], T.tiles[53, 65] }.Select(t => t.tileType + "/" + t.structureType + "/" + t.toBecome + " hp " + t.tileHP + "/" + t.tileHPMax + " fire " + t.fireValue + " dead " + t.deadValue)) + " metal " + Info.reservesMetal + " silicon " + Info.reservesSilicon + " sel " + ManagerJobs.buildSelection);
		Assert.Equal("MPlant", T.tiles[53, 65].toBecome);
		Assert.Equal(0, UnityEngine.EngineLoop.exceptionCount);
	}

	[Fact]
	public void TheSecondResearchLockOfTheListUnlocksItsOwnItem()
	{
		Game.NewGame();
		Game.Run("key B", "click \"Build utility text\"");   // locks: the medium plant box (1 point), the large (3) ...
		Info.researchUtilityPoints = 3;   // as the science crew earn them (above)
		Game.Run("click UnlockResearchImage 2");
		Assert.Equal(new[] { "LPlant" }, Info.unlockedResearch);
		Assert.Equal(0, Info.researchUtilityPoints);
	}

	[Fact]
	public void AlertsSetTheShipsStateTheCrewFollowAndTheAlarmSounds()
	{
		Game.NewGame();
		ManagerAudio audio = Game.Find("Manager").GetComponent<ManagerAudio>();

		// battle stations: the alarm plays and the engineer leaves a planned build alone until it ends
		Game.Run("click \"Engineer up\"", "click \"Battle stations\"", "wait 0.5");
		Assert.True(Info.redAlert);
		Assert.Equal("Red", audio.alarmType);
		Assert.True(audio.alarmLoop.GetComponent<AudioSource>().isPlaying);
		Assert.Same(audio.soundsEffects[15], audio.alarmLoop.GetComponent<AudioSource>().clip);
		Game.Run("key B", "click \"Build engineer text\"", "click ButtonBuildSReactor", "mouse 57 64", "down", "up", "key Mouse1");
		Assert.Equal("SReactor", T.tiles[57, 64].toBecome);
		Game.Run("wait 20");
		Assert.Null(T.tiles[57, 64].structureType);
		Assert.False(T.tiles[57, 64].isBeingWorked);
		Game.Run("key LeftBracket", "wait 0.5");
		Assert.False(Info.redAlert);
		Assert.Null(audio.alarmType);
		Assert.False(audio.alarmLoop.GetComponent<AudioSource>().isPlaying);
		for (int i = 0; i < 30 && T.tiles[57, 64].structureType == null; i++) Game.Run("wait 5");
		Assert.Equal("SReactor", T.tiles[57, 64].structureType);

		// black alert: everyone leaves through the airlock
		Game.Run("key RightBracket");
		for (int i = 0; i < 120 && !CrewAI.All(ai => ai.inSpace); i++) Game.Run("wait 0.5");
		Assert.True(Info.blackAlert);
		Assert.All(CrewAI, ai => Assert.True(ai.inSpace));
		Assert.Same(audio.soundsEffects[17], audio.alarmLoop.GetComponent<AudioSource>().clip);

		// grey alert, all aboard: black alert ends and the crew come back in
		Game.Run("click AllAboard");
		Assert.True(Info.greyAlert);
		Assert.False(Info.blackAlert);
		for (int i = 0; i < 120 && CrewAI.Any(ai => ai.inSpace); i++) Game.Run("wait 0.5");
		Assert.All(CrewAI, ai => Assert.False(ai.inSpace));
		Assert.Same(audio.soundsEffects[18], audio.alarmLoop.GetComponent<AudioSource>().clip);

		// auto target needs an enemy and a weapon: it stays off
		Game.Run("key Equals");
		Assert.False(Info.autoTarget);
		Assert.Equal(0, UnityEngine.EngineLoop.exceptionCount);
	}
}
