/*
 * A chapter's event settings (GameRunningData.chapterConfig, keyed by chapterId), as the server's
 * chapter rows give them (AnalyseData.AnalyseChapterInfo): the event's time span, the multipliers
 * it puts on coins, experience, drops, AP cost and rare enemies, and the stage play limit. A
 * multiplier of 1 means no change; UIMenu_ChapterActivity shows the first one that differs.
 */

public class ChapterInfo
{
	public int chapterId;
	public int type;
	public int stageLimitTimes;                 // 关卡可打次数

	#region 活动时间
	public string BeginTime;                    // Convert.ToDateTime 可读
	public string EndTime;
	public string ActivityName;
	#endregion

	#region 倍率
	public float CoinMultiple;
	public float ExpMultiple;
	public float DropMultiple;
	public float APMultiple;
	public float RareShowMultiple;
	#endregion

	public ChapterInfo()
	{
		BeginTime = string.Empty;
		EndTime = string.Empty;
		ActivityName = string.Empty;
		CoinMultiple = 1.0f;
		ExpMultiple = 1.0f;
		DropMultiple = 1.0f;
		APMultiple = 1.0f;
		RareShowMultiple = 1.0f;
	}
}
