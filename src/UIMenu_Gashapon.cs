/*
 * Drives the gacha lottery screen as a state machine held in curUIState. Public entry points and
 * button handlers call StateTranslation, which maps the current state plus a UIGashaponButton to a
 * new state. EntryAction then hides every panel, stops the box animations and sets up the target
 * state. Update advances the animation-driven states each frame, either when a SpriteAnimation
 * stops playing or when a timer in tempTimes or tempTime passes a threshold. Each drawn item is
 * read from GashaponManager.singleton.lotteryWeaponsList by index and shown one by one, then all
 * together, with curLotteryCounts as the cursor.
 */
using UnityEngine;
using System.Collections;
using EasyMotion2D;

/// <summary>
/// States of the lottery screen, listed roughly in the order a draw passes through them: door
/// closes, box lands, waits for a tap or shake, opens, screen flashes, then each item pops up
/// before the summary and detail views.
/// </summary>
public enum UIGashaponState
{
    None,
    DefaultPanel,

    Anim_CloseDoor,
    Anim_BoxLanding,
    Prepare_OpenBox,
    Anim_BoxOpening,
    Anim_ScreenWhite,
    Anim_AppearWeapon,
    Popup_WeaponFrame,
    Anim_DisappearWeapon,
    TotalWeaponFrames,
    WeaponDetail,

    Shop_Gem
}

/// <summary>
/// Inputs fed to StateTranslation; each state reacts only to the buttons it checks, and any other
/// button is ignored.
/// </summary>
public enum UIGashaponButton
{
    Back,                   //button_X's Invoke
    ClickScreen,
    DetailInfo,
    DisplayResult,
    ClickBox,
    ShakeScreen,
    Skip
}

/// <summary>
/// Only one instance is expected, because Awake publishes it through the static singleton field
/// that other menus use.
/// </summary>
public class UIMenu_Gashapon : MonoBehaviour
{
    #region Base
    void Awake()
    {
        UIMenu_Gashapon.singleton = this;
    }

    // Use this for initialization
    void Start()
    {
        // Zero means no saved scroll position, so the first summary view opens the list at its
        // default position.
        lotteryListOldPos = Vector3.zero;
        RefreshLotteryCount();
        lastUIState = UIGashaponState.None;
    }
    #endregion

    #region Interface
    public void EnterGashaponMenu()
    {
        // Entering DefaultPanel also calls HideAll, but the call here comes before lastUIState is
        // reset and before the weapon info plane and shield layer are turned off.
        HideAll();
        lastUIState = UIGashaponState.None;

        UIMenuControl.singleton.WeaponInfoPlane.SetActive(false);
        obj_ShieldLayer.active = false;

        root_AfterOpening.SetActive(false);
        // The order matters: the move index and DefaultPanel are set up before curLotteryCounts is
        // reset and the counts are refreshed.
        NewGashapon_Manager.singleton.SettingInitMoveIndex();
        this.EntryAction(UIGashaponState.DefaultPanel);
        curLotteryCounts = 0;

        MenuTutorialLogic.singleton.Tutorial_AtLotteryBtn();
        GashaponManager.singleton.RefushDataDisplay();
        RefreshLotteryCount();
    }

    /// <summary>
    /// Replays an existing lottery result from GameRunningData.m_pIns.lotteryLists. It jumps
    /// straight to Anim_AppearWeapon and skips the door, landing and box-opening animations.
    /// </summary>
    public void EnterDisplayLottery()
    {
        HideAll();
        UIMenuControl.singleton.WeaponInfoPlane.SetActive(false);
        curLotteryCounts = 0;
        obj_ShieldLayer.active = false;
        door.SetActive(true);
        NewGashapon_Manager.singleton.SettingInitMoveIndex();

        GashaponManager.singleton.DesignGashaponList(GameRunningData.m_pIns.lotteryLists);

        // Skip only makes sense when there is more than one item to step through. For example, a
        // single draw keeps the button hidden.
        if (GashaponManager.singleton.lotteryWeaponsList.Count > 1)
        {
            this.skipBtn.SetActive(true);
        }
        else
        {
            this.skipBtn.SetActive(false);
        }

        this.EntryAction(UIGashaponState.Anim_AppearWeapon);
    }

    public void SetLotteryLastState()
    {
        lastUIState = UIGashaponState.None;
    }
    #endregion

