/*
 * Chooses which story dialog the plot scene opens at start. A debug chapter set in the inspector
 * takes priority. Otherwise a pending plot from GameRunningData plays once, and tutorial progress
 * 1 starts a fixed chapter and posts tutorial node 2 through C2SManager.
 */
using UnityEngine;

public class StoryPlotSceneLogic : MonoBehaviour {
    public static StoryPlotSceneLogic singleton;

    void Awake()
    {
        singleton = this;
    }

    public GameObject obj_Loading;
    public string DebugChapterName;
    public int DebugChapterNode = 0;

	// Use this for initialization
	void Start () {
        // A name of one character or less counts as unset.
        if (DebugChapterName.Length > 1)
        {
            PlotDialogManager.singleton.InitCurDialogInfo(DebugChapterName, DebugChapterNode);
            return;
        }

        //一般情况下执行这段代码
        if (GameRunningData.m_pIns.isNeedStoryPlot)
        {
            PlotDialogManager.singleton.InitCurDialogInfo(GameRunningData.m_pIns.storyPlotID, GameRunningData.m_pIns.storyPlotIndex);
            // Clearing the flag keeps the plot from replaying on the next load.
            GameRunningData.m_pIns.isNeedStoryPlot = false;
        }
        


        // Runs after the pending-plot step, so at tutorial progress 1 this chapter is the one set
        // last.
        if (GameRunningData.m_pIns.userInfo.tutorialProgress == 1)
        {
            PlotDialogManager.singleton.InitCurDialogInfo("StartChapter_StoryA", 12);
            C2SManager.m_pIns.PostTeachingNode(2, new EventResult(UploadTutorialNodeSuccess), null);
        }
	}

   void UploadTutorialNodeSuccess(params string[] str)
   {
       PlayerPrefs.SetString("UserName", GameRunningData.m_pIns.userInfo.userName);
   }
}
