// Stand-in for the Unity engine's Time, Screen, Application, Debug and Random.
// Written from the game's callers, not from Unity's source; only the members the scripts use.
using System;

namespace UnityEngine {
	// Time advances only with the frame loop (EngineHost.Step), never with the wall clock.
	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	public static class Screen {
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
	}

	public static class Application {
		public static int targetFrameRate { set { } }

		// The level is replaced at the end of the frame by the scene the host built under that name.
		public static void LoadLevel(string name) { World.pendingLevel = name; }

		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
	}

	// Log lines go to standard error.
	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	// Seeded from the GAME_SEED setting (EngineHost.Reset), so runs repeat.
	public static class Random {
		internal static System.Random generator = new System.Random(1);

		// The upper bound is excluded.
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }

		// The upper bound is included.
		public static float Range(float min, float max) {
			return min + (float)(generator.Next() / (double)(int.MaxValue - 1)) * (max - min);
		}
	}
}
