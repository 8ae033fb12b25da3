/*
 * Shows a cropped copy of the parent sprite covering only the part of the parent that lies below
 * BackgroundScript.partBorder, and deactivates itself when none of it does.
 */
using UnityEngine;

public class BackgroundShadow : MonoBehaviour
{
	public int rotation;
	public SpriteRenderer parent;
	public SpriteRenderer painter;
	public void Disable ()
	{
		gameObject.SetActive (false);
	}
	public void Refresh ()
	{
		float parentHeight = parent.sprite.bounds.size.y;
		// Visible height counts up from the parent's bottom edge: partBorder 1, parentHeight 4 and
		// parent y 2 give 1+2-2=1, so a quarter is shown; zero or less hides the shadow, more than
		// parentHeight is capped to the whole sprite.
		float height = BackgroundScript.partBorder + parentHeight / 2 - parent.transform.position.y;
		if (height <= 0) {
			gameObject.SetActive (false);
			return;
		} else if (height > parentHeight) {
			height = parentHeight;
		}
		gameObject.SetActive (true);
		Rect location;
		if (rotation == 0) {
			// Each rotation crops a 448-unit square to the visible fraction along a different edge
			// and shifts the shadow by 1.75 times the hidden fraction so the kept part lines up;
			// half visible gives a 224-unit strip and a 0.875 offset.
			location = new Rect (0, 0, 448, 448 * height / parentHeight);
			transform.localPosition = new Vector3 (0f, -1.75f * (parentHeight - height) / parentHeight, -13f);
		} else if (rotation == 1) {
			location = new Rect (448 * (parentHeight - height) / parentHeight, 0, 448 * height / parentHeight, 448);
			transform.localPosition = new Vector3 (1.75f * (parentHeight - height) / parentHeight, 0f, -13f);
		} else if (rotation == 2) {
			location = new Rect (0, 448 * (parentHeight - height) / parentHeight, 448, 448 * height / parentHeight);
			transform.localPosition = new Vector3 (0, 1.75f * (parentHeight - height) / parentHeight, -13f);
		} else if (rotation == 3) {
			location = new Rect (0, 0, 448 * height / parentHeight, 448);
			transform.localPosition = new Vector3 (-1.75f * (parentHeight - height) / parentHeight, 0f, -13f);
		} else {
			// Any other rotation value gives an empty area and a fixed depth of -13.8.
			location = new Rect (0, 0, 0, 0);
			transform.localPosition = Vector3.back * 13.8f;
		}
		painter.sprite = parent.sprite.GetArea (location);
	}
}
