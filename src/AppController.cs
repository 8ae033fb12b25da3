/*
 * Acts as the app's central controller: it reads saved settings and account state at startup,
 * routes button presses and the Escape key to handlers, and moves the app between scenes that each
 * own one entry of menus. Scene changes go through SwitchScene. It hides the current menu, records
 * the new AppScene and, through SetMenu, asks objectCtrl.CallBack to run ShowMenu after a delay,
 * so most flows pair a SwitchScene delay with later CallBack steps timed to match. Player data
 * (scores, games, missions, boosts) lives in AccSession.CurrentStatus and is read and written
 * through the properties and methods here. Tutorials, overlays, the leaderboard and mission panels
 * hook in through named callbacks.
 */
using UnityEngine;
using calvovo;
using calvovo.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// A mission owner implements this to answer whether a mission type counts as done and to receive
/// progress reports; AppController implements both members further down.
/// </summary>
public interface MissionsDelegate	{
	bool MissionCompleted(MissionType missionType);
	void DidCompleteMission(MissionType missionType,int info);
}

public class AppController : aBranch , aButtonDelegate,MissionsDelegate {
	
	/// <summary>
	/// Points at the instance being constructed, so other scripts can reach the controller without
	/// a reference.
	/// </summary>
	public static AppController Default;
	
	public ObjectController objectCtrl;
	
	public aFacebookController facebookCtrl;
	public BackgroundScript backgroundScript;
	public aMenu[] menus;
	
	public MenuBubbles menuBubbles;
	
	public TableScript tableCtrl;
	
	public MissionScroll missionMenu;
	
	public BoostController boostCtrl;
		
	public ScoresPanelScript mainScrollList;
	
	public ScoresPanelScript endScrollList;
	
	public TextMesh musicLabel;
	public TextMesh soundLabel;
	
	public AudioClip[] menuSounds;
	
	public aButton2[] infoButtons;

	public aScrollBar soundScrollBar;
	public aScrollBar musicScrollBar;
	
	public ClassicEndScript endScript;
	
	/// <summary>
	/// Records which alert is open so that DidCloseAlert can interpret the button index it
	/// receives: 0 means none, 1 the store error and 2 the rating prompt.
	/// </summary>
	int alertType = 0;
	public int evo;
	
	public int currentDevice = 2;
	
	private bool firstGame;
	
	public AppController()	{
		Default = this;
	}
	
	/// <summary>
	/// The order matters because sceneMenu is indexed by these values; Count marks the number of
	/// scenes and has no menu.
	/// </summary>
	public enum AppScene : int	{ None = 0, LoginMenu										,
															MainMenu										,
															MainMenuWithScores								,
															OptionsMenu										,
															AudioMenu											,
															BoostMenu											,
															MissionsScrollMenu								,
															ClassicScene									,
															ClassicEndMenu									,
															VersusScene										,
															Count
	};
	private	AppScene		currentPhase = AppScene.None;
    public AppScene CurrentScene
    {
        get { return currentPhase; }
    }

    /// <summary>
    /// Presses do nothing; every button action happens on release.
    /// </summary>
    void aButtonDelegate.DidPressButton(int index)	{
	}
	
	/// <summary>
	/// Dispatches by the button's index number; 2 and 11 both lead to the same Facebook toggle, and
	/// any index without a case is ignored.
	/// </summary>
	void aButtonDelegate.DidReleaseButton(int index)	{
		switch(index)	{
			case 1:	{	TapLoginOffline();				}	break;
			case 2:	{	TapOptionsFacebook();			}	break;
			case 3:	{	TapMainPlay();					}	break;
			case 4:	{	TapMainOptions();				}	break;
			case 5:	{	TapOptionsBack();				}	break;
			case 6:	{	TapOptionsLanguage();			}	break;
			case 7:	{	TapOptionsGameCenter();			}	break;
			case 8:	{	TapOptionsTutorial();			}	break;

			case 10:	{	TapOptionsAudio();				}	break;
			case 11:	{	TapOptionsFacebook();			}	break;
			
			case 12:	{	TapAudioBack();					}	break;
			case 13:	{	TapAudioMusic();				}	break;
			case 14:	{	TapAudioSound();				}	break;
			
			case 15:	{	TapEndMain();					}	break;
			case 16:	{	TapEndPlay();					}	break;
			
			case 17:	{	TapBoostBack();					}	break;
			case 18:	{	TapBoostPlay();					}	break;
			case 19:	{	TapBoostMissions();				}	break;

			case 20:	{	TapLeaderboardsFacebook();		}	break;
			case 21:	{	TapLeaderboardsGameCenter();	}	break;
			case 26:{	TapMissionsMenu();				}break;
			case 27:{  TapMissionBack();				}break;
			case 28:{	TapMissionContinue();			}	break;
		}
	}

	/// <summary>
	/// These are PlayerPrefs keys. keyLanguage stores a language index that is only accepted in the
	/// range 0–3, and keyLocalScores stores the local score table string that AddToLocalScores
	/// builds.
	/// </summary>
	static readonly string keyAccSaves = "ssa";
	static readonly string keyLastAcc = "ccd";
	static readonly string keyAcc = "ont";
	static readonly string keyLanguage = "Language";
	public static readonly string keyLocalScores = "LocalScores";

	/// <summary>
	/// Maps each AppScene to its index in menus, so None maps to -1 (no menu) and every other scene
	/// to its value minus one; Count has no entry.
	/// </summary>
	private	int[]	sceneMenu = new int[] {     -1	,   0   ,   1   ,   2	,	3		,	4		,	5		,	6		,	7		,	8		,	9       };

	/// <summary>
	/// A first-in, first-out queue that GetNotification drains from the front.
	/// </summary>
	private List<int>	currentNotifications = new List<int>();
	
	/// <summary>
	/// Holds -1 together with a null currentMenu when no menu is on screen; RemoveMenu and SetMenu
	/// keep the two in step.
	/// </summary>
	private	int			currentMenuIndex = -1;
	private	aMenu		currentMenu = null;
	
	
	/// <summary>
	/// Escape only acts when the current scene's menu accepts input. In the boost menu and the game
	/// scene, a blocked menu usually means the mission panel is over it, so the panel is closed
	/// instead when it accepts input.
	/// </summary>
	void Update()	{
		if(Input.GetKeyDown(KeyCode.Escape))	{
			switch(currentPhase)	{
				case AppScene.AudioMenu:	{
					if(menus[sceneMenu[(int)currentPhase]].AllowsInput)	{
						TapAudioBack();
					}
				}	break;
				case AppScene.OptionsMenu:	{
					if(menus[sceneMenu[(int)currentPhase]].AllowsInput)	{
						TapOptionsBack();
					}
				}	break;
				case AppScene.BoostMenu:	{
					if(menus[sceneMenu[(int)currentPhase]].AllowsInput)	{
						TapBoostBack();
					}	else if(menus[sceneMenu[(int)AppScene.MissionsScrollMenu]].AllowsInput)	{
						TapMissionBack();
					}
				}	break;
				case AppScene.MissionsScrollMenu:	{
					if(menus[sceneMenu[(int)currentPhase]].AllowsInput)	{
						TapMissionBack();
					}
				}	break;
				case AppScene.ClassicScene:	{
					if(menus[sceneMenu[(int)currentPhase]].AllowsInput)	{
						TableScript.Default.TapPause();
					}	else if(menus[sceneMenu[(int)AppScene.MissionsScrollMenu]].AllowsInput)	{
						TapMissionBack();
					}
				}	break;
			}						
		}		
	}
	
