/*
 * Keeps one player's level, high score, coins and two ten-entry boost arrays, along with a chain
 * of earlier sessions. Serialize writes the previous session first, then '>', then id, level, high
 * score, unlocked boosts, coins and current boosts separated by ';'. The static current property
 * loads on first use from PlayerPrefs, where sessions sit under keySessionId plus a number and
 * keySessionCount holds how many exist.
 */
using UnityEngine;
using System;

public class aSession
{
	static readonly string keySessionCount = "s92";
	static readonly string keyCurrentSession = "s04";
	static readonly string keySessionId = "s";

	long sessionId;
	aSession prevSession;

	public int level;
	public int highScore;
	public int coins;
	
	public static aSession currentSession;
	public int[] unlockedBoosts = new int[10];
	public int[] currentBoosts = new int[10];

	public aSession()
	{

	}

	public aSession(string serialization)
	{
		Deserialize(serialization);
	}

	private static long MakeId()
	{
		DateTime date = DateTime.Now;
		// DateTime ticks are 100 ns, so the id counts 100 µs steps of local time.
		long id = date.Ticks/1000;
		return id;
	}
	
	public string Serialize()
	{
		// ToString is Serialize, so earlier sessions nest in front of this one; '0' stands for
		// none.
		string serialization = (prevSession == null ? "0" : prevSession.ToString())
			+ ">"
			+ sessionId + ";" + level + ";" + highScore + ";" + calvovo.Serialize.IntArray(unlockedBoosts) + ";" + coins + ";" + calvovo.Serialize.IntArray(currentBoosts);

		return serialization;
	}
	
	public bool Deserialize(string serialization)
	{
		string[] subParts = serialization.Split('>');
		// The part before '>' builds the earlier session; "0", or no '>', means there is none.
		prevSession = subParts.Length > 1 && subParts[0] != "0" ? new aSession(subParts[0]) : null;

		return false;
	}

	public override string ToString()
	{
		return Serialize();
	}

	private static void VerifyLocalSessions()
	{
		int localSessionCount = 0;

		if(PlayerPrefs.HasKey(keySessionCount))
			localSessionCount = PlayerPrefs.GetInt(keySessionCount);
		
		if(localSessionCount > 0)
		{
			for(int i=0; i<localSessionCount; i++)
			{
				string sessionSerialization = PlayerPrefs.GetString(keySessionId + i);
				Debug.Log("session: " + sessionSerialization);
			}
		}
	}

	private static void LoadCurrentSession()
	{
		if(!PlayerPrefs.HasKey(keyCurrentSession))
			VerifyLocalSessions();
		
		// With the key absent GetInt gives 0, so session 0 is read.
		int currentSessionIndex = PlayerPrefs.GetInt(keyCurrentSession);
		string currentSessionSerialization = PlayerPrefs.GetString(keySessionId + currentSessionIndex);
		
		Debug.Log("session: " + currentSessionSerialization);
	}

	public static void SaveCurrentSession()
	{

	}
	
	public static aSession current
	{
		get
		{
			if(currentSession == null)
				LoadCurrentSession();
			
			return currentSession;
		}
	}
}
