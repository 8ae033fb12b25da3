/*
 * Keeps a list of offline session records in PlayerPrefs and tracks which one is current. The
 * constructor publishes the instance as Default and loads the records right away. Each record is
 * three hex strings under indexed keys, plus a count key and a stored current index. Loading
 * rebuilds the list, and if any record is incomplete it deletes all keys and rewrites the list
 * without gaps. UpdateCurrentSession and DidSaveCurrentSession pass straight through to whichever
 * session was chosen or created during loading.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AppSettings : MonoBehaviour
{
	int[] selectedBoosts = null;
	GameSave currentSave;
	List<OfflineSession> offlineSessions;
	OfflineSession currentSession = null;
	int currentSessionIndex=0;
	
	public static AppSettings Default;
	
	public AppSettings() : base()
	{
		Default = this;
		LoadOfflineSessions();
	}
	
	private void LoadOfflineSessions()
	{
		// The count and stored current index default to 0 when absent, so a first run goes
		// straight to creating a fresh session.
		int count = PlayerPrefs.GetInt("off", 0);
		currentSessionIndex = PlayerPrefs.GetInt("off1", 0);
		currentSession = null;
		if(count > 0)
		{
			offlineSessions = new List<OfflineSession>(count+1);
			int errors = 0;
			for(int i=0; i<count; i++)
			{
				// A record needs all three keys; a partial one is skipped and counted so the list
				// can be compacted below.
				bool checkFoundRecord = PlayerPrefs.HasKey("off1" + i) && PlayerPrefs.HasKey("off2" + i) && PlayerPrefs.HasKey("off3" + i);
				if(!checkFoundRecord)
				{
					errors ++;
					Debug.Log("Errors while loading offline session number " + i);
					continue;
				}
				
				// Values are written with the "{0:X}" format, so they are read back in base 16.
				ulong initialSave = Convert.ToUInt64(PlayerPrefs.GetString("off1" + i), 16);
				ulong currentSave = Convert.ToUInt64(PlayerPrefs.GetString("off2" + i), 16);
				ulong uid = Convert.ToUInt64(PlayerPrefs.GetString("off3" + i), 16);
				
				OfflineSession record = new OfflineSession(initialSave, currentSave, uid);
				offlineSessions.Add(record);
				// The stored index is matched against i+1, then reduced by the records skipped so
				// far. For example, stored index 3 matches i=2, and with one earlier record
				// skipped it becomes 2.
				if(currentSession==null && (i+1) == currentSessionIndex) 
				{
					currentSession = record;
					currentSessionIndex -= errors;
				}
			}
			if(errors>0)
			{
				// Delete runs first, while the keys still use the old indices. The rewrite then
				// stores the compacted list from index 0 with a new count.
				DeleteOfflineSessions(count);
				SaveOfflineSessions();
			}
		}
		else offlineSessions = new List<OfflineSession>(1);
		
		// check for new session need (updating session)
		if(currentSession==null)
		{
			// No stored record matched, so a new session is appended and its list position becomes
			// the current index.
			currentSession = new OfflineSession();
			offlineSessions.Add(currentSession);
			currentSessionIndex = offlineSessions.Count - 1;
		}
		offlineSessions = null;
	}
	
	// delete only records
	private void DeleteOfflineSessions(int count)
	{
		// Clears only the indexed record keys and the count; the stored current index key is left
		// as it is.
		if(count<=0) return;
		
		for(int i=0; i<count; i++)
		{
			PlayerPrefs.DeleteKey("off1"+i);
			PlayerPrefs.DeleteKey("off2"+i);
			PlayerPrefs.DeleteKey("off3"+i);
		}
		PlayerPrefs.SetInt("off", 0);
	}
	
	// save only records
	private void SaveOfflineSessions()
	{
		PlayerPrefs.SetInt("off", offlineSessions.Count);
		for(int i=0; i<offlineSessions.Count; i++)
		{
			PlayerPrefs.SetString("off1"+i, string.Format("{0:X}",offlineSessions[i].InitialSave));
			PlayerPrefs.SetString("off2"+i, string.Format("{0:X}",offlineSessions[i].CurrentSave));
			PlayerPrefs.SetString("off3"+i, string.Format("{0:X}",offlineSessions[i].UserID));
		}
	}
	
	// current offline session save
	private void SaveCurrentSession()
	{
		// Writes only the slot at currentSessionIndex, using the same hex format as the full save.
		int i = currentSessionIndex;
		PlayerPrefs.SetString("off1"+i, string.Format("{0:X}",offlineSessions[i].InitialSave));
		PlayerPrefs.SetString("off2"+i, string.Format("{0:X}",offlineSessions[i].CurrentSave));
		PlayerPrefs.SetString("off3"+i, string.Format("{0:X}",offlineSessions[i].UserID));
	}
	public void UpdateCurrentSession(ulong code)
	{ currentSession.Update(code); }
	
	public void DidSaveCurrentSession()
	{ currentSession.DidSave(); }
}
