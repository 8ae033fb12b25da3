/*
 * Shows a modal message panel with up to three buttons and reports which one was tapped.
 * ShowMessage stores an optional callback target and method. DisplayMessage sets the text, places
 * the buttons for the InfoType and fades the panel in. The tap handlers call HideMessage, which
 * fades the panel out and sends the ResultType to the stored callback.
 */
using UnityEngine;

public class aMessageController : MonoBehaviour 
{
	public aMenu	messagePanel;
	public TextMesh	messageLabel;
	
	public aButton[] buttons;
	
	private GameObject 	callbackTarget;
	private string 		callbackMethod;
	
	public void OkTap()
	{
		HideMessage(ResultType.Ok);	
	}
	
	public void CancelTap()
	{
		HideMessage(ResultType.Cancel);	
	}
	
	public void BuyTap()
	{
		HideMessage(ResultType.Buy);
	}
	
	public void ShowMessage(string message, InfoType infoType)
	{
		// Clearing the callback keeps a message shown without one from reporting to a previous
		// caller.
		callbackTarget = null;
		callbackMethod = null;
		
		DisplayMessage(message, infoType);
	}
	
	public void ShowMessage(string message, InfoType infoType, GameObject callbackTarget, string callbackMethod)
	{
		this.callbackTarget = callbackTarget;
		this.callbackMethod = callbackMethod;
		
		DisplayMessage(message, infoType);
	}
	
	public void DisplayMessage(string message, InfoType infoType)
	{
		messageLabel.text = message;
		
		// Unused buttons are pushed back to z -20 instead of being disabled: Ok brings the first
		// button forward, and Buy brings the second and third. When there is more than one button,
		// the array needs at least three.
		if (infoType == InfoType.Ok)
		{
			if (buttons.Length > 1) {
				buttons[0].transform.localPosition = new Vector3(0.0f, -2.4f, -0.1f);
				buttons[1].transform.localPosition = new Vector3(1.8f, -2.4f, -20.0f);
				buttons[2].transform.localPosition = new Vector3(-1.8f, -2.4f, -20.0f);
			} else {
				buttons[0].transform.localPosition = new Vector3(0.0f, -5.5f, -0.1f);
			}
		}
		
		else if (infoType == InfoType.Buy) {
			buttons[0].transform.localPosition = new Vector3(0.0f, -2.4f, -20.0f);
			buttons[1].transform.localPosition = new Vector3(1.8f, -2.4f, -0.1f);
			buttons[2].transform.localPosition = new Vector3(-1.8f, -2.4f, -0.1f);
		}
		
		messagePanel.Activate();
		iTween.FadeUpdate(messagePanel.gameObject, 0f, 0f);
		// The panel's AllowInput runs only once the fade-in completes.
		iTween.FadeTo(messagePanel.gameObject, iTween.Hash("alpha", 1f, "time", 0.5f, "onComplete", "AllowInput", "onCompleteTarget", messagePanel.gameObject));
	}
	
	public void HideMessage(ResultType resultType)
	{
		messagePanel.BlockInput();
		
		iTween.FadeTo(messagePanel.gameObject, iTween.Hash("alpha", 0f, "time", 0.5f, "onComplete", "Deactivate", "onCompleteTarget", messagePanel.gameObject));
		
		// The result is sent right away, before the fade-out finishes.
		if (callbackTarget!=null) {
			callbackTarget.SendMessage(callbackMethod, resultType);
		}
	}
}
