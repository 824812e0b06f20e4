/// <summary>
/// Kinds of final wave, from easy through the two boss variants.
/// </summary>
public enum FinalWaveType
{
    easy,
    medium,
    hard,
    boss,
    hardBoss,

}
