using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// 角色增长表
/// </summary>
public class CharacterGrid {

	/// <summary>
	/// 角色编号
	/// </summary>
	/// <value>The identifier.</value>
	[XmlAttribute]
	public string id {get; set;}

	/// <summary>
	/// 基础攻击加成条比例
	/// </summary>
	/// <value>The grid_ base attack.</value>
	[XmlAttribute]
	public float grid_BaseAttack {get; set;}
	
	/// <summary>
	/// 级别攻击加成条比例
	/// </summary>
	/// <value>The grid_ attack add.</value>
	[XmlAttribute]
	public float grid_AttackAdd {get; set;}
	
	/// <summary>
	/// 基础生命条比例
	/// </summary>
	/// <value>The grid_ base H.</value>
	[XmlAttribute]
	public float grid_BaseHP {get; set;}
	
	/// <summary>
	/// 级别生成条比例
	/// </summary>
	/// <value>The grid_ H the add.</value>
	[XmlAttribute]
	public float grid_HPAdd {get; set;}
	
	/// <summary>
	/// 基础防御条比例
	/// </summary>
	/// <value>The grid_ base armor.</value>
	[XmlAttribute]
	public float grid_BaseArmor {get; set;}
	
	/// <summary>
	/// 级别防御条比例
	/// </summary>
	/// <value>The grid_ armor add.</value>
	[XmlAttribute]
	public float grid_ArmorAdd {get; set;}
}
