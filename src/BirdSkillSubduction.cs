/*
 * Swoop skill. The boss walks to x = 160 on its own row, mirrored while heading right, then plays
 * the skill clip. Animation events then drive a small state machine. FlyBegin lifts the boss up
 * and left. Subduction dives it down and left, moving the shadow by the opposite height.
 * SubductionEnd stops all motion and sends the configured swoop damage to its target.
 */
using System;
using UnityEngine;

public class BirdSkillSubduction : BossSkillBase
{

	#region 
    int flyState;
    Vector2 position;
    Vector2 direction;
    int damage;


    public BirdSkillSubduction(BossBase _boss, GameObject _beAttacker = null)
    {
        boss = _boss;
        beAttacker = _beAttacker;
        // The constructor already calls SkillInit. So creating the skill in BirdZombie.Init plays
        // Walk and needs boss.HpBar to exist at that point.
        SkillInit();
    }

    public override void SetAttribute(BossSkillInfo info)
    {
        damage = ((BirdSubductionInfo)info).damage;
    }

    public override void SkillInit()
    {
        skillName = "Skill2";
        boss.AnimationPlay("Walk");
        // State 0 waits for events, 1 walks, 2 rises and 3 dives. State 4, or any other value,
        // matches no case and stands still.
        flyState = 1;
        position = new Vector2(160, boss.transform.position.y);
        direction = (position - (Vector2)boss.transform.position).normalized;
        // Only a rightward walk mirrors the boss and its health bar. A leftward one keeps the
        // current scale.
        if (direction.x > 0)
        {
            boss.transform.localScale = new Vector3(-1, 1, 1);
            boss.HpBar.gameObject.transform.localScale = new Vector3(-1, 1, 1);
        }
    }

    public override void ProcessLogic()
    {
        switch (flyState)
        {
            case 0:
                return;

            case 1:
                if ((position - (Vector2)boss.transform.position).magnitude <= 2 * boss.currentSpeed * Time.deltaTime)
                {
                    // Body scale is always reset to 1 on arrival. The health bar is reset only
                    // when it was mirrored.
                    boss.transform.localScale = new Vector3(1, 1, 1);
                    if (direction.x > 0)
                    {
                        boss.HpBar.gameObject.transform.localScale = new Vector3(1, 1, 1);
                    }
                    boss.AnimationPlay(skillName);
                    flyState = 0;
                }
                else
                {
                    boss.transform.Translate(direction * boss.currentSpeed * Time.deltaTime);
                }
                break;

            //向上飞
            case 2:
                boss.transform.Translate(-80.0f * Time.deltaTime, 74 * Time.deltaTime, 0);
                ((BirdZombie)boss).shadow.transform.Translate(0, -74 * Time.deltaTime, 0);
                break;

            //向下飞
            case 3:
                // Over 0.5 s the dive moves the boss 100 left and 50 down.
                boss.transform.Translate(-200.0f * Time.deltaTime, -100 * Time.deltaTime, 0);
                ((BirdZombie)boss).shadow.transform.Translate(0, 100 * Time.deltaTime, 0);
                break;
        }
    }

    public override void ProcessAnimEvent(EasyMotion2D.SpriteAnimationEvent evt)
    {
        if (evt.stringParameter.Equals("FlyBegin"))
        {
			boss.ShowReleaseAnim ();
            flyState = 2;
        }
        else if (evt.stringParameter.Equals("Subduction"))
        {
            SoundController.m_pIns.PlaySoundByNameSolo("BigBirdSkill");
            flyState = 3;
        }
        else if (evt.stringParameter.Equals("SubductionEnd"))
        {
            // Nothing here returns to state 1, so another cast needs SkillInit to run again.
            flyState = 4;
            MsgDamage msgdamage = new MsgDamage();
            msgdamage.m_DirectHarm = damage;
            boss.attactTraget.SendMessage("MSG_Game", msgdamage);
        }
    }



	#endregion
}
