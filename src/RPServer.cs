/*
 * Connects Steam to the Sytenix score client. It reads the Steam account ID and persona name,
 * stores them in static fields and UserData, then authenticates with the score server, sending
 * that name. Static flags track Steam and server connection state, and handleInternetConnection
 * retries whichever step is still missing. Score posting and next-task queries map level names to
 * leaderboard IDs before calling Sytenix.
 */
using UnityEngine;
using NorsaRio;
using Steamworks;

public class RPServer : MonoBehaviour
{
	public static string SERVER_URL = "http://203.0.113.10/api/";
	public static string GAME_ID = "YOUR_GAME_ID";
	public static Platform PLATFORM = Platform.PC | Platform.Steam;
	public static string userName = string.Empty;
	public static string userID = string.Empty;
	public static bool isAuthenticated = false;
	public static bool isOnline = true;
	public static bool isConnectedToSteam = false;
	private static float connectTimer = 0;
	/// <summary>
	/// Each call either retries Steam or, once Steam is connected but the server is not, adds
	/// FlxG.elapsed to connectTimer. When the timer passes 8 it re-authenticates and resets the
	/// timer; with both connected the call does nothing.
	/// </summary>
	public static void handleInternetConnection () {
		if (!isConnectedToSteam) {
			connectSteam();
		} else {
			if (!isAuthenticated) {
				connectTimer += FlxG.elapsed;
				if (connectTimer > 8) {
					connectServer();
					connectTimer = 0;
				}
			}
			
		}
	}

	
	public static void connectSteam () {
		// Does nothing until SteamManager reports initialization, so handleInternetConnection
		// keeps calling it until then.
		if (SteamManager.Initialized) {
			isConnectedToSteam = true;
			Debug.Log("Steam Init Successful!");
			CSteamID id = SteamUser.GetSteamID();
			Debug.Log("Steam APP ID : " + SteamUtils.GetAppID().ToString() + " is id valid " + id.IsValid());
			AccountID_t accountID = id.GetAccountID();
			string name = SteamFriends.GetPersonaName();
			// The numeric account ID, as a string, becomes the user tag sent to the server as uid.
			userID = accountID.m_AccountID.ToString();
			Debug.Log("id " + id.ToString() + " , " + accountID.m_AccountID.ToString() + ", name " + name);
			setName(name, userID);
			// When this Const flag is set, every successful Steam connection resets all Steam
			// stats, and achievements too because true is passed.
			if (Const.RESET_ACHIEVEMENTS_EVERY_TIME_ON_GAME_LOAD) {
				SteamUserStats.ResetAllStats(true);
			}
			connectServer ();
		}
	}

	public static void setName (string s, string userID) {
		userName = s;
		UserData.playerName = userName;
		UserData.playerID = userID;
	}

	public static void connectServer () {
		// Uses AuthAndUpdateInfo with an empty avatar, so the name goes out together with
		// authentication. The callback sets isAuthenticated, which stops the retry timer in
		// handleInternetConnection.
		AuthenticateUser(userID, userName, string.Empty, AuthenticateUserWithNameCallback);
	}

	public static void AuthenticateUserWithNameCallback (AuthResponse response) {
		if (response.failed) {
			Debug.Log("Request failed - " + response.error);
			isAuthenticated = false;
		} else {
			Debug.Log("Connected Successfuly! Sent ID and name!");
			isAuthenticated = true;
		}
	}

	/// <summary>
	/// On success this variant also sends the name in a separate UpdateUserInfo request.
	/// </summary>
	public void AuthenticateUserCallback (AuthResponse response)
	{
		if (response.failed) {
			Debug.Log("Request failed - " + response.error);
			isAuthenticated = false;
		} else {
			Debug.Log("Connected Successfuly!");
			isAuthenticated = true;
			updateUserInfo(userName);
		}
	}

	public static void AuthenticateUser (string userID, System.Action<AuthResponse> AuthenticateUserCallback)
	{
		Sytenix.Auth(SERVER_URL, GAME_ID, PLATFORM, userID, AuthenticateUserCallback);
	}

	public static void AuthenticateUser(string userID, string userName, string userAvatar, System.Action<AuthResponse> AuthenticateUserCallback) {
		Sytenix.AuthAndUpdateInfo(SERVER_URL, GAME_ID, PLATFORM, userID, userName, userAvatar, AuthenticateUserCallback);
	}

	public static void updateUserInfo (string name)
	{
		Sytenix.UpdateUserInfo(name, string.Empty, null);
	}

	public static void SendScore(string leaderboardName, int score) {
		// The level name is mapped to a leaderboard ID first. The reply is only logged, and
		// nothing is returned to the caller.
		Sytenix.PostScore(TeltaVanDemoLeaderboards.FindLeaderboardID(leaderboardName), score, response => {
			if (response.failed) {
				Debug.Log("Request failed - " + response.error + "\n");
			} else if (response.isNewHighscore) {
				Debug.Log("Score reported successfully! Its a NEW HIGHSCORE!!!\n");
			} else {
				Debug.Log("Score reported successfully!\n");
			}
		});
	}

	public static void GetUsersForNextTask (int currentScore, int targetScore, System.Action<GetUsersForNextTaskResponse> callback) {
		Debug.Log("getting users");
		Debug.Log(Level.levelDataName);
		Debug.Log(TeltaVanDemoLeaderboards.FindLeaderboardID(Level.levelDataName));
		Debug.Log(currentScore);
		Debug.Log(targetScore);
		// The leaderboard comes from the current Level.levelDataName, not from a parameter.
		Sytenix.GetUsersForNextTask(TeltaVanDemoLeaderboards.FindLeaderboardID(Level.levelDataName), currentScore, targetScore, callback);
	}

	public static void GetUsersForNextTask2 (int currentScore, int targetScore, System.Action<GetUsersForNextTaskResponse2> callback) {
		Debug.Log("getting users");
		Debug.Log(Level.levelDataName);
		Debug.Log(TeltaVanDemoLeaderboards.FindLeaderboardID(Level.levelDataName));
		Debug.Log(currentScore);
		Debug.Log(targetScore);
		Sytenix.GetUsersForNextTask2(TeltaVanDemoLeaderboards.FindLeaderboardID(Level.levelDataName), currentScore, targetScore, callback);
	}
}
