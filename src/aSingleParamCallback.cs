/*
 * Binds one argument to a method at construction. Call later invokes it with that stored argument.
 */
using UnityEngine;

public class aSingleParamCallback<T> : aCallable
{
	public delegate void Method(T param);
	
	private Method method;
	private T param;
	
	public aSingleParamCallback(Method method, T param)
	{
		this.method = method;
		this.param = param;
	}
	
	public void Call()
	{
		method(param);
	}
}
