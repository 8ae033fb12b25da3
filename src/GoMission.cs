/// <summary>
/// The table of the 250 "Go" levels of the mission map (GoSession keeps their status). The time
/// limits follow a plain rule: 60 s, 5 s less every 25 levels.
/// </summary>
public class GoMission
{
	public struct Level
	{
		/// <summary>
		/// The time for three dots, in seconds; twice that gives two.
		/// </summary>
		public float timer;
	}

	public const int levelCount = 250;

	public static Level[] info = MakeInfo();

	static Level[] MakeInfo()
	{
		Level[] levels = new Level[levelCount];
		for(int i=0; i<levelCount; i++)
			levels[i].timer = 60f - 5f * (i / 25);
		return levels;
	}
}
