/*
 * Static tables for weapon balance, each picked by a switch on star, kind, rarity or level: max
 * level, price, experience given and needed, damage growth, upgrade cost and evolution cost. Two
 * methods also rebuild weapon id strings from the kind prefix, a digit from Color_WeaponLevel, the
 * star and a two-digit level.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponConstant {

	public static float Po1 = 0.3f;
	public static float Po2 = 0.3f;
	public static float Po3 = 0.6f;

	/// <summary>
	/// Maps levels 1–9 to 3, 2, 1 repeating; any level outside 1–9 makes both id builders throw
	/// KeyNotFoundException.
	/// </summary>
	private static Dictionary<int,int> Color_WeaponLevel = new Dictionary<int,int>(){
		{1,3},{2,2},{3,1},{4,3},{5,2},{6,1},{7,3},{8,2},{9,1},
	};

	public static int GetMaxLevelByStar(int _star){
		switch (_star)
		{
		case 1:
			return 20;
		case 2:
			return 30;
		case 3:
			return 40;
		case 4:
			return 50;
		case 5:
			return 60;
		default:
			return 20;
		}
	}

	public static int WeaponPrice(int _kind,int _rarity,int _lv){
		// The key joins kind and rarity as two digits. For example, kind 3, rarity 2 and level 5
		// give 700*5 = 3500, and pairs not listed cost 100 per level.
		switch (_kind*10 + _rarity)
		{
		case 11:
			return 100*_lv;
		case 12:
			return 150*_lv;
		case 13:
			return 200*_lv;
		case 21:
			return 200*_lv;
		case 22:
			return 400*_lv;
		case 23:
			return 800*_lv;
		case 31:
			return 300*_lv;
		case 32:
			return 700*_lv;
		case 33:
			return 1600*_lv;
		case 34:
			return 2000*_lv;
		case 35:
			return 3000*_lv;
		case 41:
			return 450*_lv;
		case 42:
			return 850*_lv;
		case 43:
			return 1750*_lv;
		default:
			return 100*_lv;
		}
	}

	public static float AddDamageAfterUp(int _kind){
		switch(_kind){
		case 1:
			return 5.0f;
		case 2:
			return 7.5f;
		case 3:
			return 10.0f;
		case 4:
			return 25.0f;
		default:
			return 5.0f;
		}
	}

	/// <summary>
	/// 根据等级和种类增加伤害(新)
	/// </summary>
	public static float GetDamageByLevelAndKind(float _damage,int _kind,int _lv){
		// Level 1 adds nothing; for example, kind 2, damage 100 and level 3 give 100 + 7.5*2 =
		// 115. The steps match AddDamageAfterUp for kinds 1–4, but an unknown kind here adds
		// nothing rather than 5 per level.
		switch(_kind){
		case 1:
			_damage += 5.0f * (_lv -1);
			break;
		case 2:
			_damage += 7.5f * (_lv -1);
			break;
		case 3:
			_damage += 10 * (_lv - 1);
			break;
		case 4:
			_damage += 25 * (_lv - 1);
			break;
		default:
			_damage = _damage;
			break;
		}
		return _damage;
	}

	public static int GetProvideExp(int _kind,int _rarity,int _lv){
		switch (_kind*10 + _rarity)
		{
		case 11:
			return 50*_lv;
		case 12:
			return 75*_lv;
		case 13:
			return 100*_lv;
		case 21:
			return 100*_lv;
		case 22:
			return 200*_lv;
		case 23:
			return 300*_lv;
		case 31:
			return 125*_lv;
		case 32:
			return 250*_lv;
		case 33:
			return 400*_lv;

		case 41:
			return 125*_lv;
		case 42:
			return 250*_lv;
		case 43:
			return 400*_lv;

		default:
			return 50*_lv;
		}
	}

	public static int GetUpgradeNeedExp(int _kind,int _lv){
		switch(_kind){
		case 1:
			return 30 * _lv;
		case 2:
			return 40 * _lv;
		case 3:
			return 50 * _lv;
		case 4:
			return 70 * _lv;
		default:
			return 40 * _lv;
		}
	}

	public static int GetExpCarExp(int _star){
		switch (_star)
		{
		case 1:
			return 150;
		case 2:
			return 300;
		case 3:
			return 600;
		case 4:
			return 1200;
		case 5:
			return 2500;
		default:
			return 150;
		}
	}

	public static int GetCpByStar(int _star){
		switch (_star)
		{
		case 1:
			return 2;
		case 2:
			return 4;
		case 3:
			return 8;
		case 4:
			return 12;
		case 5:
			return 16;
		default:
			return 2;
		}
	}

	/// <summary>
	/// 强化消耗金钱
	/// </summary>
	public static int StrengthenConsume(int _level){
		return 75 * _level;
	}

	/// <summary>
	/// 得到武器技能
	/// </summary>
	public static WeaponSkill GetWeaponSkill(WEAPON_TYPE _type,WEAPON_COLOR _color){
		return new WeaponSkill();
	}

	/// <summary>
	/// Gem cost scales with _leftnum; star 5 and any unlisted star fall to the rate of 40.
	/// </summary>
	public static int GetEvolutionNeedGem(int _star,int _leftnum){
		switch (_star)
		{
		case 1:
			return 40*_leftnum;
		case 2:
			return 100*_leftnum;
		case 3:
			return 200*_leftnum;
		case 4:
			return 400*_leftnum;
		default:
			return 40*_leftnum;
		}
	}

	public static int GetEvolutionNeedGold(int _star){
		switch (_star)
		{
		case 1:
			return 1000;
		case 2:
			return 3000;
		case 3:
			return 5000;
		case 4:
			return 10000;
		default:
			return 1000;
		}
	}

	public static string GetNextLevelWeaponId(string _id,int _level,int _star){
		if(_id.Length < 4){
			return string.Empty;
		}

		string kind = _id.Substring(0,2);
		int color = Color_WeaponLevel[_level];
		int star = _star;

		// Builds the next level as two digits, so 3 gives "04" and 9 gives "10".
		string level = _level < 9 ? "0" + (_level + 1) : (_level + 1).ToString() + "";

		// Star goes up by one when the step crosses from level 3 to 4 or from level 6 to 7.
		if( _level <= 3 && _level + 1 > 3 || _level <= 6 && _level + 1 > 6){
			star ++;
		}

		// The result is the two-character kind, the Color_WeaponLevel digit, the star, the
		// two-digit level, then eight characters of _id starting at index 6.
		return kind + color + star + level + _id.Substring(6,8);
	}

	public static string GetMaxLevelWeaponId(string _id,int _level,int _star){
		if(_id.Length < 4){
			return string.Empty;
		}

		string kind = _id.Substring(0,2);
		int color = Color_WeaponLevel[_level];
		int star = _star;

		// Unlike GetNextLevelWeaponId, this pads _level itself, so 9 gives "09".
		string level = _level <= 9 ? "0" + _level :  _level + "";

		// Star is set from the kind prefix alone: "11" gives 3, "12" gives 4 and any other prefix
		// gives 5, so the _star argument is overwritten.
		if(kind.StartsWith("11")){
			star = 3;
		}else if(kind.StartsWith("12")){
			star = 4;
		}else{
			star = 5;
		}

		return kind + color + star + level + _id.Substring(6,8);
	}
}
