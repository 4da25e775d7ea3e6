/*
 * Runs the battle tutorial overlays. Each show method turns on Mask plus an arrow or finger, moves
 * the highlighted panel 120 units along -z, and sets a flag that Update uses to bob the pointer;
 * the matching end method reverses all of it. The moves are relative, so show and end calls must
 * come in pairs, and two shows in a row leave the panel 240 units out. Awake stores the newest
 * object in the static instance.
 */
using UnityEngine;

public class UIBattle_Tutorial : MonoBehaviour {
    
    public static UIBattle_Tutorial instance;
	public GameObject skillFinger;
	public GameObject Mask;
	public GameObject SkillIcon;
	public GameObject Changebtn_Red;
	public GameObject arrow;
	public GameObject HpPanel;
	public GameObject arrow_Hp;
	public GameObject GoldPanel;
	public GameObject arrow_Gold;

	// Use this for initialization
	void Awake () {
		instance = this;
		skillFinger.SetActive(false);
		Mask.SetActive(false);
		showFinger = false;
		showArrow = false;
		arrow.SetActive(false);
		arrow_Hp.SetActive(false);
		arrow_Gold.SetActive(false);
	}
	/// <summary>
	/// 教学血槽显示
	/// </summary>
	public void Tutorial_ShowHpPanel ()
	{
		HpPanel.transform.Translate(0,0,-120);
		showHpArrow = true;
		Mask.SetActive (true);
		arrow_Hp.SetActive(true);
	}
	public void Tutorial_ShowHpPanelEnd ()
	{
		HpPanel.transform.Translate(0,0,120);
		showHpArrow = false;
		Mask.SetActive (false);
		arrow_Hp.SetActive(false);
	}
	/// <summary>
	/// 教学金币提示
	/// </summary>
	public void Tutorial_ShowGoldArrow ()
	{
		GoldPanel.transform.Translate(0,0,-120);
		showGoldArrow = true;
		Mask.SetActive (true);
		arrow_Gold.SetActive(true);
	}
	public void Tutorial_ShowGoldArrowEnd ()
	{
		GoldPanel.transform.Translate(0,0,120);
		showGoldArrow = false;
		Mask.SetActive (false);
		arrow_Gold.SetActive(false);
	}
	/// <summary>
	/// 教学大招
	/// </summary>
	public void Tutorial_SkillFinger ()
	{
		Mask.SetActive (true);
		skillFinger.SetActive (true);
		showFinger = true;
	}
	/// <summary>
	/// 教学小小大招
	/// </summary>
	public void Tutorial_NBombFinger ()
	{
		Mask.SetActive (true);
		skillFinger.SetActive (true);
		// This extra -70 shift is never undone, and SkillFingerPress does not move the finger
		// back, so later finger steps start from the shifted position.
		skillFinger.transform.Translate(-70,0,0);
		showFinger = true;
	}
	
	public void SkillFingerPress ()
	{
		Mask.SetActive (false);
		skillFinger.SetActive (false);
		showFinger = false;
	}
	/// <summary>
	/// 教学切换武器1
	/// </summary>
	public void ChangeWeapon ()
	{
		isChangeWeapon = true;
		Mask.SetActive (true);
		showArrow = true;
		Changebtn_Red.transform.Translate(0,0,-120);
		arrow.SetActive (true);
	}
	/// <summary>
	/// 切武器教学到武器2结束
	/// </summary>
	public void ChangeWeaponEnd ()
	{
		// Does nothing unless ChangeWeapon ran first; it also resets Time.timeScale to 1, though
		// nothing in this class lowers it.
		if(!isChangeWeapon) return;
		Time.timeScale = 1;
		isChangeWeapon = false;
		Mask.SetActive (false);
		showArrow = false;
		Changebtn_Red.transform.Translate(0,0,120);
		arrow.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		// The bobbing counts frames, not time: 20 frames up by 0.5, then 20 frames down, then one
		// frame to reset, so the speed depends on frame rate.
		if(showFinger)
		{
			if(count < 20)
			{
				skillFinger.transform.Translate(0,0.5f,0);
				count++;
			}
			else if(count >= 20 && count < 40)
			{
				skillFinger.transform.Translate(0,-0.5f,0);
				count ++;
			}
			else
			{
				count = 0;
			}
		}
		// count2 is shared by the three arrows, so with two flags set it advances twice per frame,
		// and they move in the same phase at double speed.
		if(showArrow)
		{
			if(count2 < 20)
			{
				arrow.transform.Translate(0,1f,0);
				count2 ++;
			}
			else if(count2 >= 20 && count2 < 40)
			{
				arrow.transform.Translate(0,-1f,0);
				count2 ++;
			}
			else
			{
				count2 = 0;
			}
		}
		if(showHpArrow)
		{
			if(count2 < 20)
			{
				arrow_Hp.transform.Translate(0,1f,0);
				count2 ++;
			}
			else if(count2 >= 20 && count2 < 40)
			{
				arrow_Hp.transform.Translate(0,-1f,0);
				count2 ++;
			}
			else
			{
				count2 = 0;
			}
		}
		if(showGoldArrow)
		{
			if(count2 < 20)
			{
				arrow_Gold.transform.Translate(0,1f,0);
				count2 ++;
			}
			else if(count2 >= 20 && count2 < 40)
			{
				arrow_Gold.transform.Translate(0,-1f,0);
				count2 ++;
			}
			else
			{
				count2 = 0;
			}
		}
	}

    private bool showFinger;
	private bool showArrow;
	private bool showHpArrow;
	private bool showGoldArrow;
	private bool isChangeWeapon;
	private int count;
	private int count2;
}
