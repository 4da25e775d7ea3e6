/*
 * Sets up the bird boss. It registers the hurricane and swoop skills, shifts the body by its
 * offset from the shadow and swaps in its own attack state. The NewBird type also gets a new head.
 * Body and shadow depth both follow the shadow's height. ReleaseSkill picks the hurricane until
 * enough hurricanes exist.
 */
using System;
using UnityEngine;

public class BirdZombie : BossBase
{
    public GameObject shadow;
    public Hurricane hurricane;
    public GameObject hurricanePostition;
    public EasyMotion2D.Sprite newHead;

    public override void Init()
    {
        base.Init();

        // ReleaseSkill relies on this order: index 0 is the hurricane and index 1 is the swoop.
        skillList.Add(new BirdSkillHurricane(this));
        skillList.Add(new BirdSkillSubduction(this));

        BossSkillInit(bossinfo.skillinfo);

        //调整阴影
        transform.Translate(0, (transform.position.y - shadow.transform.position.y), 0);

        OverRideState(BOSS_STATE.ATTACK, new BirdAttackState(this));

        if (bossinfo.type == BOSS_TYPE.NewBird)
        {
            ChangeEquip("/root/upper body/head", newHead);
        }
    }

    public override void RefreshDepth()
    {
        EasyMotion2D.SpriteRenderer shadowSprite = shadow.GetComponent<EasyMotion2D.SpriteRenderer>();
        if (null != spriteRenderer && null != shadowSprite)
        {
            spriteRenderer.depth = (int)(shadow.transform.position.y/10 ) + 100;
            shadowSprite.depth = (int)(shadow.transform.position.y / 10) + 100;
        }
    }

    public override void ReleaseSkill()
    {
        int skilltestvalue = 100;

        // With a ShotgunHitNumber of 2, three or more hurricanes force the swoop. Below that the
        // hurricane is always chosen, since the integer Range(0, 100) never reaches 100.
        if(BattleRunningData.instance.birdHurricanes.Count >= CombatData.m_pIns.ShotgunHitNumber + 1)
        {
         skilltestvalue = 0;   
        }

        if (UnityEngine.Random.Range(0, 100) < skilltestvalue)
        {
            SetSkill(skillList[0]);
        }
        else
        {
            SetSkill(skillList[1]);
        }
    }
}
