// Part of the stand-in for the Unity engine, but NOT a Unity API: the host-only members, all kept
// here. The host (host/) and the tests drive the frame loop, input, scenes and settings through them;
// game scripts never call them (the Android plugin stand-in sets JavaPlugin and LocalUserName).
// Written for this project from the callers' needs, not from Unity's source.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class EngineHost {
		public const float FrameTime = 1f / 60f;

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		// AndroidJavaObject.Call(method, args) lands here; null: the call is logged and goes nowhere.
		public static Func<string, object[], object> JavaPlugin;

		// What Social.localUser.userName answers (the Google Play player once signed in).
		public static string LocalUserName = "";

		// LayerMask.NameToLayer's table.
		public static readonly Dictionary<string, int> Layers = new Dictionary<string, int> {
			{ "Buttons", 8 }, { "ScrollBars", 9 }
		};

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// Destroys every object (OnDestroy runs), then runs that scene's builder.
		public static void LoadScene(string name) {
			World.DestroyAll();
			Action build;
			if(scenes.TryGetValue(name, out build))
				build();
			else
				Debug.LogError("Level '" + name + "' is not registered; the scene stays empty.");
		}

		// One frame of FrameTime seconds.
		public static void Step() { World.Step(FrameTime); }

		// Frames for that much game time.
		public static void Run(float seconds) {
			int frames = (int)Math.Round(seconds / FrameTime);
			for(int i = 0; i < frames; i++)
				Step();
		}

		// Touch 0 as of the next frame; it stays until the host sets another or clears it.
		public static void SetTouch(Vector2 screenPoint, TouchPhase phase) { Input.nextTouch = new Touch(screenPoint, phase); }

		public static void ClearTouch() { Input.nextTouch = null; }

		// Input.GetKeyDown(key) is true during the next frame only.
		public static void PressKey(KeyCode key) { Input.nextKeys.Add(key); }

		public static IEnumerable<GameObject> ActiveObjects() {
			List<GameObject> list = new List<GameObject>();
			foreach(GameObject go in World.objects)
				if(!go.destroyed && go.activeInHierarchy)
					list.Add(go);
			return list;
		}

		// Empty world (no OnDestroy), time 0, input cleared, PlayerPrefs reloaded from the GAME_PREFS
		// file (default playerprefs.txt), Random reseeded from GAME_SEED (default 1).
		public static void Reset() {
			foreach(GameObject go in World.objects) {
				go.destroyed = true;
				foreach(Component c in go.components)
					c.destroyed = true;
			}
			World.Clear();
			Camera.Clear();
			World.time = World.fixedTime = 0f;
			World.frame = 0;
			Time.deltaTime = 0f;
			Input.Clear();
			string prefs = Environment.GetEnvironmentVariable("GAME_PREFS");
			PlayerPrefs.Load(string.IsNullOrEmpty(prefs) ? "playerprefs.txt" : prefs);
			int seed;
			if(!int.TryParse(Environment.GetEnvironmentVariable("GAME_SEED"), out seed))
				seed = 1;
			Random.generator = new System.Random(seed);
			LocalUserName = "";
		}

		// Placeholder art with a size in world units (100 pixels a unit, pivot in the centre).
		public static Sprite BlankSprite(string name, float width, float height) {
			return new Sprite(name, new Texture2D(name), new Rect(0f, 0f, width * 100f, height * 100f), new Vector2(0.5f, 0.5f), 100f);
		}

		// The clip an Animator plays: its length, and the animation event sent at its end.
		public static void SetClip(Animator animator, float length, string endEvent) {
			animator.clipLength = length;
			animator.endEvent = endEvent;
		}

		// Placeholder sound with a length in seconds.
		public static AudioClip BlankClip(string name, float length) { return new AudioClip(name, length); }
	}
}
