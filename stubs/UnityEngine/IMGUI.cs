/*
 * Stand-in for the engine's immediate-mode GUI (GUI, GUILayout, GUISkin, GUIStyle). It is the
 * console's screen: each OnGUI pass lists what it shows in GUI.Shown ("[button] text",
 * "[fieldN] text", plain text for labels, boxes and window titles); the console taps a button by
 * setting GUI.PendingTap to its text and types into a text field through GUI.PendingText.
 */
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		/// <summary>What the current OnGUI pass has shown, in order.</summary>
		public static List<string> Shown = new List<string>();

		/// <summary>Set by the console: the next button with this text returns true once.</summary>
		public static string PendingTap;

		/// <summary>Set by the console: a text field whose text or "field&lt;i&gt;" name is a key gets the value once.</summary>
		public static Dictionary<string, string> PendingText = new Dictionary<string, string>();

		public static Color color = Color.white;
		public static GUISkin skin = new GUISkin();

		static int s_Fields;

		/// <summary>Called by the player loop before each OnGUI pass.</summary>
		internal static void BeginPass()
		{
			Shown.Clear();
			s_Fields = 0;
		}

		public static bool Button(Rect position, string text) { return DoButton(text); }

		public static void Label(Rect position, string text) { Shown.Add(text ?? ""); }

		public static string TextField(Rect position, string text) { return DoTextField(text); }

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Shown.Add(text ?? "");
			func(id);
			return clientRect;
		}

		public static void DragWindow() { }

		internal static bool DoButton(string text)
		{
			Shown.Add("[button] " + text);
			if (PendingTap == null || PendingTap != text) return false;
			PendingTap = null;
			return true;
		}

		internal static string DoTextField(string text)
		{
			string key = "field" + s_Fields++;
			string typed;
			if (PendingText.TryGetValue(key, out typed)) PendingText.Remove(key);
			else if (text != null && PendingText.TryGetValue(text, out typed)) PendingText.Remove(text);
			else typed = text;
			Shown.Add("[" + key + "] " + typed);
			return typed;
		}
	}

	public sealed class GUILayoutOption
	{
		internal string m_Kind;
		internal float m_Value;

		internal GUILayoutOption(string kind, float value) { m_Kind = kind; m_Value = value; }
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption("Width", width); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption("Height", height); }
		public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption("MaxWidth", maxWidth); }
		public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption("MinHeight", minHeight); }

		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }

		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }

		public static void Box(string text, params GUILayoutOption[] options) { GUI.Shown.Add(text ?? ""); }

		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.DoButton(text); }

		public static void Label(string text, params GUILayoutOption[] options) { GUI.Shown.Add(text ?? ""); }
	}
}
