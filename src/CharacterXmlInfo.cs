/*
 * Static character database, read once from two Resources text assets. CharacterShop/CharacterInfo
 * becomes Character objects keyed by id, and CharacterShop/CharacterGrid becomes growth rows keyed
 * by id. Both dictionaries are static and are filled by the constructor the first time GetInstance
 * runs. CharacterFactory clones from the pool, and CharacterShop_View reads the grids.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;

/// <summary>
/// 角色静态数据库
/// </summary>
public class CharacterXmlInfo : MonoBehaviour {

	/// <summary>
	/// xml数据池
	/// </summary>
	/// <value>The pools.</value>
	private static Dictionary<string, Character> characterPool;

	/// <summary>
	/// 成长列表
	/// </summary>
	/// <value>The grids.</value>
	private static Dictionary<string, CharacterGrid> grids;

	/// <summary>
	/// 单例模式
	/// 设置构造方法为private
	/// </summary>
	private CharacterXmlInfo()
	{
		// ReadXml_Grid adds into this dictionary without creating it, so it must exist before that
		// call or Add would throw NullReferenceException.
		grids = new Dictionary<string, CharacterGrid> ();//必须先于xml加载
		ReadXml_Character ();
		ReadXml_Grid ();
	}

	private static CharacterXmlInfo instance = null;
	public static CharacterXmlInfo GetInstance()
	{
		if(object.ReferenceEquals(instance, null))
		{
			return instance = new CharacterXmlInfo ();
		}
		return instance;
	}

	/// <summary>
	/// 读取角色数据表
	/// </summary>
	private void ReadXml_Character()
	{
		characterPool = new Dictionary<string, Character>();

		Dictionary<string, COSTTYPE> flags = new Dictionary<string, COSTTYPE> ();
		flags.Add ("gem", COSTTYPE.GEMS);
		flags.Add ("rmb", COSTTYPE.RMB);
		flags.Add ("coin", COSTTYPE.COINS);

		TextAsset textAsset = Resources.Load("CharacterShop/CharacterInfo") as TextAsset;
		XmlDocument doc = new XmlDocument();
		// With no resolver set, LoadXml does not fetch external DTDs or entities that the XML
		// refers to.
		doc.XmlResolver = null;
		doc.LoadXml(textAsset.text);
		// Every child of the Characters root becomes one Character. A missing or non-numeric value
		// in a numeric attribute makes int.Parse throw and stops the load.
		XmlNodeList nodeList = doc.SelectSingleNode("Characters").ChildNodes;
		
		foreach (XmlNode node in nodeList) {
			XmlElement  xe = node as XmlElement;
			Character character = new Character ();
			character.id 			=	xe.GetAttribute("id");
			character.name 			= 	xe.GetAttribute("name");
			character.descName 		= 	xe.GetAttribute("descName");
			character.desc 			= 	xe.GetAttribute("desc");
            character.desc_value    =   xe.GetAttribute("desc_value");
			character.nature		=	xe.GetAttribute("info");
			character.MaxLevel 		= int.Parse (xe.GetAttribute("maxLevel"));
			int t_baseAttack 		= 	int.Parse (xe.GetAttribute("baseAttack"));
			int t_baseHP 			= 	int.Parse (xe.GetAttribute("baseHP"));
			int t_baseArmor 		= 	int.Parse (xe.GetAttribute("baseArmor"));
			character.Init_BaseAbility (t_baseAttack, t_baseHP, t_baseArmor);
			int t_attackAdd 		= 	int.Parse (xe.GetAttribute("attackAdd"));
			int t_hpAdd 			= 	int.Parse (xe.GetAttribute("hpAdd"));
			int t_armorAdd 			= 	int.Parse (xe.GetAttribute("armorAdd"));
			character.Init_AbilityAddtion (t_attackAdd, t_hpAdd, t_armorAdd);

            //解锁
            character.UnlockStage   =  int.Parse(xe.GetAttribute("unlockStage"));
            // Cost attributes take the form type:amount; for example, "gem:50" gives type "gem"
            // and amount 50. A value with no colon throws IndexOutOfRangeException at index [1].
            string unlockCoset_Type =  xe.GetAttribute("unlockCost").Split(':')[0];
            int unlockCost_Money     = int.Parse(xe.GetAttribute("unlockCost").Split(':')[1]);

            //购买
			int t_purchasePrice 	= 	int.Parse (xe.GetAttribute("purchase").Split(':')[1]);
			string t_purchaseType 	= 	xe.GetAttribute("purchase").Split (':') [0];

			//升级
			int t_upgradePrice 		= 	int.Parse (xe.GetAttribute("upgrade").Split(':')[1]);
			string t_upgradeType 	= 	xe.GetAttribute("upgrade").Split (':') [0];

			//转换符
			foreach (KeyValuePair<string, COSTTYPE> item in flags) {
                if (item.Key.StartsWith(unlockCoset_Type))
                {
                    character.unlockType = item.Value;
                }
				if (item.Key.StartsWith(t_purchaseType)) {
					character.purchaseType = item.Value;
				}
				if (item.Key.StartsWith(t_upgradeType)) {
					character.upgradeType = item.Value;
				}
			}
			// Every entry starts with purchase flag 0; ownership is applied later, for example
			// through SetCharacerOwn in CharacterFactory.
			character.Init_Other (0, t_purchasePrice, t_upgradePrice);
			// A repeated id makes Add throw ArgumentException.
			characterPool.Add (character.id, character);
		}
	}

	/// <summary>
	/// 读取角色增长表(整体序列化和反序列化)
	/// </summary>
	private void ReadXml_Grid()
	{
		List<CharacterGrid> gridList = new List<CharacterGrid>();
		// XmlSerializer on List<CharacterGrid> expects the default ArrayOfCharacterGrid root, with
		// CharacterGrid children whose values are stored as attributes.
		XmlSerializer _xmlSer_File = new XmlSerializer(typeof(List<CharacterGrid>));
		TextAsset textAsset = Resources.Load("CharacterShop/CharacterGrid") as TextAsset;
		byte[] byteArray = Encoding.UTF8.GetBytes(textAsset.text);
		using (MemoryStream ms = new MemoryStream(byteArray))
		{
			gridList = (List<CharacterGrid>)_xmlSer_File.Deserialize(ms);
			ms.Close();	
		}
		foreach (CharacterGrid item in gridList) {
			grids.Add (item.id, item);
		}
	}

	/// <summary>
	/// Gets the pools.
	/// </summary>
	/// <returns>The pools.</returns>
	public Dictionary<string, Character> GetPools()
	{
		// Returns the shared static dictionary itself, so any change a caller makes is seen by
		// every other user.
		return characterPool;
	}

	/// <summary>
	/// Gets the grids.
	/// </summary>
	/// <returns>The grids.</returns>
	public Dictionary<string, CharacterGrid> GetGrids()
	{
		return grids;
	}
}
