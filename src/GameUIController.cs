/*
 * Coordinates the battle scene's UI, mostly by sending messages by name to other manager objects
 * through SendMessage. Start hides the loading group and clears the shared gLoading flag and the
 * local state flags. NextLevel resets the delay and progress state and derives the
 * monster-progress speed from the saved stage. EnterTalent switches from battle to the talent
 * screen by hiding the status, result, bow and battle UI and showing the talent screen and
 * background. Load2MainMenu and several Invoke_ handlers check gLoading so that a scene load is
 * only requested once.
 */
using UnityEngine;


public class GameUIController : MonoBehaviour
{
	public GameObject BowManager;
	public GameObject LodingGroup;
	public GameObject BattleUIManager ;
	public GameObject MenuManager ;
	public GameObject TutorialManager ;
	public GameObject SkillManager ;
	public GameObject SkillGroup ;
	public GameObject StagePanel ;
	public GameObject Fence ;
	public GameObject ResultManager ;
	public GameObject EnemyManager ;
	public GameObject TalentManager ;
	public GameObject StatusManager ;
	public GameObject[] Classify ;
	public GameObject m_HPMP ;
	public GameObject m_UI ;
	public GameObject m_Manager ;
	public GameObject m_Talent ;
	
	public EasyMotion2D.BitmapFontTextRenderer Coins;
	
	public UISlider m_MonsterProgress ;
	public GameObject m_MonsterProgressObject ;
	
	public GameObject m_GameOverUI;
	public GameObject m_PauseUI;
	public GameObject m_PauseButton ;
	public GameObject m_PauseContent;
	public GameObject m_BattleUI;
	
	public int ClassifyNumber = 6;
	
	private bool isGameOver = false;//游戏已经GameOver，避免放炸弹再次调用OnGameOver
	private bool bShowResult = false ;
	private bool m_pause = false ;
	
	public GameObject MainLogic ;
	public GameObject m_DebugGroup ;
	
	private UI_STATE m_State ;
	
	private float ProgressMoveSpeed = 0.05f ;
	
	//展示的时间长度
	public float ShowStageTittleTime;
	//展示的时间计数器
	private float ShowStageTittleConuter;
	
	/// <summary>
	/// Set by StartCreateEnemy and cleared by EnterTalent and HideBattleUI.
	/// </summary>
	private bool bStartCreate = false  ;
	
	//Debug
	public GameObject m_DebugManager ;
	
	
	public GameObject FenceObject ;
	
	// Use this for initialization
	void Start ()
	{
		LodingGroup.SetActiveRecursively(false) ;
		GameRunningData.m_pIns.gLoading = false ;
		
		isGameOver = false ;
		bShowResult = false ;
		m_bAllComplete = false ;
		
		m_pause = false ;
		
		fProgressDes = 0.0f ;
		
		bTurnToTalent = false ;
			
	}
	
	void Load2MainMenu()
	{
		
		// Setting gLoading before the load makes repeated calls return early until the flag is
		// cleared, which Start does when this scene starts again.
		if(GameRunningData.m_pIns.gLoading)
			return ;
		
		GameRunningData.m_pIns.gLoading = true;
		LodingGroup.SetActiveRecursively(true) ;
		GameRunningData.m_pIns.LoadScene("MainMenu",true);
	}
	
	//初始化--Battle教学
	void InitBattleTeach()
	{
		// Resets saved progress to starting values: stage 1, then 150 coins plus the stored
		// earned-coin count, which is then zeroed (30 earned gives 180), 2 gems, level 1, and all
		// three teach flags at 0. MenuManager.Invoke_Start writes the same values.
		PlayerPrefs.SetInt("Stage",1);
		PlayerPrefs.SetInt("Coins",150);
		PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins")+PlayerPrefs.GetInt("TapjoyEarnedCoins"));
		PlayerPrefs.SetInt("TapjoyEarnedCoins",0);
		PlayerPrefs.SetInt("Gems",2) ;
		PlayerPrefs.SetInt("PlayerLevel",1);
		GameRunningData.m_pIns.m_CurrentStage = 1 ;
		GameRunningData.m_pIns.TalentHP = 100 ;
		GameRunningData.m_pIns.JiTuiTime = 0.0f ; 
		PlayerPrefs.SetInt("TeachTalent",0);
		PlayerPrefs.SetInt("TeachMagic",0);
		PlayerPrefs.SetInt("TeachWeapon",0);
		
	}
	
	void StartCreateEnemy()
	{
		bStartCreate = true ;
		EnemyManager.SendMessage("NextLevel") ;
	}

	public void SetProgressDes(float ProgressDes)
	{
		fProgressDes = ProgressDes  ;
	}
	
	/// <summary>
	/// Delay and progress state, reset by NextLevel; Start resets fProgressDes and m_bAllComplete.
	/// </summary>
	float m_DelayConter; 
	float m_DelayTime ;
	bool m_EnterResult;
	float fProgressDes ;
	bool m_bAllComplete ;
	public void NextLevel()
	{
		
		m_DelayConter = 0.0f ;
		m_DelayTime = 0.0f ; 
		m_EnterResult = false ;
		fProgressDes = 0.0f ;
		
		
		int iLevel = PlayerPrefs.GetInt("Stage");
		
		float Shotime = 55.0f;
		float BossTime = 160.0f;
		// Time grows linearly from 55 toward 160 with the stage; a missing Stage key reads as 0
		// and gives 55. For example, with a MAX_STAGE of 30 and stage 1: 55 + 1 × 105 / 30 = 58.5,
		// so ProgressMoveSpeed = 1 / (58.5 × 0.95) ≈ 0.018.
		float comTime = Shotime +  iLevel * ((BossTime - Shotime) /GameRunningData.m_pIns.MAX_STAGE) ;
		ProgressMoveSpeed = 1.0f/(comTime*0.95f);
		
		
		FreshCoins();
		
		// Unity object test: skips the update when Coins is unassigned or destroyed.
		if(Coins)
		{
			Coins.text = PlayerPrefs.GetInt("Coins")+string.Empty;
		}
		
	}
	
