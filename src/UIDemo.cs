/*
 * Runs the stage map menu as a state machine. Each public Invoke_ method turns a call into a
 * MapUIButton value for StateTranslation. StateTranslation picks the next state from UIState,
 * isNormalStage and the AP and gem checks. EntryAction then hides every panel through HideUI_All
 * and shows only the objects of the new state. isNormalStage remembers which list the player came
 * from, so Back from a sub-stage list or from confirmation returns to the matching list.
 */
using UnityEngine;

public class UIDemo : MonoBehaviour {

	/// <summary>
	/// All eight objects must be assigned, because HideUI_All deactivates each one on every state
	/// change.
	/// </summary>
	public GameObject Root_Stage;
	public GameObject Root_StageEvent;
	public GameObject Root_StageSub;
	public GameObject Root_StageSub_Event;
	public GameObject Root_Confirming;
	public GameObject Button_Event;
	public GameObject Button_Normal;
	public GameObject Button_Back;

	/// <summary>
	/// Current state; StateTranslation reads it to choose which buttons have any effect.
	/// </summary>
	private MapUIState UIState;
	private MapUIButton UIButton;
	private MapUIState lastState;
	/// <summary>
	/// While in StageSelect_Normal this is always true. It is only changed by the list toggle and
	/// the event list's back key.
	/// </summary>
	private bool isNormalStage;
	private int chapter;
	/// <summary>
	/// Stage index parsed in Invoke_StageNormal; -1 means no stage has been chosen.
	/// </summary>
	private int currentStage;
	private int currentStageSub;
	
	void Start () 
	{
		EnterMapMenu();
	}
	
	/// <summary>
	/// EntryAction does not read these fields, so setting them after the call still takes effect
	/// before any button input.
	/// </summary>
	private void EnterMapMenu()
	{
		EntryAction(MapUIState.StageSelect_Normal);
		isNormalStage = true;
		chapter = 1;
		currentStage = -1;
		currentStageSub = -1;
	}

	/// <summary>
	/// No branch of StateTranslation matches None, so later button calls do nothing.
	/// </summary>
	private void QuitMapMenu()
	{
		UIState = MapUIState.None;
	}
	
	/// <summary>
	/// 关卡地图UI状态机
	/// </summary>
	private void StateTranslation(MapUIButton _button)
	{
		// A button that is not handled for the current state is ignored and leaves the state
		// unchanged.
		if(UIState == MapUIState.StageSelect_Normal)
		{
			// isNormalStage is true here, so in practice this toggle always goes to the event
			// list.
			if(_button == MapUIButton.NormalOrEvent)
			{
				if(isNormalStage)
				{
					isNormalStage = false;
					EntryAction(MapUIState.StageSelect_Event);
				}
				else
				{
					isNormalStage = true;
					EntryAction(MapUIState.StageSelect_Normal);
				}
			}
			else if(_button == MapUIButton.StageNormal)
			{
				EntryAction(MapUIState.SubStageSelect);
			}
			else if(_button == MapUIButton.AndroidSystem_BackKey)
			{
				EntryAction(MapUIState.MessageBox_QuitGame);
			}
		}
		else if(UIState == MapUIState.StageSelect_Event)
		{
			if(_button == MapUIButton.NormalOrEvent)
			{
				if(isNormalStage)
				{
					isNormalStage = false;
					EntryAction(MapUIState.StageSelect_Event);
				}
				else
				{
					isNormalStage = true;
					EntryAction(MapUIState.StageSelect_Normal);
				}
			}
			else if(_button == MapUIButton.StageEvent)
			{
				EntryAction(MapUIState.SubStageSelect_Event);
			}
			else if(_button == MapUIButton.AndroidSystem_BackKey)
			{
				// The back key on the event list returns to the normal list instead of opening the
				// quit dialog.
				isNormalStage = true;
				EntryAction(MapUIState.StageSelect_Normal);
			}
		}
		else if(UIState == MapUIState.SubStageSelect || UIState == MapUIState.SubStageSelect_Event)
		{
			// The checks run in order: enough AP opens confirmation, otherwise enough gems offers
			// AP recovery, otherwise the gem purchase dialog.
			if(_button == MapUIButton.StageSub)
			{
				if(isEnoughAP())
				{
					EntryAction(MapUIState.Confirming);
				}
				else if(isEnoughGems())
				{
					//	显示 弹窗MessageBox_RecoverAP
					EntryAction(MapUIState.MessageBox_RecoverAP);
				}
				else
				{
					//	显示 弹窗MessageBox_BuyGems
					EntryAction(MapUIState.MessageBox_BuyGems);
				}
			}
			else if(_button == MapUIButton.Back || _button == MapUIButton.AndroidSystem_BackKey)
			{
				// Entering a sub list does not change isNormalStage, so it still names the list to
				// return to.
				if(isNormalStage)
				{
					EntryAction(MapUIState.StageSelect_Normal);
				}
				else 
				{
					EntryAction(MapUIState.StageSelect_Event);
				}
			}
		}
		else if(UIState == MapUIState.Confirming)
		{
			if(_button == MapUIButton.Confirm)
			{
				// Confirm only logs a message; the state stays Confirming.
				Debug.Log( ":  Start to Battle  ");
			}
			else if(_button == MapUIButton.Back || _button == MapUIButton.AndroidSystem_BackKey)
			{
				if(isNormalStage)
				{
					EntryAction(MapUIState.SubStageSelect);
				}
				else
				{
					EntryAction(MapUIState.SubStageSelect_Event);
				}
			}
		}
	}

