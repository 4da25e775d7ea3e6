/*
 * Drives the weapon strengthening screen. The player picks a base weapon by package index and
 * toggles up to eight material weapons, while the controller keeps a running coin cost and
 * experience total for display. Invoke_Strengthen checks gold and warns about high-star materials
 * before calling Strengthen. Strengthen applies experience and level-ups to updateWeapon and sends
 * the result through C2SManager, first posting a tutorial node when tutorial progress is 12. The
 * server's success callback starts a coroutine that plays the door, light and upgrade animations;
 * AfterLevelUp then deducts gold, removes the materials and clears the selection. The static
 * instance, index and weaponIndexs are shared by every step, so SelectBaseWeapon must set index
 * before anything reads the package through it.
 */
using System.Collections;
using System.Collections.Generic;
using TDLib.Demo;
using UnityEngine;
using System;
using EasyMotion2D;

/// <summary>
/// This class should be on empty game object and control the strenthen page.
/// </summary>
public class StrengthenController : MonoBehaviour {

    /// <summary>
    /// Record weapon ids, standing for material weapons.
    /// </summary>
    private List<int> weaponIndexs;

    /// <summary>
    /// Weapon before strengthening.
    /// </summary>
    private Weapon oriWeapon;

    /// <summary>
    /// Update weapon data.
    /// </summary>
    private Weapon updateWeapon;

    /// <summary>
    /// Whether this strengthening is a super success.
    /// </summary>
    public bool isSuperSuccess;

    /// <summary>
    /// Weapon id removing from weapon list on UI after strenthening.
    /// </summary>
    public string[] removes;

    /// <summary>
    /// Singleton, controller instance.
    /// </summary>
    public static StrengthenController instance;

    /// <summary>
    /// Base weapon border component, viewer control.
    /// </summary>
    public WeaponBorder baseWeapon;

    /// <summary>
    /// Material weapons border containor.
    /// </summary>
    public WeaponBorder[] itemWeaponList;

    /// <summary>
    /// Package index of the base weapon, -1 when none is selected.
    /// </summary>
    public int index = -1;

    /// <summary>
    /// Control gold display.
    /// </summary>
    public SpriteText coins;

    /// <summary>
    /// Door panel of strengthening.
    /// </summary>
    public GameObject door;

    /// <summary>
    /// Door mask.
    /// </summary>
    public GameObject door_mask;

    /// <summary>
    /// Mask.
    /// </summary>
    public GameObject mask;

    /// <summary>
    /// Max level for skill level update.
    /// </summary>
    public SpriteText skillLvMax;

    /// <summary>
    /// Display pro description of strenthening success rate.
    /// </summary>
    public SpriteText successProDescribe;

    /// <summary>
    /// Consume money when strengthening.
    /// </summary>
    private int consumeCoin;

    /// <summary>
    /// Strenth exp that can be given on strenthening.
    /// </summary>
    private int provideExp;

    /// <summary>
    /// If tip is shown.
    /// </summary>
    private bool isShowTips;

    /// <summary>
    /// Is super tip shown.
    /// </summary>
    private bool isShowCarTips;

    /// <summary>
    /// Remould result.
    /// </summary>
    private int isRemouldSuccess;

    /// <summary>
    /// Check if weapon's skill is up.
    /// </summary>
    private bool isSkillLvup;

    /// <summary>
    /// Consume money text display.
    /// </summary>
    public SpriteText consumeCoin_txt;

    /// <summary>
    /// Consume copy, located in the middle of panel.
    /// </summary>
    public SpriteText consumeCoin_txt2;

    /// <summary>
    /// Strength exp that can be given on strenthening control.
    /// </summary>
    public SpriteText provideExp_txt;

    /// <summary>
    /// Limit of material weapon number.
    /// </summary>
    public SpriteText numLimit_txt;

    /// <summary>
    /// Hint for base weapon.
    /// </summary>
    public GameObject selectBase;

    /// <summary>
    /// Hint for material weapons.
    /// </summary>
    public GameObject selectItem;

    /// <summary>
    /// Show base weapon.
    /// </summary>
    public GameObject Obj_BaseWeapon;

    /// <summary>
    /// Show item weapons.
    /// </summary>
    public GameObject Obj_ItemWeapon;

    /// <summary>
    /// Is this a normal strength.
    /// </summary>
    private bool isNormal;

    /// <summary>
    /// Close animation, showing weapon card to from original to hidden.
    /// </summary>
    public SpriteAnimation closeAnimation;

    /// <summary>
    /// If the screen is touched after strenthening success.
    /// </summary>
    private bool isTouchScreen;

    /// <summary>
    /// Initialization.
    /// </summary>
    void Awake() {
        // The instance is set in Awake so other scripts can reach it before any Start runs. The
        // list is created here because RefeshInterface in Start reads its Count.
        StrengthenController.instance = this;
        weaponIndexs = new List<int>();
    }

