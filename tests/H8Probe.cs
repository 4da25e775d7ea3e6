using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class H8Probe
{
	readonly ITestOutputHelper o; public H8Probe(ITestOutputHelper x) { o = x; }
	[Fact]
	public void Probe()
	{
		using (GameRun game = new GameRun())
		{
			game.EnterMenuPastTutorial(data => { ProfileManager.GetSingleton().SetString("TodayFirstLoginTime", DateTime.Now.ToString()); data.userInfo.gem = 1000; });
			game.Do("tap Button_ConfirmReward");
			game.Do("tap Button_Lottery_Dark", "wait 1", "tap Button_PoolLeft", "wait 1", "tap Button_GemDrawTen", "wait 1", "tap Button_ConfirmDraw", "wait 3");
			o.WriteLine("COUNT " + GashaponManager.singleton.lotteryWeaponsList.Count + " " + UIMenu_Gashapon.singleton.curUIState);
			game.Do("tap Button_OpenBox", "wait 3");
			o.WriteLine("COUNT " + GashaponManager.singleton.lotteryWeaponsList.Count + " " + UIMenu_Gashapon.singleton.curUIState);
			o.WriteLine(game.Screen());
			game.Do("tap Button_GemDrawTen", "wait 1");
			o.WriteLine(game.Screen());
			game.Do("tap Button_ConfirmDraw", "wait 3");
			o.WriteLine(game.Screen());
			foreach (var e in EngineLoop.Exceptions) o.WriteLine(e.ToString());
			o.WriteLine("OUT " + game.Output);
		}
	}
}
