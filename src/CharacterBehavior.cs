/*
 * Types a string into a SpriteText label, either one character per timer tick or all at once, and
 * can show a blinking next button when the text is complete. InitContentInfo clears state through
 * Reset and arms isBeginningChat. Update then adds Time.deltaTime * moveSpeed to a timer and calls
 * DisplayChatContent each time the timer reaches chatColdTime. DisplayChatContent hands characters
 * to AddTextContent, which restarts the label when it would pass two lines and reveals the next
 * button. IsDiaplayTextEnding lets a tap finish typing early; singleton holds the last instance
 * that ran Awake.
 */
using UnityEngine;

//CharacterBehavior With SpriteText

public class CharacterBehavior : MonoBehaviour {
	public static CharacterBehavior singleton;
	//剧情需要（没有下面则说明为通用的"交互"类型剧情）
	public SpriteText text_Content;
	public GameObject obj_NextBtn;
	//剧情配置的固定值
	public string chatContent = string.Empty;
	public float chatColdTime = 1.0f;
	public float moveSpeed = 100.0f;

	public bool isBeginningChat = false;
	public bool isDisplayEnding = false;
	//private
	private float limitTime_ShowText = 0;
	/// <summary>
	/// Nonzero means typewriter mode driven by Update; 0 means the whole text is shown at once and
	/// Update never types.
	/// </summary>
	private int isWordByWord = 1;
	private bool isNextBtnShow = false;
	private bool hasNextBtn = false;
	private UIButton scriptNextBtn;
	/// <summary>
	/// Position of the next character to type in chatContent; once it reaches chatContent.Length,
	/// typing is finished.
	/// </summary>
	private int charIndex = 0;
	
	void Awake() {
		singleton = this;
		if (this.obj_NextBtn != null) {
			this.scriptNextBtn = this.obj_NextBtn.GetComponent<UIButton>();
			this.obj_NextBtn.active = false;
		}
	}
	
	/// <summary>
	/// Reset does not touch isWordByWord, so this overload keeps whatever mode the previous call
	/// set, and since hasNextBtn is cleared, no next button appears.
	/// </summary>
	public void InitContentInfo(string _content) {
		this.Reset();
		this.isBeginningChat = true;
		this.chatContent = _content;
	}
	
	public void InitContentInfo(int _isWordByWord, string _content, bool _nextBtn) {
		this.Reset();
		this.isWordByWord = _isWordByWord;
		this.isBeginningChat = true;
		this.chatContent = _content;
		this.hasNextBtn = _nextBtn;
		
		//For the visualbox
		if (this.isWordByWord == 0) {
			this.isDisplayEnding = true;
			this.DisplayChatContent();
		}
	}
	
	void Update() {
		//Word by Word
		if (this.isWordByWord != 0) {
			if (this.isBeginningChat == true) {
				// The timer is set back to 0 rather than reduced, so at most one character is
				// typed per frame. With moveSpeed 100 and chatColdTime 1 at 60 fps, each frame
				// adds about 1.67, which reaches 1 every frame, giving one character per frame.
				this.limitTime_ShowText += Time.deltaTime * this.moveSpeed;
				if (this.limitTime_ShowText >= this.chatColdTime) {
					this.limitTime_ShowText = 0.0f;
					this.DisplayChatContent();
				}
			}
		}

		if (this.hasNextBtn == true) {
			//Next Btn
			if (this.isNextBtnShow == true) {
				if (this.obj_NextBtn != null && this.obj_NextBtn.active == true) {
					// Alpha follows Mathf.Cos(Time.time * 6), which swings between -1 and 1 once
					// about every 1.05 seconds.
					this.scriptNextBtn.SetColor(new Color(1, 1, 1, Mathf.Cos(Time.time*6)));
				}
			}
		}
	}
	
	public void DisplayChatContent() {
		if (this.chatContent.Length >= 1) {
			if (charIndex < chatContent.Length) {
				// The full-text branch clears the label and rebuilds it from the start, turning
				// each backslash-n or backslash-t pair into a newline or tab. The i < Length - 1
				// test keeps the pair check from reading past the end, so a trailing lone
				// backslash is added as is.
				if (this.isDisplayEnding == true) {
					this.text_Content.Text = string.Empty;
					for (int i = 0; i < this.chatContent.Length; ++i) {
						//Add Enter
						if (i < this.chatContent.Length - 1 && this.chatContent[i] == '\\' && this.chatContent[i + 1] == 'n') {
							this.AddTextContent('\n');
							++i;
						} else if (i < this.chatContent.Length - 1 && this.chatContent[i] == '\\' && this.chatContent[i + 1] == 't') {
							this.AddTextContent('\t');
							++i;
						} else {
							this.AddTextContent(this.chatContent[i]);
						}
					}
					// Stops Update from calling in again, so the full text is built only once.
					this.isBeginningChat = false;

					SoundController.m_pIns.PlaySoundByNameSolo("Text");
				} else {
					//Add Enter
					if (charIndex < chatContent.Length - 1) {
						if (this.chatContent[charIndex] == '\\' && this.chatContent[charIndex + 1] == 'n') {
							this.AddTextContent('\n');
							charIndex += 2;
							return;
						} else if (this.chatContent[charIndex] == '\\' && this.chatContent[charIndex + 1] == 't') {
							this.AddTextContent('\t');
							charIndex += 2;
							return;
						}
					}
                    
					// The postfix increment runs before AddTextContent executes, so for the last
					// plain character charIndex already equals Length inside that call.
					this.AddTextContent(this.chatContent[charIndex++]);
					SoundController.m_pIns.PlaySoundByNameSolo("Text");
				}
			} else {
				// Typing is over once every character has been used, and empty content ends it at
				// once.
				this.isBeginningChat = false;
			}
		} else {
			this.isBeginningChat = false;
		}
	}

	private void AddTextContent(char _char) {
		this.text_Content.Text += _char;
		
		// Once the label would need more than two lines it is restarted with the new character (a
		// line break is dropped), so long text goes on in a fresh box.
		if (this.text_Content.GetDisplayLineCount() > 2) {
			this.text_Content.Text = _char == '\n' ? string.Empty : _char.ToString();	
		}

		//Extra Work
		if (this.hasNextBtn == true) {
			// The button shows as soon as any character is added in full-text mode, or with the
			// last typed character in typewriter mode.
			if (this.isDisplayEnding == true || charIndex >= this.chatContent.Length) {
				this.isNextBtnShow = true;
				this.obj_NextBtn.active = true;
			}
		}
	}
	
	//对话剧情点击任意界面触发的
	public bool IsDiaplayTextEnding() {
		if (this.isWordByWord == 0) {
			//Visual
			return true;
		}
		
		if (this.isDisplayEnding == true) {
			return true;
		}
		
		//Chat class
		if (charIndex >= this.chatContent.Length) {
			return true;
		} else {
			this.isDisplayEnding = true;
			return false;
		}
	}
	
	/// <summary>
	/// text_Content must be assigned, because it is cleared without a null check.
	/// </summary>
	public void Reset() {
		this.text_Content.Text = string.Empty;
		this.chatContent = string.Empty;

		this.charIndex = 0;
		this.limitTime_ShowText = 0;
		this.isBeginningChat = false;
		this.isDisplayEnding = false;
		this.isNextBtnShow = false;
		this.hasNextBtn = false;
		// obj_NextBtn may be unassigned, as the check in Awake allows.
		if (this.obj_NextBtn != null) {
			this.obj_NextBtn.active = false;
		}
	}
}
