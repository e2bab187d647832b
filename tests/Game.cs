// Test helper: a fresh start of the program, as the start (example/) runs it, with no saves left from other tests.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Game
{
	public static void Fresh()
	{
		if (Directory.Exists(Host.SaveFolder)) Directory.Delete(Host.SaveFolder, true);
		Host.Start();
		Run("wait 2");
	}

	/// <summary>From the main menu into a new game, as a player starts one: the first crew member named.</summary>
	public static void NewGame(string firstCrewName = "Alice")
	{
		Fresh();
		Run("click mainMenuNew", "wait 1", "type mainMenuCrewSetup1 " + firstCrewName, "click mainMenuCreateNewGame", "wait 5");
	}

	public static string Run(params string[] lines)
	{
		string shown = "";
		foreach (string l in lines) shown += Host.Run(l);
		return shown;
	}

	public static GameObject Find(string name) { return Host.Find(name); }

	/// <summary>A tile or structure the Default ship lacks, planned as MouseTile.placeStructure plans it (each part holding
	/// the part list, the origin first) and finished at once through ManagerJobs.completeJob, the step the engineers'
	/// building ends in, as Default builds the starting ship.</summary>
	public static void Build(string type, int x, int y, params int[] partOffsets)
	{
		GameObject ship = Find("TileMap");
		Tiles tiles = ship.GetComponent<Tiles>();
		List<Vector3> parts = new List<Vector3> { new Vector3(x, y, 0) };
		for (int i = 0; i < partOffsets.Length; i += 2) parts.Add(new Vector3(x + partOffsets[i], y + partOffsets[i + 1], 0));
		foreach (Vector3 p in parts)
		{
			if (type != "Hull" && type != "Floor") tiles.tiles[(int)p.x, (int)p.y].structureParts = new List<Vector3>(parts);
			tiles.tiles[(int)p.x, (int)p.y].toBecome = type;
		}
		Find("Manager").GetComponent<ManagerJobs>().completeJob(x, y, ship, false, false);
	}
}
