/*
 * A fresh start shows New and Quit on the main menu and leaves settings and controls files in the
 * save folder.
 */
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
}
