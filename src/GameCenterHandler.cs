/// <summary>
/// Base for platform handlers: the constructor runs the subclass Init, which starts sign-in, then
/// subscribes the subclass overrides to GameCenter.Instance's three events, so constructing a
/// handler is enough to receive requests.
/// </summary>
public abstract class GameCenterHandler
{

    protected bool m_isInit;

    protected GameCenterHandler()
    {
        Init();
        EventsHookup();
    }
    
    public bool IsInit { get { return m_isInit; } }

    private void EventsHookup()
    {
        GameCenter.Instance.AddToLeaderboardEvent += OnAddToLeaderboard;
        GameCenter.Instance.ShowLeaderboardEvent += OnShowLeaderboard;
        GameCenter.Instance.AchievementUnlockedEvent += OnAchievementUnlockedEvent;
    }

    public abstract void OnAchievementUnlockedEvent(int achievementIndex);
    public abstract void Init();
    public abstract void SignIn();
    public abstract void OnAddToLeaderboard(LeaderboardType leaderboardType, int value);
    public abstract void OnShowLeaderboard();

}
