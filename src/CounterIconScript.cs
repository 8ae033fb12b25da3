/*
 * Lays out a row of cloned icon sprites, one per count, centred on localCenter, and marks the
 * first level icons lit with sprite 1 and the rest unlit with sprite 0. With effects, SetLevel
 * explodes each icon that turns lit and lights it 0.1 s later through a SetIcon callback. SetCount
 * resets every icon to unlit without changing the stored level, so calling SetLevel again with the
 * same level then returns -1 and relights nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class CounterIconScript : MonoBehaviour
{
	public TextMesh label;
	public aSpritePack icon;
	public Vector3 localCenter = Vector3.down * 0.4f;
	public float distance = 0.5f;

	int count = 0;
	int level = 0;
	List<aSpritePack> icons = new List<aSpritePack> ();
	void Awake ()
	{
		if (label == null) {
			label = gameObject.GetComponent<TextMesh> ();
		}
	}
	public int Count { get { return count; } set { SetCount (value); } }
	public int SetCount (int count)
	{
		if (count == this.count) {
			return -1;
		}
		this.count = count;
		if (count > icons.Count) {
			for (int i=count-icons.Count; i>0; --i) {
				aSpritePack sprites = Object.Instantiate (icon) as aSpritePack;
				sprites.transform.parent = transform;
				icons.Add (sprites);
			}
		} else if (count < icons.Count) {
			// Surplus icons are removed from the front of the list, so the icons that remain are
			// the later ones.
			for (int i=0; i<icons.Count - count; ++i) {
				GameObject.Destroy (icons [i].gameObject);
			}
			icons.RemoveRange (0, icons.Count - count);
		}
		// The start offset centres the row: 3 icons at distance 0.5 start 0.5 left of localCenter,
		// at x offsets -0.5, 0 and 0.5.
		Vector3 pos = localCenter + Vector3.left * ((icons.Count - 1) * distance * 0.5f);
		for (int i=0; i<icons.Count; ++i) {
			icons [i].transform.localPosition = pos + Vector3.right * i * distance;
			icons [i].SetSprite (0);
			Debug.Log (icons [i].name);
			Debug.Log (icons [i].transform.localPosition);
		}
		return 0;
	}

	public int Level { get { return level; } set { SetLevel (value, false); } }
	public int SetLevel (int level, bool withEffect)
	{
		if (level == this.level) {
			return -1;
		}
		this.level = level;
		// icons[i] is only valid while level is no larger than the current icon count.
		for (int i=0; i<level; ++i) {
			// Only icons still unlit get the explosion; icons that are already lit are set
			// directly.
			if (withEffect && icons [i].Index == 0) {
				//show effect
				Animator explosion = EffectController.Default.CreateEffect (
					                                   EffectController.EffectTypes.Explosion, icons [i].transform.position);
				explosion.gameObject.transform.localScale = Vector3.one * 0.6f;
				SoundController.Default.PlayClip (SoundController.Default.orbExplosion);
				ObjectController.Default.CallBack (gameObject, "SetIcon", i, 0.1f);
			} else {
				icons [i].SetSprite (1);
			}
		}
		for (int i=level; i<icons.Count; ++i) {
			icons [i].SetSprite (0);
		}
		return 0;
	}

	public void SetIcon (int index)
	{
		icons [index].SetSprite (1);
	}
}
