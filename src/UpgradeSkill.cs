/*
 * Runs the skill page: nine slots, each mapped in limitLevelSkill to the player level that unlocks
 * it. DiaplaySkill greys out locked slots, labels only the next one to unlock, and marks as
 * equipped the slots stored in the user's fire, ice and wind skill fields. InitSkills calls it and
 * then starts the entry animations. Tapping an unlocked slot stores it in its element's field and
 * saves the profile, so each element holds at most one slot. Invoke_ConfirmSkill sends the three
 * values to the server only when any of them differs from the old values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UpgradeSkill : MonoBehaviour
{
    public GameObject obj_Root;
    public List<UIButton> obj_ShieldLayer; // 遮罩
    public List<UIButton> obj_SkillTexture;  // 技能缩略图
    public List<GameObject> obj_equip;
    public List<SpriteText> text_rank;
    public List<GameObject> obj_CheckedIcon;
    public SpriteText text;
    public Animation anim_Skill_Head;
    public Animation anim_Skill_Main;
    int lastSelectSkill;  //  历史选中技能
    int curSelectSkill;  // 当前选中技能
    /// <summary>
    /// Maps slot index to required player level; indices 0–8 index the obj_ and text lists and are
    /// cast to SkillType when equipping.
    /// </summary>
    Dictionary<int, int> limitLevelSkill;
    int level;

    public int unlockLevel_Fire_LV1 = 1;
    public int unlockLevel_Ice_LV1 = 1;
    public int unlockLevel_Wind_LV1 = 1;
    public int unlockLevel_Fire_LV2 = 11;
    public int unlockLevel_Ice_LV2 = 14;
    public int unlockLevel_Wind_LV2 = 17;
    public int unlockLevel_Fire_LV3 = 21;
    public int unlockLevel_Ice_LV3 = 25;
    public int unlockLevel_Wind_LV3 = 29;
    void Awake()
    {
        Init();
    }
    void Init() {
        singleton = this;
        limitLevelSkill = new Dictionary<int, int>();
        // Required levels rise with slot index, e.g. slot 3 needs level 11; GetLatestUnlockSkill
        // depends on this ascending order.
        limitLevelSkill.Add(0, 1);
        limitLevelSkill.Add(1, 5);
        limitLevelSkill.Add(2, 8);
        limitLevelSkill.Add(3, 11);
        limitLevelSkill.Add(4, 14);
        limitLevelSkill.Add(5, 17);
        limitLevelSkill.Add(6, 21);
        limitLevelSkill.Add(7, 25);
        limitLevelSkill.Add(8, 29);
    }
    public static UpgradeSkill singleton = null;
    public void DiaplaySkill() {

        // Index of the next slot to unlock, or -1; only that locked slot gets an unlock label.
        int _lastUnlock = GetLatestUnlockSkill();
        level = GameRunningData.m_pIns.userInfo.level;
        for (int i = 0; i < limitLevelSkill.Count; i++)
        {
            // Locked slots get a dark 65/255 grey tint. The next one to unlock shows "LV", its
            // level and the unlock text at size 15, while other locked slots show no text.
            if (limitLevelSkill[i] > level)
            {
                obj_SkillTexture[i].SetColor(new Color(65 / 255f, 65 / 255f, 65 / 255f, 1));
                obj_ShieldLayer[i].SetColor(new Color(65 / 255f, 65 / 255f, 65 / 255f, 1));
                text_rank[i].SetColor(new Color(2f / 255f,246f/255f,1f, 1));
                text_rank[i].SetCharacterSize(18);
                if (_lastUnlock == i)
                {
                    text_rank[i].SetColor(new Color(2f / 255f, 246f / 255f, 1f, 1));
                    text_rank[i].SetCharacterSize(15);
                    text_rank[i].Text = "LV"+limitLevelSkill[i] + " " + GlobalText.Sell_Unlock;
                }
                else 
                {
                    text_rank[i].Text = string.Empty;
                }
            }
            else
            {
                obj_SkillTexture[i].SetColor(new Color(1, 1, 1));
                obj_ShieldLayer[i].SetColor(new Color(1, 1, 1));
                text_rank[i].Text = string.Empty;
            }

            // All check and equip marks are cleared here before the stored skills are marked
            // again.
            obj_CheckedIcon[i].SetActive(false);
            obj_equip[i].SetActive(false);
        }
        // Stored values are slot indices; -1 or any value outside 0–8 is not a key and leaves no
        // equip mark.
        int fireLevel = GameRunningData.m_pIns.userInfo.fireSkill;
        int iceLevel = GameRunningData.m_pIns.userInfo.iceSkill;
        int windLevel = GameRunningData.m_pIns.userInfo.windSkill;
        // 设置已经装备状态
        if (limitLevelSkill.ContainsKey(fireLevel))
        {
            obj_equip[fireLevel].SetActive(true);
        }
        if (limitLevelSkill.ContainsKey(iceLevel))
        {
            obj_equip[iceLevel].SetActive(true);
        }
        if (limitLevelSkill.ContainsKey(windLevel))
        {
            obj_equip[windLevel].SetActive(true);
        }
        // Slot 0 starts checked, and curSelectSkill is reset to match it, so a first tap on
        // another slot clears the right icon.
        curSelectSkill = 0;
        obj_CheckedIcon[0].SetActive(true);
    }
    // 解锁技能的逻辑
    int GetLatestUnlockSkill()
    {
        int level = GameRunningData.m_pIns.userInfo.level;
        // Finds the slot whose requirement the player has not reached while its predecessor's is
        // met. For example, level 10 meets slot 2 (8) but not slot 3 (11), so 3 is returned; at
        // level 29 or above, or below 1, it returns -1.
        for (int i = 0; i < limitLevelSkill.Count - 1; i++)
        {
            if (level >= limitLevelSkill[i] && level < limitLevelSkill[i + 1])
                return i+1;
        }
        return -1;
    }
    void EquipSkillLogic(SkillType _type)
    {
        int fireLevel = GameRunningData.m_pIns.userInfo.fireSkill;
        int iceLevel = GameRunningData.m_pIns.userInfo.iceSkill;
        int windLevel = GameRunningData.m_pIns.userInfo.windSkill;
        // The slot index round-trips through SkillType, so each element field ends up holding a
        // slot index, and a slot only replaces its own element's value.
        switch (_type)
        {
            case SkillType.PrimaryFire:    // 火属性初级
            case SkillType.AdvancedFire:   // 火属性中级
            case SkillType.UltimateFire:   // 火属性高级
                if ((int)_type != fireLevel)    // 和自身选择项,同级对比
                    GameRunningData.m_pIns.userInfo.fireSkill = (int)_type;
                break;
            case SkillType.primaryIce:   // 冰属性初级
            case SkillType.AdvancedIce:  // 冰属性中级
            case SkillType.UltimateIce:  // 冰属性高级
                if ((int)_type != iceLevel)
                    GameRunningData.m_pIns.userInfo.iceSkill = (int)_type;
                break;
            case SkillType.PrimaryWind:  // 风属性初级
            case SkillType.AdvancedWind: // 风属性中级
            case SkillType.UltimateWind: // 风属性高级
                if ((int)_type != windLevel)
                    GameRunningData.m_pIns.userInfo.windSkill = (int)_type;
                break;
        }
        // Redraws every equip mark from the stored fields, where -1 means nothing is equipped for
        // that element.
        for (int i = 0; i < limitLevelSkill.Count; i++) {
            obj_equip[i].SetActive(false);
        }
        if (GameRunningData.m_pIns.userInfo.fireSkill!=-1) {
            obj_equip[GameRunningData.m_pIns.userInfo.fireSkill].SetActive(true);
        }
        if (GameRunningData.m_pIns.userInfo.iceSkill!=-1) {
            obj_equip[GameRunningData.m_pIns.userInfo.iceSkill].SetActive(true);
        }
        if (GameRunningData.m_pIns.userInfo.windSkill!=-1) {
            obj_equip[GameRunningData.m_pIns.userInfo.windSkill].SetActive(true);
        }
				// Saves the change locally at once; sending it to the server is left to
				// Invoke_ConfirmSkill.
				ProfileManager.GetSingleton().SaveUserInfo();
    }
    IEnumerator PauseASecond(){
        // Sets the root's local x to 300 and waits a very short time before playing both
        // animations.
        obj_Root.transform.localPosition = new Vector3(300,0,0);
        yield return new WaitForSeconds(0.001f);
        anim_Skill_Head.Play();
        anim_Skill_Main.Play();
    }
    public void InitSkills()
    {
        DiaplaySkill();
        // StartCoroutine by name needs the string to match PauseASecond exactly.
        StartCoroutine("PauseASecond");
    }
    #region 按钮事件处理
    void Invoke_SkillBtn(string _index) {
        // The check mark follows every tap, even on a locked slot. Only a slot whose required
        // level is at or below the player's equips the skill; otherwise the locked sound plays.
        lastSelectSkill = curSelectSkill;
        curSelectSkill = int.Parse(_index);
        if (lastSelectSkill != curSelectSkill)
        {
            obj_CheckedIcon[lastSelectSkill].SetActive(false);
            obj_CheckedIcon[curSelectSkill].SetActive(true);
        }
        else {
            obj_CheckedIcon[curSelectSkill].SetActive(true);
        }
        if (limitLevelSkill[curSelectSkill] <= GameRunningData.m_pIns.userInfo.level)
        {
            SoundController.m_pIns.PlaySoundByName("TextType");
            EquipSkillLogic((SkillType)curSelectSkill);
        }
        else {
            SoundController.m_pIns.PlaySoundByName("Locked");
        }
    }
    #endregion
    public void Invoke_ConfirmSkill()
    {
        // No request is sent when all three values match the old ones.
        if (GameRunningData.m_pIns.userInfo.fireSkill == GameRunningData.m_pIns.oldfireSkill && GameRunningData.m_pIns.userInfo.iceSkill == GameRunningData.m_pIns.oldiceSkill && GameRunningData.m_pIns.userInfo.windSkill == GameRunningData.m_pIns.oldwindSkill)
        {
            return;
        }
        C2SManager.m_pIns.ChangeSkill(GameRunningData.m_pIns.userInfo.fireSkill + "", GameRunningData.m_pIns.userInfo.iceSkill + "", GameRunningData.m_pIns.userInfo.windSkill + "");
    }
}
