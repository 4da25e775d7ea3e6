/*
 * The daily tasks of the stand-alone game (GameRunningData.dailyTaskAwardsXMLInfo). Xml/DailyTaskAwards
 * lists every task the game can give, several sizes of each kind (conditionKey names the counter).
 * On the first start of a day RefreshDailyTask(count) picks today's tasks, each of another kind;
 * later starts the same day get the same ones back from their saved ids with RefreshDailyTask(ids).
 * TodayTaskAwardsLst holds today's tasks for C2SManager.AcceptDailyTaskAward.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyTaskAwardsXMLInfo
{
	public List<AwardsStruct> TodayTaskAwardsLst;

	/// <summary>
	/// 全部日常任务
	/// </summary>
	private List<AwardsStruct> dailyTaskAwardsLst;

	public DailyTaskAwardsXMLInfo()
	{
		dailyTaskAwardsLst = AwardsStruct.ReadList("Xml/DailyTaskAwards");
		TodayTaskAwardsLst = new List<AwardsStruct>();
	}

	/// <summary>
	/// Picks _count tasks of different kinds at random (fewer when the list has fewer kinds), one
	/// size of each, in taskID order.
	/// </summary>
	public List<AwardsStruct> RefreshDailyTask(int _count)
	{
		List<string> kinds = new List<string>();
		Dictionary<string, List<AwardsStruct>> tasksOfKind = new Dictionary<string, List<AwardsStruct>>();
		foreach (AwardsStruct task in dailyTaskAwardsLst)
		{
			if (!tasksOfKind.ContainsKey(task.conditionKey))
			{
				kinds.Add(task.conditionKey);
				tasksOfKind.Add(task.conditionKey, new List<AwardsStruct>());
			}
			tasksOfKind[task.conditionKey].Add(task);
		}

		List<AwardsStruct> today = new List<AwardsStruct>();
		while (today.Count < _count && kinds.Count > 0)
		{
			int k = Random.Range(0, kinds.Count);
			List<AwardsStruct> tasks = tasksOfKind[kinds[k]];
			today.Add(tasks[Random.Range(0, tasks.Count)]);
			kinds.RemoveAt(k);
		}
		today.Sort((a, b) => a.taskID.CompareTo(b.taskID));

		TodayTaskAwardsLst = today;
		return today;
	}

	/// <summary>
	/// Today's tasks again from their ids (GameRunningData.EveryDayTaskIDs); unknown ids are skipped.
	/// </summary>
	public List<AwardsStruct> RefreshDailyTask(List<int> _ids)
	{
		List<AwardsStruct> today = new List<AwardsStruct>();
		if (_ids != null)
		{
			foreach (AwardsStruct task in dailyTaskAwardsLst)
			{
				if (_ids.Contains(task.taskID))
				{
					today.Add(task);
				}
			}
		}

		TodayTaskAwardsLst = today;
		return today;
	}
}