	/// <summary>
	/// A screen taller than 1.66 times its width gets a larger orthographic size of 8.875;
	/// otherwise the code keeps 8. The info buttons are then shifted toward the left edge and up by
	/// the extra height. Example: at 1080x1920 the ratio is about 1.78, orthoSize is 8.875 and
	/// screenX = 8.875*1080/1920 ≈ 4.99, so each button moves by about (0.01, 0.875).
	/// </summary>
	void ScreenSizeAdjustments()	{
		float ratio = Screen.height / (float)Screen.width;
		float orthoSize;
		if( ratio > 1.66f )  {
			Camera.main.orthographicSize = 8f + 0.875f;
			orthoSize = 8f + 0.875f;
		}
		else if(Screen.height == 960 || Screen.height == 480)	{
			orthoSize = 8f + 0f;
		}
		else	{
			orthoSize = 8f + 0f;
		}

		float screenX = orthoSize * Screen.width/Screen.height;
		for( int i = 0; i < infoButtons.Length; ++i )	{
			infoButtons[i].transform.localPosition += new Vector3(-screenX + 5+0,orthoSize - 8 - 0,0);
		}
	}
	
	/// <summary>
	/// Startup order: sign in with the last Facebook save or as a local user, then load tutorial
	/// and language state. It then picks the first screen: the language picker, the intro tutorial,
	/// the boost tutorial or the daily bonus. Begin runs last to restore audio settings.
	/// </summary>
	void Awake()	{
		currentDevice = 1;
		Tool.Log("AppController.Awake()");
		ScreenSizeAdjustments();
		
		Application.targetFrameRate = 60;
		
		if(aFacebookController.main.LoginWithLastSave())		{
			AccSession.SetUser(aFacebookController.Id,aFacebookController.Name);
			aFriendsController.main.SetLocalUser();
		}	else	{
			AccSession.SetLocalUser();
			aFriendsController.main.SetLocalUser();
		}
		aFacebookController.main.Init();
		
		
		TutorialController.LoadTutorialInfo();
		// A missing key returns -1, which falls into the language picker branch below.
		int languageInt = PlayerPrefs.GetInt(keyLanguage,-1);
		if(languageInt >= 0 && languageInt < 4)	{
			LanguageScript.Language = (LanguageScript.Languages)languageInt;
		}
		if(languageInt < 0 || languageInt >= 4)	{
			OverlayScript.Default.Show(OverlayStyle.LanguageMessage);
		}	else if(!TutorialController.TutorialComplete)	{
			currentPhase = AppScene.None;
			DidEnterGameMode();
			StartTutorial();
			OverlayScript.Default.Show(OverlayStyle.TutorialIntro);
			OverlayScript.Default.SetTapCallback(0,TableScript.Default.gameObject,"DidCloseTutorialMessage");
			OverlayScript.Default.SetTapCallback(1,Default.gameObject,"DidSkipTutorial");
		}	else if(!TutorialController.BoostTutorialComplete)	{
			currentPhase = AppScene.None;
			objectCtrl.CallBack(gameObject,"ShowBoostTutorial",0.1f);
		}	else	{
			OverlayScript.Default.ShowDailyBonus(ConsecutiveDays,false);
		}

		TutorialController.LoadTutorialInfo();
        Begin();
    }
	
	/// <summary>
	/// Persists the choice, then refreshes the Facebook and tutorial state. From the options menu
	/// it only closes the overlay. Otherwise it shows the daily bonus, whose tap leads to
	/// TapBonusContinue, when the tutorial is done, or starts the tutorial when it is not.
	/// </summary>
	public void DidSelectLanguage(LanguageScript.Languages language)	{
		LanguageScript.Language = language;
		PlayerPrefs.SetInt(keyLanguage,(int)language);
		aFacebookController.main.CheckState();
		TutorialController.CheckTutorialState();
		if(currentPhase == AppScene.OptionsMenu)	{
			OverlayScript.Default.Hide();
		}	else if(TutorialController.TutorialComplete)	{
			OverlayScript.Default.ShowDailyBonus(ConsecutiveDays,true);
			OverlayScript.Default.SetTapCallback(0,gameObject,"TapBonusContinue");	
		}	else	{
			currentPhase = AppScene.None;
			DidEnterGameMode();
			StartTutorial();
		}
	}

	/// <summary>
	/// Set by HideBoostTutorial when the daily bonus interrupts the boost tutorial, so that
	/// TapBonusContinue returns to the boost menu instead of the main menu.
	/// </summary>
	private	bool	dailyFromTutorial = false;
	public void TapBonusContinue()	{
		Tool.Log("AppController.TapBonusContinue()");
		if(dailyFromTutorial)	{
			dailyFromTutorial = false;
			OverlayScript.Default.Hide();
			ShowBoostMenu(1f);
		}	else	{
			OverlayScript.Default.Hide();
			ObjectController.Default.CallBack(gameObject,"DelayedShowLogin",1f);
		}
	}
	
	/// <summary>
	/// Clears the menu state and sets the phase to None first. RemoveMenu then has nothing to hide,
	/// and SwitchScene sees a scene change when ShowMainMenu asks for MainMenuWithScores.
	/// </summary>
	void DelayedShowLogin()	{
		EffectController.Default.CreateEffect(EffectController.EffectTypes.Explosion,Vector3.left * 14f);
		Tool.Log("AppController.DelayedShowLogin()");
		currentMenuIndex = -1;
		currentMenu = null;
		currentPhase = AppScene.None;
		ShowMainMenu(0f);	
	}
	
