/*
 * Runs the plot dialog sequence. It loads a chapter's DialogInfo from DialogStaticData, creates or
 * reactivates the dialog object and hands each DialogContent to its DialogViewController. Taps
 * (mouse, or any key in the NewMenu scene) move through contentNextTextIndex: 1 or more shows that
 * line, -1 loads the next scene, and -2 closes the dialog and fires its trigger event and any
 * PlotEvent callback. InitCurDialogInfo must run before input is handled, because
 * ClickToNextContent uses the controller it sets.
 */
using UnityEngine;
using System.Collections.Generic;
public class PlotDialogManager : MonoBehaviour
{
	public static PlotDialogManager singleton;

	public GameObject obj_PrefabDialog;
	public GameObject obj_PlotDialog;
	private DialogViewController dialogViewController;
	private PlotEvent plotEvent;

	public Dictionary<string, DialogInfo> dialogInfoDic;
	public DialogInfo curNodeDialogInfo;
	public DialogContent curSingleDialogContent;
	public int curSingleDialogContentIndex;
	public string curChapterKey;
	public string DebugChapterName;

	/// <summary>
	/// The scene that ChangeCurScene loads.
	/// </summary>
	private string nextScene = "Loading";
    void Awake()
	{
		singleton = this;

		dialogInfoDic = new Dictionary<string, DialogInfo>();
		curNodeDialogInfo = new DialogInfo();
		curSingleDialogContent = new DialogContent();
	}

	void Start () 
	{

	}
	
	void Update () 
	{
		if (Input.GetMouseButtonDown(0) || (Input.anyKeyDown && GameRunningData.m_pIns.currentScene == "NewMenu"))
		{
			// Advances only while the dialog is visible, data is loaded and the index isn't -1,
			// and only when the line allows touch and isn't a branch.
			if (obj_PlotDialog != null && obj_PlotDialog.activeSelf && dialogInfoDic.Count > 0 && curSingleDialogContentIndex != -1 
			    && curNodeDialogInfo.contentInfo[curSingleDialogContentIndex].dialogBoxInfo.isTouchScreen
			    && curNodeDialogInfo.contentInfo[curSingleDialogContentIndex].isDialogBranch == false)
			{
				ClickToNextContent();
			}
		}
	}

	public void InitCurDialogInfo(string _key, int _index)
	{
		// A key that isn't cached replaces the whole dictionary with what DialogStaticData returns
		// for it.
		if (!dialogInfoDic.ContainsKey(_key))
		{
			dialogInfoDic = null;
			dialogInfoDic = DialogStaticData.GetSingleton().GetDialogInfo(_key);
		}

		if (dialogInfoDic.Count < 1)
		{
			Debug.LogError("Key: " + _key + " is null!");
			return;
		}

		curNodeDialogInfo = dialogInfoDic[_key];
		curSingleDialogContentIndex = _index;
		curChapterKey = _key;
		if (curNodeDialogInfo.contentInfo == null)
		{
			Debug.LogError("Key: " + _key + " is null!");
			return;
		}
		// The given index is used directly as the position in contentInfo.
		curSingleDialogContent = curNodeDialogInfo.contentInfo[curSingleDialogContentIndex];
		if (obj_PlotDialog == null)
		{
			// The first call creates the dialog at z -20; later calls reactivate the existing
			// object.
			obj_PlotDialog = (GameObject)Instantiate(obj_PrefabDialog, new Vector3(0, 0, -20), Quaternion.identity);
		}
		else
		{
		    if(obj_PlotDialog.activeSelf==false) 
            {
                obj_PlotDialog.SetActive(true);
            }
		}
		// The content must be set before InitCurDialogContent, which reads it.
		dialogViewController = obj_PlotDialog.GetComponent<DialogViewController>();
		dialogViewController.SetCurDialogContent(curSingleDialogContent, _key, _index);
		dialogViewController.InitCurDialogContent();
	}

	public void UpdatePlotDialogPosition(Vector3 _pos)
	{
		if (obj_PlotDialog == null)
		{
			return;
		}
		obj_PlotDialog.transform.localPosition = _pos;

		ObjectAspect aspect = obj_PlotDialog.GetComponent<ObjectAspect>();
		if (aspect != null)
		{
		}
	}

	private void GetNextDialogIndex()
	{
		// The next index comes from the current line's data, not from adding one.
		curSingleDialogContentIndex = curSingleDialogContent.contentNextTextIndex;
	}

	public void ClickToNextContent()
	{
		dialogViewController.StopCameraShake();

		// A tap while the text is still being shown is ignored, except for lines shown whole at once.
		if (curSingleDialogContent.contentShowWay != DialogContentShow_Type.ContentShoe_All && 
		    !CharacterBehavior.singleton.IsDiaplayTextEnding())
		{
			return;
		}

		GetNextDialogIndex();

		if (curSingleDialogContentIndex >= 1)
		{
			curSingleDialogContent = curNodeDialogInfo.contentInfo[curSingleDialogContentIndex];
			// Reset runs before the new content, so the last line's characters and face are moved
			// aside first.
			dialogViewController.Reset();
			dialogViewController.SetCurDialogContent(curSingleDialogContent, curChapterKey, curSingleDialogContentIndex);
			dialogViewController.InitCurDialogContent();
		}
		else if(curSingleDialogContentIndex == -1)
		{
			ChangeCurScene();
		}

		else if (curSingleDialogContentIndex == -2)
		{
			CloseCurDialog();
		}
	}

	public void CloseCurDialog()
	{
		dialogViewController.Reset();
		obj_PlotDialog.SetActive(false);
		// The trigger comes from the line just closed.
		HandleTriggerEvent(curSingleDialogContent.dialogTriggerType);
	}

	public void ChangeCurScene()
	{
		try
		{
			AudioManager.m_pIns.SetMute(true);
		}
		catch(System.NullReferenceException)
		{
			Debug.LogError("AudioManager is null!");
		}
		Application.LoadLevel(nextScene);
	}

	public void HandleTriggerEvent(DialogTriggerEvent_Type _eventType)
	{
		switch (_eventType)
		{
		case DialogTriggerEvent_Type.ZeroMenu_StageBeginning:
			Tutorial_PlotLoading.instance.Zero_Menu_Stage();
			break;

		case DialogTriggerEvent_Type.ZeroMenu_StageBtn:
			Tutorial_MenuUI.instance.ZeroStage_Menu_StageBtn();
			break;

		case DialogTriggerEvent_Type.ZeroMen_StageInfo:
			Tutorial_MenuUI.instance.ZeroStage_Menu_Confirm();
			break;

		case DialogTriggerEvent_Type.ZeroBattle_Zombie:
			break;
		}

		// The callback runs after the switch for every trigger type, whenever one has been set.
		if (plotEvent != null)
		{
			plotEvent();
		}
	}

	public void SetPlotEvent(PlotEvent _event)
	{
		// Replaces any earlier callback, so only one is kept.
		plotEvent = _event;
	}
}
