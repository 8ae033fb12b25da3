using UnityEngine;
using System;
using calvovo;

/// <summary>
/// The player's account: the local player, or a Facebook user whose progress is also kept on the
/// game's server. Every save gets a new session id; the server takes an update only when its
/// prevSessionId is the session the server holds, so two devices cannot overwrite each other
/// unseen.
///
/// Local record (PlayerPrefs "ont" for the local player; "ssa" for the signed-in account whose id
/// is in "ccd"): "sessionId;syncedId;score;level;dateInfo;stats", syncedId being the session the
/// server last held.
///
/// What the server answers to LoadInfoForUser (bb_2l.php) and UpdateUserInfo (bb_2u.php), once
/// decrypted: the record it holds for the user after the request, "sessionId;score;level;dateInfo;
/// stats", each field as UpdateUserInfo sent it, or "" when it holds none. score is the best score,
/// level is Levels, dateInfo and stats are AccStatus.DateInfo and AccStatus.Stats.
/// </summary>
public static class AccSession
{
	static readonly string keyAccSaves = "ssa";
	static readonly string keyLastAcc = "ccd";
	static readonly string keyAcc = "ont";

	static AccStatus currentStatus;
	static string userId = string.Empty;
	static string userName = string.Empty;
	static string sessionId = string.Empty;
	static string syncedId = string.Empty;

	public static AccStatus CurrentStatus
	{
		get {
			if(currentStatus == null)
				SetLocalUser();
			return currentStatus;
		}
	}

	/// <summary>
	/// Empty for the local player.
	/// </summary>
	public static string UserId
	{
		get { return userId; }
	}

	public static string UserName
	{
		get { return userName; }
	}

	/// <summary>
	/// A Facebook user: the account saved on this device, or at a first login here the local
	/// player's progress, which the account takes over. Then the server's record is asked for.
	/// </summary>
	public static void SetUser(string id, string name)
	{
		Tool.Log("AccSession.SetUser(id: " + id + ", name: " + name + ")");
		userId = id;
		userName = name;
		if(PlayerPrefs.GetString(keyLastAcc, string.Empty) == id) {
			Load(PlayerPrefs.GetString(keyAccSaves, string.Empty));
		} else {
			Load(PlayerPrefs.GetString(keyAcc, string.Empty));
			syncedId = string.Empty;
		}
		aBackendController.main.LoadInfoForUser(id);
	}

	public static void SetLocalUser()
	{
		userId = string.Empty;
		userName = string.Empty;
		Load(PlayerPrefs.GetString(keyAcc, string.Empty));
	}

	public static void SaveLocally()
	{
		// Ticks are 100 ns, so the id counts 100 µs steps, as aSession's.
		sessionId = (DateTime.Now.Ticks / 1000).ToString();
		WriteRecord();
	}

	/// <summary>
	/// The local player has no account on the server.
	/// </summary>
	public static void SaveToBackend()
	{
		if(userId.Length == 0)
			return;
		
		AccStatus s = CurrentStatus;
		aBackendController.main.UpdateUserInfo(userId, userName, sessionId, syncedId, s.score, s.Levels, s.DateInfo, s.Stats);
	}

	public static void DidLoadInfo(string decrypted)
	{
		Tool.Log("AccSession.DidLoadInfo(" + decrypted + ")");
		TakeInfo(decrypted);
	}

	public static void DidUpdateInfo(string decrypted)
	{
		Tool.Log("AccSession.DidUpdateInfo(" + decrypted + ")");
		TakeInfo(decrypted);
	}

	/// <summary>
	/// The server's record is taken when another device saved after this one's last save reached
	/// the server, unless this device has progress of its own since and more games.
	/// </summary>
	static void TakeInfo(string info)
	{
		string[] parts = Serialize.GetParts(info, ';');
		if(parts.Length != 5)
			return;
		
		string serverId = parts[0];
		if(serverId != sessionId) {
			AccStatus server = AccStatus.Read(parts[1], parts[3], parts[4]);
			if(sessionId == syncedId || server.games > CurrentStatus.games) {
				currentStatus = server;
				sessionId = serverId;
			}
		}
		syncedId = serverId;
		WriteRecord();
	}

	static void Load(string record)
	{
		string[] parts = Serialize.GetParts(record, ';');
		if(parts.Length == 6) {
			sessionId = parts[0];
			syncedId = parts[1];
			currentStatus = AccStatus.Read(parts[2], parts[4], parts[5]);
		} else {
			sessionId = string.Empty;
			syncedId = string.Empty;
			currentStatus = new AccStatus();
		}
	}

	static void WriteRecord()
	{
		AccStatus s = CurrentStatus;
		string record = sessionId + ";" + syncedId + ";" + s.score + ";" + s.Levels + ";" + s.DateInfo + ";" + s.Stats;
		if(userId.Length == 0) {
			PlayerPrefs.SetString(keyAcc, record);
		} else {
			PlayerPrefs.SetString(keyAccSaves, record);
			PlayerPrefs.SetString(keyLastAcc, userId);
		}
	}
}
