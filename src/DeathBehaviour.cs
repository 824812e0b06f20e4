/// <summary>
/// Two ways a death can play out: smash or explode.
/// </summary>
public enum DeathBehaviour
{
    Smash,
    Explode,
}
