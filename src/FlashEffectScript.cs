/*
 * After Begin, every two seconds the painter flickers to alpha 0.2 twice, for 0.1 seconds each
 * time.
 */
using UnityEngine;

public class FlashEffectScript : MonoBehaviour
{
	public SpriteRenderer painter;
	private int state;
	
	public void Begin()
	{
		state = 1;
		ObjectController.Default.CallBack(gameObject, "BlinkOff", 2.0f);
	}
	
	public void End()
	{
		state = 0;
	}
	
	private void BlinkOff()
	{
		// End only takes effect here, so a flicker already under way still finishes and leaves the
		// sprite opaque.
		if(state != 1)
			return;
		
		painter.color = new Color(1,1,1,0.2f);
		ObjectController.Default.CallBack(gameObject, "BlinkOn", 0.1f);
	}
	
	private void BlinkOn()
	{
		painter.color = new Color(1,1,1,1);
		ObjectController.Default.CallBack(gameObject, "BlinkOff2", 0.1f);
	}
	
	private void BlinkOff2()
	{
		painter.color = new Color(1,1,1,0.2f);
		ObjectController.Default.CallBack(gameObject, "BlinkOn2", 0.1f);
	}
	
	private void BlinkOn2()
	{
		painter.color = new Color(1,1,1,1);
		ObjectController.Default.CallBack(gameObject, "BlinkOff", 2.0f);
	}
}