	bool	firstRun = false;
	bool	musicIsOn = true;
	bool	soundIsOn = true;
	/// <summary>
	/// Restores the audio settings from PlayerPrefs. Music defaults to on at volume 0.2 and sound
	/// to on at 0.5. Label text indexes 9/10 and 11/12 pick the on/off wording. Game Center sign-in
	/// is retried only if DidAuthenticate saved a flag earlier.
	/// </summary>
	public void Begin()	{
		Tool.Log("AppController.Begin()");
		backgroundScript.gameObject.SetActive(true);
		
		firstRun = PlayerPrefs.GetInt("fir",0) == 0;
		
		musicIsOn = PlayerPrefs.GetInt("mus",1) == 1;
		musicLabel.text = LanguageScript.GetText(LanguageScript.StringType.ButtonLabels,musicIsOn ? 9 : 10);
		
		
		float newVol = PlayerPrefs.GetFloat("mv",0.2f);
		MusicController.Default.Volume = newVol;
		musicScrollBar.SetPos(newVol);
		if(musicIsOn)	{
			MusicController.Default.Play();
		}

		soundIsOn = PlayerPrefs.GetInt("sou",1) == 1;
		soundLabel.text = LanguageScript.GetText(LanguageScript.StringType.ButtonLabels,soundIsOn ? 11 : 12);
		SoundController.Default.IsOn = soundIsOn;
		
		newVol = PlayerPrefs.GetFloat("sv",0.5f);
		SoundController.Default.Volume = newVol;
		soundScrollBar.SetPos(newVol);
		
		if(PlayerPrefs.GetInt(keyAuthenticated,0) != 0)	{
			GameCenterController.Default.Authenticate();
		}
	}
	
	public void DidShowLoginMenu()	{
		Tool.Log("AppController.DidShowLoginMenu()");
		if(facebookCtrl.IsLoggedIn || facebookCtrl.HasLocalLog)
			ShowMainMenu(1.4f);
	}
	
	static readonly string keyAuthenticated = "ted";
	public void DidAuthenticate(string userId,string userName)	{
		Tool.Log("AppController.DidAuthenticate\nuserID: " + userId + " userName: " + userName);
		GameCenterController.LoadScores(20);
		PlayerPrefs.SetInt(keyAuthenticated,1);
	}
	
	public TextMesh[]			facebookLoginText;
	public TextMesh[]			gameCenterLoginText;
	
	/// <summary>
	/// Does nothing when no menu is shown; otherwise it hides the menu, plays menuSounds[0] and
	/// clears the tracking pair.
	/// </summary>
	private void RemoveMenu()	{
		if(currentMenuIndex == -1 || currentMenu == null)		return;
		
		currentMenu.Hide();
		SoundController.Default.PlayClip(menuSounds[0]);
		currentMenuIndex = -1;
		currentMenu = null;
	}
	
	/// <summary>
	/// An index of -1 leaves the scene without a menu. Any other index is passed, with the delay,
	/// to objectCtrl.CallBack naming ShowMenu.
	/// </summary>
	private void SetMenu(int menuIndex,float delay)	{
		currentMenuIndex = menuIndex;
		if(menuIndex == -1)	{
			currentMenu	= null;
		}	else	{
			currentMenu = menus[menuIndex];
			objectCtrl.CallBack(gameObject, "ShowMenu",delay);
		}
	}
	
	/// <summary>
	/// In the boost menu, Show receives boostCtrl and the name DidShowMenu as a callback target;
	/// every show plays menuSounds[1].
	/// </summary>
	private void ShowMenu()	{
		if(currentPhase == AppScene.BoostMenu)	{
			currentMenu.Show(0f,boostCtrl.gameObject,"DidShowMenu");
		}	else	{
			currentMenu.Show();
		}
		SoundController.Default.PlayClip(menuSounds[1]);
	}
	
	/// <summary>
	/// Ignores requests for the current scene and for None. Flows that need to leave every menu
	/// therefore call RemoveMenu and set currentPhase to None themselves, as EndGame and
	/// ShowEndMessage do.
	/// </summary>
	private	void SwitchScene(AppScene appScene,float delay)		{
		if(appScene != currentPhase &&	appScene != AppScene.None)	{
			RemoveMenu();
			currentPhase = appScene;
			SetMenu(sceneMenu[(int)appScene],delay);
		}
	}
	
	/// <summary>
	/// Collects up to six selected boosts from indexes 0–9 and stores each as index+1, so 0 marks
	/// an empty slot. Example: with bits 1 and 4 set, selBoosts is {2,5,0,0,0,0}. It then blocks
	/// game input and starts a classic table with that list.
	/// </summary>
	private void TableReset()	{
		int[] selBoosts = new int[6];
		for(int j=0,i=0;i<10 && j < 6;++i)	{
			if(IsBoostSelected(i))	{
				selBoosts[j] = i+1;
				j++;
			}
		}
		menus[sceneMenu[(int)AppScene.ClassicScene]].AllowInput(false);
		tableCtrl.Show(BlastBall.GameMode.Classic,selBoosts);
	}


	/// <summary>
	/// Returns the oldest queued notification and removes it, or -1 when the queue is empty.
	/// </summary>
	public int GetNotification() {
        if (currentNotifications.Count > 0) {
            int result = currentNotifications[0];
            currentNotifications.RemoveAt(0);
            return result;
        }
        else {
            return -1;
        }
    }

	/// <summary>
	/// Despite its name, this only calls boostCtrl.Show(); the boost flows schedule it just after
	/// the menu switch.
	/// </summary>
	private	void HideBoosts()	{
		boostCtrl.Show();
	}
	
	/// <summary>
	/// The score list is enabled through ShowScores 1.2 seconds after the menu's own delay, once
	/// scores have been requested from both friends and Game Center.
	/// </summary>
	private void ShowMainMenu(float delay)	{
		SwitchScene(AppScene.MainMenuWithScores,delay);
		aFriendsController.main.RefreshScores();
		GameCenterController.LoadScores(20);
		mainScrollList.WillShow();
        ObjectController.Default.CallBack(gameObject, "ShowScores", delay + 1.2f);
	}
	private void ShowBoostMenu(float delay)	{
		SwitchScene(AppScene.BoostMenu,delay);
		DidEnterBoostMenu();
		boostCtrl.ClearDescription();
		objectCtrl.CallBack(gameObject,"HideBoosts",delay + 0.05f);
	}
	
	public void ShowScores()	{
		mainScrollList.Enable(true);
	}
	
	/// <summary>
	/// With firstGame set, this shows a quit confirmation whose tap targets 0 and 1 map to
	/// PauseQuit and PauseBack. Otherwise it slides the table 14 units left and opens the mission
	/// panel in mode 1. Panel input is allowed after 1 second, matching the 1-second slide.
	/// </summary>
	public void Pause(bool pause,bool firstGame)	{
		if(firstGame)	{
			OverlayScript.Default.Show(OverlayStyle.QuitGame);
			OverlayScript.Default.SetTapCallback(0,gameObject,"PauseQuit");
			OverlayScript.Default.SetTapCallback(1,gameObject,"PauseBack");
			menus[sceneMenu[(int)AppScene.ClassicScene]].BlockInput(false);
		}	else	{
			iTween.MoveTo(tableCtrl.gameObject,Vector3.left * 14f,1f);
			missionMenu.Show(1);

			ObjectController.Default.CallBack(menus[sceneMenu[(int)AppScene.MissionsScrollMenu]].gameObject,"AllowInput",1f);
			menus[sceneMenu[(int)AppScene.ClassicScene]].BlockInput(false);
		}
	}

	public void PauseQuit()	{
		OverlayScript.Default.Hide();
		TableScript.Default.TapQuitGame();
		menus[sceneMenu[(int)AppScene.ClassicScene]].AllowInput(false);
	}

