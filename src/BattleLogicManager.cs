/*
 * Runs one battle scene, reached through the static instance set in Awake. Awake loads a backdrop
 * prefab, keeps the screen awake and picks the boy or girl player; Start resets time and pause
 * state, readies and starts the enemy manager, marks GameRunningData as in battle and begins
 * preloading the menu scene. Pausing comes from the option button, the Escape key or the app
 * resuming. GameOver freezes time and opens BattleUIControler's revive panel, while StageFinish
 * and EnterGameOver end the battle by cloning a result screen. Most state is shared through
 * GameRunningData's static instance.
 */
using UnityEngine;

public class BattleLogicManager : MonoBehaviour {

	public static BattleLogicManager instance;
	public EnemyManager m_pEnemyManager;

    public ResultManager m_ResultManager;
    public GameOverManager m_GameOverManager;

	public Fence fence;

	bool isPause;
	public GameObject Button_Pause;
	public GameObject Group_PauseUI;

	public GameObject BattleUI;

    public UISlider Silider_EnemyProgress;//定义敌人进程的进度条

    public PlayerBase player;   //加载页面已经得到玩家角色信息
    public PlayerBase Boy_Player;
    public PlayerBase Girl_Player;
	public GameObject DropBoxs;
	public GameObject Root_UI;
	public GameObject Sceen_root;

	void Awake()
	{
		instance = this;
		FreshScenePic ();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // A character value below 4 selects Boy_Player and any other selects Girl_Player, so 3
        // gives the boy and 4 the girl.
        player = GameRunningData.m_pIns.userInfo.character < 4 ? Boy_Player : Girl_Player;
	}

	void PreInit()
	{
		m_pEnemyManager.PreInit();
	}

	void FreshScenePic()
	{
		int _index = 1;
		// Entry index 0 maps to 2, 1 to 3, 2 to 1, 3 to 4, 4 to 1, 5 to 2, and any other value to
		// 1; survive mode then overrides the result with 5.
		switch (GameRunningData.m_pIns.entryIndex) {
		case 0:
			_index = 2;
			break;
		case 1:
			_index = 3;
			break;
		case 2:
			_index = 1;
			break;
		case 3:
			_index = 4;
			break;
		case 4:
			_index = 1;
			break;
		case 5:
			_index = 2;
			break;
		default:
			_index = 1;
			break;
		}
		if (GameRunningData.m_pIns.isSurviveMode)
		{
			_index = 5;
		}
		// The number is appended to "Battle_Scene_0", so index 2 loads
		// "Prefabs/Scenes/Battle_Scene_02".
		GameObject _scene = (GameObject)Instantiate (Resources.Load( "Prefabs/Scenes/Battle_Scene_0"+ _index ));
		_scene.transform.parent = Sceen_root.transform;
		_scene.transform.Translate (0, 0, 30);
	}

	void Start(){
		
		// Init runs before PreInit and StageStart, so the enemy manager's Init comes first.
		Init ();

		PreInit();

		m_pEnemyManager.StageStart();

		GameRunningData.m_pIns.m_State = UI_STATE.Battle;

		TutorialStageUI ();

		GameRunningData.m_pIns.currentScene = "Battle";

		// GotoMenu and Invoke_Restart later call DoesGoNextScene on this same loader.
		LoadingTipsManager.singleton.StartLoadingNextScene (GameConstant_StandAlone.MenuSceneName);
	}

	void Init(){

		// Time.timeScale is static and outlives the scene, and GameOver and PauseGame set it to 0,
		// so it is reset here.
		Time.timeScale = 1;
		GameRunningData.m_pIns.isPause = false;
		GameRunningData.m_pIns.reviveCount = 0;

		Button_Pause.SetActive (true);
		Group_PauseUI.SetActive (false);
		
		m_pEnemyManager.Init();

		GameRunningData.m_pIns.Bonus = 0;

	
		GameConstant_StandAlone.GetVolume();

		// Sub-stage 0 hides the pause button again, overriding the earlier SetActive(true).
		if (GameRunningData.m_pIns.currentSubStage == 0) {
			Button_Pause.SetActive (false);
		} else {
			Button_Pause.SetActive (true);
		}
	}


	public void StageFinish(){
        BattleUIControler.m_pIns.rebornTiems = 0;
			
		// This path stores 0 in isPassGame; EnterGameOver stores 1.
		GameRunningData.m_pIns.userInfo.isPassGame = 0;

		Root_UI.SetActive (false);
        if (player != null)
        { 
		    player.currentWeapon.EndBattle ();
		    player.anim.SetBool ("move", false);
        }

		// The field is replaced by the clone, so a later call would clone that clone.
		m_ResultManager = (ResultManager)Instantiate (m_ResultManager , m_ResultManager.transform.position , Quaternion.identity);
		m_ResultManager.EnterResult (true);
		BattleUI.SetActive (false);
	
	}

