/*
 * Runs the menu tutorial steps by moving one shared arrow and a dimming overlay, obj_Tutorial,
 * from target to target. A typical step changes a target's z and reparents the arrow onto it with
 * a local offset. It then stores in tutorialEvent a closure that puts the target's z back and
 * returns the arrow to the overlay. The next step in the same chain, or a restore method, runs
 * that closure before setting its own, so the steps must be called in order, e.g.
 * ShopWeapon_Introduce, ShopWeapon_UpgradeBtn, ShopWeapon_UpgradeInfo, ShopWeapon_Confirm. isOK is
 * a flag that other scripts read through IsSkillTutorialBeginning; SetTopBarPos and
 * CharacterShop_AfterEnter set it, and later closures clear it.
 */
using UnityEngine;

public class Tutorial_MenuUI : MonoBehaviour 
{
	/// <summary>
	/// 静态实例
	/// </summary>
	public static Tutorial_MenuUI instance = null;

	/// <summary>
	/// 管理脚本，用来搜索层级
	/// </summary>
	public GameObject obj_Tutorial = null;

	/// <summary>
	/// 管理脚本，用来搜索层级
	/// </summary>
	public GameObject obj_Arrow;

	/// <summary>
	/// 关卡二级菜单开始战斗按钮
	/// </summary>
	public GameObject button_StageConfirm;

	/// <summary>
	/// 切换皮肤按钮
	/// </summary>
	public GameObject button_Shop;
	
	/// <summary>
	/// 管理脚本，用来搜索层级
	/// </summary>
	public GameObject obj_TopBar = null;
	
	/// <summary>
	/// 切换皮肤按钮
	/// </summary>
	public GameObject button_Skill;

	/// <summary>
	/// 切换皮肤按钮
	/// </summary>
	public GameObject button_Character;
	
	//固定事件执行链------------------------------------------
	private TutorialEvent tutorialEvent = null;
//-------------------------------------------------
	private bool isOK = false;

	//先调整一下Z坐标，防止被TopBar遮住
	private int adjustZPos_1 = -150;
	

	void Awake()
	{
		// The overlay starts hidden and no closure is pending. Each step switches the overlay on
		// when it needs it.
		instance = this;
		obj_Tutorial.SetActive (false);
		tutorialEvent = null;
	}
	
	/// <summary>
	/// 从Plot菜单退过来之后
	/// （初次交互）
	/// 引导玩家进入游戏
	/// （菜单玩家第一次进入）
	/// </summary>
	public void ZeroStage_Menu_Entrance()
	{
		// Places the overlay at z -50 for the first menu entry. The arrow stays hidden because
		// nothing is pointed at yet.
		obj_Tutorial.transform.localPosition = new Vector3 (0, 0, -50);

		obj_Tutorial.SetActive (true);
		obj_Arrow.SetActive (false);
	}

	/// <summary>
	/// 引导第一次奔赴战场
	/// </summary>
	public void ZeroStage_Menu_StageBtn()
	{
		//显示
		obj_Tutorial.SetActive (true);
		obj_Arrow.SetActive (true);


		// When there is no active fight entry, only an error is logged: the arrow is active but
		// not moved, and no closure is stored.
		GameObject obj_StageBtn = StageEntryLogic.instance.GetActiveFightEntry ();
		if(obj_StageBtn != null)
		{
			obj_StageBtn.transform.localPosition = new Vector3 (obj_StageBtn.transform.localPosition.x, obj_StageBtn.transform.localPosition.y, adjustZPos_1);

			// Unity keeps the world position when a parent changes, so the local offset is set
			// afterwards to place the arrow 60 units above the stage button.
			obj_Arrow.transform.parent = obj_StageBtn.transform;
			obj_Arrow.transform.localPosition = new Vector3 (0, 60, -1) ;
			
			// The closure captures obj_StageBtn, sets its z to -4 rather than to its earlier
			// value, and returns the arrow to the overlay. ZeroStage_RestoreBtn runs it.
			tutorialEvent = delegate() 
			{
				obj_StageBtn.transform.localPosition = new Vector3 (obj_StageBtn.transform.localPosition.x, obj_StageBtn.transform.localPosition.y, -4);
				obj_Arrow.transform.parent = obj_Tutorial.transform;
			};					
		}
		else
		{
			Debug.LogError("Stage Error!!!");
		}
	}
	
