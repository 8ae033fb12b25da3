// Stand-in for the Unity engine's Camera: orthographic only, looking along its forward axis.
// Written from the game's callers, not from Unity's source; only the members the scripts use.
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Camera : Behaviour {
		const float NearClip = 0.3f;
		static readonly List<Camera> all = new List<Camera>();

		float size = 5f;
		Rect viewport = new Rect(0f, 0f, 1f, 1f);

		public Camera() { all.Add(this); }

		// The first active camera whose object is named "Main Camera"; else the first active camera made.
		public static Camera main {
			get {
				all.RemoveAll(c => c.destroyed);
				Camera first = null;
				foreach(Camera c in all)
					if(c.gameObject.activeInHierarchy) {
						if(c.gameObject.name == "Main Camera")
							return c;
						if(first == null)
							first = c;
					}
				return first;
			}
		}

		public float orthographicSize { get { return size; } set { size = value; } }
		public Rect rect { set { viewport = value; } }

		float Aspect { get { return Screen.width * viewport.width / (Screen.height * viewport.height); } }

		// Viewport (0..1 inside the camera's rect) plus distance along forward, to world.
		Vector3 ViewportToWorld(Vector3 v) {
			Vector3 local = new Vector3((v.x - 0.5f) * 2f * size * Aspect, (v.y - 0.5f) * 2f * size, v.z);
			return transform.position + Quaternion.Rotate(transform.rotation, local);
		}

		public Vector3 WorldToViewportPoint(Vector3 position) {
			Vector3 local = Quaternion.Rotate(Quaternion.Inverse(transform.rotation), position - transform.position);
			return new Vector3(local.x / (2f * size * Aspect) + 0.5f, local.y / (2f * size) + 0.5f, local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3((viewport.x + v.x * viewport.width) * Screen.width, (viewport.y + v.y * viewport.height) * Screen.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return ViewportToWorld(ScreenToViewport(position));
		}

		public Ray ScreenPointToRay(Vector3 position) {
			Vector3 v = ScreenToViewport(position);
			v.z = NearClip;
			return new Ray(ViewportToWorld(v), Quaternion.Rotate(transform.rotation, Vector3.forward));
		}

		Vector3 ScreenToViewport(Vector3 p) {
			return new Vector3((p.x / Screen.width - viewport.x) / viewport.width, (p.y / Screen.height - viewport.y) / viewport.height, p.z);
		}

		internal override void CopyTo(Component clone) {
			Camera c = (Camera)clone;
			c.size = size;
			c.viewport = viewport;
		}

		internal static void Clear() { all.Clear(); }
	}
}
