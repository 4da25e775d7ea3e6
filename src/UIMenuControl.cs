/*
 * Runs the main menu scene: it shows the player's header values, switches between the stage,
 * equip, lottery, shop and other panels, runs the fatigue (AP) regeneration timer, and polls the
 * server for game control data. Awake publishes the instance as a static singleton, and Start then
 * hides every panel, loads the saved recovery time, fills the header and opens the stage or
 * lottery panel. Each tab click first sends pending equipment and lock changes. It then hides all
 * panels and resets the five tab pictures before it enlarges one picture and shows one panel. The
 * equip, lottery and other panels are built from Resources prefabs the first time they are needed.
 * The fatigue fields are shared by Update, FTGLogic, SetFTGChange and SetFTGRealChange: Update
 * calls FTGLogic about once a second while AP is below the cap, and after a stage cost it counts
 * the shown value down before it moves to the next scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Other menu scripts reach this component through the static singleton. Most of its fields are
/// inspector references to header texts, tab buttons and panels.
/// </summary>
public class UIMenuControl : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is set before any Start method in the scene runs. If a second
    /// instance wakes, it replaces the first.
    /// </summary>
    public static UIMenuControl singleton;

    /// <summary>
    /// Each tab has a bright and a dark button. A tab switch calls HideAllBtn and ShowAllDarkBtn,
    /// then shows the chosen tab's bright button and hides its dark one.
    /// </summary>
    public GameObject Button_Stage_Bright;
    public GameObject Button_Stage_Dark;

    public GameObject Button_Equip_Bright;
    public GameObject Button_Equip_Dark;

    public GameObject Button_Social_Bright;
    public GameObject Button_Social_Dark;

    public GameObject Button_Others_Bright;
    public GameObject Button_Others_Dark;

    public GameObject Button_Lottery_Bright;
    public GameObject Button_Lottery_Dark;

    /// <summary>
    /// Badge on the lottery tab. UpdateMenuLottery shows it and fills Tittle_Lottery with the
    /// number of affordable draws.
    /// </summary>
    public GameObject obj_Lottery;
    public SpriteText Tittle_Lottery;

    /// <summary>
    /// Friend request badge that RefreshRequestCount keeps in step with
    /// GameRunningData.friendsRequest.
    /// </summary>
    public GameObject obj_RequestCount;
    public SpriteText text_RequestCounts;

    /// <summary>
    /// Parent of the panels built at runtime. Invoke_RewardSystem moves it in z and
    /// RestoreAwardSystemPos moves it back.
    /// </summary>
    public GameObject obj_UIRoot;

    /// <summary>
    /// Panel_Equip, Panel_Lottery and Panel_Others may stay null until a tab creates them, so they
    /// are null-checked. Panel_Stage, Panel_Reward and WeaponInfoPlane are used without a check in
    /// HideAllPanels, so they need inspector references.
    /// </summary>
    public GameObject Panel_Stage;
    public GameObject Panel_Equip;
    public GameObject Panel_Lottery;
    public GameObject Panel_WeaponShop;
    public GameObject Panel_Others;
    public GameObject Panel_Reward;

    public GameObject WeaponInfoPlane;
    public GameObject WeaponInfoPlane_UpCom;
    public GameObject WeaponInfoPlane_DownCom;

    public SpriteText Player_Name;
    public SpriteText Player_Rank;
    public UIProgressBar Player_EXP;
    public SpriteText Player_GoldCoins;
    public SpriteText Player_Gems;
    public SpriteText title_NewPackage;

    /// <summary>
    /// The tab methods play these animations on click. The matching picture transforms below are
    /// also enlarged by mainBtnScale and raised to newMainBtnPoxY.
    /// </summary>
    public Animation anim_Battle_Btn;
    public Animation anim_Equip_Btn;
    public Animation anim_Lottery_Btn;
    public Animation anim_Social_Btn;
    public Animation anim_Other_Btn;

    public Animation anim_Battle_Pic;
    public Animation anim_Equip_Pic;
    public Animation anim_Lottery_Pic;
    public Animation anim_Social_Pic;
    public Animation anim_Other_Pic;

    public GameObject comment5StarPoppup;

    /// <summary>
    /// HideAllPanels hides the scroll buttons of each of these lists on every panel switch.
    /// </summary>
    public ScrollList normalWeaponSrollList;
    public ScrollList friendHelpWeaponScrollList;
    public ScrollList LotteryWeaponScrolllist;
    public ScrollList MyFriendWeaponScrollList;
    public ScrollList FriendRequestWeaponScrollList;
    public ScrollList MaterialsScrollist;

    //体力
    public SpriteText FTG_Time;                
    /// <summary>
    /// Background of the countdown text. It is shown while AP is below the cap and hidden at the
    /// cap.
    /// </summary>
    public GameObject obj_FTG_BG2;     
    public SpriteText FTG_Digit_Percentage;
    public UIProgressBar FTG_Bar_Percentage;
    public GameObject obj_GiftPackage;
    /// <summary>
    /// Minutes of elapsed time per AP point. FTGLogic divides whole elapsed minutes by it, so with
    /// 8, a gap of 17.5 minutes gives 17 / 8 = 2 points.
    /// </summary>
    public static int FTG_ColdTime = 8;         //体力恢复间隔（单位：分钟）
    /// <summary>
    /// Base of the countdown display. FTGLogic shows FTG_Min minus elapsed minutes and FTG_Sec
    /// minus elapsed seconds plus one, which makes a full cycle of FTG_ColdTime minutes only while
    /// FTG_Min, FTG_Sec and the added second match it.
    /// </summary>
    private int FTG_Min = 7;       
    private int FTG_Sec = 59;      
    /// <summary>
    /// Current AP as this menu sees it. Update, FTGLogic, SetFTGChange, SetFTGRealChange and
    /// RefreshAPCOunt all write it, and most of them also copy it to userInfo.fatigue.
    /// </summary>
    private int FTG_CurAPCounts;   
    /// <summary>
    /// Value shown during the drain animation. It starts at the AP before the cost and Update
    /// lowers it one step at a time.
    /// </summary>
    private int FTG_LastAPCounts;  
    /// <summary>
    /// AP cap for the player's level, read again from GameConstant.GetAP_UpperLimit whenever AP is
    /// refreshed.
    /// </summary>
    private int FTG_MaxAPCounts;
    /// <summary>
    /// Time from which regeneration is measured. It is loaded from the "LastTime" profile key and
    /// moved forward when points are granted.
    /// </summary>
    private DateTime FTG_LastDateTime;
    /// <summary>
    /// Refreshed by GetCurDateTime before each elapsed-time calculation.
    /// </summary>
    private DateTime FTG_CurDateTime;

    //玩家经验大小
    private int maxEXP;            

    /// <summary>
    /// Cached in Awake. Start and Init read it, and most other methods read
    /// GameRunningData.m_pIns.userInfo directly.
    /// </summary>
    UserInfo userInfo;

    //按钮图像放大系数
    Vector3 mainBtnScale;

    //奖励系统小红点
    public SpriteText awardTime;
    /// <summary>
    /// The selected tab's picture sits at newMainBtnPoxY, 5 units higher than the others at
    /// oldMainBtnPoxY. ResizePicScale puts every picture back at the old value.
    /// </summary>
    float newMainBtnPoxY = -190f;
    float oldMainBtnPoxY = -195f;

    /// <summary>
    /// Adds up deltaTime until it passes one second, which makes Update call FTGLogic about once a
    /// second instead of every frame.
    /// </summary>
    private float tempLimitTime = 0f;
    /// <summary>
    /// Adds up deltaTime for the drain animation, which steps once every 0.1 seconds.
    /// </summary>
    private float apTimes = 0f;
    /// <summary>
    /// True while the drain animation runs. FTGLogic and SetFTGChange then leave the AP text and
    /// bar to Update, so the value counting down is not overwritten.
    /// </summary>
    private bool isSureUsingAP = false;

    /// <summary>
    /// Minutes and seconds of the countdown, computed in FTGLogic.
    /// </summary>
    private int tempMinShow;
    private int tempSecShow;
    /// <summary>
    /// Set by GetGameControlFailed to end the polling loop in GetGameControl. The retry callback
    /// clears it.
    /// </summary>
    private bool isStopGetControl;
    /// <summary>
    /// Stops Invoke_Comment5Star from acting twice. Only the failure dialog clears it again.
    /// </summary>
    private bool isCheckComment = false;
    /// <summary>
    /// Time.timeScale is reset to 1 because Update's timers and the 30-second poll wait are both
    /// measured in scaled time. With the sleep timeout set to SystemSetting, the device sleeps
    /// according to its own settings.
    /// </summary>
    void Awake()
    {
        singleton = this;
        userInfo = GameRunningData.m_pIns.userInfo;
        Time.timeScale = 1f;
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }

    // Use this for initialization
    void Start()
    {
        // GetGameControlFailed offers the reconnect prompt only while currentScene still holds
        // this name.
        GameRunningData.m_pIns.currentScene = GameConstant_StandAlone.MenuSceneName;
        AudioManager.m_pIns.UpdateMusicVolume(GameRunningData.m_pIns.volume_Music);
        AudioManager.m_pIns.soundVolume = GameRunningData.m_pIns.volum_Audio;

        //隐藏其他子面板
        HideAllPanels();
        //主按钮放大
        mainBtnScale = new Vector3(1.3f, 1.3f, 1.3f);

        //计算当前时间，读取上次恢复时间
        GetCurDateTime();
        // Must run before Init, because Init may call FTGLogic, which subtracts FTG_LastDateTime
        // from the current time.
        GetLastTime();
        //初始化服务器发回来的各种数据
        Init();
        //隐藏武器详细界面
        WeaponInfoPlane.SetActive(false);

        // Only the bright buttons are hidden here. The branch below then shows the chosen tab's
        // bright button and hides its dark one, and the other dark buttons keep their scene state.
        HideAllBtn();
        // Set when a lottery result is on display. The lottery panel is created if needed, shown
        // and put back into display mode instead of the stage map.
        if (GameRunningData.m_pIns.isDisplayingLottery)
        {
            DynamicLotteryPanel();
            Panel_Lottery.SetActive(true);
            UIMenu_Gashapon.singleton.EnterDisplayLottery();
            Button_Lottery_Dark.SetActive(false);
            Button_Lottery_Bright.SetActive(true);
            anim_Lottery_Pic.transform.localScale = mainBtnScale;
        }
        else
        {
            Button_Stage_Dark.SetActive(false);
            Button_Stage_Bright.SetActive(true);
            anim_Battle_Pic.transform.localScale = mainBtnScale;
            anim_Battle_Pic.transform.localPosition = new Vector3(anim_Battle_Pic.transform.localPosition.x, newMainBtnPoxY, anim_Battle_Pic.transform.localPosition.z);
            Panel_Stage.SetActive(true);
            UIMenu_Stage.singleton.IsNormalStage();
            UIMenu_Stage.singleton.EnterMapMenu();
            // When the previous scene is "preload", the lottery panel is not built here.
            // Invoke_LotteryPanel builds it on the first click.
            if (GameRunningData.m_pIns.lastSceen != "preload")
            {
                DynamicLotteryPanel();   //增加 抽卡面板动态创建
            }
        }

        ///右上侧小红点
        RefreshRequestCount();

        if (GameRunningData.m_pIns.lastSceen != "preload")
        {
            // DynamicEquipPanel leaves a new panel active, so it is hidden right away. This branch
            // is also skipped after "preload", and the equip tab then builds the panel on demand.
            DynamicEquipPanel();    //增加 进装备界面的代码
            Panel_Equip.SetActive(false);
        }

        // GameOverSelect picks a panel to open after a battle: 1 opens the lottery and 2 opens
        // equipment strengthening. It is reset to 0 so the next menu entry does not open it again.
        if (GameRunningData.m_pIns.GameOverSelect == 1)
        {
            Invoke_LotteryPanel();
        }
        else if (GameRunningData.m_pIns.GameOverSelect == 2)
        {
            ToEquip_StrengthPanel();
        }
        GameRunningData.m_pIns.GameOverSelect = 0;
        // The five-star review request that a won stage asked for (ResultManager).
        comment5StarPoppup.SetActive(GameRunningData.m_pIns.isShowCommentPanel);

        ///添加通知管理
        GameConstant.CancelNotificationAction();
        // Recomputes the damage of each weapon in the package before the menu shows it. The first
        // server poll is then started, and it repeats every 30 seconds.
        RefreshWeaponDamage();
        StartCoroutine(GetGameControl());
    }

    /// <summary>
    /// Fills the header from userInfo. The EXP bar is exp divided by the level's threshold in
    /// userLevelUPExp, so 50 of 200 gives 0.25.
    /// </summary>
    void Init()
    {
        Player_Rank.Text = userInfo.level.ToString();
        Player_Gems.Text = userInfo.gem.ToString();
        Player_GoldCoins.Text = userInfo.gold.ToString();
        maxEXP = GameRunningData.m_pIns.userLevelUPExp[userInfo.level];
        Player_EXP.Value = (float)userInfo.exp / (float)maxEXP;

        
        // Below the cap, FTGLogic starts the countdown and may grant points for time passed while
        // the game was closed. At or above the cap, AP is clamped and the timer is hidden.
        // SetFTGChange then writes the result to userInfo and saves it.
        FTG_CurAPCounts = userInfo.fatigue;
        FTG_MaxAPCounts = GameConstant.GetAP_UpperLimit(GameRunningData.m_pIns.userInfo.level);

        if (FTG_CurAPCounts < FTG_MaxAPCounts)
        {
            FTGLogic();
        }
        else
        {
            FTG_CurAPCounts = FTG_MaxAPCounts;
            FTG_Time.Text = string.Empty;
            obj_FTG_BG2.SetActive(false);
        }
        SetFTGChange(FTG_CurAPCounts);
        UpdateMenuLottery();
        RefreshPackageWeapons();
    }

    /// <summary>
    /// Returns the menu's cached AP, not userInfo.fatigue. The two match after each method that
    /// writes AP.
    /// </summary>
    public int GetCurFtg()
    {
        return FTG_CurAPCounts;
    }

    /// <summary>
    /// Highlights the shop tab's button and picture without changing panels or hiding the other
    /// bright buttons.
    /// </summary>
    public void SetCurShopBtn()
    {
        Button_Social_Dark.SetActive(false);
        Button_Social_Bright.SetActive(true);
        anim_Social_Pic.transform.localScale = mainBtnScale;
        anim_Social_Pic.transform.localPosition = new Vector3(anim_Social_Pic.transform.localPosition.x, newMainBtnPoxY, anim_Social_Pic.transform.localPosition.z);
    }
    /// <summary>
    /// 重新获取玩家信息（战斗退回时）
    /// </summary>
    public void RefreshUserInfoData()
    {
        // Refreshes the header after returning from another scene. The lottery refresh is guarded
        // by the Panel_Lottery null check, and RefreshAPCOunt reads fatigue again from userInfo.
        Player_Gems.Text = GameRunningData.m_pIns.userInfo.gem.ToString();
        Player_GoldCoins.Text = GameRunningData.m_pIns.userInfo.gold.ToString();
        UpdateMenuLottery();
        if (Panel_Lottery != null)
        {
            UIMenu_Gashapon.singleton.RefreshLotteryCount();
        }
        RefreshAPCOunt();
    }

    /// <summary>
    /// 刷新主菜单抽卡提示
    /// </summary>
    public void UpdateMenuLottery()
    {
        // EggWay.FriendValue is counted from gold. The badge shows the total of both draw counts:
        // 0 hides it, 12 shows "10+" and 4 shows "4".
        int counts_gem = GetGashaponCounts(EggWay.Gem);
        int counts_gold = GetGashaponCounts(EggWay.FriendValue);
        obj_Lottery.SetActive(true);

        if (counts_gem + counts_gold < 1)
        {
            obj_Lottery.SetActive(false);
        }
        else if (counts_gem + counts_gold > 10)
        {
            Tittle_Lottery.Text = "10+";
        }
        else
        {
            Tittle_Lottery.Text = (counts_gem + counts_gold).ToString();
        }
    }

    /// <summary>
    /// 获取玩家可以抽的次数
    /// </summary>
    /// <param name="_way"></param>
    /// <returns></returns>
    public int GetGashaponCounts(EggWay _way)
    {
        // Integer division rounds down, so a balance below one cost gives 0. Any EggWay other than
        // Gem and FriendValue also gives 0.
        int result = 0;
        switch (_way)
        {
            case EggWay.FriendValue:
                result = GameRunningData.m_pIns.userInfo.gold / GameConstant.Gashapon_CostGold;
                break;
            case EggWay.Gem:
                result = GameRunningData.m_pIns.userInfo.gem / GameConstant.Gashapon_costGem;
                break;
            default:
                break;
        }

        return result;
    }

    #region Award

    /// <summary>
    /// A count of zero or less hides the award badge. Any other count is shown as its number.
    /// </summary>
    public void RefreshAwardCounts(int _count)
    {
        if (_count <= 0)
            awardTime.gameObject.SetActive(false);
        else
        {
            awardTime.gameObject.SetActive(true);
            awardTime.Text = _count + string.Empty;
        }
    }

    /// <summary>
    /// Hides the badge only when its text is empty, so a badge that has a count stays visible.
    /// </summary>
    public void HideAwardMarkTexture()
    {
        if (awardTime.Text.Length <= 0)
            awardTime.gameObject.SetActive(false);
    }

    #endregion

    void Update()
    {
        // Regeneration runs only while AP is below the cap. Setting the timer back to 0 drops the
        // leftover fraction, so the ticks come slightly more than one second apart.
        if (FTG_CurAPCounts < FTG_MaxAPCounts)
        {
            tempLimitTime += Time.deltaTime;  
            if (tempLimitTime > 1)
            {
                tempLimitTime = 0;
                FTGLogic();
            }
        }

        // Drain animation started by SetFTGRealChange. From 30 to 25, it shows 29, 28, 27, 26 and
        // 25, one step each 0.1 s, with a sound each step. On the sixth step, 24 is below 25, so
        // the animation stops and the next scene loads. The early return skips the Escape check
        // for that frame.
        if (isSureUsingAP)
        {
            apTimes += Time.deltaTime;
            if (apTimes > 0.1f)
            {
                apTimes = 0;
                FTG_LastAPCounts--;
                SoundController.m_pIns.PlaySoundByNameSolo("GoldAdd");
                if (FTG_LastAPCounts < FTG_CurAPCounts)
                {
                    isSureUsingAP = false;
                    UIMenu_Stage.singleton.menuStageManager.GoToNextScene();
                    return;
                }
                else
                {
                    FTG_Digit_Percentage.Text = FTG_LastAPCounts + "/" + FTG_MaxAPCounts;
                    FTG_Bar_Percentage.Value = (float)FTG_LastAPCounts / (float)FTG_MaxAPCounts;
                }
            }
        }
        // GetKeyDown is true only on the frame the key is pressed, so Init is called once per
        // press of Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The exit dialog runs QuitGame when confirmed and nothing when cancelled.
            DialogManager.instance.Init(GlobalText.Dialog_Title_Exit, GlobalText.QuitGame_Content, QuitGame, null);
        }
    }

    private void QuitGame()
    {
        Application.Quit();
    }

    //体力增加
    public void FTGLogic()
    {
        // 实时更新
        if (!isSureUsingAP)
        {
            // At the cap, the countdown is cleared and no time calculation runs. Below the cap,
            // the countdown and any earned points come from the time passed since
            // FTG_LastDateTime.
            FTG_Digit_Percentage.Text = FTG_CurAPCounts + "/" + FTG_MaxAPCounts;
            FTG_Bar_Percentage.Value = (float)FTG_CurAPCounts / (float)FTG_MaxAPCounts;
        }

        //当玩家体力达到上限时，退出
        if (FTG_CurAPCounts >= FTG_MaxAPCounts)
        {
            FTG_Time.Text = string.Empty;
            obj_FTG_BG2.SetActive(false);
            return;
        }
        //实时更新体力
        GetCurDateTime();

        // The countdown uses the Minutes and Seconds parts of the span, not its totals. A span of
        // 3 min 20 s gives 7 - 3 = 4 and 59 - 20 + 1 = 40, which shows "04:40", the time left to
        // the eight-minute mark.
        TimeSpan tSpan = FTG_CurDateTime.Subtract(FTG_LastDateTime);
        tempMinShow = FTG_Min - tSpan.Minutes;
        tempSecShow = FTG_Sec - tSpan.Seconds+1;
        // Seconds up to 9 get a leading zero, so 4 min 5 s shows "04:05". Minutes always get a "0"
        // prefix, which fits single-digit minutes.
        if (tempSecShow <= 9)
        {
            FTG_Time.Text = "0" + tempMinShow + ":0" + tempSecShow;
            obj_FTG_BG2.SetActive(true);

        }
        else
        {
            FTG_Time.Text = "0" + tempMinShow + ":" + tempSecShow;
            obj_FTG_BG2.SetActive(true);
        }

        //当体力增加时，根据增加量计算上次恢复体力时间
        if (tSpan.TotalMinutes >= FTG_ColdTime)
        {
            FTG_Time.Text = string.Empty;
            obj_FTG_BG2.SetActive(false);
            int addAP = (int)tSpan.TotalMinutes / FTG_ColdTime;

            //刷新体力显示
            SoundController.m_pIns.PlaySoundByName("GainGems");
            FTG_CurAPCounts = FTG_CurAPCounts + addAP;
            GameRunningData.m_pIns.userInfo.fatigue += FTG_CurAPCounts;
            ProfileManager.GetSingleton().SaveUserInfo();

            //保存更新后的上次恢复时间
            if (FTG_CurAPCounts >= FTG_MaxAPCounts)
            {
                FTG_CurAPCounts = FTG_MaxAPCounts;
                FTG_Time.Text = string.Empty;
                obj_FTG_BG2.SetActive(false);
                ProfileManager.GetSingleton().DeleteKey("LastTime");
            }
            else
            {
                // Below the cap, the stored anchor moves forward by exactly the minutes used, not
                // to now, so partial progress is kept. With 17.5 minutes and 2 points, it moves 16
                // minutes, leaving 1.5 minutes toward the next point.
                SetLastTime((float)(addAP * FTG_ColdTime));
            }

            // Writes the final AP to userInfo and the display, then saves the profile again.
            SetFTGChange(FTG_CurAPCounts);
            GameRunningData.m_pIns.userInfo.fatigue = FTG_CurAPCounts;
            ProfileManager.GetSingleton().SaveUserInfo();
        }
    }

    //获取上次存储时间
    void GetLastTime()
    {
        // Convert.ToDateTime parses with the current culture. Values saved by DateTime.ToString in
        // SetLastTime use the same culture, so they read back correctly only while the culture
        // does not change.
        string str_Date = ProfileManager.GetSingleton().GetString("LastTime", "01/01/0001");
        FTG_LastDateTime = Convert.ToDateTime(str_Date);
    }

    /// <summary>
    /// Starts a new regeneration period at the current time and saves it as the anchor.
    /// </summary>
    public void SetLastTime()
    {
        GetCurDateTime();
        FTG_LastDateTime = FTG_CurDateTime;
        ProfileManager.GetSingleton().SetString("LastTime", FTG_LastDateTime.ToString());
    }

    //设置上次存储时间
    public void SetLastTime(float _min)
    {
        // The new anchor is the saved "LastTime" value plus _min minutes, read again from the
        // profile. It is not based on the FTG_LastDateTime field or on the current time.
        GetCurDateTime();
        //由当前时间算出下次恢复体力的时间
        FTG_LastDateTime = Convert.ToDateTime(ProfileManager.GetSingleton().GetString("LastTime", "01/01/0001")).AddMinutes(_min);
        ProfileManager.GetSingleton().SetString("LastTime", FTG_LastDateTime.ToString());
    }

    //获取当前时间 
    public void GetCurDateTime()
    {
        // DateTime.Now is the device's local clock, so changing the device time changes the
        // elapsed time FTGLogic computes.
        FTG_CurDateTime = System.DateTime.Now;
    }

    //体力恢复
    public void SetFTGChange(int _curAP)
    {
        // The value is stored as given, and capping is left to callers such as Init and FTGLogic.
        // The cap is read again from the level, so a level-up changes the denominator. The gem
        // text is refreshed here too, and the profile is saved at the end.
        FTG_CurAPCounts = _curAP;
        FTG_MaxAPCounts = GameConstant.GetAP_UpperLimit(GameRunningData.m_pIns.userInfo.level);
        if (!isSureUsingAP)
        {
            FTG_Digit_Percentage.Text = FTG_CurAPCounts + "/" + FTG_MaxAPCounts;
            FTG_Bar_Percentage.Value = (float)FTG_CurAPCounts / (float)FTG_MaxAPCounts;
        }
        GameRunningData.m_pIns.userInfo.fatigue = _curAP;
        Player_Gems.Text = GameRunningData.m_pIns.userInfo.gem.ToString();

        if (FTG_CurAPCounts >= FTG_MaxAPCounts)
        {
            FTG_Time.Text = string.Empty;
            obj_FTG_BG2.SetActive(false);
        }
        else
        {
            obj_FTG_BG2.SetActive(true);
        }
        ProfileManager.GetSingleton().SaveUserInfo();
    }

    /// <summary>
    /// 通关从2m跳回2d，体力条缩减动画
    /// </summary>
    /// <param name="_curAP"></param>
    public void SetFTGRealChange(int _curAP)
    {
        // The AP before the cost becomes the start of the drain animation, and the new value
        // becomes its end point. Update shows the steps and loads the next scene at the end. The
        // new fatigue is saved right away, before the animation runs.
        FTG_LastAPCounts = FTG_CurAPCounts;
        FTG_CurAPCounts = _curAP;
        isSureUsingAP = true;

        GameRunningData.m_pIns.userInfo.fatigue = _curAP;
        ProfileManager.GetSingleton().SaveUserInfo();
    }

    //金币变化
    public void SetGoldChange()
    {
        // Copies the gold balance into the header text.
        Player_GoldCoins.Text = GameRunningData.m_pIns.userInfo.gold.ToString();
    }

    /// <summary>
    /// Copies both the gem and gold balances into the header texts.
    /// </summary>
    public void SetCoinChange()
    {
        Player_Gems.Text = GameRunningData.m_pIns.userInfo.gem.ToString();
        Player_GoldCoins.Text = GameRunningData.m_pIns.userInfo.gold.ToString();
    }
    //玩家属性更新
    public void UpdatePlayerInfo()
    {
        //用来设置初始的玩家信息
        SetPlayerNameScale();
    }

    //设置玩家名字的缩放，防止名字过长后覆盖其他显示
    private void SetPlayerNameScale()
    {
    }

    /*
     * 获得武器的属性
     * 棕色（无属性）
     * 红色（火属性）
     * 绿色（木属性）
     *  蓝色（水属性）
     */
    public string GetWeaponAttribute(WEAPON_COLOR _color)
    {
        // Maps a weapon color to an element key. Any color not listed, including brown, gives an
        // empty string.
        switch (_color)
        {
            case WEAPON_COLOR.RED:
                return "Weapon_Fire";
            case WEAPON_COLOR.GREEN:
                return "Weapon_Tree";
            case WEAPON_COLOR.BLUE:
                return "Weapon_Water";
            default:
                return string.Empty;
        }
    }

    public void DisplayDetailWeaponInfo(Weapon _weapon)
    {
        // Opens the shared weapon detail view with its flag argument set to false.
        UIMenu_DetailWeaponInfo.singleton.DisplayDetailInfo(_weapon, false);
    }

    public void HiddDeatilWeaponInfo()
    {
        UIMenu_DetailWeaponInfo.singleton.HiddDetailInfo();
    }

    /// <summary>
    /// 好友系统红点提示
    /// </summary>
    public void RefreshRequestCount()
    {
        // Shows the number of pending friend requests, or hides the badge when there are none.
        if (GameRunningData.m_pIns.friendsRequest.Count > 0)
        {
            obj_RequestCount.SetActive(true);
            text_RequestCounts.Text = GameRunningData.m_pIns.friendsRequest.Count.ToString();
        }
        else
            obj_RequestCount.SetActive(false);
    }

    /// <summary>
    /// 显示主体力
    /// </summary>
    public void RefreshAPCOunt()
    {
        //更新体力记录、最大量
        UserInfo userInfo = GameRunningData.m_pIns.userInfo;
        // This local userInfo shadows the field with the same value source. Below the cap, the
        // timer text is left as it is, and FTGLogic updates it on the next Update tick.
        FTG_CurAPCounts = userInfo.fatigue;
        FTG_MaxAPCounts = GameConstant.GetAP_UpperLimit(userInfo.level);

        FTG_Digit_Percentage.Text = FTG_CurAPCounts + "/" + FTG_MaxAPCounts;
        FTG_Bar_Percentage.Value = (float)FTG_CurAPCounts / (float)FTG_MaxAPCounts;
        //当玩家体力达到上限时，退出
        if (FTG_CurAPCounts >= FTG_MaxAPCounts)
        {
            // As in FTGLogic, the timer text is cleared and its background hidden.
            FTG_Time.Text = string.Empty;
            obj_FTG_BG2.SetActive(false);
        }
    }

    /// <summary>
    /// 动态创建抽卡界面
    /// </summary>
    public void DynamicLotteryPanel()
    {
        // Only the first call creates the panel. It is loaded from Resources, parented under
        // obj_UIRoot at z 2 and left inactive, so callers must activate it.
        if (Panel_Lottery == null)
        {
            Panel_Lottery = Instantiate(Resources.Load("Prefabs/Panel_Lottery")) as GameObject;
            Panel_Lottery.transform.parent = obj_UIRoot.transform;
            Panel_Lottery.transform.localPosition = new Vector3(0, 0, 2);
            Panel_Lottery.SetActive(false);
        }
    }

    /// <summary>
    /// 动态创建装备界面
    /// </summary>
    public void DynamicEquipPanel()
    {
        // Only the first call creates the panel. It is parented under obj_UIRoot at z 10 and,
        // unlike the lottery panel, left active.
        if (Panel_Equip == null)
        {
            Panel_Equip = Instantiate(Resources.Load("Prefabs/Panel_Equip")) as GameObject;
            Panel_Equip.transform.parent = obj_UIRoot.transform;
            Panel_Equip.transform.localPosition = new Vector3(0, 0, 10);
        }
    }

    public bool IsBattlePanelActive()
    {
        // activeSelf reports the panel's own flag, whatever state its parents are in.
        return Panel_Stage.activeSelf;
    }

    /// <summary>
    /// 隐藏所有面板
    /// </summary>
    private void HideAllPanels()
    {
        // Called before each panel switch so that only the next panel ends up visible. Panels
        // built at runtime and optional managers are null-checked. The sell selection, the shared
        // scroll lists, the friend makeup list and the weapon shop display are all cleared here
        // too.
        Panel_Stage.SetActive(false);
        if (Panel_Equip != null)
            Panel_Equip.SetActive(false);
        if (Panel_Lottery != null)
            Panel_Lottery.SetActive(false);
        if (Panel_WeaponShop != null)
            Panel_WeaponShop.SetActive(false);
        if (Panel_Others != null)
            Panel_Others.SetActive(false);
        Panel_Reward.SetActive(false);
        WeaponInfoPlane.SetActive(false);
        if (UIMenu_Sell.singleton != null)
        {
            UIMenu_Sell.singleton.ClearSellWeapons();
        }

        ScrollListManager.instance.HidePackageList(ScrollListManager.instance.packageList);
        ScrollListManager.instance.HidePackageList(ScrollListManager.instance.lotteryList);
        ScrollListManager.instance.HidePackageList(ScrollListManager.instance.friendList);
        ScrollListManager.instance.HidePackageList(ScrollListManager.instance.friendRequestList);
        ScrollListManager.instance.HidePackageList(ScrollListManager.instance.helpPartnerList);
        ScrollListManager.instance.HidePackageList(ScrollListManager.instance.materialsList);

        if (SocialManager.singleton != null)
            SocialManager.singleton.curMakeupFriend.Clear();

        normalWeaponSrollList.HideWeaponScrollBtn();
        friendHelpWeaponScrollList.HideWeaponScrollBtn();
        MyFriendWeaponScrollList.HideWeaponScrollBtn();
        FriendRequestWeaponScrollList.HideWeaponScrollBtn();
        LotteryWeaponScrolllist.HideWeaponScrollBtn();
        MaterialsScrollist.HideWeaponScrollBtn();

        if (WeaponShopManager.instance != null)
            WeaponShopManager.instance.HideWeaponShop();
        if (WeaponShopManager.instance != null)
            WeaponShopManager.instance.SetShopWeaponHide();
    }
    
    /// <summary>
    /// 重置主菜单大小
    /// </summary>
    private void ResizePicScale()
    {
        // Puts all five tab pictures back at scale 1 and the lower Y, so the caller can enlarge
        // and raise just the selected one.
        anim_Battle_Pic.transform.localScale = new Vector3(1, 1, 1);
        anim_Equip_Pic.transform.localScale = new Vector3(1, 1, 1);
        anim_Lottery_Pic.transform.localScale = new Vector3(1, 1, 1);
        anim_Social_Pic.transform.localScale = new Vector3(1, 1, 1);
        anim_Other_Pic.transform.localScale = new Vector3(1, 1, 1);
        anim_Battle_Pic.transform.localPosition = new Vector3(anim_Battle_Pic.transform.localPosition.x, oldMainBtnPoxY, anim_Battle_Pic.transform.localPosition.z);
        anim_Equip_Pic.transform.localPosition = new Vector3(anim_Equip_Pic.transform.localPosition.x, oldMainBtnPoxY, anim_Equip_Pic.transform.localPosition.z);
        anim_Lottery_Pic.transform.localPosition = new Vector3(anim_Lottery_Pic.transform.localPosition.x, oldMainBtnPoxY, anim_Lottery_Pic.transform.localPosition.z);
        anim_Social_Pic.transform.localPosition = new Vector3(anim_Social_Pic.transform.localPosition.x, oldMainBtnPoxY, anim_Social_Pic.transform.localPosition.z);
        anim_Other_Pic.transform.localPosition = new Vector3(anim_Other_Pic.transform.localPosition.x, oldMainBtnPoxY, anim_Other_Pic.transform.localPosition.z);
    }
    #region 主界面按钮事件
    /// <summary>
    /// 切换到关卡界面事件，按钮 点击
    /// </summary>
    public void Invoke_StagePanel()
    {
        // The pending equipment and lock posts run before the guards, so they go out even when the
        // animation or loading guard then ignores the click.
        SendEquipInfo2Server();
        postWeaponLockInfoToServer();
        if (GameRunningData.m_pIns.isAnimMoving)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Select");
        if (UIMenu_Stage.singleton.UIState == MapUIState.LoadingGameScene)
        {
            return;
        }
        ResizePicScale();
        anim_Battle_Btn.Play();
        anim_Battle_Pic.Play();
        anim_Battle_Pic.transform.localPosition =
                   new Vector3(anim_Battle_Pic.transform.localPosition.x, newMainBtnPoxY,
                       anim_Battle_Pic.transform.localPosition.z);

        // Only tutorialProgress 7 takes this branch. It posts node 8 with a loading overlay, and
        // the panel opens from the success callback, not right away.
        int tutorialStep = GameRunningData.m_pIns.userInfo.tutorialProgress;

        if (tutorialStep > 0
            && GameRunningData.m_pIns.userInfo.tutorialProgress == 7)
        {
            ServerLoading.instance.Show();
            C2SManager.m_pIns.PostTeachingNode(8, UploadTutorialEquipment_Success,
                UploadTutorialEquipment_Failed);
        }
        else
        {
            // 然后再加载地图选择界面
            ContinueToBattlePanel();

        }

    }

    /// <summary>
    /// Opens the stage map as the only panel and clears isDisplayingLottery, so the next menu entry
    /// does not return to the lottery.
    /// </summary>
    void ContinueToBattlePanel()
    {
        HideAllPanels();
        Panel_Stage.SetActive(true);
        UIMenu_Stage.singleton.EnterMapMenu();
        GameRunningData.m_pIns.isDisplayingLottery = false;

        HideAllBtn();
        ShowAllDarkBtn();
        Button_Stage_Dark.SetActive(false);
        Button_Stage_Bright.SetActive(true);
    }

    /// <summary>
    /// Progress is set to 8 locally after the server accepts the node, and the stage panel then
    /// opens.
    /// </summary>
    void UploadTutorialEquipment_Success(params string[] str)
    {
        ServerLoading.instance.Hidden();
        GameRunningData.m_pIns.userInfo.tutorialProgress = 8;
        ContinueToBattlePanel();
    }

    /// <summary>
    /// On a failed post, the dialog offers a retry or quitting the game.
    /// </summary>
    void UploadTutorialEquipment_Failed(params string[] str)
    {
        ServerLoading.instance.Hidden();
        DialogManager.instance.Init(GlobalText.Dialog_Network_ConnectError,
              GlobalText.Connect_Error,
              UploadTutorialEquipment_Again,
              ExitGame);
    }

    /// <summary>
    /// Posts the same node again with the same callbacks, so failures repeat the dialog until a
    /// post succeeds or the player quits.
    /// </summary>
    void UploadTutorialEquipment_Again()
    {
        ServerLoading.instance.Show();
        C2SManager.m_pIns.PostTeachingNode(8, UploadTutorialEquipment_Success,
                UploadTutorialEquipment_Failed);
    }

    void ExitGame()
    {
        Application.Quit();
    }
    /// <summary>
    /// Re-tapping the active stage tab plays the animations even when a guard returns afterwards.
    /// When the map is already in normal stage select, nothing else happens. Otherwise the map menu
    /// resets, the activity-stage flag clears, and the buttons are left unchanged.
    /// </summary>
    public void Invoke_Stage_Bright()
    {
        if (GameRunningData.m_pIns.isAnimMoving == true)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Select");
        anim_Battle_Btn.Play();
        ResizePicScale();
        anim_Battle_Pic.Play();
        anim_Battle_Pic.transform.localPosition =
                    new Vector3(anim_Battle_Pic.transform.localPosition.x, newMainBtnPoxY,
                        anim_Battle_Pic.transform.localPosition.z);

        if (UIMenu_Stage.singleton.UIState == MapUIState.LoadingGameScene)
        {
            return;
        }
        if (UIMenu_Stage.singleton.UIState == MapUIState.StageSelect_Normal)
        {
            return;
        }
        HideAllPanels();
        Panel_Stage.SetActive(true);
        GameRunningData.m_pIns.isActivityStage = false;
        UIMenu_Stage.singleton.EnterMapMenu();
        GameRunningData.m_pIns.isDisplayingLottery = false;
    }

    /// <summary>
    /// 切换到装备界面事件，按钮 点击
    /// </summary>
    public void Invoke_EquipPanel()
    {
        // On the first visit, DynamicEquipPanel creates the panel already active. On later visits
        // the existing panel is switched on. In both cases EnterEquipMenu resets the view.
        SendEquipInfo2Server();
        postWeaponLockInfoToServer();
        if (GameRunningData.m_pIns.isAnimMoving == true)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Select");
        if (UIMenu_Stage.singleton.UIState == MapUIState.LoadingGameScene)
        {
            return;
        }
        HideAllPanels();
        ResizePicScale();
        anim_Equip_Btn.Play();
        anim_Equip_Pic.Play();
        anim_Equip_Pic.transform.localPosition =
                    new Vector3(anim_Equip_Pic.transform.localPosition.x, newMainBtnPoxY,
                        anim_Equip_Pic.transform.localPosition.z);
        if (Panel_Equip == null)
        {
            DynamicEquipPanel();
        }
        else
        {
            Panel_Equip.SetActive(true);
        }
        UIMenu_Equip.singleton.EnterEquipMenu();
        HideAllBtn();
        ShowAllDarkBtn();
        Button_Equip_Dark.SetActive(false);
        Button_Equip_Bright.SetActive(true);
    }

    /// <summary>
    /// Unlike Invoke_EquipPanel, this has no isAnimMoving guard, and it sets isFirstBtnScaling
    /// before its other checks. It returns early when the equip menu is already in its Equip state.
    /// </summary>
    public void Invoke_Equip_Bright()
    {
        SendEquipInfo2Server();
        postWeaponLockInfoToServer();
        SoundController.m_pIns.PlaySoundByName("Select");
        anim_Equip_Btn.Play();
        anim_Equip_Pic.Play();
        anim_Equip_Pic.transform.localPosition =
                    new Vector3(anim_Equip_Pic.transform.localPosition.x, newMainBtnPoxY,
                        anim_Equip_Pic.transform.localPosition.z);
        GameRunningData.m_pIns.isFirstBtnScaling = true;
        if (UIMenu_Stage.singleton.UIState == MapUIState.LoadingGameScene)
        {
            return;
        }
        if (UIMenu_Equip.singleton.curUIState == EquipUIState.Equip)
        {
            return;
        }
        if (Panel_Equip == null)
        {
            DynamicEquipPanel();
        }
        else
        {
            Panel_Equip.SetActive(true);
        }
        UIMenu_Equip.singleton.EnterEquipMenu();
    }
    /// <summary>
    /// 切换到装备出售界面
    /// </summary>
    public void ToEquip_SellPanel()
    {
        // Opens the equip panel in sell mode. Only the picture scale is set, with no tab animation
        // or raised position, and no isAnimMoving guard or equipment post runs.
        SoundController.m_pIns.PlaySoundByName("Select");
        HideAllPanels();
        ResizePicScale();
        anim_Equip_Pic.transform.localScale = mainBtnScale;
        if (Panel_Equip == null)
        {
            DynamicEquipPanel();
        }
        else
        {
            Panel_Equip.SetActive(true);
        }
        UIMenu_Equip.singleton.EnterSellMenu();
        HideAllBtn();
        ShowAllDarkBtn();
        Button_Equip_Dark.SetActive(false);
        Button_Equip_Bright.SetActive(true);
    }

    public void ToEquip_StrengthPanel()
    {
        // Opens the equip panel in strengthen mode, in the same way as ToEquip_SellPanel. Start
        // calls it when GameOverSelect is 2.
        SoundController.m_pIns.PlaySoundByName("Select");
        HideAllPanels();
        ResizePicScale();
        anim_Equip_Pic.transform.localScale = mainBtnScale;
        if (Panel_Equip == null)
        {
            DynamicEquipPanel();
        }
        else
        {
            Panel_Equip.SetActive(true);
        }
        UIMenu_Equip.singleton.EnterStrengthMenu();
        HideAllBtn();
        ShowAllDarkBtn();
        Button_Equip_Dark.SetActive(false);
        Button_Equip_Bright.SetActive(true);
    }

    /// <summary>
    /// 切换到转盘界面按钮，点击事件
    /// </summary>
    public void Invoke_LotteryPanel()
    {
        // The lottery panel is built inactive, so it is switched on after the null check whether
        // or not it was just created.
        SendEquipInfo2Server();
        postWeaponLockInfoToServer();
        if (GameRunningData.m_pIns.isAnimMoving == true)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Select");
        if (UIMenu_Stage.singleton.UIState == MapUIState.LoadingGameScene)
        {
            return;
        }
        HideAllPanels();
        ResizePicScale();
        anim_Lottery_Btn.Play();
        anim_Lottery_Pic.Play();
        anim_Lottery_Pic.transform.localPosition =
                    new Vector3(anim_Lottery_Pic.transform.localPosition.x, newMainBtnPoxY,
                        anim_Lottery_Pic.transform.localPosition.z);
        if (Panel_Lottery == null)
        {
            DynamicLotteryPanel();
        }
        Panel_Lottery.SetActive(true);
        UIMenu_Gashapon.singleton.EnterGashaponMenu();
        HideAllBtn();
        ShowAllDarkBtn();
        Button_Lottery_Dark.SetActive(false);
        Button_Lottery_Bright.SetActive(true);
    }

    /// <summary>
    /// Re-entering the gashapon menu is skipped when it already shows its default panel or a game
    /// scene is loading.
    /// </summary>
    public void Invoke_Lottery_Bright()
    {
        SoundController.m_pIns.PlaySoundByName("Select");
        anim_Lottery_Btn.Play();
        anim_Lottery_Pic.Play();
        anim_Lottery_Pic.transform.localPosition =
                    new Vector3(anim_Lottery_Pic.transform.localPosition.x, newMainBtnPoxY,
                        anim_Lottery_Pic.transform.localPosition.z);
        if (UIMenu_Stage.singleton.UIState == MapUIState.LoadingGameScene)
        {
            return;
        }
        if (UIMenu_Gashapon.singleton.curUIState == UIGashaponState.DefaultPanel)
        {
            return;
        }
        UIMenu_Gashapon.singleton.EnterGashaponMenu();
    }

    /// <summary>
    /// 切换到交易界面按钮，点击事件
    /// </summary>
    public void Invoke_SocialPanel()
    {
        // The shop tab uses the Social button pair. It shows the weapon shop panel and calls
        // EnterWeaponShop after HideAllPanels has hidden the shop.
        SendEquipInfo2Server();
        postWeaponLockInfoToServer();
        if (GameRunningData.m_pIns.isAnimMoving == true)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Select");
        if (UIMenu_Stage.singleton.UIState == MapUIState.LoadingGameScene)
        {
            return;
        }
        HideAllPanels();
        ResizePicScale();
        Panel_WeaponShop.SetActive(true);
        WeaponShopManager.instance.EnterWeaponShop();
        anim_Social_Btn.Play();
        anim_Social_Pic.Play();
        anim_Social_Pic.transform.localPosition =
                    new Vector3(anim_Social_Pic.transform.localPosition.x, newMainBtnPoxY,
                        anim_Social_Pic.transform.localPosition.z);
        HideAllBtn();
        ShowAllDarkBtn();
        Button_Social_Dark.SetActive(false);
        Button_Social_Bright.SetActive(true);
    }
    /// <summary>
    /// 交易界面图片按钮，点击事件
    /// </summary>
    public void Invoke_Social_Bright()
    {
        // Each tap resets the weapon shop and plays the tab animations. No state check skips the
        // reset.
        SoundController.m_pIns.PlaySoundByName("Select");
        if (UIMenu_Stage.singleton.UIState == MapUIState.LoadingGameScene)
        {
            return;
        }
        WeaponShopManager.instance.ResetWeaponShop();
        anim_Social_Btn.Play();
        anim_Social_Pic.Play();
        anim_Social_Pic.transform.localPosition =
                    new Vector3(anim_Social_Pic.transform.localPosition.x, newMainBtnPoxY,
                        anim_Social_Pic.transform.localPosition.z);
      
    }
    /// <summary>
    /// 切换到其它界面按钮，点击事件
    /// </summary>
    public void Invoke_OthersPanel()
    {
        // On the first visit, the other panel is created active and moved to the origin under
        // obj_UIRoot. On later visits it is switched back on.
        SendEquipInfo2Server();
        postWeaponLockInfoToServer();
        if (GameRunningData.m_pIns.isAnimMoving == true)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Select");
        if (UIMenu_Stage.singleton.UIState == MapUIState.LoadingGameScene)
        {
            return;
        }
        HideAllPanels();
        ResizePicScale();
        anim_Other_Btn.Play();
        anim_Other_Pic.Play();
        anim_Other_Pic.transform.localPosition =
                    new Vector3(anim_Other_Pic.transform.localPosition.x, newMainBtnPoxY,
                        anim_Other_Pic.transform.localPosition.z);
        if (Panel_Others == null)
        {
            Panel_Others = Instantiate(Resources.Load("Prefabs/Panel_Other"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            Panel_Others.transform.parent = obj_UIRoot.transform;
            Panel_Others.transform.localPosition = new Vector3(0, 0, 0);
        }
        else
        {
            Panel_Others.SetActive(true);
        }
        UIMenu_Other.singleton.EnterOtherMenu();
        HideAllBtn();
        ShowAllDarkBtn();
        Button_Others_Dark.SetActive(false);
        Button_Others_Bright.SetActive(true);
    }

    /// <summary>
    /// 切换到其它界面图片按钮，点击事件
    /// </summary>
    public void Invoke_Other_Bright()
    {
        // Calls EnterOtherMenu again unless the menu is already in its Main state or a game scene
        // is loading.
        SoundController.m_pIns.PlaySoundByName("Select");
        anim_Other_Btn.Play();
        anim_Other_Pic.Play();
        anim_Other_Pic.transform.localPosition =
                    new Vector3(anim_Other_Pic.transform.localPosition.x, newMainBtnPoxY,
                        anim_Other_Pic.transform.localPosition.z);
        if (UIMenu_Stage.singleton.UIState == MapUIState.LoadingGameScene)
        {
            return;
        }
        if (UIMenu_Other.singleton.curUIState == UIMenu_OtherState.Main)
        {
            return;
        }
        UIMenu_Other.singleton.EnterOtherMenu();
    }

    /// <summary>
    /// 显示奖励系统界面事件，小图标点击
    /// </summary>
    void Invoke_RewardSystem()
    {
        // Moves the UI root and stage panel back to z 30 and brings the reward panel forward to z
        // -10 before showing it. RestoreAwardSystemPos sets these depths back to 10, 5 and 0.
        SoundController.m_pIns.PlaySoundByName("Select");
        //前面的东西让位
        obj_UIRoot.transform.localPosition = new Vector3(obj_UIRoot.transform.localPosition.x, obj_UIRoot.transform.localPosition.y, 30);
        Panel_Reward.transform.localPosition = new Vector3(Panel_Reward.transform.localPosition.x, Panel_Reward.transform.localPosition.y, -10);
        Panel_Stage.transform.localPosition = new Vector3(Panel_Stage.transform.localPosition.x, Panel_Stage.transform.localPosition.y, 30);
        Panel_Reward.SetActive(true);
        if (obj_GiftPackage != null)
            obj_GiftPackage.SetActive(false);
        RewardController.singleton.InitSmallBtnState();
        RewardManager.singleton.RealRefreshAwardInfo();
    }

    /// <summary>
    /// 恢复奖励系统界面位置
    /// </summary>
    public void RestoreAwardSystemPos()
    {
        // Shows the gift package object again and restores the z depths that Invoke_RewardSystem
        // changed.
        if (obj_GiftPackage != null)
            obj_GiftPackage.SetActive(true);
        obj_UIRoot.transform.localPosition = new Vector3(obj_UIRoot.transform.localPosition.x, obj_UIRoot.transform.localPosition.y, 10);
        Panel_Reward.transform.localPosition = new Vector3(Panel_Reward.transform.localPosition.x, Panel_Reward.transform.localPosition.y, 0);
        Panel_Stage.transform.localPosition = new Vector3(Panel_Stage.transform.localPosition.x, Panel_Stage.transform.localPosition.y, 5);
    }

    /// <summary>
    /// 隐藏所有亮色按钮
    /// </summary>
    private void HideAllBtn()
    {
        // Used together with ShowAllDarkBtn so that every tab starts dark before the caller
        // brightens one.
        Button_Stage_Bright.SetActive(false);
        Button_Equip_Bright.SetActive(false);
        Button_Lottery_Bright.SetActive(false);
        Button_Social_Bright.SetActive(false);
        Button_Others_Bright.SetActive(false);
    }

    /// <summary>
    /// 显示所有灰色按钮
    /// </summary>
    private void ShowAllDarkBtn()
    {
        // Shows the dark buttons of all five tabs.
        Button_Stage_Dark.SetActive(true);
        Button_Equip_Dark.SetActive(true);
        Button_Lottery_Dark.SetActive(true);
        Button_Social_Dark.SetActive(true);
        Button_Others_Dark.SetActive(true);
    }
    #endregion

    #region 武器装备信息发送
    private void SendEquipInfo2Server()
    {
        // Posts only after the equip UI has been in equipment mode: either the current state is
        // State_Equipment, or the previous state was State_Equipment and the current one is
        // DetailInfo or State_Package. The state becomes None first, so the next tab click does
        // not post again. No request is sent when all three slot indices still match the old ones.
        if (Panel_Equip != null)
        {
            //有装备的UI，且未收到服务器返回
            if (UIMenu_Equip.singleton.curUIState == EquipUIState.State_Equipment ||
                (UIMenu_Equip.singleton.lastUIState == EquipUIState.State_Equipment && UIMenu_Equip.singleton.curUIState == EquipUIState.DetailInfo) ||
                (UIMenu_Equip.singleton.lastUIState == EquipUIState.State_Equipment && UIMenu_Equip.singleton.curUIState == EquipUIState.State_Package)
                )
            {
                UIMenu_Equip.singleton.curUIState = EquipUIState.None;

                if (GameRunningData.m_pIns.curPriWeaponIndex == GameRunningData.m_pIns.oldPriWeaponIndex
                    && GameRunningData.m_pIns.curSecWeaponIndex == GameRunningData.m_pIns.oldSecWeaponIndex
                    && GameRunningData.m_pIns.curThiWeaponIndex == GameRunningData.m_pIns.oldThiWeaponIndex)
                {
                    return;
                }
                else
                {
                    C2SManager.m_pIns.WeaponEquip(GameRunningData.m_pIns.curPriWeaponIndex,
                                        GameRunningData.m_pIns.curSecWeaponIndex,
                                        GameRunningData.m_pIns.curThiWeaponIndex, EquipWeaponSuccess, EquipWeaponFailed);
                }
            }
        }
    }

    /// <summary>
    /// Nothing happens on a successful equip post.
    /// </summary>
    public void EquipWeaponSuccess(params string[] strs)
    {
    }

    /// <summary>
    /// Hides the loading overlay and offers a retry that posts the current slot indices again.
    /// </summary>
    public void EquipWeaponFailed(params string[] strs)
    {
        /////弹出提示
        ServerLoading.instance.Hidden();
        DialogManager.instance.Init(GlobalText.Dialog_Network_ConnectError,
            GlobalText.Connect_Error, EquipTryAgain, null);
    }

    public void EquipTryAgain()
    {
        // Sends the three current slot indices again, with the same success and failure handlers.
        C2SManager.m_pIns.WeaponEquip(GameRunningData.m_pIns.curPriWeaponIndex,
                                        GameRunningData.m_pIns.curSecWeaponIndex,
                                        GameRunningData.m_pIns.curThiWeaponIndex, EquipWeaponSuccess, EquipWeaponFailed);
    }

    public void postWeaponLockInfoToServer()
    {
        if (Panel_Equip != null)
        {
            // Sends a lock request only from the detail view, and only when the shown weapon's
            // lock state differs from its earlier state. The UI state is set to None before the
            // post, and the detail view's lock state is updated after it.
            if (UIMenu_Equip.singleton.curUIState == EquipUIState.DetailInfo)
            {
                if (UIMenu_DetailWeaponInfo.singleton.GetCurLockState() != UIMenu_DetailWeaponInfo.singleton.GetPreLockState())
                {
                    int weaponIndex = UIMenu_DetailWeaponInfo.singleton.GetCueLockWeaponIndex();
                    UIMenu_Equip.singleton.curUIState = EquipUIState.None;
                    C2SManager.m_pIns.WeaponLock(weaponIndex);
                    UIMenu_DetailWeaponInfo.singleton.SetCurLockState();
                }
            }
        }
    }
    #endregion

    private void Invoke_DisplayShop()
    {
        // The shop opens only when tutorialProgress is negative. Any value of 0 or more shows the
        // locked-shop tip.
        if (UIMenu_Stage.singleton.UIState == MapUIState.LoadingGameScene)
        {
            return;
        }

        if (GameRunningData.m_pIns.userInfo.tutorialProgress >= 0)
        {
            DialogManager.instance.Init(GlobalText.Reward_TipHead, GlobalText.ShopTip_Lock, null);
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Select");
        ShopController.instance.ShowShopPanel();
    }

    private void Invoke_DisplayCoinShop()
    {
        if (UIMenu_Stage.singleton.UIState == MapUIState.LoadingGameScene)
        {
            return;
        }

        // Same rule as Invoke_DisplayShop: the coin shop opens only when tutorialProgress is
        // negative, otherwise the locked-shop tip is shown.
        if (GameRunningData.m_pIns.userInfo.tutorialProgress >= 0)
        {
            DialogManager.instance.Init(GlobalText.Reward_TipHead, GlobalText.ShopTip_Lock, null);
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Select");
        CoinShopController.instance.ShowShopPanel();
    }

    public void RefreshPackageWeapons()
    {
        // Shows the saved count of new package weapons on the badge: 0 hides it, and counts over
        // 10 show "10+".
        int tempNum = ProfileManager.GetSingleton().GetInt("PackageNewWeaponCount", 0);
        if (tempNum != 0)
        {
            title_NewPackage.gameObject.SetActive(true);
            if (tempNum > 10)
                title_NewPackage.Text = "10+";
            else
                title_NewPackage.Text = tempNum + string.Empty;
        }
        else
        {
            title_NewPackage.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 刷新武器白值（游戏启动或用户升级时）
    /// </summary>
    void RefreshWeaponDamage()
    {
        // Calls UpdateDamage on each weapon in the package dictionary.
        foreach (KeyValuePair<int, Weapon> item in GameRunningData.m_pIns.package.weapons)
        {
            item.Value.UpdateDamage();
        }
    }

    #region 游戏控制相关
    void OnApplicationPause(bool _pause)
    {
        // Pausing schedules notifications and resuming cancels them. The profile is saved in both
        // cases.
        if (_pause)
        {
            GameConstant.HandleNotificationOnbackground();
        }
        else
        {
            GameConstant.CancelNotificationAction();
        }
        ProfileManager.GetSingleton().SaveAll();
    }
    private void GetGameControlSuccess(string[] strs)
    {
        // The first response field is parsed into the game info before the version checks read it.
        AnalyseData.getSingleton().AnalyseGameControlInfo(strs[0]);  //将数据保存到游戏数据中 方便读取

        //加载增量数据
        //判断增量数据 根据关卡数据获取增量
        //加载商店数据-金币商店和钻石商店 从服务器获取


        if (GameRunningData.m_pIns.stageVersion == -1 || int.Parse(GameRunningData.m_pIns.m_GameInfo.stageVersion) > GameRunningData.m_pIns.stageVersion)
        {
            C2SManager.m_pIns.GetStageInfo((param) =>
            {
                GameRunningData.m_pIns.stageVersion = int.Parse(GameRunningData.m_pIns.m_GameInfo.stageVersion);
                AnalyseData.getSingleton().AnalyseStageAp(param[0]);//解析获取的ap消耗数据
            }, (param) =>
            {

            });
        }
        if (GameRunningData.m_pIns.shopVersion == -1 || int.Parse(GameRunningData.m_pIns.m_GameInfo.shopVersion) > GameRunningData.m_pIns.shopVersion)
        {
            C2SManager.m_pIns.GetShopInfo((param) =>
            {
                GameRunningData.m_pIns.shopVersion = int.Parse(GameRunningData.m_pIns.m_GameInfo.shopVersion);
                // The shop response is split on '|', and only its second field is parsed.
                string[] str_Param = param[0].Split('|');
                AnalyseData.getSingleton().AnalyseShopInfo(str_Param[1]);
            }, (param) =>
            {

            });
        }

    }
    private void GetGameControlFailed(string[] strs)
    {
        ///加载失败 断掉连接
        isStopGetControl = true;
        string str = string.Empty;
        // Error "102" is mapped to a message by its second field: "999" shows the maintenance
        // text, "99" the account text, "98" the repeat-login text, and anything else the
        // connection error. The dialog's only action quits the application.
        if (strs[0].Equals("102"))
        {
            //返回是用户未登录成功
            //返回是维护状态
            //返回被顶号
            switch (strs[1])
            {
                case "999":
                    str = GlobalText.Server_Maintain;
                    break;
                case "99":
                    str = GlobalText.LoginFailed_AccountException;
                    break;
                case "98":
                    str = GlobalText.LoginFailed_RepeatLogin;
                    break;
                default:
                    str = GlobalText.Connect_Error;
                    break;
            }
            DialogManager.instance.Init(GlobalText.Reward_TipHead, str,
                () =>
                {
                    Application.Quit();
                }
                );
            return;
        }

        // Other errors get a reconnect prompt only while this scene is current. The prompt clears
        // the stop flag and starts polling again.
        if (GameRunningData.m_pIns.currentScene == GameConstant_StandAlone.MenuSceneName)
        {
            ServerLoading.instance.ShowError((param) =>
               {
                   try
                   {
                       isStopGetControl = false;
                       StartCoroutine(GetGameControl());
                   }
                   catch
                   {
                   }
               }
               );
        }
    }

    public IEnumerator GetGameControl()
    {
        // Requests control info right away and then every 30 scaled seconds, for as long as the
        // object is active and no failure has stopped it.
        while (gameObject.activeSelf && !isStopGetControl)
        {
            C2SManager.m_pIns.GetGameControlInfo(GetGameControlSuccess, GetGameControlFailed);
            yield return new WaitForSeconds(30f);
        }
    }
    #endregion


    #region 5star提示 有关代码
    //拒绝
    void Invoke_Refuse5Star()
    {
        // Closes the popup for this session and sets the comment state to -1 before posting "-1".
        // A failure only hides the loading overlay.
        GameRunningData.m_pIns.isShowCommentPanel = false;
        comment5StarPoppup.SetActive(false);
        GameRunningData.m_pIns.userCommentState = -1;
        C2SManager.m_pIns.Comment("-1", (str) =>
              {

              },
              (str) =>
              {
                  ServerLoading.instance.Hidden();
              });
    }

    //被点赞
    void Invoke_Comment5Star()
    {
        GameRunningData.m_pIns.isShowCommentPanel = false;
        // The guard stays set after a success, so later taps do nothing. The handler opens the
        // download URL, shows the loading overlay and posts "1". On success it adds 3 gems locally
        // and sets the state to 1, and its dialog then refreshes the header. On failure it clears
        // the guard and shows the popup again so the player can retry.
        if (!isCheckComment)
        {
            isCheckComment = true;
            Application.OpenURL(GameRunningData.m_pIns.m_GameInfo.downloadURL);
            comment5StarPoppup.SetActive(false);
            ServerLoading.instance.Show();
            C2SManager.m_pIns.Comment("1", (str) =>
              {
                  ServerLoading.instance.Hidden();
                  GameRunningData.m_pIns.userInfo.gem += 3;
                  GameRunningData.m_pIns.userCommentState = 1;
                  DialogManager.instance.Init(GlobalText.Dialog_Shop_FailBuy,
                             GlobalText.Get_Three_Gem, () =>
                             {
                                 RefreshUserInfoData();
                             });
              },
              (str) =>
              {
                  ServerLoading.instance.Hidden();
                  DialogManager.instance.Init(string.Empty,
                              GlobalText.Connect_Error, () =>
                              {
                                  isCheckComment = false;
                                  comment5StarPoppup.SetActive(true);
                              });
              });
        }
    }
    #endregion
}
