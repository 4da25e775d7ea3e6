/*
 * Drives one weapon during battle. InitData must run first: it sets the fire interval, fills the
 * magazine, picks a recoil preset and the shot sound source. Each frame UpdateProgress adds the
 * frame time to shootTimer and turns auto-targeting, mouse or touch input into aim and movement
 * calls on the character, using the shared isButtonDown, isPress and isMove flags. Shoot plays a
 * sound, spends a bullet, reloads at zero and then fires through ShootAction and ShootAnim.
 */
using UnityEngine;
using EasyMotion2D;

public class WeaponFight : MonoBehaviour
{
	[HideInInspector]
	public Weapon weapon;
	[HideInInspector]
	public PlayerBase character;
	//射击停顿帧数
	public int shootType;
	//开枪速度
	public float shootSpeed;
	public GameObject bulletOri;
	public SpriteAnimation animation;
	public string fireAnimationName;
	public string shootSoundName;
	//自动射击
	[HideInInspector]
	public bool isAutoShoot;
	[HideInInspector]
	public bool isFriend;
	protected Ray ray;
	protected RaycastHit hit;
	protected Vector2 dir;
	protected float angel;
	protected Vector3 bulletPostion;
	//射击间隔
	public float shootInterval;
	//子弹数量
	protected int capacity;
	[HideInInspector]
	private int _leftBullet;
	/// <summary>
	/// Touch indices of the aiming and moving fingers; -1 until a touch has hit a target or the
	/// player.
	/// </summary>
	private int index = -1;
	private int moveIndex = -1;
	private AudioSource audio;
	public AudioClip audioClip;
	private float backGroundStartTime;
	private float reloadProgress;
	private bool isManualReload;
	protected float shootTimer;
	protected float reloadTimer;
	protected bool isButtonDown;
	protected bool isPress;
	protected bool isMove;
	protected bool isReload;
	public bool userOwnRecoil;
	public float[] recoilRotationRate;
	public float recoilRotationDuration;
	/// <summary>
	/// Stored through DataEncry; reads clamp any negative result to 0.
	/// </summary>
	public int leftBullet
	{
		get
		{
			return DataEncry.IntDecry(_leftBullet) >= 0 ? DataEncry.IntDecry(_leftBullet) : 0;
		}
		set
		{
			_leftBullet = DataEncry.IntEncry(value);
		}
	}
	//初始数据
	public virtual void InitData()
	{
		// Treats rate as shots per minute: a rate of 600 gives 0.1 seconds between shots.
		shootInterval = 60.0f / weapon.rate;
		capacity = weapon.capacity;
		
		leftBullet = capacity;
		
		shootTimer = 0;
		reloadTimer = 0;
		
		isReload = false;
		isAutoShoot = false;
		// A Shotgun gets the big recoil preset, a Handgun the normal one, and every other type the
		// little one.
		if(!userOwnRecoil)
		{
			if(weapon.weaponType == WEAPON_TYPE.Shotguns)
			{
				recoilRotationRate = CharactorAnimation.m_pIns.recoilRotationRate_Big;
				recoilRotationDuration = CharactorAnimation.m_pIns.recoilRotationDuration_Big;
			}
			else if (weapon.weaponType == WEAPON_TYPE.Handguns)
			{
				recoilRotationRate = CharactorAnimation.m_pIns.recoilRotationRate_Normal;
				recoilRotationDuration = CharactorAnimation.m_pIns.recoilRotationDuration_Normal;
			}
			else
			{
				recoilRotationRate = CharactorAnimation.m_pIns.recoilRotationRate_Little;
				recoilRotationDuration = CharactorAnimation.m_pIns.recoilRotationDuration_Little;
			}
		}
		
		// Audio stays null when there is no clip or when setting the volume throws. Shoot then
		// falls back to SoundController.
		try 
		{
			audio = GetComponent<AudioSource>();
			if(audioClip != null)
			{
				audio.volume = GameRunningData.m_pIns.volum_Audio;
				audio.clip = audioClip;
			}
			else
			{
				audio = null;
			}
		}
		catch
		{
			audio = null;
		}
	}
	
