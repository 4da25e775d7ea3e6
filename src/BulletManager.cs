/*
 * Pools bullets by BULLET_TYPE and sniper lines in queues used as rings. The head is reused only
 * when it is idle. Whatever is handed out, new or reused, goes back on the tail. The static
 * instance is set in Start, so it is not available to callers that run before then.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BulletManager : MonoBehaviour
{
	public static  BulletManager instance;			///< 方便存取
	
	public NormalBullet[]	bullet;
	public SnipeLine		snipeLine;
	
	public Queue<SnipeLine> linePool;						///< 線物件池
	public Dictionary<BULLET_TYPE, Queue<NormalBullet>> bulletPool;	///< 子彈物件池
	
	private NormalBullet	bulletNew;
	
	// Use this for initialization
	void Start ()
	{
		instance = this;
		
		bulletPool = new Dictionary<BULLET_TYPE, Queue<NormalBullet>>();
		
		linePool = new Queue<SnipeLine>();
		// The `<=` bound creates bullet.Length + 1 queues, keyed 0 through bullet.Length.
		for (int i = 0; i <= bullet.Length; ++ i)
		{
			bulletPool.Add((BULLET_TYPE)i, new Queue<NormalBullet>());
		}
	}
	
	#region 自定義Function
	/// <summary>
	/// 產生子彈
	/// </summary>
	/// <returns>The bullet.</returns>
	/// <param name="_type">_type.</param>
	public NormalBullet CreateBullet(BULLET_TYPE _type)
	{
		// Only the head is checked: a busy head means a new instance even if idle bullets sit
		// further back.
		if (bulletPool[_type].Count <= 0 || !bulletPool[_type].Peek().m_bWait) // 先試看是否再佇列頭有未啟用可用的遊戲物件
		{
			bulletNew = (NormalBullet)Instantiate(bullet[(int)_type], new Vector3(-1000, -1000, 0), Quaternion.identity);
		}
		else  // 直接拿佇列頭的那個物件回來用
		{
			bulletNew = bulletPool[_type].Dequeue();
		}
		bulletPool[_type].Enqueue(bulletNew);
		// Reactivated here, but m_bWait stays true until the caller runs
		// NormalBullet.SetAttribute.
		bulletNew.gameObject.SetActive(true);
		
		return bulletNew;
	}
	
	public SnipeLine CreateLine()
	{
		SnipeLine _lineTemp = null;
		// Idle means inactive; lines are not activated here, since SnipeBullet.SetLine does that.
		if (linePool.Count <= 0 || linePool.Peek().gameObject.activeSelf) // 先試看是否再佇列頭有未啟用可用的遊戲物件
		{
			_lineTemp = (SnipeLine)Instantiate(snipeLine, new Vector3(-1000, -1000, 0), Quaternion.identity);
		}
		else  // 直接拿佇列頭的那個物件回來用
		{
			_lineTemp = linePool.Dequeue();
		}
		linePool.Enqueue(_lineTemp);			// 拿完物件後，把它放回佇列尾
		return _lineTemp;
	}
	#endregion
}
