using UnityEngine;

/// <summary>
/// This works like TutorialChatScript but enters from the right with a slower blink. The phase
/// value is 0 hidden, 1 sliding in, 2 idle, 3 blinking, and 4 sliding out.
/// </summary>
public class TutorialInfoScript : MonoBehaviour
{
	public TextMesh message;
	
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
			iTween.MoveUpdate(gameObject, new Vector3(12,-3.5f,-4), 0.0f);
			iTween.MoveTo(gameObject, new Vector3(0,-3.5f,-4), 1.0f);
			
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
			// During a slide or a blink the type is only stored; DidShow or BlinkOn2 applies it later.
			newType = type;
		}
	}
	
	public void Hide()
	{
		if(phase == 0 || phase == 4)
			return;
		
		phase = 4;
		// Clearing both types makes the next Show always reload its text.
		newType = -1;
		currentType = -1;
		
		iTween.MoveTo(gameObject, new Vector3(12,-3.5f,-4), 1.0f);
		ObjectController.Default.CallBack(gameObject, "DidHide", 1.0f);
	}
	
	public void DidShow()
	{
		phase = 2;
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
		if(newType == currentType)
			return;
		
		currentType = newType;
		phase = 3;
		
		message.text = LanguageScript.GetText(LanguageScript.StringType.TutorialMessages, currentType);
		
		// The text is set first, then flashed twice: 0.4 s visible and 0.2 s hidden each time.
		ObjectController.Default.CallBack(gameObject, "BlinkOff1", 0.4f);
	}
	
	private void BlinkOff1()
	{
		message.gameObject.SetActive(false);
		ObjectController.Default.CallBack(gameObject, "BlinkOn1", 0.2f);
	}
	
	private void BlinkOn1()
	{
		message.gameObject.SetActive(true);
		ObjectController.Default.CallBack(gameObject, "BlinkOff2", 0.4f);
	}
	
	private void BlinkOff2()
	{
		message.gameObject.SetActive(false);
		ObjectController.Default.CallBack(gameObject, "BlinkOn2", 0.2f);
	}
	
	private void BlinkOn2()
	{
		message.gameObject.SetActive(true);
		// A Hide during the blink has started the slide-out, which stays in phase 4.
		if(phase != 3)
			return;
		phase = 2;
		if(newType != currentType)
		{
			Reset();
		}
	}
}
