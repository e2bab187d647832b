// The crew's jobs through the start: their life on board, needs, stations, selection and orders, death, names and
// notes; then the rules these rest on (job priority, needs thresholds, skills and levels).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CrewTests
{
	/// <summary>
	/// Looked up again on each access, so every test reads the ship of its own new game.
	/// </summary>
	static GameObject Ship { get { return Game.Find("TileMap"); } }
	static Tiles Tiles { get { return Ship.GetComponent<Tiles>(); } }
	/// <summary>
	/// The player ship's state record, read for reserves, fires, stations' stats and research.
	/// </summary>
	static StructureInfo Info { get { return Ship.GetComponent<Structures>().structure[0]; } }
	static MouseUI Map { get { return Game.Find("Detection panel").GetComponent<MouseUI>(); } }
	/// <summary>
	/// Rebuilt from the ship's crew list on every call, so it reflects the list as it stands at
	/// that moment.
	/// </summary>
	static List<AI> Crew() { return Ship.GetComponent<Crew>().crewList.Select(c => c.GetComponent<AI>()).ToList(); }
	/// <summary>
	/// First throws when no crew member has that name.
	/// </summary>
	static AI Named(string name) { return Crew().First(a => a.aiName == name); }
	/// <summary>
	/// Tile column: world x less the ship's x, floored.
	/// </summary>
	static int TileX(AI ai) { return Mathf.FloorToInt(ai.transform.position.x - Ship.transform.position.x); }
	/// <summary>
	/// Rows count from one unit below the ship's z. A crew member placed by PauseApart at apart.y +
	/// 0.5 + z - 1 floors back to apart.y, for example 66.5 relative gives row 66.
	/// </summary>
	static int TileY(AI ai) { return Mathf.FloorToInt(ai.transform.position.z - (Ship.transform.position.z - 1f)); }
	static string MouseOn(AI ai) { return "mouse " + TileX(ai) + " " + TileY(ai); }

	// The starting ship: the left room (x 52-55) holds the beds, food and water; a wall at x 56 with a door at
	// (56,66); the right room (x 57-60) holds the reactor, core, life support and CPU.
	static readonly Vector2[] apart = { new Vector2(53, 66), new Vector2(55, 64), new Vector2(58, 64), new Vector2(59, 68) };

	/// <summary>The game paused and the crew standing one to a tile where they could be (apart[i]), so clicks find them.</summary>
	static void PauseApart()
	{
		// Pausing first keeps the crew from walking off the tiles they are set on.
		Game.Run("key Space");
		List<AI> crew = Crew();
		// Indexes apart by crew position, so it covers at most four crew members, the number the
		// start gives.
		for (int i = 0; i < crew.Count; i++)
			crew[i].transform.position = new Vector3(apart[i].x + 0.5f + Ship.transform.position.x, crew[i].pathfindingHeight, apart[i].y + 0.5f + Ship.transform.position.z - 1f);
		Game.Run("wait 0.1");
	}

	/// <summary>The pointer clicks the button of a selection menu entry (its child 0; "click" reaches the entry only).</summary>
	static void Press(string entry)
	{
		// Invokes onClick directly, so no pointer position or raycast is involved.
		Game.Find(entry).transform.GetChild(0).GetComponent<Button>().onClick.Invoke();
		Game.Run("wait 0.1");
	}

	/// <summary>Right click on the crew member: it alone is selected and its menu opens.</summary>
	static void Menu(AI ai) { Game.Run(MouseOn(ai), "down right", "up right"); }

	static void WaitUntil(System.Func<bool> done, float seconds)
	{
		// Steps half a second of play at a time until done holds or the seconds run out; 5 seconds
		// allows at most 10 waits. It never fails, so callers assert the condition afterwards.
		for (float t = 0; t < seconds && !done(); t += 0.5f) Game.Run("wait 0.5");
	}

	[Fact]
	public void CrewLiveOnBoardPickWorkWalkThroughTheDoorAndShowInThePanel()
	{
		Game.NewGame("Alice");
		List<AI> crew = Crew();
		Assert.Equal(4, crew.Count);
		int points = Game.Find("Manager").GetComponent<ManagerMenu>().skillPointsToDistribute;
		foreach (AI ai in crew)
		{
			Assert.Equal("Untrained", ai.aiType);
			// Each crew member's five base skills, less one apiece, add up to the menu's pool of
			// skill points. A pool of 10 means the base skills sum to 15.
			Assert.Equal(points, ai.baseSkillAgility + ai.baseSkillEndurance + ai.baseSkillEngineering + ai.baseSkillIntelligence + ai.baseSkillCombat - 5);
			// The pathfinding controller's top speed is the agility skill.
			Assert.Equal(ai.aiSkillAgility, ai.GetComponent<Pathfinding.RVO.RVOController>().maxSpeed);
			Assert.NotNull(ai.transform.GetChild(0).GetChild(6).GetComponent<SpriteRenderer>().sprite);   // the body drawn
		}

		// a fire is the first work anyone picks, within a job check (4.5 s); Alice, thirsty in the right room, walks to the water
		AI alice = crew[0];
		// Places the first crew member in the right room at 58,64 (z less 1, as in TileY), so the
		// water in the left room can only be reached through the door.
		alice.transform.position = new Vector3(58.5f + Ship.transform.position.x, 0f, 64.5f + Ship.transform.position.z - 1f);
		// A water value of 4 is low enough to send this crew member for a drink.
		alice.aiWater = 4;
		Tiles.startFire(53, 67, "Small");
		WaitUntil(() => crew.Any(a => a.aiTask == "HeadingToFire" || a.aiTask == "FireFighting"), 5);
		Assert.Contains(crew, a => a.aiTask == "HeadingToFire" || a.aiTask == "FireFighting");

		// everyone walks; the wall between the rooms is crossed at the door only
		Dictionary<AI, Vector3> start = crew.ToDictionary(a => a, a => a.transform.position);
		// Sets count each crew member once, however many of the 200 steps see it move or cross.
		HashSet<AI> moved = new HashSet<AI>(), crossed = new HashSet<AI>();
		// 200 steps of 0.2 s give 40 s of play.
		for (int i = 0; i < 200; i++)
		{
			Game.Run("wait 0.2");
			foreach (AI ai in crew)
			{
				// Position in tile units, with 1 added to z to undo the ship's row offset.
				Vector3 p = ai.transform.position - Ship.transform.position + new Vector3(0f, 0f, 1f);
				// Anyone inside the wall's column, x between 56.2 and 56.8, must be in the door
				// row, z between 65.9 and 67.1.
				if (p.x > 56.2f && p.x < 56.8f) { Assert.InRange(p.z, 65.9f, 67.1f); crossed.Add(ai); }
				if (Vector3.Distance(ai.transform.position, start[ai]) > 1f) moved.Add(ai);
			}
		}
		Assert.Equal(4, moved.Count);
		Assert.Contains(alice, crossed);
		// By the end of the 40 s the fire is expected to be out.
		Assert.Empty(Info.fires);

		// the crew panel lists each by name and task, its bars at the crew member's values
		string shown = Host.Show("Crew panel");
		foreach (AI ai in crew)
		{
			Assert.Contains(ai.aiName, shown);
			// Child 7 of each crew row holds the bars. Child 0 is health and child 4 is water,
			// each filled to value over maximum: water 30 of 100 gives 0.3.
			Transform bars = Game.Find("mcp_" + ai.aiName).transform.GetChild(7);
			Assert.Equal((float)ai.aiHealth / ai.aiHealthMax, bars.GetChild(0).GetComponent<Image>().fillAmount, 3);
			Assert.Equal((float)ai.aiWater / ai.aiWaterMax, bars.GetChild(4).GetComponent<Image>().fillAmount, 3);
		}
		Assert.Equal(0, UnityEngine.EngineLoop.exceptionCount);
	}

	[Fact]
	public void AMiddleClickOnACrewRowCentresTheCameraOnThatCrewMember()
	{
		Game.NewGame("Alice");
		// Paused and spread apart, so the crew member stays where the camera is sent.
		PauseApart();
		AI carl = Crew()[1];
		// A middle click on the crew row in the crew panel centres the ship camera rig on that
		// crew member's x and z.
		Game.Run("click mcp_" + carl.aiName + " middle");
		Vector3 cameras = Game.Find("Ship cameras").transform.position;
		Assert.Equal(carl.transform.position.x, cameras.x, 3);
		Assert.Equal(carl.transform.position.z, cameras.z, 3);
	}

	[Fact]
	public void HungryThirstyTiredAndHurtCrewAreRestoredChargingFoodAndWater()
	{
		Game.NewGame("Alice");
		Game.Build("HealthPad", 54, 64);
		List<AI> crew = Crew();
		// Reserves are taken before anyone eats or drinks, so the cost of the visits can be
		// measured.
		int food = Info.reservesFood, water = Info.reservesWater;
		crew[0].aiFood = 5;
		crew[1].aiWater = 4;
		crew[2].aiEnergy = 5;
		crew[3].aiHealth = 3;
		// The task each crew member in turn is expected to take for its low need.
		string[] heading = { "HeadingToFood", "HeadingToWater", "HeadingToBed", "HeadingToHealthPad" };
		bool[] went = new bool[4];
		// Up to 120 half-second steps (60 s), ending early once food, water and energy are above
		// 40 and health is back to 80 % of its maximum.
		for (int t = 0; t < 120 && !(crew[0].aiFood > 40 && crew[1].aiWater > 40 && crew[2].aiEnergy > 40 && crew[3].aiHealth >= crew[3].aiHealthMax * 0.8f); t++)
		{
			Game.Run("wait 0.5");
			// Each flag latches true when its task is first seen, because by the end the crew
			// member may have moved on to another task.
			for (int i = 0; i < 4; i++) went[i] |= crew[i].aiTask == heading[i];
		}
		Assert.Equal(new[] { true, true, true, true }, went);
		Assert.True(crew[0].aiFood > 40);
		Assert.True(crew[1].aiWater > 40);
		Assert.True(crew[2].aiEnergy > 40);
		Assert.True(crew[3].aiHealth >= crew[3].aiHealthMax * 0.8f);
		// Only one meal and one drink were drawn from the reserves in all that time.
		Assert.Equal(food - 1, Info.reservesFood);
		Assert.Equal(water - 1, Info.reservesWater);
	}

	[Fact]
	public void ScientistsGrowPlantsIntoFoodForWaterAndAShortageRaisesItsNotification()
	{
		Game.NewGame("Alice");
		Game.Build("SPlant", 53, 64);
		AI alice = Crew()[0];
		// As a scientist, the first crew member works the plant built at 53,64.
		alice.changeType("Science");
		WaitUntil(() => alice.aiTask == "WorkingVocation", 20);
		Assert.Equal("WorkingVocation", alice.aiTask);
		// A plant one short of its maximum work value is ripe at the next work tick.
		Tiles.tiles[53, 64].workValue = Tiles.returnPlantMax() - 1;   // a grown plant
		int food = Info.reservesFood, water = Info.reservesWater;
		// Within 4 s the harvest adds one food, costs one water and drops the plant below its
		// maximum.
		Game.Run("wait 4");
		Assert.Equal(food + 1, Info.reservesFood);
		Assert.Equal(water - 1, Info.reservesWater);
		Assert.True(Tiles.tiles[53, 64].workValue < Tiles.returnPlantMax());

		// no food left: a hungry crew member says so over its head
		Info.reservesFood = 0;
		AI carl = Crew()[1];
		WaitUntil(() => carl.notificationIcon == null && !carl.recentlyCreatedNotification, 15);   // one note at a time
		// Food at 3 with no reserves left: hungry, with nothing to eat.
		carl.aiFood = 3;
		Game.Run("wait 6");
		Assert.NotNull(carl.notificationIcon);
		// The note's text is expected to be entry 72 of the language list.
		Assert.Equal(Game.Find("Manager").GetComponent<ManagerOptions>().languageList[72], carl.notificationIcon.GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void CrewOfARoleManTheirStationsAndTheShipsStatsFollow()
	{
		Game.NewGame("Alice");
		Game.Build("TargetingConsole", 53, 65);
		Game.Build("NavigationConsole", 55, 65);
		Game.Build("ResearchConsole", 54, 67);
		Game.Build("CaptainsChair", 59, 69);
		// Evade is taken before anyone mans the navigation console, which adds the systems crew
		// member's intelligence to it.
		float evade = Info.shipEvade;
		PauseApart();
		List<AI> crew = Crew();
		string[] roles = { "CrewButtonMilitary", "CrewButtonSystems", "CrewButtonScience", "CrewButtonCaptain" };
		// Each crew member is opened by right click and given its role through the menu button, in
		// the order of apart.
		for (int i = 0; i < 4; i++) { Menu(crew[i]); Press(roles[i]); }
		Assert.Equal(new[] { "Military", "Systems", "Science", "Captain" }, crew.Select(a => a.aiType));
		// Unpauses, and 25 s let everyone walk to a station.
		Game.Run("key Space", "wait 25");

		Assert.All(crew, a => Assert.Equal("WorkingVocation", a.aiTask));
		Assert.Equal(new[] { "TargetingConsole", "NavigationConsole", "ResearchConsole", "CaptainsChair" }, crew.Select(a => a.myVocationType));
		// Accuracy is the military crew member's combat skill, and evade rises by the systems crew
		// member's intelligence.
		Assert.Equal(crew[0].aiSkillCombat, Info.shipAccuracy);
		Assert.Equal(evade + crew[1].aiSkillIntelligence, Info.shipEvade);
		Assert.True(Info.researchEngineering > 0);
		Assert.Equal(crew[0].aiSkillAgility + 0.2f, crew[0].GetComponent<Pathfinding.RVO.RVOController>().maxSpeed, 3);   // the captain in the chair
		// The accuracy readout shows the bonus with a plus sign.
		Assert.Contains("+" + crew[0].aiSkillCombat, Host.Show("Text accuracy number"));
	}

	[Fact]
	public void TheAssignKeysAndAClickGiveACrewMemberItsBedAndWorkstation()
	{
		Game.NewGame("Alice");
		Game.Build("ResearchConsole", 54, 67);
		Game.Build("ResearchConsole", 53, 65);
		PauseApart();
		AI alice = Crew()[0];
		alice.changeType("Science");
		// A left click selects, W starts bed assignment, and a click on 52,67 sets that bed.
		Game.Run(MouseOn(alice), "down", "up", "key W", "mouse 52 67", "down", "up");
		Assert.Equal(new Vector2(52, 67), alice.myBedLocation);
		// The bed tile stores the crew member's unique ID, so the link is held on both sides.
		Assert.Equal(alice.uniqueID, Tiles.tiles[52, 67].myBedUniqueCrewReference);

		// Q starts workstation assignment; the second console, at 53,65, is chosen.
		Game.Run(MouseOn(alice), "down", "up", "key Q", "mouse 53 65", "down", "up");
		Assert.True(alice.haveAssignedWorkstation);
		Assert.Equal(new Vector2(53, 65), alice.myAssignedWorkstation);
		Game.Run("key Space", "wait 15");
		Assert.Equal("WorkingVocation", alice.aiTask);   // the assigned station before the first of the list
		// The job reference is the station tile's centre in world space: x + 0.5, z + 0.5, less
		// the one-unit row offset.
		Assert.Equal(new Vector3(53.5f, 0f, 65.5f) + Ship.transform.position - new Vector3(0f, 0f, 1f), alice.myJobReference);
		// Low energy sends the crew member to sleep, and its assigned bed is unchanged.
		alice.aiEnergy = 5;
		WaitUntil(() => alice.aiTask == "Sleeping", 30);
		Assert.Equal("Sleeping", alice.aiTask);
		Assert.Equal(new Vector2(52, 67), alice.myBedLocation);
	}

	[Fact]
	public void ClicksDragsAndControlGroupsSelectCrew()
	{
		Game.NewGame("Alice");
		PauseApart();
		List<AI> crew = Crew();
		Game.Run(MouseOn(crew[0]), "down", "up");
		Assert.Equal(new[] { crew[0].gameObject }, Map.selectedCrew);
		// Shift adds to the selection instead of replacing it.
		Game.Run("hold LeftShift", MouseOn(crew[2]), "down", "up", "release LeftShift");
		Assert.Equal(new[] { crew[0].gameObject, crew[2].gameObject }, Map.selectedCrew);
		// A click on an empty tile clears the selection.
		Game.Run("mouse 40 40", "down", "up");
		Assert.Empty(Map.selectedCrew);

		Game.Run("wait 1", MouseOn(crew[1]), "down", "up", "down", "up");   // double click: everyone
		Assert.Equal(4, Map.selectedCrew.Count);
		Game.Run("mouse 40 40", "down", "up");

		Game.Run("mouse 52 63", "down", "mouse 56 67", "up");   // a box over the left room
		// Ordered by crew index so the check does not depend on selection order; by apart, crew 0
		// and 1 stand in the left room.
		Assert.Equal(new[] { crew[0].gameObject, crew[1].gameObject }, Map.selectedCrew.OrderBy(c => crew.IndexOf(c.GetComponent<AI>())));
		// Each crew member's own selected flag agrees with the map's list.
		Assert.All(crew, a => Assert.Equal(Map.selectedCrew.Contains(a.gameObject), a.isCrewSelected()));

		// Control with 3 stores the selection as group 3; after the clear, 3 alone brings back the
		// same two.
		Game.Run("hold LeftControl", "key Alpha3", "release LeftControl", "mouse 40 40", "down", "up");
		Assert.Empty(Map.selectedCrew);
		Game.Run("key Alpha3");
		Assert.Equal(2, Map.selectedCrew.Count);
		Assert.True(crew[0].isCrewSelected() && crew[1].isCrewSelected());
	}

	[Fact]
	public void RightClickMovesAManualCrewMemberByPathOrSendsAnEngineerToAJob()
	{
		Game.NewGame("Alice");
		PauseApart();
		AI carl = Crew()[2];   // in the right room
		// T makes the selected crew member manual.
		Game.Run(MouseOn(carl), "down", "up", "key T");
		Assert.True(carl.isManual);
		// A right click on 53,64 orders the walk, and Space unpauses the game that PauseApart
		// paused.
		Game.Run("mouse 53 64", "down right", "up right", "key Space");
		bool throughDoor = false;
		// Up to 20 s until the column reaches 53; any step seen in the door column 56 must be in
		// row 66.
		for (int i = 0; i < 100 && TileX(carl) != 53; i++)
		{
			Game.Run("wait 0.2");
			if (TileX(carl) == 56) { Assert.Equal(66, TileY(carl)); throughDoor = true; }
		}
		// Two more seconds let it finish on the target tile and go idle.
		Game.Run("wait 2");
		Assert.True(throughDoor);
		Assert.Equal(new[] { 53, 64 }, new[] { TileX(carl), TileY(carl) });
		Assert.Equal("Idle", carl.aiTask);

		// an engineer, right click on a damaged life support: it goes and repairs it
		AI julia = Crew()[3];
		julia.changeType("Engineer");
		// Pauses again before selecting the engineer, so the right click finds it in place.
		Game.Run("key Space", MouseOn(julia), "down", "up");
		// Takes 3 HP off the life support tile at 60,65, which gives a repair job.
		Tiles.updateTileHP(60, 65, -3, false, false);
		Game.Run("mouse 60 65", "down right", "up right", "key Space");
		Assert.True(julia.isWorking);
		Assert.Equal(new Vector3(60.5f, 0f, 65.5f) + Ship.transform.position - new Vector3(0f, 0f, 1f), julia.myJobReference);
		// Up to 30 s for the tile to return to full HP.
		WaitUntil(() => Tiles.tiles[60, 65].tileHP == Tiles.tiles[60, 65].tileHPMax, 30);
		Assert.Equal(Tiles.tiles[60, 65].tileHPMax, Tiles.tiles[60, 65].tileHP);
	}

	[Fact]
	public void TheCrewMenuButtonsDoWhatTheySay()
	{
		Game.NewGame("Alice");
		PauseApart();
		AI alice = Crew()[0];
		Menu(alice);
		string menu = Host.Show("Selected menu");
		foreach (string entry in new[] { "Manual", "Assign Work", "Sleep", "Eat", "Drink", "Engineer" }) Assert.Contains(entry, menu);
		// In the stats panel, child 0 shows the name and child 5's child 1 is the water bar.
		Transform stats = Game.Find("CrewStats").transform.GetChild(0);
		Assert.Equal(alice.aiName, stats.GetChild(0).GetComponentInChildren<Text>().text);
		Assert.Equal((float)alice.aiWater / alice.aiWaterMax, stats.GetChild(5).GetChild(1).GetComponent<Image>().fillAmount, 3);
		Game.Run("click MenuWaterBar", "wait 1");   // its tooltip, and the open stats, follow the crew member
		// Water drops by 10 while the menu is open, to show the bar and tooltip follow the live
		// value.
		alice.updateWater(-10);
		Assert.Equal((float)alice.aiWater / alice.aiWaterMax, Game.Find("MenuWaterBar").transform.GetChild(1).GetComponent<Image>().fillAmount, 3);
		Assert.Contains("Water", Host.Show("Tooltip"));
		Assert.Contains(alice.aiWater + " / " + alice.aiWaterMax, Host.Show("Tooltip"));

		Press("SetCrewManual");
		Assert.True(alice.isManual);
		Menu(alice);
		Press("SetCrewAuto");
		Assert.False(alice.isManual);
		Menu(alice);
		Press("CrewButtonEngineer");
		Assert.Equal("Engineer", alice.aiType);
		Menu(alice);
		Press("CrewSleep");
		Assert.Equal("HeadingToBed", alice.aiTask);
		AI carl = Crew()[2];
		Menu(carl);
		Press("CrewDrink");
		Assert.Equal("HeadingToWater", carl.aiTask);
		AI iris = Crew()[1];
		Menu(iris);
		Press("CrewEat");
		Assert.Equal("HeadingToFood", iris.aiTask);
		AI julia = Crew()[3];
		Menu(julia);
		// Killing the selected crew member also empties the selection.
		Press("CrewKill");
		Assert.True(julia.isDead);
		Assert.Empty(Map.selectedCrew);
		Menu(iris);
		Press("AssignWork");
		// Assign Work puts the map into work-selection mode.
		Assert.True(Map.selectingWork);
		Game.Run("key Space");
		// The sleep order given earlier is carried out once the game runs.
		WaitUntil(() => alice.aiTask == "Sleeping", 30);
		Assert.Equal("Sleeping", alice.aiTask);
		Assert.Equal(0, UnityEngine.EngineLoop.exceptionCount);
	}

	[Fact]
	public void TheDeadAreCarriedOutTheAirlockAndTheirBodiesCostMorale()
	{
		Game.NewGame("Alice");
		PauseApart();
		List<AI> crew = Crew();
		AI alice = crew[0], carl = crew[1], iris = crew[2];
		iris.changeType("Engineer");   // no one to carry bodies for now
		crew[3].changeType("Engineer");
		foreach (AI ai in new[] { alice, carl })   // both told to stand where Alice falls
		{
			ai.isManual = true;
			ai.manualMove(alice.transform.position, false);
		}
		// Morale is taken before the death, so the drop caused by the body can be seen.
		int morale = carl.aiMoral;
		alice.aiHealth = 1;
		alice.aiFood = 0;
		Info.reservesFood = 0;   // nothing to eat: hunger takes the last point
		Game.Run("key Space");
		WaitUntil(() => alice.isDead, 25);
		Assert.True(alice.isDead);
		Assert.Equal(0, alice.aiHealth);
		// The body goes on the trash list for someone to carry out.
		Assert.Contains(alice.gameObject, Ship.GetComponent<Structures>().trashList);
		Assert.DoesNotContain(alice.aiName, Host.Show("Crew panel"));
		Game.Run("wait 6");
		Assert.True(carl.aiMoral < morale);

		// Back as untrained, this crew member becomes free to carry the body.
		iris.changeType("Untrained");
		bool carried = false;
		// Up to 60 s until the trash list is empty. carried latches true once this crew member is
		// seen dumping trash while holding the body.
		for (int i = 0; i < 120 && Ship.GetComponent<Structures>().trashList.Count > 0; i++)
		{
			Game.Run("wait 0.5");
			carried |= iris.aiTask == "DumpingTrash" && iris.itemGameobject == alice.gameObject;
		}
		Assert.True(carried);
		Assert.Empty(Ship.GetComponent<Structures>().trashList);
		Game.Run("wait 5");
		Assert.True(alice.transform.position.z - Ship.transform.position.z + 1f > 70f);   // beyond the airlock in the top hull
		Assert.DoesNotContain(alice.aiName, Host.Show("Crew panel"));
	}

	[Fact]
	public void WithAllCrewDeadTheShipIsLost()
	{
		Game.NewGame("Alice");
		Info.reservesFood = 0;
		// Every crew member is at 1 health with no food, and the reserves are empty.
		foreach (AI ai in Crew()) { ai.aiHealth = 1; ai.aiFood = 0; }
		WaitUntil(() => Crew().All(a => a.isDead), 25);
		Assert.All(Crew(), a => Assert.True(a.isDead));
		// Three seconds after the last death the game is over and its screen has been created.
		Game.Run("wait 3");
		Assert.True(Game.Find("Manager").GetComponent<ManagerOptions>().GameOver);
		Assert.NotNull(Game.Find("GameOverScreen(Clone)"));
	}

	[Fact]
	public void RenamedCrewShipAndLetterShowAndAreSavedAndNotesFade()
	{
		Game.NewGame("Alice");
		Game.Build("FloorMarking", 53, 65);
		Game.Build("NavigationConsole", 55, 65);
		PauseApart();
		AI alice = Named("Alice");
		Menu(alice);
		Game.Run("click InputField", "type ButtonRenameCrew Zelda", "key Return");
		Assert.Equal("Zelda", alice.aiName);
		Assert.Contains("Zelda", Host.Show("Crew panel"));
		Assert.DoesNotContain("Alice", Host.Show("Crew panel"));

		Game.Run("click \"Rename ship\"", "click InputField", "type ButtonRenameShip Argo", "key Return");
		// The ship's title shows the new name in capitals.
		Assert.Equal("ARGO", Host.Show("Title ship").Trim());

		// A click on 40,40 clears the selection; a right click on the floor marking then opens its
		// letter field.
		Game.Run("mouse 40 40", "down", "up", "mouse 53 65", "down right", "up right", "click InputField", "type ButtonRenameLetter K", "key Return");
		Assert.Equal("K", Tiles.tiles[53, 65].letterValue);

		Game.Run("key Escape", "wait 1", "click mainMenuSave", "wait 1", "click mainMenuSaveGameSlot2", "wait 1");
		// The ES2 path with a tag names one key inside the SaveData2 file.
		string slot = Host.SaveFolder + "SaveData2?tag=";
		Assert.Equal("ARGO", ES2.Load<string>(slot + "saveShipName"));
		Assert.Contains("Zelda", ES2.LoadArray<CrewInfo>(slot + "playerCrew").Select(c => c.aiName));
		Assert.Equal("K", ES2.Load2DArray<TileInfo>(slot + "playerTiles")[53, 65].letterValue);

		// a course order from the navigation console: the note over a crew member and in the notification panel, then gone
		Game.Run("click mainMenuResume", "wait 1", "mouse 55 65", "down right", "up right");
		Press("NavigationCourseAsteroid");
		// The course note is expected to be entry 76 of the language list.
		string note = Game.Find("Manager").GetComponent<ManagerOptions>().languageList[76];
		Assert.Contains(Crew(), a => a.notificationIcon != null && a.notificationIcon.GetComponentInChildren<Text>().text == note);
		Assert.Contains(note, Host.Show("Notification panel"));
		// Within 12 s the notes over the crew are gone, while the panel's entry stays until the
		// further 60 s have passed.
		Game.Run("key Space", "wait 12");
		Assert.DoesNotContain(Crew(), a => a.notificationIcon != null);
		Game.Run("wait 60");
		Assert.DoesNotContain(note, Host.Show("Notification panel"));
	}

	[Fact]
	public void WorkIsPickedInTheGamesPriorityOrder()
	{
		Game.NewGame("Alice");
		// The start has none of these consoles, so the stations tested here are exactly the ones
		// built below.
		foreach (string console in new[] { "Radar", "Navigation", "Shield", "Targeting" }) Assert.Empty(Tiles.GetComponent<Structures>().allStructuresOfType(console + "Console"));
		Game.Build("ShieldConsole", 55, 65);
		Game.Build("TargetingConsole", 53, 65);
		Game.Build("RadarConsole", 58, 65);
		Game.Build("NavigationConsole", 55, 67);
		Game.Build("ResearchConsole", 54, 67);
		Game.Build("SPlant", 59, 68);
		List<AI> crew = Crew();
		// a role's stations in its order, whatever was built first: targeting before shields, navigation before
		// radar, plants before research
		crew[0].changeType("Military");
		crew[1].changeType("Systems");
		crew[2].changeType("Science");
		// Each role takes the station first in its own order, even when it was built later: the
		// targeting console at 53,65 comes before the shield console at 55,65.
		Assert.Equal(new[] { "TargetingConsole", "NavigationConsole", "SPlant" }, crew.Take(3).Select(a => a.myVocationType));

		// fires come before engineering jobs, and the crew at their stations stay there
		Tiles.updateTileHP(60, 65, -3, false, false);
		Tiles.startFire(53, 67, "Small");
		crew[3].changeType("Engineer");
		// Read right after changeType, so this is the engineer's first pick.
		Assert.Equal("HeadingToFire", crew[3].aiTask);
		Assert.All(crew.Take(3), a => Assert.Equal("HeadingToVocation", a.aiTask));
		// Up to 60 s for the fires to go out, then up to 20 s for the engineer to start the
		// repair.
		WaitUntil(() => Info.fires.Count == 0, 60);
		WaitUntil(() => crew[3].aiTask == "Working", 20);
		Assert.Equal("Working", crew[3].aiTask);
		Assert.Equal(new Vector3(60.5f, 0f, 65.5f) + Ship.transform.position - new Vector3(0f, 0f, 1f), crew[3].myJobReference);

		// untrained, it cleans a dirty floor; with nothing left to do it walks about
		Tiles.tiles[53, 66].dirtValue = 10;
		Tiles.increaseDirtValue(53, 66);   // past clean: a cleaning job
		crew[1].changeType("Untrained");
		Assert.Equal("HeadingToDirt", crew[1].aiTask);
		// After cleaning, 20 s of half-second steps record the furthest it gets from where it
		// cleaned; more than half a unit shows it walking about.
		WaitUntil(() => Tiles.tiles[53, 66].dirtValue == 0, 20);
		Vector3 cleaned = crew[1].transform.position;
		float walked = 0f;
		for (int i = 0; i < 40; i++) { Game.Run("wait 0.5"); walked = Mathf.Max(walked, Vector3.Distance(cleaned, crew[1].transform.position)); }
		Assert.True(walked > 0.5f);
	}

	[Fact]
	public void NeedsSendTheCrewOnlyOnceBelowTheirThresholds()
	{
		Game.NewGame("Alice");
		Game.Build("HealthPad", 54, 64);
		Game.Build("ResearchConsole", 58, 65);
		List<AI> crew = Crew();
		AI hungry = crew[0], thirsty = crew[1], hurt = crew[2], working = crew[3];
		working.changeType("Science");
		hungry.aiFood = 8;     // falls 1 a heartbeat (20 s): 7, then 6
		thirsty.aiWater = 8;   // falls 2 a heartbeat: 6
		hurt.aiHealth = (int)(hurt.aiHealthMax * 0.8f) - 2;   // under 80 %: an idle crew member goes to heal
		working.aiHealth = working.aiHealthMax / 2;            // half health at work is no reason to leave it
		bool ate = false, drank = false, healed = false;
		// Up to 50 s in 0.2 s steps. Each need is checked the first time its task appears, so food
		// and water at 8 must have fallen to 6 or below by then.
		for (int i = 0; i < 250 && !(ate && drank && healed); i++)
		{
			Game.Run("wait 0.2");
			if (hungry.aiTask == "HeadingToFood" && !ate) { Assert.True(hungry.aiFood <= 6); ate = true; }
			if (thirsty.aiTask == "HeadingToWater" && !drank) { Assert.True(thirsty.aiWater <= 6); drank = true; }
			healed |= hurt.aiTask == "HeadingToHealthPad" || hurt.aiTask == "Healing";
			// Throughout the loop, the crew member at half health keeps working.
			Assert.NotEqual("HeadingToHealthPad", working.aiTask);
		}
		Assert.True(ate && drank && healed);
		working.aiHealth = (int)(working.aiHealthMax * 0.3f) - 1;   // under 30 %: it goes whatever it does
		WaitUntil(() => working.aiTask == "HeadingToHealthPad" || working.aiTask == "Healing", 8);
		Assert.Contains(working.aiTask, new[] { "HeadingToHealthPad", "Healing" });
	}

	[Fact]
	public void ExperienceRaisesTheRolesSkillUntilEverySkillIsAtItsTop()
	{
		Game.NewGame("Alice");
		Game.Build("TargetingConsole", 53, 65);
		AI alice = Crew()[0];
		alice.changeType("Military");
		// Up to 20 s to reach the targeting console.
		WaitUntil(() => alice.aiTask == "WorkingVocation", 20);
		int combat = alice.aiSkillCombat, endurance = alice.aiSkillEndurance, start = alice.aiExperience;
		Game.Run("wait 6");
		Assert.True(alice.aiExperience > start);   // a point a work tick
		Assert.Equal(alice.aiSkillCombat, Info.shipAccuracy);

		// Experience at its maximum gives a level-up within 4 s.
		alice.aiExperience = alice.aiExperienceMax;
		Game.Run("wait 4");
		Assert.Equal(combat + 1, alice.aiSkillCombat);   // one level up the combat table (1, 2, 3, 4)
		Assert.Equal(endurance, alice.aiSkillEndurance);
		// Experience starts again near zero; up to 2 allows for work ticks since the level-up.
		Assert.InRange(alice.aiExperience, 0, 2);
		Game.Run("wait 4");
		// Ship accuracy follows the raised combat skill.
		Assert.Equal(alice.aiSkillCombat, Info.shipAccuracy);

		// every skill Military can raise at its top: the last level-up leaves nothing more to gain
		alice.aiSkillCombat = 4; alice.aiSkillEndurance = 20; alice.aiSkillAgility = 1.1f;
		alice.aiExperience = alice.aiExperienceMax;
		Game.Run("wait 4");
		// With nothing left to gain, the experience maximum is set to 0.
		Assert.Equal(0, alice.aiExperienceMax);
		// Endurance 20 gives a health maximum of 20 + 20 = 40.
		Assert.Equal(20 + 20, alice.aiHealthMax);
		// Top speed matches the 1.1 agility set above.
		Assert.Equal(1.1f, alice.GetComponent<Pathfinding.RVO.RVOController>().maxSpeed, 3);
		Game.Run("wait 6");
		// Further work adds no experience.
		Assert.Equal(0, alice.aiExperience);
	}
}
