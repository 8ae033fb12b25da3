/*
 * Controls a menu panel: its activation, input blocking for itself and its child aButton2s, and
 * its show and hide animations. Showing and hiding run every child aMenuTransition, or fade the
 * whole object with iTween when there are none. In both cases input comes back later through
 * AllowInput. The first Activate fast-hides the content and recentres the panel, and IsDisabled
 * reports true until that has happened.
 */
using UnityEngine;

public class aMenu : MonoBehaviour
{
	private bool inited;
	private bool disabled;
	
	public const float menuFadeTime = 0.4f;
	
	bool allowInput;
	public bool AllowsInput { get { return allowInput; } }
	
	/// <summary>
	/// Looked up on first use and then cached, so children added later are not included.
	/// </summary>
	aMenuTransition[] transitions;
	
	public void BlockInput() { BlockInput(true); }
	public void BlockInput(bool updateButtons)
	{
		allowInput = false;
		
		// With false, only the menu's own flag changes and the child buttons keep their state.
		if (!updateButtons) {
			return;
	 	} 

		foreach(aButton2 button in GetComponentsInChildren<aButton2>()) 
		{ 
			button.allowInput = false; 
		}
	}
	
	public void AllowInput() { AllowInput(true); }
	public void AllowInput(bool updateButtons)
	{
		allowInput = true;

		if (!updateButtons) { 
			return;
		}
		
		foreach(aButton2 button in GetComponentsInChildren<aButton2>()) 
		{ 
			button.allowInput = true; 
		}
	}
	
	public void Activate()
	{
		Debug.Log(name +": Activated.");
		
		gameObject.SetActive(true);
		if (!inited) {
			FastHide(false);
			transform.localPosition = Vector3.zero;
			inited = true;
		}

		disabled = false;
	}

	public void Deactivate()
	{
		Debug.Log(name +": Deactivated.");
		
		gameObject.SetActive(false);
		disabled = true;
	}
	
	public bool IsDisabled()
	{
		if (!inited || disabled) {
			return true;
		}

		return false;
	}
	
	public void Show(float showDelay, GameObject callbackTarget, string callbackMethod)
	{
		Activate();
		if (transitions==null) {
			transitions = GetComponentsInChildren<aMenuTransition>();
		}

		foreach (aMenuTransition transition in transitions) { 
			transition.Show(); 
		}
		
		if (transitions.Length == 0) {
			gameObject.SetActive(true);
			iTween.FadeUpdate(gameObject, 0f, 0f);
			// Alpha is snapped to 0 first so the fade starts from invisible; a delay of 0 or less
			// becomes 0.5 seconds, so Show() also waits 0.5 seconds.
			iTween.FadeTo(gameObject, iTween.Hash("alpha", 1f, "time", menuFadeTime, "delay", showDelay>0f? showDelay : 0.5f, "onComplete", "AllowInput", "onCompleteTarget", gameObject));
		} else {
			// With transitions, ObjectController is asked to call AllowInput with 1f instead of
			// waiting on a fade.
			ObjectController.Default.CallBack(gameObject, "AllowInput", 1f);
		}
		
		// The caller's callback is sent at once, not when the animation ends.
		if (callbackTarget!=null && callbackMethod!=null) {
			callbackTarget.SendMessage(callbackMethod);
		}
	}
	
	public void Show() { 
		Show(0f, null, null);
	} 	
		
	public void ShowNonRecursive()
	{
		Activate();
		if (transitions==null) {
			transitions = GetComponentsInChildren<aMenuTransition>();
		}
		
		foreach (aMenuTransition transition in transitions) { 
			transition.Show(); 
		}
		
		if (transitions.Length == 0) {
			// Unlike Show, alpha is not reset to 0 first, so this fade starts from the current
			// alpha.
			iTween.FadeTo(gameObject, iTween.Hash("alpha", 1f, "time", menuFadeTime, "delay", 0.5f, "onComplete", "AllowInput", "onCompleteTarget", gameObject));
		} else {
			ObjectController.Default.CallBack(gameObject, "AllowInput", 1f);
		}
	} 	

	public void Hide(bool justHide)
	{
		// Input is blocked before any animation starts, so buttons cannot be used while the menu
		// hides.
		BlockInput();
		
		if (transitions==null) {
			transitions = GetComponentsInChildren<aMenuTransition>();
		}
		
		foreach (aMenuTransition transition in transitions) { 
			transition.Hide(); 
		}

		if (justHide) {
			gameObject.SetActive(false);
			return;
		}
		
		// Only this fade path deactivates the menu on completion; with transitions the object
		// stays active and IsDisabled stays false.
		if (transitions.Length == 0) {
			iTween.FadeTo(gameObject, iTween.Hash("alpha", 0f, "time", menuFadeTime, "onComplete", "Deactivate", "onCompleteTarget", gameObject));
		}
	}
	
	public void Hide() {
		Hide(false);
	}
	
	public void FastHide(bool shouldBlockInput)
	{
		if (transitions==null) {
			transitions = GetComponentsInChildren<aMenuTransition>();
		}
		
		foreach (aMenuTransition transition in transitions) { 
			transition.FastHide(); 
		}
		
		if (transitions.Length == 0) {
			iTween.FadeUpdate(gameObject, 0f, 0f);
		}
		
		if (shouldBlockInput) {
			BlockInput();
		}
	}
}
