/*
 * Moves a multiplier sprite from its start position toward destination and destroys it after one
 * second. Show and ScaleUp form a separate chain that fades it in, lifts it, scales it and ends in
 * Destroy.
 */
using UnityEngine;

public class FlyingMultiplierScript : MonoBehaviour
{
	private const float showDelay = 0.1f;
	private const float duration = 1.0f;
	
	public Vector3 destination;
	Vector3 initialPos;
	
	float time = 0.0f;
	int state;
	
	public aSpritePack sprites;
	
	public void Init( Vector3 pos, int multiplierState )
	{
		initialPos = pos;
		transform.position = pos;
		
		time = 0.0f;
		
		state = multiplierState;
		// State is one-based: multiplier state 1 picks sprite 0.
		sprites.SetSprite( state - 1 );
	}
	
	void FixedUpdate()
	{
		time += Time.deltaTime;
		
		if( time >= duration )
		{
			Destroy( gameObject );
		}
		

		// Cubic ease-in: halfway through, at 0.5 s, the sprite has covered 0.125 of the distance.
		transform.position = initialPos + ( destination - initialPos ) * ( Mathf.Pow( time, 3 ) / Mathf.Pow( duration, 3 ) );
	}
	
	
	void Show()
	{
		iTween.FadeTo( gameObject,
							iTween.Hash( 
										"alpha", 1f,
										"time", 0.7,
										"delay", showDelay,
										"onComplete", "ScaleUp",
										"onCompleteTarget", gameObject
										) );
		
		iTween.MoveBy( gameObject,
							iTween.Hash(
										"amount", new Vector3( 0, 0.5f, 0 ),
										"time", 3f,
										"delay", showDelay
										) );
	}
	
	void ScaleUp()
	{
		iTween.ScaleTo( gameObject,
							iTween.Hash(
										"scale", 1f,
										"time", 1f,
										"onComplete", "Destroy",
										"onCompleteTarget", gameObject
										) );
	}
	
	void Destroy()
	{
		Destroy( gameObject );
	}
}
