/*
 * Shows a buy confirmation panel with the balance, cost and boost name, and reports the player's
 * choice. ShowMessage stores an optional callback target and method. DisplayMessage fills the
 * labels and fades the panel in, enabling input when the fade ends. CancelTap and BuyTap both
 * route through HideMessage. That method blocks input, fades the panel out and sends the
 * ResultType to the stored callback.
 */
using UnityEngine;

public class BuyMessageController : MonoBehaviour 
{
	public aMenu messagePanel;
	public TextMesh balanceLabel;
	public TextMesh message1Label, boostLabel, message2Label, coinsLabel;
	
	GameObject callbackTarget;
	string callbackMethod;
	
	public void CancelTap()
	{
		HideMessage(ResultType.Cancel);
	}
	
	public void BuyTap()
	{
		HideMessage(ResultType.Buy);
	}
	
	public void ShowMessage(int coins, int cost, string message, int boostType)
	{
		// Clearing both fields stops a callback left from an earlier message from firing for this
		// one.
		callbackTarget = null;
		callbackMethod = null;
		DisplayMessage(coins, cost, message, boostType);
	}
	
	
	public void ShowMessage(int coins, int cost, string message, int boostType, GameObject callbackTarget, string callbackMethod)
	{
		this.callbackTarget = callbackTarget;
		this.callbackMethod = callbackMethod;
		DisplayMessage(coins, cost, message, boostType);
	}
	
	public void DisplayMessage(int coins, int cost, string message, int boostType)
	{
		balanceLabel.text = "Balance:\n" + coins.ToString();
		coinsLabel.text = cost.ToString() + " coins?" ;
		boostLabel.text = message;
		
		// boostType 0 to 3 chooses the wording and the offset of message1Label; any other value
		// leaves both as they were.
		if(boostType==0)
		{
			message1Label.transform.localPosition = new Vector3(0f,0f,-0.1f);
			message2Label.text = "boost for";
		}
		else if(boostType==1)
		{
			message1Label.transform.localPosition = new Vector3(0f,0f,-0.1f);
			message2Label.text = "burst  for";
		}
		else if(boostType==2)
		{
			message1Label.transform.localPosition = new Vector3(0f,-0.62f,-0.1f);
			message2Label.text = "boost slot for";
		}
		else if(boostType==3)
		{
			message1Label.transform.localPosition = new Vector3(0f,-0.62f,-0.1f);
			message2Label.text = "burst slot for";
		}
	
		// show the menu
		messagePanel.Activate();

		// Alpha is forced to 0 first so the fade always starts from invisible; AllowInput runs on
		// the panel only after the 0.5 second fade.
		iTween.FadeUpdate(messagePanel.gameObject, 0f, 0f);
		iTween.FadeTo(messagePanel.gameObject, iTween.Hash("alpha",1f, "time", 0.5f, "onComplete", "AllowInput", "onCompleteTarget", messagePanel.gameObject) );
	}
	
	public void HideMessage(ResultType resultType)
	{
		messagePanel.BlockInput();
		iTween.FadeTo(messagePanel.gameObject, iTween.Hash("alpha",0f, "time", 0.5f, "onComplete", "Deactivate", "onCompleteTarget", messagePanel.gameObject) );
		
		// The callback fires immediately, not when the fade-out finishes, and is skipped when no
		// target was given.
		if(callbackTarget!=null) callbackTarget.SendMessage(callbackMethod, resultType);
	}
}
