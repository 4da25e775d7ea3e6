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

	/// <summary>Fills the unset public fields of engine and kit types with placeholders named after the field.</summary>
	public static void Fill(Component c)
	{
		for (Type t = c.GetType(); t != null && t.Assembly != s_Stubs; t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
			{
				if (f.IsInitOnly || f.GetValue(c) != null) continue;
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

	/// <summary>A button that calls target.method (or method(param), as the project's methodWithParam does).</summary>
	public static UIButton Button(string name, Transform parent, MonoBehaviour target, string method, string param = null)
	{
		UIButton b = Obj(name, parent).AddComponent<UIButton>();
		b.scriptWithMethodToInvoke = target;
		if (param == null) b.methodToInvoke = method;
		else b.methodWithParam = method + "(" + param + ")";
		return b;
	}

	public static SpriteText Text(string name, Transform parent, string text = "")
	{
		SpriteText t = Obj(name, parent).AddComponent<SpriteText>();
		t.Text = text;
		return t;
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
