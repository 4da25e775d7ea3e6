/*
 * Walks the boss left at its current speed each tick, switching to attack once it is close enough
 * to the fence and destroying it beyond the dead-line bounds.
 */
using UnityEngine;

public class BossStateMove : BossStateBase
{
    private Vector2 direction;
     private Vector2 destination;              //boss移动的目的地

    public BossStateMove(BossBase _boss)
    {
        boss = _boss;
        state = BOSS_STATE.MOVE;
    }

    public override void BeginState()
    {
        boss.AnimationPlay("Walk");
        boss.RefreshDepth();

		direction = new Vector2(-1, 0);    //统一向左移动
    }


    public override void ProcessLogic()
    {
		boss.transform.Translate(boss.currentSpeed * direction * Time.deltaTime);

        // Only x is compared; e.g. x=5, FENCE_X=2, attackDistance=3 gives 3 <= 3, so the attack
        // begins.
        if (boss.transform.position.x - Common.FENCE_X <= boss.attackDistance)
        {
            boss.ChangeState(BOSS_STATE.ATTACK);
        }
        
        // The bounds are symmetric around the origin on both axes.
        if (boss.transform.position.x > Common.DEAD_LINE_X || boss.transform.position.x < -Common.DEAD_LINE_X || boss.transform.position.y > Common.DEAD_LINE_Y || boss.transform.position.y < -Common.DEAD_LINE_Y)
        {
            boss.DestorySelf();
        }
    }
}
