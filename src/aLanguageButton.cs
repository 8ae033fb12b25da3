/*
 * Swaps an aButton2's normal and pressed sprites to match the current LanguageScript language,
 * using the language's enum value as the index into both sprite arrays. It registers itself with
 * LanguageScript, and DidUpdateLanguage reapplies the current language.
 */
using UnityEngine;

public class aLanguageButton : MonoBehaviour 
{
	public Sprite[] buttonSprites;
	public Sprite[] pressedButtonSprites;
	
	public aButton2 button;

	private int selectedSprite = -1;
	
	private void Awake()
	{
		if (buttonSprites.Length<4 || pressedButtonSprites.Length<4) {
			Debug.LogWarning("aLanguageButton: ("+name+") - not enough buttons associated");
		}
		
		if (buttonSprites.Length>0) {	
			LanguageScript.RegisterButton(this);
			SetLanguage((int)LanguageScript.Language);
		}
	}
	
	public void DidUpdateLanguage()
	{
		SetLanguage((int)LanguageScript.Language);
	}
	
	private void SetLanguage(int index)
	{
		if (buttonSprites.Length < 1 || pressedButtonSprites.Length < 1) {
			return;
		}
		
		// An index past the end of the array falls back to sprite 0.
		if (index >= buttonSprites.Length){
			SetLanguage(0);
			return;
		}
		
		this.selectedSprite = index;
		button.stateSprites[0] = buttonSprites[selectedSprite];
		button.stateSprites[1] = pressedButtonSprites[selectedSprite];
		
		button.Refresh();
	}
	
	public void Check()
	{
		// selectedSprite stays -1 until a sprite has been applied, so Check and Uncheck do nothing
		// on a button without sprites.
		if (selectedSprite == -1){
			return;
		}

		button.SetState((int)aButtonState.Selected);
	}
	
	public void Uncheck(bool sendMessage)
	{
		if (selectedSprite == -1) {
			return;
		}
		
		button.SetState((int)aButtonState.Normal);		
	}	
}
