/*
 * Cycles through a set of text labels: Begin starts a timed chain that walks the labels in order,
 * and End lets that chain stop once it reaches the last label.
 */
using UnityEngine;
using calvovo;

public class BoostMessagesScript : MonoBehaviour
{
	private const float delayBetweenLabels = 0.8f;
	private const float labelTime = 0.6f;
	
	public TextMesh[] labels;
	
	
	private bool running = false;
	private bool finished = true;
	
	
	public void Begin()
	{
		Tool.Log( "BoostMessageScript.Begin()" );
		
		if( running ) return;
		
		running = true;
		// If End came before the chain reached the last label, finished is still false, so the
		// running chain just keeps going and no second chain is started.
		if( finished ) {
			ShowLabels( 2 );
			finished = false;
		}
	}
	
	public void End()
	{
		Tool.Log( "BoostMessageScript.End()" );
		
		running = false;
	}
	
	void ShowLabels( float delay )
	{
		ObjectController.Default.CallBack( gameObject, "ShowLabel", 0, delay );
	}
	
	void ShowLabel( int labelIndex )
	{
		bool debugMode = true;
		
		if( !debugMode )
		{
			labels[ labelIndex ].gameObject.SetActive( true );
			iTween.FadeUpdate( labels[ labelIndex ].gameObject, 0, 0 );
			iTween.FadeTo( labels[ labelIndex ].gameObject, 1, labelTime );
			iTween.FadeTo( 
					labels[ labelIndex ].gameObject,
					iTween.Hash( "alpha", 0f,
						"delay", 0.7f,
						"time", 1f,
						"oncompletetarget", gameObject,
						"oncomplete", "HideLabel",
						"oncompleteparams", labelIndex ) );
		}
		
		// After the last label, another pass is queued after a random 4 to 8 second pause while
		// running; otherwise finished marks the chain idle so the next Begin restarts it.
		if( labelIndex < labels.Length - 1 ) {	
			if( debugMode )
			{	
				// With debugMode set, this recurses through every label at once without showing
				// any of them.
				ShowLabel( labelIndex + 1 );	
			}
			else
			{
				ObjectController.Default.CallBack( gameObject, "ShowLabel", labelIndex + 1, delayBetweenLabels );
			}
		}
		else if( running ) {
			ShowLabels( Random.Range( 4f, 8f ) );
		}
		else {
			finished = true;
		}
		
	}
	
	void HideLabel( int labelIndex )
	{
		labels[ labelIndex ].gameObject.SetActive( false );
	}
}
