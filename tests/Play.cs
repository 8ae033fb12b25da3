using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

// Test helper: starts the game as the host does and types commands into it.
public static class Play {
	// The PlayerPrefs line of a daily bonus claimed on the first day.
	public const string BonusClaimed = "i\tdly\t0";

	// Starts on a fresh PlayerPrefs file (or on the given one, to see what an earlier start saved).
	public static string Start(string prefsFile = null) {
		if(prefsFile == null)
			prefsFile = NewFile();
		Environment.SetEnvironmentVariable("GAME_PREFS", prefsFile);
		Game.Start();
		return prefsFile;
	}

	// An empty world on a fresh PlayerPrefs file.
	public static void EmptyWorld() {
		Environment.SetEnvironmentVariable("GAME_PREFS", NewFile());
		EngineHost.Reset();
	}

	// Runs the command lines in order; the answers, one a line.
	public static string Do(params string[] lines) {
		string answers = "";
		foreach(string line in lines)
			answers += Commands.Execute(line) + "\n";
		return answers;
	}

	static string NewFile() {
		return Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
	}

	// A PlayerPrefs file of a returning player (English, every tutorial done) with more lines
	// (type, key, value; tab-separated).
	public static string Prefs(params string[] lines) {
		string[] returning = { "i\tLanguage\t0", "i\ttut0\t1", "i\ttut1\t1", "i\ttut2\t1", "i\ttut3\t1", "i\ttut4\t1",
			"i\ttut5\t1", "i\ttut6\t1" };
		string file = NewFile();
		File.WriteAllText(file, string.Join("\n", returning.Concat(lines)) + "\n");
		return file;
	}

	// The local player's saved record (AccSession's): the last game that many days ago, the best
	// score, then the stats in order (games, days in a row, mission group, just advanced, boosts,
	// the three missions' tallies; the rest 0).
	public static string Account(int daysAgo, int score, params int[] stats) {
		string date = DateTime.Now.AddDays(-daysAgo).ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
		return "s\tont\t1;1;" + score + ";0;" + date + ";{" + string.Join(",", stats.Concat(new int[10 - stats.Length])) + "}";
	}

	// From the start through the daily bonus (claimed, or gone on from) to the main menu.
	public static void ToMainMenu() {
		Do("wait 8", "tap ClaimBonus", "wait 3");
	}

	// A classic game from the main menu: the boost menu, the tip, then the board until the first
	// ball is in play.
	public static void StartGame() {
		Do("tap Play", "wait 5", "tap BoostPlay", "wait 2", "tap OK", "wait 6");
	}

	public static void QuitGame() {
		Do("tap Pause", "wait 2", "tap MissionsQuit", "wait 3");
	}

	// Places the next ball on a free slot and slides a square into a free cell, turn after turn,
	// until the missions panel shows after the game. Positions in tenths of a unit.
	public static void PlayToTheEnd() {
		int[][] steps = { new[] { 24, 0 }, new[] { -24, 0 }, new[] { 0, 24 }, new[] { 0, -24 } };
		for(int turn = 0; turn < 60; turn++) {
			string screen = Do("show");
			if(screen.Contains("\"Continue\""))
				return;
			List<int[]> squares = Sprites(screen, "square");
			List<int[]> balls = Sprites(screen, "ball_").Where(b => b[1] > -60).ToList();
			int[] slot = squares.SelectMany(q => new[] { 6, -6 }.SelectMany(y => new[] { -6, 6 }.Select(x => new[] { q[0] + x, q[1] + y })))
				.FirstOrDefault(p => !balls.Any(b => b[0] == p[0] && b[1] == p[1]));
			if(slot != null)
				Do("drag 0.3 -6.9 " + F(slot[0]) + " " + F(slot[1]), "wait 1.5");
			foreach(int[] q in squares) {
				// the board's cells: x -36..36, y -34..38
				int[] free = steps.Select(d => new[] { q[0] + d[0], q[1] + d[1] })
					.FirstOrDefault(c => Math.Abs(c[0]) <= 36 && c[1] >= -34 && c[1] <= 38 && !squares.Any(o => o[0] == c[0] && o[1] == c[1]));
				if(free == null)
					continue;
				Do("drag " + F(q[0]) + " " + F(q[1]) + " " + F(free[0]) + " " + F(free[1]), "wait 1.5");
				if(Sprites(Do("show"), "square").Count(s => s[0] == q[0] && s[1] == q[1]) == 0)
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