	public	void PauseBack()	{
		OverlayScript.Default.Hide();
		TableScript.Default.TapResume();
		menus[sceneMenu[(int)AppScene.ClassicScene]].AllowInput(false);
	}
	
	/// <summary>
	/// Sets the phase to None directly because SwitchScene refuses None. It then slides the table
	/// out and opens the mission panel in mode 2, which TapMissionContinue later closes through
	/// HideEndMessage.
	/// </summary>
	public void ShowEndMessage(BlastBall.EndType endType)	{
		RemoveMenu();
		currentPhase = AppScene.None;
		iTween.MoveTo(tableCtrl.gameObject,Vector3.left * 14f,1f);
		missionMenu.Show(2);

		ObjectController.Default.CallBack(menus[sceneMenu[(int)AppScene.MissionsScrollMenu]].gameObject,"AllowInput",1f);
	}
	
	/// <summary>
	/// Clears the table and moves to the end menu after 1 second. ShowEndInfo is scheduled on the
	/// table at 1.1 seconds, so it runs just after the menu appears.
	/// </summary>
	public void HideEndMessage()	{
		missionMenu.Hide();
		tableCtrl.Clear();
		SwitchScene(AppScene.ClassicEndMenu,1f);
        aFriendsController.main.RefreshScores();
		GameCenterController.LoadScores(20);
		DidLeaveGameMode();
		ObjectController.Default.CallBack(tableCtrl.gameObject,"ShowEndInfo",1.1f);
	}
	
	/// <summary>
	/// Missions are reset for every end type. Quit and DontAdvance return straight to the main menu
	/// and show the rating prompt when exactly four games have been counted. Any other end type
	/// keeps firstGame and schedules ShowEndMessage with the end type after 0.5 seconds.
	/// </summary>
	public void EndGame(BlastBall.EndType endType,bool firstGame)	{
		RemoveMenu();
		currentPhase = AppScene.None;
		AccSession.CurrentStatus.ResetMissions();
		if(endType == BlastBall.EndType.Quit || endType == BlastBall.EndType.DontAdvance)	{
			tableCtrl.Clear();
			ShowMainMenu(1f);
			DidLeaveGameMode();
			if(AccSession.CurrentStatus.games == 4)	{
				ShowRateUsAlert();
			}
		}	else	{
			this.firstGame = firstGame;
			ObjectController.Default.CallBack(gameObject,"ShowEndMessage",endType,0.5f);	
		}
	}
	
	/// <summary>
	/// True only once the end menu has actually been set, not merely when the phase has been
	/// switched.
	/// </summary>
	public bool IsAtGameOver	{
		get	{
			return currentPhase == AppScene.ClassicEndMenu && currentMenuIndex != -1;
		}
	}
	
	
	
#region ----------------- Login Menu -----------------
	public void GoToLogin()	{
		if(currentPhase != AppScene.LoginMenu)
			SwitchScene(AppScene.LoginMenu, 1.2f);
	}
	
	public void TapLoginOffline()	{
		ShowMainMenu(1.4f);
	}
	
	public void TapLoginFacebook()	{
		facebookCtrl.Login();
	}
#endregion

#region ----------------- Shares -----------------
	public void DidQuitClassic()	{
		SwitchScene(AppScene.LoginMenu,0.9f);
	} 
	
#endregion
	
#region ----------------- Tutorials -----------------
	public	void StartTutorial()	{
		tableCtrl.Show(BlastBall.GameMode.ClassicTutorial1,null);
	}
	
	/// <summary>
	/// Marks the boost tutorial as seen before showing it; the overlay's tap leads to
	/// HideBoostTutorial.
	/// </summary>
	public	void ShowBoostTutorial()	{
		TutorialController.SetTutorial(TutorialTypes.BoostTutorial,true);
		OverlayScript.Default.Show(OverlayStyle.BoostTutorial,-5.4f);
		OverlayScript.Default.SetTapCallback(0,gameObject,"HideBoostTutorial");
	}
	
	/// <summary>
	/// When ConsecutiveDays differs from DailyBonusMenuScript.DailyStatus, it shows the daily bonus
	/// first and returns. It sets dailyFromTutorial so that the bonus's continue tap reaches the
	/// boost menu through TapBonusContinue.
	/// </summary>
	public	void HideBoostTutorial()	{
        //Daily bonus
        if (ConsecutiveDays != DailyBonusMenuScript.DailyStatus) {
            dailyFromTutorial = true;
            OverlayScript.Default.ShowDailyBonus(ConsecutiveDays, true);
            return;
        }

        TutorialController.SetTutorial(TutorialTypes.BoostTutorial,true);
		OverlayScript.Default.Hide();
		boostCtrl.Reset();
		SwitchScene(AppScene.BoostMenu,0.9f);
		boostCtrl.ClearDescription();
		DidEnterBoostMenu();
		objectCtrl.CallBack(gameObject,"HideBoosts",0.95f);
	}
	
	/// <summary>
	/// Sets the bomb and screw tutorial flags back to false.
	/// </summary>
	public	void OptionsHelpTap()	{
		TutorialController.SetTutorial(TutorialTypes.BombTutorial,false);
		TutorialController.SetTutorial(TutorialTypes.ScrewTutorial,false);	
	}
	
	/// <summary>
	/// Runs in two steps: it clears the table and overlay now, then switches to the boost menu in
	/// ShowGoBoostTutorial2 after 1 second.
	/// </summary>
	public	void ShowGoBoostTutorial()	{
		tableCtrl.Clear();
		OverlayScript.Default.Hide();
		objectCtrl.CallBack(gameObject,"HideBoosts",0.7f);
		ObjectController.Default.CallBack(gameObject, "ShowGoBoostTutorial2",1f);
	}
	
	public	void ShowGoBoostTutorial2()	{
		SwitchScene(AppScene.BoostMenu, 0f);
		DidEnterBoostMenu();
		objectCtrl.CallBack(gameObject,"HideBoosts2",0.05f);
	}
	
	public	void StartSquareTutorial()	{
		SwitchScene(AppScene.ClassicScene,0f);
		DidEnterGameMode();
	}
	
	public	void EndGoTutorial()	{
		tableCtrl.Clear();
		OverlayScript.Default.Hide();
		SwitchScene(AppScene.MainMenu,0f);
		TutorialController.SetTutorial(TutorialTypes.GameTutorial,true);
	}
#endregion
	
#region ----------------- Account Data -----------------
    /// <summary>
    /// Always saves to the device; the backend save is added only when requested, as FinishGame and
    /// TapBoostPlay do.
    /// </summary>
    public void SaveAccountData(bool saveToBackend) {
        Tool.Log("AppController.SaveAccountData()");

        AccSession.SaveLocally();

        if (saveToBackend) {
            AccSession.SaveToBackend();
        }
    }

