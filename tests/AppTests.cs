using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The app's jobs through the app scene and the typed commands, each on its own PlayerPrefs file.
public class AppTests {
	[Fact]
	public void TheLanguageChosenAtFirstStartIsKeptAndTheTextsSwitch() {
		try {
			string prefs = Play.Start();
			string picker = Play.Do("wait 8", "show");
			Assert.Contains("\"Nederlands\"", picker);
			string after = Play.Do("tap Nederlands", "wait 1", "tap LanguageOK", "wait 3", "show");
			Assert.Equal(1, PlayerPrefs.GetInt("Language", -1));
			// the tutorial's welcome, in Dutch
			Assert.Contains("Welkom bij", after);
			// a second start, the tutorial not done yet, takes the stored language
			LanguageScript.Language = LanguageScript.Languages.English;
			Play.Start(prefs);
			Assert.Contains("Welkom bij", Play.Do("wait 5", "show"));
		} finally {
			// the language is static, as on the phone: the next tests in this process start in English
			LanguageScript.Language = LanguageScript.Languages.English;
		}
	}

	[Fact]
	public void AHelpPageOpensAgainAfterItWasClosed() {
		Play.Start(Play.Prefs(Play.BonusClaimed));
		Play.ToMainMenu();
		Play.Do("tap Play", "wait 5");
		for(int opening = 0; opening < 2; opening++) {
			Assert.Contains("help_backdrop", Play.Do("tap BoostInfo", "wait 2", "show"));
			Assert.DoesNotContain("help_backdrop", Play.Do("tap HelpBackground", "wait 2", "show"));
		}
	}

	[Fact]
	public void PlayReachesTheBoostMenuWhereTheClaimedBonusIsSelected() {
		Play.Start(Play.Prefs());
		string bonus = Play.Do("wait 8", "show");
		Assert.Contains("\"Daily Boost Bonus\"", bonus);
		Assert.Contains("\"Claim it\"", bonus);
		string main = Play.Do("tap ClaimBonus", "wait 3", "show");
		Assert.Contains("menu    MainMenu", main);
		string boosts = Play.Do("tap Play", "wait 5", "show");
		Assert.Contains("menu    BoostMenu", boosts);
		Assert.Contains("\"Select a boost to\\nsee its description.\"", boosts);
		// the first day's boost, Unscrew, claimed and selected
		Assert.Equal(1, AccSession.CurrentStatus.boosts);
		Assert.Equal(0, DailyBonusMenuScript.DailyStatus);
		Assert.Equal(-1, DailyBonusMenuScript.claimedBoost);
	}

	[Fact]
	public void ASelectedBoostIsSavedInTheAccountAndLockedOnesStayOff() {
		// two days in a row before yesterday's game: boosts 0 to 2 are open, the bonus claimed
		Play.Start(Play.Prefs("i\tdly\t2", Play.Account(1, 0, 5, 2)));
		Play.ToMainMenu();
		string locked = Play.Do("tap Play", "wait 5", "tap Boost3", "tap Boost4", "wait 1", "show");
		Assert.Contains("\"You unlock a new boost\\nevery day you play.\"", locked);
		Play.Do("tap BoostPlay", "wait 1");
		// games, then the boosts: bit 2 only
		Assert.EndsWith(";{6,2,0,0,4,0,0,0,0,0}", PlayerPrefs.GetString("ont"));
	}

	[Fact]
	public void DaysInARowUnlockBoostsAndAGapStartsAgain() {
		string prefs = Play.Prefs("i\tdly\t2", Play.Account(1, 0, 5, 2));
		Play.Start(prefs);
		Play.ToMainMenu();
		Play.StartGame();
		Play.QuitGame();
		// today's game follows yesterday's: a third day in a row
		Assert.Equal(3, AccSession.CurrentStatus.days);
		Assert.Equal(DateTime.Now.Date, AccSession.CurrentStatus.lastGame.Date);

		// the next start offers that day's boost, Rewind; the one after stays locked
		Play.Start(prefs);
		string bonus = Play.Do("wait 8", "show");
		Assert.Contains("\"4 days\"", bonus);
		Assert.Contains("\"Rewind\"", bonus);
		Play.Do("tap ClaimBonus", "wait 3", "tap Play", "wait 5");
		Assert.Equal(1 << 3, AccSession.CurrentStatus.boosts);
		Assert.Contains("\"You unlock a new boost\\nevery day you play.\"", Play.Do("tap Boost5", "wait 1", "show"));

		// the last game three days ago: back to the first day
		Play.Start(Play.Prefs(Play.BonusClaimed, Play.Account(3, 0, 5, 5)));
		Assert.Contains("\"1 day\"", Play.Do("wait 8", "show"));
		Assert.Equal(0, AccSession.CurrentStatus.days);
		Play.Do("tap ClaimBonus", "wait 3", "tap Play", "wait 5");
		Assert.Contains("\"You unlock a new boost\\nevery day you play.\"", Play.Do("tap Boost2", "wait 1", "show"));
		Assert.Equal(0, AccSession.CurrentStatus.boosts);
	}

