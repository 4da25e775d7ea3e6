/*
 * Hurricane skill. A boss outside the open range -50 to 0 on x first walks to x = 0, then plays
 * the skill clip while drifting along x. The Skill event spawns hurricaneNum hurricanes around the
 * boss's row, enlarges them and slows the drift. HurricaneOut sets them moving, and HurricaneEnd
 * reverses the drift. ProcessLogic must run every frame to drive the walk and the drift.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class BirdSkillHurricane : BossSkillBase
{

    float flySpeed;
    bool isSkillFly;
	#region 
	Vector2 position;
    BirdHurricaneInfo skillInfo;
    List<Hurricane> hurricaneList;

    public BirdSkillHurricane(BossBase _boss, GameObject _beAttacker = null)
    {
        boss = _boss;
        beAttacker = _beAttacker;
        hurricaneList = new List<Hurricane>();
    }

    public override void SetAttribute(BossSkillInfo info)
    {
        skillInfo = (BirdHurricaneInfo)info;
    }

    public override void SkillInit()
    {
        skillName = "Skill1";
        // Speed is reset on each cast because the Skill and HurricaneEnd events change it.
        flySpeed = 120.0f;
        // The list holds only this cast's hurricanes, so HurricaneOut moves none from earlier
        // casts.
        hurricaneList.Clear();
        if (boss.transform.position.x >= 0)
        {
            isSkillFly = false;
            position = new Vector2(0, boss.transform.position.y);
            boss.AnimationPlay("Walk");
        }
        else if (boss.transform.position.x <= -50)
        {
            isSkillFly = false;
            position = new Vector2(0, boss.transform.position.y);
            boss.AnimationPlay("Walk");
        }
        else
        {
            isSkillFly = true;
            boss.AnimationPlay(skillName);
        }
    }

    public override void ProcessLogic()
    {
        if (isSkillFly)
        {
            boss.transform.Translate(Time.deltaTime * flySpeed * 1.0f, 0, 0);

            // The speed grows by 0.1 each frame, not each second.
            flySpeed += 0.1f;
        }
        else
        {
            Vector2 direction = (position - (Vector2)boss.transform.position).normalized;
            // The walk ends within two frames of travel. At a speed of 50 and 0.02 s per frame,
            // that is 2 units. The boss is not snapped onto the point.
            if ((position - (Vector2)boss.transform.position).magnitude <= 2 * boss.currentSpeed * Time.deltaTime)
            {
                isSkillFly = true;
                boss.AnimationPlay(skillName);
            }
            else
            {
                boss.transform.Translate(direction * boss.currentSpeed * Time.deltaTime);
            }
        }
    }

    public override void ProcessAnimEvent(EasyMotion2D.SpriteAnimationEvent evt)
    {
        if (evt.stringParameter.Equals("HurricaneOut"))
        {
            foreach (Hurricane hurricane in hurricaneList)
            {
                hurricane.move();
            }
        }
        else if (evt.stringParameter.Equals("Skill"))
        {
            boss.ShowReleaseAnim();

            SoundController.m_pIns.PlaySoundByNameSolo("BigBirdSkill");

            for (int i = 0;i < skillInfo.hurricaneNum; i++)
            {
                // With 3 hurricanes, middle is 1, so offsets -1, 0 and 1 centre them on the boss's
                // row. With 4, offsets -2 to 1 put the extra one on the negative side. The +0.5
                // places each at the middle of its row.
                int middle = skillInfo.hurricaneNum / 2;
                float y = Common.ENEMY_SPAWN_MIN_X + (((BirdZombie)boss).row + (i - middle) + 0.5f) * Common.ENEMY_SPAWN_ROW_WIDTH;
                Vector3 position = new Vector3(((BirdZombie)boss).hurricanePostition.transform.position.x, y, 0);
                Hurricane hurricane = (Hurricane)Instantiate(((BirdZombie)boss).hurricane, position, Quaternion.identity);
				hurricane.name = "hurricane" + i + UnityEngine.Random.Range (1, 100);
                hurricane.SetAttribute(skillInfo);
                hurricane.largen();
                // This runs once per hurricane, so three hurricanes cut the drift to 0.3³ = 0.027
                // of its speed.
                flySpeed *= 0.3f;
                hurricaneList.Add(hurricane);
            }
        }
        else if (evt.stringParameter.Equals("HurricaneEnd"))
        {
            // A negative speed sends the boss back along x. It still changes by 0.1 each frame.
            flySpeed = -100;
        }
    }

	#endregion
}
