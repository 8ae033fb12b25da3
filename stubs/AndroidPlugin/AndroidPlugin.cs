// A stand-in for the device's Java plugin, the Android side that anAndroidBridge calls through
// AndroidJavaObject: the logo video, Google Play sign-in, leaderboard and achievements, and the
// native alert. Only the calls the game makes. As on the phone, it answers with a one-string
// message to the GameObject of the script that waits for it (found here by that script's type).
// Google Play signs in the player named by the GOOGLE_PLAY_ACCOUNT setting and refuses without one.
// The leaderboard and the achievements are kept beside the PlayerPrefs file (playerprefs.txt:
// playerprefs.googleplay.txt).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class AndroidPlugin {
	const float logoLength = 3f;	// the logo clip, in seconds of game time
	const float signInTime = 1f;	// the Google Play sign-in screen
	
	static string player;			// the signed-in Google Play player; null when not signed in
	static Action<Action<int>> setAlertAnswer;
	
	/// <summary>
	/// Puts the plugin where AndroidJavaObject.Call lands. While an alert is open, setAlertAnswer is
	/// handed how to answer it with a button number (null once answered).
	/// </summary>
	public static void Install(Action<Action<int>> setAlertAnswer) {
		AndroidPlugin.setAlertAnswer = setAlertAnswer;
		setAlertAnswer(null);
		player = null;
		EngineHost.JavaPlugin = Call;
	}
	
	static object Call(string method, object[] args) {
		switch(method) {
			case "PlayVideoLogo":		Send("anIntroController", "DidFinishPlayingIntro", string.Empty, logoLength);	break;
			case "Login":				Login();	break;
			case "SubmitScore":			SubmitScore((long)args[0]);	break;
			case "GetAllScores":		GetAllScores();	break;
			case "ReportProgress":		ReportProgress((string)args[0], (int)args[1]);	break;
			case "ShowAchievements":	ShowAchievements();	break;
			case "ShowAlert":			ShowAlert((string)args[0], (string)args[1], (string)args[2], (string)args[3]);	break;
		}
		return null;
	}
	
	static void Login() {
		string account = Environment.GetEnvironmentVariable("GOOGLE_PLAY_ACCOUNT");
		player = string.IsNullOrEmpty(account) ? null : account;
		EngineHost.LocalUserName = player ?? string.Empty;
		Debug.Log(player == null ? "Google Play: sign-in refused" : "Google Play: signed in as " + player);
		Send("GameCenterController", "Authentificated", player ?? string.Empty, signInTime);
	}
	
	// The leaderboard keeps each player's best value.
	static void SubmitScore(long value) {
		if(player == null)
			return;
		List<string[]> lines = Read();
		foreach(string[] line in lines)
			if(line[0] == "score" && line[1] == player) {
				if(long.Parse(line[2]) < value)
					line[2] = value.ToString();
				Write(lines);
				return;
			}
		lines.Add(new string[] { "score", player, value.ToString() });
		Write(lines);
	}
	
	// "name;value*name;value*...", best first.
	static void GetAllScores() {
		if(player == null)
			return;
		List<string[]> scores = Read().FindAll(line => line[0] == "score");
		scores.Sort((a, b) => long.Parse(b[2]).CompareTo(long.Parse(a[2])));
		StringBuilder answer = new StringBuilder();
		foreach(string[] score in scores)
			answer.Append(score[1] + ";" + score[2] + "*");
		Send("GameCenterController", "ReceiveScore", answer.ToString(), 0f);
	}
	
	// An achievement's progress only grows.
	static void ReportProgress(string id, int percent) {
		if(player == null)
			return;
		List<string[]> lines = Read();
		foreach(string[] line in lines)
			if(line[0] == "achievement" && line[1] == player && line[2] == id) {
				if(int.Parse(line[3]) < percent)
					line[3] = percent.ToString();
				Write(lines);
				return;
			}
		lines.Add(new string[] { "achievement", player, id, percent.ToString() });
		Write(lines);
	}
	
	static void ShowAchievements() {
		if(player == null)
			return;
		StringBuilder screen = new StringBuilder("Google Play achievements of " + player + ":\n");
		foreach(string[] line in Read())
			if(line[0] == "achievement" && line[1] == player)
				screen.Append("  " + line[2] + " " + line[3] + "%\n");
		Console.Write(screen.ToString());
	}
	
	// An empty button text is no button. Button 1 or 2 comes back to AppController.DidCloseAlert.
	static void ShowAlert(string title, string message, string button1, string button2) {
		StringBuilder alert = new StringBuilder("Alert: " + title + "\n" + message + "\n");
		if(!string.IsNullOrEmpty(button1))
			alert.Append("  [1] " + button1);
		if(!string.IsNullOrEmpty(button2))
			alert.Append("  [2] " + button2);
		Console.WriteLine(alert.ToString() + "   (answer: alert N)");
		setAlertAnswer(button => {
			setAlertAnswer(null);
			Send("AppController", "DidCloseAlert", button.ToString(), 0f);
		});
	}
	
	// A message to the active GameObject that holds that script, after delay seconds (0: the next
	// frame, as UnitySendMessage's arrive).
	static void Send(string script, string method, string message, float delay) {
		foreach(GameObject go in EngineHost.ActiveObjects()) {
			MonoBehaviour target = go.GetComponent(script) as MonoBehaviour;
			if(target != null) {
				target.StartCoroutine(Deliver(go, method, message, delay));
				return;
			}
		}
		Debug.Log("AndroidPlugin: no " + script + " to answer " + method);
	}
	
	static IEnumerator Deliver(GameObject go, string method, string message, float delay) {
		if(delay > 0f)
			yield return new WaitForSeconds(delay);
		else
			yield return null;
		go.SendMessage(method, message);
	}
	
	// <prefs>.googleplay.txt beside the PlayerPrefs file: "score<TAB>player<TAB>value" and
	// "achievement<TAB>player<TAB>id<TAB>percent" lines.
	static string StoreFile {
		get {
			string prefs = Environment.GetEnvironmentVariable("GAME_PREFS");
			return Path.ChangeExtension(string.IsNullOrEmpty(prefs) ? "playerprefs.txt" : prefs, ".googleplay.txt");
		}
	}
	
	static List<string[]> Read() {
		List<string[]> lines = new List<string[]>();
		if(File.Exists(StoreFile))
			foreach(string line in File.ReadAllLines(StoreFile))
				if(line.Length > 0)
					lines.Add(line.Split('\t'));
		return lines;
	}
	
	static void Write(List<string[]> lines) {
		StringBuilder text = new StringBuilder();
		foreach(string[] line in lines)
			text.Append(string.Join("\t", line) + "\n");
		File.WriteAllText(StoreFile, text.ToString());
	}
}
