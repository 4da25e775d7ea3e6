/*
 * A hurricane item with HP. Update drives three states: 0 idle, 1 growing from zero scale, 2
 * sliding left toward the fence. At the fence it deals damage a set number of times to the Fence
 * object, then dies. It also dies when its lifetime runs out or its HP reaches zero. A near
 * shotgun hit while moving knocks it back to the right. Death removes it from BattleRunningData's
 * hurricane list, fades it out and destroys it.
 */
using UnityEngine;
using System.Collections;
using EasyMotion2D;

public class Hurricane : ZombieItemBase {
    private int stateIndex;
    private Vector3 largeRate;
    private float moveSpeed;
    private float interval;
    private int frameCount;
    public int damageNum;
    public int damage;
    private EasyMotion2D.SpriteRenderer renderer;
    private GameObject attacker;
    public UIProgressBar hpBar;
    private float maxDuration;
    private bool isDead;
    private bool isback;

    void Start() {
        Init();
        isDead = false;
    }

    void Update() {
        // maxDuration is an absolute time, because SetAttribute adds Time.time to the configured
        // lifetime.
        if (!isDead && Time.time >= maxDuration)
        {
            Dead();
        }

        switch (stateIndex)
        {
            case 0:
                break;
            case 1:
                // Growth sets the scale to largeRate and then adds 0.01 each frame. Starting at
                // 0.2, the scale reaches 0.8 on the 61st frame, and the next frame switches to
                // idle.
                if (transform.localScale.x >= 0.8)
                {
                    stateIndex = 0;
                }
                else {
                    transform.localScale = largeRate;
                    largeRate += new Vector3(0.01f, 0.01f, 0.01f);
                }
                break;
            case 2:
                if (transform.position.x <= Common.FENCE_X)
                {
                    stateIndex = 0;
                    StartCoroutine(GetDamage());
                }
                else
                {
                    transform.Translate(moveSpeed * Time.deltaTime * -1, 0, 0);
                    // Each frame adds the square of the frames since move() until speed passes
                    // 150. From 1, speed goes 2, 6, 15, 31, 56, 92, 141, 205, then stops growing.
                    if (moveSpeed <= 150)
                    {
                        moveSpeed += (Time.frameCount - frameCount) * (Time.frameCount - frameCount);
                    }                        
                }
                break;
        }
    }

    public void Init()
    {
        stateIndex = 1;
        transform.localScale = Vector3.zero;
        moveSpeed = 1;
        attacker = GameObject.Find("Fence");
        largeRate = new Vector3(0.2f, 0.2f, 0.2f);
        renderer = GetComponent<EasyMotion2D.SpriteRenderer>();
        // A zero-size collider keeps it from being hit until move() gives it a 30×120×100 box.
        GetComponent<BoxCollider>().size = Vector3.zero;
        BattleRunningData.instance.birdHurricanes.Add(this.gameObject);
    }


    /// <summary>
    /// 设置龙卷风属性
    /// </summary>
    public void SetAttribute(BirdHurricaneInfo _info)
    {
        hp = baseHp = _info.hp;
        moveSpeed = _info.speed;
        damageNum = _info.damageNum;
        damage = _info.damage;
        interval = _info.interval;
        // RefreshDepth reads the current y, so it must run after the hurricane has been placed.
        maxDuration = _info.maxDuration + Time.time;

        RefeshHpBar();
        RefreshDepth();
    }

    /// <summary>
    /// 变大
    /// </summary>
    public void largen()
    {
        stateIndex = 1;
        GetComponent<SpriteAnimation>().Play(PlayMode.StopSameLayer);
    }

    /// <summary>
    /// 移动
    /// </summary>
    public void move()
    {
        stateIndex = 2;
        frameCount = Time.frameCount;
        GetComponent<BoxCollider>().size = new Vector3(30, 120, 100);
    }

    /// <summary>
    /// 龙卷风伤害
    /// </summary>
    private IEnumerator GetDamage()
    {
        MsgDamage damageMsg = new MsgDamage();
        damageMsg.m_DirectHarm = damage;
        // Hits land 1s after arrival, then every interval seconds. For example, damageNum 3 with
        // interval 0.5 hits at 1, 1.5 and 2s and dies at 2.5s.
        yield return new WaitForSeconds(1f);
        int count = 0;
        while (count < damageNum)
        {
            attacker.SendMessage("MSG_Game", damageMsg);
            count++;
            yield return new WaitForSeconds(interval);
        }

        hpBar.gameObject.SetActive(false);
        count = 0;
        Dead();
    }

    /// <summary>
    /// 消失动画
    /// </summary>
    /// <returns></returns>
    private IEnumerator DeadAnim()
    {
        int count = 0;
        // Twenty steps of 0.05 take alpha down by 1.0, one step every two frame-times.
        while (count < 20)
        {
            renderer.color.a -= 0.05f;
            count++;
            yield return new WaitForSeconds(2 * Time.deltaTime);
        }
        transform.position = new Vector3(1000, 1000, 0);
        Destroy(gameObject);
    }

    public override void CheckHP()
    {
        if (hp <= 0)
        {
            Dead();
        }
        else
        {
            RefeshHpBar();
        }
    }

    /// <summary>
    /// 刷新血条
    /// </summary>
    public virtual void RefeshHpBar()
    {
        // For example, hp 30 of baseHp 120 shows as 0.25.
        hpBar.Value = (float)hp / baseHp;
    }

    private void Dead()
    {
        // Lifetime expiry, zero HP and finishing damage can all reach this point, so the flag
        // makes the removal run only once.
        if (isDead)
            return;
        isDead = true;
        BattleRunningData.instance.birdHurricanes.Remove(this.gameObject);
        tag = "InDeadList";
        StartCoroutine(DeadAnim());
    }

    /// <summary>
    /// 刷层级
    /// </summary>
    public virtual void RefreshDepth()
    {
        // Lower sprites draw on a lower layer. For example, y=235 gives (int)23.5 + 100 = 123.
        GetComponent<EasyMotion2D.SpriteRenderer>().depth = (int)(transform.position.y / 10) + 100;
    }

    /// <summary>
    /// 信息传递
    /// </summary>
    /// <param name="msg"></param>
    public override void MSG_Game(MessageBase msg)
    {
       
        // Only near shotgun hits knock it back, only while moving, and not while a knockback is still running.
        if (msg.m_MsgType == MESSAGE_TYPE.MSG_SHOTGUN && !isback && stateIndex == 2)
        {
            if (!((MsgShotgun)msg).isFar)
                StartCoroutine(ShotBack());
        }
        // Damage and the HP check still run after a knockback starts.
        base.MSG_Game(msg);
    }

    IEnumerator ShotBack()
    {
        isback = true;
        stateIndex = 0;
        int i = 0;
        // Integer Random.Range excludes its upper bound, so the push is 3–9 physics steps of 10
        // units, which is 30–90 units.
        int e = Random.Range(3, 10);
        while (i < e)
        {
            transform.Translate(10, 0, 0);
            yield return new WaitForFixedUpdate();
            i++;
        }
        // Movement resumes in state 2.
        yield return new WaitForSeconds(Random.Range(2, 3));
        stateIndex = 2;
        isback = false;
    }
}
