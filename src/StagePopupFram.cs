/*
 * Fills the stage popup that opens when an entry is clicked. GetStageInfo loads a chapter's
 * preload configs into GameRunningData. Init then looks the chosen stage up there and writes its
 * names, description and rewards, using entryIndex and gameMode from StageEntryLogic, so both must
 * be set before Init runs.
 */
using System;
using UnityEngine;

public class StagePopupFram : MonoBehaviour
{
    public 	static StagePopupFram	 m_pIns;

	/// <summary>
	/// chapter and stage stay -1 until GetStageInfo and Init set them.
	/// </summary>
	[HideInInspector]
	public int						 chapter = -1;
	[HideInInspector]
	public int						 stage = -1;
    
    public GameObject obj_SubStageMenuPar;

    public SpriteText stage_Describe;
    public SpriteText stage_MonsterLevel;
    public SpriteText stage_Name;
	public SpriteText stage_Name1;
    public SpriteText stage_Exp;
    public SpriteText stage_Coin;
    public SpriteText stage_Gem;

    void Awake()
    {
        m_pIns = this;
    }

    public void GetStageInfo(int _chapter)
    {
        XMLInfo info = new XMLInfo(_chapter);
        GameRunningData.m_pIns.stage_LocalInfoDic = info.GetPreLoadConfig();
        chapter = _chapter;
    }

    private PreLoadConfig config;
	public void Init(int _stage)
	{
	    stage = _stage;
		config = null;
		// An unknown stage leaves config null and returns before the popup is shown, although
		// stage has already been updated.
		if (GameRunningData.m_pIns.stage_LocalInfoDic.ContainsKey(_stage))
		{
			config = GameRunningData.m_pIns.stage_LocalInfoDic[_stage];
		}
		else
		{
			return;
		}
		if (obj_SubStageMenuPar != null)
		{
			obj_SubStageMenuPar.SetActive(true);
		}
		// Both text tables are indexed with the entry and mode numbers, so those numbers must be
		// in range.
		stage_Name.Text = GlobalText_StandAlone.EntryName[StageEntryLogic.instance.entryIndex];
		stage_Name1.Text = GlobalText_StandAlone.modeName[StageEntryLogic.instance.gameMode];
	    var t = GlobalText_StandAlone.Text_StageDescribe[StageEntryLogic.instance.gameMode];
        var gameMode = (CLEAR_MODE)StageEntryLogic.instance.gameMode;
        
        // Every "X" in the description becomes the mode's number. Boss text has none.
        switch (gameMode)
        {
            case CLEAR_MODE.Slaugther:
		        // Example: with killNum 30, every X in the text reads 30.
		        t = t.Replace("X", string.Empty + config.mode.killNum);
                break;
            case CLEAR_MODE.TimeLimit:
                t = t.Replace("X", string.Empty + config.mode.TimeLimit);
                break;
            case CLEAR_MODE.Defence:
                t = t.Replace("X", string.Empty + config.mode.DefenceTime);
                break;
            case CLEAR_MODE.BossMode:
                break;
        }
        StageEntryLogic.instance.Icon_Entry[StageEntryLogic.instance.entryIndex].SetActive(true);

        stage_Describe.Text = t;
        // The gold reward takes no stage argument, and the gem reward depends only on the mode.
        stage_Coin.Text = GameConstant_StandAlone.GetStageRewardGoldNum().ToString();
        stage_Gem.Text = GameConstant_StandAlone.GetStagenRewardGemNum((CLEAR_MODE)StageEntryLogic.instance.gameMode).ToString();
    
	}
}
