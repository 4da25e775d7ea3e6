/*
 * Drives the battle HUD: weapon and character icons, gold and gem counters, ammo text, game-mode
 * label, spend and gain animations, and the revive and bomb purchase panels. It is reached through
 * the static m_pIns set in Awake and reads the profile from GameRunningData.
 * BattleLogicManager.GameOver opens the revive panel, where the player pays gems, buys gems
 * through PGIAPManager or closes the panel; closing, a failed purchase or a fourth death in
 * survive mode calls BattleLogicManager.EnterGameOver. It also asks Chartboost to cache an
 * interstitial and records when it arrives.
 */
using System.Collections;
using System.Collections.Generic;
using EasyMotion2D;
using ChartboostSDK;
using UnityEngine;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;

public class BattleUIControler : MonoBehaviour {

	public static BattleUIControler m_pIns;

	public GameObject[] weaponIcons;
	public GameObject[] weaponBorders;
	public GameObject weaponBling;

	public GameObject resurgenPanel;
	public SpriteText Text_Gold;
	public SpriteText Text_Gem;
	public SpriteText Text_Capacity;
	public SpriteText Text_BullentNum;

	public GameObject[] Objs_GameMode;			//游戏模式
	public SpriteText Text_ModeDescribe;
	public SpriteText Text_ModeProgress;

    public SpriteText Text_BulletCost;      //每次开火时消耗粮草文本
    public SpriteText Text_RebornGem;
    public Animation Anim_BulletCost;
    
    public SpriteRenderer SpRender_Disappear;

    public GameObject Panel_BoughtNBomb;
    public GameObject Panel_WantToBuyGem;

    public Animation Anim_GainGold;

    /// <summary>
    /// Pool of cloned disappear-circle renderers, created in Start and grown by
    /// AnimDisappearCircle.
    /// </summary>
    List<SpriteRenderer> Sp_Disappears = null;

    public GameObject[] Character_Icons;

    /// <summary>
    /// Counts revive-panel openings in the current run; Invoke_ResurgenClose and
    /// BattleLogicManager's StageFinish and EnterGameOver reset it to 0.
    /// </summary>
    public int rebornTiems = 0;
    /// <summary>
    /// Gem price of the current revive, set by ShowResurgenPanel and read by confirm and purchase.
    /// </summary>
    private int reBornGem;

    /// <summary>
    /// Set false when a cache request starts and true when the didCacheInterstitial event fires.
    /// </summary>
    public bool hasChartboostCache = false;

    public EventCallBack BuyNBombSuccess;
    public EventCallBack BuyNBombFailed;
	
	void Awake(){
		m_pIns = this;
	}

	void Start(){
		BindingWeaponIcons();
		RefreshUIData ();

		resurgenPanel.SetActive (false);

		Text_BulletCost.gameObject.SetActive(false);
		SpRender_Disappear.enabled = false;
        Panel_BoughtNBomb.SetActive( false );
        Sp_Disappears = new List<SpriteRenderer>();

        ShowCharacterIcon((CHARACTER)GameRunningData.m_pIns.userInfo.character);

        Panel_WantToBuyGem.SetActive( false );

        StartChartboostCache();
	}

    public void StartChartboostCache()
    {
        hasChartboostCache = false;
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    public void didCacheInterstitial(CBLocation location)
    {
        Debug.Log("didCacheInterstitial: " + location);
        hasChartboostCache = true;
    }
    
    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps the static event from calling a
        // disabled or destroyed controller.
        Chartboost.didCacheInterstitial += didCacheInterstitial;
    }
    
    private void OnDisable()
    { 
        Chartboost.didCacheInterstitial -= didCacheInterstitial;
    }

	public void ShowCurrentWeaponIcon(WEAPON_NAME _weaponName){
		for(int i=0;i<weaponIcons.Length;i++)
			weaponIcons[i].SetActive(false);

		// WeaponName values start at 1 relative to the array, so value 1 shows weaponIcons[0].
		weaponIcons[(int)_weaponName - 1].SetActive(true);
	}

	public void BlingWeaponBorder(int _index){
		// A single highlight object is reparented under the chosen border and centred on it.
		weaponBling.transform.parent = weaponBorders[_index].transform;
		weaponBling.transform.localPosition = Vector2.zero;
	}

	public void ShowCharacterIcon(CHARACTER _index){
        for (int i = 0; i < Character_Icons.Length; i++)
        {
            Character_Icons[i].SetActive(false);
        }
        Character_Icons[(int)_index].SetActive(true);
	}

