/*
 * Shows one dialog line on screen from a DialogContent: it sets the background map, shakes the
 * camera if asked, places the dialog frame, shows character expression sprites, sets the speaker
 * name, passes the text to CharacterBehavior and shows a face image. Branch lines also open the
 * branch choices. Awake builds lookup tables keyed by GameObject name from the inspector lists, so
 * each object's name must match the enum name or the npcName_expression key that the content asks
 * for. Callers set the content with SetCurDialogContent before calling InitCurDialogContent, and
 * call Reset between lines to move the shown objects off screen.
 */
using UnityEngine;
using System.Collections.Generic;
public class DialogViewController : MonoBehaviour
{
	/// <summary>
	/// Holds the most recently awakened instance, since each Awake overwrites it.
	/// </summary>
	public static DialogViewController singleton;

	public GameObject obj_HeadName;
	public SpriteText text_CharacterName;
	public List<GameObject> obj_Maps;
	public List<GameObject> obj_CharacterExpressions;
	public List<GameObject> obj_LovelyFaces;
	public GameObject obj_DialogFrame;
	public GameObject obj_Skip;

	/// <summary>
	/// The line being shown; every InitDialog_ step reads its fields.
	/// </summary>
	public DialogContent curSingleDialogContent;

	private GameObject camera;
	private EffectBehavior cameraEffectBehavior;
	/// <summary>
	/// Map, expression and face tables, each keyed by GameObject name and filled once by Init.
	/// </summary>
	private Dictionary<string, GameObject> mapDic;
	private Dictionary<string, GameObject> totalExpressionDic;
	private Dictionary<string, GameObject> lovelyFacesDic;

	private GameObject curMap;
	private GameObject curLovelyFace;

	/// <summary>
	/// The previous map, kept so it is hidden only when the background really changes.
	/// </summary>
	private GameObject lastMap;
	private GameObject lastLovelyFace;

	/// <summary>
	/// Collects every expression sprite looked up by InitDialog_Character, whether shown or hidden,
	/// so Reset can move all of them aside.
	/// </summary>
	private List<PackedSprite> curUsingCharactersList;

	private string curChapterKey;
	private int curStageIndex;

	void Awake()
	{
		singleton = this;
		curSingleDialogContent = new DialogContent();
		mapDic = new Dictionary<string, GameObject>();
		totalExpressionDic = new Dictionary<string, GameObject>();
		lovelyFacesDic = new Dictionary<string, GameObject>();
		curUsingCharactersList = new List<PackedSprite>();
		// Init needs the dictionaries created above it; Dictionary.Add throws on a repeated key,
		// so the names in each list must be unique.
		Init();
		camera = GameObject.FindGameObjectWithTag("MainCamera");
		// Camera shake: Update drives it each frame, InitDialog_MapShake starts it and
		// StopCameraShake ends it.
		cameraEffectBehavior = new ShakeBehavior(camera, 0.7f, 0.1f, new Vector4(-10, 10, 10, -10));
	}

	void Start () 
	{

	}

	void Init()
	{
		foreach (var obj in obj_Maps)
		{
			mapDic.Add(obj.name, obj);
		}

		foreach (var obj in obj_CharacterExpressions)
		{
			totalExpressionDic.Add(obj.name, obj);
		}

		foreach (var obj in obj_LovelyFaces)
		{
			lovelyFacesDic.Add(obj.name, obj);
		}
	}

	void Update () 
	{
		cameraEffectBehavior.BehaviorLogic();
	}

	/// <summary>
	/// Only stores the values; nothing on screen changes until InitCurDialogContent runs.
	/// </summary>
	public void SetCurDialogContent(DialogContent _content, string _key, int _index)
	{
		curSingleDialogContent = _content;
		curChapterKey = _key;
		curStageIndex = _index;
	}

