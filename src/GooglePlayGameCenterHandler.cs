/*
 * Connects the game to Google Play Games. Init configures and activates the Play Games platform so
 * that Unity's Social API calls reach it, then starts sign-in. Leaderboard scores and achievement
 * unlocks arrive as GameCenter events, are translated to fixed IDs and are sent through Social.
 * Requests with no matching ID are logged and dropped. Successful authentication sets m_isInit,
 * which GameCenter reads through IsInit.
 */
using UnityEngine;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GooglePlayGameCenterHandler : GameCenterHandler
{
    public override void Init()
    {
        // A builder with no options set gives the default client configuration.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate runs after InitializeInstance so that the configured instance becomes the
        // active Social implementation, which is what the Social.localUser and ReportScore calls
        // below go through.
        PlayGamesPlatform.Activate();

        // Init is called from the base constructor, so sign-in starts while the handler is still
        // being constructed, before EventsHookup subscribes it.
        SignIn();
    }

    public override void SignIn()
    {
        // The result arrives through AuthenticateCallBack, and IsInit stays false until success is
        // reported.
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

        UnityEngine.Social.ReportScore (value, leaderId, AddLeaderboardCallback);
    }

    public override void OnShowLeaderboard()
    {
        UnityEngine.Social.ShowLeaderboardUI();
    }

    /// <summary>
    /// Score report results are ignored.
    /// </summary>
    void AddLeaderboardCallback(bool success)
    {
    }

    string GetLeaderboardId(LeaderboardType leaderboardType)
    {
        switch (leaderboardType)
        {
            case LeaderboardType.BestScore:
                return "YOUR_LEADERBOARD_ID_BEST_SCORE";
            case LeaderboardType.TotalGold:
                return "YOUR_LEADERBOARD_ID_TOTAL_GOLD";
            case LeaderboardType.BestWave:
                return "YOUR_LEADERBOARD_ID_BEST_WAVE";
            case LeaderboardType.Completion:
                return "YOUR_LEADERBOARD_ID_COMPLETION";
        }

        // Unmapped types, including None, fall through to the empty string that OnAddToLeaderboard
        // rejects.
        return string.Empty;
    }

    public override void OnAchievementUnlockedEvent(int achievementIndex)
    {
        // Convert our achievements into platform agnostic achievement strings
        // Get would not be required if achievements were common across platforms
        string achievementId = GetAchievementId(achievementIndex);
        if (achievementId == string.Empty)
        {
            Debug.LogError("Achivement " + achievementIndex + " not found");
            return;
        }

        // A progress of 100 in Unity's Social API marks the achievement fully completed, so each
        // event unlocks it outright.
        UnityEngine.Social.ReportProgress(achievementId, 100, AddAchievementCallback);
    }

    void AddAchievementCallback(bool success)
    {
    }

    /// <summary>
    /// Maps indexes 0 to 24 one-to-one to IDs. Any other index, including a negative one, returns
    /// the empty string, so the unlock is logged and skipped.
    /// </summary>
    string GetAchievementId(int achievementIndex)
    {
        switch (achievementIndex)
        {
            case 0:
                return "YOUR_ACHIEVEMENT_ID_0";
            case 1:
                return "YOUR_ACHIEVEMENT_ID_1";
            case 2:
                return "YOUR_ACHIEVEMENT_ID_2";
            case 3:
                return "YOUR_ACHIEVEMENT_ID_3";
            case 4:
                return "YOUR_ACHIEVEMENT_ID_4";
            case 5:
                return "YOUR_ACHIEVEMENT_ID_5";
            case 6:
                return "YOUR_ACHIEVEMENT_ID_6";
            case 7:
                return "YOUR_ACHIEVEMENT_ID_7";
            case 8:
                return "YOUR_ACHIEVEMENT_ID_8";
            case 9:
                return "YOUR_ACHIEVEMENT_ID_9";
            case 10:
                return "YOUR_ACHIEVEMENT_ID_10";
            case 11:
                return "YOUR_ACHIEVEMENT_ID_11";
            case 12:
                return "YOUR_ACHIEVEMENT_ID_12";
            case 13:
                return "YOUR_ACHIEVEMENT_ID_13";
            case 14:
                return "YOUR_ACHIEVEMENT_ID_14";
            case 15:
                return "YOUR_ACHIEVEMENT_ID_15";
            case 16:
                return "YOUR_ACHIEVEMENT_ID_16";
            case 17:
                return "YOUR_ACHIEVEMENT_ID_17";
            case 18:
                return "YOUR_ACHIEVEMENT_ID_18";
            case 19:
                return "YOUR_ACHIEVEMENT_ID_19";
            case 20:
                return "YOUR_ACHIEVEMENT_ID_20";
            case 21:
                return "YOUR_ACHIEVEMENT_ID_21";
            case 22:
                return "YOUR_ACHIEVEMENT_ID_22";
            case 23:
                return "YOUR_ACHIEVEMENT_ID_23";
            case 24:
                return "YOUR_ACHIEVEMENT_ID_24";
        }

        return string.Empty;
    }
}
