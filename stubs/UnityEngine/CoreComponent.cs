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

		public bool CompareTag(string tag) { return m_GameObject.tag == tag; }

		/// <summary>Called by the player loop once a frame on every component of an active object.</summary>
		protected internal virtual void OnEngineFrame() { }

		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
		public Component[] GetComponents(Type type) { return m_GameObject.GetComponents(type); }
		public T[] GetComponents<T>() where T : Component { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return m_GameObject.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type type) { return m_GameObject.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>() where T : Component { return m_GameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { m_GameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { m_GameObject.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, parameter, options); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	}

	public enum Space { World = 0, Self = 1 }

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

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 lossyScale
		{
			get { return m_Parent == null ? m_LocalScale : Mul(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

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

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position = position + (relativeTo == Space.Self ? TransformDirection(translation) : translation);
		}

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }

		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
			if (relativeTo == Space.Self) m_LocalRotation = m_LocalRotation * q;
			else rotation = q * rotation;
		}

		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			rotation = Quaternion.Euler(0, 0, Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg);
		}

		#endregion

		#region hierarchy

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent) { SetParent(newParent, true); }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == m_Parent) return;
			bool was = gameObject.activeInHierarchy;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			AttachTo(newParent);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				m_LocalScale = newParent == null ? scale : Div(scale, newParent.lossyScale);
			}
			if (newParent != null && newParent.gameObject.m_IsAsset != gameObject.m_IsAsset && !newParent.gameObject.m_IsAsset)
				EngineLoop.MoveIntoScene(gameObject);
			EngineLoop.ActiveChanged(gameObject, was);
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

		public bool IsChildOf(Transform parent)
		{
			for (Transform t = this; t != null; t = t.m_Parent)
				if (t == parent) return true;
			return false;
		}

		public void DetachChildren()
		{
			foreach (Transform child in m_Children.ToArray()) child.parent = null;
		}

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

		public bool isActiveAndEnabled { get { return m_Enabled && gameObject != null && gameObject.activeInHierarchy; } }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal string m_Name;
		internal IEnumerator m_Root;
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

		public static void print(object message) { Debug.Log(message); }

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
			IEnumerator routine = Messages.Call(this, m, value, true) as IEnumerator;
			return routine == null ? null : Begin(routine, methodName);
		}

		Coroutine Begin(IEnumerator routine, string name)
		{
			if (gameObject == null || !gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + (gameObject == null ? "" : gameObject.name) + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = this, m_Name = name, m_Root = routine };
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

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in m_Coroutines.ToArray())
				if (c.m_Root == routine) Stop(c);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null) Stop(routine);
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

		public void CancelInvoke() { m_Invokes.Clear(); }

		public void CancelInvoke(string methodName) { m_Invokes.RemoveAll(e => e.name == methodName); }

		public bool IsInvoking() { return m_Invokes.Count > 0; }

		public bool IsInvoking(string methodName) { return m_Invokes.Exists(e => e.name == methodName); }

		#endregion
	}
}
