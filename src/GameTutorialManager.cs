/*
 * Runs the tutorial and story steps. Each public method is one step: it opens a chapter key at a
 * row through PlotDialogManager.InitCurDialogInfo and often moves the dialog frame with
 * UpdatePlotDialogPosition. Many steps also pause or resume gameplay through Time.timeScale,
 * record progress in GameRunningData's userInfo.tutorialProgress, or toggle UIMenu_Tutorial and
 * UIBattle_Tutorial prompts. Steps that set timeScale to 0 rely on a later step setting it back to
 * 1. The SpriteAnimation stored by EndTutorial_Attack is played later by ContinueBattleScene.
 */
using UnityEngine;
using EasyMotion2D;

/// <summary>
/// @此脚本负责设置一系列新手引导剧情，会激发NPC和玩家进行对话、同时各个UI界面进行响应
/// </summary>
public class GameTutorialManager : MonoBehaviour {
	public static GameTutorialManager singleton;

	//新手引导、游戏引导的下标：4~
	//-----------------------
	//主城界面、商店界面、背包界面、竞技场界面、副本界面的触发即完成（4）
	//-----------------------------------------------------------------
	private DetailTutorial curTutorialState;
	private DetailTutorial lastTutorialState;

	//1、故事引导界面
	//	新手引导开始之前的一段引导
	private static int Tutorial_0_Stage_One = 26;
	//		新手引导开始剧情一
	private static int Tutorial_0_Stage_Two;
	//		新手引导开始剧情二
	private static int Tutorial_0_Stage_Three = 12;
	
	//2、第一次引导界面
	//	抵抗攻势教学
	//		副本中，1-6的时候
	private SpriteAnimation animation;
	//	攻击点击屏幕教学
	//		副本中，1-6的时候
	//	角色气泡与技能引导
	//		副本中，在发射子弹的时候
	//	怪物背包道具教学
	//		副本中，当武器需要死亡掉落的时候
	//3、0-3关引导
	//	升级引导
	//		当获得武器经验的时候引导
	//	第二次战斗的救命金币
	//		在副本第二关时
	//4、0-4关引导
	//	战士攻击属性引导
	//		在开始关卡4的时候
	//	副本内换枪引导
	//		战斗界面等级为10的时候
	//	武器经验升级引导
	//		设置一个条件的时候
	//5、0-5关引导
	//	强化系统引导
	//6、0-8关引导
	//	抽奖系统的引导
	//		主界面上转轮盘触发
	//7、0-9关引导
	//	连续波败引导
	//8、1-5关引导
	//	技能升级引导
	//9、进化引导
	//	设置一个条件的时候触发
	//10、云剧情引导
	//	0-9关解锁下一波的时候触发

	private string LoadingSceneName = "Loading";
	/// <summary>
	/// Scene name passed to GameRunningData.LoadScene by OpenBattleScene.
	/// </summary>
	private string BattleSceneName = "Battle";
	/// <summary>
	/// Sets singleton so other scripts can reach the manager, then reads saved progress.
	/// </summary>
	void Awake(){
		singleton = this;
		if (GameRunningData.m_pIns != null) {
			this.curTutorialState = (DetailTutorial)GameRunningData.m_pIns.userInfo.tutorialProgress;
		}
	}

	//1、故事引导界面
	//	新手引导开始之前的一段引导
	public void PlayTheFirstStoryBeforeZero() {
		// Pauses scaled time before the dialog opens, so gameplay stands still during the story
		// until a later step restores timeScale.
		Time.timeScale = 0;
		//初始化界面信息
		PlotDialogManager.singleton.InitCurDialogInfo("StartChapter_StoryA", Tutorial_0_Stage_One);
		// Repositioning comes after InitCurDialogInfo. Most steps use (0, 0, -50); a few use z -60
		// or -100, or x -1000.
		PlotDialogManager.singleton.UpdatePlotDialogPosition( new Vector3(0, 0, -50));
	}

