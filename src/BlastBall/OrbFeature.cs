namespace BlastBall
{
	/// <summary>
	/// What a ball carries besides its colour. OrbInfo packs it as feature * 4 + type and reads
	/// 7 and above as a bomb with its timer, so every other feature stays below 7.
	/// </summary>
	public enum OrbFeature
	{
		None,
		Special,
		OrbChanger,
		SquareRotator,
		TimeBooster,
		Bomb,
		Screw
	}
}
