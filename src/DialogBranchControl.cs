/*
 * Shows a choice panel with one button per comma-separated label. Picking a button resumes the
 * plot dialog at a row offset from a base row. Init first destroys earlier buttons, then
 * SetBranchDialogInfo stacks a prefab copy for each label and wires it to Invoke_SelectBranch with
 * its 1-based position. Invoke_SelectBranch hides the panel and calls
 * PlotDialogManager.InitCurDialogInfo with the stored key and the base index plus the choice; for
 * example, base 5 and the second button give row 7.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DialogBranchControl : MonoBehaviour {
	public static DialogBranchControl singleton;
	public GameObject obj_BranchDialog;
	public GameObject pre_Button;
	
	private List<string> btnContent;
	private List<GameObject> obj_PreBtn;
	private string curChapterKey;
	private int curStageIndex;
	
	void Awake() {
		singleton = this;
		this.obj_PreBtn = new List<GameObject>();
	}
	
	/*
	 * _branchContent 分支信息文字
	 * _key 下一步的章节的信息 
	 * _index 进入第_index行的对话
	 */
	public void Init(string _branchContent, string _key, int _index) {
		this.Reset();
		// "Go,Stay" gives two buttons, while an empty string gives a single button with an empty
		// label.
		string[] str = _branchContent.Split(',');
		
		this.btnContent = new List<string>(str);
		this.curChapterKey = _key;
		this.curStageIndex = _index;
		
		this.SetBranchDialogInfo();
	}
	
	void SetBranchDialogInfo() {
		this.obj_BranchDialog.SetActiveRecursively(true);
		for (int i = 0; i < this.btnContent.Count; ++i) {
			GameObject obj_PropertyBtn = (GameObject)GameObject.Instantiate(this.pre_Button,new Vector3(0, 0, 0), Quaternion.identity);
			obj_PropertyBtn.transform.parent = this.obj_BranchDialog.transform;
			// Buttons sit 100 units apart going down: y is 100, 0, -100 and so on.
			obj_PropertyBtn.transform.localPosition = new Vector3(0, 100 - i * 100, 0);
			
			//Show Info
			obj_PropertyBtn.transform.GetChild(0).GetComponent<SpriteText>().Text = this.btnContent[i];
			
			//Relatvie Event
			UIButton tempButton = obj_PropertyBtn.GetComponent<UIButton>();
			tempButton.scriptWithMethodToInvoke = this;
			// The choice number travels inside this string, for example "Invoke_SelectBranch(2)",
			// and reaches the handler as a string that int.Parse turns back into a number.
			tempButton.methodWithParam = "Invoke_SelectBranch(" + (i + 1) + ")";
			
			this.obj_PreBtn.Add (obj_PropertyBtn);
		}
	}
	
	void Invoke_SelectBranch(string _index) {
		this.obj_BranchDialog.SetActiveRecursively(false);
		PlotDialogManager.singleton.InitCurDialogInfo(this.curChapterKey, 
			this.curStageIndex + int.Parse(_index));
	}
	
	void Reset() {
		// Destroys the buttons made by earlier Init calls before new ones are built.
		int gLen = this.obj_PreBtn.Count;
		for (int i = 0; i < gLen; ++i) {
			Destroy(this.obj_PreBtn[i]);
		}
	}
}
