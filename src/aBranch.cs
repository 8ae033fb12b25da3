/*
 * Base for objects whose Enabled flag also sets their GameObject active. Each Callback overload
 * wraps a method in an aCallback and queues it on the object's aTransition. It then returns the
 * callback so that delay, time or an ending can be chained onto it.
 */
using UnityEngine;

public class aBranch : MonoBehaviour
{
	protected bool isEnabled;
	
	public virtual bool Enabled
	{
		get
		{
			return isEnabled;
		}
		set
		{
			isEnabled = value;
			gameObject.SetActive(isEnabled);
		}
	}
	
	/// <summary>
	/// Each access fetches the aTransition component and adds one if it is missing.
	/// </summary>
	protected aTransition transition
	{
		get
		{
			aTransition trans = GetComponent<aTransition>();
			if(trans == null)
			{
				trans = gameObject.AddComponent<aTransition>();
			}
			return trans;
		}
	}
	
	/// <summary>
	/// The method becomes the beginning callback, so it runs once the step's delay ends.
	/// </summary>
	public aCallback Callback(aSimpleCallback.Method method)
	{
		aCallback call = new aCallback();
		call.SetBeginningCallback(method);
		transition.Add(call);
		return call;
	}
	
	public aCallback Callback(aSingleParamCallback<int>.Method method, int param)
	{
		aCallback call = new aCallback();
		call.SetBeginningCallback(method, param);
		transition.Add(call);
		return call;
	}
	
	public aCallback Callback(aSingleParamCallback<float>.Method method, float param)
	{
		aCallback call = new aCallback();
		call.SetBeginningCallback(method, param);
		transition.Add(call);
		return call;
	}
	
	public aCallback Callback(aCallable callback)
	{
		aCallback call = new aCallback();
		call.SetBeginningCallback(callback);
		transition.Add(call);
		return call;
	}
}
