/*
 * Fires a visible sniper bullet with a trail line and resolves damage separately with one raycast
 * that pierces everything along the shot. RayShoot collects every hit and counts each root object
 * once. It starts a ShootHit coroutine for each Enemy or Head hit, delayed by distance over
 * bulletSpeed so damage lands about when the bullet would arrive. ShootHit reuses the single
 * MsgSnipe built in InitData and scales damage by decRatio according to how many targets this shot
 * has already damaged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SnipeWeapon : WeaponFight {

	private SnipeBullet bullet;

	private Vector3 attackDir;
	
	private Vector3 attackPosition;

	private Ray shootRay;

	private RaycastHit[] shootHit;

	private MsgSnipe message;

	private BULLET_TYPE bulletType;

	/// <summary>
	/// Used only to time hits: a target 400 units away takes damage 400 / 4000 = 0.1 seconds after
	/// the shot.
	/// </summary>
	private float bulletSpeed;

	private float hitDistance;

	private int shootCount;

	private float[] decRatio;

	/// <summary>
	/// Names of roots already hit by the current raycast, so several colliders on one object count
	/// once.
	/// </summary>
	private List<string> damageRecord;

	public bool isAttachDot;

	public override void InitData(){

		base.InitData();

		switch (weapon.rarity)
		{
		case 1:
			bulletType = BULLET_TYPE.Snipe_1;
			break;
		case 2:
			bulletType = BULLET_TYPE.Snipe_2;
			break;
		case 3:
			bulletType = BULLET_TYPE.Snipe_3;
			break;
		default:
			bulletType = BULLET_TYPE.Snipe_1;
			break;
		}

		// Created once. Color, crit and friend flags stay fixed, while damage, headshot and dot
		// fields are overwritten before each send.
		message = new MsgSnipe();
		message.color = weapon.Color;
		message.critRatio = weapon.RealCrit();
		message.isFriend = isFriend;
		bulletSpeed = 4000.0f;
		decRatio = CombatData.m_pIns.snipeRatio;
		damageRecord = new List<string>();
	}

	public override void UpdateProgress(){

		base.UpdateProgress();

		if(isButtonDown && shootTimer >= shootInterval && !isReload){

			Shoot();
		}
	}

	protected override void ShootAction(){

		base.ShootAction();

		shootCount = 0;

		bullet = (SnipeBullet)BulletManager.instance.CreateBullet(bulletType);

		attackPosition = bulletOri.transform.position;

		attackPosition.z = 0.0f;

		bullet.SetLine(BulletManager.instance.CreateLine(), attackPosition, weapon.Color);

		bullet.SetAttribute(angel, weapon.Color, weapon.damage, weapon.RealCrit());

		bullet.transform.position = attackPosition;

		// Points from the weapon object to the muzzle; building it as a Vector2 drops z.
		attackDir = new Vector2(attackPosition.x - character.weaponObj.transform.position.x, attackPosition.y - character.weaponObj.transform.position.y);

		attackDir.Normalize();

		RayShoot();
	}

	private void RayShoot(){

		damageRecord.Clear();

		// RaycastAll returns every collider within 800 units on the layers the main camera
		// renders, not just the first.
		shootHit = Physics.RaycastAll(attackPosition, attackDir, 800.0f, Camera.main.cullingMask);

		for(int i = 0; i < shootHit.Length; i++){

			// A hit is keyed by its own name when it has no parent, otherwise by its parent's
			// name. A child named ZombieShield is neither checked nor recorded.
			if(shootHit[i].transform.parent == null){

				if(damageRecord.Contains(shootHit[i].transform.name)){

					continue;
				}

				damageRecord.Add(shootHit[i].transform.name);
			}
			else if(shootHit[i].transform.name != "ZombieShield"){

				if(damageRecord.Contains(shootHit[i].transform.parent.name)){

					continue;
				}

				damageRecord.Add(shootHit[i].transform.parent.name);
			}

			hitDistance = Vector3.Distance(attackPosition, shootHit[i].transform.position);

			if(shootHit[i].transform.tag == "Enemy"){

				StartCoroutine(ShootHit(shootHit[i], false, hitDistance / bulletSpeed));
			}
			else if(shootHit[i].transform.tag == "Head"){

				StartCoroutine(ShootHit(shootHit[i], true, hitDistance / bulletSpeed));
			}
		}
	}

	private IEnumerator ShootHit(RaycastHit hit, bool isHeadShoot, float delay){

		yield return new WaitForSeconds(delay);

		// The target may have been disabled during the delay. Such hits are dropped without using
		// up a decRatio step.
		if(!hit.transform.gameObject.activeSelf)
		{
			yield break;
		}

		// Hits past the end of decRatio reuse its last ratio; with three ratios, the fourth and
		// later hits all use the third.
		if(shootCount > decRatio.Length - 1){

			shootCount = decRatio.Length - 1;
		}

		message.damage = (int)(weapon.damage * decRatio[shootCount]);

		if(isHeadShoot){

			message.isHeadShoot = true;
		}
		else{

			message.isHeadShoot = false;
		}

		// shootCount rises in the order the coroutines resume, which follows their distance-based
		// delays, so the nearest target gets decRatio[0].
		message.hitCount = shootCount;

		shootCount ++;

		if(isAttachDot){

			message.HashDotSkill = true;

			// Star levels 3, 4 and 5 each set the dot fields from their own constants.
			switch(weapon.star){

			case 3:
				message.dotDamage = WeaponSkillConstant.dotDamage_3;
				message.dotDuration = WeaponSkillConstant.dotDuration_3;
				message.dotInterval = WeaponSkillConstant.dotInterval_3;
				break;
			case 4:
				message.dotDamage = WeaponSkillConstant.dotDamage_4;
				message.dotDuration = WeaponSkillConstant.dotDuration_4;
				message.dotInterval = WeaponSkillConstant.dotInterval_4;
				break;
			case 5:
				message.dotDamage = WeaponSkillConstant.dotDamage_5;
				message.dotDuration = WeaponSkillConstant.dotDuration_5;
				message.dotInterval = WeaponSkillConstant.dotInterval_5;
				break;
			}
		}
		else{

			message.HashDotSkill = false;
		}

		EffectFactory.m_pInstance.CreateBossEffect(EFFECT_TYPE.Effect_SnipeHit, hit.point);

		hit.transform.SendMessage("MSG_Game", message);
	}
}
