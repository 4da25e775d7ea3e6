/*
 * Developer panel, drawn with immediate-mode GUI, that uploads lottery, stage and level-up
 * experience settings to the server through C2SManager. Each button makes its upload calls in the
 * frame it is clicked. Every call gets localServer unchanged. Stages come either from the range
 * typed into the two text fields or from the fixed list in StageInfo2Xml.
 */
using UnityEngine;
using System.Xml.Serialization;

public class DataTools : MonoBehaviour
{
	public bool localServer = false;
	public string minstageNum = "开始关卡";
	public string maxstageNum = "结束关卡";

	void OnGUI()
	{
		if(GUI.Button(new Rect(30, 30, 100, 50), "导入扭蛋配置"))
		{
			C2SManager.m_pIns.lottery2DB(1, localServer);
			C2SManager.m_pIns.lottery2DB(2, localServer);
			C2SManager.m_pIns.lottery2DB(3, localServer);
			C2SManager.m_pIns.lottery2DB(4, localServer);
		}
		minstageNum = GUI.TextField(new Rect(230, 20, 100, 30), minstageNum);
		maxstageNum = GUI.TextField(new Rect(230, 60, 100, 30), maxstageNum);

		if(GUI.Button(new Rect(330, 30, 100, 50), "导入关卡配置"))
		{
			// Both fields start with non-numeric text, which int.Parse rejects with an exception,
			// so both must hold integers before this button is pressed.
			int iMinStageNum = int.Parse(minstageNum);
			int iMaxStageNum = int.Parse(maxstageNum);
			// The range includes both ends; if the first number is larger than the second, nothing
			// is sent.
			for (int i = iMinStageNum; i <= iMaxStageNum; i++)
			{
				C2SManager.m_pIns.StageToDB(GameConstant.GetChapterByStage(i), i, localServer);
			}
		}
		
		if(GUI.Button(new Rect(0, 300, 100, 50), "导入升级经验"))
		{
			C2SManager.m_pIns.NeedExp2DB(localServer);
		}
		
		if(GUI.Button(new Rect(150, 300, 150, 50), "关卡配置一键导入"))
		{
			StageInfo2Xml();
		}
	}

	private void StageInfo2Xml()
	{
		// The fixed set is stages 0 to 105, then 1011–1013, 1021–1023 and so on up to 1071–1073
		// (21 stages), then 2001–2003 and 3001–3003.
		for(int i = 0; i <= 105; i ++)
		{
			C2SManager.m_pIns.StageToDB(GameConstant.GetChapterByStage(i), i, localServer);
		}
		for (int i = 1010; i <= 1070; i+=10)
		{
			for(int j = 1; j <= 3; j++)
			{
				C2SManager.m_pIns.StageToDB(GameConstant.GetChapterByStage(i + j), i + j, localServer);
			}
		}
		for (int i = 2001; i <= 2003; i++)
		{
			C2SManager.m_pIns.StageToDB(GameConstant.GetChapterByStage(i), i, localServer);
		}
		for (int i = 3001; i <= 3003; i++)
		{
			C2SManager.m_pIns.StageToDB(GameConstant.GetChapterByStage(i), i, localServer);
		}
	}

}
