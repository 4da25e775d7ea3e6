/*
 * Singleton that builds recoloured weapon animations and battle weapon objects. GetChangedClip
 * copies the base clip for a weapon's WeaponName, tints and hides parts by Color and star, and
 * caches the result by weapon id. InitByWeapon, ShowWeapon and ChangeStyle put such clips on
 * sprite animations. BattleInit creates WeaponFight objects for each equipped package weapon or
 * for one helper weapon, and weaponSprites keeps the equipped ones by package index for
 * SetSingleWeaponPos. Awake must run before any of this, since it sets Instance and creates the
 * cache.
 */
using UnityEngine;
using EasyMotion2D;
using System.Collections.Generic;

public class WeaponManager : MonoBehaviour {

	public static WeaponManager Instance;

	public GameObject weaponSprite;

	public Dictionary<int,GameObject> weaponSprites;

	public SpriteAnimationClip[] AnimationClips;

	public Dictionary<string,SpriteAnimationClip> weaponClips;

	public WeaponFight[] weaponPrefabs;

	public int WeaponNum;

	public string currentWeaponId;

	/** 调用的对象 */    
	public MonoBehaviour ObjectToInvoke;
	/** 调用的函数名(PlayComplete) */    
	public string MethodToInvoke;

	int maxEquip;

	void Awake(){
		Instance = this;
		weaponClips = new Dictionary<string, SpriteAnimationClip>();
	}

	public void InitByWeapon(Weapon _weapon,GameObject _obj,Vector3 _scale){
		// Old clips are cleared before ShowWeapon adds the new one, so the object plays only this
		// weapon's clip.
		_obj.GetComponent<SpriteAnimation>().Clear();
		ShowWeapon(GetChangedClip(_weapon),_obj,_weapon.id,_scale);
	}

	public void ShowWeapon(SpriteAnimationClip _clip,GameObject _obj,string _wpId,Vector3 _scale){
		SpriteAnimation m_SpriteAnimation = _obj.GetComponent<SpriteAnimation>();
		_obj.transform.localScale = _scale;
		m_SpriteAnimation.AddClip(_clip);
		m_SpriteAnimation.clip = _clip;
		m_SpriteAnimation.Play(_clip.name);
	}

	public SpriteAnimationClip GetChangedClip(Weapon _weapon){

		// Cached clips are returned as first built, so a later call for the same id with a
		// different Color or star still gets the old look.
		if(weaponClips.ContainsKey(_weapon.id)){
			return weaponClips[_weapon.id];
		}

		// The integer value of WeaponName indexes AnimationClips, so the array order must follow
		// that enum.
		SpriteAnimationClip _clip = SpriteAnimationClip.Duplicate(AnimationClips[(int)(_weapon.WeaponName)],true);
		SpriteAnimationComponent[] _components =  _clip.subComponents;
		for(int i = 0;i < _components.Length;++i){
			string _fullPath = _components[i].fullPath;
			// Only paths with at least four segments are styled. The third segment picks the part,
			// so a path like a/b/Com/x is tinted.
			string[] _path = _fullPath.Split('/');
			if(_path.Length >= 4){
				if("Com".Equals(_path[2])){
					switch (_weapon.Color)
					{
					case WEAPON_COLOR.RED:
						_components[i].keyFrames[0].color = MyColor.RED;
						break;
					case WEAPON_COLOR.BLUE:
						_components[i].keyFrames[0].color = MyColor.BLUE;
						break;
					case WEAPON_COLOR.GREEN:
						_components[i].keyFrames[0].color = MyColor.GREEN;
						break;
					default:
						_components[i].keyFrames[0].color = Color.white;
						break;
					}
				}else if("Shell".Equals(_path[2])){
					switch (_weapon.Color)
					{
					case WEAPON_COLOR.RED:
						if("red".Equals(_path[3])){
							_components[i].visible = true;
						}else{
							_components[i].visible = false;
						}
						break;
					case WEAPON_COLOR.BLUE:
						if("blue".Equals(_path[3])){
							_components[i].visible = true;
						}else{
							_components[i].visible = false;
						}
						break;
					case WEAPON_COLOR.GREEN:
						if("green".Equals(_path[3])){
							_components[i].visible = true;
						}else{
							_components[i].visible = false;
						}
						break;
					default:
						break;
					}
				}

				// Only the StarN part matching star is shown; with a star outside 1–5, all of them
				// are hidden.
				if("Star1".Equals(_path[2])){
					if(_weapon.star == 1){
						_components[i].visible = true;
					}else{
						_components[i].visible = false;
					}
				}else if("Star2".Equals(_path[2])){
					if(_weapon.star == 2){
						_components[i].visible = true;
					}else{
						_components[i].visible = false;
					}
				}else if("Star3".Equals(_path[2])){
					if(_weapon.star == 3){
						_components[i].visible = true;
					}else{
						_components[i].visible = false;
					}
				}else if("Star4".Equals(_path[2])){
					if(_weapon.star == 4){
						_components[i].visible = true;
					}else{
						_components[i].visible = false;
					}
				}else if("Star5".Equals(_path[2])){
					if(_weapon.star == 5){
						_components[i].visible = true;
					}else{
						_components[i].visible = false;
					}
				}
			}
		}

		_clip.Init(true);
		// Add throws on a duplicate id, so the ContainsKey check above must stay.
		weaponClips.Add(_weapon.id,_clip);
		return _clip;
	}

