/*
 * Builds the scrollable weapon list from the package and keeps, in sprites, one item manager per
 * bag id. Other screens use that map to refresh an item's equipped, lock or info state by id. The
 * refresh methods ignore ids that have no item.
 */
using System.Collections.Generic;

using UnityEngine;

public class WeaponListManager : MonoBehaviour
{
    private Dictionary<int, ShopItemManager> sprites;

    public UIScrollList weaponsList;

    public GameObject pre_item;

    public GameObject SelectFrame;

    /// <summary>
    /// Next list position. InitWithWeapons advances it once per item added, and InsertItem places
    /// the AK47 item there.
    /// </summary>
    public int currentItemIndex;

    public static WeaponListManager instance = null;
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        sprites = new Dictionary<int, ShopItemManager>();
        InitWithWeapons();

        // Weapon 0 is shown first; FindWeaponBagid needs an item for id 0, or the lookup throws.
        SingleWeaponPanel.instance.Init(0, GameRunningData.m_pIns.package.weapons[0]);
        FindWeaponBagid(0);
    }

    public void InitWithWeapons()
    {
        weaponsList.ClearList(true);
        Dictionary<int, Weapon> _package = GameRunningData.m_pIns.package.weapons;

        foreach (KeyValuePair<int, Weapon> weaponInfo in _package)
        {
            // An unpurchased AK47 is left out of the list; InsertItem adds it later.
            if (weaponInfo.Value.WeaponName.Equals(WEAPON_NAME.AK47) && !weaponInfo.Value.IsWeaponPurchased())
            {
                continue;
            }
            RefreshOneItem(currentItemIndex++, weaponInfo.Value, weaponInfo.Key);
        }
    }

    public UIListItem RefreshOneItem(int position, Weapon _weapon, int _key)
    {
        UIListItem item = weaponsList.CreateItem(pre_item, position) as UIListItem;

        ShopItemManager _sprite = item.GetComponent<ShopItemManager>();
        _sprite.RefreshItemInfo(_key, _weapon);
        // Each bag id can be added only once; a repeat makes Add throw.
        sprites.Add(_key, _sprite);

        return item;
    }

    /// <summary>
    /// Builds the AK47 item before its purchased and unlocked flags are set, then saves the package
    /// and redraws the item's lock state.
    /// </summary>
    public void InsertItem()
    {
        RefreshOneItem(currentItemIndex, GameRunningData.m_pIns.package.weapons[GameRunningData.m_pIns.AK_PID], GameRunningData.m_pIns.AK_PID);
        GameRunningData.m_pIns.package.weapons[GameRunningData.m_pIns.AK_PID].SetWeaponPurchase();
        GameRunningData.m_pIns.package.weapons[GameRunningData.m_pIns.AK_PID].SetWeaponUnlock();

        ProfileManager.GetSingleton().SavePackageInfo();
        instance.EquipRefreshLock(GameRunningData.m_pIns.AK_PID);
    }

    public void ChangeEquipedInfo(int _index)
    {
        if (sprites.ContainsKey(_index))
        {
            sprites[_index].RefreshEquipedPicture();
        }
    }

    public void EquipRefreshLock(int _index)
    {
        if (sprites.ContainsKey(_index))
        {
            sprites[_index].RefreshLockStage();
        }
    }

    /// <summary>
    /// Moves the selection frame onto the item for _index. Unlike the refresh methods, this lookup
    /// throws on an unknown id.
    /// </summary>
    public void FindWeaponBagid(int _index)
    {
        SelectFrame.transform.parent = sprites[_index].transform;
        SelectFrame.transform.localPosition = new Vector3(0, 0, -20);
        SelectFrame.SetActive(true);
    }

    public void RefreshListItem(int _index)
    {
        if (sprites.ContainsKey(_index))
        {
            sprites[_index].RefreshItemInfo(_index, GameRunningData.m_pIns.package.weapons[_index]);
        }
    }
}
