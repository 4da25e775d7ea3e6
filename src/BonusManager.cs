/*
 * Shows a bonus number on the HUD: Init writes 0 and hides the root, and SetBonus makes the root
 * visible and writes the given value.
 */
using UnityEngine;
using EasyMotion2D;

public class BonusManager : MonoBehaviour {
    
    public GameObject Root_Bonus;
    public SpriteText BonusNumber;
	
	public void Init(){//初始化BonousManager
		Reset();
		HideBouns();
    }
	
	public void Reset()
	{
		this.BonusNumber.Text = "0";
	}
	
	public void SetBonus(int _num)//对BonusManager的参数进行具体的赋值
	{
		ShowBouns();
		BonusNumber.Text = _num+string.Empty ;
	}
	
	public void HideBouns()
	{
		Root_Bonus.SetActive(false);
	}
	
	public void ShowBouns()
	{
		Root_Bonus.SetActive(true);
	}
}
