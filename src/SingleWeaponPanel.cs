/*
 * Shows the detail panel for one weapon and handles its buttons. Init stores the bag index and
 * weapon, and RefreshWeaponInfo fills the stat bars. It then shows the unlock controls for a
 * locked weapon, the purchase button for an unlocked but unbought one, or the upgrade and equip
 * buttons for a bought one. Each button's methodWithParam carries the bag index as text, and the
 * Invoke_ handlers parse it back and look the weapon up in GameRunningData's package. After a
 * successful unlock or purchase, they save and re-run Init so the panel shows the new state. Other
 * scripts reach the panel through the static instance set in Awake.
 */
using UnityEngine;

public class SingleWeaponPanel : MonoBehaviour {
	public  GameObject obj_ListWapons = null;
	
	public  GameObject obj_ListEquiped = null;


	public SpriteText title_Name = null;
	public UIProgressBar pic_Attack = null;
	public UIProgressBar pic_Rate = null;
	public UIProgressBar pic_Crit = null;
	public GameObject pic_Equiped = null;
	public GameObject pic_Unequiped = null;
	public UIButton button_Equip = null;
	public UIButton button_Upgrade = null;
	public UIButton button_Purchase = null;
	public UIButton button_Unlock = null;

	public GameObject obj_LockedPar = null;
	public SpriteText title_Stages = null;
	public SpriteText title_Introduce = null;
	public SpriteText title_Introduce1 = null;
	public SpriteText title_Introduce2 = null;


	public SpriteText title_WeaponDescribe;

	public GameObject Pic_Days = null;
	public GameObject pic_Gem = null;
	public SpriteText title_cost = null;


	/// <summary>
	/// Set true in the locked branch and false once the weapon is bought. ChangeWeaponState reads
	/// it together with isUnPurchase to keep the equip picture hidden for weapons not yet owned.
	/// </summary>
	public bool isUnlocked = false;
	public bool isUnPurchase = false;
	public bool isEquip = false;
	 
	private int _index;
	private Weapon _weapon;
	
	public static SingleWeaponPanel instance = null; 
	
	void Awake()
	{
		instance = this;
	}
	
	void Start () 
	{
		isUnlocked = false;
	}

	public void Init(int _ind, Weapon _wea)
	{
		this._index = _ind;
		this._weapon = _wea;
		//设置左边图标跳转

		WeaponListManager.instance.SelectFrame.SetActive (true);

		RefreshWeaponInfo ();
	}

	private void RefreshWeaponInfo()
	{
		this.title_Name.Text = _weapon.name;
		ConfigUpgradeCoefficient tmpCoefficientStatic = UpgradeStaticData.Instance().GetWeaponGridInfo(_weapon.id);
		
		// Each bar's fill is (base + addition × Level) grids out of MaxUpgradeGrid. For example,
		// base 2 and addition 1 at Level 3 give 5 grids.
		this.pic_Attack.Value = (tmpCoefficientStatic.grid_baseAttack
			                     + tmpCoefficientStatic.grid_attackAddition*this._weapon.Level)
			/GameConstant_StandAlone.MaxUpgradeGrid;

		this.pic_Rate.Value = (tmpCoefficientStatic.grid_baseRate + tmpCoefficientStatic.grid_rateAddition*this._weapon.Level)
			/GameConstant_StandAlone.MaxUpgradeGrid;

		this.pic_Crit.Value = (tmpCoefficientStatic.grid_basecrit + tmpCoefficientStatic.grid_critAddition *this._weapon.Level)
			/GameConstant_StandAlone.MaxUpgradeGrid;

		// Every optional button and picture is switched off first, so only the branch below
		// decides what shows.
		this.obj_LockedPar.SetActive (false);
		this.button_Equip.gameObject.SetActive (false);
		this.button_Purchase.gameObject.SetActive (false);
		this.button_Unlock.gameObject.SetActive (false);
		this.button_Upgrade.gameObject.SetActive (false);

		this.pic_Unequiped.SetActive (false);
		this.pic_Equiped.SetActive (false);

		this.title_WeaponDescribe.gameObject.SetActive (false);

		UserInfo userInfo = GameRunningData.m_pIns.userInfo;
		if (!_weapon.DoesTheWeaponUnlocked (userInfo.Days)) 
		{
			obj_LockedPar.SetActive (true);
			button_Unlock.gameObject.SetActive (true);
			this.title_Stages.Text = _weapon.UnlockStage.ToString ();
			this.title_cost.Text = _weapon.UnlockPrice.ToString();
			this.title_Introduce.Text = GlobalText_StandAlone.Title_Introduce;
			title_Introduce1.Text = GlobalText_StandAlone.Title_Introduce1;
			title_Introduce2.Text = GlobalText_StandAlone.Title_Introduce2;

			// For index 4 this gives "Invoke_UnlockWeapon(4)", and Invoke_UnlockWeapon then parses
			// "4" as _bagid. The other three buttons follow the same pattern.
			this.button_Unlock.methodWithParam = "Invoke_UnlockWeapon(" + this._index + ")";
			this.isUnlocked = true;
		} 
		else 
		{
			this.title_WeaponDescribe.gameObject.SetActive (true);

			this.title_WeaponDescribe.Text = _weapon.describe;
			if (_weapon.IsWeaponPurchased ()) 
			{
				this.isUnlocked = false;
				this.isUnPurchase = false;
				if (!_weapon.IsMaxLV ()) 
				{
					this.button_Upgrade.gameObject.SetActive (true);
					this.button_Upgrade.methodWithParam = "Invoke_UpgradeWeapon(" + this._index + ")";
				}
				this.button_Equip.gameObject.SetActive (true);
				this.button_Equip.methodWithParam = "Invoke_EquipWeapon(" + this._index + ")";
				// For an equipped weapon the picture shown is pic_Unequiped, the same one
				// ChangeWeaponState(true) shows.
				if (GameRunningData.m_pIns.package.currentEquips.Contains (this._index)) 
				{
					this.pic_Unequiped.SetActive (true);
				} 
				else 
				{
					this.pic_Equiped.SetActive (true);
				}
			} 
			else 
			{
				this.isUnPurchase = true;
				this.button_Purchase.gameObject.SetActive (true);
				this.button_Purchase.methodWithParam = "Invoke_WeaponPurchase(" + this._index + ")";
			}
		}
	}

