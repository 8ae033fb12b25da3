/*
 * Shows the sprite in an aSpritePack whose index matches the current LanguageScript language, in
 * Awake and again in DidUpdateLanguage. A pack with no sprites is not registered with
 * LanguageScript.
 */
using UnityEngine;
using UnityEngine.UI;

public class aLanguageTexture : MonoBehaviour 
{
	public aSpritePack textures;
	
	private void Awake()
	{
		if (textures.spriteCount<4) {
			Debug.LogWarning("aLanguageButton: ("+name+") - not enough buttons associated");
		}
		
		if (textures.spriteCount>0) {	
			EnableButton((int)LanguageScript.Language);
		    LanguageScript.RegisterTexture(this);
		}
	}
	
	public void DidUpdateLanguage()
	{
		EnableButton((int)LanguageScript.Language);
	}
	
	private void EnableButton(int index)
	{
		textures.SetSprite(index);
	}	
}
