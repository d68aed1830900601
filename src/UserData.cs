/*
 * Static local identity; "ID" also matches in GetUsersResultData lookups.
 */
using UnityEngine;

public class UserData
{
	public static string playerName = "YOU";
	public static string playerID = "ID";
}
