/*
 * The "Loading" scene between the menu and a stage: LoadingScene shows the tips and sends the
 * player on to the story plot (a stage's first clear with a plot, or the tutorial's first battle)
 * or to the battle, through LoadingTipsManager. The legacy title menu reaches the same scene name
 * with GameRunningData.NextScene set; then the scene holds the legacy loader instead.
 */
using UnityEngine;
using static SceneKit;

public static partial class Scenes
{
	[Scene("Loading")]
	static void Loading()
	{
		MainCamera();
		if (!string.IsNullOrEmpty(GameRunningData.m_pIns.NextScene))
		{
			LegacyLoading();
			return;
		}
		LoadingScene loading = Obj("LoadingScene").AddComponent<LoadingScene>();
		loading.StoryScene = StoryPlotSceneName;
		loading.BattleScene = "Battle";
		loading.MenuScene = GameConstant_StandAlone.MenuSceneName;
		Text("LoadingText", loading.transform, "Loading...");
	}
}
