/*
 * Shows floating score text that fades in while drifting 0.5 units up over 3 s, then scales to 1
 * and destroys itself when the scale ends. Update also destroys it 3 s after its first frame,
 * whichever comes first.
 */
using UnityEngine;

using Facebook;

public class ScoreBubble : MonoBehaviour
{
	TextMesh textMesh;

	float showTime = 0.25f;
	float showDelay = 0f;
	float riseTime = 1f;
	float riseDelay = 0f;
	float fadeTime = 0.5f;
	float fadeDelay = 0f;
	
	float lifeTime = 3f;
	int bubbleType;
	
	void Awake ()
	{
		textMesh = GetComponent<TextMesh>();
		if( textMesh == null ){
			Debug.LogWarning( name + " : No text mesh assigned" );
		}
	}
	
	void Update()
	{
		lifeTime -= Time.deltaTime;
		if(lifeTime < 0)
		{	GameObject.Destroy(gameObject);
		}
	}

	public void InitText( string text, Color color )
	{
		textMesh.text = text;
		textMesh.renderer.material.color = color;
		
		iTween.FadeUpdate( gameObject, 0, 0 );
	}
	
	public void InitText( string text )
	{
		InitText( text, Color.white );
	}

	/// <summary>
	/// scoreInfo packs the type into its last digit and the score into the digits above it. For
	/// example, 12342 gives type 2 and score 1234, tinted light yellow because 400 ≤ 1234 &lt;
	/// 1500. Alpha is set to 0 so Show can fade the text in.
	/// </summary>
	public void Init (int scoreInfo)
	{
		bubbleType = scoreInfo % 10;
		int score = scoreInfo / 10;

		textMesh.text = score.ToString();

		if(score < 400) {
			textMesh.renderer.material.color = new Color(1f, 1f, 1f);
		} else if(score < 1500) {
			textMesh.renderer.material.color = new Color(1f, 1f, 0.7f);
		} else {
			textMesh.renderer.material.color = new Color(1f, 0.7f, 1f);
		}
		
		iTween.FadeUpdate( gameObject, 0, 0 );
	}
	
	public void Init (int score, float showDelay)
	{
		this.showDelay = showDelay;
		Init(score);
	}
	
	public void Init ( int score, float showTime, float showDelay, float riseTime, float riseDelay, float fadeTime, float fadeDelay )
	{
		this.showTime = showTime;
		this.showDelay = showDelay;
		this.riseTime = riseTime;
		this.riseDelay = riseDelay;
		this.fadeTime = fadeTime;
		this.fadeDelay = fadeDelay;
		
		Init(score);
	}
	
	public void Run ( )
	{
		Show();
	}
	
	void Show( )
	{
		// fade to be visible
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 1, "time", 0.7, "delay", showDelay, "onComplete", "ScaleUp", "onCompleteTarget", gameObject));
	    iTween.MoveBy(gameObject, iTween.Hash("amount", new Vector3(0, 0.5f, 0), "time", 3, "delay", showDelay));
	}
	
	void ScaleUp()
	{
		Vector3 scaleTo = new Vector3(1f, 1f, 1f);
		// Type 2 scales over 2 s, type 1 over 1.5 s, and any other type over 1 s.
		float scaleTime  = bubbleType == 2 ? 2.0f : bubbleType == 1 ? 1.5f : 1.0f;
		iTween.ScaleTo(gameObject, iTween.Hash("scale", scaleTo, "time", scaleTime, "onComplete", "Destroy", "onCompleteTarget", gameObject));
	}

	void Destroy ()
	{
		GameObject.Destroy( gameObject );
	}
}
