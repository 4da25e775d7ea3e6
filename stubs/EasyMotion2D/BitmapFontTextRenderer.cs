/*
 * Stand-in for EasyMotion2D's BitmapFontTextRenderer: the text it shows. Nothing is drawn.
 */
using UnityEngine;

namespace EasyMotion2D
{
	public class BitmapFontTextRenderer : MonoBehaviour
	{
		public string text = "";
	}
}
