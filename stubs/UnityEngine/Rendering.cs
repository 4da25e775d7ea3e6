/*
 * Stand-in for the engine's rendering types: renderers, materials, shaders, textures, meshes,
 * line renderers and GUI textures. They hold the state the code sets; nothing is drawn.
 */
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		bool m_Enabled = true;
		Material m_Material;
		[System.NonSerialized] bool m_OwnMaterial;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		/// <summary>This renderer's own material: the shared one is copied on first use, as the engine does.</summary>
		public Material material
		{
			get
			{
				if (m_Material == null) m_Material = new Material();
				else if (!m_OwnMaterial) m_Material = new Material(m_Material) { name = m_Material.name + " (Instance)" };
				m_OwnMaterial = true;
				return m_Material;
			}
			set
			{
				m_Material = value;
				m_OwnMaterial = true;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class Shader : Object
	{
		/// <summary>The shader of that name.</summary>
		public static Shader Find(string name)
		{
			// In this stub any name gives a new shader that carries that name, unlike Unity, where
			// Shader.Find returns null for a shader it cannot find.
			return new Shader { name = name };
		}
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureScale = new Vector2(1f, 1f);
		public Shader shader;
		Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureScale = source.mainTextureScale;
			shader = source.shader;
			m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
		}

		public Vector2 mainTextureOffset
		{
			get { return GetTextureOffset("_MainTex"); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) { m_Offsets[propertyName] = offset; }

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 offset;
			return m_Offsets.TryGetValue(propertyName, out offset) ? offset : Vector2.zero;
		}
	}

	public class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		Color[] m_Colors = new Color[0];
		Vector2[] m_Uv = new Vector2[0];
		int[] m_Triangles = new int[0];

		public Bounds bounds;

		// The engine hands out copies of the arrays, so callers edit a copy and assign it back.
		public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = (Vector3[])value.Clone(); } }
		public Color[] colors { get { return (Color[])m_Colors.Clone(); } set { m_Colors = (Color[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])m_Uv.Clone(); } set { m_Uv = (Vector2[])value.Clone(); } }
		public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = (int[])value.Clone(); } }

		public void Clear()
		{
			m_Vertices = new Vector3[0];
			m_Colors = new Color[0];
			m_Uv = new Vector2[0];
			m_Triangles = new int[0];
		}

		/// <summary>Sets bounds to the box around the vertices.</summary>
		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0) { bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
			Vector3 lo = m_Vertices[0], hi = m_Vertices[0];
			foreach (Vector3 v in m_Vertices)
			{
				lo = new Vector3(System.Math.Min(lo.x, v.x), System.Math.Min(lo.y, v.y), System.Math.Min(lo.z, v.z));
				hi = new Vector3(System.Math.Max(hi.x, v.x), System.Math.Max(hi.y, v.y), System.Math.Max(hi.z, v.z));
			}
			bounds = new Bounds((lo + hi) * 0.5f, hi - lo);
		}
	}

	public class MeshFilter : Component
	{
		Mesh m_Mesh;

		public Mesh mesh
		{
			get { if (m_Mesh == null) m_Mesh = new Mesh(); return m_Mesh; }
			set { m_Mesh = value; }
		}
	}

	public class LineRenderer : Renderer
	{
		List<Vector3> m_Positions = new List<Vector3> { Vector3.zero, Vector3.zero };
		internal Color m_StartColor = Color.white;
		internal Color m_EndColor = Color.white;

		/// <summary>
		/// In this stub an index past the end grows the position list with zero points, unlike
		/// Unity's LineRenderer, which takes only indices below its positionCount and reports an
		/// error for any other index.
		/// </summary>
		public void SetPosition(int index, Vector3 position)
		{
			while (m_Positions.Count <= index) m_Positions.Add(Vector3.zero);
			m_Positions[index] = position;
		}

		public void SetColors(Color start, Color end)
		{
			m_StartColor = start;
			m_EndColor = end;
		}
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}
}