    /// <summary>
    /// Initialization in the first time.
    /// </summary>
    void Start() {
        // With nothing chosen yet, this shows zero cost, zero experience and "0/8".
        this.RefeshInterface();
        door.SetActive(false);
        door_mask.SetActive(false);
        mask.SetActive(false);
        Obj_BaseWeapon.SetActive(false);
        Obj_ItemWeapon.SetActive(false);
        // Stops the success, close and light animations so none of them is left playing before a
        // strengthening begins.
        UIMenu_DetailWeaponInfo.singleton.anim_StrengthSuccess.StopAll();
        closeAnimation.StopAll();
        UIMenu_DetailWeaponInfo.singleton.anim_Light.StopAll();
        isShowTips = false;
        isShowCarTips = false;
        isRemouldSuccess = 0;

    }

    /// <summary>
    /// S, strengthen weapon.
    /// </summary>
    public void Strengthen() {
        UIMenuControl.singleton.normalWeaponSrollList.HideWeaponScrollBtn();
        isSkillLvup = false;
        door_mask.SetActive(true);

        // updateWeapon is the weapon that gets changed and sent to the server. oriWeapon is taken
        // before any change, and StrengthenSuccess shows it first.
        updateWeapon = GameRunningData.m_pIns.package.weapons[index].Clone();

        oriWeapon = updateWeapon.Clone();

        // Weapon level-up
        if (updateWeapon.CheckUpdate()) {
            // This branch runs only when CheckUpdate returns true; otherwise the max-level dialog
            // is shown. isSuperSuccess is cleared first because SuperSuccess can only set it to
            // true.
            isSuperSuccess = false;
            SuperSuccess();

            // The total starts from the weapon's current experience, so progress toward the next
            // level carries over.
            int exp = updateWeapon.exp;

            //Weapon item removing lists
            removes = new string[weaponIndexs.Count];

            // For each material, GetExp is counted at 1.5 times and truncated when its colour
            // matches the base, and at face value otherwise. For example, 30 becomes 45 for a
            // match and stays 30 for no match. The package indices are also kept as strings in
            // removes for RemoveWeapon after success.
            for (int i = 0; i < weaponIndexs.Count; i++) {
                Weapon weapon = GameRunningData.m_pIns.package.weapons[weaponIndexs[i]];

                // provide exp of material weapons, different color, different exp
                if (updateWeapon.Color == weapon.Color)
                {
                    exp += (int)(1.5f * weapon.GetExp());
                }
                else
                {
                    exp += weapon.GetExp();
                }

                removes[i] = "" + weaponIndexs[i];
            }
            if (isSuperSuccess)
            {
                // A super success adds half of the experience gained from the materials. For
                // example, with starting exp 10 and a total of 110, the gain is 100, half of it is
                // 50, and the total becomes 160.
                exp += (int)((exp - updateWeapon.exp) * 0.5f);
            }
            //Level-up and update exp
            while (exp >= updateWeapon.GetNeedExp()) {
                // Each pass spends the need of the current level and calls Update, so GetNeedExp
                // is read again for the next level. For example, 160 with needs of 100 and then
                // 120 gives one level-up and leaves 60.
                exp -= updateWeapon.GetNeedExp();
                updateWeapon.Update();
            }

            // Past the maximum level, CheckUpdate is called again and the experience bar is
            // zeroed. Otherwise the leftover is kept and the percentage is truncated; for example,
            // 60 of 120 gives 50.
            if (updateWeapon.Level > updateWeapon.GetMaxLv()) {
                updateWeapon.CheckUpdate();
                updateWeapon.exp = 0;
                updateWeapon.expPrecent = 0;
            } else {
                updateWeapon.exp = exp;
                updateWeapon.expPrecent = (int)(((float)updateWeapon.exp / updateWeapon.GetNeedExp()) * 100);
            }

            //Update weapon damage
            updateWeapon.UpdateDamage();
            // During tutorial step 12, node 13 is posted first, and WeaponStrength is called only
            // from its success callback.
            if (GameRunningData.m_pIns.userInfo.tutorialProgress > 0 && GameRunningData.m_pIns.userInfo.tutorialProgress == 12)      //Tutorial of strengthening
            {
                isNormal = true;
                C2SManager.m_pIns.PostTeachingNode(13, new EventResult(UploadTutorialForStrength_Success), new EventResult(UploadTutorialForStrength_Failed));
            }
            else
            {
                // isNormal being true tells AfterLevelUp to charge gold and remove the materials.
                isNormal = true;
                //Play datebase animation, upload datebase the result of strengthening
                C2SManager.m_pIns.WeaponStrength((""+index), weaponIndexs, updateWeapon.GetWeaponIdentifier(), new EventResult(StrengthenSuccess), new EventResult(StrengthenFailed));
            }


            // Sends the post-upgrade name, level and identifier as analytics fields.
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("PlayerID", "" + GameRunningData.m_pIns.userInfo.userId);
            data.Add("WeaponName", "" + updateWeapon.name);
            data.Add("GunLevel", "" + updateWeapon.Level);
            data.Add("ItemID", "" + updateWeapon.GetWeaponIdentifier());
            Analytics.onEvent("FinishPowerup", data);
        }
        else
        {
            DialogManager.instance.Init(GlobalText.Dialog_Strength_LevelMax, GlobalText.Strength_levelMax, null);
            door_mask.SetActive(false);
            ServerLoading.instance.Hidden();
        }
    }

