/*
 * Handles conventional guns. InitData sets the spread (bulletOff) and recoil cap by weapon type,
 * and picks a bullet skin by rarity. UpdateProgress fires when the button is held, shootTimer has
 * reached shootInterval and no reload is running. ShootAction spawns the bullet with a random
 * angle offset.
 */
using UnityEngine;

/// <summary>
/// 常规枪械
/// </summary>
public class NormalFight : WeaponFight{
	private int recoilValue;			// 后坐力
	protected NormalBullet bullet;
	private int MaxRecoil;
	protected Vector3 attackPosition;
	protected BULLET_TYPE bulletType;
	protected int bulletOff;

	public override void InitData ()
	{
		base.InitData ();
		
		// Weapon types not listed here leave bulletOff and MaxRecoil at 0, which gives no spread.
		if( weapon.weaponType == WEAPON_TYPE.Assault_Rifles )
		{
			bulletOff = 2;
			MaxRecoil = 10;
		}
		else if( weapon.weaponType == WEAPON_TYPE.Handguns )
		{
			bulletOff = 1;
			MaxRecoil = 5;
		}
		else if( weapon.weaponType == WEAPON_TYPE.Light_Machine_Guns )
		{
			bulletOff = 3;
			MaxRecoil = 20;
		}
		else if( weapon.weaponType == WEAPON_TYPE.Sub_Machine_Guns )
		{
			bulletOff = 2;
			MaxRecoil = 5;
		}

		#region 设置子弹皮肤
		// Handguns use the pistol skins and all other types use the normal skins. A rarity outside
		// 1 to 3 falls back to the tier-3 skin.
		if( weapon.weaponType == WEAPON_TYPE.Handguns )
		{
			switch( weapon.rarity )
			{
			case 1 :
				bulletType = BULLET_TYPE.Pistol_1;
				break;
			case 2 :
				bulletType = BULLET_TYPE.Pistol_2;
				break;
			case 3 :
				bulletType = BULLET_TYPE.Pistol_3;
				break;
			default :
				bulletType = BULLET_TYPE.Pistol_3;
				break;
			}
		}
		else
		{
			switch( weapon.rarity )
			{
			case 1 :
				bulletType = BULLET_TYPE.Normal_1;
				break;
			case 2 :
				bulletType = BULLET_TYPE.Normal_2;
				break;
			case 3 :
				bulletType = BULLET_TYPE.Normal_3;
				break;
			default :
				bulletType = BULLET_TYPE.Normal_3;
				break;
			}
		}
		#endregion
	}

	public override void UpdateProgress ()
	{
		base.UpdateProgress ();
		if( isButtonDown && shootTimer >= shootInterval && !isReload )
		{
			// recoilValue climbs until it passes MaxRecoil, so it stops at MaxRecoil + 1.
			// Releasing the left button resets it to 0.
			if( recoilValue <= MaxRecoil )
			{
				recoilValue ++;
			}
			Shoot();
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			recoilValue = 0;
		}
	}
	
	protected override void ShootAction ()
	{
		base.ShootAction ();
		bullet 			= BulletManager.instance.CreateBullet(bulletType);
		attackPosition 	= bulletOri.transform.position;
		attackPosition.z 		= 0;
		// Integer Random.Range excludes the maximum. With bulletOff 2 the offset is -2, -1, 0 or
		// 1, and with bulletOff 0 it is always 0.
		angel += Random.Range( -bulletOff , bulletOff );
		bullet.SetAttribute( angel , weapon.Color , weapon.damage , weapon.RealCrit() );
		bullet.transform.position = attackPosition;
		if( isFriend )
			bullet.SetFriend();
	}
}
