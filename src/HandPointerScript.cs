/*
 * Shows a tutorial hand pointer whose placement and behaviour depend on a phase number.
 * BeginFlashing, called directly or after StartFlashing's delay, sets a position or a slide path
 * plus a style. Style 1 fades in and out as TableScript reports holding or picking an orb, and
 * style 2 loops a slide. Styles 3 and 4 wait for a change-orb selection and then reappear at a
 * fixed spot, while style 5 only fades in. Stop fades the pointer out and destroys it.
 */
using UnityEngine;

public class HandPointerScript : MonoBehaviour
{	
	const float pointerDepth = -2.2f;
	
	[HideInInspector]
	float fadeInTime = 0.5f;

	[HideInInspector]
	float fadeInDelay = 0f;
	
	[HideInInspector]
	float fadeOutDelay = 0.25f;

	[HideInInspector]
	float fadeOutTime = 0.5f;
	
	/// <summary>
	/// Set once a phase starts. While it is true, later BeginFlashing calls are ignored, and
	/// clearing it ends the style 2 slide loop at its next FadeIn.
	/// </summary>
	bool shouldFade = false;
	
	int style;
	/// <summary>
	/// Update's mode: 0 is idle, 1 and 2 follow orb holding, 3 and 4 wait for a change-orb
	/// selection, and 5 does nothing.
	/// </summary>
	int state;
	Vector3 toPos;
	Vector3 fromPos;
	
	#region Setters & Initialization
	void Awake ()
	{
		shouldFade = false;
		// The pointer starts fully transparent until a phase fades it in.
		iTween.FadeUpdate( gameObject, 0, 0 );
		state = 0;
	}
	
	public void StartFlashing( int phase, float delay )
	{
		ObjectController.Default.CallBack( gameObject, "BeginFlashing", phase, delay );
	}
	
	public void BeginFlashing ( int phase )
	{		
		if( shouldFade ) return;
		
		switch ( phase ) {
		case 0:
			transform.position = new Vector3( 0.3f, -6.9f, pointerDepth );
			style = 1;
			break;
		case 1:
			fromPos = new Vector3( -2.7f, -2.3f, pointerDepth );
			toPos = new Vector3( -0.3f, -2.3f, pointerDepth );
			style = 2;
			break;
		case 2:
			fromPos = new Vector3( -2.7f, -4.7f, pointerDepth );
			toPos = new Vector3( -0.3f, -4.7f, pointerDepth );
			style = 2;
			break;
		case 3:
			fromPos = new Vector3( -2.7f, 0f, pointerDepth );
			toPos = new Vector3( -0.3f, 0f, pointerDepth );
			style = 2;
			break;
		case 4:
			fromPos = new Vector3( 2.1f, -2.5f, pointerDepth );
			toPos = new Vector3( 2.1f, -1.2f, pointerDepth );
			style = 2;
			break;
		case 5:
			transform.position = new Vector3( 0.95f, -1.45f, pointerDepth );
			style = 3;
			break;
		case 6:
			fromPos = new Vector3( 2.1f, 1.2f, pointerDepth );
			toPos = new Vector3( 2.1f, -0.1f, pointerDepth );
			style = 2;
			break;
		case 7:
			fromPos = new Vector3( -0.3f, -4.8f, pointerDepth );
			toPos = new Vector3( -0.3f, -2.5f, pointerDepth );
			style = 2;
			break;
		case 8:
			transform.position = new Vector3( 2.1f, -1.3f, pointerDepth );
			style = 4;
			break;
		case 9:
			transform.position = new Vector3( -0.25f, 2.2f, pointerDepth );
			style = 3;
			break;
		case 10:
			transform.position = new Vector3( -0.2f, -1.3f, pointerDepth );
			style = 3;
			break;
		case 11:
			fromPos = new Vector3( 0.3f, -6.9f, pointerDepth );
			toPos = new Vector3( -2.6f, 2.2f, pointerDepth );
			style = 2;
			break;
		case 12:
			// This path uses a depth of -4.2 instead of pointerDepth, the same depth Move1 and
			// Move2 use.
			fromPos = new Vector3( 0.3f, -6.9f, -4.2f );
			toPos = new Vector3( 3.5f, -2.6f, -4.2f );
			style = 2;
			break;
		case 13:
			fromPos = new Vector3( 0.3f, -6.9f, pointerDepth );
			toPos = new Vector3( -2.5f, 0.9f, pointerDepth );
			style = 2;
			break;
		case 14:
			transform.position = new Vector3( -2.2f, -6.7f, pointerDepth );
			style = 5;
			break;
		case 15:
			transform.position = new Vector3( -3.9f, -0.15f, pointerDepth );
			style = 5;
			break;
		case 16:
			transform.position = new Vector3( -0.35f, -0.15f, pointerDepth );
			style = 5;
			break;
		case 17:
			transform.position = new Vector3( 2f, 2.3f, pointerDepth );
			style = 5;
			break;
		case 18:
			transform.position = new Vector3( 0.9f, 1f, pointerDepth );
			style = 5;
			break;
		case 19:
			transform.position = new Vector3( 2.8f, -6.7f, pointerDepth );
			style = 5;
			break;
		case 20:
			fromPos = new Vector3( 2.1f, -0.2f, pointerDepth );
			toPos = new Vector3( 2.1f, 1.2f, pointerDepth );
			style = 2;
			break;
		case 21:
			fromPos = new Vector3( 2.1f, -1.2f, pointerDepth );
			toPos = new Vector3( 2.1f, -2.5f, pointerDepth );
			style = 2;
			break;
		case 22:
			fromPos = new Vector3( -0.3f, -1.2f, pointerDepth );
			toPos = new Vector3( -0.3f, -2.5f, pointerDepth );
			style = 2;
			break;
		case 23:
			fromPos = new Vector3( -0.3f, -4.8f, pointerDepth );
			toPos = new Vector3( -0.3f, -3.5f, pointerDepth );
			style = 2;
			break;
		default:
			// Unknown phases return before shouldFade is set, so a later valid phase can still
			// start.
			return;
		}
		shouldFade = true;
		if ( style == 1 ) {
			state = 1;
			SimpleFadeIn();
		}
		else if ( style == 2 ) {
			// Style 2 enters the loop SlideBack, FadeIn, Slide, FadeOut. It snaps to fromPos,
			// fades in over 0.5 s, waits 0.5 s and slides for 2 s to toPos, then waits 0.25 s and
			// fades out over 0.5 s, about 3.75 s per pass.
			SlideBack();
		}
		else if ( style == 3 ) {
			state = 3;
			SimpleFadeIn();
		}
		else if ( style == 4 ) {
			state = 4;
			SimpleFadeIn();
		}
		else if ( style == 5 ) {
			state = 5;
			SimpleFadeIn();
		}
		
	}
	#endregion
	
