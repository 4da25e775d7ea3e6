/*
 * The player's character, which adds weapon cycling, weapon icons, color indicators and a
 * slow-motion skill release to the shared character behaviour. PreInit, reached through
 * SendMessage, runs the base setup and fills in the icons and bullet counters. Invoke_NextWeapon
 * and Invoke_PreviousWeapon wrap equipIndex within the equipped weapon count and hand over to
 * ChangeWeapon. ChangeWeapon cancels any running reload, activates only the chosen weapon and
 * refreshes the UI.
 */
using EasyMotion2D;
using UnityEngine;

public class Character_Player : CharacterBase
{
	public GameObject Pic_Blue;
	
	public GameObject Pic_Red;
	
	public GameObject Pic_Green;
	
	public SpriteText changeText;
	
	public SpriteAnimation release;
	
	public GameObject mask;
	
	public GameObject[] Pic_Icons;
	
	private void PreInit()
	{
		this.InitInBase();
		this.FreshWeaponIconColor();
		this.FreshWeaponIcon();
		this.mask.SetActive(false);
		this.reloadText.gameObject.SetActive(false);
		this.isButtonDown = false;
		this.Text_CurrentCap.Text = string.Empty + this.currentWeapon.leftBullet;
		this.Text_MaxCap.Text = "/" + this.currentWeapon.weapon.capacity;
	}
	
	private void CheckState()
	{
		if (GameRunningData.m_pIns.currentSubStage == 0)
		{
			// In sub-stage 0 every equipped weapon is set to shoot on its own.
			foreach (WeaponBattle weaponBattle in this.currentEquipWeapons)
			{
				weaponBattle.isAutoShoot = true;
			}
		}
	}
	
	private void ChangeWeapon()
	{
		// The reload progress so far is passed to the weapon being put away before the reload
		// coroutine is stopped.
		this.currentWeapon.TurnBackGround(this.reloadProgress);
		// Stopping all coroutines cancels reloadContinue before it reaches its own cleanup, so
		// isreload and the reload UI are reset here by hand.
		base.StopAllCoroutines();
		this.isreload = false;
		this.reloadText.gameObject.SetActive(false);
		this.Obj_ProgressBG.SetActive(false);
		this.Obj_ProgressBar.SetActive(false);
		SoundController.m_pIns.PlaySoundByName("WeaponSwitch");
		this.currentWeapon = this.currentEquipWeapons[this.equipIndex];
		this.currentEquipName = this.currentWeapon.weapon.WeaponName.ToString();
		for (int i = 0; i < this.currentEquipWeaponNumber; i++)
		{
			if (this.currentEquipWeapons[i] != null)
			{
				this.currentEquipWeapons[i].gameObject.SetActive(false);
			}
		}
		this.currentWeapon.gameObject.SetActive(true);
		// The new weapon takes the last aimed-part slot so that aiming and recoil move it.
		this.Component_Charactor[this.Component_Charactor.Length - 1] = this.currentWeapon.gameObject;
		this.FreshWeaponIconColor();
		this.FreshWeaponIcon();
		this.currentWeapon.CheckReload();
		this.Text_CurrentCap.Text = string.Empty + this.currentWeapon.leftBullet;
		this.Text_MaxCap.Text = "/" + this.currentWeapon.weapon.capacity;
	}
	
	private void FreshWeaponIcon()
	{
		for (int i = 0; i < this.Pic_Icons.Length; i++)
		{
			// Icons are matched to the current weapon by object name.
			if (this.Pic_Icons[i].transform.name != this.currentEquipName)
			{
				this.Pic_Icons[i].SetActive(false);
			}
			else
			{
				this.Pic_Icons[i].SetActive(true);
			}
		}
	}
	
	private void FreshWeaponIconColor()
	{
		// Neighbouring indexes wrap around; for example, with 3 weapons and equipIndex 0, the
		// previous index is 2 and the next is 1.
		int prevIndex = this.equipIndex - 1;
		if (prevIndex < 0)
		{
			prevIndex = this.currentEquipWeaponNumber - 1;
		}
		int nextIndex = this.equipIndex + 1;
		if (nextIndex >= this.currentEquipWeaponNumber)
		{
			nextIndex = 0;
		}
		WEAPON_COLOR prevColor = this.currentEquipWeapons[prevIndex].weapon.Color;
		WEAPON_COLOR nextColor = this.currentEquipWeapons[nextIndex].weapon.Color;
		this.Pic_Blue.SetActive(false);
		this.Pic_Red.SetActive(false);
		this.Pic_Green.SetActive(false);
		if (this.currentWeapon.weapon.Color == WEAPON_COLOR.BLUE)
		{
			this.Pic_Blue.SetActive(true);
		}
		else if (this.currentWeapon.weapon.Color == WEAPON_COLOR.RED)
		{
			this.Pic_Red.SetActive(true);
		}
		else if (this.currentWeapon.weapon.Color == WEAPON_COLOR.GREEN)
		{
			this.Pic_Green.SetActive(true);
		}
		// With one weapon the switch hint is hidden and made transparent; otherwise its text takes
		// the next weapon's color.
		if (this.currentEquipWeaponNumber == 1)
		{
			this.changeText.transform.parent.gameObject.SetActive(false);
			this.changeText.SetColor(new Color(0f, 0f, 0f, 0f));
			return;
		}
		switch (nextColor)
		{
		case WEAPON_COLOR.RED:
			this.changeText.SetColor(MyColor.RED);
			break;
		case WEAPON_COLOR.BLUE:
			this.changeText.SetColor(MyColor.BLUE);
			break;
		case WEAPON_COLOR.GREEN:
			this.changeText.SetColor(MyColor.GREEN);
			break;
		}
	}
	
	public void Invoke_NextWeapon()
	{
		if (this.currentEquipWeaponNumber == 1)
		{
			return;
		}
		// The tutorial step is reported before the pause check, so it happens even while paused.
		if (GameRunningData.m_pIns.currentSubStage == 2 && GameRunningData.m_pIns.userInfo.tutorialProgress == 9)
		{
			UIBattle_Tutorial.instance.ChangeWeaponEnd();
		}
		if (GameRunningData.m_pIns.isPause)
		{
			return;
		}
		this.equipIndex++;
		if (this.equipIndex >= this.currentEquipWeaponNumber)
		{
			this.equipIndex = 0;
		}
		this.ChangeWeapon();
	}
	
	public void Invoke_PreviousWeapon()
	{
		if (GameRunningData.m_pIns.isPause)
		{
			return;
		}
		this.equipIndex--;
		if (this.equipIndex < 0)
		{
			this.equipIndex = this.currentEquipWeaponNumber - 1;
		}
		this.ChangeWeapon();
	}
	
	public new void PlayBuffAnimation(int _index)
	{
		this.buffAnimation.StopAll();
		switch (_index)
		{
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
	
	public void ReleaseSkill(bool isShowAnim)
	{
		// Invoke runs on scaled time, so at timeScale 0.2 the 0.2 s delay lasts about 1 s of real
		// time and the 0.05 s delay about 0.25 s.
		Time.timeScale = 0.2f;
		if (isShowAnim)
		{
			this.release.StopAll();
			this.release.Play("ReleaseAnim");
			this.mask.SetActive(true);
			base.Invoke("EndReleaseSkill", 0.2f);
		}
		else
		{
			base.Invoke("EndReleaseSkill", 0.05f);
		}
	}
	
	private void EndReleaseSkill()
	{
		Time.timeScale = 1f;
		this.mask.SetActive(false);
	}
}
