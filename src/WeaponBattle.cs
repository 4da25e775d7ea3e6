/*
 * Base gun behaviour for the weapon subclasses: ammo count, fire rate, reload, sound, fire
 * animation and recoil. A subclass's UpdateProgress advances shootTimer here, then calls Shoot
 * when the button is held, the interval has passed and no reload is running. Shoot plays a sound,
 * spends a round and runs the subclass's ShootAction, then the animation and recoil hooks, and
 * starts an automatic reload at zero. TurnBackGround and CheckReload together credit rounds for
 * time spent in the background.
 */
using UnityEngine;

public class WeaponBattle : MonoBehaviour {

	[HideInInspector] public Weapon weapon;

	[HideInInspector] public CharacterBase character;
	public GameObject bulletOri;

	public EasyMotion2D.SpriteAnimation animation;
	public string fireAnimationName;

	public string shootSoundName;

	[HideInInspector] public bool isAutoShoot = false;
	[HideInInspector] public bool isFriend = false; 

	protected Ray ray;
	
	protected RaycastHit hit;
	
	protected Vector3 dir;   //射击方向
	
	protected Vector3 bulletPostion; //发射子弹的参考原点
	
	protected float shootInterval;

	protected int capacity;

	[HideInInspector]
	private int _leftBullet;

	/// <summary>
	/// The count is stored only in DataEncry's encoded form. Every read and write, including ++ and
	/// --, goes through this decode and encode.
	/// </summary>
	public int leftBullet{
		get { return DataEncry.IntDecry( _leftBullet );}
		set { _leftBullet = DataEncry.IntEncry( value );}
	}

	private AudioSource audio;

	public AudioClip audioClip;

	private float backGroundStartTime = 0.0f;

	private float reloadProgress = 0.0f;

	private bool isManualReload = false;

	protected float shootTimer;

	protected float reloadTimer;

	protected bool isButtonDown;

	protected bool isReload;

	public bool userOwnRecoil;

	public float[] recoilRotationRate;

	public float recoilRotationDuration;

	public virtual void InitData(){

		// rate is rounds per minute, so rate 600 gives one shot every 0.1 seconds.
		shootInterval = 60.0f / weapon.rate;

		capacity = weapon.capacity;

		leftBullet = capacity;

		shootTimer = 0.0f;

		reloadTimer = 0.0f;

		isReload = false;

		isAutoShoot = false;

		// Shotguns get the big recoil preset, handguns the normal one and all other types the
		// little one, unless userOwnRecoil keeps the values set on the object.
		if(!userOwnRecoil){

			if(weapon.weaponType == WEAPON_TYPE.Shotguns){

				recoilRotationRate = CharactorAnimation.m_pIns.recoilRotationRate_Big;

				recoilRotationDuration = CharactorAnimation.m_pIns.recoilRotationDuration_Big;
			}
			else if(weapon.weaponType == WEAPON_TYPE.Handguns){

				recoilRotationRate = CharactorAnimation.m_pIns.recoilRotationRate_Normal;
				
				recoilRotationDuration = CharactorAnimation.m_pIns.recoilRotationDuration_Normal;
			}
			else{

				recoilRotationRate = CharactorAnimation.m_pIns.recoilRotationRate_Little;
				
				recoilRotationDuration = CharactorAnimation.m_pIns.recoilRotationDuration_Little;
			}
		}

		// Any exception here leaves audio null, which makes Shoot fall back to SoundController.
		try{
			audio = GetComponent<AudioSource>();

			if(audioClip != null){
				
				audio.volume = GameRunningData.m_pIns.volum_Audio;
				
				audio.clip = audioClip;
			}
			else
			{
				
				audio = null;
			}
		}catch{
			audio = null;
		}
	}

	public virtual void UpdateProgress(){

		shootTimer += Time.deltaTime;

	}

	protected virtual void Shoot(){

		shootTimer = 0.0f;

		if(audio != null){

			audio.Play();
		}else {

			// An empty shootSoundName plays the generic shotgun sound, without passing isFriend.
			if(string.Empty == shootSoundName){
				
				SoundController.m_pIns.PlaySoundByNameSolo("sound-Shotguns");
			}else{
				
				SoundController.m_pIns.PlaySoundByNameSolo(shootSoundName, isFriend);
			}
		}

		leftBullet --;

		// ShootAction runs after the round is spent, and character.Shoot receives the count left
		// after this shot.
		ShootAction();
		character.Shoot(leftBullet);
		
		ShowFireAnim();
		
		Recoil();



		if(leftBullet <= 0){

			isReload = true;

			// The callback refills to capacity, the value copied in InitData, and clears isReload
			// so firing resumes.
			character.Reload(delegate () {
				
				isReload = false;
				
				leftBullet = capacity;
				
			}, 1.0f, 1.0f);
		}
	}