    public DateTime LastGameDate {
        get { return AccSession.CurrentStatus.lastGame; }
    }
    
    public int ConsecutiveDays {
        get { return AccSession.CurrentStatus.days; }
    }
    
    public int Games {
        get { return AccSession.CurrentStatus.games; }
    }
    
    /// <summary>
    /// The setter only raises the stored best score. The leaderboard value is score*10 + Levels/18
    /// with integer division: a best of 5000 at Levels 40 gives 50002, which is submitted only if
    /// it beats GameCenterController.Score. The local table gets the value passed in, not the
    /// stored best.
    /// </summary>
    public int HighScore {
        get {
            return AccSession.CurrentStatus.score;
        }
        set {
            if (value > AccSession.CurrentStatus.score) {
                AccSession.CurrentStatus.score = value;
            }
            if (AccSession.CurrentStatus.score * 10 + Levels / 18 > GameCenterController.Score) {
                GameCenterController.SaveScore(AccSession.CurrentStatus.score * 10 + Levels / 18);
            }
            AddToLocalScores(value * 10 + Levels / 18);
        }
    }
    
    public int Levels {
        get { return AccSession.CurrentStatus.Levels; }
    }
    
    public int LevelGroup {
        get { return AccSession.CurrentStatus.levelGroup; }
    }
    
    public bool JustAdvanced {
        get { return AccSession.CurrentStatus.justAdvanced; }
    }

    public void SetMission(int mission, int status) {
        AccSession.CurrentStatus.SetMissionStatus(mission, status);
    }
    public int GetMission(int mission) {
        return AccSession.CurrentStatus.missionStatus[mission];
    }

    public bool CurrentMissionCompleted(int index) {
        // Missions come in groups of three per level block. Levels / perLevel * perLevel rounds
        // down to the start of the block, so Levels 7 with index 1 reads Missions.info[7].
        return GetMission(index) == Missions.info[Levels / Missions.perLevel * Missions.perLevel + index].goal;
    }
    /// <summary>
    /// Packs the three current missions into bits 1, 2 and 4, and JustAdvanced sets all three.
    /// Example: missions 0 and 2 complete gives 1+4 = 5; just advanced gives 7.
    /// </summary>
    public int CurrentMissionByte() {
        return (JustAdvanced || CurrentMissionCompleted(0) ? 1 : 0) + (JustAdvanced || CurrentMissionCompleted(1) ? 2 : 0) + (JustAdvanced || CurrentMissionCompleted(2) ? 4 : 0);
    }

    /// <summary>
    /// Reads bit boost of the saved boost mask; TableReset queries indexes 0–9.
    /// </summary>
    public bool IsBoostSelected(int boost) {
        int boosts = AccSession.CurrentStatus.boosts;
        return (((boosts) & (1 << (boost))) != 0);
    }
    /// <summary>
    /// Masking with 31 keeps the shift within the 32 bits of the int; the updated mask is written
    /// back to CurrentStatus.
    /// </summary>
    public void SetBoostSelected(int boost, bool selected) {
        int boosts = AccSession.CurrentStatus.boosts;
        if (selected)   boosts |= (1 << (boost & 31));
        else boosts &= ~(1 << (boost & 31));
        AccSession.CurrentStatus.boosts = boosts;
    }


    public void AddCompletedMission(int mission)	{
		missionMenu.AddCompletedMission(mission);
	}
#endregion
	
#region 	----------------------- FIRST GAME & COIN PURCHASE -------------------
	/// <summary>
	/// Marks both the game tutorial and the first game as done, so TapMainPlay skips those branches
	/// afterwards.
	/// </summary>
	public	void DidEndTutorial()	{
		TutorialController.SetTutorial(TutorialTypes.GameTutorial, true);
        TutorialController.SetTutorial(TutorialTypes.FirstGame, true);
        tableCtrl.Clear();
		DidLeaveGameMode();
		ShowMainMenu(0f);
	}


	/// <summary>
	/// Records the score through the HighScore setter, which updates the best score, the
	/// leaderboard and the local table, then saves to the backend. Achievement progress is reported
	/// as a percentage: 7 games gives Played1 100, Played10 70, Played100 7 and Played1000 0.7.
	/// Score achievements compare the stored best with strict greater-than.
	/// </summary>
	public void FinishGame(int score) {
        HighScore = score;
        SaveAccountData(true);

        int games = AccSession.CurrentStatus.games;
        GameCenterController.Default.DidCompleteAchievement(GameCenterController.AchievementType.Played1, games >= 1 ? 100 : 0f, true);
        GameCenterController.Default.DidCompleteAchievement(GameCenterController.AchievementType.Played10, games >= 10 ? 100 : games * 10f, true);
        GameCenterController.Default.DidCompleteAchievement(GameCenterController.AchievementType.Played100, games >= 100 ? 100 : games, true);
        GameCenterController.Default.DidCompleteAchievement(GameCenterController.AchievementType.Played1000, games >= 1000 ? 100 : games / 10f, true);

        if (HighScore > 10000) GameCenterController.Default.DidCompleteAchievement(GameCenterController.AchievementType.Scored10k, 100, true);
        if (HighScore > 50000) GameCenterController.Default.DidCompleteAchievement(GameCenterController.AchievementType.Scored50k, 100, true);
        if (HighScore > 100000) GameCenterController.Default.DidCompleteAchievement(GameCenterController.AchievementType.Scored100k, 100, true);
        if (HighScore > 250000) GameCenterController.Default.DidCompleteAchievement(GameCenterController.AchievementType.Scored250k, 100, true);

        aFriendsController.main.SetUser(AccSession.UserId, AccSession.UserName, AccSession.CurrentStatus.score, AccSession.CurrentStatus.Levels, true);

        NotificationController.Refresh();
    }

    public bool IsAtBoostMenu()	{
		return currentPhase == AppScene.BoostMenu;
	}


	#endregion
	
#region ----------------- Main Menu -----------------
	/// <summary>
	/// The first unfinished step wins: the game tutorial, then a first game with no boost menu,
	/// then the boost tutorial. Only after all three is done does it go to the boost menu. In every
	/// branch the main score list is hidden and disabled.
	/// </summary>
	private	void TapMainPlay()	{
		TableScript.Default.Restart();
        if(!TutorialController.Done(TutorialTypes.GameTutorial))	{
			RemoveMenu();
			currentPhase = AppScene.None;
			DidEnterGameMode();
			ObjectController.Default.CallBack(gameObject,"StartTutorial",0.5f);
		}	else if(!TutorialController.Done(TutorialTypes.FirstGame))	{
			TutorialController.SetTutorial(TutorialTypes.FirstGame,true);
			SwitchScene(AppScene.ClassicScene,0f);
			DidEnterGameMode();
			objectCtrl.CallBack(gameObject,"TableReset",1f);			
		}	else if(!TutorialController.Done(TutorialTypes.BoostTutorial))	{
			RemoveMenu();
			currentPhase = AppScene.None;
			objectCtrl.CallBack(gameObject,"ShowBoostTutorial",0.5f);
		}	else	{
			boostCtrl.Reset();
			boostCtrl.ClearDescription();
			SwitchScene(AppScene.BoostMenu,1.2f);
			DidEnterBoostMenu();
			objectCtrl.CallBack(gameObject,"HideBoosts",1.25f);
		}
		
		mainScrollList.WillHide();
		mainScrollList.Enable(false);
	}

