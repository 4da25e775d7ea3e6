/*
 * Draws the skill screen and holds the shared skill formulas. SkillConstant keeps tuning numbers
 * and the pure functions that Skill calls for damage, duration, upgrade cost and unlock checks. On
 * Start, SkillViewManager wires its skill buttons to SkillController. It then redraws on request:
 * it moves the selection and equipped markers, fills in the selected skill's name, level, values,
 * description, lock state and cost, and sets each skill's lock icon and level label. Skill keys
 * "01", "02" and so on double as 1-based positions in button_Skills, obj_locked and
 * title_SkillLevel, so those lists must line up with the package.
 */
using System.Collections.Generic;

using UnityEngine;

public class SkillConstant : MonoBehaviour
{
    public static float Controller_FreezeBullet_Speed = 5f;
    public static float Controller_FreezeBlow_Speed = 4f;
    public static float Controller_FreezeBomb_Speed = 3f;
    public static float Controller_Chronosphere = 100f;

    public static float Assist_FeverHeart = 200f;
    public static float Assist_HealingLIght = 10f;
    public static float Assist_GuardianAngel = 60f;
    public static float Assist_AngelLanding_Rate = 80f;
    public static float Assist_AngelLanding_Attack = 300f;

    /// <summary>
    /// The growth term uses integer maths before the float multiply. Level 3 with base 10 and add 2
    /// gives 10 + (3*2/2)*2 = 16, while level 0 or 1 gives the base.
    /// </summary>
    public static float Calc_Damage(int _level, float _basic, float _upgradeAdd)
    {
        return _basic + _level * (_level - 1) / 2 * _upgradeAdd;
    }

    /// <summary>
    /// Level 1 returns the base. Level 3 with base 5 and add 2 gives 5 + (2*2 + (1*2/2)*0.1) = 9.1;
    /// the half term is integer-divided before it is scaled by 0.1.
    /// </summary>
    public static float Calc_Duration(int _level, float _basic, float _upgradeAdd)
    {
        return _basic + (_upgradeAdd * (_level - 1) + (_level - 2) * (_level - 1) / 2 * 0.1f);
    }

    /// <summary>
    /// Price for upgrading from _level: level 0 costs the base price, level 2 costs 4 times it and
    /// level 3 costs 7 times it.
    /// </summary>
    public static int Calc_CostCurrency(int _level, int _basicPrice)
    {
        return ((1 + (1 + _level) * _level / 2) * _basicPrice);
    }

    /// <summary>
    /// Unlocked when the gating skill's level is at least _require. Any exception, such as a
    /// missing key, counts as locked.
    /// </summary>
    public static bool DoesTheSkillUnlock(string _lastid, int _require)
    {
        try
        {
            int level = GameRunningData.m_pIns.package.skills[_lastid].Level;

            return level >= _require;
        }
        catch
        {
            return false;
        }
    }
}

public class SkillViewManager : MonoBehaviour
{
    public static SkillViewManager instance;

    /// <summary>
    /// Indexed by the skill key minus 1.
    /// </summary>
    public List<UIButton> button_Skills;
    public List<SpriteText> title_SkillLevel;
    public List<GameObject> obj_locked;

    public GameObject pic_FireEquiped;
    public GameObject pic_FreezeEquiped;
    public GameObject pic_AssistEquiped;

    public GameObject pic_Selected;

    public SpriteText title_name;
    public SpriteText title_Level;
    public SpriteText title_CD;
    public SpriteText title_Desc;
    public SpriteText title_Param;
    public SpriteText title_ParamAdd;
    public SpriteText title_Coin;
    public SpriteText title_Gem;
    public UIButton button_Upgrade;
    public UIButton button_Equip;

    public GameObject obj_OwnEquiped;
    public GameObject obj_MaxLv;

    public GameObject obj_LockedPar;
    public SpriteText title_LockDesc;

    private int skillIndex;
    private Skill info;
    public GameObject lvZero;
    public GameObject Title_Attack;
    /// <summary>
    /// Set by RefreshSkillInfo for an unlocked level-0 skill and read by UpdateOwnEquiped to keep
    /// the equip button hidden.
    /// </summary>
    private bool isZeroAndLocked;

