/// <summary>
/// Movement states of a tofu on the ground, from idle to charge.
/// </summary>
public enum TofuGroundState
{
    Idle,
    Walk,
    Sprint,
    Charge,
}
