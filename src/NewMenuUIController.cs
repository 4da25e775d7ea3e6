/*
 * The main screen of the NewMenu scene: the badges on its slot-machine and shop buttons (free spins
 * left, things the player can afford), the advert pictures on the three slot machines and the golden
 * AK advert panel (UISlot hides and shows them around a spin), the way to the shop when a spin
 * can't be paid, and the music volume the player chose (isMusic, 0.5 on or 0 off), which UISlot
 * restores after a spin has muted the music.
 */
using UnityEngine;

public class NewMenuUIController : MonoBehaviour
{
	public static NewMenuUIController m_pIns;

	#region 拉霸
	public GameObject SlotAdPic1;
	public GameObject SlotAdPic2;
	public GameObject SlotAdPic3;
	public GameObject AK_AdPanel;				// 黄金AK广告

	public GameObject slotTips;					// 拉霸按钮上的免费次数
	public SpriteText slotNum;
	#endregion

	#region 商店
	public GameObject shopTips;					// 商店按钮上的提示数
	public SpriteText shopNum;
	#endregion

	/// <summary>
	/// 玩家设置的音乐音量 (GameConstant_StandAlone.GetVolume's choice)
	/// </summary>
	[HideInInspector]
	public float isMusic;

	void Awake()
	{
		m_pIns = this;
	}

	void Start()
	{
		isMusic = ProfileManager.GetSingleton().GetInt("MusicVolum", 1) == 1 ? GameConstant_StandAlone.Music_DefaultVolume : 0.0f;
		RefreshSlotNum();
	}

	/// <summary>
	/// Counts the slot machines with their free spin left ("isSlotNFree" 0).
	/// </summary>
	public void RefreshSlotNum()
	{
		int freeSlots = 0;
		for (int i = 1; i <= 3; i++)
		{
			if (ProfileManager.GetSingleton().GetInt("isSlot" + i + "Free") == 0)
			{
				freeSlots++;
			}
		}
		ShowTip(slotTips, slotNum, freeSlots);
	}

	/// <summary>
	/// Shows SomeTipsManager's total of affordable weapons, characters, gems and skills.
	/// </summary>
	public void RefreshShopTipNum()
	{
		ShowTip(shopTips, shopNum, SomeTipsManager.m_pIns.allSumTips);
	}

	/// <summary>
	/// Opens the slot machines (State_ViewPanel's panel_Plot) with their free-spin marks.
	/// </summary>
	public void Invoke_Slot()
	{
		State_ViewPanel.instance.GoToPlot();
		UISlot.m_pIns.StartSlot();
	}

	/// <summary>
	/// Opens the shop on its gem and gold page.
	/// </summary>
	public void Invoke_Shop()
	{
		State_ViewPanel.instance.GoToShop();
		if (PanelUIController.m_pIns != null)
		{
			PanelUIController.m_pIns.Invoke_OpenGemAndGoldShopPanel();
		}
	}

	private void ShowTip(GameObject _tip, SpriteText _num, int _count)
	{
		_tip.SetActive(_count > 0);
		_num.Text = _count.ToString();
	}
}
