/*
 * Sends user data to backend PHP scripts by HTTP POST and forwards the replies to AccSession and
 * aFriendsController. Each public method builds a WWWForm whose values go through
 * calvovo.Tool.Encrypt with a per-field key, adds the code field, posts to url plus a script name
 * and starts a coroutine on this component. Each coroutine waits for its request, then either
 * decodes the reply with keyInfo and hands it on, or only logs the error, so callers get no
 * failure callback.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// connect with our servers (AWS) - to save user's data (for all devices/facebook)
/// and export highscore
/// </summary>
public class aBackendController : MonoBehaviour
{
    // public
    public static aBackendController main;
    
    // private
    private readonly string url = System.Environment.GetEnvironmentVariable("BACKEND_URL") ?? "http://backend.example/";
    /// <summary>
    /// Sent unencrypted as field "c" with every request.
    /// </summary>
    private readonly string code = "API_CODE_PLACEHOLDER";
    
    private readonly string keyId = "KEY_ID_PLACEHOLDER";
    private readonly string keySessionCurrent = "KEY_SESSION_CURRENT_PLACEHOLDER";
    private readonly string keySessionPrev = "KEY_SESSION_PREV_PLACEHOLDER";
    private readonly string keyScore = "KEY_SCORE_PLACEHOLDER";
    private readonly string keyLevel = "KEY_LEVEL_PLACEHOLDER";
    private readonly string keyDate = "KEY_DATE_PLACEHOLDER";
    private readonly string keyStats = "KEY_STATS_PLACEHOLDER";
    
    private readonly string keyInfo = "KEY_INFO_PLACEHOLDER";

    //
    //
    //#############################################################################################################
    public aBackendController ()
    {
        // Whichever instance was constructed last is the one reachable through main.
        main = this;
    }

    // calls from AccSession
    //
    public void LoadInfoForUser (string userId)
    {
        WWWForm form = new WWWForm();
        form.AddField("b", calvovo.Tool.Encrypt(userId, keyId));
        form.AddField("c", code);

        WWW www = new WWW(url+"bb_2l.php", form);
        StartCoroutine(DidLoadInfo(www));
    }

    private IEnumerator DidLoadInfo(WWW request)
    {
        // Yielding a WWW suspends the coroutine until the download finishes, so error and text are
        // read only after completion.
        yield return request;

        if (request.error == null)
        {
            AccSession.DidLoadInfo(calvovo.Tool.Decrypt(request.text, keyInfo));
        }
        else
        {
            Debug.Log("aBackendController.DidLoadInfo() - error: " +request.error);
        }
    }

    public void UpdateUserInfo (string userId, string userName, string sessionId, string prevSessionId, int score, int level, string dateInfo, string stats)
    {
        WWWForm form = new WWWForm();

        // Parts are joined with '=' in this fixed order: name, previous session, current session,
        // date, stats, level, id, score; only userName is not encrypted.
        string userInfo = userName + "=" + 
                    calvovo.Tool.Encrypt(prevSessionId, keySessionPrev) + "=" + 
                    calvovo.Tool.Encrypt(sessionId, keySessionCurrent) + "=" + 
                    calvovo.Tool.Encrypt(dateInfo, keyDate) + "=" + 
                    calvovo.Tool.Encrypt(stats, keyStats) + "=" + 
                    calvovo.Tool.Encrypt(level.ToString(), keyLevel) + "=" + 
                    calvovo.Tool.Encrypt(userId, keyId) + "=" + 
                    calvovo.Tool.Encrypt(score.ToString(), keyScore);

        form.AddField("b", userInfo);
        form.AddField("c", code);
        
        WWW www = new WWW(url+"bb_2u.php", form);
        StartCoroutine(DidUpdateInfo(www));
    }

    private IEnumerator DidUpdateInfo(WWW request)
    {
        yield return request;
        
        if (request.error == null)
        {
            AccSession.DidUpdateInfo(calvovo.Tool.Decrypt(request.text, keyInfo));
        }
        else
        {
            Debug.Log("aBackendController.DidLoadInfo() - error: " +request.error);
        }
    }


    public void AddFriends (string userId, string friendIds)
    {
        WWWForm form = new WWWForm();
        form.AddField("b", calvovo.Tool.Encrypt(userId, keyId));
        // The friend id list is encrypted with keyInfo rather than a key of its own.
        form.AddField("bb", calvovo.Tool.Encrypt(friendIds, keyInfo));
        form.AddField("c", code);
        
        WWW www = new WWW(url+"bb_2af.php", form);
        StartCoroutine(DidAddFriends(www));
    }

    private IEnumerator DidAddFriends(WWW request)
    {
        yield return request;
        
        if (request.error == null)
        {
            // The reply is read as a number; only a value of 1 or more notifies
            // aFriendsController, otherwise nothing happens.
            int i = calvovo.Parse.Int(request.text, 0);

            if (i >= 1)
                aFriendsController.main.DidAddFriends();
        }
        else
        {
            Debug.Log("aBackendController.DidLoadInfo() - error: " +request.error);
        }
    }

    public void LoadFriendsInfo (string userId)
    {
        WWWForm form = new WWWForm();
        form.AddField("b", calvovo.Tool.Encrypt(userId, keyId));
        form.AddField("c", code);
        
        WWW www = new WWW(url+"bb_2f.php", form);
        StartCoroutine(DidLoadFriendsInfo(www));
    }

    private IEnumerator DidLoadFriendsInfo(WWW request)
    {
        yield return request;
        
        if (request.error == null)
        {
            aFriendsController.main.DidLoadFriendsInfo(calvovo.Tool.Decrypt(request.text, keyInfo));
        }
        else
        {
            Debug.Log("aBackendController.DidLoadInfo() - error: " +request.error);
        }
    }
}
