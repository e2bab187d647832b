using System.IO;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartsAtTheMainMenuWithDefaultSettings()
	{
		Game.Fresh();
		string left = Host.Show("Main menu left");
		Assert.Contains("New", left);
		Assert.Contains("Quit", left);
		Assert.True(File.Exists(Host.SaveFolder + "GameSettings"));
		Assert.True(File.Exists(Host.SaveFolder + "GameControls"));
	}

	[Fact]
	public void NewGameBringsTheNamedCrewOnBoard()
	{
		Game.NewGame("Alice");
		Assert.Contains("Alice", Host.Show("Crew panel"));
		Assert.Equal(0, UnityEngine.EngineLoop.exceptionCount);
	}
}
