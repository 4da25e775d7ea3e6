/*
 * Runs the game's tutorial stages using scene objects assigned in the inspector. Each
 * StartTutorial method shows the tutorial, switches cover and button objects on or off, and calls
 * ProgressLogic. Most handlers are private and take no arguments, so Unity's SendMessage or Invoke
 * can reach them by name.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {



	public GameObject GameUIController;
	
	// 故事教學對白群組
	public GameObject StoryDialogGroup;
	
	// 技能樹教學對白群組
	public GameObject TalentDialogGroup;
	
	
	public GameObject TalentManager;
	public GameObject EnemyManager;
	public GameObject BowManager;
	public GameObject SkillManager;
	
	public GameObject BattleUIManager;
	
	public GameObject TutorialGroup;
	

	public GameObject Babbie;
	public GameObject BabbieName;
	public GameObject Jack;
	
	public GameObject Dialog_BG;
	public GameObject Dialog_BG_Down;
	
	public GameObject Dialog_Next;
	public GameObject Dialog_Next_Down;
	public GameObject[] DialogArray;
	
	public GameObject PlayerName;
	
	private float m_TimeCounter;
	private float m_SpeedTimeCounter;
	
	/// <summary>
	/// Values set in the inspector replace these defaults of 2 and 8 seconds.
	/// </summary>
	public float m_NextShowTime = 2.0f;
	public float m_SpeedDeltTime = 8.0f;
	
	private bool m_bOnlyDialog = false;
	
	// 遮罩
	public GameObject Cover5;
	public GameObject Cover10;

	public bool[] m_IsShowUpBG;
	
	// 遊戲速度按鈕封鎖用物件
	public GameObject GameSpeedCover;
	
	
	private int CreateSkillType;
	private float SkillCounter = 0.0f;
	
	public float SpellSKillTimeRate;
	
	public GameObject[] TalentTutorialDialogArray;
	
	public bool[] m_IsShowUpBG_Talent;
	
	private int TeachTalentStep;
	
	#region 啟始點
	// Use this for initialization
	void Start () {
	}
	
	
	// 開始戰鬥教學
	void StartTutorial_Battle()
	{		
		ShowTutorial();
		// Puts the skill counter 99999 seconds, about 27.8 hours, past the current time.
		SkillCounter = Time.time + 99999f;
		
		GameSpeedCover.active = false;
		Cover10.active = false;
		
		// Writes 2 under the Gems key in PlayerPrefs, replacing any stored value.
		PlayerPrefs.SetInt("Gems", 2);
		
		ProgressLogic();
		
		// SendMessage calls HideMonsterProgress on every script attached to GameUIController; with
		// default options Unity logs an error if no script has that method.
		GameUIController.SendMessage("HideMonsterProgress");
		
	}
	
	// 開始生物教學
	void StartTutorial_Status()
	{		
		ShowTutorial();
		// The battle stage hides Cover10, but the status stages show it.
		Cover10.active = true;
		
		ProgressLogic();
	}
	
	
	// 開始生物教學
	void StartTutorial_Status_ReName()
	{		
		ShowTutorial();
		Cover10.active = true;		
		ProgressLogic();
	}
	
	// 開始技能樹教學
	void StartTutorial_Talent()
	{
		ShowTutorial();
		ProgressLogic();

		// Turned on after ProgressLogic has run, so it is set at the end of this stage's setup.
		Dialog_Next_Down.active = true;
	}
	
	// 開始全部完成
	void StartTutorial_AllComplete()
	{
		ShowTutorial();
		ProgressLogic();

		Dialog_Next_Down.active = true;
	}
	
	#endregion
	
	#region 其它教學分類
	void HideTutorial()
	{
		
	}
	
	void ShowTutorial()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	#endregion
		
	#region 技能教學
	
	// 教學 : 食物
	// 生物出現
	void TeachUseMeat()
	{
		ShowTutorial();
		
		// A time scale of zero stops Time.time and scaled frame time, which freezes gameplay while
		// the food dialog shows. It stays at zero until other code sets it again.
		Time.timeScale= 0.0f;
		m_bOnlyDialog = false;
		
		Cover5.active = false;
		
		ProgressLogic();
		
	}
	
	// 教學 : 食物
	// 結束
	void TeachUseMeatFinish()
	{
	}
	
	// 教學 : 火
	// 結束
	void TeachSkillFinish()
	{
	}
	#endregion
	
	#region 遊戲速度教學
	void StartTeachGameSpeed_01()
	{
	}
	
	void TeachGameSpeed01Finish()
	{
	}
	
	void StartTeachGameSpeed_02()
	{
	}
	
	void TeachGameSpeed02Finish()
	{
	}
	#endregion
	
	#region 魔法發動
	// 教學 :　魔法發動
	void StartTeachSkill()
	{
	}
	#endregion
	
	/// <summary>
	/// Each StartTutorial method and TeachUseMeat call this after ShowTutorial.
	/// </summary>
	void ProgressLogic()
	{
	}
	
	void FinishInputName()
	{
		
	}
	
	#region 畫面更新
	void FreshUI()
	{
	}
	#endregion
	
	#region 適應螢幕大小
	void OnGUI(){
    }		
	#endregion
	
	
	#region 使用者互動
	void TouchScreen () {
	}
	
	public void Invoke_BackMain()
	{
	}
	
	public void Invoke_BackToLogo()
	{
	}
	
	public void Invoke_QuitGame()
	{
	}
	
	public void Invoke_EnterStatus()
	{
	}
	
	#endregion
	
	#region 生物教學
	void CreateTechEnemy()
	{
	}
	
	void FinishTechEnemy()
	{
	}
	
	void StartTeachEnemy_01()
	{
	}
	#endregion
	
	#region 巴比 魔法
	// 巴比發魔法
	void BabbieSpellMagic()
	{
	}
	#endregion
	
	void TalentTutorial()
	{
	}
	
	#region 技能樹教學
	void StartTeachTalent()
	{
	}
	
	void StartTeachMagic()
	{
	}
	
	void StartTeachWeapon()
	{
		
	}
	#endregion
	
	#region 升級技能教學
	// 教學 : 升級技能 - 結束
	void FinishUpgradeTalent()
	{
	
	}
	
	// 教學 : 升級法術 - 結束
	void FinishUpgradeMagic()
	{
	}
	#endregion
	
	#region 解鎖武器
	void FinishWeapon()
	{
		
	}
	#endregion
	
	void StartShop()
	{
	}
	
	#region 技能樹 教學
	void ProgressLogic_Talent()
	{
	}
	#endregion
}
