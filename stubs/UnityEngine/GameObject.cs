// Stand-in for the Unity engine's GameObject.
// Written from the game's callers, not from Unity's source; only the members the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		readonly Transform ownTransform;
		internal bool active = true;
		int ownLayer;

		public GameObject(string name) {
			this.name = name;
			ownTransform = new Transform();
			ownTransform.owner = this;
			components.Add(ownTransform);
			World.Register(this);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any int is stored here, unlike Unity, where a layer outside 0 to 31 is refused with an
		/// error.
		/// </summary>
		public int layer { get { return ownLayer; } set { ownLayer = value; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get {
				for(Transform t = ownTransform; t != null; t = t.parentTransform)
					if(!t.owner.active)
						return false;
				return true;
			}
		}

		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			active = value;
			// Awake runs when an object first becomes active.
			if(!was && activeInHierarchy)
				World.Activated(this);
		}

		public T AddComponent<T>() where T : Component {
			// The constructor runs (many scripts set their static Default/main there).
			T component = (T)Activator.CreateInstance(typeof(T), true);
			Attach(component);
			return component;
		}

		internal void Attach(Component component) {
			component.owner = this;
			components.Add(component);
			component.Attached();
			if(activeInHierarchy)
				World.Awake(component);
		}

		internal Component FindComponent(Predicate<Component> match) {
			foreach(Component c in components)
				if(!c.destroyed && match(c))
					return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)FindComponent(c => c is T); }

		public Component GetComponent(string type) {
			return FindComponent(c => {
				for(Type t = c.GetType(); t != null && t != typeof(Object); t = t.BaseType)
					if(t.Name == type)
						return true;
				return false;
			});
		}

		public T[] GetComponents<T>() where T : Component {
			List<T> found = new List<T>();
			foreach(Component c in components)
				if(!c.destroyed && c is T)
					found.Add((T)c);
			return found.ToArray();
		}

		// Depth-first from this object; inactive objects are skipped, as in Unity.
		public T GetComponentInChildren<T>() where T : Component {
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found) where T : Component {
			if(go.destroyed || !go.activeInHierarchy)
				return;
			foreach(Component c in go.components)
				if(!c.destroyed && c is T)
					found.Add((T)c);
			foreach(Transform child in go.ownTransform.children.ToArray())
				Collect(child.owner, found);
		}

		// Private methods too, with none or one argument; inactive objects get nothing.
		public void SendMessage(string methodName) { Messages.SendTo(this, methodName, false, null, true); }
		public void SendMessage(string methodName, object value) { Messages.SendTo(this, methodName, true, value, true); }

		public void BroadcastMessage(string methodName) {
			if(!activeInHierarchy)
				return;
			bool received = false;
			foreach(GameObject go in Subtree())
				if(go.activeInHierarchy)
					received |= Messages.SendTo(go, methodName, false, null, false);
			if(!received)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		internal List<GameObject> Subtree() {
			List<GameObject> list = new List<GameObject>();
			AddSubtree(list);
			return list;
		}

		void AddSubtree(List<GameObject> list) {
			list.Add(this);
			foreach(Transform child in ownTransform.children.ToArray())
				child.owner.AddSubtree(list);
		}
	}
}