    #region Update
    /// <summary>
    /// Each state is checked in sequence within one frame. A transition made by an earlier check
    /// can therefore be seen by a later check in the same frame, although most later checks wait
    /// for a newly started animation to finish.
    /// </summary>
    void Update()
    {
        //Prepare_OpenBox : Shake btn run and play.
        if (curUIState == UIGashaponState.Prepare_OpenBox)
        {
            this.ShakePhoneForOpenBox();
        }
        if (curUIState == UIGashaponState.Anim_CloseDoor && !this.anim_CloseDoor.isPlaying)
        {
            this.EntryAction(UIGashaponState.Anim_BoxLanding);
        }

        if (curUIState == UIGashaponState.Anim_BoxLanding && !this.anim_BoxLanding.isPlaying)
        {
            this.EntryAction(UIGashaponState.Prepare_OpenBox);
        }

        if (curUIState == UIGashaponState.Anim_BoxOpening)
        {
            // tempTimes is set to 0 by StateTranslation just before this state is entered, so the
            // box opens for 1.6 seconds of real time before the white flash.
            tempTimes += Time.deltaTime;
            if (tempTimes >= 1.6f)
            {
                tempTimes = 0;
                this.EntryAction(UIGashaponState.Anim_ScreenWhite);
            }
        }

        if (curUIState == UIGashaponState.Anim_ScreenWhite && !this.anim_ScreenWhite.isPlaying)
        {
            // anim_BoxOpened is started in Anim_ScreenWhite and stopped once the flash ends,
            // before the first item appears.
            anim_BoxOpened.Stop();

            if (GashaponManager.singleton.lotteryWeaponsList.Count > 1)
            {
                this.skipBtn.SetActive(true);
            }
            else
            {
                this.skipBtn.SetActive(false);
            }

            this.EntryAction(UIGashaponState.Anim_AppearWeapon);
        }

        // Once the close-frame animation ends, ChangState_LotteryTen decides whether to show the
        // next item, the summary or the single-item detail.
        if (curUIState == UIGashaponState.Anim_DisappearWeapon && !anim_CloseWeaponFrame.isPlaying)
        {
            this.ChangState_LotteryTen();
        }

        // Runs every frame in this state; DisplayWeaponDetailInfoPanel counts time in tempTime and
        // moves on to Popup_WeaponFrame after about 0.2 seconds.
        if (curUIState == UIGashaponState.Anim_AppearWeapon)
        {
            this.DisplayWeaponDetailInfoPanel();
        }

        //Text Flash
        if (curUIState == UIGashaponState.Prepare_OpenBox)
        {
            // The alpha follows the cosine of the elapsed tempTimes, so the prompt text fades in
            // and out while the state waits. Negative cosine values give a negative alpha.
            this.shakeText_1.SetColor(new Color(255,
                                              255,
                                              255,
                                              Mathf.Cos(0.0174444447804496046448284217298f * this.tempTimes * 200))); //Subject to speed of text_automation
            this.tempTimes += Time.deltaTime;
        }
        if (curUIState == UIGashaponState.Popup_WeaponFrame &&
            this.shakeText_2.gameObject.activeSelf == true)
        {
            this.shakeText_2.SetColor(new Color(255,
                                               255,
                                               255,
                                               Mathf.Cos(0.0174444447804496046448284217298f * this.tempTimes * 200)));
            this.tempTimes += Time.deltaTime;
        }

        // If shakeText_2 has been made inactive during the popup, it is reactivated after 0.2
        // seconds. This uses the same tempTimes counter that the flash above advances.
        if (curUIState == UIGashaponState.Popup_WeaponFrame &&
            this.shakeText_2.gameObject.active == false)
        {
            tempTimes += Time.deltaTime;
            if (tempTimes > 0.2f)
            {
                tempTimes = 0;
                this.shakeText_2.gameObject.SetActive(true);
            }
        }
    }
    #endregion

    #region Main Method
    /// <summary>
    /// Reads the remaining draw counts for both currencies from UIMenuControl and updates the
    /// button labels and the currency totals.
    /// </summary>
    public void RefreshLotteryCount()
    {
        lottery_friendValueTime = UIMenuControl.singleton.GetGashaponCounts(EggWay.FriendValue);
        lottery_GemTime = UIMenuControl.singleton.GetGashaponCounts(EggWay.Gem);

        // Counts of 10 or more are capped in the label as "10+". Any other count, including zero,
        // is shown as the number itself.
        if (lottery_friendValueTime >= 10)
        {
            text_FriendValueBtn.Text = "10+" + GlobalText.Gashapon_TenLottery;
        }
        else if (lottery_friendValueTime >= 1)
        {
            text_FriendValueBtn.Text = lottery_friendValueTime + GlobalText.Gashapon_TenLottery;
        }
        else
        {
            text_FriendValueBtn.Text = lottery_friendValueTime + GlobalText.Gashapon_TenLottery;
        }

        text_CurFriendValue.Text = GameRunningData.m_pIns.userInfo.gold.ToString();
        text_CurGem.Text = GameRunningData.m_pIns.userInfo.gem.ToString();

        UIMenuControl.singleton.UpdateMenuLottery();

        //Lottery Times Info
        text_FriendLotteryTimes.gameObject.SetActive(false);

        text_GemLotteryTimes.gameObject.SetActive(true);

        // Worked cases: 0 or fewer hides the gem badge, 7 shows "7", and 12 shows "10+".
        if (lottery_GemTime <= 0)
        {
            text_GemLotteryTimes.gameObject.SetActive(false);
        }
        else if (lottery_GemTime <= 10)
        {
            text_GemLotteryTimes.Text = lottery_GemTime.ToString();
        }
        else
        {
            text_GemLotteryTimes.Text = "10+";
        }
    }
    #endregion

