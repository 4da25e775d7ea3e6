/*
 * Handles the skill screen's button actions: selecting a skill, upgrading it and equipping it into
 * one of three series slots. The selected skill is held in id and skill, both read from the shared
 * package dictionary. Each action plays a sound, updates the shared user data, saves the profile
 * and asks SkillViewManager to redraw. Awake must run before SkillViewManager.Start, which binds
 * its buttons to this instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillController : MonoBehaviour 
{
    public static SkillController instance;

    /// <summary>
    /// Two-character key into the package skill dictionary, such as "01"; the same string parsed to
    /// an int is what the equip slots store.
    /// </summary>
    private string id;
    private Skill skill;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Skill "01" is selected by default, so upgrade and equip work before any skill button is
        // pressed.
        id = "01";
        skill= GameRunningData.m_pIns.package.skills[id];
    }

    /// <summary>
    /// _index arrives from the button binding as a zero-padded position such as "03". Its first two
    /// characters are the dictionary key, and the whole string parsed to an int is the 1-based
    /// button position.
    /// </summary>
    private void Invoke_SelectSkill(string _index)
    {
        if (string.Empty.Equals(_index) || _index.Length < 2)
        {
            Debug.LogError("Skill id is error!!!");
            return;
        }
        id = _index.Substring(0, 2);
        skill = GameRunningData.m_pIns.package.skills[id];

        // Locked skills can still be selected and shown; only the sound differs.
        if(skill.DoesSkillUnlock())
            SoundController.m_pIns.PlaySoundByName("Select");
        else
            SoundController.m_pIns.PlaySoundByName("Locked");

        SkillViewManager.instance.ChangeSelectSkill(int.Parse(_index));
        SkillViewManager.instance.RefreshSkillInfo(skill);
    }

    private void Invoke_UpgradeSkill()
    {
        #region tutorial
        //tutorial logic
        Tutorial_MenuManager.instance.Skill_AfterUpgrade();
        #endregion

        if (!skill.DoesSkillUnlock())
        {
            SoundController.m_pIns.PlaySoundByName("Locked");
            return;
        }

        SoundController.m_pIns.PlaySoundByName("Update-Skill");

        // The upgrade sound has already played, so pressing at max level only gives audio.
        if (skill.IsMaxLv())
            return;

        if (GameConstant_StandAlone.DoesDeductCurrency(skill.currency, skill.GetUpgradeCost()) == false)
            return;

        // The level is raised and saved first, so Invoke_EquipedSkill then sees a level of at
        // least 1 and equips the upgraded skill into its series slot.
        GameRunningData.m_pIns.package.skills[id].Level++;
        ProfileManager.GetSingleton().SavePackegeSkillInfo();
        Invoke_EquipedSkill();
        SomeTipsManager.m_pIns.RefreshData();

        Dictionary<string, string> _collecting = new Dictionary<string, string>();
        _collecting.Add("PlayerID", string.Empty + GameRunningData.m_pIns.userInfo.userId);
        _collecting.Add("SkillName", string.Empty + skill.name);
        _collecting.Add("SkillLevel", string.Empty + skill.Level);

        CollectInfoManager.onEvent("SkillUpgradeSuccess", _collecting);
        _collecting = null;

        skill = GameRunningData.m_pIns.package.skills[id];
        SkillViewManager.instance.RefreshSkillInfo(skill);
    }

    /// <summary>
    /// Equips the selected skill into the slot of its series. The slot stores the numeric id, so
    /// "03" becomes 3, which SkillViewManager treats as a 1-based button position. Locked skills
    /// and skills at level 0 are refused with the locked sound.
    /// </summary>
    private void Invoke_EquipedSkill()
	{
        if (!skill.DoesSkillUnlock())
        {
            SoundController.m_pIns.PlaySoundByName("Locked");
            return;
        }
        if (skill.Level <= 0)
        {
            SoundController.m_pIns.PlaySoundByName("Locked");
            return;
        }

        SoundController.m_pIns.PlaySoundByName("Select");
		switch (skill.skillType)
		{
			case SkillSeries.Damage:
				{
					GameRunningData.m_pIns.userInfo.fireSkill = int.Parse(id);
					break;
				}
			case SkillSeries.Controller:
				{
					GameRunningData.m_pIns.userInfo.iceSkill = int.Parse(id);
					break;
				}
			case SkillSeries.Assist:
				{
					GameRunningData.m_pIns.userInfo.windSkill = int.Parse(id);
					break;
				}
			// Other series set no slot but still save and refresh the view.
			default:
				{
					break;
				}
		}

		ProfileManager.GetSingleton().SaveUserInfo();
		SkillViewManager.instance.UpdateEquipedInfo();
        SkillViewManager.instance.UpdateOwnEquiped(int.Parse(id));

        #region tutorial
        //tutorial logic
        Tutorial_MenuManager.instance.Skill_AfterEquiped();
        #endregion
    }
}
