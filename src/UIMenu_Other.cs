/*
 * Runs the settings menu, whose main panel it shares with the social menu. One state field picks
 * which of four root panels is visible: main, music, account binding or capacity expansion. Button
 * handlers lead into EntryAction, which hides every root through HideAll, shows the root for the
 * new state, fills its sliders or texts from GameRunningData and records the state in lastUIState.
 * Volume buttons write slider values back through UpdateSoundVolum. The password and expansion
 * handlers send requests through C2SManager and change local data only in the success callbacks.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class UIMenu_Other : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake so other scripts can reach this menu without holding a reference.
    /// </summary>
    public static UIMenu_Other singleton;

    public GameObject Root_DefaultPanel;
    public GameObject Root_Music;
    public GameObject Root_AccountBinding;
    public GameObject Root_Expand;
    public GameObject obj_BackBtn;

    public UISlider slider_MusicVolum;
    public UISlider slider_AudioVolum;

    public SpriteText old_Pwd;
    public SpriteText new_Pwd;

    public Animation anim_Other, anim_TitleHead, anim_Music_Main, anim_Music_Head;
    public Animation anim_Binding_Main, anim_Binding_Head;

    //Expand
    public UIButton expandBtn;
    public SpriteText expand_Line1, expand_Line2, expand_Line3;

    /// <summary>
    /// The state shown before the current EntryAction. It is only compared against Main to decide
    /// whether the main panel's intro animations replay, and None forces a replay.
    /// </summary>
    UIMenu_OtherState lastUIState;
    public UIMenu_OtherState curUIState;
    UIMenu_OtherButton curUIButton;

    void Awake()
    {
        singleton = this;
    }

    void Start()
    {
        lastUIState = UIMenu_OtherState.None;
    }

	/// <summary>
	/// EntryAction records Main in lastUIState, so resetting it to None afterwards makes the next
	/// return to Main play the intro animations again.
	/// </summary>
	public void EnterOtherMenu(){
        EntryAction(UIMenu_OtherState.Main);
        lastUIState = UIMenu_OtherState.None;
        UIMenu_Social.singleton.EnterSocialMenu();
	}

	/// <summary>
	/// Lets outside code make the next EntryAction(Main) replay the intro animations.
	/// </summary>
	public void SetOtherLastState(){
        lastUIState = UIMenu_OtherState.None;
	}

    /// <summary>
    /// Only Back is mapped, and every subpanel returns straight to Main. Any other button value
    /// leaves the state unchanged.
    /// </summary>
    void StateTranslation(UIMenu_OtherButton _button)
    {
        if (_button == UIMenu_OtherButton.Btn_Back)
        {
            EntryAction (UIMenu_OtherState.Main);
        }
    }

    /// <summary>
    /// HideAll runs first, so only the new state's root stays active; it also turns the back button
    /// on, which the Main case turns off again. lastUIState is written only at the end, so the Main
    /// case still compares against the previous state.
    /// </summary>
    void EntryAction(UIMenu_OtherState _state)
    {
        curUIState = _state;
        HideAll();
        switch (_state)
        {
            case UIMenu_OtherState.Main:
                obj_BackBtn.active = false;
                Root_DefaultPanel.SetActive(true);
                if (lastUIState != UIMenu_OtherState.Main)
                {
                    anim_Other.Play();
                    anim_TitleHead.Play();
                }
                break;
            case UIMenu_OtherState.Music:
                Root_Music.SetActive(true);
                anim_Music_Main.Play();
                anim_Music_Head.Play();

                // The sliders start from the stored volumes each time the panel opens, so they
                // match what UpdateSoundVolum last saved.
                slider_MusicVolum.defaultValue = GameRunningData.m_pIns.volume_Music;
                slider_AudioVolum.defaultValue = GameRunningData.m_pIns.volum_Audio;
                break;
            case UIMenu_OtherState.Binding:
                Root_AccountBinding.SetActive(true);
                anim_Binding_Main.Play();
                anim_Binding_Head.Play();
                break;
            case UIMenu_OtherState.PackageExpand:
                Root_Expand.SetActive(true);
                // The price shown is for the next expansion, hence times + 1. The button is bound
                // by method name with argument 0, which Invoke_SureToExpandCapacity reads as the
                // bag branch.
                int curPackageExpandTimes = GameRunningData.m_pIns.userInfo.bagEnlageTimes;
                int espendBagGems = GameConstant.PackageFriendExpandFormula(curPackageExpandTimes + 1);
                expandBtn.methodWithParam = "Invoke_SureToExpandCapacity(0)";
                if (curPackageExpandTimes * GameConstant.OnceExpandCount >= GameConstant.BagEnlage_TotalPos)
                {
                    expand_Line1.Text = GlobalText.Expand_MaxPackage;
                }
                else
                {
                    expand_Line1.Text = GlobalText.ExpandPackage_Line1.Replace("x",espendBagGems.ToString());
                }
                expand_Line2.Text = GlobalText.ExpandPackage_Line2.Replace("x",(curPackageExpandTimes* GameConstant.OnceExpandCount).ToString());
                expand_Line3.Text = GlobalText.ExpandPackage_Line3.Replace("x",GameConstant.BagEnlage_TotalPos.ToString());
                break;
            case UIMenu_OtherState.FriendExpand:
                Root_Expand.SetActive(true);
                // Same layout as the bag case but with the friend counter and friend total.
                // Argument 1 selects the friend branch on confirm.
                int curFriendExpandTimes = GameRunningData.m_pIns.userInfo.friendEnlageTimes;
                int espendFriendGems = GameConstant.PackageFriendExpandFormula(curFriendExpandTimes+1);
                if (curFriendExpandTimes * GameConstant.OnceExpandCount >= GameConstant.FriendEnlage_TotalPeople)
                {
                    expand_Line1.Text = GlobalText.Eapand_MaxFriend;
                }
                else
                {
                    expand_Line1.Text = GlobalText.ExpandFriend_Line1.Replace("x", espendFriendGems.ToString());
                }
                expandBtn.methodWithParam = "Invoke_SureToExpandCapacity(1)";
                expand_Line2.Text = GlobalText.ExpandFriend_Line2.Replace("x", (curFriendExpandTimes * GameConstant.OnceExpandCount).ToString());
                expand_Line3.Text = GlobalText.ExpandFriend_Line3.Replace("x", GameConstant.FriendEnlage_TotalPeople.ToString());
                break;
        }
        lastUIState = curUIState;
    }

    /// <summary>
    /// Copies the slider values into the running game data (and the profile, which GameRunningData
    /// reads them from at the next start), then pushes them to the audio manager. The sliders are
    /// the source of the values.
    /// </summary>
    void UpdateSoundVolum()
    {
        GameRunningData.m_pIns.volume_Music = slider_MusicVolum.Value;
        GameRunningData.m_pIns.volum_Audio = slider_AudioVolum.Value;
        ProfileManager.GetSingleton().SetFloat("volume_Music", GameRunningData.m_pIns.volume_Music);
        ProfileManager.GetSingleton().SetFloat("volum_Audio", GameRunningData.m_pIns.volum_Audio);
        AudioManager.m_pIns.UpdateMusicVolume(GameRunningData.m_pIns.volume_Music);
        AudioManager.m_pIns.soundVolume = GameRunningData.m_pIns.volum_Audio;
    }

    /// <summary>
    /// Deactivates all four roots and shows the back button. Each EntryAction case then re-enables
    /// only what its state needs.
    /// </summary>
    void HideAll()
    {
        Root_DefaultPanel.SetActive(false);
        Root_Music.SetActive(false);
        Root_AccountBinding.SetActive(false);
        Root_Expand.SetActive(false);
        obj_BackBtn.active = true;
    }

	#region User Interaction
	void Invoke_Music(){
        PlaySelectAudio();
        EntryAction(UIMenu_OtherState.Music);
	}

	void Invoke_AccountChange()
    {
        PlaySelectAudio();
	}

	/// <summary>
	/// Shows the password stored under the Password key as the current one before opening the
	/// binding panel. ChangePwdSuccess later updates both that key and this field.
	/// </summary>
	void Invok_AccountBinding()
    {
        PlaySelectAudio();
        old_Pwd.Text = PlayerPrefs.GetString("Password", string.Empty);
		EntryAction(UIMenu_OtherState.Binding);
	}

	void Invoke_Notice(){
        PlaySelectAudio();
	}

	/// <summary>
	/// Back always lands on Main through StateTranslation.
	/// </summary>
	void Invoke_Back(){
        SoundController.m_pIns.PlaySoundByName("Back");
        StateTranslation(UIMenu_OtherButton.Btn_Back);
	}

    /// <summary>
    /// The value moves in steps of 0.1 and is clamped after the step, so 0.95 + 0.1 = 1.05 becomes
    /// 1.0. The result is saved and applied immediately through UpdateSoundVolum.
    /// </summary>
    void Invoke_Music_Add()
    {
        SoundController.m_pIns.PlaySoundByName("TextType");
        slider_MusicVolum.Value += 0.1f;
        if (slider_MusicVolum.Value >= 1.0f)
        {
            slider_MusicVolum.Value = 1.0f;
        }
        UpdateSoundVolum();
    }

    /// <summary>
    /// Same step downward, clamped at zero: 0.05 − 0.1 becomes 0.0.
    /// </summary>
    void Invoke_Music_Reduce()
    {
        SoundController.m_pIns.PlaySoundByName("TextType");
        slider_MusicVolum.Value -= 0.1f;
        if (slider_MusicVolum.Value <= 0.0f)
        {
            slider_MusicVolum.Value = 0.0f;
        }
        UpdateSoundVolum();
    }

    /// <summary>
    /// The sound-effect slider uses the same 0.1 step and clamping as the music slider.
    /// </summary>
    void Invoke_Audio_Add()
    {
        SoundController.m_pIns.PlaySoundByName("TextType");
        slider_AudioVolum.Value += 0.1f;
        if (slider_AudioVolum.Value >= 1.0f)
        {
            slider_AudioVolum.Value = 1.0f;
        }
        UpdateSoundVolum();
    }

    void Invoke_Audio_Reduce()
    {
        SoundController.m_pIns.PlaySoundByName("TextType");
        slider_AudioVolum.Value -= 0.1f;
        if (slider_AudioVolum.Value <= 0.0f)
        {
            slider_AudioVolum.Value = 0.0f;
        }
        UpdateSoundVolum();
    }

    /// <summary>
    /// Used when a slider value changes without the step buttons. They save and apply whatever the
    /// sliders hold, with no step or clamp.
    /// </summary>
    void Invoke_MusicVolum()
    {
        UpdateSoundVolum();
    }

    void Invoke_AudioVolum()
    {
        UpdateSoundVolum();
    }

    /// <summary>
    /// Empty input returns silently without a dialog. Otherwise the text must pass the character
    /// check and then the length check before the request is sent. The outcome arrives in
    /// ChangePwdSuccess or ChangePwdFailed.
    /// </summary>
    void Invoke_ChangePwd()
    {
        PlaySelectAudio();
        string confirmPwd = new_Pwd.Text;
        if(string.Empty.Equals(confirmPwd)) {
            return;
        }
        // \W matches any character that is not a letter, digit or underscore, so "abc-123" is
        // rejected while "abc_123" passes.
        Regex reg = new Regex(@"\W");
        if(reg.IsMatch(confirmPwd)) {
			DialogManager.instance.Init(GlobalText.Dialog_Social_NotExistAccount,GlobalText.User_ChangeName_SpecialChar,null);
			return;
		}
		// The length bounds are inclusive: "abc12" (5) fails, "abc123" (6) and a 12-character
		// password pass.
		if(confirmPwd.Length < 6 || confirmPwd.Length > 12) {
			DialogManager.instance.Init(GlobalText.Dialog_Social_NotExistAccount,GlobalText.ModifyPwd_Length,null);
            
			return;
		}

        C2SManager.m_pIns.ModifyPassWord(confirmPwd,new EventResult(ChangePwdSuccess),new EventResult(ChangePwdFailed));
    }

    /// <summary>
    /// Reads new_Pwd.Text when the callback fires. It stores that text under the key
    /// Invok_AccountBinding reads and mirrors it into the old-password field.
    /// </summary>
    void ChangePwdSuccess(params string[] strs)
    {
        ServerLoading.instance.Hidden ();
        PlayerPrefs.SetString("Password", new_Pwd.Text);
        old_Pwd.Text = new_Pwd.Text;
        DialogManager.instance.Init(GlobalText.Dialog_Other_ChangePasswordSuccess, GlobalText.Modify_Password_Success, null);
    }

    /// <summary>
    /// Only hides the loading indicator and reports the failure. The stored password and both
    /// fields keep their values.
    /// </summary>
    void ChangePwdFailed(params string[] strs)
    {
        ServerLoading.instance.Hidden();
        DialogManager.instance.Init(GlobalText.Dialog_Other_ChangePasswordFail, GlobalText.Modify_Password_Failed, null);
    }

    public void PlaySelectAudio()
    {
        SoundController.m_pIns.PlaySoundByName("Select");
    }

    //Expand
    void Invoke_ExpandPackage()
    {
        PlaySelectAudio();
        EntryAction(UIMenu_OtherState.PackageExpand);
    }

    void Invoke_ExpandFriend()
    {
        PlaySelectAudio();
        EntryAction(UIMenu_OtherState.FriendExpand);
    }

    /// <summary>
    /// _type is "0" for the bag and "1" for the friend list, matching the argument bound in
    /// EntryAction. These map to enlargeType "1" and "2" for the request. For any other value the
    /// cost stays 0 and enlargeType stays empty.
    /// </summary>
    void Invoke_SureToExpandCapacity(string _type)
    {
        SoundController.m_pIns.PlaySoundByName("Select");
        int costGems = 0;
        string enlargeType = string.Empty;
        int enLargeTimes = 0;
        if (_type.Equals("0"))
        {
            int curBagTimes = GameRunningData.m_pIns.userInfo.bagEnlageTimes;
            // At the maximum count the panel returns to Main and no request is sent.
            if (curBagTimes >= GameConstant.BagEnlageMaxCounts)
            {
                EntryAction(UIMenu_OtherState.Main);
                return;
            }
            enlargeType = "1";
            costGems = GameConstant.PackageFriendExpandFormula(curBagTimes+1);
            enLargeTimes = curBagTimes + 1;
        }
        else if (_type.Equals("1"))
        {
            int curFriendTimes = GameRunningData.m_pIns.userInfo.friendEnlageTimes;
            if (curFriendTimes >= GameConstant.FriendEnlageMaxCounts)
            {
                EntryAction(UIMenu_OtherState.Main);
                return;
            }
            enlargeType = "2";
            costGems = GameConstant.PackageFriendExpandFormula(curFriendTimes+1);
            enLargeTimes = curFriendTimes+1;
        }

        // Gems are checked locally before any request. For example, a cost of 50 with 30 gems
        // opens the buy-gems tip for the missing 20 and stops.
        if (costGems > GameRunningData.m_pIns.userInfo.gem)
        {
            GameConstant.DirectToBuyGemTips(costGems - GameRunningData.m_pIns.userInfo.gem);
            return;
        }

        // Gems and the expansion counter change only on success. The panel is then re-entered so
        // its texts show the next price, the shared user display is refreshed and user info is
        // saved. Failure only hides the loading indicator.
        C2SManager.m_pIns.EnlargeBag(enlargeType, new EventResult((strs) => {
            GameRunningData.m_pIns.userInfo.gem -= costGems;
            SoundController.m_pIns.PlaySoundByNameSolo("GainGems");
            if (_type.Equals("0"))
            {
                GameRunningData.m_pIns.userInfo.bagEnlageTimes++;
                EntryAction(UIMenu_OtherState.PackageExpand);
            }else if (_type.Equals("1"))
            {
                GameRunningData.m_pIns.userInfo.friendEnlageTimes++;
                EntryAction(UIMenu_OtherState.FriendExpand);
            }
            UIMenuControl.singleton.RefreshUserInfoData();
            ProfileManager.GetSingleton().SaveUserInfo();
        }), new EventResult((strs) => {
            ServerLoading.instance.Hidden();
        }));

    }

    /// <summary>
    /// Leaves the expand panel without sending any request.
    /// </summary>
    void Invoke_CancelExpand()
    {
        SoundController.m_pIns.PlaySoundByName("Back");
        EntryAction(UIMenu_OtherState.Main);
    }
    #endregion

    #region Callback
    static EventResult jp;
	#endregion
}
