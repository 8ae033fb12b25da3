// Stand-in for the Unity engine's Object, Component, Behaviour and MonoBehaviour.
// Written from the game's callers, not from Unity's source; only the members the scripts use.
using System;
using System.Collections;

namespace UnityEngine {
	public class Object {
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if(aNull || bNull)
				return aNull && bNull;
			return (object)a == (object)b;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return (object)this == o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Cloner.Instantiate(original, position, rotation);
		}

		// Deferred to the end of the frame (or after t seconds), as in Unity.
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { World.ScheduleDestroy(obj, t); }
	}

	public class Component : Object {
		internal GameObject owner;
		internal bool awoken, started;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner == null ? null : owner.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public override string name { get { return (object)owner == null ? "" : owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.FindComponent(type.IsInstanceOfType); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public T[] GetComponents<T>() where T : Component { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return owner.GetComponentsInChildren<T>(); }

		// Engine components copy their state to a clone (Instantiate); game scripts are copied by their fields.
		internal virtual void CopyTo(Component clone) { }
		// Engine components that bring a companion (TextMesh and ParticleSystem bring a renderer).
		internal virtual void Attached() { }
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) { Coroutines.Start(this, routine); }
	}

	public sealed class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute {
	}
}

namespace UnityEngine.UI {
	// Placeholder so that `using UnityEngine.UI;` compiles; no script uses a type from it.
	internal sealed class Placeholder {
	}
}
