/*
 * Stand-in for the engine's Component, Transform (a real parent/child tree with local and world
 * position, rotation and scale), Behaviour and MonoBehaviour (coroutines, Invoke, messages).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject == null ? null : m_GameObject.transform; } }

		internal override string GetName() { return m_GameObject == null ? base.GetName() : m_GameObject.name; }
		internal override void SetName(string value) { if (m_GameObject == null) base.SetName(value); else m_GameObject.name = value; }

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		/// <summary>Called by the player loop once a frame on every component of an active object.</summary>
		protected internal virtual void OnEngineFrame() { }

		public T GetComponent<T>() where T : Component { return m_GameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		[NonSerialized] internal List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalPosition = Vector3.zero;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		internal void CopyLocal(Transform source)
		{
			m_LocalPosition = source.m_LocalPosition;
			m_LocalRotation = source.m_LocalRotation;
			m_LocalScale = source.m_LocalScale;
		}

		internal void AttachTo(Transform parent)
		{
			if (m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = parent;
			if (parent != null) parent.m_Children.Add(this);
		}

		#region position

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 lossyScale
		{
			// Scales are multiplied axis by axis without regard to rotation between levels, so
			// under a rotated parent with non-uniform scale this differs from Unity, whose
			// lossyScale takes that rotation into account.
			get { return m_Parent == null ? m_LocalScale : Mul(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 right { get { return rotation * Vector3.right; } }

		static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static Vector3 Div(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = m_LocalRotation * Mul(m_LocalScale, p) + m_LocalPosition;
			return m_Parent == null ? local : m_Parent.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(m_LocalRotation) * (local - m_LocalPosition), m_LocalScale);
		}

		/// <summary>Moves along the transform's own axes.</summary>
		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		/// <summary>Turns about the transform's own axes.</summary>
		public void Rotate(Vector3 eulerAngles)
		{
			m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}

		#endregion

		#region hierarchy

		/// <summary>The parent; a new one keeps the world position, rotation and scale.</summary>
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				if (value == m_Parent) return;
				bool was = gameObject.activeInHierarchy;
				Vector3 pos = position;
				Quaternion rot = rotation;
				Vector3 scale = lossyScale;
				AttachTo(value);
				position = pos;
				rotation = rot;
				m_LocalScale = value == null ? scale : Div(scale, value.lossyScale);
				if (value != null && value.gameObject.m_IsAsset != gameObject.m_IsAsset && !value.gameObject.m_IsAsset)
					EngineLoop.MoveIntoScene(gameObject);
				EngineLoop.ActiveChanged(gameObject, was);
			}
		}

		public Transform root
		{
			get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; }
		}

		public int childCount { get { return m_Children.Count; } }

		public Transform GetChild(int index) { return m_Children[index]; }

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t.m_Children)
					if (child.name == part && !child.m_Destroyed) { next = child; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

		#endregion
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				EngineLoop.EnabledChanged(this);
			}
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal string m_Name;
		internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		internal object m_Wait;
		internal float m_WaitUntil;
		internal int m_ResumeFrame;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	/// <summary>
	/// In this stub, WaitForFixedUpdate and WaitForEndOfFrame resume the coroutine on the next
	/// frame's coroutine pass, like a bare yield, because neither is special-cased when the
	/// coroutine is checked; in Unity, WaitForEndOfFrame resumes at the end of the same frame and
	/// WaitForFixedUpdate after the next physics step.
	/// </summary>
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_Awoken;
		[NonSerialized] internal bool m_Started;
		[NonSerialized] internal bool m_EnabledState;
		[NonSerialized] internal List<Coroutine> m_Coroutines = new List<Coroutine>();
		[NonSerialized] internal List<InvokeEntry> m_Invokes = new List<InvokeEntry>();

		internal sealed class InvokeEntry
		{
			internal string name;
			internal float time;
			internal float repeat;
		}

		#region coroutines

		public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Find(GetType(), methodName);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine = Messages.Call(this, m, value) as IEnumerator;
			return routine == null ? null : Begin(routine, methodName);
		}

		Coroutine Begin(IEnumerator routine, string name)
		{
			if (gameObject == null || !gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + (gameObject == null ? "" : gameObject.name) + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = this, m_Name = name };
			c.m_Stack.Push(routine);
			m_Coroutines.Add(c);
			EngineLoop.StepCoroutine(c);
			return c;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in m_Coroutines.ToArray())
				if (c.m_Name == methodName) Stop(c);
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in m_Coroutines.ToArray()) Stop(c);
		}

		void Stop(Coroutine c)
		{
			c.m_Done = true;
			m_Coroutines.Remove(c);
		}

		#endregion

		#region invoke

		public void Invoke(string methodName, float time)
		{
			m_Invokes.Add(new InvokeEntry { name = methodName, time = Time.time + time, repeat = -1f });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			m_Invokes.Add(new InvokeEntry { name = methodName, time = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke(string methodName) { m_Invokes.RemoveAll(e => e.name == methodName); }

		#endregion
	}
}
