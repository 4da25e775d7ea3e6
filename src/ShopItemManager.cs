/*
 * Fills one weapon row in the shop list. RefreshItemInfo stores the row's index and weapon and
 * builds the weapon animation. It then shows at most one of three things: the gem unlock price,
 * the coin/gem/RMB purchase price, or the owned part with its equipped/owned badge. Prices and
 * badges are shown or hidden by scaling them to zero or one, while the hot-sale and new-weapon
 * tips use SetActive. RefreshLockStage and RefreshNewWeaponTip look the weapon up again in
 * GameRunningData's package by the stored index, so RefreshItemInfo must run first. Tapping the
 * row calls Invoke_DiaplayWeaponInfo, which opens SingleWeaponPanel and marks the weapon as seen.
 */
using UnityEngine;
using EasyMotion2D;

public class ShopItemManager : MonoBehaviour
{
    public SpriteAnimation anim_Weapon = null;
    public SpriteText title_Coin = null;
    public GameObject pic_Coin = null;
    public SpriteText title_Gem = null;
    public GameObject pic_Gem = null;
    public SpriteText title_Rmb = null;
    public GameObject pic_Rmb = null;
    public GameObject obj_LockStage = null;
    public GameObject obj_UnlockPar = null;
    public GameObject pic_Equiped = null;
    public GameObject pic_Owned = null;
    public GameObject pic_hotsale = null;
    public GameObject pic_NewWeaTip = null;

    public UIListItem item;

    /// <summary>
    /// Position in GameRunningData's package.weapons. RefreshLockStage, RefreshEquipedPicture and
    /// RefreshNewWeaponTip all look up the weapon or check currentEquips with this value.
    /// </summary>
    private int theIndex;
    private Weapon theWeapon = null;

    public void RefreshItemInfo (int _index, Weapon _weapon)
    {
        theIndex = _index;

        theWeapon = _weapon;

        WeaponManager.Instance.InitByWeapon (_weapon, this.anim_Weapon.gameObject, new Vector3 (0.4f, 0.4f, 1));

        UserInfo userInfo = GameRunningData.m_pIns.userInfo;

        if (_weapon.DoesTheWeaponUnlocked (userInfo.Days))
        {
            this.obj_LockStage.transform.localScale = Vector3.zero;
        }
        else
        {
            this.obj_LockStage.transform.localScale = Vector3.one;
        }

        // Every price title and the owned part are hidden first, so the branches below only switch
        // on the one that applies, and a second call for another weapon leaves no earlier price
        // showing.
        this.title_Coin.transform.localScale = Vector3.zero;
        this.title_Gem.transform.localScale = Vector3.zero;
        this.title_Rmb.transform.localScale = Vector3.zero;
        this.obj_UnlockPar.transform.localScale = Vector3.zero;

        // Example: a weapon still locked for the player's Days shows its UnlockPrice on the gem
        // title. Once unlocked but not bought with COSTTYPE.COINS, the coin title shows
        // PurchasePrice. Once bought, the owned part and the equip badge show.
        if (!_weapon.DoesTheWeaponUnlocked (userInfo.Days))
        {
            this.title_Gem.transform.localScale = Vector3.one;
            this.title_Gem.Text = _weapon.UnlockPrice.ToString ();
        }
        else if (!_weapon.IsWeaponPurchased ())
        {
            if (_weapon.purchaseSpendType == COSTTYPE.COINS)
            {
                this.title_Coin.transform.localScale = Vector3.one;
                this.title_Coin.Text = _weapon.PurchasePrice.ToString ();
            }
            if (_weapon.purchaseSpendType == COSTTYPE.GEMS)
            {
                this.title_Gem.transform.localScale = Vector3.one;
                this.title_Gem.Text = _weapon.PurchasePrice.ToString ();
            }
            else if (_weapon.purchaseSpendType == COSTTYPE.RMB)
            {
                this.title_Rmb.transform.localScale = Vector3.one;
                this.title_Rmb.Text = _weapon.PurchasePrice.ToString ();
            }
        }
        else
        {
            this.obj_UnlockPar.transform.localScale = Vector3.one;
            RefreshEquipedPicture ();
        }

        // The list item calls this private method by its name as a string, so renaming the method
        // without changing this string breaks the tap.
        this.item.methodToInvoke = "Invoke_DiaplayWeaponInfo";

        HaveHotSaleIcon (_weapon.WeaponName);

        RefreshNewWeaponTip ();
    }

