/*
 * Fires one bullet per shot, or a second gold bullet 20 units higher when DoubleBullet is set.
 * Each bullet gets its own deadly-headshot roll, gated by a shared cooldown.
 */
using UnityEngine;

public class GAKBattle : NormalFight {
	public bool DoubleBullet;
	private float DeadlyTimes;

	private NormalBullet bullet2;

	protected override void ShootAction()
	{
		base.ShootAnim();
		if(DoubleBullet)//如果是GAK双枪则改变子弹类型替换为Glod
		{
			bullet = BulletManager.instance.CreateBullet(BULLET_TYPE.Glod);
			
		}
		else
			bullet = BulletManager.instance.CreateBullet(bulletType);
		attackPosition = bulletOri.transform.position;
		attackPosition.z = 0;
		bullet.SetAttribute( angel , weapon.Color , weapon.damage , weapon.RealCrit() );
		bullet.transform.position = attackPosition;
		bullet.kInfo_HeadShoot.isDeadly = JudgeDead();
		if( isFriend )
			bullet.SetFriend();

		// GAK 双枪子弹创建
		if(DoubleBullet)
		{
			bullet2 = BulletManager.instance.CreateBullet(BULLET_TYPE.Glod);
			bullet2.SetAttribute( angel , weapon.Color , weapon.damage , weapon.RealCrit() );
			attackPosition.y += 20;
			bullet2.transform.position = attackPosition;
			// This is a separate roll. If the first bullet was deadly, DeadlyTimes was set this
			// frame, so with a ratio up to 100 this one lands inside the cooldown.
			bullet2.kInfo_HeadShoot.isDeadly = JudgeDead();
			if( isFriend )
				bullet2.SetFriend();
		}
	}

	/// <summary>
	/// A roll is allowed only after (100 - Gold_HeadShot_Ratio) * 0.01 seconds since the last
	/// deadly bullet, and it succeeds with Gold_HeadShot_Ratio percent odds. With a ratio of 30
	/// that means a 0.7 s wait and a 30 in 100 chance.
	/// </summary>
	private bool JudgeDead()
	{
		if( Time.time <= DeadlyTimes + ( 100 - WeaponSkillConstant.Gold_HeadShot_Ratio ) * 0.01f )
		{
			// 此时还在冷却时间内.
			return false;
		}
		else
		{
			// 冷却期已经过了.
			if( Random.Range( 0 , 100 ) < WeaponSkillConstant.Gold_HeadShot_Ratio )
			{
				DeadlyTimes = Time.time;
				return true;
			}
			else
			{
				return false;
			}
		}
	}








}
