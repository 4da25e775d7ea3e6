/*
 * Stand-in for the engine's physics as the battle uses it: box colliders, rays, Raycast,
 * RaycastAll and OverlapSphere against the colliders of active scene objects, and
 * OnTriggerEnter when a trigger starts to overlap another collider. The game is 2D, so every
 * test is made in x/y: a ray along z hits the boxes that hold its point, a ray in the plane hits
 * the boxes it crosses.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;

		/// <summary>The world box this collider covers (rotation ignored).</summary>
		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Abs(transform.lossyScale)); }
		}

		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, Abs(transform.lossyScale))); }
		}
	}

	public struct Ray
	{
		Vector3 m_Origin;
		Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
		public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }

		public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }

		public override string ToString() { return "Origin: " + m_Origin + ", Dir: " + m_Direction; }
	}

	public struct RaycastHit
	{
		internal Collider m_Collider;
		internal Vector3 m_Point;
		internal float m_Distance;

		public Collider collider { get { return m_Collider; } }
		public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }
		public Vector3 point { get { return m_Point; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		/// <summary>The nearest collider on the ray, if any.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] hits = Cast(ray.origin, ray.direction, distance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		/// <summary>Every collider on the ray, nearest first.</summary>
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			return Cast(origin, direction.normalized, distance, layerMask);
		}

		/// <summary>The colliders whose boxes come within radius of position (in x/y).</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			var list = new List<Collider>();
			foreach (Collider c in Colliders())
			{
				Bounds b = c.bounds;
				Vector3 lo = b.min, hi = b.max;
				float dx = Math.Max(lo.x - position.x, Math.Max(0f, position.x - hi.x));
				float dy = Math.Max(lo.y - position.y, Math.Max(0f, position.y - hi.y));
				if (dx * dx + dy * dy <= radius * radius) list.Add(c);
			}
			return list.ToArray();
		}

		static RaycastHit[] Cast(Vector3 origin, Vector3 dir, float maxDistance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			bool inPlane = dir.x * dir.x + dir.y * dir.y > 1E-10f;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				Vector3 lo = b.min, hi = b.max;
				float t;
				if (inPlane)
				{
					float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
					if (!Slab(origin.x, dir.x, lo.x, hi.x, ref enter, ref exit)) continue;
					if (!Slab(origin.y, dir.y, lo.y, hi.y, ref enter, ref exit)) continue;
					if (exit < 0f || enter > exit) continue;
					t = Math.Max(0f, enter);
				}
				else
				{
					if (origin.x < lo.x || origin.x > hi.x || origin.y < lo.y || origin.y > hi.y) continue;
					// Along z: the distance to the near face, 0 when the origin lies within the box.
					float face = dir.z >= 0f ? lo.z : hi.z;
					t = origin.z >= lo.z && origin.z <= hi.z ? 0f : Math.Abs(face - origin.z);
				}
				if (t > maxDistance) continue;
				var hit = new RaycastHit();
				hit.m_Collider = c;
				hit.m_Distance = t;
				hit.m_Point = origin + dir * t;
				hits.Add(hit);
			}
			hits.Sort((a, b) => a.m_Distance.CompareTo(b.m_Distance));
			return hits.ToArray();
		}

		static bool Slab(float o, float d, float lo, float hi, ref float enter, ref float exit)
		{
			if (Math.Abs(d) < 1E-8f) return o >= lo && o <= hi;
			float t1 = (lo - o) / d, t2 = (hi - o) / d;
			if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
			enter = Math.Max(enter, t1);
			exit = Math.Min(exit, t2);
			return true;
		}

		/// <summary>The colliders on active scene objects, in creation order.</summary>
		static List<Collider> Colliders()
		{
			var list = new List<Collider>();
			foreach (GameObject go in EngineLoop.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components)
				{
					Collider col = c as Collider;
					if (col != null && !col.m_Destroyed) list.Add(col);
				}
			}
			return list;
		}

		static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

		/// <summary>Sends OnTriggerEnter to both objects of each pair that began to overlap since the last step.</summary>
		internal static void EngineStep()
		{
			List<Collider> all = Colliders();
			var bounds = new Bounds[all.Count];
			for (int i = 0; i < all.Count; i++) bounds[i] = all[i].bounds;
			var now = new HashSet<(Collider, Collider)>();
			var entered = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					if (a.gameObject == b.gameObject || !Overlap(bounds[i], bounds[j])) continue;
					now.Add((a, b));
					if (!s_Touching.Contains((a, b)) && !s_Touching.Contains((b, a))) entered.Add((a, b));
				}
			}
			s_Touching = now;
			foreach (var pair in entered)
			{
				Send(pair.Item1, pair.Item2);
				Send(pair.Item2, pair.Item1);
			}
		}

		static void Send(Collider to, Collider other)
		{
			if (!to || !other || !to.gameObject.activeInHierarchy) return;
			to.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
		}

		static bool Overlap(Bounds a, Bounds b)
		{
			Vector3 alo = a.min, ahi = a.max, blo = b.min, bhi = b.max;
			return alo.x <= bhi.x && ahi.x >= blo.x && alo.y <= bhi.y && ahi.y >= blo.y;
		}
	}
}
