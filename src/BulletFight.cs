/*
 * Drives a pooled bullet that travels along its own x axis each physics step. It reports at most
 * one hit to an object tagged "Enemy" or "Head" through SendMessage, then parks itself for reuse.
 * SetAttribute rearms it by clearing the wait and hit flags, and Remove disarms it again. The two
 * message objects are created once in Awake and refilled on every hit.
 */
using UnityEngine;

public class BulletFight : MonoBehaviour
{
	[HideInInspector]
	public int m_Attack = 0; // 子彈對BOSS的攻擊力
	[HideInInspector]
	public bool isHeadShot;
	public bool m_bWait;  // 子彈是否為Wait狀態

	/// <summary>
	/// Set on the first accepted trigger, so later overlaps before SetAttribute resets it send
	/// nothing.
	/// </summary>
	private bool m_bAttecked = false; // 避免重複攻擊
	
	private MsgBattle kInfo;
	private MsgBattle kInfo_HeadShoot;  // 爆頭攻擊資訊

	[HideInInspector]
	public bool isFriend;   // 是否為夥伴所發
	
    WEAPON_COLOR color; 
    
    public float m_moveSpeed;

    #region 子彈固定屬性 *不需每顆子彈都定義，共用即可

    /// <summary>
    /// Only the x coordinate is tested against this; y uses a fixed ±400 band in Move.
    /// </summary>
    protected float m_attackDistance = 500;  //攻擊範圍 (超過此範圍則Remove())

    #endregion


    #region Unity Function
	private void Awake()
	{
        kInfo = new MsgBattle();
        kInfo_HeadShoot = new MsgBattle();
	}
	
	private void FixedUpdate()
	{
		if(!m_bWait) { Move(); }	
	}
    #endregion

    #region 自定義Function

    /// <summary>
    /// 加入物件池
    /// </summary>
    protected virtual void Remove()
    {
        m_bWait = true;
        gameObject.SetActive(false);

        // Parking far off screen keeps the inactive bullet away from any live trigger volume.
        transform.position = new Vector3(-1000, -1000, 0);
    }


    /// <summary>
    /// 子彈移動
    /// </summary>
    protected virtual void Move()
    {
        // Translate uses local space, so the bullet follows its rotation; with m_moveSpeed 2 and a
        // 0.02 s physics step it advances 4 units per step.
        transform.Translate(100 * this.m_moveSpeed * Time.fixedDeltaTime, 0, 0);

        // 超過攻擊範圍，回收子彈
        if (transform.position.x > m_attackDistance || transform.position.y > 400f || transform.position.y < -400f)
        {
            Remove();
        }
    }


	
	/// <summary>
	/// 碰撞傷害判定
	/// </summary>
	/// <param name="_other">_other.</param>
	private void OnTriggerEnter(Collider _other)
	{
		// Objects with other tags neither latch the flag nor stop the bullet.
		if (!m_bAttecked)
		{
            if (_other.gameObject.tag == "Enemy")
            {          
                m_bAttecked = true;
                Attack(_other.gameObject);
            }
            else if (_other.gameObject.tag == "Head")   // 命中頭部
            {
                m_bAttecked = true;
                AttackHeadShoot(_other.gameObject);
            }
		}
	}
	
	/// <summary>
	/// 設定Bullet屬性
	/// </summary>
	public void SetAttribute(WEAPON_COLOR _color, float _damage)
	{
		m_bWait = false;
		m_bAttecked = false;

        color = _color;
		// The cast truncates, so 12.9 damage becomes 12.
		m_Attack = (int)_damage;
	}
	
	/// <summary>
	/// 對BOSS爆頭攻擊
	/// </summary>
	/// <param name="_beAttacker">_be attacker.</param>
	private void AttackHeadShoot(GameObject _beAttacker)
	{
		isHeadShot = true;
		kInfo_HeadShoot.color = this.color;
		kInfo_HeadShoot.isFriend = this.isFriend;
		// The message carries only the color and isFriend set here, and the shared object is
		// overwritten on the next hit.
		_beAttacker.SendMessage("MSG_Game", kInfo_HeadShoot);
		Remove();
	}
	
	/// <summary>
	/// 對BOSS攻擊
	/// </summary>
	/// <param name="_beAttacker">_be attacker.</param>
	private void Attack(GameObject _beAttacker)
	{
		isHeadShot = false;
		kInfo.color = this.color;
		kInfo.isFriend = this.isFriend;
		_beAttacker.SendMessage("MSG_Game", kInfo);
		Remove();
	}
    #endregion
}
