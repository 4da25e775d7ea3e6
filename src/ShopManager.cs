/*
 * Runs an in-game shop with a currency tab (nTab 0) and a weapon tab (nTab 1). It keeps the chosen
 * tab and item in nTab and nSeleted, and FreshUI redraws the panels from them. Currency packs go
 * straight to Invoke_Yes, which shows a purchasing overlay and raises GameRunningData.gLoading
 * until PurchaseSuccess calls FinishPuchasing. A weapon press either equips an owned weapon or
 * opens ConfirmUI; while bComfirming is set, item presses and tab switches are ignored until
 * Invoke_Buy or Invoke_No clears it. Ownership, the equipped weapon and the coin and gem balances
 * live in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopManager : MonoBehaviour
{

    #region objs

    public GameObject LoadingGroup;
    public GameObject LoadingGroup_Loading;
    public GameObject LoadingGroup_Puchasing;
    public GameObject CoinsIcon;
    public GameObject GemsIcon;
    public GameObject GlodGruop;

    public GameObject WeaponGruop;
    public GameObject Equip;
    public GameObject ShopUI;
    public GameObject[] Tabs;

    public GameObject[] Tab_01;
    public GameObject[] Tab_02;

    //tab 1 : gold
    //tab 2 : weapon
    private int nTab;

    /// <summary>
    /// Index of the chosen item: 0–3 is a weapon slot in Tab_02 and GemWeaponPrice; on the currency
    /// tab it indexes GoldList.
    /// </summary>
    private int nSeleted;

    /// <summary>
    /// True while the weapon confirm dialog is open; blocks Tab_02 item presses and every
    /// Invoke_Tab_ method.
    /// </summary>
    private bool bComfirming;

    public GameObject ConfirmUI;
    public GameObject ConfirmDescription_KR_Coins;
    public GameObject ConfirmDescription_KR_Meat;
    /// <summary>
    /// Amount taken from GoldList for the pack being bought; Init and ShowWeaponShop reset it to 0.
    /// </summary>
    private int nNumber;

    public GameObject Coins_Discript_KR;
    public GameObject Meat_Discript_KR;

    #endregion

    #region Ints and floats

    /// <summary>
    /// Time.time of the last weapon item press. Init pushes it far into the future, so the weapon
    /// branch of Invoke_Yes and Invoke_No returns early until an item press sets it.
    /// </summary>
    private float PressButtonCounter;

    private float PuchasingTime;
    /// <summary>
    /// Debounce window in seconds: Yes/No presses within 0.2 s of the item press that opened the
    /// dialog are ignored.
    /// </summary>
    private float TimeConter = 0.2f;

    /// <summary>
    /// Indexed by nSeleted on the currency tab: Gold buttons pick 2, 1, 0 (85000, 25000, 10000) and
    /// Gem buttons pick 6, 5, 4 (250, 75, 30).
    /// </summary>
    private int[] GoldList = new int[] { 10000, 25000, 85000, 360000, 30, 75, 250, 840 };
    /// <summary>
    /// Price per weapon slot: slot 1 costs 50000 Coins; slots 0, 2 and 3 cost 100, 250 and 600
    /// Gems.
    /// </summary>
    private int[] GemWeaponPrice = new int[] { 100, 50000, 250, 600 };
    #endregion

    #region singleton

    public static ShopManager m_pIns;

    #endregion

    void Start()
    {
        m_pIns = this;
    }



    #region init

    /// <summary>
    /// Resets to the currency tab with item 2 chosen, closes the confirm dialog and re-arms the
    /// press guard.
    /// </summary>
    void Init()
    {
        nTab = 0;
        nSeleted = 2;
        bComfirming = false;
        nNumber = 0;

        FreshUI();

        ConfirmUI.SetActiveRecursively(false);
        PressButtonCounter = 999999.9f;
    }

    #endregion

    /// <summary>
    /// Opens directly on the weapon tab unless a purchase is running; nSeleted keeps its previous
    /// value.
    /// </summary>
    void ShowWeaponShop()
    {
        if (GameRunningData.m_pIns.gLoading)
        {
            return;
        }
    
        ShopUI.SetActiveRecursively(true);
    
        nTab = 1;
        bComfirming = false;
    
    
        ConfirmUI.SetActiveRecursively(false);

        nNumber = 0;
        FreshUI();
    }

    #region Show & Hide

    void ShowShop()
    {
        ShopUI.SetActiveRecursively(true);

        Init();
    }

    void HideShop()
    {
        ShopUI.SetActiveRecursively(false);
    }

    #endregion


    /// <summary>
    /// Currency tab: stores the pack amount and starts the purchase through Invoke_Yes. Weapon tab:
    /// closes the dialog, then charges slot nSeleted from Coins (slot 1) or Gems (other slots),
    /// marks it owned and equips it; a short balance switches to the currency tab instead. Example:
    /// slot 2 with 300 Gems leaves 50 Gems and sets Weapon_99_Level to 1.
    /// </summary>
    void Invoke_Buy()
    {

        if (GameRunningData.m_pIns.gLoading)
        {
            return;
        }

        if (nTab == 0)
        {
            //IAP
            PuchasingTime = Time.time;

            nNumber = GoldList[nSeleted];

            Invoke_Yes();
            FreshUI();
        }
        else if(nTab == 1)
        {
            bComfirming = false;
            ConfirmUI.SetActiveRecursively(false);
            for (int i = 0; i < Tab_02.Length; i++)
            {
                Tab_02[i].SendMessage("HideHalo");
            }


            // Unset keys read as 0, so a new player can afford nothing.
            int nGem = PlayerPrefs.GetInt("Gems");
            int nGold = PlayerPrefs.GetInt("Coins");
            if (nSeleted == 1)
            {
                //消费金币
                if (nGold >= GemWeaponPrice[nSeleted])
                {
                    // The check uses >=, so a balance equal to the price buys and leaves exactly
                    // 0.
                    nGold = nGold - GemWeaponPrice[nSeleted];
                    PlayerPrefs.SetInt("Weapon_98_Level", 1);
                    SoundController.m_pIns.PlaySoundByName("Buy");
                    PlayerPrefs.SetInt("Coins", nGold);

                    // Equipping first lets FreshUI read the new CurrentEquip value.
                    Invoke_Equip();
                    FreshUI();
                }
                else
                {
                    //弹充金币界面
                    Invoke_Tab_01();
                }
            }
            else
            {
                //消费宝石  
                if (nGem >= GemWeaponPrice[nSeleted])
                {
                    nGem = nGem - GemWeaponPrice[nSeleted];
                    
                    // Slot 1 is handled in the coin branch, so only slots 0, 2 and 3 reach these
                    // keys.
                    if (nSeleted == 0)
                    {
                        PlayerPrefs.SetInt("Weapon_97_Level", 1);
                    }
                    else if (nSeleted == 2)
                    {
                        PlayerPrefs.SetInt("Weapon_99_Level", 1);
                    }
                    else if (nSeleted == 3)
                    {
                        PlayerPrefs.SetInt("Weapon_100_Level", 1);
                    }

                    SoundController.m_pIns.PlaySoundByName("Buy");
                    PlayerPrefs.SetInt("Gems", nGem);

                    Invoke_Equip();
                    FreshUI();
                }
                else
                {
                    //弹充金币界面
                    Invoke_Tab_01();
                }
            }
        }
    }


    #region EasyIOS
    /// <summary>
    /// Takes the store's product id when a purchase completes: refreshes the tabs, closes the
    /// purchasing overlay (clearing gLoading), then matches productId against StaticData.IAP_IDs
    /// 0–5, pairing ids 0–2 with a Coins entry and 3–5 with a Gems entry.
    /// </summary>
    public void PurchaseSuccess(string productId)
    {
        FreshUI();
        FinishPuchasing();

        if (productId == StaticData.IAP_IDs[0])
        {
            Dictionary<string, string> di = new Dictionary<string, string>();
            di.Add("Coins", StaticData.Purduct_Number[0] + "");
        }

        if (productId == StaticData.IAP_IDs[1])
        {
            Dictionary<string, string> di = new Dictionary<string, string>();
            di.Add("Coins", StaticData.Purduct_Number[1] + "");
        }

        if (productId == StaticData.IAP_IDs[2])
        {
            Dictionary<string, string> di = new Dictionary<string, string>();
            di.Add("Coins", StaticData.Purduct_Number[2] + "");
        }

        if (productId == StaticData.IAP_IDs[3])
        {
            Dictionary<string, string> di = new Dictionary<string, string>();
            di.Add("Gems", StaticData.Purduct_Number[3] + "");
        }

        if (productId == StaticData.IAP_IDs[4])
        {
            Dictionary<string, string> di = new Dictionary<string, string>();
            di.Add("Gems", StaticData.Purduct_Number[2] + "");
        }

        if (productId == StaticData.IAP_IDs[5])
        {
            Dictionary<string, string> di = new Dictionary<string, string>();
            di.Add("Gems", StaticData.Purduct_Number[5] + "");
        }

    }

    public void PurchaseFailed()
    {
        
    }
    #endregion

    /// <summary>
    /// Currency tab: shows the purchasing overlay and sets gLoading, which makes the guarded entry
    /// points return until FinishPuchasing clears it. Weapon tab: acts as the confirm button,
    /// ignored within TimeConter of the item press, then runs Invoke_Buy.
    /// </summary>
    void Invoke_Yes()
    {
        if (nTab == 0)
        {
            if (GameRunningData.m_pIns.gLoading)
            {
                return;
            }

            LoadingGroup.SetActiveRecursively(true);
            LoadingGroup_Loading.SetActiveRecursively(false);
            LoadingGroup_Puchasing.SetActiveRecursively(true);
            GameRunningData.m_pIns.gLoading = true;

            PuchasingTime = Time.time;
        }
        else if (nTab == 1)
        {
            //购买武器
            if (Time.time < PressButtonCounter + TimeConter)
            {
                return;
            }

            Invoke_Buy();
        }
    }

    /// <summary>
    /// Hides the overlay, switches its child back from purchasing to loading and clears gLoading.
    /// </summary>
    void FinishPuchasing()
    {
        LoadingGroup.SetActiveRecursively(false);
        LoadingGroup_Loading.SetActiveRecursively(true);
        LoadingGroup_Puchasing.SetActiveRecursively(false);
        GameRunningData.m_pIns.gLoading = false;
    }

    /// <summary>
    /// Cancel button of the weapon dialog with the same guards as Invoke_Yes; closing the dialog
    /// and every halo unblocks item presses and tab switches.
    /// </summary>
    void Invoke_No()
    {
        if (GameRunningData.m_pIns.gLoading)
        {
            return;
        }

        if (Time.time < PressButtonCounter + TimeConter)
        {
            return;
        }

        SoundController.m_pIns.PlaySoundByName("Select");
        bComfirming = false;
        ConfirmUI.SetActiveRecursively(false);
        for (int i = 0; i < Tab_02.Length; i++)
        {
            Tab_02[i].SendMessage("HideHalo");
        }

        
    }

    /// <summary>
    /// Shows only Tabs[nTab]; an nTab past the end of Tabs hides all of them. On the weapon tab it
    /// also clears halos, marks the equipped slot and hides the price on owned weapons.
    /// </summary>
    void FreshUI()
    {
        for (int i = 0; i < Tabs.Length;i++ )
        {
            if (i != nTab)
            {
                Tabs[i].SetActiveRecursively(false);
            }
            else
            {
                Tabs[i].SetActiveRecursively(true);
            }
        }

        if (nTab == 1)
        {
            // CurrentEquip stores slot + 19 (see Invoke_Equip), so 21 marks slot 2; a value
            // outside the Tab_02 range, such as the 0 from an unset key, marks no slot.
            int nEquip = PlayerPrefs.GetInt("CurrentEquip");

            for (int i = 0; i < Tab_02.Length; i++)
            {
                Tab_02[i].SendMessage("HideHalo");
            }

            
            for (int i = 0; i < Tab_02.Length; i++)
            {
                if (nEquip-19 == i)
                {
                    Tab_02[i].SendMessage("ShowE");
                }
                else
                {
                    Tab_02[i].SendMessage("HideE"); 
                }
            }

            //判断有么有买
            if (PlayerPrefs.GetInt("Weapon_97_Level") == 1)
            {
                Tab_02[0].SendMessage("HideGemIcon");
            }
            if (PlayerPrefs.GetInt("Weapon_98_Level") == 1)
            {
                Tab_02[1].SendMessage("HideGemIcon");
            }
            if (PlayerPrefs.GetInt("Weapon_99_Level") == 1)
            {
                Tab_02[2].SendMessage("HideGemIcon");
            }
            if (PlayerPrefs.GetInt("Weapon_100_Level") == 1)
            {
                Tab_02[3].SendMessage("HideGemIcon");
            }
        }
    }

    #region Tab_01

    /// <summary>
    /// Gem and Gold buttons set a GoldList index and buy at once, with no confirm step.
    /// </summary>
    void Tab_01_Gem_01()
    {
        if (GameRunningData.m_pIns.gLoading)
        {
            return;
        }

        nSeleted = 6;

        Invoke_Buy();
    }

    void Tab_01_Gem_02()
    {
        if (GameRunningData.m_pIns.gLoading)
        {
            return;
        }

        nSeleted = 5;

        Invoke_Buy();
    }

    void Tab_01_Gem_03()
    {
        if (GameRunningData.m_pIns.gLoading)
        {
            return;
        }

        nSeleted = 4;

        Invoke_Buy();
    }

    void Tab_01_Gold_01()
    {
        if (GameRunningData.m_pIns.gLoading)
        {
            return;
        }

        nSeleted = 2;

        Invoke_Buy();
    }
    void Tab_01_Gold_02()
    {
        if (GameRunningData.m_pIns.gLoading)
        {
            return;
        }

        nSeleted = 1;

        Invoke_Buy();
    }
    void Tab_01_Gold_03()
    {
        if (GameRunningData.m_pIns.gLoading)
        {
            return;
        }

        nSeleted = 0;

        Invoke_Buy();
    }

    #endregion

    #region Tab_02

    /// <summary>
    /// Slot buttons are ignored while a dialog is open. The press time is stored after BuyWeapon,
    /// so a dialog opened here rejects Yes/No for the next TimeConter seconds.
    /// </summary>
    void Tab_02_Item_01()
    {
        if (bComfirming)
        {
            return;
        }

        SoundController.m_pIns.PlaySoundByName("Button_Menu");

        nSeleted = 0;
        FreshUI();

        BuyWeapon();

        PressButtonCounter = Time.time;   
    }

    void Tab_02_Item_02()
    {
        if (bComfirming)
        {
            return;
        }

        SoundController.m_pIns.PlaySoundByName("Button_Menu");

        nSeleted = 1;
        FreshUI();

        BuyWeapon();

        PressButtonCounter = Time.time;   
    }

    void Tab_02_Item_03()
    {
        if (bComfirming)
        {
            return;
        }

        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        
        nSeleted = 2;
        FreshUI();

        BuyWeapon();

        PressButtonCounter = Time.time;
    }

    void Tab_02_Item_04()
    {
        if (bComfirming)
        {
            return;
        }

        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        
        nSeleted = 3;
        FreshUI();

        BuyWeapon();

        PressButtonCounter = Time.time;
    }

    #endregion

    #region buy
    
    /// <summary>
    /// Equips slot nSeleted if its Weapon_N_Level key is 1; otherwise it opens ConfirmUI,
    /// highlights the slot and sets bComfirming. Slots 0–3 map to keys 97–100, and any other value
    /// does nothing.
    /// </summary>
    void BuyWeapon()
    {
        if (nSeleted == 0)
        {
            if (PlayerPrefs.GetInt("Weapon_97_Level") == 1)
            {
                Invoke_Equip();
            }
            else
            {
                ConfirmUI.SetActiveRecursively(true);

                Tab_02[nSeleted].SendMessage("ShowHalo");

                bComfirming = true;
            }
        }
        else if (nSeleted == 1)
        {
            if (PlayerPrefs.GetInt("Weapon_98_Level") == 1)
            {
                Invoke_Equip();
            }
            else
            {
                ConfirmUI.SetActiveRecursively(true);

                Tab_02[nSeleted].SendMessage("ShowHalo");

                bComfirming = true;
            }
        }
        else if (nSeleted == 2)
        {
            if (PlayerPrefs.GetInt("Weapon_99_Level") == 1)
            {
                Invoke_Equip();
            }
            else
            {
                ConfirmUI.SetActiveRecursively(true);

                Tab_02[nSeleted].SendMessage("ShowHalo");

                bComfirming = true;
            }
        }
        else if (nSeleted == 3)
        {
            if (PlayerPrefs.GetInt("Weapon_100_Level") == 1)
            {
                Invoke_Equip();
            }
            else
            {
                ConfirmUI.SetActiveRecursively(true);

                Tab_02[nSeleted].SendMessage("ShowHalo");

                bComfirming = true;
            }
        }
    }

    #endregion

    #region Tabs

    /// <summary>
    /// Also reached from Invoke_Buy when a weapon is unaffordable; bComfirming was cleared there,
    /// so the guard passes.
    /// </summary>
    void Invoke_Tab_01()
    {
        if (bComfirming)
        {
            return;
        }

        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nTab = 0;
        nSeleted = 2;
        FreshUI();
        ConfirmUI.SetActiveRecursively(false);
    }

    void Invoke_Tab_02()
    {
        if (bComfirming)
        {
            return;
        }

        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nTab = 1;
        nSeleted = 3;
        FreshUI();
        ConfirmUI.SetActiveRecursively(false);
    }

    /// <summary>
    /// Tabs 2 and 3 skip the click sound and leave ConfirmUI as it is.
    /// </summary>
    void Invoke_Tab_03()
    {
        if (bComfirming)
        {
            return;
        }
        nTab = 2;
        nSeleted = 0;
        FreshUI();
    }
    void Invoke_Tab_04()
    {
        if (bComfirming)
        {
            return;
        }
        nTab = 3;
        nSeleted = 0;
        FreshUI();
    }

    #endregion

    #region Equip

    /// <summary>
    /// Saves nSeleted + 19 as CurrentEquip, the encoding FreshUI decodes, and moves the E marker to
    /// the chosen slot. nSeleted must be a valid Tab_02 index.
    /// </summary>
    void Invoke_Equip()
    {
        SoundController.m_pIns.PlaySoundByName("Equip");
        PlayerPrefs.SetInt("CurrentEquip", nSeleted + 19);

        for (int i = 0; i < Tab_02.Length; i++)
        {
            if (i != nSeleted)
            {
                Tab_02[i].SendMessage("HideE");
            }
            else
            {
                Tab_02[i].SendMessage("ShowE");
            }
        }

        if (nSeleted >= 0)
        {
            Tab_02[nSeleted].SendMessage("ShowE");
        }

    }


    #endregion


    void Update()
    {
    }

}
