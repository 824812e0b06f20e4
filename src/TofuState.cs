/// <summary>
/// Top-level tofu states, from Ground through SpawnFromBonus.
/// </summary>
public enum TofuState
{
    Ground,
    Attack,
    Floating,
    ImpactCooldown,
    GameOver,
    SpawnFromBonus,
}
