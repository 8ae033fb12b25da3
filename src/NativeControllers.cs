using UnityEngine;
using UnityEngine.SocialPlatforms;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class GameCenterController : MonoBehaviour
{
	public enum AchievementType
	{
		Played1,							//1
		Played10,							//2
		Played100,							//3
		Played1000,							//4
		CreateUberBall,						//5
		CreatePowerSquare,					//6
		CreateSpecialPowerSquare,			//7
		CreateUberPowerSquare,				//8
		CreateVertOrHor8InARow,				//9
		CreateDiagonal8InARow,				//10
		CreateVertOrHor8InARowOnlySpecials,	//11
		Blast50Rows,						//12
		Blast500Rows,						//13
		Blast1kRows,						//14
		BuyAllTempBoostsOnce,				//15
		BuyEverythingOnce,					//16
		Scored10k,							//17
		Scored50k,							//18
		Scored100k,							//19
		Scored250k,							//20
		BlastRowRotatingSquare,				//21
		Blast50RowsRotatingSquare,			//22
		DefuseABomb,						//23
		DefuseBombWithOneMoreTurnOnTimer,	//24
		Blast50Bombs,						//25
		UnscrewScrewBall,					//26
		Unscrew50ScrewBalls,				//27
		Blast50Screws,						//28
		FinishedWithSuperFinishBoostEquiped,//29
		PlayedWithSuperStartBoostEquiped,	//30
		PlayedWith20CoinsBoostEquiped,		//31
		PlayedWithMultiplierMaximizerBoostEquiped,//32
		PlayedWithX6MultiplierBoostEquiped,	//33
		PlayedWithRewindBoostEquiped,		//34
		PlayedWith10ExtraBallsBurstEquiped,	//35
		PlayedWith1MultiplierCooldownBurstEquiped,//36
		
		Count
	}
	
    private string[] androidAchievements = new string[(int)AchievementType.Count];
	
	static readonly string leaderboardId = "YOUR_LEADERBOARD_ID"; //Global High Score Table
	static readonly string achievId = "bbm_";
	
	private void Start()
	{
			androidAchievements[0] = "YOUR_ACHIEVEMENT_ID_01";
			androidAchievements[1] = "YOUR_ACHIEVEMENT_ID_02";
			androidAchievements[2] = "YOUR_ACHIEVEMENT_ID_03";
			androidAchievements[3] = "YOUR_ACHIEVEMENT_ID_04";
			androidAchievements[4] = "YOUR_ACHIEVEMENT_ID_05";
			androidAchievements[5] = "YOUR_ACHIEVEMENT_ID_06";
			androidAchievements[6] = "YOUR_ACHIEVEMENT_ID_07";
			androidAchievements[7] = "YOUR_ACHIEVEMENT_ID_08";
			androidAchievements[8] = "YOUR_ACHIEVEMENT_ID_09";
			androidAchievements[9] = "YOUR_ACHIEVEMENT_ID_10";
			androidAchievements[10] = "YOUR_ACHIEVEMENT_ID_11";
			androidAchievements[11] = "YOUR_ACHIEVEMENT_ID_12";
			androidAchievements[12] = "YOUR_ACHIEVEMENT_ID_13";
			androidAchievements[13] = "YOUR_ACHIEVEMENT_ID_14";
			androidAchievements[14] = "YOUR_ACHIEVEMENT_ID_15";
			androidAchievements[15] = "YOUR_ACHIEVEMENT_ID_16";
			androidAchievements[16] = "YOUR_ACHIEVEMENT_ID_17";
			androidAchievements[17] = "YOUR_ACHIEVEMENT_ID_18";
			androidAchievements[18] = "YOUR_ACHIEVEMENT_ID_19";
			androidAchievements[19] = "YOUR_ACHIEVEMENT_ID_20";
			androidAchievements[20] = "YOUR_ACHIEVEMENT_ID_21";
			androidAchievements[21] = "YOUR_ACHIEVEMENT_ID_22";
			androidAchievements[22] = "YOUR_ACHIEVEMENT_ID_23";
			androidAchievements[23] = "YOUR_ACHIEVEMENT_ID_24";
			androidAchievements[24] = "YOUR_ACHIEVEMENT_ID_25";
			androidAchievements[25] = "YOUR_ACHIEVEMENT_ID_26";
			androidAchievements[26] = "YOUR_ACHIEVEMENT_ID_27";
			androidAchievements[27] = "YOUR_ACHIEVEMENT_ID_28";
			androidAchievements[28] = "YOUR_ACHIEVEMENT_ID_29";
			androidAchievements[29] = "YOUR_ACHIEVEMENT_ID_30";
			androidAchievements[30] = "YOUR_ACHIEVEMENT_ID_31";
			androidAchievements[31] = "YOUR_ACHIEVEMENT_ID_32";
			androidAchievements[32] = "YOUR_ACHIEVEMENT_ID_33";
			androidAchievements[33] = "YOUR_ACHIEVEMENT_ID_34";
			androidAchievements[34] = "YOUR_ACHIEVEMENT_ID_35";
			androidAchievements[35] = "YOUR_ACHIEVEMENT_ID_36";
	}
	
	string AchievementID(AchievementType achievement)
	{
		/* ANDROID */ return androidAchievements[(int)achievement];
	}

    public static GameCenterController Default;
	public GameCenterController() : base()
	{ Default = this; }
	
	bool loggedIn=false;
	bool logging=false;
	long currentScore = 0;
	long scoreToSave = 0;
    ILeaderboard highScores;           // Score board, too
    IAchievement[] localAchievements;  // Array of player's achievements
    public static bool IsLoggedIn { get { return Default.loggedIn; } }
	public static bool IsLoggingIn { get { return Default.logging; } }
	public static int Score { get { return (int)Default.currentScore; } }
	
	
	#region Login / User Methods

	/// <summary>
	/// Attempt to authenticate and log in with the games service
	/// </summary>
	public void Authenticate()
	{
        // Don't attempt to login when we're already logging in!
        if (logging) return;

        logging = true;
        
		/* ANDROID */
		anAndroidBridge.main.Call("Login");
	}
	
	/// <summary>
	/// This function is only used on Android
	/// Called by gameObject bridged with Android
	/// </summary>
	/// <param name="value">Value.</param>
	public void Authentificated(string value)
	{
		logging = false;
		if( value != string.Empty)
		{
			GooglePlayUserName = value;
			loggedIn = true;
			AppController.Default.DidAuthenticate(value, value);
		}
	}
	
	// Method for when processing has completed after attempting to login
	// to the games service. 
	void AuthenticationCallback(bool success)
	{
		calvovo.Tool.Log("aGameCenterController.AuthenticationCallback\n" + (success? "true":"false"));
		logging = false;
		if (success)
		{
			loggedIn = true;
		}
	}
	
	/// <summary>
	/// Complete an achievement. You can also specify the percent complete.
	/// </summary>
	/// <param name='achievement'>
	/// Achievement.
	/// </param>
	public void DidCompleteAchievement(AchievementType achievement, double progressUpdate=100, bool replace=true)
	{
		if( !loggedIn ) return;
		
		calvovo.Tool.Log("GameCenterController.DidCompleteAchievement(" + achievement +")");
		string id = AchievementID(achievement);
		
		/* ANDROID */
		anAndroidBridge.main.Call("ReportProgress", id, (int)progressUpdate);
	}
	
	/// <summary>
	/// Shows the achievements.
	/// </summary>
	public void ShowAchievements()
	{
		calvovo.Tool.Log("GameCenterController.ShowAchievements()");
		
		/* ANDROID */
		anAndroidBridge.main.Call("ShowAchievements");
	}
	
	#endregion
	
	#region Score / High Score Methods
	
	/// <summary>
	/// Load the top "X" best scores
	/// </summary>
	/// <param name='scoresCount'>
	/// Scores count.
	/// </param>
	public static void LoadScores( int scoresCount )
	{
        if( !Default.loggedIn ) return;

		/* ANDROID */
		anAndroidBridge.main.Call("GetAllScores");
	}
	
	public void DidLoadScores(bool result)
	{
		calvovo.Tool.Log("GameCenterController.DidLoadScores()");
	}
	
	public void DidLoadUserInfo(IUserProfile[] profiles)
	{
		calvovo.Tool.Log("GameCenterController.DidLoadUserInfo()");
	}
	
	/// <summary>
	/// Save a score. This changes the score for the leaderboard on the games service
	/// </summary>
	/// <param name='score'>
	/// Score.
	/// </param>
	public static void SaveScore( int score )
	{
		calvovo.Tool.Log("GameCenterController.SaveScore()");
        if( !Default.loggedIn ) return;
        Default.scoreToSave = score;
        
		/* ANDROID */
   		anAndroidBridge.main.Call("SubmitScore", (long)score);
	}
	
	public void DidSaveScore (bool result)
	{
		calvovo.Tool.Log("GameCenterController.DidSaveScore()");
		currentScore = scoreToSave;
		
		/* ANDROID */
		anAndroidBridge.main.Call("GetAllScores");
	}
	
	public void ReceiveScore(string _score)
	{
		AppController.Default.DidLoadGameCenterScores( _score.TrimEnd('*') );
	}
	
	#endregion
	
	public static string GooglePlayUserName {
		get { return Default.googlePlayName; }
		set { Default.googlePlayName = value; }
	}
	

	// NULL if not logged in
	string googlePlayName;
}


