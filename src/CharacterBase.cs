/*
 * Shared behaviour for an on-screen shooter character. It aims a set of body-part objects toward a
 * direction, plays a short recoil and then restores the pose, and shows a reload bar while a timed
 * coroutine runs. It also swaps sprite sets by level and plays skill buff animations. Subclasses
 * call InitInBase before anything else: it sizes the recoil angle store, parents the equipped
 * weapons to their mount points and puts the active weapon in the last Component_Charactor slot.
 * ChangeDirection, Recoil and RecoilRecover share that array, recoil_LastAngle and the isShooting
 * flag, so aiming is frozen from Recoil until the scheduled RecoilRecover clears it.
 */
using System.Collections;
using EasyMotion2D;
using UnityEngine;

public class CharacterBase : MonoBehaviour
{
	public WeaponManager weaponManager;
	
	/// <summary>
	/// Body parts rotated together when aiming; the last slot is filled with the active weapon's
	/// object so that it turns and recoils with the body.
	/// </summary>
	public GameObject[] Component_Charactor;
	
	/// <summary>
	/// Per-part multiplier on the aim angle, indexed like Component_Charactor; InitLogic overwrites
	/// it with the shared CharactorAnimation values.
	/// </summary>
	public float[] componentRotationRate;
	
	public Transform Position_Charactor;
	
	public GameObject[] Position_Weapons;
	
	public EasyMotion2D.SpriteRenderer spriteRenderer;
	
	public SpriteAnimation spriteAnimation;
	
	public UIProgressBar ProgressBar_Reload;
	
	public GameObject Obj_ProgressBG;
	
	public GameObject Obj_ProgressBar;
	
	protected WEAPON_TYPE weaponType;
	
	public WeaponBattle[] currentEquipWeapons;
	
	public WeaponBattle currentWeapon;
	
	protected Quaternion target;
	
	protected Vector3 attackDir;
	
	protected bool isShooting;
	
	protected bool isButtonDown;
	
	/// <summary>
	/// Aim angle last applied to each part by ChangeDirection; recoil rotates relative to it and
	/// RecoilRecover returns each part to it.
	/// </summary>
	protected float[] recoil_LastAngle;
	
	protected string currentEquipName;

	protected int equipIndex;
	
	protected int currentEquipWeaponNumber;
	
	protected WEAPON_COLOR currentColor;
	
	public SpriteText Text_CurrentCap;
	
	public SpriteText Text_MaxCap;
	
	public PackedSprite reloadText;
	
	protected Vector3 temple_Dir;
	
	public GameObject characterHand;
	
	public EasyMotion2D.Sprite[] sprites_level0;
	
	public EasyMotion2D.Sprite[] sprites_level1;
	
	public EasyMotion2D.Sprite[] sprites_level2;
	
	protected bool isAutoShoot;
	
	public Transform Position_ShotgunP1;
	
	public Transform Position_ShotgunP2;
	
	public SpriteAnimation buffAnimation;
	
	protected bool isBreakReload;
	
	protected float reloadProgress;
	
	public GameObject reloadBtn;
	
	protected bool isreload;
	
	protected void InitInBase()
	{
		this.equipIndex = 0;
		this.isBreakReload = false;
		// Must be sized before any ChangeDirection or Recoil call, since both index it in step
		// with Component_Charactor.
		this.recoil_LastAngle = new float[this.Component_Charactor.Length];
		this.InitWeapon();
		this.InitLogic();
	}
	
