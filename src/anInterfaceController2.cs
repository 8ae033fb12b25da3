/*
 * Turns the first touch into calls on the aMenuElement that a raycast finds on the interface
 * layer. A touch beginning presses that element with true. While the touch is held, each change of
 * world position becomes a swipe of the move since the last one, and sliding onto another element
 * releases the old one with false and presses the new one with false. Lifting releases the current
 * element with true. Inactive elements get no calls but are still tracked.
 */
using UnityEngine;

public class anInterfaceController2 : aRoot<anInterfaceController2>
{
	public const int defaultLayerId = 18;
	public static readonly string layerName = "Interface";
	private bool tapped;
	private Vector3 tapPosition = Vector3.zero;
	private aMenuElement currentElement;
	public int layerId = defaultLayerId;
	
	private void Awake()
	{
		calvovo.Log.Message("anInterfaceController.Awake()");
	}
	
	public static void CheckButton(aButton button)
	{
		if(button.gameObject.layer != main.layerId)
			calvovo.Log.Error(button.name + "(aButton) is not on the right interface layer");
	}
	
	private bool DidTap()
	{
		return Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began;
	}
	
	private bool DidRelease()
	{
		return Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended;
	}
	
	private Vector3 GetPosition()
	{
		// With no touch the position is the zero vector.
		if(Input.touchCount > 0)
			return Camera.main.ScreenToWorldPoint(Input.touches[0].position);

		return Vector3.zero;
	}
	
	private aMenuElement GetElement()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		// Only colliders on layer layerId within 60 units along the ray count; 1 << 18 masks layer
		// 18 alone.
		if(Physics.Raycast(ray, out hit, 60.0f, 1 << layerId))
			return hit.collider.GetComponent<aMenuElement>();
		
		return null;
	}
	
	public void Update()
	{
		if(Camera.main == null)
			return;
		
		if(!tapped)
		{
			if(DidTap())
			{
				tapped = true;
				tapPosition = GetPosition();
				
				currentElement = GetElement();
				
				if(currentElement != null && currentElement.IsActive)
					currentElement.DidPress(true);
			}
		}
		else
		if(DidRelease())
		{
			tapped = false;
			
			if(currentElement != null)
			{
				if(currentElement.IsActive)
					currentElement.DidRelease(true);
				
				currentElement = null;
			}
		}
		else
		{
			if(currentElement != null)
			{
				Vector3 position = GetPosition();
				
				if(position != tapPosition)
				{
					if(currentElement.IsActive)
						currentElement.DidSwipe(position - tapPosition);
					
					// A finger going from y 2 to 2.5 swipes by 0.5 in y, and the next swipe starts
					// from 2.5.
					tapPosition = position;
				}
			}
			
			aMenuElement element = GetElement();
			
			if(element != currentElement)
			{
				if(currentElement != null && currentElement.IsActive)
					currentElement.DidRelease(false);
				
				currentElement = element;
				
				if(currentElement != null && currentElement.IsActive)
					currentElement.DidPress(false);
			}
		}
	}

	public static Vector3 GetCurrentPosition()
	{
		return anInterfaceController2.main.GetPosition();
	}

	protected string GetName()
	{
		return "anInterfaceController";
	}
}
