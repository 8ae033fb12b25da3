using UnityEngine;



public class BoostMenuScript : MonoBehaviour, aButtonDelegate
{	
	
	/// <summary>
	/// Total number of boosts.
	/// </summary>
	const int boostCount = 10;
	
	
	/// <summary>
	/// The sound to play when a boost is shown.
	/// </summary>
	public AudioClip boostShowSound;
	
	
	/// <summary>
	/// The booster buttons.
	/// </summary>
	public aButton2[] boosts;
	
	
	/// <summary>
	/// The boost selection markers.
	/// </summary>
	public BoostSelection2[] boostSelection;
	
	
	/// <summary>
	/// The blink count.
	/// </summary>
	int blinkCount = 0;
	
	
	/// <summary>
	/// Show the boosts.
	/// </summary>
	public void ShowBoosts()
	{	
		for( int i = 0; i < boostCount; i++ )
		{		
			// Boost i appears at 1 + 0.1·i seconds, so the tenth shows at 1.9 s.
			ObjectController.Default.CallBack( gameObject, "ShowBoost", i, ( i * 0.1f ) + 1 );
			blinkCount = 0;
		}
	}
	
	
	/// <summary>
	/// Shows a specific boost.
	/// </summary>
	public void ShowBoost( int i )
	{
		// The pitch rises 0.06 per boost, reaching 1.54 for the tenth, so the sequence climbs.
		SoundController.Default.PlayClip( boostShowSound, 1, 1 + i * 0.06f );
		boosts[ i ].gameObject.SetActive( true );
		boosts[ i ].allowInput = true; // the menu's AllowInput ran while the boosts were still hidden
		
		// Boost i is unlocked once ConsecutiveDays reaches i. Locked boosts show at half alpha and
		// are forced to unselected.
		if( AppController.Default.ConsecutiveDays >= i )
		{
			iTween.FadeUpdate( boosts[ i ].gameObject, 1, 0 );
			
			if( BoostController.Default.IsSelected( i ) )
			{
				boostSelection[ i ].Begin();
			}
		}
		else
		{
			iTween.FadeUpdate( boosts[ i ].gameObject, 0.5f, 0 );
			AppController.Default.SetBoostSelected( i, false );
		}
	}
	
	
	
	/// <summary>
	/// Blinks the boosts.
	/// </summary>
	void BlinkOff()
	{
		for( int i = 0; i < boostCount; i++ )
		{
			boosts[ i ].gameObject.SetActive( false );
		}
		
		ObjectController.Default.CallBack( gameObject, "BlinkOn", 0.1f );
	}
	
	
	/// <summary>
	/// Blinks the boosts.
	/// </summary>
	void BlinkOn()
	{
		SoundController.Default.PlayClip( boostShowSound );
		blinkCount++;
		
		for( int i = 0; i < boostCount; i++ )
		{
			boosts[ i ].gameObject.SetActive( true );
		}
		
		// blinkCount is reset by ShowBoosts, so one run gives two BlinkOn calls before stopping.
		if( blinkCount >= 2 )
		{
			return;
		}
		
		ObjectController.Default.CallBack( gameObject, "BlinkOff", 0.2f );
	}
	
	
	
	
	
//==============================================================================
// aButton DELEGATE METHODS
//==============================================================================
	
	/// <summary>
	/// Occurs when did press.
	/// </summary>
	public void DidPressButton ( int index ) {}
		
	
	/// <summary>
	/// Occurs when did release
	/// </summary>
	public void DidReleaseButton( int index )
	{
		// Button indices are 1-based; 1 to boostCount map to boosts 0 to 9, and anything else is
		// ignored.
		if( index < 1 ) return;
		if( index > boostCount ) return;
		
		BoostController.Default.SelectBoost( index - 1 );
	}
	
	
	
	public static BoostMenuScript Default;
	
	/// <summary>
	/// Default points to the most recently constructed instance.
	/// </summary>
	public BoostMenuScript()
	{
		Default = this;
	}
}
