/// <summary>
/// Holds a user id and two save codes: the one at the last save and the latest one. Update replaces
/// only the current code, and DidSave copies it into InitialSave. The parameterless constructor
/// starts both at the code of a GameSave built from zeros and null.
/// </summary>
public class OfflineSession
{
	private ulong initialSave;
	private ulong currentSave;
	private ulong userID;
	
	public OfflineSession()
	{
		ulong code = new GameSave(0, 0, null).Code;
		this.initialSave = code;
		this.currentSave = code;
		this.userID = 0;
	}

	public OfflineSession(ulong initialSave, ulong currentSave, ulong userID)
	{
		this.initialSave = initialSave;
		this.currentSave = currentSave;
		this.userID = userID;
	}

	public ulong InitialSave {
		get { return initialSave; }
	}

	public ulong CurrentSave {
		get { return currentSave; }
	}

	public ulong UserID {
		get { return userID; }
	}

	public void Update(ulong code)
	{
		currentSave = code;
	}

	public void DidSave()
	{
		initialSave = currentSave;
	}
}
