using UnityEngine;

/// <summary>
/// Tutorial pointer that blinks over a ball cell: where to drop the next ball, or which special to
/// tap.
/// </summary>
public class OrbPointerScript : MonoBehaviour
{
	bool shouldFade;
	
	private const float pointerDepth = -2.0f;
	
	private const float fadeInDelay = 0;
	private const float fadeInTime = 0.5f;
	
	private const float fadeOutDelay = 0.25f;
	private const float fadeOutTime = 0.5f;
	
	// Ball cells (line, column) of targets 0 to 6, the cells TableScript's tutorial steps accept.
	static readonly int[,] targets = new int[,] { { 1, 1 }, { 5, 6 }, { 2, 1 }, { 1, 3 }, { 4, 4 }, { 4, 3 }, { 4, 5 } };
	
	void Awake()
	{
		shouldFade = false;
		iTween.FadeUpdate(gameObject, 0, 0);
	}

	public void StartFlashing(int target, float delay)
	{
		ObjectController.Default.CallBack(gameObject, "BeginFlashing", target, delay);
	}
	
	public void BeginFlashing(int target)
	{
		// A sequence already running blocks a new one until Stop.
		if(shouldFade) return;
		
		Vector3 position = TableScript.GetOrbPos(targets[target, 0], targets[target, 1]);
		transform.position = new Vector3(position.x, position.y, pointerDepth);
		
		shouldFade = true;
		FadeIn();
	}
	
	public void Stop()
	{
		shouldFade = false;
		iTween.FadeTo(gameObject, 0, fadeOutTime);
		ObjectController.Default.CallBack(gameObject, "Terminate", fadeOutTime);
	}
	
	void Terminate()
	{
		Destroy(gameObject);
	}
	
	/// <summary>
	/// FadeIn and FadeOut call each other; the loop ends at the next FadeIn once Stop clears
	/// shouldFade.
	/// </summary>
	void FadeIn()
	{
		if(!shouldFade) return;
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 1, "time", fadeInTime, "delay", fadeInDelay, "onComplete", "FadeOut", "onCompleteTarget", gameObject));
	}
	
	void FadeOut()
	{
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", fadeOutTime, "delay", fadeOutDelay, "onComplete", "FadeIn", "onCompleteTarget", gameObject));
	}
}
