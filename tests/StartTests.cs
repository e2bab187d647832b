using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartsAtTheMainMenu()
	{
		Game.Fresh();
		Game.Run("wait 2");
		string left = Host.Show("Main menu left");
		Assert.Contains("New", left);
		Assert.True(File.Exists(Host.SaveFolder + "GameSettings"));
	}
}
