/*
 * Runs the shop screen's panel switching and its weapon purchases. Start builds a fixed catalog of
 * ShopWeaponInfo entries and spawns one WeaponShopSprite per entry into shopWeaponManager, wiring
 * each button to Invoke_ClickWeaponShopPanel with that entry's catalog index. Each button handler
 * hides every panel, shows one (weapon list, gift panel, gem panel or weapon detail) and records
 * it in backType. Invoke_Back reads backType to choose between returning to the list and returning
 * to the main panel. Purchases go through shopWeaponManager.BuyWeapon, whose success callback
 * charges by currency type, saves the profile and logs an analytics event.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponShopManager : MonoBehaviour
{
    public static WeaponShopManager instance;

    /// <summary>
    /// Catalog of weapons for sale; a sprite's index string and the index passed to
    /// BuyWeaponSuccess both point into this array, so its order must not change after Start.
    /// </summary>
    private ShopWeaponInfo[] weapons;

    public GameObject obj_ShopParent;
    public GameObject obj_Back;
    public Animation anim_Head;
    public Animation anim_List;

    public GameObject obj_ShopWeaponParent;

    public Animation obj_MainPanel;

    public GameObject pre_BagGift;
    public GameObject pre_Gems;

    [HideInInspector]
    public GameObject obj_BagGiftPanel;
    [HideInInspector]
    public GameObject obj_GemsPanel;

    public SpriteText weaponPrice;

	void Awake () {
		instance=this;
	}

	// Use this for initialization
	void Start () {

        // The array has to be filled before InitShopItems runs, because that method reads indices
        // 0 to 8 directly; fewer than nine entries would throw IndexOutOfRangeException.
        weapons = new ShopWeaponInfo[] {
            new ShopWeaponInfo("13142000000003",3,20),
            new ShopWeaponInfo("13242000000003",3,20),
            new ShopWeaponInfo("13342000000003",3,20),                        
            new ShopWeaponInfo("02142000000003",3,20),
            new ShopWeaponInfo("02242000000003",3,20),
            new ShopWeaponInfo("02342000000003",3,20),                        
            new ShopWeaponInfo("07142000000003",3,20),
            new ShopWeaponInfo("07242000000003",3,20),
            new ShopWeaponInfo("07342000000003",3,20),            
        };

		InitShopItems ();
        // The weapon list starts hidden; the main panel shown by EnterWeaponShop is the first
        // screen.
        HideWeaponShop();
	}

    public void EnterWeaponShop()
    {
        // Clears whichever panel was open before the main panel is shown, and resets backType to
        // None so Invoke_Back does nothing beyond ShowWeaponShop until a sub-panel sets it.
        HideAllPanels();

        obj_Back.SetActive(false);
        weaponPrice.gameObject.SetActive(false);
        obj_MainPanel.gameObject.SetActive(true);
        oldWeaponListPos = Vector3.zero;
        backType = BackType_Shop.None;
        shopWeaponManager.gameObject.SetActive(false);
        obj_MainPanel.Play();
        anim_Head.Play();
    }

    public void ResetWeaponShop()
    {
        // Only acts when the main panel is not already showing, so calling it while on the main
        // panel leaves the current state untouched.
        if (!obj_MainPanel.gameObject.activeSelf)
        {
            EnterWeaponShop();
            UIMenu_DetailWeaponInfo.singleton.HiddDetailInfo();
        }
    }

    public void SetShopWeaponHide()
    {
        obj_ShopWeaponParent.SetActive(false);
    }

	void InitShopItems(){	
        ShowShopItem(0, weapons[0]);
        ShowShopItem(1, weapons[1]);
        ShowShopItem(2, weapons[2]);
        ShowShopItem(3, weapons[3]);
        ShowShopItem(4, weapons[4]);
        ShowShopItem(5, weapons[5]);
        ShowShopItem(6, weapons[6]);
        ShowShopItem(7, weapons[7]);
        ShowShopItem(8, weapons[8]);
	}

    public WeaponShopSprite sprite;
    public ShopWeaponManager shopWeaponManager;

    static Dictionary<WEAPON_COLOR,string> colorDic = new Dictionary<WEAPON_COLOR,string> {
        { WEAPON_COLOR.RED, "火属性" },
        { WEAPON_COLOR.BLUE, "水属性" },
        { WEAPON_COLOR.GREEN, "木属性" },
        { WEAPON_COLOR.WHITE, string.Empty },
        { WEAPON_COLOR.NONE, string.Empty }
    };

    /// <summary>
    /// Clones the sprite template, fills it from the catalog entry and hands it to
    /// shopWeaponManager. The index is embedded in the button's method string, so index 4 yields
    /// "Invoke_ClickWeaponShopPanel(4)" and the click handler later receives "4".
    /// </summary>
    public void ShowShopItem(int _index, ShopWeaponInfo info)
    {
        WeaponShopSprite _sprite=(WeaponShopSprite)Object.Instantiate(sprite, new Vector3(-1000, -1000, 0), Quaternion.identity);
        _sprite.Init(info.weapon,info.type,info.cost);
        _sprite.index = string.Empty + _index;
        _sprite.button.scriptWithMethodToInvoke=this;
        _sprite.button.methodWithParam = "Invoke_ClickWeaponShopPanel(" + _index + ")";
        shopWeaponManager.Init(_sprite);
    }

    public void ShowWeaponShop()
    {
        anim_Head.gameObject.SetActive(true);
        anim_Head.Play();
        shopWeaponManager.gameObject.SetActive(true);
        shopWeaponManager.HideOthers();
        weaponPrice.gameObject.SetActive(true);
        // The verbatim string is a single backslash, so a cost of 20 shows as \20. The label
        // always shows the first catalog entry's cost, whichever weapon is selected.
        weaponPrice.Text=@"\"+weapons[0].cost+(string.Empty);
    }

    public void HideWeaponShop()
    {
        shopWeaponManager.gameObject.SetActive(false);
    }

    /// <summary>
    /// _index arrives as the text set in ShowShopItem and is parsed back into an index into
    /// weapons. backType becomes DetailInfo so that Back returns to the list rather than to the
    /// main panel.
    /// </summary>
    public void Invoke_ClickWeaponShopPanel(string _index)
    {
        SoundController.m_pIns.PlaySoundByName("SelectCard");
        anim_Head.gameObject.SetActive(false);
        backType = BackType_Shop.DetailInfo;
        HideWeaponShop();
        obj_Back.SetActive(true);
        UIMenu_DetailWeaponInfo.singleton.DisplayDetailInfo(weapons[int.Parse(_index)].weapon, false);
        UIMenu_DetailWeaponInfo.singleton.HideWeaponLock();
    }

    public void  Invoke_BuyWeapon()
    {
        shopWeaponManager.BuyWeapon(new EventResult(BuyWeaponSuccess), new EventResult(BuyWeaponFailed));
    }

    /// <summary>
    /// strs[0] must be a decimal index into weapons. The weapon goes into the next free bag slot;
    /// type 1 subtracts cost from gold and type 2 from gem. Type 3 is a real-money price, which is
    /// not taken here (no store product sells weapons, billing answers unpaid), so it fails; every
    /// entry built in Start uses type 3.
    /// </summary>
    public void BuyWeaponSuccess(params string[] strs)
    {
        int index = int.Parse(strs[0]);
        if (weapons[index].type == 3)
        {
            BuyWeaponFailed(strs);
            return;
        }
        int emptyIndex = GameConstant.GetMaxBagID(GameRunningData.m_pIns.package.weapons) + 1;
        if(emptyIndex>=0){
            GameRunningData.m_pIns.package.weapons.Add(emptyIndex, weapons[index].weapon.Clone());
            ScrollListManager.instance.AddWeapon(emptyIndex,GameRunningData.m_pIns.package.weapons[emptyIndex]);
            ProfileManager.GetSingleton().SavePackageInfo();
        }
        switch (weapons[index].type) { 
            case 1:
                GameRunningData.m_pIns.userInfo.gold -= weapons[index].cost;
                break;
            case 2:
                GameRunningData.m_pIns.userInfo.gem -= weapons[index].cost;
                break;
            case 3:
                break;
        }
        ProfileManager.GetSingleton().SaveUserInfo();
        DialogManager.instance.Init(string.Empty, GlobalText.BoughtGame_Success);
        Dictionary<string, string> dicParameters = new Dictionary<string, string>();
        dicParameters.Add("PlayerID", string.Empty+GameRunningData.m_pIns.userInfo.userId);
        dicParameters.Add("WeaponName", string.Empty+weapons[index].weapon.name);
        Analytics.onEvent("BuyWeaponSuccess", dicParameters);
    }

    public void BuyWeaponFailed(params string[] strs)
    {
        DialogManager.instance.Init(string.Empty, GlobalText.BoughtGame_Failed);
    }

   public void RefreshGiftShop()
    {
        // The gift panel is created on first use, so this does nothing until Invoke_BuyGiftsBtn
        // has run once.
        if (ShopCity_BagGift != null)
        {
            ShopCity_BagGift.EnterBagGift();
        }
    }

    void HideAllPanels()
    {
        obj_MainPanel.gameObject.SetActive(false);
        obj_ShopWeaponParent.SetActive(false);
        // The gift and gem panels stay null until first opened, hence the checks.
        if (obj_BagGiftPanel != null)
        {
            obj_BagGiftPanel.SetActive(false);
        }
        if (obj_GemsPanel != null)
        {
            obj_GemsPanel.SetActive(false);
        }
        ScrollListManager.instance.friendList.HideWeaponScrollBtn();        
    }

    public void Invoke_BuyWeaponBtn()
    {
     
        HideAllPanels();
        obj_ShopWeaponParent.SetActive(true);
        obj_Back.SetActive(true);
        ShowWeaponShop();
        anim_List.Play();
        backType = BackType_Shop.Weapon;
    }

    ShopCity_Gift ShopCity_BagGift;
    /// <summary>
    /// The prefab is instantiated once and parented under obj_ShopParent, and its ShopCity_Gift
    /// component is cached. Later calls reuse the same panel and only re-enter it.
    /// </summary>
    void Invoke_BuyGiftsBtn()
    {
        HideAllPanels();
        if (obj_BagGiftPanel == null)
        {
            obj_BagGiftPanel = (GameObject)Instantiate(pre_BagGift);
            obj_BagGiftPanel.transform.parent = obj_ShopParent.transform;
            ShopCity_BagGift = obj_BagGiftPanel.GetComponent<ShopCity_Gift>();
        }
        obj_Back.SetActive(true);
        obj_BagGiftPanel.SetActive(true);
        ShopCity_BagGift.EnterBagGift();
        anim_Head.Play();
        backType = BackType_Shop.Gift;       
    }
    ShopCity_Gift ShopCity_Gems;
    /// <summary>
    /// Mirrors Invoke_BuyGiftsBtn for the gem prefab, caching its ShopCity_Gift separately and
    /// entering it with EnterGemsShop.
    /// </summary>
    void Invoke_BuyGemsBtn()
    {
        HideAllPanels();
        obj_Back.SetActive(true);
        if (obj_GemsPanel == null)
        {
            obj_GemsPanel = (GameObject)Instantiate(pre_Gems);
            obj_GemsPanel.transform.parent = obj_ShopParent.transform;
            ShopCity_Gems = obj_GemsPanel.GetComponent<ShopCity_Gift>();
        }   
        obj_GemsPanel.SetActive(true);
        ShopCity_Gems.EnterGemsShop();
        anim_Head.Play();
        backType = BackType_Shop.Gems;
    }

    Vector3 oldWeaponListPos;
    BackType_Shop backType;
    /// <summary>
    /// ShowWeaponShop always runs first and re-enables the list and price label. From DetailInfo,
    /// the detail view closes, the price label is hidden again and backType steps back to Weapon.
    /// From Gift, Gems or Weapon, everything is hidden and the main panel returns with backType
    /// None. With None, only ShowWeaponShop's effects remain.
    /// </summary>
    void Invoke_Back()
    {
        ShowWeaponShop();
        SoundController.m_pIns.PlaySoundByName("Back");
        if (backType == BackType_Shop.DetailInfo)
        {
            if (oldWeaponListPos != Vector3.zero)
            { 
                
            }
            anim_Head.gameObject.SetActive(true);
            anim_Head.Play();
            UIMenu_DetailWeaponInfo.singleton.HiddDetailInfo();
            backType = BackType_Shop.Weapon;
            weaponPrice.gameObject.SetActive(false);
        }
        else if (backType == BackType_Shop.Gift ||
            backType == BackType_Shop.Gems ||
            backType == BackType_Shop.Weapon)
        {
            obj_Back.SetActive(false);
            HideAllPanels();
            EnterWeaponShop();
        }
    }
}

/// <summary>
/// type selects the currency charged in BuyWeaponSuccess (1 gold, 2 gems, 3 none), and cost is the
/// amount taken.
/// </summary>
public class ShopWeaponInfo
{
    public Weapon weapon;
    public int type;
    public int cost;
    
    public ShopWeaponInfo(string _id,int _type,int _cost)
    {
        // The Weapon object is built by the factory when the entry is constructed, so all catalog
        // weapons exist once Start has built the array.
        weapon = WeaponFactory.Instance().CreateWeapon(_id);
        type = _type;
        cost = _cost;                                
    }
}
