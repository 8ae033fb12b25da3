using UnityEngine;

/// <summary>
/// The intro scene, in code: the main camera and anIntroController with its loading label. The
/// controller asks the Java plugin for the logo video; when it has played, the label shows the
/// loading text and the app scene is loaded.
/// </summary>
public static class IntroScene {
	public static void Build() {
		GameObject cameraObject = Kit.Object("Main Camera", null, 0f, 0f);
		cameraObject.transform.position = new Vector3(0f, 0f, -10f);
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographicSize = 8f;

		GameObject intro = Kit.Object("IntroController", null, 0f, 0f);
		intro.SetActive(false);
		anIntroController controller = intro.AddComponent<anIntroController>();
		controller.loadingLabel = Kit.Text("LoadingLabel", intro, 0f, -6f, string.Empty);
		intro.SetActive(true);
	}
}