	//		新手引导开始剧情一
	public void PlayTheChapterStoryA() {
		PlotDialogManager.singleton.InitCurDialogInfo("StartChapter_StoryA", 0);
		// Repositions only when the dialog frame object exists; otherwise it logs an error and the
		// frame stays where it was.
		if (PlotDialogManager.singleton.obj_PlotDialog != null) {
			PlotDialogManager.singleton.UpdatePlotDialogPosition( new Vector3(0, 0, -50));
		} else {
			Debug.LogError("Error");
		}
	}

	//		模式1的教父进行的那段步骤中，在变化界面的时候
	public void ChangeIntoStoryScene() {
		Debug.LogError("LoadingSceneName = " + LoadingSceneName);
		// Loads the scene named by LoadingSceneName, replacing the current one.
		Application.LoadLevel(LoadingSceneName);
	}
	//		教父取名字的时候
	public void AfterChangeUserName() {
		//初始化界面信息
		PlotDialogManager.singleton.InitCurDialogInfo("StartChapter_StoryA", Tutorial_0_Stage_Three);
	}
	//		切换进入新手模式，进入第1-1关的时候
	public void OpenBattleScene() {
		// Stage and sub-stage are both set to 1 before LoadScene, so the battle scene starts at
		// 1-1.
		GameRunningData.m_pIns.currentStage = 1;
		GameRunningData.m_pIns.currentSubStage = 1;
		GameRunningData.m_pIns.LoadScene(BattleSceneName, true);
	}

	//2、第一次引导界面
	//	抵抗攻势引导
	public void StartTutorial_Attack() {
		PlotDialogManager.singleton.InitCurDialogInfo("Chapter_Stage1", 0);
		PlotDialogManager.singleton.UpdatePlotDialogPosition( new Vector3(0, 0, -50));
	}
	public void Attack_PlayClickScreenAnim() {
		//直接回归时间，其余UI会继续耗时间
		Time.timeScale = 1;
		// Resumes normal time; the same assignment appears twice.
		Time.timeScale = 1;
	}
	public void Attack_FailDialog() {
		PlotDialogManager.singleton.InitCurDialogInfo("Chapter_Stage1", 1);
		PlotDialogManager.singleton.UpdatePlotDialogPosition( new Vector3(0, 0, -50));
	}
	public void ContinueBattleScene() {
		//保存一个状态，在这里回归战斗
		Time.timeScale = 1;
		// animation stays null until EndTutorial_Attack stores one. When it is set, the first
		// music source pauses, the "Final Wave" sound plays, and the animation starts.
		if (animation != null) {
			MusicController.m_pIns.audioSource[0].Pause();
			SoundController.m_pIns.PlaySoundByName("Final Wave");
			animation.Play();
		}
	}
	public void Attack_PressArrowAnim() {
		Time.timeScale = 1;
	}
	/// <summary>
	/// Opens row 2 of "Chapter_Stage1" and keeps the passed animation for ContinueBattleScene.
	/// </summary>
	public void EndTutorial_Attack(SpriteAnimation _animation) {
		PlotDialogManager.singleton.InitCurDialogInfo("Chapter_Stage1", 2);
		PlotDialogManager.singleton.UpdatePlotDialogPosition( new Vector3(0, 0, -50));
		animation = _animation;
	}
	//  角色气泡引导
	//    能量值引导
	public void StartTutorial_AngryValue() {
		Time.timeScale = 0;
		// Time is frozen just before this dialog; AngryValue_HandleUI sets it back to 1.
		PlotDialogManager.singleton.InitCurDialogInfo("Chapter_Stage2", 5);
		PlotDialogManager.singleton.UpdatePlotDialogPosition( new Vector3(0, 0, -50));
	}
	public void AngryValue_HandleUI() {
		Time.timeScale = 1;
		// Records progress value 4, which Ready2CastSkill also writes; EndFriendValue writes 7 and
		// ChangeGun_BrightBtn writes 9.
		GameRunningData.m_pIns.userInfo.tutorialProgress = 4;

	}
	public void EndTutorial_AngryValue() {
		
	}
	//    技能引导
	public void StartTutorial_Skill() {
		Time.timeScale = 0;
		PlotDialogManager.singleton.InitCurDialogInfo("Chapter_Stage2", 6);
		PlotDialogManager.singleton.UpdatePlotDialogPosition( new Vector3(0, 0, -50));
	}
	public void Skill_HandleUI() {
		// Keeps time frozen while the skill finger prompt shows; EndTutorial_Skill restores it.
		Ready2CastSkill();
	}
	public void Ready2CastSkill() {
		Time.timeScale = 0;
		GameRunningData.m_pIns.userInfo.tutorialProgress = 4;
		UIBattle_Tutorial.instance.Tutorial_SkillFinger();
	}
	public void EndTutorial_Skill() {
		Time.timeScale = 1;
	}
	//  怪物掉落道具的背包道具引导
	public void StartTutorial_Box() {
		PlotDialogManager.singleton.InitCurDialogInfo("Chapter_Stage1", 4);
		PlotDialogManager.singleton.UpdatePlotDialogPosition( new Vector3(0, 0, -60));
	}
	public void EndTutorial_Box() {
		Time.timeScale = 1;
	}

