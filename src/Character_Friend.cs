/*
 * Friend character: PreInit registers it in the shared run data, runs the base setup and puts its
 * current weapon in auto-shoot mode.
 */
using UnityEngine;

public class Character_Friend : CharacterBase
{
	private void PreInit()
	{
		GameRunningData.m_pIns.Object_Friend = base.gameObject;
		this.InitInBase();
		this.currentWeapon.SetAutoShoot(true);
	}
	
	public new void PlayBuffAnimation(int _index)
	{
		this.buffAnimation.StopAll();
		switch (_index)
		{
		case 1:
			this.buffAnimation.Play("ReleaseSkill_Fire");
			break;
		case 2:
			this.buffAnimation.Play("ReleaseSkill_Ice");
			break;
		case 3:
			this.buffAnimation.Play("ReleaseSkill_Thunder");
			break;
		}
	}
}