	public void InitCurDialogContent()
	{
		// Skipping leaves the scene (ChangeCurScene), so only the story scene offers it.
		if (GameRunningData.m_pIns != null && StoryPlotSceneLogic.singleton == null)
		{
			obj_Skip.SetActive(false);
		}

		InitDialog_Map();
		InitDialog_MapShake();
		InitDialog_Pos();
		InitDialog_Character();
		if (obj_HeadName != null)
		{
			// An empty speaker name hides the name plate, but the empty text is still assigned
			// below.
			if (curSingleDialogContent.contentName.Length <= 0)
			{
				obj_HeadName.SetActive(false);
			}
			else
			{
				obj_HeadName.SetActive(true);
			}
		}
		text_CharacterName.Text = curSingleDialogContent.contentName;

		// The show mode goes in as an int; PlotDialogManager later asks CharacterBehavior whether
		// the text display has ended before it advances.
		CharacterBehavior.singleton.InitContentInfo((int)curSingleDialogContent.contentShowWay, 
		                                                               curSingleDialogContent.contentText_Row1,
				                                                       curSingleDialogContent.showNextDialog);

		InitDialog_Face(curSingleDialogContent.curLovelyFace);

		if (curSingleDialogContent.isDialogBranch)
		{
			// The chapter key and line index go with the branch data; PlotDialogManager ignores
			// taps on branch lines, so the branch control handles moving on.
			DialogBranchControl.singleton.Init(curSingleDialogContent.branchContent, 
			                                   curChapterKey, curStageIndex);
		}
	}

	public void InitDialog_Map()
	{
		// The mapBG enum name must equal a map GameObject's name in obj_Maps.
		string mapName = curSingleDialogContent.mapBG.ToString();
		if (mapDic.ContainsKey(mapName))
		{
			lastMap = curMap;
			curMap = mapDic[mapName];
			// When the same background appears again it is skipped here, so it stays visible
			// instead of being hidden and shown again.
			if (lastMap != null && lastMap.name != curMap.name)
			{
				lastMap.active = false;
				// Parked at x 1000 with its z kept, which keeps its draw depth.
				lastMap.transform.localPosition = new Vector3(1000, 0, lastMap.transform.localPosition.z);
			}
			curMap.transform.localPosition = new Vector3(0, 0, curMap.transform.localPosition.z);
			curMap.active = true;
		}
		else
		{
			// An unknown map name hides every map but leaves curMap and lastMap unchanged.
			foreach (var map in obj_Maps)
			{
				map.SetActive(false);
			}
			Debug.Log("Cur Map is null!");
		}
	}

	private void InitDialog_MapShake()
	{
		if (curSingleDialogContent.dialogBoxInfo.screenShowShake)
		{
			// The shake starts from the camera's current local position.
			cameraEffectBehavior.TriggerBehavior(camera.transform.localPosition);
		}
	}

	private void InitDialog_Pos()
	{
		// The frame returns to the centre on every line, so only Place_Top moves it (to y 300) and
		// the other places leave it at the origin.
		obj_DialogFrame.transform.localPosition = new Vector3(0, 0, -1);

		switch(curSingleDialogContent.dialogBoxInfo.dialogPlace)
		{
		case DialogSelfDisplyPlace_Type.Place_None:
			break;
		case DialogSelfDisplyPlace_Type.Place_Top:
			obj_DialogFrame.transform.localPosition = new Vector3(0, 300, -1);
			break;
		case DialogSelfDisplyPlace_Type.Place_Middle:
			break;
		case DialogSelfDisplyPlace_Type.Place_Bottom:
			break;
		}
	}

	public void StopCameraShake()
	{
		cameraEffectBehavior.StopBehavior();
	}

	public void InitDialog_Character()
	{
		List<DialogNPCInfo> tempList = new List<DialogNPCInfo>();
		tempList = curSingleDialogContent.npcInfo;

		for (int i = 0; i < tempList.Count; i++)
		{
			// The key is the NPC name, an underscore and the expression enum name; for example
			// npcName Guide with expression Angry looks up "Guide_Angry".
			string tempName = tempList[i].npcName + "_" + tempList[i].npcExpression.ToString();

			if (totalExpressionDic.ContainsKey(tempName) && totalExpressionDic[tempName] != null)
			{
				PackedSprite tempSprite = totalExpressionDic[tempName].GetComponent<PackedSprite>();
				// Recorded before the visibility check, so Reset also covers sprites hidden on
				// this line.
				curUsingCharactersList.Add(tempSprite);
				if (tempList[i].isShowNPC == true)
				{
					tempSprite.gameObject.active = true;
					// A brightness of 0 dims the sprite to a quarter grey; any other value gives
					// full white.
					if (tempList[i].npcBrightness == 0)
					{
						tempSprite.SetColor(new Color(0.25f, 0.25f, 0.25f));
					}
					else
					{
						tempSprite.SetColor(Color.white);
					}
					SetCharacterPlace(tempSprite.gameObject, tempList[i].npcPlace);
					SetCharacterBehavior(tempSprite.gameObject, tempList[i].npcState);
				}
				else
				{
					tempSprite.gameObject.active = false;
					continue;
				}

			}
			else
			{
				Debug.LogError("The Character don't exist!");
			}
		}
	}