	//3、0-3关中，关于升级系统的引导
	public void IntroduceFriendValue() {
		// Hides the menu tutorial overlay before the dialog opens.
		UIMenu_Tutorial.singleton.obj_Tutorial.SetActive(false);
		PlotDialogManager.singleton.InitCurDialogInfo("Chapter_Stage2", 0);
	}
	public void EndFriendValue() {
		UIMenu_Tutorial.singleton.obj_Tutorial.SetActive(false);
		PlotDialogManager.singleton.InitCurDialogInfo("Chapter_Stage2", 1);
		//设置引导结束标志
		GameRunningData.m_pIns.userInfo.tutorialProgress = 7;
	}
	public void EndTutorial_EquipWeapon() {
		PlotDialogManager.singleton.InitCurDialogInfo("Chapter_Stage2", 2);
	}
	//		武器经验升级引导
	//			设置一个条件的时候触发
	//4、0-4关中，关于战斗与武器熟悉度等的引导
	public void StartTutorial_AttributeRestrain() {
		Time.timeScale = 0;
		PlotDialogManager.singleton.InitCurDialogInfo("Chapter_Stage2", 3);
		PlotDialogManager.singleton.UpdatePlotDialogPosition( new Vector3(0, 0, -50));
	}
	public void EndTutorial_AttributeRestrain() {
		
	}
	//		武器经验升级引导
	//			替换枪械的时候，战斗界面UI在武器经验达到3级替换枪械的时候触发
	public void StartTutorial_ChangeGun() {
		PlotDialogManager.singleton.InitCurDialogInfo("Chapter_Stage2", 4);
		PlotDialogManager.singleton.UpdatePlotDialogPosition( new Vector3(0, 0, -50));
	}
	public void ChangeGun_BrightBtn() {
		Time.timeScale = 1;
		//设置流程标识、清空中间UI
		GameRunningData.m_pIns.userInfo.tutorialProgress = 9;
		UIBattle_Tutorial.instance.ChangeWeapon();
	}
	public void ChangeGun_PlayTips() {
		PlotDialogManager.singleton.InitCurDialogInfo("Chapter_Stage2", 7);
		PlotDialogManager.singleton.UpdatePlotDialogPosition( new Vector3(0, 0, -50));
	}
	public void EndTutorial_ChangeGun() {
		Time.timeScale = 1;
	} 

	//5、开枪引导
	//	获得解救道具的引导
	public void IntroduceFriendAssit() {
		// Tops up gems only when the player cannot afford the cost, by adding the full cost. With
		// a cost of 50 and 20 gems the player ends with 70. The menu display is refreshed and the
		// profile saved after the change.
		if (GameRunningData.m_pIns.userInfo.gem < GameConstant.Lansquenet_CostGems) {
			GameRunningData.m_pIns.userInfo.gem += GameConstant.Lansquenet_CostGems;
			UIMenuControl.singleton.RefreshUserInfoData();
			ProfileManager.GetSingleton().SaveUserInfo();
		}
		
		PlotDialogManager.singleton.InitCurDialogInfo("Chapter_Stage3", 0);
		PlotDialogManager.singleton.UpdatePlotDialogPosition( new Vector3(0, 0, -50));
	}
	//	获得三星的情况，在第四关的时候发币
	public void GiveGold_FourStage() {
		// Same top-up rule for gold using the three-star coin cost; with enough gold, nothing
		// changes or is saved.
		if (GameRunningData.m_pIns.userInfo.gold < GameConstant.Lansquenet_CostCoins_3Star) {
			GameRunningData.m_pIns.userInfo.gold += GameConstant.Lansquenet_CostCoins_3Star;
			UIMenuControl.singleton.RefreshUserInfoData();
			ProfileManager.GetSingleton().SaveUserInfo();
		}
	}

