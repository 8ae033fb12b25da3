/*
 * Draws a time bar by cropping barSprite to the fraction timer/maxTimer with a (0, 0.5) pivot; for
 * example, with maxTimer 10, a timer of 2.5 keeps a quarter of the width.
 */
using UnityEngine;

public class TimeBarScript : MonoBehaviour
{
	public SpriteRenderer timeGlow;
	public Sprite glowSprite;
	public SpriteRenderer timeBar;
	public Sprite barSprite;

	float maxTimer = 1f;
	float timer = 1f;
	public void Reset ()
	{
		timer = maxTimer;
		UpdateBar ();
	}

	public float MaxTimer { get { return maxTimer; } set { SetMaxTimer (value); } }
	public void SetMaxTimer (float maxTimer)
	{
		// Non-positive maxima are ignored, and a valid one refills the timer to the new maximum.
		if (maxTimer > 0) {
			this.maxTimer = maxTimer;
			Reset ();
		}
	}

	public float Timer {
		get { return timer; }
		set {
			// A negative value sets 0 when the timer is not already 0, and an unchanged value
			// skips the redraw.
			if (value < 0f && timer != 0f) {
				SetTimer (0f);
			} else if (value != timer) {
				SetTimer (value);
			}
		}
	}
	public void SetTimer (float timer)
	{
		this.timer = timer;
		UpdateBar ();
	}

	void UpdateBar ()
	{
		if (maxTimer > 0f) {
			Rect area = new Rect (0f, 0f, (timer / maxTimer) * barSprite.rect.width, barSprite.rect.height);
			timeBar.sprite = barSprite.GetArea (area, new Vector2 (0.0f, 0.5f));
		}
	}
}
