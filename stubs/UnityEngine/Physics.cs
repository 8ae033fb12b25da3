// Stand-in for the Unity engine's colliders and raycasts (BoxColliders only) and layer names.
// Written from the game's callers, not from Unity's source; only the members the scripts use.
using System;

namespace UnityEngine {
	public class Collider : Component {
		public Bounds bounds { get { return WorldBounds(); } }

		internal virtual Bounds WorldBounds() { return new Bounds(transform.position, Vector3.zero); }
		internal virtual bool Hit(Ray ray, out float distance) { distance = 0f; return false; }
	}

	public sealed class BoxCollider : Collider {
		Vector3 ownSize = Vector3.zero;

		public Vector3 size { get { return ownSize; } set { ownSize = value; } }

		internal override Bounds WorldBounds() { return Renderer.Around(transform, Vector3.zero, ownSize); }

		// The ray in the box's own space, against the box (slabs); the distance in world units.
		internal override bool Hit(Ray ray, out float distance) {
			distance = 0f;
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			Vector3 max = ownSize * 0.5f, min = max * -1f;
			float tNear = float.MinValue, tFar = float.MaxValue;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
			for(int i = 0; i < 3; i++) {
				if(Math.Abs(ds[i]) < 1e-9f) {
					if(os[i] < mins[i] || os[i] > maxs[i])
						return false;
					continue;
				}
				float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
				tNear = Math.Max(tNear, Math.Min(t1, t2));
				tFar = Math.Min(tFar, Math.Max(t1, t2));
			}
			// A ray that starts inside the box does not hit it, as in Unity.
			if(tNear > tFar || tNear < 0f)
				return false;
			Vector3 local = o + d * tNear;
			distance = Vector3.Distance(ray.origin, transform.TransformPoint(local));
			return true;
		}

		internal override void CopyTo(Component clone) {
			((BoxCollider)clone).ownSize = ownSize;
		}
	}

	public static class Physics {
		// Unity's default mask: every layer but "Ignore Raycast" (2).
		const int DefaultMask = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			return Raycast(ray, out hitInfo, maxDistance, DefaultMask);
		}

		// The nearest active BoxCollider on a layer in the mask, within maxDistance.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit();
			Collider nearest = null;
			float best = maxDistance;
			foreach(GameObject go in World.objects.ToArray()) {
				if(go.destroyed || (layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy)
					continue;
				foreach(Component c in go.components) {
					Collider collider = c as Collider;
					float distance;
					if((object)collider != null && !collider.destroyed && collider.Hit(ray, out distance) && distance <= best) {
						if((object)nearest != null && distance == best)
							continue;
						best = distance;
						nearest = collider;
					}
				}
			}
			if((object)nearest == null)
				return false;
			hitInfo = new RaycastHit(nearest);
			return true;
		}
	}

	public struct LayerMask {
		public static int NameToLayer(string layerName) { return EngineHost.Layers[layerName]; }
	}
}
