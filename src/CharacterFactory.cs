/*
 * Singleton that builds character instances by cloning from the static pool loaded by
 * CharacterXmlInfo, restoring each one's level and ownership from a five-character identifier.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// CharacterFactory.cs
/// 角色工厂，设计为角色池
/// 设计为单例模式,从xml文件中读取角色数据库
/// </summary>
public class CharacterFactory : MonoBehaviour {

	/// <summary>
	/// 角色池
	/// </summary>
	private Dictionary<string, Character> characterPool;
	
	/// <summary>
	/// 单例模式
	/// 角色管理工厂的私有构造函数
	/// </summary>
	private CharacterFactory()
	{
		characterPool = CharacterXmlInfo.GetInstance ().GetPools ();
	}

	private static CharacterFactory instance = null;
	public static CharacterFactory GetInstance()
	{
		if(object.ReferenceEquals(instance, null))
		{
			return instance = new CharacterFactory ();
		}
		return instance;
	}
		
	/// <summary>
	/// 产生新对象
	/// 用于加载人物镜像时
	/// </summary>
	/// <returns>The each character.</returns>
	/// <param name="_id">角色编号+等级+购买状态.</param>
	public Character CreateEachCharacter(string _id)
	{
		// The identifier is two id characters, a two-digit level and a one-digit ownership flag,
		// the same form Character.GetIdentifier produces. For example, "03071" clones pool entry
		// "0301" and sets level 7 and owned 1. Any other length returns null.
		if (_id.Length == 5) {
			int t_level = int.Parse (_id.Substring (2, 2));
			int t_own = int.Parse (_id.Substring (4, 1));
			Character t_character = characterPool [_id.Substring (0, 2) + "01"].Clone ();
			t_character.Level = t_level;
			t_character.SetCharacerOwn (t_own);
			return t_character;
		}
        else
        {
            return null;
        }
	}
}