	private void InitWeapon()
	{
		// The weapon at equipIndex, 0 at this point, becomes the current weapon.
		this.currentWeapon = this.currentEquipWeapons[this.equipIndex];
		this.currentEquipName = this.currentWeapon.weapon.WeaponName.ToString();
		for (int i = 0; i < this.currentEquipWeapons.Length; i++)
		{
			GameObject gameObject = null;
			// Looks for the mount point whose object name equals the weapon's name; a weapon with
			// no match is left where it is and stays active.
			for (int j = 0; j < this.Position_Weapons.Length; j++)
			{
				if (this.Position_Weapons[j].name == this.currentEquipWeapons[i].transform.name)
				{
					gameObject = this.Position_Weapons[j];
					break;
				}
			}
			if (!(gameObject == null))
			{
				this.currentEquipWeapons[i].gameObject.transform.parent = gameObject.transform;
				// Scale is reset after reparenting, then the weapon is snapped onto the mount
				// point's position.
				this.currentEquipWeapons[i].gameObject.transform.localScale = Vector3.one;
				this.currentEquipWeapons[i].gameObject.transform.position = gameObject.transform.position;
				// Only the weapon at equipIndex stays active and joins the aimed parts.
				if (i != this.equipIndex)
				{
					this.currentEquipWeapons[i].gameObject.SetActive(false);
				}
				else
				{
					this.Component_Charactor[this.Component_Charactor.Length - 1] = this.currentEquipWeapons[i].gameObject;
				}
			}
		}
	}
	
	private void InitLogic()
	{
		this.isShooting = false;
		this.Obj_ProgressBG.SetActive(false);
		this.Obj_ProgressBar.SetActive(false);
		this.reloadBtn.SetActive(false);
		this.componentRotationRate = CharactorAnimation.m_pIns.componentRotationRate;
		// The weapon count comes from the saved package, not from the array length; weapon cycling
		// wraps on this number.
		this.currentEquipWeaponNumber = GameRunningData.m_pIns.package.currentEquips.Count;
	}
	
	public void ChangeDirection(Vector3 _dir)
	{
		// Aiming is frozen during recoil so that RecoilRecover restores the angle the recoil
		// started from.
		if (this.isShooting)
		{
			return;
		}
		// Vector3.Angle gives 0 to 180 degrees from the +x axis, and negating it below the axis
		// makes the angle signed; for example (0,-1) gives 90, which becomes -90.
		float angle = Vector3.Angle(new Vector3(1f, 0f, 0f), _dir);
		if (_dir.y < 0f)
		{
			angle = -angle;
		}
		for (int i = 0; i < this.Component_Charactor.Length; i++)
		{
			// Each part turns by its own share of the angle; for example -90 with rate 0.5 turns
			// that part to -45 degrees.
			this.target = Quaternion.AngleAxis(angle * this.componentRotationRate[i], Vector3.forward);
			if (this.Component_Charactor[i] != null)
			{
				this.Component_Charactor[i].transform.rotation = this.target;
				this.recoil_LastAngle[i] = angle * this.componentRotationRate[i];
			}
			else
			{
				UnityEngine.Debug.LogError("Component_Charactor == null");
			}
		}
	}
	
	public void Recoil(float[] _recoilRotationRate, float recoilRotationDuraction, float _recoilBack)
	{
		// A new recoil is ignored while the previous one is still waiting for RecoilRecover.
		if (this.isShooting)
		{
			return;
		}
		this.isShooting = true;
		// Sniper rifles and shotguns kick backwards: every part except the weapon moves 8 units
		// along local -x, and the weapon moves by _recoilBack. Other weapons rotate each part by
		// its offset on top of its last aim angle.
		if (this.currentWeapon.weapon.weaponType == WEAPON_TYPE.Sniper_Rifles || this.currentWeapon.weapon.weaponType == WEAPON_TYPE.Shotguns)
		{
			for (int i = 0; i < this.Component_Charactor.Length - 1; i++)
			{
				this.Component_Charactor[i].transform.Translate(-8f, 0f, 0f);
			}
			this.Component_Charactor[this.Component_Charactor.Length - 1].transform.Translate(_recoilBack, 0f, 0f);
		}
		else
		{
			for (int j = 0; j < this.Component_Charactor.Length; j++)
			{
				this.target = Quaternion.AngleAxis(this.recoil_LastAngle[j] + _recoilRotationRate[j], Vector3.forward);
				this.Component_Charactor[j].transform.rotation = this.target;
			}
		}
		// RecoilRecover runs after the duration, measured in scaled game time, and undoes the
		// kick.
		base.Invoke("RecoilRecover", recoilRotationDuraction);
	}
	
