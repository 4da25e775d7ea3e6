/*
 * Helpers for the scene builders: objects, components and the references a scene would fill in
 * the editor. References to art (objects, texts, bars, animations, sounds) that a builder does not
 * set get blank placeholders named after the field, as children of the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using EasyMotion2D;

public static class SceneKit
{
	static readonly Assembly s_Stubs = typeof(GameObject).Assembly;

	public static GameObject Obj(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		if (!active) go.SetActive(false);
		return go;
	}

	public static GameObject Obj(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = localPosition;
		return go;
	}

	/// <summary>A blank piece of art: an object with a renderer and an animation, as UI art has.</summary>
	public static GameObject Art(string name, Transform parent = null)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<Animation>();
		return go;
	}

	/// <summary>Adds a component and fills its unset art references with blank placeholders.</summary>
	public static T Add<T>(GameObject go) where T : Component
	{
		T c = go.AddComponent<T>();
		Fill(c);
		return c;
	}

	/// <summary>A new object holding one component (with placeholders for its art).</summary>
	public static T Make<T>(string name, Transform parent = null) where T : Component
	{
		return Add<T>(Obj(name, parent));
	}

	/// <summary>
	/// Fills the unset public fields of engine and kit types with placeholders named after the field;
	/// the fields named in leave stay unset (the code fills them itself).
	/// </summary>
	public static void Fill(Component c, params string[] leave)
	{
		for (Type t = c.GetType(); t != null && t.Assembly != s_Stubs; t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
			{
				if (f.IsInitOnly || f.GetValue(c) != null || Array.IndexOf(leave, f.Name) >= 0) continue;
				object value = Placeholder(f.FieldType, f.Name, c.transform);
				if (value != null) f.SetValue(c, value);
			}
		}
	}

	/// <summary>How many placeholders fill an unset list or array of art.</summary>
	public const int ListLength = 6;

	static object Placeholder(Type type, string name, Transform parent)
	{
		Type element = type.IsArray ? type.GetElementType()
			: type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
		if (element != null)
		{
			bool art = IsArt(element);
			if (!art && !(element.IsPrimitive || element.IsEnum || element == typeof(string))) return null;
			int n = art ? ListLength : 0;
			IList list = type.IsArray ? (IList)Array.CreateInstance(element, n) : (IList)Activator.CreateInstance(type);
			for (int i = 0; i < n; i++)
			{
				object item = Placeholder(element, name + (i + 1), parent);
				if (type.IsArray) list[i] = item; else list.Add(item);
			}
			return list;
		}
		if (type == typeof(GameObject)) return Art(name, parent);
		if (type == typeof(Transform)) return Obj(name, parent).transform;
		if (type == typeof(AudioClip)) return AudioClip.Create(name, 1f);
		if (type == typeof(Material)) return new Material();
		if (type == typeof(Texture)) return new Texture();
		if (!typeof(Component).IsAssignableFrom(type) || type.Assembly != s_Stubs) return null;
		if (type == typeof(Renderer)) type = typeof(MeshRenderer);
		if (type == typeof(Collider)) type = typeof(BoxCollider);
		if (type.IsAbstract) return null;
		return Obj(name, parent).AddComponent(type);
	}

	static bool IsArt(Type type)
	{
		return type == typeof(GameObject) || type == typeof(Transform) || type == typeof(AudioClip)
			|| (typeof(Component).IsAssignableFrom(type) && type.Assembly == s_Stubs && (!type.IsAbstract || type == typeof(Renderer) || type == typeof(Collider)));
	}

	/// <summary>A control of the UI kit (button, toggle, radio button) that calls target.method when tapped.</summary>
	public static T Control<T>(string name, Transform parent, MonoBehaviour target, string method) where T : EZControl
	{
		T c = Obj(name, parent).AddComponent<T>();
		c.scriptWithMethodToInvoke = target;
		c.methodToInvoke = method;
		return c;
	}

	/// <summary>A button that calls target.method (or method(param), as the project's methodWithParam does).</summary>
	public static UIButton Button(string name, Transform parent, MonoBehaviour target, string method, string param = null)
	{
		UIButton b = Control<UIButton>(name, parent, target, param == null ? method : "");
		if (param != null) b.methodWithParam = method + "(" + param + ")";
		return b;
	}

	public static SpriteText Text(string name, Transform parent, string text = "")
	{
		SpriteText t = Obj(name, parent).AddComponent<SpriteText>();
		t.Text = text;
		return t;
	}

	/// <summary>count texts named name1, name2, ... under parent.</summary>
	public static SpriteText[] Texts(string name, Transform parent, int count)
	{
		SpriteText[] texts = new SpriteText[count];
		for (int i = 0; i < count; i++) texts[i] = Text(name + (i + 1), parent);
		return texts;
	}

	/// <summary>count pieces of blank art named name1, name2, ... under parent.</summary>
	public static List<GameObject> Arts(string name, Transform parent, int count)
	{
		List<GameObject> arts = new List<GameObject>();
		for (int i = 0; i < count; i++) arts.Add(Art(name + (i + 1), parent));
		return arts;
	}

	/// <summary>Sets the named fields of c to new children of parent named after them (art, or the field's component).</summary>
	public static void FieldsUnder(Component c, Transform parent, params string[] fields)
	{
		foreach (string name in fields)
		{
			FieldInfo field = c.GetType().GetField(name);
			object value = field.FieldType == typeof(GameObject) ? (object)Art(name, parent) : Obj(name, parent).AddComponent(field.FieldType);
			field.SetValue(c, value);
		}
	}

	/// <summary>
	/// An engine animation on go that plays only when the code calls it, holding clips of one length
	/// (each raising endEvent, if given, as it ends).
	/// </summary>
	public static Animation Anim(GameObject go, float length, string endEvent, params string[] clips)
	{
		Animation anim = go.AddComponent<Animation>();
		anim.playAutomatically = false;
		foreach (string name in clips)
		{
			AnimationClip clip = new AnimationClip(name, length);
			if (endEvent != null) clip.events.Add(new AnimationEvent { time = length, functionName = endEvent });
			anim.AddClip(clip);
		}
		return anim;
	}

	/// <summary>An animation clip for the sprite-animation kit, with optional events (time, string).</summary>
	public static SpriteAnimationClip Clip(string name, float length, params object[] events)
	{
		SpriteAnimationClip clip = new SpriteAnimationClip();
		clip.name = name;
		clip.length = length;
		for (int i = 0; i + 1 < events.Length; i += 2)
			clip.events.Add(new SpriteAnimationEvent { time = Convert.ToSingle(events[i]), stringParameter = (string)events[i + 1] });
		return clip;
	}

	/// <summary>Builds an object tree as a prefab (outside the scene).</summary>
	public static GameObject Prefab(Func<GameObject> build)
	{
		return EngineLoop.BuildAsset(build);
	}
}
