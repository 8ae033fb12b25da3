/*
 * Fills a scrolling list with score rows from one of three sources chosen by style: the Facebook
 * friends leaderboard, the Game Center score text held by AppController, or a local score string
 * with a built-in default. Reset lights the matching leaderboard button, clears the old rows, then
 * adds one row per entry through AddEntry, which also registers each row for scrolling. Enable
 * switches the panel on or off, and VerifyOffset keeps scrolling vertical and within the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoresPanelScript : aCameraScroll, aStateButtonDelegate
{
	public ScoreEntryScript scoreEntry;
	public float entryTop;
	
	public TextMesh fbLoginButton;
	public TextMesh gcLoginButton;
	public aButton2[] leaderboardButtons;
	
	private bool canScroll;
	private bool willShow;
	
	private List<ScoreEntryScript> entriesList = new List<ScoreEntryScript>();
	
	public float entrySpace = 0.5f;
	
	/// <summary>
	/// Style 1 is Facebook, 2 is Game Center and any other value is local. The value -1 lasts until
	/// Enable chooses a default.
	/// </summary>
	private int style = -1;
	
	void aStateButtonDelegate.DidPressButton(int index, int currentState)
	{
		// The list is rebuilt only when a different button is pressed.
		if(style != index)
		{
			style = index;
			Reset();	
		}
	}
	
	void aStateButtonDelegate.DidReleaseButton(int index, int currentState)
	{
		
	}
	
	public void Clear()
	{
		for(int i=0; i<entriesList.Count; i++)
		{
			Destroy(entriesList[i].gameObject);
			entriesList[i] = null;
		}
		
		entriesList.Clear();
		
		scrollElements.Clear();
		fbLoginButton.gameObject.SetActive(false);
		gcLoginButton.gameObject.SetActive(false);
		
		Offset = Vector3.zero;
	}
	
	public ScoreEntryScript AddEntry()
	{
		ScoreEntryScript entry = Instantiate(scoreEntry) as ScoreEntryScript;
		entry.transform.parent = scrollCamera.transform;
		
		// Subtracting offset.y lines new rows up with rows that have already scrolled. With
		// entryTop 3, offset 0 and spacing 0.5, the third row sits at y = 2.
		entry.transform.localPosition = new Vector3(0, entryTop - offset.y - entriesList.Count * entrySpace, 20);
		entriesList.Add(entry);
		scrollElements.Add(new ScrollElement(entry.transform));
		
		return entry;
	}
	
	public override void DidPress(bool inside)
	{
		if(inside && canScroll)
			isScrolling = true;
	}
	
	protected override void VerifyOffset()
	{
		if(offset.x != 0.0f)
		{
			offset.x = 0.0f;
			acceleration.x = 0.0f;	
		}
		
		// The largest offset is the list height plus half a row minus the area height. Ten rows at
		// 0.5 in a 4-high area allow 1.25. A short list gives a negative limit, which the zero
		// check below then overrides.
		if(offset.y > entrySpace * (entriesList.Count+0.5f) - scrollArea.bounds.size.y)
		{
			offset.y = entrySpace * (entriesList.Count+0.5f) - scrollArea.bounds.size.y;
			acceleration.y = 0.0f;
		}
		
		if(offset.y < 0.0f)
		{
			offset.y = 0.0f;
			acceleration.y = 0.0f;
		}
	}
	
	public void WillShow()
	{
		willShow = true;
	}
	
	public void WillHide()
	{
		willShow = false;
	}
	
	public void Enable(bool enabled)
	{
		// Scrolling needs the panel enabled, WillShow called and the app in one of the three menu
		// scenes.
		canScroll = enabled && willShow && (AppController.Default.CurrentScene == AppController.AppScene.MainMenu
			|| AppController.Default.CurrentScene == AppController.AppScene.MainMenuWithScores
			|| AppController.Default.CurrentScene == AppController.AppScene.ClassicEndMenu);
		
		if(!enabled)
		{
			Clear();
			scrollCamera.gameObject.SetActive(false);
		}
		else
		{
			// An unset or out-of-range style defaults to Facebook when logged in and to local
			// otherwise.
			if(style < 1 || style > 3)
				style = aFacebookController.main.IsLoggedIn ? 1 : 3;
			
			Reset();
			scrollCamera.gameObject.SetActive(true);
			
			scrollBounds = scrollArea.bounds;
			ResetCamera();
		}
	}
	
	public void Refresh()
	{
		if(canScroll)
			Reset();
	}
	
	private void Reset()
	{
		for(int i=0; i<leaderboardButtons.Length; i++)
		{
			// Button i is lit for style i + 1, so button 0 maps to Facebook.
			if(i == style - 1)
			{
				leaderboardButtons[i].SetState(1);
			}
			else
			{
				leaderboardButtons[i].SetState(0);
			}
		}
		
		Clear();
		
		if(style == 1)
		{
			gcLoginButton.gameObject.SetActive(false);
			
			if(aFacebookController.main.IsLoggedIn)
			{
				fbLoginButton.gameObject.SetActive(false);
				aFriendsController.aPlayerInfo[] players = aFriendsController.main.GetLeaderboard();
				for(int i=0; i<players.Length; i++)
				{
					ScoreEntryScript entry = AddEntry();
					// Integer division groups the raw level, so 40 gives 2.
					entry.Init(i+1, players[i].name, players[i].score, players[i].level / 18);
				}
			}
			else
			{
				fbLoginButton.gameObject.SetActive(true);
			}
		}
		else if(style == 2)
		{
			fbLoginButton.gameObject.SetActive(false);
			
			if(GameCenterController.IsLoggedIn)
			{
				gcLoginButton.gameObject.SetActive(false);
				
				// Entries are separated by '*' and each holds "name;value". The value packs score
				// * 10 + level, so 12345 gives score 1234 and level 5. Skipped entries still use
				// up a rank number, because the rank is i + 1.
				string[] scores = AppController.Default.gcScores.Split('*');
				for(int i=0; i<scores.Length; i++)
				{
					if(scores[i].Length > 2)
					{
						string[] info = scores[i].Split(';');
						if(info.Length == 2)
						{
							ScoreEntryScript entry = AddEntry();
							int scoreAndLevel = calvovo.Parse.Int(info[1], 0);
							entry.Init(i+1, info[0], scoreAndLevel / 10, scoreAndLevel % 10);
						}
					}
				}
			}
			else
			{
				gcLoginButton.gameObject.SetActive(true);
			}
		}
		else
		{
			fbLoginButton.gameObject.SetActive(false);
			gcLoginButton.gameObject.SetActive(false);
			
			// The default uses the same format, so "10000" gives score 1000 and level 0.
			string localScores = PlayerPrefs.GetString(AppController.keyLocalScores, "Our heroes;10000*----------------;9000*Threes!;8000*Zengrams;7000*Hoplite;6000*100 Rogues;5000*Blockwick;4000*Trainyard;3000*Drop7;2000*Aqueduct;1000");
			
			if(localScores.Length < 0)
				return;
			
			string[] scores = localScores.Split('*');
			for(int i=0; i<scores.Length; i++)
			{
				if(scores[i].Length > 2)
				{
					string[] info = scores[i].Split(';');
					if(info.Length == 2)
					{
						ScoreEntryScript entry = AddEntry();
						int scoreAndLevel = calvovo.Parse.Int(info[1], 0);
						entry.Init(i+1, info[0], scoreAndLevel / 10, scoreAndLevel % 10);
					}
				}
			}
		}
	}
}
