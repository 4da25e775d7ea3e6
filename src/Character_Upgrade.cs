/*
 * Runs a character upgrade panel. OpenUpgradePanel shows it for one package index, fills the name,
 * level, description and three stat bars, and writes that index into the upgrade buttons' method
 * strings. A single upgrade charges a level-scaled price through
 * GameConstant_StandAlone.DoesDeductCurrency, raises the level, plays the stat animations,
 * refreshes this panel and the shop view, and saves the characters. The one-key button jumps
 * straight to max level. isOneOver blocks repeated single upgrades until the attack animation's
 * length has passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Character_Upgrade : MonoBehaviour 
{
    /// <summary>
    /// 父物体
    /// </summary>
	public GameObject obj_Parent;
    /// <summary>
    /// 角色名字
    /// </summary>
    public SpriteText title_Name;
    /// <summary>
    /// 角色描述
    /// </summary>
    public SpriteText title_Desc;
    /// <summary>
    /// 当前等级
    /// </summary>
    public SpriteText title_CurLevel;
    /// <summary>
    /// 头像 
    /// </summary>
    public List<GameObject> head_Characters = new List<GameObject>();

    /// <summary>
    /// 攻击，生命，护甲
    /// </summary>
    public UIProgressBar bar_Attack;
    public UIProgressBar bar_HP;
    public UIProgressBar bar_Armor;

    /// <summary>
    /// 不同货币文字
    /// </summary>
    public SpriteText title_Coin;
    public SpriteText title_Gem;

    /// <summary>
    /// 升级按钮
    /// </summary>
    public UIButton button_Upgrade;
    /// <summary>
    /// 全部升级
    /// </summary>
    public UIButton button_OneKey;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public UIButton button_Close;


    //动画控件
    public Animation anim_Attack;
    public Animation anim_HP;
    public Animation anim_Armor;

    //动画父物体
    public GameObject anim_Parent;

    //单例
    public static Character_Upgrade instance = null;
    void Awake()
    {
        // Start assigns this static instance to the buttons, so Awake must run first. A second
        // copy of the component would replace the reference.
        instance = this;
    }
	// Use this for initialization 
	void Start () 
	{
        //初始化按钮
        button_Upgrade.scriptWithMethodToInvoke = instance;
        // Only the target script is set here. The method names and the package index reach these
        // two buttons later, as methodWithParam strings written in RefreshUpgradeInfo.
        button_OneKey.scriptWithMethodToInvoke = instance;
		
		//第一次隐藏面板
		obj_Parent.SetActive(false);

        //关闭 升级的按钮
        button_Close.scriptWithMethodToInvoke = instance;
        // Close needs no argument, so it uses methodToInvoke rather than a parameter string.
        button_Close.methodToInvoke = "Invoke_Close";

        anim_Parent.SetActive(false);
	}

    /// <summary>
    /// Gate for single upgrades. Invoke_Upgrade sets it false before any check. It becomes true
    /// again through PlayOver, a refused payment, or the next OpenUpgradePanel.
    /// </summary>
    private bool isOneOver = true;

    /// <summary>
    /// 开启升级面板
    /// </summary>
    public void OpenUpgradePanel(int _bagid)
    {
        //显示升级面板
        obj_Parent.SetActive(true);

        //更新角色信息UI
        UpdateCharacterInfo(_bagid);

        //更新升级按钮等UI
        RefreshUpgradeInfo(_bagid);

        // Reopening the panel resets the gate, so clicks work even if an earlier PlayOver had not
        // finished.
        isOneOver = true;
    }

    /// <summary>
    /// 更新角色信息UI
    /// </summary>
    void UpdateCharacterInfo(int _bagid)
    {

        Character tmp_Character = GameRunningData.m_pIns.package.characters[_bagid];
        Dictionary<string, CharacterGrid> _Grid=CharacterShop_View.instance.grids;
        title_Name.Text = tmp_Character.name;
        title_CurLevel.Text = tmp_Character.Level.ToString();
        title_Desc.Text = tmp_Character.nature;

      
        try
        {
            // Fill = (base grid + (level - 1) * grid per level) / Character_MaxGrid (12). Example:
            // base 3, add 1, level 4 gives (3 + 3) / 12 = 0.5. Grids come from the shop view,
            // keyed by character id.
            bar_Attack.Value = (_Grid[tmp_Character.id].grid_BaseAttack + (tmp_Character.Level - 1) * _Grid[tmp_Character.id].grid_AttackAdd) / GameConstant_StandAlone.Character_MaxGrid;
            bar_HP.Value = (_Grid[tmp_Character.id].grid_BaseHP + (tmp_Character.Level - 1) * _Grid[tmp_Character.id].grid_HPAdd) / GameConstant_StandAlone.Character_MaxGrid;
            bar_Armor.Value = (_Grid[tmp_Character.id].grid_BaseArmor + (tmp_Character.Level - 1) * _Grid[tmp_Character.id].grid_ArmorAdd) / GameConstant_StandAlone.Character_MaxGrid;
        }
        catch
        {
            // Any exception in the lookup above falls back to a fixed 0.1 fill on all three bars.
            // One example is a character id with no entry in the shop grids.
            bar_Attack.Value=0.1f;
            bar_HP.Value=0.1f;
            bar_Armor.Value=0.1f;
        }
       

        //清空头像
        foreach (GameObject item in head_Characters)
        {
            // All heads are hidden, and then one is shown by package index. The order of
            // head_Characters must therefore follow the package's character order.
            item.SetActive(false);
        }
        //当前所升级的角色 开始显示
        head_Characters[_bagid].SetActive(true);
    }

  

    /// <summary>
    /// 点击了升级按钮
    /// </summary>
    /// <param name="_id"></param>
    void Invoke_Upgrade(string _id)
    {
        //没升级完 不能点完
        if (!isOneOver)
        {
            return;
        }
        // Closed before the max-level check. Only the refused-payment branch and PlayOver open it
        // again inside this method's flow.
        isOneOver = false;

        //转换成游戏
        int _bagId = System.Int32.Parse(_id);
        //当前升级的角色
        Character tmp_Character = 
			GameRunningData.m_pIns.package.characters[_bagId];

        if (tmp_Character.IsMaxLevel())
        {
            return;
        }

        // The tutorial hook runs before payment is attempted, so it fires whether or not the
        // charge succeeds.
        Tutorial_MenuManager.instance.CharacterShop_Upgrade();

        // The price uses the level before the increment. Example: UpgradePrice 200 at level 3
        // costs 600. On a shortage the call opens a shop prompt and returns false without
        // charging.
        if (GameConstant_StandAlone.DoesDeductCurrency(tmp_Character.upgradeType,
            tmp_Character.UpgradePrice * tmp_Character.Level))
        {

            //等级提高
			GameRunningData.m_pIns.package.characters [_bagId].Level++;

            Dictionary<string,string> parameters = new Dictionary<string, string>();
            parameters.Add("PlayerID",""+GameRunningData.m_pIns.userInfo.userId);
            parameters.Add("characterName",""+tmp_Character.name);
            parameters.Add("SkillLevel",""+tmp_Character.Level);
            CollectInfoManager.onEvent("RoleUpgradeSuccess",parameters);
            parameters = null;

            //执行升级照片
            AfterUpgradeHandle(_bagId);

            // The gate stays closed for the attack clip's length, so anim_Attack needs a clip
            // assigned.
            StartCoroutine(PlayOver());
        }
        else
        {
            isOneOver = true;
        }
    }

    IEnumerator PlayOver()
    {
        yield return new WaitForSeconds(anim_Attack.clip.length);
        isOneOver = true;
    }

    /// <summary>
    /// 全部升级按钮
    /// </summary>
    /// <param name="_id"></param>
    void Invoke_OneKey(string _id)
    {
        //转换成游戏id
        int _bagId = System.Int32.Parse(_id);
        //当前升级的角色
        Character tmp_Character = GameRunningData.m_pIns.package.
				characters [_bagId];

        // Unlike Invoke_Upgrade, this path neither checks isOneOver nor calls DoesDeductCurrency
        // before SetMaxLevel.
        if (tmp_Character.IsMaxLevel())
        {
            return;
        }

        //提高到最高级
		GameRunningData.m_pIns.package.characters[_bagId].SetMaxLevel();

        //execute Progress
        AfterUpgradeHandle(_bagId);
    }

    /// <summary>
    /// 升级动画
    /// </summary>
    void AfterUpgradeHandle(int _bagid)
    {
        //播放音效
        SoundController.m_pIns.PlaySoundByName("LevelUp");
        // Start hides the animation parent once. Nothing here hides it again after the clips play.
        // The refreshes below run after the level change, and the save comes last, so the stored
        // data includes the new level.
        anim_Parent.SetActive(true);
        anim_Attack.Play();
        anim_HP.Play();
        anim_Armor.Play();

        //更新升级按钮等UI
        RefreshUpgradeInfo(_bagid);
        //更新角色信息UI
        UpdateCharacterInfo(_bagid);
        //更新角色商店的UI
		CharacterShop_View.instance.Update_CharacterAttributes(_bagid);

        //更新角色数据
        ProfileManager.GetSingleton().SaveCharacterInfo();
        
    }

    /// <summary>
    /// 刷新升级信息
    /// </summary>
    void RefreshUpgradeInfo(int _bagid)
    {
        //暂时隐藏
        title_Coin.gameObject.SetActive(false);
        // Both prices and both buttons are hidden first. At max level the early return leaves the
        // panel with no price and no buttons.
        title_Gem.gameObject.SetActive(false);

        button_Upgrade.gameObject.SetActive(false);
        button_OneKey.gameObject.SetActive(false);
        
        Character tmp_Character = GameRunningData.m_pIns.package.characters[_bagid];
        
        if (tmp_Character.IsMaxLevel())
        {
            //满级
            return;
        }

      

        // Only COINS and GEMS show a price. Any other cost type leaves both labels hidden, but the
        // buttons below still appear.
        switch (tmp_Character.upgradeType)
        {
            case COSTTYPE.COINS:
                title_Coin.gameObject.SetActive(true);
                // Uses the same UpgradePrice * Level formula that Invoke_Upgrade charges, so the
                // shown and charged amounts match.
                title_Coin.Text = (tmp_Character.UpgradePrice * tmp_Character.Level).ToString();
                break;
            case COSTTYPE.GEMS:
                title_Gem.gameObject.SetActive(true);
                title_Gem.Text = (tmp_Character.UpgradePrice * tmp_Character.Level).ToString();
                break;
        }

      

        //打开按钮
        button_Upgrade.gameObject.SetActive(true);
        button_OneKey.gameObject.SetActive(true);

        //刷新参数
        button_Upgrade.methodWithParam = "Invoke_Upgrade(" + _bagid + ")";
        // Embedding the index makes the button pass it as a string, for example
        // "Invoke_Upgrade(2)" passes "2". Int32.Parse then turns it back into the package index.
        button_OneKey.methodWithParam = "Invoke_OneKey(" + _bagid + ")";
    }

   /// <summary>
   /// 关闭面板
   /// </summary>
    public void Invoke_Close()
    {
        SoundController.m_pIns.PlaySoundByName("Back");

		//关闭整个升级面板
        obj_Parent.SetActive(false);

        //恢复正常
        Character_Slider.instance.SetUpgradeGoing(false);
        // Closing also clears the slider's upgrade state and restores its character layers.
        Character_Slider.instance.RestoreLayer_Characters();
    }

    /// <summary>
    /// 获取升级按钮
    /// </summary>
    /// <returns></returns>
    public GameObject GetUpgradeBtn()
    {
        return button_Upgrade.gameObject;
    }


    /// <summary>
    /// close the upgrade panel, when return shop panel
    /// </summary>
    public void CloseUpgradePanel()
    {
        // Hides only the panel. It skips the sound and the slider restore that Invoke_Close
        // performs.
        this.obj_Parent.SetActive(false);
    }
}
