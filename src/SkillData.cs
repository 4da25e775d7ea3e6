/*
 * Holds skill tuning values set in the inspector, published through m_pIns and kept across scene
 * loads.
 */
using UnityEngine;
public class SkillData : MonoBehaviour
{
	public static SkillData m_pIns = null;

	public int skillNumber;//数量
	public int types;//种类

	/// <summary>
	/// {1, 5, 30} is only the default; a value saved in the inspector replaces it.
	/// </summary>
	public int[] maxNumber = {1, 5, 30};//最大值（满级）

	//资源
	public int[] manaCost;//魔法值
	public int[] unlockLevel;//开启等级
	public float[] CD;//冷却
	public float[] duration;//持续时间
	public int[] damage;//伤害值
	public int range;//范围
	public float missileSpeed;//路径快慢
	public float[] rate;//几率（敌人几率被点中）

    void Awake()
    {
        m_pIns = this;
        DontDestroyOnLoad(gameObject);
    }
}
