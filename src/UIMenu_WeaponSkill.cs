/*
 * The weapon skill upgrade panel of the equip menu (prefab Pre_SkillUp). The player puts in the
 * weapon whose skill goes up (package list in mode Equip_WeaponSkill_Base), up to four material
 * weapons with the same skill (mode Equip_WeaponSkill_Item) and, if he likes, gem boosts: each
 * material adds GameConstant.SkillUp_NormalProbability and each boost SkillUp_ClickGemsFactor
 * percent, up to 100. Invoke_Upgrade hands the choice to WeaponUpgradeSkillManager.ClickBtnEvent,
 * which checks, asks, rolls and charges, then calls CloseDoorAnim: the materials are gone from the
 * package either way, the package is saved and the detail view shows the skill level before and
 * after until the screen is touched (SkillUpEnd).
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMenu_WeaponSkill : MonoBehaviour {

	public GameObject					obj_Main;				// 技能升级主面板
	public WeaponUpgradeSkillManager	upgradeManager;

	public WeaponBorder					baseWeapon;				// 升级技能的武器
	public GameObject					obj_SelectBase;			// 提示: 放入武器
	public WeaponBorder[]				itemWeapons;			// 素材武器
	public GameObject					obj_SelectItem;			// 提示: 放入素材

	public SpriteText					text_SkillName;
	public SpriteText					text_SkillLevel;		// 当前等级 -> 下一等级
	public SpriteText					text_CostCoins;
	public SpriteText					text_CostGems;			// 宝石提升概率的花费
	public SpriteText					text_Probability;

	public UIButton						button_SelectWeapon;
	public UIButton						button_SelectItem;
	public UIButton						button_ProUp;
	public UIButton						button_Upgrade;
	public UIButton						button_Back;

	private const int					MaxItemCount = 4;

	private int							baseIndex = -1;			// 武器的背包编号
	private List<int>					itemIndexs = new List<int>();
	private int							clickCounts;			// 宝石提升的次数
	private WayToWeaponList				listWay = WayToWeaponList.None;	// 正在选择的列表
	private bool						isTutorial;

	public static UIMenu_WeaponSkill singleton = null;

	#region Mono Function
	void Awake () {
		singleton = this;
		if (upgradeManager == null) {
			upgradeManager = GetComponent<WeaponUpgradeSkillManager>();
		}
	}

	void Start () {
		button_SelectWeapon.scriptWithMethodToInvoke = this;
		button_SelectWeapon.methodToInvoke = "Invoke_SelectWeapon";
		button_SelectItem.scriptWithMethodToInvoke = this;
		button_SelectItem.methodToInvoke = "Invoke_SelectItem";
		button_ProUp.scriptWithMethodToInvoke = this;
		button_ProUp.methodToInvoke = "Invoke_ProUp";
		button_Upgrade.scriptWithMethodToInvoke = this;
		button_Upgrade.methodToInvoke = "Invoke_Upgrade";
		button_Back.scriptWithMethodToInvoke = this;
		button_Back.methodToInvoke = "Invoke_Back";
	}
	#endregion

	#region 入口
	// 进入武器技能界面
	public void EnterSkillMenu ()
	{
		obj_Main.SetActive(true);
		obj_Main.transform.localPosition = Vector3.zero;
		baseIndex = -1;
		ClearItems();
		clickCounts = 0;
		listWay = WayToWeaponList.None;
		RefreshPanel();

		isTutorial = GameRunningData.m_pIns.userInfo.tutorialProgress == GameConstant.Tutorial_UpgradeSkill_BeginningTeachNode;
		if (isTutorial) {
			GameTutorialManager.singleton.SkillUp_IntroduceSelectWeapon();
		}
	}

	// 列表中选择了升级的武器
	public void CurrentSelectedUpgradeWeapon (string _index)
	{
		int index = int.Parse(_index);
		Weapon weapon = GameRunningData.m_pIns.package.weapons[index];
		// Weapons under two stars and experience cards have no skill to raise.
		if (weapon.isExpCard || weapon.star < 2 || string.IsNullOrEmpty(weapon.skillId)) {
			DialogManager.instance.Init(GlobalText.Reward_TipHead, GlobalText.Equip_WeaponSkill_NoneSkill, null);
			return;
		}
		if (weapon.SkillLevel >= weapon.maxSkilllevel) {
			DialogManager.instance.Init(GlobalText.Reward_TipHead, GlobalText.Equip_WeaponSkill_MaxSkillLevel, null);
			return;
		}
		// Another weapon drops the materials and boosts chosen for the old one.
		if (index != baseIndex) {
			ClearItems();
			clickCounts = 0;
		}
		baseIndex = index;
		ClosePackageList();
		RefreshPanel();

		if (isTutorial) {
			GameTutorialManager.singleton.SkillUp_IntroduceSelectItem();
		}
	}

	// 列表中选择(或取消)素材武器
	public void CurrentSelectTheItem (string _index)
	{
		int index = int.Parse(_index);
		if (baseIndex == -1 || index == baseIndex) {
			return;
		}
		WeaponSpirit spirit = ScrollListManager.instance.packageList.GetItem(_index) as WeaponSpirit;

		if (itemIndexs.Contains(index)) {
			itemIndexs.Remove(index);
			Mark(spirit, false);
		}
		else {
			Weapon weapon = GameRunningData.m_pIns.package.weapons[index];
			if (GameRunningData.m_pIns.package.currentEquips.Contains(index) || weapon.locked == (int)LOCK_STATE.LOCK) {
				DialogManager.instance.Init(GlobalText.Reward_TipHead, GlobalText.Equip_WeaponSkill_HasLockedWeapon, null);
				return;
			}
			if (GetProbability() >= 100) {
				DialogManager.instance.Init(GlobalText.Reward_TipHead, GlobalText.Equip_WeaponSkill_MaxSkillWeapon, null);
				return;
			}
			if (itemIndexs.Count >= MaxItemCount) {
				return;
			}
			itemIndexs.Add(index);
			Mark(spirit, true);

			if (isTutorial) {
				GameTutorialManager.singleton.SkillUp_IntroduceProUp_First();
			}
		}
		RefreshPanel();
	}

	/// <summary>
	/// The reply to the upgrade came back (gold and gems are already taken). _oldWeapon is the
	/// weapon as it was before, for the before/after lines.
	/// </summary>
	public void CloseDoorAnim (bool _isSuccess, Weapon _oldWeapon)
	{
		Package package = GameRunningData.m_pIns.package;
		Weapon weapon = package.weapons[baseIndex];

		// The materials are used up whether the roll succeeded or not.
		string[] removes = new string[itemIndexs.Count];
		for (int i = 0; i < itemIndexs.Count; i++) {
			removes[i] = itemIndexs[i] + string.Empty;
			package.weapons.Remove(itemIndexs[i]);
		}
		if (removes.Length > 0) {
			ScrollListManager.instance.RemoveWeapon(removes);
		}
		itemIndexs.Clear();
		clickCounts = 0;
		ProfileManager.GetSingleton().SavePackageInfo();
		ScrollListManager.instance.UpdateOnWeapon(baseIndex);

		UIMenu_DetailWeaponInfo.singleton.CloseDoor(delegate {
			obj_Main.SetActive(false);
			UIMenu_DetailWeaponInfo.singleton.RaisePanel();
			UIMenu_DetailWeaponInfo.singleton.DisplayDetailInfo(weapon, false);
			UIMenu_DetailWeaponInfo.singleton.HideWeaponLock();
			// A failed roll shows the same level on both sides.
			UIMenu_DetailWeaponInfo.singleton.AfterSkillUpInfo(_oldWeapon, weapon);
			SoundController.m_pIns.PlaySoundByName(_isSuccess ? "Update-Skill" : "Locked");
			UIMenu_DetailWeaponInfo.singleton.OpenTheTipOfTouchScreen(new Vector3(0, -232.0f, -1));
			// SkillUpEnd is reached by name from the detail panel's mask.
			UIMenu_DetailWeaponInfo.singleton.SetMaskMethod(this, "SkillUpEnd");
		});
	}
	#endregion

	#region 按钮
	private void Invoke_SelectWeapon ()
	{
		SoundController.m_pIns.PlaySoundByName("Select");
		OpenPackageList(WayToWeaponList.Equip_WeaponSkill_Base);
	}

	private void Invoke_SelectItem ()
	{
		SoundController.m_pIns.PlaySoundByName("Select");
		if (baseIndex == -1) {
			DialogManager.instance.Init(GlobalText.Reward_TipHead, GlobalText.Equip_WeaponSkill_TipNoWeapons, null);
			return;
		}
		OpenPackageList(WayToWeaponList.Equip_WeaponSkill_Item);
	}

	// 宝石提升概率
	private void Invoke_ProUp ()
	{
		SoundController.m_pIns.PlaySoundByName("Select");
		if (baseIndex == -1) {
			DialogManager.instance.Init(GlobalText.Reward_TipHead, GlobalText.Equip_WeaponSkill_TipNoWeapons, null);
			return;
		}
		if (GetProbability() >= 100) {
			DialogManager.instance.Init(GlobalText.Reward_TipHead, GlobalText.Equip_WeaponSkill_MaxSkillWeapon, null);
			return;
		}
		// The gems of all boosts so far plus this one must be at hand; they are taken after the roll.
		int nextGems = 0;
		int needGems = GameConstant.SkillUp_NeedGems(GameRunningData.m_pIns.package.weapons[baseIndex].SkillLevel, clickCounts + 1, ref nextGems);
		if (needGems > GameRunningData.m_pIns.userInfo.gem) {
			GameConstant.DirectToBuyGemTips(needGems - GameRunningData.m_pIns.userInfo.gem);
			return;
		}
		clickCounts++;
		RefreshPanel();

		if (isTutorial) {
			GameTutorialManager.singleton.SkillUP_StartingBtn();
		}
	}

	private void Invoke_Upgrade ()
	{
		SoundController.m_pIns.PlaySoundByName("Select");
		upgradeManager.ClickBtnEvent(baseIndex, new List<int>(itemIndexs), GetProbability(), clickCounts);
	}

	private void Invoke_Back ()
	{
		SoundController.m_pIns.PlaySoundByName("Back");
		// With a list open, Back closes it and keeps what was picked.
		if (listWay != WayToWeaponList.None) {
			bool fromItems = listWay == WayToWeaponList.Equip_WeaponSkill_Item;
			ClosePackageList();
			RefreshPanel();
			if (isTutorial && fromItems) {
				GameTutorialManager.singleton.SkillUP_IntroduceGemsBtn();
			}
			return;
		}
		UIMenu_Equip.singleton.BackToMain();
	}

	// 结果界面点击后
	private void SkillUpEnd ()
	{
		UIMenu_DetailWeaponInfo.singleton.RevertPosition();
		UIMenu_DetailWeaponInfo.singleton.ClearMaskMethod();
		UIMenuControl.singleton.HiddDeatilWeaponInfo();
		obj_Main.SetActive(true);

		// A weapon at its top skill level can't go on.
		Weapon weapon = GameRunningData.m_pIns.package.weapons[baseIndex];
		if (weapon.SkillLevel >= weapon.maxSkilllevel) {
			baseIndex = -1;
		}
		RefreshPanel();

		if (isTutorial && GameRunningData.m_pIns.userInfo.tutorialProgress == GameConstant.Tutorial_UpgradeSkill_EndTeachNode) {
			isTutorial = false;
			GameTutorialManager.singleton.SkillUp_EndTutorial();
		}
	}
	#endregion

	#region 逻辑
	// 成功概率 (百分比)
	private float GetProbability ()
	{
		if (baseIndex == -1) {
			return 0;
		}
		Weapon weapon = GameRunningData.m_pIns.package.weapons[baseIndex];
		float pro = clickCounts * GameConstant.SkillUp_ClickGemsFactor;
		foreach (int index in itemIndexs) {
			pro += GameConstant.SkillUp_NormalProbability(weapon, GameRunningData.m_pIns.package.weapons[index]);
		}
		return System.Math.Min(pro, 100f);
	}

	private void ClearItems ()
	{
		UnmarkItems();
		itemIndexs.Clear();
	}

	// The list's cards are shared with the other screens (strengthen reads isSelected), so the
	// marks live only while the list is open here.
	private void UnmarkItems ()
	{
		foreach (int index in itemIndexs) {
			WeaponSpirit spirit = ScrollListManager.instance.packageList.GetItem(index + string.Empty) as WeaponSpirit;
			if (spirit != null) {
				Mark(spirit, false);
			}
		}
	}

	private static void Mark (WeaponSpirit _spirit, bool _selected)
	{
		_spirit.isSelected = _selected;
		_spirit.selectPic.SetActive(_selected);
	}

	private void OpenPackageList (WayToWeaponList _way)
	{
		listWay = _way;
		ScrollList list = ScrollListManager.instance.packageList;

		// The panel moves off screen while the list is shown, as the strengthen panel does.
		obj_Main.transform.localPosition = new Vector3(0, 500, 0);
		UIMenu_Equip.singleton.Root_Package.SetActive(true);
		ScrollListManager.instance.UpdatePackageWeaponElements(_way);

		if (_way == WayToWeaponList.Equip_WeaponSkill_Base) {
			ScrollListManager.instance.HideAllExpCard();
			ScrollListManager.instance.EquipedWeaponAtHead(list);
			if (isTutorial) {
				// The weapon given for the lesson comes first and the list holds still.
				ScrollListManager.instance.OneWeaponSetToHead(GameConstant.Tutorial_UpgradeSkill_GiveID.Substring(0, 6), list);
				list.SettingScrolListStop();
			}
		}
		else {
			// Only weapons of the same skill are offered, never the weapon itself.
			Weapon weapon = GameRunningData.m_pIns.package.weapons[baseIndex];
			ScrollListManager.instance.OnlyLeaveSameSkillWeapons(baseIndex, weapon);
			// Also lays the remaining cards out again, which GetItem needs after hiding.
			ScrollListManager.instance.SameSkillWeaponAtHead(list, weapon);
			foreach (int index in itemIndexs) {
				Mark(list.GetItem(index + string.Empty) as WeaponSpirit, true);
			}
			if (list.spirits.Count == 0) {
				DialogManager.instance.Init(GlobalText.Reward_TipHead, GlobalText.Equip_WeaponSKill_NoneSameWeapon, null);
			}
		}
		ScrollListManager.instance.ShowPackageList(list);
		if (list.spirits.Count > 4) {
			UIMenuControl.singleton.normalWeaponSrollList.ShowWeaponScrollBtn();
		}
	}

	private void ClosePackageList ()
	{
		listWay = WayToWeaponList.None;
		UnmarkItems();
		ScrollList list = ScrollListManager.instance.packageList;
		ScrollListManager.instance.HidePackageList(list);
		list.HiddenItem();
		list.RestoreScrollistMoving();
		UIMenuControl.singleton.normalWeaponSrollList.HideWeaponScrollBtn();
		UIMenu_Equip.singleton.Root_Package.SetActive(false);
		obj_Main.transform.localPosition = Vector3.zero;
	}

	private void RefreshPanel ()
	{
		bool hasBase = baseIndex != -1 && GameRunningData.m_pIns.package.weapons.ContainsKey(baseIndex);
		if (!hasBase) {
			baseIndex = -1;
		}
		obj_SelectBase.SetActive(!hasBase);
		obj_SelectItem.SetActive(itemIndexs.Count == 0);
		for (int i = 0; i < itemWeapons.Length; i++) {
			if (i < itemIndexs.Count) {
				itemWeapons[i].Init(itemIndexs[i], new Vector3(0.45f, 0.45f, 1));
			}
			else {
				itemWeapons[i].gameObject.SetActive(false);
			}
		}

		if (!hasBase) {
			baseWeapon.gameObject.SetActive(false);
			text_SkillName.Text = string.Empty;
			text_SkillLevel.Text = string.Empty;
			text_CostCoins.Text = string.Empty;
			text_CostGems.Text = string.Empty;
			text_Probability.Text = string.Empty;
			return;
		}

		Weapon weapon = GameRunningData.m_pIns.package.weapons[baseIndex];
		baseWeapon.Init(baseIndex, new Vector3(0.5f, 0.5f, 0.5f));
		text_SkillName.Text = weapon.skillinfo != null ? weapon.skillinfo.name : string.Empty;
		// E.g. "2 -> 3"; at the top level both sides are the same.
		text_SkillLevel.Text = weapon.SkillLevel + " -> " + System.Math.Min(weapon.SkillLevel + 1, weapon.maxSkilllevel);
		text_CostCoins.Text = GlobalText.Equip_WeaponSkill_CostCoins + GameConstant.SkillUp_NeedCoins(weapon.SkillLevel);
		int nextGems = 0;
		text_CostGems.Text = GameConstant.SkillUp_NeedGems(weapon.SkillLevel, clickCounts, ref nextGems) + string.Empty;
		text_Probability.Text = GlobalText.Equip_WeaponSkill_SunccessProbability + (int)GetProbability() + "%";
	}
	#endregion
}
