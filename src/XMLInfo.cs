/*
 * Reads the stage data of one chapter from Resources/Stage/Chapter<n> (n as GameConstant.GetChapterByStage
 * counts chapters: 0 the tutorial stage, 1-3 three stages each, 4-19 six each, event chapters
 * 100, 110, ... for stage ids of 1000 and up). One file per chapter:
 *
 *   <Chapter id="n">
 *     <Stage id fatigue monsterLevel enemyColor coin experience HpMultiple SpeedMultiple LastWaveHp
 *            LastWaveSpeed rareEnemyShowPro goldenBoxPro RareDropRarity DropItemId>
 *       <Mode killNum TimeLimit DefenceTime/>
 *       <EnemyHP type hp speed/>                                 one per enemy kind (speed optional)
 *       <Box pro id/>                                            normal boxes, id "type;item"
 *       <Wave><Enemy type color row wait x/>…</Wave>             spawn order; row 1-7, x optional
 *       <Elite wave type color row wait hp speed scale attack/>  speed optional (-1 keeps the prefab's)
 *       <Boss wave type color row wait hp damage speed iq scale healRatio>
 *         <Hurricane hurricaneNum hp speed damageNum damage interval maxDuration/>   bird skills,
 *         <Subduction damage/>                                                   in skill order
 *       </Boss>
 *     </Stage>
 *   </Chapter>
 *
 * Types and colours are ENEMY_TYPE / BOSS_TYPE / WEAPON_COLOR names or numbers. A boss of wave 0
 * comes with the last wave; elites come with wave 1 and later (EnemyManager.GetEnemyInfo).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

public class XMLInfo
{
	/// <summary>
	/// 本章的 Chapter 元素，文件不存在时为 null
	/// </summary>
	private XmlElement chapterRoot;

	public XMLInfo(int _chapter)
	{
		chapterRoot = LoadChapter(_chapter);
	}

	/// <summary>
	/// Reads the stage and hands it to the callback. A stage that another chapter holds is read
	/// from that chapter's file.
	/// </summary>
	public void GetStageInfoByStage(int _subStage, ReadXMlCallBack _callBack)
	{
		XmlElement stage = FindStage(chapterRoot, _subStage);
		if (stage == null)
		{
			stage = FindStage(LoadChapter(GameConstant.GetChapterByStage(_subStage)), _subStage);
		}
		if (stage == null)
		{
			Debug.LogError("XMLInfo: no data for stage " + _subStage);
			return;
		}
		_callBack(ReadStageInfo(stage));
	}

	/// <summary>
	/// The menu rows of the chapter's stages, keyed by stage id.
	/// </summary>
	public Dictionary<int, PreLoadConfig> GetPreLoadConfig()
	{
		Dictionary<int, PreLoadConfig> configs = new Dictionary<int, PreLoadConfig>();
		AddPreLoadConfigs(chapterRoot, configs);
		return configs;
	}

	#region 读取
	private static XmlElement LoadChapter(int _chapter)
	{
		TextAsset textAsset = Resources.Load("Stage/Chapter" + _chapter, typeof(TextAsset)) as TextAsset;
		if (textAsset == null || string.IsNullOrEmpty(textAsset.text))
		{
			return null;
		}
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(textAsset.text);
		return doc.DocumentElement;
	}

	private static XmlElement FindStage(XmlElement _chapter, int _stage)
	{
		if (_chapter == null)
		{
			return null;
		}
		foreach (XmlElement stage in Children(_chapter, "Stage"))
		{
			if (ReadInt(stage, "id", -1) == _stage)
			{
				return stage;
			}
		}
		return null;
	}

	private static void AddPreLoadConfigs(XmlElement _chapter, Dictionary<int, PreLoadConfig> _configs)
	{
		if (_chapter == null)
		{
			return;
		}
		foreach (XmlElement stage in Children(_chapter, "Stage"))
		{
			int id = ReadInt(stage, "id", -1);
			if (!_configs.ContainsKey(id))
			{
				_configs.Add(id, ReadPreLoadConfig(stage));
			}
		}
	}

	private static PreLoadConfig ReadPreLoadConfig(XmlElement _stage)
	{
		PreLoadConfig config = new PreLoadConfig();
		config.fatigue = ReadInt(_stage, "fatigue", 0);
		config.monsterLevel = ReadInt(_stage, "monsterLevel", 1);
		config.enemyColor = (int)ReadEnum<WEAPON_COLOR>(_stage, "enemyColor", WEAPON_COLOR.RED);
		config.mode = ReadMode(_stage);
		return config;
	}

	private static Mode ReadMode(XmlElement _stage)
	{
		Mode mode = new Mode();
		foreach (XmlElement element in Children(_stage, "Mode"))
		{
			mode.killNum = ReadInt(element, "killNum", 0);
			mode.TimeLimit = ReadInt(element, "TimeLimit", 0);
			mode.DefenceTime = ReadInt(element, "DefenceTime", 0);
		}
		return mode;
	}

	private static StageInfo ReadStageInfo(XmlElement _stage)
	{
		StageInfo info = new StageInfo();
		info.mode = ReadMode(_stage);
		info.coin = ReadInt(_stage, "coin", 0);
		info.experience = ReadInt(_stage, "experience", 0);
		info.HpMultiple = ReadFloat(_stage, "HpMultiple", 1f);
		info.SpeedMultiple = ReadFloat(_stage, "SpeedMultiple", 1f);
		info.LastWaveHp = ReadFloat(_stage, "LastWaveHp", 1f);
		info.LastWaveSpeed = ReadFloat(_stage, "LastWaveSpeed", 1f);
		info.rareEnemyShowPro = ReadFloat(_stage, "rareEnemyShowPro", 0f);
		info.goldenBoxPro = ReadFloat(_stage, "goldenBoxPro", 0f);
		info.RareDropRarity = ReadInt(_stage, "RareDropRarity", 0);
		info.DropItemId = _stage.GetAttribute("DropItemId");

		foreach (XmlElement element in Children(_stage, "EnemyHP"))
		{
			ENEMY_TYPE type = ReadEnum<ENEMY_TYPE>(element, "type", ENEMY_TYPE.ENEMY_BASE);
			info.enemyHP[type] = ReadInt(element, "hp", 0);
			if (element.HasAttribute("speed"))
			{
				info.enemySpeed[type] = ReadFloat(element, "speed", 0f);
			}
		}
		foreach (XmlElement element in Children(_stage, "Box"))
		{
			info.NormalBoxPro.Add(ReadFloat(element, "pro", 0f));
			info.NormalBoxId.Add(element.GetAttribute("id"));
		}
		foreach (XmlElement element in Children(_stage, "Wave"))
		{
			List<EnemyInfomation> wave = new List<EnemyInfomation>();
			foreach (XmlElement enemy in Children(element, "Enemy"))
			{
				EnemyInfomation enemyInfo = new EnemyInfomation(ReadEnum<ENEMY_TYPE>(enemy, "type", ENEMY_TYPE.ENEMY_ZOMBIE_01),
					ReadEnum<WEAPON_COLOR>(enemy, "color", WEAPON_COLOR.RED), ReadInt(enemy, "row", 1), ReadFloat(enemy, "wait", 0f));
				enemyInfo.postionX = ReadFloat(enemy, "x", Common.ENEMY_SPAWN_TOP);
				wave.Add(enemyInfo);
			}
			info.waves.Add(wave);
		}
		foreach (XmlElement element in Children(_stage, "Elite"))
		{
			EliteInfo elite = new EliteInfo();
			elite.wave = ReadInt(element, "wave", 1);
			elite.enemyType = ReadEnum<ENEMY_TYPE>(element, "type", ENEMY_TYPE.ENEMY_ZOMBIE_05);
			elite.color = ReadEnum<WEAPON_COLOR>(element, "color", WEAPON_COLOR.RED);
			elite.row = ReadInt(element, "row", 1);
			elite.waitTime = ReadFloat(element, "wait", 0f);
			elite.hp = ReadInt(element, "hp", 1);
			elite.speed = ReadFloat(element, "speed", -1f);
			elite.scale = ReadFloat(element, "scale", 1f);
			elite.attack = ReadInt(element, "attack", 0);
			info.elites.Add(elite);
		}
		foreach (XmlElement element in Children(_stage, "Boss"))
		{
			info.bosslist.Add(ReadBoss(element));
		}
		return info;
	}

	/// <summary>
	/// One Boss element (stage files and the survival boss sets of BossConfigReader).
	/// </summary>
	public static BossInfomation ReadBoss(XmlElement _boss)
	{
		BossInfomation boss = new BossInfomation();
		boss.wave = ReadInt(_boss, "wave", 0);
		boss.type = ReadEnum<BOSS_TYPE>(_boss, "type", BOSS_TYPE.Uncle);
		boss.color = ReadEnum<WEAPON_COLOR>(_boss, "color", WEAPON_COLOR.NONE);
		boss.row = ReadInt(_boss, "row", 3);
		boss.wait = ReadFloat(_boss, "wait", 0f);
		boss.hp = ReadInt(_boss, "hp", 1);
		boss.damage = ReadInt(_boss, "damage", 0);
		boss.speed = ReadFloat(_boss, "speed", 0f);
		boss.iq = ReadInt(_boss, "iq", 0);
		boss.scale = ReadFloat(_boss, "scale", 1f);
		boss.healRatio = ReadFloat(_boss, "healRatio", 0f);
		foreach (XmlNode node in _boss.ChildNodes)
		{
			XmlElement element = node as XmlElement;
			if (element == null)
			{
				continue;
			}
			if (element.Name == "Hurricane")
			{
				BirdHurricaneInfo hurricane = new BirdHurricaneInfo();
				hurricane.hurricaneNum = ReadInt(element, "hurricaneNum", 1);
				hurricane.hp = ReadInt(element, "hp", 1);
				hurricane.speed = ReadFloat(element, "speed", 0f);
				hurricane.damageNum = ReadInt(element, "damageNum", 0);
				hurricane.damage = ReadInt(element, "damage", 0);
				hurricane.interval = ReadFloat(element, "interval", 1f);
				hurricane.maxDuration = ReadFloat(element, "maxDuration", 0f);
				boss.skillinfo.Add(hurricane);
			}
			else if (element.Name == "Subduction")
			{
				BirdSubductionInfo subduction = new BirdSubductionInfo();
				subduction.damage = ReadInt(element, "damage", 0);
				boss.skillinfo.Add(subduction);
			}
		}
		return boss;
	}
	#endregion

	#region 属性
	private static List<XmlElement> Children(XmlElement _parent, string _name)
	{
		List<XmlElement> list = new List<XmlElement>();
		foreach (XmlNode node in _parent.ChildNodes)
		{
			XmlElement element = node as XmlElement;
			if (element != null && element.Name == _name)
			{
				list.Add(element);
			}
		}
		return list;
	}

	private static int ReadInt(XmlElement _element, string _name, int _default)
	{
		return _element.HasAttribute(_name) ? int.Parse(_element.GetAttribute(_name), CultureInfo.InvariantCulture) : _default;
	}

	private static float ReadFloat(XmlElement _element, string _name, float _default)
	{
		return _element.HasAttribute(_name) ? float.Parse(_element.GetAttribute(_name), CultureInfo.InvariantCulture) : _default;
	}

	private static T ReadEnum<T>(XmlElement _element, string _name, T _default)
	{
		return _element.HasAttribute(_name) ? (T)Enum.Parse(typeof(T), _element.GetAttribute(_name), true) : _default;
	}
	#endregion
}
