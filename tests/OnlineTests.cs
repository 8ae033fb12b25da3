/*
 * Runs the game against a Backend.Server on the loopback interface and checks Facebook login and
 * logout, friends seeing each other's scores, play going on without a server, and the cut of a
 * long leaderboard. The server's URL and the Facebook account reach the game through the
 * BACKEND_URL and FACEBOOK_ACCOUNT environment variables, which Dispose clears after stopping the
 * server. An account is given as id, name and comma-joined friend ids, separated by colons.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// Facebook and the game's server, from the start with the typed commands, against the
// server stand-in on a free loopback port.
public class OnlineTests : IDisposable {
	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets its own store file.
	/// </summary>
	readonly string store = Path.Combine(Path.GetTempPath(), "backend-" + Guid.NewGuid().ToString("N") + ".txt");
	Backend.Server server;

	void StartServer() {
		// Port 0 and the URL read back from the server after Start, so no fixed port is assumed.
		server = new Backend.Server(0, store);
		server.Start();
		Environment.SetEnvironmentVariable("BACKEND_URL", server.Url);
	}

	public void Dispose() {
		// The server is null in tests that never call StartServer.
		if(server != null)
			server.Stop();
		Environment.SetEnvironmentVariable("BACKEND_URL", null);
		Environment.SetEnvironmentVariable("FACEBOOK_ACCOUNT", null);
	}

	// Options' Facebook button with that account set (null: none); what the screen shows then.
	static string TapFacebook(string account) {
		// Null clears the variable, so the tap runs with no account.
		Environment.SetEnvironmentVariable("FACEBOOK_ACCOUNT", account);
		return Play.Do("tap Facebook", "wait 1", "show");
	}

	static void Login(string account) {
		Play.Do("tap Options", "wait 3");
		TapFacebook(account);
	}

	static string FriendsTab() {
		return Play.Do("tap OptionsBack", "wait 3", "tap FriendsTab", "wait 1", "show");
	}

	[Fact]
	public void FacebookLogsInWithTheAccountAndOutAgain() {
		StartServer();
		Play.Start(Play.Prefs(Play.BonusClaimed));
		Play.ToMainMenu();
		Assert.Contains("\"Tap here to log into Facebook.", Play.Do("tap FriendsTab", "wait 1", "show"));
		Play.Do("tap Options", "wait 3");
		Assert.Contains("\"Facebook Login\"", TapFacebook(null));
		Assert.False(aFacebookController.main.IsLoggedIn);

		// The id before the first colon becomes AccSession.UserId.
		Assert.Contains("\"Facebook Logout\"", TapFacebook("u1:Ann:u2"));
		Assert.Equal("u1", AccSession.UserId);
		Assert.Contains("\"1. Ann\"", FriendsTab());

		Play.Do("tap Options", "wait 3");
		Assert.Contains("\"Facebook Login\"", TapFacebook(null));
		// After logout the user id is empty, not null.
		Assert.Equal("", AccSession.UserId);
		Assert.Contains("\"Tap here to log into Facebook.", FriendsTab());
	}

	[Fact]
	public void TwoFriendsSeeEachOthersScoresAfterEachFinishedAGame() {
		StartServer();
		// best scores so far 3.000 and 4.000, taken over by the accounts at their first login
		string ann = Play.Prefs(Play.BonusClaimed, Play.Account(0, 3000, 1)), bob = Play.Prefs(Play.BonusClaimed, Play.Account(0, 4000, 1));
		for(int i = 0; i < 2; i++) {
			Play.Start(i == 0 ? ann : bob);
			Play.ToMainMenu();
			Login(i == 0 ? "u1:Ann:u2" : "u2:Bob:u1");
			Play.Do("tap OptionsBack", "wait 3");
			Play.StartGame();
			Play.PlayToTheEnd();
			Play.Do("tap MissionsContinue", "wait 6");
		}
		string board = Play.Do("tap EndFriendsTab", "wait 1", "show");
		Assert.Contains("\"1. Bob\"", board);
		Assert.Contains("\"2. Ann\"", board);
		Assert.Contains("\"3.000\"", board);

		// Ann's next start: the remembered login, Bob's record from the server
		Environment.SetEnvironmentVariable("FACEBOOK_ACCOUNT", "u1:Ann:u2");
		// Ann's prefs file is reused, so her login is remembered and Bob's 4.000 comes from the
		// server.
		Play.Start(ann);
		Play.ToMainMenu();
		board = Play.Do("tap FriendsTab", "wait 1", "show");
		Assert.Contains("\"1. Bob\"", board);
		Assert.Contains("\"4.000\"", board);
		Assert.Equal("u1", AccSession.UserId);
	}

	[Fact]
	public void WithNoServerTheGameGoesOnAndAUserSeesOnlyTheFriendsSavedForThem() {
		// A listener bound to port 0 and then stopped leaves a loopback port with nothing
		// listening, so the backend URL reaches no server.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Environment.SetEnvironmentVariable("BACKEND_URL", "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/");
		probe.Stop();
		// the friends another user left on this device
		Play.Start(Play.Prefs(Play.BonusClaimed, "s\tLocalFriends\t{u9={{u8,Zed,500,3}}}"));
		Play.ToMainMenu();
		Login("u1:Ann:u2");
		string board = FriendsTab();
		Assert.Contains("\"1. Ann\"", board);
		// Zed is saved under u9, so Ann, u1, does not see him.
		Assert.DoesNotContain("Zed", board);
		Play.StartGame();
		Play.QuitGame();
		Assert.Contains("menu    MainMenu", Play.Do("show"));

		// the friends this user saved on the device
		Play.Start(Play.Prefs(Play.BonusClaimed, "s\tLocalFriends\t{u1={{u2,Bob,500,3}}}"));
		Play.ToMainMenu();
		Login("u1:Ann:u2");
		// This time the saved friends belong to u1, so with no server Bob comes from the device.
		Assert.Contains("\"1. Bob\"", FriendsTab());
	}

	[Fact]
	public void ALeaderboardOfMoreThanNineteenFriendsKeepsTheUser() {
		// f2 to f26, f26 the best
		string[] friends = Enumerable.Range(2, 25).Select(i => "f" + i).ToArray();
		// Each friend gets a user line with score 1000 + 10 × n, so f2 has 1020 and f26 has 1260,
		// plus a friend line linking u1 to it.
		File.WriteAllText(store, string.Concat(friends.Select(f => "user\t" + f + "\tFriend " + f + "\ts1\t" +
			(1000 + 10 * int.Parse(f.Substring(1))) + "\t3\t20240101000000\t{1,0,0,0,0,0,0,0,0,0}\nfriend\tu1\t" + f + "\n")));
		StartServer();
		Play.Start(Play.Prefs(Play.BonusClaimed));
		Play.ToMainMenu();
		Login("u1:Ann:" + string.Join(",", friends));
		string board = FriendsTab();
		Assert.Contains("\"1. Friend f26\"", board);
		// The 19 best friends run from f26 down to f8 (26 − 8 + 1 = 19).
		Assert.Contains("\"19. Friend f8\"", board);
		Assert.Contains("\"20. Ann\"", board);
		// Ann plus 25 friends makes 26, yet the board stops at 20.
		Assert.DoesNotContain("\"21. ", board);
	}
}
