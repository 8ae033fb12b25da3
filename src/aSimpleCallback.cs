using UnityEngine;

/// <summary>
/// Wraps a method with no arguments as an aSummon.
/// </summary>
public class aSimpleCallback : aSummon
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
