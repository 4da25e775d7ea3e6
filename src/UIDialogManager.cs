/*
 * Drives one story dialog panel through a static instance. InitDialogPanel builds or re-enables
 * the panel, picks an entry from a node in dialogInfoDic and fills the panel from it. Update then
 * types the two text rows one character per interval, through a shared index and flags, and passes
 * key presses to ClickToNextContent. The first press finishes the text; the next follows
 * contentNextTextIndex to another entry, or closes the panel when it is -1. The white flash prefab
 * is created on close and hidden by Update after whiteBG_WaitingTime. dialogInfoDic must be filled
 * before InitDialogPanel is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDialogManager : MonoBehaviour
{
     /// <summary>
     /// Set in Awake so other code can reach the panel through this field; if several instances
     /// wake, the last one is kept.
     /// </summary>
     public static UIDialogManager instance; 
     /// <summary>
     /// When null, InitDialogPanel builds it from a prefab and looks up every child reference;
     /// otherwise it only re-enables it.
     /// </summary>
     public GameObject plotPanel;

     private GameObject big_DialogBG;/// 大背景
     private GameObject general_DialogBG;/// 小对话框背景
     
     private GameObject cubes;/// 场景动画cube集合
     private GameObject whiteBG;/// 白板
     private GameObject blackMask;/// 对话框镂空背景
     private GameObject nextBtn;/// 下一步按钮
     private GameObject okBtn;
     private GameObject cancelBtn;
     private SpriteText dialog_NpcName;
     private SpriteText dialog_Word1;
     private SpriteText dialog_Word2;
     private GameObject curNPCFace;/// NPC大表情

     private GameObject dialog_NPC_1, dialog_NPC_2;/// NPC	-	GameObject
     
     /// <summary>
     /// Seconds the white flash stays visible before Update hides it.
     /// </summary>
     public float whiteBG_WaitingTime = 1.5f;
     /// <summary>
     /// Holds the two portrait objects in order, so npcInfo[i] of an entry drives npcObjList[i].
     /// </summary>
     private List<GameObject> npcObjList = new List<GameObject>();
     /// <summary>
     /// False while typing; Update only types while false, and ClickToNextContent treats false as
     /// "finish the text first".
     /// </summary>
     private bool isContentTextShowEnding = true;/// 是否文本展示完毕
     /// <summary>
     /// Chooses which row Update types; set true when row 1 runs out and reset after row 2.
     /// </summary>
     private bool isTextRow1ShowFinishing = false;
     /// <summary>
     /// At 60 fps each frame adds about 0.0167 s, so the timer passes 0.05 on the fourth frame,
     /// giving about 15 characters a second.
     /// </summary>
     public float contentTextShowColdTime = 0.05f;/// 逐个字显示的间隔时间    
     

     public Dictionary<string, DialogInfo> dialogInfoDic;/// 全部对话信息
     public DialogInfo curNodeDialogInfo;/// 当前节点全部数据
     public DialogContent curSingleDialogContent;/// 该节点下，单独一段对话数据
     /// <summary>
     /// -1 marks the end of a node; Update checks for it before indexing contentInfo.
     /// </summary>
     public int curSingleDialogContentIndex;/// 当前数据的下标
     Camera camera;

     private float limitTime_WhiteBG = 0f;
     /// <summary>
     /// Reset after every typed character and when a press skips the typing.
     /// </summary>
     private float limitTime_ShowText = 0f;
     /// <summary>
     /// Position of the next character in the row being typed; both rows share it, and it returns
     /// to 0 between them.
     /// </summary>
     private int index = 0;
     /// <summary>
     /// Starts with empty data so the fields are never null before InitDialogPanel; dialogInfoDic
     /// stays empty until outside code fills it.
     /// </summary>
     void Awake()
     {
          instance = this;
          dialogInfoDic = new Dictionary<string, DialogInfo>();
          curNodeDialogInfo = new DialogInfo();
          curSingleDialogContent = new DialogContent();
     }
     void Start()
     {
          if (whiteBG != null && whiteBG.active == true)
          {
               whiteBG.active = false;
          }
     }
     void Update()
     {
          // Any key or mouse button advances only while the panel is visible, a node is active and
          // the current entry allows screen taps.
          if (Input.anyKeyDown && plotPanel != null && plotPanel.active == true && curSingleDialogContentIndex != -1 && curNodeDialogInfo.contentInfo[curSingleDialogContentIndex].dialogBoxInfo.isTouchScreen == true)
          {
               ClickToNextContent();
          }
          if (whiteBG != null && whiteBG.active == true)
          {
               // Once the flash outlasts whiteBG_WaitingTime it is hidden and the timer resets for
               // the next flash.
               limitTime_WhiteBG += Time.deltaTime;
               if (limitTime_WhiteBG > whiteBG_WaitingTime)
               {
                    limitTime_WhiteBG = 0f;
                    whiteBG.active = false;
               }
          }
          if (plotPanel != null && plotPanel.active == true && isContentTextShowEnding == false)
          {
               // One typing tick per interval, row 1 first, then row 2.
               limitTime_ShowText += Time.deltaTime;
               if (limitTime_ShowText > contentTextShowColdTime)
               {
                    limitTime_ShowText = 0f;
                    if (!isTextRow1ShowFinishing)
                    {
                         ShowContentTextRow(1);
                    }
                    else
                    {
                         ShowContentTextRow(2);
                    }                    
               }
          }
     }
     /// <summary>
     /// Each call either appends one character of the row or, when the row is used up, moves to the
     /// next stage without appending, so ending a row costs one extra tick. For "Hi" on row 1,
     /// three calls give 'H', 'i', then the switch to row 2.
     /// </summary>
     private void ShowContentTextRow(int row)
     {
          string dstStr_Row1 = curSingleDialogContent.contentText_Row1;
          string dstString_Row2 = curSingleDialogContent.contentText_Row2;
          if (row == 1)
          {
               if (index >= dstStr_Row1.Length)
               {
                    index = 0;
                    isTextRow1ShowFinishing = true;
               }
               else
               {
                    dialog_Word1.Text += dstStr_Row1[index];
                    index++;
               }
          }
          else if (row == 2)
          {
               if (index >= dstString_Row2.Length)
               {
                    index = 0;
                    isTextRow1ShowFinishing = false;
                    // Ending typing stops Update's ticks; the next button appears only if the
                    // entry asks for it.
                    isContentTextShowEnding = true;
                    if (curSingleDialogContent.showNextDialog == true)
                    {
                         nextBtn.active = true;
                    }
               }
               else
               {
                    dialog_Word2.Text += dstString_Row2[index];
                    index++;
               }
          }
     }

     /// <summary>
     /// 对话信息	-	初始化台词界面
     /// </summary>
     public void InitDialogPanel(string singleNode, int curIndex)
     {
          // Order matters: the panel and its child references must exist before InitCurDialogData
          // writes to them, and InitCurDialogInfo must pick the entry that InitCurDialogData
          // reads.
          if (plotPanel == null)
          {
               ShowCurPlotPanel();
          }
          else
          {
               plotPanel.SetActiveRecursively(true);
          }
          InitCurDialogInfo(singleNode, curIndex);
          InitCurDialogData();
     }

     /// <summary>
     /// 初始化	-	台词界面
     /// </summary>
     public void ShowCurPlotPanel()
     {
          // Children are found by name; if a child is missing, FindChild returns null and the
          // following .gameObject or GetComponent call throws.
          plotPanel = Instantiate(Resources.Load("Prefabs/PlotPanel"), new Vector3(0, 0, -5), Quaternion.Euler(0, -0.1f, 0)) as GameObject;

          big_DialogBG = plotPanel.transform.FindChild("Big_DialogBG").gameObject;
          general_DialogBG = plotPanel.transform.FindChild("General_DialogBG").gameObject;
          dialog_NpcName = general_DialogBG.transform.FindChild("npcName").GetComponent<SpriteText>();
          dialog_Word1 = general_DialogBG.transform.FindChild("npcText_1").GetComponent<SpriteText>();
          dialog_Word2 = general_DialogBG.transform.FindChild("npcText_2").GetComponent<SpriteText>();
          curNPCFace = general_DialogBG.transform.FindChild("npcFace").gameObject;
          dialog_NPC_1 = general_DialogBG.transform.FindChild("NPC_1").gameObject;
          dialog_NPC_2 = general_DialogBG.transform.FindChild("NPC_2").gameObject;
          // The order added fixes which portrait each npcInfo index drives.
          npcObjList.Add(dialog_NPC_1);
          npcObjList.Add(dialog_NPC_2);

          blackMask = general_DialogBG.transform.FindChild("BlackMask").gameObject;
          okBtn = general_DialogBG.transform.FindChild("OkBtn").gameObject;
          cancelBtn =  general_DialogBG.transform.FindChild("CancekBtn").gameObject;
          nextBtn = general_DialogBG.transform.FindChild("nextBtn").gameObject;

          camera = Camera.mainCamera;


     }

     /// <summary>
     /// 初始化	-	当前对话界面
     /// </summary>
     public void InitCurDialogData()
     {
          // A new entry hides any flash still showing.
          if (whiteBG != null && whiteBG.active == true)
          {
               whiteBG.active = false;
          }
         
          /// 判断	-	大背景显示
          if (curSingleDialogContent.mapBG == DialogMapBG_Type.Map_None)
          {
               // The big background shows for any mapBG other than Map_None.
               big_DialogBG.active = false;
          }
          else
          {
               big_DialogBG.active = true;
          }
          /// 人物名字
          dialog_NpcName.Text = curSingleDialogContent.contentName;
          dialog_Word1.SetCharacterSize(curSingleDialogContent.contentTextSize);
          dialog_Word2.SetCharacterSize(curSingleDialogContent.contentTextSize);

          /// 相机特效
          if (curSingleDialogContent.dialogBoxInfo.screenShowShake == true)
          {
               Debug.Log(" Screen Shake!!!");
          }



          // Either clears both rows and starts typing, or shows both rows at once.
          ShowNPCContentWay(curSingleDialogContent.contentShowWay);

          /// NPC可爱表情
          if (curSingleDialogContent.curLovelyFaceState == 1)
          {
               curNPCFace.active = true;
               curNPCFace.renderer.material.shader = Shader.Find("Mobile/Particles/Alpha Blended");
               curNPCFace.renderer.material.mainTexture = ShowCurNPCFace(curSingleDialogContent.curLovelyFace);
          }
          else
          {
               curNPCFace.active = false;
          }
          // Hidden here; only ShowContentTextRow and the skip branch of ClickToNextContent turn it
          // back on.
          nextBtn.active =false;

          // npcInfo[i] maps to npcObjList[i], so an entry holds at most two portraits; slots past
          // npcInfo's count keep their earlier state.
          int curSingleDialogContentNPCCount = curSingleDialogContent.npcInfo.Count;
          if (curSingleDialogContentNPCCount > 0)
          {
               for (int i = 0; i < curSingleDialogContentNPCCount; i++)
               {
                    if (curSingleDialogContent.npcInfo[i].isShowNPC == true)
                    {
                         GameObject curNPCObj = npcObjList[i].gameObject;
                         curNPCObj.active = true;
                         // Brightness 0 tints the portrait dark gray; any other value shows it
                         // untinted.
                         if (curSingleDialogContent.npcInfo[i].npcBrightness == 0)
                         {
                              curNPCObj.GetComponent<PackedSprite>().Color = new Color(0.25f, 0.25f, 0.25f, 255);
                         }
                         else
                         {
                              curNPCObj.GetComponent<PackedSprite>().Color = Color.white;
                         }
                         ShowNPCAppearAnim(curSingleDialogContent.npcInfo[i].npcState, curNPCObj);
                         ShowNPCExpression(curSingleDialogContent.npcInfo[i].npcExpression);
                    }
                    else
                    {
                         npcObjList[i].active = false;
                    }
               }
          }
          else
          {
               foreach (GameObject curObj in npcObjList)
               {
                    curObj.active = false;
               }
          }

     }

     /// <summary>
     /// 表情	-	处理
     /// </summary>
     /// <param name="_expression"></param>
     private void ShowNPCExpression(DialogNPCExpression_Type _expression)
     {
         
     }

     /// <summary>
     /// 执行	-	播放	-	当前NPC出场动画
     /// </summary>
     /// <param name="_animState"></param>
     private void ShowNPCAppearAnim(DialogNPCState_Type _animState,GameObject obj)
     {
          // Only State_Shake plays a clip, named after the object, e.g. "NPC_1_Shake".
          switch (_animState)
          {
               case DialogNPCState_Type.State_None:
                    break;
               case DialogNPCState_Type.State_Shake:
                    obj.animation.Play(obj.name+"_Shake");
                    
                    Debug.Log("NPC Face Shake!");
                    break;
               default:
                    break;
          }
     }
     /// <summary>
     /// 显示	-	NPC	-	可爱状态
     /// </summary>
     /// <param name="_face"></param>
     private Texture ShowCurNPCFace(DialogLovelyFace _face)
     {
          Texture curTexture = new Texture();
          return curTexture;
     }

     /// <summary>
     /// 选择	-	文本显示方式	-	
     /// </summary>
     /// <param name="_textShowType"></param>
     private void ShowNPCContentWay(DialogContentShow_Type _textShowType)
     {
          // Types not listed leave the text and flags unchanged.
          switch (_textShowType)
          {
               case DialogContentShow_Type.ContentShow_Single:
                    dialog_Word1.Text = string.Empty;
                    dialog_Word2.Text = string.Empty;
                    isContentTextShowEnding = false;
                    break;
               case DialogContentShow_Type.ContentShoe_All:
                    isContentTextShowEnding = true;
                    dialog_Word1.Text = string.Empty;
                    dialog_Word2.Text = string.Empty;
                    dialog_Word1.Text = curSingleDialogContent.contentText_Row1;
                    dialog_Word2.Text = curSingleDialogContent.contentText_Row2;                    
                    break;
               default:
                    break;
          }
     }

     public void InitCurDialogInfo(string _keyDic, int _curIndex)
     {
          // The key must exist in dialogInfoDic, or the lookup throws KeyNotFoundException, and
          // the index must be valid for that node's contentInfo.
          curNodeDialogInfo = dialogInfoDic[_keyDic];
          curSingleDialogContentIndex = _curIndex;
          curSingleDialogContent = curNodeDialogInfo.contentInfo[curSingleDialogContentIndex];
     }

     /// <summary>
     /// 对话系统	-	获取下一段对话信息	-	index
     /// </summary>
     private void GetNextDialogIndex()
     {
          // The next index comes from the current entry; -1 ends the node.
          curSingleDialogContentIndex = curSingleDialogContent.contentNextTextIndex;
     }

     /// <summary>
     /// 对话系统	-	点击切换ui显示台词
     /// </summary>
     public void ClickToNextContent()
     {

          // A press during typing completes both rows and resets the typing state, so the
          // following press is what advances.
          if (isContentTextShowEnding == false)
          {
               limitTime_ShowText = 0f;
               index = 0;
               isTextRow1ShowFinishing = false;
               isContentTextShowEnding = true;
               dialog_Word1.Text = curSingleDialogContent.contentText_Row1;
               dialog_Word2.Text = curSingleDialogContent.contentText_Row2;
               if (curSingleDialogContent.showNextDialog == true)
               {
                    nextBtn.active = true;
               }
               return;
          }
         if (curSingleDialogContentIndex >= 0)
          {
               // Uses the closing animation of the entry being left.
               PlayCurDialogDisAppearAnim(curSingleDialogContent.dialogBoxInfo.dialogDisappearType);
          }
          GetNextDialogIndex();
          // With contentNextTextIndex 3, contentInfo[3] is loaded and shown; with -1 the panel
          // closes.
          if (curSingleDialogContentIndex != -1)
          {
               curSingleDialogContent = curNodeDialogInfo.contentInfo[curSingleDialogContentIndex];
               InitCurDialogData();

               PlayCurDialogAppearAnim(curNodeDialogInfo.contentInfo[curSingleDialogContentIndex].dialogBoxInfo.dialogDisappearType);
          }
          else
          {
               CloseCurDialog();
          }
     }

     /// <summary>
     /// 处理	-	触发事件
     /// </summary>
     /// <param name="_eventType"></param>
     public void HandleTriggerEvent(DialogTriggerEvent_Type _eventType)
     {
         
     }
     /// <summary>
     /// 对话框	-	开场动画
     /// </summary>
     public void PlayCurDialogAppearAnim(DialogSelfAnim_Type animType)
     {

     }
     /// <summary>
     /// 对话框	-	结束动画
     /// </summary>
     public void PlayCurDialogDisAppearAnim(DialogSelfAnim_Type animType)
     {

     }
     /// <summary>
     /// 关闭	-	当前对话-诸如，播放动画、场景、逻辑清空等工作
     /// </summary>
     public void CloseCurDialog()
     {
          /// 闪白屏效果
          if (curSingleDialogContent.dialogBoxInfo.screenShowWhite == true)
          {
               // Created once and reused; Update hides it after whiteBG_WaitingTime.
               if (whiteBG == null)
               {
                    whiteBG = Instantiate(Resources.Load("Prefabs/WhiteBG"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
               }
               whiteBG.active = true;
               Debug.Log("Screen White!");
          }

          // After a normal end the index stays -1, so Update ignores keys until InitDialogPanel
          // runs again.
          plotPanel.SetActiveRecursively(false);
     }

     public void Invoke_ClickToNextContent()
     {
          // Does nothing unless the current entry enables showNextDialog.
          if (!curSingleDialogContent.showNextDialog)
          {
               return;
          }
          ClickToNextContent();
     }
}
