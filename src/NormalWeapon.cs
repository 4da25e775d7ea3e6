/*
 * Fires single bullets whose vertical spread grows the longer the fire button is held. InitData
 * sets a recoil cap from the weapon type and a bullet tier from rarity. UpdateProgress counts
 * consecutive shots in recoilValue and calls the base Shoot, which calls ShootAction to spawn and
 * place the bullet. GetBulletOffset turns the current count into a random y offset, and releasing
 * the left mouse button resets the count to zero.
 */
using UnityEngine;

public class NormalWeapon : WeaponBattle {

	private int recoilValue;

	private RecoilType recoilType;

	private NormalBullet bullet;

	private Vector3 attackDir;

	/// <summary>
	/// Upper limit for recoilValue. It stays 0 for weapon types that InitData does not list, so
	/// those weapons stop at a count of 1.
	/// </summary>
	private int MaxRecoil;

	private Vector3 attackPosition;

	private BULLET_TYPE bulletType;

	public override void InitData(){

		base.InitData();
		if(weapon.weaponType == WEAPON_TYPE.Assault_Rifles){
			MaxRecoil = 10;
		}
		else if(weapon.weaponType == WEAPON_TYPE.Handguns){
			MaxRecoil = 5;
		}
		else if(weapon.weaponType == WEAPON_TYPE.Light_Machine_Guns){
			MaxRecoil = 20;
		}
		else if(weapon.weaponType == WEAPON_TYPE.Sub_Machine_Guns){
			MaxRecoil = 5;
		}
		if(weapon.weaponType == WEAPON_TYPE.Handguns)
		{
			// Rarity 1 to 3 picks the matching bullet tier, and any other rarity falls back to
			// tier 3.
			switch (weapon.rarity)
			{
			case 1:
				bulletType = BULLET_TYPE.Pistol_1;
				break;
			case 2:
				bulletType = BULLET_TYPE.Pistol_2;
				break;
			case 3:
				bulletType = BULLET_TYPE.Pistol_3;
				break;
			default:
				bulletType = BULLET_TYPE.Pistol_3;
				break;
			}
		}else{
			switch (weapon.rarity)
			{
			case 1:
				bulletType = BULLET_TYPE.Normal_1;
				break;
			case 2:
				bulletType = BULLET_TYPE.Normal_2;
				break;
			case 3:
				bulletType = BULLET_TYPE.Normal_3;
				break;
			default:
				bulletType = BULLET_TYPE.Normal_3;
				break;
			}
		}
	}

	public override void UpdateProgress(){

		base.UpdateProgress();

		if(isButtonDown && shootTimer >= shootInterval && !isReload){

			// The count grows while recoilValue <= MaxRecoil, so it tops out at MaxRecoil + 1. An
			// assault rifle reaches 11, which is Large recoil, and a handgun reaches 6, which is
			// Normal.
			if(recoilValue <= MaxRecoil){
				recoilValue ++;
			}

			Shoot();
		}

		if(Input.GetMouseButtonUp(0)){

			recoilValue = 0;
		}
	}

	protected override void ShootAction(){

		bullet = BulletManager.instance.CreateBullet(bulletType);

		attackDir = dir;

		attackDir.y += GetBulletOffset();

		attackPosition = bulletOri.transform.position;

		attackPosition.z = 0.0f;

		bullet.SetAttribute(0.1f, weapon.Color, weapon.damage, weapon.RealCrit());

		bullet.transform.position = attackPosition;

		if(isFriend){

			bullet.SetFriend();
		}
	}

	protected float GetBulletOffset(){

		if(recoilValue == 0){

			recoilType = RecoilType.None;
		}
		else if(recoilValue >= 1 && recoilValue <= 5){

			recoilType = RecoilType.Small;
		}
		else if(recoilValue >= 6 && recoilValue <= 10){

			recoilType = RecoilType.Normal;
		}
		else 
		{
			recoilType = RecoilType.Large;
		}

		// The RecoilType's integer value indexes the min and max tables for the band.
		float offset = Random.Range(CharactorAnimation.m_pIns.recoilParameter_Min[(int)recoilType], CharactorAnimation.m_pIns.recoilParameter_Max[(int)recoilType]);

		// Random.value above 0.6 negates the offset, so about 40% of shots are flipped.
		if(Random.value > 0.6f){

			offset = -offset;
		}

		return offset;
	}
}