	/// <summary>
	/// True shows pic_Unequiped. False shows pic_Equiped, unless the last Init found the weapon
	/// locked or unbought, in which case both stay hidden.
	/// </summary>
	public void ChangeWeaponState(bool _isEquiped)
	{
		this.pic_Equiped.SetActive (false);
		this.pic_Unequiped.SetActive (false);

		if (_isEquiped) 
		{
			this.pic_Unequiped.SetActive (true);
		} 
		else 
		{
			if (this.isUnlocked || this.isUnPurchase) 
			{
				return;
			}
			this.pic_Equiped.SetActive (true);
		}
	}


	/// <summary>
	/// true-只消失
	/// </summary>
	/// <param name="_isHiding"></param>
	public void ResetAnimMotion(bool _isHiding)
	{
		// Both lists go off first, so a false argument switches them off and then on again, which
		// makes Unity run their OnDisable and OnEnable once more.
		this.obj_ListWapons.SetActive (false);
		this.obj_ListEquiped.SetActive (false);

		if (!_isHiding) 
		{
			this.obj_ListWapons.SetActive (true);
			this.obj_ListEquiped.SetActive (true);
		}

	}

	public GameObject GetUpgradeWeapon()
	{
		// Tutorial_MenuUI uses this to move the button during the weapon-upgrade step. It returns
		// the button whether or not it is active.
		return button_Upgrade.gameObject;
	}

	#region 按钮事件 (the buttons' methodWithParam carry the bag id)
	/// <summary>
	/// Unlocks a weapon before its unlock stage for UnlockPrice. Real-money prices are not taken
	/// here (no store product sells weapons).
	/// </summary>
	private void Invoke_UnlockWeapon(string _bagid)
	{
		// The index comes from the button string built in RefreshWeaponInfo. A weapon already
		// unlocked, or one whose unlock is priced in RMB, returns before any currency is deducted.
		int bagId = int.Parse(_bagid);
		Weapon weapon = GameRunningData.m_pIns.package.weapons[bagId];
		if (weapon.DoesTheWeaponUnlocked(GameRunningData.m_pIns.userInfo.Days) || weapon.unlockStageSpendType == COSTTYPE.RMB)
		{
			return;
		}
		// If the deduction fails, nothing changes. The unlock is set and saved only after the
		// deduction succeeds, and the save comes before the UI refresh.
		if (!GameConstant_StandAlone.DoesDeductCurrency(weapon.unlockStageSpendType, weapon.UnlockPrice))
		{
			return;
		}
		weapon.SetWeaponUnlock();
		ProfileManager.GetSingleton().SavePackageInfo();
		AfterWeaponBought(bagId);
	}

	/// <summary>
	/// Buys an unlocked weapon for PurchasePrice and puts it into a free slot.
	/// </summary>
	private void Invoke_WeaponPurchase(string _bagid)
	{
		int bagId = int.Parse(_bagid);
		Weapon weapon = GameRunningData.m_pIns.package.weapons[bagId];
		// A weapon already bought, or priced in RMB, returns before any charge. A failed deduction
		// below also returns with no state change.
		if (weapon.IsWeaponPurchased() || weapon.purchaseSpendType == COSTTYPE.RMB)
		{
			return;
		}
		if (!GameConstant_StandAlone.DoesDeductCurrency(weapon.purchaseSpendType, weapon.PurchasePrice))
		{
			return;
		}
		weapon.SetWeaponPurchase();
		ProfileManager.GetSingleton().SavePackageInfo();
		AfterWeaponBought(bagId);
		// Shows the full-bar warning instead when three weapons are equipped.
		WeaponEquipedManager.instance.EquipedWeaponAutomatically(bagId);
		SomeTipsManager.m_pIns.RefreshData();
	}

	private void Invoke_UpgradeWeapon(string _bagid)
	{
		SoundController.m_pIns.PlaySoundByName("Select");
		// Only opens the upgrade panel for the parsed index. Any cost is handled there, not here.
		WeaponUpgradeManager.instance.OpenUpgradePanel(int.Parse(_bagid));
	}

	/// <summary>
	/// Equips the weapon into the first free slot, or takes it off if it is equipped.
	/// </summary>
	private void Invoke_EquipWeapon(string _bagid)
	{
		SoundController.m_pIns.PlaySoundByName("Equip");
		WeaponEquipedManager.instance.ChangeEquipedLogic(int.Parse(_bagid));
	}

	/// <summary>
	/// Re-running Init with the weapon read fresh from the package rebuilds the buttons, so a
	/// just-bought weapon shows upgrade and equip instead of purchase.
	/// </summary>
	private void AfterWeaponBought(int _bagId)
	{
		SoundController.m_pIns.PlaySoundByName("Buy");
		WeaponListManager.instance.RefreshListItem(_bagId);
		Init(_bagId, GameRunningData.m_pIns.package.weapons[_bagId]);
	}
	#endregion
}
