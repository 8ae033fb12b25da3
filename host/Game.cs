using UnityEngine;

// Starts the game: an empty world, the scene builders registered, the "intro" scene loaded.
public static class Game {
	public static void Start() {
		EngineHost.Reset();
		AndroidPlugin.Install(answer => Commands.AlertAnswer = answer);
		Scenes.RegisterAll();
		EngineHost.LoadScene("intro");
	}
}
