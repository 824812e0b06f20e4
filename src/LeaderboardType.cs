using UnityEngine;

/// <summary>
/// Lists the leaderboards that can be posted to, matching the GPGSIds entries.
/// </summary>
public enum LeaderboardType
{
	BestScore,
	TotalGold,
	BestWave,
	Completion,
}
