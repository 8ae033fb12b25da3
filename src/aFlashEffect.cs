/*
 * Makes this object blink by chaining iTween alpha fades, where each fade's onComplete calls the
 * opposite fade so FadeOut and FadeIn alternate. Awake snaps alpha to match currentPhase.
 * StopFlashing clears shouldFade, and the loop ends at the first fade that would leave the
 * requested stop phase.
 */
using UnityEngine;

public class aFlashEffect : MonoBehaviour 
{
	public FadePhase currentPhase;
	
	public float fadeInDelay = 0.25f;
	public float fadeInTime = 0.75f;
	
	public float fadeOutDelay = 0.25f;
	public float fadeOutTime = 0.75f;
	
	private bool shouldFade;
	private FadePhase stopPhase;
	
	private void Awake() 
	{
		shouldFade = false;
		stopPhase = FadePhase.FadedOut;
		
		if (currentPhase == FadePhase.FadedIn) {
			iTween.FadeUpdate(gameObject, 1f, 0f);
		} else {
			iTween.FadeUpdate(gameObject, 0f, 0f);
		}
	}
	
	public void StartFlashing() 
	{
		if (shouldFade) {
			return;
		}
		
		gameObject.SetActive(true);
		
		shouldFade = true;
		// The fades never update currentPhase, so the first direction always follows its
		// configured value.
		if (currentPhase == FadePhase.FadedIn) {
			FadeOut();
		} else {
			FadeIn();
		}
	}
	
	public void StopFlashing(FadePhase stopPhase)
	{
		shouldFade = false;
		
		this.stopPhase = stopPhase;
	}
	
	private void FadeOut()
	{
		// Example: after StopFlashing(FadedIn), the running fade-in completes, its callback lands
		// here and returns, and alpha stays at 1.
		if (!shouldFade && stopPhase == FadePhase.FadedIn) {
			return;
		}
		
		iTween.FadeTo(gameObject, iTween.Hash("alpha", (float) 0, "time", fadeOutTime, "delay", fadeOutDelay, 
			"onComplete", "FadeIn", "onCompleteTarget", gameObject));
	}
	
	private void FadeIn()
	{	
		if (!shouldFade && stopPhase == FadePhase.FadedOut) {
			return;
		}
		
		iTween.FadeTo(gameObject, iTween.Hash("alpha", (float) 1, "time", fadeInTime, "delay", fadeInDelay, 
			"onComplete", "FadeOut", "onCompleteTarget", gameObject));
	}
}
