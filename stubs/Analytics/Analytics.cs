/*
 * Stand-in for the analytics wrappers (Analytics, CollectInfoManager): events are recorded in a
 * list and logged, nothing more.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnalyticsEvent
{
	public string name;
	public Dictionary<string, string> parameters;

	internal static AnalyticsEvent Record(List<AnalyticsEvent> list, string source, string name, Dictionary<string, string> parameters)
	{
		AnalyticsEvent e = new AnalyticsEvent();
		e.name = name;
		e.parameters = parameters == null ? new Dictionary<string, string>() : new Dictionary<string, string>(parameters);
		list.Add(e);
		List<string> pairs = new List<string>();
		foreach (KeyValuePair<string, string> p in e.parameters)
			pairs.Add(p.Key + "=" + p.Value);
		Debug.Log(source + " event " + name + " {" + string.Join(", ", pairs) + "}");
		return e;
	}
}

public static class Analytics
{
	public static readonly List<AnalyticsEvent> Events = new List<AnalyticsEvent>();

	public static void onEvent(string eventName, Dictionary<string, string> parameters)
	{
		AnalyticsEvent.Record(Events, "Analytics", eventName, parameters);
	}
}

public class CollectInfoManager
{
	public static readonly CollectInfoManager instance = new CollectInfoManager();
	public static readonly List<AnalyticsEvent> Events = new List<AnalyticsEvent>();

	/// <summary>Off: events are not recorded.</summary>
	public bool enableUMeng = true;

	public static void onEvent(string eventName, Dictionary<string, string> parameters)
	{
		if (instance.enableUMeng)
			AnalyticsEvent.Record(Events, "CollectInfoManager", eventName, parameters);
	}

	public static void LevelReborn()
	{
		onEvent("LevelReborn", null);
	}

	public static void LevelFailed()
	{
		onEvent("LevelFailed", null);
	}
}
