/*
 * The event side of the stage map (UIMenu_Stage's event map). Event chapters hold three stages
 * each, numbered chapter * 10 + 1..3 (chapter 200 has stages 2001-2003, so
 * GameConstant.GetChapterByStage gives the chapter back):
 *   - a daily chapter for each weekday but Friday (Monday 100, Tuesday 110, ... Sunday 160), whose
 *     event the Activity_Daily_* texts name;
 *   - chapter 200, base defence, whose stages can each be won stageLimitTimes a day
 *     (GameRunningData.limitStageInfo counts the wins, ResultManager adds them);
 *   - chapter 300, the weapon hunt.
 * DisplayActivityOfCurDay shows the chapter entries of today, InitOneActivitySubstage the stages
 * of the chosen chapter, SetDailyNotice today's event on the notice board.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Stage_ActivityEvent : MonoBehaviour
{
	public static Stage_ActivityEvent singleton;

	/// <summary>
	/// 据点防卫
	/// </summary>
	public const int DefenceChapter = 200;
	/// <summary>
	/// 撃退大作戦
	/// </summary>
	public const int WeaponChapter = 300;
	/// <summary>
	/// 没有章节设置时，限次关卡每天可打的次数
	/// </summary>
	public const int DefaultLimitTimes = 3;
	public const int SubStageCounts = 3;

	#region 活动章节地图
	public GameObject obj_EventMap;
	public UIButton btn_DailyChapter;
	public UIButton btn_DefenceChapter;
	public UIButton btn_WeaponChapter;
	public SpriteText text_DailyDay;
	public SpriteText text_DailyContent;
	#endregion

	#region 活动关卡
	/// <summary>
	/// 关卡地图的背景：0 每日活动, 1 据点防卫, 2 撃退大作戦
	/// </summary>
	public List<GameObject> map_Backgrounds;
	public SpriteText text_ChapterName;
	public List<UIButton> btn_SubStages;
	public List<SpriteText> text_SubStageAP;
	public List<SpriteText> text_LeftTimes;
	#endregion

	/// <summary>
	/// 主地图公告栏上的每日活动
	/// </summary>
	public SpriteText text_Notice;

	private int curChapter;

	void Awake()
	{
		singleton = this;
	}

	/// <summary>
	/// The daily chapter of a day, or -1 (Friday has none).
	/// </summary>
	public static int GetDailyChapter(DayOfWeek _day)
	{
		switch (_day)
		{
		case DayOfWeek.Monday: return 100;
		case DayOfWeek.Tuesday: return 110;
		case DayOfWeek.Wednesday: return 120;
		case DayOfWeek.Thursday: return 130;
		case DayOfWeek.Saturday: return 150;
		case DayOfWeek.Sunday: return 160;
		}
		return -1;
	}

	private static string GetDayName(DayOfWeek _day)
	{
		switch (_day)
		{
		case DayOfWeek.Monday: return GlobalText.Activity_Daily_Monday;
		case DayOfWeek.Tuesday: return GlobalText.Activity_Daily_Tuesday;
		case DayOfWeek.Wednesday: return GlobalText.Activity_Daily_Wednesday;
		case DayOfWeek.Thursday: return GlobalText.Activity_Daily_Thursday;
		case DayOfWeek.Friday: return GlobalText.Activity_Daily_Friday;
		case DayOfWeek.Saturday: return GlobalText.Activity_Daily_Saturday;
		}
		return GlobalText.Activity_Daily_Sunday;
	}

	/// <summary>
	/// 当天的活动内容；周五没有每日活动，显示撃退大作戦
	/// </summary>
	private static string GetDailyContent(DayOfWeek _day)
	{
		switch (_day)
		{
		case DayOfWeek.Monday: return GlobalText.Activity_Daily_MonDay;
		case DayOfWeek.Tuesday: return GlobalText.Activity_Daily_TueDay;
		case DayOfWeek.Wednesday: return GlobalText.Activity_Daily_WenDay;
		case DayOfWeek.Thursday: return GlobalText.Activity_Daily_ThuDay;
		case DayOfWeek.Saturday: return GlobalText.Activity_Daily_SatDay;
		case DayOfWeek.Sunday: return GlobalText.Activity_Daily_SunDay;
		}
		return GlobalText.Activity_ThirdChapter_Content;
	}

	public void SetDailyNotice()
	{
		DayOfWeek today = DateTime.Now.DayOfWeek;
		if (text_Notice != null)
		{
			text_Notice.Text = GetDayName(today) + " " + GetDailyContent(today);
		}
	}

	public void HideEventMap()
	{
		obj_EventMap.SetActive(false);
	}

	public void DisplayActivityOfCurDay()
	{
		DayOfWeek today = DateTime.Now.DayOfWeek;
		int daily = GetDailyChapter(today);

		obj_EventMap.SetActive(true);
		btn_DailyChapter.gameObject.SetActive(daily > 0);
		if (daily > 0)
		{
			SetEntry(btn_DailyChapter, "Invoke_StageEvent(" + daily + ")");
		}
		SetEntry(btn_DefenceChapter, "Invoke_StageEvent(" + DefenceChapter + ")");
		SetEntry(btn_WeaponChapter, "Invoke_StageEvent(" + WeaponChapter + ")");
		text_DailyDay.Text = GetDayName(today);
		text_DailyContent.Text = GetDailyContent(today);
	}

	public void InitOneActivitySubstage(int _chapter)
	{
		curChapter = _chapter;
		text_ChapterName.Text = GetChapterName(_chapter);
		for (int i = 0; i < btn_SubStages.Count; i++)
		{
			int stage = _chapter * 10 + i + 1;
			bool exist = i < SubStageCounts && GameRunningData.m_pIns.stage_LocalInfoDic.ContainsKey(stage);
			btn_SubStages[i].gameObject.SetActive(exist);
			if (!exist)
			{
				continue;
			}
			SetEntry(btn_SubStages[i], "Invoke_StageSubEvent(" + stage + ")");
			if (i < text_SubStageAP.Count)
			{
				text_SubStageAP[i].Text = MenuStageManager.instance.RealGetStageAP(_chapter, stage).ToString();
			}
			if (i < text_LeftTimes.Count)
			{
				text_LeftTimes[i].Text = IsLimitedChapter(_chapter) ? GetLeftTimes(_chapter, stage).ToString() : string.Empty;
			}
		}
	}

	public void SetEventMap()
	{
		int index = curChapter == DefenceChapter ? 1 : (curChapter == WeaponChapter ? 2 : 0);
		for (int i = 0; i < map_Backgrounds.Count; i++)
		{
			map_Backgrounds[i].SetActive(i == index);
		}
	}

	/// <summary>
	/// True when the stage's wins for today are used up; the player is told so.
	/// </summary>
	public bool EventStage_LimitPlayerTime(int _chapter, int _stage)
	{
		if (!IsLimitedChapter(_chapter) || GetLeftTimes(_chapter, _stage) > 0)
		{
			return false;
		}
		SoundController.m_pIns.PlaySoundByName("Locked");
		DialogManager.instance.Init(GlobalText.Reward_TipHead, GlobalText.Activity_SecondChapter_NotEnough);
		return true;
	}

	/// <summary>
	/// 200-299 的章节每关每天限打(与 ResultManager 计数的范围相同)
	/// </summary>
	private static bool IsLimitedChapter(int _chapter)
	{
		return _chapter >= 200 && _chapter < 300;
	}

	private static int GetLeftTimes(int _chapter, int _stage)
	{
		int limit = DefaultLimitTimes;
		ChapterInfo chapterInfo;
		if (GameRunningData.m_pIns.chapterConfig.TryGetValue(_chapter, out chapterInfo) && chapterInfo.stageLimitTimes > 0)
		{
			limit = chapterInfo.stageLimitTimes;
		}
		int played;
		GameRunningData.m_pIns.limitStageInfo.TryGetValue(_stage, out played);
		return limit > played ? limit - played : 0;
	}

	private static string GetChapterName(int _chapter)
	{
		if (_chapter == DefenceChapter)
		{
			return GlobalText.Activity_SecondChapter_Name;
		}
		if (_chapter == WeaponChapter)
		{
			return GlobalText.Activity_ThirdChapter_Name;
		}
		for (int day = 0; day < 7; day++)
		{
			if (GetDailyChapter((DayOfWeek)day) == _chapter)
			{
				return GetDayName((DayOfWeek)day);
			}
		}
		return GlobalText.User_Activity;
	}

	private static void SetEntry(UIButton _button, string _method)
	{
		_button.scriptWithMethodToInvoke = UIMenu_Stage.singleton;
		_button.methodWithParam = _method;
	}
}
