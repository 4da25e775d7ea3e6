using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 角色的动画处理器
/// 说明：通过animation和射手的追加，修改当前角色的基本表现
/// </summary>
public class CharacterAnim : MonoBehaviour {

	/// <summary>
	/// 角色动画
	/// </summary>
	public Animator anim_Character;

	/// <summary>
	/// 武器
	/// </summary>
	public List<GameObject> weaponSprites;


	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// 开启默认动画播放
	/// </summary>
	public void PlayDefaultAnim()
	{
	}

	/// <summary>
	/// 关闭默认动画播放
	/// </summary>
	public void StopDefaultAnim()
	{
	}

    /// <summary>
    /// 换武器
    /// </summary>
    public void ChangeWeapon(Weapon _weapon)
    {
        //关闭所有其他武器
        foreach (GameObject _item in weaponSprites)
        {
            _item.SetActive(false);
        }
        // Only the first weapon sprite is used; the list must not be empty.
        weaponSprites[0].SetActive(true);
        WeaponManager.Instance.InitByWeapon(_weapon, weaponSprites[0], new Vector3(1f, 1f, 1f));
    }
}
