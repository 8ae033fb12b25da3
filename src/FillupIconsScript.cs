/*
 * Lights level icons from a bit mask, with bit i lighting icon i. SetFillup turns a count into a
 * mask of that many low bits, and SetByte redraws only when the mask changes. With effects, an
 * icon going from unlit to lit explodes first and is lit 0.1 s later by ShowLevel.
 */
using UnityEngine;

public class FillupIconsScript : MonoBehaviour
{
	#region data
	public aStateSprite[] levelIcons;

	int currentFillupByte = 0;
	#endregion

	#region interface
	public void SetFillup (int fillup, bool showEffects)
	{
		int fillupByte = 0;
		// A fillup of 3 gives 1+2+4=7; zero or a negative count gives 0.
		for (int i=0; i<fillup; ++i) {
			fillupByte += 1 << i;
		}
		SetByte (fillupByte, showEffects);
	}

	public void SetByte (int fillupByte, bool showEffects)
	{
		if (currentFillupByte == fillupByte) {
			return;
		}
		currentFillupByte = fillupByte;
		Refresh (showEffects);
	}

	public void Refresh (bool showEffects)
	{
		for (int i=0; i<levelIcons.Length; ++i) {
			bool lighted = (currentFillupByte & (1 << i)) != 0;
			if (showEffects && lighted && levelIcons [i].GetSprite () == 0) {
				ShowExplosion (i);
			} else {
				levelIcons [i].SetSprite (lighted ? 1 : 0);
			}
		}
	}
	#endregion

	void ShowExplosion (int index)
	{
		Animator explosion = EffectController.Default.CreateEffect (
			                                   EffectController.EffectTypes.Explosion, levelIcons [index].transform.position + Vector3.back * 0.2f);
		explosion.transform.localScale = Vector3.one * 0.5f;
		SoundController.Default.PlayClip (SoundController.Default.fillupExplosion);
		ObjectController.Default.CallBack (gameObject, "ShowLevel", index, 0.1f);
	}
	void ShowLevel (int index)
	{
		// The mask is read when the callback runs, so a change made during the 0.1 s delay decides
		// the sprite.
		bool lighted = (currentFillupByte & (1 << index)) != 0;
		levelIcons [index].SetSprite (lighted ? 1 : 0);
	}
}
