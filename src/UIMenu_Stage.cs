/*
 * Runs the stage-selection menu as a state machine over MapUIState. The states are the chapter map
 * (normal or event), the sub-stage list, helper selection, weapon detail views and the confirming
 * panel shown before battle. Button handlers parse an index into currentStage or currentStageSub
 * and call StateTranslation, which maps the current state and the pressed MapUIButton to a target
 * state. EntryAction then hides every panel through HideUI_All, shows the target's panel, plays
 * its animations and records lastState. isNormalStage decides which branch back navigation and
 * sub-stage setup follow, and the event toggle flips it. Update re-shows the back button shortly
 * after a panel change and rotates notice textures when two or more are registered.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Menu stage.
/// </summary>
public class UIMenu_Stage : MonoBehaviour {

	/// <summary>
	/// Scene name loaded by GoToNextScene and Invoke_Start_Test.
	/// </summary>
	public string NextScene;
    public string storyPlotScene;
	public MenuStageManager menuStageManager;

	/// <summary>
	/// Parent under which the confirming panel is instantiated the first time it is needed.
	/// </summary>
	public GameObject obj_Root;

	public GameObject Root_Stage;
    public GameObject Root_StageEvent;
	public GameObject Root_StageSub;
    public GameObject Root_StageSub_Event;
	public GameObject Root_FriendSelect;
	public GameObject Root_Confirming;
	/// <summary>
	/// Prefab instantiated at most once; the instance is stored in Root_Confirming and reused on
	/// later visits.
	/// </summary>
	public GameObject Pre_Confirming;
	/// <summary>
	/// HideUI_All hides this on every state change, and Update shows it again about intervalTime
	/// seconds later when isBackBtnEnabled is set.
	/// </summary>
	public GameObject Button_Back;
    public GameObject obj_GetFriendValue;

    /// <summary>
    /// Toggle between the normal and event chapter maps. EntryAction sets state 0 for normal and 1
    /// for event, and ChangeActivityStage reads the state names "Normal" and "Event".
    /// </summary>
    public UIStateToggleBtn Button_Event;
    public SpriteText Title_Event;
    public SpriteText Title_Normal;

    public GameObject obj_GiftBag;
    public GameObject obj_AwardBtn;
	/// <summary>
	/// Shown and hidden by scaling, not by activation; see ControlLoadingPanel.
	/// </summary>
	public GameObject obj_LoadingTexture;
    public GameObject obj_backgroundPic_Chapter;

    //NormalStage
    public List<GameObject> Area1_Stage_UnlockObj;
    public List<GameObject> Area1_Stage_LockedObj;
    /// <summary>
    /// This list and the ones below are indexed by sub-stage slot within a chapter, 0 to 5.
    /// Init_SubStage fills slot i for the global stage number lastTotalStages + i + 1.
    /// </summary>
    public List<GameObject> totalSubStages;
    public List<GameObject> SubStage_UnlockObj;
    public List<GameObject> SubStage_LockedObj;
    public List<SpriteText> SubStage_AP;
    public List<SpriteText> text_MonsterLevel;
    public List<PackedSprite> monsterColor;
	
    /// <summary>
    /// Progress marker that Init_SubStage reparents onto the last unlocked slot of the current
    /// chapter.
    /// </summary>
    public GameObject obj_StageProgress;

    /// <summary>
    /// This and Pic_GemTip_Six are switched on and off by DisplayStageState, based on how far the
    /// player has reached in the chapter.
    /// </summary>
    public GameObject obj_GemTip_Three;
    public GameObject Pic_GemTip_Six;
    public GameObject obj_DailyTexture;
    public GameObject obj_Zombie_Activity;

    /// <summary>
    /// Its methodToInvoke is set to one of the method-name strings held in eventString, so pressing
    /// it calls whichever notice is showing.
    /// </summary>
    public UIButton noticeBtnChange;
    /// <summary>
    /// Parallel to obj_NoticeTexture: entry i is the method name bound to noticeBtnChange while
    /// texture i is shown.
    /// </summary>
    private List<string> eventString;


    //Animation
    public Animation anim_NormalStage_Head;
    public Animation anim_NormalStage_Main;

    public Animation anim_ActivityStage_Head;
    public Animation anim_ActivityStage_Main;

    public Animation anim_HelpPartner_Head;
    public Animation anim_HelpPartner_Main;

    public Animation anim_Confirm_Head;
    public Animation anim_Confirm_Main;

    public Animation anim_Stage;
    public Animation anim_Activity;

    public Animation anim_Stage_Zombie;
    public Animation anim_Activity_Zombie;

    public Animation anim_Activity_Stage;
    public EasyMotion2D.SpriteAnimation anim_ActivityBtn;

    public SpriteText text_RefreshFriend;

    public SpriteText Tittle_CurStage;
    public SpriteText Tittle_CurStageSub;

    public GameObject obj_substage;
    public Animation anim_TipStage;
    public GameObject pre_TipStage;

    public GameObject obj_SkipFriendSelect;

    public UIMenu_ChapterActivity normalStageActivityController;
    public Stage_ActivityEvent activityStageEventController;
    public UIMenu_ChapterActivity eventStageSmallActivityController;

    public UserInfo userInfo;
    /// <summary>
    /// Current menu state; StateTranslation reads it to pick a transition, and HideUI_All reads it
    /// to choose the map background.
    /// </summary>
    public MapUIState UIState;
    private MapUIButton UIButton;
    /// <summary>
    /// State last entered through EntryAction. The normal chapter map replays its entry animation
    /// only when this differs. EnterMapMenu and SetBattleLastState reset it to None so the
    /// animation plays again.
    /// </summary>
    private MapUIState lastState;
	/// <summary>
	/// True for the normal chapter map and false for the event map; it decides which sub-stage
	/// panel, back target and setup branch apply.
	/// </summary>
	public bool isNormalStage;
	/// <summary>
	/// Selected chapter number; EnterMapMenu sets it to -1, meaning nothing is selected.
	/// </summary>
	public int currentStage;
	public int currentStageSub;
	
	/// <summary>
	/// Offset that turns a slot index into a global stage number, taken from GetTotalStage for the
	/// chosen chapter. With 12, slot 0 is stage 13 and slot 5 is stage 18.
	/// </summary>
	private int lastTotalStages;
	//current stage to total stage
	
	//cur stage sub counts
	private int curSubStageCounts;
	//max stage sub counts
	private int maxSubStageCounts;
	//cur stage event sub counts
	private int curSubStageEventCounts;
	//max stage event sub counts
	private int maxSubStageEventCounts;

    /// <summary>
    /// Request flag for the delayed back button; Update clears it once the button is shown.
    /// </summary>
    private bool isBackBtnEnabled;

    /// <summary>
    /// Weapon built by LookUpFriendInfo for the helper being inspected in the DetailInfo state.
    /// </summary>
    private Weapon curSelectFriendWeapon;
	
	/// <summary>
	/// Set in Awake so other menu scripts can reach this component; if several instances wake, the
	/// last one wins.
	/// </summary>
	public static UIMenu_Stage singleton = null;

    //Tips for Notice
    private List<GameObject> obj_NoticeTexture;
    /// <summary>
    /// Number of registered notice textures; Update rotates them only when this is at least 2.
    /// </summary>
    private int noticeCount;

    /// <summary>
    /// Seconds each notice texture stays visible before Update switches to the next one.
    /// </summary>
    private float tempActivityInteral = 5f;
    private float tempActivityTime;

    /// <summary>
    /// Helper list scroll position saved before opening a helper's details and restored once on
    /// return. Vector3.zero doubles as "nothing saved".
    /// </summary>
    private Vector3 friendHelpartnerListOldPos;

    private float tempTimes;
    private float tempTime = 5f;
    private float intervalTime = 0.3f;

    private bool isFirstChange = true;

    /// <summary>
    /// Index of the next notice texture to show; it wraps to 0 once it reaches the list length.
    /// </summary>
    private int turnNumber;

    /// <summary>
    /// Weapon shown in the Confirm_Inquire state, either an equipped weapon or the chosen helper's.
    /// </summary>
    private Weapon curInquireWeapon;

    /// <summary>
    /// Creates the lists here, before any Start or Update can touch them, and publishes the
    /// singleton.
    /// </summary>
    void Awake () 
	{
        singleton = this;
		isNormalStage = true;
        obj_NoticeTexture = new List<GameObject>();
        eventString = new List<string>();
        friendHelpartnerListOldPos = Vector3.zero;
	}
	
	void Start () 
	{
        // Normal chapters start with six sub-stage slots and event chapters with three;
        // DisplayStageState lowers the normal count to three for early chapters.
        curSubStageCounts = 6;
        maxSubStageCounts = 6;
        curSubStageEventCounts = 3;
        maxSubStageEventCounts = 3;

        userInfo = GameRunningData.m_pIns.userInfo;
        // A chapterProgress below 1 is only logged; execution goes on.
        if (userInfo.chapterProgress < 1)
        {
            Debug.LogError("Unlock Chapter is 0?");
        }
        ControlLoadingPanel(false);
        lastState = MapUIState.None;
	}

    /// <summary>
    /// Scale one shows the loading texture and scale zero hides it, so the object stays active
    /// either way.
    /// </summary>
    public void ControlLoadingPanel(bool isShow)
    {
        if (isShow)
        {
            this.obj_LoadingTexture.transform.localScale = Vector3.one;
        }
        else
        {
            this.obj_LoadingTexture.transform.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Entry point each time the map menu opens: it shows the event or normal chapter map, clears
    /// the selection, then runs the tutorial, award and daily-prompt checks.
    /// </summary>
    public void EnterMapMenu()
    {
        if (!this.isNormalStage)
        {
            // When already on the event map, only the toggle's renderer is turned back on, and the
            // early return skips all the reset and prompt logic below.
            if (this.UIState != MapUIState.StageSelect_Event)
            {
                this.EntryAction(MapUIState.StageSelect_Event);
            }
            else
            {
                this.UIState = MapUIState.StageSelect_Event;
                this.Button_Event.renderer.enabled = true;
                return;
            }
        }
        else
        {
            this.EntryAction(MapUIState.StageSelect_Normal);
            this.Button_Event.renderer.enabled = false;
        }
        // EntryAction has just set lastState; clearing it again makes the next entry into the
        // normal map replay its chapter animation.
        this.lastState = MapUIState.None;
        // -1 marks "no chapter or sub-stage chosen", both locally and in GameRunningData.
        this.currentStage = -1;
        this.currentStageSub = -1;
        GameRunningData.m_pIns.currentSubStage = -1;
        GameRunningData.m_pIns.currentStage = -1;

        int tutorialProg = GameRunningData.m_pIns.userInfo.tutorialProgress;
        // A non-negative tutorialProgress means the opening menu tutorial is still running.
        // Past it, the daily login award comes first on a new day, and the later skill and
        // evolution tutorial entry points are checked after it (DailyAward.OpenOtherTutorials).
        if (tutorialProg >= 0)
        {
            MenuTutorialLogic.singleton.IsBeginningMenuTutorial();
        }
        else
        {
            DailyAward.singleton.DistinguishDailyReward();
        }

        // One-shot flag: the request count and battle button are refreshed once after the gem
        // tutorial ends, and then the flag is cleared.
        if (GameRunningData.m_pIns.isEndGemTutorial)
        {
            UIMenuControl.singleton.RefreshRequestCount();
            UIMenu_Tutorial.singleton.ResetBattleBtn();
            GameRunningData.m_pIns.isEndGemTutorial = false;
        }
        UIMenuControl.singleton.RefreshAwardCounts(RewardManager.singleton.GetTotalAwardCounts());

        // A missing key falls back to a date that is never today, so a first run counts as a new
        // day. Parsing uses the current culture, which matches how DateTime.Now.ToString() writes
        // the value below.
        DateTime lastLoginTime = Convert.ToDateTime(ProfileManager.GetSingleton().GetString("TodayFirstLoginTime", "01/01/0001"));
        int tutorial = GameRunningData.m_pIns.userInfo.tutorialProgress;
        // The prompt is skipped while the menu tutorial runs (progress 0 or more) and at the two
        // tutorial nodes named here.
        if (tutorial < 0
            && tutorial != GameConstant.Tutorial_UpgradeSkill_BeginningTeachNode
            && tutorial != GameConstant.Tutorial_Evolution_BeginningTeachNode)
        {
            // The daily prompt fires on the first menu entry after preload on a new day, or when a
            // game-over choice of 3 or the new-player flag asks for it. The full date is
            // compared, so the same calendar day in another year counts as a new day.
            if ((GameRunningData.m_pIns.lastSceen == "preload" && lastLoginTime.Date != DateTime.Now.Date)
                || GameRunningData.m_pIns.GameOverSelect == 3
                || GameRunningData.m_pIns.IsTipNewPlayerGift)
            {
                // While isBugNewGift is 0, the new-player gift advert is shown every time; after
                // that, one of three prompts is chosen at random.
                if (GameRunningData.m_pIns.userInfo.isBugNewGift == 0)
                {
                    ShopController.instance.ShowShopPanel();
                    ShopController.instance.AlawaysTipAd(GlobalText.Tips_NewGift_Line1, GlobalText.Tips_NewGift_Line2, GlobalText.Tips_NewGift_Line3, 1);
                }
                else
                {
                    // Seeding from a fresh Guid hash gives a different sequence on each call.
                    // Next(1, 4) excludes its upper bound, so it returns 1, 2 or 3 and every case
                    // below can be chosen.
                    System.Random random = new System.Random(Guid.NewGuid().GetHashCode());
                    int tipIndex = random.Next(1, 4);
                    switch (tipIndex)
                    {
                    case 1:
                        ShopController.instance.ShowShopPanel();
                        ShopController.instance.AlawaysTipAd(GlobalText.Tips_NormalGift_Line1, GlobalText.Tips_NormalGift_Line2, GlobalText.Tips_NormalGift_Line3, 2);
                        break;
                    case 2:
                        ShopController.instance.ShowShopPanel();
                        ShopController.instance.AlawaysTipAd(GlobalText.Tips_BombGift_Line1, GlobalText.Tips_BombGift_Line2, GlobalText.Tips_BombGift_Line3, 3);
                        break;
                    case 3:
                        UIMenuControl.singleton.Invoke_SocialPanel();
                        WeaponShopManager.instance.Invoke_BuyWeaponBtn();
                        break;
                    }
                }
                // Consumes both triggers and stamps the time, so the date check above fails for
                // the rest of today.
                GameRunningData.m_pIns.GameOverSelect = 0;
                GameRunningData.m_pIns.IsTipNewPlayerGift = false;
                ProfileManager.GetSingleton().SetString("TodayFirstLoginTime", DateTime.Now.ToString());
            }
        }
    }

    /// <summary>
    /// Clears lastState so the next entry into the normal map replays its entry animation.
    /// </summary>
    public void SetBattleLastState()
    {
        this.lastState = MapUIState.None;
    }
	
	void Update () 
	{
		if(isBackBtnEnabled)
		{
			// HideUI_All hides the back button on every state change; it reappears once more than
			// intervalTime (0.3 s) has built up, so a button press in the old panel can't land on
			// it.
			tempTimes += Time.deltaTime;
			if(tempTimes > intervalTime)
			{
				this.tempTimes = 0.0f;
				this.isBackBtnEnabled = false;
				this.Button_Back.SetActiveRecursively(true);
			}
		}
        // Rotation runs only on the visible normal chapter map and only when at least two notices
        // are registered.
        if (noticeCount >= 2
            && this.Root_Stage != null
            && this.Root_Stage.activeSelf
            && UIState == MapUIState.StageSelect_Normal 
            && obj_NoticeTexture.Count > 0)
        {
            this.tempActivityTime += Time.deltaTime;
            if (this.tempActivityTime >= this.tempActivityInteral)
            {
                this.tempActivityTime = 0;
                foreach (GameObject obj in obj_NoticeTexture)
                {
                    obj.SetActive(false);
                }
                // Wrapping before indexing keeps turnNumber in range even if the list was rebuilt
                // shorter since the last tick.
                if (turnNumber >= obj_NoticeTexture.Count)
                {
                    turnNumber = 0;
                }
                obj_NoticeTexture[turnNumber].SetActive(true);
                // The button's target moves with the texture, so a press always calls the notice
                // currently shown.
                noticeBtnChange.methodToInvoke = eventString[turnNumber];
                turnNumber++;

            }
        }
	}
	
	/// <summary>
	/// Sets the state to None directly, without calling EntryAction, so no panels change.
	/// </summary>
	void QuitMapMenu()
    {
        this.UIState = MapUIState.None;
	}
	
	/// <summary>
	/// Transition table keyed on (current state, button). Pairs not listed leave the state
	/// unchanged, and LoadingGameScene ignores every button. Confirming plus Start starts the
	/// battle without a state change.
	/// </summary>
	void StateTranslation(MapUIButton _button)
    {
		if(this.UIState == MapUIState.StageSelect_Normal)
		{
			if(_button == MapUIButton.StageNormal)
			{
				this.EntryAction(MapUIState.SubStageSelect);
			}
            else if (_button == MapUIButton.AndroidSystem_BackKey)
            {
                this.EntryAction(MapUIState.MessageBox_QuitGame);
            }
		}
        else if (this.UIState == MapUIState.StageSelect_Event)
        {
            if (_button == MapUIButton.StageEvent)
            {
                this.EntryAction(MapUIState.SubStageSelect_Event);
            }
            else if (_button == MapUIButton.AndroidSystem_BackKey)
            {
                this.EntryAction(MapUIState.StageSelect_Normal);
            }
        }
        else if (this.UIState == MapUIState.SubStageSelect 
            || this.UIState == MapUIState.SubStageSelect_Event)
        {
            if (_button == MapUIButton.Back 
                || _button == MapUIButton.AndroidSystem_BackKey)
            {
                // isNormalStage decides whether back from a sub-stage list returns to the normal
                // or the event chapter map.
                if (isNormalStage)
                {
                    this.EntryAction(MapUIState.StageSelect_Normal);
                }
                else
                {
                    this.EntryAction(MapUIState.StageSelect_Event);
                }
            }
        }
		else if(this.UIState == MapUIState.FriendSelect)
		{
			if(_button == MapUIButton.Back 
                || _button == MapUIButton.AndroidSystem_BackKey)
			{
                // Back from helper selection returns to the sub-stage list of the same kind,
                // normal or event.
                if (isNormalStage)
                {
                    this.EntryAction(MapUIState.SubStageSelect);
                }
                else
                {
                    this.EntryAction(MapUIState.SubStageSelect_Event);
                }
			}
            else if (_button == MapUIButton.Friend)
            {
                this.EntryAction(MapUIState.Confirming);
            }
		}
        else if (this.UIState == MapUIState.DetailInfo)
        {
            if (_button == MapUIButton.Back)
            {
                this.EntryAction(MapUIState.FriendSelect);
            }
        }
        else if (this.UIState == MapUIState.Confirming)
        {
            if (_button == MapUIButton.Start)
            {
                this.menuStageManager.GoToBattle();
            }
            else if (_button == MapUIButton.Back || _button == MapUIButton.AndroidSystem_BackKey)
            {
                this.EntryAction(MapUIState.FriendSelect);
            }
        }
        else if (this.UIState == MapUIState.Confirm_Inquire)
        {
            if (_button == MapUIButton.Back)
            {
                this.EntryAction(MapUIState.Confirming);
            }
        }
        else if (this.UIState == MapUIState.LoadingGameScene)
        {
            if (_button == MapUIButton.Back)
            {
            }
        }
	}

    /// <summary>
    /// UIState is assigned before HideUI_All runs because HideUI_All reads it to decide whether to
    /// show or hide the chapter map background.
    /// </summary>
    private void EntryAction(MapUIState _state)
    {
		this.UIState = _state;
		this.HideUI_All();
		switch(_state)
		{
		case MapUIState.StageSelect_Normal:
			this.Root_Stage.SetActiveRecursively(true);
            this.friendHelpartnerListOldPos = Vector3.zero;
            this.Button_Event.gameObject.SetActive(true);
            this.obj_AwardBtn.SetActive(true);
            this.obj_GiftBag.SetActive(true);

            this.Title_Event.Text = string.Empty;
            this.Title_Normal.Text = string.Empty;

            this.Button_Event.SetState(0);
            
            // The zombie and chapter animations play only when arriving from another state, not
            // when the normal map is re-entered from itself.
            if (this.lastState != MapUIState.StageSelect_Normal)
            {
                this.anim_Stage_Zombie.Play();
                UIMenu_SelectChapter.singleton.SetChapterAnim();
            }
            UIMenu_SelectChapter.singleton.Reset();
            UIMenu_SelectChapter.singleton.Area_ShowStageObj();
            this.activityStageEventController.HideEventMap();
            Stage_ActivityEvent.singleton.SetDailyNotice();
            UIMenuControl.singleton.HideAwardMarkTexture();
            this.obj_DailyTexture.SetActive(false);

            // Rebuilds the notice list from scratch each time a chapter map is entered.
            this.RepeatPointAnim();
			break;
        case MapUIState.StageSelect_Event:
            this.Button_Event.gameObject.SetActive(true);
            this.Button_Event.SetState(1);
            this.Button_Event.renderer.enabled = true;
            this.Root_StageEvent.SetActiveRecursively(true);
            this.Title_Event.Text = string.Empty;
            this.Title_Normal.Text = GlobalText.Stage_NormalStage;
            
            this.activityStageEventController.DisplayActivityOfCurDay();
            this.anim_Activity_Stage.Play();
            this.anim_Activity_Zombie.Play();

            Stage_ActivityEvent.singleton.SetDailyNotice();
            this.obj_Zombie_Activity.SetActive(false);
            
            this.RepeatPointAnim();

            this.obj_AwardBtn.SetActive(true);
            this.obj_GiftBag.SetActive(true);
            break;
		case MapUIState.SubStageSelect:
			// Both chapter roots are hidden so only the sub-stage list remains; the map background
			// comes from HideUI_All.
			this.Root_Stage.SetActiveRecursively(false);
            this.Root_StageEvent.SetActiveRecursively(false);
			this.Root_StageSub.SetActiveRecursively(true);
            this.Button_Event.gameObject.SetActive(false);
            this.obj_AwardBtn.SetActive(false);
            
            this.obj_GiftBag.SetActive(false);
            // States that have a back button set this flag to get the delayed re-show in Update.
            this.isBackBtnEnabled = true;
			this.Init_SubStage();
            this.anim_NormalStage_Head.Play();
            this.anim_NormalStage_Main.Play();
            // Publishes the chosen chapter to GameRunningData for the later battle setup.
            GameRunningData.m_pIns.currentStage = this.currentStage;
			break;
        case MapUIState.SubStageSelect_Event:
            this.Root_Stage.SetActiveRecursively(false);
            this.Root_StageEvent.SetActiveRecursively(false);
            this.CurSelectStage();
            this.Root_StageSub_Event.SetActiveRecursively(true);
            this.Button_Event.gameObject.SetActive(false);
            this.obj_AwardBtn.SetActive(false);
            this.obj_GiftBag.SetActive(false);
            this.isBackBtnEnabled = true;
            this.Init_SubStage();

            this.activityStageEventController.SetEventMap();
            this.anim_ActivityStage_Head.Play();
            this.anim_ActivityStage_Main.Play();
            
            break;
		case MapUIState.FriendSelect:
			this.Root_FriendSelect.SetActiveRecursively(true);
            this.isBackBtnEnabled = true;
            this.text_RefreshFriend.Text = GlobalText.Battle_RefreshFriends;
            this.anim_HelpPartner_Head.Play();
            UIMenuControl.singleton.HiddDeatilWeaponInfo();

            // Pairs with LookUpFriendInfo, which moves the tutorial mask away at stage progress 3
            // or 4; returning here puts it back.
            int tutorialProg = GameRunningData.m_pIns.userInfo.tutorialProgress;
            if (tutorialProg > 0)
            {
                if (GameRunningData.m_pIns.userInfo.stageProgress == 3 || GameRunningData.m_pIns.userInfo.stageProgress == 4)
                {
                    UIMenu_Tutorial.singleton.RestoreGeneralMaskPos();
                }
            }

            ScrollListManager.instance.curUIPanel = WayToWeaponList.Stage_FriendSelect;
            // A saved scroll position is used once and then cleared, so a fresh visit starts at
            // the list's default position.
            if (friendHelpartnerListOldPos != Vector3.zero)
            {
                ScrollListManager.instance.ShowPackageList(ScrollListManager.instance.helpPartnerList, friendHelpartnerListOldPos);
                friendHelpartnerListOldPos = Vector3.zero;
            }
            else
            {
                ScrollListManager.instance.ShowPackageList(ScrollListManager.instance.helpPartnerList);
            }
            // The scroll buttons appear only when there are more than four helpers.
            if (GameRunningData.m_pIns.helpPartnerDic.Count > 4)
            {
                UIMenuControl.singleton.friendHelpWeaponScrollList.ShowWeaponScrollBtn();
            }
			break;
        case MapUIState.DetailInfo:
            ScrollListManager.instance.HidePackageList(ScrollListManager.instance.helpPartnerList);
            this.isBackBtnEnabled = true;
            UIMenuControl.singleton.DisplayDetailWeaponInfo(this.curSelectFriendWeapon);
            UIMenu_DetailWeaponInfo.singleton.HideWeaponLock();
            break;
		case MapUIState.Confirming:
            this.isBackBtnEnabled = true;

            ScrollListManager.instance.HidePackageList(ScrollListManager.instance.helpPartnerList);
            // The panel is created from the prefab on first use and reused afterwards. If neither
            // reference is set, the panel init and stage entry below still run.
            if (this.Root_Confirming != null)
            {
                Root_Confirming.SetActive(true);
            }
            else if (this.Pre_Confirming != null)
            {
                Root_Confirming = Instantiate(this.Pre_Confirming) as GameObject;
                Root_Confirming.transform.parent = this.obj_Root.transform;
                Root_Confirming.transform.localPosition = new Vector3(0, 0, 0);
            }
            Stage_ConfirmWeapon.singleton.Init_ConfirmingPanel();
            StageEntryLogic.instance.Invoke_EnteryStage(this.menuStageManager.GetCurSubStage().ToString());
            break;
        case MapUIState.Confirm_Inquire:
            this.isBackBtnEnabled = true;
            UIMenuControl.singleton.DisplayDetailWeaponInfo(curInquireWeapon);
            UIMenu_DetailWeaponInfo.singleton.HideWeaponLock();
            break;
		}

        // Recorded after the switch so the next EntryAction call can tell whether the state is
        // being re-entered.
        lastState = UIState;
    }

    /// <summary>
    /// For normal chapters, fills each slot's AP cost, monster level and colour, sets locked or
    /// unlocked looks, hides unused slots and places the progress marker. Event chapters are handed
    /// to the activity controllers.
    /// </summary>
    private void Init_SubStage()
    {
        CurSelectStage();
        
        // DisplayStageState sets curSubStageCounts, which the unlock and hide loops below depend
        // on, so it has to run first.
        this.DisplayStageState();
        if (this.isNormalStage)
        {
            if (GameRunningData.m_pIns.chapterConfig.ContainsKey(currentStage))
            {
                normalStageActivityController.Init(currentStage);
            }
            else
            {
                normalStageActivityController.CloseActivity();
            }
            // Slots whose global stage has no local config keep whatever text they last showed.
            for (int i = 0; i < 6; i++)
            {
                int stage = lastTotalStages + i + 1;
                if (GameRunningData.m_pIns.stage_LocalInfoDic.ContainsKey(stage))
                {
                    PreLoadConfig config = GameRunningData.m_pIns.stage_LocalInfoDic[stage];
                    SubStage_AP[i].Text = MenuStageManager.instance.RealGetStageAP(currentStage, stage).ToString() + "";
                    text_MonsterLevel[i].Text = config.monsterLevel.ToString();
                    monsterColor[i].PlayAnim(config.enemyColor);
                }
            }
            // Chapters up to 3 have three slots (see DisplayStageState), and the slot group uses a
            // different vertical offset for them.
            if (currentStage <= 3)
            {
                obj_substage.transform.localPosition = new Vector3(0, 60f, 0);
            }
            else
            {
                obj_substage.transform.localPosition = new Vector3(0, 130, 0);
            }

            // A chapter below chapterProgress is cleared, so all of its visible slots are
            // unlocked. The break guards against an unlock list shorter than the slot count.
            if (currentStage < this.userInfo.chapterProgress)
            {
                for (int i = 0; i < this.curSubStageCounts; i++)
                {
                    if (i >= SubStage_UnlockObj.Count)
                    {
                        break;
                    }
                    this.SubStage_UnlockObj[i].active = true;
                    this.SubStage_LockedObj[i].active = false;
                }
            }
            else
            {
                // Number of unlocked slots in the current chapter: with stageProgress 15 and 12
                // stages before it, max is 3, so slots 0 to 2 are unlocked and the rest locked.
                // The loops rely on max lying between 0 and curSubStageCounts.
                int max = this.userInfo.stageProgress - this.menuStageManager.GetTotalStage(currentStage, true);
                
                for (int i = 0; i < max; i++)
                {
                    this.SubStage_UnlockObj[i].active = true;
                    this.SubStage_LockedObj[i].active = false;
                }
                for (int i = max; i < this.curSubStageCounts; i++)
                {
                    this.SubStage_UnlockObj[i].active = false;
                    this.SubStage_LockedObj[i].active = true;
                }
            }

            // Slots past the chapter's count are hidden; for chapters up to 3 that is slots 3 to
            // 5.
            for (int i = this.curSubStageCounts; i < this.maxSubStageCounts; i++)
            {
                this.totalSubStages[i].SetActiveRecursively(false);
            }

            // With stageProgress 15 and lastTotalStages 12, index 15 - 12 - 1 = 2 places the
            // marker on the third slot, the last unlocked one. This runs only after the tutorial
            // and in the current, uncleared chapter.
            if (GameRunningData.m_pIns.userInfo.tutorialProgress < 0 && currentStage >= GameRunningData.m_pIns.userInfo.chapterProgress)
            {
                obj_StageProgress.transform.parent = totalSubStages[GameRunningData.m_pIns.userInfo.stageProgress - lastTotalStages - 1].transform;
                obj_StageProgress.transform.localPosition = new Vector3(0,0,0);
            }
            else
            {
                obj_StageProgress.SetActive(false);
            }
		}
		else
		{
            activityStageEventController.InitOneActivitySubstage(currentStage);
            if (GameRunningData.m_pIns.chapterConfig.ContainsKey(currentStage))
            {
                eventStageSmallActivityController.Init(currentStage);
            }
            else
            {
                eventStageSmallActivityController.CloseActivity();
            }
		}
	}

    /// <summary>
    /// Sets the gem tips for the chapter and its sub-stage count. Cleared chapters show neither
    /// tip; otherwise the six-gem tip always shows, and the three-gem tip depends on progress.
    /// </summary>
    private void DisplayStageState()
    {
        if (currentStage < GameRunningData.m_pIns.userInfo.chapterProgress)
        {
            obj_GemTip_Three.SetActive(false);
            Pic_GemTip_Six.SetActive(false);
        }
        else
        {
            Pic_GemTip_Six.SetActive(true);

            int totalCount = MenuStageManager.instance.GetTotalStage(currentStage, true);
            // The three-gem tip hides once progress passes the chapter's first three stages: with
            // 12 stages before the chapter, stageProgress 16 hides it and 15 keeps it.
            if (totalCount + 3 < GameRunningData.m_pIns.userInfo.stageProgress)
            {
                obj_GemTip_Three.SetActive(false);
            }
            else
            {
                obj_GemTip_Three.SetActive(true);
            }
        }
        // Chapters up to 3 have three sub-stages, and at stageProgress 3 the three-gem tip is
        // hidden as well.
        if (currentStage <= 3)
        {
            this.curSubStageCounts = 3;
            if (GameRunningData.m_pIns.userInfo.stageProgress == 3)
            {
                obj_GemTip_Three.SetActive(false);
            }
        }
        else
        {
            this.curSubStageCounts = 6;
        }
    }

    /// <summary>
    /// Writes the chapter number into the title label.
    /// </summary>
    private void CurSelectStage()
    {
        Tittle_CurStage.Text = currentStage.ToString();
    }

    public bool IsNormalStage()
    {
        return isNormalStage;
    }

    public void SetCurNormalStage()
    {
        this.isNormalStage = true;
    }

	/// <summary>
	/// Marks the menu as the scene being left; EnterMapMenu compares lastSceen against "preload"
	/// for its daily prompt.
	/// </summary>
	public void GoToNextScene()
	{
        GameRunningData.m_pIns.lastSceen = "menu";
		GameRunningData.m_pIns.LoadScene(this.NextScene, false);
	}

    void BackToChapter()
    {
        this.StateTranslation(MapUIButton.Back);
    }

    /// <summary>
    /// Enters helper selection directly through EntryAction, skipping StateTranslation, after
    /// hiding the server-loading indicator and advancing the tutorial.
    /// </summary>
    public void GoToFriendHelp()
    {
        ServerLoading.instance.Hidden();
        MenuTutorialLogic.singleton.Tutorial_AtSubstageBtn();
        this.EntryAction(MapUIState.FriendSelect);
    }

    /// <summary>
    /// This setter and the next two change only UIState; no panels are shown or hidden, and
    /// lastState is left alone.
    /// </summary>
    public void GoToLoadingGameScene()
    {
        UIState = MapUIState.LoadingGameScene;
    }

    public void BackToConfirmState()
    {
        this.UIState = MapUIState.Confirming;
    }

    public void BackToSubStage()
    {
        this.UIState = MapUIState.SubStageSelect;
    }

    public MapUIState GetBattleCurState()
    {
        return this.UIState;
    }
	
	/// <summary>
	/// Hides every sub-panel, list and weapon info view. In normal mode the map background is shown
	/// for any state other than the normal chapter map and hidden on that map; in event mode the
	/// background is left as it is on non-normal states.
	/// </summary>
	private void HideUI_All()
	{
		this.Root_StageSub.SetActiveRecursively(false);
		this.Root_FriendSelect.SetActiveRecursively(false);
		if(this.Root_Confirming != null)
			{this.Root_Confirming.SetActive(false);}
		this.Button_Back.SetActiveRecursively(false);
		this.Root_StageSub_Event.SetActiveRecursively(false);
        ScrollListManager.instance.HidePackageList(ScrollListManager.instance.helpPartnerList);
        ScrollListManager.instance.packageList.HideWeaponScrollBtn();
        UIMenuControl.singleton.WeaponInfoPlane.SetActive(false);

        if (this.isNormalStage && UIState != MapUIState.StageSelect_Normal)
        {
            UIMenu_SelectChapter.singleton.DisplayMap_BG();
        }
        else if (UIState == MapUIState.StageSelect_Normal)
        {
            UIMenu_SelectChapter.singleton.HideMap_BG();
        }
        UIMenuControl.singleton.friendHelpWeaponScrollList.HideWeaponScrollBtn();
	}

    /// <summary>
    /// Returns true and opens a sell, strengthen or expand dialog when weapons plus materials reach
    /// the capacity. With capacity 50, 30 weapons and 20 materials block the action; callers stop
    /// when this is true.
    /// </summary>
    public bool HandlePackageUpperLimit()
    {
        int weaponCounts = GameRunningData.m_pIns.package.weapons.Count;
        int materialCounts = GameRunningData.m_pIns.package.materials.Count;
        int upper = GameConstant.GetPackage_UpperLimit(GameRunningData.m_pIns.userInfo.level, GameRunningData.m_pIns.userInfo.bagEnlageTimes);
        if (upper <= (weaponCounts + materialCounts))
        {
            string message = GlobalText.Package_UpperLimit_Count + (weaponCounts + materialCounts) + "\n"
                                + GlobalText.Package_UpperLimit_Capacity + upper + "\n"
                                + GlobalText.Package_UpperLimit_Content;

            DialogManager.instance.Init(GlobalText.Package_UpperLimit_Head, 
                                         message, 
                                         GlobalText.Dialog_Btn_Sell, 
                                         GlobalText.Dialog_Btn_Strength,
                                         GlobalText.ExpandHead,
                                         new DialogConfirmCallback(GoToSell),
                                         new DialogMiddleCallBack(GoToStrength),
                                         new DialogRefuseCallback(GoToExpand));
            return true;
        }
        return false;
    }

    /// <summary>
    /// This callback and the two below back the three dialog buttons of HandlePackageUpperLimit.
    /// </summary>
    private void GoToSell()
    {
        UIMenuControl.singleton.ToEquip_SellPanel();
    }

    private void GoToStrength()
    {
        UIMenuControl.singleton.ToEquip_StrengthPanel();
    }

    private void GoToExpand()
    {
        UIMenuControl.singleton.Invoke_OthersPanel();
    }

    /// <summary>
    /// Resets the notice rotation to the single daily-activity notice, so noticeCount ends at 1 and
    /// the button targets Invoke_ActivityPanel.
    /// </summary>
    private void RepeatPointAnim()
    {
        this.obj_Zombie_Activity.SetActive(true);
        Stage_ActivityEvent.singleton.SetDailyNotice();

        this.obj_NoticeTexture.Clear();
        this.eventString.Clear();
        obj_NoticeTexture.Add(obj_DailyTexture);
        eventString.Add("Invoke_ActivityPanel");
        noticeCount = obj_NoticeTexture.Count;
        obj_DailyTexture.SetActive(true);

        if (obj_DailyTexture.activeSelf)
        {
            noticeBtnChange.methodToInvoke = eventString[0];
        }
    }

    public void Invoke_NormalOrEvent()
    {
        this.PlaySelectAudio();
        this.StateTranslation(MapUIButton.NormalOrEvent);
    }

	/// <summary>
	/// Chapter button on the normal map. It is ignored while a map animation is moving and blocked
	/// when the package is full. int.Parse throws on a non-numeric index.
	/// </summary>
	public void Invoke_StageNormal(string _index)
	{
		if(GameRunningData.m_pIns.isAnimMoving)
		{
			return;
		}
		this.PlaySelectAudio();

        if (this.HandlePackageUpperLimit())
        {
            return;
        }

		this.currentStage = int.Parse(_index);

        GameRunningData.m_pIns.isActivityStage = false;

        // The offset and stage data must be set before StateTranslation, because EntryAction goes
        // on to Init_SubStage, which reads them.
        this.lastTotalStages = this.menuStageManager.GetTotalStage(this.currentStage, true);
        this.menuStageManager.SetStageDataInfo(this.currentStage, true);

        this.StateTranslation(MapUIButton.StageNormal);

        MenuTutorialLogic.singleton.Tutorial_AtChapterBtn();
	}
	
	/// <summary>
	/// The select sound plays even when the press is ignored outside SubStageSelect. Whether the
	/// sub-stage starts is decided by IsEnoughAP.
	/// </summary>
	public void Invoke_StageSub(string _index)
	{
        this.PlaySelectAudio();
        if (this.UIState != MapUIState.SubStageSelect) {return;}

		this.currentStageSub = int.Parse(_index);

        if (!IsUnlockAllStages())
        {
            return;
        }

        if (this.UIState == MapUIState.SubStageSelect)
        {
            this.menuStageManager.IsEnoughAP(true, this.currentStage, this.currentStageSub, this.lastTotalStages);
        }
	}

    /// <summary>
    /// Chapter button on the event map; it follows the same package check and parsing as
    /// Invoke_StageNormal.
    /// </summary>
    public void Invoke_StageEvent(string _index)
    {
        this.PlaySelectAudio();

        if (this.HandlePackageUpperLimit())
        {
            return;
        }

        this.currentStage = int.Parse(_index);

        GameRunningData.m_pIns.isActivityStage = true;

        this.lastTotalStages = this.menuStageManager.GetTotalStage(this.currentStage, false);
        this.menuStageManager.SetStageDataInfo(this.currentStage, false);
        // Forcing the state to StageSelect_Event makes the StageEvent transition below match,
        // whatever state the menu was in.
        this.UIState = MapUIState.StageSelect_Event;
        this.StateTranslation(MapUIButton.StageEvent);
    }

    public void Invoke_StageSubEvent(string _index)
    {
        this.PlaySelectAudio();
        this.currentStageSub = int.Parse(_index);
        // Event sub-stages use an offset of 0 and skip the state check that Invoke_StageSub
        // performs.
        this.menuStageManager.IsEnoughAP(false, this.currentStage, this.currentStageSub, 0);
    }

    public void Invoke_LockBtn()
    {
        SoundController.m_pIns.PlaySoundByName("Locked");
    }

	/// <summary>
	/// The helper index is stored before the cost check, so it stays set even when the check fails.
	/// A key missing from helpPartnerDic makes the dictionary indexer throw.
	/// </summary>
	public void Invoke_SelectFriendWeapon(string _index)
	{
        GameRunningData.m_pIns.curFriendWeaponIndex = _index;
        if (!DoesUseLansquenet(GameRunningData.m_pIns.helpPartnerDic[_index].lansquenetType))
        {
            return;
        }
        ProfileManager.GetSingleton().SavePackageInfo();
		this.StateTranslation(MapUIButton.Friend);
        MenuTutorialLogic.singleton.Tutorial_AtConfirmBtn();
	}

    public void Invoke_Start()
    {
        this.PlaySelectAudio();
        if (this.UIState == MapUIState.Confirming)
        {
            this.StateTranslation(MapUIButton.Start);
        }
        // The refresh counter is reset on every press, even when the state is not Confirming.
        PlayerPrefs.SetInt("RefushFriendCount", 0);
    }

    /// <summary>
    /// Skips the menu flow and loads straight into chapter 1, sub-stage 1.
    /// </summary>
    public void Invoke_Start_Test()
    {
        this.currentStage = 1;
        this.currentStageSub = 1;
        
		GameRunningData.m_pIns.currentSubStage = 1;
        GameRunningData.m_pIns.currentStage = 1;
        GameRunningData.m_pIns.lastSceen = "menu";
		GameRunningData.m_pIns.LoadScene(this.NextScene, false);
    }
	
	public void Invoke_Back()
	{
		SoundController.m_pIns.PlaySoundByName("Back");
		this.StateTranslation(MapUIButton.Back);
	}

    public void LookUpFriendInfo(string _id)
    {
        // Saves the scroll position so that returning to FriendSelect restores it.
        this.friendHelpartnerListOldPos = ScrollListManager.instance.helpPartnerList.transform.localPosition;
        int tutorialProg = GameRunningData.m_pIns.userInfo.tutorialProgress;
        if (tutorialProg > 0)
        {
            if (GameRunningData.m_pIns.userInfo.stageProgress == 3 || GameRunningData.m_pIns.userInfo.stageProgress == 4)
            {
                // During the tutorial at stage progress 3 or 4, the mask is moved off screen while
                // details are shown; EntryAction(FriendSelect) puts it back.
                UIMenu_Tutorial.singleton.SetGeneralMaskPos(new Vector3(0f, -600f, 2f));
            }
        }
        this.curSelectFriendWeapon = WeaponFactory.Instance().CreateWeapon(GameRunningData.m_pIns.helpPartnerDic[_id].weaponId);
        this.EntryAction(MapUIState.DetailInfo);
    }

    /// <summary>
    /// Slots 1 to 3 show the player's equipped weapons, and slot 4 shows the chosen helper's
    /// weapon. Slots 2 and 3 respond only when equipped, where -1 means empty. For example, "2"
    /// reads weapons[currentEquips[1]].
    /// </summary>
    public void Confirm_InquireWeapon(string _index)
    {
        if (this.UIState == MapUIState.LoadingGameScene)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("SelectCard");
        int index = int.Parse(_index);
        Package curPackage = GameRunningData.m_pIns.package;
        if (index == 1 ||
            (index == 2 && GameRunningData.m_pIns.curSecWeaponIndex != -1) ||
            (index == 3 && GameRunningData.m_pIns.curThiWeaponIndex != -1))
        {
            this.curInquireWeapon = curPackage.weapons[(curPackage.currentEquips[index - 1])];
            this.EntryAction(MapUIState.Confirm_Inquire);
        }
        else if (index == 4)
        {
            this.curInquireWeapon = WeaponFactory.Instance().CreateWeapon(GameRunningData.m_pIns.selectFriend.weaponId);
            this.EntryAction(MapUIState.Confirm_Inquire);
        }
    }

    /// <summary>
    /// Handles the normal/event toggle. During an animation the toggle is flipped back and nothing
    /// else happens; otherwise isAnimMoving is set, which also blocks Invoke_StageNormal, and the
    /// maps swap with opposite animations.
    /// </summary>
    private void ChangeActivityStage()
    {
        if (GameRunningData.m_pIns.isAnimMoving == true)
        {
            this.Button_Event.ToggleState();
            return;
        }
        this.PlaySelectAudio();
        GameRunningData.m_pIns.isAnimMoving = true;
        if (this.Button_Event.StateName == "Normal")
        {
            this.anim_ActivityBtn.Play();
            this.Button_Event.renderer.enabled = false;
            this.isNormalStage = true;
            this.Root_Stage.transform.localPosition = new Vector3(0, 475f, 10f);
            this.anim_Stage.Play("anim_UpToDown");
            this.anim_Activity.Play("anim_DownToBottom");
            this.EntryAction(MapUIState.StageSelect_Normal);
        }
        else if (this.Button_Event.StateName == "Event")
        {
            this.anim_ActivityBtn.Stop();
            this.Button_Event.renderer.enabled = true;
            this.isNormalStage = false;
            this.Root_StageEvent.SetActiveRecursively(true);
            this.anim_Stage.Play("anim_DownToBottom");
            this.anim_Activity.Play("anim_UpToDown");
            this.EntryAction(MapUIState.StageSelect_Event);
        }
    }

    /// <summary>
    /// Same switch to the event map as the "Event" branch of ChangeActivityStage, but it flips the
    /// toggle itself and does nothing when the event map is already shown.
    /// </summary>
    public void GoToEventStage()
    {
        if (this.isNormalStage)
        {
            this.anim_ActivityBtn.Stop();
            this.Button_Event.renderer.enabled = true;
            this.Button_Event.ToggleState();
            this.isNormalStage = false;
            this.Root_StageEvent.SetActiveRecursively(true);
            this.anim_Stage.Play("anim_DownToBottom");
            this.anim_Activity.Play("anim_UpToDown");
            this.EntryAction(MapUIState.StageSelect_Event);
        }
    }
    private void Invoke_Notice()
    {
        this.PlaySelectAudio();
    }

    public void PlaySelectAudio()
    {
        SoundController.m_pIns.PlaySoundByName("Select");
    }

    /// <summary>
    /// Its name is the string placed in eventString, so the daily notice button calls it.
    /// </summary>
    private void Invoke_ActivityPanel()
    {
        this.PlaySelectAudio();
        GoToEventStage();
    }

    private void Invoke_Notice_ToLotteryPanel()
    {
        UIMenuControl.singleton.Invoke_LotteryPanel();
    }

    /// <summary>
    /// Confirm callback of RefreshHelpFriendList, which checked the gold first. It rebuilds the
    /// helper list, charges the price, counts the refresh and saves the user info.
    /// </summary>
    public void Invoke_RefreshHelper()
    {

        int count = PlayerPrefs.GetInt("RefushFriendCount", 0);
        LansquenetSystem.CreateLansquenetInfo();
        GameRunningData.m_pIns.userInfo.gold -= GameConstant.refreshFriendCoeffcient();
        UIMenuControl.singleton.RefreshUserInfoData();
        count += 1;
        PlayerPrefs.SetInt("RefushFriendCount", count);
        ProfileManager.GetSingleton().SaveUserInfo();
    }

    /// <summary>
    /// Shows either a not-enough-gold dialog that leads to the coin shop, or a price confirmation
    /// whose confirm runs Invoke_RefreshHelper.
    /// </summary>
    void RefreshHelpFriendList()
    {
        this.PlaySelectAudio();
        int price = GameConstant.refreshFriendCoeffcient();
        if (GameRunningData.m_pIns.userInfo.gold < price)
        {
            DialogManager.instance.Init(GlobalText.Battle_RefreshFriends, 
                                         GlobalText.Battle_RefreshPrice + " " + price + " " + GlobalText.Battle_RefreshNotEnough, 
                                         new DialogConfirmCallback(delegate(){
                                            CoinShopController.instance.ShowShopPanel();
                                         }),
                                         null);
        }
        else
        {
            DialogManager.instance.Init(GlobalText.Battle_RefreshFriends,
                                         GlobalText.Battle_RefreshPrice + price + GlobalText.Battle_RefreshPrice_1, 
                                         new DialogConfirmCallback(Invoke_RefreshHelper),
                                         null);
        }
    }

    /// <summary>
    /// Clears the chosen helper so the confirming panel opens with no helper.
    /// </summary>
    void Invoke_SkipInvite()
    {
        GameRunningData.m_pIns.selectFriend = null;
        GameRunningData.m_pIns.curFriendWeaponIndex = string.Empty;
        this.EntryAction(MapUIState.Confirming);
        MenuTutorialLogic.singleton.Tutorial_AtConfirmBtn();
    }

    /// <summary>
    /// Z of -30 puts the skip button in front of nearby UI; DecreaseSkipPosZ moves it back to 6.
    /// </summary>
    public void IncreaseSkipPosZ()
    {
        this.obj_SkipFriendSelect.transform.localPosition = new Vector3(this.obj_SkipFriendSelect.transform.localPosition.x,
                                                                         this.obj_SkipFriendSelect.transform.localPosition.y, -30);
    }

    public void DecreaseSkipPosZ()
    {
        this.obj_SkipFriendSelect.transform.localPosition = new Vector3(this.obj_SkipFriendSelect.transform.localPosition.x,
                                                                         this.obj_SkipFriendSelect.transform.localPosition.y, 6);
    }

    /// <summary>
    /// Checks affordability only and charges nothing. 3-star and 4-star veterans need coins, and
    /// special troops need gems; any other type passes.
    /// </summary>
    private bool DoesUseLansquenet(LansquenetType _type)
    {
        int coins = GameRunningData.m_pIns.userInfo.gold;
        int gem = GameRunningData.m_pIns.userInfo.gem;
        if ((_type == LansquenetType.Veteran_3Star && coins < GameConstant.Lansquenet_CostCoins_3Star)
            || (_type == LansquenetType.Veteran_4Star && coins < GameConstant.Lansquenet_CostCoins_4Star))
        {
            DialogManager.instance.Init(GlobalText.Reward_TipHead, GlobalText.Equip_WeaponSkill_TipNoEnoughCoins, 
                                        new DialogConfirmCallback(delegate()
                                                {
                                                    CoinShopController.instance.ShowShopPanel();
                                                }), 
                                        null);
            return false;
        }
        else if (_type == LansquenetType.SpecialTroop && gem < GameConstant.Lansquenet_CostGems)
        {
            GameConstant.DirectToBuyGemTips();
            return false;
        }

        return true;
    }

    /// <summary>
    /// Always returns true, so the unlock gate in Invoke_StageSub never blocks.
    /// </summary>
    private bool IsUnlockAllStages()
    {
        return true;
    }

    /// <summary>
    /// Hides the stage tip by deactivating the object that holds its animation.
    /// </summary>
    private void Invoke_RefuseClick()
    {
        this.anim_TipStage.gameObject.SetActive(false);
    }
}
