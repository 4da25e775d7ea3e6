/*
 * Stand-in for the UI kit's PackedSprite: a sprite with a colour and numbered or named
 * animations, of which it keeps the one last played.
 */
using UnityEngine;

public class PackedSprite : MonoBehaviour
{
	public Color color = Color.white;

	int m_CurAnim = -1;
	string m_CurAnimName = "";

	public Color Color
	{
		get { return color; }
		set { color = value; }
	}

	public int CurAnimIndex
	{
		get { return m_CurAnim; }
	}

	public string CurAnimName
	{
		get { return m_CurAnimName; }
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	public void PlayAnim(int index)
	{
		m_CurAnim = index;
		m_CurAnimName = "";
	}

	public void PlayAnim(string name)
	{
		m_CurAnim = -1;
		m_CurAnimName = name ?? "";
	}
}
