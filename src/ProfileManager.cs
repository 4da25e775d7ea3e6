/*
 * The save system. Its key/value methods go straight to PlayerPrefs, and its Save and Read methods
 * write and load the parts of GameRunningData.m_pIns that their names say, so that the next run
 * finds the same player. GetUserData (the login button) loads the saved player, or hands a new
 * player to AnalyseData.NativeInitData and saves him at once.
 *
 * Save keys:
 *   UserInfo                          userInfo as one JSON record (its presence marks a saved player)
 *   PackageWeapons / PackageWeapons<bag>      "bag;bag;" index / weapon identifier (Weapon.GetWeaponIdentifier)
 *   PackageWeaponExp / PackageWeaponExp<bag>  index / weapon exp
 *   PackageMaterials / PackageMaterials<id>   index / count
 *   PackageSkills / PackageSkills<id>         index / skill identifier (Skill.GetSkillIdentifier)
 *   PackageCharacters / PackageCharacters<bag> index / character identifier (Character.GetIdentifier)
 *   PackageCurrentEquips<i>           equipped bag ids in order
 *   ProgressTutorial<Property>        tutorial flags (EntityTool.Entity2Profile)
 *   ProgressStatisticsAchieveProgress<Property>   achievement counters
 *   RewardAwardGetInfo / RewardAwardGetInfo<type> claimed achievement tiers (GET_DATA_INFO_TYPE as int)
 *   RewardTaskSchedule                daily task counters as JSON
 *   RewardTaskAwardGetInfo / ...<id>  claimed daily tasks
 *   RewardEveryDayTaskIDs<i>          today's task ids
 *   weanewWeapon<i>                   weapon "new" tips (written by ShopItemManager through EntityTool)
 * The dictionaries use EntityTool.Dictionary2Profile (index key plus one key per entry), the lists
 * EntityTool.ListToProfile (one key per index); entries dropped since the last save are deleted.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Newtonsoft.Json;
using UnityEngine;

public class ProfileManager
{
	#region property
	private static ProfileManager singleton;

	private const string Key_UserInfo = "UserInfo";

	private const string Key_Package = "Package";
	private const string Name_Weapons = "Weapons";
	private const string Name_WeaponExp = "WeaponExp";
	private const string Name_Materials = "Materials";
	private const string Name_Skills = "Skills";
	private const string Name_Characters = "Characters";
	private const string Name_CurrentEquips = "CurrentEquips";

	private const string Key_Progress = "Progress";

	private const string Key_Reward = "Reward";
	private const string Name_AwardGetInfo = "AwardGetInfo";
	private const string Name_TaskSchedule = "TaskSchedule";
	private const string Name_TaskAwardGetInfo = "TaskAwardGetInfo";
	private const string Name_EveryDayTaskIDs = "EveryDayTaskIDs";

	/// <summary>
	/// The key ShopItemManager already writes the weapon tips under.
	/// </summary>
	private const string Key_WeaponUnlock = "wea";
	private const string Name_WeaponUnlock = "newWeapon";
	#endregion

	public static ProfileManager GetSingleton()
	{
		if (singleton == null)
		{
			singleton = new ProfileManager();
		}
		return singleton;
	}

	#region key/value
	public int GetInt(string _key)
	{
		return PlayerPrefs.GetInt(_key);
	}

	public int GetInt(string _key, int _default)
	{
		return PlayerPrefs.GetInt(_key, _default);
	}

	public void SetInt(string _key, int _value)
	{
		PlayerPrefs.SetInt(_key, _value);
	}

	public string GetString(string _key)
	{
		return PlayerPrefs.GetString(_key);
	}

	public string GetString(string _key, string _default)
	{
		return PlayerPrefs.GetString(_key, _default);
	}

	public void SetString(string _key, string _value)
	{
		PlayerPrefs.SetString(_key, _value);
	}

	public float GetFloat(string _key)
	{
		return PlayerPrefs.GetFloat(_key);
	}

	public float GetFloat(string _key, float _default)
	{
		return PlayerPrefs.GetFloat(_key, _default);
	}

	public void SetFloat(string _key, float _value)
	{
		PlayerPrefs.SetFloat(_key, _value);
	}

	public bool HasKey(string _key)
	{
		return PlayerPrefs.HasKey(_key);
	}

	public void DeleteKey(string _key)
	{
		PlayerPrefs.DeleteKey(_key);
	}
	#endregion

	#region 玩家
	/// <summary>
	/// 读取玩家数据: the saved player, or a new one (NativeInitData) that is saved right away.
	/// </summary>
	public void GetUserData()
	{
		GameRunningData data = GameRunningData.m_pIns;
		// NativeInitData adds fixed bag ids, so it needs an empty package
		data.package = new Package();

		if (!HasKey(Key_UserInfo))
		{
			CreateNewPlayer();
			return;
		}

		data.userInfo = JsonConvert.DeserializeObject<UserInfo>(GetString(Key_UserInfo)) ?? new UserInfo();
		ReadPackageInfo();
		ReadMaterialInfo();
		ReadPackegeSkillInfo();
		ReadCharacterInfo();
		GetWeaponUnlock();
		Tutorial_ReadProgress();
		Read_AchieveGoData();
		Read_AchievementProgressData();
	}

	/// <summary>
	/// 新玩家: NativeInitData gives the user record and the three starting weapons and picks bag 0
	/// as the primary weapon; the equip list, skills (all at level 0) and characters (level 1, the
	/// selected one owned) are set up here.
	/// </summary>
	private void CreateNewPlayer()
	{
		GameRunningData data = GameRunningData.m_pIns;

		AnalyseData.getSingleton().NativeInitData();

		if (data.package.currentEquips.Count == 0 && data.package.weapons.ContainsKey(data.curPriWeaponIndex))
		{
			data.package.currentEquips.Add(data.curPriWeaponIndex);
		}
		data.package.skills = NewSkills();
		data.package.characters = NewCharacters(data.userInfo.character);
		GetWeaponUnlock();

		SaveAll();
	}

	public void SaveUserInfo()
	{
		SetString(Key_UserInfo, JsonConvert.SerializeObject(GameRunningData.m_pIns.userInfo));
	}

	/// <summary>
	/// Everything this class saves, then written to disk.
	/// </summary>
	public void SaveAll()
	{
		SaveUserInfo();
		SavePackageInfo();
		SaveMaterialInfo();
		SavePackegeSkillInfo();
		SaveCharacterInfo();
		SaveAllDailyTasks();
		Save_AchievementProgressData();
		Save_AchieveGoData();
		Tutorial_SaveProgress();

		PlayerPrefs.Save();
	}
	#endregion

	#region 武器仓库
	/// <summary>
	/// The weapons (as identifiers, with their exp) and the equipped list.
	/// </summary>
	public void SavePackageInfo()
	{
		Package package = GameRunningData.m_pIns.package;
		package.MaxIndex = GameConstant.GetMaxBagID(package.weapons);

		Dictionary<int, string> ids = new Dictionary<int, string>();
		Dictionary<int, int> exps = new Dictionary<int, int>();
		foreach (KeyValuePair<int, Weapon> pair in package.weapons)
		{
			ids.Add(pair.Key, pair.Value.GetWeaponIdentifier());
			exps.Add(pair.Key, pair.Value.exp);
		}
		SaveDictionary(ids, Name_Weapons, Key_Package);
		SaveDictionary(exps, Name_WeaponExp, Key_Package);

		SaveCurrentEquipWeapon();
	}

	private void ReadPackageInfo()
	{
		Package package = GameRunningData.m_pIns.package;
		Dictionary<int, string> ids = EntityTool.Profile2Dictionary<int, string>(Name_Weapons, Key_Package);
		Dictionary<int, int> exps = EntityTool.Profile2Dictionary<int, int>(Name_WeaponExp, Key_Package);

		package.weapons.Clear();
		foreach (KeyValuePair<int, string> pair in ids)
		{
			Weapon weapon = WeaponFactory.Instance().CreateWeapon(pair.Value);
			if (weapon == null)
			{
				Debug.LogError("ProfileManager: saved weapon " + pair.Value + " is unknown");
				continue;
			}
			if (exps.ContainsKey(pair.Key))
			{
				weapon.exp = exps[pair.Key];
				weapon.expPrecent = (int)((float)weapon.exp / weapon.GetNeedExp() * 100);
			}
			package.weapons.Add(pair.Key, weapon);
		}
		package.MaxIndex = GameConstant.GetMaxBagID(package.weapons);

		ReadCurrentEquipWeapon();
	}

	public void SaveCurrentEquipWeapon()
	{
		EntityTool.ListToProfile(GameRunningData.m_pIns.package.currentEquips, Name_CurrentEquips, Key_Package);
	}

	/// <summary>
	/// Keeps only bag ids that are in the package.
	/// </summary>
	private void ReadCurrentEquipWeapon()
	{
		Package package = GameRunningData.m_pIns.package;
		package.currentEquips.Clear();
		foreach (int bag in EntityTool.Profile2List<int>(Name_CurrentEquips, Key_Package))
		{
			if (package.weapons.ContainsKey(bag))
			{
				package.currentEquips.Add(bag);
			}
		}
	}

	/// <summary>
	/// 武器的"新"提示: one flag per bag slot (1 = seen), padded with 0 to the package size.
	/// </summary>
	public void GetWeaponUnlock()
	{
		GameRunningData data = GameRunningData.m_pIns;
		List<int> unlock = (List<int>)EntityTool.Profile2List<int>(Name_WeaponUnlock, Key_WeaponUnlock);
		while (unlock.Count < data.package.weapons.Count)
		{
			unlock.Add(0);
		}
		data.weaponUnlock = unlock;
	}
	#endregion

	#region 材料
	public void SaveMaterialInfo()
	{
		Dictionary<string, int> counts = new Dictionary<string, int>();
		foreach (KeyValuePair<string, MaterialBase> pair in GameRunningData.m_pIns.package.materials)
		{
			if (pair.Value.Num > 0)
			{
				counts.Add(pair.Key, pair.Value.Num);
			}
		}
		SaveDictionary(counts, Name_Materials, Key_Package);
	}

	private void ReadMaterialInfo()
	{
		Dictionary<string, MaterialBase> materials = GameRunningData.m_pIns.package.materials;
		materials.Clear();
		foreach (KeyValuePair<string, int> pair in EntityTool.Profile2Dictionary<string, int>(Name_Materials, Key_Package))
		{
			MaterialBase material = MaterialReader.Instance().GetMaterialById(pair.Key);
			if (material == null || pair.Value <= 0)
			{
				continue;
			}
			material.Num = pair.Value;
			materials[material.id] = material;
		}
	}

	/// <summary>
	/// 获得材料: adds its Num to the package (a new entry, or onto the one there) and saves.
	/// </summary>
	public void AddMaterialInfo(MaterialBase _material)
	{
		if (_material == null)
		{
			return;
		}
		Dictionary<string, MaterialBase> materials = GameRunningData.m_pIns.package.materials;
		if (materials.ContainsKey(_material.id))
		{
			materials[_material.id].Num += _material.Num;
		}
		else
		{
			materials.Add(_material.id, _material);
		}
		SaveMaterialInfo();
	}
	#endregion

	#region 技能
	public void SavePackegeSkillInfo()
	{
		Dictionary<string, string> ids = new Dictionary<string, string>();
		foreach (KeyValuePair<string, Skill> pair in GameRunningData.m_pIns.package.skills)
		{
			ids.Add(pair.Key, pair.Value.GetSkillIdentifier());
		}
		SaveDictionary(ids, Name_Skills, Key_Package);
	}

	private void ReadPackegeSkillInfo()
	{
		Dictionary<string, string> ids = EntityTool.Profile2Dictionary<string, string>(Name_Skills, Key_Package);
		if (ids.Count == 0)
		{
			GameRunningData.m_pIns.package.skills = NewSkills();
			return;
		}

		Dictionary<string, Skill> skills = new Dictionary<string, Skill>();
		foreach (KeyValuePair<string, string> pair in ids)
		{
			try
			{
				skills.Add(pair.Key, SkillFactory_Alone.Instance().CreateSkill(pair.Value));
			}
			catch (Exception e)
			{
				Debug.LogError("ProfileManager: saved skill " + pair.Value + " is unknown: " + e.Message);
			}
		}
		GameRunningData.m_pIns.package.skills = skills;
	}

	/// <summary>
	/// Every skill of XML/SkillInfo at level 0 (unlockable, not yet bought).
	/// </summary>
	private Dictionary<string, Skill> NewSkills()
	{
		Dictionary<string, Skill> skills = new Dictionary<string, Skill>();
		try
		{
			TextAsset textAsset = Resources.Load("XML/SkillInfo", typeof(TextAsset)) as TextAsset;
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(textAsset.text);
			foreach (XmlNode node in doc.SelectSingleNode("SkillInfo").ChildNodes)
			{
				XmlElement element = node as XmlElement;
				if (element != null)
				{
					string id = element.GetAttribute("id");
					skills[id] = SkillFactory_Alone.Instance().CreateSkill(id);
				}
			}
		}
		catch (Exception e)
		{
			Debug.LogError("ProfileManager: skills could not be set up: " + e.Message);
		}
		return skills;
	}
	#endregion

	#region 角色
	public void SaveCharacterInfo()
	{
		Dictionary<int, string> ids = new Dictionary<int, string>();
		foreach (KeyValuePair<int, Character> pair in GameRunningData.m_pIns.package.characters)
		{
			ids.Add(pair.Key, pair.Value.GetIdentifier());
		}
		SaveDictionary(ids, Name_Characters, Key_Package);
	}

	private void ReadCharacterInfo()
	{
		Dictionary<int, string> ids = EntityTool.Profile2Dictionary<int, string>(Name_Characters, Key_Package);
		if (ids.Count == 0)
		{
			GameRunningData.m_pIns.package.characters = NewCharacters(GameRunningData.m_pIns.userInfo.character);
			return;
		}

		Dictionary<int, Character> characters = new Dictionary<int, Character>();
		foreach (KeyValuePair<int, string> pair in ids)
		{
			try
			{
				Character character = CharacterFactory.GetInstance().CreateEachCharacter(pair.Value);
				if (character != null)
				{
					characters.Add(pair.Key, character);
				}
			}
			catch (Exception e)
			{
				Debug.LogError("ProfileManager: saved character " + pair.Value + " is unknown: " + e.Message);
			}
		}
		GameRunningData.m_pIns.package.characters = characters;
	}

	/// <summary>
	/// One character per template of CharacterShop/CharacterInfo (ids ending in "01"), bag ids
	/// 0, 1, 2… in file order (userInfo.character indexes them), all at level 1; the one at
	/// _ownBag is owned.
	/// </summary>
	private Dictionary<int, Character> NewCharacters(int _ownBag)
	{
		Dictionary<int, Character> characters = new Dictionary<int, Character>();
		try
		{
			int bag = 0;
			foreach (string id in CharacterXmlInfo.GetInstance().GetPools().Keys)
			{
				if (id.Length != 4 || !id.EndsWith("01"))
				{
					continue;
				}
				Character character = CharacterFactory.GetInstance().CreateEachCharacter(id + (bag == _ownBag ? 1 : 0));
				characters.Add(bag, character);
				bag++;
			}
		}
		catch (Exception e)
		{
			Debug.LogError("ProfileManager: characters could not be set up: " + e.Message);
		}
		return characters;
	}
	#endregion

	#region 教程
	public void Tutorial_SaveProgress()
	{
		EntityTool.Entity2Profile<Tutorial>(GameRunningData.m_pIns.tutorial, Key_Progress);
	}

	public void Tutorial_ReadProgress()
	{
		GameRunningData.m_pIns.tutorial = EntityTool.Profile2Entity<Tutorial>(Key_Progress);
	}
	#endregion

	#region 成就
	/// <summary>
	/// 成就统计 (kills, fights, upgrades …)
	/// </summary>
	public void Save_AchieveGoData()
	{
		EntityTool.Entity2Profile<StatisticsAchieveProgress>(GameRunningData.m_pIns.achieveProgress, Key_Progress);
	}

	public void Read_AchieveGoData()
	{
		GameRunningData.m_pIns.achieveProgress = EntityTool.Profile2Entity<StatisticsAchieveProgress>(Key_Progress);
	}

	/// <summary>
	/// 已领取的成就奖励 (AwardGetInfoDic)
	/// </summary>
	public void Save_AchievementProgressData()
	{
		Dictionary<int, int> got = new Dictionary<int, int>();
		foreach (KeyValuePair<GET_DATA_INFO_TYPE, int> pair in GameRunningData.m_pIns.AwardGetInfoDic)
		{
			got.Add((int)pair.Key, pair.Value);
		}
		SaveDictionary(got, Name_AwardGetInfo, Key_Reward);
	}

	public void Read_AchievementProgressData()
	{
		Dictionary<GET_DATA_INFO_TYPE, int> awardGetInfo = GameRunningData.m_pIns.AwardGetInfoDic;
		awardGetInfo.Clear();
		foreach (KeyValuePair<int, int> pair in EntityTool.Profile2Dictionary<int, int>(Name_AwardGetInfo, Key_Reward))
		{
			awardGetInfo.Add((GET_DATA_INFO_TYPE)pair.Key, pair.Value);
		}
	}
	#endregion

	#region 每日任务
	/// <summary>
	/// 每日任务进度 (taskSchedule) and the tasks claimed today (TaskAwardGetInfoDic).
	/// </summary>
	public void SaveRewardSystem_Schedule()
	{
		GameRunningData data = GameRunningData.m_pIns;
		SetString(Key_Reward + Name_TaskSchedule, JsonConvert.SerializeObject(data.taskSchedule));
		SaveDictionary(data.TaskAwardGetInfoDic, Name_TaskAwardGetInfo, Key_Reward);
	}

	public void ReadRewardSystem_Schedule()
	{
		GameRunningData data = GameRunningData.m_pIns;
		if (HasKey(Key_Reward + Name_TaskSchedule))
		{
			data.taskSchedule = JsonConvert.DeserializeObject<DailyTaskBase>(GetString(Key_Reward + Name_TaskSchedule)) ?? new DailyTaskBase();
		}
		data.TaskAwardGetInfoDic = EntityTool.Profile2Dictionary<string, int>(Name_TaskAwardGetInfo, Key_Reward);
	}

	/// <summary>
	/// 今天的任务 (EveryDayTaskIDs)
	/// </summary>
	public void SaveRewardSystem_ConfigData()
	{
		List<int> ids = GameRunningData.m_pIns.EveryDayTaskIDs ?? new List<int>();
		EntityTool.ListToProfile(ids, Name_EveryDayTaskIDs, Key_Reward);
	}

	public void ReadRewardSystem_ConfigData()
	{
		GameRunningData.m_pIns.EveryDayTaskIDs = (List<int>)EntityTool.Profile2List<int>(Name_EveryDayTaskIDs, Key_Reward);
	}

	public void SaveAllDailyTasks()
	{
		SaveRewardSystem_Schedule();
		SaveRewardSystem_ConfigData();
	}
	#endregion

	#region 存储工具
	/// <summary>
	/// EntityTool.Dictionary2Profile, after deleting the entries of the previous save that the
	/// dictionary no longer has (values must be int, string or float).
	/// </summary>
	private void SaveDictionary<T, E>(Dictionary<T, E> _dic, string _name, string _key)
	{
		HashSet<string> keep = new HashSet<string>();
		foreach (T k in _dic.Keys)
		{
			keep.Add(k.ToString());
		}
		foreach (string old in GetString(_key + _name, string.Empty).Split(';'))
		{
			if (old.Length > 0 && !keep.Contains(old))
			{
				DeleteKey(_key + _name + old);
			}
		}
		EntityTool.Dictionary2Profile<T, E>(_dic, _name, _key);
	}
	#endregion
}
