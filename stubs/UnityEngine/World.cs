// Stand-in for the Unity engine's player loop: the objects in the scene, Awake/Start/FixedUpdate/
// Update/LateUpdate, deferred Destroy and level loading. Internal; the host drives it through EngineHost.
// Written from the game's callers, not from Unity's source.
using System.Collections.Generic;

namespace UnityEngine {
	internal static class World {
		internal const float FixedStep = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly List<(GameObject go, string method, float at)> pendingMessages = new List<(GameObject, string, float)>();
		internal static string pendingLevel;
		internal static float time, fixedTime;
		internal static int frame;

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Clear() {
			objects.Clear();
			pendingDestroys.Clear();
			pendingMessages.Clear();
			pendingLevel = null;
			Coroutines.Clear();
		}

		internal static void Activated(GameObject go) {
			foreach(GameObject o in go.Subtree())
				if(!o.destroyed && o.activeInHierarchy)
					foreach(Component c in o.components.ToArray())
						Awake(c);
		}

		internal static void Awake(Component c) {
			if(c.awoken || c.destroyed)
				return;
			c.awoken = true;
			if(c is MonoBehaviour)
				Messages.Call(c, "Awake");
		}

		// An animation event: the message is sent when the clip ends, if its object is still active.
		internal static void ScheduleMessage(GameObject go, string method, float delay) {
			pendingMessages.Add((go, method, time + delay));
		}

		internal static void ScheduleDestroy(Object obj, float delay) {
			if((object)obj == null)
				return;
			pendingDestroys.Add(new KeyValuePair<Object, float>(obj, time + delay));
		}

		// One frame: input, Start, FixedUpdate at fixed steps, Update, coroutines, LateUpdate, then the
		// destroys that are due and a pending level load.
		internal static void Step(float frameTime) {
			frame++;
			time += frameTime;
			Time.deltaTime = frameTime;
			Input.BeginFrame();

			foreach(MonoBehaviour b in Live())
				if(b.awoken && !b.started && b.gameObject.activeInHierarchy) {
					b.started = true;
					Messages.Call(b, "Start");
				}

			while(fixedTime + FixedStep <= time + 1e-5f) {
				fixedTime += FixedStep;
				Time.deltaTime = FixedStep;
				Run("FixedUpdate");
			}
			Time.deltaTime = frameTime;

			Run("Update");
			Coroutines.Tick();
			Run("LateUpdate");
			EndOfFrame();
		}

		static void Run(string message) {
			foreach(MonoBehaviour b in Live())
				if(b.started && !b.destroyed && b.gameObject.activeInHierarchy)
					Messages.Call(b, message);
		}

		static List<MonoBehaviour> Live() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach(GameObject go in objects.ToArray())
				if(!go.destroyed && go.activeInHierarchy)
					foreach(Component c in go.components)
						if(c is MonoBehaviour && !c.destroyed)
							list.Add((MonoBehaviour)c);
			return list;
		}

		static void EndOfFrame() {
			for(int i = 0; i < pendingMessages.Count; i++)
				if(pendingMessages[i].at <= time + 1e-5f) {
					var (go, method, _) = pendingMessages[i];
					pendingMessages.RemoveAt(i--);
					if(go != null && go.activeInHierarchy)
						go.SendMessage(method);
				}
			List<Object> due = new List<Object>();
			for(int i = 0; i < pendingDestroys.Count; i++)
				if(pendingDestroys[i].Value <= time + 1e-5f) {
					due.Add(pendingDestroys[i].Key);
					pendingDestroys.RemoveAt(i--);
				}
			foreach(Object obj in due)
				DestroyNow(obj);

			if(pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				EngineHost.LoadScene(level);
			}
		}

		internal static void DestroyNow(Object obj) {
			if(obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if(go != null) {
				List<GameObject> tree = go.Subtree();
				if(go.transform.parentTransform != null)
					go.transform.parentTransform.children.Remove(go.transform);
				foreach(GameObject o in tree) {
					foreach(Component c in o.components)
						DestroyComponent(c);
					o.destroyed = true;
					objects.Remove(o);
				}
				return;
			}
			// The scripts destroy GameObjects, components (never a Transform) and sprites they made.
			Component component = obj as Component;
			if((object)component == null) {
				obj.destroyed = true;
				return;
			}
			DestroyComponent(component);
			component.owner.components.Remove(component);
		}

		static void DestroyComponent(Component c) {
			if(c.destroyed)
				return;
			c.destroyed = true;
			if(c.awoken && c is MonoBehaviour)
				Messages.Call(c, "OnDestroy");
		}

		// Every object goes (OnDestroy runs), as when Unity loads a level.
		internal static void DestroyAll() {
			foreach(GameObject go in objects.ToArray())
				if(go.transform.parentTransform == null)
					DestroyNow(go);
			objects.Clear();
			pendingDestroys.Clear();
			Coroutines.Clear();
		}
	}
}
