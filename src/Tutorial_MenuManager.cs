/*
 * Drives the menu tutorial as a chain of steps: zero stage, weapon upgrade, skill upgrade and
 * equip, and character upgrade, plus one-time introductions of the achievement, task and slot
 * screens. Most public steps first check the saved flags on GameRunningData.m_pIns.tutorial and
 * return early unless every earlier stage is done and their own stage is not, so for those steps a
 * repeated or out-of-order call does nothing. Steps pass control on through
 * PlotDialogManager.SetPlotEvent callbacks, which start the next UI step when the current dialogue
 * ends. Tutorial_MenuUI and Tutorial_PlotLoading do the actual screen changes and dialogue.
 * Finished steps grant gold and set flags, and the last character step marks the whole tutorial as
 * over.
 */
using UnityEngine;

public class Tutorial_MenuManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so other scripts can reach the current manager; a newer instance replaces it.
	/// </summary>
	public static Tutorial_MenuManager instance;
	
	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		Tutorial tutorial =	GameRunningData.m_pIns.tutorial;
		// Once the overall tutorial flag is set, nothing here starts any step.
		if (tutorial.IsAllTuorialOver())
		{
			return;
		}
		string oldRunningtime = GameRunningData.m_pIns.userInfo.gameruningtime;
		// Continues only when the stored run-time string equals today's date in yyyyMMdd form; a
		// null or any other value skips the tutorial for this Start.
		if (oldRunningtime == null || oldRunningtime != System.DateTime.Now.ToString("yyyyMMdd"))
		{
			return;
		}
		
		BeginningManyTutorials();
	}

	public void BeginningManyTutorials()
	{
		// Each call checks its own guard: the zero-stage entrance runs only while zero stage is
		// unfinished, and Weapon_Shop runs only after zero stage is finished and while the weapon
		// step is not.
		ZeroStage_Menu_Entrance();
		Weapon_Shop();
	}

	// 1. 菜单引导：零关
	public void ZeroStage_Menu_Entrance() 
	{
		if (GameRunningData.m_pIns.tutorial.IsZeroStageOver())
		{
			return;
		}
		
		Tutorial_MenuUI.instance.ZeroStage_Menu_Entrance();
		Tutorial_PlotLoading.instance.Zero_Menu_First();
	}

	// 第二段引导
	public void ZeroStage_Menu_Btn() 
	{
		// Unlike the other zero-stage steps, this one checks no flag before loading its dialogue.
		Tutorial_PlotLoading.instance.Zero_Menu_Stage();
	}

	// 点击第一个状态条
	public void ZeroStage_Menu_Info() 
	{
		if (GameRunningData.m_pIns.tutorial.IsZeroStageOver())
		{
			return;
		}
		
		Tutorial_MenuUI.instance.ZeroStage_Menu_Confirm();
	}

	// 第三段引导（结束零关引导）
	public void ZeroStage_ThirdPlot() 
	{
		if (GameRunningData.m_pIns.tutorial.IsZeroStageOver())
		{
			return;
		}
		
		Tutorial_MenuUI.instance.ZeroStage_RestoreBtn();
		// Only restores the button and loads the closing dialogue; this method does not set the
		// zero-stage flag itself.
		Tutorial_PlotLoading.instance.Zero_Menu_Info();
	}

	// 界面还原
	public void ZeroStage_Menu_Restore() 
	{
		if (GameRunningData.m_pIns.tutorial.IsZeroStageOver())
		{
			return;
		}

		Tutorial_MenuUI.instance.Zero_Menu_Restore();
	}

