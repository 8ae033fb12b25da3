/// <summary>
/// The overlay's contents. The value indexes OverlayScript's extra and showInfo tables and
/// LanguageScript's overlay titles, messages and buttons (24 rows each), so every value lies in
/// 0–23. Rows 9, 10, 14, 15, 16, 20, 21 and 23 have texts but no name in the code.
/// </summary>
public enum OverlayStyle
{
	None = 0,
	TutorialIntro = 1,
	TutorialMid = 2,
	TutorialEnd = 3,
	BoostTutorial = 4,
	TutorialReset = 5,
	TutorialSkip = 6,
	// The mission tree styles; the tables give them empty titles.
	Missions = 7,
	SessionDone = 8,
	BombEnding = 11,
	TableFillup = 12,
	BombRewindEnding = 13,
	TipMessage = 17,
	DailyBonusMessage = 18,
	LanguageMessage = 19,
	QuitGame = 22
}
