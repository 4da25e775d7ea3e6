/*
 * On Awake, chooses the next scene and the scene to return to, records both in GameRunningData,
 * and starts LoadingTipsManager's asynchronous load. Tutorial progress 1 leads from the battle
 * scene to the story scene. Otherwise the menu becomes the last scene, and the story scene is
 * chosen only when isFromMenuToPlot is set.
 */
using UnityEngine;

public class LoadingScene : MonoBehaviour
{
	#region property

	public string StoryScene;
	public string BattleScene;
	public string MenuScene;
	private string lastSceneName = string.Empty;
	private string curSelectSceneName = string.Empty;

	#endregion

	#region unity interface

	void Awake()
	{
		LoadingTipsManager.singleton.DisplayTips();
		GameRunningData.m_pIns.curUsingScene = "Loading";

		//根据不同的场景 进行加载
		if(GameRunningData.m_pIns.userInfo.tutorialProgress == 1)
		{
			lastSceneName = BattleScene;
			curSelectSceneName = StoryScene;
		}
		else
		{
			lastSceneName = MenuScene;
			if(GameRunningData.m_pIns.isFromMenuToPlot) 
			{
				// The flag is cleared as it is used, so it sends the player to the story scene
				// just once.
				GameRunningData.m_pIns.isFromMenuToPlot = false;
				curSelectSceneName = StoryScene;
			}
			else
			{
				curSelectSceneName = BattleScene;
			}
		}

		//告诉管理设置请求加载的场景
		GameRunningData.m_pIns.currentScene = curSelectSceneName;
		GameRunningData.m_pIns.lastSceen = lastSceneName;
		
		LoadingTipsManager.singleton.StartLoadingNextScene(curSelectSceneName);
		LoadingTipsManager.singleton.DoesGoNextScene();
	}
	
	#endregion
}
