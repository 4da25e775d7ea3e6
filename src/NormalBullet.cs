/*
 * Runs a pooled, rotatable bullet. BulletManager hands it out, SetAttribute arms and aims it, and
 * each physics step moves it along its facing until it leaves the bounds or reports one hit by
 * SendMessage. Remove then deactivates and parks it for reuse. The message objects are built once
 * in Awake and refilled per hit.
 */
using UnityEngine;


public class NormalBullet : MonoBehaviour
{
	[HideInInspector]
	public int m_Attack = 0; // 子彈對BOSS的攻擊力
	[HideInInspector]
	public bool isHeadShot;
	public int m_CritRatio = 0; // 子彈暴擊率
	[HideInInspector]
	public bool m_bWait;  // 子彈是否為Wait狀態
	
	private bool m_bAttecked = false; // 避免重複攻擊
	
	private Quaternion Temple_Target;  // 旋轉時所需的四位角暫存
	private Vector3    m_Direction;
	private Quaternion LastRotation;   // 轉動的最後角度
	
	private MsgBattle kInfo;   
	/// <summary>
	/// Built in Awake, and its Attacker field points to this bullet for every hit.
	/// </summary>
	public MsgBattle kInfo_HeadShoot;  // 爆頭攻擊資訊

	[HideInInspector]
	public bool isFriend;   // 是否為夥伴所發
	
    WEAPON_COLOR color;

    public float m_moveSpeed;

    #region 子彈固定屬性 *不需每顆子彈都定義，共用即可

    protected float m_attackDistance = 500;  //攻擊範圍 (超過此範圍則Remove())

    #endregion


    #region Unity Function
    /// <summary>
    /// 子彈初始化
    /// </summary>
	private void Awake()
	{
		kInfo = new MsgBattle();
		// Attacker is assigned once here, so the same reference travels with every message this
		// bullet sends.
		kInfo.Attacker = this;
		
		kInfo_HeadShoot = new MsgBattle();
		kInfo_HeadShoot.Attacker = this;
	}
	
	/// <summary>
	/// 初始化子彈屬性
	/// </summary>
	private void Init()
	{
		m_bAttecked = false;  // 是否攻擊成功
		
		m_bWait = true;
		
		isHeadShot = false;
		// isFriend is cleared on every arm, so SetFriend must be called after SetAttribute to take
		// effect.
		isFriend = false;
		
		transform.rotation = Quaternion.identity;
	}
	
	/// <summary>
	/// 自己就是 Friend
	/// </summary>
	public void SetFriend()
	{
		isFriend = true;
	}
	
	private void FixedUpdate()
	{
		// BulletManager reactivates bullets with m_bWait still true, so nothing moves until
		// SetAttribute clears it.
		if(!m_bWait) { Move(); }	
	}
    #endregion

    #region 自定義Function

    /// <summary>
    /// 子彈移動
    /// </summary>
    protected virtual void Move()
    {
        // Movement follows transform.right, so the z angle from ChangeDirection sets the heading:
        // 90 degrees sends the bullet along +y.
        transform.position += 100 * this.m_moveSpeed * Time.fixedDeltaTime * transform.right;

        // 超過攻擊範圍，回收子彈
        if (transform.position.x > m_attackDistance || transform.position.y > 400f || transform.position.y < -400f)
        {
            Remove();
        }
    }

    /// <summary>
    /// 加入物件池
    /// </summary>
    protected virtual void Remove()
    {
        m_bWait = true;
        gameObject.SetActive(false);

        transform.position = new Vector3(-1000, -1000, 0);
        // Rotation is reset together with position so a reused bullet starts unrotated.
        transform.rotation = Quaternion.identity;
    }
	
	/// <summary>
	/// 設定Bullet屬性
	/// </summary>
	public void SetAttribute( float _angel, WEAPON_COLOR _color, float _damage, int _critRatio)
	{
		// Init sets m_bWait true, and the next line overrides it; the order leaves the bullet
		// active with fresh flags.
		Init();
		m_bWait = false;

        color = _color;
		m_Attack = (int)_damage;
		m_CritRatio = _critRatio;
		
		ChangeDirection(_angel);
	}

    /// <summary>
    /// 改變子彈方向
    /// </summary>
    /// <param name="_angel"></param>
    public void ChangeDirection(float _angel)
    {
        // The angle is in degrees about z, relative to the parent.
        transform.localEulerAngles = new Vector3(0f, 0f, _angel);
    }

	/// <summary>
	/// 碰撞傷害判定
	/// </summary>
	/// <param name="_other">_other.</param>
	private void OnTriggerEnter(Collider _other)
	{
		// The latch stops a second trigger in the same flight from sending another message.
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
	/// 對BOSS爆頭攻擊
	/// </summary>
	/// <param name="_beAttacker">_be attacker.</param>
	private void AttackHeadShoot(GameObject _beAttacker)
	{
		isHeadShot = true;
		kInfo_HeadShoot.color = this.color;
		kInfo_HeadShoot.isFriend = this.isFriend;
		// The message is sent before Remove, so the receiver sees this bullet still active.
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
