// Planning and building the ship through the start, on the Default ship of a new game (hull ring x 51-61, y 62-70,
// a wall at x 56 with a door, the airlock at 58,70): the build menu, drags and clicks on the map, the rotate, cancel,
// remove and prioritize keys and tools, and the crew who build, repair and clean.
using System;
using System.Linq;
using Pathfinding;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BuildTests
{
	static Tiles Tiles { get { return Game.Find("TileMap").GetComponent<Tiles>(); } }
	static StructureInfo Ship { get { return Game.Find("TileMap").GetComponent<Structures>().structure[0]; } }
	static TileInfo Tile(int x, int y) { return Tiles.tiles[x, y]; }
	static AI[] Crew { get { return Game.Find("TileMap").GetComponent<Crew>().crewList.Select(c => c.GetComponent<AI>()).ToArray(); } }

	// Runs the game a second at a time until done holds, for at most the given game seconds.
	static void WaitUntil(Func<bool> done, int seconds, Action eachSecond = null)
	{
		for (int i = 0; i < seconds && !done(); i++)
		{
			Game.Run("wait 1");
			if (eachSecond != null) eachSecond();
		}
	}

	// The text of the first cell under the object of that name (the build information panel's cost cells).
	static string Cell(string name) { return Game.Find(name).transform.GetChild(1).GetComponent<Text>().text; }

	// A new game whose first crew members the jobs panel retrains as engineers.
	static void NewGameWithEngineers(int engineers)
	{
		Game.NewGame();
		for (int i = 0; i < engineers; i++) Game.Run("click \"Engineer up\"");
	}

	[Fact]
	public void BuildMenuListsEachCategoryAndShowsTheChosenTypesCosts()
	{
		Game.NewGame();
		string[][] categories = {
			new[] { "engineer", "Hull", "Floor", "Small Reactor" }, new[] { "utility", "Small Crate", "Food Dispenser" },
			new[] { "operations", "Ship Core", "Navigation Console" }, new[] { "furniture", "Bed", "Door" },
			new[] { "weapons", "Laser", "Railgun" }, new[] { "defences", "Hull Brace", "Shield" } };
		foreach (string[] category in categories)
		{
			Game.Run("click \"Build " + category[0] + " text\"");
			string listed = Host.Show("Build right");
			foreach (string label in category.Skip(1)) Assert.Contains(label, listed);
		}

		Game.Run("click \"Build engineer text\"");
		// the medium reactor needs 3 research points first: its button carries the lock with that cost; the small one none
		Transform locked = Game.Find("ButtonBuildMReactor").transform.parent.Find("UnlockResearchImage");
		Assert.True(locked != null && locked.gameObject.activeInHierarchy);
		Assert.Equal("3", locked.GetChild(0).GetComponent<Text>().text);
		Assert.Null(Game.Find("ButtonBuildSReactor").transform.parent.Find("UnlockResearchImage"));

		Game.Run("click ButtonBuildSReactor");
		Assert.Equal("SReactor", ManagerJobs.buildSelection);
		Assert.Contains("Small Reactor", Host.Show("Build information panel"));
		Assert.Equal(new[] { "8", "2", "1" }, new[] { Cell("Image build metal"), Cell("Image build silicon"), Cell("Image build gold") });
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void DraggingPlansHullOutsideAndFloorOverTheWallAsQueuedJobs()
	{
		Game.NewGame();
		Game.Run("click \"Build engineer text\"", "click ButtonBuildHull", "mouse 62 64", "down", "mouse 62 68", "up");
		Game.Run("click \"Build engineer text\"", "click ButtonBuildFloor", "mouse 56 64", "down", "mouse 56 65", "up", "wait 0.5");

		for (int y = 64; y <= 68; y++) Assert.Equal("Hull", Tile(62, y).toBecome);
		Assert.Equal("Floor", Tile(56, 64).toBecome);
		Assert.Equal("Floor", Tile(56, 65).toBecome);
		Assert.Null(Tile(62, 63).toBecome);
		Assert.Equal(7, Ship.jobList.Count);
		string tasks = Host.Show("Task panel");
		Assert.Equal(5, tasks.Split('\n').Count(l => l == "Build hull"));
		Assert.Equal(2, tasks.Split('\n').Count(l => l == "Build floor"));
		// the footer adds up what the planned jobs need: a metal each
		Assert.Equal("7", Game.Find("Task panel").transform.GetChild(2).GetChild(2).GetChild(1).GetComponent<Text>().text);
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void ClickPlacesARotatedBedAsOneJobAndRefusesBadPlaces()
	{
		Game.NewGame();
		Game.Run("click \"Build furniture text\"", "click ButtonBuildBed", "mouse 57 64", "key Mouse3", "down", "up");

		// turned once, the bed lies along x: both tiles share one part list, the turn in z
		Assert.Equal("Bed", Tile(57, 64).toBecome);
		Assert.Equal("Bed", Tile(58, 64).toBecome);
		Assert.Equal(new[] { new Vector3(57, 64, 1), new Vector3(58, 64, 1) }, Tile(58, 64).structureParts.ToArray());
		Assert.Equal(new Vector2(57, 64), Assert.Single(Ship.jobList));

		// over the planned bed, on the ship core, in space, off the grid's edge: nothing is planned
		foreach (string at in new[] { "58 64", "59 66", "63 66", "2 2" }) Game.Run("mouse " + at, "down", "up");
		Assert.Single(Ship.jobList);
		Assert.Equal("ShipCore", Tile(59, 66).structureType);
		Assert.Null(Tile(59, 66).toBecome);
		Assert.Null(Tile(63, 66).toBecome);
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void RemoveQueuesRemovalsPrioritizeMovesAJobFirstAndTheCancelKeyDropsADrag()
	{
		Game.NewGame();
		Game.Run("click BuildRemove", "mouse 53 69", "down", "mouse 54 69", "up");
		foreach (Vector2 t in new[] { new Vector2(53, 68), new Vector2(53, 69), new Vector2(54, 68), new Vector2(54, 69) })
			Assert.Equal("Remove", Tile((int)t.x, (int)t.y).toBecome);
		// one job per bed, at its origin
		Assert.Equal(new[] { new Vector2(53, 68), new Vector2(54, 68) }, Ship.jobList.OrderBy(j => j.x).ToArray());

		// the crew take jobs from the end of the list: the prioritized one goes there
		Vector2 other = Ship.jobList[0];
		Game.Run("click BuildPrioritize", "mouse " + (int)other.x + " 69", "down", "up", "wait 0.2");
		Assert.Equal(other, Ship.jobList.Last());
		Assert.Equal(2, Ship.jobList.Count);

		// a removal drag over the next bed, dropped with the cancel key before the button comes up
		Game.Run("click BuildRemove", "mouse 55 69", "down", "mouse 55 68");
		Assert.Equal("Remove", Tile(55, 68).toBecome);
		Game.Run("down right", "up right", "up");
		Assert.Null(Tile(55, 68).toBecome);
		Assert.Equal(2, Ship.jobList.Count);
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void EngineersBuildHullOutsideThroughTheAirlockForMetal()
	{
		NewGameWithEngineers(2);
		int hull = Ship.hullList.Count, metal = Ship.reservesMetal;
		Vector2 wallTexture = Tile(61, 66).texture;
		Game.Run("click \"Build engineer text\"", "click ButtonBuildHull", "mouse 62 64", "down", "mouse 62 68", "up");
		bool outside = false;
		WaitUntil(() => Ship.jobList.Count == 0, 150, () => outside |= Crew.Any(c => c.aiType == "Engineer" && c.inSpace && c.transform.position.y == 5f));

		Assert.True(outside);
		for (int y = 64; y <= 68; y++) Assert.Equal("Hull", Tile(62, y).tileType);
		Assert.Equal(hull + 5, Ship.hullList.Count);
		Assert.Equal(metal - 5, Ship.reservesMetal);
		Assert.Equal((Ship.hullList.Count + Ship.floorList.Count) / 10, Ship.shipMass);
		// the old outer wall now has hull beside it: its piece is picked again from its neighbours
		Assert.NotEqual(wallTexture, Tile(61, 66).texture);
		// back inside when done
		WaitUntil(() => Crew.All(c => !c.inSpace), 60);
		Assert.All(Crew, c => Assert.False(c.inSpace));
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void DamageQueuesARepairThatAnEngineerFinishesAndZeroHpDestroys()
	{
		NewGameWithEngineers(1);
		// a hit on the bed, as a projectile's hit takes it off
		Tiles.updateTileHP(54, 68, -5, false, false);
		Assert.Equal(10, Tile(54, 68).tileHP);
		Assert.Contains(new Vector2(54, 68), Ship.jobList);
		Assert.Equal(10f / 15f, Tile(54, 68).pointsIcon.transform.GetChild(0).GetComponent<Image>().fillAmount, 3);
		Game.Run("wait 0.5");
		Assert.Contains("Repair bed", Host.Show("Task panel"));

		WaitUntil(() => Tile(54, 68).tileHP == 15, 60);
		Assert.Equal(15, Tile(54, 68).tileHP);
		Assert.Null(Tile(54, 68).pointsIcon);
		Assert.DoesNotContain(new Vector2(54, 68), Ship.jobList);

		// a hit of all its hitpoints destroys the next bed; the floor under it stays whole
		int beds = Ship.bedList.Count;
		Tiles.updateTileHP(55, 68, -15, false, false);
		Assert.Null(Tile(55, 68).structureType);
		Assert.Null(Tile(55, 69).structureType);
		Assert.Equal(beds - 1, Ship.bedList.Count);
		Assert.Equal("Floor", Tile(55, 68).tileType);
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void WalkingDirtiesTheFloorUntilCrewCleanIt()
	{
		Game.NewGame();
		// one crew member, taken in hand with the move key, paces between two floor tiles
		AI walker = Crew[0];
		Vector3 at = walker.transform.position;
		Game.Run("mouse " + Mathf.FloorToInt(at.x) + " " + Mathf.FloorToInt(at.z), "down", "up", "key T");
		Assert.True(walker.isManual);
		for (int i = 0; i < 30 && Ship.dirtList.Count == 0; i++)
			Game.Run("mouse 58 64", "down right", "up right", "wait 1.5", "mouse 57 64", "down right", "up right", "wait 1.5");
		Assert.NotEmpty(Ship.dirtList);
		Vector2 dirty = Ship.dirtList[0];
		Assert.True(Tile((int)dirty.x, (int)dirty.y).dirtValue > 10);

		// the untrained crew take the dirt job and clean the tile
		WaitUntil(() => Ship.dirtList.Count == 0, 90);
		Assert.Empty(Ship.dirtList);
		Assert.True(Tile((int)dirty.x, (int)dirty.y).dirtValue < 10);
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void BuildingChargesEachMetalWaitsForMetalAndRemovingRefundsByHitpoints()
	{
		NewGameWithEngineers(2);
		ManagerResources resources = Game.Find("Manager").GetComponent<ManagerResources>();
		// spent down to 5 metal, short of the reactor's 8
		resources.updateResourceReserves("Metal", 5 - Ship.reservesMetal, Game.Find("TileMap"), "spent");
		float power = Ship.powerPointsMax;
		Game.Run("click \"Build engineer text\"", "click ButtonBuildSReactor", "mouse 57 65", "down", "up");
		Assert.True(AstarPath.active.GetNearest(new Vector3(57.5f, 0f, 65.5f), NNConstraint.None).node.Walkable);

		// short of metal, the job waits: no engineer takes it
		Game.Run("wait 20");
		Assert.Equal("SReactor", Tile(57, 65).toBecome);
		Assert.Equal(0f, Tile(57, 65).workValue);
		Assert.Equal(5, Ship.reservesMetal);

		resources.updateResourceReserves("Metal", 10, Game.Find("TileMap"), "mined");
		int silicon = Ship.reservesSilicon, gold = Ship.reservesGold;
		WaitUntil(() => Tile(57, 65).toBecome == null, 150);
		Assert.Equal("SReactor", Tile(57, 65).structureType);
		Assert.Equal(new[] { 15 - 8, silicon - 2, gold - 1 }, new[] { Ship.reservesMetal, Ship.reservesSilicon, Ship.reservesGold });
		Assert.Contains(new Vector2(57, 65), Ship.SreactorList);
		Assert.True(Ship.powerPointsMax > power);
		Assert.False(AstarPath.active.GetNearest(new Vector3(57.5f, 0f, 65.5f), NNConstraint.None).node.Walkable);

		// damaged, its removal gives back each metal in the share of hitpoints left, rounded down
		Tiles.updateTileHP(57, 65, -15, false, false);
		Game.Run("click BuildRemove", "mouse 57 65", "down", "up");
		int hp = Tile(57, 65).tileHP;
		Assert.True(hp < 30);
		int[] before = { Ship.reservesMetal, Ship.reservesSilicon, Ship.reservesGold };
		WaitUntil(() => Tile(57, 65).structureType == null, 120);
		Assert.Null(Tile(57, 65).structureType);
		Assert.DoesNotContain(new Vector2(57, 65), Ship.SreactorList);
		Assert.Equal(new[] { before[0] + 8 * hp / 30, before[1] + 2 * hp / 30, before[2] + hp / 30 }, new[] { Ship.reservesMetal, Ship.reservesSilicon, Ship.reservesGold });
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void RotationTurnsFootprintsAndHullIntoCorners()
	{
		Game.NewGame();
		MouseTile mouse = Game.Find("TileMap").GetComponent<MouseTile>();
		Game.Run("click \"Build furniture text\"", "click ButtonBuildBed");
		// rotation 0 lies up from the tile; 2 also, its origin the upper tile; 3 to the right, its origin the right tile
		Game.Run("mouse 57 64", "down", "up");
		Assert.Equal(new[] { new Vector3(57, 64, 0), new Vector3(57, 65, 0) }, Tile(57, 65).structureParts.ToArray());
		Game.Run("mouse 58 64", "key Mouse3", "key Mouse3", "down", "up");
		Assert.Equal(2, mouse.selectorRotation);
		Assert.Equal(new[] { new Vector3(58, 65, 2), new Vector3(58, 64, 2) }, Tile(58, 64).structureParts.ToArray());
		Game.Run("mouse 57 66", "key Mouse3", "down", "up");
		Assert.Equal(new[] { new Vector3(58, 66, 3), new Vector3(57, 66, 3) }, Tile(57, 66).structureParts.ToArray());
		Assert.Equal(new[] { new Vector2(57, 64), new Vector2(58, 65), new Vector2(58, 66) }, Ship.jobList.OrderBy(j => j.x * 100 + j.y).ToArray());
		// a fourth turn comes back to 0
		Game.Run("key Mouse3");
		Assert.Equal(0, mouse.selectorRotation);

		// hull turns into a corner and back: forward through corners 0..3, back from hull into corner 3
		Game.Run("click \"Build engineer text\"", "click ButtonBuildHull", "mouse 63 66", "key Mouse3");
		Assert.Equal("HullCorner", ManagerJobs.buildSelection);
		Game.Run("key Mouse3", "key Mouse3", "key Mouse3");
		Assert.Equal(3, mouse.selectorRotation);
		Game.Run("key Mouse3");
		Assert.Equal("Hull", ManagerJobs.buildSelection);
		Game.Run("key Mouse4");
		Assert.Equal("HullCorner", ManagerJobs.buildSelection);
		Assert.Equal(3, mouse.selectorRotation);
		// a corner turned 3 (bottom left) goes where hull lies right of it or above it
		Game.Run("mouse 50 63", "down", "up");
		Assert.Equal("HullCorner", Tile(50, 63).toBecome);
		Assert.Equal(3f, Tile(50, 63).structureParts[0].z);
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void PlannedHullIsDrawnFromItsNeighbours()
	{
		Game.NewGame();
		Game.Run("click \"Build engineer text\"", "click ButtonBuildHull", "mouse 62 64", "down", "mouse 62 68", "up");
		// the planned column is drawn in the construction row, each piece by the planned hull around it: the two ends
		// differ from each other and from the middle, the middle pieces alike; the built wall beside it is unchanged
		Vector2 top = Tile(62, 68).texture, middle = Tile(62, 66).texture, bottom = Tile(62, 64).texture;
		Assert.All(new[] { top, middle, bottom }, t => Assert.Equal(1f, t.y));
		Assert.Equal(middle, Tile(62, 65).texture);
		Assert.Equal(middle, Tile(62, 67).texture);
		Assert.NotEqual(top, middle);
		Assert.NotEqual(bottom, middle);
		Assert.NotEqual(top, bottom);
		Assert.Equal(Tile(61, 65).texture, Tile(61, 66).texture);
		Assert.Equal(0f, Tile(61, 66).texture.y);
		Assert.Equal(0, EngineLoop.exceptionCount);
	}
}
