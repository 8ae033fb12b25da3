/*
 * Fills a tutorial message panel's text meshes, positions and character sizes for a numbered
 * scene, then fades the panel in and out with iTween. Callers run Setup(scene) and then one of the
 * Show overloads; Hide fades the panel out and then parks it through Remove.
 */
using UnityEngine;

public class TutorialMessageScript : MonoBehaviour
{
	public TextMesh title;
	public TextMesh subTitle;
	public TextMesh message;
	public TextMesh tipTitle;
	public TextMesh tip1;
	public TextMesh tip2;
	public TextMesh tip3;
	public TextMesh buttonTitle;

	int currentScene = 0;
	
	public AppController appCtrl;
	public TableScript tableScript;
	public ObjectController objectCtrl;
	
	public aButton button;
	
	
	void Awake()
	{
		// Sets the alpha to 0 at once, so the first Show fades in from invisible.
		iTween.FadeUpdate(gameObject, 0f, 0f);
	}
	
	
	/// <summary>
	/// Every listed scene writes every text field, including blanks, so no text from an earlier
	/// scene carries over; the default case changes only the title.
	/// </summary>
	public void Setup(int scene)
	{	
		currentScene = scene;
		
		switch(scene)
		{
		
			// Scene 0 is the Boost Store welcome, and the only scene with a larger subtitle placed
			// above the title.
			case(0):
				subTitle.text = "Welcome to the";
	            subTitle.transform.localPosition = new Vector3(0f,4f,-0.1f);
	            subTitle.characterSize = 0.09f;
	        
				title.text = "Boost Store";
				title.transform.localPosition = new Vector3(0f,3f,-0.1f);
	            title.characterSize = 0.16f;
	        
				tipTitle.text = string.Empty;
				tip1.text = string.Empty;
				tip2.text = string.Empty;
				tip3.text = string.Empty;
				
				message.text = "Click on a Boost to\nsee what it does.\n\nPress the buy button\nto purchase it.\n\nPermanent boosts are\nforever, temporary boost\nlast three turns.";
				message.transform.localPosition = new Vector3(0f,-1.3f,-0.1f);
				message.characterSize = 0.08f;
				
				buttonTitle.text = "Continue";
				break;
			
			
			// Scene 1 opens the first tutorial game.
			case(1):
	            title.text = "1. It's all about making rows";
				title.transform.localPosition = new Vector3(0f,3.2f,-0.1f);
	            title.characterSize = 0.06f;
				
				subTitle.text = "Welcome!";
	            subTitle.transform.localPosition = new Vector3(0f,2f,-0.1f);
	            subTitle.characterSize = 0.1f;
	            
				tipTitle.text = string.Empty;
				tip1.text = string.Empty;
				tip2.text = string.Empty;
				tip3.text = string.Empty;
				
				message.text = "BlastBall is a\n'five in a row'\ngame with a twist.\n\nIn this first game, we'll\nshow you the ropes.";
				message.transform.localPosition = new Vector3(0f,-0.92f,-0.1f);
				message.characterSize = 0.09f;
				
				buttonTitle.text = "Go";
				break;
					
			// Scene 2 is shown after rows are learned; it has no message body, and the subtitle
			// carries the text.
			case(2):
				title.text = "Very good!";
				title.transform.localPosition = new Vector3(0f,4f,-0.1f);
	            title.characterSize = 0.18f;
				
				subTitle.text = "Making rows has no\nmore secrets for you.\nYou can continue playing,\nor move on to the next game.";
	            subTitle.transform.localPosition = new Vector3(0f,0f,-0.1f);
	            subTitle.characterSize = 0.06f;
	            
				message.text = string.Empty;
				tipTitle.text = string.Empty;
				tip1.text = string.Empty;
				tip2.text = string.Empty;
				tip3.text = string.Empty;	
				
				buttonTitle.text = "Continue";

				// The zero-time tween hides the button instantly, and the second tween brings it
				// back after a 4.8 s delay over 0.5 s, so the button becomes fully visible about
				// 5.3 s after Setup.
				iTween.FadeTo(button.gameObject, 0f, 0f);
				iTween.FadeTo(button.gameObject, iTween.Hash("alpha", 1f, "time", 0.5f, "delay", 4.8f));
				break;
			
			// Scene 3 shows only a two-line title.
			case(3):
				title.text = "2. Special balls\nare here to help";
	            title.transform.localPosition = new Vector3(0f,3f,-0.1f);
	            title.characterSize = 0.1f;
				
				subTitle.text = string.Empty;
	            
				tipTitle.text = string.Empty;
				tip1.text = string.Empty;
				tip2.text = string.Empty;
				tip3.text = string.Empty;	
				
				message.text = string.Empty;
				
				buttonTitle.text = "Go";
				break;
					
			// Scene 4 uses a seven-line subtitle shifted down to y = -1 to fit.
			case(4):
				title.text = "Congratulations!";
	            title.transform.localPosition = new Vector3(0f,3f,-0.1f);
	            title.characterSize = 0.1f;
				
				subTitle.text = " By now you should totally get\nthat this game is all about\nblasting balls. Just remember:\nDon't stress if you can't\nblast a row every turn.\nBuilding a great set-up of balls\nis what it's all about.";
	            subTitle.transform.localPosition = new Vector3(0f,-1f,-0.1f);
	            subTitle.characterSize = 0.07f;
	            
				tipTitle.text = string.Empty;
				tip1.text = string.Empty;
				tip2.text = string.Empty;
				tip3.text = string.Empty;	
				
				message.text = string.Empty;
				
				buttonTitle.text = "Go";
				break;
					
			default:
				title.text = "Error";
				break;
		}
	}
	
	
	/// <summary>
	/// Reactivates the panel and moves it back to the origin at z = -5.5 before fading it in over 1
	/// second.
	/// </summary>
	public void Show()
	{
		gameObject.SetActive(true);
		transform.localPosition = new Vector3(0f, 0f, -5.5f);
		iTween.FadeTo(gameObject, 1f, 1f);
	}
	
	
	/// <summary>
	/// Same as Show, but the fade waits for the given delay in seconds.
	/// </summary>
	public void Show(float delay)
	{
		gameObject.SetActive(true);
		transform.localPosition = new Vector3(0f, 0f, -5.5f);
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 1f, "time", 1f, "delay", delay));
	}
	
	
	public void Hide()
	{
		// iTween calls Remove by name on this object once the one-second fade ends, so the panel
		// is moved away only after it is invisible.
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 0f, "time", 1f, "onComplete", "Remove", "onCompleteTarget", gameObject));
	}
	
	
	private void Remove()
	{
		// Parks the panel 14 units to the left and then deactivates it; Show restores the
		// position.
		transform.localPosition = new Vector3(-14f, 0f, -5.5f);
		gameObject.SetActive(false);
	}
	
}
