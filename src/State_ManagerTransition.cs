global using State_ViewPanel = State_ManagerTransition;
/*
 * The menu's back navigation; its callers name it State_ViewPanel (the alias above), it is one
 * component. Each screen says where the back key leads from it with
 * SetStateTransition(Context.State_…); AnimPlayState does the same for a screen that opens with an
 * animation, and the back key waits till the animation is over. The back key (Escape) runs the
 * state's Close, which calls the GoTo method of that screen: it closes or opens what that screen
 * needs and sets where back leads from there. At the main menu back asks whether to quit.
 */
using UnityEngine;

public class State_ManagerTransition : MonoBehaviour 
{
	public static State_ManagerTransition instance;

	public GameObject panel_Shop;				// 商店界面 (PanelUIController 的各页)
	public GameObject panel_Plot;				// 拉霸界面

	private Context context;

	/// <summary>
	/// Time.time until which the back key is ignored (AnimPlayState)
	/// </summary>
	private float backLockedTill;

	void Awake()
	{
		instance = this;
		context = new Context();
		SetStateTransition(Context.State_Quit);
	}

	void Update()
	{
		if (Time.time < backLockedTill)
		{
			return;
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			context.Close();
		}
	}

	public void SetStateTransition(BackState _state)
	{
		_state.SetContext(context);
		context.SetBackState(_state);
	}

	/// <summary>
	/// Sets the state now; the back key acts on it once _animTime seconds have passed.
	/// </summary>
	public void AnimPlayState(BackState _state, float _animTime)
	{
		SetStateTransition(_state);
		backLockedTill = Time.time + _animTime;
	}

	#region 返回目标
	/// <summary>
	/// Closes every panel and popup over the main menu.
	/// </summary>
	public void GoToMainMenu()
	{
		CloseTips();
		if (RewardManager.singleton != null)
		{
			RewardManager.singleton.CloseAwardPanel();
		}
		if (StagePopupFram.m_pIns != null && StagePopupFram.m_pIns.obj_SubStageMenuPar != null)
		{
			StagePopupFram.m_pIns.obj_SubStageMenuPar.SetActive(false);
		}
		if (panel_Shop != null)
		{
			panel_Shop.SetActive(false);
		}
		if (panel_Plot != null)
		{
			panel_Plot.SetActive(false);
		}
		PlaySound("Back");
		SetStateTransition(Context.State_Quit);
	}

	public void GoToShop()
	{
		if (panel_Shop != null)
		{
			panel_Shop.SetActive(true);
		}
		SetStateTransition(Context.State_ManiMenu);
	}

	/// <summary>
	/// Stays at the slot machines while a reel is running; afterwards back leads to the main menu.
	/// </summary>
	public void GoToPlot()
	{
		if (panel_Plot != null)
		{
			panel_Plot.SetActive(true);
		}
		if (UISlot.m_pIns != null && UISlot.m_pIns.DoesPlotMoving())
		{
			SetStateTransition(Context.State_Plot);
		}
		else
		{
			SetStateTransition(Context.State_ManiMenu);
		}
	}

	public void GoTo_Preload()
	{
		GameRunningData.m_pIns.LoadScene("Preload");
	}

	public void Quit()
	{
		DialogManager.instance.Init(GlobalText.Dialog_Title_Exit, GlobalText.QuitGame_Content, QuitGame, null);
	}

	/// <summary>
	/// Closes the popup of a claimed reward; the reward panel stays open.
	/// </summary>
	public void GoToAward_Achieve()
	{
		if (RewardController.singleton != null)
		{
			RewardController.singleton.Invoke_CloseReward();
		}
		SetStateTransition(Context.State_ManiMenu);
	}

	/// <summary>
	/// Closes the purchase or upgrade popup; the screen below stays.
	/// </summary>
	public void GoTo_ShopTip()
	{
		CloseTips();
		PlaySound("Back");
		SetStateTransition(Context.State_ManiMenu);
	}
	#endregion

	private void CloseTips()
	{
		if (SpentPopupFram.instance != null && SpentPopupFram.instance.curSpentPopupFram != null)
		{
			SpentPopupFram.instance.curSpentPopupFram.SetActive(false);
		}
		if (ShopUIManager.instance != null)
		{
			ShopUIManager.instance.panel_failed.SetActive(false);
			ShopUIManager.instance.panel_Success.SetActive(false);
		}
		if (Character_Upgrade.instance != null && Character_Upgrade.instance.obj_Parent.activeSelf)
		{
			Character_Upgrade.instance.Invoke_Close();
		}
	}

	private void PlaySound(string _name)
	{
		if (SoundController.m_pIns != null)
		{
			SoundController.m_pIns.PlaySoundByName(_name);
		}
	}

	private void QuitGame()
	{
		Application.Quit();
	}
}
