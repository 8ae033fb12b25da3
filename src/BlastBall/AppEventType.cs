namespace BlastBall
{
	/// <summary>
	/// What an AppEvent reports to the view. Each type is read back with its own accessors (see
	/// AppEvent and GameSession).
	/// </summary>
	public enum AppEventType
	{
		PlaceOrb,
		MoveSquare,
		UseSpecial,
		DefuseBomb,
		UnscrewOrb,
		RemoveOrb,
		PassOrb,
		UpgradeOrb,
		UpgradeOrb2,
		UberUpgradeOrb,
		ChangeOrbType,
		OrbExplosion,
		UberExplosion,
		ScoreBubble,
		MultiplierFly,
		EndGame,
		PowerSquareTick,
		CircleEffect,
		ComboFly,
		ElectricUberEffect,
		UberEffect,
		NewUberBall
	}
}