	public void EnterGameOver(){
        BattleUIControler.m_pIns.rebornTiems = 0;

		GameRunningData.m_pIns.userInfo.isPassGame = 1;

		// Unlike StageFinish, this path also finishes the enemy manager with false and removes the
		// fence.
		EnemyManager.m_pInstance.Finish(false);
        fence.DisappearFence();
		Root_UI.SetActive (false);
        if (player != null)
        {
		    player.currentWeapon.EndBattle ();
		    player.anim.SetBool ("move", false);
        }

        m_ResultManager = (ResultManager)Instantiate(m_ResultManager, m_ResultManager.transform.position, Quaternion.identity);
        m_ResultManager.EnterResult(false);
        BattleUI.SetActive(false);
	}

	public void HiddenSceneRoot()
	{
		// Destroy takes effect at the end of the frame, so the root is deactivated first to hide
		// it at once.
		Sceen_root.SetActive (false);
		Destroy (Sceen_root);
		Destroy (Root_UI);
    }
		
	/// <summary>
	/// Both pause flags are set together because Invoke_Option and Update read the local isPause
	/// while Invoke_CreateNextWave reads the shared one.
	/// </summary>
	public void PauseGame(bool _pause){
        AudioManager.m_pIns.SetPause(!_pause);
		GameRunningData.m_pIns.isPause = _pause;
		isPause = _pause;
		if (_pause) {
			Time.timeScale = 0;
			Button_Pause.SetActive (false);
			Group_PauseUI.SetActive (true);
		} else {
			Time.timeScale = 1;
			Button_Pause.SetActive (true);
			Group_PauseUI.SetActive (false);
		}
	}

	public void Invoke_Option(){

		SoundController.m_pIns.PlaySoundByName ("Select");

		if (!isPause) {
			
			// A time scale within 0.0001 of zero means something else, such as GameOver, already
			// froze time; pausing then would let a later unpause force it back to 1.
			if(Time.timeScale < 0.0001f && Time.timeScale > -0.0001f)
			{// 时间已停止(等于0)时不执行pause game
				return;
			}
			
			PauseGame (true);
		} else {
			PauseGame (false);
		}
	}
		
	public void controlLoadingPanel(bool isShow)
	{
	}

	void Invoke_Restart()
	{
		AudioManager.m_pIns.SetMute( true );

        LoadingTipsManager.singleton.DoesGoNextScene();
	}

	void Invoke_MainMenu()
	{
		GotoMenu();
	}

	void GotoMenu()
	{
        ProfileManager.GetSingleton().SaveAll();
		AudioManager.m_pIns.SetMute (true);
		GameRunningData.m_pIns.lastSceen = "Battle";
		GameRunningData.m_pIns.currentScene = GameConstant_StandAlone.MenuSceneName;

        LoadingTipsManager.singleton.DoesGoNextScene();
	}

	public void GameOver(){
		
		// isGameOver blocks Escape and app-resume pausing; time stays at 0 until the revive
		// panel's confirm, purchase or close sets it to 1.
		GameRunningData.m_pIns.isGameOver = true;

        if (player != null)
        { 
		    player.anim.SetBool("move",false);
        }

		Time.timeScale = 0;
		
		BattleUIControler.m_pIns.ShowResurgenPanel ();

	}
    //这里是为了主角与敌人的距离变化为主界面上的进度条Sider添加值
	public void FreshSlider(float _v){
        Silider_EnemyProgress.Value = _v;
	}
	
	public void HideBattleUI(){
       
		GameObject[] Objs = GameObject.FindGameObjectsWithTag("FireBall");
		
		foreach(GameObject obj in Objs)
		{
			Destroy(obj);
		}
	}

	void TutorialStageUI(){
    }

	void Invoke_CreateNextWave(){
		
		if(GameRunningData.m_pIns.isPause)
		{
			return;
		}
		EnemyManager.m_pInstance.CreateNextWave();
	}
	
	public void Skill_01_Press(){
		// Resets the time scale to 1 before the tutorial handles the skill press.
		Time.timeScale = 1;
		UIBattle_Tutorial.instance.SkillFingerPress();
	}

    public void ShowLoading()
    {
		AudioManager.m_pIns.SetMute( true );
    }

    public void ShowLoadingForResult()
    {
		AudioManager.m_pIns.SetMute( true );
    }



	public void ReduceMana(){
		fence.ReduceMana ();
	}

	void OnApplicationPause(bool pause) {
        // Pausing on resume is skipped when tutorialProgress is 0 or more, while the result panel
        // shows, or after game over.
        if (GameRunningData.m_pIns.userInfo.tutorialProgress >= 0)
        {
            return;
        }
        if (GameRunningData.m_pIns.isInResultPanel)
        {
            return;
        }
        if (GameRunningData.m_pIns.isGameOver)
        {
            return;
        }
		// Only the call with pause false, when the app returns, opens the pause UI, and only if
		// not already paused.
		if (!pause && !isPause) {
			PauseGame(true);
		}
    }

	void Update(){
		//Back键暂停
		if (Input.GetKey (KeyCode.Escape) && GameRunningData.m_pIns.userInfo.tutorialProgress < 0 && !GameRunningData.m_pIns.isGameOver  && !isPause) {
			PauseGame(true);
		}
	}
}