	/// <summary>
	/// All three places share y 47; Place_None keeps the current position.
	/// </summary>
	private void SetCharacterPlace(GameObject _obj, DialogNPCPlace_Type _place)
	{
		switch (_place)
		{
		case DialogNPCPlace_Type.Place_Left:
			_obj.transform.localPosition = new Vector3(-240, 47, _obj.transform.localPosition.z);
			break;
		case DialogNPCPlace_Type.Place_Middle:
			_obj.transform.localPosition = new Vector3(0, 47, _obj.transform.localPosition.z);
			break;
		case DialogNPCPlace_Type.Place_Right:
			_obj.transform.localPosition = new Vector3(230, 47, _obj.transform.localPosition.z);
			break;
		case DialogNPCPlace_Type.Place_None:
			break;
		}
	}

	private void SetCharacterBehavior(GameObject _obj, DialogNPCState_Type _state)
	{
		switch (_state)
		{
		case DialogNPCState_Type.State_None:
			break;
		case DialogNPCState_Type.State_Shake:
			// The sprite object needs a RoleExpressionController component for the shake.
			_obj.GetComponent<RoleExpressionController>().ShakePic();
			break;
		}
	}

	private void InitDialog_Face(DialogLovelyFace _face)
	{
		// When the state is not Show, the current face is hidden and parked off screen.
		if (curSingleDialogContent.curLovelyFaceState == (int)DialogLovelyState_Type.State_Show)
		{
			// A face with no matching object leaves the current face as it is.
			if (lovelyFacesDic.ContainsKey(_face.ToString()))
			{
				lastLovelyFace = curLovelyFace;
				curLovelyFace = lovelyFacesDic[_face.ToString()];
				if (lastLovelyFace != null && lastLovelyFace.name != curLovelyFace.name)
				{
					lastLovelyFace.active = false;
					lastLovelyFace.transform.localPosition = new Vector3(1000, 0, -1);
				}
				curLovelyFace.transform.localPosition = new Vector3(325, -180, -1);
				curLovelyFace.active = true;
			}
		}
		else
		{
			if (curLovelyFace != null)
			{
				curLovelyFace.active = false;
				curLovelyFace.transform.localPosition = new Vector3(1000, 0, -1);
			}
		}
	}

	public void Reset()
	{
		// Characters keep their y and z, and their colour goes back to white, because
		// InitDialog_Character sets colour only on sprites it shows.
		curMap.transform.localPosition = new Vector3(1000, 0, 10);
		foreach (var obj in curUsingCharactersList)
		{
			obj.gameObject.transform.localPosition = new Vector3(1000, obj.transform.localPosition.y, obj.transform.localPosition.z);
			obj.color = new Color(1f, 1f, 1f);
		}

		if (curLovelyFace != null)
		{
			curLovelyFace.transform.localPosition = new Vector3(1000, 0, 0);
		}
	}

	private void Invoke_SkipPlot()
	{
		SoundController.m_pIns.PlaySoundByName("Select");

		// Two tutorial stage progress values end their tutorial flow instead of leaving the scene;
		// any other value loads the next scene.
		if (GameRunningData.m_pIns.userInfo.stageProgress == GameConstant.NinthStageFail)
		{
			GameTutorialManager.singleton.EndNinthStageFailStory();
		}
		else if (GameRunningData.m_pIns.userInfo.stageProgress == GameConstant.SuccessStage_105)
		{
			// The plot dialog is hidden before the box tutorial ends.
			PlotDialogManager.singleton.obj_PlotDialog.SetActive(false);
			GameTutorialManager.singleton.EndTutorial_Box();
		}
		else
		{
			PlotDialogManager.singleton.ChangeCurScene();
		}
	}
}
