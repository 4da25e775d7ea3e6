/*
 * Stand-in for the engine's player loop: frames with scaled time, the MonoBehaviour messages in
 * the engine's order (Awake/OnEnable on creation, Start before the first Update, FixedUpdate,
 * Update, coroutines and Invoke, LateUpdate, OnGUI, OnDisable/OnDestroy), destruction at the end
 * of the frame, and scenes and prefabs built by name from builders that the start registers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
	}

	public static class EngineLoop
	{
		/// <summary>Seconds of one frame.</summary>
		public static float FrameDelta = 1f / 30f;

		/// <summary>
		/// The setting that points every outside host the code names at the server stand-in on
		/// this machine (e.g. "http://127.0.0.1:5123"); from GAME_SERVER; null means no server.
		/// </summary>
		public static string ServerUrl = Environment.GetEnvironmentVariable("GAME_SERVER");

		/// <summary>Folder holding the data files that Resources.Load reads.</summary>
		public static string ResourcesPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;

		/// <summary>Exceptions thrown by the game's code during frames (also written to standard error).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> s_PrefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
		static readonly List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<AsyncOperation> s_Loads = new List<AsyncOperation>();
		static List<GameObject> s_Deferred;
		static int s_AssetDepth;
		static string s_PendingScene;
		internal static string s_LoadedLevel = "";

		internal static bool BuildingAsset { get { return s_AssetDepth > 0; } }

		#region registry

		public static void RegisterScene(string name, Action builder) { s_Scenes[name] = builder; }

		public static void RegisterPrefab(string path, Func<GameObject> builder) { s_PrefabBuilders[path] = builder; }

		/// <summary>Builds an object tree as an asset (a prefab): outside the scene, not awake.</summary>
		public static GameObject BuildAsset(Func<GameObject> builder)
		{
			s_AssetDepth++;
			try { return builder(); }
			finally { s_AssetDepth--; }
		}

		internal static GameObject LoadPrefab(string path)
		{
			GameObject prefab;
			if (s_Prefabs.TryGetValue(path, out prefab)) return prefab;
			Func<GameObject> builder;
			if (!s_PrefabBuilders.TryGetValue(path, out builder)) return null;
			prefab = BuildAsset(builder);
			s_Prefabs[path] = prefab;
			return prefab;
		}

		/// <summary>Every GameObject in the scene (assets excluded), in creation order.</summary>
		public static IEnumerable<GameObject> SceneObjects() { return s_Objects.ToArray(); }

		internal static void AddToScene(GameObject go) { s_Objects.Add(go); }

		internal static void MoveIntoScene(GameObject go)
		{
			if (!go.m_IsAsset) return;
			go.m_IsAsset = false;
			s_Objects.Add(go);
			foreach (Transform child in go.transform.m_Children) MoveIntoScene(child.gameObject);
			Register(new List<GameObject> { go });
		}

		/// <summary>Clears every object, scene, timer and queue: a fresh engine for a new run or test.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (go.transform.parent == null) DestroyNow(go);
			s_Objects.Clear();
			s_Scenes.Clear();
			s_PrefabBuilders.Clear();
			s_Prefabs.Clear();
			s_StartQueue.Clear();
			s_DestroyQueue.Clear();
			s_Loads.Clear();
			s_PendingScene = null;
			s_LoadedLevel = "";
			QuitRequested = false;
			Exceptions.Clear();
			Time.time = 0; Time.realtimeSinceStartup = 0; Time.frameCount = 0;
			Time.deltaTime = 0; Time.unscaledDeltaTime = 0; Time.timeScale = 1f;
			Input.Reset();
			PlayerPrefs.Reload();
		}

		#endregion

		#region lifecycle

		internal static void ReportException(Exception e)
		{
			Exceptions.Add(e);
			Console.Error.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static void Call(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo m = Messages.Find(mb.GetType(), name);
			if (m != null) Messages.Call(mb, m, arg);
		}

		/// <summary>Wakes the behaviours of newly created objects (deferred while a scene is being built).</summary>
		internal static void Register(List<GameObject> created)
		{
			if (s_Deferred != null) { s_Deferred.AddRange(created); return; }
			foreach (GameObject go in created)
			{
				if (go.m_IsAsset || go.m_Destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components.ToArray())
					if (c is MonoBehaviour) Activate((MonoBehaviour)c);
			}
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour && !c.gameObject.m_IsAsset)
			{
				if (s_Deferred != null) { if (!s_Deferred.Contains(c.gameObject)) s_Deferred.Add(c.gameObject); return; }
				if (c.gameObject.activeInHierarchy) Activate((MonoBehaviour)c);
			}
		}

		static void Activate(MonoBehaviour mb)
		{
			if (mb.m_Destroyed) return;
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && !mb.m_EnabledState && mb.gameObject.activeInHierarchy && !mb.m_Destroyed)
			{
				mb.m_EnabledState = true;
				Call(mb, "OnEnable");
				if (!mb.m_Started && !s_StartQueue.Contains(mb)) s_StartQueue.Add(mb);
			}
		}

		static void Deactivate(MonoBehaviour mb)
		{
			if (mb.m_EnabledState)
			{
				mb.m_EnabledState = false;
				Call(mb, "OnDisable");
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || b.gameObject == null || b.gameObject.m_IsAsset || !mb.m_Awoken) return;
			if (b.enabled && b.gameObject.activeInHierarchy) Activate(mb);
			else if (!b.enabled) Deactivate(mb);
		}

		internal static void ActiveChanged(GameObject go, bool wasActive, bool recursive = false)
		{
			if (go.m_IsAsset) return;
			bool now = go.activeInHierarchy;
			if (now == wasActive && !recursive) return;
			if (now && s_Deferred != null) return;
			if (now) ActivateTree(go);
			else if (wasActive || recursive) DeactivateTree(go);
		}

		static void ActivateTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour) Activate((MonoBehaviour)c);
			foreach (Transform child in go.transform.m_Children.ToArray())
				ActivateTree(child.gameObject);
		}

		static void DeactivateTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				foreach (Coroutine co in mb.m_Coroutines) co.m_Done = true;
				mb.m_Coroutines.Clear();
				Deactivate(mb);
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
				DeactivateTree(child.gameObject);
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			if (obj.m_DestroyQueued && delay <= 0) return;
			obj.m_DestroyQueued = true;
			s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (!go.m_IsAsset) DeactivateTree(go);
				DestroyTree(go);
				go.transform.AttachTo(null);
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					Deactivate(mb);
					if (mb.m_Awoken) Call(mb, "OnDestroy");
					mb.m_Coroutines.Clear();
					mb.m_Invokes.Clear();
				}
				c.m_Destroyed = true;
				if (c.gameObject != null) c.gameObject.m_Components.Remove(c);
				return;
			}
			obj.m_Destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.m_Children.ToArray())
				DestroyTree(child.gameObject);
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.m_Awoken && !go.m_IsAsset) Call(mb, "OnDestroy");
				if (mb != null) { mb.m_Coroutines.Clear(); mb.m_Invokes.Clear(); }
				c.m_Destroyed = true;
			}
			go.m_Destroyed = true;
			s_Objects.Remove(go);
		}

		#endregion

		#region coroutines

		internal static void StepCoroutine(Coroutine c)
		{
			while (!c.m_Done)
			{
				IEnumerator top = c.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					ReportException(e);
					Finish(c);
					return;
				}
				if (c.m_Done) return;
				if (!more)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count == 0) { Finish(c); return; }
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator) { c.m_Stack.Push((IEnumerator)current); continue; }
				c.m_Wait = current;
				c.m_ResumeFrame = Time.frameCount + 1;
				WaitForSeconds wait = current as WaitForSeconds;
				if (wait != null) c.m_WaitUntil = Time.time + wait.m_Seconds;
				return;
			}
		}

		static void Finish(Coroutine c)
		{
			c.m_Done = true;
			c.m_Owner.m_Coroutines.Remove(c);
		}

		static bool Ready(Coroutine c)
		{
			object w = c.m_Wait;
			if (w is WaitForSeconds) return Time.time >= c.m_WaitUntil;
			if (w is Coroutine) return ((Coroutine)w).m_Done;
			if (w != null)
			{
				PropertyInfo p = w.GetType().GetProperty("isDone");
				// Any yielded object with a bool isDone property holds the coroutine until that
				// property reads true, whatever its type; Unity waits this way only on its own
				// asynchronous types and treats any other yielded object as a one-frame wait.
				if (p != null && p.PropertyType == typeof(bool)) return (bool)p.GetValue(w, null);
			}
			return Time.frameCount >= c.m_ResumeFrame;
		}

		#endregion

		#region frame

		/// <summary>The live behaviours (of active objects only when activeOnly) that keep accepts.</summary>
		static List<MonoBehaviour> Behaviours(bool activeOnly, Predicate<MonoBehaviour> keep)
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (activeOnly && !go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.m_Destroyed && keep(mb)) list.Add(mb);
				}
			}
			return list;
		}

		static List<MonoBehaviour> LiveBehaviours() { return Behaviours(true, mb => mb.m_EnabledState); }

		static void CallAll(List<MonoBehaviour> list, string name, bool startedOnly)
		{
			foreach (MonoBehaviour mb in list)
			{
				if (mb.m_Destroyed || !mb.m_EnabledState || (startedOnly && !mb.m_Started)) continue;
				Call(mb, name);
			}
		}

		static void RunStarts()
		{
			while (s_StartQueue.Count > 0)
			{
				MonoBehaviour[] batch = s_StartQueue.ToArray();
				s_StartQueue.Clear();
				foreach (MonoBehaviour mb in batch)
				{
					if (mb.m_Started || mb.m_Destroyed || !mb.m_EnabledState) continue;
					mb.m_Started = true;
					MethodInfo m = Messages.Find(mb.GetType(), "Start");
					if (m == null) continue;
					object r = Messages.Call(mb, m, null);
					if (r is IEnumerator) mb.StartCoroutine((IEnumerator)r);
				}
			}
		}

		/// <summary>Runs one frame of FrameDelta seconds.</summary>
		public static void Frame()
		{
			WWW.AwaitInFlight(10000);
			Time.unscaledDeltaTime = FrameDelta;
			Time.deltaTime = FrameDelta * Time.timeScale;
			Time.time += Time.deltaTime;
			// Real time is simulated here: it advances by exactly FrameDelta each frame whatever
			// the wall clock does, whereas Unity's realtimeSinceStartup follows the actual clock.
			Time.realtimeSinceStartup += FrameDelta;
			Time.frameCount++;
			Input.BeginFrame();

			RunStarts();
			List<MonoBehaviour> live = LiveBehaviours();
			// FixedUpdate is called at most once per frame, and not at all while timeScale is
			// zero, whatever fixedDeltaTime holds; Unity calls it once for each fixed step that
			// fits in the elapsed game time, which may be none or several in one frame.
			if (Time.timeScale > 0) CallAll(live, "FixedUpdate", true);
			CallAll(live, "Update", true);

			foreach (MonoBehaviour mb in Behaviours(false, mb => mb.m_Invokes.Count > 0))
				RunInvokes(mb);
			foreach (MonoBehaviour mb in Behaviours(true, mb => mb.m_Coroutines.Count > 0))
				foreach (Coroutine c in mb.m_Coroutines.ToArray())
					if (!c.m_Done && Ready(c)) StepCoroutine(c);

			foreach (GameObject go in s_Objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					if (c.m_Destroyed) continue;
					Behaviour b = c as Behaviour;
					if (b != null && !b.enabled) continue;
					try { c.OnEngineFrame(); }
					catch (Exception e) { ReportException(e); }
				}
			}

			CallAll(LiveBehaviours(), "LateUpdate", true);
			// Physics steps once here, after LateUpdate; in Unity the physics simulation runs with
			// the fixed-step loop, before Update.
			Physics.EngineStep();
			GUI.BeginPass();
			// OnGUI is called once per frame here; Unity calls it once for each GUI event, so
			// usually several times a frame.
			CallAll(LiveBehaviours(), "OnGUI", false);

			ProcessDestroyQueue();
			ProcessLoads();
			PlayerPrefs.Flush();
		}

		static void RunInvokes(MonoBehaviour mb)
		{
			foreach (MonoBehaviour.InvokeEntry e in mb.m_Invokes.ToArray())
			{
				if (mb.m_Destroyed) return;
				if (Time.time < e.time || !mb.m_Invokes.Contains(e)) continue;
				if (e.repeat > 0) e.time += e.repeat;
				else mb.m_Invokes.Remove(e);
				MethodInfo m = Messages.Find(mb.GetType(), e.name);
				if (m == null) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + e.name + " couldn't be called.");
				else Messages.Call(mb, m, null);
			}
		}

		static void ProcessDestroyQueue()
		{
			foreach (var entry in s_DestroyQueue.ToArray())
			{
				if (entry.Value > Time.time) continue;
				s_DestroyQueue.Remove(entry);
				DestroyNow(entry.Key);
			}
		}

		/// <summary>Sends a message to every live behaviour (OnApplicationPause and the like).</summary>
		public static void SendToAll(string message, object arg)
		{
			foreach (MonoBehaviour mb in LiveBehaviours())
				Call(mb, message, arg);
		}

		/// <summary>The application leaves: pause, then quit, and the saved data is written.</summary>
		public static void ApplicationQuit()
		{
			SendToAll("OnApplicationPause", true);
			SendToAll("OnApplicationQuit", null);
			PlayerPrefs.Flush();
		}

		/// <summary>Runs frames for the given seconds of unscaled time.</summary>
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameDelta));
			for (int i = 0; i < frames && !QuitRequested; i++) Frame();
		}

		#endregion

		#region scenes

		/// <summary>Whether a builder makes the scene; logs the engine's error when none does.</summary>
		static bool SceneKnown(string name)
		{
			if (s_Scenes.ContainsKey(name)) return true;
			Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			return false;
		}

		internal static void RequestLoad(string name)
		{
			if (SceneKnown(name)) s_PendingScene = name;
		}

		internal static AsyncOperation RequestLoadAsync(string name)
		{
			AsyncOperation op = new AsyncOperation(name);
			if (SceneKnown(name)) s_Loads.Add(op);
			return op;
		}

		static void ProcessLoads()
		{
			foreach (AsyncOperation op in s_Loads.ToArray())
			{
				// Progress is simulated: it rises by 0.3 a frame and is capped at 0.9, so an
				// allowed load replaces the scene on the fourth frame after the request (0.3, 0.6,
				// 0.9, then load); in Unity, progress follows the real loading work.
				if (op.m_Progress < 0.9f) { op.m_Progress = Math.Min(0.9f, op.m_Progress + 0.3f); continue; }
				if (!op.allowSceneActivation) continue;
				s_Loads.Remove(op);
				LoadSceneNow(op.m_Scene);
				op.m_Progress = 1f;
				op.m_Done = true;
			}
			if (s_PendingScene != null)
			{
				string name = s_PendingScene;
				s_PendingScene = null;
				LoadSceneNow(name);
			}
		}

		/// <summary>Replaces the scene with the one its builder makes (objects kept by DontDestroyOnLoad stay).</summary>
		public static void LoadSceneNow(string name)
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (go.transform.parent == null && !go.m_DontDestroy && !go.m_Destroyed) DestroyNow(go);
			s_LoadedLevel = name;
			var deferred = new List<GameObject>();
			List<GameObject> outer = s_Deferred;
			s_Deferred = deferred;
			try { s_Scenes[name](); }
			finally { s_Deferred = outer; }
			Register(deferred);
		}

		#endregion
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string m_Scene;
		internal float m_Progress;
		internal bool m_Done;

		internal AsyncOperation(string scene) { m_Scene = scene; allowSceneActivation = true; }

		public bool allowSceneActivation { get; set; }
		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Progress; } }
	}
}
