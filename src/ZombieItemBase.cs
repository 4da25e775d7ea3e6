/*
 * Base for items that enemies place and the player can damage. MSG_Game subtracts damage from hp
 * by message type. Bullet, shotgun, snipe and laser damage is scaled by
 * BossCommon.RestrainRelation on the item's and the weapon's colors. Fire bomb, ice and thunder
 * take their power unchanged. CheckHP then runs, and subclasses override it to refresh or die.
 */
using UnityEngine;

public class ZombieItemBase : MonoBehaviour {
    protected int hp;
    protected int baseHp;
    protected WEAPON_COLOR color;
        
    /// <summary>
    /// 信息中转
    /// </summary>
    /// <param name="msg"></param>
    public virtual void MSG_Game(MessageBase msg)
    {
        switch (msg.m_MsgType) //通过当前消息的类型来判断
        {
            case MESSAGE_TYPE.MSG_BATTLE:
                MsgBattle msgBattle = (MsgBattle)msg;
                NormalBullet normalBullet = msgBattle.Attacker;
                // The scaled damage is truncated: attack 15 with a factor of 1.5 takes 22.
                int damage = (int)(normalBullet.m_Attack * BossCommon.RestrainRelation(color, msgBattle.color));
                hp -= damage;
                HitEffect();
                break;
            case MESSAGE_TYPE.MSG_SHOTGUN:
                MsgShotgun msgShotgun = (MsgShotgun)msg;
                int damage1 = (int)(msgShotgun.damege*BossCommon.RestrainRelation(color, msgShotgun.color));
                 hp -= damage1;
                 HitEffect();
                break;
            case MESSAGE_TYPE.MSG_ITEM_FIREBOMB:
                MsgItemFireBomb msgItemFireBomb = (MsgItemFireBomb)msg;
                // Only bullet, shotgun and snipe hits call HitEffect.
                hp -= msgItemFireBomb.m_Power;
                break;
            case MESSAGE_TYPE.MSG_SKILL_ICE:
                MsgSkillIce msgSkillIce = (MsgSkillIce)msg;
                hp -= msgSkillIce.m_Power;
                break;
            case MESSAGE_TYPE.MSG_SKILL_THUNDER:
                MsgSkillThunder msgSkillThunder = (MsgSkillThunder)msg;
                hp -= msgSkillThunder.m_Power;
                break;
            case MESSAGE_TYPE.MSG_SNIPE:
                MsgSnipe msgSnipe = (MsgSnipe)msg;
                hp -= (int)(msgSnipe.damage*BossCommon.RestrainRelation(color,msgSnipe.color));
                HitEffect();
                break;
            case MESSAGE_TYPE.MSG_LASER:
                MsgLaser msgLaser = (MsgLaser)msg;
                hp -= (int)(msgLaser.damage * BossCommon.RestrainRelation(color, msgLaser.color));
                break;
        }
        
        // This runs for every message, including types that change no hp.
        CheckHP();
    }

    public virtual void HitEffect()
    {
    }

    public virtual void CheckHP()
    {

    }
}
