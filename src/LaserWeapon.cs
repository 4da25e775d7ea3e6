/*
 * Drives a continuous beam weapon. While the button is held and no reload is running, every update
 * shows the beam, casts a ray along dir and redraws the line to the nearest enemy or to x = 500.
 * Damage is only dealt when shootTimer reaches shootInterval. That tick spends one round, messages
 * the struck enemy, then chains hops through PopShoot to other enemies, one hop per popLightings
 * entry. poppedNames stops an enemy being hit twice in a chain. Releasing, reloading or EndBattle
 * hides every line and stops the sound.
 */
using UnityEngine;
using System.Collections.Generic;

public class LaserWeapon : WeaponFight{

	public Lighting LaserLine;	//直线激光
	private bool isLaser = false;
	
	private RaycastHit[] shothit;
	
	private Vector3 attackBeginPostion;		// 激光开始位置
	private Vector3 attackEndPosition;		// 激光结束位置
	private MsgLaser msgLaser;				// 激光消息码
	private float laserTime;
	
	private Collider[] colliders;
	private string hitEnemyName;
	private List<string> poppedNames = new List<string>();
	private Vector3 lastPoint;
	
	public Lighting[] popLightings;
	private int popindex;
	
	private EasyMotion2D.SpriteRenderer renderer;
	
	public override void InitData ()
	{
		base.InitData ();
		
		renderer		= animation.gameObject.GetComponent<EasyMotion2D.SpriteRenderer>();
		
		msgLaser		= new MsgLaser();
		msgLaser.color	= weapon.Color;
		msgLaser.isFriend = isFriend;
		msgLaser.critRatio = weapon.RealCrit();
		
		HideLaser();

		popindex = 0;
		// Picks the beam animation and line colour from the weapon colour. Any colour other than
		// green or blue falls back to red.
		switch(weapon.Color)
		{
		case WEAPON_COLOR.RED:
			animation.Play("Lighting -RFast");
			SetLineColor( WEAPON_COLOR.RED );
			break;
		case WEAPON_COLOR.GREEN:
			animation.Play("Lighting -GFast");
			SetLineColor( WEAPON_COLOR.GREEN );
			break;
		case WEAPON_COLOR.BLUE:
			animation.Play("Lighting -BFast");
			SetLineColor( WEAPON_COLOR.BLUE );
			break;
		default:
			animation.Play("Lighting -RFast");
			SetLineColor( WEAPON_COLOR.RED );
			break;
		}
	}
	
	public override void UpdateProgress ()
	{
		base.UpdateProgress ();
		if( isButtonDown && !isReload)
		{
			Shoot();
		}
		
		if( isReload )
		{
			HideLaser();
			PauseAudio();
		}
		
		if( !isButtonDown )
		{
			HideLaser();
			PauseAudio();
		}

		// Hides the beam in the very frame the left mouse button is released, as well as on every
		// frame the button is not held.
		if(Input.GetMouseButtonUp(0))
		{
			HideLaser();
			PauseAudio();
		}
	}
	
	protected override void Shoot ()
	{
		PlayAudio();
		ShootAction();
	}
	
	protected override void ShootAction ()
	{
		base.ShootAction ();
		attackBeginPostion = bulletOri.transform.position;
		attackBeginPostion.z = 0;
		ShowLaser();
		RayShoot();
		LaserLine.SetPosition(0,bulletOri.transform.position);
		LaserLine.SetPosition(1,attackEndPosition);
	}

