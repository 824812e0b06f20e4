/// <summary>
/// The three kinds of bonus: tofu, coins or bomb.
/// </summary>
public enum BonusType
{
    Tofu,
    Coins,
    Bomb,
}
