/*
 * Base component for bullets: an integer speed field and an overridable, empty SetAttribute hook.
 */
using UnityEngine;

/// <summary>
/// 子彈父類
/// </summary>
public class BulletBase : MonoBehaviour
{
    public int speed = 0;

    public virtual void SetAttribute()
    {

    }
}
