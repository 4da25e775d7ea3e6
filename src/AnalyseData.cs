/*
 * Parses the server's text replies into the shared GameRunningData singleton and into UI
 * controllers. A full login reply is split on '|' and then on "str:" into sections that are each
 * handed to one parser in a fixed order, and a fast login reply carries only user info and
 * weapons. Most parsers clear their target collection and then refill it, so each call replaces
 * that data rather than merging into it. Several parsers catch errors per entry so that one bad
 * item is skipped while the rest load, and the game-control and stage-AP parsers put back the
 * previous dictionary when any item fails. Other methods serve the lottery, the friend search and
 * helper lists, gzip text and offline starting data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using UnityEngine;
using System.Collections;
using Prime31;
using Newtonsoft.Json;

/// <summary>
/// Has no instance fields, and every parsed result is written into GameRunningData or handed to a
/// UI controller, so callers reach it through getSingleton.
/// </summary>
public class AnalyseData
{

    public AnalyseData()
    {
    }
    
    /// <summary>
    /// Created when the class is first used, so getSingleton never returns null.
    /// </summary>
    static AnalyseData m_pIns = new AnalyseData();

    public static AnalyseData getSingleton()
    {
        return m_pIns;
    }
    /// <summary>
    /// 解析登陆后，服务器返回数据，处理生成较详细列表
    /// </summary>
    /// <param name="message"></param>
    public void AnalyAfterLogin(string name, string message)
    {
        // The reply starts with a tag and '|', and infos[1] holds the payload. For a reply
        // "F|{user}|[weapons]", the fast path reads infos[1] as the user object and infos[2] as
        // the weapon array.
        string[] infos = message.Split(new char[] { '|' });

        //fast 快速登陆！
        if (message.StartsWith("F|"))
        {
            // On fast login the friends, shop, chapters and every other section keep whatever they
            // held before, and the login flags set in the other branch are not touched.
            Hashtable t_userInfo = Json.jsonDecode(infos[1]) as Hashtable;
            ArrayList weaponArr = Json.jsonDecode(infos[2]) as ArrayList;

            AnalyseUserInfo(name,t_userInfo);
            AnalyseUserWeapon(weaponArr);
        }
        else
        {
            // In a full login, datas[0] is the text before the first "str:" and is not read here,
            // so the sections run from datas[1] to datas[9].
            message = infos[1];
            GameRunningData.m_pIns.isLoginIn = true;
            GameRunningData.m_pIns.isServerAwardGetted = true;
            // The count of 10 keeps any later "str:" inside the final award section in datas[9]
            // instead of splitting it into more parts.
            string[] datas = message.Split(new string[] { "str:" }, 10, StringSplitOptions.None);
            // The first three sections are decoded by the Prime31 Json decoder into a Hashtable or
            // ArrayList. The later sections are passed on as raw JSON text and parsed with
            // JsonConvert.
            Hashtable t_userInfo = Json.jsonDecode(datas[1]) as Hashtable;
            ArrayList weaponArr = Json.jsonDecode(datas[2]) as ArrayList;
            ArrayList friendArr = Json.jsonDecode(datas[3]) as ArrayList;

            AnalyseUserInfo(name, t_userInfo);
            AnalyseUserWeapon(weaponArr);
            AnalyseUserFriend(friendArr);
            AnalyseShopInfo(datas[4]);
            AnalyseChapterInfo(datas[5]);
            AnalyseFriendRequest(datas[6]);
            AnalyseMaterialInfo(datas[7]);
            AnalyseLimitStage(datas[8]);

            // An exception from any parser above leaves this method, so the loading overlay is
            // hidden only when every section parses. AnalyseUserAward catches its own errors.
            AnalyseUserAward(datas[9]);
        }

        ServerLoading.instance.Hidden();
    }



    /// <summary>
    /// 解析玩家个人信息，并存入本地单例
    /// </summary>
    /// <param name="name"></param>
    /// <param name="t_userInfo"></param>
    private void AnalyseUserInfo(string name, Hashtable t_userInfo)
    {
        // Every field is read through the indexer with ToString and int.Parse, so a missing key or
        // a non-numeric value throws. Because userInfo is replaced only after all the reads, a
        // failure leaves the previous userInfo in place.
        UserInfo newPlayerInfo = new UserInfo();

        newPlayerInfo.userId = t_userInfo["IDP"].ToString();
        // The name comes from the caller, not from the reply.
        newPlayerInfo.userName = name;
        newPlayerInfo.level = int.Parse(t_userInfo["LEVEL"].ToString());        
        newPlayerInfo.exp = int.Parse(t_userInfo["EXP"].ToString());
        newPlayerInfo.fatigue = int.Parse(t_userInfo["FATIGUE"].ToString());
        newPlayerInfo.gold = int.Parse(t_userInfo["GOLD"].ToString());
        newPlayerInfo.gem = int.Parse(t_userInfo["GEM"].ToString());
        newPlayerInfo.friendPoint = int.Parse(t_userInfo["FRIEND_POINT"].ToString());
        newPlayerInfo.isGemBought = int.Parse(t_userInfo["IS_GEM_BOUGHT"].ToString());        
        newPlayerInfo.chapterProgress = int.Parse(t_userInfo["CHAPTER_PROGRESS"].ToString());
        newPlayerInfo.stageProgress = int.Parse(t_userInfo["STAGE_PROGRESS"].ToString());
        newPlayerInfo.tutorialProgress = int.Parse(t_userInfo["TEACHING_NODE"].ToString());
        newPlayerInfo.persistenceLoginDays = int.Parse(t_userInfo["CONTINUOUS_DAY"].ToString());
        newPlayerInfo.totalLoginDays = int.Parse(t_userInfo["TOTAL_DAY"].ToString());
        newPlayerInfo.fireSkill = int.Parse(t_userInfo["FIRST_SKILL"].ToString());
        newPlayerInfo.iceSkill = int.Parse(t_userInfo["SECOND_SKILL"].ToString());
        newPlayerInfo.windSkill = int.Parse(t_userInfo["THIRD_SKILL"].ToString());
        newPlayerInfo.lastLoginTime = t_userInfo["LAST_LOGIN_TIME"].ToString();
        newPlayerInfo.monthLoginDays = int.Parse(t_userInfo["MONTH_LOGIN_DAY"].ToString());
        newPlayerInfo.activityProgress = int.Parse(t_userInfo["ACTIVITY_PROGRESS"].ToString());
        newPlayerInfo.helpFriendTime = int.Parse(t_userInfo["FRIEND_COOPERATION"].ToString());
        newPlayerInfo.helpStangerTime = int.Parse(t_userInfo["REBEL_COOPERATION"].ToString());
        newPlayerInfo.lastServerTime = t_userInfo["LAST_SERVER_TIME"].ToString();
        newPlayerInfo.bagEnlageTimes = int.Parse(t_userInfo["BAG_ENLAGE_COUNT"].ToString());
        newPlayerInfo.friendEnlageTimes = int.Parse(t_userInfo["FRIEND_ENLAGE_COUNT"].ToString());
        newPlayerInfo.version = t_userInfo["VERSION"].ToString();

        // currentEquips is rebuilt. The first weapon slot is always added, and the second and
        // third are added only when they are not -1. For example, FIRST 3, SECOND -1 and THIRD 5
        // give [3, 5], so list positions do not always match slot numbers.
        GameRunningData.m_pIns.userInfo = newPlayerInfo;
        GameRunningData.m_pIns.package.currentEquips.Clear();
        GameRunningData.m_pIns.package.currentEquips.Add(int.Parse(t_userInfo["FIRST_WEAPON"].ToString()));

        int slot2 = int.Parse(t_userInfo["SECOND_WEAPON"].ToString());
        int slot3 = int.Parse(t_userInfo["THIRD_WEAPON"].ToString());

        if (slot2 != -1)
        {
            GameRunningData.m_pIns.package.currentEquips.Add(slot2);
        }
        if (slot3 != -1)
        {
            GameRunningData.m_pIns.package.currentEquips.Add(slot3);
        }
    }


    /// <summary>
    /// 解析登陆后服务端要下发的东西，目前是宝石之类的
    /// </summary>
    /// <param name="message"></param>
    private void AnalyseUserAward(string message)
    {
        try
        {
            // Reads returnAwardGem, nowServerTime and comment as strings. A missing key or a bad
            // value is caught and sets isSkipDailyAwardTip. Values assigned before the failure
            // keep their new values, so a missing comment still leaves the gem count and login
            // time updated.
            Dictionary<string, string> awardData = JsonConvert.DeserializeObject<Dictionary<string, string>>(message);
            GameRunningData.m_pIns.specilAwardGem = int.Parse(awardData["returnAwardGem"]);
            // Convert.ToDateTime parses with the current culture's date format.
            GameRunningData.m_pIns.lastLoginTime = Convert.ToDateTime(awardData["nowServerTime"]);
            GameRunningData.m_pIns.userCommentState = int.Parse(awardData["comment"]);

        }
        catch (Exception e)
        {
            GameRunningData.m_pIns.isSkipDailyAwardTip = true;
            Debug.LogError("解析奖励信息部分出错！");
            return;
        }
    }

    private void AnalyseUserWeapon(ArrayList t_weaponInfoArr)
    {
        // Replaces the whole bag. Each entry is stored under its BAG_ID, and the weapon object is
        // built from WEAPON_ID by WeaponFactory. Each array element is cast to Hashtable, so a
        // non-object element throws.
        GameRunningData.m_pIns.package.weapons.Clear();
        foreach (Hashtable weaponInfo in t_weaponInfoArr)
        {
            Weapon weaponInfoToAdd = WeaponFactory.Instance().CreateWeapon(weaponInfo["WEAPON_ID"].ToString());
            GameRunningData.m_pIns.package.weapons.Add(int.Parse(weaponInfo["BAG_ID"].ToString()), weaponInfoToAdd);
        }
    }

    private void AnalyseMaterialInfo(string message)
    {
        // Material IDs that MaterialReader does not know are skipped. The others get NUM as their
        // count and are stored under the material's own id.
        GameRunningData.m_pIns.package.materials.Clear();
        List<Dictionary<string, string>> allMaterial = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(message);
        foreach (Dictionary<string, string> materialInfo in allMaterial)
        {
            MaterialBase newMaterial = MaterialReader.Instance().GetMaterialById(materialInfo["IDM"]);
            if (newMaterial == null)
            {
                continue;
            }
            newMaterial.Num = int.Parse(materialInfo["NUM"]);
            GameRunningData.m_pIns.package.materials.Add(newMaterial.id, newMaterial);
        }
    }

    public void AnalyseUserFriend(ArrayList t_friendInfoArr)
    {
        // friends and friendsDic are both cleared and refilled with the same FriendInfo object per
        // entry. An entry with a missing or non-numeric field is logged and skipped, and the
        // remaining entries still load.
        GameRunningData.m_pIns.friends.Clear();
        GameRunningData.m_pIns.friendsDic.Clear();
        foreach (Hashtable friendInfo in t_friendInfoArr)
        {
            try
            {
                FriendInfo newFriendInfo = new FriendInfo();
                newFriendInfo.friendId = friendInfo["IDP"].ToString();
                //如果有好友说明C2稍微写复杂了，服务器下来后就必然表示是好友，不管你的好友去拒绝了没
                //但字典参数添加多处用到，暂时就不变了，直接确定下来好友标识为是
                newFriendInfo.isFriend = 1;
                newFriendInfo.lastLoginTime = friendInfo["LAST_LOGIN_TIME"].ToString();
                newFriendInfo.intervalLoginTime = friendInfo["INTERVAL_LOGIN_TIME"].ToString();
                newFriendInfo.level = int.Parse(friendInfo["LEVEL"].ToString());
                newFriendInfo.name = friendInfo["LABEL"].ToString();
                newFriendInfo.state = int.Parse(friendInfo["STATE"].ToString());
                newFriendInfo.weaponId = friendInfo["WEAPON_ID"].ToString();
                GameRunningData.m_pIns.friends.Add(newFriendInfo.friendId, newFriendInfo);
                GameRunningData.m_pIns.friendsDic.Add(newFriendInfo.friendId, newFriendInfo);
            }
            catch (Exception e)
            {
                Debug.LogError("解析好友信息异常：" + e.Message);
            }
        }

    }

    /// <summary>
    /// 解析协助好友数据
    /// </summary>
    /// <param name="Message"></param>
    public void AnalyHelperInfo(string Message)
    {
        // Only entries whose TYPE is 0 go into strangersDic, and other TYPE values are parsed and
        // then dropped. A null element in the JSON array comes through as null and is skipped with
        // a log line.
        GameRunningData.m_pIns.strangersDic.Clear();
        List<Dictionary<string, string>> helperq = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(Message);
        foreach (Dictionary<string, string> helper in helperq)
        {
            if (helper == null)
            {
                Debug.Log("helper is null!!!!!!");
                continue;
            }
            try
            {
                FriendInfo Friend = new FriendInfo();
                Friend.friendId = helper["IDP"];
                Friend.isFriend = int.Parse(helper["TYPE"]);
                Friend.lastLoginTime = helper["LAST_LOGIN_TIME"];
                Friend.level = int.Parse(helper["LEVEL"]);
                Friend.intervalLoginTime = helper["INTER_VAL"];
                Friend.name = helper["NAME"];
                Friend.weaponId = helper["WEAPON_ID"];

                if (Friend.isFriend == 0)
                {
                    GameRunningData.m_pIns.strangersDic.Add(Friend.friendId, Friend);
                }

            }
            catch (Exception e)
            {
                Debug.LogError("解析好友协助异常：" + e.Message);
            }
        }
    }

    /// <summary>
    /// 解析朋友好友数据
    /// </summary>
    /// <param name="message"></param>
    public void AnalyFriendHelperInfo(string message)
    {
        // friendsDic is rebuilt from this list alone. friends only gains IDs it does not hold yet,
        // so this method never removes an entry from friends.
        GameRunningData.m_pIns.friendsDic.Clear();//保证 只保留是好友的信息
        List<Dictionary<string, string>> friendHelperQ = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(message);
        foreach (Dictionary<string, string> _friendhelper in friendHelperQ)
        {
            FriendInfo friend = null;
            try
            {
               friend = new FriendInfo();
               friend.friendId = _friendhelper["IDP"];
               friend.isFriend = int.Parse(_friendhelper["TYPE"]);
               friend.lastLoginTime = _friendhelper["LAST_LOGIN_TIME"];
               friend.level = int.Parse(_friendhelper["LEVEL"]);
               friend.intervalLoginTime = _friendhelper["INTER_VAL"];
               friend.name = _friendhelper["NAME"];
               friend.weaponId = _friendhelper["WEAPON_ID"];
               // If the ID is already in friendsDic, Add throws before the friends check, so that
               // entry is logged and friends is left unchanged for it.
               GameRunningData.m_pIns.friendsDic.Add(friend.friendId, friend);
               if (!GameRunningData.m_pIns.friends.ContainsKey(friend.friendId))
               {
                   GameRunningData.m_pIns.friends.Add(friend.friendId, friend);
               }
        }
            catch (Exception e)
            {

                Debug.LogError("AnalyFriendHelperInfo()  Friend = null  " + e.Message);
            }
             
        }
          }

    /// <summary>
    /// 解析查找好友
    /// </summary>
    /// <param name="message"></param>
    /// <returns></returns>
    public FriendInfo AnalySeachPlayer(string message)
    {
        // There is no catch here, so a missing key or a non-numeric LEVEL throws to the caller.
        // isFriend and intervalLoginTime keep their default values.
        Dictionary<string, string> player = JsonConvert.DeserializeObject<Dictionary<string, string>>(message);
        FriendInfo Info = new FriendInfo();
        Info.friendId = player["IDP"];
        Info.lastLoginTime = player["LAST_LOGIN_TIME"];
        Info.level = int.Parse(player["LEVEL"]);
        Info.name = player["NAME"];
        Info.weaponId = player["WEAPON_ID"];
        return Info;
    }

    /// <summary>
    /// 解析抽卡数据
    /// </summary>
    /// <param name="message"></param>
    /// <returns></returns>
    public int AnalyseLottery(string message)
    {
        // index counts the processed entries and is the return value. A BagID of "-1" marks a
        // material result (type 1), and any other BagID is a weapon put in that bag slot (type 0).
        // For example, [{BagID:"-1",WeaponID:m},{BagID:"7",WeaponID:w}] returns 2 and builds
        // [(1,m),(0,w)].
        int index = 0;
        List<LotteryItemInfo> lotteryItemList = new List<LotteryItemInfo>();
        List<Dictionary<string, string>> jsonTest = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(message);
        foreach (Dictionary<string, string> item in jsonTest)
        {
            //转换成物品 还需要转换成铸造材料
            if (item["BagID"] == "-1")
            {
                string materialID = item["WeaponID"];
                ScrollListManager.instance.GetNewMaterial(MaterialReader.Instance().GetMaterialById(materialID));
                lotteryItemList.Add(new LotteryItemInfo(1, materialID));
            }
            else
            {
                Weapon newWeapon = WeaponFactory.Instance().CreateWeapon(item["WeaponID"]);
                GameRunningData.m_pIns.package.weapons.Add(int.Parse(item["BagID"]), newWeapon);

                //剧情武器ScrollList列表中没有武器 所以抽到剧情武器后放到武器库中
                ScrollListManager.instance.AddWeapon(int.Parse(item["BagID"]), newWeapon);
                lotteryItemList.Add(new LotteryItemInfo(0, item["WeaponID"]));
            }
            index++;
        }
        //更新免费转盘 
        GashaponManager.singleton.LotteryConsume();

        //反向设计 抽卡列表
        GashaponManager.singleton.DesignGashaponList(lotteryItemList);
        // The overlay is hidden and the gashapon animation starts only after every item is stored
        // and the list has been built.
        ServerLoading.instance.Hidden();
        UIMenu_Gashapon.singleton.StartGasahpon();
        return index;
    }

    /// <summary>
    /// 解析抽卡数据
    /// </summary>
    /// <param name="lst"></param>
    /// <returns></returns>
    public int AnalyseLottery(List<BagIDWeaponID> lst)
    {
        // Works like the string overload but takes already parsed pairs. It also saves the package
        // through ProfileManager and does not hide ServerLoading.
        int index = 0;
        List<LotteryItemInfo> lotteryItemList = new List<LotteryItemInfo>();
        foreach (BagIDWeaponID item in lst)
        {
            //转换成物品 还需要转换成铸造材料
            if (item.bagID.Equals("-1"))
            {
                string materialID = item.weaponID;
                ScrollListManager.instance.GetNewMaterial(MaterialReader.Instance().GetMaterialById(materialID));
                lotteryItemList.Add(new LotteryItemInfo(1, materialID));
            }
            else
            {
                // As the string overload, the weapon goes into both the package and the scroll list.
                Weapon newWeapon = WeaponFactory.Instance().CreateWeapon(item.weaponID);
                GameRunningData.m_pIns.package.weapons.Add(int.Parse(item.bagID), newWeapon);
                ScrollListManager.instance.AddWeapon(int.Parse(item.bagID), newWeapon);
                lotteryItemList.Add(new LotteryItemInfo(0, item.weaponID));
            }
            index++;
        }
        // The package is saved once, after every drawn item has been added.
        ProfileManager.GetSingleton().SavePackageInfo();
        //更新免费转盘 
        GashaponManager.singleton.LotteryConsume();

        //反向设计 抽卡列表
        GashaponManager.singleton.DesignGashaponList(lotteryItemList);
        UIMenu_Gashapon.singleton.StartGasahpon();
        return index;
    }

    /// <summary>
    /// 解析活动剩余信息
    /// </summary>
    /// <param name="message"></param>
    public void AnalyseLimitStage(string message)
    {
        // The JSON is parsed before the Clear call, so malformed text throws and leaves the old
        // limits in place. Each IDS maps to its remaining NUM. Entries that fail, including a
        // duplicate IDS, are skipped silently.
        List<Dictionary<string, string>> shopInfo = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(message);
        GameRunningData.m_pIns.limitStageInfo.Clear();
        foreach (Dictionary<string, string> limit in shopInfo)
        {
            try
            {
                GameRunningData.m_pIns.limitStageInfo.Add(int.Parse(limit["IDS"]), int.Parse(limit["NUM"]));
            }
            catch (Exception e)
            {
            }

        }
    }
    /// <summary>
    /// 解析商店数据
    /// </summary>
    /// <param name="message"></param>    
    public void AnalyseShopInfo(string message)
    {
        // Builds four parallel arrays in reply order, so ids[i], gem[i], money[i] and discount[i]
        // describe the same shop item. There is no catch, so one bad entry throws before
        // ShopController receives any of them.
        List<Dictionary<string, string>> shopInfo = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(message);
        int len = shopInfo.Count;
        int[] ids = new int[len];
        int[] gem = new int[len];
        float[] money = new float[len];
        float[] discount = new float[len];

        for (int i = 0; i < len; i++)
        {
            ids[i] = int.Parse(shopInfo[i]["IDS"]);
            gem[i] = int.Parse(shopInfo[i]["SHOW_NUM"]);
            // InvariantCulture makes "0.99" read as 0.99 whatever the device locale is.
            money[i] = float.Parse(shopInfo[i]["PRICE"], System.Globalization.CultureInfo.InvariantCulture);
            discount[i] = float.Parse(shopInfo[i]["GIVE"], System.Globalization.CultureInfo.InvariantCulture);
        }
        ShopController.instance.SetShopId(ids);
        ShopController.instance.SetGemNums(gem);
        ShopController.instance.SetMoneys(money);
        ShopController.instance.SetDiscount(discount);
    }
    /// <summary>
    /// 解析章节设置数据
    /// </summary>
    /// <param name="message">数据</param>
    private void AnalyseChapterInfo(string message)
    {
        // An entry that fails any required field, or that repeats an IDC already added, is skipped
        // whole by the outer catch.
        GameRunningData.m_pIns.chapterConfig.Clear();
        List<Dictionary<string, string>> chapterInfo = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(message);
        foreach (Dictionary<string, string> chapter in chapterInfo)
        {
            try {
                ChapterInfo info = new ChapterInfo();
                info.chapterId = int.Parse(chapter["IDC"]);
                info.type = int.Parse(chapter["TYPE"]);
                info.BeginTime = chapter["BEGIN_TIME"];
                info.EndTime = chapter["END_TIME"];
                info.CoinMultiple = float.Parse(chapter["COIN_MULTIPLE"], System.Globalization.CultureInfo.InvariantCulture);
                info.ExpMultiple = float.Parse(chapter["EXP_MULTIPLE"], System.Globalization.CultureInfo.InvariantCulture);
                info.DropMultiple = float.Parse(chapter["DROP_MULTIPLE"], System.Globalization.CultureInfo.InvariantCulture);
                info.APMultiple = float.Parse(chapter["FATIGUE_MULTIPLE"], System.Globalization.CultureInfo.InvariantCulture);
                info.RareShowMultiple = float.Parse(chapter["RARE_SHOW_PRO_MUTIPLE"], System.Globalization.CultureInfo.InvariantCulture);
                info.stageLimitTimes = int.Parse(chapter["LIMIT_TIMES"]);
                //ActivityName应对节日增加临，容错！
                try {
                    // ACTIVITY_NAME is the only optional key. A missing key throws
                    // KeyNotFoundException, and the inner catch turns it into an empty string so
                    // the chapter is still stored.
                    info.ActivityName = chapter["ACTIVITY_NAME"];
                } catch {
                    info.ActivityName = string.Empty;
                }
                GameRunningData.m_pIns.chapterConfig.Add(info.chapterId, info);
            }
            catch { }
        }
    }


    /// <summary>
    /// Returns the deserialized list of string maps as it is, with no mapping into game types.
    /// </summary>
    public List<Dictionary<string, string>> AnalyseMessageData(string message)
    {
        List<Dictionary<string, string>> messageData = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(message);
        return messageData;
    }


    public void AnalyseFriendRequest(string message)
    {
        // There is no per-entry catch, so a missing key or a duplicate id throws after the list
        // has already been cleared. The keys in this section are lowercase, unlike the other
        // sections, and isFriend 0 marks an incoming request.
        GameRunningData.m_pIns.friendsRequest.Clear();
        List<Dictionary<string, string>> info = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(message);
        foreach (Dictionary<string, string> friendInfo in info)
        {
            FriendInfo friends = new FriendInfo();
            friends.friendId = friendInfo["id"];
            friends.name = friendInfo["name"];
            friends.level = int.Parse(friendInfo["level"]);
            friends.lastLoginTime = friendInfo["lastlogin"];
            friends.intervalLoginTime = friendInfo["inter"];
            friends.weaponId = friendInfo["weapon"];
            friends.isFriend = 0;
            GameRunningData.m_pIns.friendsRequest.Add(friends.friendId, friends);
        }
    }

    public void AnalyseGameControlInfo(string message)
    {
        // Expects exactly three '|' parts: a tag, the game-info text given to PGGameInfo, and the
        // event JSON. Any other count only logs an error.
        string[] messageText = message.Split(new char[] { '|' });
        if (messageText.Length == 3)
        {
            string gameInfoMsg = messageText[1];
            string eventParam = messageText[2];

            PGGameInfo gameInfo = new PGGameInfo(gameInfoMsg);
            if (gameInfo != null)
            {
                GameRunningData.m_pIns.m_GameInfo = gameInfo;
                PGHighScoreBinding.sharedInstance.ServerAddress = gameInfo.serverAddress;
                // Both version strings are turned into integers by HighscoreTools.versionValue and
                // compared. When the local value is lower, the chapter settings from the server
                // are not applied, and a dialog opens the download URL and quits.
                int _curvalue = HighscoreTools.versionValue(PGSettings.bundleVersion);
                int _serverValue = HighscoreTools.versionValue(gameInfo.version);

                Debug.Log("CheckVerionSuccess: local=" + _curvalue + ", server=" + _serverValue);
                if (_curvalue >= _serverValue)
                {
                    GameRunningData.m_pIns.chapterProgress = gameInfo.chapterProgress;
                    GameRunningData.m_pIns.storyChapterId = gameInfo.storyChapterId;
                    GameRunningData.m_pIns.festivalChapterId = gameInfo.festivalChapterId;
                }
                else
                {
                    DialogManager.instance.Init(string.Empty,GlobalText.Game_Update,delegate
                    {
                        Application.OpenURL(gameInfo.downloadURL);
                        Application.Quit();
                    });
                }
            }

            // The current events are copied first. If any item fails, eventParam is pointed at the
            // copy, which drops the partly built set. For example, with two old events and a new
            // list whose second item lacks "param", the first new event is added, then the failure
            // puts both old events back.
            Dictionary<int, GameEventInfo> oldMessage = new Dictionary<int, GameEventInfo>(GameRunningData.m_pIns.eventParam);
            GameRunningData.m_pIns.eventParam.Clear();
            List<Dictionary<string, string>> eventParamList = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(eventParam);
            foreach (Dictionary<string, string> eventItem in eventParamList)
            {
                try
                {
                    GameEventInfo info = new GameEventInfo();
                    info.id = int.Parse(eventItem["eventid"]);
                    info.param = eventItem["param"];
                    info.beginTime = eventItem["begintime"];
                    info.endTime = eventItem["endtime"];
                    GameRunningData.m_pIns.eventParam.Add(info.id, info);
                }
                catch
                {
                    GameRunningData.m_pIns.eventParam = oldMessage;
                    break;
                }
            }
        }
        else
        {
            Debug.LogError("解析游戏控制信息异常!");
        }
    }

    public void AnalyseStageAp(string message)
    {
        //先解析完整包，如果没问题再赋值
        string[] messageText = message.Split(new char[] { '|' });
        // Requires exactly two '|' parts. The JSON is parsed before the snapshot and the Clear
        // call, so malformed text throws without touching stageApList. A missing key, a
        // non-numeric FATIGUE or a duplicate IDS puts the snapshot back.
        if (messageText.Length == 2)
        {
            List<Dictionary<string, string>> allInfoList = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(messageText[1]);
            Dictionary<string, int> oldMessage = new Dictionary<string, int>(GameRunningData.m_pIns.stageApList);
            GameRunningData.m_pIns.stageApList.Clear();
            foreach (var item in allInfoList)
            {
                try
                {
                    GameRunningData.m_pIns.stageApList.Add(item["IDS"], int.Parse(item["FATIGUE"]));
                }
                catch
                {
                    GameRunningData.m_pIns.stageApList = oldMessage;
                    break;
                }
            }
        }
    }

    public string GZipDecompress(string gzipedStr)
    {
        // The input carries the gzip bytes one per character, so it is turned back into bytes
        // as Latin-1, which maps each character below 256 to the byte of the same value.
        byte[] pStr = Encoding.GetEncoding("ISO-8859-1").GetBytes(gzipedStr);
        Debug.Log(pStr);
        // Reads the decompressed stream in 100-byte chunks into a MemoryStream until Read returns
        // 0. The output is decoded as UTF-8 only once, at the end, so a multi-byte character split
        // across two chunks still decodes correctly.
        byte[] tempBytes = new byte[100];
        int len = 0;
        using (GZipStream gs = new GZipStream(new MemoryStream(pStr), CompressionMode.Decompress))
        {
            using (MemoryStream ms = new MemoryStream())
            {
                while ((len = gs.Read(tempBytes, 0, tempBytes.Length)) != 0)
                {
                    ms.Write(tempBytes, 0, len);
                }
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }
    }

    public void NativeInitData()
    {
        // Sets the offline starting profile: level 1, 20 fatigue, 200 friend points, progress at
        // chapter 1 stage 1, three starting weapons in bag slots 0 to 2, and slot 0 as the primary
        // weapon. The bag is not cleared first.
        UserInfo newPlayerInfo = new UserInfo();
        newPlayerInfo.level = 1;        
        newPlayerInfo.exp = 0;
        newPlayerInfo.gold = 0;
        newPlayerInfo.gem = 0;
        newPlayerInfo.friendPoint = 200;
        newPlayerInfo.fatigue = 20;
        newPlayerInfo.chapterProgress = 1;
        newPlayerInfo.stageProgress = 1;
        newPlayerInfo.tutorialProgress = 2;
        newPlayerInfo.fireSkill = 0;
        newPlayerInfo.iceSkill = 0;
        newPlayerInfo.windSkill = 0;
        newPlayerInfo.totalLoginDays = 0;
        newPlayerInfo.monthLoginDays = 0;
        newPlayerInfo.persistenceLoginDays = 0;
        newPlayerInfo.lastLoginTime = "0000-00-00 00:00:00";
        GameRunningData.m_pIns.userInfo = newPlayerInfo;
        GameRunningData.m_pIns.package.weapons.Add(0, WeaponFactory.Instance().CreateWeapon("111101000000"));
        GameRunningData.m_pIns.package.weapons.Add(1, WeaponFactory.Instance().CreateWeapon("000101000000"));
        GameRunningData.m_pIns.package.weapons.Add(2, WeaponFactory.Instance().CreateWeapon("122201000000"));
        GameRunningData.m_pIns.curPriWeaponIndex = 0;
    }
}

/// <summary>
/// Holds settings for an exclusive lottery: a major weapon ID with its drop rate, extend content, a
/// parameter, a maximum count, and start and end times kept as strings.
/// </summary>
public class MonopolizeLotteryConfig
{
    public string m_sMajorWeaponID;
    public float m_fMajorWeaponDropRate;
    public string m_sEntendContent;
    public string m_sParam;
    public int m_iMaxTimes;
    public string m_sStartTime;
    public string m_sEndTime;
}
