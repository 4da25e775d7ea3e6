/*
 * Stand-in for the UI kit's control base (ControlBase), the pointer data a control's OnInput gets
 * (POINTER_INFO), its input delegate and transition list. Tap() sends a tap's PRESS, RELEASE and
 * TAP through OnInput; on TAP the control does its own work (OnTap).
 */
using System;
using UnityEngine;

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public struct POINTER_INFO
{
	public enum INPUT_EVENT { MOVE, PRESS, DRAG, RELEASE, TAP, MOVE_OFF, RELEASE_OFF }

	public INPUT_EVENT evt;
}

/// <summary>The kit's list of state transitions; the code only names it.</summary>
public class EZTransitionList
{
}

public abstract class ControlBase : MonoBehaviour, ITappable
{
	public bool deleted;

	[NonSerialized] public EZInputDelegate inputDelegate;

	public virtual string[] States
	{
		get { return new string[0]; }
	}

	public virtual EZTransitionList GetTransitions(int index)
	{
		return null;
	}

	public virtual EZTransitionList[] Transitions
	{
		get { return null; }
		set { }
	}

	/// <summary>
	/// A control that overrides OnInput calls inputDelegate itself (SpriteButton does); for the
	/// others the base calls it. On TAP the control does what a tap does.
	/// </summary>
	public virtual void OnInput(ref POINTER_INFO ptr)
	{
		if (!HandlesInputItself() && inputDelegate != null)
			inputDelegate(ref ptr);
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && !deleted)
			OnTap();
	}

	/// <summary>What a finger's tap does: PRESS, RELEASE and TAP, on an active control only.</summary>
	public void Tap()
	{
		if (gameObject == null || !gameObject.activeInHierarchy) return;
		Send(POINTER_INFO.INPUT_EVENT.PRESS);
		Send(POINTER_INFO.INPUT_EVENT.RELEASE);
		Send(POINTER_INFO.INPUT_EVENT.TAP);
	}

	void Send(POINTER_INFO.INPUT_EVENT evt)
	{
		POINTER_INFO ptr = new POINTER_INFO();
		ptr.evt = evt;
		OnInput(ref ptr);
	}

	/// <summary>The control's own answer to a tap; nothing for a bare control.</summary>
	protected virtual void OnTap()
	{
	}

	bool HandlesInputItself()
	{
		return Messages.Find(GetType(), "OnInput").DeclaringType != typeof(ControlBase);
	}
}

/// <summary>Shared part of the kit's clickable sprite controls: their colour and the method a tap calls.</summary>
public abstract class EZControl : ControlBase
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public Color color = Color.white;

	public virtual void SetColor(Color c)
	{
		color = c;
	}

	protected override void OnTap()
	{
		CallTarget();
	}

	protected virtual void CallTarget()
	{
		EZInvoke.Call(scriptWithMethodToInvoke, methodToInvoke);
	}
}
