/*
 * Process-wide static state read and written directly by other code: version strings, locale,
 * login and session identifiers, the chosen server, a time offset and feature toggles. The server
 * name in serverSelected drives two things here: the base URL looked up in serverDict and the ID
 * returned by GetGameID.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ApplicationVO
{
    public const int FEATURE_QUEST = 101;
    public const int FEATURE_GUILD_BOSS = 102;
    public const int FEATURE_ARENA = 103;
    public const int FEATURE_CITY_EVENT = 104;
    public const int FEATURE_VIP = 105;

    public static string gameVersion = Versions.game_version;
    public static string stringVersion = "0.0.0";
    public static string gdsVersion = "0.0.0";    
    public static string locale = "en";
	public static string naid = string.Empty;	
    public static string loginToken;
    /// <summary>
    /// Keys are the names serverSelected can hold, and each literal value is a base URL ending in a
    /// slash.
    /// </summary>
    public static Dictionary<string, string> serverDict = new Dictionary<string, string>{
        {"Dev", Versions.devServerUrl},
        {"DevA", "http://10.80.128.64/cardserver/public/"},
        {"GH", "http://10.80.129.254/cardserver/public/"},
        {"Alpha(w2)", "http://w2.cardserver.example/cardserver/public/"},
        {"Beta", "https://beta.cardgame.example/public/"},
        {"Delta", "https://delta.cardgame.example/public/"},
        {"Audio", "http://stage.cardgame.example/public/"},
        {"Prod", "https://www.cardgame.example/public/"},
        {"W1", "http://w1.cardserver.example/cardserver/public/"},
        {"W3", "http://w3.cardserver.example/cardserver/public/"},
        {"W4", "http://w4.cardserver.example/cardserver/public/"},
        {"W5", "http://w5.cardserver.example/cardserver/public/"},
        {"W6", "http://w6.cardserver.example/cardserver/public/"},
        {"W7", "http://w7.cardserver.example/cardserver/public/"},
        {"W8(Hotfix)", "http://w8.cardserver.example/cardserver/public/"},
    };
    public static string serverSelected = "Dev";
    public static string apiServer;
    public static string rootServer;
    public static string appUrl;
    public static string cdnUrl;
    public static string gangster;
    public static string sessionId;
    public static string playerId;
    public static string capitalId;
    public static string waterDragonOutpostId;
    public static int serverTimeStamp;
    public static int deltaTime;
    public static ChatInfoVO chatInfo;
    public static string item_group;

    public static bool ForbidServerURLRedirection = false;

    /// <summary>
    /// A null FeatureToggle, or a feature missing from it, counts as on. A present entry is on only
    /// when its value is 0, so {103: 1} turns FEATURE_ARENA off.
    /// </summary>
    public static bool IsFeatureOn(int feature)
    {
        if (FeatureToggle == null) return true;
        int toggleValue;
        bool gotValue = FeatureToggle.TryGetValue(feature, out toggleValue);
        if (gotValue)
        {
            return toggleValue == 0;
        }
        return true;
    }
    public static Dictionary<int, int> FeatureToggle;
	
	/// <summary>
	/// Adds deltaTime to the local Unix time from ToUnixTime; with deltaTime 0 the result is plain
	/// local time.
	/// </summary>
	public static int currentTimestamp()
	{
		return PrivetorUtilities.Utils.ToUnixTime(System.DateTime.Now) + ApplicationVO.deltaTime;
	}
       
    public static string UDID = "231004";
    public static string mobileId = "";
    public static string uid = null;
    public static string world = null;
	
	/// <summary>
	/// Clears only uid and world; session, server and toggle fields keep their values.
	/// </summary>
	public static void OnDestroy()
	{
        uid = null;
        world = null;
	}

    /// <summary>
    /// Compares serverSelected exactly. Any name other than "Prod" or "Delta", including every
    /// other serverDict key, returns the third ID.
    /// </summary>
    public static string GetGameID()
    {
        if (serverSelected == "Prod")
        {
            return "137";
        }
        else if (serverSelected == "Delta")
        {
            return "1309";
        }
        else
        {
            return "1057";
        }
    }

    public static bool IsProductServer()
    {
        return serverSelected == "Prod";
    }
}
