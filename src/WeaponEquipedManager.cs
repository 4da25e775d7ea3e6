/*
 * Manages the three equipped weapon slots on the weapon screen. The slots live in GameRunningData
 * as curPri, curSec and curThiWeaponIndex, each holding a package bag id or -1 for empty,
 * alongside the currentEquips list of equipped ids. Each equip or unequip updates both, redraws
 * the slot's animation, saves, and refreshes the weapon panel and the list item.
 * ChangeEquipedLogic toggles a weapon: it clears the slot holding it, or else fills the first
 * empty slot. anim_Weapon is indexed by the integer value of EquipedSequence, so it needs one
 * entry per slot.
 */
using System.Collections.Generic;

using EasyMotion2D;
using UnityEngine;

public class WeaponEquipedManager : MonoBehaviour
{
    public static WeaponEquipedManager instance;

    public List<SpriteAnimation> anim_Weapon;

    public GameObject WarningWeaponFull;
    public SpriteText FullWarning1;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Default equipment is applied before Init reads the slot indexes.
        GameConstant_StandAlone.DefaultEquiped();

        WeaponListManager.instance.ChangeEquipedInfo(0);
        FullWarning1.Text = GlobalText_StandAlone.Text_Warning1;
        WarningWeaponFull.SetActive(false);