	private	void TapMainVersus()	{
	}
#endregion

#region ----------------- User Actions -----------------
	/// <summary>
	/// Marks the tutorial complete before leaving it, so the next Awake does not restart it.
	/// </summary>
	public void DidSkipTutorial()	{
		TutorialController.TutorialComplete = true;
		OverlayScript.Default.Hide();
		ShowMainMenu(1f);
	}
	
	/// <summary>
	/// Sets the session user from the Facebook id and name, then pushes the current best score and
	/// levels to the friends list.
	/// </summary>
	public void DidLogin()	{
		facebookCtrl.CheckState();
		AccSession.SetUser(aFacebookController.Id,aFacebookController.Name);
		aFacebookController.main.LoadFriends();
		aFriendsController.main.SetUser(AccSession.UserId,AccSession.UserName,AccSession.CurrentStatus.score,AccSession.CurrentStatus.Levels,true);
	}
	
	public void DidLogout()	{
		facebookCtrl.CheckState();
		AccSession.SetLocalUser();
		aFriendsController.main.SetLocalUser();
	}

	/// <summary>
	/// The table is a string of name;score entries joined by '*'. The new score is inserted before
	/// the first entry it beats, and entries of 2 characters or fewer, or without exactly one ';',
	/// are dropped. The loop stops once count reaches 20. Example: "A;900*B;500" with 700 becomes
	/// "A;900*Name;700*B;500".
	/// </summary>
	void AddToLocalScores(int score)	{
		string scores = PlayerPrefs.GetString(keyLocalScores, "Our heroes;10000*----------------;9000*Threes!;8000*Zengrams;7000*Hoplite;6000*100 Rogues;5000*Blockwick;4000*Trainyard;3000*Drop7;2000*Aqueduct;1000");
		string newScores = string.Empty;
		string[] theScores = scores.Split('*');
		int count = 0;
		bool added = false;
		for (int i = 0; i < theScores.Length && count < 20; i++)	{
			if(theScores[i].Length > 2)	{
				string[] theValue = theScores[i].Split(';');
				if(theValue.Length == 2)	{
					if(added)	{
						newScores += theScores[i] + "*";
						count++;
					} else	{
						int theScore = Parse.Int(theValue[1], 0);
						if(score > theScore)	{
							added = true;
							// The name is the Game Center user name when signed in there,
							// otherwise the session name when Facebook is logged in or has a local
							// log, otherwise a localized label.
							newScores += (GameCenterController.IsLoggedIn ? Social.localUser.userName : facebookCtrl.IsLoggedIn || facebookCtrl.HasLocalLog ? AccSession.UserName : LanguageScript.GetText(LanguageScript.StringType.MenuLabels,1)) + ";" + score + "*";
							count++;
						}
						if(count < 20) newScores += theScores[i] + "*";
						count++;
					}
				}
			}
		}
		// A score that beats no entry is appended at the end if there is still room.
		if(!added && count < 20)	{
			newScores += (GameCenterController.IsLoggedIn ? Social.localUser.userName : facebookCtrl.IsLoggedIn || facebookCtrl.HasLocalLog ? AccSession.UserName : LanguageScript.GetText(LanguageScript.StringType.MenuLabels,1)) + ";" + score;
		}
        PlayerPrefs.SetString(keyLocalScores, newScores.TrimEnd('*'));
	}
	
	[HideInInspector]
	public	string gcScores = string.Empty;
	/// <summary>
	/// The raw score text is kept in gcScores before both score lists are refreshed.
	/// </summary>
	public void DidLoadGameCenterScores(string scoresData)	{
		Tool.Log("AppController.DidLoadGameCenterScores(scoresData: " + scoresData + ")");
		gcScores = scoresData;
		mainScrollList.Refresh();
		endScrollList.Refresh();
	}
	
	public void DidShareScore(bool completed)	{
		Tool.Log("AppController.DidShareScore(completed: " + completed + ")");
		if(completed)	{

		}
	}
	
	
#endregion
	
#region 		----------------------- OPTION SCREEN	-------------------
	private	void TapMainOptions()	{
		
		SwitchScene(AppScene.OptionsMenu,1.2f);	
		TutorialController.CheckTutorialState();
		facebookCtrl.CheckState();
		mainScrollList.WillHide();
		mainScrollList.Enable(false);
	}
	
	/// <summary>
	/// The overlay wording depends on the current state, and its tap target 0 calls
	/// DidTapTutorialButton, which flips that state: a completed tutorial becomes incomplete and
	/// the reverse.
	/// </summary>
	private void TapOptionsTutorial()	{
		if(TutorialController.TutorialComplete)	{
			OverlayScript.Default.Show(OverlayStyle.TutorialReset);
		}	else	{
			OverlayScript.Default.Show(OverlayStyle.TutorialSkip);
		}
		OverlayScript.Default.SetTapCallback(0,gameObject,"DidTapTutorialButton");
	}
	
	public void TapOptionsFacebook()	{
		if(facebookCtrl.IsLoggedIn || facebookCtrl.HasLocalLog)	{
			facebookCtrl.Logout();
		}	else	{
			facebookCtrl.Login();
		}
	}
	
	private void DidTapTutorialButton()	{
		OverlayScript.Default.Hide();
		TutorialController.TutorialComplete = !TutorialController.TutorialComplete;
	}
	
	private void DidTapBoostTutorialButton()	{
		OverlayScript.Default.Hide();
		TutorialController.BoostTutorialComplete = !TutorialController.BoostTutorialComplete;	
	}
	
	private void TapOptionsAudio()	{
		SwitchScene(AppScene.AudioMenu,1.2f);	
	}
	
	/// <summary>
	/// While a sign-in is in progress, neither branch runs and the tap does nothing.
	/// </summary>
	private void TapOptionsGameCenter()	{
		if(!GameCenterController.IsLoggedIn && !GameCenterController.IsLoggingIn)	{
			GameCenterController.Default.Authenticate();
		}	else if(GameCenterController.IsLoggedIn)	{
			GameCenterController.Default.ShowAchievements();
		}
	}
	
	private void TapOptionsLanguage()	{
		OverlayScript.Default.Show(OverlayStyle.LanguageMessage);	
	}
	
	private void TapOptionsBack()	{
		ShowMainMenu(1.2f);	
	}
	
#endregion
	
#region 			----------------------- AUDIO SCREEN	-------------------
	private	void TapAudioMusic()	{
		musicIsOn = !musicIsOn;
		musicLabel.text = LanguageScript.GetText(LanguageScript.StringType.ButtonLabels,musicIsOn ? 9 : 10);
		PlayerPrefs.SetInt("mus",musicIsOn ? 1 : 0);
		if(musicIsOn)	{
			MusicController.Default.Play();
		} else	{
			MusicController.Default.Stop();
		}
		
	}
	
