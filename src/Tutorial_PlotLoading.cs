using UnityEngine;

/// <summary>
/// 引导剧情乱入系统
/// </summary>
public class Tutorial_PlotLoading : MonoBehaviour 
{

//首次进入菜单
	/// <summary>
	/// 首次进入菜单
	/// </summary>
	public void Zero_Menu_First()
	{
		// Each step loads one row of a plot file; the second argument is that row's index in the
		// file.
		ReadPlot ("Tutorial_Zero_Menu", 0);
	}

	/// <summary>
	/// 关卡
	/// </summary>
	public void Zero_Menu_Stage()
	{
		ReadPlot ("Tutorial_Zero_Menu", 1);
	}

	/// <summary>
	/// 信息
	/// </summary>
	public void Zero_Menu_Info()
	{
		// Row 2 of this file is not read by any method here.
		ReadPlot ("Tutorial_Zero_Menu", 3);
	}

//首次战斗
	/// <summary>
	/// 僵尸
	/// </summary>
	public void Zero_Battle_Zombie()
	{
		ReadPlot ("Tutorial_Zero_Battle", 0);
	}

	/// <summary>
	/// 失败
	/// </summary>
	public void Zero_Battle_Fail()
	{
		ReadPlot ("Tutorial_Zero_Battle", 2);
	}

	/// <summary>
	/// 技能
	/// </summary>
	public void Zero_Battle_Skill()
	{
		ReadPlot ("Tutorial_Zero_Battle", 3);
	}

	/// <summary>
	/// 目标
	/// </summary>
	public void Zero_Battle_Goal()
	{
		ReadPlot ("Tutorial_Zero_Battle", 4);
	}

	/// <summary>
	/// SSS
	/// </summary>
	public void Zero_Battle_SSS()
	{
		ReadPlot ("Tutorial_Zero_Battle", 5);
	}

//武器升级
	/// <summary>
	/// 升级一
	/// </summary>
	public void UpgradeWeapon_One()
	{
		ReadPlot ("Tutorial_WeaponUpgrade", 0);
	}	
	
	/// <summary>
	/// 升级二
	/// </summary>
	public void UpgradeWeapon_Two()
	{
		// Row 2 is also used by UpgradeWeapon_Equip; this method then moves the dialog to -297 so
		// it sits in front of the -298 overlay.
		ReadPlot ("Tutorial_WeaponUpgrade", 2);
		
		PlotDialogManager.singleton.obj_PlotDialog.transform.localPosition = new Vector3 (0, 0, -297);
	}	

	/// <summary>
	/// 升级三
	/// </summary>
	public void UpgradeWeapon_Equip()
	{
		ReadPlot ("Tutorial_WeaponUpgrade", 2);
	}	
	
	
////第二个引导剧情
	/// <summary>
	/// 选武器
	/// </summary>
	public void ChangeWeapon_One()
	{
		ReadPlot ("Tutorial_One_Stage", 0);
	}
	
	/// <summary>
	/// 选子弹
	/// </summary>
	public void ChangeWeapon_Bullet()
	{
		ReadPlot ("Tutorial_One_Stage", 1);
	}
	
	/// <summary>
	/// 炸弹介绍
	/// </summary>
	public void BombIntroduce()
	{
		ReadPlot ("Tutorial_One_Stage", 2);
	}


//技能类引导（和天赋树引导融合了）
	/// <summary>
	/// 解锁引导
	/// </summary>
	public void Skill_Unolck()
	{
		ReadPlot ("Tutorial_Skill", 0);
	}
	
	/// <summary>
	/// 升级引导
	/// </summary>
	public void Skill_Upgrade()
	{
		ReadPlot ("Tutorial_Skill", 1);
	}
	
	
	/// <summary>
	/// 装备技能的时候
	/// </summary>
	public void Skill_Equiped()
	{
		ReadPlot ("Tutorial_Skill", 2);
	}
	
	/// <summary>
	/// 引导结束
	/// </summary>
	public void Skill_Over()
	{
		ReadPlot ("Tutorial_Skill", 3);
	}

//CharacterShop
	/// <summary>
	/// 人物升级刚起步
	/// </summary>
	public void CharacterShop_Beginning()
	{
		ReadPlot ("Tutorial_Character", 0);
		
		// This overrides the -100 set inside ReadPlot; it has to come after ReadPlot or it would
		// be overwritten.
		PlotDialogManager.singleton.obj_PlotDialog.transform.localPosition = new Vector3 (0, 0, -295);
	}

	/// <summary>
	/// 介绍升级条件
	/// </summary>
	public void CharacterShop_Upgrade()
	{
		ReadPlot ("Tutorial_Character", 1);
		PlotDialogManager.singleton.obj_PlotDialog.transform.localPosition = new Vector3 (0, 0, -295);
	}
	
	/// <summary>
	/// 非常具有代表性的结束
	/// </summary>
	public void CharacterShop_Over()
	{
		ReadPlot ("Tutorial_Character", 2);
		PlotDialogManager.singleton.obj_PlotDialog.transform.localPosition = new Vector3 (0, 0, -295);
	}

//游戏模式
	/// <summary>
	/// 介绍DayStage
	/// </summary>
	public void GameMode_Activity()
	{
		ReadPlot ("Tutorial_GameMode", 0);
	}
	
	/// <summary>
	/// 介绍Boss
	/// </summary>
	public void GameMode_Boss()
	{
		ReadPlot ("Tutorial_GameMode", 1);
	}
	
	/// <summary>
	/// 击杀
	/// </summary>
	public void GameMode_Kill()
	{
		ReadPlot ("Tutorial_GameMode", 2);
	}
	
	/// <summary>
	/// 限时
	/// </summary>
	public void GameMode_TimeLimit()
	{
		ReadPlot ("Tutorial_GameMode", 3);
	}

	/// <summary>
	/// 守护
	/// </summary>
	public void GameMode_Defence()
	{
		ReadPlot ("Tutorial_GameMode", 4);
	}

////其他模块
	/// <summary>
	/// 成就
	/// </summary>
	public void Other_Achieve()
	{
		ReadPlot ("Tutorial_Others", 0);
	}
	
	/// <summary>
	/// 任务
	/// </summary>
	public void Other_Task()
	{
		ReadPlot ("Tutorial_Others", 1);
	}

	/// <summary>
	/// slot
	/// </summary>
	public void Other_Slot()
	{
		ReadPlot ("Tutorial_Others", 2);
	}


///公共状态++++++++++++++
	/// <summary>
	/// 静态实例
	/// </summary>
	public static Tutorial_PlotLoading instance = null;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// 读取
	/// </summary>
	/// <param name="_name">剧情文件.</param>
	/// <param name="_index">行Index.</param>
	private void ReadPlot(string _name, int _index)
	{
		// Any exception from loading is only logged, so a bad file name or index leaves the dialog
		// as it was and the step goes on.
		try
		{
			PlotDialogManager.singleton.InitCurDialogInfo (_name, _index);
			// Default dialog depth; callers that need it further forward set it again after
			// ReadPlot returns.
			PlotDialogManager.singleton.obj_PlotDialog.transform.localPosition = new Vector3(0, 0, -100f);
		}
		catch
		{
			Debug.LogError ("Loading Exception!!!");
		}
	}
}
