/*
 * Runs the equipment menu as a small state machine over EquipUIState. Button handlers record three
 * things: where the player came from (curUIPanel), which slot or item was picked, and whether
 * weapons or materials are listed. They then call StateTranslation, which maps the current state
 * and the pressed button to a target state and passes it to EntryAction. EntryAction hides every
 * panel, then shows and fills the target through ScrollListManager, UIMenuControl and the sub-menu
 * singletons, and only then shifts curUIState into lastUIState. Leaving the equipment panel sends
 * the three equipped indices to the server if they differ from the snapshot taken on entry. The
 * strengthen flow partly bypasses the machine, toggling panels directly and tracking its sub-step
 * in selectedState, while Update reveals the back button after a delay and times out the
 * locked-feature hint.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIMenu_Equip : MonoBehaviour {

	public GameObject				obj_Root;				    // 整个游戏的Root

	public GameObject				Root_BtnEquip;			// 主界面（按钮）

	/// <summary>
	/// Root_Equipment may be unassigned; EntryAction loads it from Resources on first use, which is
	/// why HideAll null-checks it along with Root_Evolution and Root_SkillUp.
	/// </summary>
	public GameObject				Root_Equipment;			// 装备
	public GameObject				Root_Strengthen;		// 强化
	public GameObject				Root_StrengthenSelect;	// 强化
	public GameObject				Root_Evolution;		// 进化
	/// <summary>
	/// Prefab instantiated under obj_Root when Root_Evolution is still null; Pre_SkillUp plays the
	/// same role for Root_SkillUp.
	/// </summary>
	public GameObject				Pre_Evolution;			// 进化
	public GameObject				Root_SkillUp;			// 武器技能
	public GameObject				Pre_SkillUp;			// 武器技能
	public GameObject				Root_Sell;				// 卖器
	public GameObject				Root_Package;			// 查看背包
	public GameObject				Root_DetailInfo;		// 详细信息
	public GameObject				Button_Back;			// 返回按钮
	/// <summary>
	/// Shown for plain package browsing and strengthen base selection; hidden when the package is
	/// opened to pick an equip or evolution weapon.
	/// </summary>
	public GameObject				obj_PackageCount;		// 背包占用
	public SpriteText				text_PackageCounts;		// 背包个数
	/// <summary>
	/// Badge whose text EntryAction(Equip) sets from the stored new-weapon count, capped at "10+"
	/// and hidden at zero.
	/// </summary>
	public SpriteText				text_PackageNewWeapon;	// 获得新武器
	
	public Animation				anim_Equip;				// 装备设置动画
	public Animation				anim_Strength_Head;		// 强化装备-顶部栏动画
	public Animation				anim_Strength_Main;		// 强化装备-主界面动画
	public Animation				anim_Strength_Item;		// 强化装备-选择武器
	public Animation				anim_Sell_Head;			// 贩卖栏动画
	public Animation				anim_Package_Head;		// 仓库自带栏动画
	public Animation				anim_Package_Main;		// 仓库主体动画
	public SpriteText				changeItemText;			// 仓库方式
	/// <summary>
	/// Weapon/material toggle; EntryAction hides it on every transition, and only the sell and
	/// plain package cases show it again.
	/// </summary>
	public GameObject				obj_ItemChange;			// 武器/材料切换
	
	public GameObject				obj_LockSkill;			// 锁定技能按钮
	public GameObject				obj_LockEvolution;		// 锁定进化按钮
	public SpriteText				lockSkillText;			// 锁定技能按钮文字
	public SpriteText				lockSkillDesc;			// 锁定技能描述
	
	public Animation				anim_LockBtn;			// 锁定功能-提示动画
	public string					tempString;
	
	public GameObject				button_Equipment;
	public GameObject				button_Strengthen;

	public GameObject				obj_BaseSelect;
	public GameObject				obj_ItemSelect;
	public GameObject				button_ConfirmItem;
	public GameObject				button_StartStrength;
	
	public UIButton					button_SkillUp;
	public UIButton					button_Evolution;
	
	public SpriteText				lockEvolutionText;		// 锁定进化文字
	
	/// <summary>
	/// Written at the end of EntryAction, so inside its switch this still holds the state being
	/// left; StrengthWeaponBase and Invoke_SelectItemWeaponConfirm also set it directly.
	/// </summary>
	[HideInInspector]
	public EquipUIState				curUIState;		// 装备界面状态
	private EquipUIButton			curUIButton;	// 装备按钮状态
	/// <summary>
	/// Used by the package Back button to return to whichever panel opened the package.
	/// </summary>
	[HideInInspector]
	public EquipUIState				lastUIState;	// 装备界面上个状态
	/// <summary>
	/// Non-NONE while a strengthen base or material list is open; Invoke_Back then closes that list
	/// itself instead of going through StateTranslation.
	/// </summary>
	private STRENGTH_SELECT			selectedState;	// 强化界面状态
	/// <summary>
	/// Decides whether DetailInfo shows a weapon keyed by curSelectWeapon_DetailInfo or a material
	/// keyed by curSelectMaterial_DetailInfo, and which list package and sell open with.
	/// </summary>
	private ItemsType				itemType;		// 材料种类
	
	private int						curSelectWeapon_DetailInfo;		// 当前武器选择（信息）
	private string					curSelectMaterial_DetailInfo;	// 当前材料选择（信息）
	/// <summary>
	/// Equip slot number 1, 2 or 3 chosen in Invoke_EquipWeapon; slot n maps to currentEquips[n-1].
	/// </summary>
	private int						curSelectWeapon_Package;		// 当前武器选择（仓库）

	/// <summary>
	/// Which panel opened the weapon list or detail view; the package fill branch and DetailInfo
	/// Back both dispatch on it.
	/// </summary>
	private WayToWeaponList			curUIPanel;		// 查看武器来自哪个界面
	
	private int						curCP = 13;
	
	private float					tempTime;
	/// <summary>
	/// Setting this is a delayed show: Update reveals Button_Back after about 0.4 seconds, then
	/// clears the flag.
	/// </summary>
	[HideInInspector]
	public bool						isBackBtnEnabeld;

	private int						curUpgradeCP = 21;
	
	//	最大属性
	private float					maxAttack = 100;
	private float					maxFiringRate = 1000;
	private float					maxCapacity = 100;
	
	/// <summary>
	/// Seconds the locked-feature hint stays visible before StopLockAnim hides it.
	/// </summary>
	private float					lockInterval = 0.6f;
	private bool					IsLockAnimStop = false;
	private float					lockTimes;

	/// <summary>
	/// Saved scroll position restored once when a list is shown again; Vector3.zero means nothing
	/// is saved, and the list opens at its default position.
	/// </summary>
	private Vector3					weaponListOldPos = Vector3.zero;
	/// <summary>
	/// True when the package or sell panel lists materials instead of weapons; Invoke_Material
	/// flips it.
	/// </summary>
	private bool					isMaterialList;
	
	
	#region Mono Function
	public static UIMenu_Equip singleton = null;
	void Awake () {
		// Other components reach this menu only through this static, so a second instance would
		// replace the first.
		singleton = this;
		curUIState = EquipUIState.Equip;
		lastUIState = EquipUIState.None;
		curUIPanel = WayToWeaponList.None;
	}

	void Start () {
		weaponListOldPos = Vector3.zero;
	}

	void Update () {
		if (isBackBtnEnabeld)
		{
			// Time builds up only while the flag is set; at 60 fps about 25 frames pass before the
			// button appears.
			tempTime += Time.deltaTime;
			if (tempTime > 0.4f)
			{
				tempTime = 0;
				isBackBtnEnabeld = false;
				Button_Back.SetActive(true);
			}
		}
		// Runs every frame while a hint raised by TipLockGameObject is up.
		if (IsLockAnimStop) {
			StopLockAnim ();
		}
	}
	#endregion
	
	#region Unity
	// 设置界面总入口
	public void EnterEquipMenu ()
	{
		// Because curUIState is forced to Equip before EntryAction, the leave-equipment check
		// there sends no weapon change, and lastUIState ends up as Equip.
		curUIState = EquipUIState.Equip;
		lastUIState = EquipUIState.None;
		curUIPanel = WayToWeaponList.None;
		selectedState = STRENGTH_SELECT.NONE;
		obj_ItemChange.SetActive(false);
		EntryAction (EquipUIState.Equip);
		MenuTutorialLogic.singleton.Tutorial_AtEquipBtn ();
		// The equipment panel's singleton can be null here, so its CP position is reset only when
		// it exists.
		if (Equip_SelectEquipment.singleton != null) {
			Equip_SelectEquipment.singleton.SettingCPPos (null);
		}
	}
	
	// 贩卖入口
	public void EnterSellMenu ()
	{
		// Calls EntryAction directly, without the isFirstBtnScaling guard or the itemType reset
		// done in Invoke_Sell, so the last itemType decides which list opens first.
		curUIPanel = WayToWeaponList.Equip_Sell;
		EntryAction(EquipUIState.State_Sell);
	}
	
	// 强化（母体）
	public void EnterStrengthMenu()
	{
		curUIPanel = WayToWeaponList.Equip_Strength_Base;
		// Invoke_Strengthen returns early while isFirstBtnScaling is set; curUIPanel is then the
		// only change.
		Invoke_Strengthen();
	}

	public void SetEquipLastState()
	{
		// With lastUIState cleared, a later package Back falls through to the main Equip panel.
		lastUIState = EquipUIState.None;
	}
	

	#endregion
	
	
	#region Common - 通用逻辑，统一管理状态跳转
	// 装备界面状态机 - 控制界面跳转
	public void StateTranslation (EquipUIButton _button)
	{
		// Each state accepts only certain buttons. Any other button in that state is ignored, and
		// so is any state with no branch here, such as State_StrengthSelect or State_WeaponSkill.
		if (curUIState == EquipUIState.Equip)
		{
			if (_button == EquipUIButton.Equipment)
			{
				EntryAction(EquipUIState.State_Equipment);
			}
			else if (_button == EquipUIButton.Sell)
			{
				EntryAction(EquipUIState.State_Sell);
			}
			else if (_button == EquipUIButton.Package)
			{
				EntryAction(EquipUIState.State_Package);
			}
		}
		else if (curUIState == EquipUIState.State_Equipment)
		{
			// These are separate ifs, not else-ifs, but a single button value can match at most
			// one of them.
			if ( _button == EquipUIButton.Back )
			{
				EntryAction(EquipUIState.Equip);
			}
			if ( _button == EquipUIButton.Info )
			{
				EntryAction(EquipUIState.DetailInfo);
			}
			if ( _button == EquipUIButton.Weapon )
			{
				EntryAction(EquipUIState.State_Package);
			}
		}
		else if (curUIState == EquipUIState.State_Evolution)
		{
			if ( _button == EquipUIButton.Back )
			{
				EntryAction(EquipUIState.Equip);
			}
			else if ( _button == EquipUIButton.Info )
			{
				EntryAction(EquipUIState.DetailInfo);
			}
			else if ( _button == EquipUIButton.Evolution_Selected )
			{
				EntryAction(EquipUIState.State_Package);
			}
		}
		else if (curUIState == EquipUIState.State_Strength)
		{
			if ( _button == EquipUIButton.Back )
			{
				EntryAction(EquipUIState.Equip);
			}
		}
		else if (curUIState == EquipUIState.State_Sell)
		{
			if ( _button == EquipUIButton.Back )
			{
				EntryAction(EquipUIState.Equip);
			}
		}
		else if (curUIState == EquipUIState.State_Package)
		{
			if ( _button == EquipUIButton.Back )
			{
				// lastUIState is the state that opened the package; for example Equipment, then
				// package, then Back returns to Equipment, and any other origin returns to the
				// main panel.
				if ( lastUIState == EquipUIState.State_Equipment )
				{
					EntryAction(EquipUIState.State_Equipment);
				}
				else if (lastUIState == EquipUIState.State_Strength)
				{
					EntryAction(EquipUIState.State_Strength);
				}
				else if (lastUIState == EquipUIState.State_Evolution)
				{
					EntryAction(EquipUIState.State_Evolution);
				}
				else
				{
					EntryAction(EquipUIState.Equip);
				}
			}
			else if ( _button == EquipUIButton.SelectWeapon )
			{
				EntryAction(EquipUIState.State_Equipment);
			}
			else if ( _button == EquipUIButton.Evolution )
			{
				EntryAction(EquipUIState.State_Evolution);
			}
			else if ( _button == EquipUIButton.Strength )
			{
				EntryAction(EquipUIState.State_Strength);
			}
			else if ( _button == EquipUIButton.Info )
			{
				EntryAction(EquipUIState.DetailInfo);
			}
		}
		else if (curUIState == EquipUIState.DetailInfo)
		{
			// The detail view returns according to curUIPanel, not lastUIState.
			if ( _button == EquipUIButton.Back )
			{
				if ( curUIPanel == WayToWeaponList.Equip_CurEquipment )
				{
					EntryAction(EquipUIState.State_Equipment);
				}
				else if ( curUIPanel == WayToWeaponList.Equip_Package)
				{
					// Leaving a package weapon's detail view calls postWeaponLockInfoToServer
					// before the package list is rebuilt.
					UIMenuControl.singleton.postWeaponLockInfoToServer();
					EntryAction(EquipUIState.State_Package);
				}
				else if ( curUIPanel == WayToWeaponList.Equip_Evolution )
				{
					EntryAction(EquipUIState.State_Evolution);
				}
				else if (curUIPanel == WayToWeaponList.Equip_Strength_Base)
				{
					// The strengthen lists are reopened through their own handlers rather than
					// EntryAction, so curUIState is not changed on this path.
					UIMenuControl.singleton.WeaponInfoPlane.SetActive(false);
					Invoke_SelectBaseWeapon();
				}
				else if (curUIPanel == WayToWeaponList.Equip_Strength_Item)
				{
					UIMenuControl.singleton.WeaponInfoPlane.SetActive(false);
					Invoke_SelectItemWeapon();
				}
			}
		}
	}
	#endregion

	#region 跳转
	/// <summary>
	/// Coroutine that places the button panel at x 300 and starts its animation after a wait of a
	/// few milliseconds.
	/// </summary>
	private IEnumerator PlayDefaultPanel () {
		Root_BtnEquip.transform.localPosition = new Vector3(300, 0, 0);
		yield return new WaitForSeconds(0.003f);
		anim_Equip.Play();
	}
	// 跳转
	private void EntryAction(EquipUIState _state)
	{
		// Leaving the equipment panel for anything but the package list or a detail view ends
		// weapon editing. If any current index differs from the snapshot taken in
		// Invoke_Equipment, all three are sent with success and failure callbacks.
		if(curUIState == EquipUIState.State_Equipment &&
			_state != EquipUIState.State_Package &&
			_state != EquipUIState.DetailInfo ){					// 离开装备界面时进行武器切换判断
			if(GameRunningData.m_pIns.curPriWeaponIndex != GameRunningData.m_pIns.oldPriWeaponIndex ||
			   GameRunningData.m_pIns.curSecWeaponIndex != GameRunningData.m_pIns.oldSecWeaponIndex ||
			   GameRunningData.m_pIns.curThiWeaponIndex != GameRunningData.m_pIns.oldThiWeaponIndex ){
				C2SManager.m_pIns.WeaponEquip(GameRunningData.m_pIns.curPriWeaponIndex, 
				                              GameRunningData.m_pIns.curSecWeaponIndex, 
				                              GameRunningData.m_pIns.curThiWeaponIndex,
				                              new EventResult(UIMenuControl.singleton.EquipWeaponSuccess), 
				                              new EventResult(UIMenuControl.singleton.EquipWeaponFailed));
			}
		}	
		// Every transition starts from a blank screen, and each case below re-enables only its own
		// roots.
		HideAll();
		obj_ItemChange.SetActive(false);
		switch (_state)
		{
		case EquipUIState.Equip:
			isBackBtnEnabeld = false;
			Root_BtnEquip.SetActive(true);
			weaponListOldPos = Vector3.zero;
			Root_BtnEquip.transform.localPosition = new Vector3(300, 0, 0);
			anim_Equip.Play();
			// Example: a stored count of 3 shows "3", 12 shows "10+", and 0 hides the badge.
			int newPackgeWeaponCount = ProfileManager.GetSingleton().GetInt("PackageNewWeaponCount",0);
			if(newPackgeWeaponCount == 0){
				text_PackageNewWeapon.gameObject.SetActive(false);
			}
			else{
				text_PackageNewWeapon.gameObject.SetActive(true);
				if(newPackgeWeaponCount <= 10){
					text_PackageNewWeapon.Text = newPackgeWeaponCount + string.Empty;
				}
				else{
					text_PackageNewWeapon.Text = "10+";
				}
			}
			// Returning to the main panel resets any pending evolution data and re-applies the
			// locked or unlocked look of the skill and evolution buttons.
			if(UIMenu_Evolution.singleton != null){
				UIMenu_Evolution.singleton.ResetEvolutionData();
			}
			DoesUnlockSkillUp ();
			//重置包裹中的武器滚动列表
			ScrollListManager.instance.packageList.HideWeaponScrollBtn();
			break;
		case EquipUIState.State_Equipment:
			isBackBtnEnabeld = true;
			if(Root_Equipment != null){
				Root_Equipment.SetActive(true);
			}
			else{
				// Loaded from Resources on first entry and parented under obj_Root at its local
				// origin; later entries reuse the same object.
				Root_Equipment	=	(GameObject)Instantiate(Resources.Load("Prefabs/Equip_Equipment"));
				Root_Equipment.transform.parent	=	obj_Root.transform;
				Root_Equipment.transform.localPosition	=	new Vector3(0,0,0);
			}
			// Equip_SelectEquipment.singleton is used here without a null check, so it must exist
			// once the panel is shown or created.
			Equip_SelectEquipment.singleton.Init_EquipmentPlane ();
			break;
			
			case EquipUIState.State_Strength:
			isBackBtnEnabeld = true;
			Root_Strengthen.SetActive(true);
			anim_Strength_Head.Play();
			anim_Strength_Main.Play();
			StrengthenController.instance.HiddenWeaopon();
			break;
			
			case EquipUIState.State_StrengthSelect:
			isBackBtnEnabeld = true;
			Root_StrengthenSelect.SetActive(true);
			// Lists weapons for curUIPanel; scroll buttons appear only above four entries, the
			// same threshold used throughout this class.
			ScrollListManager.instance.UpdatePackageWeaponElements(curUIPanel);
			
			ScrollListManager.instance.packageList.HiddenItem();
			ScrollListManager.instance.ShowPackageList(ScrollListManager.instance.packageList);
			anim_Package_Head.Play();
			if(ScrollListManager.instance.packageList.spirits.Count > 4)
			{
				UIMenuControl.singleton.normalWeaponSrollList.ShowWeaponScrollBtn();
			}
			break;
			
			case EquipUIState.State_Evolution:
			isBackBtnEnabeld = true;
			if(Root_Evolution != null){
				Root_Evolution.SetActive(true);
			}
			else{
				Root_Evolution = Instantiate(Pre_Evolution,new Vector3(0,0,0),Quaternion.identity) as GameObject;
				Root_Evolution.transform.parent = obj_Root.transform;
				Root_Evolution.transform.localPosition = new Vector3(0,0,0);
			}

			// Checked again because the result of Instantiate is cast with as, which yields null
			// when the object is not a GameObject.
			if(Root_Evolution != null){
				UIMenu_Evolution.singleton.EnterToEvolution();
			}
			break;
			
			case EquipUIState.State_WeaponSkill:
			// An existing skill root is re-shown with the back button hidden, while a missing one
			// is only created from Pre_SkillUp; if neither exists, the skill menu is not entered.
			if(Root_SkillUp != null){
				isBackBtnEnabeld = false;
				Button_Back.SetActive(false);
				Root_SkillUp.SetActive(true);
			}
			else if(Pre_SkillUp != null){
				Root_SkillUp = Instantiate(Pre_SkillUp,new Vector3(0,0,0),Quaternion.identity) as GameObject;
				Root_SkillUp.transform.parent = obj_Root.transform;
				Root_SkillUp.transform.localPosition = new Vector3(0,0,0);
			}
			if(Root_SkillUp != null){
				UIMenu_WeaponSkill.singleton.EnterSkillMenu();
			}
			
			break;

		case EquipUIState.State_Package:
				isBackBtnEnabeld = true;
				Root_Package.SetActive(true);
				obj_PackageCount.SetActive(false);
				
			// Opening the package to fill an equip slot or choose an evolution weapon lists
			// weapons only, ordered by Sorted_EquipmentWeaponCP with equipped ones at the head.
			// Equip mode also hides experience cards, and evolution mode hides max-star weapons.
			// Any other origin is plain browsing with the weapon/material toggle and the usage
			// count.
			if(curUIPanel == WayToWeaponList.Equip_CurEquipment ||curUIPanel == WayToWeaponList.Equip_Evolution){
					ScrollListManager.instance.UpdatePackageWeaponElements(curUIPanel);
				Equip_SelectEquipment.singleton.obj_PlayerCP.SetActive(false);
				if(curUIPanel == WayToWeaponList.Equip_CurEquipment){
					Equip_SelectEquipment.singleton.SettingCPPos(anim_Package_Head.gameObject);
					ScrollListManager.instance.HideAllExpCard();
				}
				if(curUIPanel == WayToWeaponList.Equip_Evolution){
					ScrollListManager.instance.HiddenMaxStarWeapon(ScrollListManager.instance.packageList);
				}
					ScrollListManager.instance.Sorted_EquipmentWeaponCP(ScrollListManager.instance.packageList);
					ScrollListManager.instance.EquipedWeaponAtHead(ScrollListManager.instance.packageList);
					ScrollListManager.instance.ShowPackageList(ScrollListManager.instance.packageList);
					if(ScrollListManager.instance.packageList.spirits.Count > 4)
					{
						UIMenuControl.singleton.normalWeaponSrollList.ShowWeaponScrollBtn();
					}
					obj_ItemChange.SetActive(false);
					obj_PackageCount.SetActive(false);
				}
				else{
					// itemType picks the starting list; ChangeMaterialOrWeapons then fills it and
					// refreshes the count.
					if(itemType == ItemsType.WEAPON){
						isMaterialList = false;
					}
					else if(itemType == ItemsType.MATERIAL){
						isMaterialList = true;
					}
					ScrollListManager.instance.SettingWayToMaterialList(WayToMaterialList.Material_Package);
					ChangeMaterialOrWeapons();
					obj_ItemChange.SetActive(true);
					obj_PackageCount.SetActive(true);
				}
				anim_Package_Head.Play();
			// Opening the package clears the new-weapon counter that feeds the badge.
			MarkupPackageWeapon();
			
			break;
			
			case EquipUIState.State_Sell:
				isBackBtnEnabeld = true;
				Root_Sell.SetActive(true);
				obj_ItemChange.SetActive(true);
				// Sell opens with the material frame closed and the list chosen by itemType, which
				// Invoke_Sell sets to weapons.
				ScrollListManager.instance.SettingWayToMaterialList(WayToMaterialList.Material_Sell);
				UIMenu_Sell.singleton.CloseMaterialFrame();
				anim_Sell_Head.Play();
				MarkupPackageWeapon();
				if(itemType == ItemsType.WEAPON){
					isMaterialList = false;
				}
				else if(itemType == ItemsType.MATERIAL){
					isMaterialList = true;
				}
				ChangeMaterialOrWeapons();
			break;
			
			case EquipUIState.DetailInfo:
				Root_DetailInfo.SetActive(true);
				isBackBtnEnabeld = true;
				// Weapon details come either from the evolution menu's chosen weapon or from the
				// package entry keyed by curSelectWeapon_DetailInfo. Since curUIState still holds
				// the state being left, the final if/else shows the lock control only when
				// arriving from the package list and overrides the earlier HideWeaponLock calls.
				if(itemType == ItemsType.WEAPON)
				{
					if(curUIPanel == WayToWeaponList.Equip_Evolution)
					{
						UIMenuControl.singleton.DisplayDetailWeaponInfo(UIMenu_Evolution.singleton.CheckWeaponDetailInfo());
						UIMenu_DetailWeaponInfo.singleton.HideWeaponLock();
					}
					else
					{
						// The key is set by Invole_WeaponInfo, DetailWeaponInfo or
						// Strength_CheckWeaponInfo before this transition.
						Weapon w = GameRunningData.m_pIns.package.weapons[curSelectWeapon_DetailInfo];
						UIMenuControl.singleton.DisplayDetailWeaponInfo(w);
						if (curUIState == EquipUIState.State_Equipment || curUIState == EquipUIState.State_StrengthSelect) {
							UIMenu_DetailWeaponInfo.singleton.HideWeaponLock();
						}
					}
					if(curUIState == EquipUIState.State_Package){
						UIMenu_DetailWeaponInfo.singleton.ShowWeaponLock();
					}
					else {
						UIMenu_DetailWeaponInfo.singleton.HideWeaponLock();
					}
				}
				else if(itemType == ItemsType.MATERIAL)
				{
					MaterialBase mb = GameRunningData.m_pIns.package.materials[curSelectMaterial_DetailInfo];
					UIMenu_DetailWeaponInfo.singleton.DisplayMaterialDeatilInfo(mb);
				}
			break;

		}
		// Updated only after the switch, so the cases above can still test the state being left.
		lastUIState = curUIState;
		curUIState = _state;
	}
	
    
	public int CurSelectWeaponFrame(){
		return curSelectWeapon_Package;
	}
	
	//	返回主界面
	public void BackToMain()
	{
		EntryAction(EquipUIState.Equip);
	}
	
	/// <summary>
	/// Maps the chosen slot to its equipped package key, or returns -1 when the slot is outside 1
	/// to 3 or still empty; for example, slot 3 with two weapons equipped gives -1.
	/// </summary>
	public int CurEquipWeaponIndex()
	{
		int equipCount = GameRunningData.m_pIns.package.currentEquips.Count;
		if( curSelectWeapon_Package == 1 && equipCount >= 1 )
		{
			return GameRunningData.m_pIns.package.currentEquips[0];
		}
		else if( curSelectWeapon_Package == 2 && equipCount >= 2 )
		{
			return GameRunningData.m_pIns.package.currentEquips[1];
		}
		else if( curSelectWeapon_Package == 3 && equipCount >= 3 )
		{
			return GameRunningData.m_pIns.package.currentEquips[2];
		}
		else
		{
			return -1;
		}
	}
	
	// 返回当前详细信息武器的id
	public int GetCurSelectWeaponIndex()
	{
		return curSelectWeapon_DetailInfo;
	}

	// 刷新仓库显示
	public void RefreshPackageCounts()
	{
		obj_PackageCount.SetActive(true);
		// The expression is evaluated left to right, so the two counts add before the string
		// joins: 30 weapons and 12 materials with a limit of 50 show "42/50".
		int maxCounts = GameConstant.GetPackage_UpperLimit(GameRunningData.m_pIns.userInfo.level,GameRunningData.m_pIns.userInfo.bagEnlageTimes);
		text_PackageCounts.Text = GameRunningData.m_pIns.package.weapons.Count + GameRunningData.m_pIns.package.materials.Count + "/" + maxCounts;
	}

	/// <summary>
	/// Hides every equipped weapon, plus every other weapon with locked == 1, from the package list
	/// by id string. Equipped ids go in first, and the inner loop skips them in the second pass, so
	/// no id is listed twice.
	/// </summary>
	public void HideEquipedWeapon () {
		bool b = false;
		List<string> listSprite = new List<string>();
		Package p = GameRunningData.m_pIns.package;
		foreach (int weaponId in p.currentEquips) {
			listSprite.Add(weaponId+"");
		}
		foreach (KeyValuePair<int, Weapon> iter in p.weapons) {
			foreach (int temp in p.currentEquips) {
				if (temp == iter.Key) {
					b=true;break;
				}
			}
			if (!b && iter.Value.locked == 1) {
				listSprite.Add (iter.Key+"");
			}
			// Reset for each weapon; otherwise one equipped match would keep every later weapon
			// out of the locked check.
			b = false;
		}
		string[] temps = new string[listSprite.Count];
		for (int i=0;i<listSprite.Count;i++) {
			temps[i] = listSprite[i];
		}
		ScrollListManager.instance.packageList.HiddenItem (temps);
	}

	//	隐藏所有
	private void HideAll()
	{
		// Only lazily created roots are null-checked, so the others must be assigned in the scene.
		// Besides the panels, this also empties the sell selection and hides both lists and their
		// scroll buttons.
		Root_BtnEquip.SetActive(false);
		Button_Back.SetActive(false);
		if(Root_Equipment != null)
			Root_Equipment.SetActive(false);
		if(Root_Evolution != null)
			Root_Evolution.SetActive(false);
		if(Root_SkillUp != null)
			Root_SkillUp.SetActive(false);
		Root_Strengthen.SetActive(false);
		Root_StrengthenSelect.SetActive(false);
		Root_Sell.SetActive(false);
		Root_Package.SetActive(false);
		Root_DetailInfo.SetActive(false);
		UIMenuControl.singleton.WeaponInfoPlane.SetActive(false);
		
		UIMenu_Sell.singleton.ClearSellWeapons();                        // 卖器界面的卖器列表            
		ScrollListManager.instance.HidePackageList(ScrollListManager.instance.packageList);
		ScrollListManager.instance.HidePackageList(ScrollListManager.instance.materialsList);
		UIMenuControl.singleton.normalWeaponSrollList.HideWeaponScrollBtn();
		UIMenuControl.singleton.MaterialsScrollist.HideWeaponScrollBtn();
	}
	#endregion
	
	#region Invoke用方法定义
	/// <summary>
	/// Lets other components jump to any state directly, skipping StateTranslation's per-state
	/// button checks.
	/// </summary>
	public void CommenChangeState (EquipUIState _state) {
		this.EntryAction (_state);
	}

	//	===================================== Invoke =====================================
	
	// 装备按钮
	void Invoke_Equipment ()
	{
		// Presses are ignored while isFirstBtnScaling is set; most button handlers below share
		// this guard.
		if(GameRunningData.m_pIns.isFirstBtnScaling){
			return;
		}
		
		PlaySelectAudio();
		
		// Snapshot that EntryAction compares against when the player leaves the equipment panel,
		// to decide whether to post a weapon change.
		GameRunningData.m_pIns.oldPriWeaponIndex = GameRunningData.m_pIns.curPriWeaponIndex;
		GameRunningData.m_pIns.oldSecWeaponIndex = GameRunningData.m_pIns.curSecWeaponIndex;
		GameRunningData.m_pIns.oldThiWeaponIndex = GameRunningData.m_pIns.curThiWeaponIndex;
		
		curUIPanel = WayToWeaponList.Equip_CurEquipment;
		StateTranslation(EquipUIButton.Equipment);
		
		// 教学相关
		if (GameRunningData.m_pIns.userInfo.tutorialProgress == 7)
		{
			UIMenu_Tutorial.singleton.Equip_BrightSubWeaponColumn();
		}
	}
	
	// 强化按钮
	void Invoke_Strengthen ()
	{
		if(GameRunningData.m_pIns.isFirstBtnScaling){
			return;
		}
		
		PlaySelectAudio();
		
		// OpenStrengthenPanel moves the panel back to the origin in case HiddStrengthenPanel left
		// it 500 units up. Its SetActive is undone by HideAll and then redone by the
		// State_Strength case.
		StrengthenController.instance.Reset();
		OpenStrengthenPanel();

		EntryAction(EquipUIState.State_Strength);
		StrengthenController.instance.RefeshInterface();
		StrengthenController.instance.EnterStrengthen();
		
		if (GameRunningData.m_pIns.userInfo.tutorialProgress == 12)
			GameTutorialManager.singleton.Strength_IntroduceDilog();
	}
	
	// 进化按钮
	void Invoke_Evolution ()
	{
		// When evolution is still locked, the press plays the lock sound and shows the hint in
		// lockSkillDesc instead of opening.
		if (!IsEvolutionTutorialOver ()) {
			SoundController.m_pIns.PlaySoundByName("Locked");
			TipLockGameObject(lockSkillDesc,GlobalText.Equip_Evolution_Lock);
			return;
		}
		PlaySelectAudio();
		
		curUIPanel = WayToWeaponList.Equip_Evolution;
		EntryAction(EquipUIState.State_Evolution);
	}
	
	// 贩卖按钮
	void Invoke_Sell ()
	{
		if(GameRunningData.m_pIns.isFirstBtnScaling){
			return;
		}
		PlaySelectAudio();
		
		curUIPanel = WayToWeaponList.Equip_Sell;
		itemType = ItemsType.WEAPON;
		isMaterialList = false;
		StateTranslation(EquipUIButton.Sell);
	}
	
	// 仓库按钮
	void Invoke_Package ()
	{
		if(GameRunningData.m_pIns.isFirstBtnScaling){
			return;
		}
		PlaySelectAudio();
		
		curUIPanel = WayToWeaponList.Equip_Package;
		itemType = ItemsType.WEAPON;
		isMaterialList = false;
		StateTranslation(EquipUIButton.Package);
	}
	
	// 武器技能按钮
	void Invoke_SkillUp ()
	{
		
		if(GameRunningData.m_pIns.isFirstBtnScaling){
			return;
		}
		// Unlike evolution, this handler tests isFirstBtnScaling before the lock check.
		if (!IsSkillUpTutorialOver ()) {
			SoundController.m_pIns.PlaySoundByNameSolo("Locked");
			TipLockGameObject(lockSkillDesc,GlobalText.Equip_WeaponSkill_LockSkill);
			return;
		}
		
		PlaySelectAudio();
		
		EntryAction(EquipUIState.State_WeaponSkill);
	}
	
	// 武器技能按钮
	void Invoke_SkillUP_Tutorial ()
	{
		PlaySelectAudio();
		
		EntryAction(EquipUIState.State_WeaponSkill);
		// Rebinds the skill button to Invoke_SkillUp, so later presses go through its guard and
		// lock check.
		button_SkillUp.methodToInvoke = "Invoke_SkillUp";
	}
	
	// 装备武器
	public void Invoke_EquipWeapon (string _num)
	{
		PlaySelectAudio();
		
		// With no secondary weapon, slot 3 cannot be opened.
		if(GameRunningData.m_pIns.curSecWeaponIndex == -1){
			if(_num == "3"){
				return;
			}
		}
		
		curSelectWeapon_Package = int.Parse(_num);
		// Groups as (slot 1 and primary set) or (slot 2 and secondary set) or (slot 3 and third
		// set), because && binds tighter than ||. When the slot is filled, its weapon's cp is
		// taken off curLeaderShip; slot 2, for example, subtracts weapons[currentEquips[1]].cp.
		if(curSelectWeapon_Package == 1 && GameRunningData.m_pIns.curPriWeaponIndex != -1 || 
		   curSelectWeapon_Package == 2 && GameRunningData.m_pIns.curSecWeaponIndex != -1 || 
		   curSelectWeapon_Package == 3 && GameRunningData.m_pIns.curThiWeaponIndex != -1)
		{
			GameRunningData.m_pIns.curLeaderShip -= 
					GameRunningData.m_pIns.package.weapons[GameRunningData.m_pIns.package.currentEquips[curSelectWeapon_Package-1]].cp;
		}
		
		Equip_SelectEquipment.singleton.RefreshEquipCP();
		
		
		curUIPanel = WayToWeaponList.Equip_CurEquipment;

		StateTranslation(EquipUIButton.Weapon);
		
		if (GameRunningData.m_pIns.userInfo.tutorialProgress == 7)
		{
			UIMenu_Tutorial.singleton.Equip_BrightOneWeapon();
		}
	}
	
	// 选择武器
	public void Invoke_SelectWeapon (string _curIndex)
	{
		// Rejects a weapon whose id shares its first four characters with a weapon in another
		// slot. The slot being replaced is skipped, so replacing slot 1 compares only against
		// currentEquips[1] and [2].
		int curIndex = int.Parse(_curIndex);

		string curWeaponID = GameRunningData.m_pIns.package.weapons[curIndex].id;
		List<int> currentEquips = GameRunningData.m_pIns.package.currentEquips;
		
		for(int i = 0; i < currentEquips.Count; i++)
		{
			if(curSelectWeapon_Package - 1 == i){
				continue;
			}
			string tempWeaponID = GameRunningData.m_pIns.package.weapons[currentEquips[i]].id;
			if(curWeaponID.Substring(0,4).StartsWith(tempWeaponID.Substring(0,4)))
			{
				DialogManager.instance.Init(GlobalText.Equip_Title,GlobalText.Equipment_OnlyWeapon,null);
				return;
			}
		}

		// Slot 1 is overwritten in place, while slots 2 and 3 append when the list is not yet long
		// enough; Invoke_EquipWeapon keeps slot 3 closed while the secondary index is -1.
		if(curSelectWeapon_Package == 1)
		{
			GameRunningData.m_pIns.package.currentEquips[0] = curIndex;
			GameRunningData.m_pIns.curPriWeaponIndex = curIndex;
		}
		else if(curSelectWeapon_Package == 2)
		{
			if(GameRunningData.m_pIns.package.currentEquips.Count > 1){
				GameRunningData.m_pIns.package.currentEquips[1] = curIndex;
			}
			else{
				GameRunningData.m_pIns.package.currentEquips.Add(curIndex);
			}
			GameRunningData.m_pIns.curSecWeaponIndex = curIndex;
		}
		else if(curSelectWeapon_Package == 3)
		{
			if(GameRunningData.m_pIns.package.currentEquips.Count > 2){
				GameRunningData.m_pIns.package.currentEquips[2] = curIndex;
			}
			else{
				GameRunningData.m_pIns.package.currentEquips.Add(curIndex);
			}
			GameRunningData.m_pIns.curThiWeaponIndex = curIndex;
		}
		
		// The list item is cast directly, so it must be a WeaponSpirit or the cast throws.
		DisplaySpirit spirit = ScrollListManager.instance.packageList.GetItem (curIndex+"");
		WeaponSpirit w = (WeaponSpirit)spirit;
		w.isEquip = true;
		// SelectWeapon in State_Package leads back to the equipment panel.
		StateTranslation(EquipUIButton.SelectWeapon);
		#region 教学相关
		if (GameRunningData.m_pIns.userInfo.tutorialProgress == 7)
		{
			GameTutorialManager.singleton.EndTutorial_EquipWeapon();
		}
		#endregion
	}

	public void DirectToEquipment () {
		StateTranslation(EquipUIButton.SelectWeapon);
	}
	
	// 返回按钮
	void Invoke_Back ()
	{
		SoundController.m_pIns.PlaySoundByName("Back");
		
		// During strengthen base or material selection, Back closes the list and shows the
		// strengthen panel directly, leaving curUIState unchanged. From a detail view, or in any
		// other case, it goes through StateTranslation.
		if((selectedState == STRENGTH_SELECT.SELECT_ITEM || selectedState == STRENGTH_SELECT.SELECT_WEAPON) &&
			curUIState != EquipUIState.DetailInfo)
		{
			selectedState = STRENGTH_SELECT.NONE;
			Root_StrengthenSelect.SetActive (false);
			
			Root_Package.SetActive (false);
			OpenStrengthenPanel ();
			anim_Strength_Head.Play();
			anim_Strength_Main.Play();
			ScrollListManager.instance.HidePackageList(ScrollListManager.instance.packageList);
		}
		else
		{
			StateTranslation(EquipUIButton.Back);
		}
	}
	
	// 详细信息
	public void Invole_WeaponInfo (string num)
	{
		PlaySelectAudio();
		
		// Slot numbers outside 1 to 3 keep the previous curSelectWeapon_DetailInfo, and an empty
		// slot (-1) stops before any transition.
		int curNum = int.Parse(num);
		if(curNum == 1){
			curSelectWeapon_DetailInfo = GameRunningData.m_pIns.curPriWeaponIndex;
		}
		else if(curNum == 2){
			curSelectWeapon_DetailInfo = GameRunningData.m_pIns.curSecWeaponIndex;
		}
		else if(curNum == 3){
			curSelectWeapon_DetailInfo = GameRunningData.m_pIns.curThiWeaponIndex;
		}
		itemType = ItemsType.WEAPON;

		if(curSelectWeapon_DetailInfo == -1){
			return;
		}
		
		StateTranslation(EquipUIButton.Info);
	}
	
	// 武器来自 (仓库)
	public void DetailWeaponInfo (int _index)
	{
		// The list's scroll position is saved so that returning from the detail view reopens it in
		// the same place.
		weaponListOldPos =  ScrollListManager.instance.packageList.transform.localPosition;
		itemType = ItemsType.WEAPON;

		curSelectWeapon_DetailInfo = _index;
		
		StateTranslation(EquipUIButton.Info);
	}
	// 材料来自 (仓库)
	public void DetailWeaponInfo_Material (string _index)
	{
		weaponListOldPos =  ScrollListManager.instance.materialsList.transform.localPosition;
		itemType = ItemsType.MATERIAL;

		curSelectMaterial_DetailInfo = _index;
		StateTranslation(EquipUIButton.Info);
	}

	// 强化选择武器查看信息
	public void Strength_CheckWeaponInfo (int _index)
	{
		weaponListOldPos =  ScrollListManager.instance.packageList.transform.localPosition;
		itemType = ItemsType.WEAPON;
		
		curSelectWeapon_DetailInfo = _index;
		// Calls EntryAction directly because StateTranslation has no Info transition from the
		// strengthen states.
		EntryAction(EquipUIState.DetailInfo);
	}
	
	// 关闭返回按钮
	public void CloseBackBtn ()
	{
		isBackBtnEnabeld = false;
		Button_Back.SetActive (false);
	}
	
	// 打开返回按钮
	public void OpenBackBtn ()
	{
		Button_Back.SetActive (true);
	}
	
	// 打开强化界面
	public void OpenStrengthenPanel ()
	{
		UIMenuControl.singleton.normalWeaponSrollList.HideWeaponScrollBtn();
		// Moving the panel back to the origin undoes the offset from HiddStrengthenPanel.
		Root_Strengthen.transform.localPosition = new Vector3(0f, 0f, 0f);
		Root_Strengthen.SetActive(true);
	}
	
	// 隐藏强化界面
	public void HiddStrengthenPanel ()
	{
		// Hides the panel by moving it 500 units up while it stays active, so OpenStrengthenPanel
		// can restore it by position alone.
		Root_Strengthen.transform.localPosition = new Vector3(0f, 500f, 0f);
	}
	
	// 选择进行强化的武器
	public void StrengthWeaponBase (int _index)
	{
		// Sets curUIState directly instead of calling EntryAction, so no HideAll runs and
		// lastUIState keeps its value; the list is closed and the panel reopened by hand.
		curUIState = EquipUIState.State_Strength;
		UIMenuControl.singleton.normalWeaponSrollList.HideWeaponScrollBtn();
		selectedState = STRENGTH_SELECT.NONE;
		Root_Package.SetActive (false);
		OpenStrengthenPanel ();
		anim_Strength_Head.Play();
		anim_Strength_Main.Play();
		ScrollListManager.instance.HidePackageList(ScrollListManager.instance.packageList);
		
		StrengthenController.instance.CheckWeaponIsSelected(_index);

		StrengthenController.instance.SelectBaseWeapon(_index);
		isBackBtnEnabeld = true;
		StrengthenController.instance.HiddenWeaopon();
		
		if (GameRunningData.m_pIns.userInfo.tutorialProgress == 12)
		{
			GameTutorialManager.singleton.Strength_IntroduceDilog_ItemSelect();
			UIMenu_Tutorial.singleton.Strength_BrightItemSelectBtn();
		}
	}
	
	// 选择进行强化的母体
	public void Invoke_SelectBaseWeapon ()
	{
		// Marks the base-selection sub-step that Invoke_Back checks.
		selectedState = STRENGTH_SELECT.SELECT_WEAPON;
		PlaySelectAudio();
		
		HiddStrengthenPanel ();
		curUIPanel = WayToWeaponList.Equip_Strength_Base;
		// Clearing the flag as well stops Update from showing the back button again while the list
		// is open.
		isBackBtnEnabeld = false;
		Button_Back.SetActive (false);
		Root_Package.SetActive (true);
		RefreshPackageCounts();
		anim_Package_Head.Play();
		ScrollListManager.instance.UpdatePackageWeaponElements(curUIPanel);
		ScrollListManager.instance.packageList.HiddenItem();
		ScrollListManager.instance.HideAllExpCard();
		ScrollListManager.instance.EquipedWeaponAtHead(ScrollListManager.instance.packageList);
		// Restores a saved scroll position once, then clears it so the next fresh entry starts at
		// the default position.
		if(weaponListOldPos != Vector3.zero)
		{
			ScrollListManager.instance.ShowPackageList(ScrollListManager.instance.packageList,weaponListOldPos);
			weaponListOldPos = Vector3.zero;
		}
		else
		{
			ScrollListManager.instance.ShowPackageList(ScrollListManager.instance.packageList);
		}
		
		if(ScrollListManager.instance.packageList.spirits.Count > 4)
		{
			UIMenuControl.singleton.normalWeaponSrollList.ShowWeaponScrollBtn();
		}
		
		// 教学相关
		if (GameRunningData.m_pIns.userInfo.tutorialProgress == 12)
		{
			UIMenu_Tutorial.singleton.Strength_SelectBaseWeapon();
		}

		MarkupPackageWeapon();

	}

	// 选择进行强化的材料武器
	public void Invoke_SelectItemWeapon ()
	{
		selectedState = STRENGTH_SELECT.SELECT_ITEM;
		PlaySelectAudio();
		
		// Material selection needs a base weapon first; while the controller's index is -1, a
		// dialog appears instead of the list.
		if(StrengthenController.instance.index == -1){
			DialogManager.instance.Init(GlobalText.Dialog_Strength_SelectBaseWeapon,GlobalText.Strengthen_NeedSelectBase,null);
		}
		else
		{
			isBackBtnEnabeld = false;
			Button_Back.SetActive(false);
			Root_StrengthenSelect.SetActive(true);
			curUIPanel = WayToWeaponList.Equip_Strength_Item;
			ScrollListManager.instance.UpdatePackageWeaponElements(curUIPanel);
			
			// Equipped and locked weapons are removed from the material choices before sorting.
			HideEquipedWeapon();
			
			ScrollListManager.instance.SortByWeaponExp(ScrollListManager.instance.packageList);
			if(weaponListOldPos != Vector3.zero)
			{
				ScrollListManager.instance.ShowPackageList(ScrollListManager.instance.packageList,weaponListOldPos);
				weaponListOldPos = Vector3.zero;
			}
			else
			{
				ScrollListManager.instance.ShowPackageList(ScrollListManager.instance.packageList);
			}
			
			if(ScrollListManager.instance.packageList.spirits.Count > 4)
			{
				UIMenuControl.singleton.normalWeaponSrollList.ShowWeaponScrollBtn();
			}
			anim_Strength_Item.Play();
			HiddStrengthenPanel ();
		}
		
		if (GameRunningData.m_pIns.userInfo.tutorialProgress == 12)
		{
			UIMenu_Tutorial.singleton.Strength_SelectItemWeapon();
		}
	}
	
	// 确认选择强化材料武器
	public void Invoke_SelectItemWeaponConfirm ()
	{
		// Leaves the selection sub-step and returns to the strengthen panel; as in
		// StrengthWeaponBase, curUIState is set at the end and directly.
		selectedState = STRENGTH_SELECT.NONE;
		SoundController.m_pIns.PlaySoundByName("Select");

		OpenStrengthenPanel ();
		Button_Back.SetActive (true);
		anim_Strength_Head.Play();
		anim_Strength_Main.Play();
		Root_StrengthenSelect.SetActive(false);
		ScrollListManager.instance.HidePackageList(ScrollListManager.instance.packageList);
		
		isBackBtnEnabeld = true;

		StrengthenController.instance.SelectItemConfirm();
		
		if (GameRunningData.m_pIns.userInfo.tutorialProgress == 12)
		{
			UIMenu_Tutorial.singleton.Strength_StartStrengthening();
		}
		curUIState = EquipUIState.State_Strength;
	}

	// 隐藏黑布
	public void Invoke_ChickMask () {
		// Closes the detail overlay and the strengthen mask together; at tutorialProgress 13 it
		// then calls BrightBattleBtn.
		UIMenu_DetailWeaponInfo.singleton.RevertPosition ();
		UIMenuControl.singleton.HiddDeatilWeaponInfo ();
		StrengthenController.instance.HiddMask();

		if (GameRunningData.m_pIns.userInfo.tutorialProgress > 0)
		{
			if (GameRunningData.m_pIns.userInfo.tutorialProgress == 13)
			{
				UIMenu_Tutorial.singleton.BrightBattleBtn();
			}
		}
	}
	#endregion
	
	#region 一些功能逻辑
	// 界面播放点击声音
	private void PlaySelectAudio () {
		SoundController.m_pIns.PlaySoundByName("Select");
	}

	private void MarkupPackageWeapon () {
		// Resetting the stored count hides the badge the next time the main panel is entered.
		ProfileManager.GetSingleton().SetInt("PackageNewWeaponCount",0);
		UIMenuControl.singleton.RefreshPackageWeapons();
	}
	#endregion
	
	#region 按钮操作
	private void Invoke_Material()
	{
		SoundController.m_pIns.PlaySoundByName("Select");
		
		// Each press flips between the two lists, and ChangeMaterialOrWeapons reads the flag.
		isMaterialList = !isMaterialList;
		
		ChangeMaterialOrWeapons();
	}
	
	public void ChangeMaterialOrWeapons()
	{
		// In weapon mode, sell hides equipped and locked weapons, sorts by price and drops pending
		// sell picks; other origins list all weapons with equipped ones moved first and restore
		// the saved scroll position. In material mode the weapon list is hidden and materials are
		// shown. Each mode shows its own scroll buttons only above four entries and hides the
		// other list's.
		if(!isMaterialList)
		{
			changeItemText.Text = GlobalText.ItemChange_Weapon;
			ScrollListManager.instance.HidePackageList(ScrollListManager.instance.materialsList);
			if(curUIPanel == WayToWeaponList.Equip_Sell){
				ScrollListManager.instance.UpdatePackageWeaponElements(curUIPanel);
				HideEquipedWeapon();
				ScrollListManager.instance.SortByWeaponPrice(ScrollListManager.instance.packageList);
				ScrollListManager.instance.ShowPackageList(ScrollListManager.instance.packageList);
				UIMenu_Sell.singleton.ClearSellWeapons();
			}
			else{
				ScrollListManager.instance.UpdatePackageWeaponElements(curUIPanel);
				ScrollListManager.instance.packageList.HiddenItem();
				ScrollListManager.instance.MoveEquipedHead();
				if(weaponListOldPos != Vector3.zero)
				{
					ScrollListManager.instance.ShowPackageList(ScrollListManager.instance.packageList,weaponListOldPos);
					weaponListOldPos = Vector3.zero;
				}
				else
				{
					ScrollListManager.instance.ShowPackageList(ScrollListManager.instance.packageList);
				}
			}
			UIMenuControl.singleton.MaterialsScrollist.HideWeaponScrollBtn();
			if(ScrollListManager.instance.packageList.spirits.Count > 4)
			{
				UIMenuControl.singleton.normalWeaponSrollList.ShowWeaponScrollBtn();
			}
			else
			{
				UIMenuControl.singleton.normalWeaponSrollList.HideWeaponScrollBtn();
			}
				
			
		}
		else
		{
			changeItemText.Text = GlobalText.ItemChange_Material;
			ScrollListManager.instance.HidePackageList(ScrollListManager.instance.packageList);
			// Switching to materials also drops any weapons already picked for selling.
			UIMenu_Sell.singleton.ClearSellWeapons();
			if(weaponListOldPos != Vector3.zero)
			{
				ScrollListManager.instance.ShowPackageList(ScrollListManager.instance.materialsList, weaponListOldPos);
				weaponListOldPos = Vector3.zero;
			}
			else
			{
				ScrollListManager.instance.ShowPackageList(ScrollListManager.instance.materialsList);
			}
			
			UIMenuControl.singleton.normalWeaponSrollList.HideWeaponScrollBtn();
			if(ScrollListManager.instance.materialsList.spirits.Count > 4)
			{
				UIMenuControl.singleton.MaterialsScrollist.ShowWeaponScrollBtn();
			}
			else
			{
				UIMenuControl.singleton.MaterialsScrollist.HideWeaponScrollBtn();
			}
		}
		// The usage count is refreshed in both modes, which also makes obj_PackageCount visible.
		RefreshPackageCounts();
	}
	#endregion
	
	
	// 检查进化和武器技能功能是否已经解锁
	public void DoesUnlockSkillUp () {
		// Applies the unlocked look (lock icon hidden, yellow label, white button) or the locked
		// look (lock icon shown, white label, button greyed at 0.45 with 0.7 alpha) to skill and
		// evolution separately, then hides any open hint.
		bool b1, b2;
		if(IsSkillUpTutorialOver()) {
			b2 = true;
		}
		else {
			b2 = false;
		}
		
		if(b2) {
			obj_LockSkill.SetActive(false);
			lockSkillText.SetColor(new Color(1,0.9647059f,0));
			button_SkillUp.SetColor(new Color(1,1,1));
		}
		else {
			obj_LockSkill.SetActive(true);
			lockSkillText.SetColor(new Color(1,1,1));
			button_SkillUp.SetColor(new Color(0.45f,0.45f,0.45f,0.7f));
		}
		
		if(IsEvolutionTutorialOver()) {
			b1 = true;
		}
		else {
			b1 = false;
		}

		if(b1) {
			obj_LockEvolution.SetActive(false);
			lockEvolutionText.SetColor(new Color(1,0.9647059f,0));
			button_Evolution.SetColor(new Color(1,1,1));
		}
		else {
			obj_LockEvolution.SetActive(true);
			lockEvolutionText.SetColor(new Color(1,1,1));
			button_Evolution.SetColor(new Color(0.45f,0.45f,0.45f,0.7f));
		}
		
		lockSkillDesc.gameObject.SetActive (false);
	}
	
	// 解锁武器技能按钮
	public void UnlockSkillUpBtn () {
		// Applies the skill button's unlocked look without re-running IsSkillUpTutorialOver.
		obj_LockSkill.SetActive(false);
		lockSkillText.SetColor(new Color(1,0.9647059f,0));
		button_SkillUp.SetColor(new Color(1,1,1));
	}
	
	// 提示未解锁
	private void TipLockGameObject (SpriteText _spriteText, string _desc) {
		// The flag is set first so Update starts timing; the hint starts at zero scale, and Stop
		// followed by Play restarts anim_LockBtn from the beginning.
		IsLockAnimStop = true;
		anim_LockBtn.Stop ();
		_spriteText.Text = _desc;
		_spriteText.transform.localScale = Vector3.zero;
		_spriteText.gameObject.SetActive(true);
		anim_LockBtn.Play();
	}
	
	// 停止提示动画
	private void StopLockAnim () {
		// Hides lockSkillDesc once the accumulated time passes lockInterval; with 0.6 seconds at
		// 60 fps that is about 37 frames.
		lockTimes += Time.deltaTime;
		if (lockTimes > lockInterval) {
			lockSkillDesc.gameObject.SetActive(false);
			IsLockAnimStop = false;
			lockTimes = 0f;
		}
	}
	
	// 检查武器技能是否完成教学
	public bool IsSkillUpTutorialOver() {
		int userLevel = GameRunningData.m_pIns.userInfo.level;
		int tutorialProgress = GameRunningData.m_pIns.userInfo.tutorialProgress;
		// True only when the level reaches UnlockLevel_UpgradeSkill and the progress equals either
		// skill node or is below Tutorial_Evolution_EndTeachNode; any other progress returns false
		// whatever the level.
		if (tutorialProgress == GameConstant.Tutorial_UpgradeSkill_EndTeachNode || 
		    tutorialProgress == GameConstant.Tutorial_UpgradeSkill_BeginningTeachNode || 
		    tutorialProgress < GameConstant.Tutorial_Evolution_EndTeachNode)
		{
			if (userLevel >= GameConstant.UnlockLevel_UpgradeSkill) {
				return true;
			}
		}
		
		return false;
	}
	
	// 检查武器进化是否完成教学
	public bool IsEvolutionTutorialOver () {
		int userLevel = GameRunningData.m_pIns.userInfo.level;
		int tutorialProgress = GameRunningData.m_pIns.userInfo.tutorialProgress;
		// Follows the shape of IsSkillUpTutorialOver: progress at or below the evolution beginning
		// node, or equal to either skill node, plus a level of at least UnlockLevel_Evolution.
		if (tutorialProgress <= GameConstant.Tutorial_Evolution_BeginningTeachNode ||
		    tutorialProgress == GameConstant.Tutorial_UpgradeSkill_BeginningTeachNode ||
		    tutorialProgress == GameConstant.Tutorial_UpgradeSkill_EndTeachNode)
		{
			if (userLevel >= GameConstant.UnlockLevel_Evolution) {
				return true;
			}
		}
		return false;
	}
}