    /// <summary>
    /// Super strenthen success.
    /// </summary>
    public void SuperStrengthSuccess(params string[] strs)
    {
        // Prepares the same state as Strengthen, but SuperUpdate replaces the experience from
        // materials. The signature fits an EventResult callback.
        UIMenuControl.singleton.normalWeaponSrollList.HideWeaponScrollBtn();
        isSkillLvup = false;
        door_mask.SetActive(true);

        updateWeapon = GameRunningData.m_pIns.package.weapons[index].Clone();

        oriWeapon = updateWeapon.Clone();

        // Weapon level-up
        if (updateWeapon.CheckUpdate())
        {
            updateWeapon.SuperUpdate();

            //Update weapon damage
            updateWeapon.UpdateDamage();
            // isNormal being false makes AfterLevelUp skip the gold deduction and material
            // removal, although weaponIndexs is still sent to the server.
            isNormal = false;
            //Play datebase animation, upload datebase the result of strengthening
            C2SManager.m_pIns.WeaponStrength(("" + index), weaponIndexs, updateWeapon.GetWeaponIdentifier(), new EventResult(StrengthenSuccess), new EventResult(StrengthenFailed));

            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("PlayerID", "" + GameRunningData.m_pIns.userInfo.userId);
            data.Add("WeaponName", "" + updateWeapon.name);
            data.Add("GunLevel", "" + updateWeapon.Level);
            data.Add("ItemID", "" + updateWeapon.GetWeaponIdentifier());
            Analytics.onEvent("FinishStrengthPowerup", data);
        }
        else
        {
            DialogManager.instance.Init(GlobalText.Dialog_Strength_LevelMax, GlobalText.Strength_levelMax, null);
            door_mask.SetActive(false);
            ServerLoading.instance.Hidden();
        }
    }

    public void SuperStrengthFailed(params string[] strs)
    {
        // Only a dialog is shown; no selection or overlay state is reset here.
        DialogManager.instance.Init("", GlobalText.Strength_StrengthFailed, null);
    }

    /// <summary>
    /// Strengthen tutorial result for success.
    /// </summary>
    /// <param name="str"></param>
    private void UploadTutorialForStrength_Success(params string[] str)
    {
        // Progress is set to 13 locally only after the server accepts the node;
        // Tutorial_EndStrength later looks for exactly 13.
        GameRunningData.m_pIns.userInfo.tutorialProgress = 13;
        UIMenu_Tutorial.singleton.HideStrengthBtn();
        //Play datebase animation, upload datebase the result of strengthening
        C2SManager.m_pIns.WeaponStrength(("" + index), weaponIndexs, updateWeapon.GetWeaponIdentifier(), new EventResult(StrengthenSuccess), new EventResult(StrengthenFailed));
    }

    /// <summary>
    /// Strengthen tutorial result for failed.
    /// </summary>
    /// <param name="str"></param>
    private void UploadTutorialForStrength_Failed(params string[] str)
    {
        ServerLoading.instance.Hidden();
        // Retry posts again with the same callbacks, so the player loops between this dialog and
        // the request until it succeeds or chooses to quit.
        DialogManager.instance.Init(GlobalText.Dialog_Network_ConnectError, GlobalText.Connect_Error, UploadTutorialForStrength_Again, ExitGame);
    }

    private void UploadTutorialForStrength_Again()
    {
        ServerLoading.instance.Show();
        C2SManager.m_pIns.PostTeachingNode(13, new EventResult(UploadTutorialForStrength_Success), new EventResult(UploadTutorialForStrength_Failed));
    }

    private void ExitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Check if the strenthening is super.
    /// </summary>
    private void SuperSuccess() {
        // The integer Range excludes its upper bound, so random is between 0 and 9 and a super
        // success has a 1 in 10 chance.
        int random = UnityEngine.Random.Range(0, 10);
        if (random == 0) {
            isSuperSuccess = true;
        }
    }