	[Fact]
	public void TheMissionGroupAdvancesOnlyWhenItsThreeMissionsAreDone() {
		// group 4: "Score 3.500 or higher" done, 2 of 3 purple specials, no yellow rows
		Play.Start(Play.Prefs(Play.BonusClaimed, Play.Account(0, 0, 5, 0, 4, 0, 0, 1, 2, 0)));
		Play.ToMainMenu();
		string panel = Play.Do("tap Play", "wait 5", "tap Missions", "wait 1.5", "show");
		Assert.Contains("\"Score 3.500 or higher\"", panel);
		Assert.Contains("\"Completed\"", panel);
		Assert.Contains("\"2/3\"", panel);
		// a game from the boost menu
		Play.Do("tap MissionsBack", "wait 1.5", "tap BoostPlay", "wait 2", "tap OK", "wait 6");
		Play.QuitGame();
		// the unfinished per-game tally is cleared, the done mission stays, the group stays
		Assert.Equal(4, AccSession.CurrentStatus.levelGroup);
		Assert.Equal(new int[] { 1, 0, 0 }, AccSession.CurrentStatus.missionStatus);
		Assert.Equal(13, AccSession.CurrentStatus.Levels);

		Play.Start(Play.Prefs(Play.BonusClaimed, Play.Account(0, 0, 5, 0, 4, 0, 0, 1, 3, 3)));
		Play.ToMainMenu();
		Play.StartGame();
		Play.QuitGame();
		Assert.Equal(5, AccSession.CurrentStatus.levelGroup);
		Assert.Equal(15, AccSession.CurrentStatus.Levels);
		// the panel shows the finished group once, then the next one
		Play.Do("tap Play", "wait 5");
		string done = Play.Do("tap Missions", "wait 1.5", "show");
		Assert.Contains("\"Blast 3 rows of six\\nyellow balls in one game\"", done);
		Play.Do("tap MissionsBack", "wait 1.5");
		string next = Play.Do("tap Missions", "wait 1.5", "show");
		Assert.Contains("\"Blast 3 rows of six\\npurple balls in one game\"", next);
		Assert.DoesNotContain("\"Completed\"", next);
	}

	[Fact]
	public void AFinishedGameGoesOnTheEndScreenAndIntoTheLocalList() {
		// twenty entries already: 20000 down to 1000 (score times ten, plus the tier)
		string[] heroes = Enumerable.Range(0, 20).Select(i => "hero" + (i + 1) + ";" + (20000 - i * 1000)).ToArray();
		Play.Start(Play.Prefs(Play.BonusClaimed, "s\tLocalScores\t" + string.Join("*", heroes)));
		Play.ToMainMenu();
		Play.StartGame();
		Play.PlayToTheEnd();
		int score = AccSession.CurrentStatus.score;
		string end = Play.Do("tap MissionsContinue", "wait 6", "show");
		Assert.Contains("menu    EndMenu", end);
		Assert.Contains("\"" + calvovo.Functions.ValueToScore(score) + "\"", end);

		string[] list = PlayerPrefs.GetString(AppController.keyLocalScores).Split('*');
		int[] values = list.Select(e => int.Parse(e.Split(';')[1])).ToArray();
		Assert.Equal(20, list.Length);
		Assert.Equal(values.OrderByDescending(v => v).ToArray(), values);
		Assert.True(score * 10 > 1000);
		Assert.Contains("Local Player;" + score * 10, list);
	}
}
