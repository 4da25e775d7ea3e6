/*
 * Shows one shared modal dialog. Awake stores this component in a static field and hides the
 * panel. Each Init overload turns the panel back on, stores its callbacks, lays out one, two or
 * three buttons through SetBtnPos, and fills the title and body through SetTipContent, which also
 * picks a line-count backdrop and scales the panel. Only the three-button overload uses the old
 * button frame, and it rescales that frame afterwards. The Invoke_ handlers play a sound, hide the
 * panel, and only then run the stored callback, so a callback that calls Init again leaves the new
 * dialog showing.
 */
using UnityEngine;

public class DialogManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so it stays null until a DialogManager has woken; if several wake, the last
	/// one wins.
	/// </summary>
	public static DialogManager instance;
	public GameObject dialogPanel;
	public GameObject obj_HeadTex;
	public SpriteText text_Head;
	public SpriteText text_Content;
	public SpriteText text_Content_English;
	public GameObject obj_OneLineShader;
	public GameObject obj_TwoLineShader;
	public GameObject obj_ThreeLineShader;
	
	// Old Frame Btn
	public GameObject obj_OldBtnParent;
	public GameObject confirmBtn;
	public GameObject refuseBtn;
	public GameObject middleBtn;
	public SpriteText text_Confirm;
	public SpriteText text_Refuse;
	public SpriteText text_Middle;
	
	// New Frame Btn
	public GameObject obj_NewBtnParent;
	public GameObject button_NewYes;
	public GameObject button_NewNo;
	public GameObject button_NewOK;
	
	public Animation anim_Dialog;
	
	/// <summary>
	/// Read by Invoke_Confirm; when null, pressing the button only closes the dialog.
	/// </summary>
	public DialogConfirmCallback dialogConfirm;
	public DialogMiddleCallBack dialogMiddle;
	public DialogRefuseCallback dialogRefuse;
	
	
	/// <summary>
	/// Confirm button scale captured in Start; SetOldFrameScale restores all three old-frame
	/// buttons to it.
	/// </summary>
	Vector3 originalScale;
	void Awake(){
		instance = this;
		// Hidden in Awake so the dialog starts closed before any Start runs; every Init
		// reactivates it.
		dialogPanel.SetActiveRecursively(false);
	}
	// Use this for initialization
	void Start () {
		originalScale = confirmBtn.transform.localScale;	
	}
	
	/// <summary>
	/// Two-button layout in the new frame (Yes and No), with both callbacks replaced.
	/// </summary>
	public void Init(string _title,string _content, DialogConfirmCallback _confirm, DialogRefuseCallback _refuse){
		dialogPanel.SetActiveRecursively(true);
		dialogConfirm = _confirm;
		dialogRefuse = _refuse;
		SetBtnPos(2,false);
		SetTipContent(_title,_content);
	}
	
	/// <summary>
	/// Information-only dialog: both callbacks are cleared, so the single Yes button just closes
	/// it.
	/// </summary>
	public void Init(string _title,string _content){
		dialogPanel.SetActiveRecursively(true);
		dialogConfirm = null;
		dialogRefuse = null;
		SetBtnPos(1,false);
		SetTipContent(_title,_content);
	}
	
	public void Init(string _title,string _content, DialogConfirmCallback _confirm){
		dialogPanel.SetActiveRecursively(true);
		dialogConfirm = _confirm;
		dialogRefuse = null;
		SetBtnPos(1,false);
		SetTipContent(_title,_content);
	}
	
	public void Init(string _title,string _content,string _btnName, DialogConfirmCallback _confirm){
		dialogPanel.SetActiveRecursively(true);
		SetBtnPos(1,false);
		SetTipContent(_title,_content);
		dialogConfirm = _confirm;
	}
	
	public void Init(string _title,string _content,string _confirmBtnName,string _refuseBtnName, DialogConfirmCallback _confirm, DialogRefuseCallback _refuse){
		dialogPanel.SetActiveRecursively(true);
		
		SetBtnPos(2,false);
		SetTipContent(_title,_content);
		dialogConfirm = _confirm;
		dialogRefuse = _refuse;
	}
	
	/// <summary>
	/// The only overload that uses the old frame, sets button labels and stores dialogMiddle.
	/// SetOldFrameScale runs last because it needs both the line count that SetTipContent produced
	/// and the button active states that SetBtnPos set.
	/// </summary>
	public void Init(string _title, string _content, string _confirmBtnName, string _middleBtnName, string _refuseBtnName, DialogConfirmCallback _confirm, DialogMiddleCallBack _middle, DialogRefuseCallback _refuse){
		dialogPanel.SetActiveRecursively(true);
		
		this.text_Confirm.Text = _confirmBtnName;
		this.text_Refuse.Text = _refuseBtnName;
		this.text_Middle.Text = _middleBtnName;
		
		this.SetBtnPos(3, true);
		this.SetTipContent(_title, _content);
		
		this.dialogConfirm = _confirm;
		this.dialogMiddle = _middle;
		this.dialogRefuse = _refuse;
		
		this.SetOldFrameScale();
	}

	
	/// <summary>
	/// _count picks how many buttons show and _isOld picks which button set. In the new frame any
	/// _count other than 1 gives the two-button layout. In the old frame a _count outside 1 to 3
	/// only swaps the parents.
	/// </summary>
	void SetBtnPos(int _count, bool _isOld){
		// When Time.timeScale is 0 the open animation is not played, and the dialog's scale is set
		// straight to 1 so it still appears at full size.
		if(anim_Dialog != null && Time.timeScale > 0.0f) {
			anim_Dialog.Play();
		} else if(anim_Dialog != null) {
			anim_Dialog.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
			
		if(!_isOld) {
		
			
			obj_NewBtnParent.SetActive(true);
			obj_OldBtnParent.SetActive(false);
			
			if(_count == 1){
				button_NewOK.SetActive(false);
				button_NewYes.SetActive(true);
				button_NewNo.SetActive(false);
				// One button: Yes is centred at x 0 and keeps its y and z.
				button_NewYes.transform.localPosition = new Vector3(0.0f, button_NewYes.transform.localPosition.y, button_NewYes.transform.localPosition.z);
			}
			else {
				button_NewOK.SetActive(false);
				button_NewYes.SetActive(true);
				button_NewNo.SetActive(true);
				// Two buttons: Yes moves to x 106, and No keeps whatever position it already has.
				button_NewYes.transform.localPosition = new Vector3(106, button_NewYes.transform.localPosition.y, button_NewYes.transform.localPosition.z);
			}
		}
		else {
			
			obj_NewBtnParent.SetActive(false);
			obj_OldBtnParent.SetActive(true);
			
			if(_count == 1){
				middleBtn.SetActiveRecursively(false);
				refuseBtn.SetActiveRecursively(false);
				// Confirm is centred at (0, -87, -2), and the middle and refuse buttons are
				// hidden.
				confirmBtn.transform.localPosition = new Vector3(0, -87, -2);
			}else if(_count == 2){
				middleBtn.SetActiveRecursively(false);
				confirmBtn.transform.localPosition = new Vector3(85, -87, -2);
				refuseBtn.transform.localPosition = new Vector3(-80, -87, -2);
			}else if(_count == 3){
				// Three buttons spread across x 145, -4 and -155 at the same y and z.
				confirmBtn.transform.localPosition = new Vector3(145, -87, -2);
				middleBtn.transform.localPosition = new Vector3(-4, -87, -2);
				refuseBtn.transform.localPosition = new Vector3(-155, -87, -2);
			}
		}
	}
	
	/// <summary>
	/// An empty title hides the header image. The body is copied one character at a time, and each
	/// two-character backslash-n or backslash-t sequence becomes /n or /t. The body goes to
	/// text_Content_English only when every character is an ASCII letter, so "Hello" lands there
	/// while "Hello world" (space) or any escape (backslash) goes to text_Content.
	/// </summary>
	void SetTipContent(string _title,string _content){
		text_Head.Text = _title;
		if(_title.Length <= 0) obj_HeadTex.SetActive(false);
		else obj_HeadTex.SetActive(true);
		
		text_Content.Text = string.Empty;
		
		string ss = string.Empty;
		// Starts true, so an empty body counts as letters-only and is written to the English
		// field.
		bool bIsEnglish = true;
		for(int i=0;i<_content.Length;i++)
		{
			if(_content[i] >= 'a' && _content[i] <= 'z' )
			{
				//这里是英文小写
			}
			else
			{
				if(_content[i] >= 'A' && _content[i] <= 'Z' )
				{
					//这里是英文大写
				}
				else
				{
					bIsEnglish = false;
				}
			}
			
			// The i + 1 bound keeps a trailing lone backslash from reading past the end; that
			// backslash is copied unchanged.
			if(i + 1 < _content.Length && _content[i]=='\\' && _content[i+1]=='n')
			{
				ss+="/n";
				// Advances by 1 and the loop adds 1 more, so both characters of the escape are
				// consumed: "a\nbc" yields "a/nbc".
				i=i+1;
			}else if(i + 1 < _content.Length && _content[i]=='\\' && _content[i+1]=='t')
			{
				ss+="/t";
				i=i+1;
			}else{
				ss+=_content[i];
			}
		}
		
		// Both text fields are cleared before one is filled, so the field not chosen shows nothing
		// left over from an earlier dialog.
		text_Content_English.Text = string.Empty;
		text_Content.Text = ss;
		if(bIsEnglish)
		{
			text_Content.Text = string.Empty;
			text_Content_English.Text = ss;
		}
		
		// Backdrops follow the line count of text_Content only, and a count outside 1 to 3 turns
		// all three off. Only obj_OneLineShader is null-checked, so the other two objects are
		// expected to be set whenever it is.
		if(obj_OneLineShader != null) {
			if(text_Content.GetDisplayLineCount() == 1) {
				obj_OneLineShader.SetActive(true);
				obj_TwoLineShader.SetActive(false);
				obj_ThreeLineShader.SetActive(false);
			} else if(text_Content.GetDisplayLineCount() == 2) {
				obj_OneLineShader.SetActive(false);
				obj_TwoLineShader.SetActive(true);
				obj_ThreeLineShader.SetActive(false);
			} else if(text_Content.GetDisplayLineCount() == 3) {
				obj_OneLineShader.SetActive(false);
				obj_TwoLineShader.SetActive(false);
				obj_ThreeLineShader.SetActive(true);
			} else {
				obj_OneLineShader.SetActive(false);
				obj_TwoLineShader.SetActive(false);
				obj_ThreeLineShader.SetActive(false);
			}
		}
		
		SetNewFrameScale();
	}
	
	/// <summary>
	/// Panel scale follows text_Content's line count: fewer than 2 lines gives 0.8, exactly 2 gives
	/// 0.9, and 3 or more gives 1.0. When text_Content is empty, as for a letters-only body, the
	/// scale is left unchanged.
	/// </summary>
	void SetNewFrameScale() {
		if(text_Content.Text.Length > 0 && text_Content.GetDisplayLineCount() < 2)
			dialogPanel.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
		else if(text_Content.Text.Length > 0 && text_Content.GetDisplayLineCount() == 2)
			dialogPanel.transform.localScale = new Vector3(0.9f, 0.9f, 1.0f);
		else if(text_Content.Text.Length > 0 && text_Content.GetDisplayLineCount() >= 3)
			dialogPanel.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	}
	
	/// <summary>
	/// Overrides SetNewFrameScale for the old frame. With up to 2 lines the panel is scaled to 0.8,
	/// so a 2-line body ends at 0.8 rather than 0.9. Confirm shrinks to 0.8 only when it is active
	/// and refuse is not; otherwise the three buttons get originalScale. With 3 or more lines the
	/// panel goes to 1.0 and the buttons to originalScale. An empty text_Content changes nothing.
	/// </summary>
	void SetOldFrameScale(){		
		if(text_Content.Text.Length > 0 && text_Content.GetDisplayLineCount() <= 2) {
			dialogPanel.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
			
			if(confirmBtn.activeSelf && !refuseBtn.activeSelf) {
				confirmBtn.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			} else {
				confirmBtn.transform.localScale = originalScale;
				middleBtn.transform.localScale = originalScale;
				refuseBtn.transform.localScale = originalScale;			
			}
		} else if(text_Content.Text.Length > 0 && text_Content.GetDisplayLineCount() >= 3) { 
			dialogPanel.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			confirmBtn.transform.localScale = originalScale;
			middleBtn.transform.localScale = originalScale;
			refuseBtn.transform.localScale = originalScale;			
		}
	}
	
	public void Invoke_Confirm(){
		SoundController.m_pIns.PlaySoundByName("Select");
		if(dialogConfirm != null) {
			dialogPanel.SetActiveRecursively(false);
			dialogConfirm();
		} else {
			dialogPanel.SetActiveRecursively(false);
		}
	}
	
	public void Invoke_Middle() {
		SoundController.m_pIns.PlaySoundByName("Select");
		if(dialogMiddle != null) {
			dialogPanel.SetActiveRecursively(false);
			dialogMiddle();	
		} else {
			dialogPanel.SetActiveRecursively(false);
		}
	}
	
	public void Invoke_Refuse(){
		// Refuse plays the Back sound, whereas confirm and middle play Select.
		SoundController.m_pIns.PlaySoundByName("Back");
		if(dialogRefuse != null){
			dialogPanel.SetActiveRecursively(false);
			dialogRefuse();
		}else {
			dialogPanel.SetActiveRecursively(false);
		}
	}
	

}
