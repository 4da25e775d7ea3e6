/*
 * Unity component behind the social screen. It logs into the server for friend data, searches for
 * players, sends, accepts and refuses friend requests, and deletes friends. Each server call goes
 * through C2SManager with success and failure callbacks, and every callback here first hides
 * ServerLoading and then updates GameRunningData, through AnalyseData or ScrollListManager,
 * together with the counters and panels. State that carries between steps is kept in fields:
 * curMakeupFriend holds the friends marked for deletion, curRequestFriendID the request being
 * viewed, and searchFriendID with searchFriendInfo the last search.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Prime31;
using UnityEngine;

public class SocialManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static SocialManager singleton;
    /// <summary>
    /// 好友点
    /// </summary>
    public SpriteText text_friendCounts;

    /// <summary>
    /// 准备删除好友列表，数据来自MyFriendList
    /// </summary>
    public List<string> curMakeupFriend;

    /// <summary>
    /// Scratch list that DeleteFriendSuccess uses to remove IDs from curMakeupFriend after it has
    /// enumerated that list.
    /// </summary>
    public List<string> tempFriendID;
    public UITextField textField_FriendID;
    public SpriteText title_InputTipsBG;
    public GameObject obj_SearchFriend;
    public SpriteText title_AddFriend;
    public SpriteText title_refuseFriend;

    public SpriteText text_OwnFriend;

    public string searchFriendID;
    public FriendInfo searchFriendInfo;

    /// <summary>
    /// 请求添加该ID好友
    /// </summary>
    public string curRequestFriendID;

    void Awake()
    {
        singleton = this;
    }

    void Start()
    {
    }

    /// <summary>
    /// 登录服务器取回好友和好友请求 (单机版只有好友系统用到服务器账号)。还没有账号时用空名字登录，
    /// 服务器新建一个账号；回复 "0|玩家IDstr:玩家str:武器str:好友…str:好友请求…" 里只用玩家ID、好友和好友请求
    /// </summary>
    public void LoginServer()
    {
        string id = GameRunningData.m_pIns.userInfo.userId;
        // The third argument is 1 when an ID is stored and 0 when it is empty. Reading Length
        // requires userId to be non-null.
        C2SManager.m_pIns.LoginWithName(id, string.Empty, id.Length > 0 ? 1 : 0, LoginServerSuccess, LoginServerFailed);
    }

    private void LoginServerSuccess(params string[] strs)
    {
        ServerLoading.instance.Hidden();
        // Takes the text after the first '|' and splits it on every "str:". datas[0] is the player
        // ID, datas[3] the friend array and datas[6] the friend requests.
        string[] datas = strs[0].Split('|')[1].Split(new string[] { "str:" }, StringSplitOptions.None);
        GameRunningData.m_pIns.userInfo.userId = datas[0];
        // The ID is saved before the friend sections are parsed, so a newly created account ID is
        // kept even if a later parse throws.
        ProfileManager.GetSingleton().SaveUserInfo();
        AnalyseData.getSingleton().AnalyseUserFriend(Json.jsonDecode(datas[3]) as ArrayList);
        AnalyseData.getSingleton().AnalyseFriendRequest(datas[6]);
        //好友列表按新数据重建
        ScrollListManager.instance.friendList.RemoveAll();
        ScrollListManager.instance.friendRequestList.RemoveAll();
        ScrollListManager.instance.HandleFriendInfo(WayToWeaponList.Social_MyFriend, GameRunningData.m_pIns.friends, ScrollListManager.instance.friendList);
        ScrollListManager.instance.HandleFriendInfo(WayToWeaponList.Social_FriendRequset, GameRunningData.m_pIns.friendsRequest, ScrollListManager.instance.friendRequestList);
        UIMenuControl.singleton.RefreshRequestCount();
        UIMenu_Social.singleton.DoesTipNoneFriendRequest();
    }

    private void LoginServerFailed(params string[] strs)
    {
        ServerLoading.instance.Hidden();
    }

    public void RefreshFriendsCount()
    {
        // Shows the count over the limit. For example, with 12 friends and a limit of 30 from
        // level and expansion count, it shows "12/30".
        text_friendCounts.Text = GameRunningData.m_pIns.friends.Count + "/" + GameConstant.GetFriends_UpperLimit(GameRunningData.m_pIns.userInfo.level , GameRunningData.m_pIns.userInfo.friendEnlageTimes);
    }

    public void RefreshInputIDBG()
    {
        title_InputTipsBG.Text = GlobalText.SearchFriend_InputTip;
        textField_FriendID.Text = string.Empty;
    }
    /// <summary>
    /// 点选自己的好友类，返回此好友选择状况，若此好友选择了要删除，则添加该好友的ID到curMakeupFriend列表里，反之从curMakeupFriend里移除ID
    /// </summary>
    /// <param name="_id"></param>
    public void Invoke_SelectMyFriend(string _id)
    {
        WeaponSpirit friend = (WeaponSpirit)ScrollListManager.instance.friendList.GetItem(_id);
        if (friend.SetFriendMakeUp())
        {
            curMakeupFriend.Add(_id);
        }
        else
        {
            curMakeupFriend.Remove(_id);
        }
    }
    /// <summary>
    /// 点击确定按钮，删除好友时，检测此时选中的好友有多少，弹出对话框，确认刷出
    /// </summary>
    private void Invoke_DeleteMyFriend()
    {
        SoundController.m_pIns.PlaySoundByName("Select");
        // With nothing marked, no dialog opens and no request is sent.
        if (curMakeupFriend.Count < 1)
        {
            return;
        }

        DialogManager.instance.Init(GlobalText.Dialog_Social_RemoveFriend, GlobalText.Social_MyFriend_Content1 + curMakeupFriend.Count + GlobalText.Social_MyFriend_Content2, BeSureToRemoveFriend, null);
    }

    private void BeSureToRemoveFriend()
    {
        // Sends the whole marked list. The local lists change only in DeleteFriendSuccess.
        C2SManager.m_pIns.DeleteFriend(curMakeupFriend, DeleteFriendSuccess, DeleteFriendFailed);
    }

    private void DeleteFriendSuccess(params string[] strs)
    {
        ServerLoading.instance.Hidden();
        //从好友list里删除表
        foreach (string id in curMakeupFriend)
        {
            ScrollListManager.instance.DeleteOneFriend(id);
            tempFriendID.Add(id);
        }
        foreach (string id in tempFriendID)
        {
            curMakeupFriend.Remove(id);
        }
        tempFriendID.Clear();
        ScrollListManager.instance.ShowPackageList(ScrollListManager.instance.friendList);
        ScrollListManager.instance.friendList.ShowWeaponScrollBtn();
        RefreshFriendsCount();
        UIMenu_Social.singleton.DoesTipNoneFriendRequest();
    }

    private void DeleteFriendFailed(params string[] strs)
    {
        ServerLoading.instance.Hidden();
        DialogManager.instance.Init(GlobalText.Dialog_Network_ConnectError, GlobalText.Connect_Error, null);
    }

    /// <summary>
    /// 点击列表里的好友请求，返回请求好友信息，设置成点击了的，并显示友情点
    /// </summary>
    /// <param name="_id"></param>
    public void FriendRequestInfo(string _id)
    {
        UIMenu_Social.singleton.LookFriendRequestInfo(_id);
        // The stored ID is what the accept and refuse handlers act on.
        curRequestFriendID = _id;
    }

    private void Invoke_AgreeFriendRequest()
    {
        SoundController.m_pIns.PlaySoundByName("Select");
        C2SManager.m_pIns.AddFriend(curRequestFriendID, AgreeFriendSuccess, AgreeFriendFailed);
    }

    private void AgreeFriendSuccess(params string[] strs)
    {
        ServerLoading.instance.Hidden();
        DialogManager.instance.Init(GlobalText.Dialog_Social_InviteFriendMsg,GlobalText.Social_AddFriend_Success,UIMenu_Social.singleton.BackToFriendRequestPanel);

        //优化直接计算列表 而不是再发送请求到服务器
        ScrollListManager.instance.AddFriend(curRequestFriendID);
        //朋友请求 数量比以前更新快一拍
        UIMenuControl.singleton.RefreshRequestCount();

        ScrollListManager.instance.curUIPanel = WayToWeaponList.Social_FriendRequset;
    }

    private void AgreeFriendFailed(params string[] strs)
    {
        // Only the "-2" case gives the dialog an action, which opens another panel, and it returns
        // early. The "-3" case and every other reply fall through to a plain dialog.
        ServerLoading.instance.Hidden();
        string _message = string.Empty;
        string _content = string.Empty;
        //加的朋友已满 返回了-2
        if (strs[0].StartsWith("-2"))
        {
            _message = GlobalText.Expand_My_Friend_ToLimit;
            _content = GlobalText.Dialog_Social_MyFriendsMax;
            DialogManager.instance.Init(_content, _message, delegate { UIMenuControl.singleton.Invoke_OthersPanel(); } , null);
            return;
        }//若是别人的朋友已满，返回-3
        else if (strs[0].StartsWith("-3"))
        {
            _message = GlobalText.Social_Other_Friend_ToLimit;
            _content = GlobalText.Dialog_Social_SomeFriendMax;
        }
        else
        {
            _message = GlobalText.Connect_Error;
            _content = GlobalText.Dialog_Network_ConnectError;
        }
        DialogManager.instance.Init(_content, _message, null);
    }

    private void Invoke_RefuseFriendRequest()
    {
        SoundController.m_pIns.PlaySoundByName("Back");
        // The refusal is sent without callbacks, and the request is removed from the local list at
        // once instead of after a reply.
        C2SManager.m_pIns.RefuseRequest(curRequestFriendID);
        ScrollListManager.instance.RefuseOneFriendRequest(curRequestFriendID);
        ScrollListManager.instance.friendRequestList.ShowWeaponScrollBtn();

        UIMenu_Social.singleton.BackToFriendRequestPanel();
        //朋友请求 数量比以前更新快一拍
        UIMenuControl.singleton.RefreshRequestCount();

        UIMenu_Social.singleton.DoesTipNoneFriendRequest();
    }

    /// <summary>
    /// 输入框添加的ID文本
    /// </summary>
    private void Invoke_SearchFriend()
    {
        SoundController.m_pIns.PlaySoundByName("Select");
        searchFriendID = textField_FriendID.Text;
        // The checks run in order: empty input returns silently, any non-digit found by \D shows a
        // not-an-ID message, fewer than five digits shows a length message, and the user's own ID
        // shows a self message. Only then is the search sent. For example, "12a45" fails the digit
        // check and "1234" fails the length check.
        if (searchFriendID.Length <= 0)
        {
            return;
        }
        Regex _regex = new Regex(@"\D");
        if (_regex.IsMatch(searchFriendID))
        {
            DialogManager.instance.Init(GlobalText.Dialog_Social_NotExistAccount, GlobalText.SearchFriend_NotFriendID, null);
            return;
        }

        if (searchFriendID.Length < 5)
        {
            DialogManager.instance.Init(GlobalText.Dialog_Social_NotExistAccount, GlobalText.SearchFriend_NotFriendLength ,null);
            return;
        }
        if (searchFriendID.CompareTo(GameRunningData.m_pIns.userInfo.userId) == 0)
        {
            DialogManager.instance.Init(GlobalText.Dialog_Social_NotExistAccount, GlobalText.SearchFriend_Myself, null);
            return;
        }
        C2SManager.m_pIns.SearchFriend(searchFriendID, SearchFriendSuccess, SearchFriendFailed);
    }

    private void SearchFriendSuccess(params string[] strs)
    {
        ServerLoading.instance.Hidden();
        // The parsed result is kept so that the add-friend step can send a request to its
        // friendId.
        searchFriendInfo = AnalyseData.getSingleton().AnalySeachPlayer(strs[0]);
        UIMenu_Social.singleton.GoToSearchResult();
    }

    private void SearchFriendFailed(params string[] strs)
    {
        ServerLoading.instance.Hidden();
        string _message = string.Empty;
        // A reply starting with "99" means no such player. Any other failure is shown as a
        // connection error.
        if (strs[0].StartsWith("99"))
        {
            _message = GlobalText.Social_Search_NoPlayer;
        }
        else
        {
            _message = GlobalText.Connect_Error;
        }
        DialogManager.instance.Init(string.Empty, _message, null);
    }
    /// <summary>
    /// 检测搜索到的好友是玩家自己好友列表里是否有，有的话就更改按钮的显示
    /// </summary>
    public void HaveThisFriend()
    {
        // Checks searchFriendID, the text that was typed, rather than the ID in the server reply.
        if (GameRunningData.m_pIns.friends.ContainsKey(searchFriendID))
        {
            obj_SearchFriend.SetActive(false);
            text_OwnFriend.Text = GlobalText.SearchFriend_Own;
        }
        else
        {
            obj_SearchFriend.SetActive(true);
            text_OwnFriend.Text = string.Empty;
            title_AddFriend.Text = GlobalText.SearchFriend_AddFriend;
            title_refuseFriend.Text = GlobalText.SearchFriend_RefuseFriend;
        }
    }

    /// <summary>
    /// 添加搜索到的好友
    /// </summary>
    private void Invoke_AddFriend()
    {

        int _friendUpLimit = GameConstant.GetFriends_UpperLimit(GameRunningData.m_pIns.userInfo.level, GameRunningData.m_pIns.userInfo.friendEnlageTimes);
        int currentFriends = GameRunningData.m_pIns.friends.Count;
        // At or above the limit, the warning dialog is given YourFriendUplimit as its callback.
        // Below the limit, the request is sent at once.
        if (currentFriends >= _friendUpLimit)
        {
            DialogManager.instance.Init(GlobalText.Dialog_Social_MyFriendsMax, GlobalText.Social_My_Friend_ToLimit, YourFriendUplimit);
            return;
        }
        YourFriendUplimit();
    }

    private void YourFriendUplimit()
    {
        SoundController.m_pIns.PlaySoundByName("Select");
        // Sent without success or failure callbacks, and the success dialog is shown right away
        // without waiting for the server.
        C2SManager.m_pIns.SendRequest(searchFriendInfo.friendId);
        DialogManager.instance.Init(GlobalText.Dialog_Social_InviteFriendMsg, GlobalText.Social_AddFriend_Success, AfterSendRequest);
    }

    private void AfterSendRequest()
    {
        UIMenu_Social.singleton.BackToSearchFriendPanel();
    }

    /// <summary>
    /// 取消搜索
    /// </summary>
    private void Invoke_CancelSearch()
    {
        SoundController.m_pIns.PlaySoundByName("Back");
        UIMenu_Social.singleton.BackToSearchFriendPanel();
    }
}
