/*
 * Runs a language picker: button index 0 confirms, and indexes 1 up to the label count choose a
 * language, highlighting the chosen label with the selected font and material. The choice lives in
 * the static selectedLanguage, and the ok button stays hidden until the first pick, then fades in.
 * Confirming passes the choice to AppController only when it lies within the Languages range.
 */
using UnityEngine;

public class LanguageMenuScript : MonoBehaviour, aButtonDelegate
{
	/// <summary>
	/// -1 means nothing is chosen; because it is static, every instance shares it.
	/// </summary>
	public static int selectedLanguage = -1;

	public TextMesh[] languageLabels;
	public Font selectedFont;
	public Font unselectedFont;
	public Material selectedMaterial;
	public Material unselectedMaterial;
	public aButton2 okButton;
	
	
	public void Reset ()
	{
		// Alpha is set to 0 before hiding, so the next fade-in starts from invisible.
		iTween.FadeUpdate (okButton.gameObject, 0f, 0f);
		okButton.gameObject.SetActive (false);
		selectedLanguage = -1;
		for (int i = 0; i < languageLabels.Length; ++i) {
			languageLabels [i].text = LanguageScript.languageNames [i];
			languageLabels [i].font = unselectedFont;
			languageLabels [i].renderer.material = unselectedMaterial;
		}
	}
	public void TapLanguageButton (int index)
	{
		selectedLanguage = index;
		for (int i = 0; i < languageLabels.Length; ++i) {
			if (i == index) {
				languageLabels [i].text = LanguageScript.languageNames [i];
				languageLabels [i].font = selectedFont;
				languageLabels [i].renderer.material = selectedMaterial;
			} else {
				languageLabels [i].text = LanguageScript.languageNames [i];
				languageLabels [i].font = unselectedFont;
				languageLabels [i].renderer.material = unselectedMaterial;
			}
		}
		// The fade runs only on the first pick; later picks leave the visible button alone.
		if (!okButton.gameObject.activeSelf) {
			okButton.gameObject.SetActive (true);
			iTween.FadeTo (okButton.gameObject, 1f, 0.5f);
		}
	}
	void TapLanguageOk ()
	{
		if (selectedLanguage >= 0 && selectedLanguage<(int)LanguageScript.Languages.Count) {
			AppController.Default.DidSelectLanguage ((LanguageScript.Languages)selectedLanguage);
		}
	}

	#region aButtonDelegate implementation

	public void DidPressButton (int index)
	{
		// no reaction on button press
	}

	public void DidReleaseButton (int index)
	{
		if (index == 0) {
			TapLanguageOk ();
		} else if (index >= 1 && index <= languageLabels.Length) {
			TapLanguageButton (index - 1);
		}
	}

	#endregion
}
