/*
 * Binds a two-argument method to its arguments at construction. Call later invokes it with those
 * stored values.
 */
using UnityEngine;

public class aDoubleParamCallback<T1, T2> : aCallable
{
	public delegate void Method(T1 param1, T2 param2);
	
	private Method method;
	private T1 param1;
	private T2 param2;
	
	public aDoubleParamCallback(Method method, T1 param1, T2 param2)
	{
		this.method = method;
		this.param1 = param1;
		this.param2 = param2;
	}
	
	public void Call()
	{
		method(param1, param2);
	}
}
