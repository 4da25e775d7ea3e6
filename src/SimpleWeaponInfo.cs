/*
 * Shows a small preview of the item offered by a gashapon egg, either a weapon or a material. The
 * weapon overload fills the icon, stars, frame and stats through GameConstant helpers, then sets
 * the descriptions and layout by egg way. The material overload switches to the material panel,
 * sets the stars, frame, icon and description, and clears the weapon texts. Both overloads set the
 * outer title through SetParentName, and hide and show move the panel vertically without
 * deactivating it.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;

/// <summary>
/// 简易武器显示
/// </summary>
public class SimpleWeaponInfo : MonoBehaviour {

    public GameObject weaponInfoParent;                                      // 整个武器容器
    public GameObject materialInfoParent;                                    // 整个材料容器

    public SpriteText nameParent;                                            // 武器外名字

    public SpriteText name;                                                  // 武器内名字
    public SpriteAnimation sprite;                                           // 武器
    public GameObject obj_AttParent;                                         // 一些属性的父节点
    public SpriteText attack;                                                // 攻击力
    public SpriteText rate;                                                  // 速度
    public SpriteText capacity;                                              // 承重
    public SpriteText maxLevel;                                              // 最大等级
    public SpriteText weaponLevel;                                           // 笑脸等级

    public SpriteAnimation attribute;                                        // 属性

    public GameObject obj_GoldFrame;                                         // 金色框
    public GameObject obj_SilverFrame;                                       // 银色框
    public GameObject obj_CopperFrame;                                       // 铜色框

    public List<GameObject> obj_Stars;                                       // 笑脸

    public SpriteText monopolize_Deac_1;                                     // monopolize武器文字 多行
    public SpriteText monopolize_Deac_2;
    public SpriteText normalGems_Deac_1;                                     // normalGems武器文字 多行

    public SpriteText material_Descript;                                     // 材料描述
    public SpriteText material_Deac_1;                                       // 材料描述


    /// <summary>
    /// 初始化武器信息显示
    /// </summary>
    /// <param name="_weapon"></param>
    public void Init(Weapon _weapon,EggWay _type)
    {
        GameConstant.SettingWeaponInfo(_weapon, attribute, sprite.gameObject, obj_Stars, weaponLevel);
        GameConstant.SettingWeaponFrame(_weapon, obj_GoldFrame, obj_SilverFrame, obj_CopperFrame, name);
        GameConstant.SettingWeaponAttribute(_weapon, attack, rate, capacity, null);
        // The outer title is set before the switch, so the probability-up case below can clear it
        // again.
        SetParentName(_type);


        obj_AttParent.SetActive(true);

        // FriendValue has no case here, so a weapon shown that way keeps the description texts
        // from the previous call.
        switch(_type)
        {
            case EggWay.Gem:
                name.Text = string.Empty;
                monopolize_Deac_1.Text = string.Empty;
                monopolize_Deac_2.Text = string.Empty;

                // Gem previews lift the stats block and show only the gem description.
                obj_AttParent.transform.localPosition = new Vector3(0,28,0);
                normalGems_Deac_1.Text = GlobalText.Gashapon_Two_Name + ": " + GlobalText.NormalGems_Description;
                break;
            case EggWay.UniqueOne:
                normalGems_Deac_1.Text = string.Empty;

                // Unique-one previews put the weapon description into the inner name and fill both
                // monopolize lines.
                name.Text = GameConstant.GetWeaponDescInfo(_weapon);

                obj_AttParent.transform.localPosition = Vector3.zero;
                monopolize_Deac_1.Text = GlobalText.Monopolize_Description_1;
                monopolize_Deac_2.Text = GlobalText.Monopolize_Description_2;
                break;
            case EggWay.ProbabilityUp:
                nameParent.Text = string.Empty;
                name.Text = string.Empty;
                monopolize_Deac_1.Text = string.Empty;
                monopolize_Deac_2.Text = string.Empty;
                normalGems_Deac_1.Text = string.Empty;
                break;
        }
        weaponInfoParent.SetActive(true);
        materialInfoParent.SetActive(false);

    }
    /// <summary>
    /// 初始化材料信息
    /// </summary>
    /// <param name="_material"></param>
    public void Init(MaterialBase _material,EggWay _type)
    {
        weaponInfoParent.SetActive(false);
        materialInfoParent.SetActive(true);
        obj_AttParent.SetActive(false);
        // Hides the star slots from the material's star count upward, then shows the ones below
        // it. With 3 stars and 5 slots, slots 3 and 4 are hidden and slots 0 to 2 are shown.
        for (int i = _material.star; i < obj_Stars.Count; i++)
        {
            obj_Stars[i].SetActive(false);
        }

        for (int i = 0; i < _material.star; i++)
        {
            obj_Stars[i].SetActive(true);
        }

        GameConstant.SettingMaterialFrame(_material.star, obj_GoldFrame, obj_SilverFrame, obj_CopperFrame, _material.name,name);
        // The material icon is drawn into the weapon sprite slot at 0.6 scale.
        MaterialManager.instacne.CreateMaterial(sprite, new Vector3(0.6f, 0.6f, 0.6f), _material.id);
        material_Descript.Text = GlobalText.NormalCoins_Dexcription_1 + _material.describe;

        material_Deac_1.Text = GlobalText.Gashapon_One_Name + ": " + GlobalText.NormalCoins_Dexcription;

        SetParentName(_type);
        // Weapon-only texts are cleared so a previous weapon preview does not show through.
        name.Text = string.Empty;
        monopolize_Deac_1.Text = string.Empty;
        monopolize_Deac_2.Text = string.Empty;
        normalGems_Deac_1.Text = string.Empty;
    }

    private void SetParentName(EggWay _type)
    {
        // ProbabilityUp has no case, so the outer title keeps its previous text unless the caller
        // clears it.
        switch(_type)
        {
            case EggWay.FriendValue:
                this.nameParent.Text = GlobalText.Gashapon_One_Name;
                break;
            case EggWay.Gem:
                this.nameParent.Text = GlobalText.Gashapon_Two_Name;
                break;
            case EggWay.UniqueOne:
                this.nameParent.Text = GlobalText.Gashapon_Three_Name;
                break;
        }
        
    }

    /// <summary>
    /// 隐藏sprite动画
    /// </summary>
    public void HidespriteAnimations()
    {
        // Hides the panel by moving it to y 1000 with x and z unchanged; the object stays active.
        transform.localPosition = new Vector3(transform.localPosition.x,1000f,transform.localPosition.z);
    }

    /// <summary>
    /// 显示sprite动画
    /// </summary>
    public void ShowspriteAnimations()
    {
        // Restores the shown height of y 62, keeping x and z.
        transform.localPosition = new Vector3(transform.localPosition.x,62f,transform.localPosition.z);
    }
}
