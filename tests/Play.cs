using System;
using System.IO;

// Test helper: starts the game as the host does and types commands into it.
public static class Play {
	// Starts on a fresh PlayerPrefs file (or on the given one, to see what an earlier start saved).
	public static string Start(string prefsFile = null) {
		if(prefsFile == null)
			prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		Environment.SetEnvironmentVariable("GAME_PREFS", prefsFile);
		Game.Start();
		return prefsFile;
	}

	// Runs the command lines in order; the answers, one a line.
	public static string Do(params string[] lines) {
		string answers = "";
		foreach(string line in lines)
			answers += Commands.Execute(line) + "\n";
		return answers;
	}
}
