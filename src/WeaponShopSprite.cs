/*
 * Fills one shop entry for a weapon: a frame by star, an element animation by Color, star icons,
 * level text, the weapon sprite at 0.45 scale, and a name set through UIMenu_DetailWeaponInfo. It
 * stores the type and cost passed in and exposes the active frame's UIButton as button.
 */
using UnityEngine;
using EasyMotion2D;

public class WeaponShopSprite : DisplaySpirit {

	public GameObject goldFrame;
	public GameObject silverFrame;
	public GameObject cooperFrame;

	public SpriteText weaponNameText;
	public SpriteText weaponLvText;
	public GameObject[] stars;
	public SpriteAnimation weaponAttribute;

	public GameObject weaponSprite;

	[HideInInspector]
	public UIButton button;

	private int type;
	private int cost;

	public void Init(Weapon weapon,int _type,int _cost){
		type = _type;
		cost = _cost;
		// All frames are switched off first. A star of 2 or below, including 0, picks copper, 3
		// picks silver and 4 or more picks gold, and button comes from that frame.
		cooperFrame.SetActive(false);
		silverFrame.SetActive(false);
		goldFrame.SetActive(false);

		if(weapon.star <=2){
			cooperFrame.SetActive(true);
			button = cooperFrame.GetComponent<UIButton>();
		}else if(weapon.star == 3){
			silverFrame.SetActive(true);
			button = silverFrame.GetComponent<UIButton>();
		}else if(weapon.star >= 4){
			goldFrame.SetActive(true);
			button = goldFrame.GetComponent<UIButton>();
		}

		// Stopping first keeps a previous color's animation from running on a weapon with no
		// listed Color.
		weaponAttribute.StopAll();
		if(weapon.Color == WEAPON_COLOR.RED){
			weaponAttribute.Play("Weapon_Fire");
		}else if(weapon.Color == WEAPON_COLOR.BLUE){
			weaponAttribute.Play("Weapon_Water");
		}else if(weapon.Color == WEAPON_COLOR.GREEN){
			weaponAttribute.Play("Weapon_Tree");
		}

		for(int i = 0;i < 5;++i){
			stars[i].SetActive(false);
		}

		for(int i = 0;i < weapon.star;++i){
			stars[i].SetActive(true);
		}

		weaponLvText.Text = "" + weapon.Level;

		WeaponManager.Instance.InitByWeapon(weapon,weaponSprite,new Vector3(0.45f,0.45f,1));

		weaponNameText.Text = string.Empty;

		// <<修改商店的武器名称>>
		UIMenu_DetailWeaponInfo.singleton.SetWeaponNamePrefix(weaponNameText,weapon.WeaponName,weapon.star,true,false);

		weaponNameText.Text = "四星高级武器";
	}
}
