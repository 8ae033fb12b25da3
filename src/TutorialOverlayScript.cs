/*
 * Opens an info overlay over a shared background when a numbered button is released, and fades
 * both out on a background tap. Button index n opens overlays[n-1], so index 1 opens overlays[0].
 */
using UnityEngine;


public class TutorialOverlayScript : MonoBehaviour, aButtonDelegate
{
	private const float fadeTime = 0.5f;
	public aButton2 overlayBackground;
	public GameObject[] overlays;
	
	int overlayIndex = 0;
	/// <summary>
	/// Blocks a second close while a fade-out is running; DidFinishFading or TapInfo clears it.
	/// </summary>
	bool fading = false;
	
	
	public void TapInfo(int index)
	{
		overlayIndex = index - 1;
		
		iTween.FadeUpdate(overlayBackground.gameObject, 0f, 0f);
		overlayBackground.gameObject.SetActive(true);
		iTween.FadeTo(overlayBackground.gameObject, 1f, fadeTime);
	
		iTween.FadeUpdate(overlays[overlayIndex].gameObject, 0f, 0f);
		overlays[overlayIndex].gameObject.SetActive(true);
		iTween.FadeTo(overlays[overlayIndex].gameObject, 1f, fadeTime);
		
		fading = false;
	}
	
	
	public void TapOverlay()
	{
		if(fading)
			return;
		
		// Both tweens call DidFinishFading; the second call finds overlayIndex already -1.
		iTween.FadeTo(overlayBackground.gameObject, iTween.Hash("alpha", 0f, "time", fadeTime, "onComplete", "DidFinishFading", "onCompleteTarget", gameObject));
		iTween.FadeTo(overlays[overlayIndex].gameObject, iTween.Hash("alpha", 0f, "time", fadeTime, "onComplete", "DidFinishFading", "onCompleteTarget", gameObject));
		fading = true;
	}
	
	
	void DidFinishFading()
	{
		overlayBackground.gameObject.SetActive(false);
		if(overlayIndex >= 0)
			overlays[overlayIndex].gameObject.SetActive(false);
		overlayIndex = -1;
		fading = false;
	}
	
	public void DidPressButton(int index) {}
	
	/// <summary>
	/// Index 0 is the background button; every other index opens an overlay.
	/// </summary>
	public void DidReleaseButton(int index)
	{
		if(index==0)
			TapOverlay();
		else
			TapInfo(index);
	}
	
}
