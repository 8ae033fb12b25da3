using UnityEngine;


/// <summary>
/// Main component file for the anInterfaceController.cs file.
/// </summary>
public class anInterfaceController : MonoBehaviour
{
//======================================================================
// Public Members
//======================================================================	
	
	/// <summary>
	/// The GUI camera performing the raycasting.
	/// </summary>
	public Camera interfaceCamera;
	
	
//==============================================================================
// Private Members
//==============================================================================
	
	/// <summary>
	/// Indicates if this controller has been tapped.
	/// </summary>
	private bool tapped;
	
	
	/// <summary>
	/// The current tapped button.
	/// </summary>
	private aButton currentButton;
	
	
	/// <summary>
	/// The current scroll bar being used.
	/// </summary>
	private aScrollBar currentScrollBar;
	
	
	/// <summary>
	/// The current tapped radio button.
	/// </summary>
	static private aButton currentRadioButton;
	
	
	/// <summary>
	/// Unity's Awake method.
	/// </summary>
	void Awake()
	{
		if( interfaceCamera == null )
		{
			Debug.LogWarning( "No camera has been set for the interface manager." );
		}
	}
	
	
	
//==============================================================================
// Raycasting and Taps
//==============================================================================	
	
	/// <summary>
	/// Indicates if a tap has occured.
	/// </summary>
	private bool DidTap()
	{
		
		// Only the first touch is read; further fingers never start a press.
		if( Input.touchCount > 0 && Input.touches[ 0 ].phase == TouchPhase.Began )
		{
			return true;	
		}
		
		return false;
		
	}
	
	
	/// <summary>
	/// Indicates if a tap has stopped.
	/// </summary>
	private bool DidReleaseTap()
	{
		if( Input.touchCount > 0 && Input.touches[ 0 ].phase == TouchPhase.Ended )
		{
			return true;	
		}
		
		return false;
		
	}
	
	
	/// <summary>
	/// Returns the current tap position.
	/// </summary>
	private Vector3 TapPosition()
	{
		// Callers must check for a touch first, otherwise this logs and returns the origin.
		if( Input.touchCount > 0 )
		{
			return Input.touches[ 0 ].position;	
		}
		
		Debug.LogWarning("anInterfaceController: Should never be reached");
		return Vector3.zero;
		
	}
	
	
	/// <summary>
	/// Indicates if there is an aButtonClass object in front of the tap.
	/// </summary>
	private aButton GetTappedButton()
	{
		// The ray starts from the mouse position, not from the touch; Unity normally mirrors the
		// first touch into the mouse position, so this tracks touch 0.
		Ray ray = interfaceCamera.ScreenPointToRay( Input.mousePosition );
		RaycastHit hit = new RaycastHit();
		
		// Only colliders on the "Buttons" layer within 60 units of the camera count; a button on
		// any other layer is never hit.
		if( Physics.Raycast( ray, out hit, 60, 1<<LayerMask.NameToLayer("Buttons") ) )
		{
			return hit.collider.GetComponent<aButton>();
		}
	
		return null;
		
	}
	
	
	/// <summary>
	/// Indicates if there is a scroll bar in front of the tap.
	/// </summary>
	private aScrollBar GetTappedScrollBar()
	{		
		Ray ray = interfaceCamera.ScreenPointToRay( Input.mousePosition );
		RaycastHit hit = new RaycastHit();
		
		// Same test as for buttons, restricted to the "ScrollBars" layer.
		if( Physics.Raycast( ray, out hit, 60, 1<<LayerMask.NameToLayer("ScrollBars") ) )
		{
			return hit.collider.GetComponent<aScrollBar>();
		}
	
		return null;
		
	}
	
	/// <summary>
	/// Raycasting debugging
	/// </summary>
	private void CheckTap()
	{
		Ray ray = interfaceCamera.ScreenPointToRay( Input.mousePosition );
		RaycastHit hit = new RaycastHit();
	
		// Casts on every layer, unlike the button and scroll bar lookups, so it reports whatever
		// lies in front.
		Physics.Raycast( ray, out hit, 60 );
		
		if(hit.collider != null) 
		{
			Debug.Log("did hit : " + hit.collider.name);
		}
	}
	
	
//======================================================================
// Unity's Methods
//======================================================================
	
	/// <summary>
	/// Update method.
	/// </summary>
	private void Update()
	{
		
		// While a finger is down, the button under it is tracked every frame so that dragging off
		// a button cancels it.
		if( tapped ) 
		{
			
			var button = GetTappedButton();
			
			// Sliding onto another button releases the old one without firing it (Release(false)).
			if( button != currentButton ) 
			{
				
				// Release the last pressed button if needed
				if( currentButton != null ) 
				{
					currentButton.Release( false );
				}
				
				// Assign the new button - Maybe null.
				currentButton = button;
				
			}
			
			// If the current tap was released, Release the current button.
			if( DidReleaseTap() ) 	
			{
				
				// Reset the tap state.
				tapped = false;

				// Thoug release in an appropriate way.
				if( currentButton != null ) 
				{
					
					// Only a release over the same button that is still under the finger fires it
					// (Release(true)).
					currentButton.Release( true );
					currentButton = null;
					
				}
				
			// Otherwise just update the current button with a 'Pressed' state.
			}
			else
			{
				if( currentButton != null )
				{
					// Press(false) repeats the held state each frame; Press(true) is sent only on
					// the frame the touch begins.
					currentButton.Press( false );
				}
			}
			
		}
		// Otherwise, test for a new tap.
		else if( DidTap() ) 
		{
			// Set the current tap state.
			tapped = true;
			
			// And get, if any, the currently tapped button.
			currentButton = GetTappedButton();
		
			if( currentButton != null )
			{
				currentButton.Press( true );
			}
			
		}
		
	}

	
//======================================================================
// Radio Button Hack
//======================================================================
	
	/// <summary>
	/// Changes the state of the current radio button.
	/// </summary>
	static public void ChangeRadioButton( aButton button )
	{
		// Only one radio button is checked at a time across every controller, because the field is
		// static.
		if( currentRadioButton != null )
		{
			currentRadioButton.Uncheck();
		}
		
		currentRadioButton = button;
	}
	
}
