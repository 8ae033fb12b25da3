/*
 * Toggles the target off and on forever through delayed callbacks by name, starting delay seconds
 * after Awake, with offTime hidden and onTime shown.
 */
using UnityEngine;

public class BlinkScript : MonoBehaviour
{
	public Transform target;
	public float delay;
	public float onTime;
	public float offTime;
	
	private bool shouldStop;
	
	void Awake()
	{
		ObjectController.Default.CallBack(gameObject, "BlinkOff", delay);
	}
	
	private void BlinkOff()
	{
		target.gameObject.SetActive(false);
		ObjectController.Default.CallBack(gameObject, "BlinkOn", offTime);
	}
	
	private void BlinkOn()
	{
		target.gameObject.SetActive(true);
		if(!shouldStop)
		{
			ObjectController.Default.CallBack(gameObject, "BlinkOff", onTime);
		}
	}
	
	/// <summary>
	/// Blinking halts at the next BlinkOn, which leaves the target visible.
	/// </summary>
	public void Stop()
	{
		shouldStop = true;
	}
}
