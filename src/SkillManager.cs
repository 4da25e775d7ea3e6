/*
 * The battle's skill bar. Slots 0, 1 and 2 hold the skills equipped in the fire, ice and wind
 * series (userInfo.fireSkill, iceSkill, windSkill: a skill id, 0 for none), built through
 * SkillFactory with the slot as their index, so the buff skills show their timer on their own
 * WeaponSkillUI. A slot starts cooling down when the battle starts; a tap on a ready slot releases
 * its skill, whose EndRelease comes back to AfterReleaseSkill, and the slot cools down again for
 * the skill's CD. NBomb is the bomb button. The tutorial hooks hold one button above the tutorial
 * mask while time is stopped, and the release ends the lesson (BattleLogicManager.Skill_01_Press).
 */
using UnityEngine;

public class SkillManager : MonoBehaviour
{
	public static SkillManager instance;

	public WeaponSkillUI[] skillUIs;
	public NBombSkill NBomb;

	WeaponSkill[] skills;
	//正在释放的技能栏
	int releaseIndex;

	bool isTutorialSkill = false;
	bool isTutorialNBomb = false;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		UserInfo user = GameRunningData.m_pIns.userInfo;
		int[] equips = new int[] { user.fireSkill, user.iceSkill, user.windSkill };

		skills = new WeaponSkill[skillUIs.Length];
		for (int i = 0; i < skillUIs.Length; i++)
		{
			string id = i < equips.Length ? equips[i].ToString("00") : string.Empty;
			// An empty slot, or a skill the package does not hold, hides its button.
			if (i >= equips.Length || equips[i] <= 0 || !GameRunningData.m_pIns.package.skills.ContainsKey(id))
			{
				skillUIs[i].gameObject.SetActive(false);
				continue;
			}
			skills[i] = SkillFactory.GetInstance().CreateSkillById(id, i);
			skillUIs[i].SetSkillName(skills[i].info.name);
			skillUIs[i].StartCd(skills[i].info.CD);
		}
	}

	void OnDestroy()
	{
		if (skills == null)
		{
			return;
		}
		foreach (WeaponSkill skill in skills)
		{
			if (skill != null)
			{
				skill.EndBattle();
			}
		}
	}

	#region 技能按钮
	void Invoke_Skill_01()
	{
		ReleaseSkill(0);
	}

	void Invoke_Skill_02()
	{
		ReleaseSkill(1);
	}

	void Invoke_Skill_03()
	{
		ReleaseSkill(2);
	}

	/// <summary>
	/// A slot without a skill, still cooling down, or a battle that is paused or over, ignores the
	/// tap.
	/// </summary>
	void ReleaseSkill(int _index)
	{
		if (_index >= skills.Length || skills[_index] == null || skillUIs[_index].isCd)
		{
			return;
		}
		if (GameRunningData.m_pIns.isGameOver || GameRunningData.m_pIns.isPause)
		{
			return;
		}
		if (!skills[_index].CheckBeforeSkill())
		{
			return;
		}

		releaseIndex = _index;
		skills[_index].ReleaseSkill();
	}

	/// <summary>
	/// Called by WeaponSkill.EndRelease once the skill has been cast.
	/// </summary>
	public void AfterReleaseSkill()
	{
		skillUIs[releaseIndex].StartCd(skills[releaseIndex].info.CD);

		if (isTutorialSkill && releaseIndex == 0)
		{
			isTutorialSkill = false;
			skillUIs[0].transform.Translate(0, 0, 120);
			BattleLogicManager.instance.Skill_01_Press();
		}
	}
	#endregion

	#region 教学
	/// <summary>
	/// Skill lesson: the first slot is made ready at once and held above the mask until it is
	/// released. Without a skill in that slot the lesson ends here.
	/// </summary>
	public void TutorialSkill()
	{
		if (skills == null || skills.Length == 0 || skills[0] == null)
		{
			BattleLogicManager.instance.Skill_01_Press();
			return;
		}
		isTutorialSkill = true;
		// The running cooldown is stopped, or it would clear isCd again partway through the next
		// one.
		skillUIs[0].StopAllCoroutines();
		skillUIs[0].SetReleaseable();
		skillUIs[0].transform.Translate(0, 0, -120);
	}

	/// <summary>
	/// Bomb lesson: the bomb button is held above the mask until the bomb is released.
	/// </summary>
	public void TutorialNBomb()
	{
		isTutorialNBomb = true;
		NBomb.transform.Translate(0, 0, -120);
	}

	/// <summary>
	/// NBombSkill calls this on every release in sub-stage 0; only the lesson's release ends it.
	/// </summary>
	public void TutorialNBomb_End()
	{
		if (!isTutorialNBomb)
		{
			return;
		}
		isTutorialNBomb = false;
		NBomb.transform.Translate(0, 0, 120);
		BattleLogicManager.instance.Skill_01_Press();
	}
	#endregion
}
