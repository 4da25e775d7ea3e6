/*
 * Fills one reward row from a RewardSchedule and forwards a claim to RewardController. InitTheItem
 * must run first: it stores the schedule that Invoke_GetReward later reads, sets the icon and
 * amount, and shows either the claim button or the progress text. It also binds the button to
 * Invoke_GetReward with 1 for daily rewards and 2 for the other categories.
 */
using UnityEngine;


/// <summary>
/// ICON类型 + 名称 + 按钮 + 描述 + 奖励进度
/// </summary>
public class RewardItem : MonoBehaviour
{
    public SpriteText text_Name;
    public SpriteText text_TaskDescript;

    public GameObject obj_Progress;
    public SpriteText progress_com;
    public SpriteText progress_require;
    public UIButton btn_Item;

    public SpriteText title_Coin;
    public SpriteText title_Gem;
    public GameObject awardTypeParent;
    public GameObject pre_Gem;
    public GameObject pre_Coin;

    private RewardSchedule rewardSchedule;


    public void InitTheItem(RewardSchedule _schedule)
    {
        rewardSchedule = _schedule;
        SetItemAwardType(_schedule);
        SetItemDetailInfo(_schedule);
        SetTriggerEvent(_schedule.reward.bigAwardType);
    }

    /// <summary>
    /// Both amount labels are hidden by zero scale, and only GEM and COIN rewards get an icon and a
    /// visible label. These cases expect key "4" or "2" in rewardMap; a missing key throws
    /// KeyNotFoundException.
    /// </summary>
    void SetItemAwardType(RewardSchedule _schedule)
    {
        GameObject _obj = null;
        title_Coin.transform.localScale = Vector3.zero;
        title_Gem.transform.localScale = Vector3.zero;
        switch (_schedule.reward.rewardType)
        {
            case REWARD_TYPE.GEM:
                _obj = Instantiate(pre_Gem) as GameObject;
                title_Gem.transform.localScale = Vector3.one;
                title_Gem.Text = _schedule.reward.rewardMap["4"].ToString();
                break;
            case REWARD_TYPE.COIN:
                _obj = Instantiate(pre_Coin) as GameObject;
                title_Coin.transform.localScale = Vector3.one;
                title_Coin.Text = _schedule.reward.rewardMap["2"].ToString();
				break;
			default:
				break;
        }
        if (_obj == null)
        {
            return;
        }
        // The cloned icon is parented under awardTypeParent and placed at a fixed offset.
        _obj.transform.parent = awardTypeParent.transform;
        _obj.transform.localPosition = new Vector3(25, 0, -5);
        _obj.transform.localScale = Vector3.one;
    }

    void SetItemDetailInfo(RewardSchedule _schedule)
    {
        text_Name.Text = _schedule.reward.rewardName;
        text_TaskDescript.Text = _schedule.reward.taskDescript;
        // A completed row hides the progress text and shows the button flipped on x. An
        // in-progress row hides the button and shows progress as "cur/need", for example "3/10".
        // Other states keep the prefab's scales.
        if (_schedule.rewardState == REWARD_STATE.COMPLETE)
        {
            btn_Item.transform.localScale = new Vector3(-1,1,1);
            obj_Progress.transform.localScale = Vector3.zero;
        }
        else if (_schedule.rewardState == REWARD_STATE.CONTINUE)
        {
            obj_Progress.transform.localScale = Vector3.one;
            btn_Item.transform.localScale = Vector3.zero;
            progress_com.Text = _schedule.curSchedule.ToString();
            progress_require.Text = "/" + _schedule.needSchedule;
        }
    }

    void SetTriggerEvent(AwardInfoType _type)
    {
        switch (_type)
        {
            case AwardInfoType.Daily:
                // The button calls this method text by name, and its argument reaches
                // Invoke_GetReward as a string.
                btn_Item.methodWithParam = "Invoke_GetReward(1)";
                break;
            case AwardInfoType.Achievement:
            case AwardInfoType.Activity:
            case AwardInfoType.System:
                btn_Item.methodWithParam = "Invoke_GetReward(2)";
                break;
			default:
				break;
        }
    }

    void Invoke_GetReward(string _index)
    {
        // Rows that are not complete ignore clicks, so only claimable rewards reach the
        // controller.
        if (rewardSchedule.rewardState != REWARD_STATE.COMPLETE)
        {
            return;
        }
		
		SoundController.m_pIns.PlaySoundByName("Select");
        RewardController.singleton.HandleReceiveReward(rewardSchedule, int.Parse(_index));
        // After the claim is sent, the view moves to the achievement state without waiting for the
        // server reply.
        State_ViewPanel.instance.SetStateTransition(Context.State_Achieve);
    }
}