	/// <summary>
	/// 还原至关卡选择，并且等待提示或者不断闪动
	/// </summary>
	public void ZeroStage_RestoreBtn()
	{
		// Runs the pending closure once and clears it, so a second call does nothing.
		if(tutorialEvent != null)
		{
			tutorialEvent ();

			tutorialEvent = null;
		}
	}


	/// <summary>
	/// 关卡二级菜单面板的提醒
	/// </summary>
	public void ZeroStage_Menu_Confirm()
	{
		//小细节
		button_StageConfirm.transform.localPosition = new Vector3 (button_StageConfirm.transform.localPosition.x, button_StageConfirm.transform.localPosition.y, adjustZPos_1);
		// Moves the arrow onto the confirm button without storing a closure. Zero_Menu_Restore
		// later sets that button's z back to 0.
		obj_Arrow.transform.parent = button_StageConfirm.transform;
		obj_Arrow.transform.localPosition = new Vector3 (0, 60, -1) ;
	}


	/// <summary>
	/// 播报伊始
	/// </summary>
	public void Zero_Menu_Restore()
	{
		// Returns the arrow to the overlay before hiding it, so the arrow is not left parented to
		// the confirm button.
		obj_Arrow.transform.parent = obj_Tutorial.transform;
		obj_Tutorial.SetActive (false);

		button_StageConfirm.transform.localPosition = new Vector3 (button_StageConfirm.transform.localPosition.x, button_StageConfirm.transform.localPosition.y, 0);
	}

	/// <summary>
	/// 切换皮肤
	/// </summary>
	public void ShopWeapon_Introduce()
	{
		obj_Tutorial.transform.localPosition = new Vector3 (0, 0, -50);

		//显示
		obj_Tutorial.SetActive (true);


		//引导入口button-----------------------------
		button_Shop.transform.localPosition = new Vector3 (button_Shop.transform.localPosition.x, button_Shop.transform.localPosition.y, adjustZPos_1);

		// The shop button's z is set back to 0 by ShopWeapon_UpgradeBtn directly, not by a
		// closure.
		obj_Arrow.SetActive (true);
		obj_Arrow.transform.parent = button_Shop.transform;
		
		obj_Arrow.transform.localPosition = new Vector3 (15, 70, -1) ;//手性不同2.5
	
	}

	/// <summary>
	/// 不可能所有都升满级，只升一个就放过玩家
	/// </summary>
	public void ShopWeapon_UpgradeBtn()
	{
		//还原button-----------------------------
		button_Shop.transform.localPosition = new Vector3 (button_Shop.transform.localPosition.x, button_Shop.transform.localPosition.y, 0);


		//箭头指向
		obj_Tutorial.transform.localPosition = new Vector3 (0, 0, -298);//切换层级进入（暗箱）

		// Here the arrow stays under the overlay at a fixed offset instead of following the
		// upgrade button.
		obj_Arrow.transform.parent = obj_Tutorial.transform;
		obj_Arrow.transform.localPosition = new Vector3 (70, -80, -1) ;
		
		GameObject obj_Upgrade = SingleWeaponPanel.instance.GetUpgradeWeapon ();
		
		//调整Z坐标使得玩家可以点击
		obj_Upgrade.transform.localPosition = new Vector3 (obj_Upgrade.transform.localPosition.x, obj_Upgrade.transform.localPosition.y, -284);
		
		//层级切换之后
		tutorialEvent = delegate() 
		{
			obj_Upgrade.transform.localPosition = new Vector3 (obj_Upgrade.transform.localPosition.x, obj_Upgrade.transform.localPosition.y, 0);
		};

	}
	

