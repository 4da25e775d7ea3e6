/*
 * Controls the logo and login screen. Start begins preloading "NewMenu" through LoadingTipsManager
 * and plays the logo animation. The start button loads user data, initializes GameRunningData and
 * calls LoginSuccess, which hides the button, records the scene change and asks LoadingTipsManager
 * to activate the scene already loading. NextScence does the same switch after resetting the stage
 * counters and unmuting audio; StoryListener reaches it through the static instance.
 */
using UnityEngine;
using EasyMotion2D;

public class LogoScene : MonoBehaviour
{
    #region property
    public static LogoScene instance;

    public bool bLoading = false;

    public string LoadingScene;
    public string menuScene;
    public GameObject startButton;

    public SpriteAnimation LogoAnim; 

    private bool isFirstLogin;
    private bool isClickedScreen = false;

    private bool isCreatedWeapon = false;
    #endregion

    #region custom function

    void Awake()
    {
        instance = this;

        bLoading = false;
        isFirstLogin = false;

        Input.multiTouchEnabled = true;
        isClickedScreen = false;
    }

    void Start()
    {
        //进行场景包加载 
        LoadingTipsManager.singleton.StartLoadingNextScene("NewMenu");
       
        LogoAnim.Play("animation-LOGO");
    }

    #endregion

    #region press button callback

    void Invoke_LoadNextScene()
    {
        SoundController.m_pIns.PlaySoundByName("Select");
        ProfileManager.GetSingleton().GetUserData();

        GameRunningData.m_pIns.Init();

        LoginSuccess();
    }

    public void LoginSuccess()
    {
        //隐藏登录按钮
        startButton.SetActive(false);
        
        //告诉管理器加载menu场景
        GameRunningData.m_pIns.lastSceen = "preload";
        GameRunningData.m_pIns.currentScene = GameConstant_StandAlone.MenuSceneName;

        //加载
        LoadingTipsManager.singleton.DoesGoNextScene();
    }

    public void LoginFailed(string name, string pwd)
    {
    }

	public void NextScence()
	{
		//加载MenuScene
		GameRunningData.m_pIns.currentStage = 0;
		GameRunningData.m_pIns.currentSubStage = 0;

		AudioManager.m_pIns.SetMute(false);

		GameRunningData.m_pIns.lastSceen = "preload";
        GameRunningData.m_pIns.currentScene = "NewMenu";

        LoadingTipsManager.singleton.DoesGoNextScene();
	}

	public bool IsBeginningTutorial()
	{
        int tutProg = GameRunningData.m_pIns.userInfo.tutorialProgress;

        return false;
	}

	public void CreateThreeWeaponForTutorial()
	{
		// This flag makes sure the tutorial weapons are created at most once for each LogoScene
		// instance, however often this method is called.
		if(isCreatedWeapon) return;
		
		isCreatedWeapon = true;
		
		GameConstant_StandAlone.CreateThreeWeaponForTutorial();
	}

    void LogoPlayCallBack()
    {
        LogoAnim.Play("animation-LOGO1");
    }
    #endregion
}
