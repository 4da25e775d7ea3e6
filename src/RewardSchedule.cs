/*
 * One line of a reward panel: a reward and how far the player has come towards it. RewardManager
 * fills it (COMPLETE = can be claimed, CONTINUE = curSchedule of needSchedule done, NONE = nothing
 * to show), RewardItem draws it and RewardController pays it out.
 */

public class RewardSchedule
{
	public REWARD_STATE rewardState = REWARD_STATE.NONE;
	public RewardBase reward;
	public int curSchedule;                     // 当前进度
	public int needSchedule;                    // 需要的进度
}
