/*
 * Counts combo hits, shows the combo counter and pays gold at combo milestones. ComboAdd extends
 * the streak and sets how long the next hit may take. Update ends the streak when that time
 * passes, hides the finished display 1.5 s later and hides the bonus after BounsShowTime.
 * Milestones, time limits and bonuses come from the parallel comboPoint, comboTime and comboBonus
 * arrays in CombatData, and counts are stored through DataEncry.
 */
using UnityEngine;

public class ComboManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so that other scripts can reach the single instance.
	/// </summary>
	public static ComboManager m_Ins;
	
	public SpriteText ComboNumber;
	
	public SpriteText BounsNumber;
	
	public GameObject Pic_BackGround;
	
	public GameObject Pic_Combo;
	
	public GameObject Pic_Gold;
	
	private int Combo;
	
	private int Bouns;
	
	private float timer;
	
	private float finishTimer;
	
	private bool isComboFinish;
	
	public GameObject UIRoot_Combo;
	
	private int m_totalBonusCOins;
	
	private float nextTime;
	
	private float BounsShowCounter;
	
	public float BounsShowTime;
	
	/// <summary>
	/// The combo count; Combo holds only its encoded form.
	/// </summary>
	private int nCombo
	{
		get
		{
			return DataEncry.IntDecry(this.Combo);
		}
		set
		{
			this.Combo = DataEncry.IntEncry(value);
		}
	}
	
	private int nBouns
	{
		get
		{
			return DataEncry.IntDecry(this.Bouns);
		}
		set
		{
			this.Bouns = DataEncry.IntEncry(value);
		}
	}
	
	public int totalBonusCOins
	{
		get
		{
			return DataEncry.IntDecry(this.m_totalBonusCOins);
		}
		set
		{
			this.m_totalBonusCOins = DataEncry.IntEncry(value);
		}
	}
	
	private void Awake()
	{
		ComboManager.m_Ins = this;
	}
	
	private void Start()
	{
		this.Init();
	}
	
	private void Init()
	{
		this.nCombo = 0;
		this.nBouns = 0;
		this.totalBonusCOins = 0;
		this.ComboNumber.Text = string.Empty;
		this.BounsNumber.Text = string.Empty;
		this.Pic_BackGround.SetActive(false);
		this.Pic_Gold.SetActive(false);
		this.Pic_Combo.SetActive(false);
		this.timer = Time.time;
		this.isComboFinish = false;
		// Time allowed before the streak runs out, until the first milestone changes it.
		this.nextTime = CombatData.m_pIns.comboTime[0];
	}
	
	private void Update()
	{
		if (GameRunningData.m_pIns.isGameOver)
		{
			return;
		}
		if (this.isComboFinish && Time.time > this.finishTimer + 1.5f)
		{
			this.HideCombo();
		}
		// A streak ends when no ComboAdd arrives within nextTime seconds of the last one.
		if (!this.isComboFinish && Time.time > this.timer + this.nextTime)
		{
			this.ComboFinish();
		}
		if (this.Pic_Gold.activeSelf || this.BounsNumber.Text != string.Empty)
		{
			if (Time.time > this.BounsShowCounter + this.BounsShowTime)
			{
				this.HideBouns();
			}
		}
	}
	
	private void ShowCombo()
	{
		this.ComboNumber.Text = this.nCombo + string.Empty;
		this.Pic_BackGround.SetActive(true);
		this.Pic_Combo.SetActive(true);
		this.UIRoot_Combo.animation.Play();
	}
	
	private void HideCombo()
	{
		this.ComboNumber.Text = string.Empty;
		this.BounsNumber.Text = string.Empty;
		this.Pic_BackGround.SetActive(false);
		this.Pic_Combo.SetActive(false);
		this.Pic_Gold.SetActive(false);
		this.isComboFinish = false;
	}
	
	public void ComboFinish()
	{
		// Streaks shorter than the first combo point end quietly and the count is reset.
		if (this.nCombo < CombatData.m_pIns.comboPoint[0])
		{
			this.nCombo = 0;
			return;
		}
		this.finishTimer = Time.time;
		this.isComboFinish = true;
		this.ShowCombo();
		this.nCombo = 0;
		SoundController.m_pIns.PlaySoundByName("SpendGold");
	}
	
	public void ComboAdd()
	{
		this.nCombo++;
		this.timer = Time.time;
		if (this.nCombo >= CombatData.m_pIns.comboPoint[0])
		{
			this.ShowCombo();
			// Finds the first milestone at or above the count. An exact hit pays a bonus, and that
			// milestone's time limit applies. For example, with points {5,10,20} a count of 7 uses
			// comboTime[1], and a count of 10 also pays comboBonus[1].
			for (int i = 0; i < CombatData.m_pIns.comboPoint.Length; i++)
			{
				if (CombatData.m_pIns.comboPoint[i] == this.nCombo)
				{
					this.BounsCoins();
				}
				if (CombatData.m_pIns.comboPoint[i] >= this.nCombo)
				{
					this.nextTime = CombatData.m_pIns.comboTime[i];
					break;
				}
			}
		}
	}
	
	private void HideBouns()
	{
		this.Pic_Gold.SetActive(false);
		this.BounsNumber.Text = string.Empty;
	}
	
	private void BounsCoins()
	{
		for (int i = 0; i < CombatData.m_pIns.comboPoint.Length; i++)
		{
			// Called only on an exact milestone, so this finds that milestone's bonus, which is
			// added to the run total and to the user's gold.
			if (CombatData.m_pIns.comboPoint[i] >= this.nCombo)
			{
				this.nBouns = CombatData.m_pIns.comboBonus[i];
				this.BounsNumber.Text = this.nBouns + string.Empty;
				this.totalBonusCOins += this.nBouns;
				GameRunningData.m_pIns.userInfo.gold += this.nBouns;
				BattleUIControler.m_pIns.RefreshUIData();
				// Restarts the bonus display timer that Update checks.
				this.BounsShowCounter = Time.time;
				this.Pic_Gold.SetActive(true);
				break;
			}
		}
	}
}
