using UnityEngine;

/// <summary>
/// The three board prefabs TableScript and TutorialController clone: a square with its four ball
/// slots, the next ball, and the tutorial's ball pointer. Each template is active under an inactive
/// holder, so it never wakes and its clones (at the root) do, as with a Unity prefab asset.
/// </summary>
public static class BoardPrefabs {
	const float ballSize = 1f;

	// TableScript.squarePrefab: SquareScript, the square's sprite, the flashing frame and four
	// ball slots, each with its bomb/screw mark and bomb counter.
	public static GameObject Square() {
		GameObject go = Template("Square");
		Kit.Sprite(go, "square", 2.3f, 2.3f);
		SquareScript square = go.AddComponent<SquareScript>();

		square.frame = Kit.Sprite(Kit.Object("Frame", go, 0f, 0f), "square_frame", 2.4f, 2.4f);
		square.frame.transform.localPosition = new Vector3(0f, 0f, -0.05f);
		square.frame.gameObject.SetActive(false);

		square.orbs = new SpriteRenderer[4];
		square.marks = new SpriteRenderer[4];
		square.counters = new TextMesh[4];
		for(int i = 0; i < 4; i++) {
			Vector3 pos = SquareScript.GetOrbPosition(i);
			GameObject ball = Kit.Object("Ball" + i, go, pos.x, pos.y);
			square.orbs[i] = ball.AddComponent<SpriteRenderer>();
			Mark(ball, out square.marks[i], out square.counters[i]);
			ball.SetActive(false);
		}

		square.blackOrb = Ball("ball_black");
		square.whiteOrb = Ball("ball_white");
		square.grayOrb = Ball("ball_gray");
		square.blackSpecial = Ball("ball_black_special");
		square.whiteSpecial = Ball("ball_white_special");
		square.bomb = Ball("bomb");
		square.screw = Ball("screw");
		return go;
	}

	// TableScript.orbPrefab: OrbScript with its ball, mark and counter.
	public static GameObject Orb() {
		GameObject go = Template("NextBall");
		OrbScript orb = go.AddComponent<OrbScript>();

		GameObject ball = Kit.Object("Ball", go, 0f, 0f);
		orb.ball = ball.AddComponent<SpriteRenderer>();
		Mark(ball, out orb.mark, out orb.counter);

		orb.blackOrb = Ball("ball_black");
		orb.whiteOrb = Ball("ball_white");
		orb.grayOrb = Ball("ball_gray");
		orb.blackSpecial = Ball("ball_black_special");
		orb.whiteSpecial = Ball("ball_white_special");
		orb.bomb = Ball("bomb");
		orb.screw = Ball("screw");
		return go;
	}

	// TutorialController.tutorialOrbPrefab: OrbPointerScript with the sprite it blinks.
	public static GameObject OrbPointer() {
		GameObject go = Template("TutorialBallPointer");
		Kit.Sprite(go, "tutorial_ball_pointer", 1.2f, 1.2f);
		go.AddComponent<OrbPointerScript>();
		return go;
	}

	static GameObject Template(string name) {
		GameObject holder = Kit.Object(name + "Prefab", null, 0f, 0f);
		holder.SetActive(false);
		return Kit.Object(name, holder, 0f, 0f);
	}

	static Sprite Ball(string name) {
		return EngineHost.BlankSprite(name, ballSize, ballSize);
	}

	// The bomb or screw mark over a ball and the bomb's counter, both hidden until needed.
	static void Mark(GameObject ball, out SpriteRenderer mark, out TextMesh counter) {
		GameObject markObject = Kit.Object("Mark", ball, 0f, 0f);
		markObject.transform.localPosition = new Vector3(0f, 0f, -0.05f);
		mark = markObject.AddComponent<SpriteRenderer>();
		markObject.SetActive(false);

		counter = Kit.Text("Counter", ball, 0f, 0f, string.Empty);
		counter.transform.localPosition = new Vector3(0f, 0f, -0.1f);
		counter.gameObject.SetActive(false);
	}
}
