/*
 * Fills one weapon card in the game's list screens. Init(string, Weapon) stores the index and
 * weapon, then draws the name, stars, frame and stat bars. An experience card is drawn instead by
 * a child built from pre_ExpCard. The overloads taking a WayToWeaponList reset the overlays in
 * InitSomeObj and then adjust them for the screen in question. DiaplayEquipmentWeapon chooses
 * which equip overlay to show from the slot indices in GameRunningData. Buttons call back into the
 * Invoke_ methods through methodWithParam strings that carry index.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;

public class WeaponSpirit : DisplaySpirit
{
	[HideInInspector]
	public Weapon weapon;
	[HideInInspector]
	public bool isEquip;
	[HideInInspector]
	public int style;
	[HideInInspector]
	public bool isSelected; // 只对装备页面中的战斗编队来说, 是否已选中编队中的一个.

	public bool isBaseSelect;// 选中的那个编队中的一个兵

	/// <summary>
	/// Starts as an empty FriendInfo, so code reading friendInfo before a friend overload runs does
	/// not meet a null object.
	/// </summary>
	public FriendInfo friendInfo = new FriendInfo();


	public GameObject weaponSprite;
	public SpriteText weaponName;
	public SpriteText friendName;
	public SpriteText text_Level;
	public SpriteText text_WeaponSkillLevel;
	public List<GameObject> stars;




	public UIProgressBar attack;
	public UIProgressBar rate;
	public UIProgressBar capacity;
	public SpriteText title_BG_Attack;
	public SpriteText title_BG_Rate;
	public SpriteText title_BG_Capacity;

	public UIButton weaponBorder;

	public SpriteAnimation weaponColor;

	public UIButton mask;

	public UIButton btnInfo;

	public GameObject weaponTexture;

	public List<GameObject> frameColor;


	public GameObject friendPic;//武器的朋友图片传入
	public SpriteText friendValue;				// 友情值

	public GameObject selectPic;

	public GameObject lockPic;
	public GameObject unlockPic;

	public GameObject beEquipPic;
	public GameObject obj_EquipParent;

	public GameObject obj_Parent_CPFrame;
	public GameObject obj_Parent_EnoughCP;
	public GameObject obj_Parent_Selecting;
	public GameObject obj_Parent_UnenoughCP;

	public UIButton obj_SelectingBtn;
	public GameObject obj_SelectingText;
	public GameObject obj_SelectedText;

	public SpriteText text_CP;
	public GameObject obj_LittleCP;
	public GameObject obj_EnoughCP;
	public GameObject obj_BigMask;

	public GameObject obj_GoldCP;
	public GameObject obj_SilverCP;
	public GameObject obj_CopperCP;

	public GameObject obj_WeaponCard;
	public GameObject obj_ExperienceCard;
	public ExperienceCardSprite experienceCardScript;
	public GameObject pre_ExpCard;

	// 临时
	private int curSelectWeaponIndex;
	/// <summary>
	/// curSelectWeaponIndex holds the equip slot that UIMenu_Equip reported as selected at the last
	/// Equip_CurEquipment draw.
	/// </summary>
	private Weapon realWeapon;





	public GameObject obj_LansquenetParent;
	public GameObject obj_Free;
	public GameObject obj_NoneFree;
	public SpriteText lansCoinText;
	public SpriteText lansGemText;
	public SpriteText fightText;

	public void Init(string _index,Weapon _weapon)
	{
		this.index	= _index;
		weapon		= _weapon;
		Init();
	}

	public override void Init()
	{
		if( weapon == null )
		{
			// 新手教程中某些情况下,需要武器为空,作为临时代替.
			return;
		}

		if( weapon.isExpCard )
		{
			if( obj_ExperienceCard == null )
			{
				// The experience card child is created only once and then reused, and it is
				// parented at this card's origin.
				obj_ExperienceCard = GameObject.Instantiate( pre_ExpCard ) as GameObject;
				obj_ExperienceCard.transform.parent = this.transform;
				obj_ExperienceCard.transform.localPosition = new Vector3(0,0,0);
			}
			experienceCardScript = obj_ExperienceCard.GetComponent<ExperienceCardSprite>();

			obj_WeaponCard.SetActive(false);
			obj_ExperienceCard.SetActive(true);
			experienceCardScript.InitExperienceCard( weapon );
			return;
		}

		if( obj_WeaponCard != null )
			obj_WeaponCard.SetActive(true);
		if( obj_ExperienceCard != null )
			obj_ExperienceCard.SetActive(false);





		if( selectPic != null )
		{
			if( isSelected )
				selectPic.active = true;
			else
				selectPic.active = false;
		}
		



		// Alpha 0 makes the mask fully transparent.
		mask.SetColor(new Color(1,1,1,0));
		
		if( weaponName != null )
			weaponName.Text = string.Empty;
		// friendName is cleared first because the prefix, the series name and then the weapon name
		// are appended in turn. Without the clear, text from an earlier Init would pile up.
		friendName.Text = string.Empty;
		
		UIMenu_DetailWeaponInfo.singleton.SetWeaponNamePrefix(friendName , weapon.WeaponName , weapon.star , false , false );
		// 设置系列信息
		GameConstant.SettingWeaponName(friendName,weapon.WeaponName);
		// 设置武器名字
		friendName.Text += weapon.name;

		
		// 设置星级信息
		GameConstant.SettingWeaponInfo(weapon,weaponColor,weaponTexture,stars,text_Level);
		// 设置框框
		GameConstant.SetWeaponFrame(frameColor[2],frameColor[1],frameColor[0],weapon.star,false);

		if( attack != null )
		{
			attack.Value = weapon.damage/GameConstant.MaxAttack;
			rate.Value = weapon.rate/GameConstant.MaxRate;
			// Each bar is the stat divided by its GameConstant maximum. Capacity is cast to float
			// so the division keeps its fraction.
			capacity.Value = (float)weapon.capacity/(float)GameConstant.MaxCapacity;
		}

		// 开局默认不显示情报按钮.
		btnInfo.gameObject.SetActive(false);

		// 左轮特例
		if( weapon.WeaponName == WEAPON_NAME.Desert_Eagle && weapon.star == 4 )
			weaponTexture.transform.localPosition = new Vector3( weaponTexture.transform.localPosition.x , -15 , weaponTexture.transform.localPosition.z );
	}



	/// <summary>
	/// Neither branch assigns the weapon field, yet star checks inside InitSomeObj read weapon
	/// rather than _weapon. The field must therefore already hold the intended weapon, for example
	/// from Init(string, Weapon).
	/// </summary>
	public void Init(WayToWeaponList _way,int _index,Weapon _weapon)
	{
		if( _way == WayToWeaponList.Equip_Strength_Base || _way == WayToWeaponList.Equip_Strength_Item )
			InitStrength( _way , _weapon , _index );
		else
			InitSomeObj( _way , _weapon , _index );
	}

	public void Init(WayToWeaponList _way,FriendInfo _info,Weapon _weapon)
	{
		friendInfo = _info;
		// index becomes the friend's id. The slot number passed on below is fixed at 0.
		Init( _info.friendId , _weapon );

		InitSomeObj(_way , _weapon , 0);
	}



	private void InitStrength(WayToWeaponList _way , Weapon _weapon , int _index)
	{
		// ActivateParentObj runs after InitSomeObj, so it resets the equip overlays that
		// InitSomeObj had hidden before the strength-screen mask is applied.
		InitSomeObj( _way , _weapon , _index );

		ActivateParentObj();
		// 强化页面中的武器,除了被选中编队的配兵外,其它均屏蔽. 
		if( isBaseSelect )
		{
			obj_BigMask.SetActive(true);
			obj_SelectingText.SetActive(true);
		}
		else
		{
			obj_BigMask.SetActive(false);
			obj_SelectingText.SetActive(false);
		}
		
		if( isSelected )
			selectPic.active = true;
		else
			selectPic.active = false;
		
		
	}




	private void InitSomeObj(WayToWeaponList _way , Weapon _weapon , int _index)
	{
		// The selection mark is cleared before the experience-card return, so experience cards
		// lose it too.
		if( selectPic != null )
			selectPic.active = false;


		

		if( _weapon.isExpCard )
			return;


		if( friendPic != null )
		{
			friendPic.SetActive(false);
			friendValue.Text = string.Empty;
		}
		
		btnInfo.gameObject.SetActive(false);
		
		text_WeaponSkillLevel.gameObject.SetActive(false);
		
		if( obj_EquipParent != null )
			obj_EquipParent.SetActive(false);
		
		if( !( lockPic == null || unlockPic == null ) )
		{
			// A locked weapon shows lockPic. Any other value hides both icons, so unlockPic is
			// only shown by LockWeapon.
			if( _weapon.locked == 1 )
			{
				lockPic.SetActive(true);
				unlockPic.SetActive(false);
			}
			else
			{
				lockPic.SetActive(false);
				unlockPic.SetActive(false);
			}
		}
		
		if( beEquipPic != null )
		{
			isEquip = false;
			// The card counts as equipped when _index appears in currentEquips.
			foreach( int n in GameRunningData.m_pIns.package.currentEquips )
			{
				if( _index == n )
					isEquip = true;
			}
			if( isEquip )
				beEquipPic.SetActive(true);
			else
				beEquipPic.SetActive(false);
		}

		if( obj_LansquenetParent != null )
			obj_LansquenetParent.SetActive(false);


		switch( _way )
		{
		case WayToWeaponList.None://大厅---基地仓库
			break;

		case WayToWeaponList.Stage_FriendSelect:
			SetNameFormat();
			
			btnInfo.gameObject.SetActive(true);
			btnInfo.transform.localPosition = new Vector3( btnInfo.transform.localPosition.x , -50 , btnInfo.transform.localPosition.z );
			btnInfo.scriptWithMethodToInvoke = this;
			// The button calls Invoke_FriendSelect with this card's index, which holds the friend
			// id when the friend overload was used.
			btnInfo.methodWithParam = "Invoke_FriendSelect(" + index + ")";

			DisplayLansquenetMoney();
			break;

		case WayToWeaponList.Equip_CurEquipment://大厅---装备页面---当前装备
			lockPic.SetActive(false);
			curSelectWeaponIndex = UIMenu_Equip.singleton.CurSelectWeaponFrame();
			DiaplayEquipmentWeapon( _index , _weapon , curSelectWeaponIndex );
			break;

		case WayToWeaponList.Equip_Evolution://大厅---装备页面---进化
			break;

		case WayToWeaponList.Equip_Strength_Base:// 进入强化页面的武器
		case WayToWeaponList.Equip_Strength_Item:// 进入强化页面的材料
			lockPic.SetActive(false);
			if( weapon.star > 1 )
			{
				text_WeaponSkillLevel.gameObject.SetActive(true);
				text_WeaponSkillLevel.transform.localPosition = new Vector3( 66 , text_WeaponSkillLevel.transform.localPosition.y , text_WeaponSkillLevel.transform.localPosition.z );
				// The skill badge appears only on cards above one star. Skill levels of 10 or more
				// display as "0".
				if( weapon.SkillLevel >= 10 )
					text_WeaponSkillLevel.Text = "0";
				else
					text_WeaponSkillLevel.Text = weapon.SkillLevel + string.Empty;
			}
			




			// The detail button is offered only when tutorialProgress is below zero.
			if( GameRunningData.m_pIns.userInfo.tutorialProgress < 0 )
			{
				btnInfo.gameObject.SetActive(true);
				btnInfo.transform.localPosition = new Vector3( btnInfo.transform.localPosition.x , -60 , btnInfo.transform.localPosition.z );
				btnInfo.scriptWithMethodToInvoke = this;
				btnInfo.methodWithParam = "Invoke_StrengthDetailInfo(" + index + ")";
			}
			break;

		case WayToWeaponList.Equip_WeaponSkill_Base:
		case WayToWeaponList.Equip_WeaponSkill_Item:
			if( weapon.star > 1 )
			{
				text_WeaponSkillLevel.gameObject.SetActive(true);
				text_WeaponSkillLevel.transform.localPosition = new Vector3( 66 , text_WeaponSkillLevel.transform.localPosition.y , text_WeaponSkillLevel.transform.localPosition.z );
				if( weapon.SkillLevel >= 10 )
					text_WeaponSkillLevel.Text = "0";
				else
					text_WeaponSkillLevel.Text = weapon.SkillLevel + string.Empty;
			}
		
			break;


		case WayToWeaponList.Equip_Sell:
			break;

		case WayToWeaponList.Equip_Package://大厅---装备页面---所有武器
			if( weapon.star > 1 )
			{
				text_WeaponSkillLevel.gameObject.SetActive(true);
				text_WeaponSkillLevel.transform.localPosition = new Vector3( 66 , text_WeaponSkillLevel.transform.localPosition.y , text_WeaponSkillLevel.transform.localPosition.z );
				if( weapon.SkillLevel >= 10 )
					text_WeaponSkillLevel.Text = "0";
				else
					text_WeaponSkillLevel.Text = weapon.SkillLevel + string.Empty;
			}
			break;


		case WayToWeaponList.Gashapon:
			beEquipPic.SetActive(false);
			break;

		case WayToWeaponList.Social_MyFriend:
			break;

		case WayToWeaponList.Social_SearchFriend:
			break;

		case WayToWeaponList.Social_FriendRequset:
			SetNameFormat();
			break;

		default:
			break;
		}
	}


	private void SetNameFormat()
	{
		if( weaponName != null )
			weaponName.Text = string.Empty;
		friendName.Text = string.Empty;

		// Names that pass IsTextAllNotJapanese go into weaponName at 1.1 scale. Other names go
		// into friendName, shrunk for length: 9 or more characters use 0.8, exactly 8 use 0.9, and
		// shorter names use 1.
		try {
			if( GameConstant.IsTextAllNotJapanese( friendInfo.name ) )
			{
				// 纯中文字符,输出大一点点.
				weaponName.transform.localScale = new Vector3( 1.1f , 1.1f , 1 );
				weaponName.Text = friendInfo.name;
			}
			else
			{
				// 含日文,判断一下长度..
				if( friendInfo.name.Length >= 9 )
					friendName.transform.localScale = new Vector3( 0.8f , 0.8f , 1 );
				else if( friendInfo.name.Length >= 8 )
					friendName.transform.localScale = new Vector3( 0.9f , 0.9f , 1 );
				else
					friendName.transform.localScale = new Vector3( 1 , 1 , 1 );
				
				friendName.Text = friendInfo.name;
			}
		}
		catch( System.Exception )
		{
			// Any exception in the block, such as a null weaponName in the first branch, falls
			// back to showing the friend id at 1.1 scale.
			friendName.transform.localScale = new Vector3( 1.1f , 1.1f , 1 );
			friendName.Text = friendInfo.friendId;
		}
	}




	public bool SetWeaponMakeup()
	{
		// The assignment yields the new state, so callers get true when the card has just become
		// marked.
		return selectPic.active = !selectPic.active;
	}

	public void ClearWeaponMakeup()
	{
		selectPic.active = false;
	}

	public bool SetFriendMakeUp()
	{
		return selectPic.active = !selectPic.active;
	}

	// 这个方法在装备界面
	public int SelectIt()
	{
		selectPic.active = true;
		// index must be numeric here. int.Parse throws for a non-numeric id.
		return int.Parse(index);
	}
	/// <summary>
	/// 设置武器锁住状态
	/// </summary>
	public void LockWeapon()
	{	
		// Toggles between 0 and 1. Any other value is left unchanged but is still written back.
		if(weapon.locked == 0)
		{
			weapon.locked = 1;
			lockPic.SetActive(true);
			unlockPic.SetActive(false);
		}
		else if(weapon.locked == 1)
		{
			weapon.locked = 0;
			lockPic.SetActive(false);
			unlockPic.SetActive(true);
		}
		// Writes the weapon into the package at the parsed index, so index must be a valid package
		// position.
		GameRunningData.m_pIns.package.weapons[int.Parse(index)] = weapon;
	}





	/// <summary>
	/// These handlers are reached through button methodWithParam strings, and _id is the text
	/// between the parentheses.
	/// </summary>
	public void Invoke_FriendDetailInfo(string _id)
	{
		SoundController.m_pIns.PlaySoundByName("Select");
		UIMenu_Social.singleton.MyFriendInfo(_id);
	}

	public void Invoke_FriendSelect(string _id)
	{
		SoundController.m_pIns.PlaySoundByName("Select");
		UIMenu_Stage.singleton.LookUpFriendInfo(_id);
	}

	public void Invoke_StrengthDetailInfo(string _id)
	{
		SoundController.m_pIns.PlaySoundByName("Select");
		UIMenu_Equip.singleton.Strength_CheckWeaponInfo(int.Parse( _id ));
	}


	// 装备界面的武器.
	public void DiaplayEquipmentWeapon(int _num , Weapon _singleWeapon , int _curSelected )
	{
		// Resets every overlay first. Only the branch chosen below switches one back on.
		ActivateParentObj();

		int pri = GameRunningData.m_pIns.curPriWeaponIndex;
		int sec = GameRunningData.m_pIns.curSecWeaponIndex;
		int thi = GameRunningData.m_pIns.curThiWeaponIndex;

		obj_Parent_CPFrame.SetActive(true);
		text_CP.Text = GlobalText.User_CP_Name + _singleWeapon.cp.ToString();
		// The big mask starts on. Only an unequipped weapon that the remaining leadership can
		// cover has it removed, which makes the card selectable.
		obj_BigMask.active = true;
		
		GameConstant.SettingWeaponFrame( _singleWeapon , obj_GoldCP , obj_SilverCP , obj_CopperCP , null );


		// 判断要展示哪一块内容.
		if( _num == pri && _curSelected == 1 )			// 所选武器是当前武器,且被选中状态
		{
			obj_SelectingText.gameObject.SetActive(true);
		}
		else if( _num == pri )							// 所选武器是当前武器,且是另外武器所选中的的,而且主武器是有一个item替代.
		{
			if( ( _curSelected == 2 && sec == -1 ) || ( _curSelected == 3 && thi == -1 ) )
			{
				// 替代有了
				obj_SelectedText.SetActive(true);
			}
			else
			{
				// 依然是usb内存,替代对象也有了.
				obj_EnoughCP.SetActive(true);
			}
		}
		else if( ( _num == sec && _curSelected == 2 ) || ( _num == thi && _curSelected == 3 ))
		{
			// item武器被所选中,这个武器是准备替换武器的所选择武器.
			obj_SelectingBtn.gameObject.SetActive(true);
			// The button calls Invoke_UnloadWeapon with the slot number.
			obj_SelectingText.gameObject.SetActive(true);
			
			obj_SelectingBtn.scriptWithMethodToInvoke = this;
			obj_SelectingBtn.methodWithParam = "Invoke_UnloadWeapon(" + _curSelected.ToString() + ")";
		}
		else if( _num == sec ) 
		{
			// item武器被所选中,这个武器不能替代主武器.
			if( _curSelected == 3 && thi == -1 )
			{
				// 替代有了
				obj_SelectedText.SetActive(true);
			}
			else
			{
				// 依然是usb内存,替代对象也有了.
				obj_EnoughCP.SetActive(true);
			}
		}
		else if( _num == thi )
		{
			// 这个武器是被第三武器所选中的. 编队限制只要有一个: 该武器只能挂载在第二武器位置.
			obj_EnoughCP.SetActive(true);
		}
		else
		{
			// Remaining leadership is the level's cap minus what is already used. With a cap of 50
			// and 42 used, 8 remain: a weapon costing 5 is unmasked, and one costing 10 shows
			// obj_LittleCP.
			int leftCP = GameConstant.GetLeaderShip_UpperLimit( GameRunningData.m_pIns.userInfo.level ) - 
						GameRunningData.m_pIns.curLeaderShip;
			int needCP = _singleWeapon.cp;
			if( leftCP >= needCP )
			{
				// 如果不满足以上所有情况,那么点击这个武器按钮就是设定.
				obj_BigMask.active = false;
			}
			else
			{
				// 领袖力不足
				obj_LittleCP.SetActive(true);
			}
		}
	}


	// 激活武器精灵的父物体.
	public void ActivateParentObj()
	{
		// Sets the equip overlays to a known default so that nothing from a previous draw of this
		// card stays visible.
		obj_EquipParent.SetActive(true);
		
		obj_Parent_CPFrame.SetActive(false);//leaderShip
		obj_Parent_EnoughCP.SetActive(false);
		obj_Parent_UnenoughCP.SetActive(false);
		obj_Parent_Selecting.SetActive(true);
		
		obj_SelectingBtn.gameObject.SetActive(false);//btn
		obj_SelectingText.gameObject.SetActive(false);//text
		obj_SelectedText.gameObject.SetActive(false);//text
	}



	/// <summary>
	/// Private, but reached by name from the button string set in DiaplayEquipmentWeapon.
	/// </summary>
	private void Invoke_UnloadWeapon(string _curSelected)
	{
		SoundController.m_pIns.PlaySoundByName("Back");

		// 卸载前,首先将储存起来的配装情况的文件修改, 不然就算卸载了,如果不是从load再次读取,还是会存在卸载的武器.
		GameRunningData.m_pIns.package.currentEquips.Remove( int.Parse( index ) );
		// 然后将游戏数据做修改.
		if( _curSelected == "3" )
			GameRunningData.m_pIns.curThiWeaponIndex = -1;
		else if( _curSelected == "2" )
		{
			// Emptying slot 2 moves the third weapon up. With sec = 4 and thi = 7, the result is
			// sec = 7 and thi = -1.
			GameRunningData.m_pIns.curSecWeaponIndex = GameRunningData.m_pIns.curThiWeaponIndex;
			GameRunningData.m_pIns.curThiWeaponIndex = -1;
		}
		
		// 让装备页面重新加载槽点上的数据.
		UIMenu_Equip.singleton.DirectToEquipment();
	}



	private void DisplayLansquenetMoney()
	{
		obj_LansquenetParent.SetActive(true);

		// Type 0 hides only obj_NoneFree. Veteran types hide the free mark and gem text and show
		// the coin cost, while SpecialTroop shows the gem cost instead.
		if( friendInfo.lansquenetType == 0 )
		{
			obj_NoneFree.SetActive(false);
		}
		else if( friendInfo.lansquenetType == LansquenetType.Veteran_3Star )
		{
			obj_Free.SetActive(false);
			lansGemText.gameObject.SetActive(false);
			
			lansCoinText.Text = GameConstant.Lansquenet_CostCoins_3Star + string.Empty;
		}
		else if( friendInfo.lansquenetType == LansquenetType.Veteran_4Star )
		{
			obj_Free.SetActive(false);
			lansGemText.gameObject.SetActive(false);
			
			lansCoinText.Text = GameConstant.Lansquenet_CostCoins_4Star + string.Empty;
		}
		else if( friendInfo.lansquenetType == LansquenetType.SpecialTroop )
		{
			obj_Free.SetActive(false);
			lansCoinText.gameObject.SetActive(false);
			
			lansGemText.Text = GameConstant.Lansquenet_CostGems + string.Empty;
		}
		
		// The fight value comes from the friend weapon's star and level, and it is set for every
		// type.
		fightText.Text = GameConstant.Lansquenet_GetFight( friendInfo.weapon.star , friendInfo.weapon.Level ) + string.Empty;
	}
	
	
	
	

}
