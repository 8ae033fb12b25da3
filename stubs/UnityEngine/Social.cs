// Stand-in for the Unity engine's Social API (UnityEngine.SocialPlatforms): only the local user's
// name, which the host side (EngineHost.LocalUserName) sets when the Google Play stand-in signs in.
// Written from the game's callers, not from Unity's source; only the members the scripts use.

namespace UnityEngine.SocialPlatforms {
	public interface IUserProfile {
		string userName { get; }
	}

	public interface ILocalUser : IUserProfile {
	}

	public interface IAchievement {
	}

	public interface ILeaderboard {
	}
}

namespace UnityEngine {
	using UnityEngine.SocialPlatforms;

	public static class Social {
		sealed class LocalUser : ILocalUser {
			public string userName { get { return EngineHost.LocalUserName; } }
		}

		static readonly LocalUser user = new LocalUser();

		public static ILocalUser localUser { get { return user; } }
	}
}
