/// <summary>
/// Kinds of mob; Basic is the only one.
/// </summary>
public enum MobType
{
    Basic,
}
