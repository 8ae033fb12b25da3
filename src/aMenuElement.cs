/*
 * Base for touch targets of anInterfaceController2: empty press, release and swipe hooks, and an
 * IsActive flag that stops them.
 */
using UnityEngine;

public class aMenuElement : aBranch
{
	private bool isActive = true;

	public bool IsActive
	{
		get { return isActive; }
		set { isActive = value; }
	}

	public virtual void DidPress(bool inside)
	{

	}
	
	public virtual void DidRelease(bool inside)
	{
		
	}

	public virtual void DidSwipe(Vector3 move)
	{
		
	}
}
