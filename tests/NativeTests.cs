using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Issue 7: the intro, Google Play and the native alert through the Java plugin stand-in, from the
// start with the typed commands.
public class NativeTests {
	// A returning player (English, every tutorial done, today's bonus claimed) and more lines.
	internal static string Prefs(params string[] lines) {
		string[] returning = { "i\tLanguage\t0", "i\ttut0\t1", "i\ttut1\t1", "i\ttut2\t1", "i\ttut3\t1", "i\ttut4\t1",
			"i\ttut5\t1", "i\ttut6\t1", "i\tdly\t0" };
		string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		File.WriteAllText(file, string.Join("\n", returning.Concat(lines)) + "\n");
		return file;
	}

	// The local player's record: that many games, that best score.
	internal static string Account(int games, int score) {
		return "s\tont\t1;1;" + score + ";0;" + DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + ";{" + games + ",0,0,0,0,0,0,0,0,0}";
	}

	internal static void ToMainMenu() {
		Play.Do("wait 8", "tap ClaimBonus", "wait 3");
	}

	internal static void StartGame() {
		Play.Do("tap Play", "wait 5", "tap BoostPlay", "wait 2", "tap OK", "wait 6");
	}

	// What the device printed (the plugin's screens, Application.OpenURL) while the commands ran.
	static string Printed(params string[] commands) {
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try {
			Play.Do(commands);
		} finally {
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	[Fact]
	public void TheIntroPlaysTheLogoThenTheAppStarts() {
		Play.Start(Prefs());
		Play.Do("wait 2.5");
		Assert.Contains(EngineHost.ActiveObjects(), go => go.GetComponent<anIntroController>() != null);
		Assert.DoesNotContain(EngineHost.ActiveObjects(), go => go.GetComponent<AppController>() != null);
		ToMainMenu();
		Assert.Contains("menu    MainMenu", Play.Do("show"));
	}

	[Fact]
	public void GooglePlaySignsInOnlyWithAnAccountAndThenShowsTheAchievements() {
		string prefs = Prefs();
		try {
			Play.Start(prefs);
			ToMainMenu();
			Play.Do("tap Options", "wait 3", "tap GooglePlay", "wait 2");
			Assert.False(GameCenterController.IsLoggedIn);
			Assert.False(GameCenterController.IsLoggingIn);

			Environment.SetEnvironmentVariable("GOOGLE_PLAY_ACCOUNT", "Ann");
			Play.Do("tap GooglePlay", "wait 2");
			Assert.True(GameCenterController.IsLoggedIn);
			Assert.Equal("Ann", Social.localUser.userName);
			Assert.Contains("Google Play achievements of Ann:", Printed("tap GooglePlay", "wait 1"));

			// the next start signs in again by itself
			Play.Start(prefs);
			ToMainMenu();
			Assert.True(GameCenterController.IsLoggedIn);
		} finally {
			Environment.SetEnvironmentVariable("GOOGLE_PLAY_ACCOUNT", null);
		}
	}

	[Fact]
	public void AFinishedGameIsOnTheGooglePlayTabAndReportsTheAchievements() {
		// signed in before, a best score of 5.000
		string prefs = Prefs("i\tted\t1", Account(1, 5000));
		File.WriteAllText(Path.ChangeExtension(prefs, ".googleplay.txt"), "score\tBob\t1000000\n");
		try {
			Environment.SetEnvironmentVariable("GOOGLE_PLAY_ACCOUNT", "Ann");
			Play.Start(prefs);
			ToMainMenu();
			StartGame();
			PlayToTheEnd();
			// the best score packed with the tier
			int value = AccSession.CurrentStatus.score * 10 + AccSession.CurrentStatus.Levels / 18;
			string tab = Play.Do("tap MissionsContinue", "wait 6", "tap EndGooglePlayTab", "wait 1", "show");
			Assert.Contains("\"1. Bob\"", tab);
			Assert.Contains("\"2. Ann\"", tab);
			Assert.Contains("\"5.000\"", tab);
			string[] kept = File.ReadAllLines(Path.ChangeExtension(prefs, ".googleplay.txt"));
			Assert.Contains("score\tAnn\t" + value, kept);
			Assert.Contains("achievement\tAnn\tYOUR_ACHIEVEMENT_ID_01\t100", kept);
		} finally {
			Environment.SetEnvironmentVariable("GOOGLE_PLAY_ACCOUNT", null);
		}
	}

	[Fact]
	public void TheRateUsAlertComesAtTheFourthGameOnly() {
		Play.Start(Prefs(Account(2, 0)));
		ToMainMenu();
		for(int game = 3; game <= 5; game++) {
			StartGame();
			Play.Do("tap Pause", "wait 2", "tap MissionsQuit", "wait 3");
			Assert.Equal(game, AccSession.CurrentStatus.games);
			Assert.Equal(game == 4, Commands.AlertAnswer != null);
			if(game == 4)
				Assert.Contains("Open URL: ", Printed("alert 1"));
		}
	}

	// Places the next ball on a free slot and slides a square into a free cell, turn after turn,
	// until the missions panel shows after the game. Positions in tenths of a unit.
	internal static void PlayToTheEnd() {
		int[][] steps = { new[] { 24, 0 }, new[] { -24, 0 }, new[] { 0, 24 }, new[] { 0, -24 } };
		for(int turn = 0; turn < 60; turn++) {
			string screen = Play.Do("show");
			if(screen.Contains("\"Continue\""))
				return;
			List<int[]> squares = Sprites(screen, "square");
			List<int[]> balls = Sprites(screen, "ball_").Where(b => b[1] > -60).ToList();
			int[] slot = squares.SelectMany(q => new[] { -6, 6 }.SelectMany(x => new[] { -6, 6 }.Select(y => new[] { q[0] + x, q[1] + y })))
				.FirstOrDefault(p => !balls.Any(b => b[0] == p[0] && b[1] == p[1]));
			if(slot != null)
				Play.Do("drag 0.3 -6.9 " + F(slot[0]) + " " + F(slot[1]), "wait 1.5");
			foreach(int[] q in squares) {
				int[] free = steps.Select(d => new[] { q[0] + d[0], q[1] + d[1] })
					.FirstOrDefault(c => Math.Abs(c[0]) <= 36 && c[1] >= -34 && c[1] <= 38 && !squares.Any(o => o[0] == c[0] && o[1] == c[1]));
				if(free == null)
					continue;
				Play.Do("drag " + F(q[0]) + " " + F(q[1]) + " " + F(free[0]) + " " + F(free[1]), "wait 1.5");
				if(Sprites(Play.Do("show"), "square").Count(s => s[0] == q[0] && s[1] == q[1]) == 0)
					break;
			}
		}
	}

	// The positions of the sprites whose name starts so, as `show` lists them, in tenths.
	static List<int[]> Sprites(string screen, string prefix) {
		List<int[]> found = new List<int[]>();
		foreach(string line in screen.Split('\n')) {
			int close = line.IndexOf(')');
			if(!line.StartsWith("sprite (") || !line.Substring(close + 1).Trim().StartsWith(prefix))
				continue;
			string[] xy = line.Substring(8, close - 8).Split(',');
			found.Add(new[] { (int)Math.Round(10 * double.Parse(xy[0], CultureInfo.InvariantCulture)),
				(int)Math.Round(10 * double.Parse(xy[1], CultureInfo.InvariantCulture)) });
		}
		return found;
	}

	static string F(int tenths) { return (tenths / 10.0).ToString("0.#", CultureInfo.InvariantCulture); }
}