	public void BindingWeaponIcons(){

		for(int i=0,_iMax=weaponBorders.Length;i<_iMax;i++)
		{
			weaponBorders[i].SetActive(false);
		}

		// One border per equipped slot; currentEquips holds keys into package.weapons, and its
		// Count must not exceed weaponBorders.Length.
		for(int i=0 , iMax = GameRunningData.m_pIns.package.currentEquips.Count ; i < iMax ; i++)
		{
			weaponBorders[i].SetActive( true );
			Weapon w_weapon = GameRunningData.m_pIns.package.weapons[GameRunningData.m_pIns.package.currentEquips[i]];
			// The template icon is cloned with the same 1-based mapping and placed at local z -5
			// under its border.
			GameObject _weaponIcon = (GameObject) Instantiate(weaponIcons[ (int)w_weapon.WeaponName - 1 ],Vector3.zero , Quaternion.identity);
			_weaponIcon.SetActive(true);
			_weaponIcon.transform.parent = weaponBorders[i].transform;
			_weaponIcon.transform.localPosition = new Vector3(0,0,-5);
		}
	}

	public void ShowResurgenPanel(){
        // The price doubles with each opening: the first costs 2 gems, the second 4, the third 8,
        // the fourth and later 16.
        rebornTiems++;
        if (rebornTiems == 1)
        {
            reBornGem = 2;
        }
        if (rebornTiems == 2)
        {
            reBornGem = 4;
        }
        if (rebornTiems == 3)
        {
            reBornGem = 8;
        }
        if (rebornTiems > 3)
        {
            reBornGem = 16;
        }

        Text_RebornGem.Text = "X" + reBornGem.ToString();

		// In survive mode the fourth opening skips the panel, restores time and ends the battle;
		// the price text is still updated.
		if (GameRunningData.m_pIns.isSurviveMode && rebornTiems > 3) {
			Time.timeScale = 1;
			BattleLogicManager.instance.EnterGameOver ();
		}else{
			resurgenPanel.SetActive (true);
		}
	}
	
	public void Invoke_ResurgenConfirm(){
		// Short of gems, the buy panel opens while the revive panel stays open and time stays
		// frozen.
		if (GameRunningData.m_pIns.userInfo.gem < reBornGem) 
        {
            Panel_WantToBuyGem.SetActive( true );
        }
        else
        {
			// The gems are deducted and saved before the game resumes; clearing isGameOver lets
			// pause input work again.
			GameRunningData.m_pIns.userInfo.gem -= reBornGem;
			ProfileManager.GetSingleton().SaveUserInfo();
			
			resurgenPanel.SetActive(false);
			Time.timeScale = 1;
			GameRunningData.m_pIns.isGameOver = false;
			EnemyManager.m_pInstance.Resurgence();
			RefreshUIData();
            CollectInfoManager.LevelReborn();
		}
	}

    public void Invoke_buyGem()
    {
        // Item 6 is bought; on success others[0] gems are added, then the revive price is paid and
        // the revive runs as in Invoke_ResurgenConfirm, so buying 30 at price 4 nets 26; on
        // failure the battle ends.
        PGIAPManager.m_pIns.BuyItemTrigger(6, (PayItem payItem) => {
            
            Debug.LogError("GemIndex:" + 6 + ";刚刚购买了：" + payItem.others[0] + "个宝石");
            GameRunningData.m_pIns.userInfo.gem += payItem.others[0];
			SoundController.m_pIns.PlaySoundByName("GainGems");

            Panel_WantToBuyGem.SetActive(false);
			GameRunningData.m_pIns.userInfo.gem -= reBornGem;
			ProfileManager.GetSingleton().SaveUserInfo();
			
			resurgenPanel.SetActive(false);
			Time.timeScale = 1;
			GameRunningData.m_pIns.isGameOver = false;
			EnemyManager.m_pInstance.Resurgence();
			RefreshUIData();
            CollectInfoManager.LevelReborn();
	
        }, (PayItem payItem) => {
            CollectInfoManager.LevelFailed();
            resurgenPanel.SetActive(false);
            Panel_WantToBuyGem.SetActive(false);
            
            Time.timeScale = 1;
            BattleLogicManager.instance.EnterGameOver();
        });
    }

	public void Invoke_ResurgenClose(){
        CollectInfoManager.LevelFailed();
		resurgenPanel.SetActive(false);
		Time.timeScale = 1;
		rebornTiems = 0;
		BattleLogicManager.instance.EnterGameOver ();
	}

	public void RefreshUIData(){
		// Concatenating with string.Empty turns the integer into decimal text.
		Text_Gold.Text = string.Empty + GameRunningData.m_pIns.userInfo.gold;
		Text_Gem.Text = string.Empty + GameRunningData.m_pIns.userInfo.gem;
	}

