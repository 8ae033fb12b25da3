// Stand-in for the Unity engine's coroutine scheduler (yield null, WaitForSeconds, WWW, nested
// IEnumerator and Coroutine). Internal. Written from the game's callers, not from Unity's source.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	internal static class Coroutines {
		class Routine {
			internal MonoBehaviour owner;
			internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
			internal object wait;
			internal float resumeAt;
			internal int yieldFrame;
			internal Coroutine handle = new Coroutine();
		}

		static readonly List<Routine> running = new List<Routine>();

		internal static void Clear() { running.Clear(); }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine) {
			Routine r = new Routine();
			r.owner = owner;
			if(routine == null || owner.destroyed || !owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				r.handle.done = true;
				return r.handle;
			}
			r.stack.Push(routine);
			// It runs up to its first yield at once, as in Unity.
			Advance(r);
			if(!r.handle.done)
				running.Add(r);
			return r.handle;
		}

		// After Update: every routine whose wait is over goes on to its next yield.
		internal static void Tick() {
			foreach(Routine r in running.ToArray()) {
				if(r.owner.destroyed || r.owner.gameObject == null || !r.owner.gameObject.activeInHierarchy) {
					r.handle.done = true;
				}
				else if(r.yieldFrame != World.frame && Ready(r))
					Advance(r);
				if(r.handle.done)
					running.Remove(r);
			}
		}

		static bool Ready(Routine r) {
			if(r.wait is WaitForSeconds)
				return World.time >= r.resumeAt - 1e-5f;
			WWW www = r.wait as WWW;
			if(www != null)
				return www.Complete();
			Coroutine c = r.wait as Coroutine;
			if(c != null)
				return c.done;
			return true;
		}

		static void Advance(Routine r) {
			while(r.stack.Count > 0) {
				IEnumerator top = r.stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				}
				catch(Exception e) {
					Messages.LogException(e, r.owner, "coroutine");
					r.stack.Clear();
					break;
				}
				if(!more) {
					r.stack.Pop();
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if(nested != null) {
					r.stack.Push(nested);
					continue;
				}
				r.wait = y;
				r.yieldFrame = World.frame;
				WaitForSeconds w = y as WaitForSeconds;
				if(w != null)
					r.resumeAt = World.time + w.seconds;
				return;
			}
			r.handle.done = true;
		}
	}
}
