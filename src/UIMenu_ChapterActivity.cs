/*
 * Shows a chapter's limited-time bonus event. Init reads the chapter's end time and reward
 * multipliers, picks which reward icon to show, and writes the remaining time as days, hours or
 * minutes. Update then drives CountDown, which lowers the stored remaining hours and redraws the
 * label through CalculateActivityTime. When the time reaches zero, or no multiplier differs from
 * 1, the event display is hidden; reaching zero also sets isActivityEnding.
 */
using UnityEngine;
using System;

public class UIMenu_ChapterActivity : MonoBehaviour
{

    public static UIMenu_ChapterActivity singleton;
	
	
	
	public GameObject obj_AP;				//挑战券背景
	public GameObject obj_AP_1;				//挑战券3D模型
	public GameObject obj_Box;				//道具背景
	public GameObject obj_Coin;				//金币背景
    public GameObject pic_BG_1;             //标题栏 减淡右栏
    public GameObject pic_BG_2;             //标题栏 减淡左栏
    public SpriteText text_Time;			//文本框 时间
    public SpriteText text_BG_1;			//文本框 计量单位（标题）
    public SpriteText text_BG_2;			//文本框 活动内容（标题）
    public GameObject obj_Parent;			//隐藏整个Activity的父级对象
	
	/// <summary>
	/// Set by CalculateActivityTime once no time remains; Init clears it first.
	/// </summary>
	public bool	isActivityEnding;			//活动结束
	
	
	
	public SpriteText text_Content;			// 大BOSS 奖励内容
	
	public GameObject obj_BG;				//隐藏背景的父级用于计算活动时间
	

	/// <summary>
	/// Seconds of frame time gathered since the last countdown step; reset to 0 at each step.
	/// </summary>
	private double tempTime = 0;				//定时器辅助变量
	/// <summary>
	/// Remaining event time in hours, the same unit CalculateActivityTime takes.
	/// </summary>
	private double beginingTime = 0;			//活动剩余时间---用于倒计时
	
	private bool isBeginningCountDown  = false;					//倒计时开始
	
	
	
	private int totalChapters = 19;				//每章节关卡数量
	
	
     public void Init(int _index)
    {
        ChapterInfo chapterInfo = new ChapterInfo();
        chapterInfo = GameRunningData.m_pIns.chapterConfig[_index];

        System.DateTime m_EndTime = Convert.ToDateTime(chapterInfo.EndTime);
        // Current server time: the server time stored in DailyTime plus the local time that has
        // passed since that value was recorded.
        DateTime _nowDateTime = DailyTime.m_pIns.m_currentDateTime + (System.DateTime.Now.Subtract(DailyTime.m_pIns.m_currentLocalDateTime));

        isActivityEnding = false;

        // CompareTo is positive when now is past the end time, so an event that has already ended
        // is hidden at once.
        if (_nowDateTime.CompareTo(m_EndTime) >= 1)
        {
            CalculateActivityTime(0);
            return;
        }
        else
        {
            TimeSpan a = m_EndTime.Subtract(_nowDateTime);
            double restTime = a.TotalHours;
            CalculateActivityTime(restTime);
            beginingTime = restTime;


            // The first multiplier that differs from 1 picks the icon, checked in the order AP,
            // coin, drop. With all three at 1 there is no bonus, so the display is hidden and no
            // countdown runs.
            if (chapterInfo.APMultiple != 1.0f)
            {
                obj_AP.renderer.enabled = true;
                obj_AP_1.renderer.enabled = true;
                obj_Coin.renderer.enabled = false;
                obj_Box.renderer.enabled = false;
                if(text_Content != null)
                    text_Content.Text = GlobalText.Chapter_ActivityReward_AP;
                isBeginningCountDown = true;
            }
            else if (chapterInfo.CoinMultiple != 1.0f)
            {
                obj_AP.renderer.enabled = false;
                obj_AP_1.renderer.enabled = false;
                obj_Coin.renderer.enabled = true;
                obj_Box.renderer.enabled = false;
                if(text_Content != null)
                    text_Content.Text = GlobalText.Chapter_ActivityReward_Coin;
                isBeginningCountDown = true;
            }
            else if (chapterInfo.DropMultiple != 1.0f)
            {
                obj_AP.renderer.enabled = false;
                obj_AP_1.renderer.enabled = false;
                obj_Coin.renderer.enabled = false;
                obj_Box.renderer.enabled = true;
                if(text_Content != null)
                    text_Content.Text = GlobalText.Chapter_ActivityReward_Box;
                isBeginningCountDown = true;
            }
            else
            {
				HideActivity();
                isBeginningCountDown = false;
            }
        }
    }
	
	/// <summary>
    /// Hides the additional activity information.
	/// </summary>
	public void CloseActivity()
	{
		if( obj_Parent != null)
		{
			obj_Parent.SetActive(false);
		}
	}

    /// <summary>
    /// time is in hours. For example, 50 gives "2" with the day unit, 5.7 gives "5" hours, and 0.25
    /// gives "15" minutes. A value of 0 or less stops the countdown and hides the event.
    /// </summary>
    private void CalculateActivityTime(double time)
    {
        if (time >= 24)
        {
            text_Time.Text = ((int)(time / 24)).ToString();
            text_BG_1.Text = GlobalText.Chapter_Activity_Day;
        }
        else if (time >= 1)
        {
            text_Time.Text = ((int)(time)).ToString();
            text_BG_1.Text = GlobalText.Chapter_Activity_Hour;
        }
        else if (time > 0)
        {
            text_Time.Text = ((int)(time * 60)).ToString();
            text_BG_1.Text = GlobalText.Chapter_Activity_Min;
        }
        else
        {
			isBeginningCountDown = false ;
			isActivityEnding = true;
			
			if( obj_Parent != null)
			{
				Debug.Log("Shi Xiao!!!");
			}
			HideActivity();
        }
    }

	/// <summary>
	/// With a parent object the whole group is deactivated; otherwise each icon, title and text
	/// renderer is switched off one by one.
	/// </summary>
	private void HideActivity()
	{
		if( obj_Parent != null)
		{
			obj_Parent.SetActive(false);
		}
		else
		{
            obj_AP.renderer.enabled = false;
            obj_AP_1.renderer.enabled = false;
            obj_Coin.renderer.enabled = false;
            obj_Box.renderer.enabled = false;
            pic_BG_1.renderer.enabled = false;
            pic_BG_2.renderer.enabled = false;
            text_BG_1.renderer.enabled = false;
            text_BG_2.renderer.enabled = false;
            text_Time.renderer.enabled = false;
		}
	}

    void Update()
    {
        if (isBeginningCountDown)
        {
            CountDown();
        }
    }

    void CountDown()
    {
        // Above one hour left, the time drops by a whole hour after 3600 s of frames. At one hour
        // or less, it drops by 1/60 hour per 60 s. For example, 1.5 h becomes 0.5 h after an hour,
        // shown as 30 minutes, and then counts down a minute at a time until CalculateActivityTime
        // sees 0 or less.
        tempTime += Time.deltaTime;
        if (beginingTime > 1)
        {
            if (tempTime >= 3600)
            {
                tempTime = 0;
                beginingTime -= 1;
                CalculateActivityTime(beginingTime);
            }
        }
        else
        {
            if (tempTime >= 60)
            {
                tempTime = 0;
                beginingTime -= (1.0f / 60);
                CalculateActivityTime(beginingTime);
            }
        }
    }
}
