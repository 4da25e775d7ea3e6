/*
 * Stand-in for the engine's services: Application (scenes by name, quit, paths), Resources (data
 * files from the Resources folder, prefabs from the start's builders, blank placeholders for
 * missing art), PlayerPrefs (persisted to a file in a folder that the GAME_DATA setting names),
 * Input (fed by the console device), Screen, Debug (to standard error) and the attributes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// PlayerPrefs reads its file lazily on first access. It writes only when Flush finds changes,
	/// through a temp file moved over the old one. Input holds what the console queues until
	/// BeginFrame turns it into the current frame's state.
	/// </summary>
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		static string s_DataPath = Environment.GetEnvironmentVariable("GAME_DATA");

		public static string loadedLevelName { get { return EngineLoop.s_LoadedLevel; } }
		public static bool isEditor { get { return false; } }
		/// <summary>
		/// Always Android and never the editor in this stub, whereas Unity reports the platform it
		/// runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/'); } }
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

		/// <summary>The player's data folder; the setting GAME_DATA names it (default: ./save).</summary>
		public static string persistentDataPath
		{
			get { return string.IsNullOrEmpty(s_DataPath) ? Path.GetFullPath("save") : s_DataPath; }
			set { s_DataPath = value; PlayerPrefs.Reload(); }
		}

		public static void LoadLevel(string name) { EngineLoop.RequestLoad(name); }

		public static AsyncOperation LoadLevelAsync(string name) { return EngineLoop.RequestLoadAsync(name); }

		public static void Quit() { EngineLoop.QuitRequested = true; }

		/// <summary>Opens nothing: the page is only logged.</summary>
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}
	}

	public class TextAsset : Object
	{
		string m_Text;
		public TextAsset(string text) { m_Text = text; }
		public string text { get { return m_Text; } }
	}

	public static class Resources
	{
		static readonly string[] s_Extensions = { ".xml", ".txt", ".json", ".bytes", ".csv", "" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance != typeof(TextAsset))
			{
				GameObject prefab = EngineLoop.LoadPrefab(path);
				if (prefab != null) return prefab;
			}
			if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(TextAsset))
			{
				foreach (string ext in s_Extensions)
				{
					string file = Path.Combine(EngineLoop.ResourcesPath, path + ext);
					if (File.Exists(file))
					{
						TextAsset asset = new TextAsset(File.ReadAllText(file));
						asset.name = Path.GetFileName(path);
						return asset;
					}
				}
				if (systemTypeInstance == typeof(TextAsset))
				{
					Debug.LogWarning("Resources.Load: no data file for " + path);
					return null;
				}
			}
			// Missing art: a blank placeholder of the asked type.
			string name = Path.GetFileName(path);
			// Unlike this stub, Unity's Resources.Load returns null for a path it cannot find.
			if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject))
				return EngineLoop.BuildAsset(() => new GameObject(name));
			if (typeof(Component).IsAssignableFrom(systemTypeInstance))
			{
				GameObject go = EngineLoop.BuildAsset(() => new GameObject(name));
				return go.AddComponent(systemTypeInstance);
			}
			Object blank = (Object)Activator.CreateInstance(systemTypeInstance, true);
			blank.name = name;
			return blank;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			// Frees nothing and is finished at once.
			AsyncOperation op = new AsyncOperation(null);
			op.m_Progress = 1f;
			op.m_Done = true;
			return op;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values;
		static bool s_Dirty;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (s_Values == null)
				{
					s_Values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) s_Values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
						}
					}
				}
				return s_Values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		internal static void Reload() { s_Values = null; s_Dirty = false; }

		static void Set(string key, string typed) { Values[key] = typed; s_Dirty = true; }

		static string Get(string key, char type)
		{
			string v;
			if (!Values.TryGetValue(key, out v) || v.Length < 2 || v[0] != type) return null;
			return v.Substring(2);
		}

		public static void SetInt(string key, int value) { Set(key, "i:" + value); }
		public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s:" + value); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v = Get(key, 'i');
			return v == null ? defaultValue : int.Parse(v);
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			string v = Get(key, 'f');
			return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			string v = Get(key, 's');
			return v ?? defaultValue;
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteKey(string key) { if (Values.Remove(key)) s_Dirty = true; }

		public static void DeleteAll() { Values.Clear(); s_Dirty = true; }

		public static void Save() { s_Dirty = true; Flush(); }

		internal static void Flush()
		{
			if (!s_Dirty || s_Values == null) return;
			s_Dirty = false;
			Directory.CreateDirectory(Application.persistentDataPath);
			var sb = new StringBuilder();
			foreach (var pair in s_Values)
				sb.Append(Escape(pair.Key)).Append('\t').Append(Escape(pair.Value)).Append('\n');
			string tmp = FilePath + ".tmp";
			File.WriteAllText(tmp, sb.ToString(), Encoding.UTF8);
			File.Move(tmp, FilePath, true);
		}
	}

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Menu = 319, Mouse0 = 323 }

	/// <summary>Input as the console device feeds it: one finger (also the mouse's left button) and keys.</summary>
	public static class Input
	{
		static bool s_Held, s_PressQueued, s_ReleaseQueued;
		static bool s_DownNow, s_UpNow;
		static Vector2 s_Pos, s_LastPos, s_QueuedPos;
		static readonly HashSet<KeyCode> s_KeysQueued = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_KeysNow = new HashSet<KeyCode>();

		public static bool multiTouchEnabled { get; set; }
		public static Vector3 acceleration { get { return Vector3.zero; } }

		/// <summary>The console's finger goes down (or moves while down) at a screen point.</summary>
		public static void Press(Vector2 screenPoint)
		{
			s_QueuedPos = screenPoint;
			if (!s_Held) s_PressQueued = true;
		}

		/// <summary>The console's finger lifts.</summary>
		public static void Release() { s_ReleaseQueued = true; }

		/// <summary>A key press for the next frame.</summary>
		public static void PressKey(KeyCode key) { s_KeysQueued.Add(key); }

		internal static void Reset()
		{
			s_Held = s_PressQueued = s_ReleaseQueued = s_DownNow = s_UpNow = false;
			s_KeysQueued.Clear();
			s_KeysNow.Clear();
		}

		internal static void BeginFrame()
		{
			s_LastPos = s_Pos;
			s_DownNow = s_UpNow = false;
			if (s_PressQueued)
			{
				s_PressQueued = false;
				s_Held = true;
				s_DownNow = true;
				s_Pos = s_LastPos = s_QueuedPos;
			}
			else if (s_ReleaseQueued && s_Held)
			{
				s_ReleaseQueued = false;
				s_Held = false;
				s_UpNow = true;
			}
			else if (s_Held)
			{
				s_Pos = s_QueuedPos;
			}
			s_KeysNow.Clear();
			foreach (KeyCode k in s_KeysQueued) s_KeysNow.Add(k);
			s_KeysQueued.Clear();
		}

		public static Vector3 mousePosition { get { return new Vector3(s_Pos.x, s_Pos.y, 0f); } }

		public static bool GetMouseButton(int button) { return button == 0 && (s_Held || s_UpNow); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_DownNow; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_UpNow; }

		/// <summary>
		/// Only the name Fire1 is known here and other names give false, where Unity throws for a
		/// button that is not set up.
		/// </summary>
		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && s_DownNow; }

		/// <summary>
		/// GetKey is true only in the frame after PressKey, the same as GetKeyDown, while Unity
		/// keeps it true for as long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return s_KeysNow.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_KeysNow.Contains(key); }
		public static bool anyKeyDown { get { return s_KeysNow.Count > 0 || s_DownNow; } }

		public static int touchCount { get { return (s_Held || s_UpNow) ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			if (index >= touchCount) throw new ArgumentException("Index out of bounds.");
			Touch t = new Touch();
			t.position = s_Pos;
			t.deltaPosition = s_Pos - s_LastPos;
			t.phase = s_DownNow ? TouchPhase.Began : s_UpNow ? TouchPhase.Ended : (s_Pos.x != s_LastPos.x || s_Pos.y != s_LastPos.y) ? TouchPhase.Moved : TouchPhase.Stationary;
			return t;
		}

		public static Touch[] touches
		{
			get { return touchCount == 0 ? new Touch[0] : new Touch[] { GetTouch(0) }; }
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 800 by 480 here, not the real display size that Unity reports.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
		public static int sleepTimeout { get; set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
