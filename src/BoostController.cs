/*
 * Runs the boost selection menu. Selection flags for ten boosts are mirrored between a local array
 * and AppController, and at most six can be selected at once. Show copies the flags and resets
 * every button. It then schedules CheckClaimedBoosts 2.1 seconds later to auto-select a boost
 * claimed from the daily bonus. Tapping a boost toggles it when it is unlocked by consecutive
 * days, and sets the title and description labels. A timed callback chain, driven by
 * ObjectController.CallBack by method name, blinks the tapped button.
 */
using UnityEngine;

public class BoostController : MonoBehaviour 
{
	public const int BoostCount = 5;
	public const int SlotCount = 3;
	
	public const int InitialCoinsAmount = 0;

	public const int TemporaryBoostStock = 3;

	public BoostMenuScript boostMenuScript;
	public TextMesh boostTitleLabel, boostDescriptionLabel;
	int boostDescriptionRestoreCount;
	
	public aButton2[] buttons;
	
	// menu state
	bool[] isSelected;
	
	public FillupIconsScript missionFillup;
	
	public static BoostController Default;
	/// <summary>
	/// Coin amounts indexed by purchase tier; tier 0 is InitialCoinsAmount, which is 0.
	/// </summary>
	public static int[] coinPurchases =  new int[]{InitialCoinsAmount, 30000, 60000, 150000, 450000, 1500000};
	
	public BoostController() : base()
	{ 
		Default = this; 
	}
	
	public void Reset()
	{
		boostDescriptionRestoreCount = 0;
		missionFillup.SetByte( AppController.Default.CurrentMissionByte(), false);
	}
	
	public void Show()
	{
		// Ten entries are read here, so buttons and boostSelection must hold at least ten
		// elements.
		isSelected = new bool[10];
		for(int i=0; i<10; i++) 
		{
			isSelected[i] = AppController.Default.IsBoostSelected(i);
			buttons[i].gameObject.SetActive(false);
			boostMenuScript.boostSelection[i].End();
		}
		boostMenuScript.ShowBoosts();
		
		if(DailyBonusMenuScript.claimedBoost>=0)
		ObjectController.Default.CallBack(gameObject, "CheckClaimedBoosts", 2.1f);
	}

	public void CheckClaimedBoosts()
	{
		// The claimed value is cleared to -1 so a later Show does not select it again. When six
		// boosts are already selected, the claim is dropped without any feedback.
		int boost = DailyBonusMenuScript.claimedBoost;
		DailyBonusMenuScript.claimedBoost = -1;
		
		if(GetSelectionCount()<6)
		{
			isSelected[boost] = true;
			boostMenuScript.boostSelection[boost].Begin();
			AppController.Default.SetBoostSelected(boost,true);
			
			// show a bang
			EffectController.Default.CreateEffect(EffectController.EffectTypes.Explosion, boostMenuScript.boostSelection[boost].transform.position + Vector3.back*0.1f );
			
			// play a sound
			SoundController.Default.PlayClip(SoundController.Default.newBoostSound);
		}
	}
	
	public void CheckNotifications()
	{
		int[] nots = new int[5];
		float delay = 0;  
		
		// Drains AppController's notification queue until it returns a negative value. Each
		// recognised id adds to one or more counters in nots.
		int value = AppController.Default.GetNotification();
		while(value>=0)
		{
			if(value==(int)LocalNotificationsCenter.DailyBonus) 		//DailyBonus
			{ nots[1]++; } 
			else if(value==(int)LocalNotificationsCenter.TempBooster30m || value==(int)LocalNotificationsCenter.TempBooster30m2) //TempBooster hh:30
			{ nots[1]++; nots[2]++; } 
			else if(value==(int)LocalNotificationsCenter.TempBooster2h) 		//TempBooster2h
			{ nots[1]++; nots[2]++; nots[4]++; } 
			else if(value==(int)LocalNotificationsCenter.TimeWaitsForNooneNoticationId)
			{ nots[0]++; nots[1]++; } 
			else if(value==(int)LocalNotificationsCenter.FiveMinutesNoticationId)
			{ nots[0]++; nots[1]++; } 
			else if(value==(int)LocalNotificationsCenter.MapMaxXtoreNoticationId)
			{ nots[1]++; } 
			else if(value==(int)LocalNotificationsCenter.forgot_solution_on_last_levelNoticationId)
			{ nots[2]++; } 
			value = AppController.Default.GetNotification();
		}
	}

