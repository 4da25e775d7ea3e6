/*
 * Drives the stage-entry buttons on the map. Awake maps each clear mode to its picture and hides
 * the pictures, icons and gift panels. Start then shows one entry per configured stage, binds its
 * click to Invoke_EnteryStage with the stage id, and places the mode picture on it. A click leads
 * through GoToBattle, which sets the entryIndex and gameMode that StagePopupFram.Init reads next.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageEntryLogic : MonoBehaviour
{
	public UIButton[] FightEntry;
	public GameObject[] FightEnterPar;
	public Animation anim_Stage;
	public List<GameObject> pic_Modes;
	private Dictionary<CLEAR_MODE, GameObject> modes;

    public List<GameObject> Icon_Entry;

	public GameObject icon_giftEntery;
	public GameObject map_NewGiftPanel;
	public GameObject map_OverFlowPanel;

	public int m_stage;
	public int m_chapter;

	public int entryIndex;
	public int gameMode;

    public static StageEntryLogic instance = null;

    void Start()
    {
        // Exactly six entries are hidden here, so FightEnterPar needs at least six; each stage
        // config turns its own entry back on below.
        for (int i = 0; i < 6; i++)
        {
            FightEnterPar[i].SetActive(false);
        }
        foreach (StageConfig stageConfig in GameRunningData.m_pIns.stageConfigs)
        {
            CurStageInfo(stageConfig.stageId, stageConfig.enteryIndex, stageConfig.gameMode);
        }
    }

    void Awake()
    {
        instance = this;
        modes = new Dictionary<CLEAR_MODE, GameObject>();
        foreach (GameObject g in pic_Modes)
        {
            g.SetActive(false);
        }
        foreach (GameObject g in Icon_Entry)
        {
            g.SetActive(false);
        }
        // pic_Modes must hold the four pictures in this mode order, and CurStageInfo throws on a
        // mode that is missing here.
        modes.Add(CLEAR_MODE.BossMode, pic_Modes[0]);
        modes.Add(CLEAR_MODE.Defence, pic_Modes[1]);
        modes.Add(CLEAR_MODE.Slaugther, pic_Modes[2]);
        modes.Add(CLEAR_MODE.TimeLimit, pic_Modes[3]);

        icon_giftEntery.SetActive(false);
        map_NewGiftPanel.SetActive(false);
        map_OverFlowPanel.SetActive(false);
    }

    void CurStageInfo(int _id,int _enteryIndex,int gameMode)
    {
        FightEnterPar[_enteryIndex].SetActive(true);
        // The id travels as text inside this string and comes back as the argument of
        // Invoke_EnteryStage.
        FightEntry[_enteryIndex].methodWithParam = "Invoke_EnteryStage(" + _id + ")";
		
        // There is one picture object per mode, so when two stages share a mode, the picture ends
        // up on the later stage's button.
        modes[(CLEAR_MODE)gameMode].transform.parent = FightEntry[_enteryIndex].transform;
        modes[(CLEAR_MODE)gameMode].transform.localPosition = new Vector3(0, 0, -1);
        modes[(CLEAR_MODE)gameMode].SetActive(true);
    }

	public void GiftEnteryIndex()
	{
		if (GameRunningData.m_pIns.userInfo.Days <= 1)
		{
			return;
		}
		// The button at the saved index opens the gift panel instead of a stage.
		int index = ProfileManager.GetSingleton().GetInt("giftEnteryIndex");
		FightEnterPar[index].SetActive(true);
		FightEntry[index].methodToInvoke = "Invoke_OpenGiftPanel";
		icon_giftEntery.transform.parent = FightEntry[index].transform;
		icon_giftEntery.transform.transform.localPosition = new Vector3(0, 0, -1);
		icon_giftEntery.SetActive(true);
	}

    public void Invoke_EnteryStage(string id)
    {
        SoundController.m_pIns.PlaySoundByName("CloseDoor");
        // int.Parse throws on text that is not a whole number.
        int stageId = int.Parse(id);
        GoToBattle(stageId);
    }

    void GoToBattle(int _id)
    {
        m_chapter = GameConstant_StandAlone.GetCurrentSelectChapter(_id);
        // The chapter's stage data loads first because StagePopupFram.Init looks the stage up in
        // it.
        StagePopupFram.m_pIns.GetStageInfo(m_chapter);

        m_stage = _id;

        // A stage whose entry and mode are not configured yet gets them with the rest of its level.
        foreach (KeyValuePair<int, List<int>> level in GameRunningData.m_pIns.StageLevelConfig)
        {
            if (level.Value.Contains(_id) && !GameRunningData.m_pIns.stageConfigs.Exists(c => c.stageId == _id))
                GameConstant_StandAlone.ConfigStageinfo(level.Key);
        }
        // If several configs share the id, the last one wins; if none does, entryIndex and
        // gameMode keep their previous values.
        for (int i = 0, t = GameRunningData.m_pIns.stageConfigs.Count; i < t; i++)
        {
            if (GameRunningData.m_pIns.stageConfigs[i].stageId == _id)
            {
                entryIndex = GameRunningData.m_pIns.stageConfigs[i].enteryIndex;
                gameMode = GameRunningData.m_pIns.stageConfigs[i].gameMode;
            }
        }
        // Hiding every icon here leaves only the one that StagePopupFram.Init turns on.
        foreach (GameObject g in Icon_Entry)
        {
            g.SetActive(false);
        }
        StagePopupFram.m_pIns.Init(_id);
        // The back key is ignored until the stage clip has played; after that it leads to the main
        // menu.
        State_ViewPanel.instance.AnimPlayState(Context.State_ManiMenu, anim_Stage.clip.length);
        Tutorial_MenuManager.instance.ZeroStage_ThirdPlot();
    }

	void Invoke_OpenGiftPanel()
	{
		SoundController.m_pIns.PlaySoundByName("Select");
		// A value of 1 shows the overflow panel in place of the gift panel.
		if (GameRunningData.m_pIns.userInfo.isBugNewGift == 1)
		{
			map_OverFlowPanel.SetActive(true);
			return;
		}
		map_NewGiftPanel.SetActive(true);
	}

	public void Invoke_PanelClose()
	{
		SoundController.m_pIns.PlaySoundByName("Back");
		map_NewGiftPanel.SetActive(false);
		map_OverFlowPanel.SetActive(false);
		GameRunningData.m_pIns.userInfo.isPassGame = 0;
		ProfileManager.GetSingleton().SaveUserInfo();
	}

    /// <summary>
    /// Returns the button of the first active entry, or null when no entry is active.
    /// </summary>
    public GameObject GetActiveFightEntry()
    {
        for (int i = 0; i < FightEnterPar.Length; i++)
        {
            if (FightEnterPar[i].activeSelf)
            {
                return FightEntry[i].gameObject;
            }
        }
        return null;
    }
}