	// Update is called once per frame
	void Update ()
	{
		// States 1 and 2 toggle: the pointer fades out while an orb is held and fades back in once
		// TableScript reports picking.
		if ( state == 1 ) {
			if( TableScript.Default.IsHoldingOrb ) {
				state = 2;
				SimpleFadeOut();
			}
		}
		else if ( state == 2 ) {
			if ( TableScript.Default.IsPickingOrb ) {
				state = 1;
				SimpleFadeIn();
			}
		}
		else if (state == 3) {
			if ( TableScript.Default.IsSelectingChangeOrb ) {		
				// Setting state 0 stops further checks, so the fade-out and the move to the fixed
				// spot happen only once.
				state = 0;
				
				iTween.FadeTo( gameObject,
									iTween.Hash( "alpha", 0f, "time", fadeOutTime, "delay", fadeOutDelay,
												"onComplete", "Move1",
												"onCompleteTarget", gameObject ) );
			}
		}
		else if (state == 4) {
			if ( TableScript.Default.IsSelectingChangeOrb ) {		
				state = 0;
				
				iTween.FadeTo( gameObject,
									iTween.Hash( "alpha", 0f, "time", fadeOutTime, "delay", fadeOutDelay,
												"onComplete", "Move2",
												"onCompleteTarget", gameObject ) );
			}
		}
		else if ( state == 5 ) {
		}
	}
	
	void Move1()
	{
		transform.position = new Vector3( -0.3f, -1.3f, -4.2f );
		SimpleFadeIn();
	}
	void Move2()
	{
		transform.position = new Vector3( 3.3f, -1.3f, -4.2f );
		SimpleFadeIn();
	}
	
	public void StopFlashing( FadePhase stopPhase )
	{
		// Clears shouldFade, so a style 2 loop stops at its next FadeIn and a new phase can be
		// started; no fade is started here.
		shouldFade = false;
	}
	
	public void Stop ()
	{
		shouldFade = false;
		
		iTween.FadeTo( gameObject, 0, fadeOutTime );
		// Destruction is delayed by the fade duration so the fade-out finishes first.
		ObjectController.Default.CallBack( gameObject, "Terminate", fadeOutTime );
	}
	
	void Terminate()
	{
		Destroy( gameObject );
	}
	
	void SimpleFadeIn()
	{
		iTween.FadeTo( gameObject, 1, fadeInTime );
	}
	
	void SimpleFadeOut()
	{
		iTween.FadeTo( gameObject, 0, fadeInTime );
	}
	
	void FadeOut()
	{
		iTween.FadeTo( gameObject,
						iTween.Hash( 
							"alpha", 0f,
							"time", fadeOutTime,
							"delay", fadeOutDelay,
							"onComplete", "SlideBack",
							"onCompleteTarget", gameObject
							) );
	}
	
	void FadeIn()
	{
		// Breaks the style 2 loop: with shouldFade cleared, the pointer stays faded out at
		// fromPos.
		if( !shouldFade ) return;
		
		iTween.FadeTo( gameObject,
						iTween.Hash( 
							"alpha", 1f,
							"time", fadeInTime,
							"delay", fadeInDelay,
							"onComplete", "Slide",
							"onCompleteTarget", gameObject
							) );
	}
	
	void Slide()
	{
		iTween.MoveTo( gameObject,
						iTween.Hash(
							"position", toPos,
							"time", 2f,
							"delay", 0.5f,
							"onComplete", "FadeOut",
							"onCompleteTarget", gameObject
							) );
	}
	
	void SlideBack()
	{		
		// A zero-time MoveTo is used so the jump back to fromPos still fires FadeIn through
		// onComplete.
		iTween.MoveTo( gameObject,
						iTween.Hash( "position", fromPos,
									"time", 0f,
									"onComplete", "FadeIn",
									"onCompleteTarget", gameObject
									) );
	}
}
