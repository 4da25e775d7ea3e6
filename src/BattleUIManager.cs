/*
 * Shows and hides the battle HUD, drives the tutorial highlight groups held in m_TeachGroup, and
 * toggles game speed between 1x and 2x. The tutorial steps address fixed slots 5, 6 and 7, so
 * m_TeachGroup needs at least eight entries. The speed toggle keeps Time.timeScale,
 * GameRunningData.m_pIns.GameSpeed and the two speed buttons in step with each other. The Start,
 * Update, ProgressLogic, FreshUI and application focus and pause methods have empty bodies.
 */
using UnityEngine;

public class BattleUIManager : MonoBehaviour {

    public GameObject GameUIController;
    public GameObject TutorialManager;

    public GameObject GameGroupRoot;
	public GameObject m_HPMP;
	public GameObject m_UI;
	public GameObject m_Manager;
	public GameObject m_PauseButton;
	public GameObject SkillGroup;
	public GameObject m_PauseUI;
    public GameObject[] m_TeachGroup;

    public GameObject GameSpeedCover;
    public GameObject m_GameSpeed_01;
    public GameObject m_GameSpeed_02;

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Puts the speed buttons in the 1x state (m_GameSpeed_01 shown, 02 hidden) and hides
    /// GameSpeedCover, without touching Time.timeScale or GameSpeed.
    /// </summary>
    void ShowBattleUI()
    {
		GameGroupRoot.SetActiveRecursively(true);
		m_HPMP.SetActiveRecursively(true);
		m_UI.SetActiveRecursively(true);
		m_PauseButton.active = (true);
		SkillGroup.SetActiveRecursively(true);
        m_GameSpeed_01.active = (true);
		m_GameSpeed_02.active = (false);
        GameSpeedCover.active = (false);
    }

    /// <summary>
    /// Also hides m_PauseUI, which ShowBattleUI never re-enables; the speed buttons and cover are
    /// left as they are.
    /// </summary>
    void HideBattleUI()
    {
        GameGroupRoot.SetActiveRecursively(false);
		m_HPMP.SetActiveRecursively(false);
		m_UI.SetActiveRecursively(false);
		m_PauseButton.active = (false);
		SkillGroup.SetActiveRecursively(false);
        m_PauseUI.SetActiveRecursively(false);
    }

    /// <summary>
    /// Hides every assigned teach group and skips null slots, so the array may have gaps.
    /// </summary>
    void Tutorial_Battle()
    {
        for (int i = 0; i < m_TeachGroup.Length; ++i)
        {
            if (m_TeachGroup[i] != null)
            {
                m_TeachGroup[i].SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// The index is fixed, so slot 6 must be assigned; the same holds for slots 5 and 7 in the next
    /// two methods.
    /// </summary>
    void Tutorial_Battle_ShowHPMP()
    {
        m_TeachGroup[6].SetActiveRecursively(true);
    }

    void Tutorial_Battle_ShowPauseButton()
    {
        m_TeachGroup[5].SetActiveRecursively(true);
    }

    void Tutorial_Battle_ShowGameSpeedButton()
    {
        m_TeachGroup[7].SetActiveRecursively(true);
    }

    void Tutorial_Battle_TouchScreen()
    {
        // Like Tutorial_Battle, the loop skips null entries.
        for (int i = 0; i < m_TeachGroup.Length; ++i)
        {
            if (m_TeachGroup[i] != null)
            {
                m_TeachGroup[i].SetActiveRecursively(true);
            }
        }
        // After everything is shown, slots 5, 6 and 7 are turned back off, so this step shows
        // every group except the pause, HP/MP and speed highlights.
        m_TeachGroup[5].SetActiveRecursively(false);
        m_TeachGroup[6].SetActiveRecursively(false);
        m_TeachGroup[7].SetActiveRecursively(false);
    }

    /// <summary>
    /// 战斗领取进度
    /// </summary>
    void ProgressLogic()
    {
        
    }

    /// <summary>
    /// 刷新UI
    /// </summary>
    void FreshUI()
    {
    }

	// Update is called once per frame
	void Update () {
	}
    
    void TechEnemyBattleHideUI () {
        // This loop has no null check, so every entry must be assigned here; afterwards only slot
        // 5 stays visible.
        for (int i = 0; i < m_TeachGroup.Length; ++i)
        {
            m_TeachGroup[i].SetActiveRecursively(false);
        }
        m_TeachGroup[5].SetActiveRecursively(true);
        // SendMessage only reaches a component on GameUIController that has a method with this
        // exact name.
        GameUIController.SendMessage("HideMonsterProgress");
    }
    
    void Invoke_GameSpeed () {
        // A press while loading is ignored completely, including the sound.
        if (GameRunningData.m_pIns.gLoading)
            return;

		SoundController.m_pIns.PlaySoundByName("Select");

        // Exact float comparison: 1 goes to 2 and 2 goes back to 1, while any other stored speed
        // only plays the sound.
        if (GameRunningData.m_pIns.GameSpeed == 1.0f) {
            Time.timeScale = 2.0f;
            GameRunningData.m_pIns.GameSpeed = 2.0f;
            m_GameSpeed_01.active = (false);
            m_GameSpeed_02.active = (true);
        }else if(GameRunningData.m_pIns.GameSpeed == 2.0f){
            Time.timeScale = 1.0f;
            GameRunningData.m_pIns.GameSpeed = 1.0f;
            m_GameSpeed_01.active = (true);
            m_GameSpeed_02.active = (false);
        }
    }

    /// <summary>
    /// 游戏退出到后台
    /// </summary>
    void OnApplicationFocus(bool focus)
    {

    }

    /// <summary>
    /// 游戏暂停
    /// </summary>
    void OnApplicationPause(bool pause)
    {

    }
}
