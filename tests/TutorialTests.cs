using System;
using System.IO;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	static GameRun EnterMenuAt(Action<GameRunningData> setup)
	{
		GameRun game = new GameRun();
		ProfileManager.GetSingleton().GetUserData();
		setup(GameRunningData.m_pIns);
		ProfileManager.GetSingleton().SaveAll();
		return game.EnterMenu();
	}

	static string Filter(string s)
	{
		var sb = new System.Text.StringBuilder();
		foreach (string l in s.Split('\n'))
			if (l.StartsWith("scene") || l.StartsWith("buttons") || l.Contains("text_Content") || l.Contains("Player_GoldCoins") || l.Contains("Player_Gems")) sb.AppendLine(l);
		return sb.ToString();
	}

	[Fact]
	public void Explore()
	{
		var log = new System.Text.StringBuilder();
		using (GameRun game = EnterMenuAt(d => { d.userInfo.stageProgress = int.Parse(Environment.GetEnvironmentVariable("SP") ?? "2"); d.userInfo.tutorialProgress = int.Parse(Environment.GetEnvironmentVariable("TP") ?? "6"); d.userInfo.gold = int.Parse(Environment.GetEnvironmentVariable("GOLD") ?? "1000"); d.userInfo.gem = int.Parse(Environment.GetEnvironmentVariable("GEM") ?? "0"); d.userInfo.chapterProgress = int.Parse(Environment.GetEnvironmentVariable("CP") ?? "1"); if (d.userInfo.tutorialProgress < 0) d.tutorial.SetAllTutorialOver(); }))
		{
			Action<string> dump = (label) => { log.AppendLine("== " + label + " progress=" + GameRunningData.m_pIns.userInfo.tutorialProgress + " bright=" + (UIMenu_Tutorial.singleton.GetBrightObject() == null ? "-" : UIMenu_Tutorial.singleton.GetBrightObject().name)); log.Append(Filter(game.Screen())); };
			dump("menu");
			foreach (string step in (Environment.GetEnvironmentVariable("STEPS") ?? "").Split(';'))
			{
				if (step.Length == 0) continue;
				game.Do(step.Split('|'));
				dump(step);
			}
			log.AppendLine("FULL:\n" + game.Screen()); if (UIMenu_Tutorial.singleton.GetBrightObject() != null) foreach (UIButton b in UIMenu_Tutorial.singleton.GetBrightObject().GetComponentsInChildren<UIButton>(true)) log.AppendLine("BRIGHTBTN " + b.name + " " + b.methodToInvoke + " " + b.methodWithParam); log.AppendLine("weapons " + string.Join(",", GameRunningData.m_pIns.package.weapons.Keys) + " equips " + string.Join(",", GameRunningData.m_pIns.package.currentEquips)); log.AppendLine("EXC: " + string.Join("\n", EngineLoop.Exceptions));
		}
		File.WriteAllText("/tmp/h10x/explore.txt", log.ToString());
	}
}