    public GameObject Button_SkillUpgrade;
    public GameObject Arrow;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Button 3 is bound to Invoke_SelectSkill(03) and button 12 to Invoke_SelectSkill(12),
        // matching the two-character key format that SkillController expects.
        for (int i = 1; i <= button_Skills.Count; i++)
        {
            button_Skills[i - 1].methodWithParam = "Invoke_SelectSkill(" + (i < 10 ? "0" + i : i.ToString()) + ")";
            // Relies on SkillController.Awake having set its instance, which Unity does before any
            // Start in the scene.
            button_Skills[i - 1].scriptWithMethodToInvoke = SkillController.instance;
        }

        button_Upgrade.scriptWithMethodToInvoke = SkillController.instance;
        button_Upgrade.methodToInvoke = "Invoke_UpgradeSkill";

        button_Equip.scriptWithMethodToInvoke = SkillController.instance;
        button_Equip.methodToInvoke = "Invoke_EquipedSkill";
    }

    public void EnterSkillMap()
    {
        ChangeSelectSkill(1);
        RefreshSkillInfo(GameRunningData.m_pIns.package.skills["01"]);
        UpdateEquipedInfo();
    }

    public void SettingSkillSerial(int _number,string _id)
    {
        ChangeSelectSkill(_number);
        RefreshSkillInfo(GameRunningData.m_pIns.package.skills[_id]);
        UpdateEquipedInfo();
    }

    /// <summary>
    /// Hides all three equipped markers, then reparents each one to the button of its slot's skill.
    /// A slot value below 1 means empty, and a value of 3 lands on button_Skills[2].
    /// </summary>
    public void UpdateEquipedInfo()
    {
        pic_FireEquiped.SetActive(false);
        pic_FreezeEquiped.SetActive(false);
        pic_AssistEquiped.SetActive(false);

        UserInfo user = GameRunningData.m_pIns.userInfo;

        if(GameRunningData.m_pIns.userInfo.fireSkill >= 1)
        {
            pic_FireEquiped.SetActive(true);

            pic_FireEquiped.transform.parent = button_Skills[user.fireSkill - 1].transform;
            pic_FireEquiped.transform.localPosition = new Vector3(-24,-22,-4);
        }
        if (GameRunningData.m_pIns.userInfo.iceSkill >= 1)
        {
            pic_FreezeEquiped.SetActive(true);

            pic_FreezeEquiped.transform.parent = button_Skills[user.iceSkill - 1].transform;
            pic_FreezeEquiped.transform.localPosition = new Vector3(-24, -22, -4);
        }
        if (GameRunningData.m_pIns.userInfo.windSkill >= 1)
        {
            pic_AssistEquiped.SetActive(true);

            pic_AssistEquiped.transform.parent = button_Skills[user.windSkill - 1].transform;
            pic_AssistEquiped.transform.localPosition = new Vector3(-24, -22, -4);
        }
    }

    /// <summary>
    /// _index is 1-based. An out-of-range value is logged rather than thrown, and the marker stays
    /// where it was.
    /// </summary>
    public void ChangeSelectSkill(int _index)
    {
        try
        {
            pic_Selected.transform.parent = button_Skills[_index - 1].transform;
            pic_Selected.transform.localPosition = new Vector3(0, 0, -2);
        }
        catch
        {
            Debug.LogError("Index out of Argument!!!");
        }
    }

    /// <summary>
    /// isZeroAndLocked is set before UpdateOwnEquiped is called, so the equip button follows the
    /// current skill. After the shared fields are filled, a locked skill stops at the lock text. An
    /// unlocked max-level skill stops with the next-value text cleared. Otherwise the upgrade cost
    /// is shown in the label for its currency.
    /// </summary>
    public void RefreshSkillInfo(Skill _info)
    {
        if (_info.IsMaxLv())
            Button_SkillUpgrade.SetActive(false);
        else
            Button_SkillUpgrade.SetActive(true);

        if (_info.DoesSkillLvZero())
        {
            title_Desc.gameObject.transform.localPosition = new Vector3(title_Desc.gameObject.transform.localPosition.x, -184.0f, title_Desc.gameObject.transform.localPosition.z);
            lvZero.SetActive(false);
            button_Equip.gameObject.SetActive(false);
            isZeroAndLocked = true;
            Title_Attack.SetActive(false);
        }
        else
        {
            title_Desc.gameObject.transform.localPosition = new Vector3(title_Desc.gameObject.transform.localPosition.x, -184.0f, title_Desc.gameObject.transform.localPosition.z);
            lvZero.SetActive(false);
            isZeroAndLocked = false;
            Title_Attack.SetActive(true);
            lvZero.SetActive(true);
        }

        title_name.Text = _info.name;
        title_Level.Text = _info.Level.ToString();
        title_CD.Text = _info.CD.ToString();

        UpdateOwnEquiped(int.Parse(_info.id));

        string oriValue=string.Empty;
        string newValue=string.Empty;

        // Damage is truncated to an int for display; duration keeps its fraction and gets an "S"
        // suffix on the labels.
        if (_info.changeType == UpgradeType.DAMAGE)
        {
            oriValue = ((int)_info.GetSkill_Damage()).ToString();
            title_ParamAdd.Text = ((int)_info.GetSkill_NextDamage()).ToString();

            newValue = oriValue;
        }
        else if (_info.changeType == UpgradeType.DURATION)
        {
            oriValue = _info.GetSkill_Duration().ToString()+"S";
            title_ParamAdd.Text = _info.GetSkill_NextDuration().ToString() + "S";
            newValue = _info.GetSkill_Duration().ToString();
        }

        // At level 0 the description keeps its "X" placeholder.
        if (_info.Level == 0)
        {
            newValue = "X";
        }

        // The description uses "X" as the slot for the current value.
        title_Desc.Text = _info.describe.Replace("X",newValue);
        title_Param.Text = oriValue;

        UpdateLockPicture();

        obj_MaxLv.SetActive(false);
        // obj_LockedPar may be unassigned, so the lock text is touched only when it exists.
        if (obj_LockedPar != null)
        {
            obj_LockedPar.SetActive(false);
            title_LockDesc.Text = "Unlock Requirement："+_info.unlockDesc;
        }

        // Locked skills return here, leaving obj_MaxLv hidden and the cost labels as they were.
        if (!_info.DoesSkillUnlock())
        {
            return;
        }

        if (obj_LockedPar != null)
        {
            obj_LockedPar.SetActive(true);
            title_LockDesc.Text = string.Empty;
        }

        if (_info.IsMaxLv())
        {
            title_ParamAdd.Text = string.Empty;
            Arrow.SetActive(false);
            return;
        }
        Arrow.SetActive(true);
        obj_MaxLv.SetActive(true);

        title_Coin.gameObject.SetActive(false);
        title_Gem.gameObject.SetActive(false);

        if (_info.currency == COSTTYPE.COINS)
        {
            title_Coin.gameObject.SetActive(true);
            title_Coin.Text = _info.GetUpgradeCost().ToString();
        }
        else if (_info.currency == COSTTYPE.GEMS)
        {
            title_Gem.gameObject.SetActive(true);
            title_Gem.Text = _info.GetUpgradeCost().ToString();
        }
    }

    /// <summary>
    /// _index is the numeric skill id compared against the three slots. An equipped skill shows the
    /// owned marker. An unequipped one shows the equip button unless it is an unlocked level-0
    /// skill.
    /// </summary>
    public void UpdateOwnEquiped(int _index)
    {
        obj_OwnEquiped.SetActive(false);
        button_Equip.gameObject.SetActive(false);

        UserInfo user = GameRunningData.m_pIns.userInfo;

        if (user.fireSkill == _index || user.iceSkill == _index || user.windSkill == _index)
        {
            obj_OwnEquiped.SetActive(true);
        }
        else
        {
            if (isZeroAndLocked)
                return;
            button_Equip.gameObject.SetActive(true);
        }
    }

    private void UpdateLockPicture()
    {
        Dictionary<string, Skill> package = GameRunningData.m_pIns.package.skills;

        foreach (GameObject var in obj_locked)
        {
            var.SetActive(false);
        }

        // int.Parse of key "03" gives 3, so that skill's icon and label are at index 2.
        foreach (KeyValuePair<string,Skill> var in package)
        {
            if (!var.Value.DoesSkillUnlock())
            {
                obj_locked[int.Parse(var.Key) - 1].SetActive(true);
            }
            title_SkillLevel[int.Parse(var.Key) - 1].Text = var.Value.Level.ToString();
        }
    }

    /// <summary>
    /// Returns the upgrade button and, through the ref parameter, the first skill button.
    /// </summary>
    public GameObject GetSkillUpgradeBtn(ref GameObject _button_Skill)
    {
        _button_Skill = button_Skills[0].gameObject;
        return button_Upgrade.gameObject;
    }

    public GameObject GetNextSkillBtn()
    {
        return button_Skills[1].gameObject;
    }

    public GameObject GetSkillEquipedBtn()
    {
        return button_Equip.gameObject;
    }
}
