/*
 * A mission info panel that slides its parts in and out with iTween. Show snaps every part off
 * screen, above or below, and fades the overlay in; 0.2 s later Show2 moves the parts to their
 * resting places with staggered delays. Hide reverses this and deactivates the object after 1.2 s,
 * once the longest tween (0.6 s delay plus 0.6 s) has ended. A release inside the element hides
 * it.
 */
using UnityEngine;

public class MissionInfoScript : aMenuElement
{
	public SpriteRenderer overlay;
	public Transform chatBox;
	public Transform missionSlot;
	public Transform[] slots;
	public Transform button;
	public TextMesh missionLevel;

	public TextMesh time2dots;
	public TextMesh time3dots;

	public void SetLevel (int index)
	{
		missionLevel.text = (index + 1).ToString ();
		// The cast applies before the doubling: a timer of 45.7 shows 90 for two dots and 45 for
		// three dots, and the level shows as index plus 1.
		time2dots.text = ((int)GoMission.info [index].timer * 2).ToString ();
		time3dots.text = ((int)GoMission.info [index].timer).ToString ();
	}

	public void Show ()
	{
		// Local-space tweening is a shared iTween default, so it is switched on only around these
		// calls and switched back off afterwards.
		iTween.Defaults.isLocal = true;
		gameObject.SetActive (true);
		// The panel is placed at the origin, 8 units along -z.
		transform.position = Vector3.back * 8f;
		// Zero-time MoveUpdate calls snap each part to its start: the chat box and mission slot
		// above, the slots and button below.
		iTween.MoveUpdate (chatBox.gameObject, Vector3.up * 13f, 0f);
		iTween.MoveUpdate (missionSlot.gameObject, new Vector3 (0f, 15.25f, -0.1f), 0f);
		iTween.MoveUpdate (slots [0].gameObject, new Vector3 (-1.5f, -12.75f, -0.1f), 0f);
		iTween.MoveUpdate (slots [1].gameObject, new Vector3 (0f, -12.75f, -0.1f), 0f);
		iTween.MoveUpdate (slots [2].gameObject, new Vector3 (1.5f, -12.75f, -0.1f), 0f);
		iTween.MoveUpdate (button.gameObject, new Vector3 (0f, -14.25f, -1f), 0f);
		iTween.FadeUpdate (overlay.gameObject, 0f, 0f);
		iTween.FadeTo (overlay.gameObject, 1f, 1f);
		iTween.Defaults.isLocal = false;
		ObjectController.Default.CallBack (gameObject, "Show2", 0.2f);
	}

	void Show2 ()
	{
		iTween.Defaults.isLocal = true;
		float time = 0.6f;
		iTween.MoveTo (chatBox.gameObject, iTween.Hash ("position", Vector3.zero, "time", time));
		// Delays stagger the arrivals: the chat box at once, then the left slot, then the mission
		// slot and middle slot, then the right slot, and the button last at 0.6 s.
		iTween.MoveTo (missionSlot.gameObject, iTween.Hash ("position", new Vector3 (0f, 2.25f, -0.1f), "time", time, "delay", 0.3f));
		iTween.MoveTo (slots [0].gameObject, iTween.Hash ("position", new Vector3 (-1.5f, 0.25f, -0.1f), "time", time, "delay", 0.2f));
		iTween.MoveTo (slots [1].gameObject, iTween.Hash ("position", new Vector3 (0f, 0.25f, -0.1f), "time", time, "delay", 0.3f));
		iTween.MoveTo (slots [2].gameObject, iTween.Hash ("position", new Vector3 (1.5f, 0.25f, -0.1f), "time", time, "delay", 0.4f));
		iTween.MoveTo (button.gameObject, iTween.Hash ("position", new Vector3 (0f, -1.25f, -1f), "time", time, "delay", 0.6f));
		iTween.Defaults.isLocal = false;
	}

	public void Hide ()
	{
		iTween.Defaults.isLocal = true;
		float time = 0.6f;
		// Leaving runs in roughly the reverse order: the button at 0.1 s, the right slot and
		// overlay fade at 0.2 s, the mission slot and middle slot, the left slot, and the chat box
		// last at 0.6 s.
		iTween.FadeTo (overlay.gameObject, iTween.Hash ("alpha", 0f, "time", time, "delay", 0.2f));
		iTween.MoveTo (chatBox.gameObject, iTween.Hash ("position", Vector3.up * 13f, "time", time, "delay", 0.6f));
		iTween.MoveTo (missionSlot.gameObject, iTween.Hash ("position", new Vector3 (0f, 15.25f, -0.1f), "time", time, "delay", 0.3f));
		iTween.MoveTo (slots [0].gameObject, iTween.Hash ("position", new Vector3 (-1.5f, -12.75f, -0.1f), "time", time, "delay", 0.4f));
		iTween.MoveTo (slots [1].gameObject, iTween.Hash ("position", new Vector3 (0f, -12.75f, -0.1f), "time", time, "delay", 0.3f));
		iTween.MoveTo (slots [2].gameObject, iTween.Hash ("position", new Vector3 (1.5f, -12.75f, -0.1f), "time", time, "delay", 0.2f));
		iTween.MoveTo (button.gameObject, iTween.Hash ("position", new Vector3 (0f, -14.25f, -1f), "time", time, "delay", 0.1f));
		iTween.Defaults.isLocal = false;
		ObjectController.Default.CallBack (gameObject, "Hide2", 1.2f);
	}
	void Hide2 ()
	{
		gameObject.SetActive (false);
	}

	public override void DidPress (bool inside)
	{
		// nothing
	}
	public override void DidRelease (bool inside)
	{
		// Only a release inside the element closes it; a release outside is ignored.
		if (inside) {
			Hide ();
		}
	}
}
