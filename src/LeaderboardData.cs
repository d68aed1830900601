/*
 * Keeps a locally saved leaderboard for one named board. When nothing is saved, it makes up a
 * field of named players with falling scores, plus one entry for the local player. The list is
 * kept in descending score order, with rank equal to position + 1. SetUsersResultDataAndSaveIt
 * restores that order after a new score, then saves the list and the player's rank. The lookups
 * scan linearly and differ in what they return when nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class LeaderboardData
{
	public string leaderboardName = string.Empty;
	public List<LeaderboardResult> results;

	public LeaderboardData(string leaderboardName = "", int maxScore = 0)
	{
		this.leaderboardName = leaderboardName;

		readResultsLocally();

		if (results == null)
		{
			// With nothing saved, between 96 and 362 generated entries with scores from maxScore
			// down to 0 are created and saved at once.
			randomGenerateResults(UMath.round(UMath.random(96,362)), 0 , maxScore , true);
		}

		tempResults = new List<LeaderboardResult>();
	}

	private List<LeaderboardResult> tempResults;
	public List<LeaderboardResult> getTopRanksAndPlayer(int total)
	{
		// tempResults is reused, so the returned list is overwritten by the next call. It is
		// resized to exactly total slots and filled with ranks 1 to total. The player then goes
		// into its own slot or, when ranked lower, into the last one; e.g. total 5 and rank 12
		// shows ranks 1 to 4 and then the player.
		for (int i = 0; i < tempResults.Count; i++)
			tempResults[i] = null;

		if(tempResults.Count < total)
		{
			int amount = total - tempResults.Count;
			for (int i = 0; i < amount; i++)
				tempResults.Add(null);
		}
		else if (tempResults.Count > total)
			tempResults.RemoveRange(total, tempResults.Count - total);

		LeaderboardResult user = GetUsersResultData();

		for (int i = 0; i < total; i++)
		{
			LeaderboardResult resultData = GetResultDataByRank(i + 1);
			tempResults[i] = resultData;
		}

		if (user.rank <= total)
		{
			tempResults[user.rank - 1] = user;
		}
		else
		{
			tempResults[total - 1] = user;
		}

		return tempResults;
	}

	public LeaderboardResult GetResultDataByRank(int rank)
	{
		bool hit = false;
		LeaderboardResult hitLeaderboardResult = null;

		foreach(LeaderboardResult leaderboardDataResult in results)
		{
			if(leaderboardDataResult.rank == rank)
			{
				hit = true;
				hitLeaderboardResult = leaderboardDataResult;
				break;
			}
		}

		// An unknown rank falls back to the last entry rather than null.
		if (!hit)
		{
			hitLeaderboardResult = results [results.Count - 1];
		}

		return hitLeaderboardResult;
	}

	public LeaderboardResult GetResultDataByClosestScore(int score)
	{
		LeaderboardResult hitLeaderboardResult = null;

		float mainDistance = UMath.Infinity;

		foreach(LeaderboardResult leaderboardDataResult in results)
		{
			float distance = leaderboardDataResult.score - score;

			if(distance < 0)
			{
				distance *= -1;
			}

			// The strict comparison keeps the first of equally close entries; an empty list gives
			// null.
			if(distance < mainDistance)
			{
				mainDistance = distance;
				hitLeaderboardResult = leaderboardDataResult;
			}
		}

		return hitLeaderboardResult;
	}

	public LeaderboardResult GetResultDataByRankForceEvenIfNull(int rank)
	{
		bool hit = false;
		LeaderboardResult hitLeaderboardResult = null;

		foreach(LeaderboardResult leaderboardDataResult in results)
		{
			if(leaderboardDataResult.rank == rank)
			{
				hit = true;
				hitLeaderboardResult = leaderboardDataResult;
				break;
			}
		}

		return hitLeaderboardResult;
	}

	public LeaderboardResult GetResultDataByRankBelowTargetScore(int score)
	{
		LeaderboardResult hitLeaderboardResult = null;

		float mainDistance = UMath.Infinity;

		foreach(LeaderboardResult leaderboardDataResult in results)
		{
			float distance = leaderboardDataResult.score - score;

			if(distance < 0)
			{
				distance *= -1;
			}

			// Only scores at or below the target count; null if every score is higher.
			if(leaderboardDataResult.score <= score && distance < mainDistance)
			{
				mainDistance = distance;
				hitLeaderboardResult = leaderboardDataResult;
			}
		}

		return hitLeaderboardResult;
	}

	public LeaderboardResult GetResultDataRankByScore(int score)
	{
		LeaderboardResult resultByScore = null;

		foreach(LeaderboardResult leaderboardDataResult in results)
		{
			// Relies on descending order: the first entry the score meets or beats is the rank it
			// would take.
			if(score >= leaderboardDataResult.score)
			{
				resultByScore = leaderboardDataResult;
				break;
			}
		}

		return resultByScore;
	}
	
	public void SetUsersResultDataAndSaveIt(int score)
	{
		LeaderboardResult usersLeaderboard = null;

		// set score and assign myuser finder
		foreach(LeaderboardResult leaderboardResult in results)
		{
			if(leaderboardResult.playerID == UserData.playerID)
			{
				usersLeaderboard = leaderboardResult;
				
				leaderboardResult.score = score;

				break;
			}
		}

		if(usersLeaderboard != null)
		{
			usersLeaderboard.score = score;

			// Sorting ascending and then reversing gives descending scores.
			results = results.OrderBy(result => result.score).ToList<LeaderboardResult>();
			results.Reverse();

			int indexOf = results.IndexOf(usersLeaderboard);

			// Walks up from the player's slot and swaps it past every other entry with an equal
			// score, so the player ranks first among ties; e.g. 500, 300 A, 300 B, 300 player
			// becomes 500, player, A, B.
			for(int i = indexOf - 1; i >= 0; i--)
			{
				LeaderboardResult leaderboardResult = results[i];

				// if user result is not mine and score is basically the same, then keep
				// moving and change to mine only if scrore is not same
				// if score is same as it should, then keep moving on up to correct the spots
				if(leaderboardResult.playerID != usersLeaderboard.playerID)
				{
					if(leaderboardResult.score == usersLeaderboard.score)
					{
						results[i] = null;
						results[i] = usersLeaderboard;
						results[indexOf] = leaderboardResult;

						indexOf = i;
					}
				}
			}

			recalculateRanks();
			saveRank();
			saveResultsLocally();
		}
	}

	public void saveRank()
	{
		FlxBasic._saveData.save<int>(SaveData.LEVEL_RANK + Level.levelDataName, GetUsersResultData().rank);
	}

	private void recalculateRanks()
	{
		for(int i = 0; i < results.Count; i++)
		{
			LeaderboardResult result  = results[i];
			result.rank = i + 1;
		}
	}

	public LeaderboardResult GetUsersResultData()
	{
		foreach(LeaderboardResult leaderboardResult in results)
		{
			// The literal "ID" also matches; it is the default playerID in UserData.
			if(leaderboardResult.playerID == UserData.playerID || leaderboardResult.playerID == "ID")
			{
				return leaderboardResult;
			}
		}

		return null;
	}

	public int GetUsersRankFromCurrentActiveScore(int score)
	{
		return GetResultDataRankByScore(score).rank;
	}
	
	private void resetResults()
	{
		results = new List<LeaderboardResult>();
	}

	private void createUserStartResult()
	{
		// The player's entry gets a rank equal to the number of entries already present and a
		// score of 0; with 100 generated entries it gets rank 100.
		results.Add(new LeaderboardResult(UserData.playerName, UserData.playerID, results.Count, 0));	
	}

	public void randomGenerateResults(int count, int minScore, int maxScore, bool saveLocally = false)
	{
		resetResults();

		for(int i = 0; i < count; i++)
		{
			int rank = i+1;
			string playerName = UString.GetRandomNameCombo();
			string id = playerName;
			// Rank follows generation order, and each generated name is also used as its ID.
			int score = minScore + UMath.round(UMath.scaleclamp(i, 0, count-1, maxScore, minScore));

			LeaderboardResult result = new LeaderboardResult(playerName, id, rank , score);
			results.Add(result);
		}

		createUserStartResult();
		saveRank();

		if(saveLocally)
		{
			saveResultsLocally();
		}
	}

	public void saveResultsLocally()
	{
		FlxBasic._saveData.saveList<LeaderboardResult>("leaderboardName " + leaderboardName, results);
	}

	public void readResultsLocally()
	{
		List<LeaderboardResult> resultz = null;

		// results stays null when nothing is saved, and the constructor takes that as the cue to
		// generate.
		if (FlxBasic._saveData.doesSaveDataExists("leaderboardName " + leaderboardName))
		{
			resultz = FlxBasic._saveData.readList<LeaderboardResult>("leaderboardName " + leaderboardName);
		}

		results = resultz;
	}
}

public class LeaderboardResult
{
	public string playerName = null;
	public string playerID = null;
	public int rank = 0;
	public int score = 0;

	public LeaderboardResult(string playerName, string playerID, int rank, int score)
	{
		this.playerID = playerID;
		this.playerName = playerName;
		this.rank = rank;
		this.score = score;
	}

	public LeaderboardResult(){}
}
