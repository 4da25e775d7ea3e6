/*
 * Holds dialog data. DialogInfo maps a row index to a DialogContent, which describes one dialog
 * row: two text lines with a size, an index for the next row, display mode, trigger type and
 * background, a branch flag with branch text, and speaker and NPC details.
 */
using System.Collections.Generic;
using UnityEngine;

/*1、剧情数据格式类*/
public class DialogInfo {
	/// <summary>
	/// Keyed by row index within a chapter.
	/// </summary>
	public Dictionary<int, DialogContent> contentInfo;
}

public class DialogContent {
	//唯一ID
	public string contentID;
	//剧情动画
	public string contentName;
	public int curLovelyFaceState;
	public DialogLovelyFace curLovelyFace;
	public string contentText_Row1;
	public string contentText_Row2;
	public float contentTextSize;
	//进入下一次对话会携带的索引值，自身维护一个Index来表示
	public int contentNextTextIndex;
	//对话的动画表现，可以是小格子模式、分屏模式、全屏模式
	public DialogContentShow_Type contentShowWay;
	public DialogTriggerEvent_Type dialogTriggerType;
	//设置对话时候的背景图片，只有在动画正式开始的时候才切换的。
	public DialogMapBG_Type mapBG;
	//一个是否显示下一个对话的
	public bool showNextDialog;
	//是否为对话分支事件
	public bool isDialogBranch;
	public string branchContent;

	//动作信息
	//属性信息
	public DialogSelfInfo dialogBoxInfo;
	public List<DialogNPCInfo> npcInfo;
}