        Init();
    }

    public void Init()
    {
        int first = GameRunningData.m_pIns.curPriWeaponIndex;
        int second = GameRunningData.m_pIns.curSecWeaponIndex;
        int third = GameRunningData.m_pIns.curThiWeaponIndex;

        RefreshEquipedWeapons(EquipedSequence.FirstOne, first, (first == -1 ? false : true));
        RefreshEquipedWeapons(EquipedSequence.SecondOne, second, (second == -1 ? false : true));
        RefreshEquipedWeapons(EquipedSequence.ThirdOne, third, (third == -1 ? false : true));
    }

    /// <summary>
    /// When _isEquiped is true, the weapon is drawn at 0.3 scale into the slot's animation object.
    /// Otherwise the slot's animation is cleared and _bagId is not read.
    /// </summary>
    public void RefreshEquipedWeapons(EquipedSequence _type, int _bagId, bool _isEquiped)
    {
        Dictionary<int, Weapon> list = GameRunningData.m_pIns.package.weapons;

        if (_isEquiped)
            WeaponManager.Instance.InitByWeapon(list[_bagId],
                anim_Weapon[(int)_type].gameObject,
                new Vector3(0.3f, 0.3f, 1));
        else
            anim_Weapon[(int)_type].Clear();
    }

    public void ChangeEquipedLogic(int _bagId)
    {
        List<int> _currents = GameRunningData.m_pIns.package.currentEquips;
        // A full list blocks only new weapons; an id that is already equipped passes so it can be
        // unequipped.
        if (_currents.Count >= GameConstant_StandAlone.MaxEquipWeaponsCount && !_currents.Contains(_bagId))
        {
            WarningWeaponFull.SetActive(true);
            return;
        }

        int first = GameRunningData.m_pIns.curPriWeaponIndex;
        int second = GameRunningData.m_pIns.curSecWeaponIndex;
        int third = GameRunningData.m_pIns.curThiWeaponIndex;

        bool doesUnequiped = false;

        // Slots are checked in order, and only the first slot holding the id is cleared.
        if (first == _bagId)
        {
            GameRunningData.m_pIns.curPriWeaponIndex = -1;

            doesUnequiped = true;
            RefreshEquipedWeapons(EquipedSequence.FirstOne, _bagId, false);
        }
        else if (second == _bagId)
        {
            GameRunningData.m_pIns.curSecWeaponIndex = -1;

            doesUnequiped = true;
            RefreshEquipedWeapons(EquipedSequence.SecondOne, _bagId, false);
        }
        else if (third == _bagId)
        {
            GameRunningData.m_pIns.curThiWeaponIndex = -1;

            doesUnequiped = true;
            RefreshEquipedWeapons(EquipedSequence.ThirdOne, _bagId, false);
        }

        if (doesUnequiped)
        {
            GameRunningData.m_pIns.package.currentEquips.Remove(_bagId);

            ProfileManager.GetSingleton().SaveCurrentEquipWeapon();

            // ChangeWeaponState receives false here.
            SingleWeaponPanel.instance.ChangeWeaponState(!doesUnequiped);

            WeaponListManager.instance.ChangeEquipedInfo(_bagId);

            return;
        }

        bool doesEquiped = false;

        // When no slot is empty, nothing changes and nothing is saved.
        if (first == -1)
        {
            GameRunningData.m_pIns.curPriWeaponIndex = _bagId;

            RefreshEquipedWeapons(EquipedSequence.FirstOne, _bagId, true);
            doesEquiped = true;
        }
        else if (second == -1)
        {
            GameRunningData.m_pIns.curSecWeaponIndex = _bagId;

            RefreshEquipedWeapons(EquipedSequence.SecondOne, _bagId, true);
            doesEquiped = true;
        }
        else if (third == -1)
        {
            GameRunningData.m_pIns.curThiWeaponIndex = _bagId;

            RefreshEquipedWeapons(EquipedSequence.ThirdOne, _bagId, true);
            doesEquiped = true;
        }

        if (doesEquiped)
        {
            // Newly equipped ids go to the front of currentEquips.
            GameRunningData.m_pIns.package.currentEquips.Insert(0, _bagId);//push_front

            ProfileManager.GetSingleton().SaveCurrentEquipWeapon();

            SingleWeaponPanel.instance.ChangeWeaponState(doesEquiped);

            WeaponListManager.instance.ChangeEquipedInfo(_bagId);
        }
    }

    public void UnequipedWeqpon(EquipedSequence _type)
    {
        int first = GameRunningData.m_pIns.curPriWeaponIndex;
        int second = GameRunningData.m_pIns.curSecWeaponIndex;
        int third = GameRunningData.m_pIns.curThiWeaponIndex;

        // Starts true and turns false once a slot is cleared; ChangeWeaponState is called, with
        // false, only in that case.
        bool unequiped = true;

        switch (_type)
        {
            case EquipedSequence.FirstOne:
                if (first != -1)
                {
                    GameRunningData.m_pIns.curPriWeaponIndex = -1;
                    unequiped = false;

                    RefreshEquipedWeapons(EquipedSequence.FirstOne, first, false);
                    GameRunningData.m_pIns.package.currentEquips.Remove(first);
                    WeaponListManager.instance.ChangeEquipedInfo(first);
                }
                break;
            case EquipedSequence.SecondOne:
                if (second != -1)
                {
                    GameRunningData.m_pIns.curSecWeaponIndex = -1;
                    unequiped = false;

                    RefreshEquipedWeapons(EquipedSequence.SecondOne, second, false);
                    GameRunningData.m_pIns.package.currentEquips.Remove(second);
                    WeaponListManager.instance.ChangeEquipedInfo(second);
                }
                break;
            case EquipedSequence.ThirdOne:
                if (third != -1)
                {
                    GameRunningData.m_pIns.curThiWeaponIndex = -1;
                    unequiped = false;

                    RefreshEquipedWeapons(EquipedSequence.ThirdOne, third, false);
                    GameRunningData.m_pIns.package.currentEquips.Remove(third);
                    WeaponListManager.instance.ChangeEquipedInfo(third);
                }
                break;
            default:
                break;
        }

        // Saves even when the chosen slot was already empty.
        ProfileManager.GetSingleton().SaveCurrentEquipWeapon();
        if (!unequiped)
            SingleWeaponPanel.instance.ChangeWeaponState(unequiped);
    }

    private void Invoke_ClosePanel()
    {
        SoundController.m_pIns.PlaySoundByName("Back");
        WarningWeaponFull.SetActive(false);
    }

    public void EquipedWeaponAutomatically(int _bagid)
    {
        // Full at three equipped ids. Below that, ChangeEquipedLogic still toggles, so a weapon
        // that is already equipped is unequipped here.
        if (GameRunningData.m_pIns.package.currentEquips.Count >= 3)
        {
            WarningWeaponFull.SetActive(true);
            return;
        }

        ChangeEquipedLogic(_bagid);
    }
}
