/// <summary>
/// The tutorials whose completion TutorialController keeps, each under PlayerPrefs "tut"+value.
/// The values run from GameTutorial up; TutorialTypesMax is their count.
/// </summary>
public enum TutorialTypes
{
	GameTutorial,
	FirstGame,
	BoostTutorial,
	ScrewTutorial,
	BombTutorial,
	BlockedSquareTutorial,
	ChangeSpecialTutorial,
	TutorialTypesMax
}
