using UnityEngine;
using System;
using System.Globalization;
using calvovo;

/// <summary>
/// The progress of the player's account (AccSession.CurrentStatus): games played, days played in a
/// row, the best score, the missions and the selected boosts.
/// </summary>
public class AccStatus
{
	public int games;
	/// <summary>
	/// Days played in a row before the last game's day: 0 on the first day, 1 after playing two days
	/// running, and so on. Boost i is open from i days on.
	/// </summary>
	public int days;
	public DateTime lastGame = DateTime.MinValue;
	/// <summary>
	/// The best score.
	/// </summary>
	public int score;
	/// <summary>
	/// The current group of three missions, Missions.info[levelGroup*3 + slot]. Past the last group
	/// every mission is done.
	/// </summary>
	public int levelGroup;
	/// <summary>
	/// The group advanced at the last game's end; its three missions still show as done until the
	/// missions panel has shown them.
	/// </summary>
	public bool justAdvanced;
	/// <summary>
	/// The selected boosts, bit i for boost i.
	/// </summary>
	public int boosts;
	/// <summary>
	/// The progress of the current group's missions, by slot, counted up to the mission's goal.
	/// </summary>
	public int[] missionStatus = new int[Missions.perLevel];
	public int squareTurns;
	public int ubersCreated;

	static int GroupCount
	{
		get { return Missions.info.Length / Missions.perLevel; }
	}

	/// <summary>
	/// Missions completed: the groups done plus the done missions of the current group. The third
	/// of a group counts when the group advances at the game's end, so Levels/3 stays levelGroup.
	/// </summary>
	public int Levels
	{
		get {
			if(levelGroup >= GroupCount)
				return Missions.info.Length;
			
			int done = 0;
			for(int i=0; i<Missions.perLevel; ++i)
				if(MissionCompleted(i))
					done++;
			
			return levelGroup * Missions.perLevel + Mathf.Min(done, Missions.perLevel - 1);
		}
	}

	public bool MissionCompleted(int mission)
	{
		if(levelGroup >= GroupCount)
			return true;
		
		return missionStatus[mission] >= Missions.info[levelGroup * Missions.perLevel + mission].goal;
	}

	/// <summary>
	/// A done mission stays done until its group advances. The one that reaches its goal here goes
	/// to the missions panel as completed in this game.
	/// </summary>
	public void SetMissionStatus(int mission, int status)
	{
		if(MissionCompleted(mission))
			return;
		
		int index = levelGroup * Missions.perLevel + mission;
		missionStatus[mission] = Mathf.Clamp(status, 0, Missions.info[index].goal);
		
		if(MissionCompleted(mission))
			AppController.Default.AddCompletedMission(index);
	}

	/// <summary>
	/// At each game's end: dates the game, clears the tallies of the unfinished missions whose
	/// progress is per game, moves on to the next group once its three missions are done, and
	/// saves the account (the game's own save comes before its end).
	/// </summary>
	public void ResetMissions()
	{
		DidPlay(DateTime.Now);
		
		if(levelGroup < GroupCount) {
			bool allDone = true;
			for(int i=0; i<Missions.perLevel; ++i) {
				if(!MissionCompleted(i)) {
					allDone = false;
					if(Missions.info[levelGroup * Missions.perLevel + i].reset)
						missionStatus[i] = 0;
				}
			}
			
			justAdvanced = allDone;
			if(allDone) {
				levelGroup++;
				missionStatus = new int[Missions.perLevel];
			}
		}
		
		AccSession.SaveLocally();
	}

	/// <summary>
	/// A game the day after the last one adds a day; after a day without a game the count starts
	/// again at 0.
	/// </summary>
	void DidPlay(DateTime now)
	{
		if(lastGame.Date == now.Date.AddDays(-1))
			days++;
		else if(lastGame.Date != now.Date)
			days = 0;
		
		lastGame = now;
	}

	/// <summary>
	/// The 4th field of a friend's record from the backend is the level that friend last sent
	/// (UpdateUserInfo's level, their Levels); kept within the mission table.
	/// </summary>
	public static int GetMaxLevel(int level)
	{
		return Mathf.Clamp(level, 0, Missions.info.Length);
	}

	/// <summary>
	/// lastGame as the backend's dateInfo: "yyyyMMddHHmmss".
	/// </summary>
	public string DateInfo
	{
		get { return lastGame.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture); }
	}

	/// <summary>
	/// The backend's stats: "{games,days,levelGroup,justAdvanced,boosts,mission0,mission1,mission2,
	/// squareTurns,ubersCreated}", justAdvanced as 0 or 1.
	/// </summary>
	public string Stats
	{
		get {
			return Serialize.IntArray(new int[] { games, days, levelGroup, justAdvanced ? 1 : 0, boosts,
				missionStatus[0], missionStatus[1], missionStatus[2], squareTurns, ubersCreated });
		}
	}

	/// <summary>
	/// Reads a status from its score, DateInfo and Stats. Days played in a row end when the last
	/// game was before yesterday.
	/// </summary>
	public static AccStatus Read(string score, string dateInfo, string stats)
	{
		AccStatus status = new AccStatus();
		int[] values = Parse.IntArray(stats, 10);
		
		status.score = Parse.Int(score, 0);
		if(!DateTime.TryParseExact(dateInfo, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out status.lastGame))
			status.lastGame = DateTime.MinValue;
		
		status.games = values[0];
		status.days = values[1];
		status.levelGroup = values[2];
		status.justAdvanced = values[3] != 0;
		status.boosts = values[4];
		status.missionStatus = new int[] { values[5], values[6], values[7] };
		status.squareTurns = values[8];
		status.ubersCreated = values[9];
		
		if(status.lastGame.Date < DateTime.Now.Date.AddDays(-1))
			status.days = 0;
		
		return status;
	}
}
