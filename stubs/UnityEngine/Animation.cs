/*
 * Stand-in for the engine's legacy Animation and its clips, and for Animator. Nothing moves: an
 * Animation plays named clips for their length on the game clock and fires their events in time
 * (SendMessage to its object), so code that waits on a clip goes on. A clip it lacks is made
 * blank, 0.5 s long. Animator keeps the state and parameters the code sets.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;
		public int intParameter;
		public float floatParameter;
	}

	public class AnimationClip : Object
	{
		public float length = 0.5f;
		public WrapMode wrapMode = WrapMode.Default;
		public List<AnimationEvent> events = new List<AnimationEvent>();

		public AnimationClip() { }

		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class Animation : Behaviour
	{
		List<AnimationClip> m_Clips = new List<AnimationClip>();
		AnimationClip m_Clip;
		public WrapMode wrapMode = WrapMode.Default;
		public bool playAutomatically = true;

		[NonSerialized] AnimationClip m_Playing;
		[NonSerialized] float m_Time;
		[NonSerialized] bool m_Begun;

		/// <summary>The default clip (a blank one when the object has none).</summary>
		public AnimationClip clip
		{
			get
			{
				if (m_Clip == null) m_Clip = Blank("Default");
				return m_Clip;
			}
			set { m_Clip = value; }
		}

		public bool isPlaying { get { return m_Playing != null; } }

		/// <summary>Adds a clip under its own name; the first clip added becomes the default clip.</summary>
		public void AddClip(AnimationClip clip, string newName = null)
		{
			if (newName != null) clip.name = newName;
			m_Clips.RemoveAll(c => c.name == clip.name);
			m_Clips.Add(clip);
			if (m_Clip == null) m_Clip = clip;
		}

		public AnimationClip GetClip(string name)
		{
			foreach (AnimationClip c in m_Clips)
				if (c.name == name) return c;
			return null;
		}

		public bool Play() { return Start(clip); }

		public bool Play(string animation)
		{
			AnimationClip c = GetClip(animation);
			if (c == null && m_Clip != null && m_Clip.name == animation) c = m_Clip;
			return Start(c ?? Blank(animation));
		}

		public void Stop()
		{
			m_Begun = true;
			m_Playing = null;
			m_Time = 0f;
		}

		AnimationClip Blank(string name)
		{
			var c = new AnimationClip(name, 0.5f);
			m_Clips.Add(c);
			return c;
		}

		bool Start(AnimationClip c)
		{
			m_Begun = true;
			m_Playing = c;
			m_Time = 0f;
			return true;
		}

		WrapMode ModeOf(AnimationClip c)
		{
			WrapMode mode = c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode;
			return mode == WrapMode.Default ? WrapMode.Once : mode;
		}

		/// <summary>Advances the playing clip by the frame's time and fires the events it passes.</summary>
		protected internal override void OnEngineFrame()
		{
			if (!m_Begun)
			{
				m_Begun = true;
				if (playAutomatically && m_Clip != null) Start(m_Clip);
			}
			AnimationClip c = m_Playing;
			if (c == null) return;
			float from = m_Time, to = m_Time + Time.deltaTime;
			WrapMode mode = ModeOf(c);
			if (mode == WrapMode.Loop || mode == WrapMode.PingPong)
			{
				m_Time = to;
				if (c.length <= 0f) return;
				// Each pass of the clip fires the events that fall in it.
				while (from < to && m_Playing == c)
				{
					float start = (float)Math.Floor(from / c.length) * c.length;
					FireEvents(c, from - start, Math.Min(to - start, c.length), false);
					from = start + c.length;
				}
				return;
			}
			if (to < c.length)
			{
				m_Time = to;
				FireEvents(c, from, to, false);
				return;
			}
			if (from > c.length) return;
			m_Time = mode == WrapMode.ClampForever ? c.length + 1E-06f : 0f;
			if (mode != WrapMode.ClampForever) m_Playing = null;
			FireEvents(c, from, c.length, true);
		}

		/// <summary>Sends the events whose time lies in [from, to), or [from, to] at the clip's end.</summary>
		void FireEvents(AnimationClip c, float from, float to, bool atEnd)
		{
			foreach (AnimationEvent e in c.events.ToArray())
			{
				bool inside = e.time >= from && (e.time < to || (atEnd && e.time <= to));
				if (!inside || gameObject == null) continue;
				object parameter = !string.IsNullOrEmpty(e.stringParameter) ? (object)e.stringParameter
					: e.floatParameter != 0f ? (object)e.floatParameter : (object)e.intParameter;
				gameObject.SendMessage(e.functionName, parameter, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
		Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		[NonSerialized] HashSet<string> m_Triggers = new HashSet<string>();
		[NonSerialized] string m_State;

		public void Play(string stateName) { m_State = stateName; }

		public void SetBool(string name, bool value) { m_Bools[name] = value; }

		public bool GetBool(string name)
		{
			bool value;
			return m_Bools.TryGetValue(name, out value) && value;
		}

		public void SetFloat(string name, float value) { m_Floats[name] = value; }

		public void SetTrigger(string name) { m_Triggers.Add(name); }
	}
}
