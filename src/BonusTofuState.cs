/// <summary>
/// The two states a bonus tofu can be in: moving or exploding.
/// </summary>
public enum BonusTofuState
{
    Move,
    Explode,
}
