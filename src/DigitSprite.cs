/*
 * One floating battle number (BattleDigitManager's prefabs). Init takes it out of the pool, SetText
 * writes the number and PlayAnim moves it: it rises riseHeight over showTime seconds, LARGEN
 * starting at popScale times its size and shrinking back, SMALL drawn at smallScale. When the time
 * is up it hides and is free again (isUsing false).
 */
using UnityEngine;

public class DigitSprite : MonoBehaviour
{
	public SpriteText text;
	/// <summary>
	/// 正在显示，不能被重用
	/// </summary>
	public bool isUsing;

	public float showTime = 0.8f;
	public float riseHeight = 40f;
	public float popScale = 1.6f;
	public float smallScale = 0.7f;

	private Vector3 baseScale;
	private Vector3 startPosition;
	private float startScale;
	private float endScale;
	private float timer;
	private bool isPlaying;

	void Awake()
	{
		if (text == null)
		{
			text = GetComponentInChildren<SpriteText>();
			if (text == null)
			{
				text = gameObject.AddComponent<SpriteText>();
			}
		}
		baseScale = transform.localScale;
	}

	public void Init()
	{
		gameObject.SetActive(true);
		isUsing = true;
		isPlaying = false;
		timer = 0;
		transform.localScale = baseScale;
	}

	public void SetText(string _text)
	{
		text.Text = _text;
	}

	public void PlayAnim(DigitAnimType _type)
	{
		startPosition = transform.position;
		switch (_type)
		{
		case DigitAnimType.LARGEN:
			startScale = popScale;
			endScale = 1f;
			break;
		case DigitAnimType.SMALL:
			startScale = smallScale;
			endScale = smallScale;
			break;
		default:
			startScale = 1f;
			endScale = 1f;
			break;
		}
		timer = 0;
		isPlaying = true;
		transform.localScale = baseScale * startScale;
	}

	void Update()
	{
		if (!isPlaying)
		{
			return;
		}
		timer += Time.deltaTime;
		float t = timer >= showTime ? 1f : timer / showTime;
		transform.position = startPosition + new Vector3(0, riseHeight * t, 0);
		transform.localScale = baseScale * (startScale + (endScale - startScale) * t);
		if (t >= 1f)
		{
			isPlaying = false;
			isUsing = false;
			gameObject.SetActive(false);
		}
	}
}
