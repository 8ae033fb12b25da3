/*
 * Slides a tutorial message panel in from the left, shows the text for a type and blinks it twice.
 * The phase value is 0 for hidden, 1 for sliding in, 2 for shown and 4 for sliding out. A Show
 * during a slide only stores the type, which DidShow or BlinkOn2 applies later.
 */
using UnityEngine;

public class TutorialChatScript : MonoBehaviour
{
	public TextMesh message;
	public SpriteRenderer professor;
	
	private int phase;
	private int newType = -1;
	private int currentType = -1;
	
	public void Show(int type)
	{
		if(phase == 0)
		{
			phase = 1;
			message.text = string.Empty;
			gameObject.SetActive(true);
			// A zero-time move first places the panel off-screen at x -12. DidShow is scheduled
			// for the same one second that the slide-in takes.
			iTween.MoveUpdate(gameObject, new Vector3(-12,6.5f,-4), 0.0f);
			iTween.MoveTo(gameObject, new Vector3(0,6.5f,-4), 1.0f);
			
			// The three special-ball types hide the professor sprite.
			if(type == (int)TutorialPhase.SpecialBalls || type == (int)TutorialPhase.SpecialRotateBall || type == (int)TutorialPhase.SpecialChangeBall)
			{
				professor.gameObject.SetActive(false);
			}
			else
			{
				professor.gameObject.SetActive(true);
			}
			
			newType = type;
			ObjectController.Default.CallBack(gameObject, "DidShow", 1.0f);
		}
		else if(phase == 2)
		{
			newType = type;
			Reset();
		}
		else
		{
			newType = type;
		}
	}
	
	public void Hide()
	{
		if(phase == 0 || phase == 4)
			return;
		
		phase = 4;
		newType = -1;
		currentType = -1;
		
		iTween.MoveTo(gameObject, new Vector3(-12,6.5f,-4), 1.0f);
		ObjectController.Default.CallBack(gameObject, "DidHide", 1.0f);
	}
	
	public void DidShow()
	{
		phase = 2;
		// If a negative type was requested while sliding in, the panel slides straight back out.
		if(newType < 0)
		{
			currentType = -1;
			Hide();
		}
		else
		{
			Reset();
		}
	}
	
	public void DidHide()
	{
		phase = 0;
		gameObject.SetActive(false);
		message.text = string.Empty;
	}
	
	public void Reset()
	{
		// Repeating the current type does nothing, so the blink is not restarted.
		if(newType == currentType)
			return;
		
		currentType = newType;
		
		message.text = LanguageScript.GetText(LanguageScript.StringType.TutorialMessages, currentType);
		
		if(currentType == (int)TutorialPhase.SpecialBalls || currentType == (int)TutorialPhase.SpecialRotateBall || currentType == (int)TutorialPhase.SpecialChangeBall)
		{
			message.transform.localPosition = new Vector3(-1.0f,0,0);
			professor.gameObject.SetActive(false);
		}
		else
		{
			message.transform.localPosition = Vector3.zero;
			professor.gameObject.SetActive(true);
		}
		// The blink chain runs off 0.3, on 0.1, off 0.3 and on 0.1 seconds, about 0.8 seconds in
		// all.
		ObjectController.Default.CallBack(gameObject, "BlinkOff1", 0.3f);
	}
	
	private void BlinkOff1()
	{
		message.gameObject.SetActive(false);
		ObjectController.Default.CallBack(gameObject, "BlinkOn1", 0.1f);
	}
	
	private void BlinkOn1()
	{
		message.gameObject.SetActive(true);
		ObjectController.Default.CallBack(gameObject, "BlinkOff2", 0.3f);
	}
	
	private void BlinkOff2()
	{
		message.gameObject.SetActive(false);
		ObjectController.Default.CallBack(gameObject, "BlinkOn2", 0.1f);
	}
	
	private void BlinkOn2()
	{
		message.gameObject.SetActive(true);
		phase = 2;
		// A type that arrived during the blink is applied once the blink ends.
		if(newType != currentType)
		{
			Reset();
		}
	}
}
