/*
 * Asks the Android bridge to play a logo video at Start; DidFinishPlayingIntro, called directly or
 * by DelayedFinish after one second, shows the first menu label text and loads AppScene.
 */
using System.Collections;
using UnityEngine;
using calvovo;

public class anIntroController : MonoBehaviour {
	public TextMesh loadingLabel;

	//
	// Unity events
	//
	
	public void Start()
	{
		Tool.Log("anIntroController.Start()");
		anAndroidBridge.main.Call("PlayVideoLogo");
	}
	
	public void OnDestroy()
	{
		Tool.Log("anIntroController.OnDestroy()");
	}
	
	public void DidFinishPlayingIntro(string message)
	{
		Tool.Log("anIntroController.DidFinishPlayingIntro()");
		loadingLabel.text = LanguageScript.GetText(LanguageScript.StringType.MenuLabels, 0);
		Application.LoadLevel("AppScene");
	}
	
	IEnumerator DelayedFinish()
	{
		yield return new WaitForSeconds(1f);
		DidFinishPlayingIntro(null);
	}
}
