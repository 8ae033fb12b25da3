using UnityEngine;

/// <summary>
/// View of one square and its four balls. It redraws the balls from the model every frame, glides
/// to the square's model cell, and adds the drag preview, rotation, nudges, shakes and the
/// flashing frame on top.
/// </summary>
public class SquareScript : MonoBehaviour {
	// One renderer per slot (0 top left, 1 top right, 2 bottom left, 3 bottom right), the bomb or
	// screw mark on top of each ball, and the bomb counters.
	public SpriteRenderer[] orbs;
	public SpriteRenderer[] marks;
	public TextMesh[] counters;
	public SpriteRenderer frame;

	public Sprite blackOrb;
	public Sprite whiteOrb;
	public Sprite grayOrb;
	public Sprite blackSpecial;
	public Sprite whiteSpecial;
	public Sprite bomb;
	public Sprite screw;

	const float orbOffset = 0.6f;
	const float glideSpeed = 12f;
	const float popTime = 0.25f;
	const float orbPopTime = 0.2f;
	const float nudge = 0.2f;
	// Degrees a tutorial turn must go the right way before it counts.
	const float tutorialTurn = 10f;

	TableScript table;
	BlastBall.Square square;

	// Set by Move for the current frame only; LateUpdate clears it.
	bool moved;
	Vector3 movePos;

	Vector3 blockedOffset;
	bool rotating;
	float angle;
	float wiggleTimer;

	Vector3 uberDir;
	float uberTimer;

	ShakeType shakeType = ShakeType.None;
	float time;

	bool flashing;
	bool flashCanStop;
	float flashTime;
	float frameAlpha;

	float popTimer;
	float[] orbHidden = new float[4];
	float[] orbPop = new float[4];

	public void Init(TableScript table, BlastBall.Square square) {
		this.table = table;
		this.square = square;
	}

	/// <summary>
	/// Offset of ball slot 0–3 from the square's centre.
	/// </summary>
	public static Vector3 GetOrbPosition(int slot) {
		return new Vector3(slot % 2 == 0 ? -orbOffset : orbOffset, slot < 2 ? orbOffset : -orbOffset, 0f);
	}

	public void Reset() {
		moved = false;
		rotating = false;
		angle = 0f;
		wiggleTimer = 0f;
		uberTimer = 0f;
		blockedOffset = Vector3.zero;
		shakeType = ShakeType.None;
		RemoveFrame();
		popTimer = 0f;
		for(int i = 0; i < 4; i++) {
			orbHidden[i] = 0f;
			orbPop[i] = 0f;
		}
		transform.localPosition = CellPos();
		transform.eulerAngles = Vector3.zero;
		transform.localScale = Vector3.one;
		UpdateOrbs();
	}

