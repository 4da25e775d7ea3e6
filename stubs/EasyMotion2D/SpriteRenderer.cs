/*
 * Stand-in for EasyMotion2D's drawing side: Sprite (an image asset), SpriteRenderer (depth, colour,
 * the sprites attached to it and the part transforms of the clip it shows) and SpriteTransform (a
 * part whose sprite can be overridden). Nothing is drawn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EasyMotion2D
{
	public class Sprite : UnityEngine.Object
	{
	}

	public class SpriteTransform
	{
		/// <summary>The part's '/'-separated path.</summary>
		public string path = "";
		public Sprite overrideSprite;
	}

	public class SpriteRenderer : MonoBehaviour
	{
		public int depth;
		public Color color = Color.white;

		[NonSerialized] List<Sprite> m_Attached = new List<Sprite>();
		[NonSerialized] Dictionary<string, SpriteTransform> m_Transforms = new Dictionary<string, SpriteTransform>();

		/// <summary>Drops the attached sprites and their part transforms.</summary>
		public void Clear()
		{
			m_Attached.Clear();
			m_Transforms.Clear();
		}

		public void AttachSprite(Sprite sprite)
		{
			if (sprite == null) return;
			m_Attached.Add(sprite);
			AddTransform(sprite.name);
		}

		/// <summary>Commits the attached sprites; with nothing drawn there is nothing more to do.</summary>
		public void Apply()
		{
		}

		/// <summary>The part at this path among the attached sprites and the shown clip's parts, or null.</summary>
		public SpriteTransform GetSpriteTransform(string path)
		{
			SpriteTransform t;
			return path != null && m_Transforms.TryGetValue(path, out t) ? t : null;
		}

		/// <summary>Takes up the parts of the clip its SpriteAnimation plays.</summary>
		internal void ShowClip(SpriteAnimationClip clip)
		{
			foreach (SpriteAnimationComponent c in clip.subComponents)
				if (c != null) AddTransform(c.fullPath);
		}

		void AddTransform(string path)
		{
			if (string.IsNullOrEmpty(path) || m_Transforms.ContainsKey(path)) return;
			m_Transforms[path] = new SpriteTransform { path = path };
		}
	}
}
