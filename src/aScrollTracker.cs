/*
 * Moves a scroll handle to a world position and keeps it on its track, clamped to local x
 * -2.7..2.7. It reports the fraction along the track; local x 0 gives (0+2.7)/5.4 = 0.5.
 */
using UnityEngine;

public class aScrollTracker : MonoBehaviour
{
	public int scrollIndex;
					
	public void Press() 
	{
		Debug.Log("press");
	}

	public void Move(Vector3 pos) 
	{
		transform.position = pos;
		
		Vector3 localPos = transform.localPosition;
		localPos.y = 0;
		localPos.z = -0.1f;
		
		if (localPos.x < -2.7f) {
			localPos.x = -2.7f;
		} else if (localPos.x > 2.7f){
			localPos.x = 2.7f;
		}
	
		transform.localPosition = localPos;
		AppController.Default.DidScrollTo(scrollIndex, (localPos.x + 2.7f) / 5.4f);
	}

	public void Release() 
	{
		Debug.Log("release");
	}
}