	//战斗中每针的进度更新，主要为射击
	public virtual void UpdateProgress ()
	{
		shootTimer += Time.deltaTime;
		//判断射击
		if(isAutoShoot)
		{
			// With no enemy in range, the (1000,1000) result exceeds the 400 limit, so firing
			// stops.
			dir = GetNearerEnemyPosition();
			if(dir.x >= 400)
			{
				isButtonDown = false;
			}
			else
			{
				isButtonDown = true;
			}
			
		}
		else
		{
			if(Application.platform == RuntimePlatform.WindowsPlayer
			    ||Application.platform == RuntimePlatform.WindowsEditor
				||Application.platform == RuntimePlatform.OSXEditor
				||Application.platform == RuntimePlatform.OSXPlayer)
			{
				// Each early return below skips the rest of this frame's desktop handling.
				if(Input.GetMouseButtonDown(0))
				{
					ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					if (!Physics.Raycast(ray, out hit))
					{
						return;
					}
					if (null == hit.collider)
					{
						return;
					}
					// A press on anything but a target releases no fire. On the player it starts
					// drag-to-move instead.
					if(hit.transform.tag != "BattleTag" && hit.transform.tag != "Enemy" && hit.transform.tag != "Head")
					{
						if(hit.transform.tag == "PlayerTag")
						{
							isMove = true;
						}
						return;
					}
					isButtonDown = true;
				}
				else if (Input.GetMouseButtonUp(0))
				{
					isButtonDown = false;
					isMove = false;
					character.StopMoveAnim();
				}
				// While the button is held, aim at the ray hit point on a target.
				if(isButtonDown)
				{
					ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					if (!Physics.Raycast(ray, out hit))
					{
						return;
					}
					if (null == hit.collider)
					{
						return;
					}
					if(hit.transform.tag == "BattleTag" || hit.transform.tag == "Enemy" || hit.transform.tag == "Head")
					{
						angel = character.changeWeaponDir(hit.point, out dir);
						character.MoveToPoint();
					}
				}
				if(isMove)
				{
					ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					if (!Physics.Raycast(ray, out hit))
					{
						return;
					}
					if (null == hit.collider)
					{
						return;
					}
					if(hit.transform.tag == "PlayerTag" )
					{
						character.MoveWithControl(hit.point);
					}
				}
			}
			else
			{
				
				//判断开始射击
				if (Input.touchCount <= 0)
				{
					character.StopMoveAnim();
					return;
				}
				for(int f = 0, fend = Input.touchCount; f < fend; f++)
				{
					// A new or moving touch on a target becomes the aiming finger. A touch on the
					// player becomes the moving finger.
					if (Input.GetTouch(f).phase == TouchPhase.Began || Input.GetTouch(f).phase == TouchPhase.Moved)
					{
						ray = Camera.main.ScreenPointToRay(Input.GetTouch(f).position);
						if (!Physics.Raycast(ray, out hit))
						{
							continue;
						}
						if (null == hit.collider)
						{
							continue;
						}
						if(hit.transform.tag == "BattleTag" || hit.transform.tag == "Enemy" || hit.transform.tag == "Head")
						{
							index = f;
							isPress = true;
							isButtonDown = true;
						}
						else if(hit.transform.tag == "PlayerTag" )
						{
							isMove = true;
							isButtonDown = true;
							moveIndex = f;
						}
					}
					else if(Input.GetTouch(f).phase == TouchPhase.Ended || Input.GetTouch(f).phase == TouchPhase.Canceled)
					{
						isButtonDown = false;
						isPress = false;
						isMove = false;
					}
				}
				if(isMove || isPress)
				{
					character.StopMoveAnim();
				}
				if(isPress && index != -1 && index < Input.touchCount)
				{
					angel = character.changeWeaponDir(Camera.main.ScreenToWorldPoint(Input.GetTouch(index).position), out dir);
					// Moving toward the aim point only happens when a single finger is down.
					if(Input.touchCount == 1)
					{
						character.MoveToPoint();
					}
				}
				if(isMove && moveIndex != -1)
				{
					// With one finger dragging the player, the weapon is reset to point straight
					// right, angle 0.
					if(Input.touchCount == 1)
					{
						angel = 0;
						dir = new Vector2(1.0f,0.0f);
						character.weaponObj.transform.localEulerAngles = Vector3.zero;
					}
					character.MoveWithControl(Camera.main.ScreenToWorldPoint( Input.GetTouch(moveIndex).position));
				}
			}
		}
	}
	
