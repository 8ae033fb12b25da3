/*
 * Generic singleton base in which each closed T has its own static fields. main first runs
 * CreateAndReturn, which creates a GameObject carrying T if no instance has been constructed. It
 * then swaps in SimpleReturn, so later calls just return the stored instance.
 */
using UnityEngine;

public abstract class aRoot<T> : MonoBehaviour where T : aRoot<T>, new()
{
	private delegate T ReturnMethod();
	
	private static bool inited = false;
	private static aRoot<T> mainRoot = null;
	private static aRoot<T>.ReturnMethod returnMethod = new aRoot<T>.ReturnMethod(aRoot<T>.CreateAndReturn);
	
	public aRoot()
	{
		// A second construction logs a warning but still replaces the stored instance.
		if(aRoot<T>.inited)
		{
			calvovo.Log.Warning("Warning: " + this.Name + "(aRoot) already has an instance.");
		}
		aRoot<T>.mainRoot = this;
		aRoot<T>.inited = true;
	}
	
	private static T CreateAndReturn()
	{
		if(aRoot<T>.mainRoot == null)
		{
			GameObject go = new GameObject("aRoot");
			aRoot<T>.mainRoot = go.AddComponent<T>();
			go.name = aRoot<T>.mainRoot.Name;
		}
		aRoot<T>.returnMethod = new aRoot<T>.ReturnMethod(aRoot<T>.SimpleReturn);
		return (T)aRoot<T>.mainRoot;
	}
	
	private static T SimpleReturn()
	{
		return (T)aRoot<T>.mainRoot;
	}
	
	public static T main
	{
		get
		{
			return aRoot<T>.returnMethod();
		}
	}
	
	protected virtual string Name
	{
		get
		{
			return GetType().Name;
		}
	}
}
