/*
 * Drives the game through Play's typed commands and checks the intro, the Google Play sign-in, the
 * achievements tab and the rate-us alert. The Google Play account comes from the
 * GOOGLE_PLAY_ACCOUNT environment variable, which the tests set and clear in finally so the next
 * test starts without one. Printed captures what the commands write to the console by swapping
 * Console.Out for the length of the run.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// the intro, Google Play and the native alert through the Java plugin stand-in, from the
// start with the typed commands.
public class NativeTests {
	// What the device printed (the plugin's screens, Application.OpenURL) while the commands ran.
	static string Printed(params string[] commands) {
		// The real console is kept so the finally can put it back even when a command throws;
		// later tests then still print normally.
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
		Play.Start(Play.Prefs(Play.BonusClaimed));
		Play.Do("wait 2.5");
		// At 2.5 seconds the intro's object is active and the app's controller is not yet, which
		// pins the order intro then app.
		Assert.Contains(EngineHost.ActiveObjects(), go => go.GetComponent<anIntroController>() != null);
		Assert.DoesNotContain(EngineHost.ActiveObjects(), go => go.GetComponent<AppController>() != null);
		Play.ToMainMenu();
		Assert.Contains("menu    MainMenu", Play.Do("show"));
	}

	[Fact]
	public void GooglePlaySignsInOnlyWithAnAccountAndThenShowsTheAchievements() {
		string prefs = Play.Prefs(Play.BonusClaimed);
		try {
			Play.Start(prefs);
			Play.ToMainMenu();
			Play.Do("tap Options", "wait 3", "tap GooglePlay", "wait 2");
			// With no account set, the tap leaves the controller neither signed in nor mid
			// sign-in.
			Assert.False(GameCenterController.IsLoggedIn);
			Assert.False(GameCenterController.IsLoggingIn);

			Environment.SetEnvironmentVariable("GOOGLE_PLAY_ACCOUNT", "Ann");
			Play.Do("tap GooglePlay", "wait 2");
			Assert.True(GameCenterController.IsLoggedIn);
			Assert.Equal("Ann", Social.localUser.userName);
			Assert.Contains("Google Play achievements of Ann:", Printed("tap GooglePlay", "wait 1"));

			// the next start signs in again by itself
			Play.Start(prefs);
			Play.ToMainMenu();
			// The same prefs file is reused, so the sign-in happens with no tap.
			Assert.True(GameCenterController.IsLoggedIn);
		} finally {
			Environment.SetEnvironmentVariable("GOOGLE_PLAY_ACCOUNT", null);
		}
	}

	[Fact]
	public void AFinishedGameIsOnTheGooglePlayTabAndReportsTheAchievements() {
		// signed in before, a best score of 5.000
		string prefs = Play.Prefs(Play.BonusClaimed, "i\tted\t1", Play.Account(0, 5000, 1));
		// The Google Play store sits beside the prefs file, same name with the .googleplay.txt
		// extension, seeded with Bob's record of 1000000 so Ann ranks second.
		File.WriteAllText(Path.ChangeExtension(prefs, ".googleplay.txt"), "score\tBob\t1000000\n");
		try {
			Environment.SetEnvironmentVariable("GOOGLE_PLAY_ACCOUNT", "Ann");
			Play.Start(prefs);
			Play.ToMainMenu();
			Play.StartGame();
			Play.PlayToTheEnd();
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
		// Two games already saved, so the loop's first game makes the count 3 and its second makes
		// it 4.
		Play.Start(Play.Prefs(Play.BonusClaimed, Play.Account(0, 0, 2)));
		Play.ToMainMenu();
		for(int game = 3; game <= 5; game++) {
			Play.StartGame();
			Play.QuitGame();
			Assert.Equal(game, AccSession.CurrentStatus.games);
			// An AlertAnswer that is not null means an alert is waiting; answering button 1 prints
			// an Open URL line.
			Assert.Equal(game == 4, Commands.AlertAnswer != null);
			if(game == 4)
				Assert.Contains("Open URL: ", Printed("alert 1"));
		}
	}
}
