// Test helper: a fresh start of the program, as the start (example/) runs it, with no saves left from other tests.
using System.IO;
using UnityEngine;

public static class Game
{
	public static void Fresh()
	{
		if (Directory.Exists(Host.SaveFolder)) Directory.Delete(Host.SaveFolder, true);
		Host.Start();
	}
	public static string Run(params string[] lines)
	{
		string shown = "";
		foreach (string l in lines) shown += Host.Run(l);
		return shown;
	}
}
