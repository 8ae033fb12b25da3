/*
 * Spins a ring of items around this object's position. Begin reveals them one at a time, one every
 * itemDelay, and End hides them one at a time in the same order. Update drives both passes, and
 * shouldUpdate keeps it idle until the first Begin.
 */
using UnityEngine;

public class BoostSelection : MonoBehaviour
{
	public float itemDelay = 0.1f;
	public float speed = 100.0f;
	
	public Transform[] items;
	public Vector3 initPosition;
	
	private bool shouldStop;
	private int stopIndex;
	private int beginIndex;
	private float beginDelay;
	private float stopDelay;
	
	private bool shouldUpdate;
	
	public void Begin()
	{
		for(int i=0; i<items.Length; i++)
		{
			items[i].gameObject.SetActive(false);
			items[i].localPosition = initPosition;
		}
		gameObject.SetActive(true);
		shouldStop = false;
		
		beginIndex = 0;
		beginDelay = itemDelay;
		
		items[0].gameObject.SetActive(true);
		shouldUpdate = true;
	}
	
	public void End()
	{
		shouldStop = true;
		stopIndex = 0;
		stopDelay = itemDelay;
	}
	
	void Update()
	{
		if(!shouldUpdate)
			return;
		
		if(shouldStop)
		{
			// During the stop pass, only items above stopIndex keep turning.
			for(int i=items.Length-1; i>stopIndex; i--)
			{
				items[i].RotateAround(transform.position, Vector3.forward, Time.deltaTime * speed);
			}
			
			if(stopIndex < items.Length)
			{
				stopDelay -= Time.deltaTime;
				if(stopDelay <= 0.0f)
				{
					items[stopIndex].gameObject.SetActive(false);
					stopIndex ++;
					stopDelay += itemDelay;
				}
			}
		}
		else
		{
			items[0].RotateAround(transform.position, Vector3.forward, Time.deltaTime * speed);
			
			// The loop skips index 0, which was already rotated above.
			for(int i=beginIndex; i>0; i--)
			{
				items[i].RotateAround(transform.position, Vector3.forward, Time.deltaTime * speed);
			}
			
			if(beginIndex < items.Length - 1)
			{
				beginDelay -= Time.deltaTime;
				if(beginDelay <= 0.0f)
				{
					beginIndex ++;
					items[beginIndex].gameObject.SetActive(true);
					items[beginIndex].localPosition = initPosition;
					// This carries the overshoot into the new item's angle so that spacing stays
					// even. With itemDelay 0.1 and a 0.12-second frame, beginDelay reaches -0.02,
					// so at speed 100 the item starts 2 degrees along.
					items[beginIndex].RotateAround(transform.position, Vector3.forward, -beginDelay * speed);
					beginDelay += itemDelay;
				}
			}
		}
	}
}
