namespace BlastBall
{
	/// <summary>
	/// Why a game ended. Quit is what a game still running reports, DontAdvance a game ended from
	/// outside its rules (the tutorials' finale); neither shows the mission result.
	/// </summary>
	public enum EndType
	{
		None,
		Quit,
		DontAdvance,
		Bomb,
		NoMoreBalls,
		TableFull
	}
}
