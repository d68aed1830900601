// Stand-in for Steamworks.NET (Steamworks) and its SteamManager: a running Steam client with one local user, whose
// 64-bit Steam id and persona name come from the STEAM_USER_ID and STEAM_USER_NAME settings. Achievements set
// through SteamUserStats are kept in memory and read back with SteamUserStats.GetAchievement; StoreStats prints
// a line for each one it stores the first time, where the client would show its unlock.
using System;
using System.Collections.Generic;

namespace Steamworks
{
	public struct AppId_t
	{
		public uint m_AppId;
		public AppId_t(uint value) { m_AppId = value; }
		public override string ToString() => m_AppId.ToString();
	}

	public struct AccountID_t
	{
		public uint m_AccountID;
		public AccountID_t(uint value) { m_AccountID = value; }
		public override string ToString() => m_AccountID.ToString();
	}

	public struct CSteamID
	{
		public ulong m_SteamID;
		public CSteamID(ulong id) { m_SteamID = id; }
		public bool IsValid() => m_SteamID != 0;
		public AccountID_t GetAccountID() => new AccountID_t((uint)(m_SteamID & 0xFFFFFFFFul));
		public override string ToString() => m_SteamID.ToString();
	}

	public static class SteamUser
	{
		/// STEAM_USER_ID, or the individual account with account id 1.
		public static CSteamID GetSteamID() =>
			new CSteamID(ulong.TryParse(Environment.GetEnvironmentVariable("STEAM_USER_ID"), out ulong id) ? id : 76561197960265729ul);
	}

	public static class SteamFriends
	{
		public static string GetPersonaName()
		{
			string name = Environment.GetEnvironmentVariable("STEAM_USER_NAME");
			return string.IsNullOrEmpty(name) ? "Player" : name;
		}
	}

	public static class SteamUtils
	{
		public static AppId_t GetAppID() => new AppId_t(0);
	}

	public static class SteamUserStats
	{
		static readonly HashSet<string> achieved = new HashSet<string>();
		static readonly HashSet<string> stored = new HashSet<string>();

		public static bool SetAchievement(string pchName)
		{
			achieved.Add(pchName);
			return true;
		}
		public static bool GetAchievement(string pchName, out bool pbAchieved)
		{
			pbAchieved = achieved.Contains(pchName);
			return true;
		}
		public static bool StoreStats()
		{
			foreach (string name in achieved)
				if (stored.Add(name))
					Console.WriteLine("Steam achievement stored: " + name);
			return true;
		}
		public static bool ResetAllStats(bool bAchievementsToo)
		{
			if (bAchievementsToo)
			{
				achieved.Clear();
				stored.Clear();
			}
			return true;
		}
	}
}

/// The game's hook to the Steam client, which here is always running.
public class SteamManager : UnityEngine.MonoBehaviour
{
	public static bool Initialized => true;
}