	//6、晋升界面引导
	public void TipNextWaveTutorial() {
		//进入晋升界面的时候触发
		PlotDialogManager.singleton.InitCurDialogInfo("Chapter_Stage3", 1);
	}
	public void EndNextWaveEvent() {
	}
	public void EnterTutorial_UpgradeLevel() {
		//晋升成功的时候触发
		PlotDialogManager.singleton.InitCurDialogInfo("Chapter_Stage3", 3);
		// Uses x -1000 instead of the usual x 0.
		PlotDialogManager.singleton.UpdatePlotDialogPosition( new Vector3(-1000, 0, -60));
	}
	public void EndTutorial_UpgradeLevel() {
	}

	//7、强化系统引导
	public void BeginTutorial_Strength() {
		PlotDialogManager.singleton.InitCurDialogInfo("Chapter_Stage4", 0);
	}
	//	刚进入界面的介绍
	public void Strength_IntroduceDilog() {
		UIMenu_Tutorial.singleton.obj_Tutorial.SetActive(false);
		PlotDialogManager.singleton.InitCurDialogInfo("Chapter_Stage4", 2);
	}
	//	点击基础面板按钮的对话
	public void Strength_IntroduceDilog_BaseSelect() {
		PlotDialogManager.singleton.InitCurDialogInfo("Chapter_Stage4", 3);
	}
	//	选择被强化物品的对话
	public void Strength_IntroduceDilog_ItemSelect() {
		PlotDialogManager.singleton.InitCurDialogInfo("Chapter_Stage4", 4);
	}
	//	最终结束对话，进入自我模式的功能引导
	public void EndStrengthening() {
		PlotDialogManager.singleton.InitCurDialogInfo("Chapter_Stage4", 5);
	}
	//9、0-8里面的转轮盘抽奖引导
	public void IntroduceGemLottery() {
		UIMenu_Tutorial.singleton.obj_Tutorial.SetActive(false);
		PlotDialogManager.singleton.InitCurDialogInfo("Chapter_Stage5", 0);
		PlotDialogManager.singleton.UpdatePlotDialogPosition( new Vector3(0, 0, -50));
	}
	public void EndGemLOttery() {
		UIMenu_Tutorial.singleton.obj_Tutorial.SetActive(false);
		// Hides the dialog frame only when it exists.
		if (PlotDialogManager.singleton.obj_PlotDialog != null) {
			PlotDialogManager.singleton.obj_PlotDialog.SetActive(false);
		}
	}
	//0-9关的连续失败引导
	public void BeginningNinthStageFail() {
		PlotDialogManager.singleton.InitCurDialogInfo("Chapter_Stage9", 1);
		PlotDialogManager.singleton.UpdatePlotDialogPosition( new Vector3(0, 0, -100));

	}
	public void EndNinthStageFailStory() {
		
	}
	//0-9的解锁下一波的引导
	public void UnlockNextWaveTips() {
		PlotDialogManager.singleton.InitCurDialogInfo("Chapter_Stage5", 1);
		PlotDialogManager.singleton.UpdatePlotDialogPosition( new Vector3(-1000, 0, -60));
	}
	public void PlotStory_After_105_Success() {
		// Opens row 8 of "Chapter_Stage105".
		PlotDialogManager.singleton.InitCurDialogInfo("Chapter_Stage105", 8);
		PlotDialogManager.singleton.UpdatePlotDialogPosition( new Vector3(0, 0, -50));
	}

