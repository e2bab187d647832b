// The start: brings the game up at its main menu, then runs the commands on standard input, one a line,
// until the end of the input or "quit" (see Host.cs and the README).
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Host.Start();
		string line;
		while (!EngineLoop.quitRequested && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "" || line.TrimStart().StartsWith("#")) continue;
			try { Console.Write(Host.Run(line)); }
			catch (ArgumentException e) { Console.WriteLine("? " + e.Message); }
		}
		return 0;
	}
}
