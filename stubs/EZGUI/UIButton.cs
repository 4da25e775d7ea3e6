/*
 * Stand-in for the UI kit's UIButton: a tap calls scriptWithMethodToInvoke's methodToInvoke, and
 * the project's own methodWithParam "Method(arg)" with the text in the parentheses as the one
 * string argument.
 */
using UnityEngine;

public class UIButton : EZControl
{
	public string methodWithParam = "";

	protected override void CallTarget()
	{
		base.CallTarget();
		EZInvoke.CallWithParam(scriptWithMethodToInvoke, methodWithParam);
	}
}
