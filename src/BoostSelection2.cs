/*
 * Fades a set of orbiting sprites in and out. The phase value is -1 before the first Reset, 0 for
 * reset and hidden, 1 for fading in, 2 for fully shown and 3 for fading out. The alpha moves 2 per
 * second, so each fade takes about half a second.
 */
using UnityEngine;

public class BoostSelection2 : MonoBehaviour
{
	public float itemDelay = 0.1f;
	public float speedRandomness = 0.1f;
	
	public SpriteRenderer[] items;
	public Vector3 initPosition;
	public float[] orbSpeed;
	
	private float[] speed;
	
	private bool shouldUpdate;
	private int phase = -1;
	private float phaseValue;
	
	public void Reset()
	{
		phaseValue = 0.0f;
		for(int i=0; i<items.Length; i++)
		{
			items[i].transform.localPosition = initPosition;
			items[i].color = new Color(1,1,1, phaseValue);
		}
		
		// Each item i reads speed[i], so orbSpeed needs an entry per item. With orbSpeed 100 and
		// randomness 0.1, each speed falls between 90 and 110.
		speed = new float[orbSpeed.Length];
		for(int i=0; i<speed.Length; i++)
		{
			speed[i] = orbSpeed[i] * (1f + Random.Range(-speedRandomness,speedRandomness));
		}
		
		gameObject.SetActive(false);
		phase = 0;
		shouldUpdate = false;
	}
	
	public void Begin()
	{
		if(phase == 2)
			return;
		
		// During a fade-out, Begin reverses into a fade-in that starts from the current alpha.
		if(phase > 0)
		{
			phase = 1;
			return;
		}
		
		if(phase == -1)
		{
			Reset();	
		}
		
		gameObject.SetActive(true);
		shouldUpdate = true;
		phase = 1;
	}
	
	public void End()
	{
		if(phase > 0)
		{
			phase = 3;
		}
	}
	
	void Update()
	{
		if(!shouldUpdate)
			return;
		
		if(phase > 0)
		{
			for(int i=0; i<items.Length; i++)
			{
				items[i].transform.RotateAround(transform.position, Vector3.forward, Time.deltaTime * speed[i]);
			}
		}
		
		bool paint = false;
		
		if(phase == 1)
		{
			phaseValue += Time.deltaTime * 2.0f;
			if(phaseValue > 1.0f)
			{
				phaseValue = 1.0f;
				phase = 2;
			}
			paint = true;
		}
		else if(phase == 3)
		{
			phaseValue -= Time.deltaTime * 2.0f;
			if(phaseValue < 0.0f)
			{
				phaseValue = 0.0f;
				phase = 0;
				// Reset hides the object and clears shouldUpdate, so the orbs stop until Begin
				// runs again.
				Reset();
			}
			paint = true;
		}
		
		if(paint)
		{
			for(int i=0; i<items.Length; i++)
			{
				items[i].color = new Color(1,1,1, phaseValue);
			}
		}
	}
}