	int GetSelectionCount()
	{
		int result = 0;
		for(int i=0; i<10; i++) if(isSelected[i]) result ++;
		return result;
	}

	public bool IsSelected(int boost)
	{ return isSelected[boost]; }
	
	void SetBoostTitle(int boost)
	{
		string text = LanguageScript.GetText(LanguageScript.StringType.Boosts, boost) ;
		// A "<f1>" or "<f2>" marker in the text picks a smaller character size and is stripped.
		// Without a marker, the size stays whatever the last marked title set.
		if(text.Contains("<f1>"))
		{
			boostTitleLabel.text = text.Replace("<f1>", string.Empty);
			boostTitleLabel.characterSize = 0.09f;
		}
		else if(text.Contains("<f2>"))
		{
			boostTitleLabel.text = text.Replace("<f2>", string.Empty);
			boostTitleLabel.characterSize = 0.08f;
		}
		else
		{
			boostTitleLabel.text = text;
		}
	}
	
	public void SelectBoost(int boost)
	{
		boostTitleLabel.transform.localPosition = Vector3.up * 0.75f;
		
		// A boost is unlocked once ConsecutiveDays is at least its index; for example, boost 3
		// needs 3 days.
		if(AppController.Default.ConsecutiveDays >= boost)
		{
			BlinkBoost(boost);
			
			if(isSelected[boost])
			{
				isSelected[boost] = false;
				boostMenuScript.boostSelection[boost].End();
				AppController.Default.SetBoostSelected(boost ,false);
			}
			else if(GetSelectionCount()<6)
			{
				isSelected[boost] = true;
				boostMenuScript.boostSelection[boost].Begin();
				AppController.Default.SetBoostSelected(boost ,true);
			}
			else // 6!
			{
				// The selection is full at six, so only the limit message is shown and nothing
				// changes.
				SetBoostTitle(boost);
				boostDescriptionLabel.text = LanguageScript.GetText(LanguageScript.StringType.BoostMessages, 2);
				return;
			}
			
			SetBoostTitle(boost);
			boostDescriptionLabel.text = LanguageScript.GetText(LanguageScript.StringType.BoostDescriptions, boost);
		}
		else
		{
			SetBoostTitle(boost);
			boostDescriptionLabel.text = LanguageScript.GetText(LanguageScript.StringType.BoostMessages, 1);
			// A locked boost is always forced unselected in AppController, even if it was stored
			// as selected.
			AppController.Default.SetBoostSelected(boost ,false);
		}
	}
	
	public void ClearDescription()
	{
		boostTitleLabel.transform.localPosition = Vector3.zero;
		boostTitleLabel.text = LanguageScript.GetText(LanguageScript.StringType.BoostMessages, 3);
		boostDescriptionLabel.text = string.Empty;
	}
	
	void BlinkBoost(int boost)
	{
		// Packs the boost into the low digit and the number of toggles into the tens, so boost
		// must be below 10. For boost 3, 43 gives hide, show, hide, show, hide at 3, then On(-7)
		// adds 10 to show it again, and Off(-7) stops. For boost 0, 40 stops at Off(0) after two
		// hides, leaving the button shown.
		ObjectController.Default.CallBack(gameObject, "BlinkBoostOff", boost+10*4, 0.1f);
	}

	void BlinkBoostOff(int info)
	{
		if(info<=0) return;
		int boost = info % 10;
		buttons[boost].Hide();
		info-=10;
		ObjectController.Default.CallBack(gameObject, "BlinkBoostOn", info, 0.1f);
	}
	
	void BlinkBoostOn(int info)
	{
		if(info<0) info+=10;
		int boost = info % 10;
		buttons[boost].Show();
		info-=10;
		ObjectController.Default.CallBack(gameObject, "BlinkBoostOff", info, 0.1f);
	}
	
	
	void DidShowMenu()
	{ Debug.Log("BoostController.DidShowMenu()"); }
	
	public void WillHideMenu()
	{  }
	
	void ResetBoostDescription()
	{
		// A counter lets several pending restores overlap; only the one that brings it to zero or
		// below resets the labels, and it is clamped at 0.
		boostDescriptionRestoreCount --;
		if(boostDescriptionRestoreCount<=0)
		{
			boostDescriptionRestoreCount = 0;

			boostTitleLabel.transform.localPosition = Vector3.zero;
			boostTitleLabel.text = LanguageScript.GetText(LanguageScript.StringType.BoostMessages, 3);
			boostDescriptionLabel.text = string.Empty;
		}
	}
}
