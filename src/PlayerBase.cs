/*
 * Controls the player's gun. At start it picks weapon objects for the carried weapons, then
 * switches between them and a reserve weapon, aims the gun at a touched point and moves the player
 * up and down toward it. Every switch keeps currentWeapon, weaponObj and shootTrigger in step, and
 * aiming and movement act on weaponObj, the switched weapon's parent. changeWeaponDir stores the
 * touched point that MoveToPoint reads, so it must run first for that point to be current. Outside
 * survive mode reloads cost gold, and a player who can't pay is moved to the reserve weapon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerBase : MonoBehaviour {

	/// <summary>
	/// 枪的上边角度
	/// </summary>
	private const float Max_Angle=14f;
	/// <summary>
	/// 枪的下边最大角度
	/// </summary>
	private const float Min_Angle=-14f;

   [HideInInspector]
	public GameObject		weaponObj;//武器初始化的时候 设置的父级mount
	public GameObject	position;//武器最开始的位置 设置没有用
	public WeaponFight[]	weaponSprites;//检查场景中存在的武器 尽量保证武器数量与武器实际的数量相同
	[HideInInspector]
	public WeaponFight[]	currentEquips;//当前携带的武器
	 [HideInInspector]
	public WeaponFight	currentWeapon;//当前武器
	public WeaponFight  reserveWapon;//后备武器
	public float			moveSpeed;//玩家上下移动的移动速率
	public  Animator		anim;//玩家动画
	
	protected  Ray						ray;//光线状态 即射线
	protected  RaycastHit				hit;//碰撞检测
	protected  Vector2					point;//碰撞点
	private    string					shootTrigger;//控制玩家开枪的动画条件

	private float Top_Range;
	private float Bottom_Range;

	private int currentIndex;

	public BattleUIControler UIController;
	public PlayerBuffer playerBuffer;
	public UIButton Button_changeWeapon1;
	public UIButton Button_changeWeapon2;
	public UIButton Button_changeWeapon3;
	public UIButton Button_Reload;
	void Start()
	{
		InitWeapons ();
		int index = GameRunningData.m_pIns.userInfo.character;

		// Points the weapon and reload buttons at this script, so the methods they invoke run
		// here.
		Button_changeWeapon1.scriptWithMethodToInvoke = this;
		Button_changeWeapon2.scriptWithMethodToInvoke = this;
		Button_changeWeapon3.scriptWithMethodToInvoke = this;
		Button_Reload.scriptWithMethodToInvoke = this;

		// EquipManager sets its instance in Awake, which Unity runs before Start for objects
		// loaded with the scene.
		EquipManager.instance.ChangeEquipmentByStar (6);
	}
	
	/// <summary>
	/// 初始化路径上的武器
	/// </summary>
	void InitWeapons ()
	{
		// With no carried weapons, currentEquips stays unset and the reserve weapon becomes the
		// current weapon.
		if (GameRunningData.m_pIns.package.currentEquips.Count > 0)
		{
			currentEquips = new WeaponFight[GameRunningData.m_pIns.package.currentEquips.Count];
			for (int i = 0; i < GameRunningData.m_pIns.package.currentEquips.Count; i ++)
			{
				// Weapon name values count from 1, so value n selects weaponSprites[n-1]; the
				// object for each weapon must sit at that slot.
				int index = (int)GameRunningData.m_pIns.package.weapons [GameRunningData.m_pIns.package.currentEquips [i]].WeaponName;
				currentEquips[i] = weaponSprites [index - 1];
				currentEquips[i].weapon = GameRunningData.m_pIns.package.weapons [GameRunningData.m_pIns.package.currentEquips [i]];
				WeaponManager.Instance.InitByWeapon (currentEquips[i].weapon,currentEquips[i].gameObject,Vector3.one);
				//			初始化武器信息
				currentEquips [i].character = this;
				currentEquips [i].InitData ();
			}
			currentWeapon = currentEquips[0];
			UIController.ShowCurrentWeaponIcon (currentWeapon.weapon.WeaponName);
			UIController.ShowCapacityInfo (currentWeapon.weapon.capacity,currentWeapon.leftBullet);

			currentIndex = 0;
			// Aiming and moving use this parent, not the weapon object itself.
			weaponObj = currentWeapon.transform.parent.gameObject;
			ChooseShootAnim (currentWeapon.shootType,currentWeapon.shootSpeed);
			//删除其他武器
			foreach (WeaponFight wf in weaponSprites)
			{
				wf.gameObject.SetActive(false);
			}
			currentWeapon.gameObject.SetActive (true);
		}
		
		
		reserveWapon.weapon = GameRunningData.m_pIns.package.weapons [1];//越久的武器在前边 默认的都在里面的前边 新获得的在后面
		reserveWapon.character = this;
		reserveWapon.InitData ();
		//加载武器的动画
		WeaponManager.Instance.ChangeStyle(reserveWapon.weapon,reserveWapon.gameObject.GetComponent<EasyMotion2D.SpriteAnimation>());
		if (currentWeapon == null)
		{
			currentWeapon = reserveWapon;
			weaponObj = currentWeapon.transform.parent.gameObject;
			ChooseShootAnim (currentWeapon.shootType,currentWeapon.shootSpeed);
		}
	}

	/// <summary>
	/// 切换下一个武器
	/// </summary>
	private void ChangeNextWeapon ()
	{
		UIBattle_Tutorial.instance.ChangeWeaponEnd ();
		ChangeWeapon (GetNextIndex ());
	}

	/// <summary>
	/// 切换指定武器
	/// </summary>
	private void ChangeWeapon (int _index)
	{
		// An index of -1 selects the reserve weapon, which Reload uses when gold runs out. Indexes
		// at or past currentEquips.Length are ignored.
		if (_index == -1)
		{
			currentWeapon = reserveWapon;
			weaponObj = currentWeapon.transform.parent.gameObject;
			ChooseShootAnim (currentWeapon.shootType,currentWeapon.shootSpeed);
			for (int i = 0; i < currentEquips.Length; i ++)
			{
				currentEquips [i].gameObject.SetActive (false);
			}
			currentWeapon.gameObject.SetActive (true);
			UIController.ShowCapacityInfo (currentWeapon.weapon.capacity,currentWeapon.leftBullet);
			return;
		}
		if (_index < currentEquips.Length)
		{
			currentWeapon = currentEquips [_index];
			currentIndex = _index;
			weaponObj = currentWeapon.transform.parent.gameObject;
			ChooseShootAnim (currentWeapon.shootType,currentWeapon.shootSpeed);
			for (int i = 0; i < currentEquips.Length; i ++)
			{
				currentEquips [i].gameObject.SetActive (false);
			}
			reserveWapon.gameObject.SetActive (false);
			currentWeapon.gameObject.SetActive (true);
			SoundController.m_pIns.PlaySoundByName ("WeaponSwitch");
			UIController.ShowCurrentWeaponIcon (currentWeapon.weapon.WeaponName);
			UIController.BlingWeaponBorder (_index);
			UIController.ShowCapacityInfo (currentWeapon.weapon.capacity,currentWeapon.leftBullet);
		}
	}

	/// <summary>
	/// 切换武器时获得下一个武器的位置
	/// </summary>
	private int GetNextIndex ()
	{
		// Wraps to 0 after the last carried weapon: with three carried, index 2 goes back to 0.
		if (currentIndex >= GameRunningData.m_pIns.package.currentEquips.Count - 1)
		{
			return 0;
		}
		return currentIndex + 1;
	}

	
	private void ChooseShootAnim (int _index,float _speed)
	{
		
		// For shootType 0 to 3, this sets an idle state and a trigger name, and for 1 to 3 also a
		// firing speed parameter. A value of 5 clears the trigger, and any other value leaves the
		// previous animation and trigger in place.
		switch (_index)
		{
		case 0:
			anim.Play("Idel0");
			shootTrigger="gun0";
			break;
		case 1:
			anim.Play("Idel1");
			shootTrigger="gun1";
			anim.SetFloat("shotspeed1",_speed);
			break;
		case 2:
			anim.Play("Idel2");
			shootTrigger="gun2";
			anim.SetFloat("shotspeed2",_speed);
			break;
		case 3:
			anim.Play("Idel3");
			shootTrigger="gun3";
			anim.SetFloat("shotspeed3",_speed);
			break;
		case 5:
			anim.Play("Idel0");
			shootTrigger=string.Empty;
			break;
		}
	}
	
	public void Shoot ()
	{
		// Fires whatever trigger ChooseShootAnim last set for the current weapon.
		anim.SetTrigger(shootTrigger);
		
		UIController.UpdateBulletNum (currentWeapon.leftBullet);
	}

	void Update()
	{
		// While the game is over, the weapon's shooting progress stops updating.
		if(GameRunningData.m_pIns.isGameOver )
		{
			return ;
		}

		//计算当前武器射击进度
		currentWeapon.UpdateProgress();
	}
	
	#region 道具移动代码

	/// <summary>
	/// 手指控制
	/// </summary>
	/// <param name='_point'>
	/// _point.
	/// </param>
	public void MoveWithControl (Vector2 _point)
	{
		float inputDisY=0f;
		
		// A 10-unit dead zone around the touch keeps the player still when close. Movement stops
		// at y -150 going down and y 100 going up. The test reads weaponObj's height, but this
		// transform is the one moved.
		if(weaponObj.transform.position.y > _point.y + 10f)
		{
			if(weaponObj.transform.position.y > -150)
				inputDisY = -Time.deltaTime * moveSpeed;
		}
		else if(weaponObj.transform.position.y < _point.y - 10f)
			
		{
			if(weaponObj.transform.position.y < 100)
				inputDisY = Time.deltaTime * moveSpeed;
		}
		
		if(inputDisY==0)
		{
			anim.SetBool("move",false);
		}
		else
		{
			anim.SetBool("move",true);
		}
		this.transform.Translate(0, inputDisY, 0);
	}
	/// <summary>
	/// 根据点击屏幕的位置 给玩家一定的位移
	/// </summary>
	public void MoveToPoint ()
	{
		// tan(0.2443461) is about 0.249, so the still band grows with horizontal distance: a point
		// 100 units ahead leaves the gun still within about ±24.9 units of the point's height.
		Top_Range = (point.x - weaponObj.transform.position.x) * Mathf.Tan (0.2443461f);
		Bottom_Range = (point.x - weaponObj.transform.position.x) * Mathf.Tan (0.2443461f);

		float inputDisY = 0f;
		if(weaponObj.transform.position.y > point.y+Top_Range)
		{
			//实际上的距离/时间等于速度的值
			inputDisY = -Time.deltaTime * moveSpeed;
		}
		else if(weaponObj.transform.position.y < point.y-Bottom_Range)
			
		{
			// Moving down has no lower limit here; moving up stops at y 180.
			if(weaponObj.transform.position.y < 180f)
				inputDisY = Time.deltaTime * moveSpeed;
		}
		
		if(inputDisY == 0)
		{
			anim.SetBool("move",false);
		}
		else
		{
			anim.SetBool("move",true);
		}
		this.transform.Translate(0, inputDisY, 0);
	}

	/// <summary>
	/// 枪口转向点击的位置，角度限制在 Min_Angle..Max_Angle，dir 为枪口方向
	/// </summary>
	public float changeWeaponDir (Vector3 _point, out Vector2 dir)
	{
		point = _point;
		Vector3 aim = new Vector3 (_point.x - weaponObj.transform.position.x, _point.y - weaponObj.transform.position.y, 0f);
		// Vector3.Angle is unsigned (0 to 180), so the sign comes from aim.y. For example, aim
		// (100, 50) gives about 26.6°, which is clamped to 14, so dir becomes about (0.970,
		// 0.242).
		float angle = aim.y < 0 ? -Vector3.Angle (Vector3.right, aim) : Vector3.Angle (Vector3.right, aim);
		angle = angle > Max_Angle ? Max_Angle : (angle < Min_Angle ? Min_Angle : angle);
		dir = new Vector2 (Mathf.Cos (angle * Mathf.Deg2Rad), Mathf.Sin (angle * Mathf.Deg2Rad));
		weaponObj.transform.localEulerAngles = new Vector3 (0f, 0f, angle);
		return angle;
	}

	/// <summary>
	/// 玩家角色站立的动画
	/// </summary>
	public void StopMoveAnim ()
	{
		if (!anim.GetBool ("move"))
			return;
		
		anim.SetBool ("move", false);
	}
	#endregion
	
	public void ChangeSkin()
	{
		
	}
	
	/// <summary>
	/// 根据价格判断购买子弹
	/// </summary>
	public bool Reload (int _price)
	{
		// Survive mode reloads for free. Otherwise, with 50 gold and a price of 80, the player
		// switches to the reserve weapon and false is returned. With enough gold, the price is
		// taken and the UI refreshed.
		if (GameRunningData.m_pIns.isSurviveMode)
			return true;
		if (GameRunningData.m_pIns.userInfo.gold < _price)
		{
			ChangeWeapon (-1);
			return false;
		}
		GameRunningData.m_pIns.userInfo.gold -= _price;
		UIController.ShowBulletCost (_price);
		UIController.RefreshUIData ();
		return true;
	}
	
	public void PlayerBufferAnim (WEAPON_COLOR _color,float _duration)
	{
		StartCoroutine (IPlayerBuffer(_color,_duration));
	}
	
	// Counts the buffs played, so only the latest one's timer ends the effect.
	private int bufferPlays;

	private IEnumerator IPlayerBuffer (WEAPON_COLOR _color,float _duration)
	{
		int play = ++bufferPlays;
		playerBuffer.PlayAnim (_color);
		yield return new WaitForSeconds (_duration);
		// For example, take a 5-second buff at t=0 and a 4-second one at t=2. At t=5 the first
		// sees the counter has moved on, and the second keeps playing until t=6.
		if (play == bufferPlays)
			playerBuffer.PlayAnim (WEAPON_COLOR.NONE);
	}
	
	public void ChangeWeaponByIndex (string _index)
	{
		Debug.LogError ("changeqweaponing");
		// int.Parse throws on text that isn't an integer. The number goes straight to
		// ChangeWeapon, so -1 picks the reserve.
		int index = int.Parse (_index);
		ChangeWeapon (index);
	}

	public Weapon GetWeaponinfo()
	{
		return currentWeapon.weapon;
	}
}
