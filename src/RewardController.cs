/*
 * Drives the reward panel. It asks RewardManager to rebuild the daily, achievement, activity and
 * system schedules, then fills the matching scroll lists with RewardItem rows, and it turns a
 * claim made on a row into a server request. When the server accepts, the success callback applies
 * the rewards to GameRunningData, removes the claimed entry from the local award tables, saves the
 * profile, shows a summary popup, and rebuilds the affected list and the completed-count badges.
 * RewardItem rows reach this controller only through the static singleton set in Awake. Tab
 * switching only toggles which list is visible and recolours the two tab labels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Plain set of counters with public setters and getters; it holds no logic of its own.
/// </summary>
public class StatisticsAchieveProgress
{
	/// <summary>
	/// 被击杀的僵尸数量
	/// </summary>
	public int KillZombies{set;get;}
	/// <summary>
	/// 击杀的Boss数量
	/// </summary>
	public int KillBosses{set;get;}
	/// <summary>
	/// 对战时间
	/// </summary>
	public float FightTimes{set;get;}
	/// <summary>
	/// 完成副本的个数
	/// </summary>
	public int CompleteStages{set;get;}
	/// <summary>
	/// 拥有的武器的品种数量
	/// </summary>
	public int OwnWeapons{set;get;}
	/// <summary>
	/// 角色数量
	/// </summary>
	public int OwnCharacters{set;get;}
    /// <summary>
    /// 升级武器次数
    /// </summary>
    public int UpgradeWeapon { set; get; }
}

/// <summary>
/// Claim flags for a reward: one overall flag plus a per-key map.
/// </summary>
public class PlayerRewardInfoStruct
{
    public bool bGetted;
    public Dictionary<int, bool> gettedMap;

    /// <summary>
    /// The map is created here, so a freshly built instance never has a null gettedMap.
    /// </summary>
    public PlayerRewardInfoStruct()
    {
        this.gettedMap = new Dictionary<int, bool>();
    }
}

/// <summary>
/// 这是每日任务的控制脚本， 作为本游戏的奖励控制脚本，是可以被重用的
/// 奖励类型分为已完成，进行中两类。
/// </summary>
public class RewardController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, and a later instance overwrites it; RewardItem rows call
    /// HandleReceiveReward through this field.
    /// </summary>
    public static RewardController singleton;
    public GameObject obj_RewardParent;
    public SpriteText smallTip;
    public UIScrollList dailyRewardScrollist;
    public UIScrollList systemRewardScrollist;
    public UIScrollList achievementRewardScrollist;
    public UIScrollList activityRewardScrollist;

    /// <summary>
    /// Row prefab that the scroll lists clone for each schedule; it must carry a RewardItem
    /// component, because CreateRewardItems reads one from every clone.
    /// </summary>
    public GameObject obj_RewardItemPrefab;
	
	public UIRadioBtn btn_DailyAward;
	public UIRadioBtn btn_SuccessAward;
	
	public SpriteText colorName_Daily;
	public SpriteText colorName_Success;
	
	public SpriteText DailyAward_NoneTips;
	public SpriteText AchievementAward_NoneTips;

    public SpriteText dailyComCounts;
    public SpriteText achievementComCounts;

    public SpriteText menu_DailyTaskCount;
    public SpriteText menu_AchievementCount;

    //Pop
    public GameObject popDialogPanel;
    /// <summary>
    /// Popup icons and their amount labels; SetPopupAwardFrameType shows and positions only the
    /// ones the claimed reward contains.
    /// </summary>
    public GameObject obj_Gem;
    public GameObject obj_Coin;
    public GameObject obj_FriendPoint;
    public GameObject obj_EnergyCard;
    public GameObject obj_Weapons;
    public SpriteText title_Gem;
    public SpriteText title_Coin;
    public SpriteText title_FriendPoint;
    public SpriteText title_EnergyCards;
    public SpriteText title_Weapons;
    public SpriteText title_LimitStageTimes;


    /// <summary>
    /// Position handed to CreateItem for the next row; GetScrollistListData resets it to 0 at the
    /// start of each rebuild.
    /// </summary>
    private int rewardItemIndex;
    /// <summary>
    /// Last schedule passed to HandleReceiveReward; Awake gives it an empty instance so it is never
    /// null before the first claim.
    /// </summary>
    private RewardSchedule thisRewardSchedule;


    void Awake()
    {
        singleton = this;
        thisRewardSchedule = new RewardSchedule();
    }
    /// <summary>
    /// Hides the panel root, then builds both the daily and achievement lists, so the badges and
    /// empty-list tips are ready before the panel is first opened.
    /// </summary>
    void Start()
    {
        obj_RewardParent.SetActive(false);
        UpdateCurSelectData(AwardInfoType.Daily);
        UpdateCurSelectData(AwardInfoType.Achievement);
        RefreshComAwardCount();
    }

    /// <summary>
    /// Puts the tabs in their daily-selected state and closes any open popup. The badges are hidden
    /// here and shown again only if RefreshComAwardCount finds counts above zero.
    /// </summary>
    public void InitSmallBtnState()
    {
        if (popDialogPanel != null)
        {
            popDialogPanel.SetActive(false);
        }
        btn_DailyAward.SetState(0);
        btn_SuccessAward.SetState(1);
        
        // The selected tab's label takes the first colour and the other tab takes the second;
        // InitAchievementState and the Invoke_ handlers use the same pair, swapped.
        colorName_Daily.SetColor(new Color(146 / 255f, 1 / 255f, 1 / 255f));
        colorName_Success.SetColor(new Color(57 / 255f, 75 / 255f, 103 / 255f));

        dailyComCounts.gameObject.SetActive(false);
        achievementComCounts.gameObject.SetActive(false);
    }

    public void InitAchievementState()
    {
        if (popDialogPanel != null)
        {
            popDialogPanel.SetActive(false);
        }
        btn_DailyAward.SetState(1);
        btn_SuccessAward.SetState(0);

        colorName_Daily.SetColor(new Color(57 / 255f, 75 / 255f, 103 / 255f));
        colorName_Success.SetColor(new Color(146 / 255f, 1 / 255f, 1 / 255f));

        dailyComCounts.gameObject.SetActive(false);
        achievementComCounts.gameObject.SetActive(false);
    }

    /// <summary>
    /// _index 0 opens the daily list and 1 opens the achievement list. Any other value leaves every
    /// list hidden but still refreshes the data below.
    /// </summary>
    public void InitRewardPanel(int _index)
    {
        HideAllScrollist();
        if (_index == 0)
        {
            InitSmallBtnState();
            dailyRewardScrollist.gameObject.SetActive(true);
        }
        else if (_index == 1)
        {
            InitAchievementState();
            achievementRewardScrollist.gameObject.SetActive(true);
        }
	    // Both lists are rebuilt whichever tab was opened, so switching tabs later shows current
	    // data.
	    UpdateCurSelectData(AwardInfoType.Daily);
	    UpdateCurSelectData(AwardInfoType.Achievement);
        RefreshComAwardCount();
    }

    /// <summary>
    /// Rebuilds one list with completed schedules first, then in-progress ones, so claimable rows
    /// sit at the top. Each yield waits for the row coroutine to finish, so rows appear one after
    /// another. A missing state key or an empty list is skipped.
    /// </summary>
    IEnumerator GetScrollistListData(Dictionary<REWARD_STATE, List<RewardSchedule>> _stateDic, UIScrollList _scrollist)
    {
        rewardItemIndex = 0;
        _scrollist.ClearList(true);
        if (_stateDic.ContainsKey(REWARD_STATE.COMPLETE) && _stateDic[REWARD_STATE.COMPLETE].Count > 0)
        {
            foreach (RewardSchedule tempSchedule in _stateDic[REWARD_STATE.COMPLETE])
            {
                yield return StartCoroutine(CreateRewardItems(_scrollist, rewardItemIndex, tempSchedule));
                rewardItemIndex += 1;
            }
        }
        if (_stateDic.ContainsKey(REWARD_STATE.CONTINUE) && _stateDic[REWARD_STATE.CONTINUE].Count > 0)
        {
            foreach (RewardSchedule tempSchedule in _stateDic[REWARD_STATE.CONTINUE])
            {
                yield return StartCoroutine(CreateRewardItems(_scrollist, rewardItemIndex, tempSchedule));
                rewardItemIndex += 1;
            }
        }
    }

    /// <summary>
    /// Creates one row at _index and hands the schedule to its RewardItem, then holds for at least
    /// 0.1 seconds before returning. For example, a list of 12 schedules takes about 1.2 seconds to
    /// fill.
    /// </summary>
    public IEnumerator CreateRewardItems(UIScrollList _scrollist, int _index,RewardSchedule _schedule)
    {
        UIListItem itemList = (UIListItem)_scrollist.CreateItem(obj_RewardItemPrefab, _index);
        if (itemList.gameObject != null)
        {
            RewardItem item = itemList.gameObject.GetComponent<RewardItem>();
            item.InitTheItem(_schedule);
        }
        else
        {
            Debug.LogError("CreateRewardItems ERROR!");
        }
        // Polls Time.time in very short waits until the 0.1 second mark has passed.
        float stop = Time.time + 0.1f;
        while (stop > Time.time)
        {
            yield return new WaitForSeconds(0.001f);
        }
    }

    /// <summary>
    /// Reads the completed counts from RewardManager and shows each badge pair (panel and menu)
    /// only when its count is above zero. The text is written even while a badge is hidden, so a
    /// count of 0 puts "0" into a hidden badge.
    /// </summary>
    public void RefreshComAwardCount()
    {
        int _dailyCount = RewardManager.singleton.GetDailyAwardComCounts();
        int _achieveCount = RewardManager.singleton.GetAchievementAwardComCounts();

        dailyComCounts.gameObject.SetActive(false);
        achievementComCounts.gameObject.SetActive(false);
        menu_DailyTaskCount.gameObject.SetActive(false);
        menu_AchievementCount.gameObject.SetActive(false);
        if (_dailyCount > 0)
        {
            dailyComCounts.gameObject.SetActive(true);
            menu_DailyTaskCount.gameObject.SetActive(true);
        }
        if (_achieveCount > 0)
        {
            achievementComCounts.gameObject.SetActive(true);
            menu_AchievementCount.gameObject.SetActive(true);
        }
        dailyComCounts.Text = _dailyCount + string.Empty;
        achievementComCounts.Text = _achieveCount + string.Empty;
        menu_DailyTaskCount.Text = _dailyCount.ToString();
        menu_AchievementCount.Text = _achieveCount.ToString();

        // Refreshes the empty-list tips along with the counts.
        DoesDailyTaskExist();
    }

    //玩家有没有任务系统（没有的话就弹出提示）
    public void DoesDailyTaskExist()
    {
        int dailyTaskTotalCounts = 0;
        int achievementTaskTotalCounts = 0;
        int activityTaskTotalCounts = 0;
        int systemTaskTotalCounts = 0;

        // Each total counts both COMPLETE and CONTINUE schedules. Only the daily and achievement
        // totals decide the tips below.
        dailyTaskTotalCounts = GetTotalAwardCount(RewardManager.singleton.dailyAwardScheduleState);
        achievementTaskTotalCounts = GetTotalAwardCount(RewardManager.singleton.achievementAwardScheduleState);
        activityTaskTotalCounts = GetTotalAwardCount(RewardManager.singleton.activityAwardScheduleState);
        systemTaskTotalCounts = GetTotalAwardCount(RewardManager.singleton.systemAwardScheduleState);

        // With no daily schedules in either state, the tip text is shown; otherwise it is blanked.
        if (dailyTaskTotalCounts <= 0)
        {
            DailyAward_NoneTips.Text = GlobalText.DailyAward_NoneTips;
        }
        else
        {
            DailyAward_NoneTips.Text = string.Empty;
        }

        if (achievementTaskTotalCounts <= 0)
        {
            AchievementAward_NoneTips.Text = GlobalText.SuccessAward_NoneTips;
        }
        else
        {
            AchievementAward_NoneTips.Text = string.Empty;
        }
    }

    /// <summary>
    /// Adds the sizes of the two state lists, counting a missing key as zero. For example, 2
    /// complete and 3 continuing schedules give 5.
    /// </summary>
    int GetTotalAwardCount(Dictionary<REWARD_STATE, List<RewardSchedule>> _info)
    {
        int _total = 0;
        if (_info.ContainsKey(REWARD_STATE.COMPLETE))
        {
            _total = _info[REWARD_STATE.COMPLETE].Count;
        }
        if (_info.ContainsKey(REWARD_STATE.CONTINUE))
        {
            _total += _info[REWARD_STATE.CONTINUE].Count;
        }
        return _total;
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    /// <param name="_schedule"></param>
    /// <param name="_type"></param>
    public void HandleReceiveReward(RewardSchedule _schedule,int _type)
    {
        // The schedule is recorded before the request is sent, so the field holds it even if the
        // server rejects the claim.
        thisRewardSchedule = _schedule;
        GetOneReward(_type,_schedule);
    }

    void GetOneReward(int _index , RewardSchedule _schedule)
    {
        //D	每日奖励任务
        //E	成就奖励任务
        //A	活动当中的奖励任务
        //S	系统奖励任务
        if (_index == 1)
        {
            C2SManager.m_pIns.AcceptDailyTaskAward(_schedule.reward.id.ToString(),
                (str) => { Send_NormalAwardInfoToServer_Success(_schedule,str); },
                (str) => { return; });
        }
        else if (_schedule.reward.getRewardType == GET_DATA_INFO_TYPE.SystemAward_UpdateVersion)
        {
            //interface,本接口目前只支持系统奖励
            C2SManager.m_pIns.AcceptSystemAward(_schedule.reward.id.ToString(),
                (str) => { Send_NormalAwardInfoToServer_Success(_schedule, str); },
                (str) => { return; });
        }
        else
        {
            C2SManager.m_pIns.AcceptAward(_schedule.reward.id.ToString(),
                (str) => { Send_NormalAwardInfoToServer_Success(_schedule,str); },
                (str) => { return; });
        }
    }

    /// <summary>
    /// Linear search by id. When nothing matches, it returns a fresh RewardBase instead of null, so
    /// callers never pass null to Remove.
    /// </summary>
    RewardBase GetReward(List<RewardBase> rewardLst, RewardBase destReward)
    {
        foreach (RewardBase reward in rewardLst)
        {
            if (destReward.id == reward.id)
            {
                return reward;
            }
        }
        return new RewardBase();
    }

    /*存档*/
    void Send_NormalAwardInfoToServer_Success(RewardSchedule _schedule,string[] _energyInfo)
    {
        SoundController.m_pIns.PlaySoundByNameSolo("GainGems");
        // Set when any key marks a system card; the card contents come from the server reply
        // rather than from rewardMap.
        bool _isGetEnerge = false;
        foreach (var item in _schedule.reward.rewardMap)
        {
            // Key "1" sets fatigue to the cap for the player's current level rather than adding to
            // it. The next three keys add item.Value to their totals.
            if (item.Key.Equals("1"))
            {
                //体力
                GameRunningData.m_pIns.userInfo.fatigue = GameConstant.GetAP_UpperLimit(GameRunningData.m_pIns.userInfo.level);
            }
            else if (item.Key.Equals("2"))
            {
                //金币
                GameRunningData.m_pIns.userInfo.gold += item.Value;
            }
            else if (item.Key.Equals("3"))
            {
                //友情点
                GameRunningData.m_pIns.userInfo.friendPoint += item.Value;
            }
            else if (item.Key.Equals("4"))
            {
                //黄金元宝
                GameRunningData.m_pIns.userInfo.gem += item.Value;
            }
            else if (item.Key.StartsWith("00"))
            {
                //系统首充卡
                _isGetEnerge = true;
            }

        }
        // The first reply string is split on '|', and its second segment is split on ';' into card
        // entries. Each entry is split on ','. The first part, minus its first 6 characters, is
        // parsed as a number, and the second part, minus its first 9 characters, names the weapon
        // to create. Empty entries, such as one left by a trailing ';', are skipped. A non-numeric
        // count makes int.Parse throw.
        if (_isGetEnerge)
        {
            Debug.LogError("Reward System Card: " + _energyInfo[0].Split(new char[] { '|' })[1]);
            foreach (string _card in _energyInfo[0].Split(new char[] { '|' })[1].Split(new char[] { ';' }))
            {
                if (_card.Length > 0)
                {
                    int _number = int.Parse((_card.Split(new char[] { ',' }))[0].Substring(6));
                    Weapon _weapon = WeaponFactory.Instance().CreateWeapon((_card.Split(new char[] { ',' }))[1].Substring(9));
                    if (ScrollListManager.instance != null)
                    {
                        ScrollListManager.instance.AddWeapon(_number, _weapon);
                    }
                }
            }
        }
        if (UIMenuControl.singleton != null)
        {
            UIMenuControl.singleton.RefreshUserInfoData();
        }
        // Removes the claimed reward from the local award tables, so the list rebuilt below no
        // longer shows it.
        switch (_schedule.reward.bigAwardType)
        {
            case AwardInfoType.Achievement:
                // For achievements, only the matching reward is taken out of its type's list.
                IList<RewardBase> rewardLst = GameRunningData.m_pIns.AchievementAwardInfoDic[_schedule.reward.getRewardType];
                RewardBase reward = GetReward((List<RewardBase>)rewardLst, _schedule.reward);
                GameRunningData.m_pIns.AchievementAwardInfoDic[_schedule.reward.getRewardType].Remove(reward);
                if (GameRunningData.m_pIns.AwardGetInfoDic.ContainsKey(_schedule.reward.getRewardType))
                {
                    // Stores the claimed reward's require, cast to int, as the value for its type,
                    // replacing any earlier one.
                    GameRunningData.m_pIns.AwardGetInfoDic[_schedule.reward.getRewardType] = (int)_schedule.reward.require;
                }
                else
                {
                    GameRunningData.m_pIns.AwardGetInfoDic.Add(_schedule.reward.getRewardType, (int)_schedule.reward.require);
                }
                ProfileManager.GetSingleton().Save_AchievementProgressData();
                break;
            case AwardInfoType.Activity:
                IList<RewardBase> rewardLst1 = GameRunningData.m_pIns.ActivityAwardInfoDic[_schedule.reward.getRewardType];
                RewardBase reward1 = GetReward((List<RewardBase>)rewardLst1, _schedule.reward);
                GameRunningData.m_pIns.ActivityAwardInfoDic[_schedule.reward.getRewardType].Remove(reward1);
                break;
            case AwardInfoType.System:
                // A first-charge reward drops its whole type entry. An update-version reward
                // removes only the matched reward from its list.
                if (_schedule.reward.getRewardType == GET_DATA_INFO_TYPE.SystemAward_FirstCharge)
                {
                    GameRunningData.m_pIns.SystemAwardInfoDic.Remove(GET_DATA_INFO_TYPE.SystemAward_FirstCharge);
                }
                else if (_schedule.reward.getRewardType == GET_DATA_INFO_TYPE.SystemAward_UpdateVersion)
                {
                    IList<RewardBase> rewardLst2 = GameRunningData.m_pIns.SystemAwardInfoDic[_schedule.reward.getRewardType];
                    RewardBase reward2 = GetReward((List<RewardBase>)rewardLst2, _schedule.reward);
                    GameRunningData.m_pIns.SystemAwardInfoDic[_schedule.reward.getRewardType].Remove(reward2);
                }
                break;
            case AwardInfoType.Daily:
                // A daily claim drops its type entry and records the reward id as claimed with
                // value 1. Dictionary.Add throws if that id is already recorded.
                GameRunningData.m_pIns.DailyAwardInfoDic.Remove(_schedule.reward.getRewardType);
                GameRunningData.m_pIns.TaskAwardGetInfoDic.Add(_schedule.reward.id + string.Empty, 1);
                ProfileManager.GetSingleton().SaveRewardSystem_Schedule();
                break;
            default:
                break;
        }

        // The popup is skipped when stamina (key "1") is the only reward.
        if (_schedule.reward.rewardMap.Count == 1 && _schedule.reward.rewardMap.ContainsKey("1"))
        {
            //体力不显示
        }
        else
        {
            InitPopDialog(_schedule);
        }
        // The list and badges are rebuilt only after the local tables change; then the user and
        // package data are saved and the gold display is refreshed.
        UpdateCurSelectData(_schedule.reward.bigAwardType);
        RefreshComAwardCount();   
        ProfileManager.GetSingleton().SaveUserInfo();
        ProfileManager.GetSingleton().SavePackageInfo();
        GoldAndGemShow.m_pIns.DisplayGoldNum();
    }
    void Send_NormalAwardInfoToServer_Failed(params string[] str)
    {

    }

    /// <summary>
    /// Each case refreshes the manager's schedule for that category and then starts the list
    /// rebuild. The coroutine is not awaited, so this method returns before any row exists.
    /// </summary>
    void UpdateCurSelectData(AwardInfoType _type)
    {
		switch (_type)
        {
            case AwardInfoType.Achievement:
                RewardManager.singleton.RefreshAchievementAwardSchedule();
                StartCoroutine(GetScrollistListData(RewardManager.singleton.achievementAwardScheduleState, achievementRewardScrollist));
                break;
            case AwardInfoType.Activity:
                RewardManager.singleton.RefreshActivityAwardSchedule();
                StartCoroutine(GetScrollistListData(RewardManager.singleton.activityAwardScheduleState, activityRewardScrollist));
                break;
            case AwardInfoType.Daily:
                RewardManager.singleton.RefreshDailyAwardSchedule();
                StartCoroutine(GetScrollistListData(RewardManager.singleton.dailyAwardScheduleState, dailyRewardScrollist));
                break;
            case AwardInfoType.System:
                RewardManager.singleton.RefreshSystemAwardSchedule();
                StartCoroutine(GetScrollistListData(RewardManager.singleton.systemAwardScheduleState, systemRewardScrollist));
                break;
            default:
                break;
        }
    }

	private void InitPopDialog(RewardSchedule _schedule)
    {
        if (popDialogPanel != null)
        {
            popDialogPanel.SetActive(true);
        }
        SetPopupAwardFrameType(_schedule);
    }

    /// <summary>
    /// Resets every popup icon and then rebuilds the set to show from the reward's keys.
    /// </summary>
    private void SetPopupAwardFrameType(RewardSchedule _schedule)
    {
        Dictionary<string, int> _awardInfo = _schedule.reward.rewardMap;
        List<GameObject> activeObjs = new List<GameObject>();

        obj_Gem.SetActive(false);
        obj_Coin.SetActive(false);
        obj_FriendPoint.SetActive(false);
        obj_Weapons.SetActive(false);
        obj_EnergyCard.SetActive(false);
        // Cleared here so the limit text appears only when the reward has key "5".
        title_LimitStageTimes.Text = string.Empty;
        int _energyCardCounts = 0;
        int _weaponCounts = 0;
        activeObjs.Clear();
        // Currency icons join activeObjs in rewardMap's enumeration order. Key "1" adds nothing,
        // key "5" only sets text, keys starting "00" are summed as cards, and every other key is
        // summed as weapons.
        foreach (var item in _awardInfo)
        {
            if (item.Key == "1")
            {
                //体力
            }
            else if (item.Key == "2")
            {
                //金币
                activeObjs.Add(obj_Coin);
                title_Coin.Text = "x" + item.Value;
            }
            else if (item.Key == "3")
            {
                //友情点
                activeObjs.Add(obj_FriendPoint);
                title_FriendPoint.Text = "x" + item.Value;
            }
            else if (item.Key == "4")
            {
                //黄金元宝
                activeObjs.Add(obj_Gem);
                title_Gem.Text = "x" + item.Value;
            }
            else if (item.Key == "5")
            {
                // Every "x" in the template is replaced with the value.
                title_LimitStageTimes.Text = GlobalText.SystemAward_FirstCharge_LimitTimes.Replace("x", item.Value.ToString());
            }
            else if (item.Key.StartsWith("00"))
            {
                //卡片
                _energyCardCounts += item.Value;
            }
            else 
            {
                //武器
                _weaponCounts += item.Value;
            }
        }
        // Cards, then weapons, are appended after the currencies, so they always take the last
        // slots.
        if (_energyCardCounts != 0)
        {
            activeObjs.Add(obj_EnergyCard);
            title_EnergyCards.Text = "x" + _energyCardCounts;
        }
        if (_weaponCounts != 0)
        {
            activeObjs.Add(obj_Weapons);
            title_Weapons.Text = "x" + _weaponCounts;
        }
        // Layout depends on how many icons there are. One icon sits at x=-20, and two sit at -70
        // and 50. Three are spaced 126 apart, giving -126, 0 and 126. Four use fixed positions.
        // Any other count, including zero, leaves every icon hidden and logs an error.
        if (activeObjs.Count == 1)
        {
            activeObjs[0].SetActive(true);
            activeObjs[0].transform.localPosition = new Vector3(-20,0,0);
        }
        else if (activeObjs.Count == 2)
        {
            activeObjs[0].SetActive(true);
            activeObjs[0].transform.localPosition = new Vector3(-70, 0, 0);
            activeObjs[1].SetActive(true);
            activeObjs[1].transform.localPosition = new Vector3(50, 0, 0);
        }
        else if (activeObjs.Count == 3)
        {
            for (int i = 0; i < activeObjs.Count; i++)
            {
                activeObjs[i].SetActive(true);
                activeObjs[i].transform.localPosition = new Vector3(-126+126 * i, 0, 0);
            }
        }
        else if (activeObjs.Count == 4)
        {
            for (int i = 0; i < activeObjs.Count; i++)
            {
                activeObjs[i].SetActive(true);
            }
            activeObjs[0].transform.localPosition = new Vector3(-175, 0, 0);
            activeObjs[1].transform.localPosition = new Vector3(-75, 0, 0);
            activeObjs[2].transform.localPosition = new Vector3(-35, 0, 0);
            activeObjs[3].transform.localPosition = new Vector3(155, 0, 0);
        }
        else 
        {
            Debug.LogError("Error");
        }
    }

    /// <summary>
    /// Closes the summary popup and plays the select sound.
    /// </summary>
    public void Invoke_CloseReward()
    {
        if (popDialogPanel != null)
        {
            popDialogPanel.SetActive(false);
        }
        SoundController.m_pIns.PlaySoundByName("Select");
    }

    /// <summary>
    /// Called by name from the daily tab. Besides switching lists and colours, it starts the task
    /// tutorial step.
    /// </summary>
    void Invoke_DailyAward()
    {
        HideAllScrollist();
        dailyRewardScrollist.gameObject.SetActive(true);
		SoundController.m_pIns.PlaySoundByName("Select");
		
		colorName_Daily.SetColor(new Color(146/255f,1/255f,1/255f));
        colorName_Success.SetColor(new Color(57 / 255f, 75 / 255f, 103 / 255f));

        Tutorial_MenuManager.instance.Task_Introduce();
    }

    void Invoke_SystemAward()
    {
        HideAllScrollist();
        systemRewardScrollist.gameObject.SetActive(true);
		SoundController.m_pIns.PlaySoundByName("Select");

        // System and activity tabs give both labels the same colour, since neither of the two
        // labelled tabs is selected.
        colorName_Daily.SetColor(new Color(122 / 255f, 0, 0));
        colorName_Success.SetColor(new Color(122 / 255f, 0, 0));
    }

    void Invoke_AchievementAward()
    {
        HideAllScrollist();
        achievementRewardScrollist.gameObject.SetActive(true);
		SoundController.m_pIns.PlaySoundByName("Select");
		
		colorName_Daily.SetColor(new Color(57/255f,75/255f,103/255f));
        colorName_Success.SetColor(new Color(146 / 255f, 1 / 255f, 1 / 255f));

        Tutorial_MenuManager.instance.Achieve_Introduce();
    }

    void Invoke_ActivityAward()
    {
        HideAllScrollist();
        activityRewardScrollist.gameObject.SetActive(true);
        SoundController.m_pIns.PlaySoundByName("Select");

        colorName_Daily.SetColor(new Color(122 / 255f, 0, 0));
        colorName_Success.SetColor(new Color(122 / 255f, 0, 0));
    }

    /// <summary>
    /// Hides all four lists; each tab handler calls this before showing its own list.
    /// </summary>
    void HideAllScrollist()
    {
        dailyRewardScrollist.gameObject.SetActive(false);

        systemRewardScrollist.gameObject.SetActive(false);

        achievementRewardScrollist.gameObject.SetActive(false);
        activityRewardScrollist.gameObject.SetActive(false);
    }
}