    #region Internal Method
    /// <summary>
    /// Transition table. Only DefaultPanel, Prepare_OpenBox, Popup_WeaponFrame, TotalWeaponFrames
    /// and WeaponDetail respond to buttons. Input in any other state, such as mid-animation, is
    /// dropped.
    /// </summary>
    void StateTranslation(UIGashaponButton _button)
    {
        if (curUIState == UIGashaponState.DefaultPanel)
        {
            if (_button == UIGashaponButton.Back)
            {
                this.EntryAction(UIGashaponState.Anim_CloseDoor);
            }
        }
        else if (curUIState == UIGashaponState.Prepare_OpenBox)
        {
            if (_button == UIGashaponButton.ClickScreen || _button == UIGashaponButton.ShakeScreen)
            {
                // The shield layer is turned on before the box opens, and it stays on until
                // TotalWeaponFrames or a single-item WeaponDetail turns it off.
                this.obj_ShieldLayer.active = true;
                this.tempTimes = 0;
                this.EntryAction(UIGashaponState.Anim_BoxOpening);
            }
        }

        else if (curUIState == UIGashaponState.Popup_WeaponFrame)
        {
            if (_button == UIGashaponButton.ClickScreen)
            {
                this.tempTimes = 0;
                this.EntryAction(UIGashaponState.Anim_DisappearWeapon);
            }
            if (_button == UIGashaponButton.Skip)
            {
                this.tempTimes = 0;
                this.EntryAction(UIGashaponState.TotalWeaponFrames);
            }
        }

        else if (curUIState == UIGashaponState.TotalWeaponFrames)
        {
            if (_button == UIGashaponButton.Back)
            {
                // Replays of an existing result go back to the stage panel instead of the gacha
                // main panel. During the two tutorial nodes, the bottom buttons shielded in
                // TotalWeaponFrames are restored first.
                if (GameRunningData.m_pIns.isDisplayingLottery)
                {
                    if (IsAtTutorial())
                    {
                        UIMenu_Tutorial.singleton.RestoreBottomBtns();
                    }
                    UIMenuControl.singleton.Invoke_StagePanel();
                }
                else
                {
                    this.EntryAction(UIGashaponState.DefaultPanel);
                }
            }
            if (_button == UIGashaponButton.DetailInfo)
            {
                this.EntryAction(UIGashaponState.WeaponDetail);
            }
        }

        else if (curUIState == UIGashaponState.WeaponDetail)
        {
            if (_button == UIGashaponButton.Back)
            {
                // A result with one item has no summary to return to. It goes back to the main
                // panel, or to the stage panel during a replay; with more items it returns to
                // TotalWeaponFrames.
                if (GashaponManager.singleton.lotteryWeaponsList.Count <= 1 && !GameRunningData.m_pIns.isDisplayingLottery)
                {
                    this.EntryAction(UIGashaponState.DefaultPanel);
                }
                else if (GashaponManager.singleton.lotteryWeaponsList.Count <= 1 && GameRunningData.m_pIns.isDisplayingLottery)
                {
                    UIMenuControl.singleton.Invoke_StagePanel();
                }
                else
                {
                    this.EntryAction(UIGashaponState.TotalWeaponFrames);
                }
            }
        }
    }

