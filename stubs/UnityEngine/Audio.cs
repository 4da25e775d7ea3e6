/*
 * Stand-in for the engine's audio and particle components. No sound or particle is made: an
 * AudioSource plays its clip for the clip's length (on the real clock, as sound ignores
 * timeScale) unless it loops, and a ParticleSystem keeps its play state.
 */
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;

		/// <summary>A clip of that name and length, for scene builders.</summary>
		public static AudioClip Create(string name, float length)
		{
			return new AudioClip { name = name, length = length };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute;
		public bool loop;

		[NonSerialized] bool m_Playing;
		[NonSerialized] float m_Time;
		[NonSerialized] bool m_Paused;

		public bool isPlaying { get { return m_Playing; } }

		/// <summary>Plays the clip from the start, or from where Pause left it.</summary>
		public void Play()
		{
			if (clip == null) return;
			if (!m_Paused) m_Time = 0f;
			m_Paused = false;
			m_Playing = true;
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
			m_Time = 0f;
		}

		public void Pause()
		{
			if (m_Playing) m_Paused = true;
			m_Playing = false;
		}

		protected internal override void OnEngineFrame()
		{
			if (!m_Playing) return;
			if (clip == null) { Stop(); return; }
			m_Time += Time.unscaledDeltaTime;
			if (m_Time < clip.length) return;
			if (loop) m_Time = clip.length > 0f ? m_Time % clip.length : 0f;
			else Stop();
		}
	}

	public class ParticleSystem : Component
	{
		[NonSerialized] bool m_Playing;

		public bool isPlaying { get { return m_Playing; } }

		public void Play() { m_Playing = true; }

		public void Stop() { m_Playing = false; }
	}
}