// ------------------------------------------------------Weapon------------------------------------------------------
	/// <summary>
	/// 武器界面介绍：待强化
	/// </summary>
	public void Weapon_Shop() 
	{
		Tutorial tutorial =	GameRunningData.m_pIns.tutorial;
		if (!tutorial.IsZeroStageOver() || tutorial.IsUpgradeWeaponOver())
		{
			return;
		}
		
		Tutorial_PlotLoading.instance.UpgradeWeapon_One();
		Tutorial_MenuUI.instance.ShopWeapon_Introduce();
	}

	// 武器界面直接赋值：第 1 把武器
	void Weapon_AssignFirstWeapon()
	{
		// Fills the single-weapon panel with bag slot 1 and the weapon at package.weapons[1], so
		// the package must have an entry at index 1.
		SingleWeaponPanel.instance.Init(1, GameRunningData.m_pIns.package.weapons[1]);
		WeaponListManager.instance.FindWeaponBagid(1);
	}

	/// <summary>
	/// 第 1 把武器 “强化” 按钮
	/// </summary>
	public void Weapon_OneUpgradeBtn() 
	{
		Tutorial tutorial =	GameRunningData.m_pIns.tutorial;
		if (!tutorial.IsZeroStageOver() || tutorial.IsUpgradeWeaponOver())
		{
			return;
		}

		// Hides the dialogue box before pointing the player at the upgrade button.
		PlotDialogManager.singleton.obj_PlotDialog.SetActive(false);
		
		Weapon_AssignFirstWeapon();
		Tutorial_MenuUI.instance.ShopWeapon_UpgradeBtn();
	}

	/// <summary>
	/// “强化” 武器详细介绍
	/// </summary>
	public void Weapon_UpgradePanel() 
	{
		Tutorial tutorial =	GameRunningData.m_pIns.tutorial;
		if (!tutorial.IsZeroStageOver() || tutorial.IsUpgradeWeaponOver())
		{
			return;
		}

		Tutorial_MenuUI.instance.ShopWeapon_UpgradeInfo();
	}

	/// <summary>
	/// 强化过后的，武器奖励话语
	/// </summary>
	public void Weapon_AfterUp() 
	{
		Tutorial tutorial =	GameRunningData.m_pIns.tutorial;
		if (!tutorial.IsZeroStageOver() || tutorial.IsUpgradeWeaponOver())
		{
			return;
		}

		// The reward goes straight into the user's gold; the gold display is not refreshed here.
		GameRunningData.m_pIns.userInfo.gold += 1000;// 给 1000 金币
		
		Tutorial_MenuUI.instance.ShopWeapon_Confirm();
		Tutorial_PlotLoading.instance.UpgradeWeapon_Two();
		// Once the weapon step is marked done, every weapon-step guard returns early and the skill
		// steps can pass their guards.
		GameRunningData.m_pIns.tutorial.SetWeaponUpgrade();
		ProfileManager.GetSingleton().Tutorial_SaveProgress();
		// When this dialogue ends, the menu UI is told to change to the skill screen, which leads
		// into the skill steps.
		PlotDialogManager.singleton.SetPlotEvent(() => 
		{
			Tutorial_MenuUI.instance.ChangeToSkill();
		});// 设置回调
	}

