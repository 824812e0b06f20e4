using UnityEngine;
using GooglePlayGames.BasicApi.Events;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// The numeric values are explicit and out of declaration order, so do not reorder them.
	/// </summary>
	public enum DataSource
	{
		/// <summary>Use only server resources; slower, up-to-date</summary>
		ReadNetworkOnly = 1,
		
		/// <summary>Use cached resources and then network resources if online</summary>
		ReadCacheOrNetwork = 0,
	}

    /// <summary>
    /// Raised when an invitation arrives, and shouldAutoAccept says whether to accept without
    /// prompting.
    /// </summary>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);

    /// <summary>
    /// Collection to use for leaderboards
    /// </summary>
    ///
    public enum LeaderboardCollection
    {
        /// <summary>Public leaderboards</summary>
        Public = 1,
        /// <summary>Leaderboards for people in your circles</summary>
        Social = 2
    }

    /// <summary>
    /// Starting point for getting scores in leaderboards
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>Get the the top scores first</summary>
        TopScores = 1,
        /// <summary>Get the scores centered around the player</summary>
        PlayerCentered = 2
    }

    /// <summary>
    /// The values start at 1, so 0 is not a valid time span.
    /// </summary>
    public enum LeaderboardTimeSpan 
    {
        /// <summary>Get the plater's last daily result</summary>
        Daily = 1,
        /// <summary>Get the player's last weekly result</summary>
        Weekly = 2,
        /// <summary>Get the player's last all-time result</summary>
        AllTime = 3
    }
}