	/// <summary>
	/// 向玩家介绍升级条件
	/// </summary>
	public void ShopWeapon_UpgradeInfo()
	{
		// Running the closure from ShopWeapon_UpgradeBtn first puts the weapon panel's upgrade
		// button back to z 0, before the upgrade panel's confirm button is moved.
		if(tutorialEvent != null)
		{
			tutorialEvent ();//条件满足之后显示升级按钮（恢复z）
			tutorialEvent = null;
		}
		
		//箭头指向
		GameObject obj_Confirm = WeaponUpgradeManager.instance.GetUpgradeBtn_One ();
		
		//调整Z坐标使得玩家可以点击
		obj_Confirm.transform.localPosition = new Vector3 (obj_Confirm.transform.localPosition.x, obj_Confirm.transform.localPosition.y, -251);
		
		
		obj_Tutorial.transform.localPosition = new Vector3 (0, 0, -298);//切换层级进入（暗箱）
		
		obj_Arrow.transform.parent = obj_Confirm.transform;//跟随物体
		obj_Arrow.transform.localPosition = new Vector3 (0, 70, -1) ;
		
		//层级切换之后
		tutorialEvent = delegate() 
		{
			// ShopWeapon_Confirm runs this closure to end the weapon tutorial: it hides the
			// overlay, sets the confirm button to z -20 and puts the top bar back at 0.
			obj_Arrow.transform.parent = obj_Tutorial.transform;
			obj_Tutorial.SetActive(false);

			//恢复玩家键值
			obj_Confirm.transform.localPosition = new Vector3 (obj_Confirm.transform.localPosition.x, obj_Confirm.transform.localPosition.y, -20);

			obj_TopBar.transform.localPosition = new Vector3 (0, 0, 0);
		};
	}


	/// <summary>
	/// 强制升级并且恢复场景
	/// </summary>
	public void ShopWeapon_Confirm()
	{
		if(tutorialEvent != null)
		{
			tutorialEvent ();
			tutorialEvent = null;
		}
	}

	/// <summary>
	/// 切换至技能界面
	/// </summary>
	public void ChangeToSkill()
	{
		//修改层级
		obj_TopBar.transform.localPosition = new Vector3 (0, 0, -80);
		
		button_Skill.transform.localPosition = new Vector3 (button_Skill.transform.localPosition.x, button_Skill.transform.localPosition.y, -100);
		
		obj_Tutorial.SetActive (true);
		obj_Tutorial.transform.localPosition = new Vector3 (0, 0, -100);//切换层级进入（暗箱）

		// Rotate adds to the current rotation, so each call turns the arrow another 90°.
		// SetTopBarPos resets the rotation to identity.
		obj_Arrow.transform.Rotate (new Vector3 (0, 0, 90));

		// The arrow is not reparented here, so this offset is relative to its current parent.
		obj_Arrow.transform.localPosition = new Vector3 (150, 211, 0) ;

	}
	

	/// <summary>
	/// 主要用于提升技能界面
	/// </summary>
	public void SetTopBarPos()
	{
		//返回原位
		obj_TopBar.transform.localPosition = new Vector3 (0, 0, 0);

		//遮蔽技能
		isOK = true;
		
		//浮点穿透
		obj_Tutorial.SetActive (false);


		//变回原样
		obj_Arrow.transform.localRotation = Quaternion.identity;

		button_Skill.transform.localPosition = new Vector3 (button_Skill.transform.localPosition.x, button_Skill.transform.localPosition.y, 0);
	}


	/// <summary>
	/// 技能是否刚押进来
	/// </summary>
	/// <returns><c>true</c> if this instance is skill tutorial beginning; otherwise, <c>false</c>.</returns>
	public bool IsSkillTutorialBeginning()
	{
		// True from SetTopBarPos until the ShopSkill_Unlock closure runs, and from
		// CharacterShop_AfterEnter until that method's own closure runs.
		return isOK;
	}


