/*
 * Animates a tutorial pointer in a repeating loop chained through iTween oncomplete calls. Style 1
 * slides from fromPos to toPos, while styles 2 and 3 turn a quarter turn in opposite directions,
 * and each pass fades in, moves and fades out. shouldFade switches the loop: BeginFlashing sets it
 * and refuses to restart while it is set, and FadeIn or FadeIn2 end the loop once it is cleared.
 * Stop clears it, fades the pointer out and destroys the object 0.5 s later.
 */
using UnityEngine;

public class SquarePointerScript : MonoBehaviour
{
	bool shouldFade;
	
	// this means it was slider or a rotator pointer
	int style;
	
	Vector3 toPos;
	Vector3 fromPos;
	
	private const float pointerDepth = -2.0f;
	
	private const float fadeInDelay = 0;
	private const float fadeInTime = 0.5f;
	
	private const float fadeOutDelay = 0.25f;
	private const float fadeOutTime = 0.5f;
	
	public const float slideTime = 2;
	public const float slideDelay = 0.5f;
	
	/// <summary>
	/// Starts fully transparent, so the first fade-in begins from invisible.
	/// </summary>
	void Awake()
	{
		shouldFade = false;
        iTween.FadeUpdate(gameObject, 0, 0);
	}

    /// <summary>
    /// Has ObjectController call BeginFlashing with the given phase after delay seconds.
    /// </summary>
    public void StartFlashing(int phase, float delay)
    {
        ObjectController.Default.CallBack(gameObject, "BeginFlashing", phase, delay);
    }
	
	/// <summary>
	/// Phases 0 to 3 set up a 2.4-unit slide, rightward for 0 to 2 and upward for 3. Phases 4 to 9
	/// place the pointer for a rotation, with style 2 or 3 choosing its direction. Any other phase
	/// returns without starting and leaves shouldFade unset.
	/// </summary>
	public void BeginFlashing(int phase)
	{
		if(shouldFade) return;
		
		switch(phase)
		{
		case 0:
			fromPos = new Vector3(-3.6f, -1, pointerDepth);
			toPos = new Vector3(-1.2f, -1, pointerDepth);
			style = 1;
			break;
		case 1:
			fromPos = new Vector3(-3.6f, -3.4f, pointerDepth);
			toPos = new Vector3(-1.2f, -3.4f, pointerDepth);
			style = 1;
			break;
		case 2:
			fromPos = new Vector3(-3.6f, 1.4f, pointerDepth);
			toPos = new Vector3(-1.2f, 1.4f, pointerDepth);
			style = 1;
			break;
		case 3:
			fromPos = new Vector3(-1.2f, -3.4f, pointerDepth);
			toPos = new Vector3(-1.2f, -1, pointerDepth);
			style = 1;
			break;
		case 4:
            transform.position = new Vector3(1.2f, -1, pointerDepth);
			style = 2;
			break;
		case 5:
            transform.position = new Vector3(1.2f, 1.4f, pointerDepth);
			style = 3;
			break;
		case 6:
            transform.position = new Vector3(1.2f, 1.4f, pointerDepth);
			style = 2;
			break;
		case 7:
            transform.position = new Vector3(1.2f, -1, pointerDepth);
			style = 3;
			break;
		case 8:
            transform.position = new Vector3(-1.2f, -1, pointerDepth);
			style = 3;
			break;
		case 9:
            transform.position = new Vector3(-1.2f, -3.4f, pointerDepth);
			style = 2;
			break;
		default:
			// incorrect index
			return;
		}
		
		shouldFade = true;
		// The pass that a StopFlashing let run on ends here, so only this sequence's tweens run.
		iTween.Stop(gameObject);
		if(style == 1)
		{	SlideBack();
	    }
	    else
	    {	RotateBack();
	    }
	}
	
	/// <summary>
	/// Clearing shouldFade lets the current tween loop finish its pass. FadeIn and FadeIn2 then
	/// stop the next one, unless BeginFlashing ends the pass first.
	/// </summary>
	public void StopFlashing(FadePhase stopPhase)
	{
		shouldFade = false;
	}
	
	/// <summary>
	/// Clearing shouldFade ends the loop at its next fade-in check, and the pointer is removed
	/// after its own 0.5 s fade.
	/// </summary>
	public void Stop()
	{
		shouldFade = false;
		iTween.FadeTo(gameObject, 0, 0.5f);
		ObjectController.Default.CallBack(gameObject, "Terminate", 0.5f);
	}
	
	void Terminate()
	{
		Destroy(gameObject);
	}
	
	void FadeOut()
	{
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", fadeOutTime, "delay", fadeOutDelay, "onComplete", "SlideBack", "onCompleteTarget", gameObject));
	}
	
	void FadeIn()
	{
		if(!shouldFade) return;
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 1, "time", fadeInTime, "delay", fadeInDelay, "onComplete", "Slide", "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// One slide pass takes a 0.5 s fade-in, a 0.5 s delay and a 2 s move, then a 0.25 s delay and
	/// a 0.5 s fade-out: 3.75 s in all.
	/// </summary>
	void Slide()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", toPos, "time", slideTime, "delay", slideDelay, "onComplete", "FadeOut", "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// Jumps back to fromPos instantly (time 0), so every pass starts from the same place.
	/// </summary>
	void SlideBack()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", fromPos, "time", 0f, "onComplete", "FadeIn", "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// Resets the z rotation to 0 instantly, so each quarter turn starts from the same angle.
	/// </summary>
	void RotateBack()
	{
        iTween.RotateTo(gameObject, iTween.Hash("z", 0, "time", 0, "onComplete", "FadeIn2", "onCompleteTarget", gameObject));
	}
	
	void FadeIn2()
	{
		if(!shouldFade) return;
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 1, "time", fadeInTime, "delay", fadeInDelay, "onComplete", "Rotate", "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// iTween's RotateBy amounts are fractions of a full turn, so 0.25 is 90 degrees: positive
	/// about z for style 2 and negative for style 3.
	/// </summary>
	void Rotate()
	{
		if(style == 2)
		{
            iTween.RotateBy(gameObject, iTween.Hash("z", 0.25f, "time", slideTime, "delay", slideDelay, "onComplete", "FadeOut2", "onCompleteTarget", gameObject));
		}
		else
		{
            iTween.RotateBy(gameObject, iTween.Hash("z", -0.25f, "time", slideTime, "delay", slideDelay, "onComplete", "FadeOut2", "onCompleteTarget", gameObject));
		}
	}
	
	void FadeOut2()
	{
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", fadeOutTime, "delay", fadeOutDelay, "onComplete", "RotateBack", "onCompleteTarget", gameObject));
	}
}
