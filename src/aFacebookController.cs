using UnityEngine;
using Facebook;
using calvovo;

/// <summary>
/// Facebook login for the friends leaderboard and the account kept on the server. The last login is
/// remembered in PlayerPrefs (the local log), so its account is used again at the next start, even
/// when Facebook cannot be reached.
/// </summary>
public class aFacebookController : MonoBehaviour {
	public static aFacebookController main;
	public static string Id;
	public static string Name;
	
	// The label of the Options Facebook button: "Facebook Login" or "Facebook Logout".
	public TextMesh facebookOptionText;
	
	static readonly string keyFacebookId = "fbi";
	static readonly string keyFacebookName = "fbn";
	
	public aFacebookController()	{
		main = this;
	}
	
	public bool IsLoggedIn	{
		get	{ return FB.IsLoggedIn; }
	}
	
	public bool HasLocalLog	{
		get	{ return PlayerPrefs.HasKey(keyFacebookId); }
	}
	
	/// <summary>
	/// Takes the account of the last login as the current one; false when there is none.
	/// </summary>
	public bool LoginWithLastSave()	{
		if(!HasLocalLog)	{
			return false;
		}
		Id = PlayerPrefs.GetString(keyFacebookId, string.Empty);
		Name = PlayerPrefs.GetString(keyFacebookName, string.Empty);
		return true;
	}
	
	public void Init()	{
		FB.Init(DidInit);
	}
	
	void DidInit()	{
		// A remembered account logs in again without asking, as the SDK does with a kept session.
		if(HasLocalLog)	{
			FB.Login(DidFacebookLogin);
		}
	}
	
	public void CheckState()	{
		facebookOptionText.text = LanguageScript.GetText(LanguageScript.StringType.ButtonLabels, IsLoggedIn || HasLocalLog ? 14 : 13);
	}
	
	public void Login()	{
		Tool.Log("aFacebookController.Login()");
		if(!IsLoggedIn)	{
			FB.Login(DidFacebookLogin);
		}
	}
	
	void DidFacebookLogin(bool success)	{
		if(!success)	{
			Tool.Log("aFacebookController: login refused");
			return;
		}
		Id = FB.UserId;
		Name = FB.UserName;
		PlayerPrefs.SetString(keyFacebookId, Id);
		PlayerPrefs.SetString(keyFacebookName, Name);
		AppController.Default.DidLogin();
	}
	
	public void Logout()	{
		Tool.Log("aFacebookController.Logout()");
		FB.Logout();
		PlayerPrefs.DeleteKey(keyFacebookId);
		PlayerPrefs.DeleteKey(keyFacebookName);
		Id = null;
		Name = null;
		AppController.Default.DidLogout();
	}
	
	/// <summary>
	/// Hands the friends' ids to the server, which links them to the user.
	/// </summary>
	public void LoadFriends()	{
		FB.GetFriends(DidLoadFriends);
	}
	
	void DidLoadFriends(string[] friendIds)	{
		if(friendIds.Length > 0)	{
			aBackendController.main.AddFriends(Id, string.Join(",", friendIds));
		}
	}
}