	/// <summary>
	/// 点击第一个可以升级的技能
	/// </summary>
	public void ShopSkill_Upgrade()
	{
		//技能图标
		GameObject button_Skill = null;
		// GetSkillUpgradeBtn returns the skill icon and fills the local button_Skill through ref.
		// The local hides the field of the same name, so the closure captures and restores the
		// local button, not the field.
		GameObject obj_Skill = SkillViewManager.instance.GetSkillUpgradeBtn (ref button_Skill);

		obj_Skill.transform.localPosition = new Vector3 (obj_Skill.transform.localPosition.x, obj_Skill.transform.localPosition.y, -247);
		button_Skill.transform.localPosition = new Vector3 (button_Skill.transform.localPosition.x, button_Skill.transform.localPosition.y, -247);

		obj_Tutorial.SetActive (true);
		obj_Tutorial.transform.localPosition = new Vector3 (0, 0, -298);//切换层级进入（暗箱）
		
		obj_Arrow.SetActive (true);
		obj_Arrow.transform.parent = obj_Skill.transform;
		
		obj_Arrow.transform.localPosition = new Vector3 (0, 70, -1) ;//手性不同2.5

		tutorialEvent = null;
		
		// Sets both to z 0 and takes the arrow off the icon. ShopSkill_Equiped runs this closure
		// before pointing at the equip button.
		tutorialEvent = delegate() 
		{
			//返回调节Z坐标业务主体
			obj_Skill.transform.localPosition = new Vector3 (obj_Skill.transform.localPosition.x, obj_Skill.transform.localPosition.y, 0);

			button_Skill.transform.localPosition = new Vector3 (button_Skill.transform.localPosition.x, button_Skill.transform.localPosition.y, 0);

			obj_Arrow.transform.parent = obj_Tutorial.transform;//指标跳出去
		};

	}

	

	/// <summary>
	/// 装备技能
	/// </summary>
	public void ShopSkill_Equiped()
	{
		// The pending closure runs here but is only replaced, not cleared, further below.
		if(tutorialEvent != null)
		{
			tutorialEvent ();
		}

		//技能图标
		GameObject obj_Equiped = SkillViewManager.instance.GetSkillEquipedBtn ();

		obj_Equiped.transform.localPosition = new Vector3 (obj_Equiped.transform.localPosition.x, obj_Equiped.transform.localPosition.y, -200);
		
		obj_Tutorial.SetActive (true);
		obj_Tutorial.transform.localPosition = new Vector3 (0, 0, -100);//切换层级进入（暗箱）
		
		obj_Arrow.transform.parent = obj_Equiped.transform;
		
		obj_Arrow.transform.localPosition = new Vector3 (0, 70, -1) ;//手性不同2.5
		
		tutorialEvent = null;
		
		// Unlike the earlier closures, this one also hides the arrow. ShopSkill_ResatoreOne or
		// ShopSkill_Unlock runs it.
		tutorialEvent = delegate() 
		{
			obj_Equiped.transform.localPosition = new Vector3 (obj_Equiped.transform.localPosition.x, obj_Equiped.transform.localPosition.y, 0);

			obj_Arrow.transform.parent = obj_Tutorial.transform;

			obj_Arrow.SetActive (false);
		};
	}


