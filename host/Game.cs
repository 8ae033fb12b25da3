using System;
using UnityEngine;

// Starts the game: an empty world, the scene builders registered, the "intro" scene loaded.
public static class Game {
	public static void Start() {
		EngineHost.Reset();
		AndroidPlugin.Install(answer => Commands.AlertAnswer = answer);
		Scenes.RegisterAll();
		if(EngineHost.HasScene("intro"))
			EngineHost.LoadScene("intro");
		else
			Console.WriteLine("No \"intro\" scene is registered: the world is empty.");
	}
}
