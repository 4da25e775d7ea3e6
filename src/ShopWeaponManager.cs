/*
 * Runs a weapon carousel: registered sprites form a ring, and the one at index is centred with its
 * neighbours at ±240. Next and Pre slide the ring one step over 20 fixed updates, then HideOthers
 * snaps positions and hides the rest. isMove blocks new moves and purchases during a slide.
 * BuyWeapon passes the centred sprite's index to the success callback, or to the failure callback
 * when the bag is full.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopWeaponManager : MonoBehaviour 
{
    public GameObject Panel_weaponShop;

    private List<WeaponShopSprite> weaponShopSprites = new List<WeaponShopSprite>();
    /// <summary>
    /// Sprites moved during a slide; HideOthers rebuilds it, so HideOthers must run before the
    /// first Move.
    /// </summary>
    private List<WeaponShopSprite> scrollSprites = new List<WeaponShopSprite>(); 

    private int index;
    private bool isMove;


    private void Awake()
    {
        index = 1;
        isMove = false;
    }

    public void Init(WeaponShopSprite sprite)
    {
        weaponShopSprites.Add(sprite);
        sprite.gameObject.transform.parent = Panel_weaponShop.transform;
    }

    public void Next()
    {
        if (isMove)
            return;

        StartCoroutine(Move(-1));
    }

    public void Pre()
    {
        if (isMove)
            return;

        StartCoroutine(Move(1));
    }

    /// <summary>
    /// With fewer than three sprites the neighbours coincide, and the left position (-240) wins
    /// because it is tested first.
    /// </summary>
    public void HideOthers()
    {
        scrollSprites = new List<WeaponShopSprite>();

        for (int i = 0; i < weaponShopSprites.Count; i++)
        {
            if (i == GetIndex(index) || i == GetIndex(index - 1) || i == GetIndex(index + 1))
            {
                weaponShopSprites[i].gameObject.SetActive(true);
                scrollSprites.Add(weaponShopSprites[i]);

                if (i == GetIndex(index - 1))
                {
                    weaponShopSprites[i].transform.localPosition = new Vector3(-240, 8, 0);
                }
                else if (i == GetIndex(index + 1))
                {
                    weaponShopSprites[i].transform.localPosition = new Vector3(240, 8, 0);
                }
                else if (i == GetIndex(index))
                {
                    weaponShopSprites[i].transform.localPosition = new Vector3(0, 8, 0);
                }
            }
            else
            {
                weaponShopSprites[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Wraps any integer into 0..Count-1; e.g. -1 with 5 sprites gives 4. With no sprites the
    /// modulo throws.
    /// </summary>
    public int GetIndex(int _index)
    {
        int modR = _index % weaponShopSprites.Count;
        if (modR < 0)
            modR += weaponShopSprites.Count;
        return modR;
    }

    /// <summary>
    /// Next (dir -1) brings in the sprite two steps right at +480. Twenty steps of 12 move every
    /// scrolling sprite 240 left, one slot, and then index grows by 1.
    /// </summary>
    IEnumerator Move(int _dir)
    {
        isMove = true;

        weaponShopSprites[GetIndex(index - 2 * _dir)].transform.localPosition = new Vector3(480 * -_dir, 8, 0);
        weaponShopSprites[GetIndex(index - 2 * _dir)].gameObject.SetActive(true);
        scrollSprites.Add(weaponShopSprites[GetIndex(index - 2 * _dir)]);

        for (int i = 0; i < 20; i++)
        {
            foreach (WeaponShopSprite sprite in scrollSprites)
            {
                sprite.transform.Translate(12 * _dir, 0, 0);
            }

            yield return new WaitForFixedUpdate();
        }

        index -= _dir;
        HideOthers();

        isMove = false;
    }

    /// <summary>
    /// Buys the centred weapon: the success callback gets its catalog index (the sprite's index)
    /// and charges by the catalog entry; a full bag refuses the purchase.
    /// </summary>
    public void BuyWeapon(EventResult BuyWeaponSuccess, EventResult BuyWeaponFailed)
    {
        if (isMove)
            return;

        WeaponShopSprite sprite = weaponShopSprites[GetIndex(index)];
        Package package = GameRunningData.m_pIns.package;
        UserInfo user = GameRunningData.m_pIns.userInfo;
        // Weapons and materials share one limit, and reaching it exactly already counts as full.
        if (package.weapons.Count + package.materials.Count >= GameConstant.GetPackage_UpperLimit(user.level, user.bagEnlageTimes))
        {
            BuyWeaponFailed(sprite.index);
            return;
        }
        BuyWeaponSuccess(sprite.index);
    }
}