	/// <summary>
	/// 还原技能到一个图标（OK）
	/// </summary>
	public void ShopSkill_ResatoreOne()
	{
		// The closure runs but stays pending, so a following ShopSkill_Unlock runs it once more.
		// It only repeats the same z, parent and arrow visibility.
		if(tutorialEvent != null)
		{
			tutorialEvent();
		}
		
		obj_Tutorial.SetActive (false);
	}

	
	/// <summary>
	/// 还原技能到所有图标
	/// </summary>
	public void ShopSkill_Unlock()
	{
		if(tutorialEvent != null)
		{
			tutorialEvent();
		}

		
		//技能图标
		GameObject obj_Skill = SkillViewManager.instance.GetNextSkillBtn ();

		// The next skill button is moved to z -247, like the upgrade step. The closure stored
		// below puts it back to 0.
		obj_Skill.transform.localPosition = new Vector3 (obj_Skill.transform.localPosition.x, obj_Skill.transform.localPosition.y, -247);

		tutorialEvent = null;
		
		// This closure ends the skill chain: it sets the top bar to z -280, hides the overlay and
		// clears isOK.
		tutorialEvent = delegate() 
		{
			//返回调节Z坐标业务主体
			obj_Skill.transform.localPosition = new Vector3 (obj_Skill.transform.localPosition.x, obj_Skill.transform.localPosition.y, 0);

			obj_TopBar.transform.localPosition = new Vector3 (0, 0, -280);


			obj_Tutorial.SetActive (false);

			//解遮罩
			isOK = false;
			
		};
	}



	
	/// <summary>
	/// 设定通用的层级搭配方式，可以显性如改变层级（0）或者隐性（-60+++++）
	/// </summary>
	public void SomeLayersSetting()
	{
		//修改层级
		obj_TopBar.transform.localPosition = new Vector3 (0, 0, 0);

		// Shared setup for the character-shop steps: top bar at z 0, overlay on at -80, and
		// Character_Slider and CharacterShop_View switched to their tutorial layout.
		// CharacterShop_RestoreAll calls their matching reset and true/false counterparts.
		obj_Tutorial.SetActive(true);
		obj_Tutorial.transform.localPosition = new Vector3 (0, 0, -80);


		//修改任意层级
		Character_Slider.instance.SettingInfosLayer ();
		Character_Slider.instance.SetCharacterTutorialOver (false);
		CharacterShop_View.instance.SettingMoneyPosZ (false);
	}


	/// <summary>
	/// 人物页面菜单首次进入，没点任何东西才进来的
	/// </summary>
	public void CharacterShop_Beginning()
	{
		//切换层级
		SomeLayersSetting ();

		//指向玩家
		obj_Arrow.SetActive (true);
		// As in ChangeToSkill, the 90° turn adds to the current rotation. The closure below resets
		// the rotation to identity.
		obj_Arrow.transform.Rotate(new Vector3(0,0,90));
		
		obj_Arrow.transform.localPosition = new Vector3 (-155, 211, 0);//手性不同2.5
		
		button_Character.transform.localPosition = new Vector3 (button_Character.transform.localPosition.x, button_Character.transform.localPosition.y, -100);


		//还原
		tutorialEvent = null;
		
		tutorialEvent = delegate() 
		{
			button_Character.transform.localPosition = new Vector3 (button_Character.transform.localPosition.x, button_Character.transform.localPosition.y, 0);

			obj_Arrow.transform.localRotation = Quaternion.identity;
		};
	}

	/// <summary>
	/// 隐藏顶部
	/// </summary>
	public void CharacterShop_HideTopBtn()
	{
		if(tutorialEvent != null)
		{
			// The closure runs but is not cleared, so a following CharacterShop_AfterEnter runs it
			// again before replacing it. It only sets the same z and identity rotation.
			tutorialEvent ();
		}
		
		obj_Arrow.SetActive(false);

		SomeLayersSetting ();
	}

	
	/// <summary>
	/// 选择可操作的人物与提示可以升级
	/// </summary>
	public void CharacterShop_AfterEnter()
	{
		if(tutorialEvent != null)
		{
			tutorialEvent ();
		}

		//人物可以操纵（Enter以后才能看到所有人）
		isOK = true;

		//缓存需求
		GameObject button_Upgrade = CharacterShop_View.instance.GetUpgradeBtn ();
		button_Upgrade.transform.localPosition = new Vector3 (button_Upgrade.transform.localPosition.x, button_Upgrade.transform.localPosition.y, -245);
		
		//人物详细面板-----------------------------------
		obj_Tutorial.transform.localPosition = new Vector3 (0, 0, -290);
		obj_Arrow.SetActive (true);
		obj_Arrow.transform.parent = button_Upgrade.transform;
		
		obj_Arrow.transform.localPosition = new Vector3 (10, 64, -1) ;//手性不同2.5


		//还原，并且允许操作
		tutorialEvent = null;
		
		// Returns the CharacterShop_View upgrade button to z 0, puts the arrow back under the
		// overlay, and clears the isOK set just above.
		tutorialEvent = delegate() 
		{
			button_Upgrade.transform.localPosition = new Vector3 (button_Upgrade.transform.localPosition.x, button_Upgrade.transform.localPosition.y, 0);
			
			obj_Arrow.transform.parent = obj_Tutorial.transform;
			
			//人物可以操纵（否则点击会被迫还原）
			isOK = false;
		};
	}
	