    /// <summary>
    /// Every transition starts from a blank screen: HideAll and CloseTotalAnim run first, so each
    /// case only turns on what its state needs. The state fields are updated at the end.
    /// </summary>
    void EntryAction(UIGashaponState _state)
    {
        this.HideAll();
        this.CloseTotalAnim();


        switch (_state)
        {
            case UIGashaponState.DefaultPanel:
                // isClickScreen_1 is cleared here and in OpenDetailInfoPanel. While it is set,
                // Invoke_WeaponPanel returns early.
                isClickScreen_1 = false;
                this.CloseDetailInfoPanel();
                door.SetActive(false);
                skipBtn.SetActive(false);
                root_MainPanel.SetActive(true);
                GashaponManager.singleton.obj_TipDialog.SetActive(false);

                RefreshLotteryCount();

                anim_GemDiscount.wrapMode = WrapMode.Loop;
                anim_GemDiscount.Play();
                NewGashapon_Manager.singleton.Init();
                break;

            case UIGashaponState.Anim_CloseDoor:
                // Clearing isClickedScreen re-enables screen taps in Invoke_WeaponPanel after a
                // previous draw was skipped.
                isClickedScreen = false;
                this.anim_CloseDoor.Play();
                SoundController.m_pIns.PlaySoundByNameSolo("CloseDoor");
                this.obj_ShieldLayer.active = true;
                break;

            case UIGashaponState.Anim_BoxLanding:
                this.door.SetActive(true);
                this.anim_BoxLanding.Play();
                // anim_MeteorShower and anim_BoxBase are not stopped by CloseTotalAnim, so they
                // keep playing through the following states until Anim_ScreenWhite calls
                // CloseSomeAnim.
                this.anim_MeteorShower.Play();
                this.anim_BoxBase.Play();
                break;

            case UIGashaponState.Prepare_OpenBox:
                this.anim_BoxStaticClosed.Play();
                this.anim_MeteorShower.Play();
                this.anim_BoxBase.Play();
                this.root_BeforeOpening.SetActive(true);
                break;

            case UIGashaponState.Anim_BoxOpening:
                this.anim_BoxOpening.Play();
                this.anim_BigBolt.Play();
                this.anim_LeftSmallBolt.Play();
                this.anim_MidSmallBolt.Play();
                this.anim_RightSmallBolt.Play();
                this.anim_BoxBase.Play();
                SoundController.m_pIns.PlaySoundByNameSolo("BoxShake");
                break;

            case UIGashaponState.Anim_ScreenWhite:

                CloseSomeAnim();
                SoundController.m_pIns.PlaySoundByNameSolo("BoxOpen");
                this.anim_BoxOpened.Play();
                this.anim_ScreenWhite.Play();
                break;

            case UIGashaponState.Anim_AppearWeapon:
                // The upper info component is scaled to zero when the item appears.
                UIMenuControl.singleton.WeaponInfoPlane_UpCom.transform.localScale = new Vector3(0, 0, 0);
                SoundController.m_pIns.PlaySoundByNameSolo("ShowCards");
                this.OpenDetailInfoPanel();
                break;

            case UIGashaponState.Popup_WeaponFrame:
                this.root_AfterOpening.SetActive(true);
                // Showing shakeText_2 on entry lets the flash branch in Update animate it during
                // the popup.
                this.shakeText_2.gameObject.SetActive(true);

                break;

            case UIGashaponState.Anim_DisappearWeapon:
                this.CloseDetailInfoPanel();
                this.anim_CloseWeaponFrame.Play();
                this.skipBtn.SetActive(false);
                break;

            case UIGashaponState.TotalWeaponFrames:
                this.CloseDetailInfoPanel();
                door.SetActive(false);
                skipBtn.SetActive(false);
                root_WeaponsDisplay.SetActive(true);
                obj_ShieldLayer.active = false;
                this.anim_Result_Head.Play();

                // The summary list is rebuilt from the gashapon result each time this state is
                // entered.
                ScrollListManager.instance.UpdateLotteryWeaponList(WayToWeaponList.Gashapon);
                ScrollListManager.instance.SettingWayToMaterialList(WayToMaterialList.Material_Lottery);
                // A position saved by Invoke_SelectWeapon or Invoke_CheckMaterial is restored once
                // and then cleared, so returning from a detail view keeps the scroll place.
                if (lotteryListOldPos != Vector3.zero)
                {
                    ScrollListManager.instance.ShowPackageList(ScrollListManager.instance.lotteryList, lotteryListOldPos);
                    lotteryListOldPos = Vector3.zero;
                }
                else
                {
                    ScrollListManager.instance.ShowPackageList(ScrollListManager.instance.lotteryList);
                }

                // Scroll buttons are only shown when the result holds more than 4 items.
                if (GashaponManager.singleton.lotteryWeaponsList.Count > 4)
                {
                    UIMenuControl.singleton.LotteryWeaponScrolllist.ShowWeaponScrollBtn();
                }

                this.MarkupPackageSomeWeapon(GashaponManager.singleton.lotteryWeaponsList.Count);

                if (IsAtTutorial())
                {
                    UIMenu_Tutorial.singleton.ShieldBottomBtns();
                }
                break;

            case UIGashaponState.WeaponDetail:
                // With one item there is no summary list, so the first entry is shown directly and
                // the tutorial's end-of-lottery step runs here.
                if (GashaponManager.singleton.lotteryWeaponsList.Count <= 1)
                {
                    this.CloseDetailInfoPanel();
                    door.SetActive(false);
                    skipBtn.SetActive(false);
                    obj_ShieldLayer.active = false;

                    LotteryItemInfo lotteryWeapon = GashaponManager.singleton.lotteryWeaponsList[0];
                    // For the UniqueOne egg type, this hands off to DefaultPanel and returns. The
                    // nested EntryAction has already set curUIState, so the assignments at the end
                    // are skipped.
                    if (GashaponManager.singleton.GetCurSelectType() == EggType.UniqueOne)
                    {
                        this.EntryAction(UIGashaponState.DefaultPanel);
                        return;
                    }

                    // Type 0 entries are weapons built by WeaponFactory and type 1 entries are
                    // materials read by MaterialReader. Other types show no detail info.
                    if (lotteryWeapon.type == 0)
                    {
                        UIMenuControl.singleton.DisplayDetailWeaponInfo(WeaponFactory.Instance().CreateWeapon(lotteryWeapon.itemId));
                    }
                    else if (lotteryWeapon.type == 1)
                    {
                        UIMenu_DetailWeaponInfo.singleton.DisplayMaterialDeatilInfo(MaterialReader.Instance().GetMaterialById(lotteryWeapon.itemId));
                    }

                    MenuTutorialLogic.singleton.Tutorial_EndLottery();

                    this.MarkupPackageSomeWeapon(1);

                    if (IsAtTutorial())
                    {
                        UIMenu_Tutorial.singleton.ShieldBottomBtns();
                    }
                }
                else
                {
                    // curSelectWeaponNum holds the list index chosen in the summary as a string.
                    // For example, "3" shows the fourth item, and a non-numeric value makes
                    // int.Parse throw.
                    LotteryItemInfo lotteryWeapon = GashaponManager.singleton.lotteryWeaponsList[int.Parse(curSelectWeaponNum)];

                    if (lotteryWeapon.type == 0)
                    {
                        UIMenuControl.singleton.DisplayDetailWeaponInfo(WeaponFactory.Instance().CreateWeapon(lotteryWeapon.itemId));
                    }
                    else if (lotteryWeapon.type == 1)
                    {
                        UIMenu_DetailWeaponInfo.singleton.DisplayMaterialDeatilInfo(MaterialReader.Instance().GetMaterialById(lotteryWeapon.itemId));
                    }
                }
                root_LastSingleWeaponInfo.SetActive(true);
                UIMenu_DetailWeaponInfo.singleton.HideWeaponLock();
                break;
            default:
                break;
        }

        // These assignments run only when no case returned early.
        this.lastUIState = this.curUIState;
        this.curUIState = _state;
    }
    #endregion

