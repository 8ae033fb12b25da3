// Stand-in for the Unity engine's touch and key input; the host sets it through EngineHost.
// Written from the game's callers, not from Unity's source; only the members the scripts use.
using System.Collections.Generic;

namespace UnityEngine {
	public enum TouchPhase {
		Began = 0,
		Moved = 1,
		Ended = 3
	}

	public enum KeyCode {
		Escape = 27
	}

	public struct Touch {
		Vector2 ownPosition;
		TouchPhase ownPhase;

		internal Touch(Vector2 position, TouchPhase phase) { ownPosition = position; ownPhase = phase; }

		public Vector2 position { get { return ownPosition; } }
		public TouchPhase phase { get { return ownPhase; } }
	}

	public static class Input {
		static Touch[] current = new Touch[0];
		static Vector3 mouse;
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static Touch? nextTouch;
		internal static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		// Touch 0, as Unity reports it on a device; the last position once the finger is up.
		public static Vector3 mousePosition { get { return mouse; } }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		// Frame start: the touch the host set holds until it sets another; keys last one frame.
		internal static void BeginFrame() {
			current = nextTouch.HasValue ? new Touch[] { nextTouch.Value } : new Touch[0];
			if(nextTouch.HasValue)
				mouse = nextTouch.Value.position;
			down.Clear();
			down.UnionWith(nextKeys);
			nextKeys.Clear();
		}

		internal static void Clear() {
			current = new Touch[0];
			mouse = Vector3.zero;
			down.Clear();
			nextTouch = null;
			nextKeys.Clear();
		}
	}
}
