/*
 * Fills one weapon card. It picks a frame by star count, shows that many stars, the level and a
 * roman-numeral skill level, and plays an element animation by Color. It then asks
 * WeaponManager.Instance to draw the weapon sprite at the given scale. Both Init overloads end in
 * ChangeBorder, and the index overload reads the weapon from the player's package.
 */
using UnityEngine;

public class WeaponBorder : MonoBehaviour {

	public GameObject weaponSprite;

	public GameObject goldFrame;
	public GameObject silverFrame;
	public GameObject copperFrame;

	public GameObject[] stars;

	public SpriteText levelText;

	public EasyMotion2D.SpriteAnimation animation;

	public SpriteText weaponSkillLevel;

	public void Init(int _index,Vector3 _scale){
		ChangeBorder(GameRunningData.m_pIns.package.weapons[_index],_scale);
	}

	public void Init(Weapon _weapon,Vector3 _scale){
		ChangeBorder(_weapon,_scale);
	}

	void ChangeBorder(Weapon _weapon,Vector3 _scale){
		gameObject.SetActive(true);

		// Stars 1–2 get copper, 3 gets silver and 4–5 get gold; any other value leaves the frames
		// as they were.
		if(_weapon.star >= 1 && _weapon.star <= 2){
			copperFrame.SetActive(true);
			silverFrame.SetActive(false);
			goldFrame.SetActive(false);
		}else if(_weapon.star == 3){
			copperFrame.SetActive(false);
			silverFrame.SetActive(true);
			goldFrame.SetActive(false);
		}else if(_weapon.star <= 5 && _weapon.star >= 4){
			copperFrame.SetActive(false);
			silverFrame.SetActive(false);
			goldFrame.SetActive(true);
		}

		// All five are switched on first so a reused card keeps no stale state. The next loop
		// hides from index star upward, so star 3 keeps stars 0–2 visible.
		for(int i = 0;i < 5;++i){
			stars[i].SetActive(true);
		}

		for(int i = _weapon.star;i < 5;++i){
			stars[i].SetActive(false);
		}

		if(!_weapon.isExpCard){
			levelText.gameObject.SetActive(true);
			levelText.Text = "" + _weapon.Level;
			// One-star weapons show no skill level.
			if(_weapon.star > 1){
				weaponSkillLevel.gameObject.SetActive(true);
				weaponSkillLevel.Text = GameConstant.GetRomanNumber(_weapon.SkillLevel);
			}else{
				weaponSkillLevel.gameObject.SetActive(false);
			}

		}else{
			levelText.gameObject.SetActive(false);
			weaponSkillLevel.gameObject.SetActive(false);
		}

		switch (_weapon.Color)
		{
		case WEAPON_COLOR.RED:
			animation.Play("Weapon_Fire");
			break;
		case WEAPON_COLOR.GREEN:
			animation.Play("Weapon_Tree");
			break;
		case WEAPON_COLOR.BLUE:
			animation.Play("Weapon_Water");
			break;
		default:
			break;
		}

		WeaponManager.Instance.InitByWeapon(_weapon,weaponSprite,_scale);
	}
}
