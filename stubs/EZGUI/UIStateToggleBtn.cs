/*
 * Stand-in for the UI kit's UIStateToggleBtn: a button with numbered, named states that a tap
 * steps through (ToggleState) before it calls its method, and numbered animations (PlayAnim).
 */
using UnityEngine;

public class UIStateToggleBtn : EZControl
{
	/// <summary>State names by number; states past the list have their number as name.</summary>
	public string[] stateNames = { "Normal", "Event" };

	int m_State;
	int m_CurAnim;

	void Awake()
	{
		// A sprite control draws through a mesh renderer (the code switches renderer.enabled).
		if (GetComponent<Renderer>() == null)
			gameObject.AddComponent<MeshRenderer>();
	}

	public int StateNum
	{
		get { return m_State; }
	}

	public string StateName
	{
		get { return m_State >= 0 && m_State < stateNames.Length ? stateNames[m_State] : m_State.ToString(); }
	}

	public int CurAnimIndex
	{
		get { return m_CurAnim; }
	}

	/// <summary>Shows state n with its animation of the same number.</summary>
	public void SetState(int n)
	{
		m_State = n;
		m_CurAnim = n;
	}

	public void ToggleState()
	{
		int count = stateNames.Length > 0 ? stateNames.Length : 1;
		SetState((m_State + 1) % count);
	}

	public void PlayAnim(int index)
	{
		m_CurAnim = index;
	}

	protected override void OnTap()
	{
		ToggleState();
		CallTarget();
	}
}
