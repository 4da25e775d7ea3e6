/*
 * Stand-in for the UI kit's UIRadioBtn: state 0 is on, 1 is off. A tap turns it on, turns off the
 * radio buttons beside it (same parent) and calls its method.
 */
using UnityEngine;

public class UIRadioBtn : EZControl
{
	int m_State = 1;

	public void SetState(int n)
	{
		m_State = n;
	}

	protected override void OnTap()
	{
		SetState(0);
		Transform parent = transform.parent;
		if (parent != null)
		{
			foreach (Transform sibling in parent)
			{
				UIRadioBtn other = sibling.GetComponent<UIRadioBtn>();
				if (other != null && other != this)
					other.SetState(1);
			}
		}
		CallTarget();
	}
}
