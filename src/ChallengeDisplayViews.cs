/*
 * Colours the challenge button by lock state, shows or hides the cooldown timer, and opens a tip
 * panel. ChallengeColddown calls DisplayColdtime on every tick through the static instance, so
 * this Awake must have run before then.
 */
using UnityEngine;

public class ChallengeDisplayViews : MonoBehaviour {
	public static ChallengeDisplayViews instance =null;
	
	public SpriteText title_Times;
	public UIButton button_Challenge;
	public SpriteText title_BtnBG;
	
	public GameObject obj_Tips;
	public SpriteText title_Desc;
	public UIButton button_Tips;
	
	void Awake(){
		instance = this;
	}
	
	
	void Start(){
		//初始化界面
		DoesChallengeLocked ();
	}
	
	//显示时间
	public void DisplayColdtime(bool _isover,string _times){
		title_Times.gameObject.SetActive (!_isover);
		title_Times.Text = _times;
	}
	
	//渲染颜色
	private void DoesChallengeLocked(){
		button_Challenge.SetColor(new Color(1, 1, 1, 1));
		title_BtnBG.SetColor(Color.red);
		// The unlocked colours are applied first and then replaced with a grey button and white
		// label while the mode is still locked.
		if(!GameConstant.IsChallengeModeUnlock()){
			button_Challenge.SetColor(new Color(0.45f,0.45f,0.45f,1));
			title_BtnBG.SetColor(Color.white);
		}

	}
	
	//-----------------跳转至弹出层的按钮,调用代码切换方法---------------//
	public void UnlockTips(){
		obj_Tips.SetActive (true);
		title_Desc.Text = "Unlock at day 5!";
		// The tip button calls a method by this name, so the string must match a method on its
		// target, as Invoke_ChallengeNow does below.
		button_Tips.methodToInvoke = "Invoke_Close";
	}
	public void ChallengeNowTips(){
		obj_Tips.SetActive (true);
		title_Desc.Text = "Spend 1 gem challenging Now!";
		button_Tips.methodToInvoke = "Invoke_ChallengeNow";
	}	
	
	//不执行操作，直接关闭提示界面
	public void CloseTipPanel(){
		obj_Tips.SetActive (false);
	}
}
