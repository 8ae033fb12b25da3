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
		
		Vector3 pos2 = transform.localPosition;
		pos2.y = 0;
		pos2.z = -0.1f;
		
		// Limits the tracker to local x in [-2.7, 2.7] and reports a fraction: x 0 gives 0.5.
		if (pos2.x < -2.7f) {
			pos2.x = -2.7f;
		} else if (pos2.x > 2.7f){
			pos2.x = 2.7f;
		}
	
		transform.localPosition = pos2;
		AppController.Default.DidScrollTo(scrollIndex, (pos2.x + 2.7f) / 5.4f);
	}

	public void Release() 
	{
		Debug.Log("release");
	}
}
