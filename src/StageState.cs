/*
 * Back-key states. A Context holds the current BackState, and its Close hands the key press to
 * that state, whose Close calls the State_ViewPanel method for its screen. Each state is a single
 * static instance on Context, so SetContext on one replaces its context for every user.
 */
using UnityEngine;

public abstract class BackState
{
	protected Context context;
	public void SetContext(Context _context)
	{
		context = _context;
	}
	public abstract void Close();
}

public class Context {
	public BackState backState;
	public static MainMenuState State_ManiMenu = new MainMenuState();
	public static ShopState State_Shop = new ShopState();
	public static PlotState State_Plot = new PlotState();
	public static PreloadState State_Preload = new PreloadState();
	public static QuitState State_Quit = new QuitState();
	public static AchieveState State_Achieve = new AchieveState();
	public static ShopTipState State_ShopTip = new ShopTipState();
	public void SetBackState(BackState _state)
	{
		backState = _state;
	}
	public BackState GetBackState()
	{
		return backState;
	}
	public void Close()
	{
		// Throws if no state has been set; State_ManagerTransition sets State_Quit in Awake.
		backState.Close();
	}
}

public class MainMenuState : BackState
{
	/// <summary>
	/// Going back to the main menu makes the next back press ask whether to quit.
	/// </summary>
	public override void Close()
	{
		State_ViewPanel.instance.GoToMainMenu();
	}
}

public class ShopState : BackState
{
	public override void Close()
	{
		State_ViewPanel.instance.GoToShop();
	}
}

public class PlotState : BackState
{
	public override void Close()
	{
		State_ViewPanel.instance.GoToPlot();
	}
}

public class PreloadState : BackState
{
	public override void Close()
	{
		State_ViewPanel.instance.GoTo_Preload();
	}
}

public class QuitState : BackState 
{
	public override void Close()
	{
		State_ViewPanel.instance.Quit();
	}
}

public class AchieveState : BackState
{
	public override void Close()
	{
		State_ViewPanel.instance.GoToAward_Achieve();
	}
}

public class ShopTipState : BackState
{
	public override void Close()
	{
		State_ViewPanel.instance.GoTo_ShopTip();
	}
}
