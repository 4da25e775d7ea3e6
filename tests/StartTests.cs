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
}
