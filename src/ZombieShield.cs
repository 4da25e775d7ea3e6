/*
 * Defines the shield carried by shielded zombies and bosses. It is its own hittable object, with
 * HP, colour and a master type. EnemyZombie03 sets it up through SetAttribute and
 * ChangeShieldState and forwards animation and death events to it. ChangeShieldState copies every
 * animation clip and shows only the sub-sprites whose index matches the state. CheckHP switches
 * the state at half HP. When HP runs out, it tags the shield "InDeadList" and deactivates it, and
 * a type 11 master is made to move faster.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EasyMotion2D;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;
using CombatState;

public class ZombieShield : ZombieItemBase
{
    /// <summary>
    /// PlayAnim puts this string in front of each clip name.
    /// </summary>
    public string                    name;
    public EnemySpuerBase            master;
    public ENEMY_TYPE                masterType;
    public int                       state;
    public SpriteAnimation           spriteAnimation;
    public SpriteRenderer            spriteRender;

    private bool                     isChangeState;
    private bool                     isSingle;
    private string                   currentAnimName;
    private float                    hitEffectRate;
    private float                    hitEffectTime;
    private void Start()
    {
        spriteAnimation = GetComponent<SpriteAnimation>();
        spriteRender = GetComponent<SpriteRenderer>();

        // HitEffect plays at most once per 0.3 seconds.
        hitEffectRate = 0.3f;
    }

    public void SetAttribute(int _baseHp, WEAPON_COLOR _color, ENEMY_TYPE _type)
    {
        tag = "Enemy";
        hp = _baseHp;
        baseHp = _baseHp;
        color = _color;
        masterType = _type;
    }

    public void PlayAnim(string _animName)
    {
        currentAnimName = _animName;
        spriteAnimation.StopAll();
        // Other clips are stopped first, so only the requested clip plays. The name is stored so
        // ChangeShieldState can replay it.
        spriteAnimation.Play(name + _animName);
    }

    public void MoveBoxCollider(int offy)
    {
        Vector3 temp = GetComponent<BoxCollider>().center;
        GetComponent<BoxCollider>().center = new Vector3(temp.x, temp.y + offy, temp.z);
    }

    public void SetRenderDepth(int _depth)
    {
        // One below the depth passed in.
        spriteRender.depth = _depth - 1;
    }

    // 持续时间内动画停止
    public void Reset(float _duration)
    {
        StartCoroutine(IReset(_duration));
    }

    private IEnumerator IReset(float _duration)
    {
        // Pauses whichever clip is current and restarts that same clip after the duration.
        string clipname = spriteAnimation.clip.name;
        spriteAnimation.Pause(clipname);
        yield return new WaitForSeconds(_duration);
        // If the shield was tagged dead during the wait, it is not restarted.
        if (tag != "InDeadList")
        {
            spriteAnimation.StopAll();
            spriteAnimation.Play(clipname);
        }
    }

    public void ChangeShieldState(int _state)
    {
        state = _state;
        for (int i = 0, n = spriteAnimation.animations.Length; i < n; ++i)
        {
            // Each clip is copied, its sub-sprite visibility is set, and it is re-initialised
            // before it replaces the original. The change therefore reaches every animation of the
            // shield.
            SpriteAnimationClip clip = SpriteAnimationClip.Duplicate(spriteAnimation.animations[i], true);
            foreach (SpriteAnimationComponent item in clip.subComponents)
            {
                // Only sub-sprites whose index equals the state stay visible. For example, state 4
                // shows index 4 and hides the rest.
                if (item.index == _state)
                {
                    item.visible = true;
                }
                else
                {
                    item.visible = false;
                }
            }
            clip.Init(true);
            spriteAnimation.animations[i] = clip;
        }

        // Resets the animation so the replaced clips are used, then restarts the current animation
        // with the new look.
        spriteAnimation.resetClip();
        PlayAnim(currentAnimName);
    }

    public override void HitEffect()
    {
        // hitEffectTime starts at 0, so effects and sound are also held back until 0.3 seconds of
        // game time have passed.
        if (Time.time >= hitEffectTime + hitEffectRate)
        {
            hitEffectTime = Time.time;
            SoundController.m_pIns.PlaySoundByNameSolo("EnemyShield");
            GameObject effectTest = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.Effect_Restrained);
            effectTest.transform.position = transform.position;
        }
    }

    // 主人死了，死亡效果不同
    public void MasterDied(Vector3 scale)
    {
        // A boss shield plays its Dead clip when active and keeps its object. Any other shield is
        // deactivated at once.
        if (masterType == ENEMY_TYPE.ENEMY_BOSS_01)
        {
            if (gameObject.activeSelf)
            {
                spriteAnimation.StopAll();
                tag = "InDeadList";
                PlayAnim("Dead");
            }
        }
        else
        {
            spriteAnimation.StopAll();
            tag = "InDeadList";
            gameObject.SetActive(false);
        }
    }

    public override void CheckHP()
    {
        if (masterType == ENEMY_TYPE.ENEMY_ZOMBIE_07 || masterType == ENEMY_TYPE.ENEMY_ZOMBIE_11)
        {
            // Integer half of base HP. For example, with base 301 the switch to state 5 happens at
            // 150 or less. isChangeState keeps it to one time.
            if (hp <= (int)(baseHp * 0.5f) && !isChangeState)
            {
                ChangeShieldState(5);
                isChangeState = true;
            }
        }

        // A boss shield switches to state 2 at the same half-HP mark.
        if (masterType == ENEMY_TYPE.ENEMY_BOSS_01 && hp <= (int)(baseHp * 0.5f) && !isChangeState)
        {
            ChangeShieldState(2);
            isChangeState = true;
        }


        // Tagging "InDeadList" first keeps IReset from restarting the animation.
        if (hp <= 0)
        {
            tag = "InDeadList";
            spriteAnimation.StopAll();
            if (masterType == ENEMY_TYPE.ENEMY_BOSS_01)
            {
                PlayAnim("Dead");
                spriteAnimation.StopAll();
                gameObject.SetActive(false);
            }
            else
            {
                if (isSingle)
                {
                    gameObject.SetActive(false);
                    Destroy(this);
                }
                else
                {
                    int _color = 1;
                    if (masterType == ENEMY_TYPE.ENEMY_ZOMBIE_07)
                    {
                        _color = 4;
                    }
                    else if (masterType == ENEMY_TYPE.ENEMY_ZOMBIE_11)
                    {
                        _color = 4;
                        // Breaking a type 11 shield doubles the master's current and base move
                        // speed and starts its Flury flash.
                        EnemyZombie03 mster = master as EnemyZombie03;
                        mster.m_MoveSpeed *= 2f;
                        mster.m_BaseMoveSpeed *= 2f;
                        mster.Flury();
                    }
                    else
                    {
                        _color = (int)color;
                    }
                    // The effect scale comes from the parent's localScale, which is the master's
                    // transform that EnemyZombie03 passes to MasterDied.
                    EffectFactory.m_pInstance.PlayShieldDead(transform.position, transform.parent.localScale, _color, spriteRender.depth);
                    spriteAnimation.StopAll();

                    gameObject.SetActive(false);
                }
            }
        }
    }
}
