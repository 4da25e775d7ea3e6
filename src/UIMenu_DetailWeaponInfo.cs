/*
 * Drives the card detail panel: it fills in a material's or weapon's name, stars, frame colour,
 * stats, lock state and skill, and plays upgrade sequences on top of it. DisplayDetailInfo stores
 * the shown weapon in the weapon field, and LevelUpAnim later treats that stored weapon as the
 * before state and its argument as the after state, so the display call must come first.
 * Evolution, level-up and door closing run as coroutines that end by invoking the caller's
 * callback. The lock button writes its new state straight into the package and keeps the before
 * and after states for the caller to read. A blinking touch-screen hint is started and stopped by
 * name across several methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;




public class UIMenu_DetailWeaponInfo : MonoBehaviour
{
    public static UIMenu_DetailWeaponInfo singleton;

    /// <summary>
    /// Weapon last passed to DisplayDetailInfo; LevelUpAnim reads it as the before-upgrade state.
    /// </summary>
    private Weapon weapon;
    private int maxCapacity = 100;


    //decleare the field type that can displayed
    public GameObject detailPanel;
    public GameObject obj_WeaponCardInfo;
    public GameObject frame;
    public SpriteText text_Name_Japanese;
    public SpriteText text_Name_English;
    public SpriteText text_rank;
    public SpriteText text_attack;
    public SpriteText text_rate;
    public SpriteText text_Capacity;
    public SpriteText text_CP;

    public GameObject pic_Strength_Attack;
    public GameObject pic_Strength_Rate;
    public GameObject pic_Strength_Capacity;

    public SpriteText title_BG_Attack;
    public SpriteText title_BG_Rate;
    public SpriteText title_BG_Capacity;

    public Animation animation;
    public Animation anim_Head;

    public EasyMotion2D.SpriteAnimation anim_StrengthSuccess;
    public EasyMotion2D.SpriteAnimation anim_Light;
    public GameObject expBar;
    public EasyMotion2D.SpriteAnimation anim_atr;

    public List<GameObject> listRarity;
    public List<GameObject> frameColor;
    public GameObject weaponSprite;
    public UIProgressBar progressBar;

    public EasyMotion2D.SpriteAnimation levelUpAnim;

    public UIStateToggleBtn btn_lockWeapon;

    public EasyMotion2D.SpriteAnimation remouldSuccess;
    public EasyMotion2D.SpriteAnimation skillLvup;

    public GameObject obj_SkillParent;
    public GameObject obj_SkillInfo;
    public SpriteText text_SkillType;
    public GameObject obj_ActiveType;
    public SpriteText text_Angry;
    public SpriteText text_AngryBG;
    public SpriteText text_CD;
    public SpriteText text_CdBg;
    public SpriteText text_SkillName;
    public SpriteText text_SkillNameBG;
    public SpriteText text_SkillLevel;
    public SpriteText text_SkillIntroduce;
    public SpriteText text_SkillBG;
    public SpriteText text_NoneSkill;

    /// <summary>
    /// Experience percent added per tick of the level-up bar animation; LevelUpAnim sets it to 5.
    /// </summary>
    private int ExpAddRate;
    /// <summary>
    /// Bar percent shown while LevelUpAnim counts up; it wraps back below 100 on each level gained.
    /// </summary>
    private int curPreExp;

    public SpriteText ExpPercent;

    //for strength success reminder
    public GameObject strengthResult;
    public SpriteText result_OneLine;
    public SpriteText result_OneLineBG;

    public SpriteText result_TwoLine;
    public SpriteText result_TwoLineBG;

    public SpriteText result_ThreeLine;
    public SpriteText result_ThreeLineBG;
    //end for
    //for material displayed
    public GameObject materialParent;
    public SpriteText material_Descripe;
    public SpriteText material_Drop;

    //for CloseDoor Camera Anim
    public EasyMotion2D.SpriteAnimation closeDoorAnim;
    public GameObject door;
    public UIButton maskBtn;
    
    
    
    public PackedSprite pic_TouchScreen;  //反复跳动提示点按

    //LockWeaponData
    private int preLockState;
    private int curLockState;
    private int lockWeaponIndex;

    /// <summary>
    /// Registers the instance for static access and keeps the door covering hidden until
    /// CloseDoorAnim shows it.
    /// </summary>
    private void Awake()
    {
        singleton = this;


        door.SetActive(false);
    }


    /// <summary>
    /// Switches the panel into material mode. The weapon stats, skill block, exp bar and touch hint
    /// are hidden, the material text block is shown, and the frame and star icons follow
    /// material.star.
    /// </summary>
    public void DisplayMaterialDeatilInfo(MaterialBase material)
    {
        detailPanel.SetActive(true);
        detailPanel.transform.localPosition = new Vector3(0, 0, 0);
        frame.transform.localPosition = Vector3.zero;
        materialParent.SetActive(true);
        strengthResult.SetActive(false);
        obj_WeaponCardInfo.SetActive(false);
        obj_SkillParent.SetActive(false);
        expBar.SetActive(false);
        pic_TouchScreen.gameObject.SetActive(false);

        text_Name_Japanese.SetCharacterSize(18.0f);
        text_Name_Japanese.Text = material.name;
        text_Name_English.Text = string.Empty;
        anim_atr.gameObject.SetActive(false);

        material_Descripe.Text = material.describe;
        material_Drop.Text = material.dropDescription;

        UIMenuControl.singleton.WeaponInfoPlane_DownCom.SetActive(true);
        anim_Head.Play();

        for (int i = 0; i < 3; i++)
        {
            frameColor[i].SetActive(false);
        }

        // Frame colour bands: stars 1-2 use the first frame, 3 the second, and 4-5 the third. Any
        // other value leaves all three hidden.
        if (material.star == 1 || material.star == 2)
        {
            frameColor[0].SetActive(true);
        }
        else if (material.star == 3)
        {
            frameColor[1].SetActive(true);
        }
        else if (material.star == 4 || material.star == 5)
        {
            frameColor[2].SetActive(true);
        }


        // Hide the unused star icons first, then show the earned ones. With star 3, icons 3 and 4
        // are hidden and icons 0 to 2 are shown. listRarity needs at least five entries.
        for (int i = material.star; i < 5; i++)
        {
            listRarity[i].SetActive(false);

        }

        for (int i = 0; i < material.star; i++)
        {
            listRarity[i].SetActive(true);
        }



        MaterialManager.instacne.CreateMaterial(weaponSprite.GetComponent<EasyMotion2D.SpriteAnimation>(), new Vector3(1, 1, 1), material);

        animation.Play();

    }


    /// <summary>
    /// Fills the panel for a weapon or an experience card. _showExpBar only fills in the bar value
    /// and percent; the bar itself stays hidden here, and OpenTheExpBar shows it.
    /// </summary>
    public void DisplayDetailInfo(Weapon _weapon, bool _showExpBar)
    {

        weapon = _weapon;
        detailPanel.SetActive(true);
        materialParent.SetActive(false);
        strengthResult.SetActive(false);
        obj_WeaponCardInfo.SetActive(true);
        pic_TouchScreen.gameObject.SetActive(false);

        text_Name_Japanese.SetCharacterSize(22.0f);
        // The name is built in three parts: the text is cleared, the star prefix is appended, and
        // then GameConstant adjusts it before the weapon's own name is appended.
        text_Name_Japanese.Text = string.Empty;

        text_Name_English.Text = string.Empty;

        SetWeaponNamePrefix(text_Name_Japanese, weapon.WeaponName, weapon.star, true, true);
        GameConstant.SettingWeaponName(text_Name_Japanese, weapon.WeaponName);
        text_Name_Japanese.Text += weapon.name;

        if (_weapon.isExpCard == false)
        {
            text_rank.Text = _weapon.Level.ToString();
            text_CP.Text = _weapon.cp.ToString();

            //判断之前锁定状态
            if (_weapon.locked == (int)LOCK_STATE.LOCK)
            {
                btn_lockWeapon.SetState((int)LOCK_STATE.LOCK);
            }
            else if (_weapon.locked == (int)LOCK_STATE.UNLOCK)
            {
                btn_lockWeapon.SetState((int)LOCK_STATE.UNLOCK);
            }

            text_attack.Text = "" + (int)_weapon.damage;
            text_rate.Text = "" + (int)_weapon.rate;
            text_Capacity.Text = "" + _weapon.capacity;
            frameColor[0].SetActive(false);
            frameColor[1].SetActive(false);
            frameColor[2].SetActive(false);

            if (_weapon.star == 1 || _weapon.star == 2)
            {
                frameColor[0].SetActive(true);
            }
            else if (_weapon.star == 3)
            {
                frameColor[1].SetActive(true);
            }
            else if (_weapon.star == 4 || _weapon.star == 5)
            {
                frameColor[2].SetActive(true);
            }

            expBar.SetActive(false);
            if (_showExpBar)
            {
                // For example, exp 30 of 120 needed gives a bar value of 0.25 and the text "25%";
                // the percent is truncated, not rounded.
                progressBar.Value = (float)_weapon.exp / (float)_weapon.GetNeedExp();
                ExpPercent.Text = (int)((float)_weapon.exp / (float)_weapon.GetNeedExp() * 100) + "%";
            }
            else
            {
                expBar.SetActive(false);
            }
        }

        else
        {

            text_Name_English.Text = string.Empty;
            // An experience card has no stats or skill. SetEnergyCardPrefix replaces the whole
            // name text, dropping the weapon name built above. Frame colours use a different
            // banding: 1, 2, and 3 or more.
            SetEnergyCardPrefix(text_Name_Japanese, _weapon.star, true);
            expBar.SetActive(false);
            obj_WeaponCardInfo.SetActive(false);
            frameColor[0].SetActive(false);
            frameColor[1].SetActive(false);
            frameColor[2].SetActive(false);

            if (_weapon.star == 1)
            {
                frameColor[0].SetActive(true);
            }
            else if (_weapon.star == 2)
            {
                frameColor[1].SetActive(true);
            }
            else if (_weapon.star >= 3)
            {
                frameColor[2].SetActive(true);
            }
        }


        // Same star-icon rule as the material view. The loops need listRarity to hold at least
        // five entries, and at least as many as the star count.
        for (int i = _weapon.star; i < 5; i++)
        {
            listRarity[i].SetActive(false);

        }

        for (int i = 0; i < _weapon.star; i++)
        {
            listRarity[i].SetActive(true);
        }
        // Per-model vertical offsets for the sprite: Barrett sits at -27, a 4-star Desert_Eagle or
        // M870 at -60, and everything else at -40.
        if (_weapon.WeaponName == WEAPON_NAME.Barrett)
        {
            weaponSprite.transform.localPosition = new Vector3(0, -27f, -1);
        }
        else if (_weapon.WeaponName == WEAPON_NAME.Desert_Eagle || _weapon.WeaponName == WEAPON_NAME.M870)
        {
            if(_weapon.star==4)
            {
                weaponSprite.transform.localPosition = new Vector3(0, -60f, -1);
            }
            else
            {
                weaponSprite.transform.localPosition = new Vector3(0, -40, -1);
            }
        }
        else
        {
            weaponSprite.transform.localPosition = new Vector3(0, -40, -1);
        }
        WeaponManager.Instance.InitByWeapon(_weapon, weaponSprite, new Vector3(1, 1, 1));

        //动画
        frame.transform.localScale = Vector2.zero;

        // An empty attribute name hides the attribute animation; otherwise the name is used as the
        // clip to play.
        string weaponAtr = UIMenuControl.singleton.GetWeaponAttribute(_weapon.Color);
        if (weaponAtr == string.Empty)
        {
            anim_atr.gameObject.SetActive(false);
        }
        else
        {
            anim_atr.gameObject.SetActive(true);
            anim_atr.Play(weaponAtr);
        }
        obj_SkillParent.SetActive(true);



        UIMenuControl.singleton.WeaponInfoPlane_DownCom.SetActive(true);
        animation.Play();
        anim_Head.Play();

        // Experience cards drop the skill block and shift the card animation 100 units right.
        // Weapons put it back at the origin, so a weapon shown after a card is placed at the
        // origin again.
        if (_weapon.isExpCard)
        {
            obj_SkillParent.SetActive(false);
            this.animation.transform.localPosition = new Vector3(100, 0, 0);
        }
        else
        {
            this.animation.transform.localPosition = new Vector3(0, 0, 0);
            obj_SkillParent.SetActive(true);
            DisplayWeaponSkillInfo(_weapon);
        }
    }

    /// <summary>
    /// Weapons below 2 stars show the no-skill text instead of the skill block. Otherwise
    /// GameConstant fills the skill fields, and the level text is then set from SkillLevel,
    /// replacing whatever that call wrote there.
    /// </summary>
    private void DisplayWeaponSkillInfo(Weapon _weapon)
    {
        text_NoneSkill.Text = string.Empty;
        text_NoneSkill.gameObject.SetActive(false);
        materialParent.SetActive(false);
        pic_TouchScreen.gameObject.SetActive(false);
        if (_weapon.star < 2)
        {
            text_NoneSkill.gameObject.SetActive(true);
            text_NoneSkill.Text = GlobalText.WeaponSkill_None;
            obj_SkillInfo.SetActive(false);
            return;
        }
        else
        {
            obj_SkillInfo.SetActive(true);

            GameConstant.GenericWeaponSkillDescript(_weapon, text_SkillType, text_SkillIntroduce,
            text_SkillName, text_SkillLevel, text_Angry, text_AngryBG, text_CD, text_CdBg);

            text_SkillLevel.Text = _weapon.SkillLevel + string.Empty;
            text_SkillBG.Text = GlobalText.WeaponSkill_BG;
        }
    }

    public void HideWeaponSkill()
    {
        obj_SkillParent.SetActive(false);
    }

    /// <summary>
    /// Stopping by name affects only the PlayTouchScreen run started by name in
    /// OpenTheTipOfTouchScreen; the hint sprite's active state is left as it is.
    /// </summary>
    public void HiddDetailInfo()
    {
        frame.transform.localScale = Vector2.zero;
        detailPanel.SetActive(false);

        StopCoroutine("PlayTouchScreen");
    }

    public void HideWeaponLock()
    {
        btn_lockWeapon.gameObject.active = false;
    }
    public void ShowWeaponLock()
    {
        btn_lockWeapon.gameObject.active = true;
    }

    //for close the door camera
    public void CloseDoor(EventCallBack callback)
    {
        StartCoroutine(CloseDoorAnim(callback));
    }

    //for close the door
    private IEnumerator CloseDoorAnim(EventCallBack _callback)
    {
        SoundController.m_pIns.PlaySoundByNameSolo("CloseDoor");
        yield return new WaitForSeconds(0);
        door.SetActive(true);
        _callback.Invoke();
    }

    //for evolution success animation
    public void EvolutionAnim(Weapon weapon, EventCallBack _callback)
    {
        StartCoroutine(PlayEvolutionAnim(weapon, _callback));
    }

    /// <summary>
    /// Sequence: raise the panel 80 units, show the current weapon without the exp bar or lock
    /// button, wait 1 s, and play the light clip to its end. Then start the evolution clip and swap
    /// in the evolved weapon 0.5 s into it. The last wait is the clip's full length counted from
    /// the swap, so the hint and callback come 0.5 s after that length. The panel stays raised
    /// until RevertPosition is called.
    /// </summary>
    private IEnumerator PlayEvolutionAnim(Weapon weapon, EventCallBack _callback)
    {

        RaisePanel();
        DisplayDetailInfo(weapon, false);
        HideWeaponLock();
        yield return new WaitForSeconds(1.0f);
        anim_Light.Play("showbox-5");
        yield return new WaitForSeconds(anim_Light.animationStates["showbox-5"].endTime);
        SoundController.m_pIns.PlaySoundByName("EvoultionSuccess");        
        anim_StrengthSuccess.Play("jinhua-Animation");
        yield return new WaitForSeconds(0.5f);
        DisplayDetailInfo(weapon.GetEvolutionWeapon(), false);
        yield return new WaitForSeconds(anim_StrengthSuccess.animationStates["jinhua-Animation"].endTime);
        OpenTheTipOfTouchScreen(new Vector3(0, -232.0f, -1));

        _callback.Invoke();
    }

    /// <summary>
    /// Points the full-screen mask button at a method name on invokeObj, so a tap on the mask calls
    /// that method; ClearMaskMethod empties the name.
    /// </summary>
    public void SetMaskMethod(MonoBehaviour invokeObj, string methodStr)
    {
        maskBtn.scriptWithMethodToInvoke = invokeObj;
        maskBtn.methodToInvoke = methodStr;
    }

    /// <summary>
    /// Also hides the door and stops the hint blinking, without changing whether the hint sprite is
    /// active.
    /// </summary>
    public void ClearMaskMethod()
    {
        maskBtn.methodToInvoke = string.Empty;
        door.SetActive(false);

        StopCoroutine("PlayTouchScreen");
    }

    //for animation of all upgrade way
    /// <summary>
    /// Function for weapon level up animation
    /// </summary>
    /// <param name="isSkillLvup">Weapon skill whether can up</param>
    public void LevleUP(bool isSkillLvup, Weapon _updateWeapon, AfterLevelUpAnim _afterMethod)
    {
        StartCoroutine(LevelUpAnim(isSkillLvup, _updateWeapon, _afterMethod));
    }

    /// <summary>
    /// Animates from the stored weapon to _updateWeapon, so DisplayDetailInfo must have set the
    /// stored weapon first. The work is in percent units: totalUp is the level difference times 100
    /// plus the change in expPrecent. For example, going from level 3 at 40% to level 4 at 20%
    /// gives 100 + 20 - 40 = 80. That runs as 16 ticks of 5 points, 0.01 s apart; when the bar
    /// passes 100 it wraps to 0 and the rank label reads 4.
    /// </summary>
    public IEnumerator LevelUpAnim(bool isSkillLvup, Weapon _updateWeapon, AfterLevelUpAnim _afterMethod)
    {
        //part 1:prepare the animation according to the total incremental exp in current level
        weapon.UpdateDamage();
        string result_lvStr = string.Empty;
        string result_atkStr = string.Empty;
        string result_weapoonSkillLV = string.Empty;

        ExpAddRate = 5;
        curPreExp = weapon.expPrecent;

        int totalUp = (_updateWeapon.Level - weapon.Level) * 100 + _updateWeapon.expPrecent - curPreExp;
        float baseDamage = weapon.damage;
        result_atkStr += (int)baseDamage + "  ->  ";
        result_lvStr += weapon.Level + "  ->  ";
        result_weapoonSkillLV += weapon.SkillLevel + "  ->  ";
        float damageIncrement = 0;
        int orilevel = weapon.Level;
        //part 2:calculate animation
        while (totalUp > 0)
        {
            curPreExp += ExpAddRate;
            totalUp -= ExpAddRate;
            // The last tick may overshoot, so the negative remainder is taken back. With 7 left,
            // +5 leaves 2; the next +5 leaves -3, so 3 is removed for a net gain of 7.
            if (totalUp < 0)
            {
                curPreExp += totalUp;
            }
            if (curPreExp >= 100)
            {
                curPreExp -= 100;
                orilevel++;
                text_rank.Text = string.Empty + orilevel;
            }
            // A Fire1 press skips ahead: the bar jumps to the final percent and the loop ends
            // after this tick.
            if (Input.GetButtonDown("Fire1"))
            {
                curPreExp = (int)((float)_updateWeapon.exp / (float)_updateWeapon.GetNeedExp() * 100);
                totalUp = 0;
            }
            SoundController.m_pIns.PlaySoundByName("ExpAdd");
            progressBar.Value = curPreExp * 0.01f;
            ExpPercent.Text = curPreExp + "%";
            yield return new WaitForSeconds(0.01f);
        }
        // The final bar is recomputed from exp and GetNeedExp, so it does not depend on how the
        // ticks came out. At max level the bar is emptied and labelled Max instead.
        curPreExp = (int)((float)_updateWeapon.exp / (float)_updateWeapon.GetNeedExp() * 100);

        progressBar.Value = curPreExp * 0.01f;
        ExpPercent.Text = curPreExp + "%";
        text_rank.Text = _updateWeapon.Level.ToString();
        if (_updateWeapon.GetMaxLv() == _updateWeapon.Level)
        {
            progressBar.Value = 0;
            ExpPercent.Text = "Max";
        }

        //part 3:play sound effect and animation according to the total increment
        if (_updateWeapon.Level - weapon.Level > 0)
        {
            levelUpAnim.Play(PlayMode.StopSameLayer);
            SoundController.m_pIns.PlaySoundByName("LevelUp");
        }


        yield return new WaitForSeconds(0.5f);
        #region skill level up
        if (isSkillLvup)
        {
            skillLvup.Play(PlayMode.StopSameLayer);
            text_SkillLevel.Text = string.Empty + _updateWeapon.SkillLevel;
            SoundController.m_pIns.PlaySoundByName("LevelUp");

            //refresh data in the skill infomation
            text_SkillIntroduce.Text = _updateWeapon.skillinfo.effect;
        }
        text_rate.Text = "" + (int)_updateWeapon.rate;
        text_Capacity.Text = "" + _updateWeapon.capacity;

        #endregion
        damageIncrement = _updateWeapon.damage - baseDamage;

        // The step is 1, or the whole part of increment/30 when the increment is over 30, so a
        // large gain takes roughly 30 to 60 ticks. For example, +95 uses steps of 3 and takes 32
        // ticks of 0.05 s. The final +3 is trimmed by the negative remainder so the total lands on
        // +95.
        int increRatio = 1;
        if (damageIncrement > 30)
        {
            increRatio = (int)(damageIncrement / 30);
        }
        while (damageIncrement > 0)
        {
            baseDamage += increRatio;
            damageIncrement -= increRatio;
            if (damageIncrement < 0) { baseDamage += damageIncrement; }
            text_attack.Text = "" + (int)baseDamage;
            yield return new WaitForSeconds(0.05f);
        }
        text_attack.Text = "" + (int)_updateWeapon.damage;


        result_atkStr += (int)_updateWeapon.damage;
        result_lvStr += _updateWeapon.Level;
        result_weapoonSkillLV += string.Empty + _updateWeapon.SkillLevel;
        //part 4:show the attribution from the lower to the upper
        strengthResult.SetActive(true);
        result_ThreeLine.Text = result_atkStr;
        result_ThreeLineBG.Text = GlobalText.DetailInfo_WeaponAttack;
        result_TwoLine.Text = result_lvStr;
        result_TwoLineBG.Text = GlobalText.DetailInfo_WeaponLevel;

        if (isSkillLvup)
        {
            result_OneLine.gameObject.SetActive(true);
            result_OneLine.Text = result_weapoonSkillLV;
            result_OneLineBG.Text = GlobalText.DetailInfo_SkillLevel;
            // Only type 1 skills show the mp and CD labels, so only those are refreshed.
            if (_updateWeapon.skillinfo.type == 1)
            {
                text_Angry.Text = _updateWeapon.skillinfo.mp.ToString();
                text_CD.Text = _updateWeapon.skillinfo.CD.ToString();
            }
        }
        else
        {
            result_OneLine.gameObject.SetActive(false);
        }

        // Waits for the level-up clip's length before the callback and the daily statistics
        // record, whether or not the clip was played above.
        yield return new WaitForSeconds(levelUpAnim.animationStates["card level up-Chinese"].endTime);

        //part 5:react
        _afterMethod();
        StatisticsDialyAwardData.DailyInfo_StrengthWeapon(_updateWeapon.id, _updateWeapon.Level);
    }

    public void OpenTheExpBar()
    {
        expBar.SetActive(true);
    }

    /// <summary>
    /// The call back of Lock Weapon , CloseUI is invoked after cache lock data successfully.
    /// </summary>
    private void Invoke_LockWeapon()
    {
		SoundController.m_pIns.PlaySoundByName( "Locked" );
        lockWeaponIndex = UIMenu_Equip.singleton.GetCurSelectWeaponIndex();              //锁定装备的索引
        preLockState = GameRunningData.m_pIns.package.weapons[lockWeaponIndex].locked;  //获取锁定前的锁定状态
        curLockState = btn_lockWeapon.StateNum;                                             //获取当前点击之后的锁定状态
        GameRunningData.m_pIns.package.weapons[lockWeaponIndex].locked = btn_lockWeapon.StateNum;
    }
    public int GetPreLockState()
    {
        return preLockState;
    }
    public int GetCurLockState()
    {
        return curLockState;
    }
    public int GetCueLockWeaponIndex()
    {
        return lockWeaponIndex;
    }

    /// <summary>
    /// Makes the current state the new baseline, so the next comparison of pre and cur starts from
    /// it.
    /// </summary>
    public void SetCurLockState()
    {
        preLockState = curLockState;
    }

    /// <summary>
    /// Moves the panel 80 units up along its own axes. Each call must be paired with a
    /// RevertPosition call to return it to where it was.
    /// </summary>
    public void RaisePanel()
    {
        detailPanel.transform.Translate(0, 80, 0);
    }

    public void RevertPosition()
    {
        detailPanel.transform.Translate(0, -80, 0);
    }

    //Used to refresh skill level information after upgrade succeeds.
    public void AfterSkillUpInfo(Weapon _oldWeapon, Weapon _newWeapon)
    {
        strengthResult.SetActive(true);
        materialParent.SetActive(false);
        result_OneLine.gameObject.SetActive(true);
        result_OneLine.Text = _oldWeapon.SkillLevel + " -> " + _newWeapon.SkillLevel;
        result_OneLineBG.Text = GlobalText.DetailInfo_SkillLevel;

        if (_oldWeapon.skillinfo.type == 1)
        {
            result_TwoLine.Text = _oldWeapon.skillinfo.mp + " -> " + _newWeapon.skillinfo.mp;
            result_TwoLineBG.Text = GlobalText.DetailInfo_SkillCost;
            result_ThreeLine.Text = _oldWeapon.skillinfo.CD + " -> " + _newWeapon.skillinfo.CD;
            result_ThreeLineBG.Text = GlobalText.DetailInfo_SkillCD;
        }
        else
        {
            result_TwoLine.Text = string.Empty;
            result_TwoLineBG.Text = string.Empty;
            result_ThreeLine.Text = string.Empty;
            result_ThreeLineBG.Text = string.Empty;
        }


        text_SkillLevel.Text = _newWeapon.SkillLevel + string.Empty;

        //refresh skill global info
        text_SkillIntroduce.Text = _newWeapon.skillinfo.effect;

        //cost
        if (_oldWeapon.skillinfo.type == 1)
        {
            text_CD.Text = _newWeapon.skillinfo.CD + string.Empty;
            text_Angry.Text = _newWeapon.skillinfo.mp + string.Empty;
        }
    }

    /// <summary>
    /// Appends the star prefix to the existing text. Desert_Eagle and Magnum use a shifted scale: a
    /// 2-star Desert_Eagle or a 1-star Magnum gets the 3-star prefix, and each further star moves
    /// one prefix up. Colours are set only when _isDetail is true. A star outside a model's cases
    /// adds no prefix and keeps the current colour. With _needPos, 4- and 5-star names sit at y 91
    /// and others at y 93.
    /// </summary>
    public void SetWeaponNamePrefix(SpriteText _nameText, WEAPON_NAME _weaponName, int _star, bool _isDetail = false, bool _needPos = false)
    {

        string tempWeaponNamePrex = string.Empty;
        if (_weaponName != WEAPON_NAME.Desert_Eagle && _weaponName != WEAPON_NAME.Magnum)
        {
            switch (_star)
            {

                case 3:
                    tempWeaponNamePrex = GlobalText.WeaponName_3Star;
                    if (_isDetail) { _nameText.SetColor(new Color(0.3764706f, 1.0f, 0.0f)); }

                    break;
                case 4:
                    tempWeaponNamePrex = GlobalText.WeaponName_4Star;
                    if (_isDetail) { _nameText.SetColor(new Color(0.0f, 1.0f, 0.8235294f)); }
                    break;
                case 5:
                    tempWeaponNamePrex = GlobalText.WeaponName_5Star;
                    if (_isDetail) { _nameText.SetColor(new Color(1.0f, 0.6117647f, 0.0f)); }
                    break;
                default:
                    break;
            }


        }
        else if (_weaponName == WEAPON_NAME.Desert_Eagle)
        {
            switch (_star)
            {
                case 2:
                    tempWeaponNamePrex = GlobalText.WeaponName_3Star;
                    if (_isDetail) { _nameText.SetColor(new Color(1.0f, 1.0f, 1.0f)); }
                    break;
                case 3:
                    tempWeaponNamePrex = GlobalText.WeaponName_4Star;
                    if (_isDetail) { _nameText.SetColor(new Color(0.3764706f, 1.0f, 0.0f)); }
                    break;
                case 4:
                    tempWeaponNamePrex = GlobalText.WeaponName_5Star;
                    if (_isDetail) { _nameText.SetColor(new Color(0.0f, 1.0f, 0.8235294f)); }
                    break;
                default:
                    break;
            }
        }
        else if (_weaponName == WEAPON_NAME.Magnum)
        {
            switch (_star)
            {
                case 1:
                    tempWeaponNamePrex = GlobalText.WeaponName_3Star;
                    if (_isDetail) { _nameText.SetColor(new Color(1.0f, 1.0f, 1.0f)); }
                    break;
                case 2:
                    tempWeaponNamePrex = GlobalText.WeaponName_4Star;
                    if (_isDetail) { _nameText.SetColor(new Color(1.0f, 1.0f, 1.0f)); }
                    break;
                case 3:
                    tempWeaponNamePrex = GlobalText.WeaponName_5Star;
                    if (_isDetail) { _nameText.SetColor(new Color(0.3764706f, 1.0f, 0.0f)); }
                    break;
                default:
                    break;
            }
        }

        _nameText.Text += tempWeaponNamePrex;

        if (_needPos)
        {
            if (_star == 5 || _star == 4)
            {
                _nameText.transform.localPosition = new Vector3(-157, 91, 0);
            }
            else
            {
                _nameText.transform.localPosition = new Vector3(-157, 93, 0);
            }
        }
    }

    /// <summary>
    /// Unlike SetWeaponNamePrefix, this replaces the text instead of appending to it, and resets
    /// the label scale to 1. A star outside 1 to 5 leaves the text empty and the colour unchanged.
    /// </summary>
    public void SetEnergyCardPrefix(SpriteText _nameText, int _star, bool _isDetail)
    {

        string tempWeaponNamePrex = string.Empty;

        _nameText.transform.localScale = new Vector3(1f, 1f, 1f);

        switch (_star)
        {
            case 1:
                tempWeaponNamePrex = GlobalText.EnergyCard_1Star;
                break;
            case 2:
                tempWeaponNamePrex = GlobalText.EnergyCard_2Star;
                break;
            case 3:
                tempWeaponNamePrex = GlobalText.EnergyCard_3Star;
                break;
            case 4:
                tempWeaponNamePrex = GlobalText.EnergyCard_4Star;
                break;
            case 5:
                tempWeaponNamePrex = GlobalText.EnergyCard_5Star;
                break;
            default:
                break;
        }

        _nameText.Text = tempWeaponNamePrex;
        if (_isDetail)
        {
            switch (_star)
            {
                case 1:
                    _nameText.SetColor(new Color(1.0f, 1.0f, 1.0f));
                    break;
                case 2:
                    _nameText.SetColor(new Color(0.3764706f, 1.0f, 0.0f));
                    break;
                case 3:
                    _nameText.SetColor(new Color(0.3764706f, 1.0f, 0.0f));
                    break;
                case 4:
                    _nameText.SetColor(new Color(0.0f, 1.0f, 0.8235294f));
                    break;
                case 5:
                    _nameText.SetColor(new Color(1.0f, 0.6117647f, 0.0f));
                    break;
                default:
                    break;
            }
        }
    }
    //===================================================
    /// <summary>
    /// 反复闪烁
    /// </summary>
    
    float tempTimes = 0;
    /// <summary>
    /// Runs until stopped by name. Every 0.2 s, tempTimes grows by 0.2, and alpha is the cosine of
    /// 0.017444445 × 200 × tempTimes. Over the first three steps this gives 1, about 0.77, then
    /// about 0.17. tempTimes is never reset, so a restarted hint continues the cycle where it
    /// stopped.
    /// </summary>
    IEnumerator PlayTouchScreen()
    {
        while (true)
        {
            pic_TouchScreen.SetColor(new Color(1, 1, 1, Mathf.Cos(0.017444445f * tempTimes * 200)));
            yield return new WaitForSeconds(0.2f);
            tempTimes += 0.2f;
        }

    }

    /// <summary>
    /// Starting the coroutine by name is what lets the name-based StopCoroutine calls in
    /// HiddDetailInfo, ClearMaskMethod and CloseTheTipOfTouchScreen stop it.
    /// </summary>
    public void OpenTheTipOfTouchScreen( Vector3 _pos )
    {
        StartCoroutine("PlayTouchScreen");
		pic_TouchScreen.gameObject.SetActive( true );
        pic_TouchScreen.transform.localPosition = _pos;
    }

    /// <summary>
    /// Stops the blinking and hides the hint sprite; the alpha phase in tempTimes is kept for the
    /// next start.
    /// </summary>
    public void CloseTheTipOfTouchScreen()
    {
        StopCoroutine("PlayTouchScreen");
        pic_TouchScreen.gameObject.SetActive(false);

    }
    //=============================================

}
