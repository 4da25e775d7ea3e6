/*
 * Stand-in for the engine's Camera: an orthographic view of the 800x480 screen. At the default
 * orthographicSize of 240, one world unit is one pixel and the screen's centre is the camera's
 * x/y; Camera.main makes a camera at (0, 0, -10) when the scene has none.
 */

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 240f;
		public int cullingMask = -1;

		/// <summary>The first enabled camera on an active object tagged MainCamera, else the first camera.</summary>
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject go in EngineLoop.SceneObjects())
				{
					if (!go.activeInHierarchy) continue;
					foreach (Component c in go.m_Components)
					{
						Camera cam = c as Camera;
						if (cam == null || cam.m_Destroyed) continue;
						if (cam.enabled && go.tag == "MainCamera") return cam;
						if (first == null) first = cam;
					}
				}
				if (first != null) return first;
				GameObject made = new GameObject("Main Camera");
				made.tag = "MainCamera";
				made.transform.position = new Vector3(0f, 0f, -10f);
				return made.AddComponent<Camera>();
			}
		}

		public static Camera mainCamera { get { return main; } }

		/// <summary>World units per screen pixel.</summary>
		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		/// <summary>A screen point (pixels, z = distance from the camera) in world space.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 cam = transform.position;
			float k = UnitsPerPixel;
			return new Vector3(cam.x + (position.x - Screen.width * 0.5f) * k, cam.y + (position.y - Screen.height * 0.5f) * k, cam.z + position.z);
		}

		/// <summary>A world point in screen pixels, z = distance from the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 cam = transform.position;
			float k = UnitsPerPixel;
			return new Vector3((position.x - cam.x) / k + Screen.width * 0.5f, (position.y - cam.y) / k + Screen.height * 0.5f, position.z - cam.z);
		}

		/// <summary>A ray from the screen point's world x/y at the camera's z, looking along +z.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), Vector3.forward);
		}
	}
}