    /// <summary>
    /// Additional quality weapon effect.
    /// </summary>
    /// <param name="weapon">Weapon.</param>
    public int Po(ref Weapon weapon) {
        // Po returns 1 after setting one more of the three po flags and 0 when all three are
        // already set. If two flags are set, the missing one is set. If none are set, one of the
        // three is picked at random; Next excludes its upper bound, so the pick is 1 to 3. Each
        // flag raises its stat by the matching WeaponConstant factor, and capacity is truncated to
        // an int.
        int remould = 1;
        System.Random ran = new System.Random();
        int remould1 = weapon.po1;
        int remould2 = weapon.po2;
        int remould3 = weapon.po3;
        // If all attributes are up, no more increment.
        if (remould1 == 1 && remould2 == 1 && remould3 == 1) {
            remould = 0;
            return remould;
        }

        if (remould1 == 1 && remould2 == 1 && remould3 == 0) {
            weapon.po3 = 1;
            weapon.capacity = weapon.capacity + (int)((weapon.capacity * WeaponConstant.Po3));
        }
        else if (remould1 == 1 && remould2 == 0 && remould3 == 1) {
            weapon.po2 = 1;
            weapon.rate = weapon.rate + (weapon.rate * WeaponConstant.Po2);
        }
        else if (remould1 == 0 && remould2 == 1 && remould3 == 1) {
            weapon.po1 = 1;
            weapon.damage = weapon.damage + (weapon.damage * WeaponConstant.Po1);
        }
        else if (remould1 == 0 && remould2 == 0 && remould3 == 0) {
            int ran1 = ran.Next(1, 4);
            if (ran1 == 1) {
                weapon.po1 = 1;
                weapon.damage = weapon.damage + (weapon.damage * WeaponConstant.Po1);
            }
            else if (ran1 == 2) {
                weapon.po2 = 1;
                weapon.rate = weapon.rate + (weapon.rate * WeaponConstant.Po2);
            }
            else if (ran1 == 3) {
                weapon.po3 = 1;
                weapon.capacity = weapon.capacity + (int)((weapon.capacity * WeaponConstant.Po3));
            }
        }
        else {
            // With exactly one flag set, ran2 is 1 or 2 and chooses between the two unset flags.
            // For example, with only po1 set, 1 gives po2 and 2 gives po3; with only po3 set, 1
            // gives po1 and 2 gives po2.
            int ran2 = ran.Next(1, 3);
            if (ran2 == 1) {
                if (remould1 == 1) {
                    weapon.po2 = 1;
                    weapon.rate = weapon.rate + (weapon.rate * WeaponConstant.Po2);
                }
                else if (remould2 == 1) {
                    weapon.po1 = 1;
                    weapon.damage = weapon.damage + (weapon.damage * WeaponConstant.Po1);
                }
                else if (remould3 == 1) {
                    weapon.po1 = 1;
                    weapon.damage = weapon.damage + (weapon.damage * WeaponConstant.Po1);
                }
            }
            else if (ran2 == 2) {
                if (remould1 == 1) {
                    weapon.po3 = 1;
                    weapon.capacity = weapon.capacity + (int)(weapon.capacity * WeaponConstant.Po3);
                }
                else if (remould2 == 1) {
                    weapon.po3 = 1;
                    weapon.capacity = weapon.capacity + (int)((weapon.capacity * WeaponConstant.Po3));
                }
                else if (remould3 == 1) {
                    weapon.po2 = 1;
                    weapon.rate = weapon.rate + (weapon.rate * WeaponConstant.Po2);
                }
            }
        }
        return remould;
    }

    /// <summary>
    /// Weapon skill upgrading.
    /// </summary>
    /// <param name="weapon">Weapon.</param>
    private void SkillUp(ref Weapon weapon) {
        // The skill level rises by one only below maxSkilllevel. isSkillLvup records the outcome,
        // and AfterSuccess later passes it to LevleUP.
        if (weapon.SkillLevel < weapon.maxSkilllevel) {
            weapon.SkillLevel += 1;
            isSkillLvup = true;
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("WeaponName", weapon.name);
            data.Add("SkillLv", "" + weapon.SkillLevel);
            Analytics.onEvent("SkillUpgradeSuccess", data);
        } else {
            isSkillLvup = false;
        }
    }

    /// <summary>
    /// Refresh coin, exp and material count texts.
    /// </summary>
    public void RefeshInterface() {
        // The count is shown against the fixed limit of eight, the same limit that
        // SelectItemWeapon enforces.
        consumeCoin_txt.Text = "" + consumeCoin;
        coins.Text = "" + consumeCoin;
        provideExp_txt.Text = "" + provideExp;
        numLimit_txt.Text = "" + weaponIndexs.Count + "/" + 8;
    }

    /// <summary>
    /// Steps run in a fixed order: the selection is hidden and the door closes, the original weapon
    /// is shown, there is a one-second pause, and the light clip plays. Then the experience bar
    /// opens, the super or normal upgrade clip plays, and AfterSuccess runs. Each wait uses the
    /// clip's endTime, so the next step starts when the clip ends.
    /// </summary>
    private IEnumerator StrengthenSuccess() {
        // Hidden selected weapons.
        Obj_BaseWeapon.SetActive(false);
        Obj_ItemWeapon.SetActiveRecursively(false);
        selectItem.SetActive(true);
        // Close the door.
        SoundController.m_pIns.PlaySoundByNameSolo("CloseDoor");
        door.SetActive(true);
        // Show the background light.
        UIMenu_DetailWeaponInfo.singleton.DisplayDetailInfo(oriWeapon,true);
        UIMenu_DetailWeaponInfo.singleton.HideWeaponLock();
        UIMenu_DetailWeaponInfo.singleton.RaisePanel();
        yield return new WaitForSeconds(1f);
        UIMenu_DetailWeaponInfo.singleton.anim_Light.Play("showbox-5");
        yield return new WaitForSeconds(UIMenu_DetailWeaponInfo.singleton.anim_Light.animationStates["showbox-5"].endTime);
        UIMenu_DetailWeaponInfo.singleton.OpenTheExpBar();
        // Play strengthen success Ani.
        if (this.isSuperSuccess) {
            UIMenu_DetailWeaponInfo.singleton.anim_StrengthSuccess.Play("UpgradeAnimation_Super");
            SoundController.m_pIns.PlaySoundByNameSolo("EnhancedSuccess");
            yield return new WaitForSeconds(UIMenu_DetailWeaponInfo.singleton.anim_StrengthSuccess.animationStates["UpgradeAnimation_Super"].endTime);
        } else {
            UIMenu_DetailWeaponInfo.singleton.anim_StrengthSuccess.Play("UpgradeAnimation");
            SoundController.m_pIns.PlaySoundByNameSolo("EnhancedSuccess");
            yield return new WaitForSeconds(UIMenu_DetailWeaponInfo.singleton.anim_StrengthSuccess.animationStates["UpgradeAnimation"].endTime);
        }
        AfterSuccess();
    }

