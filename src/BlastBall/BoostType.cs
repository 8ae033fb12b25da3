namespace BlastBall
{
	/// <summary>
	/// The ten boosts. Each value is the boost's id: its bit in the saved selection and its index
	/// in the boost titles, which is what TableScript compares them with.
	/// </summary>
	public enum BoostType
	{
		Unscrew = 0,
		SuperFinish = 1,
		Defuse = 2,
		Undo = 3,
		SuperStart = 4,
		ExtraScore = 5,
		ExtraBalls = 6,
		MultiplierMaximiser = 7,
		MultiplierCooldown = 8,
		Multiplier6x = 9
	}
}
