/// <summary>
/// What a hit contact does: hit or kill.
/// </summary>
public enum HitContactBehaviour
{
    Hit,
    Kill,
}