	/// <summary>
	/// 引导点击升级
	/// </summary>
	public void CharacterShop_BeforeClickUpgrade()
	{
		if(tutorialEvent != null)
		{
			tutorialEvent ();
		}
		
		// This is Character_Upgrade's own upgrade button, not the CharacterShop_View button used
		// in the previous step.
		GameObject button_Upgrade = Character_Upgrade.instance.GetUpgradeBtn ();
		button_Upgrade.transform.localPosition = new Vector3 (button_Upgrade.transform.localPosition.x, button_Upgrade.transform.localPosition.y, -90);



		obj_Arrow.transform.parent = button_Upgrade.transform;
		obj_Arrow.transform.localPosition = new Vector3 (0, 70, -1) ;//手性不同2.5
		
		tutorialEvent = null;

		tutorialEvent = delegate() 
		{
			button_Upgrade.transform.localPosition = new Vector3 (button_Upgrade.transform.localPosition.x, button_Upgrade.transform.localPosition.y, 0);

			obj_Arrow.transform.parent = obj_Tutorial.transform;
		};

	}


	/// <summary>
	/// 点击以后
	/// </summary>
	public void CharacterShop_AfterClickUpgrade()
	{
		if(tutorialEvent != null)
		{
			tutorialEvent ();
		}
		
		// After the pending closure runs, the overlay moves to z -60, the arrow hides and the
		// upgrade panel closes.
		obj_Tutorial.transform.localPosition = new Vector3 (0, 0, -60);

		obj_Arrow.SetActive (false);
		
		Character_Upgrade.instance.CloseUpgradePanel ();


		//3号人物闪烁---
		ManualSelectCharacters.instance.Tutorial_LastCharacter();
	}

	/// <summary>
	/// 回归菜单界面
	/// </summary>
	public void CharacterShop_RestoreAll()
	{
		// Ends the character tutorial: top bar to -280, overlay hidden with the arrow back under
		// it, and the slider and money view returned to their normal layout with tutorial-over set
		// true.
		obj_TopBar.transform.localPosition = new Vector3 (0, 0, -280);
		obj_Tutorial.SetActive (false);
		obj_Arrow.transform.parent = obj_Tutorial.transform;

		//改数值
		CharacterShop_View.instance.SettingMoneyPosZ (true);
		Character_Slider.instance.ResetInfosLayer ();
		Character_Slider.instance.SetCharacterTutorialOver (true);
		Character_Slider.instance.SetUpgradeGoing (false);
	}



	/// <summary>
	/// 成就引导
	/// </summary>
	public void Award_Achieve()
	{

	}
	
	/// <summary>
	/// 任务引导
	/// </summary>
	public void Award_Task()
	{
		
	}

	/// <summary>
	/// 重置引导
	/// </summary>
	public void Award_Reset()
	{

	}



	/// <summary>
	/// 初次主动进去
	/// </summary>
	public void Slot_FirstEnter()
	{
	
	}

	
	/// <summary>
	/// 停止脚本
	/// </summary>
	public void Slot_ResetPostion()
	{

	}
}
