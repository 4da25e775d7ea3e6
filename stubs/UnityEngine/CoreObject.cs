/*
 * Stand-in for the engine's object model (UnityEngine.Object and GameObject): names, the
 * destroyed-equals-null rule, Instantiate as a deep copy of an object tree (serialized fields
 * copied, references inside the tree pointed at the copies), Destroy at the end of the frame,
 * DontDestroyOnLoad, active state, tags, layers, components and messages by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// GameObjects join EngineLoop's scene list when they are constructed, unless EngineLoop is
	/// building an asset, and finds, destroys and active changes all go through that list and its
	/// queues. Cloning first builds every GameObject and empty component, each recorded in a map
	/// from source to copy. Only then are fields copied, so references inside the tree resolve to
	/// the copies.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public class Object
	{
		[NonSerialized] internal bool m_Destroyed;
		[NonSerialized] internal bool m_DestroyQueued;
		string m_Name = "";

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string value) { m_Name = value; }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other)
		{
			if (other == null) return IsNull(this);
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		internal Object CloneShallow() { return (Object)MemberwiseClone(); }

		#region instantiate

		public static Object Instantiate(Object original)
		{
			return Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, position, rotation);
		}

		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject root = original is GameObject ? (GameObject)original : original is Component ? ((Component)original).gameObject : null;
			if (root == null)
			{
				// Plain assets (clips, materials, text) copy as a whole.
				Object copy = original.CloneShallow();
				copy.m_Destroyed = false;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var created = new List<GameObject>();
			GameObject newRoot = CloneTree(root, null, map, created);
			newRoot.name = root.name + "(Clone)";
			foreach (var pair in new List<KeyValuePair<Object, Object>>(map))
			{
				if (pair.Key is Component && !(pair.Key is Transform))
					Serializer.CopyFields(pair.Key, pair.Value, map);
			}
			Vector3 pos = position ?? root.transform.position;
			Quaternion rot = rotation ?? root.transform.rotation;
			newRoot.transform.localPosition = pos;
			newRoot.transform.localRotation = rot;
			newRoot.transform.localScale = root.transform.localScale;
			EngineLoop.Register(created);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<GameObject> created)
		{
			GameObject copy = new GameObject(source.name, true);
			created.Add(copy);
			copy.m_ActiveSelf = source.m_ActiveSelf;
			copy.m_Tag = source.m_Tag;
			copy.layer = source.layer;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.CopyLocal(source.transform);
			if (parent != null) copy.transform.AttachTo(parent);
			foreach (Component c in source.m_Components)
			{
				if (c is Transform) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.m_GameObject = copy;
				copy.m_Components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in source.transform.m_Children.ToArray())
				CloneTree(child.gameObject, copy.transform, map, created);
			return copy;
		}

		#endregion

		#region destroy

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			EngineLoop.QueueDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			EngineLoop.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go == null) return;
			go.transform.root.gameObject.m_DontDestroy = true;
		}

		#endregion

		#region find

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in EngineLoop.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) return go;
				foreach (Component c in go.m_Components)
					if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		#endregion
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal string m_Tag = "Untagged";
		internal bool m_IsAsset;
		internal bool m_DontDestroy;
		Transform m_Transform;

		/// <summary>
		/// A plain field with no range check, whereas Unity's layer property rejects values outside
		/// 0 to 31.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool registerLater)
		{
			this.name = name;
			m_IsAsset = EngineLoop.BuildingAsset;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (!m_IsAsset) EngineLoop.AddToScene(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }

		public string tag
		{
			get { return m_Tag; }
			// Any string is accepted in this stub, unlike Unity, which throws for a tag that is
			// not defined.
			set { m_Tag = value; }
		}

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (m_Destroyed || !m_ActiveSelf) return false;
				Transform p = m_Transform.parent;
				return p == null ? true : p.gameObject.activeInHierarchy;
			}
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			EngineLoop.ActiveChanged(this, was);
		}

		public void SetActiveRecursively(bool state)
		{
			bool was = activeInHierarchy;
			SetSelfRecursively(this, state);
			EngineLoop.ActiveChanged(this, was, true);
		}

		static void SetSelfRecursively(GameObject go, bool state)
		{
			go.m_ActiveSelf = state;
			foreach (Transform child in go.m_Transform.m_Children)
				SetSelfRecursively(child.gameObject, state);
		}

		#region components

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform)) return m_Transform;
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			EngineLoop.ComponentAdded(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>() where T : Component
		{
			var list = new List<T>();
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && c is T) list.Add((T)c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return (T)GetComponentInChildren(typeof(T));
		}

		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			Component c = GetComponent(type);
			if (c != null) return c;
			foreach (Transform child in m_Transform.m_Children)
			{
				c = child.gameObject.GetComponentInChildren(type);
				if (c != null) return c;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			var list = new List<T>();
			CollectInChildren(this, includeInactive, list);
			return list.ToArray();
		}

		static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> list) where T : Component
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.m_Components)
				if (!c.m_Destroyed && c is T) list.Add((T)c);
			foreach (Transform child in go.m_Transform.m_Children)
				CollectInChildren(child.gameObject, includeInactive, list);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		#endregion

		#region messages

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			bool received = Messages.Send(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		#endregion

		#region find

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in EngineLoop.SceneObjects())
			{
				if (go.name != parts[0] || !go.activeInHierarchy) continue;
				if (rooted && go.transform.parent != null) continue;
				if (parts.Length == 1) return go;
				Transform t = go.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in EngineLoop.SceneObjects())
				if (go.m_Tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (GameObject go in EngineLoop.SceneObjects())
				if (go.m_Tag == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}

		#endregion
	}

	/// <summary>Calls methods by name on the behaviours of an object, as the engine's messages do.</summary>
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> s_Cache = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Find(Type type, string name)
		{
			var key = (type, name);
			MethodInfo found;
			if (s_Cache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.GetParameters().Length > 1 || m.IsGenericMethodDefinition) continue;
					if (found == null || (found.GetParameters().Length == 0 && m.GetParameters().Length == 1 && found.DeclaringType == m.DeclaringType))
						found = m;
				}
				if (found != null) break;
			}
			s_Cache[key] = found;
			return found;
		}

		internal static bool Send(GameObject go, string methodName, object value)
		{
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
				MethodInfo m = Find(c.GetType(), methodName);
				if (m == null) continue;
				received = true;
				Call(c, m, value);
			}
			return received;
		}

		/// <summary>Calls m with value as its one argument (a value type's default for null), or with none.</summary>
		internal static object Call(object target, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				if (value == null && pt.IsValueType && !pt.IsByRef) value = Activator.CreateInstance(pt);
				else if (value != null && !pt.IsInstanceOfType(value) && value is IConvertible && typeof(IConvertible).IsAssignableFrom(pt))
					value = Convert.ChangeType(value, pt);
				args = new object[] { value };
			}
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				EngineLoop.ReportException(e.InnerException ?? e);
				return null;
			}
		}
	}

	/// <summary>Copies the fields that the engine would serialize from one object to its copy.</summary>
	internal static class Serializer
	{
		static readonly Assembly s_Engine = typeof(Object).Assembly;
		static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (f.Name == "m_GameObject") continue;
					bool engineField = t.Assembly == s_Engine;
					// Private fields of game types are never copied here, even those marked
					// SerializeField, which Unity does copy; only their public fields are.
					if (!engineField && !f.IsPublic) continue;
					object value = f.GetValue(source);
					bool ok;
					object copy = Copy(value, map, engineField, out ok);
					if (ok) f.SetValue(target, copy);
				}
			}
		}

		static object Copy(object value, Dictionary<Object, Object> map, bool engineField, out bool ok)
		{
			ok = true;
			if (value == null) return null;
			Type type = value.GetType();
			if (value is Object)
			{
				Object mapped;
				return map.TryGetValue((Object)value, out mapped) ? mapped : value;
			}
			if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType) return value;
			if (value is Delegate) { ok = engineField; return value; }
			if (value is Array)
			{
				Array src = (Array)value;
				// A multidimensional array is shared between the original and the copy here, while
				// Unity does not serialize such arrays at all.
				if (src.Rank != 1) return value;
				Array dst = Array.CreateInstance(type.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++)
				{
					bool eok;
					object e = Copy(src.GetValue(i), map, engineField, out eok);
					dst.SetValue(eok ? e : null, i);
				}
				return dst;
			}
			if (value is IList && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList dst = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					bool eok;
					object e = Copy(item, map, engineField, out eok);
					dst.Add(eok ? e : null);
				}
				return dst;
			}
			if (value is IDictionary)
			{
				if (!engineField) { ok = false; return null; }
				IDictionary dst = (IDictionary)Activator.CreateInstance(type);
				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					bool eok;
					object e = Copy(entry.Value, map, engineField, out eok);
					dst[entry.Key] = e;
				}
				return dst;
			}
			if (engineField || type.IsSerializable)
			{
				object dst = s_MemberwiseClone.Invoke(value, null);
				CopyPlain(value, dst, map, engineField);
				return dst;
			}
			ok = false;
			return null;
		}

		static void CopyPlain(object source, object target, Dictionary<Object, Object> map, bool engineField)
		{
			for (Type t = source.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.FieldType.IsValueType || f.FieldType == typeof(string)) continue;
					bool ok;
					object copy = Copy(f.GetValue(source), map, engineField, out ok);
					if (ok) f.SetValue(target, copy);
				}
			}
		}
	}
}
