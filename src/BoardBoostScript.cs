/*
 * Shows the boost button and swaps its normal, pressed and third-state sprites to the entries at
 * the given type index, then refreshes the button's look.
 */
using UnityEngine;

public class BoardBoostScript : MonoBehaviour
{
	public Sprite[] buttonSprites;
	
	public Sprite[] pressedBUttonSprites;
	
	public aButton2 button;
	
	
	public void SetType( int type )
	{
		gameObject.SetActive( true );
		button.stateSprites[ 0 ] = buttonSprites[ type ];
		button.stateSprites[ 1 ] = pressedBUttonSprites[ type ];
		button.stateSprites[ 2 ] = buttonSprites[ type ];
		button.ResetAspect();
	}
	
	
	public void Hide()
	{
		gameObject.SetActive( false );
	}
	
	
	public void Show()
	{
		gameObject.SetActive( true );
	}
}
