/*
 * Stand-in for the UI kit's PackedSprite: a sprite with a colour and numbered or named
 * animations, of which it keeps the one last played.
 */
using UnityEngine;

public class PackedSprite : MonoBehaviour
{
	public Color color = Color.white;

	int m_CurAnim = -1;

	public Color Color
	{
		get { return color; }
		set { color = value; }
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	public void PlayAnim(int index)
	{
		m_CurAnim = index;
	}

	public void PlayAnim(string name)
	{
		m_CurAnim = -1;
	}
}
