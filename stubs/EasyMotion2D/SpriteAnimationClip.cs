/*
 * Stand-in for EasyMotion2D's clip data: SpriteAnimationClip (a named clip with a length, frame
 * rate, wrap mode, sprite components and timed events), SpriteAnimationComponent,
 * SpriteAnimationKeyFrame and SpriteAnimationEvent.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EasyMotion2D
{
	public class SpriteAnimationEvent
	{
		/// <summary>Clip time in seconds at which the event is sent.</summary>
		public float time;
		public string stringParameter = "";
	}

	public class SpriteAnimationKeyFrame
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class SpriteAnimationComponent
	{
		public string name = "";
		/// <summary>'/'-separated path of the part in the sprite tree.</summary>
		public string fullPath = "";
		/// <summary>Indexes of the child parts in the clip's subComponents.</summary>
		public int[] children = new int[0];
		public SpriteAnimationKeyFrame[] keyFrames = new SpriteAnimationKeyFrame[0];
		public bool visible = true;
		public int index;
	}

	public class SpriteAnimationClip : Object
	{
		/// <summary>Seconds one play lasts at speed 1.</summary>
		public float length = 1f;
		public int frameRate = 30;
		/// <summary>Loop and PingPong play on; any other mode ends after one play.</summary>
		public WrapMode wrapMode = WrapMode.Once;
		public SpriteAnimationComponent[] subComponents = new SpriteAnimationComponent[0];
		public List<SpriteAnimationEvent> events = new List<SpriteAnimationEvent>();

		internal bool loops
		{
			get { return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong; }
		}

		/// <summary>A copy of the clip with its own events; deep also copies its components and key frames.</summary>
		public static SpriteAnimationClip Duplicate(SpriteAnimationClip source, bool deep)
		{
			SpriteAnimationClip copy = new SpriteAnimationClip();
			copy.name = source.name;
			copy.length = source.length;
			copy.frameRate = source.frameRate;
			copy.wrapMode = source.wrapMode;
			copy.subComponents = new SpriteAnimationComponent[source.subComponents.Length];
			for (int i = 0; i < source.subComponents.Length; i++)
			{
				SpriteAnimationComponent c = source.subComponents[i];
				if (c == null || !deep)
				{
					copy.subComponents[i] = c;
					continue;
				}
				SpriteAnimationComponent nc = new SpriteAnimationComponent();
				nc.name = c.name;
				nc.fullPath = c.fullPath;
				nc.children = (int[])c.children.Clone();
				nc.visible = c.visible;
				nc.index = c.index;
				nc.keyFrames = new SpriteAnimationKeyFrame[c.keyFrames.Length];
				for (int k = 0; k < c.keyFrames.Length; k++)
				{
					SpriteAnimationKeyFrame f = c.keyFrames[k];
					nc.keyFrames[k] = f == null ? null : new SpriteAnimationKeyFrame { sprite = f.sprite, color = f.color };
				}
				copy.subComponents[i] = nc;
			}
			foreach (SpriteAnimationEvent e in source.events)
				copy.events.Add(new SpriteAnimationEvent { time = e.time, stringParameter = e.stringParameter });
			return copy;
		}

		/// <summary>Readies the clip after its components were changed; it keeps no derived data to rebuild.</summary>
		public void Init(bool force)
		{
		}
	}
}
