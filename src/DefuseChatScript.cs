/*
 * Configures a two-label dialog in one of two styles using localized menu texts. Style 0 hides
 * both buttons, then after 2 s fades each one in over 1 s and enables it once the fade ends, all
 * through ObjectController callbacks. Style 1 shows only the ok button at once and clears the
 * second label. Other style values are stored but change nothing on screen.
 */
using UnityEngine;

public class DefuseChatScript : MonoBehaviour
{
	public aButton okButton;
	public aButton cancelButton;
	public TextMesh label1;
	public TextMesh label2;

	int style = -1;

	public void Setup (int style)
	{
		this.style = style;
		if (style == 0) {
			okButton.gameObject.SetActive (false);
			ObjectController.Default.CallBack (gameObject, "ShowOkButton", 2.0f);
			// The label is set while the button is hidden, so it is ready when the fade begins.
			okButton.SetLabel (LanguageScript.GetText (LanguageScript.StringType.MenuLabels, 71));
			
			cancelButton.gameObject.SetActive (false);
			ObjectController.Default.CallBack (gameObject, "ShowCancelButton", 2.0f);
			cancelButton.SetLabel (LanguageScript.GetText (LanguageScript.StringType.MenuLabels, 72));
			
			label1.text = LanguageScript.GetText (LanguageScript.StringType.MenuLabels, 69);
			label2.text = LanguageScript.GetText (LanguageScript.StringType.MenuLabels, 70);
		} else if (style == 1) {
			okButton.gameObject.SetActive (true);
			okButton.SetLabel (LanguageScript.GetText (LanguageScript.StringType.MenuLabels, 74));
			cancelButton.gameObject.SetActive (false);
			label1.text = LanguageScript.GetText (LanguageScript.StringType.MenuLabels, 73);
			label2.text = string.Empty;
		}
	}
	void ShowOkButton ()
	{
		okButton.gameObject.SetActive (true);
		// Kept inactive during the fade so it cannot be used until ActivateOkButton runs 1 s
		// later; the cancel button gets no such call.
		okButton.Deactivate ();
		// Alpha is forced to 0 first, so the fade starts from invisible.
		iTween.FadeUpdate (okButton.gameObject, 0f, 0f);
		iTween.FadeTo (okButton.gameObject, 1f, 1f);
		ObjectController.Default.CallBack (gameObject, "ActivateOkButton", 1f);
	}
	void ShowCancelButton ()
	{
		cancelButton.gameObject.SetActive (true);
		iTween.FadeUpdate (cancelButton.gameObject, 0f, 0f);
		iTween.FadeTo (cancelButton.gameObject, 1f, 1f);
		ObjectController.Default.CallBack (gameObject, "ActivateCancelButton", 1f);
	}
	void ActivateOkButton ()
	{
		okButton.Activate ();
	}
	void ActivateCancelButton ()
	{
		cancelButton.Activate ();
	}
	public int Style { get { return style; } }
}
