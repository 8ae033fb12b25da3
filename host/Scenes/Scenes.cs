using UnityEngine;

// The scene builders by name; Application.LoadLevel(name) builds the one registered under it.
public static class Scenes {
	public static void RegisterAll() {
		EngineHost.RegisterScene("intro", IntroScene.Build);
		EngineHost.RegisterScene("AppScene", AppScene.Build);
	}
}
