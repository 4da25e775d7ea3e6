/*
 * Starts the game at its first scene and checks the logo screen; bad script commands print their
 * usage text and the script still reaches the menu.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstSceneShowsTheLogoScreenWithItsStartButton()
	{
		using (GameRun game = new GameRun())
		{
			string screen = game.Screen();
			Assert.Contains("scene: Preload", screen);
			Assert.Contains("StartButton", screen);
			Assert.NotNull(GameRunningData.m_pIns);
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void ABadNumberPrintsTheUsageAndTheGameGoesOn()
	{
		using (GameRun game = new GameRun())
		{
			// "touch 1touch 2" has no Y number, and "wait x" has a non-numeric time; both print
			// usage lines, and the later commands still run.
			game.Do("touch 1touch 2", "wait x", "tap StartButton", "wait 3");
			Assert.Contains("usage: touch X Y", game.Output.ToString());
			Assert.Contains("usage: wait SECONDS", game.Output.ToString());
			Assert.Contains("scene: NewMenu", game.Screen());
		}
	}
}