    #region AboutWeaponPanel
    //Display With Animation.
    void DisplayWeaponDetailInfoPanel()
    {
        // With tempSpeed at 5, the test tempTime * 5 > 1 passes after just over 0.2 seconds.
        // tempTime is then reset for the next item.
        tempTime += Time.deltaTime;
        if (tempTime * tempSpeed > 1)
        {
            tempTime = 0;
            this.EntryAction(UIGashaponState.Popup_WeaponFrame);
        }
    }

    /// <summary>
    /// Whatever the content of the loop, the method ends by asking UIMenuControl to refresh the
    /// package weapon display. The _count argument is not read.
    /// </summary>
    void MarkupPackageSomeWeapon(int _count)
    {
        foreach (LotteryItemInfo pLottery in GashaponManager.singleton.lotteryWeaponsList)
        {
            if (pLottery.type == 0)
            {
                string weaponNub = pLottery.itemId.Substring(0, 4);
            }
        }
        UIMenuControl.singleton.RefreshPackageWeapons();
    }

    /// <summary>
    /// Shows the item at curLotteryCounts, the one-by-one cursor advanced by ChangState_LotteryTen,
    /// and records its star, id and exp-card flag.
    /// </summary>
    void OpenDetailInfoPanel()
    {
        UIMenuControl.singleton.WeaponInfoPlane.SetActive(true);

        LotteryItemInfo lotteryWeapon = GashaponManager.singleton.lotteryWeaponsList[curLotteryCounts];

        // These defaults are reset for each item, so values from the previous item do not carry
        // over when its type is neither 0 nor 1.
        star = 1;
        isExpCard = false;
        isMaterial = false;
        id = "";

        if (lotteryWeapon.type == 0)
        {
            Weapon weaponData = WeaponFactory.Instance().CreateWeapon(lotteryWeapon.itemId);

            if (GameRunningData.m_pIns.isDisplayingLottery)
            {
                Debug.Log("Display Weapon");
            }
            UIMenuControl.singleton.WeaponInfoPlane.SetActive(true);
            UIMenuControl.singleton.DisplayDetailWeaponInfo(weaponData);
            UIMenuControl.singleton.WeaponInfoPlane_DownCom.SetActive(false);
            UIMenu_DetailWeaponInfo.singleton.HideWeaponLock();
            UIMenuControl.singleton.WeaponInfoPlane_UpCom.transform.localPosition = new Vector3(UIMenuControl.singleton.WeaponInfoPlane_UpCom.transform.localPosition.x, 50, 0);
            isExpCard = weaponData.isExpCard ? true : false;
            id = weaponData.id;
            star = weaponData.star;
        }
        else if (lotteryWeapon.type == 1)
        {
            MaterialBase materialData = MaterialReader.Instance().GetMaterialById(lotteryWeapon.itemId);
            UIMenu_DetailWeaponInfo.singleton.DisplayMaterialDeatilInfo(materialData);
            UIMenuControl.singleton.WeaponInfoPlane_DownCom.SetActive(false);
            UIMenu_DetailWeaponInfo.singleton.HideWeaponLock();
            UIMenuControl.singleton.WeaponInfoPlane_UpCom.transform.localPosition = new Vector3(UIMenuControl.singleton.WeaponInfoPlane_UpCom.transform.localPosition.x, 50, 0);
            star = materialData.star;
            // Materials are flagged as exp cards, so they skip the new-weapon coroutine below and
            // show root_AfterOpening at once.
            isExpCard = true;
            isMaterial = false;
        }
        isClickScreen_1 = false;
        if (!isExpCard)
        {
            // The coroutine is started by name so that CloseDetailInfoPanel and the skip handler
            // can stop it by the same name.
            StartCoroutine("PlayNewWeaponAnim");
        }
        else
        {
            this.root_AfterOpening.SetActive(true);
        }
    }