public class MusicController : MonoBehaviour 
{
	public AudioSource[] music;
	int currentIndex;
	int newIndex;
	float delay;
	
	public static MusicController Default;
	
	float generalVolume = 0.5f;
	public MusicController() : base() 
	{ 
		Default = this; 
		currentIndex = -1;
	}
	
	void Update()
	{
		if(delay>0)
		{
			delay -= Time.deltaTime;
			if(delay<=0) // end of flow
			{
				if(currentIndex>=0 && currentIndex<music.Length && newIndex!=currentIndex)
				{music[currentIndex].Stop(); music[currentIndex].volume = 0f;}
				
				if(newIndex >=0 && currentIndex<music.Length)
				{music[newIndex].volume = generalVolume;}
				
				currentIndex = newIndex;
			}
			else
			{
				if(currentIndex>=0 && currentIndex<music.Length && newIndex!=currentIndex)
				{music[currentIndex].volume = ((delay/2)*generalVolume);} 
				if(newIndex >=0 && newIndex<music.Length)
				{music[newIndex].volume = (1-(delay/2) )* generalVolume;} 
			}
		}
	}
	
	public void Switch(int index)
	{
		newIndex = index;
		delay = 2f;
	
		if(newIndex>=0) 
		{
			music[newIndex].volume = 0f;
			music[newIndex].Play();
		}
	}
	
	public void Play()
	{ Switch(0); } // 0 - main menu music
	
	public void Stop()
	{ Switch(-1); }
	
	public float Volume
	{
		get{ return generalVolume; }
		set
		{ 
			generalVolume = value;
			if(generalVolume<0) generalVolume = 0;
			else if(generalVolume>1) generalVolume = 1;
			if(currentIndex>=0) music[currentIndex].volume = generalVolume;
		}
	}
}
