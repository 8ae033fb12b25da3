// Stand-in for the Unity engine's coroutine scheduler (yield null, WaitForSeconds, WWW).
// Internal. Written from the game's callers, not from Unity's source.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	internal static class Coroutines {
		class Routine {
			internal MonoBehaviour owner;
			internal IEnumerator routine;
			internal object wait;
			internal float resumeAt;
			internal int yieldFrame;
			internal bool done;
		}

		static readonly List<Routine> running = new List<Routine>();

		internal static void Clear() { running.Clear(); }

		internal static void Start(MonoBehaviour owner, IEnumerator routine) {
			if(owner.destroyed || !owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return;
			}
			Routine r = new Routine();
			r.owner = owner;
			r.routine = routine;
			// It runs up to its first yield at once, as in Unity.
			Advance(r);
			if(!r.done)
				running.Add(r);
		}

		// After Update: every routine whose wait is over goes on to its next yield.
		internal static void Tick() {
			foreach(Routine r in running.ToArray()) {
				if(r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) {
					r.done = true;
				}
				else if(r.yieldFrame != World.frame && Ready(r))
					Advance(r);
				if(r.done)
					running.Remove(r);
			}
		}

		static bool Ready(Routine r) {
			if(r.wait is WaitForSeconds)
				return World.time >= r.resumeAt - 1e-5f;
			WWW www = r.wait as WWW;
			if(www != null)
				return www.Complete();
			return true;
		}

		static void Advance(Routine r) {
			bool more;
			try {
				more = r.routine.MoveNext();
			}
			catch(Exception e) {
				Messages.LogException(e, r.owner, "coroutine");
				more = false;
			}
			if(!more) {
				r.done = true;
				return;
			}
			r.wait = r.routine.Current;
			r.yieldFrame = World.frame;
			WaitForSeconds w = r.wait as WaitForSeconds;
			if(w != null)
				r.resumeAt = World.time + w.seconds;
		}
	}
}
