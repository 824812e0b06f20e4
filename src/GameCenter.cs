/*
 * Single entry point the game calls for leaderboards and achievements. It builds one platform
 * handler for iOS or Android and forwards requests by raising events that the handler's base
 * constructor subscribed to. Leaderboard calls first make sure a handler exists, creating it on
 * demand, and are dropped while none is ready.
 */
using System;

public enum LeaderboardType { None, BestScore, TotalGold, BestWave, Completion}
public class GameCenter
{
    /// <summary>
    /// Each event starts with an empty handler, so it can be raised without a null check even when
    /// no platform handler has subscribed.
    /// </summary>
    public event Action<LeaderboardType, int> AddToLeaderboardEvent = (a, b) => { };
    public event Action ShowLeaderboardEvent = () => { };
    public event Action<int> AchievementUnlockedEvent = (a) => { };

    private static readonly GameCenter s_instance = new GameCenter();
    public static GameCenter Instance { get { return s_instance; } }

    private GameCenterHandler m_handler;
    public GameCenterHandler Handler { get { return m_handler; } }

    bool m_enableGameCenter = true;

    public void Init()
    {
        if (!m_enableGameCenter)
            return;

        CreateHandler();
    }

    //build correct handler, depending on player platform
    private void CreateHandler()
    {
        // Any platform type other than iOS and Android leaves m_handler null, so every later
        // leaderboard call retries Init and returns early.
        switch (Platform.Type)
        {
            case PlatformType.iOS:
                m_handler = new AppleGameCenterHandler();
                break;
            case PlatformType.Android:
                m_handler = new GooglePlayGameCenterHandler();
                break;
        }
    }
    
    /// <summary>
    /// With no handler yet, it calls Init and reports false unless the new handler already signed
    /// in during construction. Once a handler exists, it returns true without checking IsInit.
    /// </summary>
    private bool HandlerExists()
    {
        if (m_handler == null)
        {
            Init();
            if (m_handler == null || !m_handler.IsInit)
            {
                // Not ready yet
                return false;
            }
        }
        return true;
    }

    public void ShowLeaderboard()
    {
        if (!HandlerExists())
            return;

        ShowLeaderboardEvent();
    }

    public void AddToLeaderboard(LeaderboardType leaderboardType, int score)
    {
        if (!HandlerExists())
            return;

        AddToLeaderboardEvent(leaderboardType, score);
    }

    /// <summary>
    /// Pushes current stats to all four leaderboards. Each call passes through the same handler
    /// check, so nothing is sent before a handler exists.
    /// </summary>
    public void UpdateLeaderboards()
    {
        // Only best scores will be recorded currently anyway
        AddToLeaderboard(LeaderboardType.BestScore, StatsManager.Instance.BestScore.Value);
        AddToLeaderboard(LeaderboardType.TotalGold, StatsManager.Instance.TotalGold.Value);
        AddToLeaderboard(LeaderboardType.BestWave, StatsManager.Instance.BestWave.Value);
        AddToLeaderboard(LeaderboardType.Completion, AchievementsManager.Instance.GetCompletion());
    }

    /// <summary>
    /// Unlike the leaderboard calls, this does not go through HandlerExists, so it never creates a
    /// handler.
    /// </summary>
    public void SendAchievementUnlockedEvent(int achievementIndex)
    {
        if(AchievementUnlockedEvent != null)
            AchievementUnlockedEvent(achievementIndex);
    }
}
