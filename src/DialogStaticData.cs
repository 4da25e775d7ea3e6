/*
 * Loads plot dialog scripts from XML text assets under Resources and turns them into nested
 * dictionaries for the dialog system. GetSingleton hands out one shared instance. GetDialogInfo
 * then makes a new dictionary, fills it through ReadDataFromXml and returns it. Each child element
 * of the root UI element becomes a DialogInfo keyed by its element name. Each element inside that
 * becomes a DialogContent, numbered from 0 in document order, with a DialogSelfInfo built from its
 * first child and a DialogNPCInfo for each child named dialogNPCInfo.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

// Dialog Box Info
public class DialogSelfInfo
{
    /// <summary>
    /// Each enum field here is filled by casting a raw integer from the dialog box element's
    /// attributes, with no range check, so an unknown number gives an enum value with no named
    /// member.
    /// </summary>
    public DialogSelfAnim_Type dialogAppearType; //对话框出现方式
    public DialogSelfAnim_Type dialogDisappearType; //对话框消失方式
    public DialogSelfDisplyPlace_Type dialogPlace; //对话框位置
    public bool screenShowShake; // 屏幕抖动
    public bool screenShowWhite; // 屏幕白色
    public bool isTouchScreen; // 点击屏幕类型
    public DialogSelfStructure_Type struShape;//对话框的结构类型
}

// NPC info
public class DialogNPCInfo
{
    /// <summary>
    /// Filled from one dialogNPCInfo element; npcState is read from the npcAppearState attribute
    /// and npcDepth is parsed with the invariant culture.
    /// </summary>
    public bool isShowNPC;                          // 是否显示角色
    public string npcName;                          // NPC名称
    public int npcBrightness;                       // NPC亮度
    public DialogNPCExpression_Type npcExpression;  // NPC表情
    public float npcDepth;                          // NPC深度
    public DialogNPCState_Type npcState;            // NPC状态
    public DialogNPCPlace_Type npcPlace;            // NPC位置
}

// Static dialog data
public class DialogStaticData : MonoBehaviour
{
    /// <summary>
    /// Replaced on every GetDialogInfo call, so a dictionary returned earlier keeps its contents
    /// and is not cleared by a later load.
    /// </summary>
    private Dictionary<string, DialogInfo> dialogInfoDic = null;

    private static DialogStaticData singleton = null;
    public static DialogStaticData GetSingleton()
    {
        // Tests the reference alone rather than Unity's overloaded equality, and creates the
        // instance lazily on the first call.
        if (object.ReferenceEquals(singleton, null))
        {
            singleton = new DialogStaticData();
        }
        return singleton;
    }

    /// <summary>
    /// Get dialog information .
    /// </summary>
    public Dictionary<string, DialogInfo> GetDialogInfo(string _path)
    {
        // A fresh dictionary per call means a missing or empty resource returns an empty
        // dictionary, not null.
        dialogInfoDic = new Dictionary<string, DialogInfo>();
        ReadDataFromXml(_path);
        return dialogInfoDic;
    }

    /// <summary>
    /// Reads the data from xml.
    /// </summary>
    private void ReadDataFromXml(string _path)
    {
        // _path is relative to the PlotDialog/Chinese folder inside a Resources folder and, as
        // with Resources.Load, has no file extension.
        Debug.Log("Plot Xml Path =  " + "PlotDialog/Chinese/" + _path);
        TextAsset textAsset = (TextAsset)Resources.Load("PlotDialog/Chinese/" + _path);
        if (textAsset == null || textAsset.text.Length < 1)
        {
            Debug.LogError("Resource Error!!!");
            return;
        }
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(textAsset.text);

        // The root must contain a UI element; otherwise SelectSingleNode returns null and reading
        // ChildNodes throws.
        XmlNodeList xmlNodeLevel = xmlDoc.SelectSingleNode("UI").ChildNodes;

        foreach (XmlNode nodelevel in xmlNodeLevel)
        {
            // The element name is the level key; a second level with the same name makes the Add
            // at the end of the loop throw.
            string plotLevel = nodelevel.Name;

            DialogInfo dialogContent = new DialogInfo();
            Dictionary<int, DialogContent> tmpContentDic = new Dictionary<int, DialogContent>();

            // Keys are positions, not the id attribute: three entries in a level get keys 0, 1 and
            // 2.
            int index = 0;

            // Every child of a level is cast to XmlElement, so a comment or text node there would
            // throw.
            foreach (XmlElement node in nodelevel.ChildNodes)
            {
                DialogSelfInfo dialogSelf = new DialogSelfInfo();
                DialogContent dialogInfoPartition = new DialogContent();
                List<DialogNPCInfo> dialogNPCInfo = new List<DialogNPCInfo>();
                string _contentID = node.GetAttribute("id");
                string _contentName = node.GetAttribute("name");
                string _contentText = node.GetAttribute("text");
                // Each of these attributes must be present and parse, or loading stops with an
                // exception; float.Parse reads a decimal point whatever the culture.
                float _contentSize = float.Parse(node.GetAttribute("textSize"), System.Globalization.CultureInfo.InvariantCulture);
                int _curLovelyFace = int.Parse(node.GetAttribute("curLovelyFace"));			// 卡通脸
                int _faceState = int.Parse(node.GetAttribute("faceState"));					// 卡通脸动画状态
                int _nextIndex = int.Parse(node.GetAttribute("nextIndex"));
                int _showWay = int.Parse(node.GetAttribute("textShowWay"));
                int _triggerEvent = int.Parse(node.GetAttribute("triggerEvent"));
                int _mapBG = int.Parse(node.GetAttribute("mapBG"));						    // 地图背景
                bool _nextButton = bool.Parse(node.GetAttribute("nextBtn"));				// 是否需要按钮
                bool _dialogBranch = bool.Parse(node.GetAttribute("dialogBranch")); 		// 支线选择
                string _branchContent = node.GetAttribute("branchContent"); 				// 支线内容


                // 获取对话框信息
                XmlElement nodeDilog = (XmlElement)node.ChildNodes[0];
                // Box settings come from the first child element whatever its name, so it must
                // come before any NPC elements.
                int _dialogAppearType = int.Parse(nodeDilog.GetAttribute("appearType"));
                int _dialogDisappearType = int.Parse(nodeDilog.GetAttribute("disappearType"));
                int _dialogDisplayPlace = int.Parse(nodeDilog.GetAttribute("place"));
                int _dialogShape = int.Parse(nodeDilog.GetAttribute("shape"));
                bool _screenShake = bool.Parse(nodeDilog.GetAttribute("screenShake"));
                bool _screenWhite = bool.Parse(nodeDilog.GetAttribute("screenWhite"));
                bool _isTouchScreen = bool.Parse(nodeDilog.GetAttribute("touchScreen"));
                dialogSelf.dialogAppearType = ((DialogSelfAnim_Type)_dialogAppearType);
                dialogSelf.dialogDisappearType = ((DialogSelfAnim_Type)_dialogDisappearType);
                dialogSelf.dialogPlace = ((DialogSelfDisplyPlace_Type)_dialogDisplayPlace);
                dialogSelf.struShape = ((DialogSelfStructure_Type)_dialogShape);
                dialogSelf.screenShowShake = _screenShake;
                dialogSelf.screenShowWhite = _screenWhite;
                dialogSelf.isTouchScreen = _isTouchScreen;

                // Get triggers npc information
                int length = node.ChildNodes.Count - 1;
                // length counts children besides the box element; with the box element alone it is
                // 0 and the NPC list stays empty.
                if (length > 0)
                {
                    // The scan covers all children, including the first one, but reads only those
                    // named dialogNPCInfo.
                    foreach (XmlElement nodeChild in node.ChildNodes)
                    {
                        if (nodeChild.Name == "dialogNPCInfo")
                        {
                            DialogNPCInfo npcInfo = new DialogNPCInfo();
                            npcInfo.isShowNPC = bool.Parse(nodeChild.GetAttribute("showNPC"));
                            npcInfo.npcName = nodeChild.GetAttribute("npcName");
                            npcInfo.npcExpression = ((DialogNPCExpression_Type)(int.Parse(nodeChild.GetAttribute("npcExpression"))));
                            npcInfo.npcBrightness = int.Parse(nodeChild.GetAttribute("npcBrightness"));
                            npcInfo.npcPlace = ((DialogNPCPlace_Type)(int.Parse(nodeChild.GetAttribute("npcPlace"))));
                            // Parsed with the invariant culture, like textSize, while the integer
                            // attributes use the current culture.
                            npcInfo.npcDepth = float.Parse(nodeChild.GetAttribute("npcDepth"), System.Globalization.CultureInfo.InvariantCulture);
                            npcInfo.npcState = ((DialogNPCState_Type)(int.Parse(nodeChild.GetAttribute("npcAppearState"))));
                            dialogNPCInfo.Add(npcInfo);
                        }
                    }
                }

                dialogInfoPartition.contentID = _contentID;
                dialogInfoPartition.contentName = _contentName;
                // The whole text attribute goes into the first row field; nothing here splits it.
                dialogInfoPartition.contentText_Row1 = _contentText;
                dialogInfoPartition.contentTextSize = _contentSize;

                dialogInfoPartition.curLovelyFace = (DialogLovelyFace)_curLovelyFace;				// 卡通脸
                dialogInfoPartition.curLovelyFaceState = _faceState;								// 卡通脸动画状态
                dialogInfoPartition.contentNextTextIndex = _nextIndex;
                dialogInfoPartition.contentShowWay = ((DialogContentShow_Type)_showWay);
                dialogInfoPartition.dialogTriggerType = ((DialogTriggerEvent_Type)_triggerEvent);

                dialogInfoPartition.mapBG = (DialogMapBG_Type)_mapBG;			// 地图背景
                dialogInfoPartition.showNextDialog = _nextButton;			// 是否需要按钮
                dialogInfoPartition.isDialogBranch = _dialogBranch;			// 支线选择 
                dialogInfoPartition.branchContent = _branchContent;			// 支线内容

                // Each entry gets its own NPC list and box info object, so changing one entry's
                // settings leaves the others untouched.
                dialogInfoPartition.npcInfo = dialogNPCInfo;
                dialogInfoPartition.dialogBoxInfo = dialogSelf;

                // The post-increment stores under the current position and then advances it for
                // the next entry.
                tmpContentDic.Add(index++, dialogInfoPartition);
            }

            dialogContent.contentInfo = tmpContentDic;
            // Levels added before any parse or duplicate-key exception stay in dialogInfoDic, but
            // the exception propagates out of GetDialogInfo, so nothing is returned.
            dialogInfoDic.Add(plotLevel, dialogContent);
        }
    }
}
