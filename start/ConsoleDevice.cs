/*
 * The console device: stands in for the phone's touch screen and display. It reads one command a
 * line (tap NAME [N], touch X Y, release, key escape, type NAME TEXT, wait SECONDS, screen, quit) and
 * prints what the screen shows on standard output.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class ConsoleDevice
{
	readonly TextWriter output;

	public ConsoleDevice(TextWriter output)
	{
		this.output = output;
	}

	/// <summary>Runs one command; false when the game should end.</summary>
	public bool Execute(string line)
	{
		string[] parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0 || parts[0].StartsWith("#")) return true;
		switch (parts[0])
		{
			case "tap":
				if (parts.Length < 2) { output.WriteLine("usage: tap NAME [N]"); break; }
				string name = line.Trim().Substring(4).Trim();
				int space = name.LastIndexOf(' '), n;
				if (space > 0 && int.TryParse(name.Substring(space + 1), out n)) Tap(name.Substring(0, space), n);
				else Tap(name);
				break;
			case "touch":
				float x, y;
				if (parts.Length < 3 || !Parse(parts[1], out x) || !Parse(parts[2], out y)) { output.WriteLine("usage: touch X Y"); break; }
				Input.Press(new Vector2(x, y));
				EngineLoop.Frame();
				break;
			case "release":
				Input.Release();
				EngineLoop.Frame();
				break;
			case "key":
				if (parts.Length < 2 || parts[1] != "escape") { output.WriteLine("usage: key escape"); break; }
				Input.PressKey(KeyCode.Escape);
				EngineLoop.Frame();
				break;
			case "type":
				if (parts.Length < 3) { output.WriteLine("usage: type NAME TEXT"); break; }
				Type(parts[1], parts[2]);
				break;
			case "wait":
				float seconds = 1f;
				if (parts.Length > 1 && !Parse(parts[1], out seconds)) { output.WriteLine("usage: wait SECONDS"); break; }
				EngineLoop.Run(seconds);
				break;
			case "screen":
				output.Write(Screen());
				break;
			case "quit":
				return false;
			default:
				output.WriteLine("unknown command: " + parts[0] + " (tap, touch, release, key, type, wait, screen, quit)");
				break;
		}
		output.Flush();
		return !EngineLoop.QuitRequested;
	}

	static bool Parse(string s, out float value) { return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value); }

	static IEnumerable<GameObject> Active()
	{
		return EngineLoop.SceneObjects().Where(go => go.activeInHierarchy);
	}

	/// <summary>The nth active object named name (counted as screen lists them: the buttons first).</summary>
	static GameObject FindActive(string name, int n = 1)
	{
		if (name.Contains("/")) return GameObject.Find(name);
		return Active().Where(go => go.name == name && Listed(go)).ElementAtOrDefault(n - 1)
			?? Active().Where(go => go.name == name).ElementAtOrDefault(n - 1);
	}

	static ITappable Tappable(GameObject go)
	{
		return go.GetComponents<Component>().OfType<ITappable>().FirstOrDefault();
	}

	/// <summary>Whether screen lists go among the buttons: it holds an enabled button.</summary>
	static bool Listed(GameObject go)
	{
		return go.GetComponents<Component>().Any(c => c is ITappable && (!(c is Behaviour) || ((Behaviour)c).enabled));
	}

	/// <summary>
	/// Touches the nth active button or collider named NAME (screen lists the second as "NAME 2"),
	/// or an on-screen (IMGUI) button with that label.
	/// </summary>
	public void Tap(string name, int n = 1)
	{
		GameObject go = FindActive(name, n);
		ITappable button = go == null ? null : Tappable(go);
		if (button != null)
		{
			button.Tap();
			EngineLoop.Frame();
			return;
		}
		if (go != null && go.GetComponent<Collider>() != null && Camera.main != null)
		{
			Vector3 point = Camera.main.WorldToScreenPoint(go.transform.position);
			Input.Press(new Vector2(point.x, point.y));
			EngineLoop.Frame();
			Input.Release();
			EngineLoop.Frame();
			return;
		}
		if (GUI.Shown.Contains("[button] " + name))
		{
			GUI.PendingTap = name;
			EngineLoop.Frame();
			return;
		}
		output.WriteLine("no active button named " + name + (n > 1 ? " " + n : ""));
	}

	void Type(string name, string text)
	{
		GameObject go = FindActive(name);
		UITextField field = go == null ? null : go.GetComponent<UITextField>();
		if (field != null)
		{
			field.Text = text;
			EngineLoop.Frame();
			return;
		}
		GUI.PendingText[name] = text;
		EngineLoop.Frame();
	}

	/// <summary>What the screen shows: the scene, the active buttons, texts and values.</summary>
	public static string Screen()
	{
		var sb = new System.Text.StringBuilder();
		sb.AppendLine("scene: " + Application.loadedLevelName);
		var buttons = new List<string>();
		var texts = new List<string>();
		var counts = new Dictionary<string, int>();
		foreach (GameObject go in Active())
		{
			// The second and later of equal names as "NAME N", the form tap takes.
			if (Listed(go))
			{
				counts.TryGetValue(go.name, out int n);
				counts[go.name] = ++n;
				buttons.Add(n == 1 ? go.name : go.name + " " + n);
			}
			foreach (Component c in go.GetComponents<Component>())
			{
				if (c is SpriteText && !string.IsNullOrEmpty(((SpriteText)c).Text)) texts.Add(go.name + ": " + ((SpriteText)c).Text.Replace("\n", " "));
				else if (c is UIProgressBar) texts.Add(go.name + " = " + ((UIProgressBar)c).Value.ToString("0.##", CultureInfo.InvariantCulture));
				else if (c is UISlider) texts.Add(go.name + " = " + ((UISlider)c).Value.ToString("0.##", CultureInfo.InvariantCulture));
				else if (c is UITextField) texts.Add(go.name + " [field]: " + ((UITextField)c).Text);
				else if (c is UIStateToggleBtn) texts.Add(go.name + " state " + ((UIStateToggleBtn)c).StateNum);
			}
		}
		sb.AppendLine("buttons: " + string.Join(", ", buttons));
		foreach (string t in texts) sb.AppendLine("  " + t);
		foreach (string g in GUI.Shown) sb.AppendLine("  gui " + g);
		return sb.ToString();
	}
}
