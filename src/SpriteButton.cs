/*
 * Turns a sprite into a pressable control. It adds a trigger box collider when none exists and
 * reports presses and drags through pressCallBack with flagKey. Other pointer events fall through
 * to ControlBase, and the state and transition members are left empty.
 */
using UnityEngine;


public class SpriteButton : ControlBase
{
    public string flagKey;
    public PressEventCallback pressCallBack = null;
    public bool isDestoryCollider = false;

    void Awake()
    {
        // Setting isDestoryCollider skips collider setup. An existing BoxCollider keeps its own
        // size; otherwise a 64 by 64 trigger with zero depth is added.
        if (isDestoryCollider) return;
        if (gameObject.GetComponent(typeof(BoxCollider)) != null)
            return;
        var bc = (BoxCollider)gameObject.AddComponent(typeof(BoxCollider));
        if (bc != null)
        {
            bc.isTrigger = true;
            bc.size = new Vector3(64, 64, 0);
        }

    }

    public void SetBoxSize(Vector3 _box)
    {
        var bc = (BoxCollider)gameObject.GetComponent(typeof(BoxCollider));
        if (bc != null)
        {
            bc.size = _box;
        }
    }

    public override void OnInput(ref POINTER_INFO ptr)
    {
        if (deleted) return;

        // inputDelegate sees the pointer before this control acts on it, and base.OnInput runs
        // last.
        if (inputDelegate != null)
            inputDelegate(ref ptr);


        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.MOVE:
                break;
            case POINTER_INFO.INPUT_EVENT.PRESS:
            // DRAG shares the PRESS case, so the callback can fire on every drag event and not
            // only on the first press.
            case POINTER_INFO.INPUT_EVENT.DRAG:
                if (pressCallBack != null)
                    pressCallBack(flagKey);
                break;
            case POINTER_INFO.INPUT_EVENT.RELEASE:
            case POINTER_INFO.INPUT_EVENT.TAP:
                break;
            case POINTER_INFO.INPUT_EVENT.MOVE_OFF:
            case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
                break;
        }
        base.OnInput(ref ptr);
    }


    #region ControlBase 实现

    public override string[] States
    {
        get { return null; }
    }

    public override EZTransitionList GetTransitions(int index)
    {
        return null;
    }

    public override EZTransitionList[] Transitions
    {
        get
        {
            return null;
        }
        set
        {
        }
    }
    #endregion
}
