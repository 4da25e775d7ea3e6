/*
 * The player's level table, read from Xml/UserLevelUp: <UserLevelUp><Level id exp/>…, one Level
 * per player level from 1 to the cap (40), exp being the experience needed to leave that level.
 * GameRunningData.Init keeps it in userLevelUPExp; ResultManager and UIMenuControl index it by level.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class UserLevelUpXmlInfo
{
	private XmlDocument xmlDoc;

	public UserLevelUpXmlInfo()
	{
		xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		TextAsset textAsset = (TextAsset)Resources.Load("Xml/UserLevelUp", typeof(TextAsset));
		xmlDoc.LoadXml(textAsset.text);
	}

	/// <summary>
	/// 等级 → 升级所需经验 (a new dictionary on every call)
	/// </summary>
	public Dictionary<int, int> GetLevelUpInfo()
	{
		Dictionary<int, int> levelUpDic = new Dictionary<int, int>();
		foreach (XmlNode node in xmlDoc.SelectSingleNode("UserLevelUp").ChildNodes)
		{
			if (node.GetType().Equals(typeof(XmlElement)) && "Level".Equals(node.Name))
			{
				XmlElement element = (XmlElement)node;
				levelUpDic.Add(int.Parse(element.GetAttribute("id")), int.Parse(element.GetAttribute("exp")));
			}
		}
		return levelUpDic;
	}
}