// ------------------------------------------------------Skill------------------------------------------------------
	/// <summary>
	/// 技能界面介绍：强化
	/// </summary>
	public void Skill_Upgrade() 
	{
		Tutorial tutorial =	GameRunningData.m_pIns.tutorial;
		// Requires the zero-stage and weapon steps to be done and the skill intro to be
		// unfinished.
		if (!tutorial.IsZeroStageOver() || !tutorial.IsUpgradeWeaponOver() || tutorial.IsSkillOver())
		{
			return;
		}

		Tutorial_MenuUI.instance.SetTopBarPos();// 设置位置
		Tutorial_PlotLoading.instance.Skill_Unolck();// 技能解锁对话

		// 対話結束→装備or強化
		PlotDialogManager.singleton.SetPlotEvent(() => 
		{
			UpgradeOrEquiped_Select();
		});// 设置回调
	}

	/// <summary>
	/// 判断玩家所选的顺序
	/// </summary>
	void UpgradeOrEquiped_Select()
	{
		Tutorial tutorial =	GameRunningData.m_pIns.tutorial;
		
		// Lets the chain resume: if the upgrade step was already finished, the dialogue leads
		// straight to equipping instead of upgrading again.
		if(!tutorial.IsSkill_UpgradeOver())
		{
			Tutorial_MenuUI.instance.ShopSkill_Upgrade();
		}
		else
		{
			Tutorial_MenuUI.instance.ShopSkill_Equiped();
		}
	}

	/// <summary>
	/// 強化結果表示
	/// </summary>
	public void Skill_AfterUpgrade() 
	{
		Tutorial tutorial =	GameRunningData.m_pIns.tutorial;
		// Checks the upgrade flag rather than the skill intro flag, so the 2000 gold can be
		// granted only once.
		if (!tutorial.IsZeroStageOver() || !tutorial.IsUpgradeWeaponOver() || tutorial.IsSkill_UpgradeOver())
		{
			return;
		}

		GameRunningData.m_pIns.userInfo.gold += 2000;// 给 2000 金币
		
		Tutorial_PlotLoading.instance.Skill_Upgrade();
		Tutorial_MenuUI.instance.ShopSkill_ResatoreOne();
		// Setting this flag also saves progress and makes UpgradeOrEquiped_Select choose the equip
		// path from now on.
		GameRunningData.m_pIns.tutorial.SetSkill_UpgradeOver();

		// 対話結束→装備
		PlotDialogManager.singleton.SetPlotEvent(() => 
		{
			Tutorial_MenuUI.instance.ShopSkill_Equiped();
		});// 设置回调
	}

	/// <summary>
	/// 装備ボタン
	/// </summary>
	public void Skill_AfterEquiped() 
	{
		Tutorial tutorial =	GameRunningData.m_pIns.tutorial;
		if (!tutorial.IsZeroStageOver() || !tutorial.IsUpgradeWeaponOver() || tutorial.IsSkillOver())
		{
			return;
		}
		
		Tutorial_PlotLoading.instance.Skill_Equiped();
		// The skill intro flag is set only here, after equipping, which closes both Skill_Upgrade
		// and this method to further calls.
		GameRunningData.m_pIns.tutorial.SetSkillOver();

		// 対話結束→解锁下一个技能
		PlotDialogManager.singleton.SetPlotEvent(() => 
		{
			Skill_Locked();
		});// 设置回调
	}

	void SetNextLockSkill()
	{
		SkillViewManager.instance.SettingSkillSerial(2, "02");
	}

	/// <summary>
	/// 解锁下一个技能
	/// </summary>
	public void Skill_Locked()
	{
		// Has no flag guard, so it runs whenever it is called; within this chain it is reached
		// only from the equip dialogue's callback.
		SetNextLockSkill();
		Tutorial_MenuUI.instance.ShopSkill_Unlock();
		Tutorial_PlotLoading.instance.Skill_Over();

		// 対話結束→技能界面引导结束
		PlotDialogManager.singleton.SetPlotEvent(() => 
		{
			Tutorial_MenuUI.instance.ShopSkill_ResatoreOne();
			Tutorial_MenuUI.instance.CharacterShop_Beginning();
		});// 设置回调
	}

