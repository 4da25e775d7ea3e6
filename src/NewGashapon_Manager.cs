/*
 * Runs the gashapon egg carousel. movingObjs holds the egg animations in display order, and
 * curMappingLottery maps each list index to its lottery type. ResetEveryActivity rebuilds both
 * from tutorial progress and the optional probability-up and unique-one eggs, then shows the egg
 * at curMoveIndex and refreshes the UI panel and the web weapon info. A slide plays leave and
 * arrive clips, moves the index with wrap-around, blocks further slides until the leave clip's
 * length has passed, and then hides the egg that left. Init uses whatever curMoveIndex
 * SettingInitMoveIndex last set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NewGashapon_Manager : MonoBehaviour {

    public Animation obj_NormalGem;                     // 普通扭蛋 Eggshell
    public Animation obj_NormalFriendValue;             // 普通扭蛋 文件夹
    public Animation obj_ProbabilityUp;                 // 概率Up
    public Animation obj_UniqueOne;                     // 独一件
    public NewGashapon_UIControl Script_NewGashaponUIControl;

    public SimpleWeaponInfo Script_WebWeaponInfo;        // webview武器UI

    public static NewGashapon_Manager singleton = null;

    /// <summary>
    /// Eggs in carousel order; the egg at index i has its lottery type stored under key i in
    /// curMappingLottery.
    /// </summary>
    private List<Animation> movingObjs;             //限时扭蛋池
    private int curMoveIndex;
    private int lastMoveIndex;
    /// <summary>
    /// False while a slide is running; slide requests are dropped until MovingColdTime sets it
    /// back.
    /// </summary>
    private bool isNeedMoving;

    /// <summary>
    /// ToLeft and ToRight clips play on the egg leaving; AtLeft and AtRight play on the egg
    /// arriving.
    /// </summary>
    private string movingAnim_ToLeft = string.Empty;
    private string movingAnim_AtLeft = string.Empty;
    private string movingAnim_ToRight = string.Empty;
    private string movingAnim_AtRight = string.Empty;

    private Dictionary<int, NewGashapon_LotteryType> curMappingLottery;

    void Awake()
    {
        singleton = this;
        movingObjs = new List<Animation>();

        movingAnim_AtLeft = "anim_GemLottery";      // 初始动画资源
        movingAnim_ToLeft = "Anim_MoveLeft";

        movingAnim_AtRight = "anim_FriendLottery";
        movingAnim_ToRight = "Anim_MoveRight";
		
		curMappingLottery = new Dictionary<int, NewGashapon_LotteryType>();
		
    }

    /// <summary>
    /// 设置当前滚动序列初始索引
    /// </summary>
    public void SettingInitMoveIndex()
    {
        curMoveIndex = 0;
        lastMoveIndex = 0;
        int tutorProgress = GameRunningData.m_pIns.userInfo.tutorialProgress;
        // Tutorial progress 6 or 14 forces the first egg. Otherwise the start index is 2, because
        // DoesActivityOver reports false for both types. Index 2 is the probability-up egg when it
        // is assigned, otherwise the unique-one egg; with neither assigned, ResetEveryActivity
        // wraps 2 back to 0.
        if(tutorProgress == 6 || tutorProgress == 14)
        {
            curMoveIndex = 0;
        }
        else
        {
            if (!DoesActivityOver(0) || !DoesActivityOver(1))
            {
                curMoveIndex = 2;
                lastMoveIndex = 2;
            }
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Unlocks sliding and hides every egg; ResetEveryActivity then re-shows only the current
        // one.
        isNeedMoving = true;
        obj_NormalGem.gameObject.SetActive(false);
        obj_NormalFriendValue.gameObject.SetActive(false);
        if(obj_ProbabilityUp!= null)
        {
            obj_ProbabilityUp.gameObject.SetActive(false);
        }
        if(obj_UniqueOne != null)
        {
            obj_UniqueOne.gameObject.SetActive(false);
        }
        ResetEveryActivity();

        ShoWebView();
    }

    /// <summary>
    /// 判断此活动是否已过期
    /// </summary>
    private bool DoesActivityOver(int _type)
    {
        // Reports false for every type, so each optional egg is listed whenever its object is
        // assigned.
        return false;
    }

    /// <summary>
    /// 重置全部活动信息
    /// </summary>
    private void ResetEveryActivity()
    {
        // Rebuilt from scratch on each call, so the list always has 2 to 4 entries and the map
        // keys match list positions.
        movingObjs.Clear();
        curMappingLottery.Clear();
        int tutorProgress = GameRunningData.m_pIns.userInfo.tutorialProgress;
        // At tutorial progress 6 the friend-value egg takes index 0, so a start index of 0 shows
        // it first.
        if (tutorProgress == 6)
        {
            movingObjs.Add(obj_NormalFriendValue);
            movingObjs.Add(obj_NormalGem);
            curMappingLottery.Add(1, NewGashapon_LotteryType.Normal_Gems);
            curMappingLottery.Add(0, NewGashapon_LotteryType.Normal_FriendValue);
        }
        else
        {
            movingObjs.Add(obj_NormalGem);
            movingObjs.Add(obj_NormalFriendValue);
            curMappingLottery.Add(0, NewGashapon_LotteryType.Normal_Gems);
            curMappingLottery.Add(1, NewGashapon_LotteryType.Normal_FriendValue);
        }
        
        if (!DoesActivityOver(0) && obj_ProbabilityUp != null)
        {
            movingObjs.Add(obj_ProbabilityUp);
            // The key is the index just appended, which keeps the map keys aligned with list
            // positions.
            curMappingLottery.Add(movingObjs.Count - 1, NewGashapon_LotteryType.ProbabilityUp);
        }

        if (!DoesActivityOver(1) && obj_UniqueOne != null)
        {
            movingObjs.Add(obj_UniqueOne);
            curMappingLottery.Add(movingObjs.Count - 1, NewGashapon_LotteryType.UniqueOne);
        }
        // Wraps a start index that is beyond the list; for example, 2 with only the two normal
        // eggs becomes 0.
        curMoveIndex = curMoveIndex % movingObjs.Count;

        movingObjs[curMoveIndex].gameObject.SetActive(true);
        movingObjs[curMoveIndex].transform.localPosition = new Vector3(0, 0, 0);

        Script_NewGashaponUIControl.RefreshDifferLotteryType(curMappingLottery[curMoveIndex]);
        SetWebInfo();
    }

    /// <summary>
    /// 左滑
    /// </summary>
    private void MovingLeftDirection()
    {
        // Ignored while a slide is running; 0 selects the left slide in MovingLogic and 1 the
        // right.
        if (!isNeedMoving)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Select");
        MovingLogic(0);
    }

    /// <summary>
    /// 右滑
    /// </summary>
    private void MovingRightDirection()
    {
        if (!isNeedMoving)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Select");
        MovingLogic(1);
    }
    
    /// <summary>
    /// WEBVIEW展示信息
    /// </summary>
    public void ShoWebView()
    {
    }

    /// <summary>
    /// 左右滑动描述
    /// </summary>
    /// <param name="_serial"></param>
    private void MovingLogic(int _serial)
    {
        isNeedMoving = false;
        string toMove = string.Empty;
        string atMove = string.Empty;
        // The leaving egg's index is remembered so the cooldown can hide it.
        lastMoveIndex = curMoveIndex;
        if (_serial == 0)
        {
            toMove = movingAnim_ToLeft;
            atMove = movingAnim_AtLeft;
            movingObjs[curMoveIndex].Play(toMove);
            // A left slide advances the index with wrap-around: with 4 eggs, index 3 goes to 0.
            curMoveIndex = (curMoveIndex + 1) % movingObjs.Count;
        }
        else if (_serial == 1)
        {
            toMove = movingAnim_ToRight;
            atMove = movingAnim_AtRight;
            // A right slide steps back, wrapping 0 to the last index, and the leave clip plays on
            // the previous egg.
            if (curMoveIndex - 1 < 0)
            {
                curMoveIndex = movingObjs.Count - 1;
            }
            else
            {
                curMoveIndex = curMoveIndex - 1;
            }
            movingObjs[lastMoveIndex].Play(toMove);
        }

        // The arriving egg is activated before its arrive clip plays.
        movingObjs[curMoveIndex].gameObject.SetActive(true);
        
        movingObjs[curMoveIndex].Play(atMove);
        Script_NewGashaponUIControl.RefreshDifferLotteryType(curMappingLottery[curMoveIndex]);
        StartCoroutine(MovingColdTime(toMove));
        // Rebuilding here re-activates the new current egg, resets its position to the origin, and
        // refreshes the UI and web info for it.
        ResetEveryActivity();
        ShoWebView();
    }

    /// <summary>
    /// 滚动冷却时间
    /// </summary>
    /// <param name="_name"></param>
    /// <returns></returns>
    IEnumerator MovingColdTime(string _name)
    {
        // The wait uses the leave clip's length taken from the first egg's Animation, not from the
        // egg that moved. Afterwards sliding is re-enabled and the egg that left is hidden.
        yield return new WaitForSeconds(movingObjs[0].GetClip(_name).length);
        isNeedMoving = true;
        movingObjs[lastMoveIndex].gameObject.SetActive(false);
    }

	/// <summary>
	/// 根据不同滚动设置不一样的WebView武器和能量卷到容器
	/// </summary>
    public void SetWebInfo()
    {
        // The lookup needs curMoveIndex to be a key, which holds after ResetEveryActivity.
        // Probability-up sets nothing, so the previous web info stays in place.
        switch (curMappingLottery[curMoveIndex])
        {
            case NewGashapon_LotteryType.Normal_FriendValue:
                Script_WebWeaponInfo.Init(MaterialReader.Instance().GetMaterialById("0513"),EggWay.FriendValue);
                break;
            case NewGashapon_LotteryType.Normal_Gems:
                Script_WebWeaponInfo.Init(WeaponFactory.Instance().CreateWeapon("0225"),EggWay.Gem);
                break;
            case NewGashapon_LotteryType.ProbabilityUp:
                break;
            case NewGashapon_LotteryType.UniqueOne:
                Script_WebWeaponInfo.Init(WeaponFactory.Instance().CreateWeapon(GameConstant.GetMonopolizeWeapon()),EggWay.UniqueOne);
                break;
            default:
                break;
        }
    }
}
