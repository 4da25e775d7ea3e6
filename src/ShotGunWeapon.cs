/*
 * Makes the shotgun hitscan: a shot sends MSG_Game damage messages straight to targets instead of
 * spawning bullets. ShotgunShoot reorders the enemy list so the leftmost enemies come first. It
 * then passes bird hurricanes, followed by those enemies, to SendMessageToObj, which picks a
 * damage divisor by distance band. CreateShotgunMessage builds the message and sends it only to an
 * Enemy-tagged target inside the spread angle. hitNumber is shared across these calls and caps the
 * targets hit per shot at ShotgunHitNumber.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShotGunWeapon : WeaponFight {

	private MsgShotgun kInfo;

	private List<GameObject> beAttacker;

	private int m_Attack;

	public bool userOwnFire;

	public GameObject ShotgunP1;

	public GameObject ShotgunP2;

	private Vector3 EnemyDir;

	private GameObject temp;

	private int hitNumber;

	public float shotGunRecoil = 0.0f;

	public bool screenShake = false;

	public override void InitData(){

		base.InitData();
	}

	public override void UpdateProgress(){

		base.UpdateProgress();

		if(isButtonDown && shootTimer >= shootInterval && !isReload){

			Shoot();
		}
	}

	protected override void ShootAction(){

		base.ShootAction();

		ShotgunShoot();
	}

	protected void ShotgunShoot(){

		beAttacker = EnemyManager.m_pInstance.allEnemys;

		hitNumber = 0;

		int numHit = CombatData.m_pIns.ShotgunHitNumber;

		int repeatTimes = numHit;

		// With fewer enemies than the hit cap, only as many sorting passes run as there are
		// enemies.
		if(beAttacker.Count < numHit){

			repeatTimes = beAttacker.Count;
		}

		//step1

		for(var i = 0; i < repeatTimes; i++){

			// Each outer pass bubbles the smallest x of the unsorted tail down to index i. After
			// repeatTimes passes, the first repeatTimes entries are the leftmost enemies in
			// ascending x; a cap of 3 with 5 enemies sorts only the leftmost three. The swaps
			// reorder the List object held by EnemyManager, because beAttacker refers to that same
			// list.
			for(int m = (beAttacker.Count -1); m > i; m--){
				
				if(beAttacker[m].transform.position.x < beAttacker[m - 1].transform.position.x){
					
					temp = beAttacker[m- 1];
					
					beAttacker[m - 1] = beAttacker[m];
					
					beAttacker[m] = temp;
				}
			}
		}

		// fire hurricane

		try
		{
			// Hurricanes get hits before enemies. A return here ends the whole shot, and if this
			// loop throws, the catch lets the enemy pass still run.
			foreach(var enemy in BattleRunningData.instance.birdHurricanes)
			{
				if(hitNumber >= numHit){
					
					return;
				}

				SendMessageToObj(enemy);

			}
		}catch{

	}

		//step2

		foreach(GameObject enemy in beAttacker){

			// hitNumber rises only when a message is actually sent, so targets rejected by tag or
			// angle do not use up the cap.
			if(hitNumber >= numHit){

				return;
			}

			SendMessageToObj(enemy);
		}
	}



	/// <summary>
	/// Distance bands are measured from the weapon object. A target closer than P1 takes full
	/// damage; between P1 and P2 it takes half and is flagged far; beyond P2 it takes a tenth, also
	/// flagged far. With damage 100 these give 100, 50 and 10.
	/// </summary>
	private void SendMessageToObj(GameObject _object)
	{
		// 点分段方式
		if(Vector2.Distance(_object.transform.position, character.weaponObj.transform.position) <
			Vector2.Distance(character.weaponObj.transform.position, ShotgunP1.transform.position))
		{
			CreateShotgunMessage(_object, false,1);
		}
		if(Vector2.Distance(_object.transform.position, character.weaponObj.transform.position) > 
			Vector2.Distance(character.weaponObj.transform.position, ShotgunP1.transform.position) &&
			Vector2.Distance(_object.transform.position, character.weaponObj.transform.position) < 
			Vector2.Distance(character.weaponObj.transform.position, ShotgunP2.transform.position))
		{
			CreateShotgunMessage(_object, true,2);
		}
		if(Vector2.Distance(_object.transform.position, character.weaponObj.transform.position) >
			Vector2.Distance(character.weaponObj.transform.position, ShotgunP2.transform.position))
		{
			CreateShotgunMessage(_object, true,10);
		}
	}

	private void CreateShotgunMessage(GameObject _object, bool _isfar,int _coefficient)
	{
		Debug.Log(_coefficient);
		kInfo = new MsgShotgun();
		
		kInfo.color = weapon.Color;
		
		kInfo.isFriend = isFriend;

		kInfo.critRatio	= weapon.RealCrit();

		kInfo.isHeadShot = false;

		kInfo.isFar = _isfar;

		m_Attack = (int)weapon.damage; 

		// Integer division truncates, so damage 25 with divisor 10 becomes 2.
		m_Attack = m_Attack / _coefficient;

		kInfo.damege = m_Attack;

		// ShotgunOffest raises the aim point on the target before normalizing, which shifts the
		// angle test below.
		EnemyDir = new Vector3(_object.transform.position.x - character.weaponObj.transform.position.x, 
		                       _object.transform.position.y - character.weaponObj.transform.position.y + CombatData.m_pIns.ShotgunOffest,0.0f);

		EnemyDir = EnemyDir.normalized;

		// Random.Range with ints returns 0 to 99, so ShotgunHeadshotProbability works as a percent
		// chance.
		int headnumber = Random.Range(0,100);

		if(headnumber < CombatData.m_pIns.ShotgunHeadshotProbability){
			
			kInfo.isHeadShot = true;
		}
		else
		{
			
			kInfo.isHeadShot = false;
		}

		if(weapon.WeaponName == WEAPON_NAME.Zxal){

			kInfo.isLaser = true;
		}
		else{

			kInfo.isLaser = false;
		}
		// The spread test adds angel to the unsigned angle between +x and the enemy direction.
		// Only Enemy-tagged objects below ShotgunAngle receive the message and count toward
		// hitNumber.
		if(_object.tag == "Enemy" && Vector3.Angle(Vector3.right, EnemyDir) + angel < CombatData.m_pIns.ShotgunAngle){
			
			_object.SendMessage("MSG_Game", kInfo);

			hitNumber ++;
		}
	}
	
	protected override void ShowFireAnim(){

		if(weapon.WeaponName == WEAPON_NAME.Zxal){
			GameObject effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.Effect_Shotgun2, bulletOri.transform.position, weapon.Color);
			// The muzzle effect is rotated about z by angel, the same angle used in the spread
			// test.
			effect.transform.localEulerAngles = new Vector3(0.0f, 0.0f, angel);
		}
		else{
		
			GameObject effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.Effect_Shotgun, bulletOri.transform.position, weapon.Color);
			effect.transform.localEulerAngles = new Vector3(0.0f, 0.0f, angel);
		}
	}
}
