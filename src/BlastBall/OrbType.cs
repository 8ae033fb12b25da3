namespace BlastBall
{
	/// <summary>
	/// Colour of a ball. Black shows purple and White yellow; Gray (über) matches either in a row.
	/// OrbInfo packs it as info % 4, so the values stay within 0..3, None first.
	/// </summary>
	public enum OrbType
	{
		None,
		Black,
		White,
		Gray
	}
}
