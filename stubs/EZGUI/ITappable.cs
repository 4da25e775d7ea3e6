/*
 * Stand-in for a finger's tap on the UI kit's controls: ITappable is what the console taps, and
 * EZInvoke calls a control's target method by name, as the kit's buttons do.
 */
using System.Reflection;
using UnityEngine;

/// <summary>A control that a tap reaches (buttons, toggles, radio buttons, list items, custom controls).</summary>
public interface ITappable
{
	void Tap();
}

/// <summary>Calls "Method" or the project's "Method(arg)" form on a script, any visibility.</summary>
internal static class EZInvoke
{
	internal static void Call(MonoBehaviour script, string methodName)
	{
		if (script == null || string.IsNullOrEmpty(methodName)) return;
		Invoke(script, methodName, null);
	}

	/// <summary>"Invoke_Select(12)" calls Invoke_Select with the one string argument "12".</summary>
	internal static void CallWithParam(MonoBehaviour script, string call)
	{
		if (script == null || string.IsNullOrEmpty(call)) return;
		int open = call.IndexOf('(');
		if (open < 0)
		{
			Invoke(script, call, null);
			return;
		}
		int close = call.LastIndexOf(')');
		string arg = close > open ? call.Substring(open + 1, close - open - 1) : call.Substring(open + 1);
		Invoke(script, call.Substring(0, open).Trim(), arg);
	}

	static void Invoke(MonoBehaviour script, string name, string arg)
	{
		MethodInfo m = Messages.Find(script.GetType(), name);
		if (m == null)
			Debug.LogWarning("Trying to invoke method " + name + " on " + script.GetType().Name + ", which has none.");
		else
			Messages.Call(script, m, arg);
	}
}
