/*
 * Stand-in for EasyMotion2D's SpriteAnimation component and its play states. Play(name) plays the
 * clip of that name for its length (a name with no clip gets a blank 1 s clip, so code waiting on
 * it goes on); the clock runs each frame with Time.deltaTime times the state's speed, and each
 * clip event whose time passes is sent to the object as OnAnimEventTrigger and OnAnimaEvent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EasyMotion2D
{
	public class SpriteAnimationState
	{
		public float speed = 1f;

		internal string name;
		internal SpriteAnimationClip clip;
		/// <summary>Clip time of the current play, in seconds.</summary>
		internal float time;

		internal bool playing;
		internal bool paused;
		internal int playId;

		public float length
		{
			get { return clip.length; }
		}

		/// <summary>The clip time at which the current play ends (seconds at speed 1).</summary>
		public float endTime
		{
			get { return clip.length; }
		}
	}

	/// <summary>The states of a SpriteAnimation by clip name, enumerable as name/state pairs.</summary>
	public class SpriteAnimationStates : IEnumerable<KeyValuePair<string, SpriteAnimationState>>
	{
		readonly SpriteAnimation m_Owner;
		internal readonly Dictionary<string, SpriteAnimationState> map = new Dictionary<string, SpriteAnimationState>();

		internal SpriteAnimationStates(SpriteAnimation owner)
		{
			m_Owner = owner;
		}

		public SpriteAnimationState this[string name]
		{
			get { return m_Owner.GetState(name); }
		}

		public IEnumerator<KeyValuePair<string, SpriteAnimationState>> GetEnumerator()
		{
			return new List<KeyValuePair<string, SpriteAnimationState>>(map).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class SpriteAnimation : MonoBehaviour
	{
		public SpriteAnimationClip[] animations = new SpriteAnimationClip[0];
		/// <summary>The default clip, and after a play the clip played.</summary>
		public SpriteAnimationClip clip;

		[NonSerialized] SpriteAnimationStates m_States;

		public SpriteAnimationStates animationStates
		{
			get { return States(); }
		}

		public bool isPlaying
		{
			get
			{
				foreach (SpriteAnimationState s in States().map.Values)
					if (s.playing) return true;
				return false;
			}
		}

		SpriteAnimationStates States()
		{
			if (m_States == null)
			{
				m_States = new SpriteAnimationStates(this);
				foreach (SpriteAnimationClip c in animations)
					if (c != null) m_States.map[c.name] = new SpriteAnimationState { name = c.name, clip = c };
				if (clip != null && !m_States.map.ContainsKey(clip.name))
					m_States.map[clip.name] = new SpriteAnimationState { name = clip.name, clip = clip };
			}
			return m_States;
		}

		/// <summary>The state of the named clip; a name with no clip gets a blank clip of 1 s.</summary>
		internal SpriteAnimationState GetState(string name)
		{
			SpriteAnimationState s;
			if (!States().map.TryGetValue(name, out s))
			{
				SpriteAnimationClip blank = new SpriteAnimationClip();
				blank.name = name;
				s = new SpriteAnimationState { name = name, clip = blank };
				m_States.map[name] = s;
			}
			return s;
		}

		#region play

		public void Play()
		{
			SpriteAnimationClip c = clip != null ? clip : (animations.Length > 0 ? animations[0] : null);
			if (c != null) Play(c.name);
		}

		public void Play(PlayMode mode)
		{
			Play();
		}

		/// <summary>Plays the named clip from its start and stops the others.</summary>
		public void Play(string name)
		{
			SpriteAnimationState state = GetState(name);
			foreach (SpriteAnimationState s in m_States.map.Values)
				if (s != state) StopState(s);
			state.time = 0f;
			state.playing = true;
			state.paused = false;
			state.playId++;
			clip = state.clip;
			SpriteRenderer r = GetComponent<SpriteRenderer>();
			if (r != null) r.ShowClip(state.clip);
		}

		public void Stop()
		{
			StopAll();
		}

		public void StopAll()
		{
			foreach (SpriteAnimationState s in States().map.Values)
				StopState(s);
		}

		static void StopState(SpriteAnimationState s)
		{
			if (!s.playing && s.time == 0f) return;
			s.playing = false;
			s.paused = false;
			s.time = 0f;
			s.playId++;
		}

		public void Pause(string name)
		{
			SpriteAnimationState s;
			if (States().map.TryGetValue(name, out s)) s.paused = true;
		}

		public void Resume(string name)
		{
			SpriteAnimationState s;
			if (States().map.TryGetValue(name, out s)) s.paused = false;
		}

		#endregion

		#region clips

		/// <summary>Removes every clip and state.</summary>
		public void Clear()
		{
			animations = new SpriteAnimationClip[0];
			clip = null;
			m_States = null;
		}

		public void AddClip(SpriteAnimationClip c)
		{
			if (Array.IndexOf(animations, c) < 0)
			{
				SpriteAnimationClip[] list = new SpriteAnimationClip[animations.Length + 1];
				animations.CopyTo(list, 0);
				list[animations.Length] = c;
				animations = list;
			}
			SpriteAnimationState s;
			if (States().map.TryGetValue(c.name, out s)) s.clip = c;
			else m_States.map[c.name] = new SpriteAnimationState { name = c.name, clip = c };
		}

		/// <summary>
		/// Takes up the clips after animations (or its elements) changed: states of the same name keep
		/// their speed and play, and clip points at the new clip of its name.
		/// </summary>
		public void resetClip()
		{
			SpriteAnimationStates old = States();
			m_States = new SpriteAnimationStates(this);
			foreach (SpriteAnimationClip c in animations)
			{
				if (c == null) continue;
				SpriteAnimationState s;
				if (!old.map.TryGetValue(c.name, out s)) s = new SpriteAnimationState { name = c.name };
				s.clip = c;
				m_States.map[c.name] = s;
			}
			if (clip != null)
			{
				SpriteAnimationState s;
				if (m_States.map.TryGetValue(clip.name, out s)) clip = s.clip;
			}
		}

		#endregion

		#region clock

		protected internal override void OnEngineFrame()
		{
			foreach (SpriteAnimationState s in new List<SpriteAnimationState>(States().map.Values))
			{
				if (!s.playing || s.paused || s.speed <= 0f) continue;
				Advance(s, Time.deltaTime * s.speed);
			}
		}

		/// <summary>Moves a state's clock on, sending the events passed; a play that ends stops.</summary>
		void Advance(SpriteAnimationState s, float delta)
		{
			int id = s.playId;
			float length = s.clip.length;
			float from = s.time;
			float to = from + delta;
			if (length <= 0f || to < length)
			{
				s.time = to;
				SendEvents(s, id, from, to, false);
				return;
			}
			if (!s.clip.loops)
			{
				s.time = length;
				if (!SendEvents(s, id, from, length, true)) return;
				s.playing = false;
				return;
			}
			while (to >= length)
			{
				s.time = 0f;
				if (!SendEvents(s, id, from, length, false)) return;
				from = 0f;
				to -= length;
			}
			s.time = to;
			SendEvents(s, id, 0f, to, false);
		}

		/// <summary>Sends the events with from &lt;= time &lt; to (to included at the end); false once a receiver replayed or stopped the state.</summary>
		bool SendEvents(SpriteAnimationState s, int id, float from, float to, bool includeEnd)
		{
			if (s.clip.events.Count == 0) return true;
			List<SpriteAnimationEvent> events = new List<SpriteAnimationEvent>(s.clip.events);
			events.Sort((a, b) => a.time.CompareTo(b.time));
			foreach (SpriteAnimationEvent e in events)
			{
				if (e.time < from || e.time > to || (e.time == to && !includeEnd)) continue;
				gameObject.SendMessage("OnAnimEventTrigger", e, SendMessageOptions.DontRequireReceiver);
				gameObject.SendMessage("OnAnimaEvent", e, SendMessageOptions.DontRequireReceiver);
				if (s.playId != id || this == null) return false;
			}
			return true;
		}

		#endregion
	}
}
