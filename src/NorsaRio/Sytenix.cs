/*
 * Static client for a score server. Each call builds a WWWForm holding an api name and fields, and
 * a hidden, scene-persistent MonoBehaviour singleton POSTs it from a coroutine. A per-call lambda
 * then parses the reply JSON into a Response subtype and hands it to the caller's optional
 * callback. Auth or AuthAndUpdateInfo must succeed first, because they cache an auth key and URL
 * in static fields. PostScore, UpdateUserInfo, GetScores and the GetUsersForNextTask calls refuse
 * to run without these and send to the cached URL. A per-install GUID stored in PlayerPrefs
 * identifies the install during authentication.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace NorsaRio
{
	public class Sytenix : MonoBehaviour
	{
		/// <summary>
		/// Header name and value that ProcessRequest adds to the headers of every request.
		/// </summary>
		private const string SERVER_REQUEST_SECRET_KEY = "X-GGS-TOKEN";
		private const string SERVER_REQUEST_SECRET_VALUE = "YOUR_REQUEST_TOKEN";
		/// <summary>
		/// PlayerPrefs key under which the per-install GUID, sent as the iid field, is persisted.
		/// </summary>
		private const string PLAYER_PREFS_APP_KEY = "GGS-AppId";
        
		private static GameObject m_instanceObject;
		private static Sytenix m_instance;
		/// <summary>
		/// Set from the parsed reply whenever an auth request's JSON parses. Together with
		/// m_authUrl it decides Authenticated, and later calls post to m_authUrl with this as the
		/// key field.
		/// </summary>
		private static string m_authKey;
		private static string m_authUrl;
		private static string m_appKey;
        
		private static Sytenix instance
		{
			get
			{
				// Created lazily on first use. The hidden GameObject hosts the request coroutines,
				// and DontDestroyOnLoad keeps it and its running coroutines alive across scene
				// loads.
				if (m_instance == null) {
					m_instanceObject = new GameObject ();
					m_instance = m_instanceObject.AddComponent<Sytenix> ();
					m_instanceObject.hideFlags = HideFlags.HideAndDontSave;
					DontDestroyOnLoad (m_instanceObject);
				}
                
				return m_instance;
			}
		}
        
		private static string appKey
		{
			get
			{
				// Resolved once and then cached. A stored value that is missing or not a valid
				// GUID leaves the empty GUID, which triggers a fresh Guid.NewGuid that is written
				// back to PlayerPrefs, so one install keeps sending the same iid.
				if (string.IsNullOrEmpty (m_appKey)) {
					Guid appKeyValue = new Guid ();
					if (PlayerPrefs.HasKey (PLAYER_PREFS_APP_KEY)) {
						try {
							appKeyValue = new Guid (PlayerPrefs.GetString (PLAYER_PREFS_APP_KEY));
						} catch (FormatException) {
                            
						}
					}
                    
					if (appKeyValue.Equals (new Guid ())) {
						appKeyValue = Guid.NewGuid ();
						PlayerPrefs.SetString (PLAYER_PREFS_APP_KEY, appKeyValue.ToString ());
					}
					m_appKey = appKeyValue.ToString ();
				}
                
				return m_appKey;
			}
		}
        
		public static bool Authenticated
		{
			get
			{
				return !string.IsNullOrEmpty (m_authKey) && !string.IsNullOrEmpty (m_authUrl);
			}
		}
        
		public static void Auth (string url, string gameID, Platform platform, string userTag, Action<AuthResponse> callback = null)
		{
			// With credentials already cached, no request is sent: the callback gets a success
			// response rebuilt from the cached key and URL.
			if (Authenticated) {
				if (callback != null) {
					AuthResponse res = new AuthResponse ();
					res.authKey = m_authKey;
					res.authUrl = m_authUrl;
					res.success = true;
					callback (res);
				}
				return;
			}
            
			WWWForm data = new WWWForm ();
			data.AddField ("api", "Auth");
			data.AddField ("gid", gameID);
			data.AddField ("iid", appKey);
			data.AddField ("uid", userTag);
			data.AddField ("platform", (int)platform);
            
			// A network failure leaves success false and sets an error. A reply has its JSON
			// copied onto fields by name and the returned key and URL cached, while a parse
			// exception only sets the error. The callback then receives the result.
			instance.Request (url, data, (bool success, string json) => {
				AuthResponse response = new AuthResponse ();
				if (!success) {
					response.error = "Request failed.";
				}
				if (success) {
					try {
						JsonUtility.FromJsonOverwrite (json, response);
						m_authKey = response.authKey;
						m_authUrl = response.authUrl;
					} catch (Exception) {
						response.error = "Invalid response.";
					}
				}
                
				if (callback != null) {
					callback (response);
				}
			});
		}
        
		/// <summary>
		/// Same flow as Auth, but under a different api name and with name and avatar fields added.
		/// When already authenticated, it returns the cached credentials without sending the name
		/// or avatar.
		/// </summary>
		public static void AuthAndUpdateInfo (string url, string gameID, Platform platform, string userTag, string userName, string userAvatar, Action<AuthResponse> callback = null)
		{
			if (Authenticated) {
				if (callback != null) {
					AuthResponse res = new AuthResponse ();
					res.authKey = m_authKey;
					res.authUrl = m_authUrl;
					res.success = true;
					callback (res);
				}
				return;
			}
            
			WWWForm data = new WWWForm ();
			data.AddField ("api", "AuthAndUpdateInfo");
			data.AddField ("gid", gameID);
			data.AddField ("iid", appKey);
			data.AddField ("uid", userTag);
			data.AddField ("platform", (int)platform);
			data.AddField ("name", userName);
			data.AddField ("avatar", userAvatar);
            
			instance.Request (url, data, (bool success, string json) => {
				AuthResponse response = new AuthResponse ();
				if (!success) {
					response.error = "Request failed.";
				}
				if (success) {
					try {
						JsonUtility.FromJsonOverwrite (json, response);
						m_authKey = response.authKey;
						m_authUrl = response.authUrl;
					} catch (Exception) {
						response.error = "Invalid response.";
					}
				}
                
				if (callback != null) {
					callback (response);
				}
			});
		}
        
		public static void PostScore (string scoreboard, int score, Action<PostScoreResponse> callback = null)
		{
			// Without cached credentials the call is refused locally: the callback gets an error
			// response with success false, and no request is made.
			if (!Authenticated) {
				if (callback != null) {
					PostScoreResponse response = new PostScoreResponse ();
					response.error = "Not authenticated.";
					callback (response);
				}
				return;
			}
            
			WWWForm data = new WWWForm ();
			data.AddField ("api", "PostScore");
			// Posts to the server-returned m_authUrl, not to the URL given to Auth, with the
			// cached key identifying the session.
			data.AddField ("key", m_authKey);
			data.AddField ("scoreboardID", scoreboard);
			data.AddField ("score", score);
            
			instance.Request (m_authUrl, data, (bool success, string json) => {
				PostScoreResponse response = new PostScoreResponse ();
				if (!success) {
					response.error = "Request failed.";
				}
				if (success) {
					try {
						JsonUtility.FromJsonOverwrite (json, response);
					} catch (Exception) {
						response.error = "Invalid response.";
					}
				}
                
				if (callback != null) {
					callback (response);
				}
			});
		}
        
		public static void UpdateUserInfo (string name, string avatar, Action<Response> callback = null)
		{
			if (!Authenticated) {
				if (callback != null) {
					Response response = new Response ();
					response.error = "Not authenticated.";
                    
					// Only UpdateUserInfo logs warnings, here and on a parse failure; the other
					// calls report errors only through the callback.
					Debug.LogWarning ("User info not authenticated!");
					callback (response);
				}
				return;
			}
            
			WWWForm data = new WWWForm ();
			data.AddField ("api", "UpdateUserInfo");
			data.AddField ("key", m_authKey);
			data.AddField ("name", name);
			data.AddField ("avatar", avatar);
            
			instance.Request (m_authUrl, data, (bool success, string json) => {
				Response response = new Response ();
				if (!success) {
					response.error = "Request failed.";
				}
				if (success) {
					try {
						JsonUtility.FromJsonOverwrite (json, response);
					} catch (Exception) {
						response.error = "Invalid response.";
                        
						Debug.LogWarning ("User info invalid response!");
					}
				}
                
				if (callback != null) {
					callback (response);
				}
			});
		}
        
		public static void GetScoresAroundPlayer (string scoreboard, ScoreTime time, DateTime date, Platform platform, Action<GetScoresResponse> callback = null)
		{
			GetScoresAroundPlayer (scoreboard, time, platform, callback);
		}
        
		public static void GetScoresAroundPlayer (string scoreboard, ScoreTime time, Platform platform, Action<GetScoresResponse> callback = null)
		{
            
		}

		public static void GetScores (string scoreboard, ScoreTime time, Platform platform, Action<GetScoresResponse> callback = null)
		{
			// Defaults the date to today, which is later formatted as yyyy-MM-dd in the _d field.
			GetScores (scoreboard, time, DateTime.Today, platform, callback);
		}
        
		public static void GetScores (string scoreboard, ScoreTime time, DateTime date, Platform platform, Action<GetScoresResponse> callback = null)
		{
			if (!Authenticated) {
				if (callback != null) {
					GetScoresResponse response = new GetScoresResponse ();
					response.error = "Not authenticated.";
					callback (response);
				}
				return;
			}
            
			WWWForm data = new WWWForm ();
			data.AddField ("api", "GetScores");
			data.AddField ("key", m_authKey);
			data.AddField ("_s", scoreboard);
			// Enums travel as their integer values, so ALL_TIME is sent as 0 and TODAY as 1.
			data.AddField ("_t", (int)time);
			data.AddField ("_p", (int)platform);
			data.AddField ("_d", date.ToString ("yyyy-MM-dd"));
            
			instance.Request (m_authUrl, data, (bool success, string json) => {
				GetScoresResponse response = new GetScoresResponse ();
				if (!success) {
					response.error = "Request failed.";
				}
				if (success) {
					try {
						JsonUtility.FromJsonOverwrite (json, response);
					} catch (Exception) {
						response.error = "Invalid response.";
					}
				}
                
				if (callback != null) {
					callback (response);
				}
			});
		}

		/// <summary>
		/// Sends the current and target scores for one scoreboard; the reply JSON fills the named
		/// UserScore fields of GetUsersForNextTaskResponse.
		/// </summary>
		public static void GetUsersForNextTask (string scoreboard, int currentScore, int targetScore, Action<GetUsersForNextTaskResponse> callback = null)
		{
			if (!Authenticated) {
				if (callback != null) {
					GetUsersForNextTaskResponse response = new GetUsersForNextTaskResponse ();
					response.error = "Not authenticated.";
					callback (response);
				}
				return;
			}

			WWWForm data = new WWWForm ();
			data.AddField ("api", "GetUsersForNextTask");
			data.AddField ("key", m_authKey);
			data.AddField ("_s", scoreboard);
			data.AddField ("_cs", currentScore);
			data.AddField ("_ts", targetScore);

			instance.Request (m_authUrl, data, (bool success, string json) => {
				GetUsersForNextTaskResponse response = new GetUsersForNextTaskResponse ();
				if (!success) {
					response.error = "Request failed.";
				}
				if (success) {
					try {
						JsonUtility.FromJsonOverwrite (json, response);
					} catch (Exception) {
						response.error = "Invalid response.";
					}
				}

				if (callback != null) {
					callback (response);
				}
			});
		}

		/// <summary>
		/// Same request under the GetUsersForNextTask2 api name, parsed into the variant whose
		/// before and after entries are lists.
		/// </summary>
		public static void GetUsersForNextTask2 (string scoreboard, int currentScore, int targetScore, Action<GetUsersForNextTaskResponse2> callback = null)
		{
			if (!Authenticated) {
				if (callback != null) {
					GetUsersForNextTaskResponse2 response = new GetUsersForNextTaskResponse2 ();
					response.error = "Not authenticated.";
					callback (response);
				}
				return;
			}

			WWWForm data = new WWWForm ();
			data.AddField ("api", "GetUsersForNextTask2");
			data.AddField ("key", m_authKey);
			data.AddField ("_s", scoreboard);
			data.AddField ("_cs", currentScore);
			data.AddField ("_ts", targetScore);

			instance.Request (m_authUrl, data, (bool success, string json) => {
				GetUsersForNextTaskResponse2 response = new GetUsersForNextTaskResponse2 ();
				if (!success) {
					response.error = "Request failed.";
				}
				if (success) {
					try {
						JsonUtility.FromJsonOverwrite (json, response);
					} catch (Exception) {
						response.error = "Invalid response.";
					}
				}

				if (callback != null) {
					callback (response);
				}
			});
		}

		/// <summary>
		/// Runs the request as a coroutine on the singleton host, so the callback fires on a later
		/// frame and never inside the calling method.
		/// </summary>
		private void Request (string url, WWWForm data, Action<bool, string> callback)
		{
			StartCoroutine (ProcessRequest (url, data, callback));
		}

		private IEnumerator ProcessRequest (string url, WWWForm data, Action<bool, string> callback)
		{
			// Defers the send to the end of the current frame before the form is read.
			yield return new WaitForEndOfFrame ();
            
			// A null form is replaced by an empty one, so its data and headers can still be read.
			if (data == null)
				data = new WWWForm ();
            
			byte[] dataContent = data.data;
			Dictionary<string, string> dataHeaders = data.headers;
			// The form's headers dictionary gets the token header added before the request is
			// built.
			dataHeaders.Add (SERVER_REQUEST_SECRET_KEY, SERVER_REQUEST_SECRET_VALUE);
            
			// Passing a body makes WWW send a POST carrying the form's headers.
			WWW request = new WWW (url, dataContent, dataHeaders);
            
			yield return request;
            
			if (callback != null) {
				// Success means WWW reported no error, and the body text is passed on as is for
				// the caller to parse.
				callback (string.IsNullOrEmpty (request.error), request.text);
			}
		}
	}
}