	private void RayShoot()
	{
		popindex = 0;
		shothit = Physics.RaycastAll( attackBeginPostion , dir.normalized , 800 , Camera.main.cullingMask );
		// Extends the aim line from the weapon to x = 500. For a weapon at (0, 0) aiming along (2,
		// 1), y = 500 * 1 / 2 = 250.
		attackEndPosition.y = ( 500 - character.weaponObj.transform.position.x ) * dir.y / dir.x + character.weaponObj.transform.position.y;
		attackEndPosition.x = 500;
		
		// 判断是否打到敌人.
		int hitIndex = -1;
		for( int i = 0 ; i < shothit.Length ; i ++ )
		{
			if( shothit[i].transform.tag == "Enemy" || shothit[i].transform.tag == "Head" )
			{
				// The end point starts at x = 500, so a hit is kept only if it lies left of that.
				// The smallest x wins, and hits past x = 500 are ignored.
				if( attackEndPosition.x > shothit[i].point.x )
				{
					attackEndPosition = shothit[i].point;
					hitIndex = i;
				}
			}
		}
		
		// 判断伤害信息的发送.
		if( shootTimer >= shootInterval )
		{
			shootTimer = 0;
			leftBullet --;
			if( leftBullet <= 0 )
			{
				// When the last round is spent, the magazine is refilled only if Reload succeeds.
				// Otherwise the tick ends without dealing damage.
				if( Reload() )
				{
					SoundController.m_pIns.PlaySoundByNameSolo("LaserReloading");
					leftBullet = capacity;
				}
				else
					return;
			}
			
			if( hitIndex != -1 )
			{
				if( shothit[hitIndex].transform.tag == "Enemy" )
				{
					msgLaser.isHeadShoot = false;
				} 
				else if( shothit[hitIndex].transform.tag == "Head" )
				{
					msgLaser.isHeadShoot = true;
				}
				
				// Enemies are identified by their parent's name when they have one, so a head
				// collider and its body count as the same enemy for chain exclusion.
				if( shothit[hitIndex].transform.parent == null )
				{
					hitEnemyName = shothit[hitIndex].transform.name;
				}
				else 
				{
					hitEnemyName = shothit[hitIndex].transform.parent.name;
				}
				
				// count 0 marks the direct hit. Chain hops below send 1, 2 and so on.
				msgLaser.count = 0;
				msgLaser.damage = weapon.damage;
				shothit[hitIndex].transform.SendMessage("MSG_Game",msgLaser);
				
				lastPoint = attackEndPosition;
			
				// All hop lines are switched off before re-chaining, so lines from the previous
				// tick do not linger when the new chain is shorter.
				for( int i = 0 ; i < popLightings.Length ; i ++ )
					popLightings[i].SetEnable( false );

				poppedNames.Clear();
				poppedNames.Add( hitEnemyName );
				PopShoot( lastPoint );
				
			}
			else
			{
				for( int i = 0 ; i < popLightings.Length ; i ++ )
					popLightings[i].SetEnable( false );
			}
		}
	}



	/// <summary>
	/// Recursive chaining. Each call takes the first enemy in OverlapSphere order that is not
	/// already in poppedNames, which is not necessarily the closest one. It damages that enemy,
	/// draws a line to it and recurses from its position. The chain stops when popindex reaches
	/// popLightings.Length or when no new enemy is in range. With three lines there are at most
	/// three hops.
	/// </summary>
	private void PopShoot( Vector3 _position )
	{
		colliders = Physics.OverlapSphere( _position , WeaponSkillConstant.pop_Range );
		
		for( int i = 0 ; i < colliders.Length ; i ++ )
		{
			if( popindex >= popLightings.Length )
				break;
			
			if( colliders[i].transform.tag == "Enemy" )
			{
				// Every hop excludes the enemy first hit and all earlier hop targets.
				if( colliders[i].transform.parent == null && poppedNames.Contains( colliders[i].name ) )
					continue;
				
				if( colliders[i].transform.parent != null && poppedNames.Contains( colliders[i].transform.parent.name ) )
					continue;
				
				poppedNames.Add( colliders[i].transform.parent == null ? colliders[i].name : colliders[i].transform.parent.name );
				
				msgLaser.count = popindex + 1;
				msgLaser.isHeadShoot = false;
				colliders[i].gameObject.SendMessage( "MSG_Game" , msgLaser );

				popLightings[popindex].SetEnable( true );
				popLightings[popindex].SetPosition(0,lastPoint);
				// The next hop starts 50 units above the enemy's position. That raised point is
				// also where this line ends.
				lastPoint = colliders[i].transform.position;
				lastPoint.y += 50;
				popLightings[popindex].SetPosition(1,lastPoint);

				popindex ++;
				PopShoot( lastPoint );
				break;
			}
		}
	}
	
	/// <summary>
	/// 展示激光
	/// </summary>
	private void ShowLaser()
	{
		// Without this guard, the line and renderer would be re-enabled on every held frame.
		if(isLaser) return;
		isLaser = true;
		LaserLine.SetEnable(true);
		renderer.enabled = true;
	}

	/// <summary>
	/// 隐藏激光
	/// </summary>
	private void HideLaser()
	{
		isLaser = false;
		
		LaserLine.SetEnable(false);
		renderer.enabled = false;

		for( int i = 0 ; i < popLightings.Length ; i ++ )
			popLightings[i].SetEnable( false );
	}
	
	// 设置激光颜色
	private void SetLineColor( WEAPON_COLOR _color )
	{
		LaserLine.SetColor( _color );
		
		for( int i = 0 ; i < popLightings.Length ; i ++ )
			popLightings[i].SetColor( _color );
	}


	private void PlayAudio()
	{
		if( audio == null )
			return;

		// The play call is skipped while the clip is already playing, so holding the button does
		// not restart the sound each frame.
		if(!audio.isPlaying) audio.Play();
	}
	
	private void PauseAudio()
	{
		if( audio == null )
			return;

		if(audio.isPlaying) audio.Stop();
	}
	
	public override void EndBattle ()
	{
		HideLaser();
		PauseAudio();
	}
	
	
	
	
	

}