	/// <summary>
	/// 状态机的进入事件调用
	/// </summary>
	private void EntryAction(MapUIState _state)
	{
		// Saved before it is overwritten, so it holds the state being left.
		lastState = UIState;
		UIState = _state;
		
		// Hiding everything first lets each case turn on only what it needs. States with empty
		// cases end up with all eight objects hidden.
		HideUI_All();
		switch(_state)
		{
		// 正式关卡状态：正式关卡选择子菜单
		case MapUIState.StageSelect_Normal:
		{
			Button_Event.SetActiveRecursively(true);
			Root_Stage.SetActiveRecursively(true);
		}
			break;
		// 活动关卡状态：活动选择子菜单
		case MapUIState.StageSelect_Event:
		{
			Button_Normal.SetActiveRecursively(true);
			Root_StageEvent.SetActiveRecursively(true);
		}
			break;
		// 带有子选项的正式关卡状态：关卡子选项的子菜单
		case MapUIState.SubStageSelect:
		{
			Root_StageSub.SetActiveRecursively(true);
			// The same Back button object is shown for both sub lists and for Confirming.
			Button_Back.SetActiveRecursively(true);
		}
			break;
		// 带有子选项的活动关卡状态：关卡活动子选项的子菜单
		case MapUIState.SubStageSelect_Event:
		{
			Root_StageSub_Event.SetActiveRecursively(true);
			Button_Back.SetActiveRecursively(true);
		}
			break;
		// 补充AP状态
		case MapUIState.MessageBox_RecoverAP:
		{
			
		}
			break;
		// 购买钻石状态
		case MapUIState.MessageBox_BuyGems:
		{
			
		}
			break;
		// 商店状态
		case MapUIState.Shop:
		{
			
		}
			break;
		// 退游戏对话框状态
		case MapUIState.MessageBox_QuitGame:
		{
			
		}
			break;
		case MapUIState.MessageBox_Daily:
		{
			
		}
			break;
		case MapUIState.MessageBox_Error:
		{
			
		}
			break;
		// 加载状态
		case MapUIState.Tips_Loading:
		{
			
		}
			break;
		case MapUIState.FriendSelect:
		{
			
		}
			break;
		case MapUIState.Confirming:
		{
			Root_Confirming.SetActiveRecursively(true);
			Button_Back.SetActiveRecursively(true);
		}
			break;
		}
	}
	
	private bool isEnoughAP ()
	{
		return true;
	}
	
	private bool isEnoughGems()
	{
		return true;
	}
	
	/// <summary>
	/// 将地图上隐藏不需要的UI窗口
	/// </summary>
	private void HideUI_All ()
	{
		// SetActiveRecursively(false) deactivates each object together with all of its children.
		Root_Stage.SetActiveRecursively(false);
		Root_StageEvent.SetActiveRecursively(false);
		Root_StageSub.SetActiveRecursively(false);
		Root_Confirming.SetActiveRecursively(false);
		Button_Event.SetActiveRecursively(false);
		Button_Back.SetActiveRecursively(false);
		Button_Normal.SetActiveRecursively(false);
		Root_StageSub_Event.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// 关卡正式关卡和活动关卡的界面切换按钮
	/// </summary>
	public void Invoke_NormalOrEvent ()
	{
		StateTranslation(MapUIButton.NormalOrEvent);
	}
	/// <summary>
	/// 带有子选项的正式关卡
	/// </summary>
	/// <param name="_index">为子选项的索引0~3</param>
	public void Invoke_StageNormal (string _index)
	{
		// int.Parse throws on a non-numeric string, so no state change happens in that case. Any
		// integer is stored without a range check.
		currentStage = int.Parse(_index);
		StateTranslation(MapUIButton.StageNormal);
	}

	/// <summary>
	/// 活动的关卡直接选择
	/// </summary>
	public void Invoke_StageEvent_01 ()
	{
		// StageEvent is handled only in StageSelect_Event.
		StateTranslation(MapUIButton.StageEvent);
	}

	/// <summary>
	/// 进入furture带有子选项关卡的子选项
	/// </summary>
	public void Invoke_StageSub_01 ()
	{
		StateTranslation(MapUIButton.StageSub);
	}

	/// <summary>
	/// 进入活动furture带有子选项关卡的子选项
	/// </summary>
	public void Invoke_StageSubEvent_01 ()
	{
		// Sends the same StageSub value as the normal entry point, so both sub lists go through
		// the same AP and gem checks.
		StateTranslation(MapUIButton.StageSub);
	}

	/// <summary>
	/// 进入关卡队伍编辑界面
	/// </summary>
	public void Invoke_Start ()
	{
		StateTranslation(MapUIButton.Start);
	}

	/// <summary>
	/// 返回菜单
	/// </summary>
	public void Invoke_Back ()
	{
		// Back is handled only in the sub lists and in Confirming; on the top-level lists it does
		// nothing.
		StateTranslation(MapUIButton.Back);
	}
}
