/*
 * Plain data classes that JsonUtility.FromJsonOverwrite fills from server replies. A Response base
 * carries error and success, and its subclasses add the fields each API call returns. UserScore
 * holds one leaderboard entry with rank, tag, name, avatar and score. ScoreTime is sent as its
 * integer value.
 */
using System;
using System.Collections.Generic;

namespace NorsaRio
{
	[Serializable]
	public class Response{
		public string error;
		public bool success;

		/// <summary>
		/// A response built locally, or one whose JSON lacked success, defaults to failed.
		/// </summary>
		public bool failed => !success;
    }

		public class AuthResponse : Response{
		public string authUrl;
		public string authKey;
    }

	public class PostScoreResponse : Response{
		public bool isNewHighscore;
	}

	[Serializable]
	public class UserScore {
		public int rank;
		public string tag;
		public string name;
		public string avatar;
		public int score;
	}

	public class GetScoresResponse : Response{
		public List<UserScore> scores;
	}

	public class GetUsersForNextTaskResponse : Response{
		public UserScore currentResult;
		public UserScore targetResult;
		public UserScore topResult;
		public UserScore middleResult;
		public UserScore afterResult;
		public UserScore afterAfterResult;
	}

	public class GetUsersForNextTaskResponse2 : Response{
		public UserScore currentResult;
		public UserScore targetResult;
		public UserScore topResult;
		public List<UserScore> beforePlayerResults;
		public List<UserScore> afterPlayerResults;
	}

	public enum ScoreTime {
		ALL_TIME,
		TODAY
	}
}
