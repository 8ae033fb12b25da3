/*
 * Adds nothing to aTween<aCallback>, so its effect comes only from its delay, time and callbacks.
 */
using UnityEngine;

public class aCallback : aTween<aCallback>
{
	public aCallback()
	{
	}
}