	//7、1-5的解锁技能升级引导
	public void UnlockUpgradeSkill() {
		// Opens row 0 of "UnlockWeaponSkillUp"; the following skill-up steps open rows 3, 4, 5, 7,
		// 8, 9 and 10.
		PlotDialogManager.singleton.InitCurDialogInfo("UnlockWeaponSkillUp", 0);
		PlotDialogManager.singleton.UpdatePlotDialogPosition( new Vector3(0, 0, -50));
	}
	//	选择武器的对话
	public void SkillUp_IntroduceSelectWeapon() {
		PlotDialogManager.singleton.InitCurDialogInfo("UnlockWeaponSkillUp", 3);
	}
	//	点击右上角的十字形物品
	public void SkillUp_IntroduceSelectItem() {
		PlotDialogManager.singleton.InitCurDialogInfo("UnlockWeaponSkillUp", 4);
	}
	//	点击消耗经验药水介绍对话
	public void SkillUp_IntroduceProUp_First() {
		PlotDialogManager.singleton.InitCurDialogInfo("UnlockWeaponSkillUp", 5);
	}
	public void SkillUP_IntroduceGemsBtn() {
		PlotDialogManager.singleton.InitCurDialogInfo("UnlockWeaponSkillUp", 7);
		// Also triggers the menu tutorial's click prompt for the skill-up panel.
		UIMenu_Tutorial.singleton.Equip_WeaponSkill_ClickProUp();
	}
	public void SkillUP_ProUP_Second() {
		PlotDialogManager.singleton.InitCurDialogInfo("UnlockWeaponSkillUp", 8);
	}
	public void SkillUP_StartingBtn() {
		PlotDialogManager.singleton.InitCurDialogInfo("UnlockWeaponSkillUp", 9);
	}
	//	结束，转到攻击技能的对话
	public void SkillUp_EndTutorial() {
		PlotDialogManager.singleton.InitCurDialogInfo("UnlockWeaponSkillUp", 10);
	}

	//8、剧情引导
	public void ClosePlotStoryFrame() {
		// Hides or shows the existing frame without loading any dialog row.
		if (PlotDialogManager.singleton.obj_PlotDialog != null) {
			PlotDialogManager.singleton.obj_PlotDialog.SetActive(false);
		}
	}
	public void OpenPlotStoryFrame() {
		if (PlotDialogManager.singleton.obj_PlotDialog != null) {
			PlotDialogManager.singleton.obj_PlotDialog.SetActive(true);
		}
	}

	//9、进化引导
	public void UnlockEvolution_Get() {
		// The evolution steps open rows 0, 3, 4, 5, 7 and 8 of "UnlockWeaponEvolution" in turn.
		PlotDialogManager.singleton.InitCurDialogInfo("UnlockWeaponEvolution", 0);
		PlotDialogManager.singleton.UpdatePlotDialogPosition( new Vector3(0, 0, -50));
	}//	减枪引导
	public void Evolution_SelectWeapon() {
		PlotDialogManager.singleton.InitCurDialogInfo("UnlockWeaponEvolution", 3);
	}
	public void Evolution_Material() {
		PlotDialogManager.singleton.InitCurDialogInfo("UnlockWeaponEvolution", 4);
	}
	public void Evolution_OneKey() {
		PlotDialogManager.singleton.InitCurDialogInfo("UnlockWeaponEvolution", 5);
	}
	public void Evolution_Starting() {
		PlotDialogManager.singleton.InitCurDialogInfo("UnlockWeaponEvolution", 7);
	}
	public void Evolution_End() {
		PlotDialogManager.singleton.InitCurDialogInfo("UnlockWeaponEvolution", 8);
	}

	//10、核弹剧情引导
	public void NuclearBomb_Starting() {
		PlotDialogManager.singleton.InitCurDialogInfo("Chapter_Stage5", 2);
		PlotDialogManager.singleton.UpdatePlotDialogPosition( new Vector3(0, 0, -60));
		// Time freezes after the dialog opens, and NuclearBomb_End sets it back to 1.
		Time.timeScale = 0;
	}
	public void NuclearBomb_End() {
		Time.timeScale = 1;
	}
}
