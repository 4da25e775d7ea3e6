/*
 * Serves as the single entry point the game's UI uses for player actions. Some calls start
 * coroutines on the shared PGHighScoreBinding, passing the user id from GameRunningData and
 * forwarding the success and failed callbacks. Most other calls compute their result on the spot:
 * they change GameRunningData, call success at once with a result string, and often persist
 * through ProfileManager. Developer upload methods turn XML tables into JSON, post them with WWW,
 * poll every half second and log the reply. Awake must run before anything reads m_pIns, and
 * localServer is the one piece of state that StageToDB and StageXmlToDB share.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Timers;
using System.Text.RegularExpressions;
using System;

public class C2SManager : MonoBehaviour
{
    /// <summary>
    /// StageToDB assigns this flag after it asks for stage data, and StageXmlToDB reads it to
    /// choose the upload endpoint.
    /// </summary>
    private bool localServer = false;
    /// <summary>
    /// Points to the instance whose Awake ran most recently and stays null until then, so static
    /// callers depend on this object existing in a loaded scene.
    /// </summary>
    public static C2SManager m_pIns = null;
    private void Awake()
    {
        m_pIns = this;
        // Keeps the object alive across scene loads, so m_pIns stays valid after the scene that
        // created it is unloaded.
        DontDestroyOnLoad(this);
    }
    /// <summary>
    /// 自动注册玩家
    /// </summary>
    public void AutoRegister()
    {
        // The loading overlay is shown before the naming coroutine starts, and nothing in this
        // method hides it.
        ServerLoading.instance.Show();
        StartCoroutine(PGHighScoreBinding.sharedInstance.autoCreatePlayerName());
    }
    /// <summary>
    /// 登陆玩家
    /// </summary>
    public void LoginWithName(string name, string password, int type, EventResult success, EventResult failed)
    {
        // Both callbacks are handed to the login coroutine unchanged, so the outcome arrives
        // asynchronously.
        StartCoroutine(PGHighScoreBinding.sharedInstance.loginPlayerName(name, password, type, success, failed));
        ServerLoading.instance.Show();
    }
    /// <summary>
    /// 修改用户密码
    /// </summary>
    public void ModifyPassWord(string password, EventResult success, EventResult failed)
    {
        // Nothing is sent or stored here: success, if given, is called with no arguments.
        if (success != null)
        {
            success();
        }
    }
    /// <summary>
    /// 修改用户昵称
    /// </summary>
    public int ModifyUserName(string username)
    {
        // The pattern accepts only strings made entirely of characters in the U+2E80–U+9FFF block
        // range or regex word characters. Length is checked before the pattern, so "ab!" returns 1
        // rather than 3. A four-character name such as "玩家1号" passes every check and returns 0. A
        // null username throws on the Length access.
        Regex regex = new Regex(@"^[\u2E80-\u9FFF\w]+$");

        if (username.Length < 3)
        {
            return 1;
        }
        else if (username.Length > 8)
        {
            return 2;
        }
        else if (!regex.IsMatch(username))
        {
            return 3;
        }

        return 0;
    }
    /// <summary>
    /// 上传新用户名
    /// </summary>
    public void UploadNewUserName(string username, EventResult success, EventResult failed)
    {
        if (success != null)
        {
            success();
        }
    }
    /// <summary>
    /// 提交的教学类型
    /// </summary>
    public void PostTeachingNode(int node, EventResult success, EventResult failed)
    {
        // When success is null none of the branches run, so no reward is granted, but the progress
        // update below still happens.
        if (success != null)
        {
            string _str = string.Empty;

            switch (node)
            {
                case 14:
                    success();
                    break;

                case -2:
                    // The result holds the next two bag ids after the current maximum; with a
                    // maximum of 7 the string is "-2|[8,9]". Gems and gold are added at the same
                    // time.
                    int maxID = GameConstant.GetMaxBagID(GameRunningData.m_pIns.package.weapons);
                    _str += node.ToString() + "|[" + (maxID + 1) + "," + (maxID + 2) + "]";
                    GameRunningData.m_pIns.userInfo.gem += GameConstant.Tutorial_UpgradeSkill_GiveGems;
                    GameRunningData.m_pIns.userInfo.gold += GameConstant.Tutorial_UpgradeSkill_GiveCoins;
                    success(_str);
                    break;

                case -4:
                    int _maxBagID = GameConstant.GetMaxBagID(GameRunningData.m_pIns.package.weapons);
                    // Only one new bag id is reported here; with a maximum of 7 the string is
                    // "-4|[8]", and only gold is granted.
                    _str += node.ToString() + "|[" + (_maxBagID + 1) + "]";
                    GameRunningData.m_pIns.userInfo.gold += GameConstant.Tutorial_Evolution_GivGolds;
                    success(_str);
                    break;

                default:  
                    success();
                    break;
            }
        }

        // This runs whether or not success was supplied, so the node is always saved as the
        // player's tutorial progress.
        GameRunningData.m_pIns.userInfo.tutorialProgress = node;
        ProfileManager.GetSingleton().SaveUserInfo();
    }
    /// <summary>
    /// 获得未接受状态的所有信件
    /// </summary>
    public void GetAllMessage(EventResult success, EventResult failed)
    {
        // Asks for the current user's messages and shows the overlay while the request is pending.
        ServerLoading.instance.Show();
        StartCoroutine(PGHighScoreBinding.sharedInstance.getMessage(
            GameRunningData.m_pIns.userInfo.userId, success, failed
        ));
    }
    /// <summary>
    /// 获取游戏参数
    /// </summary>
    public void GetGamesInfo()
    {
        // The game info is built locally instead of fetched, and its server address becomes the
        // binding's target for every later request.
        PGGameInfo gameInfo = new PGGameInfo();
        GameRunningData.m_pIns.m_GameInfo = gameInfo;
        PGHighScoreBinding.sharedInstance.ServerAddress = gameInfo.serverAddress;

        int localValue = HighscoreTools.versionValue(PGSettings.bundleVersion);
        int serverValue = HighscoreTools.versionValue(gameInfo.version);

        Debug.Log("CheckVerionSuccess: local="+localValue+", server="+serverValue);
        // The chapter data is copied and isCheckVersion is set only when the local bundle version
        // is at least the server's. Otherwise all of them stay untouched.
        if (localValue >= serverValue)
        {
            GameRunningData.m_pIns.chapterProgress = gameInfo.chapterProgress;
            GameRunningData.m_pIns.storyChapterId   = gameInfo.storyChapterId;
            GameRunningData.m_pIns.festivalChapterId= gameInfo.festivalChapterId;

            GameRunningData.m_pIns.isCheckVersion = true;
        }
    }
    /// <summary>
    /// 获取广告参数
    /// </summary>
    public void GetGameControlInfo(EventResult success, EventResult failed)
    {
        // Sends the device unique identifier together with the user id.
        StartCoroutine(PGHighScoreBinding.sharedInstance.GetGameControlInfo(
            GameRunningData.m_pIns.userInfo.userId, SystemInfo.deviceUniqueIdentifier,
            success, failed
        ));
    }
    /// <summary>
    /// 武器出售(多个出售)
    /// </summary>
    public void WeaponSell(List<WeaponInfo> weapons, EventResult success, EventResult failed)
    {
        // Gold itself is not changed here; success receives the would-be total as a string. For
        // example, 500 gold plus a sale value of 120 gives "620".
        int temp = GameRunningData.m_pIns.userInfo.gold + GameConstant.getWeaponSell(weapons);

        if (success != null)
        {
            success(temp.ToString());
        }
    }
    /// <summary>
    /// 材料出售(单个出售)
    /// </summary>
    /// <param name="_materialId">材料ID</param>
    /// <param name="_num">材料数量(存储)</param>
    public void MaterialSell(string _materialId, int _num, EventResult success, EventResult failed)
    {
        // The saves run only when success exists, and only after it returns, so anything the
        // callback changes is included in what gets persisted.
        if (success != null)
        {
            success();
            ProfileManager.GetSingleton().SaveMaterialInfo();
            ProfileManager.GetSingleton().SaveUserInfo();
        }
    }
    /// <summary>
    /// 武器装备
    /// </summary>
    public void WeaponEquip(int fir, int sec, int thi, EventResult success, EventResult failed)
    {
        // The slot arguments are not read here; the save records whatever equipment state exists
        // after the callback has run.
        if (success != null)
        {
            success();
            ProfileManager.GetSingleton().SaveCurrentEquipWeapon();
        }
    }
    /// <summary>
    /// 武器强化
    /// </summary>
    public void WeaponStrength(string _updateId, List<int> _lists, string _afterSgId, EventResult success, EventResult failed)
    {
        if (success != null)
        {
            // Only invokes success and then saves user info; the upgrade arguments are not read
            // here.
            success();
            ProfileManager.GetSingleton().SaveUserInfo();
        }
    }
    /// <summary>
    /// 武器进化，消耗材料
    /// </summary>
    /// <param name="_type">进化方式</param>
    /// <param name="_bagId">进化的武器BagID</param>
    /// <param name="_leftNum">左边堆放的材料数量</param>
    public void WeaponEvolution(int _type, int _bagId, int _leftNum, string _materialStr, EventResult success, EventResult failed)
    {
        // Type 0 pays gold; any other value pays gems, with the gem price depending on _leftNum.
        // The currency is deducted even when success is null, but it is saved only when success
        // exists.
        if (_type == 0)
        {
            int needGold_ = GameRunningData.m_pIns.package.weapons[_bagId].GetEvolutionNeedGold();
            GameRunningData.m_pIns.userInfo.gold -= needGold_;
        }
        else
        {
            int needGem_ = GameRunningData.m_pIns.package.weapons[_bagId].GetEvolutionNeedGem(_leftNum);
            GameRunningData.m_pIns.userInfo.gem -= needGem_;
        }
        // The result has the form "0|gem|gold", for example "0|30|1500" after the deduction.
        string _str = "0|" + GameRunningData.m_pIns.userInfo.gem + "|" + GameRunningData.m_pIns.userInfo.gold;
        if (success != null)
        {
            success(_str);
            ProfileManager.GetSingleton().SaveUserInfo();
        }
    }
    /// <summary>
    /// 技能切换
    /// </summary>
    public void ChangeSkill(string s1, string s2, string s3)
    {
        // Runs without callbacks, so no result or failure comes back to the caller.
        StartCoroutine(PGHighScoreBinding.sharedInstance.changeSkill(GameRunningData.m_pIns.userInfo.userId, s1, s2, s3));
    }
    /// <summary>
    /// 武器锁定
    /// </summary>
    /// <param name="weaponId">武器ID</param>
    public void WeaponLock(int weaponId)
    {
        // The id is sent as a string, with no callbacks.
        StartCoroutine(PGHighScoreBinding.sharedInstance.WeaponLock(GameRunningData.m_pIns.userInfo.userId, weaponId + string.Empty));
    }
    /// <summary>
    /// 抽奖
    /// </summary>
    /// <param name="_num">抽奖的次数</param>
    /// <param name="_type">类型</param>
    public bool lottery(int _num, int _type)
    {
        bool hasU = false;
        // Passing the current highest bag id lets the draw assign new bag ids above it. hasU comes
        // back through the out parameter, and c is the count that AnalyseLottery reports.
        int oldMaxID = GameConstant.GetMaxBagID(GameRunningData.m_pIns.package.weapons);
        List<BagIDWeaponID> _par = GameRunningData.m_pIns.lotteryXMLInfo.Lottery(_type, _num, oldMaxID, out hasU);
        int c = AnalyseData.getSingleton().AnalyseLottery(_par);
        ProfileManager.GetSingleton().SaveUserInfo();

        // Type 1 logs PalGaCha with the count. Any other type logs GemGaCha when the count is 1
        // and Gem10TimeGaCha otherwise, each with the player id.
        if (_type == 1)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("GaChaCount", c + string.Empty);
            Analytics.onEvent("PalGaCha", dic);
        }
        else
        {
            if (c == 1)
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("PlayerID", GameRunningData.m_pIns.userInfo.userId + string.Empty);
                Analytics.onEvent("GemGaCha", dic);
            }
            else
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("PlayerID", GameRunningData.m_pIns.userInfo.userId + string.Empty);
                Analytics.onEvent("Gem10TimeGaCha", dic);
            }
        }

        return hasU;
    }
    /// <summary>
    /// 开始内购
    /// </summary>
    public void PurchaseStart(string shopId)
    {
        // Records the start of a purchase with no callbacks, so its outcome is not reported.
        StartCoroutine(PGHighScoreBinding.sharedInstance.GemBuyClick(GameRunningData.m_pIns.userInfo.userId,
            shopId, null, null));
    }
    /// <summary>
    ///  内购结束，访问服务器
    /// </summary>
    public void PurchaseFinish(string orderId, string shopId, EventResult success, EventResult failed)
    {
        // A fresh check code is derived from the stored one for each request, and the overlay
        // stays up while the server confirms the order.
        int checkCode = HighscoreTools.ComputeCurCheckCode(GameRunningData.m_pIns.checkCode);
        ServerLoading.instance.Show();
        StartCoroutine(PGHighScoreBinding.sharedInstance.GemBuyFinish(GameRunningData.m_pIns.userInfo.userId,
            orderId, shopId, checkCode.ToString(), success, failed));
    }
    /// <summary>
    /// 购买宝石
    /// </summary>
    public void PurchaseGem(string shopId, EventResult success, EventResult failed)
    {
        // Only shows the overlay; neither the shop id nor the callbacks are used.
        ServerLoading.instance.Show();
    }
    /// <summary>
    /// 通过宝石购买金币
    /// </summary>
    public void PurchaseCoinByGem(string coinId, EventResult success, EventResult failed)
    {
        // coinId is parsed as an index into two parallel arrays, and a non-numeric id throws. For
        // example, index 2 with 5000 coins costing 50 gems adds 5000 gold and takes 50 gems.
        // Success then receives gem first and gold second.
        GameRunningData.m_pIns.userInfo.gold += CoinShopController.instance.coin_num[int.Parse(coinId)];
        GameRunningData.m_pIns.userInfo.gem -= CoinShopController.instance.cost_gem[int.Parse(coinId)];
        if (success != null)
        {
            success(GameRunningData.m_pIns.userInfo.gem.ToString(), GameRunningData.m_pIns.userInfo.gold.ToString());
        }
    }
    /// <summary>
    /// 获取是好友数组，陌生人数组
    /// </summary>
    public void GetStrangerHelper(EventResult success, int _type, int _coin)
    {
        // The list is rebuilt from scratch with 20 attempts. A random id that repeats is skipped,
        // so the final count can be below 20. _type and _coin are not read.
        GameRunningData.m_pIns.strangersDic.Clear();

        for (int i = 0; i < 20; i++)
        {
            AnalyHelperInfo();
        }

        Debug.LogError("!!!StrangerCount = \t" + GameRunningData.m_pIns.strangersDic.Count);

        if (success != null)
        {
            success();
        }
    }
    public void AnalyHelperInfo()
    {
        // Builds one made-up stranger whose level, id, name, weapon and last login are all random
        // around the player's current level.
        int curPlayerLevel = GameRunningData.m_pIns.userInfo.level;

        FriendInfo item = new FriendInfo();
        // Random.Range with int arguments excludes the maximum, so ids fall between 10000 and
        // 99999 and always have five digits.
        item.friendId = UnityEngine.Random.Range(10000, 100000).ToString();
        item.isFriend = 0;
        item.level = StructLevel(curPlayerLevel);

        // The offset is under 259200 seconds, which is three days, so the last login always lies
        // within the past three days.
        int offsetSeconds = UnityEngine.Random.Range(0, 259200);
        DateTime dt = DateTime.Now;
        DateTime _dt = DateTime.Now.AddSeconds(-offsetSeconds);
        item.lastLoginTime = _dt.ToString("yyyy-MM-dd HH:mm:ss");
        // The tick difference is read as a DateTime that starts at day 1, so (Day - 1) * 24 + Hour
        // gives the total hours. For example, 100000 seconds becomes "27:46:40". This only holds
        // while the gap is under a month, which the three-day limit ensures.
        DateTime _newDt = new DateTime(dt.Ticks - _dt.Ticks);

        item.intervalLoginTime = ((_newDt.Day - 1) * 24 + _newDt.Hour).ToString("00") + ":" + _newDt.Minute.ToString("00") + ":" + _newDt.Second.ToString("00");

        item.name = GetRandomName();
        item.weaponId = StructWeaponID(item.level);

        // isFriend is always 0 here, so only the duplicate-key check can reject an entry.
        if (item.isFriend == 0 && !GameRunningData.m_pIns.strangersDic.ContainsKey(item.friendId))
        {
            GameRunningData.m_pIns.strangersDic.Add(item.friendId, item);
        }
    }
    private int StructLevel(int curLevel)
    {
        // The upper bound is exclusive, so the result runs from max(1, level - 10) to level + 9.
        // For level 5 that is 1–14, and for level 25 it is 15–34.
        int rt = UnityEngine.Random.Range(((curLevel - 10) <= 0 ? 1 : (curLevel - 10)), curLevel + 10);

        return rt;
    }
    private string StructWeaponID(int level)
    {
        // The id has a two-character prefix picked from the array, a digit from 1 to 3, a digit
        // from 1 to 5, and a two-digit number from 1 to (second digit + 1) × 10. Then come six
        // zeros and a two-digit number from 01 to 04, giving 14 characters. For example, a second
        // digit of 2 allows 01 to 30. The level argument is not read.
        string[] typeArray = new string[] { "06", "05" };
        string str1 = UnityEngine.Random.Range(1, 4).ToString();
        string str2 = UnityEngine.Random.Range(1, 6).ToString();
        string str3 = UnityEngine.Random.Range(1, (int.Parse(str2) + 1) * 10 + 1).ToString("00");
        string str4 = UnityEngine.Random.Range(1, 5).ToString("00");
        string subWeaponID = typeArray[UnityEngine.Random.Range(0, typeArray.Length)] + str1 + str2 + str3 + "000000" + str4;
        return subWeaponID;
    }
    private string GetRandomName()
    {
        string[] _nameArray = new string[] { "Wayland", "God" };
        // Picks one of the two fixed names with equal chance.
        return _nameArray[UnityEngine.Random.Range(0, _nameArray.Length)];
    }
    public void GetFriendHelper(EventResult success)
    {
        // The player's level is sent as a string along with the user id.
        StartCoroutine(PGHighScoreBinding.sharedInstance.GetFriendHelper(
            GameRunningData.m_pIns.userInfo.userId, GameRunningData.m_pIns.userInfo.level + string.Empty, success
        ));
    }
    /// <summary>
    /// 请求刷新陌生人助战
    /// </summary>
    /// <param name="_count"></param>
    public void PostHelperCoin(int _count, EventResult _success, EventResult _failed)
    {
        // Gold is not changed here; success receives the balance minus the refresh cost as a
        // string. _count is not read.
        int costGold = GameRunningData.m_pIns.userInfo.gold - GameConstant.refreshFriendCoeffcient();
        if (_success != null)
        {
            _success(costGold.ToString());
        }
    }
    /// <summary>
    /// 切换关卡
    /// </summary>
    public void SelectStage(EventResult success, EventResult failed)
    {
        if (success != null)
        {
            success();
        }
    }
    /// <summary>
    /// 获取可以战斗的关卡
    /// </summary>
    public void GetStageInfo(EventResult success, EventResult failed)
    {
        // Posts an empty field set to the stage-info endpoint and forwards both callbacks.
        StartCoroutine(PGHighScoreBinding.sharedInstance.RequestServer(GlobalUrl.GetStageInfo, new Dictionary<string, string>(), success, failed));
    }
    /// <summary>
    /// 获取商店信息
    /// </summary>
    public void GetShopInfo(EventResult success, EventResult failed)
    {
        // Posts an empty field set to the shop-info endpoint and forwards both callbacks.
        StartCoroutine(PGHighScoreBinding.sharedInstance.RequestServer(GlobalUrl.GetShopInfo, new Dictionary<string, string>(), success, failed));
    }
    //向网站提交结束关卡信息
    public void StageFinish(int comboCoin, string info, EventResult success, EventResult failed)
    {
        // With no helper chosen, the report sends type "other" and id "-1". Otherwise the helper's
        // id is sent, with "friend" when isFriend is 1 and "stranger" for any other value.
        int checkCode = HighscoreTools.ComputeCurCheckCode(GameRunningData.m_pIns.checkCode);
        string friendtype_ = string.Empty;
        string friendid_ = string.Empty;
        if (GameRunningData.m_pIns.selectFriend == null)
        {
            friendtype_ = "other";
            friendid_ = "-1";
        }
        else
        {
            friendid_ = GameRunningData.m_pIns.selectFriend.friendId;
            if (GameRunningData.m_pIns.selectFriend.isFriend == 1)
            {
                friendtype_ = "friend";
            }
            else
            {
                friendtype_ = "stranger";
            }
        }
        // Every numeric value is sent as a string, including the current sub-stage, the reward
        // ratios, the enemy kill count and a freshly computed check code.
        StartCoroutine(PGHighScoreBinding.sharedInstance.StageFinish(
            GameRunningData.m_pIns.userInfo.userId,
            friendid_,
            friendtype_,
            GameRunningData.m_pIns.currentSubStage + string.Empty,
            comboCoin + string.Empty,
            info,
            GameRunningData.m_pIns.ExpGetRatio + string.Empty,
            GameRunningData.m_pIns.CoinGetRatio + string.Empty,
            BattleRunningData.instance.EnemyKilled + string.Empty,
            checkCode.ToString(),
            success, failed

        ));
    }
    /// <summary>
    /// 好友
    /// </summary>
    /// <param name="targetId">对方ID</param>
    public void SendRequest(string targetId)
    {
        // idp carries the player's own id and idt the target's. The request has no callbacks, so
        // its result is not reported.
        Dictionary<string, string> fields_ = new Dictionary<string, string>();

        fields_.Add("idp", GameRunningData.m_pIns.userInfo.userId);
        fields_.Add("idt", targetId);

        StartCoroutine(PGHighScoreBinding.sharedInstance.RequestServer(GlobalUrl.PostRequest, fields_, null, null));
    }
    /// <summary>
    /// 拒绝申请
    /// </summary>
    /// <param name="targetId">对方的ID</param>
    public void RefuseRequest(string targetId)
    {
        // Deletes the invite from targetId with no callbacks.
        StartCoroutine(PGHighScoreBinding.sharedInstance.deleteInvite(GameRunningData.m_pIns.userInfo.userId, targetId));
    }
    /// <summary>
    /// 加好友
    /// </summary>
    public void AddFriend(string friendId, EventResult success, EventResult failed)
    {
        ServerLoading.instance.Show();
        StartCoroutine(PGHighScoreBinding.sharedInstance.addFriend(GameRunningData.m_pIns.userInfo.userId, friendId, success, failed));
    }
    /// <summary>
    /// 删除好友
    /// </summary>
    public void DeleteFriend(List<string> friendlists, EventResult success, EventResult failed)
    {
        ServerLoading.instance.Show();
        // The whole list is serialized to one JSON string so the server can delete them in a
        // single batch request.
        string _str = EntityTool.Entity2JsonString<List<string>>(friendlists);
        StartCoroutine(PGHighScoreBinding.sharedInstance.deleteFriendBat(GameRunningData.m_pIns.userInfo.userId, _str, success, failed));
    }
    /// <summary>
    /// 搜索好友
    /// </summary>
    public void SearchFriend(string searchId, EventResult success, EventResult failed)
    {
        ServerLoading.instance.Show();
        // Searches by the given id and keeps the overlay up until the request finishes.
        StartCoroutine(PGHighScoreBinding.sharedInstance.searchPlayer(searchId, success, failed));
    }
    /// <summary>
    /// 复活
    /// </summary>
    public void Resurgence(EventResult success, EventResult failed)
    {
        // The gem cost doubles with each revive: counts 0, 1 and 3 cost 1, 2 and 8 gems.
        // reviveCount is not incremented here, and the gems are deducted even when success is
        // null.
        GameRunningData.m_pIns.userInfo.gem -= ComputeGemNeedRevive(GameRunningData.m_pIns.reviveCount);
        if (success != null)
        {
            success(GameRunningData.m_pIns.userInfo.gem.ToString());
        }
    }
    private int ComputeGemNeedRevive(int reviveCount)
    {
        return (int)Mathf.Pow(2, reviveCount);
    }
    /// <summary>
    /// 购买疲劳度
    /// </summary>
    public void BuyFatigue(EventResult success, EventResult failed)
    {
        if (success != null)
        {
            // Always reports "0" and changes no data.
            success("0");
        }
    }
    public void lottery2DB(int type, bool _localServer)
    {
        // Starts the gacha table upload for the given type without waiting for it.
        StartCoroutine(XmlToDB(type, _localServer));
    }
    public void StageToDB(int c, int s, bool _localServer)
    {
        // Loads chapter c and asks for stage s, with GetStage as the callback that starts the
        // upload.
        XMLInfo tempInfo = new XMLInfo(c);
        tempInfo.GetStageInfoByStage(s, GetStage);

        localServer = _localServer;
    }
    public void NeedExp2DB(bool _localServer)
    {
        StartCoroutine(GetNeedExp(_localServer));
    }
    private IEnumerator GetNeedExp(bool _localServer)
    {
        UserLevelUpXmlInfo info = new UserLevelUpXmlInfo();
        // The level-up table is serialized as a dictionary of ints to JSON. It is posted with the
        // game id and an env field of "DEV".
        string json = EntityTool.Entity2JsonString<Dictionary<int, int>>(info.GetLevelUpInfo());

        Debug.Log(json);
        WWWForm form = new WWWForm();
        form.AddField("data", json);
        form.AddField("idg", PGSettings.sharedInstance.idgame);
        form.AddField("env", "DEV");

        string url = string.Empty;
        // The flag chooses between two fixed upload endpoints.
        if (_localServer)
        {
            url = "http://192.168.0.118/HighScoreServer/zombie%20defense/tools/needexp2db.php";
        }
        else
        {
            url = "http://zombie.solremex.example/tools/needexp2db.php";
        }

        WWW www = new WWW(url, form);
        // Polls every half second until the request completes, then logs the response. A failure
        // shows only in that logged text.
        while (!www.isDone)
        {
            yield return new WaitForSeconds(0.5f);
        }
        Debug.LogError("url :" + url + "  result :" + www.text);
    }
    private void GetStage(StageInfo _stageinfo)
    {
        // Clearing these two fields changes the caller's StageInfo and keeps their contents out of
        // the uploaded JSON.
        _stageinfo.waves = null;
        _stageinfo.enemyHP = null;
        string json = EntityTool.Entity2JsonString<StageInfo>(_stageinfo);
        StartCoroutine(StageXmlToDB(json));
    }
    public IEnumerator StageXmlToDB(string json)
    {
        WWWForm form = new WWWForm();
        form.AddField("idg", PGSettings.sharedInstance.idgame);
        form.AddField("data", json);
        form.AddField("env", "DEV");
        WWW www;
        if (localServer)
        {
            www = new WWW("http://192.168.0.118/HighScoreServer/zombie%20defense/tools/stage_xml2db.php", form);
        }
        else
        {
            www = new WWW("http://zombie.solremex.example/tools/stage_xml2db.php", form);
        }
        while (!www.isDone)
        {
            yield return new WaitForSeconds(0.5f);
        }
        Debug.LogError("result :" + www.text);
    }
    public IEnumerator XmlToDB(int type, bool _localServer)
    {
        string json = null;

        // Types 1 to 4 each pick one gashapon XML resource; any other type exits before any
        // request is made.
        if (type == 1)
        {
            json = EntityTool.XML2JsonString("Gashapon/Gashapon_FriendValue", new string[] { "Gashapon", "Weapons" });
        }
        else if (type == 2)
        {
            json = EntityTool.XML2JsonString("Gashapon/Gashapon_Gem", new string[] { "Gashapon", "Weapons" });
        }
        else if(type ==3)
        {
            json = EntityTool.XML2JsonString("Gashapon/Gashapon_Gem2", new string[] { "Gashapon", "Weapons" });
        }
        else if(type ==4)
        {
            json = EntityTool.XML2JsonString("Gashapon/Gashapon_GemUp", new string[] { "Gashapon", "Weapons" });
        }
        else
        {
            yield break;
        }

        // Every "@" is removed from the JSON text before it is posted.
        json = json.Replace("@", string.Empty);
        Debug.LogError(json);

        WWWForm form = new WWWForm();
        form.AddField("idg", PGSettings.sharedInstance.idgame);
        form.AddField("data", json);
        // The type is sent as well, so the server can tell which table the data belongs to.
        form.AddField("type", type);
        form.AddField("env", "DEV");
        WWW www;
        if (_localServer)
        {
            www = new WWW("http://192.168.0.118/HighScoreServer/zombie%20defense/tools/datatodb.php", form);
        }
        else
        {
            www = new WWW("http://zombie.solremex.example/tools/datatodb.php", form);
        }
        while (!www.isDone)
        {
            yield return new WaitForSeconds(0.5f);
        }
        Debug.LogError("result :" + www.text);
    }
    /// <summary>
    /// 获取日常赠送信息
    /// </summary>
    public void GetAwardInfo(EventResult success, EventResult failed)
    {
        // Requests the player's daily award info and forwards both callbacks.
        StartCoroutine(PGHighScoreBinding.sharedInstance.GetAwardInfo(GameRunningData.m_pIns.userInfo.userId, success, failed));
    }
    /// <summary>
    /// 接受系统赠送
    /// </summary>
    public void AcceptAward(string awardid, EventResult success, EventResult failed)
    {
        if (success != null)
        {
            // The result is built locally from the system awards list and no request is made.
            success(AcceptAward(awardid, GameRunningData.m_pIns.systemAwardsXMLInfo.SystemAwardsLst));
        }
    }
    /// <summary>
    /// 接受每日任务奖励
    /// </summary>
    public void AcceptDailyTaskAward(string taskid, EventResult success, EventResult failed)
    {
        if (success != null)
        {
            // Task 1700 returns "Info|" followed by the AP limit for the player's level; every
            // other id goes through the daily task list. A non-numeric id throws.
            if (int.Parse(taskid) == 1700)
            {
                success("Info|" + GameConstant.GetAP_UpperLimit(GameRunningData.m_pIns.userInfo.level));
            }
            else
            {
                success(AcceptAward(taskid, GameRunningData.m_pIns.dailyTaskAwardsXMLInfo.TodayTaskAwardsLst));
            }
        }
    }
    private string GetWeaponID(string weaponID)
    {
        // Appends an eight-digit suffix, so "123456" becomes "12345600000001", which is 14
        // characters like the ids StructWeaponID builds.
        return weaponID = weaponID + "00000001";
    }
    private string AcceptAward(string taskID, List<AwardsStruct> awardLst)
    {
        // Only the first award with a matching taskID is used. Its ";"-separated entries whose key
        // before ":" is six characters long each become a weapon with the next bag id after
        // MaxIndex. For example, MaxIndex 9 with content "101001:1;gold:500" gives
        // "Info|BagID:10,WeaponID:10100100000001;". No match returns just "Info|", and the package
        // itself is not changed here.
        string _s = string.Empty;
        foreach (AwardsStruct item in awardLst)
        {
            if (item.taskID == int.Parse(taskID))
            {
                int maxBagID = GameRunningData.m_pIns.package.MaxIndex + 1;
                string[] entries = item.awardContent.Split(';');
                foreach (string entry in entries)
                {
                    if ((entry.Split(':'))[0].Length == 6)
                    {
                        _s += "BagID:" + maxBagID + ",WeaponID:" + GetWeaponID((entry.Split(':'))[0]) + ";";
                        maxBagID++;
                    }
                }
                break;
            }
        }

        return "Info|" + _s;
    }
    /// <summary>
    /// 对副本进行评价
    /// </summary>
    public void Comment(string state, EventResult success, EventResult failed)
    {
        // Sends the player's rating for the stage and forwards both callbacks.
        StartCoroutine(PGHighScoreBinding.sharedInstance.Comment(GameRunningData.m_pIns.userInfo.userId, state, success, failed));
    }
    /// <summary>
    /// 领取系统赠送
    /// </summary>
    public void AcceptSystemAward(string msgid, EventResult success, EventResult failed)
    {
        // Claims the system award for the given message id and forwards both callbacks.
        StartCoroutine(PGHighScoreBinding.sharedInstance.AcceptSystemAward(GameRunningData.m_pIns.userInfo.userId, msgid, success, failed));
    }
    /// <summary>
    /// 技能升级接口准
    /// </summary>
    public void UpgradeSkill(string upgradeid, string maxlevel, string materialidlst, string pro, string gemtimes, EventResult success, EventResult failed)
    {
        string _str = string.Empty;
        int UpgradeID = int.Parse(upgradeid);
        int _skillLevel = GameRunningData.m_pIns.package.weapons[UpgradeID].SkillLevel;
        // The roll runs from 1 to 100 and succeeds when pro is at least the roll, so pro 30
        // succeeds 30% of the time, 100 always and 0 never. The result is "0" on success and "1"
        // on failure; the material and gem arguments are not read.
        if (int.Parse(pro) >= UnityEngine.Random.Range(1, 100 + 1))
        {
            GameRunningData.m_pIns.package.weapons[UpgradeID].SkillLevel = NewSkillLevel(_skillLevel, int.Parse(maxlevel));
            _str = "0";
        }
        else
        {
            _str = "1";
        }
        if (success != null)
        {
            success(_str);
            ProfileManager.GetSingleton().SaveUserInfo();
        }
    }
    private int NewSkillLevel(int curLevel, int maxLevel)
    {
        // Adds one level capped at maxLevel: level 4 with a maximum of 5 becomes 5, and level 5
        // stays 5.
        curLevel = curLevel + 1;
        if (curLevel >= maxLevel)
        {
            curLevel = maxLevel;
        }
        return curLevel;
    }
    /// <summary>
    /// 扩展背包
    /// </summary>
    public void EnlargeBag(string enlargetype, EventResult success, EventResult failed)
    {
        if (success != null)
        {
            // Always reports "0" without changing the bag or any other data.
            success("0");
        }
    }
}
