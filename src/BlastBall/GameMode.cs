namespace BlastBall
{
	/// <summary>
	/// The ordinary game and the two guided tutorial games with their scripted boards.
	/// </summary>
	public enum GameMode
	{
		Classic,
		ClassicTutorial1,
		ClassicTutorial2
	}
}
