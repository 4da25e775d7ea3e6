/*
 * Stand-in for the UI kit's SpriteText: the text it shows, its colour and character size. Nothing
 * is drawn; lines are the text's lines.
 */
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public float characterSize = 1f;

	void Awake()
	{
		// A sprite text draws through a mesh renderer (the code switches renderer.enabled).
		if (GetComponent<Renderer>() == null)
			gameObject.AddComponent<MeshRenderer>();
	}

	public string Text
	{
		get { return text; }
		set { text = value ?? ""; }
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	public void SetCharacterSize(float size)
	{
		characterSize = size;
	}

	/// <summary>The number of lines the text shows.</summary>
	public int GetDisplayLineCount()
	{
		return text.Split('\n').Length;
	}
}
