/*
 * Stand-in for the engine's own SpriteRenderer (a renderer of one sprite), which Item.cs names
 * with only UnityEngine imported. State only, no drawing.
 */
namespace UnityEngine
{
	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}
}
