/*
 * Stand-in for the UI kit's value controls: UIProgressBar and UISlider (a value 0..1; a slider
 * starts at its defaultValue) and UITextField (the text typed in, shown by a SpriteText beside it).
 */
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	float m_Value;

	public float Value
	{
		get { return m_Value; }
		set { m_Value = System.Math.Clamp(value, 0f, 1f); }
	}
}

public class UISlider : MonoBehaviour
{
	public float defaultValue;

	float m_Value;

	void Start()
	{
		Value = defaultValue;
	}

	public float Value
	{
		get { return m_Value; }
		set { m_Value = System.Math.Clamp(value, 0f, 1f); }
	}
}

public class UITextField : MonoBehaviour
{
	public string text = "";

	/// <summary>The text typed in; a SpriteText on the same object shows it, as the kit's field draws its text.</summary>
	public string Text
	{
		get { return text; }
		set
		{
			text = value ?? "";
			SpriteText shown = gameObject == null ? null : GetComponent<SpriteText>();
			if (shown != null) shown.Text = text;
		}
	}
}