	//战斗武器初始化
	public WeaponFight[] BattleInit(bool isFriend){
		if(isFriend){
			return InitFriendWeapon();
		}else{
			return InitEquipedWeapon();
		}
	}

	public WeaponFight[] InitEquipedWeapon(){
		Package _package = GameRunningData.m_pIns.package;
		weaponSprites = new Dictionary<int, GameObject>();

		maxEquip = _package.currentEquips.Count;

		WeaponFight[] _weapon = new WeaponFight[_package.currentEquips.Count];

		for(int i = 0;i < _package.currentEquips.Count;++i){
			int index = _package.currentEquips[i];
			WeaponFight fight = null;

			// Each equipped weapon needs a prefab whose name equals its WeaponName text, or fight
			// is still null when used below. Copies spawn at (1000,1000).
			for(int j = 0;j < weaponPrefabs.Length;++j){
				if(_package.weapons[_package.currentEquips[i]].WeaponName.ToString() == weaponPrefabs[j].transform.name){
					fight = (WeaponFight)Instantiate(weaponPrefabs[j],new Vector3(1000,1000,0),Quaternion.identity);
					fight.transform.name = _package.weapons[index].WeaponName.ToString();

					SpriteAnimation _animation = fight.GetComponent<SpriteAnimation>();
					SpriteButton button = fight.GetComponent<SpriteButton>();

					// Only the first object per package index is kept, so equipping the same index
					// twice does not throw here.
					if(!weaponSprites.ContainsKey(index)){
						weaponSprites.Add(index,fight.gameObject);
					}
					ChangeStyle(_package.weapons[index],_animation);
				}
			}
			fight.weapon = _package.weapons[index].Clone();
			fight.isFriend = false;
			fight.character = BattleLogicManager.instance.player;
			fight.InitData();
			_weapon[i] = fight;
		}
		return _weapon;
	}

	public WeaponFight[] InitFriendWeapon(){

		// An empty curFriendWeaponIndex means no helper, and callers get null instead of an array.
		if(!DoesNeedLansquenet()){
			return null;
		}

		// weaponSprites is reset but not filled here, so SetSingleWeaponPos finds no helper
		// weapon.
		weaponSprites = new Dictionary<int, GameObject>();
		Weapon _weapon = new Weapon();
		string str = GameRunningData.m_pIns.curFriendWeaponIndex.ToString();
		// The index string selects a helpPartnerDic entry whose weaponId the factory turns into a
		// Weapon.
		_weapon = WeaponFactory.Instance().CreateWeapon(GameRunningData.m_pIns.helpPartnerDic[str].weaponId);
		WeaponFight[] _wHero = new WeaponFight[1];
		WeaponFight fight = null;
		for(int j = 0;j < weaponPrefabs.Length;++j){
			if(_weapon.WeaponName.ToString() == weaponPrefabs[j].transform.name){
				fight = (WeaponFight)Instantiate(weaponPrefabs[j],new Vector3(9999,9999,0),Quaternion.identity);
				fight.transform.name = _weapon.WeaponName.ToString();

				SpriteAnimation _animation = fight.GetComponent<SpriteAnimation>();
				ChangeStyle(_weapon,_animation);
			}
		}
		fight.weapon = _weapon.Clone();
		fight.isFriend = true;
		fight.character = BattleLogicManager.instance.player;
		fight.InitData();
		_wHero[0] = fight;
		return _wHero;
	}

	/// <summary>
	/// 改变武器的属性样式
	/// </summary>
	public void ChangeStyle(Weapon _weapon,SpriteAnimation _animation){
		SpriteAnimationClip _clip = GetChangedClip(_weapon);
		_animation.Clear();
		_animation.AddClip(_clip);
		_animation.clip = _clip;
		_animation.Play(_clip.name);
	}

	/// <summary>
	/// 赋予武器图片坐标
	/// </summary>
	public void SetSingleWeaponPos(int _index,GameObject _parent,Vector3 _pos){
		// Needs an index that InitEquipedWeapon stored. The sprite is shrunk to 0.3, shown, and
		// moved under _parent at _pos.
		weaponSprites[_index].transform.localScale = new Vector3(0.3f,0.3f,1f);
		weaponSprites[_index].SetActive(true);
		weaponSprites[_index].transform.parent = _parent.transform;
		weaponSprites[_index].transform.localPosition = _pos;
	}

	public bool DoesNeedLansquenet(){
		if(GameRunningData.m_pIns.curFriendWeaponIndex.Length <= 0){
			return false;
		}
		return true;
	}
}