	public void InitPrefsInMainLogic()
	{
		MainLogic.SendMessage("InitPrefs");
	}
	
	//<<按钮的事件回调和消息定义-----------------------------------------------
	public void Invoke_Option()
	{
		
		if(GameRunningData.m_pIns.gLoading)
			return ;
		
		SoundController.m_pIns.PlaySoundByName("Select");
		if(isGameOver||bShowResult)	
			return ;
		
	}
	
	
	void RestartLogic()
	{
		BowManager.SendMessage("RemoveBow");
		
		// EnemyManager is activated before DestoryActived is sent. timeScale is reset to 1 last,
		// which undoes a pause that froze time.
		EnemyManager.active = true ;
		EnemyManager.SendMessage("DestoryActived");
		
		EffectFactory.m_pInstance.DestoryAllEffect() ;
		
		
		m_GameOverUI.SetActiveRecursively(false);
		
		Time.timeScale = 1.0f ;
	}
	
	public void Invoke_Replay()
	{
		
	}
	

	void FreshCoins()
	{
		
	}
	
	
	
	void EnterTalentDelay(float DelayTime)
	{
		m_DelayTime = DelayTime ;
		m_DelayConter = Time.time ;
		
	}
	
	/// <summary>
	/// Same as EnterTalentDelay, except that it also sets m_EnterResult, which NextLevel clears.
	/// </summary>
	void EnterResultDelay(float DelayTime)
	{
		m_DelayTime = DelayTime ;
		m_DelayConter = Time.time ;
		m_EnterResult = true ;
		
	}
	
	void Invoke_EnterTalent()
	{
	}
	
	
	void EnterTalent()
	{
		if(!EnemyManager.active)
		{
			EnemyManager.active = true ;
		}
		HideStatus();
		
		bStartCreate = false ;
		ResultManager.SendMessage("HideResult") ;
		BowManager.SendMessage("HideBow") ;
		HideBattleUI() ;
		TalentManager.SendMessage("ShowTalent") ;
		
		m_DebugGroup.SendMessage("DebugFinish") ;
		
		MenuManager.SendMessage("ShowBackground") ;
		MenuManager.SendMessage("StopRoll") ;
						
		//刷新Level提示
		GameObject Debug = GameObject.FindGameObjectWithTag("Debug") ;
		Debug.SendMessage("ChangeConter",false) ;
		
		// Shifts the panel a further 3000 units along x on each call, without resetting it first.
		StagePanel.transform.position = new Vector3(StagePanel.transform.position.x+3000,StagePanel.transform.position.y,StagePanel.transform.position.z) ;
		
	}
	
	void HideTalent()
	{
		
	}
	
	void ShowMenu()
	{
		
		AudioManager.m_pIns.UpdateMusicVolume(1.0f);
		HideStatus();
		m_DebugManager.SendMessage("SetbControllerDebug",false) ;
	}
	
	void HideMenu()
	{
		
		MenuManager.SendMessage("HideMenu") ;
	}
	
	void HideMonsterProgress()
	{
	}
	
	void ShowMonsterProgress()
	{
		m_MonsterProgressObject.transform.position = new Vector3(-2444.931f,188.848f,-10.74542f);
	}
	
	
	
	void HideBattleUI()
	{
		bStartCreate = false ;
		BattleUIManager.SendMessage("HideBattleUI") ;
	}
	
	
	void ShowUI()
	{
		
	}
	

	void BackToGame()
	{
		
	}
	
	void ShowResult()
	{
	}
	
	
	void ClearEffect()
	{
		//停止创建
		GameObject Skill = GameObject.FindWithTag("SkillUIController");
		// Tells the object tagged SkillUIController to stop creating, then destroys every object
		// tagged FireBomb. Unity carries out Destroy at the end of the frame.
		Skill.SendMessage("StopCreate") ;
		
		GameObject[] Bombs = GameObject.FindGameObjectsWithTag("FireBomb") ;
		foreach(GameObject bomb in Bombs)
			GameObject.Destroy(bomb);
		
	}
	
	//使用宝石购买子弹
	void Invoke_UseGem()
	{
		
	}
	
	void test()
	{
		Debug.Log("test :    ") ;
	}
	
	void EnterStatus()
	{
			
	}
	
	void HideStatus()
	{
		StatusManager.SendMessage("HideStatus");
	}
	
	bool bTurnToTalent = false ;
	void SetTurnToTalent()
	{
		bTurnToTalent = true; 
		
	}
	void AllComplete()
	{
		
	}
	
	void OnApplicationFocus(bool focus)
	{
	}
	
	void OnApplicationPause(bool pause)
	{
	}
	
	//tapjoy
	public void Invoke_OpenOfferwall()
	{
		if(GameRunningData.m_pIns.gLoading)
			return ;
		
		
	}
	
	public void Callback_TapjoyTipGroup_OK()
	{
	}
	
	public void Callback_TapjoyRewardCoins()
	{
	}
	
	public void Callback_TapjoyRewardGroup_OK()
	{
	}
	
}
