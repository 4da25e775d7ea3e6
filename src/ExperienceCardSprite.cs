/*
 * Fills an experience card display from a Weapon. The card color, icon and stars, the frame chosen
 * by star count, and the name prefix are all delegated to shared helpers in GameConstant and
 * UIMenu_DetailWeaponInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;

public class ExperienceCardSprite : MonoBehaviour
{
    public GameObject obj_Parent;
    public GameObject obj_Parent_Rarity;
    public GameObject obj_Parent_Frame;

    public GameObject obj_GoldFrame;
    public GameObject obj_SilverFrame;
    public GameObject obj_CopperFrame;
	
	public SpriteAnimation 			cardColor;
	public SpriteText 				text_Name;
	
	public GameObject		obj_ExperienceCard;
	public List<GameObject>	obj_Stars;
	
	public GameObject 		obj_ConstantNum;
	
	/// <summary>
	/// 設定經驗卡精靈
	/// </summary>
	/// <param name="_weapon">_weapon.</param>
	public void InitExperienceCard(Weapon _weapon)
	{
		// No extra stars target is passed here, as the last argument is null.
		GameConstant.SettingWeaponInfo(_weapon, cardColor, obj_ExperienceCard, obj_Stars, null);
        GameConstant.SetWeaponFrame(obj_GoldFrame,obj_SilverFrame,obj_CopperFrame,_weapon.star,false);
        UIMenu_DetailWeaponInfo.singleton.SetEnergyCardPrefix(text_Name, _weapon.star,false);
    }
}
