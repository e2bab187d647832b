// Test helper: a fresh start of the program, as the start (example/) runs it, with no saves left from other tests.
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
}
