/*
 * Builds Weapon objects from weapon ids. The first Instance() call reads two tables: Weapon/WeaponInfo,
 * one <Weapon> element per WEAPON_NAME with the stats of its one-star form (the root's starRatio
 * multiplies damage per star), and Weapon/WeaponSkillInfo, the weapon skills (an XmlSerializer
 * List<WeaponSkillInfo>). An id is read by position, as Weapon.GetWeaponIdentifier writes it:
 * name(2) colour(1) star(1) level(2) unlocked(1) purchased(1) locked(1) po1 po2 po3 skillLevel(2).
 * Shorter ids stop anywhere after the star ("0225", "032560", "111101000000"); the missing parts
 * take level 1, skill level 1 and 0 for the flags. An id too short, not made of digits or naming
 * no weapon in the table gives null. Every call returns a new weapon.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

public class WeaponFactory
{
	#region property
	private static WeaponFactory instance;

	/// <summary>
	/// WEAPON_NAME value → its <Weapon> element
	/// </summary>
	private Dictionary<int, XmlElement> weaponPool;

	private Dictionary<string, WeaponSkillInfo> skillPool;

	/// <summary>
	/// Damage multiplier for stars 1..5
	/// </summary>
	private float[] starRatio;
	#endregion

	private WeaponFactory()
	{
		weaponPool = new Dictionary<int, XmlElement>();
		skillPool = new Dictionary<string, WeaponSkillInfo>();
		starRatio = new float[] { 1f, 1f, 1f, 1f, 1f };

		LoadWeaponInfo();
		LoadSkillInfo();
	}

	public static WeaponFactory Instance()
	{
		if (instance == null)
		{
			instance = new WeaponFactory();
		}
		return instance;
	}

	#region load
	private void LoadWeaponInfo()
	{
		TextAsset textAsset = Resources.Load("Weapon/WeaponInfo", typeof(TextAsset)) as TextAsset;
		if (textAsset == null)
		{
			Debug.LogError("WeaponFactory: Weapon/WeaponInfo could not be read");
			return;
		}

		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(textAsset.text);
		XmlElement root = doc.DocumentElement;

		string[] ratios = root.GetAttribute("starRatio").Split(';');
		for (int i = 0; i < ratios.Length && i < starRatio.Length; i++)
		{
			if (ratios[i].Length > 0)
			{
				starRatio[i] = float.Parse(ratios[i], CultureInfo.InvariantCulture);
			}
		}

		foreach (XmlNode node in root.ChildNodes)
		{
			XmlElement element = node as XmlElement;
			if (element == null || element.Name != "Weapon")
			{
				continue;
			}
			weaponPool[int.Parse(element.GetAttribute("id"))] = element;
		}
	}

	private void LoadSkillInfo()
	{
		List<WeaponSkillInfo> list = EntityTool.XML2Entity<List<WeaponSkillInfo>>("Weapon/WeaponSkillInfo");
		if (list == null)
		{
			Debug.LogError("WeaponFactory: Weapon/WeaponSkillInfo could not be read");
			return;
		}
		foreach (WeaponSkillInfo info in list)
		{
			skillPool[info.id] = info;
		}
	}
	#endregion

	#region create
	/// <summary>
	/// 根据武器ID创建武器 (null if the id is malformed or names no known weapon)
	/// </summary>
	public Weapon CreateWeapon(string _id)
	{
		if (_id == null || _id.Length < 4)
		{
			return null;
		}

		int name, color, star, level, unlocked, purchased, locked, po1, po2, po3, skillLevel;
		if (!Field(_id, 0, 2, -1, out name) || !weaponPool.ContainsKey(name)
			|| !Field(_id, 2, 1, 0, out color) || !Field(_id, 3, 1, 1, out star)
			|| !Field(_id, 4, 2, 1, out level)
			|| !Field(_id, 6, 1, 0, out unlocked) || !Field(_id, 7, 1, 0, out purchased)
			|| !Field(_id, 8, 1, 0, out locked)
			|| !Field(_id, 9, 1, 0, out po1) || !Field(_id, 10, 1, 0, out po2) || !Field(_id, 11, 1, 0, out po3)
			|| !Field(_id, 12, 2, 1, out skillLevel))
		{
			return null;
		}
		star = Math.Min(Math.Max(star, 1), 5);
		level = Math.Max(level, 1);

		XmlElement data = weaponPool[name];
		Weapon weapon = new Weapon((WEAPON_NAME)name);

		weapon.name = data.GetAttribute("name");
		weapon.describe = data.GetAttribute("describe");
		weapon.weaponType = (WEAPON_TYPE)IntAttribute(data, "type");
		weapon.kind = IntAttribute(data, "kind");
		// 品质即星级 (DropItem and the bullet choice read 1..5)
		weapon.rarity = star;
		weapon.capacity = IntAttribute(data, "capacity");
		weapon.range = IntAttribute(data, "range");
		weapon.reloadTime = FloatAttribute(data, "reload");
		weapon.rate = FloatAttribute(data, "rate");
		weapon.Crit = IntAttribute(data, "crit");
		// damage must be set before WeaponInit, which takes it as baseDamage and adds the level
		weapon.damage = FloatAttribute(data, "damage") * starRatio[star - 1];
		weapon.InitAdditionCoefficient(IntAttribute(data, "attackAdd"), IntAttribute(data, "rateAdd"),
			IntAttribute(data, "critAdd"), IntAttribute(data, "upgradeAdd"));
		weapon.WeaponInit((WEAPON_COLOR)color, star, level);

		weapon.InitWeaponPriceInfo(unlocked, purchased);
		weapon.locked = locked;
		weapon.po1 = po1;
		weapon.po2 = po2;
		weapon.po3 = po3;
		weapon.ChangeAttrbyPo();

		SetSkill(weapon, data.GetAttribute("skill"), skillLevel);
		SetEvolutionMaterials(weapon, data.GetAttribute("materials"), star);
		SetPrices(weapon, data);

		return weapon;
	}

	/// <summary>
	/// Reads _length digits at _start; past the end of the id it gives _default. False when the
	/// characters are not digits.
	/// </summary>
	private static bool Field(string _id, int _start, int _length, int _default, out int _value)
	{
		if (_id.Length < _start + _length)
		{
			_value = _default;
			return true;
		}
		return int.TryParse(_id.Substring(_start, _length), NumberStyles.None, CultureInfo.InvariantCulture, out _value);
	}

	private void SetSkill(Weapon _weapon, string _skillId, int _skillLevel)
	{
		_weapon.skillId = _skillId;
		if (!skillPool.TryGetValue(_skillId, out _weapon.skillinfo))
		{
			// a blank passive skill, so the skill texts have something to show
			_weapon.skillinfo = new WeaponSkillInfo();
			_weapon.skillinfo.id = _skillId;
			_weapon.skillinfo.name = string.Empty;
			_weapon.skillinfo.effect = string.Empty;
			_weapon.skillinfo.maxlv = 1;
		}
		_weapon.maxSkilllevel = _weapon.skillinfo.maxlv;
		_weapon.SkillLevel = Math.Min(_skillLevel, _weapon.maxSkilllevel);
	}

	/// <summary>
	/// The table lists material types and counts ("01:1;05:2"); a weapon of star s evolves with
	/// the materials of those types of star s+1 (index 1), e.g. type 01 for a one-star weapon is
	/// "0112". Five-star weapons do not evolve and need none.
	/// </summary>
	private static void SetEvolutionMaterials(Weapon _weapon, string _materials, int _star)
	{
		if (_star >= 5 || _materials.Length == 0)
		{
			return;
		}
		foreach (string item in _materials.Split(';'))
		{
			string[] pair = item.Split(':');
			if (pair.Length == 2)
			{
				_weapon.materials[pair[0] + "1" + (_star + 1)] = int.Parse(pair[1]);
			}
		}
	}

	private static void SetPrices(Weapon _weapon, XmlElement _data)
	{
		int amount;

		_weapon.UnlockStage = IntAttribute(_data, "unlockStage");

		_weapon.unlockStageSpendType = Cost(_data.GetAttribute("unlock"), out amount);
		_weapon.UnlockPrice = amount;

		_weapon.purchaseSpendType = Cost(_data.GetAttribute("purchase"), out amount);
		_weapon.PurchasePrice = amount;

		_weapon.bulletSpendType = Cost(_data.GetAttribute("bullet"), out amount);
		_weapon.BulletPrice = amount;

		_weapon.upgradeSpendType = COSTTYPE.COINS;
	}

	/// <summary>
	/// "coin:100", "gem:20" or "rmb:6"; empty means free.
	/// </summary>
	private static COSTTYPE Cost(string _value, out int _amount)
	{
		_amount = 0;
		if (_value.Length == 0)
		{
			return COSTTYPE.NONE;
		}
		string[] pair = _value.Split(':');
		_amount = int.Parse(pair[1]);
		switch (pair[0])
		{
			case "gem":
				return COSTTYPE.GEMS;
			case "rmb":
				return COSTTYPE.RMB;
			default:
				return COSTTYPE.COINS;
		}
	}

	private static int IntAttribute(XmlElement _element, string _name)
	{
		string value = _element.GetAttribute(_name);
		return value.Length == 0 ? 0 : int.Parse(value, CultureInfo.InvariantCulture);
	}

	private static float FloatAttribute(XmlElement _element, string _name)
	{
		string value = _element.GetAttribute(_name);
		return value.Length == 0 ? 0f : float.Parse(value, CultureInfo.InvariantCulture);
	}
	#endregion
}
