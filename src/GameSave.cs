/// <summary>
/// A save packed into 64 bits, so that OfflineSession can compare saves by their codes and
/// AppSettings can store them as hex strings.
/// </summary>
public class GameSave
{
	public int level;
	public int highScore;
	/// <summary>
	/// One entry per boost, non-zero when it is taken; null for none.
	/// </summary>
	public int[] boosts;

	public GameSave(int level, int highScore, int[] boosts)
	{
		this.level = level;
		this.highScore = highScore;
		this.boosts = boosts;
	}

	/// <summary>
	/// The high score in the upper 32 bits, the level in bits 16–31 and boost i in bit i (at most
	/// 16 boosts). The empty save (0, 0, null) gives 0.
	/// </summary>
	public ulong Code
	{
		get {
			ulong code = ((ulong)(uint)highScore << 32) | ((ulong)(level & 0xFFFF) << 16);
			if(boosts != null) {
				for(int i=0; i<boosts.Length && i<16; i++) {
					if(boosts[i] != 0)
						code |= 1UL << i;
				}
			}
			return code;
		}
	}
}
