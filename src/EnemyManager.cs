/*
 * Spawns, pools and retires the enemies of one battle and decides when it is won, for both the
 * staged modes and the endless survival mode. StageStart loads and scales the wave data, preloads
 * inactive copies of coloured enemy templates, then starts a wave coroutine. That coroutine spawns
 * entries one by one after their wait times and moves on through nextWave. Enemies report back
 * through RemoveEnemy and BossDie, which lower the per-wave counters in waveLeft and let
 * CheckWaveEnemyClear start the result screen. Init must run before StageStart, because it builds
 * the template dictionary the preload reads, and SetBossEvent relies on the callback lists created
 * in Start.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using EasyMotion2D;

public class EnemyManager : MonoBehaviour {
	/// <summary>
	/// Set in Start, so the last EnemyManager to start becomes the shared instance.
	/// </summary>
	public static EnemyManager m_pInstance;
	private XMLInfo xmlInfo;
	public StageInfo stageInfo;
	public BattleLogicManager battleLogicManager;
	public UISlider monsterProgress;
	
	/// <summary>
	/// Prefabs indexed by enemy kind. ChangeEnemyColor clones each one once per colour 1 to 3, and
	/// CreateEnemy also instantiates enemyData[0] directly for white kind-1 entries.
	/// </summary>
	public EnemyBase[] enemyData;
	/// <summary>
	/// Inactive coloured templates keyed as a two-digit kind index, a "0", then the colour number;
	/// kind 1 in colour 2 gives "0102". Pools and elites are cloned from these.
	/// </summary>
	public Dictionary<string, EnemyBase> enemyDataList;
	/// <summary>
	/// Per-id pools of spawned copies. A copy is free when its GameObject is inactive: CreateEnemy
	/// reuses the first free one and RemoveEnemy deactivates it again.
	/// </summary>
	public Dictionary<string,List<EnemyBase>> enemyObjectsList;//显示用的enemyList
	[HideInInspector]
	public List<EnemyBase> aliveEnemyList;
	public List<GameObject> allEnemys;
	/// <summary>
	/// Elites alive now; when RemoveEnemy empties this list, the boss-die callbacks fire.
	/// </summary>
	private List<EnemyBase> aliveElite;

	
	[HideInInspector]
	public List<BossBase> bossList;
	public SpriteAnimation animation;
	public SpriteAnimation animation_wave;
	public SpriteText Title_WaveNum;
	private bool isPause;
	public GameObject Button_Pause;
	public GameObject Charactor_Player;
	
	/// <summary>
	/// Set after GetEnemyInfo preloads, and cleared by ResetLogic so the next stage preloads again.
	/// </summary>
	private bool isProloaded;
	
	public List<DropItem> droplist;
	public string droplistStr;
	
	/// <summary>
	/// While true, every spawn in MainLogic and TutorialLogic waits an extra 3 seconds; ScreenShake
	/// clears it after a revival.
	/// </summary>
	private bool isResurgenced;
	private int totalWave;
	private int enemyCount;
	public int currentWave;
		
	/// <summary>
	/// Wave index mapped to the number of enemies of that wave still to die. It is set to the wave
	/// size when the wave starts and lowered by RemoveEnemy.
	/// </summary>
	private Dictionary<int,int> waveLeft;
	
	private bool isTutorial;
	
	public Transform Position_ExtraEnemyP1;
	public Transform Position_ExtraEnemyP2;
	
	public Animation screenShake;

	/// <summary>
	/// Seconds of the current wave's spawn schedule still to run. Timer writes it every 0.3 s and
	/// CreateNextWave reads it for the coin bonus.
	/// </summary>
	float nextWaveleftTime;
    
	private List<EventCallBack> bossAppearEvent;
	private List<EventCallBack> bossDieEvent;
	/// <summary>
	/// Guards the boss-appear callbacks so they fire once, until the last elite or boss dies and
	/// resets it.
	/// </summary>
	private bool isBossAppear;
	/// <summary>
	/// Wave index mapped to the elites that spawn when nextWave moves to that wave; GetEnemyInfo
	/// fills it.
	/// </summary>
	private Dictionary<int, List<EliteInfo>> eliteDic;

    public float gameTime;
    /// <summary>
    /// Seconds elapsed in time-limit mode, counted by TimeModeTimer and read by FreshSlider, Finish
    /// and the win check.
    /// </summary>
    private float timer;
    bool isWeaponTutorial;

    //娱乐模式专属
    public SurviveStageConfig sur_StageConfig;
    /// <summary>
    /// Number of survival boss waves reached so far; SurviveBossStage passes it to the config to
    /// choose bossIndex.
    /// </summary>
    public int BossCurrentWave;
    public int bossIndex;

	// Use this for initialization
	void Start () {
        // Creates the callback, elite and tracking lists, so SetBossEvent and CreateEliteEnemy
        // depend on Start having run. FirstWaveAni shows the wave title only in survival mode.
        m_pInstance = this;
		bossAppearEvent = new List<EventCallBack>();
		bossDieEvent = new List<EventCallBack>();
		eliteDic = new Dictionary<int, List<EliteInfo>>();
		aliveElite = new List<EnemyBase>();
		
		allEnemys = new List<GameObject>();
		StartCoroutine(FirstWaveAni());
	}
	
	public void PreInit()
	{
		// Clears flags that outlive a battle, so the revival delay and the boss-appear guard begin
		// false for the next stage.
		isResurgenced = false;
		isBossAppear = false;
		enemyCount = 0;
	}
	
	public void Init()
	{
		// The dictionaries must exist before ChangeEnemyColor fills enemyDataList. ResetLogic then
		// reloads the stage data source, and ModeTutorial may pause time for a mode explanation.
		enemyObjectsList = new Dictionary<string, List<EnemyBase>>();
		enemyDataList = new Dictionary<string, EnemyBase>();
		aliveEnemyList =new List<EnemyBase>();
		bossList = new List<BossBase>();
		waveLeft = new Dictionary<int, int>();
		ChangeEnemyColor();
		ResetLogic();
        ModeTutorial();
	}
	
	private void ModeLogic()
	{
        // Sets up the clear condition of the current mode. Time-limit starts its per-second timer;
        // defence copies the defence time from the stage config and removes the fence. The final
        // JudgeStageSuccess call makes the progress text appear at once.
        if (GameRunningData.m_pIns.isSurviveMode)
        {

        }
        else
        {
            timer = 0;
            {
                BattleRunningData.instance.EnemyKilled = 0;
                if (GameRunningData.m_pIns.GameMode == CLEAR_MODE.TimeLimit)
                {
                    StopCoroutine("TimeModeTimer");
                    StartCoroutine("TimeModeTimer");
                }
                else if (GameRunningData.m_pIns.GameMode == CLEAR_MODE.Defence)
                {
                    BattleRunningData.instance.DefenceTime = stageInfo.mode.DefenceTime;
                    battleLogicManager.fence.DisappearFence();
                    // Random.Range with int bounds excludes the upper bound, so line is 0, 1 or 2
                    // and picks row 2, 5 or 4 with equal chance.
                    int line = UnityEngine.Random.Range(0, 3);
                    if (line == 0)
                    {
                        BattleRunningData.instance.DefenceRow = 2;
                    }
                    else if (line == 1)
                    {
                        BattleRunningData.instance.DefenceRow = 5;
                    }
                    else
                    {
                        BattleRunningData.instance.DefenceRow = 4;
                    }
                }
            }
        }

		
		BattleUIControler.m_pIns.InitGameMode();
		JudgeStageSuccess();
	}
	
	private void CharacterLogic()
	{
		// Resets the character statics first so a bonus from the previous battle's character does
		// not carry over, then applies only the selected character's bonus.
		InitCharacherLogic();
		
		switch ((CHARACTER)GameRunningData.m_pIns.userInfo.character)
		{
		case CHARACTER.Protagonist:
			WeaponSkillConstant.HeadShotAmplify = 1.2f;
			break;
		case CHARACTER.Loraine:
			StartCoroutine(Withered());
			break;
		case CHARACTER.Y:
			//default kill
			BattleRunningData.instance.HeadKillEnable = true;
			break;
		case CHARACTER.Protagonist2:
			WeaponSkillConstant.CharacterAttackRatio = 1.3f;
			break;
		case CHARACTER.Simon:
			break;
		case CHARACTER.Uncle:
				break;
		}
	}
	
	private void InitCharacherLogic()
	{
		WeaponSkillConstant.HeadShotAmplify = 1f;
		WeaponSkillConstant.CharacterAttackRatio = 1f;
		BattleRunningData.instance.HeadKillEnable = false;
		
		// Turns the attack stat into a multiplier: an attack of 40 gives 1 + 40 / 200 = 1.2.
		BattleRunningData.instance.characterAttackUp = 1.0f + GameRunningData.m_pIns.package.characters[GameRunningData.m_pIns.userInfo.character].GetAttack() / 200.0f;
	}
	
	public void ChangeEnemyColor()
	{
		// Builds three inactive templates per prefab, one for each colour value 1 to 3, parked off
		// screen at (-1000, -1000). Prefab 0 in colour 1 gets key "0101" and prefab 1 in colour 3
		// gets "0203". Dictionary.Add throws on a repeated key, so this runs once per fresh
		// enemyDataList.
		for(int i = 0; i < enemyData.Length; i++)
		{
			for(int j = 1; j <= 3; j++)
			{
				EnemyBase enemy = (EnemyBase)GameObject.Instantiate(enemyData[i],new Vector3(-1000f, -1000f, 0f), Quaternion.identity);
				enemy.SetColor((WEAPON_COLOR)j);
				enemy.gameObject.SetActive(false);
				string id = ((i + 1) > 10 ? (i + 1).ToString() : "0" + (i + 1)) + "0" +j;
				enemyDataList.Add(id, enemy);
			}
		}
	}
	
	//post 轮换至下一关时需要的初始化
	private void ResetLogic()
	{
		// Runs when moving to the next stage. It reopens the game and resets the knock-back value
		// and the preload flag. Survival mode stops here because its waves come from
		// sur_StageConfig instead of the stage XML loaded below.
		GameRunningData.m_pIns.isGameOver = false;
		GameRunningData.m_pIns.JiTuiTime = 0.02f;
		isProloaded = false;
        if (GameRunningData.m_pIns.isSurviveMode)
        {
            return;
        }
        xmlInfo = new XMLInfo(GameRunningData.m_pIns.currentStage);
		if(monsterProgress != null){ monsterProgress.Value = 1; }
		battleLogicManager.FreshSlider(1);
	}
	
	private void ModeTutorial()
	{
		// Shows the one-time explanation of the current clear mode. It is skipped on sub-stage 0,
		// while the weapon-change tutorial is still due for a player holding two or more weapons,
		// and for players on day 2 or earlier. Otherwise time freezes until the dialog callback
		// restores timeScale, hides the arrow and marks that mode's tutorial done.
		if(GameRunningData.m_pIns.currentSubStage == 0 || ((GameRunningData.m_pIns.package.currentEquips.Count >= 2 &&!GameRunningData.m_pIns.tutorial.IsChangeWeaponOver()) ||
		         GameRunningData.m_pIns.userInfo.Days <= 2))
		{
			return;
		}

		switch(GameRunningData.m_pIns.GameMode)
		{
		case CLEAR_MODE.Slaugther:
			if(!GameRunningData.m_pIns.tutorial.IsKillOver())
			{
				Time.timeScale = 0;
				
				UIBattle_Tutorial.instance.Tutorial_ShowGoldArrow();
				Tutorial_PlotLoading.instance.GameMode_Kill();
				PlotDialogManager.singleton.SetPlotEvent(delegate{
					Time.timeScale = 1;
					
					UIBattle_Tutorial.instance.Tutorial_ShowGoldArrowEnd();
					GameRunningData.m_pIns.tutorial.SetKillOver();
				});
			}
			break;
		case CLEAR_MODE.TimeLimit:
			if(!GameRunningData.m_pIns.tutorial.IsTimeOver())
			{
				Time.timeScale = 0;
				
				UIBattle_Tutorial.instance.Tutorial_ShowGoldArrow();
				Tutorial_PlotLoading.instance.GameMode_TimeLimit();
				PlotDialogManager.singleton.SetPlotEvent(delegate{
					Time.timeScale = 1;
					
					UIBattle_Tutorial.instance.Tutorial_ShowGoldArrowEnd();
					GameRunningData.m_pIns.tutorial.SetTimeOver();
				});
			}
			break;
		case CLEAR_MODE.Defence:
			if(!GameRunningData.m_pIns.tutorial.IsDefendOver())
			{
				Time.timeScale = 0;
				
				UIBattle_Tutorial.instance.Tutorial_ShowGoldArrow();
				Tutorial_PlotLoading.instance.GameMode_Defence();
				PlotDialogManager.singleton.SetPlotEvent(delegate{
					Time.timeScale = 1;
					
					UIBattle_Tutorial.instance.Tutorial_ShowGoldArrowEnd();
					GameRunningData.m_pIns.tutorial.SetDefendOver();
				});
			}
			break;
		case CLEAR_MODE.BossMode:
			if(!GameRunningData.m_pIns.tutorial.IsBossOver())
			{
				Time.timeScale = 0;
				
				UIBattle_Tutorial.instance.Tutorial_ShowGoldArrow();
				Tutorial_PlotLoading.instance.GameMode_Boss();
				PlotDialogManager.singleton.SetPlotEvent(delegate{
					Time.timeScale = 1;
					
					UIBattle_Tutorial.instance.Tutorial_ShowGoldArrowEnd();
					GameRunningData.m_pIns.tutorial.SetBossOver();
				});
			}
			break;
		}
	}
	
	//游戏开始，读取关卡信息
	public void StageStart()
	{
		// gameTime holds the start time here; Finish turns it into a duration. Survival mode
		// preloads its pools and scales the config waves directly. Normal stages receive their
		// data through the GetEnemyInfo callback, which also preloads. Relogic then starts
		// spawning before the mode and character rules are applied.
		GameRunningData.m_pIns.isGameOver = false;
		GameRunningData.m_pIns.m_State = UI_STATE.Battle;
		gameTime = Time.time;
		if (GameRunningData.m_pIns.isSurviveMode)
		{
            sur_StageConfig.Someinit();
			PreloadEnemy();
			GetSurEnemyInfo(sur_StageConfig);
		}
		else
		{
			GetStageInfo();
			DecideDrop();
		}
		Relogic();
		ModeLogic();
		CharacterLogic();
	}

	//依据时点判断是否有引导，插入敌军创建流程
	private void Relogic()
	{
        // Starts the spawn coroutine for currentWave. Sub-stage 0 and a pending weapon-change
        // tutorial use TutorialLogic, which moves on only when the current wave is cleared.
        // Everything else uses MainLogic, which moves on once its spawn schedule ends.
        if (GameRunningData.m_pIns.isSurviveMode)
        {
            StartCoroutine(MainLogic(0));
            return;
        }
		if(GameRunningData.m_pIns.currentSubStage == 0)
		{
			isTutorial = true;
			StartCoroutine(TutorialLogic(0));
		}
		else if(GameRunningData.m_pIns.package.currentEquips.Count >= 2 && !GameRunningData.m_pIns.tutorial.IsChangeWeaponOver())
		{
			isTutorial = true;
            isWeaponTutorial = true;
			StartCoroutine(TutorialLogic(0));
		}
		else
		{
			isTutorial = false;
			StartCoroutine(MainLogic(0));
		}
		
		// Bosses scheduled for the starting wave are created at once; nextWave creates later ones.
		// The appear callbacks fire only for the first boss, while isBossAppear is still false.
		if(stageInfo.bosslist.Count > 0)
		{
			foreach(BossInfomation boss in stageInfo.bosslist)
			{
				if(boss.wave == currentWave)
				{
					BossManager.instance.CreateBoss(boss);
					if(bossAppearEvent != null && !isBossAppear)
					{
						isBossAppear = true;
						foreach(EventCallBack callback in bossAppearEvent)
						{
							callback.Invoke();
						}
					}
				}
			}
		}
        
		FreshSlider();//刷新时间和击杀条的状态
	}
	
    void GetSurEnemyInfo(SurviveStageConfig sur_stageConfig)
    {
        // Scales every survival wave by its index i, using a cubic HP curve and a linear speed
        // curve. For i = 0 the HP multiple is 1.05 × 0.5 = 0.525 and speed is 1.0. For i = 1 HP is
        // (0.0676 + 0.1699 + 3.2401 + 1.05) × 0.5 ≈ 2.264 and speed is 1.05. Speed is stored as -1
        // when the speed and HP tables differ in length.
        Debug.LogError("sur_stageConfig.waves:"+sur_stageConfig.waves.Count);
		for (int i = 0; i < sur_stageConfig.waves.Count; i++)
        {
            sur_stageConfig.HpMultiple = (0.0676f * (i * i * i) + 0.1699f * (i * i) + 3.2401f * i + 1.05f) * 0.5f;
            sur_stageConfig.SpeedMultiple = (0.05f * i + 1f);
            foreach (EnemyInfomation info in sur_stageConfig.waves[i])
            {
                info.hp = (int)(sur_stageConfig.Sur_enemyHP[info.enemyType] * sur_stageConfig.HpMultiple);
                if (sur_stageConfig.Sur_enemySpeed.Count == sur_stageConfig.Sur_enemyHP.Count)
                {
                    info.speed = sur_stageConfig.Sur_enemySpeed[info.enemyType] * sur_stageConfig.SpeedMultiple;
                }
                else
                {
                    info.speed = -1;
                }
            }
        }
        totalWave = sur_stageConfig.waves.Count;
    }
    
	void GetEnemyInfo(StageInfo _info)
	{
		// Stores the loaded stage and rewrites it in place: difficulty multipliers, per-enemy HP
		// and speed, zero-based boss waves and the elite table. It then builds the pools once.
		stageInfo = _info;

		// Each Rinne point adds 0.1 to the speed multiple and 0.2 to the HP multiple before the
		// mode factor; with both at 1.0 and Rinne 2 they become 1.2 and 1.4.
		stageInfo.SpeedMultiple += 0.1f * GameRunningData.m_pIns.userInfo.Rinne;
		stageInfo.HpMultiple += 0.2f * GameRunningData.m_pIns.userInfo.Rinne;
		
		if(GameRunningData.m_pIns.GameMode == CLEAR_MODE.TimeLimit)
		{
			stageInfo.SpeedMultiple *= GameConstant_StandAlone.TimeModeSpeedMultiple;
			stageInfo.HpMultiple *= GameConstant_StandAlone.TimeModeHpMultiple;
		}
		else if(GameRunningData.m_pIns.GameMode == CLEAR_MODE.Slaugther)
		{
			stageInfo.HpMultiple *= GameConstant_StandAlone.SlaughterHpMultiple;
		}
		else if(GameRunningData.m_pIns.GameMode == CLEAR_MODE.Defence)
		{
			stageInfo.SpeedMultiple *= GameConstant_StandAlone.DefenceSpeedMultiple;
			stageInfo.HpMultiple *= GameConstant_StandAlone.DefnceHpMuliple;
		}
		
		// Character index 1 slows every enemy of the stage by SimonSlowDownRatio.
		if(GameRunningData.m_pIns.userInfo.character == 1)
		{
			stageInfo.SpeedMultiple *= WeaponSkillConstant.SimonSlowDownRatio;
		}
		
		totalWave = stageInfo.waves.Count;
		// Keeps the saved stage number at or below MAX_STAGE - 1.
		if(PlayerPrefs.GetInt("Stage") > GameRunningData.m_pIns.MAX_STAGE - 1)
		{
			PlayerPrefs.SetInt("Stage", GameRunningData.m_pIns.MAX_STAGE - 1);
		}
		droplist = new List<DropItem>();
		
		// Converts boss waves to zero-based indices, with 0 meaning the last wave. With 5 waves, a
		// boss at wave 0 moves to 4 and a boss at wave 3 moves to 2.
		if(stageInfo.bosslist.Count > 0)
		{
			foreach(BossInfomation boss in stageInfo.bosslist)
			{
				if(boss.wave == 0)
				{
					boss.wave = stageInfo.waves.Count - 1;
				}
				else
				{
					boss.wave -= 1;
				}
			}
		}
		
		eliteDic.Clear();
		for(int i = 0; i < stageInfo.waves.Count; i++)
		{
			eliteDic.Add(i, new List<EliteInfo>());
			foreach(EnemyInfomation info in stageInfo.waves[i])
			{
				// The last wave also gets the LastWaveHp factor. HP is truncated toward zero, so
				// 100 × 1.257 gives 125.
				if(i == stageInfo.waves.Count -1)
				{
					info.hp = (int)(stageInfo.enemyHP[info.enemyType] * stageInfo.HpMultiple * stageInfo.LastWaveHp);
				}
				else
				{
					info.hp = (int)(stageInfo.enemyHP[info.enemyType] * stageInfo.HpMultiple);
				}
				//兼容老关卡配置
				if(stageInfo.enemySpeed.Count == stageInfo.enemyHP.Count)
				{
					if(i == stageInfo.waves.Count -1)
					{
						info.speed = stageInfo.enemySpeed[info.enemyType] * stageInfo.SpeedMultiple * stageInfo.LastWaveSpeed;
					}
					else
					{
						info.speed = stageInfo.enemySpeed[info.enemyType] * stageInfo.SpeedMultiple;
					}
				}
				else
				{
					info.speed = -1;
				}
			}
		}
		
		if(stageInfo.elites.Count > 0)
		{
			// Elite waves are clamped to 1 through waves.Count - 1 before being filed in eliteDic.
			// CheckEliteEnemy is called only from nextWave after currentWave rises, so no elite
			// spawns in wave 0.
			foreach(EliteInfo elite in stageInfo.elites)
			{
				if(elite.wave > stageInfo.waves.Count - 1)
				{
					elite.wave = stageInfo.waves.Count - 1;
				}
				else if(elite.wave <= 0)
				{
					elite.wave = 1;
				}
				eliteDic[elite.wave].Add(elite);
			}
		}
		
		// Pools are built only once per stage load; ResetLogic clears the flag for the next stage.
		if(isProloaded == false)
		{
			PreloadEnemy();
			isProloaded = true;
		}
	}
	
	void GetStageInfo()
	{
		// The stage data is delivered to GetEnemyInfo as a callback, not returned.
		xmlInfo.GetStageInfoByStage(GameRunningData.m_pIns.currentSubStage, GetEnemyInfo);
	}
	
	//战斗开始，预加载怪物对象
	void PreloadEnemy()
	{
        #region 娱乐模式专属
        // Fills enemyObjectsList with inactive copies parked at (-1000, -1000). Survival mode
        // takes a flat 10 copies for each of kinds 1 to 6 in colours 1 to 3. Ids missing from
        // enemyDataList are logged and leave an empty list under that id.
        if (GameRunningData.m_pIns.isSurviveMode)
        {
            for (int i = 0; i < 6; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    string id = ((i + 1) > 10 ? (i + 1).ToString() : "0" + (i + 1)) + "0" + (j + 1);
                    List<EnemyBase> list = new List<EnemyBase>();
                    for (int count = 0; count < 10; count++)
                    {

                        EnemyBase enemy = null;
                        if (enemyDataList.TryGetValue(id, out enemy))
                        {
                            EnemyBase go = (EnemyBase)GameObject.Instantiate(enemy, new Vector3(-1000, -1000, 0), Quaternion.identity);

                            go.name = enemy.name + enemyCount++;
                            go.gameObject.SetActive(false);
                            list.Add(go);
                        }
                        else
                        {
                            Debug.Log("该ID没有对应的拷贝母体！ " + id);
                        }
                    }

                    enemyObjectsList.Add(id, list);
                }
            }
        }

            #endregion
            else
        {
            #region  正常副本

            Debug.LogError("ProloadEnemy......");
            // Normal stages size each pool by the busiest pair of consecutive waves. If waves 0
            // and 1 hold 5 and 7 kind-1 colour-2 enemies, that pool gets 12 copies, capped at
            // preloadNumber and floored at lowerlimit.
            int preloadNumber = 20;//限制每种敌军预载的个数上限
		    int lowerlimit = 0;//每种敌军预载下限
		
		    int[,] maxNumberList = new int[enemyData.Length, 3];
		    // Loops over wave pairs (i, i + 1). A stage with one wave has no pairs, so every pool
		    // starts empty and CreateEnemy grows it on demand.
		    for(int i = 0; i < stageInfo.waves.Count - 1; i++)
		    {
			    int[,] monsterList = new int[enemyData.Length, 3];
			    foreach(EnemyInfomation enemy in stageInfo.waves[i])
			    {
				    // Entries with colour 0 or less are not counted. The row is the kind index
				    // minus 1 and the column is the colour minus 1.
				    if((int)enemy.color > 0)
				    {
					    monsterList[GetIndexByType(enemy.enemyType) - 1, (int)enemy.color - 1] ++;
				    }
			    }
			    foreach(EnemyInfomation enemy in stageInfo.waves[i + 1])
			    {
				    if((int)enemy.color > 0)
				    {
					    monsterList[GetIndexByType(enemy.enemyType) - 1, (int)enemy.color - 1] ++;
				    }
			    }
			    for(int k = 0; k < maxNumberList.GetLength(0); k++)
			    {
				    for(int j = 0; j < 3; j++)
				    {
					    if(monsterList[k,j] > maxNumberList[k,j])
					    {
						    maxNumberList[k,j] = monsterList[k,j];
					    }
				    }
			    }
		    }
		
		    for(int i = 0; i < maxNumberList.GetLength(0); i++)
		    {
			    for(int j = 0; j < 3; j++)
			    {
				    if(maxNumberList[i,j] > preloadNumber)
				    {
					    maxNumberList[i,j] = preloadNumber;
				    }
				    else if(maxNumberList[i,j] < lowerlimit)
				    {
					    maxNumberList[i,j] = lowerlimit;
				    }
				    Debug.LogError("maxNunber:"+maxNumberList[i,j]);
				    string id = ((i + 1) > 10 ? (i + 1).ToString() : "0" + (i + 1)) + "0" +(j + 1);
				    Debug.LogError("enemyId:"+id);
				    List<EnemyBase> list = new List<EnemyBase>();
				    for(int count = 0; count < maxNumberList[i,j]; count ++)
				    {
					
					    EnemyBase enemy = null;
					    if(enemyDataList.TryGetValue(id, out enemy))
					    {
						    EnemyBase go = (EnemyBase)GameObject.Instantiate(enemy,new Vector3(-1000, -1000, 0), Quaternion.identity);
		
						    go.name = enemy.name + enemyCount ++;
						    go.gameObject.SetActive(false);
						    list.Add(go);
					    }
						else
						{
							Debug.Log("该ID没有对应的拷贝母体！ " + id);
						}
				    }
				
				    enemyObjectsList.Add(id, list);
			    }
		    }
            #endregion
        }
    }
	
	//仅主线议程
	IEnumerator MainLogic(int waveNum)
	{
        // Spawns one wave on the schedule of its entries' waitTime values. The countdown Timer
        // runs only for players at or above UnlockNextWaveStage. waveLeft is overwritten, not
        // added, when the index repeats, which happens when time-limit mode loops its waves.
        List<EnemyInfomation> wave = new List<EnemyInfomation>();
        if (GameRunningData.m_pIns.isSurviveMode)
        {
            wave = sur_StageConfig.waves[waveNum];
        }
        else
        {
            wave = stageInfo.waves[waveNum];
        }

		float totalTime = 0;
		foreach(EnemyInfomation info in wave)
		{
			totalTime += info.waitTime;
		}
		
		if(GameRunningData.m_pIns.userInfo.level >= GameConstant.UnlockNextWaveStage)
		{
			StartCoroutine(Timer(totalTime));//刷新下一波的倒计时
		}
		
		if(waveLeft.ContainsKey(waveNum))
		{
			waveLeft[waveNum] = wave.Count;
		}
		else
		{
			waveLeft.Add(waveNum, wave.Count);
		}
		
		for(int i = 0; i < wave.Count; i++)
		{
			// While the game is over or IsChronoSphere is set, the loop retries the same entry
			// every second instead of spawning; decrementing i cancels the loop's increment.
			if(GameRunningData.m_pIns.isGameOver || BattleRunningData.instance.IsChronoSphere)
			{
				i--;
				yield return new WaitForSeconds(1f);
			}
			else
			{
				//复活后第一波延后刷怪
				if(isResurgenced)
				{
					yield return new WaitForSeconds(3f);
				}
				if(wave[i].waitTime != 0)
				{
					yield return new WaitForSeconds(wave[i].waitTime);
				}
				// Game over may have come during the wait, so it is checked again before spawning.
				if(GameRunningData.m_pIns.isGameOver)
				{
					yield break;
				}
				//记录该怪物的关卡波数和编号
				wave[i].wave = waveNum;
				wave[i].index = i;
				CreateEnemy(wave[i]);
			}
		}
        // In survival mode a boss wave holds the next wave back until BossDie calls nextWave.
        // Otherwise the next wave starts as soon as this schedule ends, whether or not this wave's
        // enemies are dead.
        SurviveBossStage(currentWave);
        if (bossList.Count == 0 && GameRunningData.m_pIns.isSurviveMode && (currentWave + 2) % 6 != 0)
        {
            nextWave();
        }
        if (!GameRunningData.m_pIns.isSurviveMode)
        {
            nextWave();
        }
    }

    /// <summary>
    /// 娱乐模式专属
    /// Boss Wave
    /// </summary>
    /// <param name="_currentWave">关卡波数</param>
    private void SurviveBossStage(int _currentWave)
    {
        // A boss wave comes when currentWave + 2 is a multiple of 6, so at zero-based waves 4, 10
        // and 16, shown as Wave 5, 11 and 17. Each boss wave raises BossCurrentWave and asks the
        // config which boss set to read.
        if (GameRunningData.m_pIns.isSurviveMode)
        {
            Debug.LogError("currentWave:" + currentWave +" , Boss:  "+ ((_currentWave + 2) % 6 == 0));
            if ((_currentWave + 2) % 6 == 0)
            {
                BossCurrentWave++;
                bossIndex = sur_StageConfig.GetBossAppearProb(BossCurrentWave);
                StartCoroutine(ReadChallengeBosses());
            }
        }
    }

    /// <summary>
    /// 娱乐模式专属
    /// 读取Boss配置
    /// </summary>
    /// <returns></returns>
    private IEnumerator ReadChallengeBosses()
    {
        // Only bosses with wave 0 in the loaded list are created. Yielding a bool waits one frame
        // before creation. The appear animation and callbacks run only for the first boss, while
        // isBossAppear is false.
        sur_StageConfig.bosslist = BossConfigReader.Instance().ReadBossListByStage(bossIndex);
        yield return sur_StageConfig.bosslist.Count > 0;
        foreach (BossInfomation boss in sur_StageConfig.bosslist)
        {
            if (boss.wave == 0)
            {
                BossManager.instance.CreateBoss(boss);
                if (bossAppearEvent != null && !isBossAppear)
                {
                    isBossAppear = true;
                    StartCoroutine(BossAppearAni());

                    foreach (EventCallBack callback in bossAppearEvent)
                    {
                        callback.Invoke();
                    }
                }
            }
        }
    }
	
	IEnumerator Timer(float _total)
	{
		// Counts the wave's total spawn time down in 0.3 s steps and publishes what is left in
		// nextWaveleftTime. The local flag turns true once 30 % of the time remains, the wave is
		// not the last, and the wave two before the current one has no enemies left or lies before
		// wave 0. For a 10 s wave the threshold is 3 s.
		float timeLine = _total * 0.3f;
		bool isShowNextWaveBtn = false;
		
		int lastwave = currentWave - 2;
		if(lastwave < 0)
		{
			lastwave = 0;
		}
			
		while(_total > 0)
		{
			yield return new WaitForSeconds(0.3f);
			_total -= 0.3f;
			nextWaveleftTime = _total;
			
			//判断是否已经可以创建下一波了
			if(isShowNextWaveBtn == false && _total <= timeLine && currentWave != totalWave - 1)
			{
				if(lastwave <= 0)
				{
					isShowNextWaveBtn = true;
				}
				else if(waveLeft[lastwave] <= 0)
				{
					isShowNextWaveBtn = true;
				}
			}
		}
	}
	
	//新手引导议程
	IEnumerator TutorialLogic(int waveNum)
	{
		// Tutorial version of MainLogic, with no countdown and no call to nextWave.
		// CheckWaveEnemyClear starts the next wave once every counted enemy of this one is dead.
		// Here the revival delay comes before the pause check, and CheckForBattleTutorial starts
		// for each entry before its wait.
		List<EnemyInfomation> wave = stageInfo.waves[waveNum];
		
		waveLeft.Add(waveNum, wave.Count);
		
		for(int i = 0; i < wave.Count; i++)
		{
			//复活后第一波延后刷怪
			if(isResurgenced)
			{
				yield return new WaitForSeconds(3f);
			}
			
			//boss技能减速或者第纳萨破除重置等情况下无刷新
			if(GameRunningData.m_pIns.isGameOver || BattleRunningData.instance.IsChronoSphere)
			{
				i--;
				yield return new WaitForSeconds(1f);
			}
			else
			{
				//判断新手引导阶段
				//第0波第0-2只，显示切枪
				//第1波第0只ui屏蔽，第2只显示生命值
				//第2波开始技能引导
				//第3波出现手雷解说，效果
				//第4波结束显示完美击破
				StartCoroutine(CheckForBattleTutorial(i));
				if(wave[i].waitTime != 0)
				{
					yield return new WaitForSeconds(wave[i].waitTime);
				}
				if(GameRunningData.m_pIns.isGameOver)
				{
					yield break;
				}
				//记录该怪物的关卡波数和编号
				wave[i].wave = waveNum;
				wave[i].index = i;
				CreateEnemy(wave[i]);
			}
		}
	}
	
	//检查一波怪是否都已经死亡
	private void CheckWaveEnemyClear()
	{
		// Called after each enemy or boss death. On the last wave, the result screen starts only
		// when no tracked enemy, elite or boss is left. On earlier waves it advances only tutorial
		// runs, because MainLogic moves between waves by time.
		if(waveLeft[currentWave] <= 0)
		{
			Debug.LogError("currentWave:"+currentWave+",totalWava:"+totalWave);
			//末关
			if(currentWave >= totalWave - 1)
			{
				if(aliveEnemyList.Count == 0 && aliveElite.Count == 0 && bossList.Count <= 0)
				{
					StartCoroutine(EnterResult());
				}
			}
			else
			{
				if(isTutorial)
				{
					nextWave();
				}
			}
		}
	}
	
	private void nextWave()
	{
        // Survival mode shows the wave title, starts MainLogic and records the wave reached,
        // stopping at the last configured wave. Other modes also spawn elites, refresh the bar,
        // reduce mana, play the final-wave cue and create bosses.
        if (GameRunningData.m_pIns.isSurviveMode)
        {
            if (currentWave >= totalWave - 1)
            {
                return;
            }
            currentWave++;
            StartCoroutine(WaveNum());
            StartCoroutine(MainLogic(currentWave));
            GameRunningData.m_pIns.challengeMode_GetWaves = currentWave;
            return ;
        }

		// At the last wave only time-limit mode continues, by wrapping. currentWave becomes 0 and
		// the increment below makes it 1, so with 5 waves the wave after wave 4 is wave 1, not
		// wave 0.
		if(currentWave >= totalWave - 1){
			if(GameRunningData.m_pIns.GameMode == CLEAR_MODE.TimeLimit)
			{
				currentWave = 0;
			}
			else
			{
				return;
			}
		}
		currentWave++;
		
		CheckEliteEnemy(currentWave);
										
		//刷新UI
		FreshSlider();
		battleLogicManager.ReduceMana();
		
		if(isTutorial)
		{
			StartCoroutine(TutorialLogic(currentWave));
		}
		else
		{
			StartCoroutine(MainLogic(currentWave));
		}
		
		//Final Wave
		if(currentWave == totalWave - 1)
		{
			// The Final Wave sound and animation are skipped in time-limit mode, whose waves loop,
			// and on sub-stage 1 once tutorialProgress is above 0.
			if((GameRunningData.m_pIns.userInfo.tutorialProgress > 0 && GameRunningData.m_pIns.currentSubStage == 1) || GameRunningData.m_pIns.GameMode == CLEAR_MODE.TimeLimit)
			{
				
			}
			else
			{
				SoundController.m_pIns.PlaySoundByNameSolo("Final Wave");
				animation.Play();
			}
		}
		//下一波会出现Boss
		if(stageInfo.bosslist.Count > 0)
		{
			foreach(BossInfomation boss in stageInfo.bosslist)
			{
				if(boss.wave == currentWave)
				{
					BossManager.instance.CreateBoss(boss);
					if(bossAppearEvent != null && !isBossAppear)
					{
						isBossAppear = true;
						foreach(EventCallBack callback in bossAppearEvent)
						{
							callback.Invoke();
						}
					}
				}
			}
		}
	}
    /// <summary>
    /// 娱乐模式专属
    /// </summary>
    /// <returns></returns>
    IEnumerator WaveNum()
    {
        // Shows the one-based survival wave title for one second, after a one-second delay.
        yield return new WaitForSeconds(1f);
        Title_WaveNum.Text = "Wave " + (currentWave + 1).ToString();
        Title_WaveNum.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        Title_WaveNum.gameObject.SetActive(false);
    }
    /// <summary>
    /// 娱乐模式专属
    /// </summary>
    /// <returns></returns>
    IEnumerator FirstWaveAni()
    {
        // Called from Start; shows the first survival wave title at once, for one second.
        if (GameRunningData.m_pIns.isSurviveMode == false)
        {
            yield break;
        }
        Title_WaveNum.Text = "Wave " + (currentWave + 1).ToString();
        Title_WaveNum.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        Title_WaveNum.gameObject.SetActive(false);
    }
    IEnumerator BossAppearAni()
	{
		// Keeps the boss title visible for the length of the wave animation clip, after a
		// one-second delay.
		yield return new WaitForSeconds(1f);
		SoundController.m_pIns.PlaySoundByNameSolo("Final Wave");
		animation_wave.Play();
		Title_WaveNum.Text = "BOSS Appear";
		Title_WaveNum.gameObject.SetActive(true);
		float wait = animation_wave.clip.length;
		yield return new WaitForSeconds(wait);
		Title_WaveNum.gameObject.SetActive(false);
	}
	public void CheckEliteEnemy(int _wave)
	{
		// Starts one delayed spawn for each elite filed under this wave.
		if(eliteDic[_wave].Count > 0)
		{
			foreach(EliteInfo info in eliteDic[_wave])
			{
				StartCoroutine(CreateEliteEnemy(info));
			}
		}
	}
	
	//生成精英怪
	public IEnumerator CreateEliteEnemy(EliteInfo _elite)
	{
		// After the elite's waitTime, fires the appear callbacks if no boss or elite is already
		// marked present. Elite kinds 05 to 08 map to the templates of kinds 1 to 4 and are
		// instantiated fresh, not taken from a pool. x is ENEMY_SPAWN_TOP and y steps by row: row
		// 1 sits at ENEMY_SPAWN_MIN_X and row 3 at ENEMY_SPAWN_MIN_X + 2 × ENEMY_SPAWN_ROW_WIDTH.
		yield return new WaitForSeconds(_elite.waitTime);
		if(bossAppearEvent != null && !isBossAppear)
		{
			isBossAppear = true;
			foreach(EventCallBack callback in bossAppearEvent)
			{
				callback.Invoke();
			}
		}
		int type = GetIndexByType(_elite.enemyType);
		string id = (type > 10 ? type.ToString() : "0" + type) + "0" +(int)_elite.color;
		EnemyBase elite = (EnemyBase)GameObject.Instantiate(enemyDataList[id],new Vector3(Common.ENEMY_SPAWN_TOP,Common.ENEMY_SPAWN_MIN_X + (_elite.row - 1) * Common.ENEMY_SPAWN_ROW_WIDTH,0), Quaternion.identity);
		elite.name = enemyDataList[id].name + enemyCount ++;;
		aliveEnemyList.Add(elite);//存储活着的enmey
		
		allEnemys.Add(elite.gameObject);
		aliveElite.Add(elite);
		elite.gameObject.SetActive(true);//设置为active状态
		elite.SetAttribute(_elite);//实例化怪物对对象
		elite.SetMove();
		elite.Init();
		elite.tag = "Enemy";
		//修正精英怪体型
		elite.transform.localScale *= _elite.scale;
		//是否有特有攻击力
		elite.m_Attack = _elite.attack;
	}
	
	//生成普通怪
	public void CreateEnemy(EnemyInfomation _info)
	{
		// Takes the first inactive pooled copy and activates it, then applies move and attributes,
		// places it at the entry's x and row-based y, and calls Init. When every copy is busy or
		// the pool is empty, CreatePreEnemy adds one copy and the call repeats, finding that new
		// copy. Negative enemy types are ignored.
		if((int)_info.enemyType < 0)
		{
			return;
		}
		int type = GetIndexByType(_info.enemyType);
		string id = (type > 10 ? type.ToString() : "0" + type) + "0" +(int)_info.color;
		int index = -1;
		List<EnemyBase> list = null;
		if(enemyObjectsList.TryGetValue(id, out list))
		{
			if(list.Count > 0)
			{
				for(int i = 0; i < list.Count; i++)
				{
					if(list[i] != null && !list[i].gameObject.activeSelf)
					{
						//找到索引
						index = i;
						break;
					}
				}
				if(index == -1)
				{
					//没找到，扩列表
					CreatePreEnemy(id);
					CreateEnemy(_info);
				}
				else
				{
					list[index].gameObject.SetActive(true);
					list[index].SetMove();
					list[index].SetAttribute(_info);
					list[index].transform.position = new Vector3(_info.postionX, Common.ENEMY_SPAWN_MIN_X + (_info.row - 1) * Common.ENEMY_SPAWN_ROW_WIDTH,0);
					list[index].Init();
					list[index].tag = "Enemy";
					if(_info.isSummon)
					{
						EffectFactory.m_pInstance.CreateBossEffect(EFFECT_TYPE.Effect_EnemyAppear, list[index].transform.position);
					}
					aliveEnemyList.Add(list[index]);
					allEnemys.Add(list[index].gameObject);
				}
			}
			else
			{
				CreatePreEnemy(id);
				CreateEnemy(_info);
			}
		}
		else if(_info.enemyType == ENEMY_TYPE.ENEMY_ZOMBIE_01 && _info.color == WEAPON_COLOR.WHITE)
		{
			EnemyBase enemy = (EnemyBase)GameObject.Instantiate(enemyData[0],new Vector3(_info.postionX, Common.ENEMY_SPAWN_MIN_X + (_info.row - 1) * Common.ENEMY_SPAWN_ROW_WIDTH,0), Quaternion.identity);
			enemy.name = "White_Enemy" + enemyCount ++;
			enemy.gameObject.SetActive(true);
			enemy.SetMove();
			enemy.SetAttribute(_info);
			enemy.Init();
			enemy.tag = "Enemy";
			aliveEnemyList.Add(enemy);
			allEnemys.Add(enemy.gameObject);
		}
	}
	
	//生成普通怪
	private void CreatePreEnemy(string id)
	{
		// Adds one inactive copy to an existing pool, so both the template and the pool must exist
		// for the id.
		EnemyBase go = (EnemyBase)GameObject.Instantiate(enemyDataList[id],new Vector3(-1000, -1000, 0), Quaternion.identity);
		
		go.name = enemyDataList[id].name + enemyCount ++;
		go.gameObject.SetActive(false);
		enemyObjectsList[id].Add(go);
	}
	
	//杀死一个怪物，移除一个怪物
	public void RemoveEnemy(EnemyBase _enemy, EnemyInfomation _info)
	{
		// Parks and deactivates the enemy, which frees its pooled copy for CreateEnemy. Summoned
		// enemies do not lower waveLeft. When the last elite dies, the boss flag resets and the
		// die callbacks run. The final wave-clear check may start the result or the next wave.
		_enemy.transform.position = new Vector3(-1000, -1000, 0);
		_enemy.gameObject.SetActive(false);
		allEnemys.Remove(_enemy.gameObject);
		if(_info.isSummon == false)
		{
			waveLeft[_info.wave] = waveLeft[_info.wave] - 1;
		}
		if(_info.isElite == true)
		{
			aliveElite.Remove(_enemy);
			if(bossDieEvent != null && aliveElite.Count <= 0)
			{
				isBossAppear = false;
				foreach(EventCallBack callback in bossDieEvent)
				{
					callback.Invoke();
				}
			}
		}
		CheckWaveEnemyClear();
	}
	
	public void DestoryAll(bool _isSuccess)
	{
		StartCoroutine(IDestoryAll(_isSuccess));
	}
	
	IEnumerator IDestoryAll(bool _isSuccess)
	{
		// On a successful finish outside defence mode, every live enemy gets AutoDie first. Two
		// seconds later all templates and pooled copies are destroyed and the boss coroutines
		// stop.
		if(GameRunningData.m_pIns.GameMode != CLEAR_MODE.Defence && _isSuccess)
		{
			foreach(EnemyBase enemy in aliveEnemyList)
			{
				enemy.AutoDie();
			}
		}
		yield return new WaitForSeconds(2);
		
		foreach(KeyValuePair<string,EnemyBase> pair in enemyDataList)
		{
			pair.Value.DestorySelf();
		}
		foreach(KeyValuePair<string,List<EnemyBase>> pair in enemyObjectsList)
		{
			foreach(EnemyBase obj in pair.Value)
			{
				obj.DestorySelf();
			}
		}
		BossManager.instance.StopAllCoroutines();
	}
	
	//战中新手引导，寻找引导节点
	private IEnumerator CheckForBattleTutorial(int currentIndex)
	{
		// Runs the battle tutorial step tied to a wave and an entry index, reading currentWave
		// rather than the wave being spawned. Players with negative tutorialProgress skip it. The
		// first-battle path covers enemies, health, skills, bombs and the goal; the weapon path
		// covers switching and ammo and marks the weapon tutorial done.
		if(GameRunningData.m_pIns.userInfo.tutorialProgress < 0)
		{
			yield break;
		}
		if (!isWeaponTutorial)
		{
			if(currentWave == 0)
			{
				if(currentIndex == 0)//战斗剧情讲解
				{
					Time.timeScale = 0;
					Tutorial_PlotLoading.instance.Zero_Battle_Zombie();
					PlotDialogManager.singleton.SetPlotEvent(delegate{
						Time.timeScale = 1;
                    });
				}
			}
			else if(currentWave == 1)
			{
				if( currentIndex == 2)
				{
					Time.timeScale = 0;
					
					UIBattle_Tutorial.instance.Tutorial_ShowHpPanel();
					Tutorial_PlotLoading.instance.Zero_Battle_Fail();
					PlotDialogManager.singleton.SetPlotEvent(delegate{
						UIBattle_Tutorial.instance.Tutorial_ShowHpPanelEnd();
						Time.timeScale = 1;
					});
				}
			}
			else if(currentWave == 2)
			{
				// Waits 8 s of scaled time after the first spawn of wave 2 is scheduled, then
				// pauses. This callback, like the bomb and weapon-switch ones, hands off to
				// another tutorial step without setting timeScale back to 1 here.
				if( currentIndex == 0)
				{
					yield return new WaitForSeconds(8);
					Time.timeScale = 0;
					Tutorial_PlotLoading.instance.Zero_Battle_Skill();
					PlotDialogManager.singleton.SetPlotEvent(delegate{
						SkillManager.instance.TutorialSkill();
						UIBattle_Tutorial.instance.Tutorial_SkillFinger();
					});
				}
			}
			else if(currentWave == 3)
			{
				if( currentIndex == 4)
				{
					yield return new WaitForSeconds(5);
					Tutorial_PlotLoading.instance.BombIntroduce();
					Time.timeScale = 0;
					PlotDialogManager.singleton.SetPlotEvent(delegate{
						SkillManager.instance.TutorialNBomb();
						UIBattle_Tutorial.instance.Tutorial_NBombFinger();
					});
				}
			}
			else if(currentWave == 4)
			{
				if(currentIndex == 0)
				{
					Time.timeScale = 0;
					Tutorial_PlotLoading.instance.Zero_Battle_Goal();
					UIBattle_Tutorial.instance.Tutorial_ShowGoldArrow();
					// The goal dialog chains a second dialog, and time resumes only after both
					// close.
					PlotDialogManager.singleton.SetPlotEvent(delegate{
						UIBattle_Tutorial.instance.Tutorial_ShowGoldArrowEnd();
						Tutorial_PlotLoading.instance.Zero_Battle_SSS();
						PlotDialogManager.singleton.SetPlotEvent(delegate{
							Time.timeScale = 1;
						});
					});
				}
			}
		}
		else
		{
			if(currentWave == 0)
			{
				if(currentIndex == 0)
				{
					Tutorial_PlotLoading.instance.ChangeWeapon_One();
					Time.timeScale = 0;
					PlotDialogManager.singleton.SetPlotEvent(delegate{
						UIBattle_Tutorial.instance.ChangeWeapon();
					});
				}
				
			}
			else if(currentWave == 1)
			{
				if(currentIndex == 0)
				{
					Time.timeScale = 0;
					Tutorial_PlotLoading.instance.ChangeWeapon_Bullet();
					PlotDialogManager.singleton.SetPlotEvent(delegate{
						Time.timeScale = 1;
						GameRunningData.m_pIns.tutorial.SetChangeWeapon();
					});
				}
			}
		}
	}
	public void StartSkillTutorial()
	{
		GameTutorialManager.singleton.StartTutorial_Skill();
	}
	public void EnterResultPanel()
	{
		StartCoroutine(EnterResult());
	}
	
	private IEnumerator EnterResult()
	{
		// isGameOver makes this run once: Finish sets it at once, so later calls from kills or
		// timers return straight away. StageFinish follows one second later.
		if(GameRunningData.m_pIns.isGameOver)
		{
			yield break;
		}
		
		Finish(true);
        yield return new WaitForSeconds(1);
		battleLogicManager.StageFinish();
	}
	
	//游戏结束的善后制作
	public void Finish(bool isSucces)
	{
		// Marks the game over and records gameTime as seconds played: the counted timer in
		// time-limit mode, otherwise now minus the start time StageStart saved. It then clears
		// effects, combos, enemies and damage numbers.
		GameRunningData.m_pIns.isGameOver = true;
        if (GameRunningData.m_pIns.GameMode == CLEAR_MODE.TimeLimit)
        {
            gameTime = timer;
        }
        else
        {
            gameTime = Time.time - gameTime;
        }
        StatisticsDialyAwardData.Calc_FightTimes(gameTime / 60f);
		
		EffectFactory.m_pInstance.DestoryAll();
		ComboManager.m_Ins.ComboFinish();
		DestoryAll(isSucces);
		BattleDigitManager.instance.DestoryAll();
	}
	
	//刷新进度条
	private void FreshSlider()
	{
		// Computes the progress bar fill for the mode. Time-limit uses 1 - timer / TimeLimit +
		// 0.1, so 30 s of 60 gives 0.6, and slaughter does the same with kills over killNum. Other
		// modes map the remaining waves into 0.15 to 1: with 5 waves on wave 1, (5 - 1 - 1) / 5 =
		// 0.6 becomes 0.15 + 0.6 × 0.85 = 0.66, and the last wave sits at 0.15.
		float percentage;
		float hpSpeed = 0.15f;
		
		if(GameRunningData.m_pIns.GameMode == CLEAR_MODE.TimeLimit)
		{
			percentage = 1.0f - timer / stageInfo.mode.TimeLimit + 0.1f;
		}
		else if(GameRunningData.m_pIns.GameMode == CLEAR_MODE.Slaugther)
		{
			percentage = 1.0f - (float)BattleRunningData.instance.EnemyKilled / stageInfo.mode.killNum + 0.1f;
		}
		else
		{
			percentage = (float)(totalWave - currentWave - 1) / totalWave;
			percentage = hpSpeed + percentage * (1.0f - hpSpeed);
			if(percentage < hpSpeed)
			{
				percentage = hpSpeed;
			}
		}
		
		battleLogicManager.FreshSlider(percentage);
	}
    /// <summary>
    /// 娱乐模式中沙漏读条按照怪物修改
    /// </summary>
    /// <returns></returns>
    public float GetCurPCT()
    {
        // Kill ratio for the hourglass bar, with each mode's target padded. 30 kills with killNum
        // 40 gives 0.5 in time-limit or defence (40 + 20) and 0.5 in boss mode (40 × 1.5).
        // Survival mode always returns 0.
        if (GameRunningData.m_pIns.isSurviveMode)
        {
            return 0;
        }
        else
        {
            if (GameRunningData.m_pIns.GameMode == CLEAR_MODE.TimeLimit)
            {
                return (float)BattleRunningData.instance.EnemyKilled / (stageInfo.mode.killNum + 20);
            }
            else if (GameRunningData.m_pIns.GameMode == CLEAR_MODE.Slaugther)
            {
                return (float)BattleRunningData.instance.EnemyKilled / stageInfo.mode.killNum;
            }
            else if (GameRunningData.m_pIns.GameMode == CLEAR_MODE.Defence)
            {
                return (float)BattleRunningData.instance.EnemyKilled / (stageInfo.mode.killNum + 20);
            }
            else if (GameRunningData.m_pIns.GameMode == CLEAR_MODE.BossMode)
            {
                return (float)BattleRunningData.instance.EnemyKilled / (stageInfo.mode.killNum * 1.5f);
                
            }
        }
        return 0;
    }
	
	private int GetIndexByType(ENEMY_TYPE _type)
	{
		// Maps an enemy type to the one-based prefab index used in pool ids. Elite types 05 to 08
		// share the prefabs of 01 to 04, and ZOMBIE_11 shares 03's. Any other type gives 0, which
		// yields an id starting "000" that is never preloaded.
		switch(_type)
		{
		case ENEMY_TYPE.ENEMY_ZOMBIE_01:
			return 1;
		case ENEMY_TYPE.ENEMY_ZOMBIE_02:
			return 2;
		case ENEMY_TYPE.ENEMY_ZOMBIE_03:
			return 3;
		case ENEMY_TYPE.ENEMY_ZOMBIE_04:
			return 4;
		//精英
		case ENEMY_TYPE.ENEMY_ZOMBIE_05:
			return 1;
		case ENEMY_TYPE.ENEMY_ZOMBIE_06:
			return 2;
		case ENEMY_TYPE.ENEMY_ZOMBIE_07:
			return 3;
		case ENEMY_TYPE.ENEMY_ZOMBIE_08:
			return 4;
		case ENEMY_TYPE.ENEMY_THROW:
			return 5;
		case ENEMY_TYPE.ENEMY_NURSE:
			return 6;
		case ENEMY_TYPE.ENEMY_ZOMBIE_11:
			return 3;
		}
		return 0;
	}
	
	//boss
	public void AddToBossList(BossBase obj)
	{
		// Bosses are tracked here so CheckWaveEnemyClear and BossDie can tell when none are left.
		bossList.Add(obj);
	}
	
	public void BossDie(BossBase obj)
	{
		// Removes the boss and rechecks the wave. When the last boss is gone, survival mode starts
		// the next wave that MainLogic held back, and the die callbacks run.
		bossList.Remove(obj);
		allEnemys.Remove(obj.gameObject);
		CheckWaveEnemyClear();
		if(bossDieEvent != null && bossList.Count == 0)
		{
			isBossAppear = false;
            if (GameRunningData.m_pIns.isSurviveMode)
            {
                Debug.LogError(" boss死亡通知-------> next wave" + bossList.Count);
                nextWave();
            }
			foreach(EventCallBack callback in bossDieEvent)
			{
				callback.Invoke();
			}
		}
	}
	
	private void ChangeStageInfo()
	{
		// Scales the rare-enemy chance and the normal box chances of stageInfo in place by the
		// chapter's multipliers; chapters without a config entry leave them unchanged. A chance of
		// 0.2 with DropMultiple 1.5 becomes 0.3.
		if(GameRunningData.m_pIns.chapterConfig.ContainsKey(GameConstant.GetChapterByStage(GameRunningData.m_pIns.currentSubStage)))
		{
			ChapterInfo _chapterConfig = GameRunningData.m_pIns.chapterConfig[GameConstant.GetChapterByStage(GameRunningData.m_pIns.currentSubStage)];
			stageInfo.rareEnemyShowPro *= _chapterConfig.RareShowMultiple;
			for(int i = 0; i < stageInfo.NormalBoxPro.Count; i++)
			{
				stageInfo.NormalBoxPro[i] *= _chapterConfig.DropMultiple;
			}
		}
	}
	
	//决定宝箱掉落类型
	public void DecideDrop()
	{
		// Assigns drops to enemies before they spawn. The box count is the smaller of the box list
		// and the wave count, and the last wave is excluded from the random-enemy candidates. Item
		// ids start at 2 because id 1 marks the golden box. min ends as the index of the highest
		// box chance, the earliest on ties.
		ChangeStageInfo();
		
		List<int> indexListForMaster = new List<int>();
		int _boxCount = stageInfo.NormalBoxId.Count;
		if(stageInfo.waves.Count <= stageInfo.NormalBoxId.Count)
		{
			_boxCount = stageInfo.waves.Count;
		}
		for(int i = 0; i < stageInfo.waves.Count - 1; i++)
		{
			indexListForMaster.Add(i);
		}
		
		List<DropItem> items = new List<DropItem>();
		List<string> haveItems = new List<string>();
		int min = 0;
		for (int i = 0; i < _boxCount; i++)
		{
			DropItem item = new DropItem(stageInfo.NormalBoxPro[i],stageInfo.NormalBoxId[i]);
			item.id = i + 2;
			items.Add(item);
			if(stageInfo.NormalBoxPro[min] < stageInfo.NormalBoxPro[i])
			{
				min = i;
			}
		}
	
		//看看出不出白色
		int ran = UnityEngine.Random.Range(0, 100);
		// A roll of 0 to 99 below 100 × chance succeeds, so a chance of 0.25 passes on 0 to 24.
		// The chosen enemy in a random non-last wave becomes a white kind-1 enemy, and its wave
		// leaves the candidate list for later drops.
		if(ran < 100.0f * stageInfo.rareEnemyShowPro)
		{
			int randomTemp = UnityEngine.Random.Range(0, stageInfo.waves.Count - 1);
			int enemyRan = UnityEngine.Random.Range(0, stageInfo.waves[randomTemp].Count);
			stageInfo.waves[randomTemp][enemyRan].enemyType = ENEMY_TYPE.ENEMY_ZOMBIE_01;
			stageInfo.waves[randomTemp][enemyRan].color = WEAPON_COLOR.WHITE;
            indexListForMaster.Remove(randomTemp);
            //看看出不出金箱子
            ran = UnityEngine.Random.Range(0, 100);
			// A golden box goes on that white enemy and replaces one random normal item.
			if(ran < 100.0f * stageInfo.goldenBoxPro)
			{
				stageInfo.waves[randomTemp][enemyRan].drop = stageInfo.RareDropRarity;
				stageInfo.waves[randomTemp][enemyRan].dropItemId = stageInfo.DropItemId;

				haveItems.Add("1");
				ran = UnityEngine.Random.Range(0, items.Count);
				items.RemoveAt(ran);
				_boxCount--;
			}
		}

		for(int i = 0; i < _boxCount - 1; i++)
		{
			ran = UnityEngine.Random.Range(0, 100);
			if(ran < 100.0f * items[i].dropPro)
			{
				int randomTemp = indexListForMaster[UnityEngine.Random.Range(0,indexListForMaster.Count)];
				int enemyRan = UnityEngine.Random.Range(0, stageInfo.waves[randomTemp].Count);
				stageInfo.waves[randomTemp][enemyRan].drop = items[i].rarity;
				stageInfo.waves[randomTemp][enemyRan].dropItemId = items[i].dropItemId;
				haveItems.Add(items[i].id + "");
			}
		}
		
		// The last item goes to the first boss, else the first elite, else a random enemy of the
		// last wave.
		ran = UnityEngine.Random.Range(0, 100);
		if(ran < 100.0f * items[items.Count - 1].dropPro)
		{
			if(stageInfo.bosslist.Count > 0)
			{
				stageInfo.bosslist[0].drop = items[items.Count - 1].rarity;
				stageInfo.bosslist[0].dropItemId = items[items.Count - 1].dropItemId;
				haveItems.Add(items[items.Count - 1].id + "");
			}
			else if(stageInfo.elites.Count > 0)
			{
				stageInfo.elites[0].drop = items[items.Count - 1].rarity;
				stageInfo.elites[0].dropItemId = items[items.Count - 1].dropItemId;
				haveItems.Add(items[items.Count - 1].id + "");
			}
			else
			{
				int randomTemp = stageInfo.waves.Count - 1;
				int enemyRan = UnityEngine.Random.Range(0, stageInfo.waves[randomTemp].Count);
				stageInfo.waves[randomTemp][enemyRan].drop = items[items.Count - 1].rarity;
				stageInfo.waves[randomTemp][enemyRan].dropItemId = items[items.Count - 1].dropItemId;
				haveItems.Add(items[items.Count - 1].id + "");
			}
		}
		
		// If nothing dropped, the highest-chance item is forced onto a random enemy of a non-last
		// wave. Otherwise droplistStr joins the dropped ids, giving "135" for the golden box plus
		// items 3 and 5.
		if(haveItems.Count == 0)
		{
			droplistStr = (min + 2) + "";
			int randomTemp = UnityEngine.Random.Range(0, stageInfo.waves.Count - 1);
			int enemyRan = UnityEngine.Random.Range(0, stageInfo.waves[randomTemp].Count);
			stageInfo.waves[randomTemp][enemyRan].drop = items[min].rarity;
			stageInfo.waves[randomTemp][enemyRan].dropItemId = items[min].dropItemId;
		}
		else
		{
			droplistStr = "";
			foreach(string temp in haveItems)
			{
				droplistStr += temp;
			}
		}
	}
	
	public void AddDropList(string _dropItemId)
	{
		// Records a drop picked up during the battle; GetEnemyInfo recreates droplist for each
		// stage.
		droplist.Add(new DropItem(_dropItemId));
	}
	
	//复活
	public void Resurgence()
	{
		// Tells the Fence object to recover and sets isResurgenced, so spawns wait 3 s longer
		// until ScreenShake clears it. Defence mode kills all live enemies and refills the defence
		// time. Other modes hit the field with fire, ice and thunder and resume enemy animations.
		isResurgenced = true;
		
		GameObject fence = GameObject.Find("Fence");
		fence.SendMessage("Resurgence");
		
		//击杀条模式自动完成一个击杀 1.重生后关卡重置，怪湮灭，熔炉清空
		if(GameRunningData.m_pIns.GameMode == CLEAR_MODE.Defence)
		{
			foreach(EnemyBase enemy in aliveEnemyList)
			{
				enemy.EnemyDie();
			}
			//先清空怪再讲值改动
			BattleRunningData.instance.DefenceTime = (int)(stageInfo.mode.DefenceTime * 1.0f);
			BattleUIControler.m_pIns.UpdateModeProgress(BattleRunningData.instance.DefenceTime + "/" + stageInfo.mode.DefenceTime);
		}
		else
		{
			//创建核弹， 休闲模式；减速；跨关卡再次出现原型怪；
			WeaponSkillFactory.instance.CreateFireBomb(30, 0, Vector3.zero, 2500f, 1, true);
			WeaponSkillFactory.instance.CreateIceBomb(30, 0, Vector3.zero, 1500f, 1, true);
			WeaponSkillFactory.instance.CreateThunder(3, 30, 0, Vector3.zero, 1500f, 1, true);
			
			foreach(EnemyBase enemy in aliveEnemyList)
			{
				enemy.ResumeEnemyAnim();
			}
			
			StartCoroutine(ScreenShake());	
		}
		
	}
	
	IEnumerator ScreenShake()
	{
		// Shakes three times, about 0.5 s plus 15 frames apart. It then sets every enemy left of x
		// = 0 to 100 HP and lets CheckHp react. Clearing isResurgenced at the end stops the
		// revival spawn delay.
		yield return new WaitForSeconds(1f);
		
		for(int i = 0; i < 3; i++)
		{
			screenShake.Play();
			
			yield return new WaitForSeconds(15f * Time.deltaTime + 0.5f);	
		}
		foreach(EnemyBase enemy in aliveEnemyList)
		{
			if(enemy.transform.position.x < 0)
			{
				enemy.m_HP = 100;
				enemy.CheckHp(false, false);
			}
		}
		isResurgenced = false;
	}
	
	//检查当前波数后的第一波(currentWave仅被一个方法操作)
	public void CreateNextWave()
	{
		// Starts the next wave early at the player's request. Each second left on the countdown
		// adds to the coin ratio: 4 s left adds (1 + 4) / 25 = 0.2. The next wave's HP and speed
		// rise by a random 5 to 10 %; HP is truncated to int, so 100 HP at 1.07 becomes 107, and a
		// -1 speed stays -1.
		SoundController.m_pIns.PlaySoundByName("GainGold");
		if(currentWave >= totalWave - 1)
		{
			return;
		}
		
		if(nextWaveleftTime > 0)
		{
			GameRunningData.m_pIns.CoinGetRatio += (1 + nextWaveleftTime) / 25f;
		}
		
		float rat = UnityEngine.Random.Range(1.05f, 1.1f);
		foreach(EnemyInfomation info in stageInfo.waves[currentWave + 1])
		{
			info.hp = (int)(info.hp * rat);
			info.speed = info.speed < 0 ? info.speed : info.speed * rat;
		}
		nextWave();
	}
	
	private void changeBgMusic()
	{
		
	}
	
	public void Invoke_Option()
	{
		// Each press toggles between paused and running.
		SoundController.m_pIns.PlaySoundByName("Select");
		if(isPause == false)
		{
			PauseGame(true);
		}
		else
		{
			PauseGame(false);
		}
	}
	
	public void PauseGame(bool bPause)
	{
		// Pausing sets timeScale to 0, which also stalls the WaitForSeconds waits in the spawn
		// coroutines, and hides the pause button.
		isPause = bPause;
		if(bPause)
		{
			Time.timeScale = 0;
			Button_Pause.SetActive(false);
		}
		else
		{
			Time.timeScale = 1;
			Button_Pause.SetActive(true);
		}
	}
	
	//BOSS出现消失时候的注册事件
	public void SetBossEvent(EventCallBack _bossAppear,EventCallBack _bossDie)
	{
		// Appear and die callbacks are kept in parallel lists and all run together. The lists are
		// created in Start, which must have run first.
		bossAppearEvent.Add(_bossAppear);
		bossDieEvent.Add(_bossDie);
	}
	
	//最近的怪物的位置
	public Vector3 GetNearerEnemyPosition()
	{
		// Returns the position of the active Enemy-tagged object with the smallest x. The start
		// value of 1000 marks that none was found, in which case (0, 0, 0) is returned.
		Vector3 pos = new Vector3(1000, 0, 0);

		GameObject[] ene = GameObject.FindGameObjectsWithTag("Enemy");
		for(int i = 0; i < ene.Length; ++i){
			if(ene[i].transform.position.x < pos.x && ene[i].activeSelf){
				pos = ene[i].transform.position;
			}
		}
		
		if(pos.x == 1000){
			pos.x = 0;
		}
		
		return pos;
	}
	
	public void JudgeStageSuccess()
	{
        //记录关卡通关进度
        if (GameRunningData.m_pIns.isSurviveMode)
        {
            BattleUIControler.m_pIns.UpdateModeProgress("" + BattleRunningData.instance.EnemyKilled);
        }
        else
        {
            #region 普通模式
            switch (GameRunningData.m_pIns.GameMode)
            {
                case CLEAR_MODE.Slaugther:
                    BattleUIControler.m_pIns.UpdateModeProgress("" + BattleRunningData.instance.EnemyKilled + "/" + stageInfo.mode.killNum);
                    FreshSlider();
                    if (BattleRunningData.instance.EnemyKilled >= stageInfo.mode.killNum)
                    {
                        StartCoroutine(EnterResult());
                    }
                    break;
                case CLEAR_MODE.TimeLimit:
                    //设法判断时间是不是超了
                    if (timer >= stageInfo.mode.TimeLimit)
                    {
                        StartCoroutine(EnterResult());
                    }
                    break;
                case CLEAR_MODE.Defence:
                    BattleUIControler.m_pIns.UpdateModeProgress(BattleRunningData.instance.DefenceTime + "/" + stageInfo.mode.DefenceTime);
                    if (BattleRunningData.instance.DefenceTime <= 0)
                    {
                        battleLogicManager.GameOver();
                    }
                    break;
                case CLEAR_MODE.BossMode:
                    BattleUIControler.m_pIns.UpdateModeProgress("");
                    break;
            }
            #endregion
        }
	}
	
	IEnumerator TimeModeTimer()
	{
		// Never stops on its own. Each second of scaled time it advances timer while the game
		// runs, refreshes the bar and the remaining-time text, then checks for the win.
		int timeLimit = (int)stageInfo.mode.TimeLimit;
				
		BattleUIControler.m_pIns.UpdateModeProgress(GameConstant_StandAlone.GetTimeFormat(timeLimit));

		while(true)
		{
            yield return new WaitForSeconds(1);
			if(GameRunningData.m_pIns.isGameOver == false)
			{
				timer++;
				FreshSlider();
				BattleUIControler.m_pIns.UpdateModeProgress(GameConstant_StandAlone.GetTimeFormat((int)(timeLimit - timer)));
			}
			JudgeStageSuccess();
		}
	}
	
	//萝蒂凋零
	IEnumerator Withered()
	{
		// Each second until game over, sends the withered ratio to every active Enemy-tagged
		// object through SendMessage.
		MsgWithered msg = new MsgWithered();
		msg.m_ratio = WeaponSkillConstant.WitheredRatio;
		while(!GameRunningData.m_pIns.isGameOver)
		{
			yield return new WaitForSeconds(1.0f);
			
			GameObject[] enemyObjs = GameObject.FindGameObjectsWithTag("Enemy");
			foreach(GameObject enemy in enemyObjs)
			{
				enemy.SendMessage("MSG_Game", msg);
			}
		}
	}
	
}
