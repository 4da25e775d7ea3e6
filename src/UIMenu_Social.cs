/*
 * Runs the friend section of the menu as a small state machine. Button handlers pass a SocialUIBtn
 * to StateTranslation, which chooses the next SocialUIState from the current one. EntryAction
 * first clears every panel, list and scroll arrow through HideAll, then shows what the new state
 * needs. Friend and request data come from GameRunningData and are displayed through
 * ScrollListManager. Picking an entry builds its weapon with WeaponFactory and shows it through
 * UIMenuControl. curWay and the two saved list positions let Back return to the same list at the
 * same scroll offset.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMenu_Social : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake. UIMenu_Other.EnterOtherMenu reaches this menu through it.
    /// </summary>
    public static UIMenu_Social singleton;

    public GameObject obj_DefaultPlane;
    public GameObject obj_MyFriend;
    public GameObject obj_FriendSearch;
    public GameObject obj_FriendRequest;
    public GameObject obj_SearchInfo;
    public GameObject obj_Back;
    public GameObject obj_DetailInfo;
    public GameObject obj_HandleRequest;
    public SpriteText text_MyID,text_NoneFriendRequest,text_NoneFriends;
    public Animation anim_Social, anim_TitleHead;
    public Animation anim_MuFriend_Head, anim_MyFriend_Main;
    public Animation anim_FriendRequest_Head, anim_FriendRequest_Main;
    public Animation anim_FriendSearch_Head, anim_FriendSearch_Main;

    public SpriteText friendRequestCounts;
    public GameObject weaponLeftBtn_MyFriend,weaponRightBtn_MyFriend;
    public GameObject weaponLeftBtn_FriendRequest,weaponRightBtn_FriendRequest;

    /// <summary>
    /// lastUIState only decides whether the main panel's intro animations play. None forces them to
    /// replay.
    /// </summary>
    public SocialUIState curUIState;
    SocialUIState lastUIState;

    SocialUIBtn curClickBtn;

    /// <summary>
    /// Set when My Friend or Friend Request is entered. It decides where Back goes from WeaponInfo
    /// and whether the request handling buttons appear there.
    /// </summary>
    WayToWeaponInfo curWay;

    public int makeupCounts = 0;

    public List<int> makeupList;

    /// <summary>
    /// Scroll offsets saved just before a weapon view is opened from each list. Vector3.zero means
    /// no offset is saved. Each offset is used once when its list is shown again, and returning to
    /// Main clears both.
    /// </summary>
    Vector3 friendListOldPos,friendRequestListPos;

    void Awake()
    {
        singleton = this;
    }

	/// <summary>
	/// lastUIState starts as None so the first entry into the main panel plays its animations.
	/// </summary>
	void Start () {
        makeupList = new List<int> ();
        lastUIState = SocialUIState.None;
        friendListOldPos = Vector3.zero;
        friendRequestListPos = Vector3.zero;
	}

	#region "EnterState"
	/// <summary>
	/// The friend buttons share the other menu's main panel (UIMenu_Other.EnterOtherMenu enters
	/// both); the friends and requests are fetched from the server each time.
	/// </summary>
	public void EnterSocialMenu(){
		EntryAction(SocialUIState.Root_Main);
		lastUIState = SocialUIState.None;
		SocialManager.singleton.LoginServer();
	}

	public void SetSocialLastState(){
		lastUIState = SocialUIState.None;
	}
	#endregion

	#region UIState
	/// <summary>
	/// Lookup is by current state first, then button, and pairs with no entry do nothing; for
	/// example, InfoBtn on the search panel is ignored. Back from WeaponInfo follows curWay, and if
	/// curWay holds neither list the view stays where it is.
	/// </summary>
	void StateTranslation(SocialUIBtn _button){
        if (curUIState == SocialUIState.Root_Main)
        {
            if (_button == SocialUIBtn.MyFriend)
            {
                EntryAction(SocialUIState.Root_MyFriend);
                
            }
            else if (_button == SocialUIBtn.SearchFriend) { 
                EntryAction(SocialUIState.Root_SearchFriend); 
            }
            else if (_button == SocialUIBtn.RequestFriend) { 
                EntryAction(SocialUIState.Root_FriendRequest); 
            }
        }
        else if (curUIState == SocialUIState.Root_MyFriend)
        {
            if (_button == SocialUIBtn.Back)
            {
                EntryAction(SocialUIState.Root_Main);
            }
            else if (_button == SocialUIBtn.InfoBtn) { 
                EntryAction(SocialUIState.WeaponInfo); 
            }
        }
        else if (curUIState == SocialUIState.Root_SearchFriend)
        {
            if (_button == SocialUIBtn.Back)
            {
                EntryAction(SocialUIState.Root_Main);
            }
        }
        else if (curUIState == SocialUIState.Root_FriendRequest)
        {
            if (_button == SocialUIBtn.Back)
            {
                EntryAction(SocialUIState.Root_Main);
            }
            else if (_button == SocialUIBtn.InfoBtn) { 
                EntryAction(SocialUIState.WeaponInfo); 
            }
        }
        else if (curUIState == SocialUIState.WeaponInfo)
        {
            if (_button == SocialUIBtn.Back)
            {
                if (curWay == WayToWeaponInfo.MyFriend)
                {
                    EntryAction(SocialUIState.Root_MyFriend);
                }
                else if (curWay == WayToWeaponInfo.FriendRequest)
                {
                    EntryAction(SocialUIState.Root_FriendRequest);
                }
            }
        }
        else if (curUIState == SocialUIState.SearchInfo)
        {
            if (_button == SocialUIBtn.Back)
            {
                EntryAction(SocialUIState.Root_SearchFriend);
            }
        }
	}

	/// <summary>
	/// HideAll runs on every entry, so leaving a state also hides its list and arrows and clears
	/// SocialManager.curMakeupFriend. lastUIState is recorded only after the switch, so the
	/// Root_Main case compares against the previous state.
	/// </summary>
	void EntryAction(SocialUIState _state){
		curUIState = _state;
		HideAll ();
		switch (_state) {
		    case SocialUIState.Root_Main:
			    obj_DefaultPlane.SetActiveRecursively (true);
                obj_Back.active = false;
                friendListOldPos = Vector3.zero;
                friendRequestListPos = Vector3.zero;
                if (lastUIState != SocialUIState.Root_Main) {
                    anim_Social.Play();
                    anim_TitleHead.Play();
                }

                DoesTipNoneFriendRequest();
			    break;
		case SocialUIState.Root_MyFriend:
			obj_MyFriend.SetActiveRecursively (true);
            obj_Back.active = true;
                anim_MuFriend_Head.Play();
            // With no friends the list stays hidden and DoesTipNoneFriendRequest sets the empty
            // message. Otherwise the list is refilled from the friends data on every entry. A
            // saved offset from MyFriendInfo restores the scroll position once and is then
            // cleared.
            if (GameRunningData.m_pIns.friends.Count > 0)
            {
                if (friendListOldPos != Vector3.zero)
                {
                    ScrollListManager.instance.ShowPackageList(ScrollListManager.instance.friendList,friendListOldPos);
                    friendListOldPos = Vector3.zero;
                }
                else
                {
                    ScrollListManager.instance.ShowPackageList(ScrollListManager.instance.friendList);
                }
                ScrollListManager.instance.UpdateMyFriendInfo(WayToWeaponList.Social_MyFriend,ScrollListManager.instance.friendList,GameRunningData.m_pIns.friends);
                SocialManager.singleton.RefreshFriendsCount();
                text_NoneFriends.Text = string.Empty;
                // Scroll arrows appear only above four entries: 5 friends show them, 4 do not. The
                // request list uses the same rule.
                if (GameRunningData.m_pIns.friends.Count > 4)
                {
                    UIMenuControl.singleton.MyFriendWeaponScrollList.ShowWeaponScrollBtn();
                }
            }
                DoesTipNoneFriendRequest();
			break;
		case SocialUIState.Root_SearchFriend:
			obj_FriendSearch.SetActiveRecursively (true);
            obj_Back.active = true;
                text_MyID.Text = GameRunningData.m_pIns.userInfo.userId;
                SocialManager.singleton.RefreshInputIDBG();
                anim_FriendSearch_Head.Play();
                anim_FriendSearch_Main.Play();
			break;
        case SocialUIState.SearchInfo:
            // Shows the searched player's weapon, then asks SocialManager about an existing
            // friendship. SocialManager.searchFriendInfo must already be filled before
            // GoToSearchResult is called.
            obj_SearchInfo.SetActive(true);
            obj_Back.SetActive(true);
            SeeSearchFriendDetailInfo();
            SocialManager.singleton.HaveThisFriend();
			break;
		case SocialUIState.Root_FriendRequest:
			obj_FriendRequest.SetActiveRecursively (true);
            obj_Back.active = true;
                anim_FriendRequest_Head.Play();
            if (GameRunningData.m_pIns.friendsRequest.Count > 0)
            {
                // The request list is built only while it has no entries, so later visits reuse
                // the existing entries. The friend list, by contrast, is refreshed on every entry.
                if (ScrollListManager.instance.friendRequestList.spirits.Count <= 0)
                {
                    ScrollListManager.instance.HandleFriendInfo(WayToWeaponList.Social_FriendRequset, GameRunningData.m_pIns.friendsRequest, ScrollListManager.instance.friendRequestList);
                }
                if (friendRequestListPos != Vector3.zero)
                {
                    ScrollListManager.instance.ShowPackageList(ScrollListManager.instance.friendRequestList,friendRequestListPos);
                    friendRequestListPos = Vector3.zero;
                }
                else
                {
                    ScrollListManager.instance.ShowPackageList(ScrollListManager.instance.friendRequestList);
                }
                text_NoneFriendRequest.Text = string.Empty;
                if (GameRunningData.m_pIns.friendsRequest.Count > 4)
                {
                    UIMenuControl.singleton.FriendRequestWeaponScrollList.ShowWeaponScrollBtn();
                }
            }
                DoesTipNoneFriendRequest();
			break;
		case SocialUIState.WeaponInfo:
			// Keeps the back button and shows the detail plane over the hidden lists. The request
			// handling buttons appear for any curWay other than MyFriend.
			obj_Back.SetActiveRecursively (true);
            obj_DetailInfo.SetActive(true);
            UIMenuControl.singleton.WeaponInfoPlane.SetActive(true);
            if (curWay == WayToWeaponInfo.MyFriend)
            {
                obj_HandleRequest.SetActive(false);
            }
            else
            {
                obj_HandleRequest.SetActive(true);
            }
			break;
		}
		lastUIState = curUIState;
	}
	#endregion

    /// <summary>
    /// Shows the request badge with the count, or hides it at zero. Each empty-list message is set
    /// when its collection is empty. The messages are never cleared here; the MyFriend and
    /// FriendRequest cases clear them before calling this.
    /// </summary>
    public void DoesTipNoneFriendRequest()
    {
        if (GameRunningData.m_pIns.friendsRequest.Count > 0)
        {
            friendRequestCounts.gameObject.SetActive(true);
            friendRequestCounts.Text = GameRunningData.m_pIns.friendsRequest.Count.ToString();
        }else{
            friendRequestCounts.gameObject.SetActive(false);
        }

        if (GameRunningData.m_pIns.friendsRequest.Count <= 0)
        {
            text_NoneFriendRequest.Text = GlobalText.Social_Tip_NoneFriendRequest;
        }

        if (GameRunningData.m_pIns.friends.Count <= 0)
        {
            text_NoneFriends.Text = GlobalText.Social_Tip_NoneFriends;
        }
    }

    /// <summary>
    /// Reopens UIMenuControl's shared weapon plane, which HideAll has just closed. It fills the
    /// plane with a weapon built from the searched player's weapon id and hides the lock mark.
    /// </summary>
    void SeeSearchFriendDetailInfo()
    {
        UIMenuControl.singleton.WeaponInfoPlane.SetActive(true);
        Weapon _weapon = WeaponFactory.Instance().CreateWeapon(SocialManager.singleton.searchFriendInfo.weaponId);
        UIMenuControl.singleton.DisplayDetailWeaponInfo(_weapon);
        UIMenu_DetailWeaponInfo.singleton.HideWeaponLock();
    }

    /// <summary>
    /// These public entry points jump straight to a state and skip the StateTranslation table.
    /// </summary>
    public void BackToFriendRequestPanel()
    {
        SoundController.m_pIns.PlaySoundByName("Back");
        EntryAction(SocialUIState.Root_FriendRequest);
    }

    public void GoToSearchResult()
    {
        EntryAction(SocialUIState.SearchInfo);
    }

    public void BackToSearchFriendPanel()
    {
        SoundController.m_pIns.PlaySoundByName("Back");
        EntryAction(SocialUIState.Root_SearchFriend);
    }

	/// <summary>
	/// Resets everything the social states can show, including UIMenuControl's shared weapon plane,
	/// both scroll lists and their arrows. The back button is not touched here, so each state case
	/// sets it itself.
	/// </summary>
	void HideAll(){
		obj_DefaultPlane.SetActiveRecursively (false);
		obj_MyFriend.SetActiveRecursively (false);
        obj_FriendRequest.SetActiveRecursively(false);
		obj_SearchInfo.SetActive (false);
		obj_FriendSearch.SetActiveRecursively (false);
		obj_DetailInfo.SetActive (false);
        UIMenuControl.singleton.WeaponInfoPlane.SetActive(false);
        ScrollListManager.instance.HidePackageList(ScrollListManager.instance.friendList);
        ScrollListManager.instance.HidePackageList(ScrollListManager.instance.friendRequestList);
        SocialManager.singleton.curMakeupFriend.Clear();
        UIMenuControl.singleton.MyFriendWeaponScrollList.HideWeaponScrollBtn();
        UIMenuControl.singleton.FriendRequestWeaponScrollList.HideWeaponScrollBtn();
	}
	
	#region "UI Interaction"
	void Invoke_Back(){
        SoundController.m_pIns.PlaySoundByName("Back");
		StateTranslation (SocialUIBtn.Back);
	}

    /// <summary>
    /// After the transition, curWay and the scroll manager's current panel mark My Friend as the
    /// source for later weapon views.
    /// </summary>
    void Invoke_EnterMyFriend()
    {
        PlaySelectAudio();
		StateTranslation (SocialUIBtn.MyFriend);
        curWay = WayToWeaponInfo.MyFriend;
        ScrollListManager.instance.curUIPanel = WayToWeaponList.Social_MyFriend;
	}

	void Invoke_EnterSearchFriend(){
        PlaySelectAudio();
		StateTranslation (SocialUIBtn.SearchFriend);
	}

	void Invoke_EnterRequestFriend(){
        PlaySelectAudio();
		StateTranslation (SocialUIBtn.RequestFriend);
        curWay = WayToWeaponInfo.FriendRequest;
        ScrollListManager.instance.curUIPanel = WayToWeaponList.Social_FriendRequset;
	}
    /// <summary>
    /// Invoke_MakeUpFriend takes an index and returns without doing anything.
    /// </summary>
    void Invoke_MakeUpFriend(int _index)
    {
    }

    /// <summary>
    /// Saves the list's scroll offset so Back can restore it, then moves to WeaponInfo. The friend
    /// is then looked up by id and their weapon is built and shown. The state changes only from
    /// Root_MyFriend or Root_FriendRequest, but the weapon is displayed either way.
    /// </summary>
    public void MyFriendInfo(string _id)
    {
        friendListOldPos = ScrollListManager.instance.friendList.transform.localPosition;
        StateTranslation(SocialUIBtn.InfoBtn);
        string weaponId = GameRunningData.m_pIns.friends[_id].weaponId;
        Weapon _weapon = WeaponFactory.Instance().CreateWeapon(weaponId);
        UIMenuControl.singleton.DisplayDetailWeaponInfo(_weapon);
        UIMenu_DetailWeaponInfo.singleton.HideWeaponLock();
    }

    /// <summary>
    /// Same steps as MyFriendInfo, using the request list's offset and the friendsRequest data.
    /// </summary>
    public void LookFriendRequestInfo(string _id)
    {
        friendRequestListPos = ScrollListManager.instance.friendRequestList.transform.localPosition;
        StateTranslation(SocialUIBtn.InfoBtn);
        Weapon _weapon = WeaponFactory.Instance().CreateWeapon(GameRunningData.m_pIns.friendsRequest[_id].weaponId);
        UIMenuControl.singleton.DisplayDetailWeaponInfo(_weapon);
        UIMenu_DetailWeaponInfo.singleton.HideWeaponLock();
    }

    public void PlaySelectAudio()
    {
        SoundController.m_pIns.PlaySoundByName("Select");
    }

    /// <summary>
    /// Each scroll arrow forwards to UIMenuControl's weapon scroll list for that panel, one
    /// left/right pair per list.
    /// </summary>
    void WeaponListRightScroll_MyFriend()
    {
        UIMenuControl.singleton.MyFriendWeaponScrollList.RightScroll();
    }

    void WeaponListLeftScroll_MyFriend()
    {
        UIMenuControl.singleton.MyFriendWeaponScrollList.LeftScroll();
    }

    void WeaponListRightScroll_FriendRequest()
    {
        UIMenuControl.singleton.FriendRequestWeaponScrollList.RightScroll();
    }

    void WeaponListLeftScroll_FriendRequest()
    {
        UIMenuControl.singleton.FriendRequestWeaponScrollList.LeftScroll();
    }
	#endregion
}