	public void ShowCapacityInfo(int _capacity,int _bulletNum){
		// The capacity is shown after a slash next to the current count, such as "12" and "/30".
		Text_Capacity.Text = "/" + _capacity;
		Text_BullentNum.Text = string.Empty +  _bulletNum;
	}

	public void UpdateBulletNum(int _num){
		Text_BullentNum.Text = string.Empty +  _num;
	}

	public void InitGameMode(){
		for(int i=0,iMax=Objs_GameMode.Length;i<iMax;i++)
			Objs_GameMode[i].SetActive(false);

		if (GameRunningData.m_pIns.isSurviveMode) {
			Objs_GameMode[0].SetActive(true);
			Text_ModeDescribe.Text = GlobalText_StandAlone.Text_GameMode[0];
		}else{
			Objs_GameMode[(int)GameRunningData.m_pIns.GameMode].SetActive(true);
			Text_ModeDescribe.Text = GlobalText_StandAlone.Text_GameMode[(int)GameRunningData.m_pIns.GameMode];
		}
	}

	public void UpdateModeProgress(string _str){
		Text_ModeProgress.Text = _str;
	}

    public void ShowBulletCost(int _cost)
    {
        // A zero or negative cost shows no text and plays no sound.
        if (_cost <= 0) {
            return ;
        }

        Text_BulletCost.Text = "-" + _cost;

		SoundController.m_pIns.PlaySoundByNameSolo ("SpendGold");

        StartCoroutine(AnimBulletCost());
    }

    /// <summary>
    /// The text stays up for the clip's length; each call starts its own coroutine, so calls can
    /// overlap.
    /// </summary>
    IEnumerator AnimBulletCost()
    {

        Text_BulletCost.gameObject.SetActive(true);

        Anim_BulletCost.Play();

        yield return new WaitForSeconds(Anim_BulletCost.clip.length);
        
        Text_BulletCost.gameObject.SetActive(false);
    }

    public void ShowDisappearCircle( float _y )
    { 
        StartCoroutine(AnimDisappearCircle(_y));
    }

    /// <summary>
    /// Reuses a disabled renderer from the pool, the last one found, or clones SpRender_Disappear
    /// and adds it; each stays on for one second of scaled time.
    /// </summary>
    IEnumerator AnimDisappearCircle( float _y )
    { 
        SpriteRenderer sprender = null;
        int index = -1;
        if (Sp_Disappears.Count != 0)
        {
            for (int i = 0, len = Sp_Disappears.Count; i < len; i++)
            { 
                if (Sp_Disappears[i].enabled == false)
                {
                    index = i;
                }
            }
        }
        if (index == -1)
        {
            sprender = (SpriteRenderer)Instantiate(SpRender_Disappear, new Vector2(SpRender_Disappear.transform.position.x, _y), Quaternion.identity);
            Sp_Disappears.Add(sprender);
        }
        else
        {
            sprender = Sp_Disappears[index];
        }
        // X comes from the template's position and y from the argument.
        sprender.transform.position = new Vector2(SpRender_Disappear.transform.position.x, _y);
        sprender.enabled = true;

        yield return new WaitForSeconds(1f);

        sprender.enabled = false;
    }

    public void Invoke_BuyNBomb()
    {
        // A bomb pack costs 20 gems and adds 5 bombs; the callbacks come from
        // ShowBoughtNBombPanel.
        if (GameRunningData.m_pIns.userInfo.gem < 20) 
        {
            BuyNBombFailed();
            Panel_BoughtNBomb.SetActive(false);
        }
        else
        {
            GameRunningData.m_pIns.userInfo.gem -= 20;
            SoundController.m_pIns.PlaySoundByName("GainGold");
            GameRunningData.m_pIns.userInfo.NBombNum += 5;
            BuyNBombSuccess();
            Panel_BoughtNBomb.SetActive(false);
        }
    }

    public void Invoke_CloseNBombPanel()
    {
        // Closing restores a time scale of 1; Invoke_BuyNBomb leaves it unchanged.
        Time.timeScale = 1;
        Panel_BoughtNBomb.SetActive(false);
    }

    public void ShowBoughtNBombPanel(EventCallBack _success, EventCallBack _failed)
    {
        // A later call replaces these callbacks, so only the latest caller hears the result.
        BuyNBombSuccess = _success;
        BuyNBombFailed = _failed;
        Panel_BoughtNBomb.SetActive(true);
    }

    public void ShowGainGoldAnim()
    {
        SoundController.m_pIns.PlaySoundByNameSolo("GainGold");
        Anim_GainGold.Play();
    }
}
