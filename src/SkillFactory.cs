/// <summary>
/// Turns a numeric skill id into a weapon skill: it fetches the owned skill record, picks the
/// concrete class by id, and initialises it from that record. One lazily created instance is
/// shared.
/// </summary>
public class SkillFactory
{
	private static SkillFactory instance;

	public SkillFactory ()
	{
	}

	public static SkillFactory GetInstance ()
	{
		// Created on the first call and reused afterwards.
		if (SkillFactory.instance == null) {
			SkillFactory.instance = new SkillFactory ();
		}
		return SkillFactory.instance;
	}

	public WeaponSkill CreateSkillById (string _id, int _index)
	{
		Skill skill = GameRunningData.m_pIns.package.skills [_id];
		// The id must be numeric, because int.Parse throws otherwise.
		int value = int.Parse (_id);
		WeaponSkill weaponSkill = null;
		switch (value) {
		case 1:
			weaponSkill = new WSFireMissile (1);
			break;
		case 2:
			weaponSkill = new WSFireMissile (2);
			break;
		case 3:
			weaponSkill = new WSFireMissile (3);
			break;
		case 4:
			weaponSkill = new WSLightingHit (10);
			break;
		case 5:
			weaponSkill = new WSIceBomb (1);
			break;
		case 6:
			weaponSkill = new WSIceBomb (2);
			break;
		case 7:
			weaponSkill = new WSIceBomb (3);
			break;
		// Ids 8 to 12 pass the caller's index instead of a fixed value.
		case 8:
			weaponSkill = new WSChronoSphere (_index);
			break;
		case 9:
			weaponSkill = new WSWeaponDamageUp (_index);
			break;
		case 10:
			weaponSkill = new WSRecoverHpByWeapon (_index);
			break;
		case 11:
			weaponSkill = new WSMitigateDamage (_index);
			break;
		case 12:
			weaponSkill = new WSAvatar (_index);
			break;
		}
		weaponSkill.SkillInit (skill, false);
		return weaponSkill;
	}
}
