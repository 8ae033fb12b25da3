/*
 * Keeps a per-level status array stored as a string in PlayerPrefs and exposed through the static
 * main, which is set on Awake. On first run, every 25th level from 25 to 225 starts at status 1,
 * and the array is saved at once.
 */
using UnityEngine;

public class GoSession : MonoBehaviour
{
	public int[] levelStatus;
	private static readonly string keySession = "SessionInfo";
	public static GoSession main;
	public void Awake ()
	{
		main = this;
		LoadInfo ();
	}
	
	public void LoadInfo ()
	{
		if (PlayerPrefs.HasKey (keySession)) {
			string info = PlayerPrefs.GetString (keySession);
			levelStatus = calvovo.Parse.IntArray (info, GoMission.levelCount);
		} else {
			levelStatus = new int[GoMission.levelCount];
			levelStatus [25] = 1;
			levelStatus [50] = 1;
			levelStatus [75] = 1;
			levelStatus [100] = 1;
			levelStatus [125] = 1;
			levelStatus [150] = 1;
			levelStatus [175] = 1;
			levelStatus [200] = 1;
			levelStatus [225] = 1;
			SaveInfo ();
		}
	}
	
	public void SaveInfo ()
	{
		PlayerPrefs.SetString (keySession, calvovo.Serialize.IntArray (levelStatus));
	}
	
	/// <summary>
	/// A status can only rise, but the array is saved even when it does not change.
	/// </summary>
	public void SetStatus (int level, int status)
	{
		int oldStatus = levelStatus [level];
		if (status > oldStatus) {
			levelStatus [level] = status;
		}
		
		SaveInfo ();
	}

	/// <summary>
	/// Returns the first level whose status is 0, or -1 when there is none.
	/// </summary>
	public int GetNextMission ()
	{
		for (int i=0; i<GoMission.levelCount; ++i) {
			if (levelStatus [i] == 0) {
				return i;
			}
		}
		return -1;
	}
}
