/*
 * Sniper bullet that extends a SnipeLine behind itself while moving and fades it on removal.
 * SetLine must be called before the first move or removal, because both use the line.
 */
using UnityEngine;
using System.Collections.Generic;


public class SnipeBullet : NormalBullet
{
    private SnipeLine line;

    public void SetLine(SnipeLine _line, Vector3 _position, WEAPON_COLOR _color)
    {
        line = _line;
        line.gameObject.SetActive(true);
        line.SetPosition(_position, _color);
    }

    /// <summary>
    /// 加入物件池
    /// </summary>
    protected override void Remove()
    {
        // The fade starts before the base method parks the bullet off screen.
        line.FadeLine();

        base.Remove();
    }

    /// <summary>
    /// 子彈移動
    /// </summary>
    protected override void Move()
    {
        base.Move();
        line.DrawLine(transform.position);
    }

}