    /// <summary>
    /// After animation, show instruction in succeeding steps.
    /// </summary>
    private void AfterSuccess() {
        // AfterLevelUp is passed as the callback, so the gold and list changes happen only after
        // the level-up display has run.
        UIMenu_DetailWeaponInfo.singleton.LevleUP(isSkillLvup, updateWeapon,AfterLevelUp);
    }

    /// <summary>
    /// After the upgrading animation.
    /// </summary>  
    private void AfterLevelUp() {
        // Gold is deducted before afterResect sets consumeCoin to 0, and RemoveWeapon uses the
        // removes array built in Strengthen. Both branches set isTouchScreen and refresh the user
        // info.
        if (isNormal) {
            this.mask.SetActiveRecursively(true);
            GameRunningData.m_pIns.userInfo.gold -= consumeCoin;
            ScrollListManager.instance.RemoveWeapon(removes);
            foreach (string r in removes) GameRunningData.m_pIns.package.weapons.Remove(int.Parse(r));
            UIMenuControl.singleton.RefreshUserInfoData();
            weaponIndexs.Clear();
            this.afterResect();
            this.RefeshInterface();
            isTouchScreen = true;
            Tutorial_EndStrength();
            ProfileManager.GetSingleton().SaveUserInfo();
        } else {
            this.mask.SetActiveRecursively(true);
            UIMenuControl.singleton.RefreshUserInfoData();
            isTouchScreen = true;
        }
        ProfileManager.GetSingleton().SavePackageInfo();
        // Places the touch-to-continue tip at a fixed position near the bottom of the panel.
        UIMenu_DetailWeaponInfo.singleton.OpenTheTipOfTouchScreen(new Vector3(0f,-232f,-1f));
    }

    /// <summary>
    /// Select base weapon.
    /// </summary>
    /// <param name="_index">Select id.</param>
    public void SelectBaseWeapon(int _index) {
        // Set orignal weapon unselected.
        if (index != -1) {
            (ScrollListManager.instance.packageList.GetItem("" + index) as WeaponSpirit).isBaseSelect = false;
        }
        // Selecting a base weapon can generate material weapon message.
        Obj_BaseWeapon.SetActive(true);
        // The previous base's flag is cleared above using the old index, so index may only change
        // after that step.
        index = _index;
        // Get base weapon
        baseWeapon.Init(index, new Vector3(0.5f, 0.5f, 0.5f));

        // Consume coin
        this.consumeCoin = WeaponConstant.StrengthenConsume(GameRunningData.m_pIns.package.weapons[index].Level) * weaponIndexs.Count;

        // Provide exp
        WEAPON_COLOR generalColor = GameRunningData.m_pIns.package.weapons[index].Color;
        // Experience is recomputed from scratch because a new base can change which materials
        // share its colour. The cost above is StrengthenConsume at the new base's level multiplied
        // by the material count.
        provideExp = 0;
        // Applies the same colour rule as Strengthen, so the displayed figure matches what
        // Strengthen adds before any super bonus.
        for (int i = 0; i < weaponIndexs.Count; i++) {
            if (GameRunningData.m_pIns.package.weapons[weaponIndexs[i]].Color == generalColor) {
                provideExp += (int)(1.5f * GameRunningData.m_pIns.package.weapons[weaponIndexs[i]].GetExp());
            } else {
                provideExp += GameRunningData.m_pIns.package.weapons[weaponIndexs[i]].GetExp();
            }
        }

        // Set texts.
        RefeshInterface();

        // Hide row of select tips.
        selectBase.SetActive(false);

        // The new base is marked selected only after the displays are set.
        WeaponSpirit spirit = ScrollListManager.instance.packageList.GetItem("" + index) as WeaponSpirit;
        spirit.isBaseSelect = true;

        // Check weapon skill up.
        CheckWeaponSkillUp();
    }