    IEnumerator PlayNewWeaponAnim()
    {
        // The wait length is taken from the end time of the "New Weapon Chinese" state on
        // anim_NewWeapon.
        yield return new WaitForSeconds(this.anim_NewWeapon.animationStates["New Weapon Chinese"].endTime);
    }

    /// <summary>
    /// Stops the new-weapon and star effects, hides the info plane, and resets the upper component
    /// position that OpenDetailInfoPanel moved to y = 50.
    /// </summary>
    void CloseDetailInfoPanel()
    {
        StopCoroutine("PlayNewWeaponAnim");
        this.anim_NewWeapon.Stop();
        this.anim_StarWeapon.Stop();
        UIMenuControl.singleton.WeaponInfoPlane.SetActive(false);
        UIMenuControl.singleton.WeaponInfoPlane_UpCom.transform.localPosition = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Decides where to go after an item's frame closes. For a list of 10: the count goes 0 to 1,
    /// leaving 9, so skip stays visible. At count 9 only 1 remains and skip is hidden. At count 10
    /// the count resets to 0 and the summary opens.
    /// </summary>
    void ChangState_LotteryTen()
    {
        int lastCounts = GashaponManager.singleton.lotteryWeaponsList.Count;
        if (lastCounts <= 1)
        {
            this.EntryAction(UIGashaponState.WeaponDetail);
            skipBtn.SetActive(false);
        }
        else
        {
            this.curLotteryCounts += 1;
            int nextCounts = lastCounts - curLotteryCounts;
            if (nextCounts > 1)
            {
                this.skipBtn.SetActive(true);
            }
            else
            {
                this.skipBtn.SetActive(false);
            }

            if (curLotteryCounts >= lastCounts)
            {
                curLotteryCounts = 0;
                this.EntryAction(UIGashaponState.TotalWeaponFrames);
            }
            else
            {
                this.EntryAction(UIGashaponState.Anim_AppearWeapon);
            }
        }
    }
    #endregion

    /// <summary>
    /// True only at the evolution or upgrade-skill beginning teach nodes, where the lottery screen
    /// shields and restores the tutorial's bottom buttons.
    /// </summary>
    bool IsAtTutorial()
    {
        int tutorialProgress = GameRunningData.m_pIns.userInfo.tutorialProgress;
        if (tutorialProgress == GameConstant.Tutorial_Evolution_BeginningTeachNode ||
            tutorialProgress == GameConstant.Tutorial_UpgradeSkill_BeginningTeachNode)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Stops every box and frame animation except anim_BoxBase and anim_MeteorShower, which
    /// CloseSomeAnim stops separately.
    /// </summary>
    public void CloseTotalAnim()
    {
        this.anim_CloseDoor.Stop();
        this.anim_BoxClosed.Stop();
        this.anim_BoxOpened.Stop();
        this.anim_BoxLanding.Stop();
        this.anim_BoxStaticClosed.Stop();
        this.anim_BoxOpening.Stop();
        this.anim_BigBolt.Stop();
        this.anim_LeftSmallBolt.Stop();
        this.anim_MidSmallBolt.Stop();
        this.anim_RightSmallBolt.Stop();
        this.anim_ScreenWhite.Stop();
        this.anim_CloseWeaponFrame.Stop();
    }

    public void CloseSomeAnim()
    {
        this.anim_BoxBase.Stop();
        this.anim_MeteorShower.Stop();
    }

    /// <summary>
    /// root_AfterOpening is not hidden here; it is switched by the popup, tap and skip handlers
    /// instead.
    /// </summary>
    void HideAll()
    {
        this.root_MainPanel.SetActive(false);
        this.root_BeforeOpening.SetActive(false);
        this.root_WeaponsDisplay.SetActive(false);
        this.root_LastSingleWeaponInfo.SetActive(false);
        ScrollListManager.instance.HidePackageList(ScrollListManager.instance.lotteryList);
        UIMenuControl.singleton.LotteryWeaponScrolllist.HideWeaponScrollBtn();
    }

    /// <summary>
    /// The tutorial equip runs before SaveUserInfo so that any tutorialProgress change is saved.
    /// The door animation then starts the chain that Update drives to Prepare_OpenBox.
    /// </summary>
    public void StartGasahpon()
    {
        AutomaticalEquipedTutorialWeapon();
        ProfileManager.GetSingleton().SaveUserInfo();
        StatisticsDialyAwardData.DailyInfo_Gashapon(eggType, GashaponManager.singleton.curGashaponTime);
        this.EntryAction(UIGashaponState.Anim_CloseDoor);
    }

    /// <summary>
    /// You Got Weapon Automatically is set to stage 2 (-1).
    /// </summary>
    public void AutomaticalEquipedTutorialWeapon()
    {
        // Only at progress -10000 is progress moved to -1 and the newest package slot equipped.
        if (GameRunningData.m_pIns.userInfo.tutorialProgress == -10000)
        {
            GameRunningData.m_pIns.userInfo.tutorialProgress = -1;
            // Any exception from the equip or save is swallowed. The progress change above stays
            // in place either way.
            try
            {
                GameRunningData.m_pIns.package.currentEquips[0] = GameRunningData.m_pIns.package.MaxIndex;
                GameRunningData.m_pIns.curPriWeaponIndex = GameRunningData.m_pIns.package.MaxIndex;
                ProfileManager.GetSingleton().SavePackageInfo();
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Switches the tip dialog between a single OK button and the confirm/cancel pair;
    /// HideLotteryTipBtn_OK does the reverse.
    /// </summary>
    public void DisplayLotteryTipBtn_OK()
    {
        button_OKLottery.SetActive(true);
        button_ConfirmLottery.SetActive(false);
        button_CancelLottery.SetActive(false);
    }

    public void HideLotteryTipBtn_OK()
    {
        button_OKLottery.SetActive(false);
        button_ConfirmLottery.SetActive(true);
        button_CancelLottery.SetActive(true);
    }

    private void Invoke_Back()
    {
        StateTranslation(UIGashaponButton.Back);
    }

    private void Invoke_SelectGashaponWay(string _type)
    {
        SoundController.m_pIns.PlaySoundByName("Select");
        // The button passes the egg type as its integer value in text form. It is parsed and cast
        // to EggType before the prompt dialog opens.
        eggType = (EggType)(int.Parse(_type));
        curLotteryCounts = 0;
        GashaponManager.singleton.GashaponPromptDialog(eggType);
    }

    void Invoke_StartClickBox()
    {
        StateTranslation(UIGashaponButton.ClickScreen);
    }

    private void Invoke_WeaponPanel()//ColliderBtn ClickScreen
    {
        // After a skip, isClickedScreen blocks further taps until the next draw re-enters
        // Anim_CloseDoor.
        if (isClickedScreen == true)
        {
            return;
        }
        if (isClickScreen_1 == true)
        {
            isClickScreen_1 = true;
            return;
        }

        SoundController.m_pIns.PlaySoundByName("SelectCard");

        root_AfterOpening.SetActive(false);
        StateTranslation(UIGashaponButton.ClickScreen);
    }

    private void Invoke_SkipWeaponDisplay()
    {
        // Setting isClickedScreen first stops stray screen taps from also moving the popup on,
        // since a skip jumps straight to the summary.
        isClickedScreen = true;

        SoundController.m_pIns.PlaySoundByName("Select");
        curLotteryCounts = 0;
        CloseDetailInfoPanel();
        StopCoroutine("PlayNewWeaponAnim");
        root_AfterOpening.SetActive(false);
        StateTranslation(UIGashaponButton.Skip);
    }

    public void Invoke_SelectWeapon(int _index)
    {
        // The current scroll position is saved before leaving the summary, and TotalWeaponFrames
        // restores it on the way back.
        this.lotteryListOldPos = ScrollListManager.instance.lotteryList.transform.localPosition;
        curSelectWeaponNum = _index.ToString();
        StateTranslation(UIGashaponButton.DetailInfo);
    }

    public void Invoke_CheckMaterial(string _index)
    {
        this.lotteryListOldPos = ScrollListManager.instance.lotteryList.transform.localPosition;
        curSelectWeaponNum = _index;
        StateTranslation(UIGashaponButton.DetailInfo);
    }

    void Invoke_BackToTotalWeapons()
    {
        SoundController.m_pIns.PlaySoundByName("Back");
        StateTranslation(UIGashaponButton.Back);
    }

    /// <summary>
    /// Only on Android: every 0.5 seconds the accelerometer reading is compared with a baseline
    /// taken on the first frame. A change of 0.5 or more on any axis counts as a shake, and the
    /// baseline is retaken on the next frame after that.
    /// </summary>
    void ShakePhoneForOpenBox()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (isFirstMove == false)
            {
                isFirstMove = true;
                olddir = Input.acceleration;
            }

            tempTimeShake += Time.deltaTime;

            if (tempTimeShake >= 0.5f)
            {
                tempTimeShake = 0;
                newdir = Input.acceleration;
                if (Mathf.Abs(newdir.x - olddir.x) >= 0.5f ||
                Mathf.Abs(newdir.y - olddir.y) >= 0.5f ||
                Mathf.Abs(newdir.z - olddir.z) >= 0.5f)
                {
                    isFirstMove = false;
                    StateTranslation(UIGashaponButton.ShakeScreen);
                }
            }
        }
    }

    #region Public Inner Paramaters
    public static UIMenu_Gashapon singleton;
    public bool isServerLoading;

    public GameObject root_MainPanel;
    public GameObject root_BeforeOpening;
    public GameObject root_AfterOpening;
    public GameObject root_WeaponsDisplay;
    public GameObject root_LastSingleWeaponInfo;
    public GameObject door;
    public GameObject skipBtn;
    public PackedSprite shakeText_1;
    public PackedSprite shakeText_2;
    public GameObject screenBtn;
    public GameObject obj_ShieldLayer;

    public SpriteAnimation anim_CloseDoor;
    public SpriteAnimation anim_BoxOpened;
    public SpriteAnimation anim_BoxClosed;
    public SpriteAnimation anim_BoxLanding;
    public SpriteAnimation anim_BoxStaticClosed;
    public SpriteAnimation anim_BoxOpening;
    public SpriteAnimation anim_BoxBase;
    public SpriteAnimation anim_BigBolt;
    public SpriteAnimation anim_LeftSmallBolt;
    public SpriteAnimation anim_RightSmallBolt;
    public SpriteAnimation anim_MidSmallBolt;
    public SpriteAnimation anim_MeteorShower;
    public SpriteAnimation anim_ScreenWhite;
    public SpriteAnimation anim_CloseWeaponFrame;
    public SpriteAnimation anim_OpenWeaponFrame;
    public SpriteAnimation anim_NewWeapon;
    public SpriteAnimation anim_StarWeapon;

    public Animation anim_MainPanel_Head;
    public Animation anim_MainPanel_Gem;
    public Animation anim_MainPanel_Friend;
    public Animation anim_Result_Head;
    public Animation anim_Result_Main;

    public Animation anim_GemDiscount;

    public SpriteText text_FriendValueBtn;
    public SpriteText text_CurFriendValue;
    public SpriteText text_CurGem;
    public SpriteText text_FriendLotteryTimes;
    public SpriteText text_GemLotteryTimes;
    public string tempString;

    public GameObject button_GemGashapon;
    public GameObject button_FriendValueGashapon;
    public GameObject button_ConfirmLottery;
    public GameObject button_OKLottery;
    public GameObject button_CancelLottery;
    #endregion

    #region Public Properties
    /// <summary>
    /// Written only by EntryAction. Update and StateTranslation both branch on this value.
    /// </summary>
    public UIGashaponState curUIState;
    private UIGashaponState lastUIState;
    #endregion

    private float tempActivityInteral = 5f;
    private float tempActivityTIme;
    /// <summary>
    /// One timer shared by the box-opening wait, the text flash and the popup delay. Each user
    /// resets it before relying on it.
    /// </summary>
    private float tempTimes;

    #region Internal Properties

    UIGashaponButton curUIButton;

    private int star = 1;
    private string id = string.Empty;
    private string starName = string.Empty;
    bool isEnoughLottery;
    #endregion

    #region Internal Param
    EggType eggType;
    string curSelectWeaponNum;
    int turnNumber;
    int lottery_friendValueTime;
    int lottery_GemTime;

    /// <summary>
    /// Index of the item being shown one by one. It is reset to 0 on entering the menu, on choosing
    /// an egg type, on skipping and after the last item.
    /// </summary>
    int curLotteryCounts;

    bool isClickedScreen;

    /// <summary>
    /// Separate timer used only by DisplayWeaponDetailInfoPanel. With tempSpeed it sets how long
    /// each item takes to pop up.
    /// </summary>
    float tempTime;
    float tempSpeed = 5.0f;
    bool isExpCard;
    bool isMaterial;
    bool isClickScreen_1;

    bool isFirstMove;
    /// <summary>
    /// Accelerometer baseline and latest sample for the shake check. isFirstMove marks whether the
    /// baseline has been taken.
    /// </summary>
    Vector3 olddir = Vector3.zero;
    Vector3 newdir = Vector3.zero;
    float tempTimeShake;

    /// <summary>
    /// Scroll position saved when a summary entry is opened. Vector3.zero means nothing is saved.
    /// </summary>
    Vector3 lotteryListOldPos;
    #endregion
}
