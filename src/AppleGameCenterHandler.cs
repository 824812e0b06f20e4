/*
 * Reports leaderboard scores and opens the leaderboard screen through Unity's Social API. Sign-in
 * starts as soon as the base constructor calls Init, and success sets the shared m_isInit flag
 * that GameCenter reads through IsInit. Each score maps its LeaderboardType to a fixed ID first,
 * and types with no ID are dropped.
 */
using UnityEngine;
using System;

public class AppleGameCenterHandler : GameCenterHandler
{
    public override void Init()
    {
        SignIn();
    }

    public override void SignIn()
    {
        // Authentication answers through the callback, so IsInit stays false until success is
        // reported. A failed attempt leaves it false, and nothing here retries.
        UnityEngine.Social.localUser.Authenticate(AuthenticateCallBack);
    }

    void AuthenticateCallBack(bool success)
    {
        if (success)
        {
            m_isInit = true;
        }
    }

    public override void OnAddToLeaderboard(LeaderboardType leaderboardType, int value)
    {
        // Convert our leaderboards into platform agnostic leaderboard strings
        // Get would not be required if leaderboards were common across platforms
        string leaderId = GetLeaderboardId(leaderboardType);
        if (leaderId == string.Empty)
        {
            Debug.LogError("Leaderboard " + leaderboardType + " not found");
            return;
        }

        UnityEngine.Social.ReportScore(value, leaderId, AddLeaderboardCallback);
    }

    public override void OnShowLeaderboard()
    {
        UnityEngine.Social.ShowLeaderboardUI();
    }

    void AddLeaderboardCallback(bool success)
    {
        Debug.Log("AddLeaderboardCallback : " + success);
    }

    string GetLeaderboardId(LeaderboardType leaderboardType)
    {
        switch (leaderboardType)
        {
            case LeaderboardType.BestScore:
                return "dofuspogo.bestscore";
            case LeaderboardType.TotalGold:
                return "dofuspogo.totalgold";
            case LeaderboardType.BestWave:
                return "dofuspogo.bestwave";
            case LeaderboardType.Completion:
                return "dofuspogo.completion";
        }

        // None, or any other unmapped value, gets the empty string, which OnAddToLeaderboard
        // treats as not found.
        return string.Empty;
    }

    /// <summary>
    /// The body is empty, so achievement unlocks raised through GameCenter do nothing on this
    /// handler.
    /// </summary>
    public override void OnAchievementUnlockedEvent(int achievementIndex)
    {
    }
}
