/*
 * Each frame, hides every attached shadow once when the background part is not showing, and
 * otherwise refreshes every shadow's clipping.
 */
using UnityEngine;

public class BackgroundBubble : MonoBehaviour
{
	public BackgroundShadow[] shadow;

	bool showingShadow = true;
	void Update ()
	{
		if (!BackgroundScript.showingPart) {
			if (showingShadow) {
				for (int i=0; i<shadow.Length; ++i) {
					shadow [i].Disable ();
				}
				showingShadow = false;
			}
			return;
		} 
		showingShadow = true;
		for (int i=0; i<shadow.Length; ++i) {
			shadow [i].Refresh ();
		}
	}
}
