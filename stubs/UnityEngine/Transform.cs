// Stand-in for the Unity engine's Transform (parent/child hierarchy, local and world pose).
// Written from the game's callers, not from Unity's source; only the members the scripts use.
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		internal Vector3 localPos;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 localScl = Vector3.one;
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		public Vector3 position {
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		/// <summary>
		/// Unlike Unity, where rotation is public, it is internal here, so only the stub reaches
		/// it.
		/// </summary>
		internal Quaternion rotation {
			get { return parentTransform == null ? localRot : Quaternion.Mul(parentTransform.rotation, localRot); }
			set { localRot = parentTransform == null ? value : Quaternion.Mul(Quaternion.Inverse(parentTransform.rotation), value); }
		}

		/// <summary>
		/// Here the local scales simply multiply axis by axis, ignoring the parents' rotations,
		/// whereas Unity's public lossyScale is taken from the world matrix and so changes under a
		/// rotated, unevenly scaled parent.
		/// </summary>
		internal Vector3 lossyScale {
			get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
		}

		public Vector3 eulerAngles {
			get { return rotation.ToEuler(); }
			set { rotation = Quaternion.Euler(value); }
		}

		// Setting the parent keeps the world pose, as in Unity.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPos = position;
				Quaternion worldRot = rotation;
				Vector3 worldScale = lossyScale;
				bool wasActive = owner.activeInHierarchy;
				if(parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if(value != null)
					value.children.Add(this);
				position = worldPos;
				rotation = worldRot;
				localScl = value == null ? worldScale : Vector3.Divide(worldScale, value.lossyScale);
				if(!wasActive && owner.activeInHierarchy)
					World.Activated(owner);
			}
		}

		public void Rotate(Vector3 eulerAngles) { localRot = Quaternion.Mul(localRot, Quaternion.Euler(eulerAngles)); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + Quaternion.Rotate(q, position - point);
			rotation = Quaternion.Mul(q, rotation);
		}

		internal Vector3 TransformPoint(Vector3 p) {
			Vector3 w = Quaternion.Rotate(localRot, Vector3.Scale(localScl, p)) + localPos;
			return parentTransform == null ? w : parentTransform.TransformPoint(w);
		}

		internal Vector3 InverseTransformPoint(Vector3 p) {
			if(parentTransform != null)
				p = parentTransform.InverseTransformPoint(p);
			return Vector3.Divide(Quaternion.Rotate(Quaternion.Inverse(localRot), p - localPos), localScl);
		}

		internal override void CopyTo(Component clone) {
			Transform t = (Transform)clone;
			t.localPos = localPos;
			t.localRot = localRot;
			t.localScl = localScl;
		}
	}
}
