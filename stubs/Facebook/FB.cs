// A stand-in for the Facebook SDK: only the calls aFacebookController makes. Login succeeds for the
// account of the FACEBOOK_ACCOUNT setting ("id:name:friendId,friendId,...") and is refused without
// it; the friends list is the one that setting names.
using System;

namespace Facebook
{
	public static class FB
	{
		static bool isInitialized;
		static string userId;
		static string userName;
		static string[] friendIds = new string[0];

		public static bool IsLoggedIn { get { return userId != null; } }
		public static string UserId { get { return userId; } }
		public static string UserName { get { return userName; } }

		// Called once an app start: the stand-in keeps no session from an earlier run.
		public static void Init(Action onInitComplete)
		{
			Logout();
			isInitialized = true;
			onInitComplete();
		}

		// Answers true once the account of the setting is logged in, false when it is refused.
		public static void Login(Action<bool> callback)
		{
			string account = Environment.GetEnvironmentVariable("FACEBOOK_ACCOUNT");
			string[] parts = string.IsNullOrEmpty(account) ? new string[0] : account.Split(new char[] {':'}, 3);
			if(!isInitialized || parts.Length < 2 || parts[0].Length == 0) {
				UnityEngine.Debug.Log("Facebook: login refused");
				callback(false);
				return;
			}
			userId = parts[0];
			userName = parts[1];
			friendIds = parts.Length > 2 ? parts[2].Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries) : new string[0];
			callback(true);
		}

		public static void Logout()
		{
			userId = null;
			userName = null;
			friendIds = new string[0];
		}

		// The ids of the logged-in user's friends; none when logged out.
		public static void GetFriends(Action<string[]> callback)
		{
			callback(IsLoggedIn ? (string[])friendIds.Clone() : new string[0]);
		}
	}
}