	protected void RecoilRecover()
	{
		if (!this.isShooting)
		{
			return;
		}
		if (this.currentWeapon.weapon.weaponType == WEAPON_TYPE.Sniper_Rifles || this.currentWeapon.weapon.weaponType == WEAPON_TYPE.Shotguns)
		{
			for (int i = 0; i < this.Component_Charactor.Length - 1; i++)
			{
				this.Component_Charactor[i].transform.Translate(8f, 0f, 0f);
			}
			// The weapon is snapped back to its mount rather than moved back by _recoilBack.
			this.Component_Charactor[this.Component_Charactor.Length - 1].transform.localPosition = Vector3.zero;
		}
		else
		{
			for (int j = 0; j < this.Component_Charactor.Length; j++)
			{
				this.target = Quaternion.AngleAxis(this.recoil_LastAngle[j], Vector3.forward);
				this.Component_Charactor[j].transform.rotation = this.target;
			}
		}
		this.isShooting = false;
	}
	
	protected bool IsReturn()
	{
		// True when time is nearly stopped, the result screen is up or the game is over; per-frame
		// work is skipped in those states.
		return Time.timeScale < 0.01f || GameRunningData.m_pIns.m_State == UI_STATE.Result || GameRunningData.m_pIns.isGameOver;
	}

	private void Update()
	{
		if (this.IsReturn())
		{
			return;
		}
		this.currentWeapon.UpdateProgress();
	}
	
	public void Shoot(int _leftBullet)
	{
		if (this.Text_CurrentCap != null)
		{
			this.Text_CurrentCap.Text = _leftBullet + string.Empty;
		}
		// In sub-stage 0 only the counter is updated and the reload button is not toggled.
		if (GameRunningData.m_pIns.currentSubStage == 0)
		{
			return;
		}
		// Shows the reload button at 20% of capacity or less and hides it above that; for example,
		// with capacity 30 it shows at 6 bullets and hides at 7.
		if ((float)_leftBullet <= (float)this.currentWeapon.weapon.capacity * 0.2f && !this.reloadBtn.activeSelf)
		{
			this.reloadBtn.SetActive(true);
		}
		else
		{
			if ((float)_leftBullet > (float)this.currentWeapon.weapon.capacity * 0.2 && this.reloadBtn.activeSelf)
			{
				this.reloadBtn.SetActive(false);
			}
		}
	}
	
	public void Reload(ReloadCallback callback, float _ratio, float _loadRatio)
	{
		// Prevents a second reload coroutine from starting while one is running.
		if (this.isreload)
		{
			return;
		}
		this.reloadBtn.SetActive(false);
		base.StartCoroutine(this.reloadContinue(callback, _ratio, _loadRatio));
	}
	
