using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The app's jobs through the app scene and the typed commands, each on its own PlayerPrefs file.
public class AppTests {
	// A returning player: English, every tutorial done.
	static readonly string[] Returning = {
		"i\tLanguage\t0", "i\ttut0\t1", "i\ttut1\t1", "i\ttut2\t1", "i\ttut3\t1", "i\ttut4\t1", "i\ttut5\t1", "i\ttut6\t1"
	};

	// A PlayerPrefs file with those lines (type, key, value; tab-separated).
	static string Prefs(params string[] lines) {
		string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		File.WriteAllText(file, string.Join("\n", lines) + "\n");
		return file;
	}

	static string[] With(params string[] lines) {
		return Returning.Concat(lines).ToArray();
	}

	// The local player's saved account (AccSession's record) whose last game was that many days ago.
	static string Account(int daysAgo, int days, int group, int m0, int m1, int m2) {
		string date = DateTime.Now.AddDays(-daysAgo).ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
		return "s\tont\t1;1;0;0;" + date + ";{5," + days + "," + group + ",0,0," + m0 + "," + m1 + "," + m2 + ",0,0}";
	}

	// From the start through the daily bonus (claimed, or gone on from) to the boost menu.
	static void ToBoostMenu() {
		Play.Do("wait 8", "tap ClaimBonus", "wait 3", "tap Play", "wait 5");
	}

	// A classic game from the boost menu: the tip, then the board until the first ball is in play.
	static void StartGame() {
		Play.Do("tap BoostPlay", "wait 2", "tap OK", "wait 6");
	}

	static void QuitGame() {
		Play.Do("tap Pause", "wait 2", "tap MissionsQuit", "wait 3");
	}

	[Fact]
	public void TheLanguageChosenAtFirstStartIsKeptAndTheTextsSwitch() {
		try {
			Play.Start();
			string picker = Play.Do("wait 8", "show");
			Assert.Contains("\"Nederlands\"", picker);
			string after = Play.Do("tap Nederlands", "wait 1", "tap LanguageOK", "wait 3", "show");
			Assert.Equal(1, PlayerPrefs.GetInt("Language", -1));
			// the tutorial's welcome, in Dutch
			Assert.Contains("Welkom bij", after);
		} finally {
			// the language is static, as on the phone: the next tests in this process start in English
			LanguageScript.Language = LanguageScript.Languages.English;
		}
	}

	[Fact]
	public void PlayReachesTheBoostMenuWhereTheClaimedBonusIsSelected() {
		Play.Start(Prefs(Returning));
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
		Play.Start(Prefs(With("i\tdly\t2", Account(1, 2, 0, 0, 0, 0))));
		ToBoostMenu();
		string locked = Play.Do("tap Boost3", "tap Boost4", "wait 1", "show");
		Assert.Contains("\"You unlock a new boost\\nevery day you play.\"", locked);
		Play.Do("tap BoostPlay", "wait 1");
		// games, then the boosts: bit 2 only
		Assert.EndsWith(";{6,2,0,0,4,0,0,0,0,0}", PlayerPrefs.GetString("ont"));
	}

	[Fact]
	public void DaysInARowUnlockBoostsAndAGapStartsAgain() {
		string prefs = Prefs(With("i\tdly\t2", Account(1, 2, 0, 0, 0, 0)));
		Play.Start(prefs);
		ToBoostMenu();
		StartGame();
		QuitGame();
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
		Play.Start(Prefs(With("i\tdly\t0", Account(3, 5, 0, 0, 0, 0))));
		Assert.Contains("\"1 day\"", Play.Do("wait 8", "show"));
		Assert.Equal(0, AccSession.CurrentStatus.days);
		Play.Do("tap ClaimBonus", "wait 3", "tap Play", "wait 5");
		Assert.Contains("\"You unlock a new boost\\nevery day you play.\"", Play.Do("tap Boost2", "wait 1", "show"));
		Assert.Equal(0, AccSession.CurrentStatus.boosts);
	}