	private	void TapAudioSound()	{
		soundIsOn = !soundIsOn;
		soundLabel.text = LanguageScript.GetText(LanguageScript.StringType.ButtonLabels,soundIsOn ? 11 : 12);
		PlayerPrefs.SetInt("sou",soundIsOn ? 1 : 0);
		SoundController.Default.IsOn = soundIsOn;
		
	}
	
	/// <summary>
	/// Volumes are saved only when leaving the audio menu; DidScrollTo changes them live without
	/// saving.
	/// </summary>
	private	void TapAudioBack()	{
		PlayerPrefs.SetFloat("sv",SoundController.Default.Volume);
		PlayerPrefs.SetFloat("mv",MusicController.Default.Volume);
		SwitchScene(AppScene.OptionsMenu,1.2f);			
	}
	
	#endregion
	
#region ----------------- BOOST MENU -----------------
	/// <summary>
	/// The game count is incremented and saved when Play is tapped, before the tip overlay is
	/// dismissed. The overlay's tap target 0 leads to ShowTable.
	/// </summary>
	public	void TapBoostPlay()	{

        OverlayScript.Default.Show(OverlayStyle.TipMessage);
		OverlayScript.Default.SetTapCallback(0,gameObject,"ShowTable");
		AccSession.CurrentStatus.games++;
		SaveAccountData(true);
	}

	/// <summary>
	/// TableReset is scheduled at 1 second, the same delay as the scene switch, so the table starts
	/// as the game menu appears.
	/// </summary>
	private void ShowTable()	{
        OverlayScript.Default.Hide();
        SwitchScene(AppScene.ClassicScene,1f);
		DidEnterGameMode();
		objectCtrl.CallBack(gameObject,"TableReset",1f);
	}
	
	/// <summary>
	/// Slides the boost menu 14 units left, opens the mission panel in mode 0 and blocks boost
	/// input. Panel input is allowed after the 1-second slide, and TapMissionBack reverses these
	/// steps.
	/// </summary>
	public	void TapBoostMissions()	{
		iTween.MoveTo(menus[sceneMenu[(int)AppScene.BoostMenu]].gameObject,Vector3.left * 14f,1f);
		missionMenu.Show(0);

		ObjectController.Default.CallBack(menus[sceneMenu[(int)AppScene.MissionsScrollMenu]].gameObject,"AllowInput",1f);
		menus[sceneMenu[(int)AppScene.BoostMenu]].BlockInput();
	}

	/// <summary>
	/// A level can start if it is the first, if its own status is nonzero, or if the previous
	/// level's status is nonzero. Example: index 3 starts when levelStatus[2] is nonzero. The index
	/// must lie within levelStatus.
	/// </summary>
	public void DidTapMissionStart(int index)	{
		if(index == 0 || GoSession.main.levelStatus[index] != 0 || GoSession.main.levelStatus[index-1] != 0)	{
			StartGame(index);
		}
	}
	
	public void DidShowMissionsMenu()	{
		menus[sceneMenu[(int)AppScene.MissionsScrollMenu]].AllowInput();
	}


    public int currentLevel = -1;

	/// <summary>
	/// Slides the mission panel 16 units right, records the level and schedules DidHideMissions and
	/// ShowGoTable, both after 0.5 seconds.
	/// </summary>
	public	void StartGame(int atLevel)	{
		iTween.MoveTo(menus[sceneMenu[(int)AppScene.MissionsScrollMenu]].gameObject,Vector3.right * 16f,1f);
		BackgroundScript.SetPartStyle(false);
		ObjectController.Default.CallBack(gameObject,"DidHideMissions",0.5f);
		currentLevel = atLevel;
		ObjectController.Default.CallBack(gameObject,"ShowGoTable",0.5f);
	}
	
	/// <summary>
	/// The table is placed at z = -2 and reset immediately, unlike ShowTable's delayed reset.
	/// </summary>
	public void ShowGoTable()	{
		tableCtrl.transform.position = new Vector3(0,0,-2f);
		TableReset();
		SwitchScene(AppScene.ClassicScene,0f);
		DidEnterGameMode();
	}

    public bool hasNet = true;
	
	/// <summary>
	/// The return path depends on the scene. From the boost menu it slides that menu back and
	/// re-allows its input. From a game it slides the table back, resumes play and re-allows game
	/// input, each after the 1-second slide.
	/// </summary>
	public	void TapMissionBack()	{
		if(currentPhase == AppScene.BoostMenu)	{
			menus[sceneMenu[(int)AppScene.MissionsScrollMenu]].BlockInput();
			missionMenu.Hide();
			iTween.MoveTo(menus[sceneMenu[(int)AppScene.BoostMenu]].gameObject,Vector3.zero,1f);
			ObjectController.Default.CallBack(menus[sceneMenu[(int)AppScene.BoostMenu]].gameObject,"AllowInput",1f);
		}	else	{
			menus[sceneMenu[(int)AppScene.MissionsScrollMenu]].BlockInput();
			missionMenu.Hide();
			iTween.MoveTo(tableCtrl.gameObject,Vector3.zero,1f);
			TableScript.Default.TapResume();
			ObjectController.Default.CallBack(menus[sceneMenu[(int)AppScene.ClassicScene]].gameObject,"AllowInput",1f);
		}
	}



	
	public	void TapMissionsMenu()	{
		menus[sceneMenu[(int)AppScene.MissionsScrollMenu]].BlockInput();
		missionMenu.Hide();
		tableCtrl.TapQuitGame();
	}
	
	public void TapMissionContinue()	{
		
		menus[sceneMenu[(int)AppScene.MissionsScrollMenu]].BlockInput();
		HideEndMessage();
	}


    private void TapBoostBack() {
        ShowMainMenu(1.6f);
    }

	
	private void CloseMissions()	{
		OverlayScript.Default.Hide();
	}
	
#endregion
	
#region ----------------- END MENU -----------------
	
	/// <summary>
	/// The rating prompt appears when exactly four games have been counted. Play then goes to the
	/// boost tutorial if it is unseen, otherwise to a reset boost menu; either way the end score
	/// list is hidden.
	/// </summary>
	private	void TapEndPlay()	{
		if(AccSession.CurrentStatus.games == 4)	{
			ShowRateUsAlert();
		}
        if(!TutorialController.Done(TutorialTypes.BoostTutorial))	{
			RemoveMenu();
			currentPhase = AppScene.None;
			objectCtrl.CallBack(gameObject,"ShowBoostTutorial",0.5f);
		} else {
			boostCtrl.Reset();
			ShowBoostMenu(1.1f);
		}
		endScrollList.WillHide();
		endScrollList.Enable(false);
	}
	