    public void RefreshLockStage ()
    {
        // This method only hides things: the lock and the price titles are never switched back on
        // here. It calls the DoesTheWeaponUnlocked overload without a Days argument.
        Weapon _weapon = GameRunningData.m_pIns.package.weapons[this.theIndex];

        if (_weapon.DoesTheWeaponUnlocked ())
        {
            this.obj_LockStage.transform.localScale = Vector3.zero;
        }
        if (_weapon.IsWeaponPurchased ())
        {
            this.title_Coin.transform.localScale = Vector3.zero;
            this.title_Gem.transform.localScale = Vector3.zero;
            this.title_Rmb.transform.localScale = Vector3.zero;
            this.obj_UnlockPar.transform.localScale = Vector3.one;
            RefreshEquipedPicture ();
        }
    }

    public void RefreshEquipedPicture ()
    {
        // Both badges are cleared first, then exactly one is shown, depending on whether this
        // index is in currentEquips.
        this.pic_Equiped.transform.localScale = Vector3.zero;
        this.pic_Owned.transform.localScale = Vector3.zero;
        if (GameRunningData.m_pIns.package.currentEquips.Contains (this.theIndex))
        {
            this.pic_Equiped.transform.localScale = Vector3.one;
        }
        else
        {
            this.pic_Owned.transform.localScale = Vector3.one;
        }
    }

    private void Invoke_DiaplayWeaponInfo ()
    {
        GameConstant_StandAlone.SetSelectAudio (theWeapon);
        SingleWeaponPanel.instance.Init (theIndex, theWeapon);

        UserInfo userInfo = GameRunningData.m_pIns.userInfo;
        // Setting weaponUnlock[theIndex] to 1 and writing the list to the profile makes
        // RefreshNewWeaponTip hide this row's new-weapon tip. A weapon that is still locked keeps
        // its flag.
        if (GameRunningData.m_pIns.package.weapons[theIndex].DoesTheWeaponUnlocked (userInfo.Days))
        {
            GameRunningData.m_pIns.weaponUnlock[theIndex] = 1;
            EntityTool.ListToProfile (GameRunningData.m_pIns.weaponUnlock, "newWeapon", "wea");
            RefreshNewWeaponTip ();
        }

        WeaponListManager.instance.FindWeaponBagid (theIndex);

    }

    public void HaveHotSaleIcon (WEAPON_NAME name)
    {
        // Only the Laser weapon gets the hot-sale icon. Every other name hides it explicitly, so a
        // row refreshed for another weapon drops the icon.
        if (name.Equals (WEAPON_NAME.Laser))
        {
            this.pic_hotsale.SetActive (true);
        }
        else
        {
            this.pic_hotsale.SetActive (false);
        }
    }

    public void RefreshNewWeaponTip ()
    {
        // The tip starts hidden. It is shown only when the index is in range, the weapon is
        // unlocked for the current Days, and its weaponUnlock entry is still 0.
        this.pic_NewWeaTip.SetActive (false);

        UserInfo userInfo = GameRunningData.m_pIns.userInfo;
        ProfileManager.GetSingleton ().GetWeaponUnlock ();

        // An index at or past the package's weapon count logs an error and leaves the tip hidden,
        // without reading weaponUnlock.
        if (this.theIndex < GameRunningData.m_pIns.package.weapons.Count)
        {
            if (GameRunningData.m_pIns.package.weapons[this.theIndex].DoesTheWeaponUnlocked (userInfo.Days))
            {
                if (GameRunningData.m_pIns.weaponUnlock[this.theIndex] == 0)
                {
                    this.pic_NewWeaTip.SetActive (true);
                }
                else
                {
                    this.pic_NewWeaTip.SetActive (false);
                }
            }
        }
        else
        {
            Debug.LogError ("theIndex is Over!!! ");
        }
    }
}
