/*
 * Reads skill definitions from the XML text asset at Resources path Skill/SkillInfo into a
 * dictionary of SkillInfo records. Each child of the Skills root gives a skill's id, name and
 * unlock rank. Each of its Upgrade/Level children adds a damage value and an anger-upgrade value,
 * keyed by that level's id.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
public class SkillInfo
{
    public int id;
    public string name;
    public Dictionary<int, int> angryDic;
    public Dictionary<int, int> damageDic;
    public Dictionary<int, float> durationDic;
    public Dictionary<int, float> rangeDic;
    public int unlock_PlayerRank;
}
public class SkillDetailInfo
{
	public int id;
	public string name;
	public int rank;
    public bool isUnlocking;
    public bool isEquipment;
    public int attack;
    public float duration;
    public float attackRange;
}
public class SkillXmlInfo : MonoBehaviour
{
    private static SkillXmlInfo singleton = null;

    public static SkillXmlInfo GetSingleton()
    {
        if (singleton == null)
        {
            singleton = new SkillXmlInfo();	
		}
        return singleton;
    }
	
    /// <summary>
    /// Parses the asset anew on every call and returns a new dictionary. int.Parse throws on any
    /// id, playerRank, level id, damage or upgradeAngryValue attribute that is not an integer.
    /// </summary>
    public Dictionary<int, SkillInfo> ReadSkillXmlInfo()
    {
		
        Dictionary<int, SkillInfo> _skilldictionary = new Dictionary<int, SkillInfo>();
		XmlDocument xmlDoc = new XmlDocument();
		// External resolution is switched off; the document is parsed straight from the asset's
		// text.
		xmlDoc.XmlResolver = null;
		TextAsset textAsset=(TextAsset)Resources.Load("Skill/SkillInfo");
		xmlDoc.LoadXml(textAsset.text);
        XmlNodeList nodelist = xmlDoc.SelectSingleNode("Skills").ChildNodes; //SkillType
        foreach (XmlNode node_Skill in nodelist)
        {
            Dictionary<int,int> angrydic = new Dictionary<int, int>();
			Dictionary<int,float> durationdic = new Dictionary<int, float>();
			Dictionary<int,float> rangedic = new Dictionary<int, float>();
			Dictionary<int,int> damagedic = new Dictionary<int, int>();
			SkillInfo _info = new SkillInfo();
			XmlElement _elementSkill = (XmlElement)node_Skill;
			//Get Attribute for skill
			_info.id = int.Parse(_elementSkill.GetAttribute("id"));
			_info.name = _elementSkill.GetAttribute("name");
			_info.unlock_PlayerRank = int.Parse(_elementSkill.GetAttribute("playerRank"));
			//Get Detail Upgrade Info from Upgrade
			XmlNodeList _levelNodelist = node_Skill.SelectNodes("Upgrade/Level"); //Level
			foreach ( XmlNode _levelNode in _levelNodelist)
			{
				XmlElement _elementLevel = (XmlElement)_levelNode;
				int levelID = int.Parse(_elementLevel.GetAttribute("id"));
				int _damage = int.Parse(_elementLevel.GetAttribute("damage"));
				int _upradeAngry = int.Parse(_elementLevel.GetAttribute("upgradeAngryValue"));
				// Dictionary.Add throws if two Level elements of one skill share an id.
				angrydic.Add(levelID,_upradeAngry);
				damagedic.Add(levelID,_damage);
			}
			_info.angryDic = angrydic;
			_info.damageDic = damagedic;
            // Keys are one less than the skill id, so id 1 is stored under key 0; two skills with
            // the same id make Add throw.
            _skilldictionary.Add(_info.id -1, _info);
        }
        return _skilldictionary;
    }

}