    /// <summary>
    /// Check material weapon selected.
    /// </summary>
    /// <param name="_index"></param>
    public void CheckWeaponIsSelected(int _index) {
        // A material is deselected only when its spirit flag and the list agree; otherwise nothing
        // changes.
        WeaponSpirit spirit = ScrollListManager.instance.packageList.GetItem("" + _index) as WeaponSpirit;
        if (!spirit.isSelected || !weaponIndexs.Contains(_index)) {
            return;
        }

        spirit.isSelected = false;
        weaponIndexs.Remove(_index);
        numLimit_txt.SetColor(new Color(0f, 222f / 255f, 1f));
        // Rearrange material weapons
        for (int i = 0; i < weaponIndexs.Count; i++) {
            // Remove shifts later entries down, so the slots are rebuilt in order. For example,
            // removing 7 from [4,7,9] puts 4 in slot 0 and 9 in slot 1, and hides slots 2 to 7.
            itemWeaponList[i].Init(weaponIndexs[i], new Vector3(0.45f, 0.45f, 1f));
        }
        for (int i = weaponIndexs.Count; i < 8; i++) {
            itemWeaponList[i].gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Select material weapon.
    /// </summary>
    /// <param name="_index">CSUtils.IndexInPackage.</param>
    public void SelectItemWeapon(string _index) {
        // _index is a package index as a string. The base weapon, equipped weapons and locked
        // weapons cannot be materials and return with no change.
        int id = int.Parse(_index);

        if (id == this.index)
        {
            return;
        }
        WeaponSpirit spirit = ScrollListManager.instance.packageList.GetItem(_index) as WeaponSpirit;

        if (spirit.isEquip)
        {
            return;
        }

        if (spirit.weapon.locked == 1) {
            return;
        }
        if (spirit.isSelected) {
            // Deselecting subtracts exactly what selecting added. Any exception here is only
            // logged, and the method goes on to the display updates.
            try {
                weaponIndexs.Remove(id);
                spirit.isSelected = false;
                consumeCoin -= WeaponConstant.StrengthenConsume(GameRunningData.m_pIns.package.weapons[index].Level);
                if (GameRunningData.m_pIns.package.weapons[id].Color == GameRunningData.m_pIns.package.weapons[index].Color) {
                    provideExp -= (int)(1.5f * GameRunningData.m_pIns.package.weapons[id].GetExp());
                } else {
                    provideExp -= GameRunningData.m_pIns.package.weapons[id].GetExp();
                }
            } catch (Exception ex) {
                Debug.Log("请检查WeaponSpirit初始化逻辑是否正确！！！ 异常详细：" + ex.Message);

            }

        }
        else if (weaponIndexs.Count < 8) {
            // A new material is added only while fewer than eight are chosen. For example, with a
            // per-material cost c, adding a third material raises consumeCoin from 2c to 3c. At
            // eight, an unselected weapon returns without changes.
            spirit.isSelected = true;
            weaponIndexs.Add(id);
            consumeCoin += WeaponConstant.StrengthenConsume(GameRunningData.m_pIns.package.weapons[index].Level);
            if (GameRunningData.m_pIns.package.weapons[id].Color == GameRunningData.m_pIns.package.weapons[index].Color) {
                provideExp += (int)(1.5f * GameRunningData.m_pIns.package.weapons[id].GetExp());
            } else {
                provideExp += GameRunningData.m_pIns.package.weapons[id].GetExp();
            }
        }else
        {
            return;
        }

        // The count label turns red once the eighth material is in and goes back to its normal
        // colour below that.
        if (weaponIndexs.Count < 8) {
            numLimit_txt.SetColor(new Color(0f, 222f / 255f, 1f));
        } else {
            numLimit_txt.SetColor(Color.red);
        }

        // The picture is flipped rather than set, so it stays correct only while it keeps in step
        // with isSelected.
        spirit.selectPic.SetActive(!spirit.selectPic.activeSelf);
        // Set texts.
        RefeshInterface();

        // Hide tips
        selectBase.SetActive(false);
        
        // In tutorial step 12, the tutorial moves on to its confirm prompt after each toggle.
        if (GameRunningData.m_pIns.userInfo.tutorialProgress == 12)        //Tutorial of strengthening
        {
            UIMenu_Tutorial.singleton.Strength_ConfirmItemWeapon();
        }
    }

    /// <summary>
    /// Confirm item weapon on selecting.
    /// </summary>
    public void SelectItemConfirm() {
        // With no materials, the selection hint is shown and the material panel is hidden.
        // Otherwise the first Count of the eight slots are filled in list order.
        if (weaponIndexs.Count <= 0) {
            selectItem.SetActive(true);
            Obj_ItemWeapon.SetActiveRecursively(false);
        } else {
            selectItem.SetActive(false);
            Obj_ItemWeapon.SetActiveRecursively(true);
        }
        CheckWeaponSkillUp();
        for (int i = 0; i < 8; i++) {
            if (i < weaponIndexs.Count) {
                itemWeaponList[i].Init(weaponIndexs[i], new Vector3(0.45f, 0.45f, 1));
                itemWeaponList[i].gameObject.SetActive(true);
            } else {
                itemWeaponList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Check the same weapon card and star>=3, show tips.
    /// </summary>
    public void CheckSameCard() {
        // Nothing is checked until a base weapon is chosen.
        if (index == -1) {
            return;
        }
        int sameCnts = 0;
        bool isBigStar = false;
        Weapon baseWeapon = GameRunningData.m_pIns.package.weapons[index];
        for (int i = 0; i < weaponIndexs.Count; i++) {
            Weapon spWeapon = GameRunningData.m_pIns.package.weapons[weaponIndexs[i]];
            if (baseWeapon.WeaponName == spWeapon.WeaponName && baseWeapon.Color == spWeapon.Color) {
                sameCnts++;
            }
            if (spWeapon.star >= 3) {
                isBigStar = true;
            }
        }
        // The high-star warning is shown at most once until HiddMask or EnterStrengthen resets
        // isShowCarTips.
        if (isBigStar && !isShowCarTips) {
            DialogManager.instance.Init(GlobalText.Dialog_Strength_HighStar, GlobalText.Strength_HasSuperCard, null);
            isShowCarTips = true;
            return;
        }
    }

    /// <summary>
    /// Check weapon skill up.
    /// </summary>
    public void CheckWeaponSkillUp() {

        // A material counts only when both skill ids are non-empty and equal.
        if (index == -1) {
            return;
        }
        int sameCnts = 0;
        Weapon baseWeapon = GameRunningData.m_pIns.package.weapons[index];
        for (int i = 0; i < weaponIndexs.Count; i++) {
            Weapon spWeapon = GameRunningData.m_pIns.package.weapons[weaponIndexs[i]];
            if (!"".Equals(baseWeapon.skillId) && !"".Equals(spWeapon.skillId) && baseWeapon.skillId.Equals(spWeapon.skillId)) {
                sameCnts++;
            }
        }
    }

    private int GetSkillUpProByNum(int num) {
        // Gives 25 per matching material; for example, 3 gives 75.
        return num * 25;
    }

    /// <summary>
    /// Hidden weapons.
    /// </summary>
    public void HiddenWeaopon() {
        // Without a base, both panels are hidden. With a base, only the slots beyond the current
        // material count are hidden.
        if (index == -1) {
            Obj_BaseWeapon.SetActive(false);
            Obj_ItemWeapon.SetActiveRecursively(false);
        } else {
            if (weaponIndexs.Count <= 0) {
                Obj_ItemWeapon.SetActiveRecursively(false);
            } else {
                for (int i = weaponIndexs.Count; i < 8; i++) {
                    itemWeaponList[i].gameObject.SetActiveRecursively(false);
                }
            }
        }
    }

    /// <summary>
    /// Finish strengthen and reset data after result.
    /// </summary>
    public void Reset() {
        // The base spirit's flag is cleared through the old index before index is set to -1. The
        // null checks let Reset run even when the scroll list is not present.
        if (ScrollListManager.instance != null && ScrollListManager.instance.packageList != null) {
            WeaponSpirit spirit = ScrollListManager.instance.packageList.GetItem("" + index) as WeaponSpirit;
            if (spirit != null) {
                spirit.isBaseSelect = false;
            }
        }
        index = -1;
        foreach (int i in weaponIndexs) {

            if (ScrollListManager.instance != null && ScrollListManager.instance.packageList != null) {
                var spirit = ScrollListManager.instance.packageList.GetItem("" + i) as WeaponSpirit;
                if (spirit != null) {
                    spirit.isSelected = false;
                }
            }
        }
        weaponIndexs.Clear();
        this.consumeCoin = 0;
        provideExp = 0;
        isRemouldSuccess = 0;
    }

    /// <summary>
    /// Refresh data after strengthening.
    /// </summary>
    public void afterResect() {
        // Clears each material's selected flag and ignores any exception, then zeroes the
        // selection and totals.
        foreach (int i in weaponIndexs) {
            try
            {
                WeaponSpirit spirit = ScrollListManager.instance.packageList.GetItem("" + i) as WeaponSpirit;
                spirit.isSelected = false;
            }
            catch (Exception) {
            }
            
        }
        weaponIndexs.Clear();
        this.consumeCoin = 0;
        provideExp = 0;
        isRemouldSuccess = 0;
    }

    /// <summary>
    /// Invoking this method on strengthening button clicked.
    /// </summary>
    public void Invoke_Strengthen() {
        // Strengthening needs a base weapon, at least one material and enough gold. If gold is
        // short, a dialog offers the coin shop.
        SoundController.m_pIns.PlaySoundByName("Select");
        if (index == -1) {
            return;
        }
        if (weaponIndexs.Count <= 0) {
            return;
        }
        if (GameRunningData.m_pIns.userInfo.gold < this.consumeCoin) {
            DialogManager.instance.Init(GlobalText.Dialog_Strength_LittleMoney, GlobalText.Strengthen_LackCoins, delegate
            {
                CoinShopController.instance.ShowShopPanel();
            }, null);
            return;
        }

        // The loop stops at the first material with three or more stars, so the skill check only
        // sees materials up to and including that one.
        bool isBigStar = false;
        bool isOneMore = false;
        bool isSkillOneMore = false;

        Weapon baseWeapon = GameRunningData.m_pIns.package.weapons[index];

        for (int i = 0; i < weaponIndexs.Count; i++)
        {

            Weapon spWeapon = GameRunningData.m_pIns.package.weapons[weaponIndexs[i]];
            if (!"".Equals(baseWeapon.skillId) && !"".Equals(spWeapon.skillId) && baseWeapon.skillId.Equals(spWeapon.skillId) && spWeapon.star >= 3)
            {
                isSkillOneMore = true;
            }
            if (spWeapon.star >= 3)
            {
                isBigStar = true;
                break;
            }

        }
        // The same-skill warning takes priority over the general high-star warning. Confirming
        // either one resets the label colour and strengthens; the null cancel action does nothing
        // further.
        if (isSkillOneMore)
        {
            DialogManager.instance.Init(GlobalText.Dialog_Strength_HighStar, GlobalText.Equip_Strength_HasSameSkill, delegate
            {
                this.numLimit_txt.SetColor(new Color(0f, 222f / 255f, 1f));
                Strengthen();
            }, null);
        }
        else if (isBigStar)
        {
            DialogManager.instance.Init(GlobalText.Dialog_Strength_HighStar, GlobalText.Strength_HasSuperCard, delegate {
                this.numLimit_txt.SetColor(new Color(0f, 222f / 255f, 1f));
                Strengthen();
            }, null);
        }
        else {
            this.numLimit_txt.SetColor(new Color(0f, 222f / 255f, 1f));
            Strengthen();
        }
    }

    /// <summary>
    /// On strengthening result of success from datebase.
    /// </summary>
    private void StrengthenSuccess(params string[] strs)
    {
        // The strengthened weapon replaces the base in the package, and its list entry is updated,
        // before the animation coroutine starts. This overload takes the callback's string
        // parameters, and the parameterless one is the coroutine.
        GameRunningData.m_pIns.package.weapons[index] = updateWeapon;
        ScrollListManager.instance.UpdateOnWeapon(index);
        ServerLoading.instance.Hidden();
        StartCoroutine(StrengthenSuccess());
    }

    /// <summary>
    /// On strengthening result of fail from datebase.
    /// </summary>
    private void StrengthenFailed(params string[] strs)
    {
        // On failure, the player returns to the equip panel; updateWeapon is not applied anywhere.
        DialogManager.instance.Init(GlobalText.Dialog_Strength_HighStar, GlobalText.Strength_StrengthFailed, null);
        ServerLoading.instance.Hidden();
        UIMenuControl.singleton.Invoke_EquipPanel();
    }

    /// <summary>
    /// Hidden mask.
    /// </summary>
    public void HiddMask()
    {
        // Closes the overlays, resets both tip flags and redraws the base weapon. After a super
        // strengthening, the materials are still listed, so their slots are rebuilt.
        this.mask.SetActive(false);
        this.door_mask.SetActive(false);
        this.door.SetActive(false);
        this.isShowTips = false;
        this.isShowCarTips = false;
        Obj_BaseWeapon.SetActive(true);
        baseWeapon.Init(index, new Vector3(0.5f, 0.5f, 0.5f));
        if (!isNormal && weaponIndexs.Count>0)
        {
            Obj_ItemWeapon.SetActiveRecursively(true);
            selectItem.SetActive(false);
            for (int i = 0; i < 8; i++)
            {
                if (i < weaponIndexs.Count)
                {
                    itemWeaponList[i].Init(weaponIndexs[i], new Vector3(0.45f, 0.45f, 1));
                    itemWeaponList[i].gameObject.SetActive(true);
                }
                else
                {
                    itemWeaponList[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Return to normal state for strengthening scene.
    /// </summary>
    public void EnterStrengthen() {
        // Shows both selection hints and hides the base border until a base weapon is picked.
        this.mask.SetActive(false);
        this.door_mask.SetActive(false);
        this.door.SetActive(false);
        Obj_BaseWeapon.SetActive(true);
        selectBase.SetActive(true);
        selectItem.SetActive(true);
        baseWeapon.gameObject.SetActive(false);
        this.isShowTips = false;
        this.isShowCarTips = false;
    }

    #region Invoke other action

    private void Tutorial_EndStrength()
    {
        // Only progress of exactly 13, which is set after tutorial node 13 is accepted, ends the
        // tutorial step.
        int progress = GameRunningData.m_pIns.userInfo.tutorialProgress;
        if (progress > 0 && progress == 13)
        {
            GameTutorialManager.singleton.EndStrengthening();
        }
    }

    /// <summary>
    /// CSComponent.EnterNextMenu: Set touching screen flag to pause.
    /// </summary>
    public void SetIsTouchScreen() 
    {
        // Clears the flag that AfterLevelUp sets after a strengthening.
        isTouchScreen = false;
    }

    /// <summary>
    /// Wait while the touching screen flag is set.
    /// </summary>
    private IEnumerator PlayTouchScreen()
    {
        // Checks every 0.1 seconds and ends once SetIsTouchScreen clears the flag.
        while (isTouchScreen)
        {
            yield return new WaitForSeconds(0.1f);
        }
    }

    #endregion
}
