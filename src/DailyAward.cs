/*
 * Decides on each menu entry whether the daily login reward is due and, if so, fills and shows the
 * reward panel; otherwise it starts any pending menu tutorial. A reward is due when the stored
 * last-login time falls on a different calendar date than now, or when the gem-tutorial flag is
 * set, and the new login time is then saved. Server gem gifts are kept in three parallel lists
 * walked by one cursor, curServerActivityCount. DisplayServerDailyActivity shows one gift and
 * credits its gems, and Invoke_CloseServerActivity shows the next gift until the cursor reaches
 * the end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//!-----------------------------------------------------------------------------
//! NAME:     DailyAward 
//! DESC:     显示每天的奖励 和 好友帮助奖励
//!-----------------------------------------------------------------------------

#region 每日决定奖励类
/// <summary>
/// 每天决定奖励
/// </summary>
public class DailyAward : MonoBehaviour
{
    public static DailyAward singleton;
    private UserInfo userInfo;

    //每日登陆
    public string dailyReward_1;
    public GameObject obj_DailyLogin;
    public SpriteText text_Head;
    public SpriteText text_TotalLoginDays;
    public SpriteText text_DurationLoginDays;
    public SpriteText text_GetGoldCoins_BG;
    public SpriteText text_GetGoldCoins_1;
    public SpriteText text_GetGoldCoins_2;
    public SpriteText text_GetGems_1;
    public SpriteText text_GetGems_2;
    public SpriteText text_MonthLoginDays;
    public GameObject pic_GoldCoin;
    public GameObject pic_Gem;
    public GameObject pic_FriendValue;

    //好友帮助金钱获得
    public string dailyReward_2;
    public GameObject obj_HelpReward;
    public SpriteText text_HelpReward_Head;
    public SpriteText text_HelpFriend_Text;
    public SpriteText text_HelpFriend_Content;
    public SpriteText text_HelpStranger_Text;
    public SpriteText text_HelpStranger_Content;
    public SpriteText text_HelpFriendValue_Text;
    public SpriteText text_HelpFriendValue_Content;

    //服务器公告信息
    public string dailyReward_3;
    public GameObject obj_ServerActivityParent;
    public SpriteText serverActivity_Head;
    public SpriteText serveerActivity_Content;
    public SpriteText serverActivity_GemCount;

    /// <summary>
    /// Cursor into gemsList, gemsDescribe and gemsTitle. The three lists are parallel and must stay
    /// the same length, because all three are read at this index.
    /// </summary>
    private int curServerActivityCount;

    private List<Dictionary<string, string>> serverActivityList;
    private List<int> gemsList;
    private List<string> gemsDescribe;
    private List<string> gemsTitle;

    private DateTime curLoginTime;
    private DateTime lastLoginTime;

    void Awake()
    {
        // Lists are created in Awake so they exist before any Start method elsewhere can call into
        // this object.
        singleton = this;
        serverActivityList = new List<Dictionary<string, string>>();
        curServerActivityCount = 0;
        gemsList = new List<int>();
        gemsDescribe = new List<string>();
        gemsTitle = new List<string>();
    }

    void Start()
    {

    }

    public void DistinguishDailyReward()
    {
        userInfo = GameRunningData.m_pIns.userInfo;
        curLoginTime = DateTime.Now;
        // The all-zero timestamp marks a player who has never logged in; Convert.ToDateTime cannot
        // parse a zero month, so it is replaced with the earliest DateTime, which always counts as
        // a different day.
        if ("0000-00-00 00:00:00" == userInfo.lastLoginTime)
        {
            lastLoginTime = Convert.ToDateTime("0001-01-01 00:00:00");
        }
        else
        {
            lastLoginTime = Convert.ToDateTime(userInfo.lastLoginTime);
        }

        // Only calendar dates are compared, so logins at 23:59 and at 00:01 the next day earn a
        // reward, while two logins an hour apart on the same day do not. The time is stored with
        // the current culture's ToString and read back with Convert.ToDateTime, which uses the
        // same culture.
        if ((curLoginTime.Date != lastLoginTime.Date) || GameRunningData.m_pIns.isEndGemTutorial)
        {
            // Today counts as a login day: consecutive days go on from yesterday and restart
            // after a missed day, month days restart in a new month.
            userInfo.totalLoginDays++;
            userInfo.persistenceLoginDays = lastLoginTime.Date == curLoginTime.Date.AddDays(-1) ? userInfo.persistenceLoginDays + 1 : 1;
            userInfo.monthLoginDays = lastLoginTime.Year == curLoginTime.Year && lastLoginTime.Month == curLoginTime.Month ? userInfo.monthLoginDays + 1 : 1;
            SoundController.m_pIns.PlaySoundByName("GainGems");
            DistributeDailyAward();
            GameRunningData.m_pIns.isTodayFirstLogin = true;
            GameRunningData.m_pIns.userInfo.lastLoginTime = curLoginTime.ToString();
            ProfileManager.GetSingleton().SaveUserInfo();
        }
        else
        {
            OpenOtherTutorials();
        }
    }

    public void DistributeDailyAward()
    {
        int coin = 0;
        int bonus = 0;
        int gem = 0;
        int totalLoginDays = GameRunningData.m_pIns.userInfo.totalLoginDays;
        int persistenceLoginDays = GameRunningData.m_pIns.userInfo.persistenceLoginDays;
        int monthLoginDays = GameRunningData.m_pIns.userInfo.monthLoginDays;

        // Rewards grow with consecutive days up to a cap: 0 days gives coin 100 and bonus 350, 6
        // days gives 400 and 650, and 7 or more days jumps to a flat 600 and 1000. The coins are
        // given here (below); the bonus is only written to its label.
        if (persistenceLoginDays < 7)
        {
            coin = 100 + persistenceLoginDays * 50;
            bonus = 350 + persistenceLoginDays * 50;
        }
        else
        {
            bonus = 1000;
            coin = 600;
        }

        // Gems come only from specilAwardGem; when it is zero the whole gem row is blanked and its
        // icon hidden.
        gem += GameRunningData.m_pIns.specilAwardGem;
        text_Head.Text = GlobalText.DailyLogin_Head;
        text_TotalLoginDays.Text = GlobalText.DailyLogin_TotalDays_1 + totalLoginDays + GlobalText.DailyLogin_TotalDays_2;
        text_DurationLoginDays.Text = persistenceLoginDays + GlobalText.DailyLogin_ContinueDays;
        if (gem == 0)
        {
            pic_Gem.SetActive(false);
            text_GetGems_1.Text = string.Empty;
            text_GetGems_2.Text = string.Empty;
        }
        else
        {
            pic_Gem.SetActive(true);
            text_GetGems_1.Text = GlobalText.DailyLogin_Reward_Gems_1;
            text_GetGems_2.Text = GlobalText.DailyLogin_Reward_Gems_2 + gem + GlobalText.DailyLogin_Reward_Gems_2_1;
        }
        text_GetGoldCoins_BG.Text = GlobalText.DailyLogin_Reward_GoldCoins_1;
        text_GetGoldCoins_1.Text = bonus.ToString();
        text_GetGoldCoins_2.Text = coin.ToString();
        text_MonthLoginDays.Text = GlobalText.DailyLogin_MonthDays_1 + monthLoginDays + GlobalText.DailyLogin_MonthDays_2;

        GameRunningData.m_pIns.userInfo.gold += coin;

        obj_DailyLogin.SetActive(true);
        UIMenuControl.singleton.RefreshUserInfoData();
    }

    private void Invoke_ConfirmReward()
    {
        SoundController.m_pIns.PlaySoundByName("Select");
        obj_DailyLogin.SetActive(false);
        OpenOtherTutorials();
    }

    /// <summary>
    /// 隐藏各种奖励
    /// </summary>
    private void Invoke_CloseHelpRewardPanel()
    {
        obj_HelpReward.SetActive(false);
        RefreshServerActivity();
    }

    /// <summary>
    /// 显示服务器发的邮件
    /// </summary>
    public void DisplayServerDailyActivity()
    {
        // With no gifts, the panel stays closed and the login notice flag is cleared. Otherwise
        // the gift at the cursor is shown, its gems are added to the in-memory balance and the
        // cursor advances. Callers must keep the cursor below Count, which
        // Invoke_CloseServerActivity checks before calling again.
        if (gemsList.Count <= 0)
        {
            obj_ServerActivityParent.SetActive(false);
            PopupNoticeContent();
        }
        else
        {
            obj_ServerActivityParent.SetActive(true);
            serverActivity_GemCount.Text = "x" + gemsList[curServerActivityCount];
            serveerActivity_Content.Text = gemsDescribe[curServerActivityCount];
            serverActivity_Head.Text = gemsTitle[curServerActivityCount];
            GameRunningData.m_pIns.userInfo.gem += gemsList[curServerActivityCount];
            UIMenuControl.singleton.RefreshUserInfoData();

            curServerActivityCount++;
        }
    }

    private void OpenOtherTutorials()
    {
        // The skill tutorial takes priority; the evolution tutorial starts only when the skill
        // tutorial is not pending, so at most one starts per call.
        if (MenuTutorialLogic.singleton.IsBeginningWeaponSkillTutorial())
        {
            MenuTutorialLogic.singleton.StartingFirstSkillStep();
        }
        else if (MenuTutorialLogic.singleton.IsBeginningEvolutionTutorial())
        {
            MenuTutorialLogic.singleton.StartingFirstEvolutionStep();
        }
    }

    public void PopupNoticeContent()
    {
        // Clears the login flag, so it is set only until the first notice step after logging in.
        if (GameRunningData.m_pIns.isLoginIn)
        {
            GameRunningData.m_pIns.isLoginIn = false;
        }
    }

    private void RefreshServerActivity()
    {
        PopupNoticeContent();
    }

    /// <summary>
    /// 点击确认按钮
    /// </summary>
    public void Invoke_CloseServerActivity()
    {
        obj_ServerActivityParent.SetActive(false);
        // Each close either shows the next gift or, once the cursor has passed the last one, ends
        // the sequence. For three gifts, the first is shown by DisplayServerDailyActivity and the
        // second and third by successive closes, and the third close finishes the sequence.
        if (curServerActivityCount >= gemsList.Count)
        {
            PopupNoticeContent();
        }
        else
        {
            DisplayServerDailyActivity();
        }
    }
    
}
#endregion