	public void Activate() {
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Pops the square in at its cell.
	/// </summary>
	public void Show() {
		gameObject.SetActive(true);
		transform.localPosition = CellPos();
		popTimer = popTime;
		transform.localScale = Vector3.zero;
		UpdateOrbs();
		table.PlayPopSquare();
	}

	public void Hide() {
		gameObject.SetActive(false);
	}

	/// <summary>
	/// The ball slot under worldPos as line*8 + column, or -1. Empty slots count, so a ball can be
	/// dropped on them.
	/// </summary>
	public int TappedMarble(Vector3 worldPos) {
		Vector3 dif = worldPos - TableScript.GetSquarePos(square.position.line, square.position.column);

		if(Mathf.Abs(dif.x) >= TableScript.SquareSize * 0.5f || Mathf.Abs(dif.y) >= TableScript.SquareSize * 0.5f) {
			return -1;
		}

		int line = square.position.line * 2 + (dif.y < 0f ? 1 : 0);
		int column = square.position.column * 2 + (dif.x > 0f ? 1 : 0);
		return line * 8 + column;
	}

	/// <summary>
	/// The ball left the board; it is hidden while its explosion plays.
	/// </summary>
	public void RemoveOrb(int orbIndex) {
		orbHidden[orbIndex] = 0.3f;
		orbPop[orbIndex] = 0f;
	}

	/// <summary>
	/// The ball changes; it is hidden for a moment and pops back with its new look.
	/// </summary>
	public void HideOrb(int orbIndex) {
		orbHidden[orbIndex] = orbPopTime;
		orbPop[orbIndex] = orbPopTime * 2f;
	}

	/// <summary>
	/// Drag preview for this frame: the square is drawn distance cells along dir from its cell,
	/// plus offset along the move's axis.
	/// </summary>
	public void Move(BlastBall.Direction dir, int distance, float offset) {
		BlastBall.Position step = dir.Step;
		movePos = TableScript.GetSquarePos(square.position.line + step.line * distance, square.position.column + step.column * distance);
		if(dir.HasVerticalOrientation) {
			movePos.y += offset;
		}
		else {
			movePos.x += offset;
		}
		moved = true;
	}

	/// <summary>
	/// A screwed square leans a little toward the drag until ScrewBlockedMoveStop.
	/// </summary>
	public void ScrewBlockedMove(int directionValue) {
		BlastBall.Position step = new BlastBall.Direction(directionValue).Step;
		blockedOffset = new Vector3(step.column * nudge, -step.line * nudge, 0f);
	}

	public void ScrewBlockedMoveStop() {
		blockedOffset = Vector3.zero;
	}

	public void ScrewBlockedRotation() {
		wiggleTimer = 0.4f;
	}

	public void StartRotating() {
		rotating = true;
		angle = 0f;
	}

	/// <summary>
	/// signedAngle in degrees, positive clockwise.
	/// </summary>
	public void Rotate(float signedAngle) {
		if(rotating) {
			angle = signedAngle;
		}
	}

	/// <summary>
	/// Ends the turn and returns it in quarter turns: 1 clockwise, 2 half, 3 counter-clockwise, or
	/// 0 when it was turned less than 45°. The square turns back upright; the model moves the balls.
	/// </summary>
	public int StopRotating() {
		int quarters = (int)((Mathf.Abs(angle) + 45f) / 90f);
		int direction = (quarters == 1 && angle < 0f) ? 3 : quarters;
		EndRotation();
		return direction;
	}

	/// <summary>
	/// Tutorial turn to a given direction. With exact, the turn must come out as that direction;
	/// otherwise any turn of the right sense snaps to it. Anything else gives 0.
	/// </summary>
	public int StopRotating(int direction, bool exact) {
		bool right;
		if(exact) {
			right = StopRotating() == direction;
		}
		else {
			right = (direction == 1 && angle > tutorialTurn) || (direction == 3 && angle < -tutorialTurn) || (direction == 2 && Mathf.Abs(angle) > tutorialTurn);
			EndRotation();
		}
		return right ? direction : 0;
	}

	void EndRotation() {
		rotating = false;
		angle = 0f;
	}

	public void SetShakeType(ShakeType type) {
		shakeType = type;
	}

	/// <summary>
	/// Flashes the frame, only on a square that can move unless evenIfScrewed.
	/// </summary>
	public void StartFlashing(bool evenIfScrewed) {
		if(square.IsScrewed && !evenIfScrewed) {
			return;
		}
		if(!flashing) {
			flashTime = 0f;
		}
		flashing = true;
		flashCanStop = false;
		frame.gameObject.SetActive(true);
	}

	/// <summary>
	/// The frame fades out, or goes at once when immediately.
	/// </summary>
	public void StopFlashing(bool immediately) {
		if(immediately) {
			RemoveFrame();
		}
		else {
			flashCanStop = true;
		}
	}

	public void RemoveFrame() {
		flashing = false;
		frameAlpha = 0f;
		frame.gameObject.SetActive(false);
	}

	/// <summary>
	/// A jolt away from origin (an uber blast).
	/// </summary>
	public void UberShake(Vector3 origin) {
		Vector3 dif = transform.position - origin;
		dif.z = 0f;
		float length = Mathf.Sqrt(dif.x * dif.x + dif.y * dif.y);
		uberDir = length > 0.01f ? dif * (1f / length) : Vector3.up;
		uberTimer = 0.5f;
	}

	void Update() {
		time += Time.deltaTime;

		if(popTimer > 0f) {
			popTimer -= Time.deltaTime;
			float t = 1f - Mathf.Clamp(popTimer / popTime, 0f, 1f);
			transform.localScale = Vector3.one * t;
		}

		for(int i = 0; i < 4; i++) {
			orbHidden[i] -= Time.deltaTime;
			orbPop[i] -= Time.deltaTime;
		}
		if(wiggleTimer > 0f) {
			wiggleTimer -= Time.deltaTime;
		}
		if(uberTimer > 0f) {
			uberTimer -= Time.deltaTime;
		}

		float wiggle = wiggleTimer > 0f ? 8f * Mathf.Sin(time * 40f) * wiggleTimer / 0.4f : 0f;
		transform.eulerAngles = new Vector3(0f, 0f, -angle + wiggle);

		if(flashing) {
			// One flash every 1.5 s; a stop waits for the frame to fade out.
			flashTime += Time.deltaTime;
			float previous = frameAlpha;
			frameAlpha = 0.5f - 0.5f * Mathf.Cos(flashTime * 2f * Mathf.PI / 1.5f);
			if(flashCanStop && frameAlpha < previous && frameAlpha < 0.05f) {
				RemoveFrame();
			}
			else {
				frame.color = new Color(1f, 1f, 1f, frameAlpha);
			}
		}

		UpdateOrbs();
	}

	/// <summary>
	/// Runs after TableScript's Update, so a Move made this frame is drawn and a square that got no
	/// Move glides back to its model cell.
	/// </summary>
	void LateUpdate() {
		if(moved) {
			transform.localPosition = movePos;
			moved = false;
			return;
		}

		Vector3 target = CellPos() + blockedOffset;
		if(uberTimer > 0f) {
			target = target + uberDir * (0.3f * Mathf.Sin(time * 40f) * uberTimer / 0.5f);
		}
		Vector3 pos = transform.localPosition;
		transform.localPosition = pos + (target - pos) * Mathf.Clamp(Time.deltaTime * glideSpeed, 0f, 1f);
	}

	/// <summary>
	/// The model cell's centre. The board sits at the origin while playing, so TableScript's world
	/// positions are also positions on the board.
	/// </summary>
	Vector3 CellPos() {
		return TableScript.GetSquarePos(square.position.line, square.position.column);
	}

	void UpdateOrbs() {
		for(int i = 0; i < 4; i++) {
			BlastBall.Orb orb = square.orbs[i];

			if(orb.IsEmpty || orbHidden[i] > 0f) {
				orbs[i].gameObject.SetActive(false);
				continue;
			}

			orbs[i].gameObject.SetActive(true);
			orbs[i].sprite = OrbSprite(orb);

			orbs[i].transform.localScale = Vector3.one * (1f - Mathf.Clamp(orbPop[i] / orbPopTime, 0f, 1f));

			Vector3 pos = GetOrbPosition(i) + Vector3.back * 0.1f;
			if(Shakes(orb, i)) {
				pos = pos + new Vector3(0.05f * Mathf.Sin(time * 50f + i), 0.05f * Mathf.Cos(time * 45f + i * 2), 0f);
			}
			orbs[i].transform.localPosition = pos;

			marks[i].gameObject.SetActive(orb.HasBomb || orb.IsScrewed);
			marks[i].sprite = orb.HasBomb ? bomb : screw;
			counters[i].gameObject.SetActive(orb.HasBomb);
			counters[i].text = orb.HasBomb ? orb.Counter.ToString() : string.Empty;
		}
	}

	Sprite OrbSprite(BlastBall.Orb orb) {
		if(orb.Type == BlastBall.OrbType.Black) {
			return orb.IsSpecial ? blackSpecial : blackOrb;
		}
		if(orb.Type == BlastBall.OrbType.White) {
			return orb.IsSpecial ? whiteSpecial : whiteOrb;
		}
		return grayOrb;
	}

	/// <summary>
	/// Which balls the current shake moves: those the pending choice can act on.
	/// </summary>
	bool Shakes(BlastBall.Orb orb, int slot) {
		switch(shakeType) {
		case ShakeType.AllShake:
			return true;
		case ShakeType.OrbRotateShake:
			return !square.IsScrewed;
		case ShakeType.OrbChangeShake:
			return orb.IsNormal;
		case ShakeType.UnscrewShake:
			return orb.IsScrewed;
		case ShakeType.DefuseShake:
			return orb.HasBomb;
		case ShakeType.TutorialChangeShake1:
			return slot == 1;
		case ShakeType.TutorialChangeShake2:
			return slot == 0;
		}
		return false;
	}
}
