using UnityEngine;

/// <summary>
/// Wraps a method with no arguments as an aCallable.
/// </summary>
public class aSimpleCallback : aCallable
{
	public delegate void Method();
	
	private Method method;
	
	public aSimpleCallback(Method method)
	{
		this.method = method;
	}
	
	public void Call()
	{
		method();
	}
}