// ------------------------------------------------------CharacterShop------------------------------------------------------
	/// <summary>
	/// 角色界面介绍：弓兵 - 强化
	/// </summary>
	public void CharacterShop_EnterMap() 
	{
		Tutorial tutorial =	GameRunningData.m_pIns.tutorial;
		// Requires all three earlier stages to be done and the character step to be unfinished.
		if (!tutorial.IsZeroStageOver() || !tutorial.IsUpgradeWeaponOver() || !tutorial.IsSkillOver() || tutorial.IsCharacterOver())
		{
			return;
		}

		// 隱藏BtnTop
		Tutorial_MenuUI.instance.CharacterShop_HideTopBtn();
		
		Tutorial_PlotLoading.instance.CharacterShop_Beginning();

		PlotDialogManager.singleton.SetPlotEvent(() => 
		{
			Tutorial_MenuUI.instance.CharacterShop_AfterEnter();
		});// 设置回调
	}

	/// <summary>
	/// 点击刷新后，弹出 “第二次对话框”
	/// </summary>
	public void CharacterShop_AfterOneBtn() 
	{
		Tutorial tutorial =	GameRunningData.m_pIns.tutorial;
		if (!tutorial.IsZeroStageOver() || !tutorial.IsUpgradeWeaponOver() || !tutorial.IsSkillOver() || tutorial.IsCharacterOver())
		{
			return;
		}

		Tutorial_MenuUI.instance.CharacterShop_BeforeClickUpgrade();
		
	}

	/// <summary>
	/// 点击，强化，按钮之后，做出相应变化
	/// </summary>
	public void CharacterShop_Upgrade()
	{
		Tutorial tutorial =	GameRunningData.m_pIns.tutorial;
		if (!tutorial.IsZeroStageOver() || !tutorial.IsUpgradeWeaponOver() || !tutorial.IsSkillOver() || tutorial.IsCharacterOver())
		{
			return;
		}

		GameRunningData.m_pIns.userInfo.gold += 1000;// 给 1000 金币
		// Unlike the weapon reward, this one refreshes the displayed gold count right away.
		GoldAndGemShow.m_pIns.DisplayGoldNum();

		// Both flags are set before the UI and dialogue calls, so any repeated call to a character
		// step during them returns early. SetAllTutorialOver also stops Start from launching the
		// tutorial on later menu loads.
		GameRunningData.m_pIns.tutorial.SetCharacterOver();

		GameRunningData.m_pIns.tutorial.SetAllTutorialOver();

		Tutorial_MenuUI.instance.CharacterShop_AfterClickUpgrade();
		Tutorial_PlotLoading.instance.CharacterShop_Upgrade();
		
		PlotDialogManager.singleton.SetPlotEvent(() => 
		{
			Tutorial_MenuUI.instance.CharacterShop_RestoreAll();
		});// 设置回调
	}

// ------------------------------------------------------Others------------------------------------------------------
	// 成就界面介绍
	public void Achieve_Introduce() 
	{
		Tutorial tutorial =	GameRunningData.m_pIns.tutorial;

		// The achievement, task and slot introductions do not depend on the main chain or on each
		// other; each is shown once, then sets its flag and saves.
		if (tutorial.IsAchieveOver())
		{
			return;
		}
		
		Tutorial_MenuUI.instance.Award_Achieve();
		Tutorial_PlotLoading.instance.Other_Achieve();

		GameRunningData.m_pIns.tutorial.SetAchieveOver();
		ProfileManager.GetSingleton().Tutorial_SaveProgress();
	}
	
	// 任务界面介绍
	public void Task_Introduce() 
	{
		Tutorial tutorial =	GameRunningData.m_pIns.tutorial;
		if (tutorial.IsTaskOver())
		{
			return;
		}
		
		Tutorial_MenuUI.instance.Award_Task();
		Tutorial_PlotLoading.instance.Other_Task();

		GameRunningData.m_pIns.tutorial.SetTaskOver();
		ProfileManager.GetSingleton().Tutorial_SaveProgress();
	}
	
	// 老虎机界面介绍
	public void Slot_Introduce() 
	{
		Tutorial tutorial =	GameRunningData.m_pIns.tutorial;
		if (tutorial.IsSlotOver())
		{
			return;
		}
		
		// The slot introduction only loads dialogue and has no Tutorial_MenuUI step.
		Tutorial_PlotLoading.instance.Other_Slot();

		GameRunningData.m_pIns.tutorial.SetSlotOver();
		ProfileManager.GetSingleton().Tutorial_SaveProgress();
	}
}