	//射击
	protected virtual void Shoot()
	{
		// Zeroing the timer lets the next interval be measured from this shot.
		shootTimer = 0;
		if(audio!=null)
		{
			audio.Play();
		}
		else if(string.Empty != shootSoundName)
		{
			SoundController.m_pIns.PlaySoundByNameSolo(shootSoundName, isFriend);
		}
		else
		{
			SoundController.m_pIns.PlaySoundByNameSolo("sound-Shotguns");
		}
		//射击数量
		leftBullet--;
		//如果子弹射出，判断是否装子弹，或手动装子弹
		if(leftBullet <= 0)
		{
			if( Reload() )
			{
				leftBullet = capacity;
			}
			else
			{
				return;
			}
		}
		ShootAction();
	}
	
	/// <summary>
	/// Delegates to the character with the weapon's bullet price and returns whether the reload
	/// succeeded.
	/// </summary>
	public virtual bool Reload()
	{
		return character.Reload( weapon.BulletPrice );
	}
	
	protected virtual void ShowFireAnim()
	{
		if(fireAnimationName == string.Empty)
		{
			return;
		}
		// Picks the animation by colour suffix: "Fire" with BLUE plays "Fire_Blue". Unlisted
		// colours use the red clip.
		switch(weapon.Color)
		{
		case WEAPON_COLOR.RED:
			animation.Play(fireAnimationName + "_Red");
			break;
		case WEAPON_COLOR.BLUE:
			animation.Play(fireAnimationName + "_Blue");
			break;
		case WEAPON_COLOR.GREEN:
			animation.Play(fireAnimationName + "_Green");
			break;
		default:
			animation.Play(fireAnimationName + "_Red");
			break;
		}
	}
	
	/// <summary>
	/// Overridable step between bookkeeping and visuals; the default only plays the shot
	/// animations.
	/// </summary>
	protected virtual void ShootAction()
	{
		ShootAnim();
	}
	
	public virtual void ShootAnim()
	{
		character.Shoot();
		ShowFireAnim();
	}
	
	/// <summary>
	/// isButtonDown is set with the flag, so turning auto mode off also releases fire.
	/// </summary>
	public void SetAutoShoot(bool auto)
	{
		isAutoShoot = auto;
		isButtonDown = auto;
	}
	
	/// <summary>
	/// Returns the first tagged enemy found with x from -200 to 400, raised by shootOffSet, not the
	/// closest one.
	/// </summary>
	public Vector3 GetNearerEnemyPosition()
	{
		Vector3 nearEnemy = new Vector3(1000,1000,0);

		GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject enemy in enemys)
		{
			if(enemy.transform.position.x >= -200 && enemy.transform.position.x <= 400)
			{
				nearEnemy = enemy.transform.position;
				nearEnemy.y += CombatData.m_pIns.shootOffSet;
				break;
			}
		}
		return nearEnemy;
	}
	
	/// <summary>
	/// Empty hook for subclasses to override when the battle ends.
	/// </summary>
	public virtual void EndBattle()
	{
		
	}
}
