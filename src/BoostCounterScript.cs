/*
 * Shows a counter on a child TextMesh, hiding it for negative values, or for zero unless showZero
 * is set; when the value drops straight from 1 to a hidden value, it shows 0, explodes with a
 * sound and then hides.
 */
using UnityEngine;

public class BoostCounterScript : MonoBehaviour
{
	public bool showZero;
	public bool shouldFormat;

	TextMesh label;
	int counter = -1;
	void Awake ()
	{
		label = gameObject.GetComponentInChildren<TextMesh> ();
		if (label == null)
			calvovo.Tool.LogWarning (name + " (BoostCounterScript) - No label attached to the object.");
	}
	public void Set (int counter)
	{
		// A value of -1 is processed even when unchanged, so the hide branch runs again for
		// repeated -1 calls.
		if (this.counter != counter || counter == -1) {
			int oldCounter = this.counter;
			this.counter = counter;
			if (this.counter < 0 || (this.counter == 0 && !showZero)) {
				// From 1 the label shows 0 and Explode runs 2.2 s later, then Hide 0.2 s after
				// that; from any other value the object hides at once.
				if (oldCounter == 1) {
					label.text = "0";
					ObjectController.Default.CallBack (gameObject, "Explode", 2.2f);
				} else {
					gameObject.SetActive (false);
				}
			} else {
				gameObject.SetActive (true);
				label.text = shouldFormat ? calvovo.Functions.ValueToScore (counter) : counter.ToString ();
			}
		}
	}
	public void Explode ()
	{
		Animator burst = EffectController.Default.CreateEffect (EffectController.EffectTypes.Explosion, 
			transform.position + Vector3.back * 0.2f);
		burst.transform.localScale = Vector3.one * 0.7f;
		SoundController.Default.PlayClip (SoundController.Default.orbExplosion);
		ObjectController.Default.CallBack (gameObject, "Hide", 0.2f);
	}
	public void Hide ()
	{
		gameObject.SetActive (false);
	}
}
