/*
 * The boss sets of the survival mode, from Resources/Stage/BossConfig:
 *
 *   <BossConfig><Bosses id="n"><Boss …/>…</Bosses>…</BossConfig>
 *
 * with Boss elements as in the stage files (XMLInfo.ReadBoss). SurviveStageConfig.GetBossAppearProb
 * picks a set id (1-15, stronger as the boss waves go on) and EnemyManager creates the bosses of
 * wave 0. Every read gives new objects, since the battle changes them.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

public class BossConfigReader
{
	private static BossConfigReader instance;
	private XmlElement root;

	private BossConfigReader()
	{
		TextAsset textAsset = Resources.Load("Stage/BossConfig", typeof(TextAsset)) as TextAsset;
		if (textAsset == null || string.IsNullOrEmpty(textAsset.text))
		{
			Debug.LogError("BossConfigReader: Stage/BossConfig could not be read");
			return;
		}
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(textAsset.text);
		root = doc.DocumentElement;
	}

	public static BossConfigReader Instance()
	{
		if (instance == null)
		{
			instance = new BossConfigReader();
		}
		return instance;
	}

	/// <summary>
	/// The bosses of set _stage; an unknown set gives an empty list.
	/// </summary>
	public List<BossInfomation> ReadBossListByStage(int _stage)
	{
		List<BossInfomation> list = new List<BossInfomation>();
		if (root == null)
		{
			return list;
		}
		foreach (XmlNode node in root.ChildNodes)
		{
			XmlElement bosses = node as XmlElement;
			if (bosses == null || bosses.Name != "Bosses" || int.Parse(bosses.GetAttribute("id"), CultureInfo.InvariantCulture) != _stage)
			{
				continue;
			}
			foreach (XmlNode child in bosses.ChildNodes)
			{
				XmlElement boss = child as XmlElement;
				if (boss != null && boss.Name == "Boss")
				{
					list.Add(XMLInfo.ReadBoss(boss));
				}
			}
		}
		return list;
	}
}
