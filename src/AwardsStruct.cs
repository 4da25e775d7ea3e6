/*
 * One task of the stand-alone award lists: the achievements (SystemAwardsXMLInfo) and the daily
 * tasks (DailyTaskAwardsXMLInfo). conditionKey names what is counted (STAGE_PROGRESS, FIGHT_TIME,
 * OWN_WEAPONS, UPGRADE_WEAPON, KILL_BOSS, KILL_ZOMBIES for achievements; the daily counter for
 * daily tasks), conditionValue how much of it is needed, and awardContent the reward as
 * "key:count;…" (keys as RewardBase.rewardMap; six-character keys are weapons or energy cards).
 * ReadList reads a list file: <Awards><Award taskID conditionKey conditionValue awardContent/>…
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class AwardsStruct
{
	public int taskID;
	public string conditionKey;
	public float conditionValue;
	public string awardContent;

	public AwardsStruct()
	{
		conditionKey = string.Empty;
		awardContent = string.Empty;
	}

	/// <summary>
	/// Reads the Award elements of a list file in document order.
	/// </summary>
	public static List<AwardsStruct> ReadList(string _path)
	{
		List<AwardsStruct> list = new List<AwardsStruct>();
		TextAsset textAsset = (TextAsset)Resources.Load(_path, typeof(TextAsset));
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(textAsset.text);
		foreach (XmlNode node in xmlDoc.SelectSingleNode("Awards").ChildNodes)
		{
			if (node.GetType().Equals(typeof(XmlElement)) && "Award".Equals(node.Name))
			{
				XmlElement element = (XmlElement)node;
				AwardsStruct award = new AwardsStruct();
				award.taskID = int.Parse(element.GetAttribute("taskID"));
				award.conditionKey = element.GetAttribute("conditionKey");
				award.conditionValue = float.Parse(element.GetAttribute("conditionValue"), System.Globalization.CultureInfo.InvariantCulture);
				award.awardContent = element.GetAttribute("awardContent");
				list.Add(award);
			}
		}
		return list;
	}
}