	private	void TapEndMain()	{
		if(AccSession.CurrentStatus.games == 4)	{
			ShowRateUsAlert();
		}
		ShowMainMenu(1.1f);
		endScrollList.WillHide();
		endScrollList.Enable(false);
	}

	public	void ShowStoreAlert()	{
		alertType = 1;
		Tool.ShowAlert("iTunes Store Error","There was an error trying to connect to the iTunes Store.",string.Empty,"Cancel");
	}
	
	public	void ShowRateUsAlert()	{
		Tool.Log("AppController.ShowRateUsAlert()");
		alertType = 2;
		Tool.ShowAlert("BlastBall GO",LanguageScript.GetText(LanguageScript.StringType.SystemMessages,0),LanguageScript.GetText(LanguageScript.StringType.ButtonLabels,4),LanguageScript.GetText(LanguageScript.StringType.ButtonLabels,5));
	}

	/// <summary>
	/// The message is parsed as a button index with a default of 0. Only index 1 on the rating
	/// prompt opens the store page; the store error alert just clears alertType.
	/// </summary>
	public void DidCloseAlert(string message)	{
		Tool.Log("AppController.DidCloseAlert(message: " + message);
		if(alertType == 1)	{
			alertType = 0;
		}	else if(alertType == 2)	{
			int value = Parse.Int(message, 0);
			if(value == 1)	{
				Application.OpenURL("https://itunes.apple.com/us/app/blastball-max/id954246472");
			}
		}
	}
#endregion
	
#region ----------------- MODE ENTRIES ------------------
	private void DidEnterBoostMenu() {
		
	}
	
	/// <summary>
	/// The menu bubbles pulse only outside gameplay; DidLeaveGameMode turns the pulse back on.
	/// </summary>
	private	void DidEnterGameMode()	{
		menuBubbles.ShouldPulse = false;	
	}
			
	private void DidLeaveGameMode()	{
		menuBubbles.ShouldPulse = true;	
	}

	/// <summary>
	/// Scroll bar 1 drives music volume and scroll bar 2 drives sound; other indexes are ignored.
	/// </summary>
	public void DidScrollTo(int scrollIndex,float pos)	{
		if(scrollIndex == 1)	{
			MusicController.Default.Volume = pos;
		}	else if(scrollIndex == 2) {
			SoundController.Default.Volume = pos;
		}
	}
#endregion
	
#region ----------------- COIN MENU ----------------
	/// <summary>
	/// Only the end menu reacts after the overlay closes, by scheduling UpdateEndCoins after 1
	/// second.
	/// </summary>
	public void HideCoinMenu(bool didUnlockBoosts) {
       OverlayScript.Default.Hide();
		if(currentPhase == AppScene.BoostMenu)	{
		}	else if(currentPhase == AppScene.ClassicEndMenu)	{
			ObjectController.Default.CallBack(gameObject,"UpdateEndCoins",1f);
		}	else	{
		}
	}
#endregion
	
#region ----------------- LEADERBOARDS ----------------
	/// <summary>
	/// Starts a blink on the Facebook labels; the index 31 encodes label group 1 in its ones digit
	/// and a count of 3 in its tens.
	/// </summary>
	public void TapLeaderboardsFacebook()	{
		Debug.Log("tap login");
		facebookCtrl.Login();
		BlinkOff(31);
	}
	
	public void TapLeaderboardsGameCenter()	{
		Debug.Log("tap game center");
		GameCenterController.Default.Authenticate();
		BlinkOff(32);
	}
	
	/// <summary>
	/// Sets the group picked by the ones digit to white. While the tens digit is above 1, it
	/// schedules BlinkOff with that digit lowered by one. Tracing 31: off, on, 21 off, on, 11 off,
	/// on, then the chain stops with the labels white.
	/// </summary>
	private void BlinkOn(int index)	{
		int  value = index % 10;
		int multiply = (index-value) / 10;
		if(value == 1)	{
			foreach(TextMesh t in facebookLoginText)	{
				if(t != null)	{
					t.color = Color.white;
				}
			}
		} else if(value == 2)	{
			foreach(TextMesh t in gameCenterLoginText)	{
				if(t != null)	{
					t.color = Color.white;
				}
			}
		}
		if(multiply > 1)	{
			ObjectController.Default.CallBack(gameObject,"BlinkOff",value + 10 * (multiply-1),0.1f);
		}
	}
	
	/// <summary>
	/// Dims the chosen label group and, 0.1 seconds later, calls BlinkOn with the same index, which
	/// decides whether to continue.
	/// </summary>
	private void BlinkOff(int index)	{
		int  value = index % 10;
		if(value == 1)	{
			foreach(TextMesh t in facebookLoginText)	{
				if(t != null)	{
					t.color = new Color(0.56f,0.4196f,0.42745f);
				}
			}
		} else if(value == 2)	{
			foreach(TextMesh t in gameCenterLoginText)	{
				if(t != null)	{
					t.color = new Color(0.56f,0.4196f,0.42745f);
				}
			}
		}
		ObjectController.Default.CallBack(gameObject,"BlinkOn",index,0.1f);
	}
	#endregion

#region --------------- MISSIONS ---------------------
	

	
	/// <summary>
	/// Dividing by perLevel gives the type's level block. Blocks before LevelGroup count as done
	/// and later blocks as not done; only the current block checks the stored mission slot, which
	/// is the remainder.
	/// </summary>
	public bool MissionCompleted(MissionType missionType)	{
		int Level = (int)missionType/Missions.perLevel;
		if(Level < LevelGroup)	{
			return true;
		}	else if(Level > LevelGroup)	{
			return false;
		}
		return AccSession.CurrentStatus.MissionCompleted((int)missionType%Missions.perLevel);
	}
	
	public bool MissionCompleted(int mission)	{
		return AccSession.CurrentStatus.MissionCompleted(mission);
	}
	
	/// <summary>
	/// The mission slot is the remainder by perLevel. An info of -1 resets the slot to 0; 0 or 1
	/// adds one. An info of 11 adds one unless the status is already 1, and 12 adds two unless it
	/// is already 2. Example: status 0 with 12 becomes 2.
	/// </summary>
	public void DidCompleteMission(MissionType missionType,int info)	{
		int mission = (int)missionType%Missions.perLevel;
		if(info == -1)	{
			SetMission(mission,0);
		}	else if(info > 10)	{
			if(info == 11 && GetMission(mission) != 1)	{
				SetMission(mission,GetMission(mission)+1);
			}
			if(info == 12 && GetMission(mission) != 2)	{
				SetMission(mission,GetMission(mission)+2);
			}
		}	else if(info == 1)	{
			SetMission(mission,GetMission(mission)+1);
		}	else if(info == 0)	{
			SetMission(mission,GetMission(mission)+1);
		}
	}
#endregion

#region --------------- GAMEPLAY ---------------------
	public bool FirstGame {
		get { return tableCtrl.FirstGame; }
	}
#endregion
	
	
}