	public void CheckReload(){

		// Must follow TurnBackGround, which set the start time and the reload progress used here.
		int backGroundResume = CalculateBGResume();

		// For an empty magazine, enough background refill completes it at once; otherwise the
		// reload restarts for what remains. For example, progress 0.2 with 5 of 20 rounds refilled
		// leaves 1 - 0.2 - 0.25 = 0.55.
		if(leftBullet <= 0){

			if(leftBullet + backGroundResume >= weapon.capacity){

				leftBullet = weapon.capacity;

				isReload = false;
			}
			else
			{
				// backGroundResume / capacity takes off the fraction of a magazine refilled in the background.
				float progress = 1.0f - reloadProgress - (float)backGroundResume / weapon.capacity;

				isReload = true;

				character.Reload(delegate () {
					
					isReload = false;
					
					leftBullet = capacity;
					
				}, 1.0f, progress);
			}

			return;
		}
		else if(reloadProgress != 0.0f && isManualReload){

			// A manual reload that was running when the game went to the background resumes at
			// manual speed for its remaining share.
			isReload = true;

			isManualReload = false;

			character.Reload(delegate () {
				
				isReload = false;

				leftBullet = capacity;
				
			}, Common.ManualReloadRatio, 1.0f - reloadProgress);

			return;
		}

		// In all other cases the refilled rounds are simply added and capped at the weapon's
		// capacity.
		leftBullet += backGroundResume;

		if(leftBullet > weapon.capacity){

			leftBullet = weapon.capacity;
		}

		isReload = false;
	}

	public void ManualReload(){

		isReload = true;

		isManualReload = true;

		character.Reload(delegate () {
			
			isReload = false;

			isManualReload = false;

			leftBullet = capacity;
			
		}, Common.ManualReloadRatio, Common.ManualReloadRatio);
	}

	public void TurnBackGround(float _reloadProgress){

		backGroundStartTime = Time.time;

		reloadProgress = _reloadProgress;
	}

	private int CalculateBGResume(){

		float timeInterval = Time.time - backGroundStartTime;

		// Time per round is reloadTime / capacity. With reloadTime 2 and capacity 20 that is 0.1
		// s, so 1 s away credits 10 rounds times BulletBackGroundResume, truncated to an int.
		return (int)(timeInterval / (weapon.reloadTime / weapon.capacity) * Common.BulletBackGroundResume);
	}

	protected virtual void Recoil(){

		character.Recoil(recoilRotationRate, recoilRotationDuration, 0.0f);
	}

	protected virtual void ShowFireAnim(){

		if(fireAnimationName == string.Empty){

			return;
		}

		// The colour picks the animation variant by suffix; colours other than blue and green use
		// the red one.
		switch( weapon.Color )
		{
		case WEAPON_COLOR.RED:
			animation.Play( fireAnimationName + "_Red" );
			break;
		case WEAPON_COLOR.BLUE:
			animation.Play( fireAnimationName + "_Blue" );
			break;
		case WEAPON_COLOR.GREEN:
			animation.Play( fireAnimationName + "_Green" );
			break;
		default:
			animation.Play( fireAnimationName + "_Red" );
			break;				
		}
	}

	protected virtual void ShootAction(){
		
	}

	public void SetAutoShoot(bool auto){

		isAutoShoot = auto;

		// Setting isButtonDown as well makes the subclasses' fire check treat auto mode as a held
		// button.
		isButtonDown = auto;
	}

	public Vector3 GetNearerEnemyPosition(){

		GameObject[] aimCandidates = GameObject.FindGameObjectsWithTag("Enemy");
		
		// Returned unchanged as (1000, 1000, 0) when no enemy lies in the x window.
		Vector3 aimPosition = new Vector3(1000, 1000, 0);
		
		// Takes the first Enemy-tagged object with x between -200 and 400, in the order the search
		// returns them, without comparing distances. shootOffSet then raises its y.
		foreach(GameObject ga in aimCandidates)
		{
			if(ga.transform.position.x >= -200 && ga.transform.position.x <= 400)
			{
				aimPosition = ga.transform.position;

				aimPosition.y += CombatData.m_pIns.shootOffSet;
				
				break;
			}
		}

		return aimPosition;
	}
}