	[Fact]
	public void TheMissionGroupAdvancesOnlyWhenItsThreeMissionsAreDone() {
		// group 4: "Score 3.500 or higher" done, 2 of 3 purple specials, no yellow rows
		Play.Start(Prefs(With("i\tdly\t0", Account(0, 0, 4, 1, 2, 0))));
		ToBoostMenu();
		string panel = Play.Do("tap Missions", "wait 1.5", "show");
		Assert.Contains("\"Score 3.500 or higher\"", panel);
		Assert.Contains("\"Completed\"", panel);
		Assert.Contains("\"2/3\"", panel);
		Play.Do("tap MissionsBack", "wait 1.5");
		StartGame();
		QuitGame();
		// the unfinished per-game tally is cleared, the done mission stays, the group stays
		Assert.Equal(4, AccSession.CurrentStatus.levelGroup);
		Assert.Equal(new int[] { 1, 0, 0 }, AccSession.CurrentStatus.missionStatus);
		Assert.Equal(13, AccSession.CurrentStatus.Levels);

		Play.Start(Prefs(With("i\tdly\t0", Account(0, 0, 4, 1, 3, 3))));
		ToBoostMenu();
		StartGame();
		QuitGame();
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
		Play.Start(Prefs(With("i\tdly\t0", "s\tLocalScores\t" + string.Join("*", heroes))));
		ToBoostMenu();
		StartGame();
		PlayToTheEnd();
		int score = AccSession.CurrentStatus.score;
		string end = Play.Do("tap MissionsContinue", "wait 6", "show");
		Assert.Contains("menu    EndMenu", end);
		Assert.Contains("\"" + calvovo.Functions.ValueToScore(score) + "\"", end);

		string[] list = PlayerPrefs.GetString(AppController.keyLocalScores).Split('*');
		int[] values = list.Select(e => int.Parse(e.Split(';')[1])).ToArray();
		Assert.Equal(20, list.Length);
		Assert.Equal(values.OrderByDescending(v => v).ToArray(), values);
		if(score * 10 > 1000)
			Assert.Contains("Local Player;" + score * 10, list);
	}

	// Places the next ball on a free slot and slides a square into a free cell, turn after turn,
	// until the missions panel shows after the game. Positions in tenths of a unit.
	static void PlayToTheEnd() {
		int[][] corners = { new[] { -6, 6 }, new[] { 6, 6 }, new[] { -6, -6 }, new[] { 6, -6 } };
		int[][] steps = { new[] { 24, 0 }, new[] { -24, 0 }, new[] { 0, 24 }, new[] { 0, -24 } };
		for(int turn = 0; turn < 60; turn++) {
			string screen = Play.Do("show");
			if(screen.Contains("\"Continue\""))
				return;
			List<int[]> squares = Sprites(screen, "square");
			List<int[]> balls = Sprites(screen, "ball_").Where(b => b[1] > -60).ToList();
			int[] slot = squares.SelectMany(q => corners.Select(c => new[] { q[0] + c[0], q[1] + c[1] }))
				.FirstOrDefault(p => !balls.Any(b => b[0] == p[0] && b[1] == p[1]));
			if(slot != null)
				Play.Do("drag 0.3 -6.9 " + F(slot[0]) + " " + F(slot[1]), "wait 1.5");

			List<int[]> before = Sprites(Play.Do("show"), "square");
			foreach(int[] q in before) {
				// the board's cells: x -36..36, y -34..38
				int[] free = steps.Select(d => new[] { q[0] + d[0], q[1] + d[1] })
					.FirstOrDefault(c => c[0] >= -36 && c[0] <= 36 && c[1] >= -34 && c[1] <= 38 && !before.Any(o => o[0] == c[0] && o[1] == c[1]));
				if(free == null)
					continue;
				Play.Do("drag " + F(q[0]) + " " + F(q[1]) + " " + F(free[0]) + " " + F(free[1]), "wait 1.5");
				if(!Same(Sprites(Play.Do("show"), "square"), before))
					break;
			}
		}
	}

	static bool Same(List<int[]> a, List<int[]> b) {
		return a.Count == b.Count && a.Zip(b, (p, q) => p[0] == q[0] && p[1] == q[1]).All(x => x);
	}

	// The positions of the sprites whose name starts so, as `show` lists them, in tenths.
	static List<int[]> Sprites(string screen, string prefix) {
		List<int[]> found = new List<int[]>();
		foreach(string line in screen.Split('\n')) {
			if(!line.StartsWith("sprite ("))
				continue;
			int close = line.IndexOf(')');
			if(!line.Substring(close + 1).Trim().StartsWith(prefix))
				continue;
			string[] xy = line.Substring(8, close - 8).Split(',');
			found.Add(new[] { (int)Math.Round(10 * double.Parse(xy[0], CultureInfo.InvariantCulture)),
				(int)Math.Round(10 * double.Parse(xy[1], CultureInfo.InvariantCulture)) });
		}
		return found;
	}

	static string F(int tenths) { return (tenths / 10.0).ToString("0.#", CultureInfo.InvariantCulture); }
}
