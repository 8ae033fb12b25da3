/*
 * Keeps the signed-in player and a list of friends with scores, levels and pictures, and builds a
 * score-ordered leaderboard from them. SetUser resets the list when the id changes and restores
 * friends cached in PlayerPrefs under one key. It can also ask aBackendController for fresh data,
 * which DidLoadFriendsInfo merges, sorts and pushes to the two scroll lists. New friends with ids
 * longer than one character get their picture fetched by a coroutine. The constructor sets the
 * static main, so the last constructed instance is the one other code reaches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using calvovo;

public class aFriendsController : MonoBehaviour 
{
	private aPlayerInfo currentUser;
	private List<aPlayerInfo> friendsList = new List<aPlayerInfo>();
	
	public static aFriendsController main;
	private static string keyLocalFriends = "LocalFriends";
	
	const int scrollSize = 20;
	
	public aFriendsController()
	{
		main = this;
	}
	
	public void SetUser(string id, string name, int score, int level, bool reloadFriends=false)
	{
		// Return if it's the same user
		if (main.currentUser!=null && main.currentUser.id==id) {
			currentUser.name	= name;
			currentUser.score	= score;
			currentUser.level	= level;
			
			if (reloadFriends) {
				aBackendController.main.LoadFriendsInfo(id);
			}
			return;
		}
		
		// Remove current user if there's one
		if (currentUser != null) {
			// The cache holds only one user's friends, so it is dropped when a different user is
			// set.
			PlayerPrefs.DeleteKey(keyLocalFriends);
			currentUser = null;
		}
		
		// Create user instance
		currentUser = new aPlayerInfo(id, name, score, level);
		friendsList.Clear();
		
		if (!LoadLocalInfo()) {
			SaveLocalInfo();
		}
		
		if (reloadFriends) {
			aBackendController.main.LoadFriendsInfo(id);
		}
	}
	
	public void SetLocalUser()
	{
		currentUser = null;
		friendsList.Clear();
	}
	
	public void SetUserInfo(int score, int level)
	{
		currentUser.score		= score;
		currentUser.level		= level;
	}
	
	/// <summary>
	/// Returns -1 for the current user's own id, 1 after updating an existing entry in place, and 0
	/// after appending; ids are matched exactly, so an id is never listed twice.
	/// </summary>
	private int AddFriend(string id, string name, int score, int level)
	{
		if (id == currentUser.id) {
			return -1;
		}
		
		foreach (aPlayerInfo friend in this.friendsList) {
			if (friend.id == id) {
				friend.name = name;
				friend.score = score;
				friend.level = level;
				return 1;
			}
		}
		
		this.friendsList.Add(new aPlayerInfo(id, name, score, level));
		if (id.Length>1) {
			LoadFriendPicture(id);
		}
		
		return 0;
	}
	
	/// <summary>
	/// Updates score and level of a listed friend and returns 0, or returns 1 if the id is not
	/// listed; the name is left as it was.
	/// </summary>
	private int SetFriendInfo(string id, int score, int level)
	{
		foreach (aPlayerInfo friend in this.friendsList) {
			if (friend.id == id) {
				friend.score = score;
				friend.level = level;
				return 0;
			}
		}
		
		return 1;
	}
	
	/// <summary>
	/// Same as SetFriendInfo, but an unknown id is passed to AddFriend, and 1 then means it was
	/// added or rejected as the current user.
	/// </summary>
	private int SetFriendInfo2(string id, string name, int score, int level)
	{
		foreach (aPlayerInfo friend in this.friendsList) {
			if (friend.id == id) {
				friend.score = score;
				friend.level = level;
				return 0;
			}
		}

		AddFriend(id, name, score, level);
		return 1;
	}
	
	// LOCAL SAVES
	
	private bool LoadLocalInfo()
	{
		if (!PlayerPrefs.HasKey(keyLocalFriends)) {			
			return false;
		}
		
		string savedData	= PlayerPrefs.GetString(keyLocalFriends, string.Empty);
		// The expected format is {userId={f1;f2;...}}, written by SaveLocalInfo, so the top split
		// must give exactly two parts, the first this user's id.
		string[] savedDatas	= Serialize.GetParts(savedData, '=');
		
		if (savedDatas.Length != 2 || savedDatas[0] != currentUser.id) {
			return false;
		}
		
		// Malformed entries are skipped, and the cache is rewritten afterwards from the friends
		// that did parse, which drops the bad entries from storage.
		bool wrongData		= false;
		string[] friends	= Serialize.GetParts(savedDatas[1], ';');
		
		for (int i = 0; i < friends.Length; i++) {
			string[] friend = Serialize.GetParts(friends[i], ',');
			if (friend.Length != 4) {
				wrongData = true;
				continue;
			}
			
			// Parse.Int is given 0 as the fallback for score and level.
			AddFriend(friend[0], friend[1], Parse.Int(friend[2], 0), Parse.Int(friend[3], 0));
		}

		if (wrongData)
		{
			SaveLocalInfo();
		}
		
		return true;
	}
	
	private void SaveLocalInfo()
	{
		if (friendsList == null || friendsList.Count == 0) {
			return;
		}
		
		string friends = friendsList[0].ToString();
		// Stores at most scrollSize-1 = 19 friends, the same number GetLeaderboard shows; with
		// user u and friends A and B the string is {u={{A,...};{B,...}}}.
		for (int i=1; i<friendsList.Count && i < (scrollSize-1); i++) {
			friends += ";"+friendsList[i].ToString();
		}
		
		PlayerPrefs.SetString(keyLocalFriends, "{"+currentUser.id+"={"+friends+"}}");
	}
	
	// PICTURES MANAGEMENT
	public void DidAddFriends()
	{
		aBackendController.main.LoadFriendsInfo(currentUser.id);
	}
	
	public void LoadFriendPicture(string id)
	{
		Tool.Log("aFriendsController.LoadFriendPicture(id: "+id+")");
		
		// Requests the friend's square profile picture from the Facebook Graph API by id.
		WWW www = new WWW("https://graph.facebook.com/" + id + "/picture?type=square");
		StartCoroutine(DidLoadFriendPicture(www, id));
	}
	
	public IEnumerator DidLoadFriendPicture(WWW request, string id)
	{
		Tool.Log("aFriendsController.DidLoadFriendPicture()");
		
		// Yielding the WWW suspends the coroutine until the download has finished.
		yield return request;
		
		if (request.error == null && request.texture != null) {
			// Uses the bottom-left 50x50 pixels, a centre pivot and 64 pixels per unit; if no
			// listed friend has this id, the sprite is not stored.
			Sprite sprite = Sprite.Create(request.texture, new Rect(0, 0, 50, 50), Vector2.one*0.5f, 64);
			
			foreach (aPlayerInfo friend in this.friendsList) {
				if (friend.id == id) {
					friend.picture = sprite;
					break;
				}
			}
		}
	}
	
	// FRIENDS MANAGEMENT
	
	public void DidLoadFriendsInfo(string message)
	{
		Tool.Log("aFriendsController.DidLoadFriendsInfo(message: "+message+")");

		// Friends are separated by ';' and each splits into id, name, score and level; entries
		// without exactly four parts are ignored.
		string[] friendsData = message.Split(';');
		foreach (string friendData in friendsData) {
			string[] friend = Serialize.GetParts(friendData, ',');
			if (friend.Length != 4) {
				continue; 
			}
			
			int level = Parse.Int(friend[3], 0);
			// The reported level is passed through AccStatus.GetMaxLevel before it is stored.
			int availableLevel = AccStatus.GetMaxLevel(level);
			
			AddFriend(friend[0], friend[1], Parse.Int(friend[2], 0), availableLevel);
		}
		SortFriends();
		
		AppController.Default.mainScrollList.Refresh();
		AppController.Default.endScrollList.Refresh();
	}
	
	public void RefreshScores()
	{
		Tool.Log("aFriendsController.RefreshScores()");
		
		if (currentUser!=null) {
			aBackendController.main.LoadFriendsInfo(currentUser.id);
		}
	}
	
	public void SortFriends()
	{
		// Only the first scrollSize-1 positions are settled in descending score order, which is
		// all GetLeaderboard reads; the rest stay unordered. Example: scores 3,9,5 become 9,3,5 at
		// i=0 and then 9,5,3 at i=1.
		for (int i = 0; i < (scrollSize - 1) && i < friendsList.Count-1; i++) {
			for (int j = i + 1; j < friendsList.Count; j++) {
				if (friendsList[i].score < friendsList[j].score) {
					aPlayerInfo temp = friendsList[i];
					
					friendsList[i] = friendsList[j];
					friendsList[j] = temp;
				}
			}
		}
	}
	
	public aPlayerInfo[] GetLeaderboard()
	{
		Tool.Log("aFriendsController.GetLeaderboard()");
		
		aPlayerInfo[] list;
		
		// With 20 or more friends the array holds 19 friends plus the user.
		if (friendsList.Count >= scrollSize) {
			list = new aPlayerInfo[scrollSize];
		} else {
			// -1 on friendsList but +1 on size for user
			list = new aPlayerInfo[friendsList.Count+1];
		}
	
		bool includedUser = false;
		int index = 0;
		
		for (int i = 0; i < friendsList.Count && i < (scrollSize - 1); i++){
			
			// The user goes in before the first friend whose score is not higher, so a tie ranks
			// the user first.
			if (!includedUser && currentUser.score >= friendsList[i].score) {
				list[index] = currentUser;
				index++;
				
				includedUser = true;
			}
			
			list[index] = friendsList[i];
			index++;
		}
		
		// If every shown friend outscored the user, the user takes the last slot. Example: with 25
		// friends all above the user, friends fill indices 0 to 18 and the user index 19.
		if (!includedUser) {
			list[list.Length-1] = currentUser;
		}

		return list;
	}
	
	/// <summary>
	/// Returns the picture of the first friend at exactly this level whose picture has loaded, or
	/// null.
	/// </summary>
	public Sprite GetPictureForLevel(int level)
	{
		foreach (aPlayerInfo friend in friendsList){
			if (friend.level == level && friend.picture != null) {
				return friend.picture;
			}
		}
		
		return null;
	}
	
	public class aPlayerInfo
	{
		public string id;
		public string name;
		public int score;
		public int level;

		public Sprite picture;
		
		public aPlayerInfo(string id, string name)
		{
			this.id = id;
			this.name = name;
		}
		
		public aPlayerInfo(string id, string name, int score, int level)
		{
			this.id = id;
			this.name = name;
			this.score = score;
			this.level = level;
		}
		
		public override string ToString()
		{
			// SaveLocalInfo stores this braced, comma-separated form, and LoadLocalInfo splits it
			// back into four parts.
			return "{"+id+","+name+","+score+","+level+"}";
		}
	}
}