	private IEnumerator reloadContinue(ReloadCallback callback, float _ratio, float _loadRatio)
	{
		this.isreload = true;
		// realTime is the full reload length and temp the time still left, and progress is 1 -
		// temp/realTime. A _loadRatio below 1 therefore starts the bar partly full: reloadTime 2,
		// _ratio 1 and _loadRatio 0.5 give realTime 2, temp 1 and a bar starting near 0.5.
		float realTime = this.currentWeapon.weapon.reloadTime * _ratio;
		float temp = _loadRatio * realTime;
		this.reloadProgress = 0f;
		this.ProgressBar_Reload.gameObject.SetActive(true);
		this.Obj_ProgressBG.SetActive(true);
		this.Obj_ProgressBar.SetActive(true);
		if (this.reloadText != null)
		{
			this.reloadText.gameObject.SetActive(true);
		}
		if (this.weaponType == WEAPON_TYPE.Assault_Rifles || this.weaponType == WEAPON_TYPE.Sub_Machine_Guns || this.weaponType == WEAPON_TYPE.Light_Machine_Guns)
		{
			SoundController.m_pIns.PlaySoundByName("BigWeaponReload");
		}
		else if (this.weaponType == WEAPON_TYPE.Handguns)
		{
			SoundController.m_pIns.PlaySoundByName("SmallWeaponReload");
		}
		else if (this.weaponType == WEAPON_TYPE.Sniper_Rifles)
		{
			SoundController.m_pIns.PlaySoundByName(string.Empty);
		}
		else
		{
			SoundController.m_pIns.PlaySoundByName("sound-Shotguns Loading");
		}
		// Counts down one fixed step per physics tick; the loop runs while temp is not negative,
		// so the last value set is slightly above 1.
		while (temp >= 0f)
		{
			temp -= Time.fixedDeltaTime;
			this.ProgressBar_Reload.Value = 1f - temp / realTime;
			this.reloadProgress = this.ProgressBar_Reload.Value;
			yield return new WaitForFixedUpdate();
		}
		this.ProgressBar_Reload.gameObject.SetActive(false);
		this.Obj_ProgressBG.SetActive(false);
		this.Obj_ProgressBar.SetActive(false);
		if (this.reloadText != null)
		{
			this.reloadText.gameObject.SetActive(false);
		}
		if (this.Text_CurrentCap != null)
		{
			// The counter shows full capacity before the callback runs.
			this.Text_CurrentCap.Text = string.Empty + this.currentWeapon.weapon.capacity;
		}
		this.reloadBtn.SetActive(false);
		// isreload is cleared only after the callback, so a Reload call made from inside the
		// callback is ignored.
		callback();
		this.reloadProgress = 0f;
		this.isreload = false;
		yield break;
	}
	
	public void ChangeFacade(int _level)
	{
		EasyMotion2D.SpriteRenderer component;
		// The loop skips the last slot, which holds the weapon, and leaves part index 2 unchanged.
		// Every other part takes the sprite at its own index from the set for _level, and any
		// level other than 0 or 1 uses the level 2 set.
		for (int i = 0; i < this.Component_Charactor.Length - 1; i++)
		{
			component = this.Component_Charactor[i].GetComponent<EasyMotion2D.SpriteRenderer>();
			if (i != 2)
			{
				component.Clear();
				if (_level == 0)
				{
					component.AttachSprite(this.sprites_level0[i]);
				}
				else if (_level == 1)
				{
					component.AttachSprite(this.sprites_level1[i]);
				}
				else
				{
					component.AttachSprite(this.sprites_level2[i]);
				}
				component.Apply();
			}
		}
		// The hand takes the sprite at the weapon slot's index, so each sprite set needs an entry
		// for every Component_Charactor slot.
		component = this.characterHand.GetComponent<EasyMotion2D.SpriteRenderer>();
		component.Clear();
		if (_level == 0)
		{
			component.AttachSprite(this.sprites_level0[this.Component_Charactor.Length - 1]);
		}
		else if (_level == 1)
		{
			component.AttachSprite(this.sprites_level1[this.Component_Charactor.Length - 1]);
		}
		else
		{
			component.AttachSprite(this.sprites_level2[this.Component_Charactor.Length - 1]);
		}
		component.Apply();
	}
	
	public void ManualReload()
	{
		this.currentWeapon.ManualReload();
		this.reloadBtn.SetActive(false);
	}
	
	public void PlayBuffAnimation(int _index)
	{
		this.buffAnimation.StopAll();
		// Any running buff animation is stopped first; index 0, or any index not listed, leaves it
		// stopped.
		switch (_index)
		{
		case 0:
			break;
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
