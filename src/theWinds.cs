/*
 * A singleton whose static Run and Stop set the running flag, while its Update does nothing.
 */
using UnityEngine;

public class theWinds : aRoot<theWinds>
{
	protected bool running;
	
	public static void Run()
	{
		main.running = true;
	}
	
	public static void Stop()
	{
		main.running = false;
	}
	
	protected void Update()
	{
	}
}
