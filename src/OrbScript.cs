using UnityEngine;

/// <summary>
/// The next ball, shown in its slot below the board and dragged by TableScript. It redraws itself
/// from the model's current orb every frame, since the model changes that one orb in place.
/// </summary>
public class OrbScript : MonoBehaviour {
	// The ball, with the bomb or screw mark and the bomb counter as its children.
	public SpriteRenderer ball;
	public SpriteRenderer mark;
	public TextMesh counter;

	public Sprite blackOrb;
	public Sprite whiteOrb;
	public Sprite grayOrb;
	public Sprite blackSpecial;
	public Sprite whiteSpecial;
	public Sprite bomb;
	public Sprite screw;

	const float popTime = 0.2f;

	BlastBall.Orb orb;
	float popTimer;

	public void InitCurrent(BlastBall.Orb orb) {
		this.orb = orb;
		UpdateOrb();
	}

	/// <summary>
	/// Pops the ball in at its slot.
	/// </summary>
	public void Activate() {
		gameObject.SetActive(true);
		popTimer = popTime;
		UpdateOrb();
	}

	public void Deactivate() {
		gameObject.SetActive(false);
	}

	void Update() {
		popTimer -= Time.deltaTime;
		UpdateOrb();
	}

	void UpdateOrb() {
		if(orb == null || orb.IsEmpty) {
			ball.gameObject.SetActive(false);
			return;
		}

		ball.gameObject.SetActive(true);
		ball.transform.localScale = Vector3.one * (1f - Mathf.Clamp(popTimer / popTime, 0f, 1f));

		if(orb.Type == BlastBall.OrbType.Black) {
			ball.sprite = orb.IsSpecial ? blackSpecial : blackOrb;
		}
		else if(orb.Type == BlastBall.OrbType.White) {
			ball.sprite = orb.IsSpecial ? whiteSpecial : whiteOrb;
		}
		else {
			ball.sprite = grayOrb;
		}

		mark.gameObject.SetActive(orb.HasBomb || orb.IsScrewed);
		mark.sprite = orb.HasBomb ? bomb : screw;
		counter.gameObject.SetActive(orb.HasBomb);
		counter.text = orb.HasBomb ? orb.Counter.ToString() : string.Empty;
	}
}
